/*
 * Backs the level-selection screen as a data-bound context that registers itself with ContextMgr
 * and holds bindable properties for the current part, the current level and twenty numbered level
 * slots. OnShow loads part 0 through SelectLevelModel, shows the screen, and either plays the
 * awards view when coming back from a won battle whose saved type is 0 or falls through to
 * base.OnShow. Part stepping, level selection and equipping go through CurPart and CurLevel. ToGo
 * checks the selection and power, spends power, stores the selection in DBMgr game info via
 * DealWithGameReturn, and then loads the run scene; OnShow reads that stored type back on return.
 */
using System;
using Slash.Unity.DataBind.Core.Data;
using UnityEngine;
using CustomET;

namespace SolbeTro
{
    public class SelectLevelUIContext : Context
    {
        private SelectLevelInfo Info;

        public int lastTwoId;

        /// <summary>
        /// Each Property&lt;T&gt; keeps the value and notifies data-bound views when it is set; the
        /// public properties below only read and write these.
        /// </summary>
        private readonly Property<Vector2> scroll2Property = new Property<Vector2>();

        private readonly Property<AccountSkillContext> accountSkillContextProperty =
            new Property<AccountSkillContext>();

        private readonly Property<bool> isShowSanYuanTeQuanProperty = new Property<bool>();

        public Vector2 Scroll2
        {
            get { return this.scroll2Property.Value; }
            set { this.scroll2Property.Value = value; }
        }

        public AccountSkillContext accountSkillContext
        {
            get { return this.accountSkillContextProperty.Value; }
            set { this.accountSkillContextProperty.Value = value; }
        }

        private readonly Property<PartLevelContext> curPartProperty = new Property<PartLevelContext>();
        private readonly Property<LevelItemContext> curLevelProperty = new Property<LevelItemContext>();

        /// <summary>
        /// Twenty fixed slots; GetLevelByLevel(n) returns slot n, so only the numbers 1 to 20 reach
        /// a slot.
        /// </summary>
        private readonly Property<LevelItemContext> Level1Property = new Property<LevelItemContext>();
        private readonly Property<LevelItemContext> Level2Property = new Property<LevelItemContext>();
        private readonly Property<LevelItemContext> Level3Property = new Property<LevelItemContext>();
        private readonly Property<LevelItemContext> Level4Property = new Property<LevelItemContext>();
        private readonly Property<LevelItemContext> Level5Property = new Property<LevelItemContext>();
        private readonly Property<LevelItemContext> Level6Property = new Property<LevelItemContext>();
        private readonly Property<LevelItemContext> Level7Property = new Property<LevelItemContext>();
        private readonly Property<LevelItemContext> Level8Property = new Property<LevelItemContext>();
        private readonly Property<LevelItemContext> Level9Property = new Property<LevelItemContext>();
        private readonly Property<LevelItemContext> Level10Property = new Property<LevelItemContext>();
        private readonly Property<LevelItemContext> Level11Property = new Property<LevelItemContext>();
        private readonly Property<LevelItemContext> Level12Property = new Property<LevelItemContext>();
        private readonly Property<LevelItemContext> Level13Property = new Property<LevelItemContext>();
        private readonly Property<LevelItemContext> Level14Property = new Property<LevelItemContext>();
        private readonly Property<LevelItemContext> Level15Property = new Property<LevelItemContext>();
        private readonly Property<LevelItemContext> Level16Property = new Property<LevelItemContext>();
        private readonly Property<LevelItemContext> Level17Property = new Property<LevelItemContext>();
        private readonly Property<LevelItemContext> Level18Property = new Property<LevelItemContext>();
        private readonly Property<LevelItemContext> Level19Property = new Property<LevelItemContext>();
        private readonly Property<LevelItemContext> Level20Property = new Property<LevelItemContext>();

        /// <summary>
        /// Registers this instance as ContextMgr.SelectLevel, so the most recently constructed
        /// instance is the one other code, including RefreshAndEquip, reaches through ContextMgr.
        /// </summary>
        public SelectLevelUIContext()
        {
            MonoSingletonBase<ContextMgr>.Instance.SelectLevel = this;
        }


