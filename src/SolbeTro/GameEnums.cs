/*
 * Enums and ids whose values are stored in the tables or passed as item, window and rule numbers.
 */
namespace SolbeTro
{
    /// <summary>Names of the user tables and columns written by name.</summary>
    public enum DBArgType { ItemCount, PartnerLevel, PowerShopBanJiaLeftCount }

    public enum ActivityEggType { ActivityEggSilver = 1, ActivityEggGolden = 2, ActivityEggGem = 3 }

    /// <summary>Windows of WinManager.Winss, by index.</summary>
    public static class WinType
    {
        public const int PieceToUp = 3;
    }

    public static class WinID
    {
        public const int WinID_DressFind = 2;
        public const int WinID_DressChange = 4;
    }

    /// <summary>Item.Type values.</summary>
    public enum ItemBaseType { ClothesChip = 16 }

    /// <summary>Item.Type values of the columns that have pieces.</summary>
    public enum ColumnType { DRESS = 12, PARTNER = 13 }

    /// <summary>Item.Trait values.</summary>
    public enum TraitRule { GreenTween = 1, BlueTween = 2 }

    public enum EveryDayTaskActivityAwardState { canLing = 0, cannotLing = 1 }

    /// <summary>The highest role level.</summary>
    public enum RoleLevel { YAOSHENG = 5 }

    /// <summary>Item ids of rewards.</summary>
    public enum RewardType { GEM = 2 }

    public enum ShowType { ROLE_UPGRADE = 1 }

    /// <summary>Item ids that a missing resource can be got as.</summary>
    public enum RecieveWays { buyPower = 3 }

    /// <summary>popRule of the type 1 gift packs in the PayControl settings.</summary>
    public enum GiftPackPopRule { NovicePackEveryQuitGame = 1, NovicePackAfterOpenGuide = 2, NovicePackAfterGuide = 3 }

    /// <summary>popRule of the type 2 gift packs in the PayControl settings.</summary>
    public enum ShowGiftPackType2 { IntoOneTime = 1, IntoChuShu = 2, IntoOuShu = 3, IntoMoreThanOneTime = 4, IntoAllTime = 5 }

    /// <summary>popRule of the type 5 gift packs in the PayControl settings.</summary>
    public enum LeiShenPopRule { FistWhenShowFreeGift = 1, AllWhenShowFreeGift = 2 }

    /// <summary>popRule of the type 6 gift packs in the PayControl settings.</summary>
    public enum HongHuangPopRule { OnlyFisrtTime = 1, AllTime = 2 }

    public class AndroidPayConfig
    {
        /// <summary>The pay results, as PayBuildPayManage hands them to the callback.</summary>
        public enum AndroidPayResult { Success }
    }
}

namespace Helper
{
    public class InfoState
    {
        /// <summary>PartAwardsState values.</summary>
        public enum AwardsState { HasGetAward = 2 }
    }
}
