/*
 * Declares the shared enumerations of the SolbeTro namespace. No member carries behavior, so each
 * enum is only a named set of integer ids. Most members have explicit numbers. Where they don't,
 * C# counts up from the previous value, so those numbers hold only while the members keep their
 * order.
 */
using System;
using UnityEngine;


namespace SolbeTro
{
    /// <summary>
    /// Values run from 1 to 37 with 34 unused, so a stored or received 34 casts to an unnamed
    /// value. 0 is not named either, and 0 is what default(PropertyAddType) gives.
    /// </summary>
    public enum PropertyAddType
    {
        Settlement_score = 1,
        Settlement_coin = 2,
        Settlement_ex = 3,
        Settlement_glory = 4,
        Playing_score_prop = 5,
        Playing_score_tread = 6,
        Playing_coin_tread = 7,
        Playing_score_perfect = 8,
        Playing_coin_perfect = 9,
        Playing_score_snowman = 10,
        Playing_coin_snowman = 11,
        Playing_hp_tread = 12,
        Settlement_coin_add50 = 13,
        Playing_hp_tread_add20 = 14,
        Playing_attack3_buff = 15,
        Playing_silk = 16,
        Playing_unbeatable = 17,
        Playing_tunnel = 18,
        Partner_spear = 19,
        Partner_firebird = 20,
        //道具伙伴
        Partner_prop_sm = 21,
        Partner_prop_lx = 22,
        Partner_drag = 23,
        //服务器注意ID
        PropSkill_beiken = 24,
        PropSkill_leidi = 25,
        PropSkill_tianshen = 26,
        PropSkill_honghuang = 27,

        Occultbuff_silver2coin = 28,
        Occultbuff_gonggong2duoduo = 29,
        Occultbuff_magnet_time = 30,

        Addition_hp = 31,
        Adition_atk = 32,

        Addition_prop_time = 33,     //获得道具时长
        Beiken_start = 35,
        Beiken_die = 36,

        Addition_prop_score = 37,   //获得道具加分时长
    }
    public enum LoadingType
    {
        type_runScene = 0,//demo之前的加载样式
        type_UIScene = 1,//做hud界面时的加载样式,显示场景背景图，及loadingui
    }
    /// <summary>
    /// No member is 0, so an unassigned UIName field holds a value that matches no name.
    /// </summary>
    [System.Serializable]
    public enum UIName
    {
        MainUI=1,
        RoleUI=2,
    }
    public enum UISoundType
    {
        /// <summary>
        /// Ids jump from 0 to 101, so these numbers are fixed codes rather than positions in the
        /// list.
        /// </summary>
        没声音=0,
        常规=101,
        关闭=102,
        挑战=103,
    }
    public enum MonsterType
    {
        Cactus=0,
        SLM=1,
    }
    public enum RankMode
    {
        None,
        Spiral,
    }

    public enum RoadType
    {
        /// <summary>
        /// None is 0, so a RoadType left unset reads as None.
        /// </summary>
        None=0,
        StraightRoad = 1,
        DoubleRoad = 2,
        SlideRoad = 3,
        InterruptedRoad = 4,
        ClimbRoad=5,
        LoopRoad = 6,
        StropRoad = 7,
        SpiralRoad = 8,
        FlickRoad = 9,
    }

    /// <summary>
    /// 触发杀死怪物的类型
    /// </summary>
    public enum KillType
    {
        /// <summary>
        /// 没有触发杀死怪物
        /// </summary>
        None=0,
        /// <summary>
        /// 普通杀死
        /// </summary>
        Normal,
        /// <summary>
        /// prefect杀死
        /// </summary>
        Prefect,
    }

    /// <summary>
    /// 皮肤的品质类型
    /// </summary>
    public enum QualityType
    {
        /// <summary>
        /// 空类型
        /// </summary>
        Type_Null=0,
        /// <summary>
        /// 绿色
        /// </summary>
        Type_Green,
        /// <summary>
        /// 蓝色
        /// </summary>
        Type_Blue,
        /// <summary>
        /// 紫色
        /// </summary>
        Type_Purple,
        /// <summary>
        /// Golden
        /// </summary>
        Type_Golden,
    }

    /// <summary>
    /// 伙伴宠物的当前状态
    /// </summary>
    public enum PartAwardsState
    {
        /// <summary>
        /// 名称的奖励状态
        /// </summary>
        NotFinish=0,    //任务未完成
        /// <summary>
        /// Takes the value 1 by counting on from NotFinish = 0, and FinishAndGeted below becomes 2.
        /// </summary>
        FinishNotGet,   //任务完成,还没有领,还没有收集完奖状
        FinishAndGeted, //任务完成，已领取，已经收集完奖状
    }
}