        /// <summary>
        /// Runs on every show and always reloads part 0 before fetching the account skill context
        /// and showing the screen.
        /// </summary>
        public override void OnShow()
        {
            UpdatePart(0);
			accountSkillContext = Singleton<AccountSkillModel>.Instance.GetContext(1);
            MonoSingletonBase<UIControllerMono>.Instance.SelectLevelUIMono.Show(null);

            // 增加礼包展现
			Singleton<PayControl>.Instance.ShowGiftPack_Type1();

            // The return flag is cleared right away, so only the first show after coming back from
            // a battle can take the awards path.
            if (SceneInMgr.Instance.IsReturnFromSelectLevel)
            {
                SceneInMgr.Instance.IsReturnFromSelectLevel = false;
                if (GlobalVarMgr.IsWinBack)
                {
                    // GameCurSelecType is the value DealWithGameReturn saved before the battle; it
                    // is 0 only when the level played had type 0.
                    int curType = Singleton<DBMgr>.Instance.GetGameInfo("GameCurSelecType").ToInt();
                    if (curType == 0)
                    {
                        // The awards path leaves uselevelTemp true and returns before base.OnShow;
                        // every other path resets the flag to false and calls base.OnShow.
                        MonoSingletonBase<ContextMgr>.Instance.UI.uselevelTemp = true; // 是否触发显示战报动画
                        MonoSingletonBase<UIControllerMono>.Instance.SelectLevelUIMono.ShowAwards();
                        return;
                    }
                }
            }
            MonoSingletonBase<ContextMgr>.Instance.UI.uselevelTemp = false;
            base.OnShow();
        }

        /// <summary>
        /// Every assignment, including one with the same level, also calls UpdateSuggest, so
        /// SelectLevel and RefreshAndEquip both refresh the suggested equipment.
        /// </summary>
        public LevelItemContext CurLevel
        {
            get { return this.curLevelProperty.Value; }
            set
            {
                this.curLevelProperty.Value = value;
                //更新显示的推荐装备;
                MonoSingletonBase<UIControllerMono>.Instance.SelectLevelUIMono.UpdateSuggest();
            }
        }

        /// <summary>
        /// Set only through UpdatePart here; SelectPartUp, SelectPartDown and DealWithGameReturn
        /// read its Id.
        /// </summary>
        public PartLevelContext CurPart
        {
            get { return this.curPartProperty.Value; }
            set
            {
                this.curPartProperty.Value = value;
            }
        }

        public LevelItemContext Level1
        {
            get { return this.Level1Property.Value; }
            set { this.Level1Property.Value = value; }
        }

        public LevelItemContext Level2
        {
            get { return this.Level2Property.Value; }
            set { this.Level2Property.Value = value; }
        }

        public LevelItemContext Level3
        {
            get { return this.Level3Property.Value; }
            set { this.Level3Property.Value = value; }
        }

        public LevelItemContext Level4
        {
            get { return this.Level4Property.Value; }
            set { this.Level4Property.Value = value; }
        }

        public LevelItemContext Level5
        {
            get { return this.Level5Property.Value; }
            set { this.Level5Property.Value = value; }
        }

        public LevelItemContext Level6
        {
            get { return this.Level6Property.Value; }
            set { this.Level6Property.Value = value; }
        }

        public LevelItemContext Level7
        {
            get { return this.Level7Property.Value; }
            set { this.Level7Property.Value = value; }
        }

        public LevelItemContext Level8
        {
            get { return this.Level8Property.Value; }
            set { this.Level8Property.Value = value; }
        }

        public LevelItemContext Level9
        {
            get { return this.Level9Property.Value; }
            set { this.Level9Property.Value = value; }
        }

        public LevelItemContext Level10
        {
            get { return this.Level10Property.Value; }
            set { this.Level10Property.Value = value; }
        }

        public LevelItemContext Level11
        {
            get { return this.Level11Property.Value; }
            set { this.Level11Property.Value = value; }
        }

        public LevelItemContext Level12
        {
            get { return this.Level12Property.Value; }
            set { this.Level12Property.Value = value; }
        }

        public LevelItemContext Level13
        {
            get { return this.Level13Property.Value; }
            set { this.Level13Property.Value = value; }
        }

        public LevelItemContext Level14
        {
            get { return this.Level14Property.Value; }
            set { this.Level14Property.Value = value; }
        }

        public LevelItemContext Level15
        {
            get { return this.Level15Property.Value; }
            set { this.Level15Property.Value = value; }
        }

        public LevelItemContext Level16
        {
            get { return this.Level16Property.Value; }
            set { this.Level16Property.Value = value; }
        }

        public LevelItemContext Level17
        {
            get { return this.Level17Property.Value; }
            set { this.Level17Property.Value = value; }
        }

        public LevelItemContext Level18
        {
            get { return this.Level18Property.Value; }
            set { this.Level18Property.Value = value; }
        }

        public LevelItemContext Level19
        {
            get { return this.Level19Property.Value; }
            set { this.Level19Property.Value = value; }
        }

