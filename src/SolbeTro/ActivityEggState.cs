/*
 * Egg activity states: CantGet is 0, NotGeted is 1 because it follows CantGet, and NotSelected is
 * -1 even though it is declared last. A default value is CantGet.
 */
namespace SolbeTro
{
    public enum ActivityEggState
    {
        /// <summary>
        /// 已经选择了，等级不满足
        /// </summary>
        CantGet = 0,
        /// <summary>
        /// 已经选择了，等级满足,未领取状态
        /// </summary>
        NotGeted,
        /// <summary>
        /// 未选择
        /// </summary>
        NotSelected = -1,
    }
}
