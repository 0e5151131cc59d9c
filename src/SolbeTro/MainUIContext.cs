/*
 * Backs the main menu through data binding: each public property wraps a Property<T>, so bound UI
 * updates when it is set. The constructor registers the instance as ContextMgr.Main and computes
 * the gift-button flags. UpdateRole fills price, pay mode and text for a role. BuyBtn and the
 * entry methods IntoGame, IntoWujin and IntoFindGem read those values and refuse entry until the
 * current role is owned, opening the buy window or a gift pack instead. liftBtn and rightBtn cycle
 * the current role id through 1 to 5 and reload its info.
 */
using UnityEngine;
using Slash.Unity.DataBind.Core.Data;
using System;

namespace SolbeTro
{
    /// <summary>
    /// 主界面 Context
    /// </summary>
    public class MainUIContext : Context
    {
        #region Properties

        private readonly Property<bool> isOpenWujinProperty = new Property<bool>();

        public bool IsOpenWujin
        {
            get { return isOpenWujinProperty.Value; }
            set
            {
                isOpenWujinProperty.Value = value;
            }
        }
        private readonly Property<bool> isOpenFindGemProperty = new Property<bool>();

        public bool IsOpenFindGem
        {
            get { return isOpenFindGemProperty.Value; }
            set
            {
                isOpenFindGemProperty.Value = value;
            }
        }

        private readonly Property<bool> Gift1Property = new Property<bool>();

        /// <summary>
        /// Gift1 to Gift3 each wrap their own Property; Gift2Property and Gift3Property are
        /// declared below the accessors.
        /// </summary>
        public bool Gift3
        {
            get { return Gift3Property.Value; }
            set
            {
                Gift3Property.Value = value;
            }
        }
        public bool Gift2
        {
            get { return Gift2Property.Value; }
            set
            {
                Gift2Property.Value = value;
            }
        }
        public bool Gift1
        {
            get { return Gift1Property.Value; }
            set
            {
                Gift1Property.Value = value;
            }
        }
        private readonly Property<bool> Gift2Property = new Property<bool>();
        private readonly Property<bool> Gift3Property = new Property<bool>();
        private readonly Property<bool> ShowTelProperty = new Property<bool>();

        public bool ShowTel
        {
            get { return ShowTelProperty.Value; }
            set
            {
                ShowTelProperty.Value = value;
            }
        }
        private readonly Property<int> payProperty = new Property<int>();

        public int Pay
        {
            get { return payProperty.Value; }
            set
            {
                payProperty.Value = value;
            }
        }

        private readonly Property<int> payTypeProperty = new Property<int>();

        public int PayType
        {
            get { return payTypeProperty.Value; }
            set
            {
                payTypeProperty.Value = value;
            }
        }

        private readonly Property<bool> isOnProperty = new Property<bool>();

        public bool IsOn
        {
            get { return isOnProperty.Value; }
            set
            {
                isOnProperty.Value = value;
            }
        }

        private readonly Property<string> payDecProperty = new Property<string>();

        public string PayDec
        {
            get { return payDecProperty.Value; }
            set
            {
                payDecProperty.Value = value;
            }
        }

        private readonly Property<bool> isBuyProperty = new Property<bool>();

        public bool IsBuy
        {
            get { return isBuyProperty.Value; }
            set
            {
                isBuyProperty.Value = value;
            }
        }

        private readonly Property<string> NameProperty = new Property<string>();

        public string Name
        {
            get { return NameProperty.Value; }
            set
            {
                NameProperty.Value = value;
            }
        }

        private readonly Property<bool> BuyWinProperty = new Property<bool>();

        public bool BuyWin
        {
            get { return BuyWinProperty.Value; }
            set
            {
                BuyWinProperty.Value = value;
            }
        }

        private readonly Property<string> SkillDecProperty = new Property<string>();
        public string SkillDec
        {
            get { return SkillDecProperty.Value; }
            set
            {
                SkillDecProperty.Value = value;
            }
        }
        private readonly Property<string> Gift1DecProperty = new Property<string>();
        public string Gift1Dec
        {
            get { return Gift1DecProperty.Value; }
            set
            {
                Gift1DecProperty.Value = value;
            }
        }
        private readonly Property<string> Gift2DecProperty = new Property<string>();
        public string Gift2Dec
        {
            get { return Gift2DecProperty.Value; }
            set
            {
                Gift2DecProperty.Value = value;
            }
        }




