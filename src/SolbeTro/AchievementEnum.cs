/*
 * Achievement progress states and achievement kinds. AchievementState puts FinishNotGeted at 0, so
 * a default value means that state. AchievementType starts at 1 and numbers the rest in order, so
 * WuJinMoShi is 22 and 0 names no member. Inserting a member renumbers every member that follows
 * it.
 */
using UnityEngine;

namespace SolbeTro
{
    public enum AchievementState
    {
        FinishNotGeted = 0,
        NotFinish,
        FinishAndGeted,
    }

    public enum AchievementType
    {
        ShouJiJinBi = 1,
        ShouJiJiFen,
        XiaoMeiShiLaiMu,
        XiaoMeiXianRenZhang,
        DengLu,
        JueSeShengJiDao,
        ChouQuHuoBan,
        ChouQuZhuangBei,
        XiaoHaoJinBi,
        ChuangGuanHuangGuan,
        ZhuanShiHuoDe,
        WanMeiJiBai,
        XiaoMeiBingXueXiong,
        FuHuo,
        ZhangHaoShengJiDao,
        YongYouJueSe,
        JieSuoHuoBan,
        JieSuoZhuangBan,
        DanJuJiFen,
        DanJuJinBi,
        JueSeJiNeng,
        WuJinMoShi,
    }
}