        public LevelItemContext Level20
        {
            get { return this.Level20Property.Value; }
            set { this.Level20Property.Value = value; }
        }

        public bool isShowSanYuanTeQuan
        {
            get { return this.isShowSanYuanTeQuanProperty.Value; }
            set { this.isShowSanYuanTeQuanProperty.Value = value; }
        }

        /// <summary>
        /// The model refreshes its level list for the part first, and then the part's context is
        /// fetched and bound as CurPart.
        /// </summary>
        private void UpdatePart(int part)
        {
            SelectLevelModel.Instance.UpdateLevelList(part);
            CurPart = SelectLevelModel.Instance.GetPartContext(part);
        }


        public void SelectLevel(LevelItemContext context)
        {
            CurLevel = context;
        }

        /// <summary>
        /// Checks the numbers one by one; for example 7 returns Level7, while 0, 21 or a negative
        /// number returns null.
        /// </summary>
        public  LevelItemContext GetLevelByLevel(int selectLevel)
        {
            if (selectLevel == 1)
            {
                return Level1;
            }
            if (selectLevel == 2)
            {
                return Level2;
            }
            if (selectLevel == 3)
            {
                return Level3;
            }
            if (selectLevel == 4)
            {
                return Level4;
            }
            if (selectLevel == 5)
            {
                return Level5;
            }
            if (selectLevel == 6)
            {
                return Level6;
            }
            if (selectLevel == 7)
            {
                return Level7;
            }
            if (selectLevel == 8)
            {
                return Level8;
            }
            if (selectLevel == 9)
            {
                return Level9;
            }
            if (selectLevel == 10)
            {
                return Level10;
            }
            if (selectLevel == 11)
            {
                return Level11;
            }
            if (selectLevel == 12)
            {
                return Level12;
            }
            if (selectLevel == 13)
            {
                return Level13;
            }
            if (selectLevel == 14)
            {
                return Level14;
            }
            if (selectLevel == 15)
            {
                return Level15;
            }
            if (selectLevel == 16)
            {
                return Level16;
            }
            if (selectLevel == 17)
            {
                return Level17;
            }
            if (selectLevel == 18)
            {
                return Level18;
            }
            if (selectLevel == 19)
            {
                return Level19;
            }
            if (selectLevel == 20)
            {
                return Level20;
            }
            return null;
        }

        /// <summary>
        /// Steps to the previous part; with CurPart.Id 3 it loads part 2, and with Id 1 the target
        /// is 0, so it returns without changing anything.
        /// </summary>
        public void SelectPartUp()
        {
            int tempCurPart = CurPart.Id - 1;
            if (tempCurPart == 0)
            {
                return;
            }
            UpdatePart(tempCurPart);
            // The background is redrawn only after the new part is loaded.
            MonoSingletonBase<UIControllerMono>.Instance.SelectLevelUIMono.UpdateBG();
        }

        /// <summary>
        /// Steps to the next part, bounded by SelectLevelModel.CurPart; with that bound at 4 and
        /// CurPart.Id 4, the target 5 is rejected and nothing changes.
        /// </summary>
        public void SelectPartDown()
        {
            int tempCurPart = CurPart.Id + 1;
            if(tempCurPart > SelectLevelModel.Instance.CurPart){
                return;
            }
            UpdatePart(tempCurPart);
            MonoSingletonBase<UIControllerMono>.Instance.SelectLevelUIMono.UpdateBG();
        }

        /// <summary>
        /// Expects CurLevel to be set; an Id of 0 or less counts as no level chosen and only shows
        /// a tip.
        /// </summary>
        public void ToGo()
        {
            if (CurLevel.Id <= 0)
            {
                UIManager.Tip("没有选关卡！");
                return;
            };
            // With UI.Power 5 and a level costing 6, the gift pack offer is shown and nothing is
            // spent or saved.
            if (MonoSingletonBase<ContextMgr>.Instance.UI.Power < CurLevel.Power)
            {
                // 显示购买体力礼包 Type4
                Singleton<PayControl>.Instance.ShowGiftPackResource_Type4((int) RecieveWays.buyPower);

                return;
            }
            // The level's power cost is charged by adding its negative to item "3", before any
            // battle setup.
            ItemUtil.Add("3", -CurLevel.Power);
            if (GlobalVarMgr.isFirstIntoSelectLevelUIPage)
            {
                // 设置一开始标志为假
                GlobalVarMgr.isFirstIntoSelectLevelUIPage = false;
            }
            // Battle setup runs first, then the current part and level are written to game info,
            // and the scene load comes last, after both are done.
            IntoGameUtil.DealWithIntoGame(); // 进入战斗初始化
            DealWithGameReturn(); // 进入战斗

            LoadSceneManager.LoadScene(LoadingType.type_runScene, string.Empty);
        }

