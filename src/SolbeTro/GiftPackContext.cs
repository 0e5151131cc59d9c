/*
 * Backs a gift-pack popup: bindable properties feed the window's title, price, descriptions,
 * button state and up to five award slots, while plain fields carry the pack id, purchase count,
 * free flag, the hosting UIWindow and two run-once callbacks. A paid pack goes ClickGetBtn, then
 * PayBuildPayManage.Pay, then BuyGiftCallBack, then Get. Get shows the rewards popup, adds the
 * items, records the purchase and runs title-specific extras. A free pack reaches
 * ShowFreeGetAwards from either the buy or the close button. The closing paths hide the window,
 * fire the callbacks and pop ShowSequenceMgr.
 */
namespace SolbeTro
{
    using Slash.Unity.DataBind.Core.Data;
    using UnityEngine;
    using System.Collections.Generic;
    using System;
    using Devdog.InventorySystem.UI;

    public class GiftPackContext : Context
    {

        /// <summary>
        /// Used as the key when Get saves the purchase count, and compared with 4 to decide whether
        /// the main screen's gift button is refreshed.
        /// </summary>
        public int giftPackId;
        /// <summary>
        /// Times this pack has been bought; Get increments it and saves it as a string under
        /// "GiftBuyTimes" for giftPackId.
        /// </summary>
        public int buyCount;
        public bool isResumeGame;
        /// <summary>
        /// When true, both the buy and close buttons lead to ShowFreeGetAwards instead of payment
        /// or closing.
        /// </summary>
        public bool isFree;
        /// <summary>
        /// Run when the popup flow ends; DoFinishCallBack clears it after one call, so a caller
        /// must assign it again for each showing.
        /// </summary>
        public Action finishCallBack;
        /// <summary>
        /// Run once after a successful purchase, before finishCallBack; DoBuySuccessCallBack clears
        /// it after use.
        /// </summary>
        public Action buySuccessCallBack;
        /// <summary>
        /// Window hosting this context; when it is null, the buy-button toggling and hiding steps
        /// are skipped.
        /// </summary>
        public UIWindow window;
        private readonly Property<string> titleProperty = new Property<string>();
        private readonly Property<string> tipProperty = new Property<string>();
        private readonly Property<float> costProperty = new Property<float>();
        /// <summary>
        /// Up to five award slots. A slot that is null or has itemCount 0 or less is left out of
        /// every collect pass that goes through AddAwardsToList.
        /// </summary>
        private readonly Property<AwardsContext> award1Property = new Property<AwardsContext>();
        private readonly Property<AwardsContext> award2Property = new Property<AwardsContext>();
        private readonly Property<AwardsContext> award3Property = new Property<AwardsContext>();
        private readonly Property<AwardsContext> award4Property = new Property<AwardsContext>();
        private readonly Property<AwardsContext> award5Property = new Property<AwardsContext>();
        private readonly Property<string> desc1Property = new Property<string>();
        private readonly Property<string> desc2Property = new Property<string>();
        private readonly Property<string> desc3Property = new Property<string>();
        private readonly Property<string> getBtnTextProperty = new Property<string>();
        private readonly Property<Sprite> closeBtnIconProperty = new Property<Sprite>();
        private readonly Property<bool> isShowGetBtnProperty = new Property<bool>();
        private readonly Property<bool> isShowCancelBtnProperty = new Property<bool>();
        private readonly Property<bool> isUseGuideHandProperty = new Property<bool>();

        private readonly Property<string> otherDesc1Property = new Property<string>();
        private readonly Property<string> otherDesc2Property = new Property<string>();
        private readonly Property<string> otherDesc3Property = new Property<string>();

