/*
 * Shared data-bind context for the UI, holding role, level, currencies, piece counts, audio
 * volumes and the current page as bindable properties, and registering itself with ContextMgr as
 * its UI when constructed. Init attaches listeners that write each tracked value to DBMgr as a
 * string whenever it changes. Navigation goes through SetPage and ReturnLastPage, which keep a
 * stack of earlier pages and queue the guide check. They call CheckPageChange before assigning
 * Page, so the first-visit flags in GlobalVarMgr are updated against the page being left. Some
 * setters have side effects: Level runs an achievement check and the two volume setters drive
 * AudioManger.
 */
using System.Collections.Generic;
using Slash.Unity.DataBind.Core.Data;
using CustomET;
using UnityEngine;

namespace SolbeTro
{
    public class UIContext : Context
    {
        public UIContext()
        {
            // The last UIContext constructed becomes the one ContextMgr exposes, since each
            // constructor overwrites that reference.
            MonoSingletonBase<ContextMgr>.Instance.UI = this;
        }

        /// <summary>
        /// Each Property backs the public wrapper of the same name below; the strings passed to
        /// RegisterListener in Init use those wrapper names.
        /// </summary>
        readonly Property<string> pageProperty = new Property<string>();
        readonly Property<string> lastPageProperty = new Property<string>();
        readonly Property<int> roleIdProperty = new Property<int>();
        readonly Property<int> levelProperty = new Property<int>();
        readonly Property<bool> uselevelTempProperty = new Property<bool>();
        readonly Property<float> percentProperty = new Property<float>();
        readonly Property<int> powerProperty = new Property<int>();
        readonly Property<int> powerLimitProperty = new Property<int>();
        readonly Property<int> goldProperty = new Property<int>();
        readonly Property<int> gemProperty = new Property<int>();
        readonly Property<int> LuckProperty = new Property<int>();
        readonly Property<int> gloryProperty = new Property<int>();
        readonly Property<int> dressPieceCountProperty = new Property<int>();
        readonly Property<int> PartnerPieceCountProperty = new Property<int>();
        readonly Property<int> partnerProperty = new Property<int>();
        readonly Property<int> mountProperty = new Property<int>();
        readonly Property<float> gameyinyueProperty = new Property<float>();
        readonly Property<float> gameyinxiaoProperty = new Property<float>();
        readonly Property<bool> skillOpenProperty = new Property<bool>();
        readonly Property<bool> openGiftProperty = new Property<bool>();
        /// <summary>
        /// Navigation history: SetPage pushes the page being left and ReturnLastPage pops it. An
        /// entry can be null or empty if SetPage runs before Page was ever set, which
        /// ReturnLastPage maps to "MainUI".
        /// </summary>
        public Stack<string> lastPages = new Stack<string>();

        public override void Init()
        {                      
            // Each listener stores the changed value's ToString under a DBMgr key. Most keys equal
            // the property name, but RoleId saves as "CurRoleId" and Level as "GameLevel".
            // Percent, uselevelTemp, OpenGift, Page and LastPage get no save listener here.
            RegisterListener("RoleId", (data) => Singleton<DBMgr>.Instance.SaveGameInfo("CurRoleId", data.ToString()));
            RegisterListener("Level", (data) => Singleton<DBMgr>.Instance.SaveGameInfo("GameLevel", data.ToString()));
            RegisterListener("Power", (data) => Singleton<DBMgr>.Instance.SaveGameInfo("Power", data.ToString()));
            RegisterListener("Gold", (data) => Singleton<DBMgr>.Instance.SaveGameInfo("Gold", data.ToString()));
            RegisterListener("Gem", (data) => Singleton<DBMgr>.Instance.SaveGameInfo("Gem", data.ToString()));
            RegisterListener("Glory", (data) => Singleton<DBMgr>.Instance.SaveGameInfo("Glory", data.ToString()));
            RegisterListener("Luck", (data) => Singleton<DBMgr>.Instance.SaveGameInfo("Luck", data.ToString()));
            RegisterListener("DressPieceCount", (data) => Singleton<DBMgr>.Instance.SaveGameInfo("DressPieceCount", data.ToString()));
            RegisterListener("PartnerPieceCount", (data) => Singleton<DBMgr>.Instance.SaveGameInfo("PartnerPieceCount", data.ToString()));
            RegisterListener("Partner", (data) => Singleton<DBMgr>.Instance.SaveGameInfo("Partner", data.ToString()));
            RegisterListener("Mount", (data) => Singleton<DBMgr>.Instance.SaveGameInfo("Mount", data.ToString()));
            RegisterListener("Gameyinyue", (data) => Singleton<DBMgr>.Instance.SaveGameInfo("Gameyinyue", data.ToString()));
            RegisterListener("Gameyinxiao", (data) => Singleton<DBMgr>.Instance.SaveGameInfo("Gameyinxiao", data.ToString()));
            RegisterListener("SkillOpen", (data) => Singleton<DBMgr>.Instance.SaveGameInfo("SkillOpen", data.ToString()));
            RegisterListener("PowerLimit", (data) => Singleton<DBMgr>.Instance.SaveGameInfo("PowerLimit", data.ToString()));  
            RegisterListener("Page", delegate(object o) {
                if (GlobalVarMgr.loadingSceneType == LoadingType.type_UIScene)
                {
                    GameObject go = GameObject.Find("MainUIScene");
                    if (go)
                    {
                    }
                }
            });
        }               
     

