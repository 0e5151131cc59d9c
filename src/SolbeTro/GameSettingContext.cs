/*
 * Backs the game settings screen; its two actions pass straight to the Android connector singleton
 * to show more games or exit.
 */
using Slash.Unity.DataBind.Core.Data;

namespace SolbeTro
{
    /// <summary>
    /// 游戏设置界面的context
    /// </summary>
    public class GameSettingContext : Context
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public GameSettingContext()
        {
        }

        public void MoreGame()
        {
            AndroidIFConnecter.Instance.MoreGame();
        }

        public void Exit()
        {
            AndroidIFConnecter.Instance.ExitGame();
        }

    }
}