        private readonly Property<string> GameSceneDesc1Property = new Property<string>();
        private readonly Property<string> GameSceneDesc2Property = new Property<string>();
        private readonly Property<string> GameSceneDesc3Property = new Property<string>();
        public string title
        {
            get { return this.titleProperty.Value; }
            set { this.titleProperty.Value = value; }
        }
        public string tip
        {
            get { return this.tipProperty.Value; }
            set { this.tipProperty.Value = value; }
        }
        public float cost
        {
            get { return this.costProperty.Value; }
            set { this.costProperty.Value = value; }
        }

        public AwardsContext award1
        {
            get { return this.award1Property.Value; }
            set { this.award1Property.Value = value; }
        }

        public AwardsContext award2
        {
            get { return this.award2Property.Value; }
            set { this.award2Property.Value = value; }
        }

        public AwardsContext award3
        {
            get { return this.award3Property.Value; }
            set { this.award3Property.Value = value; }
        }

        public AwardsContext award4
        {
            get { return this.award4Property.Value; }
            set { this.award4Property.Value = value; }
        }

        public AwardsContext award5
        {
            get { return this.award5Property.Value; }
            set { this.award5Property.Value = value; }
        }

        public string desc1
        {
            get { return this.desc1Property.Value; }
            set { this.desc1Property.Value = value; }
        }

        public string desc2
        {
            get { return this.desc2Property.Value; }
            set { this.desc2Property.Value = value; }
        }

        public string desc3
        {
            get { return this.desc3Property.Value; }
            set { this.desc3Property.Value = value; }
        }

        public bool isShowCancelBtn
        {
            get { return this.isShowCancelBtnProperty.Value; }
            set { this.isShowCancelBtnProperty.Value = value; }
        }

        public string otherDesc1
        {
            get { return this.otherDesc1Property.Value; }
            set { this.otherDesc1Property.Value = value; }
        }

        public string otherDesc2
        {
            get { return this.otherDesc2Property.Value; }
            set { this.otherDesc2Property.Value = value; }
        }

        public string otherDesc3
        {
            get { return this.otherDesc3Property.Value; }
            set { this.otherDesc3Property.Value = value; }
        }

        public string GameSceneDesc1
        {
            get { return this.GameSceneDesc1Property.Value; }
            set { this.GameSceneDesc1Property.Value = value; }
        }

        public string GameSceneDesc2
        {
            get { return this.GameSceneDesc2Property.Value; }
            set { this.GameSceneDesc2Property.Value = value; }
        }

        public string GameSceneDesc3
        {
            get { return this.GameSceneDesc3Property.Value; }
            set { this.GameSceneDesc3Property.Value = value; }
        }

        public string getBtnText
        {
            get { return getBtnTextProperty.Value; }
            set { this.getBtnTextProperty.Value = value; }
        }
        public Sprite closeBtnIcon
        {
            get { return closeBtnIconProperty.Value; }
            set { this.closeBtnIconProperty.Value = value; }
        }
        public bool isShowGetBtn
        {
            get { return isShowGetBtnProperty.Value; }
            set { isShowGetBtnProperty.Value = value; }
        }

        public bool isUseGuideHand
        {
            get { return isUseGuideHandProperty.Value; }
            set { isUseGuideHandProperty.Value = value; }
        }

        //================================按钮事件================================
        //立即购买
        public void ClickGetBtn()
        {
            // The buy button is disabled while payment runs, and BuyGiftCallBack turns it back on
            // whatever the result.
            if (window != null)
            {
                window.GetComponentInChildren<GiftPackMono>().SetBuyButton(false);
            }
            Debug.Log("buy gift");
            if (!isFree)
            {

                // The payment result arrives later as a string, and only "Success" leads to Get.
                PayBuildPayManage.Instance.Pay(this.giftPackId, BuyGiftCallBack);
            }
            else
            {
                this.ShowFreeGetAwards();
            }
        }

