/*
 * Daily task states and task kinds. State values are explicit: -1 is NotSelected, and 0,
 * FinishNotGeted, is the default. EveryDayTaskType runs from 1 to 17 in declaration order. Names
 * it shares with AchievementType do not share numbers; for example, XiaoHaoJinBi is 7 here and 9
 * there, so a value cast from one enum to the other names a different member.
 */
namespace SolbeTro
{
    public enum EveryDayTaskState
    {
        /// <summary>
        /// 已经选择了，任务完成，没有领取监测
        /// </summary>
        FinishNotGeted = 0,
        /// <summary>
        /// 已经选择了，任务未完成
        /// </summary>
        NotFinish = 1,
        /// <summary>
        /// 已经选择了，任务完成，已经领奖
        /// </summary>
        FinishAndGeted = 2,
        /// <summary>
        /// 未选择
        /// </summary>
        NotSelected = -1,
    }

    public enum EveryDayTaskType
    {
        ShouJiJinBi = 1,
        XiaoMeiShiLaiMu,
        XiaoMeiXianRenZhang,
        JueSeShengJi,
        GouMaiHuoBanBaoXiang,
        GouMaiZhuangBanBaoXiang,
        XiaoHaoJinBi,
        ChuangGuan,
        WanMeiJiBai,
        XiaoMeiBingXueXiong,
        FuHuo,
        DanJuJiFen,
        DanJuJinBi,
        JueSeJiNeng,
        WuJinMoShi,
        ShengJiHuoBan,
        ShengJiZhuangBan,
    }
}