        #endregion

        #region
        public MainUIContext()
        {
            // Registers before UpdateGiftBtn runs, so other code can reach this instance through
            // ContextMgr.Main as soon as it exists.
            MonoSingletonBase<ContextMgr>.Instance.Main = this;
            UpdateGiftBtn();
        }
        int RoleId;

        public override void OnShow()
        {
            // When the game goes straight into the run scene, the method returns before
            // base.OnShow, so the gift pack, the egg check and the IsOn reset are all skipped.
            if (Singleton<PayControl>.Instance.IsDirectIntoRunScene())
            {
                return;
            }
            Singleton<PayControl>.Instance.ShowGiftPack_Type1();
            ActivityEggMono.CheckShow();
            base.OnShow();
            IsOn = false;
        }

        public override void OnHide()
        {
            base.OnHide();
            To2DManager.PlayRoleSound("");
        } 

        public void UpdateRole(RoleInfo info)
        {
            // IsBuy is true while the role is level 0, that is, not owned yet; isHaveRole and the
            // buy flow depend on it.
            IsBuy = info.Level == 0;
            // Below the role's BuyLevel, a role with ZhaohuanCostType 2 is priced at ZhaohuanCost
            // in gems (PayType 2). At or above BuyLevel it is priced at GoldCost in gold (PayType
            // 1). Any other cost type gives PayType 3, the gift-pack route. Example: player level
            // 4, BuyLevel 6, cost type 2 gives PayType 2 and Pay = ZhaohuanCost.
            Pay = MonoSingletonBase<ContextMgr>.Instance.UI.Level < info.BuyLevel ? info.ZhaohuanCost : info.GoldCost;
            PayType = info.ZhaohuanCostType == 2 ? (MonoSingletonBase<ContextMgr>.Instance.UI.Level < info.BuyLevel ? 2 : 1) : 3;
            PayDec = string.Format(info.BuyDec, info.BuyLevel);
            Name = info.Name;
            // Only the first line of a multi-line skill description is shown.
            SkillDec = info.SkillDec.Split('\n')[0];
            // Each PropConfig entry is used as a format string, with the gift count filling {0}.
            Gift1Dec = string.Format(Singleton<ConfigData>.Instance.PropConfig[info.Gift1].ToString(), info.Gift1Count);
            Gift2Dec = string.Format(Singleton<ConfigData>.Instance.PropConfig[info.Gift2].ToString(), info.Gift2Count);

            // IsOpenWujin needs level 7 passed and IsOpenFindGem needs level 10 passed.
            IsOpenWujin = Singleton<SelectLevelModel>.Instance.IsPassLevel(7);
            IsOpenFindGem = Singleton<SelectLevelModel>.Instance.IsPassLevel(10);
        }
        public void UpdateGiftBtn()
        {
            // Gift1 is shown while pack "1" is unbought. Packs "2" and "3" also need
            // GetChargingShow to be true.
            Gift1 = !ShopModel.IsBought("1");
            Gift2 = !ShopModel.IsBought("2") && Singleton<PayControlJsonData>.Instance.GetChargingShow();
            Gift3 = !ShopModel.IsBought("3") && Singleton<PayControlJsonData>.Instance.GetChargingShow();
            // ShowTel is true for any nonzero gifts type.
            ShowTel = Singleton<PayControlJsonData>.Instance.GetGiftsType() == 0 ? false : true;

        }