        /// <summary>
        /// Collects the non-empty slots into four parallel lists and shows them in the shared
        /// AwardsMono popup. Unlike Get, it calls no ItemUtil.Add, increments no count and fires no
        /// buy-success callback. If every slot is empty, nothing is shown and the window stays
        /// open.
        /// </summary>
        public void ShowFreeGetAwards()
        {
            List<Sprite> spList = new List<Sprite>();
            List<string> desList = new List<string>();
            List<int> itemIds = new List<int>();
            List<int> counts = new List<int>();
            this.AddAwardsToList(this.award1, itemIds, counts, spList, desList);
            this.AddAwardsToList(this.award2, itemIds, counts, spList, desList);
            this.AddAwardsToList(this.award3, itemIds, counts, spList, desList);
            this.AddAwardsToList(this.award4, itemIds, counts, spList, desList);
            this.AddAwardsToList(this.award5, itemIds, counts, spList, desList);
            // finishCallBack on the shared AwardsMono is overwritten on each call, so only the
            // closure set most recently runs when that popup closes.
            if (itemIds.Count > 0)
            {
                //看视频领取特大奖励
                MonoSingletonBase<UIControllerMono>.Instance.AwardsMono.finishCallBack = () =>
                {
                    this.DoWindowHide();
                    this.DoFinishCallBack();
                    //弹出窗口排序
                    ShowSequenceMgr.Instance.Pop();
                };
                // The counts list is gathered but not passed on; the popup gets ids, sprites and
                // descriptions, plus two Vector2.zero arguments.
                MonoSingletonBase<UIControllerMono>.Instance.AwardsMono.Show(itemIds, spList, desList, Vector2.zero, Vector2.zero);
            }

        }
        //添加奖励
        public void AddAwards()
        {
            // Grants every non-empty slot straight to the inventory through ItemUtil.Add, keyed by
            // the item id as a string, with no popup, no count update and no callbacks.
            List<Sprite> spList = new List<Sprite>();
            List<string> desList = new List<string>();
            List<int> itemIds = new List<int>();
            List<int> counts = new List<int>();
            this.AddAwardsToList(this.award1, itemIds, counts, spList, desList);
            this.AddAwardsToList(this.award2, itemIds, counts, spList, desList);
            this.AddAwardsToList(this.award3, itemIds, counts, spList, desList);
            this.AddAwardsToList(this.award4, itemIds, counts, spList, desList);
            this.AddAwardsToList(this.award5, itemIds, counts, spList, desList);
            if (itemIds.Count > 0)
            {
                for (int i = 0; i < itemIds.Count; ++i)
                {
					ItemUtil.Add(itemIds[i].ToString(), counts[i]);
                }
            }
        }


        /// <summary>
        /// Appends one slot to all four lists in step, so index i refers to the same award in each.
        /// For example, slots with counts 3, 0, null, 2 and 1 yield lists of length 3.
        /// </summary>
        private void AddAwardsToList(AwardsContext ac, List<int> itemIds, List<int> counts, List<Sprite> icons, List<string> descs)
        {
            if (ac != null && ac.itemCount > 0)
            {
                icons.Add(ac.itemIcon);
                descs.Add(ac.itemDesc);
                itemIds.Add(ac.itemId);
                counts.Add(ac.itemCount);
            }
        }

