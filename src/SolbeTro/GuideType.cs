/*
 * Guide step kinds. Type_Null is 0, and the four steps follow as 1 to 4 from Type_JumpMove to
 * Type_Att, so a default value means no guide step.
 */
namespace SolbeTro
{
    public enum GuideType
    {
        Type_Null = 0,
        /// <summary>
        /// 跳跃时拖动屏幕
        /// </summary>
        Type_JumpMove,
        /// <summary>
        /// 攻击时拖动屏幕
        /// </summary>
        Type_AttMove,
        /// <summary>
        /// 跳跃按钮
        /// </summary>
        Type_Jump,
        /// <summary>
        /// 攻击按钮
        /// </summary>
        Type_Att,
    }
}
