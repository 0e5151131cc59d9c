/*
 * Runs the tutorial flow. Every frame, unless the guide is finished or a step is already running,
 * it checks the current UI page and the lowest unpassed level, then picks a step: it highlights a
 * button through HighlightMask or opens one of the guide panels through ShowGuide. The IsGuiding
 * flag is the shared lock. A step sets it, and it is cleared either by TouchEvent when the
 * highlighted button is touched or by a guide panel hiding itself. Awake must run first, because
 * the guide panels reach the mask and the flags through the static Instance.
 */
using CustomET;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace SolbeTro
{
    public class GuideControl : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake. The guide panel scripts use it to reach scHighlightMask and
        /// IsGuiding.
        /// </summary>
        public static GuideControl Instance;

        public enum GuideState
        {
            /// <summary>
            /// ShowGuide does nothing for Null. It is also the starting value of nowGuide.
            /// </summary>
            Null,

            FirstGame,
            RoleLevelUp,
            Partner,
            PartnerChoose,
            NewRole,
        }

        /// <summary>
        /// Mirrors the persisted "IsGuideOver" game info. Once it is true, Update never starts
        /// another step.
        /// </summary>
        private bool isGuideOver = false;
        /// <summary>
        /// Stays true while a step waits for input, so Update does not restart the same step on
        /// every frame.
        /// </summary>
        private bool isGuiding = false;  //是否正在引导

        private GuideRoleLevelUpUI scGuideRoleLevelUpUI;
        private GuidePartnerUI scGuidePartnerUI;
        private GuideNewRoleUI scGuideNewRoleUI;

        public HighlightMask scHighlightMask;
        /// <summary>
        /// Filled with the GuideFirstGame component, which is added the first time that step runs.
        /// </summary>
        private GuideBase scGuide;

        //具体引导流程记录
        private GuideState nowGuide = GuideState.Null;
        /// <summary>
        /// This and selectUIButon are compared by reference in TouchEvent to end the highlight
        /// steps.
        /// </summary>
        private GameObject mainUIButton;
        private GameObject selectUIButon;

        /// <summary>
        /// Set from outside this code. Its first child is the entry the player must pick in the
        /// PartnerChoose step.
        /// </summary>
        public GameObject partnerContent;
        private GameObject partnerBackButton;

        // Use this for initialization
        void Awake ()
        {
            Instance = this;
            // The paths are hard-coded. If a node is renamed, Find returns null and the
            // .gameObject access throws.
            GameObject canvasObj = GameObject.Find("Canvas");
            mainUIButton = canvasObj.transform.Find("MainUI/Main/RightPanel/btngo").gameObject;
            selectUIButon = canvasObj.transform.Find("SelectLevelUI/SelectLevel/RightPanel/Bottom/ToGo").gameObject;

            scGuideRoleLevelUpUI = canvasObj.transform.Find("Guide/RoleUI").GetComponent<GuideRoleLevelUpUI>();
            scGuidePartnerUI = canvasObj.transform.Find("Guide/PartnerUI").GetComponent<GuidePartnerUI>();
            scGuideNewRoleUI = canvasObj.transform.Find("Guide/NewRoleUI").GetComponent<GuideNewRoleUI>();

            // Reuses or adds a HighlightMask, so scHighlightMask is never null after Awake.
            scHighlightMask = transform.gameObject.GetComponent<HighlightMask>();
            if (scHighlightMask == null)
            {
                scHighlightMask = transform.gameObject.AddComponent<HighlightMask>();
            }
        }

        void Start()
        {
            // Any nonzero stored value counts as finished.
            IsGuideOver = Singleton<DBMgr>.Instance.GetGameInfo("IsGuideOver").ToInt() == 0 ? false : true;
            // Subscribes once in Start and unsubscribes in OnDisable.
            scHighlightMask.TouchButtonEvent += TouchEvent;
        }

        void OnDisable()
        {
            scHighlightMask.TouchButtonEvent -= TouchEvent;
        }

        void Update()
        {
            if (IsGuideOver || IsGuiding || !SingletonMonoBehaviour<CanGuide>.Instance.canGuide)
            {
                return;
            }
            // Polled on every frame. A step that sets IsGuiding stops further calls until that
            // step ends.
            Show(true);
        }

        public void Show(bool isShow)
        {
            if (isShow)
            {
                // Only the MainUI and SelectLevelUI pages start steps. On any other page nothing
                // happens and polling goes on.
                if (MonoSingletonBase<ContextMgr>.Instance.UI.Page == "MainUI")
                {
                    MainLogic();
                }
                else if (MonoSingletonBase<ContextMgr>.Instance.UI.Page == "SelectLevelUI")
                {
                    SelectLogic();
                }
            }
        }

        private void MainLogic()
        {
            // On the main page, the go button stays highlighted until level 2 is passed.
            if (!Singleton<SelectLevelModel>.Instance.IsPassLevel(2))
            {
                scHighlightMask.SetMask(mainUIButton, null, gameObject);
                IsGuiding = true;
            }
        }

        private void SelectLogic()
        {
            // Each branch tests the next level in order (1, 2, 3, 4), so only the first unpassed
            // level decides the step.
            if (!Singleton<SelectLevelModel>.Instance.IsPassLevel(1))
            {
                ShowGuide(GuideState.FirstGame);
                IsGuiding = true;
            }
            else if (!Singleton<SelectLevelModel>.Instance.IsPassLevel(2))
            {
                // Stays true only when every role is still at level 1. For example, levels 1, 1, 2
                // give false, so the upgrade guide is skipped and ToGo is highlighted.
                bool singleRunning = true;
                //第一次到这里
                for (int i = 0; i < Singleton<RoleModel>.Instance.RoleList.Count; ++i)
                {
                    if (Singleton<RoleModel>.Instance.RoleList[i].Level > 1)
                    {
                        singleRunning = false;
                        break;
                    }
                }
                if (singleRunning)
                {
                    ShowGuide(GuideState.RoleLevelUp);
                }
                else
                {
                    scHighlightMask.SetMask(selectUIButon, null, gameObject, true, 1);
                    IsGuiding = true;
                }
            }
            else if (!Singleton<SelectLevelModel>.Instance.IsPassLevel(3))
            {
                // With no partner yet, the partner guide runs first. That guide grants an item and
                // then moves to PartnerChoose.
                if (Singleton<PartnerModel>.Instance.GetPartnerCount() <= 0)
                {
                    ShowGuide(GuideState.Partner);
                }
                else
                {
                    scHighlightMask.SetMask(selectUIButon, null, gameObject, true, 1, false, MonoSingletonBase<ContextMgr>.Instance.UI.Page);
                    IsGuiding = true;
                }
            }
            else if (!Singleton<SelectLevelModel>.Instance.IsPassLevel(4))
            {
                scHighlightMask.SetMask(selectUIButon, null, gameObject);
                IsGuiding = true;
            }
            //第五次引导,为了优化，放到了第四张引导界面
            else if (Singleton<SelectLevelModel>.Instance.IsPassLevel(4))
            {
                // Once level 4 is passed, a type below 3 keeps the new-role guide going, and 3 or
                // more ends the tutorial.
                if (Singleton<SelectLevelModel>.Instance.GetLevelType(4) < 3)
                {
                    //说明已经到了野怪，但是螃蟹还没到开始引导螃蟹的时候
                    if (Singleton<RoleModel>.Instance.RoleList[4].Level < 5)
                    {
                        ShowGuide(GuideState.NewRole);
                    }
                    else
                    {
                        // Selects level 4 before highlighting ToGo, so the tap starts that level.
                        Singleton<SelectLevelModel>.Instance.SetCurLevel(4);
                        scHighlightMask.SetMask(selectUIButon, null, gameObject);
                        IsGuiding = true;
                    }
                }
                else
                {
                    // Saves "1" and then reads it back, which sets IsGuideOver to true and stops
                    // Update for good.
                    Singleton<DBMgr>.Instance.SaveGameInfo("IsGuideOver", "1");
                    IsGuideOver = Singleton<DBMgr>.Instance.GetGameInfo("IsGuideOver").ToInt() == 0 ? false : true;
                }
            }
        }

        public void ShowGuide(GuideState guideState)
        {
            // Recorded before the switch so TouchEvent can tell when the PartnerChoose step is
            // active.
            nowGuide = guideState;
            switch (guideState)
            {
                case GuideState.Null:
                    break;
                case GuideState.FirstGame:
                    scGuide = transform.gameObject.GetComponent<GuideFirstGame>();
                    if (scGuide == null)
                    {
                        scGuide = transform.gameObject.AddComponent<GuideFirstGame>();
                    }
                    // This case leaves IsGuiding unset. SelectLogic sets it after the call.
                    scGuide.Show(true);
                    break;
                case GuideState.RoleLevelUp:
                    scGuideRoleLevelUpUI.Show(true);
                    IsGuiding = true;
                    break;
                case GuideState.Partner:
                    scGuidePartnerUI.Show(true);
                    IsGuiding = true;
                    break;
                case GuideState.PartnerChoose:
                    // The page switch happens first. The close button is then looked up again each
                    // time this step starts.
                    MonoSingletonBase<UIManager>.Instance.SetPage("PartnerUI");
                    GameObject canvasObj = GameObject.Find("Canvas");
                    GameObject partnerUIObj = canvasObj.transform.Find("PartnerUI").gameObject;
                    GameObject partnerObj = partnerUIObj.transform.Find("Partner").gameObject;
                    GameObject topPanelObj = partnerObj.transform.Find("TopPanel").gameObject;
                    partnerBackButton = topPanelObj.transform.Find("CloseBtn").gameObject;
                    scHighlightMask.SetMaskPartnerChoose(0.8f, partnerContent,null,
                        gameObject);
                    IsGuiding = true;
                    break;
                case GuideState.NewRole:
                    scGuideNewRoleUI.Show(true);
                    IsGuiding = true;
                    break;
            }
        }

        /// <summary>
        /// Runs when HighlightMask reports a touch on a highlighted object.
        /// </summary>
        private void TouchEvent(GameObject go)
        {
            if (go == mainUIButton)
            {
                IsGuiding = false;
            }
            else if (go == selectUIButon)
            {
                IsGuiding = false;
            }
            //伙伴选择的时候
            else if (nowGuide == GuideState.PartnerChoose)
            {
                //第一轮，要求是玩家选择一件材料
                if (go == partnerContent.transform.GetChild(0).gameObject)
                {
                    scHighlightMask.SetMask(partnerBackButton, null, gameObject);
                }
                else if (go == partnerBackButton)
                {
                    IsGuiding = false;
                }
            }
        }

        public bool IsGuiding
        {
            set { isGuiding = value;}
            get { return isGuiding; }
        }

        public bool IsGuideOver
        {
            set { isGuideOver = value; }
            get { return isGuideOver; }
        }

        /// <summary>
        /// Reads the database directly instead of the cached flag, using the same rule that nonzero
        /// means over.
        /// </summary>
        public bool GetIsGuideOver()
        {
            int temp = Singleton<DBMgr>.Instance.GetGameInfo("IsGuideOver").ToInt();
            if (temp == 0)
            {
                return false;
            }
            return true;
        }
    }
}