        /// <summary>
        /// Delivers a bought pack. The popup is shown first, but the items are added right away
        /// rather than when the popup closes. The purchase count is then saved and the shop
        /// refreshed before the title branches run. The giftPackId argument feeds the save key and
        /// the final check, while the award slots come from this context.
        /// </summary>
        public void Get(int giftPackId)
        {
            List<Sprite> spList = new List<Sprite>();
            List<string> desList = new List<string>();
            List<int> itemIds = new List<int>();
            List<int> counts = new List<int>();
            this.AddAwardsToList(this.award1, itemIds, counts, spList, desList);
            this.AddAwardsToList(this.award2, itemIds, counts, spList, desList);
            this.AddAwardsToList(this.award3, itemIds, counts, spList, desList);
            this.AddAwardsToList(this.award4, itemIds, counts, spList, desList);
            this.AddAwardsToList(this.award5, itemIds, counts, spList, desList);
            if (itemIds.Count > 0)
            {
                //礼包礼品弹窗
                MonoSingletonBase<UIControllerMono>.Instance.AwardsMono.finishCallBack = () =>
                {
                    this.DoWindowHide();
                    // Buy-success fires before finish. Each helper clears its callback after
                    // running, so whichever of this closure and the third title branch runs second
                    // finds the callbacks already null.
                    this.DoBuySuccessCallBack();
                    this.DoFinishCallBack();
                    //弹出窗口排序
                    ShowSequenceMgr.Instance.Pop();
                };
                MonoSingletonBase<UIControllerMono>.Instance.AwardsMono.Show(itemIds, spList, desList, Vector2.zero, Vector2.zero);
            }

            // Items are granted here whether or not the player has closed the popup yet.
            if (itemIds.Count > 0)
            {
                for (int i = 0; i < itemIds.Count; ++i)
                {
					ItemUtil.Add(itemIds[i].ToString(), counts[i]);

                }
            }

            #region 购买次数加1
            this.buyCount++;
            // The count is stored as text for this pack id; for example, the second purchase of
            // pack 2 writes "2".
            Singleton<DBMgr>.Instance.SavePublicInfo("GiftBuyTimes", giftPackId, buyCount.ToString());
            //刷新商店图标：限时免费标志
            Singleton<ShopModel>.Instance.GetContext(MonoSingletonBase<ContextMgr>.Instance.Shop.tabIndex.ToString());
            #endregion


            #region 等级回馈领取特权
            // Title strings select extra handling. These three checks compare exact text, so a
            // title differing in any character gets only the common steps above.
            if (this.title == "等级回馈")
            {
                this.DoWindowHide();
                // Marks the feedback as taken in saved game info before choosing the follow-up
                // popup.
                Singleton<DBMgr>.Instance.SaveGameInfo("isFeedBackLevel", "true");
                int AbovePopLv = Singleton<PayControlJsonData>.Instance.GetIntOfSpecialGiftsMap(3, "popRule");
                // The threshold comes from special-gift entry 3's popRule. For example, with a
                // threshold of 10, a level-7 account gets the "must" reward context and a level-10
                // account gets "must|acc".
                if (MonoSingletonBase<ContextMgr>.Instance.UI.Level < AbovePopLv)
                {
                    AccountLevelUpItemAwardContext context1 = Singleton<AccountLevelUpItemAwardModel>.Instance.GetContext("must");
                    // Both callbacks are handed on to the follow-up popup's context.
                    context1.finishCallBack = this.finishCallBack;
                    context1.buySuccessCallBack = this.buySuccessCallBack;
                    MonoSingletonBase<PopWinManager>.Instance.Show(MonoSingletonBase<PopWinManager>.Instance.AccountLevelUpItemAward, context1);
                }
                else
                {
                    AccountLevelUpItemAwardContext context2 = Singleton<AccountLevelUpItemAwardModel>.Instance.GetContext("must|acc");
                    context2.finishCallBack = this.finishCallBack;
                    context2.buySuccessCallBack = this.buySuccessCallBack;
                    MonoSingletonBase<PopWinManager>.Instance.Show(MonoSingletonBase<PopWinManager>.Instance.AccountLevelUpItemAward, context2);
                }
            }

            #endregion

            #region 购买3元特权
            if (this.title == "3元特权")
            {
                // The new limit of 20 is saved and also set in memory, so the running session sees
                // it without reloading.
                Singleton<DBMgr>.Instance.SaveGameInfo("PowerLimit","20");
                MonoSingletonBase<ContextMgr>.Instance.UI.PowerLimit = 20;
                PowerMono powerMono1 = UnityEngine.Object.FindObjectOfType<PowerMono>();
                // Deactivating and then reactivating the PowerMono object runs its OnDisable and
                // OnEnable handlers again.
                powerMono1.gameObject.SetActive(false);
                powerMono1.gameObject.SetActive(true);

                Singleton<DBMgr>.Instance.SaveGameInfo("FindGemMax", 3.ToString());
                Singleton<DBMgr>.Instance.SaveGameInfo("DaManGuanSpeedRate", "0.5");
            }

            #endregion

            #region 一键满级
            if (this.title == "一键满级")
            {
                // This branch closes the whole flow right after the role upgrade without waiting
                // for the rewards popup; when the popup later closes, its closure calls the same
                // helpers again.
                Singleton<RoleModel>.Instance.SaveRoleUpAll();

                this.DoWindowHide();
                this.DoBuySuccessCallBack();
                this.DoFinishCallBack();
                //弹出窗口排序
                ShowSequenceMgr.Instance.Pop();
            }

            #endregion

            // Only pack ids below 4 refresh the main screen's gift button.
            if (giftPackId < 4)
                MonoSingletonBase<ContextMgr>.Instance.Main.UpdateGiftBtn();
        }

