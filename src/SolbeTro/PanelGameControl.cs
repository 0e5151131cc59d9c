/*
 * Runs the in-run HUD: Init finds every child widget by path, hooks the buttons to touch handlers,
 * subscribes to game-state change events, and sets up the skill buttons and the mission panel for
 * the current fight type. The event handlers then write values into the texts, heart and energy
 * icons, and collect slots. Coroutines and DOTween tweens play short feedback: fairy praise,
 * perfect-attack and score/coin popups, countdowns and cooldown fills. Boss mode swaps the mission
 * panel for a boss countdown and hides some skill buttons, while guide mode pauses the game until
 * the guided button is pressed. Init must run before any other member because it fills every
 * field, and OnDisable removes the subscriptions InitEvent adds.
 */
using UnityEngine;
using System.Collections;
using CustomET;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using System;
using PathologicalGames;

namespace SolbeTro
{
    public class PanelGameControl : MonoBehaviour
    {
        /// <summary>
        /// Signature of the one-shot callback that GiftAnimation runs when it ends.
        /// </summary>
        public delegate void AnimationFinishCallBack();

        /// <summary>
        /// Assigned in Init, so it stays null until a panel has been initialised, and the last
        /// panel to run Init replaces any earlier one.
        /// </summary>
        public static PanelGameControl Instance;

        /// <summary>
        /// Both pools are looked up by name in Init, and gameUIPool is looked up again in StartUI.
        /// </summary>
        private SpawnPool charactersPool, gameUIPool;//需要的节点池
        /// <summary>
        /// Index into spriteSpeak chosen by Speak, reset to -1 at the start of every Speak call.
        /// </summary>
        private int numSpeak = -1;//0:fairy_laud1,1:fairy_laud2,2:fairy_laud3,3:fairy_laud3+
        private CountDownBossUI scCountDown;
        private BossHpUI scBossHpUI;

        private Button buttonMenu;
        /// <summary>
        /// One entry per child of the HP and energy layouts, in child order, so index i in setHpNum
        /// and setMpNum is the i-th icon on screen.
        /// </summary>
        private List<GameObject> listHp, listMp;
        private Text textGold, textScore;
        private GameObject layoutMp, speakSprite, spriteJingling;
        private Image imgSpeak;
        /// <summary>
        /// Four praise bubbles loaded in Init, indexed 0-3 by numSpeak.
        /// </summary>
        private Sprite[] spriteSpeak;
        private GameObject layoutCollect, nodeAttackEffect, nodeScoreAndCoin;
        private Text textAttackNum, textAttackScore, textShowScore, textShowCoin;//连续攻击UI
        PanelMissionTipsControl scPanelMissionTipsControl;

        private Button buttonAtt, buttonJump, buttonSkill;
        private Image imgSkillCD;
        /// <summary>
        /// Set by InitSkill and UpdateRoleSkillCD: false while the role skill is hidden or cooling
        /// down.
        /// </summary>
        private bool skillCanTouch;
        private Button buttonPropSkill1, buttonPropSkill2, buttonPropSkill3;
        /// <summary>
        /// One entry per prop skill type from PropSkill_beiken to PropSkill_honghuang, holding the
        /// dress property value or 0 when the skill is not owned; a non-zero value both enables the
        /// skill's button and gives its cooldown length in seconds.
        /// </summary>
        private List<float> propSkill = new List<float>();
        /// <summary>
        /// Runs parallel to propSkill; an entry goes false on use and returns to true when its
        /// cooldown tween completes.
        /// </summary>
        private List<bool> propSkillCanTouch = new List<bool>();
        private Button buttonShield, buttonMagnet;
        private Text textShield, textShieldGem, textMagnet, textMagnetGem;
        /// <summary>
        /// Gem prices compared with the player's gem count; they are cast to int and negated when
        /// deducted.
        /// </summary>
        private float gemShieldNum = 10f;
        private float gemMagnetNum = 10f;

        private GameObject commonMission, endlessMission, findGemMission, bossMission;
        private Text textCommon, textCommonFinish, textEndless, textFindGem;
        /// <summary>
        /// Last values written to the endless and find-gem labels.
        /// </summary>
        private float metreEndless = 0;
        private long timeFindGem = 0;

        GameObject countDown, bossHp, giftMask;
        /// <summary>
        /// Handle of the most recent DoCountDown, kept so ShowCountDown can stop it when it removes
        /// the label.
        /// </summary>
        Coroutine countDownRoutine;

        /// <summary>
        /// Guide state: guideType decides whether an attack or jump press ends the current guide
        /// step, and guideButton is the moving copy of a button made by ShowGuide.
        /// </summary>
        private bool isGuiding = false;
        private GuideType guideType = GuideType.Type_Null;
        private GameObject guideMask;
        private Button guideButton;
        /// <summary>
        /// Name given to the guide copy so GuideContinue can find and destroy it among the panel's
        /// children.
        /// </summary>
        private string guideButtonName = "GuideButton";
        /// <summary>
        /// Set by the caller before GiftAnimation; it is cleared after it fires, so each assignment
        /// runs only once.
        /// </summary>
        public AnimationFinishCallBack animationFinishCallBack;

