/*
 * Runs the surprise egg reward panel. It has two slots: the left switches between the silver and
 * golden eggs, and the right holds the gem egg. Show clears any leftover claim animation and
 * refreshes each slot. A refresh picks the egg type from saved states, shows either the claim
 * button or a countdown label, and fills the award preview. A claim click grants the items at once
 * in GetAwards, then saves the new states and claim counts. When the tween finishes, its callback
 * refreshes only the claimed slot, which then reads those saved values. An expired countdown calls
 * Show again, and every slot refresh also updates the close button and pops ShowSequenceMgr.
 */
using CustomET;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace SolbeTro
{
    public class ActivityEggMono : UIBoxMono
    {

        public ActivityEggAwardItemsContentMono awardItemsContentLeft;
        public ActivityEggAwardItemsContentMono awardItemsContentRight;
        public RectTransform eggLeftStartPos;
        public RectTransform eggRightStartPos;
        public RectTransform eggMoveToPosition;
        public UnityEngine.Transform effectExplore;

        public Image eggLeftIcon;
        public Image eggRightIcon;

        public UnityEngine.UI.Button GetButtonLeft;
        public UnityEngine.UI.Text TimeRemainLeft;

        public UnityEngine.UI.Button GetButtonRight;
        public UnityEngine.UI.Text TimeRemainRight;

        /// <summary>
        /// Egg type shown in each slot. It also indexes eggIconPath as type minus one, so valid
        /// values are 1 to 3. The left type is reassigned on every refresh; the right keeps its
        /// inspector value, which defaults to 3.
        /// </summary>
        public int eggLeftType;
        public int eggRightType = 3;

        /// <summary>
        /// Sprite paths in egg type order, used both for the slot icons and for the flying egg in
        /// GetAwards.
        /// </summary>
        private string[] eggIconPath = new string[3] { "GiftPack/imgzdys", "GiftPack/imgzdjs", "GiftPack/imgzdzs" };

        /// <summary>
        /// Handles of the running countdowns. A refresh uses them to stop the old countdown before
        /// starting another; otherwise two coroutines would write the same label and each would
        /// call Show when done.
        /// </summary>
        private Coroutine CoroutineLeft = null;
        private Coroutine CoroutineRight = null;

        public Transform closeBtn;

        public UnityEngine.GameObject mask;
        public UnityEngine.UI.Image showEgg;

        /// <summary>
        /// True when any of the three saved egg states is NotGeted, meaning some egg can be claimed
        /// now. It reads the stored values directly, so it works before the panel is built.
        /// </summary>
        public static bool HasNotGetedAward()
        {
            int silverState = DBMgr.Instance.GetGameInfo("ActivityEggSilverState").ToInt();
            int goldenState = DBMgr.Instance.GetGameInfo("ActivityEggGoldenState").ToInt();
            int gemState = DBMgr.Instance.GetGameInfo("ActivityEggGemState").ToInt();
            if ((ActivityEggState)silverState == ActivityEggState.NotGeted || (ActivityEggState)goldenState == ActivityEggState.NotGeted || (ActivityEggState)gemState == ActivityEggState.NotGeted)
                return true;

            return false;
        }

        /// <summary>
        /// Queues the panel in ShowSequenceMgr only when all of these hold: the player has passed
        /// level 1 or this is not the first entry, the guide is finished, and an egg is claimable.
        /// </summary>
        public static void CheckShow()
        {
            if (SelectLevelModel.Instance.IsPassLevel(1) || !GlobalVarMgr.FirstEnter)
            {
                if (HasNotGetedAward() && GuideControl.Instance.GetIsGuideOver())
                {
                    ShowSequenceMgr.Instance.Push(MonoSingletonBase<UIControllerMono>.Instance.ActivityEggMono.Show, null);
                }
            }
        }

        public void ShowEgg()
        {
            Show();
        }
        /// <summary>
        /// Hides the mask, the flying egg and the explosion effect left over from an earlier claim,
        /// then refreshes both slots.
        /// </summary>
        public override void Show(object o = null)
        {
            base.Show(null);
            mask.SetActive(false);
            showEgg.gameObject.SetActive(false);
            effectExplore.gameObject.SetActive(false);

            DealWithEggLeft();
            DealWithEggRight();
        }


        private void DealWithEggLeft()
        {

            #region 左边彩蛋
            DealWithLeftEggPanel();
            #endregion

            #region 刷新左边奖励面板
            DealWithAllAwards(eggLeftType, awardItemsContentLeft);
            #endregion
        }

        /// <summary>
        /// A saved silver state other than NotSelected means silver is the current left egg.
        /// Claiming it saves NotSelected, which switches the slot to golden. The icon is also moved
        /// back to its start position.
        /// </summary>
        void DealWithLeftEggPanel()
        {
            eggLeftIcon.transform.position = eggLeftStartPos.position;

            int state = DBMgr.Instance.GetGameInfo("ActivityEggSilverState").ToInt();
            if ((ActivityEggState)state != ActivityEggState.NotSelected)
            {
                eggLeftType = (int)ActivityEggType.ActivityEggSilver;
            }
            else
            {
                eggLeftType = (int)ActivityEggType.ActivityEggGolden;
            }

            eggLeftIcon.sprite = ImageLoad.Instance.NewSprite(eggIconPath[eggLeftType - 1]);

            var leftState = ActivityEggModel.Instance.GetActivityEggState(eggLeftType);
            // Only a claimable egg shows the button; every other state shows the time label
            // instead.
            if (leftState == ActivityEggState.NotGeted)
            {
                GetButtonLeft.gameObject.SetActive(true);
                TimeRemainLeft.gameObject.SetActive(false);
            }
            else
            {
                GetButtonLeft.gameObject.SetActive(false);
                TimeRemainLeft.gameObject.SetActive(true);
            }


            if (leftState == ActivityEggState.CantGet)
            {
                //刷新倒计时
                DateTime lastLingQuTime = DateTime.Now;
                // The target is the next midnight. At 22:00 that is 00:00 of the following day,
                // giving 7200 seconds.
                DateTime startDay = TimeTool.GetDateTimeOfZero(lastLingQuTime.AddDays(1));
                int seconds = (int)TimeTool.GetDiff(startDay, lastLingQuTime, "S");
                if (CoroutineLeft != null)
                    StopCoroutine(CoroutineLeft);

                // Started by name so the seconds and the label can travel in one object array,
                // which DaoJiShi unpacks.
                CoroutineLeft = StartCoroutine("DaoJiShi", new object[] { seconds, TimeRemainLeft });
            }

            CheckCloseBtn();
        }


        /// <summary>
        /// Asks ActivityEggModel for every possible award of this egg type and passes the counts
        /// and icons to the preview content.
        /// </summary>
        void DealWithAllAwards(int eggType, ActivityEggAwardItemsContentMono content)
        {
            List<string> icons = new List<string>();
            List<int> itemNumbers = new List<int>();
            ActivityEggModel.Instance.GetAllAwardsInfo(eggType, ref itemNumbers, ref icons);
            content.Show(itemNumbers, icons);
        }


        /// <summary>
        /// Shows the remaining seconds once per second, then calls Show to rebuild both slots.
        /// Starting from 3 it shows 3, 2 and 1, so Show runs about three seconds later. With zero
        /// or fewer seconds it calls Show at once without waiting.
        /// </summary>
        IEnumerator DaoJiShi(object[] parameters)
        {
            int seconds = (int)parameters[0];
            Text TimeRemain = (Text)parameters[1];
            while (seconds > 0)
            {
                TimeRemain.text = TimeTool.ToFormateTime(seconds, ":");
                seconds--;
                yield return new WaitForSeconds(1.0f);
            }

            Show();
        }

        private void DealWithEggRight()
        {

            #region 右边彩蛋
            DealWithRightEggPanel();
            #endregion
            #region 刷新右边奖励面板
            DealWithAllAwards(eggRightType, awardItemsContentRight);
            #endregion
        }

        void DealWithRightEggPanel()
        {
            eggRightIcon.transform.position = eggRightStartPos.position;

            var rightState1 = ActivityEggModel.Instance.GetActivityEggState(eggRightType);
            if (rightState1 == ActivityEggState.NotGeted)
            {
                GetButtonRight.gameObject.SetActive(true);
                TimeRemainRight.gameObject.SetActive(false);
            }
            else
            {
                GetButtonRight.gameObject.SetActive(false);
                TimeRemainRight.gameObject.SetActive(true);
            }


            if (rightState1 == ActivityEggState.CantGet)
            {
                //刷新倒计时
                DateTime lastLingQuTime = DateTime.Now;
                DateTime startDay = TimeTool.GetDateTimeOfZero(lastLingQuTime.AddDays(1));
                int seconds = (int)TimeTool.GetDiff(startDay, lastLingQuTime, "S");

                // Ticks of the last gem claim, saved by ClickGetBtnRight. long.Parse throws if the
                // stored text is empty or not a number.
                long lastLingQuTick = long.Parse(DBMgr.Instance.GetGameInfo("ActivityEggRightLastLingQuTime"));

                DateTime zeroNow = TimeTool.GetDateTimeOfZero(DateTime.Now);
                DateTime zeroLastLingQu = TimeTool.GetDateTimeOfZero(new DateTime(lastLingQuTick));
                // Whole days between today's midnight and the midnight of the last claim day, so a
                // claim at 23:59 yesterday counts as one day.
                int dayGap = (int)TimeTool.GetDiff(zeroNow, zeroLastLingQu, "d");

                // Adds the full days still to wait. With dayGap 2, four days are added and the
                // label reads 5 days. From dayGap 6 onward nothing is added, and only the seconds
                // to midnight remain.
                if ((6 - dayGap) > 0)
                {
                    seconds += (6 - dayGap) * 60 * 60 * 24;
                }

                if (CoroutineRight != null)
                    StopCoroutine(CoroutineRight);

                // The live countdown runs only on the final day. On earlier days the label shows a
                // fixed text built from 6 - dayGap + 1, which changes only when Show runs again.
                if ((6 - dayGap) < 1)
                {
                    CoroutineRight = StartCoroutine("DaoJiShi", new object[] { seconds, TimeRemainRight });
                }
                else
                {
                    TimeRemainRight.text = "还剩" + (6 - dayGap + 1) + "天即可领取";
                }
            }

            CheckCloseBtn();
        }

        public void ClickGetBtnLeft()
        {
            // GetAwards must run before the counters below are increased, because it reads the
            // claim count to choose between the fixed list and the random list.
            GetAwards(eggLeftType);

            DBMgr.Instance.SaveGameInfo("ActivityEggLeftLastLingQuTime", DateTime.Now.Ticks.ToString());
            // Marks silver as done so the next refresh shows golden, and puts golden on cooldown.
            // Both values are saved before the tween completes and refreshes the slot.
            DBMgr.Instance.SaveGameInfo("ActivityEggSilverState", ((int)ActivityEggState.NotSelected).ToString());
            DBMgr.Instance.SaveGameInfo("ActivityEggGoldenState", ((int)ActivityEggState.CantGet).ToString());

            if (eggLeftType == (int)ActivityEggType.ActivityEggSilver)
            {
                // Claim counters read by GetAwards: the first silver claim and the first seven
                // golden claims come from the fixed list.
                DBMgr.Instance.SaveGameInfo("ActivityEggSilverLingQuTimes", (DBMgr.Instance.GetGameInfo("ActivityEggSilverLingQuTimes").ToInt() + 1).ToString());
            }

            if (eggLeftType == (int)ActivityEggType.ActivityEggGolden)
            {
                DBMgr.Instance.SaveGameInfo("ActivityEggGoldenLingQuTimes", (DBMgr.Instance.GetGameInfo("ActivityEggGoldenLingQuTimes").ToInt() + 1).ToString());
                
            }
        }

        public void ClickGetBtnRight()
        {
            GetAwards(eggRightType);

            // Puts the gem egg on cooldown and stores the claim time that DealWithRightEggPanel
            // counts the waiting days from.
            DBMgr.Instance.SaveGameInfo("ActivityEggGemState", ((int)ActivityEggState.CantGet).ToString());
            DBMgr.Instance.SaveGameInfo("ActivityEggRightLastLingQuTime", DateTime.Now.Ticks.ToString());
            DBMgr.Instance.SaveGameInfo("ActivityEggGemLingQuTimes", (DBMgr.Instance.GetGameInfo("ActivityEggGemLingQuTimes").ToInt() + 1).ToString());

        }

        /// <summary>
        /// The close button stays hidden while any egg is claimable.
        /// </summary>
        void CheckCloseBtn()
        {
            if (HasNotGetedAward())
            {
                closeBtn.gameObject.SetActive(false);
            }
            else
            {
                closeBtn.gameObject.SetActive(true);
            }

            ShowSequenceMgr.Instance.Pop();
        }

        void GetAwards(int eggType)
        {

            // Silver and golden belong to the left slot, so the completion callback knows which
            // side to refresh.
            bool isLeft = false;
            if (eggType == (int)ActivityEggType.ActivityEggSilver || eggType == (int)ActivityEggType.ActivityEggGolden)
                isLeft = true;
            List<Dictionary<string, string>> allAwardsList;
            Dictionary<string, string> dict;
            // Award choice: the first silver claim and the first gem claim take entry 0 of list 1.
            // Golden claims 0 to 6 take the entry at their claim count, so golden's list 1 needs
            // seven entries. Every other claim takes one random entry from list 2.
            if (eggType == (int)ActivityEggType.ActivityEggSilver && DBMgr.Instance.GetGameInfo("ActivityEggSilverLingQuTimes").ToInt() == 0)
            {
                allAwardsList = ActivityEggModel.Instance.GetActivityEggList(eggType, 1);
                dict = allAwardsList[0]; //还没领取过，固定领取
            }
            else if (eggType == (int)ActivityEggType.ActivityEggGolden && DBMgr.Instance.GetGameInfo("ActivityEggGoldenLingQuTimes").ToInt() < 7)
            {
                allAwardsList = ActivityEggModel.Instance.GetActivityEggList(eggType, 1);
                dict = allAwardsList[DBMgr.Instance.GetGameInfo("ActivityEggGoldenLingQuTimes").ToInt()]; //还没领取过，固定领取
            }
            else if (eggType == (int)ActivityEggType.ActivityEggGem && DBMgr.Instance.GetGameInfo("ActivityEggGemLingQuTimes").ToInt() == 0)
            {
                allAwardsList = ActivityEggModel.Instance.GetActivityEggList(eggType, 1);
                dict = allAwardsList[0]; //还没领取过，固定领取
            }
            else
            {
                allAwardsList = ActivityEggModel.Instance.GetActivityEggList(eggType, 2);
                dict = RandomUtil.RandomTs<Dictionary<string, string>>(1, allAwardsList)[0]; //领取过，随机领取
            }

            Dictionary<int, Dictionary<string, string>> itemsDict = DBMgr.Instance.GetConfigDic("Item");
            List<int> itemIds = new List<int>();
            List<int> valueList = new List<int>();
            List<string> icons = new List<string>();
            List<string> descs = new List<string>();

            // Awards are '|'-separated entries of 'itemId,count,iconKey,desc', and the third field
            // is looked up in the Item config to get the icon. For '5,10,5,x|7,1,7,y', two grants
            // are made: 10 of item 5 and 1 of item 7.
            string[] items = dict["awards"].Split('|');
            foreach (string str in items)
            {
                string[] info = str.Split(',');
                string desc = info[3];
                string icon = itemsDict[info[2].ToInt()]["Icon"];

                int itemType = info[0].ToInt();
                itemIds.Add(itemType);
                valueList.Add(info[1].ToInt());
                icons.Add(icon);
                descs.Add(desc);
            }

            // Items are granted before the animation starts, so they are kept even if the panel
            // closes mid-tween.
            for (int i = 0; i < itemIds.Count; i++)
            {
                ItemUtil.Add(itemIds[i].ToString(), valueList[i]);
            }



            showEgg.sprite = ImageLoad.Instance.NewSprite(eggIconPath[eggType - 1]);
            showEgg.transform.localScale = Vector3.zero;
            mask.gameObject.SetActive(true);
            showEgg.gameObject.SetActive(true);
            // The egg grows from 0 to 2 while rising from (0,-96) to the centre in 0.4s, then
            // shrinks to 1.1 in 0.15s. A 0.4s move of the mask to its own position then acts as a
            // pause, making about 0.95s in all.
            Sequence sequence = DOTween.Sequence();
            showEgg.rectTransform.anchoredPosition = new Vector2(0, -96f);
            sequence.Append(showEgg.transform.DOScale(2f, 0.4f));
            sequence.Join(DOTween.To(() => { return showEgg.rectTransform.anchoredPosition; }, x => showEgg.rectTransform.anchoredPosition = x, new Vector2(0, 0), 0.4f));
            sequence.Append(showEgg.transform.DOScale(1.1f, 0.15f));
            sequence.Append(mask.transform.DOMove(mask.transform.position, 0.4f));
            sequence.OnComplete(delegate
            {
                // The award list appears over the still-active mask, which stays up for 2.1s more
                // and then hides.
                MonoSingletonBase<UIControllerMono>.Instance.AwardsMono.Show(itemIds, icons, descs, Vector2.zero, Vector2.zero, true, 2f, null, true);
                mask.transform.DOMove(mask.transform.position, 2.1f).OnComplete(delegate
                {
                    mask.SetActive(false);
                });
                // Switching the effect off and on reruns its enable-time behaviour, so it plays
                // again on every claim.
                effectExplore.gameObject.SetActive(false);
                effectExplore.gameObject.SetActive(true);
                showEgg.gameObject.SetActive(false);

                // Refreshes only the claimed side, after the click handler has already saved the
                // new states.
                if (isLeft)
                {
                    DealWithEggLeft();
                }
                else
                {
                    DealWithEggRight();
                }
            });
        }
    }

}