        public int RoleId
        {
            get { return roleIdProperty.Value; }
            set { roleIdProperty.Value = value; }
        }

        public int Level
        {
            get { return levelProperty.Value; }            
            set
            {
                levelProperty.Value = value;
                // The achievement check runs after the value is stored and on every assignment,
                // reporting the new level under AchievementType.ZhangHaoShengJiDao.
                MonoSingletonBase<AchievementCheckManager>.Instance.Check(AchievementType.ZhangHaoShengJiDao, value);
            }
        }

        public float Percent
        {
            get { return percentProperty.Value; }
            set { percentProperty.Value = value; }
        }

        public int Power
        {
            get { return powerProperty.Value; }
            set { powerProperty.Value = value; }
        }

        public int PowerLimit
        {
            get { return powerLimitProperty.Value; }
            set { powerLimitProperty.Value = value; }
        }

        public int Gold
        {
            get { return goldProperty.Value; }
            set { goldProperty.Value = value; }
        }

        public int Gem
        {
            get { return gemProperty.Value; }
            set { gemProperty.Value = value; }
        }

        public int Glory
        {
            get { return gloryProperty.Value; }
            set { gloryProperty.Value = value; }
        }

        public int Luck
        {
            get { return LuckProperty.Value; }
            set { LuckProperty.Value = value; }
        }

        public int DressPieceCount
        {
            get { return dressPieceCountProperty.Value; }
            set { dressPieceCountProperty.Value = value; }
        }

        public int PartnerPieceCount
        {
            get { return PartnerPieceCountProperty.Value; }
            set { PartnerPieceCountProperty.Value = value; }
        }

        public int Partner
        {
            get { return partnerProperty.Value; }
            set { partnerProperty.Value = value; }
        }

        public int Mount
        {
            get { return mountProperty.Value; }
            set { mountProperty.Value = value; }
        }

        public float Gameyinyue
        {
            get { return gameyinyueProperty.Value; }
            set
            {
                gameyinyueProperty.Value = value;
                // Every assignment also pushes the value to AudioManger's music volume, so the
                // bound value and the playing volume stay in step.
                AudioManger.Instance.MusicVolume = value;
            }
        }

        public float Gameyinxiao
        {
            get { return gameyinxiaoProperty.Value; }
            set
            {
                gameyinxiaoProperty.Value = value;
                // Same mirroring as Gameyinyue, but into the sound-effect volume.
                AudioManger.Instance.SoundVolume = value;
            }
        }

        public bool SkillOpen
        {
            get { return skillOpenProperty.Value; }
            set { skillOpenProperty.Value = value; }
        }
        public bool uselevelTemp
        {
            get { return uselevelTempProperty.Value; }
            set { uselevelTempProperty.Value = value; }
        }

        public bool OpenGift
        {
            get { return openGiftProperty.Value; }
            set { openGiftProperty.Value = value; }
        }
  
        public string Page
        {
            get { return pageProperty.Value; }
            set { pageProperty.Value = value; }
        }

        public string LastPage
        {
            get { return lastPageProperty.Value; }
            set { lastPageProperty.Value = value; }
        }