        /// <summary>
        /// Must run before any other member. It locates widgets, registers handlers and pooled
        /// objects, and then runs the setup steps in a fixed order.
        /// </summary>
        public void Init()
        {
            // Set first so handlers that read Instance during the setup calls below find this
            // panel.
            Instance = this;

            //数据
            GameObject layoutHp = transform.Find("TopPanel/HpPanel/Layout").gameObject;
            listHp = new List<GameObject>();
            // Collects every heart slot under the HP layout; the number of children caps how many
            // hearts setHpNum can show.
            for (int i = 0, max = layoutHp.transform.childCount; i < max; i++)
            {
                listHp.Add(layoutHp.GetChilds()[i]);
            }
            layoutMp = transform.Find("TopPanel/EnergyPanel/Layout").gameObject;
            listMp = new List<GameObject>();
            for (int i = 0, max = layoutMp.transform.childCount; i < max; i++)
            {
                listMp.Add(layoutMp.GetChilds()[i]);
            }
            textGold = transform.Find("TopPanel/BGGold/Text").GetComponent<Text>();
            textScore = transform.Find("TopPanel/BGScore/Text").GetComponent<Text>();

            //动画精灵
            speakSprite = transform.Find("RightPanel/NodeSpeak/ImageSprite").gameObject;
            imgSpeak = transform.Find("RightPanel/NodeSpeak/ImageSpeak").GetComponent<Image>();
            spriteSpeak = new Sprite[4];
            // i runs from 1 to 4 so the two-digit suffixes 01 to 04 land in indices 0 to 3.
            for (int i = 1, max = spriteSpeak.Length; i <= max; i++)
            {
                spriteSpeak[i - 1] = ImageLoad.Instance.NewSprite("GameUI/imgtiaoz0" + i);
            }

            //收集
            layoutCollect = transform.Find("RightPanel/LayoutCollect").gameObject;

            //完美攻击
            nodeAttackEffect = transform.Find("NodeAttackEffect").gameObject;
            textAttackNum = nodeAttackEffect.transform.Find("TextNum").GetComponent<Text>();
            textAttackScore = nodeAttackEffect.transform.Find("TextScore").GetComponent<Text>();

            //漂浮字样
            nodeScoreAndCoin = transform.Find("NodeScoreAndCoin").gameObject;
            textShowScore = nodeScoreAndCoin.transform.Find("TextScore").GetComponent<Text>();
            textShowCoin = nodeScoreAndCoin.transform.Find("TextCoin").GetComponent<Text>();

            //弹出任务提示
            scPanelMissionTipsControl = transform.Find("NodeMissionTips").GetComponent<PanelMissionTipsControl>();
            // GetComponent returns null when the node has no tips controller, so one is added at
            // runtime in that case.
            if (scPanelMissionTipsControl == null)
            {
                scPanelMissionTipsControl = transform.Find("NodeMissionTips").gameObject.AddComponent<PanelMissionTipsControl>();
            }

            //按钮
            buttonMenu = transform.Find("TopPanel/ButtonMenu").GetComponent<Button>();
            buttonAtt = transform.Find("BottomPanel/ButtonAtt").GetComponent<Button>();
            buttonJump = transform.Find("BottomPanel/ButtonJump").GetComponent<Button>();
            buttonSkill = transform.Find("BottomPanel/ButtonSkill").GetComponent<Button>();
            imgSkillCD = buttonSkill.transform.Find("Image").GetComponent<Image>();
            buttonPropSkill1 = transform.Find("BottomPanel/ButtonProp1").GetComponent<Button>();
            buttonPropSkill2 = transform.Find("BottomPanel/ButtonProp2").GetComponent<Button>();
            buttonPropSkill3 = transform.Find("BottomPanel/ButtonProp3").GetComponent<Button>();

            buttonShield = transform.Find("LeftPanel/ButtonShield").GetComponent<Button>();
            buttonMagnet = transform.Find("LeftPanel/ButtonMagnet").GetComponent<Button>();
            textShield = buttonShield.transform.Find("TextNum").GetComponent<Text>();
            textMagnet = buttonMagnet.transform.Find("TextNum").GetComponent<Text>();
            textShieldGem = buttonShield.transform.Find("TextGem").GetComponent<Text>();
            textMagnetGem = buttonMagnet.transform.Find("TextGem").GetComponent<Text>();

            //任务
            commonMission = transform.Find("TopPanel/BGTarget/Panel1").gameObject;
            endlessMission = transform.Find("TopPanel/BGTarget/Panel2").gameObject;
            findGemMission = transform.Find("TopPanel/BGTarget/Panel3").gameObject;
            bossMission = transform.Find("TopPanel/BGTarget/PanelBoss").gameObject;
            bossMission.SetActive(false);
            textCommon = commonMission.transform.Find("Text").GetComponent<Text>();
            textCommonFinish = commonMission.transform.Find("TextFinish").GetComponent<Text>();
            textEndless = endlessMission.transform.Find("Text").GetComponent<Text>();
            textFindGem = findGemMission.transform.Find("Text").GetComponent<Text>();

            //其它
            guideMask = transform.Find("GuideMask").gameObject;
            guideMask.SetActive(false);
            giftMask = transform.Find("GiftMask").gameObject;
            giftMask.SetActive(false);
            bossHp = transform.Find("BottomPanel/BossHp").gameObject;
            bossHp.SetActive(false);

            //触碰
            EventTriggerListener.Get(buttonMenu.gameObject).onClick += TouchMenu;
            EventTriggerListener.Get(buttonAtt.gameObject).onDown += TouchAtt;
            EventTriggerListener.Get(buttonJump.gameObject).onDown += TouchJump;
            EventTriggerListener.Get(buttonSkill.gameObject).onDown += TouchSkill;
            EventTriggerListener.Get(buttonPropSkill1.gameObject).onDown += TouchPropSkill;
            EventTriggerListener.Get(buttonPropSkill2.gameObject).onDown += TouchPropSkill;
            EventTriggerListener.Get(buttonPropSkill3.gameObject).onDown += TouchPropSkill;
            EventTriggerListener.Get(buttonShield.gameObject).onDown += TouchShield;
            EventTriggerListener.Get(buttonMagnet.gameObject).onDown += TouchMagnet;

            // PoolManager.Pools is indexed by pool name; both pools must already exist when Init
            // runs.
            gameUIPool = PoolManager.Pools["GameUIPool"];
            charactersPool = PoolManager.Pools["CharactersPool"];

            //倒计时
            countDown = gameUIPool.Spawn("CountDown").gameObject;

            //精灵
            spriteJingling = charactersPool.Spawn("LuckyFairy").gameObject;
            To2DManager2.Instance.LoadRoleModel(spriteJingling.transform, new Vector3(0.12f, 0.1f, 0.01f), new Vector3(1f, 1f, 1f), new Vector3(12.3f, 210.4f, 357f), To2DManager2.AnimationType.Null);

            // Order matters: InitEvent subscribes first, createInfo writes the current values and
            // hides every mission panel, and StartUI then reveals only the panel for the fight
            // type. Swapping the last two would hide the panel StartUI just showed.
            InitEvent();
            InitSkill();
            InitPropSkill();
            createInfo();

            StartUI();

        }

        /// <summary>
        /// All seven mission counter events go to setCommonMission, which ignores its argument and
        /// reads the counter for the active mission id. Both collection events go to
        /// setCommonCollect, which recomputes the totals from both sources. Every line here has a
        /// matching removal in OnDisable.
        /// </summary>
        private void InitEvent()
        {
            GameInfo.Instance.RoleInfo.RoleHpChangeEvent += setHpNum;
            GameInfo.Instance.RoleInfo.RoleMpChangeEvent += setMpNum;

            GameInfo.Instance.AccountCheck.ScoreChangeEvnet += setScoreNum;
            GameInfo.Instance.AccountCheck.CoinChangeEvnet += setGoldNum;

            GameInfo.Instance.PropCheck.ShieldChangeEvent += setShieldNum;
            GameInfo.Instance.PropCheck.MagnetChangeEvent += setMagnetNum;

            GameInfo.Instance.DistanceChangeEvent += setEndlessMission;
            GameInfo.Instance.MissionCheck.KillCactusEvent += setCommonMission;
            GameInfo.Instance.MissionCheck.TreadSLMEvent += setCommonMission;
            GameInfo.Instance.MissionCheck.CollectStarEvent += setCommonMission;
            GameInfo.Instance.MissionCheck.CollectCoinEvent += setCommonMission;
            GameInfo.Instance.MissionCheck.CollectColorfulStarEvent += setCommonMission;
            GameInfo.Instance.MissionCheck.CollectPenguinEvent += setCommonMission;
            GameInfo.Instance.MissionCheck.KillBossEvent += setCommonMission;
            GameInfo.Instance.CollectionCheck.CollectionChangeEvent += setCommonCollect;
            GameInfo.Instance.DropItemCheck.DropItemChangeEvent += setCommonCollect;
        }