        /// <summary>
        /// Handles the payment result for the buy button. It re-enables the button first, then
        /// either delivers the pack or shows the failure tip and leaves the window open.
        /// </summary>
        public void BuyGiftCallBack(string result)
        {
            if (window != null)
            {
                window.GetComponentInChildren<GiftPackMono>().SetBuyButton(true);
            }
            if (result == "Success")
            {
                this.Get(giftPackId);
            }
            else
            {
                //依赖礼包，购买失败就会弹出购买礼包失败框
                UIManager.Tip("购买失败", null);
            }
        }

        /// <summary>
        /// A variant without the buy-button toggle. On failure, the tip's callback hides the
        /// window, fires finishCallBack and pops ShowSequenceMgr, so the flow ends instead of
        /// staying on the pack window.
        /// </summary>
        public void BuyGiftCallBack2(string result)
        {
            if (result == "Success")
            {
                this.Get(giftPackId);
            }
            else
            {
                //依赖礼包，购买失败就会弹出购买礼包失败框
                UIManager.Tip("购买失败", () =>
                {
                    this.DoWindowHide();
                    this.DoFinishCallBack();
                    //弹出窗口排序
                    ShowSequenceMgr.Instance.Pop();
                });
            }
        }
        //单个添加奖励
        public static void AddAward(AwardsContext ac)
        {
            // Grants a single award by id. Unlike AddAwardsToList, it does not skip counts of 0 or
            // less; they go to ItemUtil.Add as given.
            if (ac != null)
            {
				ItemUtil.Add(ac.itemId.ToString(), ac.itemCount);
            }
        }
        //看完视频领取礼包
        public void ClickClose()
        {
            // For a paid pack, the close button just ends the flow. For a free pack, closing shows
            // the rewards popup instead, and that popup's closure ends the flow.
            if (!isFree)
            {
                this.DoWindowHide();
                this.DoFinishCallBack();
                //弹出窗口排序
                ShowSequenceMgr.Instance.Pop();
            }
            else
            {
                this.ShowFreeGetAwards();
            }
        }

        public void ToGo()
        {

        }

        //调用关闭窗口回调函数，使用完后自动销毁回调函数对象，防止一直指向同一个回调函数等错误发生
        private void DoFinishCallBack()
        {
            if (this.finishCallBack != null)
            {
                this.finishCallBack();
                // Clearing after the call means a second DoFinishCallBack does nothing until a new
                // callback is assigned.
                this.finishCallBack = null;
            }
        }

        /// <summary>
        /// Uses the same run-once pattern as DoFinishCallBack, applied to the purchase callback.
        /// </summary>
        private void DoBuySuccessCallBack()
        {
            if (this.buySuccessCallBack != null)
            {
                this.buySuccessCallBack();
                this.buySuccessCallBack = null;
            }
        }

        //隐藏控件（关闭窗口）
        private void DoWindowHide()
        {
            if (this.window != null)
            {
                this.window.Hide();
            }
        }
    }
}