        public void SetPage(string newPage)
        {
            // Null or the current page returns early, with no history entry, refresh check or
            // guide push; SetPage("RoleUI") while already on RoleUI does nothing.
            if (newPage == null || newPage == Page) return;
            SingletonMono<RefreshController>.Instance.CheckRefresh();
            // Pushes the page being left, not newPage, so a later ReturnLastPage comes back here.
            lastPages.Push(Page);
            ShowSequenceMgr.Instance.Push(SingletonMonoBehaviour<CanGuide>.Instance.SetCanGuide);//添加引导进队列
            // Arguments are (new, current) and Page is not yet reassigned, so CheckPageChange sees
            // the outgoing page as its lastPage.
            CheckPageChange(newPage, Page);
            this.Page = newPage;
        }

        public void PushSetPage(object o)
        {
            // Adapter for callbacks that pass an object: a non-string argument throws
            // InvalidCastException, while null reaches SetPage and is ignored.
            this.SetPage(((string)o));
        }

        public void ShowPowerShop()
        {
            MonoSingletonBase<UIControllerMono>.Instance.PowerShopMono.Show();
        }

        /// <summary>
        /// The argument is not used. Pops one history entry and falls back to "MainUI" when the
        /// stack is empty or the entry is null or empty. For example, history [MainUI,
        /// SelectLevelUI] while on RoleUI returns to SelectLevelUI and leaves [MainUI].
        /// </summary>
        public void ReturnLastPage(object o=null)
        {           
            ShowSequenceMgr.Instance.Push(SingletonMonoBehaviour<CanGuide>.Instance.SetCanGuide);//添加引导进队列
            if (lastPages.Count > 0)
            {
                string lastPage = lastPages.Pop();
                if (lastPage == null || lastPage == string.Empty) lastPage = "MainUI";
                CheckPageChange(lastPage, Page);
                Page = lastPage;
            }
            else
            {
                CheckPageChange("MainUI", Page);
                Page = "MainUI";
            }
        }

        public void ShowGiftPack(object id)
        {
            // The id arrives as an object that must be a string; it is converted to an int with
            // the ToInt extension before being passed on.
            MonoSingletonBase<PopWinManager>.Instance.ShowGiftPack(((string)id).ToInt());
        }

        public void ShowGiftPackUseGuideHand(object id)
        {
            // Fetches the gift pack's context, marks it to use the guide hand, then opens its
            // window with that same context as data.
            GiftPackContext context = Singleton<GiftPackModel>.Instance.GetContext(((string)id).ToInt());
            context.isUseGuideHand = true;
            MonoSingletonBase<PopWinManager>.Instance.Show(context.window, context);
        }

        public void ShowGiftPackThreeYuan()
        {
            Singleton<PayControl>.Instance.ShowGiftPackThreeYuan();
        }

        //为逻辑层服务，不给UI层用
        private void CheckPageChange(string curPage, string lastPage)
        {
            if ("SelectLevelUI" == lastPage && GlobalVarMgr.isFirstIntoSelectLevelUIPage)
            {
                GlobalVarMgr.isFirstIntoSelectLevelUIPage = false;
            }

            if ("RoleUI" == lastPage && GlobalVarMgr.isFirstIntoRoleUIPage)
            {
                GlobalVarMgr.isFirstIntoRoleUIPage = false;
            }

            if ("RoleUI" == curPage)
            {
                GlobalVarMgr.intoRoleUIPageCount++;
            }

            if (curPage != "Default")
            {
                // Example: when isFirstUI equals string.Empty, entering "MainUI" records it; a
                // later entry into "RoleUI" differs and clears isFirstIntoUI, and nothing in this
                // method sets it back.
                if (GlobalVarMgr.isFirstUI == string.Empty)
                {
                    GlobalVarMgr.isFirstUI = curPage;
                }
                else if (GlobalVarMgr.isFirstUI != curPage)
                {
                    if (GlobalVarMgr.isFirstIntoUI)
                    {
                        GlobalVarMgr.isFirstIntoUI = false;
                        Debug.LogWarning("GlobalVarMgr.isFirstIntoUI:" + GlobalVarMgr.isFirstIntoUI);
                    }
                }
            }
        }
    }


}