        /// <summary>
        /// Roles below level 2 have no skill button. Only the enabled case renames the button to
        /// "RoleSkill", the marker ShowBossSpaceSkill checks before toggling it, so a hidden skill
        /// button stays hidden in boss mode too.
        /// </summary>
        private void InitSkill()
        {
            buttonSkill.GetComponent<Image>().sprite = RoleModel.Instance.GetCurRoleInfo().SkillIcon;
            if (RoleModel.Instance.GetCurRoleInfo().Level < 2)
            {
                buttonSkill.gameObject.SetActive(false);
                skillCanTouch = false;
            }
            else
            {
                buttonSkill.gameObject.SetActive(true);
                buttonSkill.name = "RoleSkill";
                skillCanTouch = true;
                imgSkillCD.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Rebuilds both lists from the dress properties and assigns owned skills to the three
        /// buttons in type order, naming each button after its icon string. For example, if only
        /// the second and fourth types have non-zero values, propSkill is [0, a, 0, b], button 1
        /// becomes "imgld" and button 2 becomes "imghhzl", and button 3 stays hidden.
        /// </summary>
        private void InitPropSkill()
        {
            propSkill.Clear();
            propSkillCanTouch.Clear();
            buttonPropSkill1.gameObject.SetActive(false);
            buttonPropSkill2.gameObject.SetActive(false);
            buttonPropSkill3.gameObject.SetActive(false);
            //1背靠；2雷电；3天神；4鸿荒之力
            Dictionary<int, float> dicc;
            dicc = DressModel.Instance.GetPropertyAdd();
            // One entry is added per enum value in the range, and the rest of the class reads
            // indices 0-3, matching ids 1-4 in GetPropSkillIconString.
            for (int i = (int)PropertyAddType.PropSkill_beiken; i <= (int)PropertyAddType.PropSkill_honghuang; i++)
            {
                //有该技能
                float num = dicc.ContainsKey(i) ? dicc[i] : 0;
                propSkill.Add(num);
                propSkillCanTouch.Add(true);
            }
            // count is how many buttons are filled so far; once it reaches 3 no branch matches, so
            // a fourth owned skill gets no button.
            int count = 0;
            for (int i = 0, max = propSkill.Count; i < max; i++)
            {
                if (propSkill[i] != 0)
                {
                    if (count == 0)
                    {
                        buttonPropSkill1.GetComponent<Image>().sprite = ImageLoad.Instance.NewSprite("Item/" + GetPropSkillIconString(i + 1));
                        // The button's name is the lookup key for TouchPropSkill and
                        // ShowBossSpaceSkill, so it must equal the icon string for that id.
                        buttonPropSkill1.name = GetPropSkillIconString(i + 1);
                        buttonPropSkill1.gameObject.SetActive(true);
                        count++;
                    }
                    else if (count == 1)
                    {
                        buttonPropSkill2.GetComponent<Image>().sprite = ImageLoad.Instance.NewSprite("Item/" + GetPropSkillIconString(i + 1));
                        buttonPropSkill2.name = GetPropSkillIconString(i + 1);
                        buttonPropSkill2.gameObject.SetActive(true);
                        count++;
                    }
                    else if (count == 2)
                    {
                        buttonPropSkill3.GetComponent<Image>().sprite = ImageLoad.Instance.NewSprite("Item/" + GetPropSkillIconString(i + 1));
                        buttonPropSkill3.name = GetPropSkillIconString(i + 1);
                        buttonPropSkill3.gameObject.SetActive(true);
                        count++;
                    }
                }
            }
        }

        /// <summary>
        /// Maps a prop skill id from 1 to 4 to its icon name; any other id yields string.Empty. The
        /// result serves as the sprite path suffix and as the button name.
        /// </summary>
        private string GetPropSkillIconString(int id)
        {
            string icon = string.Empty;
            switch (id)
            {
                case 1:
                    icon = "imgbktj";
                    break;
                case 2:
                    icon = "imgld";
                    break;
                case 3:
                    icon = "imgtsxf";
                    break;
                case 4:
                    icon = "imghhzl";
                    break;
            }
            return icon;
        }

        private void StartUI()
        {
            // An unlisted fight type only logs an error, which leaves every mission panel hidden
            // as createInfo set them.
            gameUIPool = PoolManager.Pools["GameUIPool"];
            switch (GlobalVarMgr.CurFightType)
            {
                case FightType.common:
                    CreateCommon();
                    break;
                case FightType.overLess:
                    CreateEndless();
                    break;
                case FightType.findGem:
                    CreateFindGem();
                    break;
                default:
                    Debug.LogError("error: GlobalVarMgr.CurFightType = " + GlobalVarMgr.CurFightType);
                    break;
            }
        }

        private void CreateCommon()
        {
            // info.LoadCommon runs before commonMissionName is read. setCommonMission(0) then
            // fills the counter from the live mission counts, since the argument is ignored.
            GameUIInfo info = GameUIControl.Instance.info;
            commonMission.SetActive(true);
            info.LoadCommon();
            commonMission.transform.Find("TextDec").GetComponent<Text>().text = info.commonMissionName;
            setCommonMission(0);
            CreateCollect();
        }

        private void CreateCollect()
        {
            GameUIInfo info = GameUIControl.Instance.info;
            // Clears the layout and adds one slot per collect entry with a non-zero Need. Each
            // slot is named after the entry's Id so setCommonCollect can find it later by parsing
            // the name.
            layoutCollect.RemoveAllChildren();
            for (int i = 0, max = info.listCollect.Count; i < max; i++)
            {
                if (info.listCollect[i].Need != 0)
                {
                    GameObject temp = layoutCollect.AddChildToParent(
                        GameObject.Instantiate(gameUIPool.Spawn("ItemCollect").gameObject), null);
                    temp.name = info.listCollect[i].Id.ToString();
                    temp.GetComponent<Image>().sprite = info.listCollect[i].IconBg;
                    Image img = temp.transform.Find("Image").GetComponent<Image>();
                    img.sprite = info.listCollect[i].Icon;
                    Text text = temp.transform.Find("Text").GetComponent<Text>();
                    text.text = info.listCollect[i].Count.ToString();
                    // With a count of zero or less, only the slot background stays visible; the
                    // icon and the number are hidden.
                    if (info.listCollect[i].Count <= 0)
                    {
                        img.gameObject.SetActive(false);
                        text.gameObject.SetActive(false);
                    }
                    else
                    {
                        img.gameObject.SetActive(true);
                        text.gameObject.SetActive(true);
                    }
                }
            }
        }

        private void CreateEndless()
        {
            endlessMission.SetActive(true);
            setEndlessMission(GameInfo.Instance.Distance);
        }

        private void CreateFindGem()
        {
            // Find-gem mode shows the endless distance panel and keeps the find-gem panel hidden,
            // the same as ShowBossUI does when it restores this mode.
            endlessMission.SetActive(true);
            findGemMission.SetActive(false);
        }

        private void createInfo()
        {
            // Pushes the current values once so the HUD is correct before any change event
            // arrives.
            setHpNum(GameInfo.Instance.RoleInfo.CurHp);
            setMpNum(GameInfo.Instance.RoleInfo.CurMp);
            setScoreNum(GameInfo.Instance.AccountCheck.CurScore);
            setGoldNum(GameInfo.Instance.AccountCheck.CurCoin);
            setShieldNum(GameInfo.Instance.PropCheck.Shield);
            setMagnetNum(GameInfo.Instance.PropCheck.Magnet);

            // Hides every mission panel so StartUI can reveal just one.
            commonMission.SetActive(false);
            endlessMission.SetActive(false);
            findGemMission.SetActive(false);
        }

        private void OnDisable()
        {
            // Returns early when RoleInfo is null, and in that case no subscription is removed.
            if (GameInfo.Instance.RoleInfo == null) return;
            // Mirrors InitEvent one for one; a handler added there needs its removal here, or the
            // event keeps a reference to this panel after it is disabled.
            GameInfo.Instance.RoleInfo.RoleHpChangeEvent -= setHpNum;
            GameInfo.Instance.RoleInfo.RoleMpChangeEvent -= setMpNum;

            GameInfo.Instance.AccountCheck.ScoreChangeEvnet -= setScoreNum;
            GameInfo.Instance.AccountCheck.CoinChangeEvnet -= setGoldNum;

            GameInfo.Instance.PropCheck.ShieldChangeEvent -= setShieldNum;
            GameInfo.Instance.PropCheck.MagnetChangeEvent -= setMagnetNum;

            GameInfo.Instance.DistanceChangeEvent -= setEndlessMission;
            GameInfo.Instance.MissionCheck.KillCactusEvent -= setCommonMission;
            GameInfo.Instance.MissionCheck.TreadSLMEvent -= setCommonMission;
            GameInfo.Instance.MissionCheck.CollectStarEvent -= setCommonMission;
            GameInfo.Instance.MissionCheck.CollectCoinEvent -= setCommonMission;
            GameInfo.Instance.MissionCheck.CollectColorfulStarEvent -= setCommonMission;
            GameInfo.Instance.MissionCheck.CollectPenguinEvent -= setCommonMission;
            GameInfo.Instance.MissionCheck.KillBossEvent -= setCommonMission;
            GameInfo.Instance.CollectionCheck.CollectionChangeEvent -= setCommonCollect;
            GameInfo.Instance.DropItemCheck.DropItemChangeEvent -= setCommonCollect;
        }

        //#################################################
        //#手指动作
        //#################################################
        #region

        public IEnumerator GiftAnimation()
        {
            // The position and scale are saved so the fairy can snap back after the fly-away
            // tween. Timeline: mask on, praise bubble 0 via Speak(3), 1.6 s pause, then a 0.5 s
            // move by (-300, -150) while shrinking to 0.3, then restore and unmask.
            Vector3 pos = speakSprite.transform.localPosition;
            Vector3 scale = speakSprite.transform.localScale;
            giftMask.SetActive(true);
            Speak(3);
            yield return new WaitForSeconds(1.6f);
            speakSprite.transform.DOBlendableLocalMoveBy(new Vector2(-300, -150), 0.5f);
            speakSprite.transform.DOScale(new Vector2(0.3f, 0.3f), 0.5f);
            yield return new WaitForSeconds(0.5f);
            speakSprite.transform.localPosition = pos;
            speakSprite.transform.localScale = scale;
            giftMask.SetActive(false);
            // The callback is cleared after it runs, so a stale one never fires again on the next
            // gift.
            if (animationFinishCallBack != null)
            {
                animationFinishCallBack();
                animationFinishCallBack = null;
            }
        }

        public void Speak(int attNum)
        {
            // Maps a combo count to a praise: 3 gives bubble 0, 6 gives 1, 10 gives 2, and 15, 20,
            // 25 and so on give 3. Any other count, such as 12 or 11, returns without sound or
            // animation.
            numSpeak = -1;
            if (attNum == 3)
            {
                numSpeak = 0;
                AudioManger.Instance.PlaySound(AudioManger.SoundName.Fairy_Laud1);
            }
            else if (attNum == 6)
            {
                numSpeak = 1;
                AudioManger.Instance.PlaySound(AudioManger.SoundName.Fairy_Laud2);
            }
            else if (attNum == 10)
            {
                numSpeak = 2;
                AudioManger.Instance.PlaySound(AudioManger.SoundName.Fairy_Laud3);
            }
            else if ((attNum > 10) && (attNum % 5 == 0))
            {
                numSpeak = 3;
                AudioManger.Instance.PlaySound(AudioManger.SoundName.Fairy_Laud4);
            }
            else
            {
                return;
            }
            StartCoroutine(SpeakAnimation(numSpeak));
        }

        IEnumerator SpeakAnimation(int num)
        {
            // Plays the fairy's victory animation, then after 0.6 s shows the bubble at the
            // fairy's local position plus (25, 130). The bubble grows from 0.1 to 1.5 while
            // drifting by (-60, -80) over 0.3 s and is hidden 1 s later.
            spriteJingling.GetComponent<FairyAnimator>().Victory();
            yield return new WaitForSeconds(0.6f);
            imgSpeak.sprite = spriteSpeak[num];
            imgSpeak.transform.localPosition = spriteJingling.transform.localPosition + new Vector3(25, 130);
            imgSpeak.transform.localScale = new Vector2(0.1f, 0.1f);
            imgSpeak.gameObject.SetActive(true);
            Tweener t1 = imgSpeak.transform.DOBlendableLocalMoveBy(new Vector2(-60, -80), 0.3f);
            Tweener t2 = imgSpeak.transform.DOScale(new Vector2(1.5f, 1.5f), 0.3f);
            yield return new WaitForSeconds(1f);
            imgSpeak.gameObject.SetActive(false);
        }

        #endregion

        //总漂浮字样#############################################################
        #region

        public void ShowPerfect(int num, int score)
        {
            StartCoroutine(PerfectWait(num, score));
        }

        IEnumerator PerfectWait(int num, int score)
        {
            // Shows the combo number and "+score", pops the node from 1.8 to 2 in 0.05 s, shrinks
            // it to 1 after 0.1 s, and hides it after another second, about 1.1 s in all.
            textAttackNum.text = num.ToString();
            textAttackScore.text = "+" + score.ToString();
            nodeAttackEffect.gameObject.SetActive(true);
            nodeAttackEffect.transform.localScale = new Vector2(1.8f, 1.8f);
            nodeAttackEffect.transform.DOScale(new Vector2(2f, 2f), 0.05f);
            yield return new WaitForSeconds(0.1f);
            nodeAttackEffect.transform.DOScale(new Vector2(1f, 1f), 0.03f);
            yield return new WaitForSeconds(1f);
            nodeAttackEffect.gameObject.SetActive(false);
        }

        /// <summary>
        /// </summary>
        /// <param name="numScore"></param>
        /// <param name="numCoin"></param>
        public void ShowScoreAndCoin(int numScore, int numCoin)
        {
            // Each line is visible only for a positive amount, and the node starts at scale zero
            // so the coroutine can pop it in.
            textShowScore.text = "积分 +" + numScore.ToString();
            textShowCoin.text = "金币 +" + numCoin.ToString();
            textShowScore.gameObject.SetActive((numScore > 0) ? true : false);
            textShowCoin.gameObject.SetActive((numCoin > 0) ? true : false);
            nodeScoreAndCoin.transform.localScale = new Vector2(0, 0);
            StartCoroutine(ScoreAndCoinWait(numScore, numCoin));
        }

        IEnumerator ScoreAndCoinWait(int numScore, int numCoin)
        {
            // Position and colours are saved first because the fade changes both and the node must
            // look the same next time. After 1 s at full scale, the node rises 100 units while
            // both texts fade to alpha 0 over 0.5 s, and then everything is restored and hidden.
            Vector3 nodePos = nodeScoreAndCoin.transform.localPosition;
            Color colorScore = textShowScore.color;
            Color colorCoin = textShowCoin.color;
            nodeScoreAndCoin.SetActive(true);
            nodeScoreAndCoin.transform.DOScale(new Vector2(1, 1), 0.2f);
            yield return new WaitForSeconds(1f);
            nodeScoreAndCoin.transform.DOBlendableLocalMoveBy(new Vector2(0, 100), 0.5f);
            textShowScore.DOColor(new Color(colorScore.r, colorScore.g, colorScore.b, 0), 0.5f)
                .OnUpdate(() =>
                {
                    UpdateColor(textShowScore);
                });
            textShowCoin.DOColor(new Color(colorCoin.r, colorCoin.g, colorCoin.b, 0), 0.5f)
                .OnUpdate(() =>
                {
                    UpdateColor(textShowCoin);
                });
            yield return new WaitForSeconds(0.5f);
            textShowScore.color = colorScore;
            textShowCoin.color = colorCoin;
            UpdateColor(textShowScore);
            UpdateColor(textShowCoin);
            nodeScoreAndCoin.transform.localPosition = nodePos;
            nodeScoreAndCoin.SetActive(false);
        }

        void UpdateColor(Text t)
        {
            // Copies only the text's alpha into the gradient's top and bottom colours and keeps
            // their RGB. Texts without a CustomGradient are left as they are.
            CustomGradient cg = t.GetComponent<CustomGradient>();
            if (cg != null)
            {
                Color colorTop = cg.topColor;
                Color colorBottom = cg.bottomColor;
                cg.topColor = new Color(colorTop.r, colorTop.g, colorTop.b, t.color.a);
                cg.bottomColor = new Color(colorBottom.r, colorBottom.g, colorBottom.b, t.color.a);
            }
        }

        #endregion

        //任务tips跳出#In
        #region

        public void ShowMissionTips()
        {
            scPanelMissionTipsControl.Show(true);
        }

        /// <summary>
        /// 隐藏GameUI界面
        /// </summary>
        public void ShowGameUI(bool isShow)
        {
            // Toggles the right and left panels and the energy row; the HP, gold and score widgets
            // stay as they are. The panels are found by path on every call.
            GameObject rightPanel = transform.Find("RightPanel").gameObject;
            rightPanel.SetActive(isShow);
            GameObject nodeLeft = transform.Find("LeftPanel").gameObject;
            nodeLeft.SetActive(isShow);
            layoutMp.SetActive(isShow);
        }

        #endregion

        //BossMission
        #region

        public void ShowBossUI(bool isShow, float time = 0, float delayTime = 0, Action action = null)
        {
            // All three mission panels are hidden first, and the skill buttons are toggled
            // opposite to the boss panel. Showing adds a CountDownBossUI if missing and starts it
            // with the given time, delay and action. Hiding restores the panel for the fight type
            // and asks GameUIControl to show the game UI.
            commonMission.SetActive(false);
            endlessMission.SetActive(false);
            findGemMission.SetActive(false);
            bossMission.SetActive(isShow);
            ShowBossSpaceSkill(!isShow);
            if (isShow)
            {
                scCountDown = bossMission.GetComponent<CountDownBossUI>();
                if (scCountDown == null)
                {
                    scCountDown = bossMission.AddComponent<CountDownBossUI>();
                }
                scCountDown.Show(true, time, delayTime, action);
            }
            else
            {
                switch (GlobalVarMgr.CurFightType)
                {
                    case FightType.common:
                        commonMission.SetActive(true);
                        break;
                    case FightType.overLess:
                        endlessMission.SetActive(true);
                        break;
                    case FightType.findGem:
                        endlessMission.SetActive(true);
                        findGemMission.SetActive(false);
                        break;
                }
                GameUIControl.Instance.ShowGameUI(true);
            }
        }

        private void ShowBossSpaceSkill(bool isShow)
        {
            // The role skill is toggled only when InitSkill marked it "RoleSkill".
            if (buttonSkill.name == "RoleSkill")
            {
                buttonSkill.gameObject.SetActive(isShow);
            }
            //1背靠；2雷电；3天神；4鸿荒之力
            for (int k = 1; k <= 4; k++)
            {
                if (buttonPropSkill1.name == GetPropSkillIconString(k) && !buttonPropSkill1.name.Equals(GetPropSkillIconString(4)))
                {
                    buttonPropSkill1.gameObject.SetActive(isShow);
                }
                else if (buttonPropSkill2.name == GetPropSkillIconString(k) && !buttonPropSkill2.name.Equals(GetPropSkillIconString(4)))
                {
                    buttonPropSkill2.gameObject.SetActive(isShow);
                }
                else if (buttonPropSkill3.name == GetPropSkillIconString(k) && !buttonPropSkill3.name.Equals(GetPropSkillIconString(4)))
                {
                    buttonPropSkill3.gameObject.SetActive(isShow);
                }
            }
        }

        public void ShowBossHp(bool isShow, int hp, int life)
        {
            // A BossHpUI is added if missing and cached in scBossHpUI. Hiding only deactivates the
            // node and leaves the cached component in place.
            bossHp.SetActive(isShow);
            if (isShow)
            {
                scBossHpUI = bossHp.GetComponent<BossHpUI>();
                if (scBossHpUI == null)
                {
                    scBossHpUI = bossHp.AddComponent<BossHpUI>();
                }
                scBossHpUI.Show(isShow, hp, life);
            }
            else
            { }
        }

        public void SetBossHp(int nowHp)
        {
            // Uses scBossHpUI, so ShowBossHp(true, ...) must have run first.
            scBossHpUI.SetHp(nowHp);
        }

        public void StopBossCountDown(bool isStop)
        {
            // Uses scCountDown, so ShowBossUI(true, ...) must have run first.
            scCountDown.Stop = isStop;
        }

        public void ShowCountDown(float countTime, float waitTime, bool isShow = true,
            GameObject node = null, Action action = null)
        {
            // With no node given, the label goes under this panel.
            if (node == null)
            {
                if (transform.gameObject == null) return;
                node = transform.gameObject;
            }
            GameObject go = null;
            // Looks for a direct child named "CountDown"; if several exist, the last one wins.
            for (int i = 0, max = node.transform.childCount; i < max; i++)
            {
                GameObject temp = node.transform.GetChild(i).gameObject;
                if (temp.name == "CountDown")
                {
                    go = temp;
                }
            }
            // Hiding an existing label stops the stored countdown routine and destroys the label,
            // so its action never runs.
            if (!isShow && go != null)
            {
                StopCoroutine(countDownRoutine);
                GameObject.Destroy(go);
                return;
            }
            // A missing label is created as a copy of the template from Init and named "CountDown"
            // so the next call finds it.
            if (go == null)
            {
                go = node.AddChildToParent(GameObject.Instantiate(countDown), null);
                go.name = "CountDown";
            }
            Text text = go.GetComponent<Text>();
            text.text = countTime.ToString();
            countDownRoutine = StartCoroutine(DoCountDown(countTime, waitTime, text, action));
        }

        IEnumerator DoCountDown(float countTime, float waitTime, Text text, Action action)
        {
            // The loop runs while the count is still at or above 0, playing a tick sound and
            // waiting waitTime each pass. While paused, the wait still passes but nothing is
            // subtracted, so a pause only delays the end. For example, countTime 3 and waitTime 1
            // gives four ticks, showing 2, 1, 0 and -1; the -1 is written in the step that ends
            // the loop, and the label is destroyed right after.
            while (countTime >= 0)
            {
                AudioManger.Instance.PlaySound(AudioManger.SoundName.G_CountDown);
                yield return new WaitForSeconds(waitTime);
                if (!GameInfo.Instance.IsPause)
                {
                    countTime -= waitTime;
                    // Unity's bool check on the Text skips labels already destroyed elsewhere,
                    // such as by ShowCountDown with isShow false.
                    if (text)
                    {
                        text.text = countTime.ToString();
                    }
                }
            }
            if (text)
            {
                GameObject.Destroy(text.gameObject);
            }
            // The action runs once, after the label is gone.
            if (action != null)
            {
                action();
            }
        }

        #endregion

        //#################################################
        //#按钮点击
        //#################################################
        #region

        private void TouchMenu(GameObject go)
        {
            // Ignored in guide mode; otherwise it opens the menu and pauses the game.
            if (go == buttonMenu.gameObject)
            { 
                //暂停
                if (GameUIControl.Instance.IsGuide)
                {
                    return;
                }
                GameUIControl.Instance.showMenu(true);
                GameController.Instance.PauseGame(true);
            }
        }

        private void TouchAtt(GameObject go)
        {
            // In guide mode, a press counts only when the current guide step is an attack step.
            // GuideContinue ends the guide and resumes the game before the attack is issued, and
            // presses at any other step are dropped.
            if (go == buttonAtt.gameObject)
            {
                //攻击
                if (GameUIControl.Instance.IsGuide)
                {
                    if (IsGuideAtt())
                    {
                        GuideContinue();
                    }
                    else
                    {
                        return;
                    }
                }
                GameController.Instance.Attack();
            }
        }

        private void TouchJump(GameObject go)
        {
            // Same gate as TouchAtt, but for jump guide steps.
            if (go == buttonJump.gameObject)
            {
                //跳跃
                if (GameUIControl.Instance.IsGuide)
                {
                    if (IsGuideJump())
                    {
                        GuideContinue();
                    }
                    else
                    {
                        return;
                    }
                }
                GameController.Instance.Jump();
            }
        }

        private void TouchSkill(GameObject go)
        {
            // Forwards to PlaySkill with no guide check.
            if (go == buttonSkill.gameObject)
            { 
                //技能
                GameController.Instance.PlaySkill(); 
            }
        }

        //1背靠；2雷电；3天神；4鸿荒之力
        private void TouchPropSkill(GameObject go)
        {
            // Each skill is found by button name, and its index is its id minus 1. The first three
            // types pass 10 to their skill call and delay the cooldown fill by 10 s, while the
            // fourth starts its cooldown at once. For example, thunder with propSkill[1] = 30
            // shows the fill after 10 s, drains it over 30 s, and is usable again 40 s after the
            // press.
            if (go.name == GetPropSkillIconString(1) && propSkillCanTouch[0])
            {
                RoleController.Instance.roleSkill.PlayBeikeng(10f);
                SkillCD(0, go.transform.Find("Image").GetComponent<Image>(), propSkill[0], 10f);
                // The flag goes false right after use and only OnCompleteCD sets it back, so
                // repeat presses during the effect and the cooldown do nothing.
                propSkillCanTouch[0] = false;
            }
            else if (go.name == GetPropSkillIconString(2) && propSkillCanTouch[1])
            {
                RoleController.Instance.roleSkill.PlayLeidian(10f);
                SkillCD(1, go.transform.Find("Image").GetComponent<Image>(), propSkill[1], 10f);
                propSkillCanTouch[1] = false;
            }
            else if (go.name == GetPropSkillIconString(3) && propSkillCanTouch[2])
            {
                RoleController.Instance.roleSkill.PlayTianshen(10f);
                SkillCD(2, go.transform.Find("Image").GetComponent<Image>(), propSkill[2], 10f);
                propSkillCanTouch[2] = false;
            }
            else if (go.name == GetPropSkillIconString(4) && propSkillCanTouch[3])
            {
                RoleController.Instance.roleSkill.PlayHongHuang(true);
                SkillCD(3, go.transform.Find("Image").GetComponent<Image>(), propSkill[3], 0f);
                propSkillCanTouch[3] = false;
            }
        }
        /// <summary>
        /// CD更新
        /// </summary>
        /// <param name="img"></param>
        /// <param name="time"></param>
        public void SkillCD(int index, Image img, float time, float waitTime = 0)
        {
            // Starts the delayed cooldown fill; an index of -1 runs the animation without touching
            // propSkillCanTouch.
            StartCoroutine(CDAnimation(index, img, time, waitTime));
        }

        IEnumerator CDAnimation(int index, Image img, float time, float waitTime = 0)
        {
            // After the optional wait, nowTime is tweened from time to 0 over time seconds and the
            // fill is nowTime / time, so it drains from 1 to 0. Buttons only exist for non-zero
            // propSkill values, so time is non-zero for every prop skill cooldown started here.
            if (waitTime > 0)
            {
                yield return new WaitForSeconds(waitTime);
            }
            img.gameObject.SetActive(true);
            float nowTime = time;
            DOTween.To(() => { return nowTime; }, x => { nowTime = x; }, 0, time)
                .OnUpdate(() => 
                {
                    UpdateCD(img, nowTime / time);
                })
                .OnComplete(() =>
                {
                    OnCompleteCD(index, img);
                });
        }

        public void UpdateRoleSkillCD(float pre)
        {
            // pre is the remaining fraction used as fillAmount. Any positive value shows the
            // overlay and blocks the skill, and 0 or less hides it and unblocks it.
            if (pre > 0)
            {
                imgSkillCD.gameObject.SetActive(true);
                imgSkillCD.fillAmount = pre;
                skillCanTouch = false;
            }
            else
            {
                imgSkillCD.gameObject.SetActive(false);
                skillCanTouch = true;
            }
        }

        void UpdateCD(Image img, float pre)
        {
            img.fillAmount = pre;
        }

        void OnCompleteCD(int index, Image img)
        {
            // Re-enables the skill, hides the overlay and resets the fill to full for the next
            // run.
            if (index != -1)
            {
                propSkillCanTouch[index] = true;
            }
            img.gameObject.SetActive(false);
            img.fillAmount = 1f;
        }

        private void TouchShield(GameObject go)
        {
            // The touched object is ignored. Without enough gems, the game pauses and the gift
            // pack opens, and the lambda passed to it resumes the game. Otherwise the cost is
            // deducted, one shield is added, and UseShieldCheck runs.
            if (ContextMgr.Instance.UI.Gem < gemShieldNum)
            {
                GameController.Instance.PauseGame(true);
                PayControl.Instance.ShowGiftPackResource_Type4(2, null,
                () =>
                {
                    GameController.Instance.ResumeGame();
                });
                return;
            }
            else
            {
                ItemUtil.Add("2", -(int)gemShieldNum);
                GameInfo.Instance.PropCheck.Shield += 1;
                GameController.Instance.UseShieldCheck();
            }
        }

        private void TouchMagnet(GameObject go)
        {
            //若手里有，则不扣钻石，使用一个吸铁石
            if (GameInfo.Instance.PropCheck.Magnet >= 1)
            {
                GameController.Instance.UseMagnet();
                GameInfo.Instance.PropCheck.Magnet -= 1;
                return;
            }
            //钻石显示
            if (ContextMgr.Instance.UI.Gem < gemMagnetNum)
            {
                GameController.Instance.PauseGame(true);
                PayControl.Instance.ShowGiftPackResource_Type4(2, null,
                () =>
                {
                    GameController.Instance.ResumeGame();
                });
                return;
            }
            else
            {
                ItemUtil.Add("2", -(int)gemMagnetNum);
                GameController.Instance.UseMagnet();
            }
        }

        #endregion

        //#################################################
        //#数值改变
        //#################################################
        #region

        public void setScoreNum(float num)
        {
            textScore.text = num.ToString();
        }

        public void setGoldNum(int num)
        {
            textGold.text = num.ToString();
        }

        public void setHpNum(float num)
        {
            // Slots below maxHp are always shown. The next extraHp slots are shown with their own
            // image alpha set to 0, so only the heart child can appear, and slots beyond that are
            // hidden.
            for (int i = 0, max = listHp.Count; i < max; i++)
            {
                if (i >= GameInfo.Instance.RoleInfo.maxHp)
                {
                    if (i - GameInfo.Instance.RoleInfo.maxHp >= GameInfo.Instance.RoleInfo.extraHp)
                    {
                        listHp[i].SetActive(false);
                    }
                    else
                    {
                        listHp[i].SetActive(true);
                        Color tempColor = (listHp[i].transform.GetComponent<Image>()).color;
                        tempColor.a = 0;
                        (listHp[i].transform.GetComponent<Image>()).color = tempColor;
                    }
                }
                else
                {
                    listHp[i].SetActive(true);
                }
                GameObject imgRed = listHp[i].transform.Find("Image").gameObject;
                GameObject imgGreen = listHp[i].transform.Find("ImageGreen").gameObject;
                // Filled slots are those with i < num. Of these, the first num - extraHp are red
                // and the rest are green. For example, maxHp 3, extraHp 1 and num 4 gives red
                // slots 0-2 and a green slot 3.
                if (i < num)
                {
                    //红爱心
                    if (i < num - GameInfo.Instance.RoleInfo.extraHp)
                    { imgRed.SetActive(true); }
                    //绿爱心
                    else
                    { imgGreen.SetActive(true); }
                }
                else
                {
                    imgRed.SetActive(false);
                    imgGreen.SetActive(false);
                }
            }
        }

        public void setMpNum(float num)
        {
            for (int i = 0, max = listMp.Count; i < max; i++)
            {
                GameObject imgRed = listMp[i].transform.Find("Image").gameObject;
                // Compares the index with a float, so a fractional value rounds up: num 2.5 lights
                // slots 0, 1 and 2.
                if (i < num) { imgRed.SetActive(true); }
                else { imgRed.SetActive(false); }
            }
        }

        public void setShieldNum(int num)
        {
            textShield.text = num.ToString();
        }

        public void setMagnetNum(int num)
        {
            textMagnet.text = num.ToString();

            // With magnets in stock the count is shown; with none, the gem price text is shown
            // instead, matching TouchMagnet's choice of paying with gems only when none are owned.
            if (num > 0)
            {
                textMagnet.gameObject.SetActive(true);
                textMagnetGem.gameObject.SetActive(false);
            }
            else
            {
                textMagnet.gameObject.SetActive(false);
                textMagnetGem.gameObject.SetActive(true);
            }
        }

        public void setCommonMission(int num)
        {
            //存储
            GameUIInfo info = GameUIControl.Instance.info;
            // The argument is ignored: the count comes from the MissionCheck counter for mission
            // ids 1-7, and any other id leaves the stored count unchanged.
            switch (GameUIControl.Instance.info.commonMissionId)
            {
                case 1:
                    info.commonMissionCount = GameInfo.Instance.MissionCheck.KillCactusCounts;
                    break;
                case 2:
                    info.commonMissionCount = GameInfo.Instance.MissionCheck.TreadSLMCounts;
                    break;
                case 3:
                    info.commonMissionCount = GameInfo.Instance.MissionCheck.Collect_S_StarCounts;
                    break;
                case 4:
                    info.commonMissionCount = GameInfo.Instance.MissionCheck.CollectCoinCounts;
                    break;
                case 5:
                    info.commonMissionCount = GameInfo.Instance.MissionCheck.Collect_L_ColorfulStarCounts;
                    break;
                case 6:
                    info.commonMissionCount = GameInfo.Instance.MissionCheck.Collect_L_PenguinCounts;
                    break;
                case 7:
                    info.commonMissionCount = GameInfo.Instance.MissionCheck.KillBossCounts;
                    break;
            }
            //UI显示
            textCommon.text = info.commonMissionCount + "/" + info.commonMissionNeed;
            // Once the need is reached, the stored count is clamped to the need and the mission is
            // flagged finished. For example, need 10 and count 12 stores 10, hides the "12/10"
            // label and shows the finish label.
            if (info.commonMissionCount < info.commonMissionNeed)
            {
                textCommon.gameObject.SetActive(true);
                textCommonFinish.gameObject.SetActive(false);
            }
            else
            {
                info.commonMissionCount = info.commonMissionNeed;
                info.isFinishMission = true;
                textCommon.gameObject.SetActive(false);
                textCommonFinish.gameObject.SetActive(true);
            }
        }

        public void setCommonCollect(Dictionary<int, int> dicc)
        {
            //获取收集数据
            GameUIInfo info = GameUIControl.Instance.info;
            // The argument is ignored and totals are rebuilt from both sources, using only ids
            // present in listCollect. For example, id 5 with 2 drops and 1 collection gives a
            // count of 3. Ids in listCollect must be unique, because Dictionary.Add throws on a
            // repeated key.
            Dictionary<int, int> dropItemDicc = GameInfo.Instance.DropItemCheck.GetDropItemCount();
            Dictionary<int, int> spaceItemDicc = GameInfo.Instance.CollectionCheck.GetCollectionCount();
            Dictionary<int, int> dicc2 = new Dictionary<int, int>();
            for (int i = 0, max = info.listCollect.Count; i < max; i++)
            {
                dicc2.Add(info.listCollect[i].Id, 0);
            }
            foreach (KeyValuePair<int, int> data in dropItemDicc)
            {
                if (dicc2.ContainsKey(data.Key))
                {
                    dicc2[data.Key] += data.Value;
                }
            }
            foreach (KeyValuePair<int, int> data in spaceItemDicc)
            {
                if (dicc2.ContainsKey(data.Key))
                {
                    dicc2[data.Key] += data.Value;
                }
            }

            //更新数据
            for (int i = 0, max = info.listCollect.Count; i < max; i++)
            {
                if (dicc2.ContainsKey(info.listCollect[i].Id))
                {
                    info.listCollect[i].Count = dicc2[info.listCollect[i].Id];
                }
                // Only entries with a positive Need have a slot to update, found by matching the
                // slot name that CreateCollect set to the Id.
                if (info.listCollect[i].Need > 0)
                {
                    for (int k = 0, m = layoutCollect.transform.childCount; k < m; k++)
                    {
                        if (layoutCollect.transform.GetChild(k).name.ToInt() == info.listCollect[i].Id)
                        {
                            GameObject temp = layoutCollect.transform.GetChild(k).gameObject;
                            Image img = temp.transform.Find("Image").GetComponent<Image>();
                            img.sprite = info.listCollect[i].Icon;
                            Text text = temp.transform.Find("Text").GetComponent<Text>();
                            text.text = info.listCollect[i].Count.ToString();
                            if (info.listCollect[i].Count <= 0)
                            { 
                            img.gameObject.SetActive(false);
                            text.gameObject.SetActive(false); 
                            }
                            else
                            {
                            img.gameObject.SetActive(true);
                            text.gameObject.SetActive(true); 
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        ///##无尽
        /// </summary>
        /// <param name="num"></param>
        public void setEndlessMission(float num)
        {
            // Shows the distance as the raw float.
            metreEndless = num;
            textEndless.text = metreEndless.ToString();
        }

        /// <summary>
        ///##寻宝
        /// </summary>
        /// <param name="time"></param>
        public void setFindGemMission(long time)
        {
            // Shows the time as the raw long.
            timeFindGem = time;
            textFindGem.text = timeFindGem.ToString();
        }

        #endregion

        //新手引导
        #region

        public void ShowGuide(GuideType type)
        {
            // Does nothing outside guide mode. The two move types hide the real button, show the
            // mask, and add a copy named GuideButton with its Button disabled. The copy starts at
            // the panel's local position and moves by the real button's local position over 0.5 s
            // after a 0.5 s delay, and the completion handler then enables it and adds the hand.
            // The two plain types just show the real button with a hand.
            if (!GameUIControl.Instance.IsGuide)
            {
                return;
            }
            GameController.Instance.PauseGame(false);
            isGuiding = true;
            guideType = type;
            switch (guideType)
            {
                case GuideType.Type_JumpMove:
                    buttonJump.gameObject.SetActive(false);
                    guideMask.SetActive(true);
                    guideButton = this.gameObject.AddChildToParent(GameObject.Instantiate(buttonJump.gameObject), null)
                        .GetComponent<Button>();
                    guideButton.gameObject.SetActive(true);
                    guideButton.name = guideButtonName;
                    EventTriggerListener.Get(guideButton.gameObject).onDown += TouchGuideJump;
                    guideButton.enabled = false;
                    Vector2 posJump = buttonJump.transform.localPosition;
                    guideButton.transform.localPosition = transform.localPosition;
                    guideButton.transform.DOBlendableLocalMoveBy(posJump, 0.5f).SetDelay(0.5f).OnComplete(OnCompleteJump);
                    break;
                case GuideType.Type_AttMove:
                    buttonAtt.gameObject.SetActive(false);
                    guideMask.SetActive(true);
                    guideButton = this.gameObject.AddChildToParent(GameObject.Instantiate(buttonAtt.gameObject), null)
                        .GetComponent<Button>();
                    guideButton.gameObject.SetActive(true);
                    guideButton.name = guideButtonName;
                    EventTriggerListener.Get(guideButton.gameObject).onDown += TouchGuideAtt;
                    guideButton.enabled = false;
                    Vector2 posAtt = buttonAtt.transform.localPosition;
                    guideButton.transform.localPosition = transform.localPosition;
                    guideButton.transform.DOBlendableLocalMoveBy(posAtt, 0.5f).SetDelay(0.5f).OnComplete(OnCompleteAtt);
                    break;
                case GuideType.Type_Jump:
                    buttonJump.gameObject.SetActive(true);
                    ShowGuideHand(buttonJump.gameObject, 3);
                    break;
                case GuideType.Type_Att:
                    buttonAtt.gameObject.SetActive(true);
                    ShowGuideHand(buttonAtt.gameObject, 2);
                    break;
            }
        }

        public void OnCompleteAtt()
        {
            // Unity's bool check skips the step when GuideContinue has already destroyed the copy
            // before the tween finished.
            if (guideButton)
            {
                guideButton.enabled = true;
                ShowGuideHand(guideButton.gameObject, 2);
            }
        }

        public void OnCompleteJump()
        {
            if (guideButton)
            {
                guideButton.enabled = true;
                ShowGuideHand(guideButton.gameObject, 3);
            }
        }

        private void TouchGuideAtt(GameObject go)
        {
            // Forwards to TouchAtt with the real button's object so its identity check passes and
            // its guide branch ends the guide, then shows the real button again.
            if (go == guideButton.gameObject && guideButton.enabled)
            {
                TouchAtt(buttonAtt.gameObject);
                buttonAtt.gameObject.SetActive(true);
            }
        }

        private void TouchGuideJump(GameObject go)
        {
            if (go == guideButton.gameObject && guideButton.enabled)
            {
                TouchJump(buttonJump.gameObject);
                buttonJump.gameObject.SetActive(true);
            }
        }

        public bool IsGuideAtt()
        {
            if (guideType == GuideType.Type_Att || guideType == GuideType.Type_AttMove)
            {
                return true;
            }
            return false;
        }

        public bool IsGuideJump()
        {
            if (guideType == GuideType.Type_Jump || guideType == GuideType.Type_JumpMove)
            {
                return true;
            }
            return false;
        }

        public void GuideContinue()
        {
            // Clears the guide state, removes hands and effects from both real buttons, destroys
            // every GuideButton copy, hides the mask and resumes the game. TouchAtt and TouchJump
            // call this before issuing their action.
            guideType = GuideType.Type_Null;
            isGuiding = false;
            DestoryGuide(buttonAtt.gameObject);
            DestoryGuide(buttonJump.gameObject);
            for (int i = 0, max = transform.childCount; i < max; i++)
            {
                GameObject temp = transform.GetChild(i).gameObject;
                if (temp.name == guideButtonName)
                {
                    GameObject.Destroy(temp);
                }
            }
            guideButton = null;
            guideMask.SetActive(false);
            GameController.Instance.ResumeGame();
        }

        private void DestoryGuide(GameObject node)
        {
            // Walks the children backwards and destroys every child not named "Image", which
            // removes what ShowGuideHand added and keeps the button's own image.
            for (int i = node.transform.childCount - 1; i >= 0; i--)
            {
                GameObject temp = node.transform.GetChild(i).gameObject;
                if (temp.name != "Image")
                {
                    GameObject.Destroy(temp);
                }
            }
        }

        public void ShowGuideHand(GameObject node, int type)
        {
            // Adds a pooled guide effect copy and a new hand image under the node. raycastTarget
            // is off so the hand does not catch touches meant for the button.
            GameObject guideHand = new GameObject();
            Image img = guideHand.AddComponent<Image>();
            img.sprite = ImageLoad.Instance.NewSprite("GameUI/shouzhi");
            node.AddChildToParent(GameObject.Instantiate(gameUIPool.Spawn("XinShouZhiYing").gameObject), null);
            node.AddChildToParent(guideHand, null);
            img.raycastTarget = false;
            Vector2 posStart = new Vector2();
            Vector2 posEnd = new Vector2();
            // Each type rotates the hand by 0, 90, 180 or 270 degrees and starts it in one corner.
            // The looping Yoyo tween moves it by posEnd and back forever; for example, type 2
            // swings between (100, 100) and (70, 70). Any other type leaves it unrotated at (0, 0)
            // with no movement.
            switch (type)
            {
                case 1:
                    posStart = new Vector2(100, -100);
                    posEnd = new Vector2(-30, 30);
                    break;
                case 2:
                    guideHand.transform.localEulerAngles = new Vector3(0, 0, 90);
                    posStart = new Vector2(100, 100);
                    posEnd = new Vector2(-30, -30);
                    break;
                case 3:
                    guideHand.transform.localEulerAngles = new Vector3(0, 0, 180);
                    posStart = new Vector2(-100, 100);
                    posEnd = new Vector2(30, -30);
                    break;
                case 4:
                    guideHand.transform.localEulerAngles = new Vector3(0, 0, 270);
                    posStart = new Vector2(-100, -100);
                    posEnd = new Vector2(30, 30);
                    break;
            }
            guideHand.transform.localPosition = posStart;
            guideHand.transform.DOBlendableLocalMoveBy(posEnd, 0.5f).SetLoops(-1, LoopType.Yoyo);
        }

        public void GuideActive(bool isShow)
        {
            // Toggles attack, jump, magnet and shield together; the skill and prop buttons are
            // left as they are.
            buttonAtt.gameObject.SetActive(isShow);
            buttonJump.gameObject.SetActive(isShow);
            buttonMagnet.gameObject.SetActive(isShow);
            buttonShield.gameObject.SetActive(isShow);
        }

        #endregion
    }
}
