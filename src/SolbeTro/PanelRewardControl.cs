/*
 * Runs a slot-machine style reward panel shown after a level win. Show grants one item at once,
 * fills the reel columns with decorative icons and calls Init, which starts a state machine that
 * FixedUpdate advances. The columns speed up, scroll until the player presses stop, then slow
 * down, and a moving selector picks which of four slots gets the real reward. After that, either a
 * confirm button appears or a paid option to take the other three slots; a successful payment
 * grants them and animates all three. Every exit path loads another scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using CustomET;

namespace SolbeTro
{
    public class PanelRewardControl : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so it points at the most recently awoken panel.
        /// </summary>
        public static PanelRewardControl Instance;
        /// <summary>
        /// Decided on each Show by SetCanBuyAll; it selects which buttons SwitchToRewardButon
        /// reveals and whether the mask can close the panel.
        /// </summary>
        private bool canBuyAll = false;
        /// <summary>
        /// Set when the buy-all animation starts, after which TouchButtonReceive no longer calls
        /// Pay; neither Show nor Init clears it.
        /// </summary>
        private bool isBuyed = false;
        private bool isSoundPlay=false;
        public bool CanBuyAll
        {
            get
            {
                return canBuyAll;
            }
            set
            {
                canBuyAll = value;
            }
        }
        /// <summary>
        /// LogicRunning acts only in moveStart, moving and moveEnd; init waits on a 0.5 s timer,
        /// and the two reward states stop all per-step movement.
        /// </summary>
        private enum State
        {
            init,
            moveStart,
            moving,
            moveEnd,
            rewardOneAnimation,
            rewardAllAnimation
        }
        private State nowState;

        /// <summary>
        /// Duration of the speed ramp-up tween; the ramp-down uses a quarter of endTime.
        /// </summary>
        private float startTime;
        private float endTime;
        /// <summary>
        /// Columns scroll from startY down to endY and then wrap back to startY.
        /// </summary>
        private float startY;
        private float endY;
        private float startX;
        private float endX;
        /// <summary>
        /// Width of one selector segment, a quarter of the extended X range.
        /// </summary>
        private float duan;
        /// <summary>
        /// These three flags make sure each tween in the start and end phases is launched only
        /// once, even though the phase logic runs every fixed step.
        /// </summary>
        private bool isBeginStartTween;
        private bool isBeginEndTween1;
        private bool isBeginEndTweenFinish;
        /// <summary>
        /// Distance each column moves per FixedUpdate; tweened from 0 up to speedMax, then down to
        /// speedCreateReward.
        /// </summary>
        private float speed;
        private float speedCreateReward;

        private GameObject panel;
        private GameObject rewardContent;
        private List<GameObject> listRewards;
        /// <summary>
        /// Index of the column that receives the real rewards; -1 while spinning, which keeps the
        /// selector moving and lets EndCreateReward run once.
        /// </summary>
        private int rewardId;
        /// <summary>
        /// Row in the model's reward lists, picked at random in Show and reused by EndCreateReward
        /// to show the same reward that was granted.
        /// </summary>
        private int rewardIndex = -1;

        /// <summary>
        /// imageSelete snaps to one of four slots; imageSelete2 slides continuously and its X
        /// decides the slot; seleteId holds that slot, 0 to 3.
        /// </summary>
        private Image imageSelete;
        private Image imageSelete2;
        private int seleteId;

        /// <summary>
        /// The three slots of the chosen column that were not selected, in child order;
        /// DoRewardAllAnimation reads indices 0 to 2.
        /// </summary>
        private List<GameObject> rewardAllList;
        private List<GameObject> rewardAllListMove;
        private GameObject rewardGo;
        private GameObject rewardGoMove;

        private Button buttonStop;
        private Button buttonReceive;
        private Button buttonSure;
        private Button buttonMask;
        private Button buttonClose;

        public Text textReceive;
        public Text textTips;

        private GameObject effectLeft; 
        private GameObject effectMid;
        private GameObject effectRight;
        private Text textBack;

        /// <summary>
        /// Base scroll speed per level type 1 to 3; Show scales it by a database rate.
        /// </summary>
        private float[] Speed = new float[] { 0.4f, 0.3f, 0.2f };
        private float speedMax = 0.3f;

        /// <summary>
        /// Caches every child by path, records the reel columns in Content child order, hides
        /// effects and extra buttons, and binds release handlers.
        /// </summary>
        private void Awake()
        {
            Instance = this;
            panel = transform.Find("Panel").gameObject;
            rewardContent = panel.transform.Find("ScrollView/Viewport/Content").gameObject;
            listRewards = new List<GameObject>();
            for (int i = 0; i < rewardContent.transform.childCount; i++)
            {
                listRewards.Add(rewardContent.transform.GetChild(i).gameObject);
            }
            imageSelete = panel.transform.Find("ImageSelete").GetComponent<Image>();
            imageSelete2 = panel.transform.Find("ImageSelete2").GetComponent<Image>();

            effectLeft = transform.Find("EffectLeft").gameObject;
            effectMid = transform.Find("EffectMid").gameObject;
            effectRight = transform.Find("EffectRight").gameObject;
            effectLeft.SetActive(false);
            effectMid.SetActive(false);
            effectRight.SetActive(false);
            textBack = transform.Find("TextBack").GetComponent<Text>();
            textBack.gameObject.SetActive(false);

            buttonStop = panel.transform.Find("ButtonStop").GetComponent<Button>();
            buttonReceive = panel.transform.Find("ButtonReceive").GetComponent<Button>();
            buttonSure = panel.transform.Find("ButtonSure").GetComponent<Button>();
            buttonMask = transform.Find("Mask").GetComponent<Button>();
            buttonClose = panel.transform.Find("ButtonClose").GetComponent<Button>();
            buttonStop.gameObject.SetActive(true);
            buttonReceive.gameObject.SetActive(false);
            buttonSure.gameObject.SetActive(false);
            buttonClose.gameObject.SetActive(false);
            textReceive = buttonReceive.transform.Find("Text").GetComponent<Text>();
            textTips = buttonReceive.transform.Find("TextTips").GetComponent<Text>();

            // Handlers fire on pointer release; each one checks that the sender is its own button.
            EventTriggerListener.Get(buttonStop.gameObject).onUp += TouchButtonStop;
            EventTriggerListener.Get(buttonReceive.gameObject).onUp += TouchButtonReceive;
            EventTriggerListener.Get(buttonSure.gameObject).onUp += TouchButtonSure;
            EventTriggerListener.Get(buttonMask.gameObject).onUp += TouchButtonMask;
            EventTriggerListener.Get(buttonClose.gameObject).onUp += TouchButtonClose;
        }
        void Start()
        {
        }

        /// <summary>
        /// Order matters: the model is reset and loaded before SetCanBuyAll and InitRewards read
        /// it, the reward item is granted before any animation plays, and Init runs last to start
        /// the spin.
        /// </summary>
        public void Show(bool isShow)
        {
            transform.gameObject.SetActive(isShow);
            if (isShow)
            {
                buttonReceive.interactable = true;
                Singleton<PanelRewardModel>.Instance.Init();
                Singleton<PanelRewardModel>.Instance.LoadConfig(GlobalVarMgr.CurLevel);
                SetCanBuyAll();
                InitRewards();
                // Level type 0 draws from the "First" lists; any other type draws from the "One"
                // lists.
                if (PanelResultWinControl.Instance.lastSeleteLevelType == 0)
                {
                    rewardIndex = Random.Range(0, Singleton<PanelRewardModel>.Instance.listRewardFirst.Count);
                    ItemUtil.Add(Singleton<PanelRewardModel>.Instance.listFirst[rewardIndex][0], Singleton<PanelRewardModel>.Instance.listFirst[rewardIndex][1]);
                }
                else
                {
                    rewardIndex = Random.Range(0, Singleton<PanelRewardModel>.Instance.listRewardOne.Count);
                    ItemUtil.Add(Singleton<PanelRewardModel>.Instance.listOne[rewardIndex][0], Singleton<PanelRewardModel>.Instance.listOne[rewardIndex][1]);
                }
                int currentType = MonoSingletonBase<ContextMgr>.Instance.SelectLevel.CurLevel.type;
                // An out-of-range type is logged and treated as 1; for example, type 0 uses
                // Speed[0] = 0.4.
                if (currentType < 1 || currentType > 3)
                {
                    Debug.LogError("Error:PanelRewardControl.Show ContextMgr.Instance.SelectLevel.CurLevel.type = " + currentType);
                    currentType = 1;
                }
                // Example: type 2 with a rate of 1.5 gives 0.3 × 1.5 = 0.45 units per fixed step.
                speedMax = Speed[currentType - 1] * Singleton<DBMgr>.Instance.GetGameInfo("DaManGuanSpeedRate").ToFloat();
                Singleton<PayControl>.Instance.ShowGiftPack_Type8();
                Init();
                // Click area of the receive button comes from two integers in the pay-control JSON
                // config.
                buttonReceive.GetComponent<RectTransform>().sizeDelta = new Vector2(Singleton<PayControlJsonData>.Instance.GetInt("buttonClickAreaLength"), Singleton<PayControlJsonData>.Instance.GetInt("buttonClickAreaWidth"));
            }
            else
            {

            }
        }

        /// <summary>
        /// The GiftBuyLevel entry for this level is read at index CurLevel - 1; BuyOtherThreeItem
        /// writes "1" there, so a level already bought never offers buy-all again.
        /// </summary>
        private void SetCanBuyAll()
        {
            if (Singleton<DBMgr>.Instance.GetPublicInfo("GiftBuyLevel")[GlobalVarMgr.CurLevel - 1].ToInt() == 1)
            {
                CanBuyAll = false;
            }
            else
            {
                // Level 3 reached with type 0 always offers buy-all.
                if (GlobalVarMgr.CurLevel == 3 && PanelResultWinControl.Instance.lastSeleteLevelType == 0)
                {
                    canBuyAll = true;
                }
                else
                {
                    if (Singleton<SelectLevelModel>.Instance.IsPassLevel(3))
                    {
                        // Random.Range(0, 100) yields 0 to 99, so values 0 to 30 give a 31 in 100
                        // chance once level 3 is passed.
                        int num = Random.Range(0, 100);
                        if (num <= 30)
                        {
                            CanBuyAll = true;
                        }
                        else
                        {
                            CanBuyAll = false;
                        }
                    }
                    else
                    {
                        CanBuyAll = false;
                    }
                }
            }

            // Looks up the gift pack entry with the matching title, reading keys 1 to Count, and
            // copies its button caption onto the receive button.
            for (int i = 1; i < Singleton<GiftPackModel>.Instance.infos.Count + 1; i++)
            {
                if (Singleton<GiftPackModel>.Instance.infos[i]["Title"] == "大满贯")
                {
                    buttonReceive.transform.Find("Text").GetComponent<Text>().text = Singleton<GiftPackModel>.Instance.infos[i]["GetBtnText"];
                    break;
                }
            }
        }

        /// <summary>
        /// For column i and slot j, the icon comes from listOthers[j]; row i is used when it
        /// exists, otherwise a random row. Example: with 3 rows and column 5, a random row 0 to 2
        /// is used.
        /// </summary>
        private void InitRewards()
        {
            Singleton<PanelRewardModel>.Instance.RandomRewardOthers();
            for (int i = 0; i < listRewards.Count; i++)
            {
                GameObject content = listRewards[i].transform.Find("Viewport/Content").gameObject;
                for (int j = 0; j < content.transform.childCount; j++)
                {
                    int k = i;
                    Image imageIcon = content.transform.GetChild(j).Find("Icon").GetComponent<Image>();
                    if (i > (Singleton<PanelRewardModel>.Instance.listOthers[j].Count - 1))
                    {
                        k = Random.Range(0, Singleton<PanelRewardModel>.Instance.listOthers[j].Count);
                    }
                    int t = 0;
                    // An empty icon name triggers a reroll, up to 10 tries, after which row 0 is
                    // used regardless.
                    while (Singleton<PanelRewardModel>.Instance.listOthers[j][k][0] == string.Empty)
                    {
                        k = Random.Range(0, Singleton<PanelRewardModel>.Instance.listOthers[j].Count);
                        t++;
                        if (t >= 10)
                        {
                            k = 0;
                            break;
                        }
                    }
                    imageIcon.sprite = ImageLoad.Instance.NewSprite(Singleton<PanelRewardModel>.Instance.listOthers[j][k][0]);
                    imageIcon.SetNativeSize();
                    Text textIcon = imageIcon.transform.Find("Text").GetComponent<Text>();
                    textIcon.text = Singleton<PanelRewardModel>.Instance.listOthers[j][k][1];
                }
            }
        }

        /// <summary>
        /// Resets the spin, disables stop until the ramp-up ends, and computes the wrap and
        /// selector geometry from the current layout.
        /// </summary>
        private void Init()
        {
            nowState = State.init;
            rewardId = -1;

            speed = 0;
            speedCreateReward = 0.1f;
            startTime = 1.3f;
            endTime = 1.3f;
            isBeginStartTween = false;
            isBeginEndTween1 = false;
            isBeginEndTweenFinish = false;

            buttonStop.gameObject.SetActive(true);
            buttonStop.enabled = false;
            buttonStop.interactable = false;
            buttonReceive.gameObject.SetActive(false);

            if (listRewards == null)
            {
                listRewards = new List<GameObject>();
                for (int i = 0; i < rewardContent.transform.childCount; i++)
                {
                    listRewards.Add(rewardContent.transform.GetChild(i).gameObject);
                }
            }
            // With no columns the geometry below cannot be computed, so the spin never starts.
            if (listRewards.Count <= 0)
            {
                Debug.LogError("Error:PanelRewardControl.listRewards.Count <= 0");
                return;
            }
            startY = listRewards[0].transform.localPosition.y;
            endY = listRewards[listRewards.Count - 1].transform.localPosition.y;
            // Extends the wrap point by one average spacing. Example: startY 0, last column -400,
            // 5 columns gives -400 + (-400 / 5) = -480.
            endY += (endY - startY) / listRewards.Count;
            GameObject content = listRewards[0].transform.Find("Viewport/Content").gameObject;
            int cnt = content.transform.childCount;

            startX = imageSelete2.transform.localPosition.x;
            endX = imageSelete.transform.localPosition.x;
            // Same extension for X. Example: startX 0, endX 390 gives 487.5 and duan 121.875,
            // leaving a fifth segment past the last slot.
            endX += (endX - startX) / 4;
            duan = (endX - startX) / 4;
            // Both selector images start at the first slot.
            imageSelete.transform.localPosition = new Vector3(startX, imageSelete.transform.localPosition.y, imageSelete.transform.localPosition.z);
            imageSelete.GetComponent<Button>().interactable = true;
            imageSelete2.transform.localPosition = imageSelete.transform.localPosition;

            float tweenNum = 0;
            // Tweens a throwaway float purely as a 0.5 s delay before moveStart.
            DOTween.To(() => tweenNum, x => tweenNum = x, 0.5f, 0.5f).OnComplete(() =>
            {
                nowState = State.moveStart;
            });

        }
        private void RewardAnimation()
        {
            // Started by name so that BuyOtherThreeItem can stop it by the same name.
            StartCoroutine("DoRewardAnimation");
        }

        /// <summary>
        /// After 1 s, clones the selected slot onto this object above the panel, hides the original
        /// icon and the clone's label, then moves and doubles the clone toward the middle effect
        /// over 0.8 s; OnComplete then shows the label.
        /// </summary>
        private IEnumerator DoRewardAnimation()
        {
            yield return new WaitForSeconds(1.0f);
            AudioManger.Instance.PlaySound(AudioManger.SoundName.UI_GetReward);
            rewardGoMove = gameObject.AddChildToParent(GameObject.Instantiate(rewardGo));
            rewardGoMove.transform.position = rewardGo.transform.position;
            UIDepth uiDepth = rewardGoMove.AddComponent<UIDepth>();
            uiDepth.setOrder(200);
            rewardGo.transform.Find("Icon").gameObject.SetActive(false);
            Text text = rewardGoMove.transform.Find("Icon/Text").GetComponent<Text>();
            text.gameObject.SetActive(false);
            rewardGoMove.transform.DOMove(effectMid.transform.position, 0.8f).OnComplete(() => OnComplete(text, effectMid));
            rewardGoMove.transform.DOScale(new Vector2(2.0f, 2.0f), 0.8f);
        }

        private void RewardAllAnimation()
        {
            isBuyed = true;
            StartCoroutine(DoRewardAllAnimation());
        }

        /// <summary>
        /// Hides the panel and flies clones of the three other slots to the left, middle and right
        /// effects.
        /// </summary>
        private IEnumerator DoRewardAllAnimation()
        {
            yield return new WaitForSeconds(0.5f);
            AudioManger.Instance.PlaySound(AudioManger.SoundName.UI_GetReward);
            panel.SetActive(false);
            rewardAllListMove = new List<GameObject>();
            for (int i = 0; i < 3; i++)
            {
                GameObject go = gameObject.AddChildToParent(GameObject.Instantiate(rewardAllList[i]));
                rewardAllListMove.Add(go);
                go.transform.position = rewardAllList[i].transform.position;
                UIDepth uiDepth = go.AddComponent<UIDepth>();
                uiDepth.setOrder(200);
                rewardAllList[i].transform.Find("Icon").gameObject.SetActive(false);
                Text text = go.transform.Find("Icon/Text").GetComponent<Text>();
                text.gameObject.SetActive(false);
                switch (i)
                {
                    case 0:
                        // Each of the three tweens calls OnComplete with isThree, so every label
                        // is revealed again as each tween finishes.
                        go.transform.DOMove(effectLeft.transform.position, 0.8f).OnComplete(() => OnComplete(text, effectLeft,true,true));
                        break;
                    case 1:
                        go.transform.DOMove(effectMid.transform.position, 0.8f).OnComplete(() => OnComplete(text, effectMid,true,true));
                        break;
                    case 2:
                        go.transform.DOMove(effectRight.transform.position, 0.8f).OnComplete(() => OnComplete(text, effectRight,true,true));
                        break;
                }
                go.transform.DOScale(new Vector2(2.0f, 2.0f), 0.8f);
            }
        }

        /// <summary>
        /// With isThree all three moved labels get 0.5 scale and font size 25; otherwise only the
        /// given label gets font size 35. The effect is then shown, and the back text is shown when
        /// showTextBack is true.
        /// </summary>
        private void OnComplete(Text text, GameObject goEffect,bool showTextBack = false,bool isThree=false)
        {
            if (isThree)
            {
                for (int i = 0; i < rewardAllListMove.Count; i++)
                {
                    Text textRelative = rewardAllListMove[i].transform.Find("Icon/Text").GetComponent<Text>();
                    textRelative.transform.localScale=new Vector2(0.5f,0.5f);
                    textRelative.verticalOverflow = VerticalWrapMode.Overflow;
                    textRelative.fontSize = 25;
                    textRelative.gameObject.SetActive(true);
                }
            }
            else
            {
                text.transform.localScale=new Vector2(0.5f,0.5f);
                text.verticalOverflow = VerticalWrapMode.Overflow;
                text.fontSize = 35;
                text.gameObject.SetActive(true);
            }
            goEffect.SetActive(true);
            textBack.gameObject.SetActive(showTextBack);
        }

        private void OldLogic()
        {
        }

        /// <summary>
        /// Movement runs per physics step, so speed is a distance per fixed step rather than per
        /// second.
        /// </summary>
        void FixedUpdate()
        {
            LogicRunning();
        }

        /// <summary>
        /// Columns and selector move only in the three spin states; entering a reward state freezes
        /// them where they are.
        /// </summary>
        void LogicRunning()
        {
            if (nowState != State.moveStart && nowState != State.moving && nowState != State.moveEnd)
            {
                return;
            }
            switch (nowState)
            {
                case State.moveStart:
                    LogicMoveStart();
                    break;
                case State.moving:
                    LogicMoving();
                    break;
                case State.moveEnd:
                    LogicMoveEnd();
                    break;
            }
            MoveListItems();
            MoveImgSelete();
        }

        void LogicMoveStart()
        {
            if (!isBeginStartTween)
            {
                AudioManger.Instance.PlaySound(AudioManger.SoundName.UI_LuckStart);
                // Ramps speed from its current value, 0 after Init, up to speedMax over startTime.
                DOTween.To(() => speed, x => speed = x, speedMax, startTime).OnComplete(() =>
                {
                    OnStartTweenComplete();
                });
                isBeginStartTween = true;
            }
        }

        void LogicMoving()
        {

        }

        void LogicMoveEnd()
        {
            if (!isBeginEndTween1)
            {
                AudioManger.Instance.PlaySound(AudioManger.SoundName.UI_LuckEnd);
                // Ramps down to speedCreateReward over endTime / 4; with endTime 1.3 that is 0.325
                // s. On completion the reward column is picked.
                DOTween.To(() => speed, x => speed = x, speedCreateReward, endTime / 4.0f).OnComplete(() =>
                {
                    OnEndTweenComplete1();
                });
                isBeginEndTween1 = true;
            }
            else if (isBeginEndTweenFinish)
            {
                // The chosen column keeps scrolling at the slow speed; once its local y drops
                // below -104, the state change stops all motion and the reward is shown.
                if (listRewards[rewardId].transform.localPosition.y < -104)
                {
                    nowState = State.rewardOneAnimation;
                    imageSelete.GetComponent<Button>().interactable = false;
                    RewardAnimation();
                    SwitchToRewardButon();
                }
            }
        }

        /// <summary>
        /// Each column moves down by speed; reaching or passing endY puts it back at startY, so the
        /// columns loop endlessly.
        /// </summary>
        void MoveListItems()
        {
            for (int i = 0; i < listRewards.Count; i++)
            {
                GameObject go = listRewards[i].gameObject;
                go.transform.Translate(Vector2.down * speed);
                if (go.transform.localPosition.y <= endY)
                {
                    go.transform.localPosition = new Vector3(go.transform.localPosition.x, startY, go.transform.localPosition.z);
                }
            }
        }

        void MoveImgSelete()
        {
            if (rewardId == -1)
            {
                // The step is set so the selector crosses the full X range while the columns move
                // four spacings, each (startY - endY) / (Count + 1); at speed 0 the divisor is
                // infinite and the step is 0.
                float add = (endX - startX) / ((startY - endY) / (listRewards.Count + 1) * 4 / speed);
                imageSelete2.transform.Translate(Vector2.right * add);
                for (int i = 0; i < 5; i++)
                {
                    // Finds which duan-wide segment imageSelete2 is in: segments 0 to 3 snap the
                    // highlight to startX + 130 × i and record seleteId, and segment 4 wraps
                    // imageSelete2 back to startX.
                    if (imageSelete2.transform.localPosition.x >= startX + duan * i && imageSelete2.transform.localPosition.x < startX + duan * (i + 1))
                    {
                        if (i < 4)
                        {
                            imageSelete.transform.localPosition = new Vector3(startX + 130 * i, imageSelete.transform.localPosition.y, imageSelete.transform.localPosition.z);
                            seleteId = i;
                        }
                        else
                        {
                            imageSelete2.transform.localPosition = new Vector3(startX, imageSelete2.transform.localPosition.y, imageSelete2.transform.localPosition.z);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stopping is only possible from here, after full speed is reached.
        /// </summary>
        void OnStartTweenComplete()
        {
            nowState = State.moving;
            AudioManger.Instance.PlaySound(AudioManger.SoundName.UI_LuckLoop);
            buttonStop.enabled = true;
            buttonStop.interactable = true;
            buttonStop.image.material = null;
        }
        /// <summary>
        /// Picks and fills the reward column before setting the flag that LogicMoveEnd polls.
        /// </summary>
        void OnEndTweenComplete1()
        {
            EndCreateReward();
            isBeginEndTweenFinish = true;
        }
        void OnEndTweenComplete2()
        {
            nowState = State.rewardOneAnimation;
            imageSelete.GetComponent<Button>().interactable = false;
            RewardAnimation();
            SwitchToRewardButon();
        }

        private void EndCreateReward()
        {
            // Runs only once per spin, while rewardId is still -1.
            if (rewardId != -1)
            {
                return;
            }
            int maxId = 0;
            // The column with the highest world Y becomes the reward column.
            for (int i = 1; i < listRewards.Count; i++)
            {
                if (listRewards[i].transform.position.y > listRewards[maxId].transform.position.y)
                {                        
                    maxId = i;
                }
            }
            rewardId = maxId;
            GameObject content = listRewards[rewardId].transform.Find("Viewport/Content").gameObject;
            rewardAllList = new List<GameObject>();
            int n = 0;
            for (int i = 0; i < content.transform.childCount; i++)
            {
                // The slot under the selector shows the reward row granted in Show; the other
                // slots get the three-pack rows in child order, n counting 0, 1, 2.
                if (i == seleteId)
                {
                    rewardGo = content.transform.GetChild(i).gameObject;
                    if (PanelResultWinControl.Instance.lastSeleteLevelType == 0)
                    {
                        TempInfo(rewardGo, Singleton<PanelRewardModel>.Instance.listRewardFirst[rewardIndex][0], Singleton<PanelRewardModel>.Instance.listRewardFirst[rewardIndex][1]);
                    }
                    else
                    {
                        TempInfo(rewardGo, Singleton<PanelRewardModel>.Instance.listRewardOne[rewardIndex][0], Singleton<PanelRewardModel>.Instance.listRewardOne[rewardIndex][1]);
                    }
                }
                else
                {
                    rewardAllList.Add(content.transform.GetChild(i).gameObject);
                    TempInfo(content.transform.GetChild(i).gameObject, Singleton<PanelRewardModel>.Instance.listRewardThree[n][0], Singleton<PanelRewardModel>.Instance.listRewardThree[n][1]);
                    n++;
                }
            }
        }

        /// <summary>
        /// Replaces a slot's icon and label and sets the label colour to white.
        /// </summary>
        private void TempInfo(GameObject itemGo, string stringIcon, string stringText)
        {
            Image imageIcon = itemGo.transform.Find("Icon").GetComponent<Image>();
            Text textIcon = imageIcon.transform.Find("Text").GetComponent<Text>();
            imageIcon.sprite = ImageLoad.Instance.NewSprite(stringIcon);
            imageIcon.SetNativeSize();
            textIcon.color = Color.white;
            textIcon.text = stringText;
        }

        /// <summary>
        /// Hides all action buttons first, then shows either receive plus close for buy-all or only
        /// the confirm button.
        /// </summary>
        private void SwitchToRewardButon()
        {
            buttonStop.gameObject.SetActive(false);
            buttonReceive.gameObject.SetActive(false);
            buttonSure.gameObject.SetActive(false);
            buttonClose.gameObject.SetActive(false);
            if (CanBuyAll)
            {
                buttonReceive.gameObject.SetActive(true);
                buttonClose.gameObject.SetActive(true);
            }
            else
            {
                buttonSure.gameObject.SetActive(true);
            }
            // The configured close-button style is 1-based, hence the - 1 when indexing the sprite
            // paths.
            buttonClose.GetComponent<Image>().sprite = ImageLoad.Instance.NewSprite(GiftPackMono.closeBtnImgPaths[Singleton<PayControlJsonData>.Instance.GetInt("closeButtrnFuzziness") - 1]);
            buttonClose.GetComponent<Image>().SetNativeSize();
        }

        #region Button事件
        /// <summary>
        /// Only moving accepts stop; presses during the ramps or afterwards are ignored.
        /// </summary>
        private void TouchButtonStop(GameObject go)
        {
            if (go == buttonStop.gameObject)
            {
                if (nowState == State.moving)
                {
                    nowState = State.moveEnd;
                    AudioManger.Instance.StopSound(AudioManger.SoundName.UI_LuckLoop);
                }
            }
        }

        private void TouchButtonReceive(GameObject go)
        {
            if (go == buttonReceive.gameObject)
            {
                // Left disabled until Buy's callback turns it back on, which blocks repeated
                // payment requests while one is in progress.
                buttonReceive.interactable = false;
                if (!isBuyed)
                {
                    PayBuildPayManage.Instance.Pay(10, Buy);
                }
            }
        }

        /// <summary>
        /// Only the exact string "Success" counts as paid. On success, the level is flagged in
        /// DaManGuanNotFreeBuyed if it is not already set; on failure, a tip is shown and the show
        /// sequence is popped.
        /// </summary>
        public void Buy(string result)
        {
            buttonReceive.interactable = true;
            if (result == "Success")
            {
                BuyOtherThreeItem();
                var dict = Singleton<DBMgr>.Instance.GetPublicInfoDict("DaManGuanNotFreeBuyed");
                if (!dict[GlobalVarMgr.CurLevel].ToBool())
                {
                    Singleton<DBMgr>.Instance.SavePublicInfo("DaManGuanNotFreeBuyed", GlobalVarMgr.CurLevel, true.ToString());
                }
            }
            else
            {
                UIManager.Tip("购买失败", null);
                ShowSequenceMgr.Instance.Pop();
            }
        }

        /// <summary>
        /// Grants every three-pack row, marks GiftBuyLevel so SetCanBuyAll returns false for this
        /// level next time, cancels the single-reward animation and its clone, then starts the
        /// three-item animation.
        /// </summary>
        public void BuyOtherThreeItem()
        {
            for (int i = 0; i < Singleton<PanelRewardModel>.Instance.listRewardThree.Count; i++)
            {
                ItemUtil.Add(Singleton<PanelRewardModel>.Instance.listThree[i][0], Singleton<PanelRewardModel>.Instance.listThree[i][1]);
            }
            Singleton<DBMgr>.Instance.SavePublicInfo("GiftBuyLevel", GlobalVarMgr.CurLevel, "1");
            StopCoroutine("DoRewardAnimation");
            if (rewardGoMove != null)
            {
                rewardGoMove.SetActive(false);
            }
            Destroy(rewardGoMove);
            effectMid.SetActive(false);
            nowState = State.rewardAllAnimation;
            RewardAllAnimation();
        }

        private void TouchButtonSure(GameObject go)
        {
            if (go == buttonSure.gameObject)
            {
                ExitPanel();
            }
        }

        /// <summary>
        /// The mask closes the panel only after buy-all has begun animating, and only when buy-all
        /// was offered.
        /// </summary>
        private void TouchButtonMask(GameObject go)
        {
            if (go == buttonMask.gameObject)
            {
                if (CanBuyAll)
                {
                    if (nowState == State.rewardAllAnimation)
                    {
                        ExitPanel();
                    }
                }
            }
        }

        private void TouchButtonClose(GameObject go)
        {
            if (go == buttonClose.gameObject)
            {
                ExitPanel();
            }
        }

        /// <summary>
        /// One guide condition (level 4, guide not finished, role 5 at level 5) returns to MainUI;
        /// every other case returns to level selection.
        /// </summary>
        private void ExitPanel()
        {
            if (GlobalVarMgr.CurLevel == 4 && !GuideControl.Instance.IsGuideOver && Singleton<RoleModel>.Instance.CurRoleId == 5 && Singleton<RoleModel>.Instance.GetCurRoleInfo().Level == 5)
            {
                LoadSceneManager.LoadScene(LoadingType.type_UIScene, "MainUI");
            }
            else
            {
                LoadSceneManager.LoadScene(LoadingType.type_UIScene, "SelectLevelUI");
            }
        }

        #endregion
    }
}