        /// <summary>
        /// The argument must be a boxed int, or the cast throws; a number outside 1 to 20 makes
        /// GetLevelByLevel return null, and the next line then throws.
        /// </summary>
        public void RefreshAndEquip(object o)
        {
            int pp = (int) o;
            // The suggested item of slot pp is equipped before the part 0 list is refreshed.
            Equip(GetLevelByLevel(pp).SuggestItemId);
            SelectLevelModel.Instance.UpdateLevelList(0);
            // The slot is looked up again after the refresh and selected on the context registered
            // in ContextMgr, which sets CurLevel and so updates the suggestion.
            MonoSingletonBase<ContextMgr>.Instance.SelectLevel.SelectLevel(GetLevelByLevel(pp));
        }

        /// <summary>
        /// Reads the item's Type from the "Item" config; type 11 sets the role and type 13 sets the
        /// partner, each only when the model reports the item as owned, and any other type does
        /// nothing.
        /// </summary>
        public void Equip(int itemId)
        {
            var itemConfig = Singleton<DBMgr>.Instance.GetConfigDic("Item");
            int type = itemConfig[itemId]["Type"].ToInt();
            if (type == 11)
            {
                if (Singleton<RoleModel>.Instance.HasRoleByItemId(itemId))
                {
                    Singleton<RoleModel>.Instance.SetRoleByItemId(itemId);
                }
            }
            else if (type == 13)
            {
                if (Singleton<PartnerModel>.Instance.HasPartnerByItemId(itemId))
                {
                    Singleton<PartnerModel>.Instance.SetPartnerByItemId(itemId); // 装备伙伴
                }
            }
        }

        /// <summary>
        /// Unlike Equip, sets the role for type 11 without checking ownership and ignores every
        /// other type, including 13.
        /// </summary>
        public void PreSetPage(int itemId)
        {
            // 更改状态
            var itemConfig = Singleton<DBMgr>.Instance.GetConfigDic("Item");
            int type = itemConfig[itemId]["Type"].ToInt();
            if (type == 11)
            {
                Singleton<RoleModel>.Instance.SetRoleByItemId(itemId);               
            }
        }

        /// <summary>
        /// Stores the chosen part, level and type in DBMgr game info so that OnShow can decide what
        /// to show after returning from the battle.
        /// </summary>
        private void DealWithGameReturn()
        {
            int temptCurPart = CurPart.Id;
            int temptCurSelectLevel = CurLevel.Id;
            int temptType = CurLevel.type;

            // This saved part is used only by the else branch below, to skip the write when it is
            // -1.
            int tempPart = Singleton<DBMgr>.Instance.GetGameInfo("GameCurSelectPart").ToInt();

            // For a type 0 level, each key is written only when it differs; for example a
            // CurPart.Id of 2 against a saved "1" writes "2", while an equal value leaves the key
            // untouched.
            if (temptType == 0)
            {
                // 如果真切换页面
                int selectPart = Singleton<DBMgr>.Instance.GetGameInfo("GameCurSelectPart").ToInt();
                int selectLevel = Singleton<DBMgr>.Instance.GetGameInfo("GameCurSelectLevel").ToInt();
                // 设置选中部
                if (temptCurPart != selectPart)
                {
                    Singleton<DBMgr>.Instance.SaveGameInfo("GameCurSelectPart", temptCurPart.ToString());
                }
                // 设置关卡数
                if (temptCurSelectLevel != selectLevel)
                {
                    Singleton<DBMgr>.Instance.SaveGameInfo("GameCurSelectLevel", temptCurSelectLevel.ToString());
                }
                // 设置通关 or 未通关
                if (temptType != Singleton<DBMgr>.Instance.GetGameInfo("GameCurSelecType").ToInt())
                {
                    Singleton<DBMgr>.Instance.SaveGameInfo("GameCurSelecType", temptType.ToString());
                }
                // Copies the current GameExp into GameExpTmp just before the battle.
                Singleton<DBMgr>.Instance.SaveGameInfo("GameExpTmp", Singleton<DBMgr>.Instance.GetGameInfo("GameExp"));
            }
            else
            {
                // For any other level type, the saved type becomes -1 unless the saved part is -1.
                // A -1 is never 0, so the next OnShow after a win skips the awards path.
                if (tempPart != -1)
                {
                    Singleton<DBMgr>.Instance.SaveGameInfo("GameCurSelecType", (-1).ToString());
                }
            }
        }
    }
}
