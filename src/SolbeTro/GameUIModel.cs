/*
 * Empty singleton whose Init does nothing; it holds no state.
 */
using SolbeTro;
using Slash;
using CustomET;
namespace SolbeTro
{
    public class GameUIModel : Singleton<GameUIModel>
    {
        public GameUIModel()
        {
        }

        public void Init()
        {
        }
    }
}