        /// <summary>
        /// Does nothing for an owned role. PayType must come from UpdateRole for the same role. For
        /// gold or gems, the raw GoldCost or ZhaohuanCost is compared with the held amount and
        /// deducted (item 1 for gold, item 2 for gems); the purchase is then saved and ShowEffect
        /// is dispatched with 2. On a shortfall the matching top-up pack opens, with BuyBtn itself
        /// passed as the callback.
        /// </summary>
        public void BuyBtn()
        {
            RoleInfo info = Singleton<RoleModel>.Instance.GetCurRoleInfo();
            if (info.Level > 0)
            {
                return;
            }

            CloseBuyWin();

            if (PayType == 1)
            {
                if (info.GoldCost <= MonoSingletonBase<ContextMgr>.Instance.UI.Gold)
                {
                    ItemUtil.Add(1, -info.GoldCost);
                    Singleton<RoleModel>.Instance.SaveRoleBug(info);
                    Singleton<EventDispatcher>.Instance.Dispatch("ShowEffect", 2);
                }
                else
                {
                    Singleton<PayControl>.Instance.ShowGiftPackResource_Type4(1, BuyBtn);
                }
            }
            else if (PayType == 2)
            {
                if (info.ZhaohuanCost <= MonoSingletonBase<ContextMgr>.Instance.UI.Gem)
                {
                    ItemUtil.Add(2, -info.ZhaohuanCost);
                    Singleton<RoleModel>.Instance.SaveRoleBug(info);
                    Singleton<EventDispatcher>.Instance.Dispatch("ShowEffect", 2);
                }
                else
                {
                    Singleton<PayControl>.Instance.ShowGiftPackResource_Type4(2, BuyBtn);
                }
            }
            else if (PayType == 3)
            {
                // PayType 3 sends the cost as text to the gift-pack window instead of charging
                // here.
                MonoSingletonBase<ContextMgr>.Instance.UI.ShowGiftPack(info.ZhaohuanCost.ToString());
            }
        }

        public void CloseBuyWin()
        {
            BuyWin = false;
        }

        public void TelCompany()
        {
            // OpenURL with a tel: URI asks the platform to dial the number.
            Application.OpenURL("tel:4001234567");
        }
        public void liftBtn()
        {
            RoleId = Singleton<RoleModel>.Instance.CurRoleId;
            // Steps back with wrap-around: role 3 gives 2, and role 1 gives (0 % 5 == 0), so 5.
            RoleId = (RoleId - 1) % 5 == 0 ? 5 : (RoleId - 1) % 5;
            Singleton<RoleModel>.Instance.CurRoleId = RoleId;
            Singleton<RoleModel>.Instance.InitRoleInfo(RoleId);
        }

        public void rightBtn()
        {
            RoleId = Singleton<RoleModel>.Instance.CurRoleId;
            // Steps forward with wrap-around: role 2 gives 3, role 4 gives 5 (5 % 5 == 0), and
            // role 5 gives 1.
            RoleId = (RoleId + 1) % 5 == 0 ? 5 : (RoleId + 1) % 5;
            Singleton<RoleModel>.Instance.CurRoleId = RoleId;
            Singleton<RoleModel>.Instance.InitRoleInfo(RoleId);
        }

        /// <summary>
        /// Gate for the entry methods. It returns true when the role is owned. Otherwise it opens
        /// the buy window for PayType 1 or 2, or the gift pack for PayType 3, and returns false.
        /// </summary>
        bool isHaveRole()
        {
            RoleInfo info = Singleton<RoleModel>.Instance.GetCurRoleInfo();
            if (IsBuy)
            {
                if (PayType == 1)
                {
                    BuyWin = true;
                }
                else if (PayType == 2)
                {
                    BuyWin = true;
                }
                else if (PayType == 3)
                {
                    MonoSingletonBase<ContextMgr>.Instance.UI.ShowGiftPack(info.ZhaohuanCost.ToString());
                }
            }

            return !IsBuy;
        }

        public void IntoFindGem()
        {
            if (!isHaveRole())
            {
                return;
            }
            // The fight type is set before the page switch so the next page sees the chosen mode.
            GlobalVarMgr.CurFightType = FightType.findGem;
            MonoSingletonBase<UIManager>.Instance.SetPage("FindGemUI");
        }

        public void IntoWujin()
        {
            if (!isHaveRole())
            {
                return;
            }
            GlobalVarMgr.CurFightType = FightType.overLess;
            MonoSingletonBase<UIManager>.Instance.SetPage("GloryShopUI");
        }

        public void IntoGame()
        {
            if (!isHaveRole())
            {
                return;
            }

            GlobalVarMgr.CurFightType = FightType.common;
            MonoSingletonBase<UIManager>.Instance.SetPage("SelectLevelUI");
        }
        #endregion
    }
}
