/*
 * Decides, from values read through PayControlJsonData and from purchase and progress state,
 * whether and how each numbered gift pack is offered: opened as a popup window, paid for straight
 * away through PayBuildPayManage, queued on ShowSequenceMgr, or replaced by a plain tip. Most
 * entry points first check GetChargingShow and then branch on a per-pack integer such as
 * "popRule", "popLimit" or "followUp" fetched with GetIntOfSpecialGiftsMap, with the pack ids
 * written into each method. Per-level flags kept in DBMgr public-info dictionaries record what has
 * already been shown or claimed, so packs limited to once per level are not repeated. The in-run
 * packs pause the game before showing and resume it from the finish callback set on the
 * GiftPackContext. GetRepalceContent and GetStringArray are shared helpers for filling the name
 * and price placeholders and splitting level lists.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using CustomET;
using DG.Tweening;

namespace SolbeTro
{
    /// <summary>
    /// Holds no fields of its own; every decision reads live state from other singletons, so
    /// results can change between calls as purchases, guide progress and saved flags change. Other
    /// code reaches it through Singleton&lt;PayControl&gt;.Instance.
    /// </summary>
    public class PayControl : Singleton<PayControl>
    {
        #region 礼包环节弹出应对

        /// <summary>
        /// Handles pack 4 through the "threeYuan" switch: 1 opens the pack window, 0 starts payment
        /// directly unless ShopModel already reports pack 4 bought, in which case the window opens
        /// instead. Any other value, or GetChargingShow returning false, does nothing.
        /// </summary>
        public void ShowGiftPackThreeYuan()
        {
            if (Singleton<PayControlJsonData>.Instance.GetChargingShow())
            {
                int giftPackId = 4;
                // The switch is read as an integer, so a missing or unparsable entry only acts if
                // it comes back as exactly 0 or 1.
                int isBuy = Singleton<PayControlJsonData>.Instance.GetInt("threeYuan");
                if (isBuy == 1)
                {
                    MonoSingletonBase<PopWinManager>.Instance.ShowGiftPack(giftPackId);
                }
                else if (isBuy == 0)
                {
                    if (!ShopModel.IsBought(giftPackId.ToString()))
                    {
                        // The pack's own context supplies BuyGiftCallBack2, which
                        // PayBuildPayManage receives as the callback for this payment.
                        PayBuildPayManage.Instance.Pay(giftPackId, Singleton<GiftPackModel>.Instance.GetContext(giftPackId).BuyGiftCallBack2);
                    }
                    else
                    {
                        MonoSingletonBase<PopWinManager>.Instance.ShowGiftPack(giftPackId);
                    }
                }
            }
        }

        /// <summary>
        /// 展示一个推荐礼包
        /// </summary>
        public void ShowGiftPackSuggest(int giftPackId)
        {
            // Same 1/0 switch pattern under the "recommend" key, but with no bought check here, so
            // with 0 it starts payment even for a pack already owned; ShowGiftPackSuggest_Type4
            // checks IsBought before calling this.
            if (Singleton<PayControlJsonData>.Instance.GetChargingShow())
            {
                int isBuy = Singleton<PayControlJsonData>.Instance.GetInt("recommend");
                if (isBuy == 1)
                {
                    MonoSingletonBase<PopWinManager>.Instance.ShowGiftPack(giftPackId);
                }
                else if (isBuy == 0)
                {
                    PayBuildPayManage.Instance.Pay(giftPackId, Singleton<GiftPackModel>.Instance.GetContext(giftPackId).BuyGiftCallBack2);
                }
            }
        }

        /// <summary>
        /// 展示一键领取礼包
        /// </summary>
        public void ShowGiftPackOneKey()
        {
            // Pack 8 under the "oneKey" key: 1 opens the window, 0 pays directly, any other value
            // does nothing.
            if (Singleton<PayControlJsonData>.Instance.GetChargingShow())
            {
                int giftPackId = 8;
                int isBuy = Singleton<PayControlJsonData>.Instance.GetInt("oneKey");
                if (isBuy == 1)
                {
                    MonoSingletonBase<PopWinManager>.Instance.ShowGiftPack(giftPackId);
                }
                else if (isBuy == 0)
                {
                    PayBuildPayManage.Instance.Pay(giftPackId, Singleton<GiftPackModel>.Instance.GetContext(giftPackId).BuyGiftCallBack2);
                }
            }
        }

        /// <summary>
        /// Unlike the three methods above, this one does not check GetChargingShow, so the "mall"
        /// switch alone decides between opening the window (1) and paying directly (0).
        /// </summary>
        public void ShowGiftPackMall(int giftPackId)
        {
            int isBuy = Singleton<PayControlJsonData>.Instance.GetInt("mall");
            if (isBuy == 1)
            {
                MonoSingletonBase<PopWinManager>.Instance.ShowGiftPack(giftPackId);
            }
            else if (isBuy == 0)
            {
                PayBuildPayManage.Instance.Pay(giftPackId, Singleton<GiftPackModel>.Instance.GetContext(giftPackId).BuyGiftCallBack2);
            }
        }
        #endregion

        #region 新手礼包
        /// <summary>
        /// Returns true only when DirectIntoRunScene actually performed its first-play jump. With
        /// charging off, or with pack 1 configured as "giftsNum" 0 or "popRule" 2, the jump is
        /// attempted; in every other case the method returns false and leaves navigation to the
        /// caller.
        /// </summary>
        public bool IsDirectIntoRunScene()
        {
            int giftPackId = 1;
            if (!Singleton<PayControlJsonData>.Instance.GetChargingShow())
            {
                return DirectIntoRunScene();
            }
            if (Singleton<PayControlJsonData>.Instance.GetChargingShow())
            {
                // "giftsNum" names the pack id to offer for pack 1; 0 means none is configured,
                // which is treated the same as the direct-entry rule.
                int showGiftPackId = Singleton<PayControlJsonData>.Instance.GetIntOfSpecialGiftsMap(giftPackId, "giftsNum");
                int popRule = Singleton<PayControlJsonData>.Instance.GetIntOfSpecialGiftsMap(giftPackId, "popRule");
                //第一种情况是礼包出错或者是第二种将直接进入跑步中
                if (showGiftPackId == 0 || popRule == 2)
                {
                    return DirectIntoRunScene();
                }
            }

            return false;
        }

        /// <summary>
        /// Performs the first-launch shortcut: when the saved "IsFirstPlay" flag is true it moves
        /// to the level-select page, covers the screen, sets the fight type to common and calls
        /// ToGo on the level selection, returning true; on any later launch it returns false and
        /// changes nothing.
        /// </summary>
        private bool DirectIntoRunScene()
        {
            bool isFirstPlay = ExtensionTool.ToBool(Singleton<DBMgr>.Instance.GetGameInfo("IsFirstPlay"));
            if (isFirstPlay)
            {
                // The flag is cleared before navigating so this jump can only happen once;
                // ShowGiftPack_Type1 reads and clears the same flag, so whichever of them runs
                // first consumes it.
                Singleton<DBMgr>.Instance.SaveGameInfo("IsFirstPlay", false.ToString());
                MonoSingletonBase<ContextMgr>.Instance.UI.SetPage("SelectLevelUI");
                MonoSingletonBase<UIControllerMono>.Instance.Cover.gameObject.SetActive(true);//遮住游戏画面
                // CurFightType is set before ToGo so the level started by ToGo runs as a common
                // fight.
                GlobalVarMgr.CurFightType = FightType.common;
                MonoSingletonBase<ContextMgr>.Instance.SelectLevel.ToGo();

                return true;
            }
            return false;
        }

        #endregion

        #region 弹出方法1

        /// <summary>
        /// Two independent parts, and one call may queue from both. First, the pack named by pack
        /// 1's "giftsNum" is queued with the guide hand when it is unbought and the popRule's page
        /// and guide conditions hold. Second, when "followUp" is 1 and the guide is over, the most
        /// expensive unbought luxury pack is queued on the main page.
        /// </summary>
        public void ShowGiftPack_Type1()
        {
            int giftPackId = 1;
            if (Singleton<PayControlJsonData>.Instance.GetChargingShow())
            {
                int showGiftPackId = Singleton<PayControlJsonData>.Instance.GetIntOfSpecialGiftsMap(giftPackId, "giftsNum");
                int popRule = Singleton<PayControlJsonData>.Instance.GetIntOfSpecialGiftsMap(giftPackId, "popRule");
                // A "giftsNum" of 0 means no pack is configured, so the whole first part is
                // skipped; an already bought pack is skipped too.
                if (showGiftPackId != 0 && !ShopModel.IsBought(showGiftPackId.ToString()))
                {
                    if (popRule == (int)GiftPackPopRule.NovicePackEveryQuitGame)
                    {
                        Debug.LogWarning("????");
                        // This rule only fires on the first play while the level-select page is
                        // current, and clears IsFirstPlay so the pack is queued at most once.
                        bool isFirstPlay = ExtensionTool.ToBool(Singleton<DBMgr>.Instance.GetGameInfo("IsFirstPlay"));
                        if (isFirstPlay && MonoSingletonBase<ContextMgr>.Instance.UI.Page == "SelectLevelUI")
                        {
                            Singleton<DBMgr>.Instance.SaveGameInfo("IsFirstPlay", false.ToString());
                            ShowSequenceMgr.Instance.Push(MonoSingletonBase<ContextMgr>.Instance.UI.ShowGiftPackUseGuideHand, showGiftPackId.ToString());
                        }
                    }
                    else if (popRule == (int)GiftPackPopRule.NovicePackAfterOpenGuide)
                    {
                        // Queues on the main page only while the guide is unfinished and
                        // isFirstIntoUI is false.
                        if (!GuideControl.Instance.GetIsGuideOver() && !GlobalVarMgr.isFirstIntoUI && MonoSingletonBase<ContextMgr>.Instance.UI.Page == "MainUI")
                        {
                            ShowSequenceMgr.Instance.Push(MonoSingletonBase<ContextMgr>.Instance.UI.ShowGiftPackUseGuideHand, showGiftPackId.ToString());
                        }
                    }
                    else if (popRule == (int)GiftPackPopRule.NovicePackAfterGuide)
                    {
                        if (!GuideControl.Instance.GetIsGuideOver())
                        {
                            // While the guide is unfinished, two page states qualify: the main
                            // page when the level-select page has not been entered for the first
                            // time yet, or the level-select page on that first entry.
                            if (MonoSingletonBase<ContextMgr>.Instance.UI.Page == "MainUI" && GlobalVarMgr.isFirstIntoSelectLevelUIPage == false)
                            {
                                ShowSequenceMgr.Instance.Push(MonoSingletonBase<ContextMgr>.Instance.UI.ShowGiftPackUseGuideHand, showGiftPackId.ToString());
                            }
                            else if (MonoSingletonBase<ContextMgr>.Instance.UI.Page == "SelectLevelUI" && GlobalVarMgr.isFirstIntoSelectLevelUIPage)
                            {
                                Debug.LogWarning("GlobalVarMgr.isFirstIntoSelectLevelUIPage");
                                ShowSequenceMgr.Instance.Push(MonoSingletonBase<ContextMgr>.Instance.UI.ShowGiftPackUseGuideHand, showGiftPackId.ToString());
                            }
                        }
                    }
                }
                // Read regardless of the first part's outcome, so the follow-up offer is
                // independent of whether the novice pack was bought.
                int followUp = Singleton<PayControlJsonData>.Instance.GetIntOfSpecialGiftsMap(giftPackId, "followUp");
                int leadSign = Singleton<PayControlJsonData>.Instance.GetIntOfSpecialGiftsMap(giftPackId, "leadSign");
                Debug.LogWarning(followUp);
                if (followUp == 1)
                {
                    Debug.LogWarning(GuideControl.Instance.GetIsGuideOver());
                    if (GuideControl.Instance.GetIsGuideOver())
                    {
                        //弹出礼包的优先级是顶级豪华包 中级豪华包 新手豪华包
                        int id3 = 3;
                        int id2 = 2;
                        int id1 = 1;
                        // Picks the first unbought id in the order 3, 2, 1; e.g. with 3 bought and
                        // 2 not, canBoughtId is 2. With all three bought it stays 0 and nothing is
                        // queued.
                        int canBoughtId = 0;
                        if (!ShopModel.IsBought(id3.ToString()))
                        {
                            canBoughtId = id3;
                        }
                        else if (!ShopModel.IsBought(id2.ToString()))
                        {
                            canBoughtId = id2;
                        }
                        else if (!ShopModel.IsBought(id1.ToString()))
                        {
                            canBoughtId = id1;
                        }
                        //在主界面弹出就可
                        if (MonoSingletonBase<ContextMgr>.Instance.UI.Page == "MainUI" && canBoughtId != 0)
                        {
                            // "leadSign" 0 queues the plain window; any other value queues the
                            // variant with the guide hand.
                            if (leadSign == 0)
                            {
                                ShowSequenceMgr.Instance.Push(MonoSingletonBase<ContextMgr>.Instance.UI.ShowGiftPack, canBoughtId.ToString());
                            }
                            else
                            {
                                ShowSequenceMgr.Instance.Push(MonoSingletonBase<ContextMgr>.Instance.UI.ShowGiftPackUseGuideHand, canBoughtId.ToString());
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region 弹出方法2
        /// <summary>
        /// Maps the current role id to a pack to queue: roles 2 and 3 queue pack 2 only while it is
        /// unbought, role 4 queues pack 2 without a bought check, role 5 queues pack 3, and any
        /// other role queues nothing.
        /// </summary>
        private void ShowBuyCurRole()
        {
            if (Singleton<RoleModel>.Instance.CurRoleId == 2 || Singleton<RoleModel>.Instance.CurRoleId == 3)
            {
                if (!ShopModel.IsBought("2"))
                {
                    ShowSequenceMgr.Instance.Push(MonoSingletonBase<ContextMgr>.Instance.UI.ShowGiftPack, "2");
                }
            }
            else if (Singleton<RoleModel>.Instance.CurRoleId == 4)
            {
                ShowSequenceMgr.Instance.Push(MonoSingletonBase<ContextMgr>.Instance.UI.ShowGiftPack, "2");
            }
            else if (Singleton<RoleModel>.Instance.CurRoleId == 5)
            {
                ShowSequenceMgr.Instance.Push(MonoSingletonBase<ContextMgr>.Instance.UI.ShowGiftPack, "3");
            }
        }
        /// <summary>
        /// Runs only on the role page with charging on. Pack 2's "popLimit" sets how many levels
        /// must be passed (0 disables it), the current role must not be at max level, and pack 2's
        /// "popRule" picks which visits qualify. On a qualifying visit an owned current role queues
        /// pack 8, otherwise ShowBuyCurRole offers a pack for the role.
        /// </summary>
        public void ShowGiftPack_Type2()
        {
            int giftPackId2 = 2;
            int giftPackId8 = 8;
            if (Singleton<PayControlJsonData>.Instance.GetChargingShow())
            {
                if (MonoSingletonBase<ContextMgr>.Instance.UI.Page == "RoleUI")
                {
                    int popLimit = Singleton<PayControlJsonData>.Instance.GetIntOfSpecialGiftsMap(giftPackId2, "popLimit");
                    if (popLimit == 0)
                    {
                        return;
                    }
                    int pastTollgateCount = Singleton<SelectLevelModel>.Instance.GetPassedLevel();
                    // With popLimit 5, a player who has passed 4 levels sees nothing and one who
                    // has passed 5 or more goes on to the rule checks.
                    if (pastTollgateCount >= popLimit)
                    {
                        if (!Singleton<RoleModel>.Instance.IsCurRoleLvlMax())
                        {
                            int popRule = Singleton<PayControlJsonData>.Instance.GetIntOfSpecialGiftsMap(giftPackId2, "popRule");
                            if (popRule == (int)ShowGiftPackType2.IntoOneTime)
                            {
                                // Triggers only on the first entry into the role page.
                                if (GlobalVarMgr.isFirstIntoRoleUIPage)
                                {
                                    if (Singleton<RoleModel>.Instance.IsHasCurRole())
                                    {
                                        ShowSequenceMgr.Instance.Push(MonoSingletonBase<ContextMgr>.Instance.UI.ShowGiftPack, giftPackId8.ToString());
                                    }
                                    else
                                    {
                                        ShowBuyCurRole();
                                    }
                                }
                            }
                            else if (popRule == (int)ShowGiftPackType2.IntoChuShu)
                            {
                                // Odd visit counts qualify: the 1st, 3rd, 5th entries and so on,
                                // as counted in intoRoleUIPageCount.
                                if (GlobalVarMgr.intoRoleUIPageCount % 2 == 1)
                                {
                                    if (Singleton<RoleModel>.Instance.IsHasCurRole())
                                    {
                                        ShowSequenceMgr.Instance.Push(MonoSingletonBase<ContextMgr>.Instance.UI.ShowGiftPack, giftPackId8.ToString());
                                    }
                                    else
                                    {
                                        ShowBuyCurRole();
                                    }
                                }
                            }
                            else if (popRule == 2)
                            {
                                // A popRule of 2 is matched by its literal value and uses the same
                                // odd-count test as the branch above.
                                if (GlobalVarMgr.intoRoleUIPageCount % 2 == 1)
                                {
                                    if (Singleton<RoleModel>.Instance.IsHasCurRole())
                                    {
                                        ShowSequenceMgr.Instance.Push(MonoSingletonBase<ContextMgr>.Instance.UI.ShowGiftPack, giftPackId8.ToString());
                                    }
                                    else
                                    {
                                        ShowBuyCurRole();
                                    }
                                }
                            }
                            else if (popRule == (int)ShowGiftPackType2.IntoOuShu)
                            {
                                // Even visit counts qualify: the 2nd, 4th entries and so on.
                                if (GlobalVarMgr.intoRoleUIPageCount % 2 == 0)
                                {
                                    if (Singleton<RoleModel>.Instance.IsHasCurRole())
                                    {
                                        ShowSequenceMgr.Instance.Push(MonoSingletonBase<ContextMgr>.Instance.UI.ShowGiftPack, giftPackId8.ToString());
                                    }
                                    else
                                    {
                                        ShowBuyCurRole();
                                    }
                                }
                            }
                            else if (popRule == (int)ShowGiftPackType2.IntoMoreThanOneTime)
                            {
                                // Every entry except the first qualifies.
                                if (!GlobalVarMgr.isFirstIntoRoleUIPage)
                                {
                                    if (Singleton<RoleModel>.Instance.IsHasCurRole())
                                    {
                                        ShowSequenceMgr.Instance.Push(MonoSingletonBase<ContextMgr>.Instance.UI.ShowGiftPack, giftPackId8.ToString());
                                    }
                                    else
                                    {
                                        ShowBuyCurRole();
                                    }
                                }
                            }
                            else if (popRule == (int)ShowGiftPackType2.IntoAllTime)
                            {
                                // Every entry qualifies, with no visit test.
                                if (Singleton<RoleModel>.Instance.IsHasCurRole())
                                {
                                    ShowSequenceMgr.Instance.Push(MonoSingletonBase<ContextMgr>.Instance.UI.ShowGiftPack, giftPackId8.ToString());
                                }
                                else
                                {
                                    ShowBuyCurRole();
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region 弹出方法3
        /// <summary>
        /// Shows nothing; it only reports whether pack 3 may be offered. A "popLimit" of 0 gives
        /// false; otherwise the result is true when the saved "GameLevel" is at least pack 3's
        /// "popRule", e.g. popRule 10 with GameLevel 12 gives true and with GameLevel 9 gives
        /// false.
        /// </summary>
        public bool ShowGiftPack_Type3()
        {
            int giftPackId = 3;
            int popLimit = Singleton<PayControlJsonData>.Instance.GetIntOfSpecialGiftsMap(giftPackId, "popLimit");
            if (popLimit == 0)
            {
                return false;
            }
            int popRule = Singleton<PayControlJsonData>.Instance.GetIntOfSpecialGiftsMap(giftPackId, "popRule");
            int gameLevel = ExtensionTool.ToInt(Singleton<DBMgr>.Instance.GetGameInfo("GameLevel"));
            if (gameLevel >= popRule)
            {
                return true;
            }

            return false;

        }
        #endregion

        #region 弹出方法4
        /// <summary>
        /// In the run scene the finish callback is invoked at once, before the tip is shown through
        /// tipMono, so the caller continues without waiting on the tip; on other screens the
        /// callback is handed to UIManager.Tip with the text.
        /// </summary>
        private void Tip(string content, System.Action finishCallBack = null)
        {
            //在运行界面直接弹关就行了，其他像主界面要求动效过
            if (GlobalVarMgr.loadingSceneType == LoadingType.type_runScene)
            {
                if (finishCallBack != null)
                {
                    finishCallBack();
                }
                GameUIControl.Instance.tipMono.Show(content);
            }
            else
            {
                UIManager.Tip(content, finishCallBack);
            }
        }

        /// <summary>
        /// 资源不足时弹出对应礼包或提示
        /// </summary>
        public void ShowGiftPackResource_Type4(int itemId, System.Action buySuccessCallBack = null, System.Action finishCallBack = null)
        {
            // Items 1, 2 and 3 are the three resources handled; any other itemId does nothing.
            // Pack 4's "popRule" selects the response: 0 or charging off shows a shortage tip, 1
            // opens the matching resource pack (11, 14 or 12), 3 opens pack 1 while it is unbought
            // and falls back to the tip once it is bought. Other popRule values do nothing.
            int giftPackId = 4;
            int popRule = Singleton<PayControlJsonData>.Instance.GetIntOfSpecialGiftsMap(giftPackId, "popRule");

            int showGold3 = 11;
            int showYuanBao2 = 14;
            int showTiLi1 = 12;

            int threeYuanGiftPackId = 1;

            //获取不到JSON/JSON关 都改为提示风格
            if (popRule == 0 || !Singleton<PayControlJsonData>.Instance.GetChargingShow())
            {
                if (itemId == 1)
                {
                    Tip("金币不足", finishCallBack);
                }
                else if (itemId == 2)
                {
                    Tip("宝石不足", finishCallBack);
                }
                else if (itemId == 3)
                {
                    Debug.LogWarning("itemId3333:" + itemId);
                    Tip("体力不足", finishCallBack);
                }
            }
            else
            {
                if (popRule == 1)
                {
                    if (itemId == 1)
                    {
                        GiftPackContext context2 = Singleton<GiftPackModel>.Instance.GetContext(showGold3);
                        // Both callbacks are written into the context before Show so the window
                        // has them when the player buys or closes it.
                        context2.buySuccessCallBack = buySuccessCallBack;
                        context2.finishCallBack = finishCallBack;
                        MonoSingletonBase<PopWinManager>.Instance.Show(context2.window, context2);
                    }
                    else if (itemId == 2)
                    {
                        GiftPackContext context3 = Singleton<GiftPackModel>.Instance.GetContext(showYuanBao2);
                        context3.buySuccessCallBack = buySuccessCallBack;
                        context3.finishCallBack = finishCallBack;
                        MonoSingletonBase<PopWinManager>.Instance.Show(context3.window, context3);
                    }
                    else if (itemId == 3)
                    {
                        GiftPackContext context4 = Singleton<GiftPackModel>.Instance.GetContext(showTiLi1);
                        context4.buySuccessCallBack = buySuccessCallBack;
                        context4.finishCallBack = finishCallBack;
                        MonoSingletonBase<PopWinManager>.Instance.Show(context4.window, context4);
                    }
                }
                else if (popRule == 3)
                {
                    //如果3YuanPack还没有购买就弹出总的特惠礼包
                    if (!ShopModel.IsBought(threeYuanGiftPackId.ToString()))
                    {
                        GiftPackContext context2 = Singleton<GiftPackModel>.Instance.GetContext(threeYuanGiftPackId);
                        context2.buySuccessCallBack = buySuccessCallBack;
                        context2.finishCallBack = finishCallBack;
                        MonoSingletonBase<PopWinManager>.Instance.Show(context2.window, context2);
                    }
                    else
                    {
                        if (itemId == 1)
                        {
                            Tip("金币不足", finishCallBack);
                        }
                        else if (itemId == 2)
                        {
                            Tip("宝石不足", finishCallBack);
                        }
                        else if (itemId == 3)
                        {
                            Tip("体力不足", finishCallBack);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 检查礼包弹出规则为3说明尊享礼包已经被替代为特惠礼包
        /// </summary>
        public bool CheckZunXiangLiBaoChange()
        {
            int giftPackId = 4;
            int popRule = Singleton<PayControlJsonData>.Instance.GetIntOfSpecialGiftsMap(giftPackId, "popRule");
            if (popRule == 3)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region 弹出方法4 建议
        /// <summary>
        /// Acts only on the level-select page and follows pack 4's "popRule". With 0 or charging
        /// off it presets the page for the suggested item and switches straight to the suggested
        /// page. With 1 it refreshes and equips for the level, queuing that behind the suggested
        /// pack while the pack is unbought. With 3 it presets the page and, while the pack is
        /// unbought, offers it and queues the page switch; once bought it only refreshes and
        /// equips.
        /// </summary>
        public void ShowGiftPackSuggest_Type4(LevelItemContext levelItemContext)
        {
            if (MonoSingletonBase<ContextMgr>.Instance.UI.Page != "SelectLevelUI")
            {
                return;
            }
            int giftPackId = 4;
            int popRule = Singleton<PayControlJsonData>.Instance.GetIntOfSpecialGiftsMap(giftPackId, "popRule");
            if (popRule == 0 || !Singleton<PayControlJsonData>.Instance.GetChargingShow())
            {
                MonoSingletonBase<ContextMgr>.Instance.SelectLevel.PreSetPage(levelItemContext.SuggestItemId);
                //直接前往目标分页
                MonoSingletonBase<ContextMgr>.Instance.UI.SetPage(levelItemContext.SuggestToPage);
            }
            else if (popRule == 1)
            {
                //如果没购买就表现+弹出礼包
                if (!ShopModel.IsBought(levelItemContext.SuggestGiftPackId.ToString()))
                {
                    // RefreshAndEquip goes onto ShowSequenceMgr here rather than being called
                    // directly, unlike the bought branch.
                    ShowSequenceMgr.Instance.Push(MonoSingletonBase<ContextMgr>.Instance.SelectLevel.RefreshAndEquip, levelItemContext.Level);
                    // ShowGiftPackSuggest applies its own charging and "recommend" checks, so
                    // whether a window opens or payment starts is decided there.
                    Singleton<PayControl>.Instance.ShowGiftPackSuggest(levelItemContext.SuggestGiftPackId);
                }
                else
                {
                    MonoSingletonBase<ContextMgr>.Instance.SelectLevel.RefreshAndEquip(levelItemContext.Level);
                }
            }
            else if (popRule == 3)
            {
                MonoSingletonBase<ContextMgr>.Instance.SelectLevel.PreSetPage(levelItemContext.SuggestItemId);

                // Here PreSetPage has already run, and the page switch is only queued on the
                // unbought path; the bought path refreshes in place.
                if (!ShopModel.IsBought(levelItemContext.SuggestGiftPackId.ToString()))
                {
                    Singleton<PayControl>.Instance.ShowGiftPackSuggest(levelItemContext.SuggestGiftPackId);
                    ShowSequenceMgr.Instance.Push(MonoSingletonBase<ContextMgr>.Instance.UI.PushSetPage, levelItemContext.SuggestToPage);
                }
                else
                {
                    MonoSingletonBase<ContextMgr>.Instance.SelectLevel.RefreshAndEquip(levelItemContext.Level);
                }
            }
        }

        /// <summary>
        /// 获取建议弹出的礼包Id
        /// </summary>
        public int GetGiftPackSuggestGiftPackId_Type4(int giftPackId)
        {
            // Mirrors the modes of ShowGiftPackSuggest_Type4: with pack 4's popRule 0 or charging
            // off the answer is 0, with 1 the given id is returned, and with 3 every nonzero id
            // becomes pack 1, e.g. 14 gives 1 while 0 stays 0. Any other popRule gives 0.
            int exceptGiftPackId = 4;
            int popRule = Singleton<PayControlJsonData>.Instance.GetIntOfSpecialGiftsMap(exceptGiftPackId, "popRule");
            if (popRule == 0 || !Singleton<PayControlJsonData>.Instance.GetChargingShow())
            {
                return 0;
            }
            else if (popRule == 1)
            {
                return giftPackId;
            }
            else if (popRule == 3)
            {
                if (giftPackId == 0)
                {
                    return 0;
                }
                return 1;
            }
            return 0;
        }
        #endregion

        #region 弹出方法5
        /// <summary>
        /// 返回值：free 表示本关可免费领取一次
        /// notfree1 表示本关第一次出现非免费的礼包
        /// notfree2 表示每次都出现非免费的礼包
        /// null 表示不弹出
        /// </summary>
        /// <returns></returns>
        public string ShowGiftPack_Type5()
        {
            // The free offer is tested first and wins when both apply. Level lists are matched as
            // text against CurLevel, e.g. "{3,7}" splits to "3" and "7", so level 7 qualifies.
            if (Singleton<PayControlJsonData>.Instance.GetChargingShow())
            {
                int giftPackIdFreeGet = 5;
                int giftPackId = 6;
                int giftPackId2 = 9;

                int gameLevel = GlobalVarMgr.CurLevel;

                string freeGiftsPopLocation = Singleton<PayControlJsonData>.Instance.GetStringOfSpecialGiftsMap(giftPackIdFreeGet, "freeGiftsPopLocation");
                // "0" and the empty string both mean no level is configured for the free offer.
                if (freeGiftsPopLocation != string.Empty && freeGiftsPopLocation != "0")
                {
                    string[] freeGiftsPopLocationArray = GetStringArray(freeGiftsPopLocation);

                    if (freeGiftsPopLocationArray.Contains(gameLevel.ToString()))
                    {
                        Dictionary<int, string> LeiShenFreeGetteds = Singleton<DBMgr>.Instance.GetPublicInfoDict("LeiShenFreeGetted");
                        // The saved dictionary must hold an entry for the level, since the
                        // Dictionary indexer throws KeyNotFoundException for a missing key.
                        // ShowLeiShenZhiBiHuGiftPackFree sets this flag to "True", which stops
                        // "free" being returned again for that level.
                        bool isFreeGet = ExtensionTool.ToBool(LeiShenFreeGetteds[gameLevel]);
                        //没免费领过
                        if (!isFreeGet)
                        {
                            return "free";
                        }
                    }
                }

                string popLocation = Singleton<PayControlJsonData>.Instance.GetStringOfSpecialGiftsMap(giftPackIdFreeGet, "popLocation");
                if (popLocation != string.Empty && popLocation != "0")
                {
                    string[] popLocationArray = GetStringArray(popLocation);
                    foreach (string value in popLocationArray)
                    {
                        Debug.LogWarning(value);
                    }
                    if (popLocationArray.Contains(gameLevel.ToString()))
                    {
                        Debug.LogWarning(giftPackId + " " + ShopModel.IsBought(giftPackId.ToString()));
                        // The paid offer is only considered while pack 6 is unbought.
                        if (!ShopModel.IsBought(giftPackId.ToString()))
                        {
                            int popRule = Singleton<PayControlJsonData>.Instance.GetIntOfSpecialGiftsMap(giftPackIdFreeGet, "popRule");
                            Dictionary<int, string> LeiShenNotFreeShoweds = Singleton<DBMgr>.Instance.GetPublicInfoDict("LeiShenNotFreeShowed");
                            // The value comes from "LeiShenNotFreeShowed", which
                            // ShowLeiShenZhiBiHuGiftPackNotFree sets to "True" for "notfree1"; so
                            // "notfree1" is returned only while that flag is not yet true for the
                            // level.
                            bool isNotShowed = ExtensionTool.ToBool(LeiShenNotFreeShoweds[gameLevel]);
                            if (popRule == (int)LeiShenPopRule.FistWhenShowFreeGift)
                            {
                                if (!isNotShowed)
                                {
                                    return "notfree1";
                                }
                            }
                            else if (popRule == (int)LeiShenPopRule.AllWhenShowFreeGift)
                            {
                                // The every-time rule ignores the shown flag, so "notfree2" can
                                // repeat on every qualifying check.
                                return "notfree2";
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 雷神之庇护礼包免费领取弹出
        /// </summary>
        public void ShowLeiShenZhiBiHuGiftPackFree()
        {
            int giftPackIdFreeGet = 5;
            int giftPackId = 6;
            int giftPackId2 = 9;

            int gameLevel = GlobalVarMgr.CurLevel;

            //标记今关已经免费领取过了
            Singleton<DBMgr>.Instance.SavePublicInfo("LeiShenFreeGetted", gameLevel, "True");

            GameController.Instance.PauseGame(true);
            GiftPackContext context = Singleton<GiftPackModel>.Instance.GetContext(giftPackId);
            context.isFree = true;//免费
            context.award1 = GiftPackModel.GetAwardsContext("4205,0,4205,雷神之庇护");
            context.award2 = GiftPackModel.GetAwardsContext("2001,1,2001,磁铁x1");
            context.award3 = GiftPackModel.GetAwardsContext("2000,1,2000,护盾x1");
            context.AddAwards();
            context.otherDesc1 = "装备勇士之祝福即可获得强力技能";
            context.otherDesc2 = "免费体验";
            // GetRepalceContent returns an empty string for an empty config entry, in which case
            // the context's existing button text is kept.
            string getBtnText = GetRepalceContent(Singleton<PayControlJsonData>.Instance.GetStringOfSpecialGiftsMap(giftPackIdFreeGet, "freeGiftsSButtonShow"), giftPackId);
            context.getBtnText = getBtnText == string.Empty ? context.getBtnText : getBtnText;
            context.tip = string.Empty;
            // The effect and the resume run from finishCallBack, which is the only callback set
            // here, so they follow the window closing.
            context.finishCallBack = () =>
            {
                RoleController.Instance.roleSkill.PlayLeidian(10);
                GameController.Instance.ResumeGame();

            };
            // The window list is indexed by pack id minus one, so pack 9 uses index 8.
            context.window = MonoSingletonBase<PopWinManager>.Instance.GiftPacks[giftPackId2 - 1];
            // A countdown of -1 is set here, unlike the 0 or 3 used by the paid variant.
            context.window.GetComponentInChildren<CountDownAndShow>(true).countDownSeconds = -1;
            PanelGameControl.Instance.StartCoroutine(PanelGameControl.Instance.GiftAnimation());
            // The window opens from animationFinishCallBack, not directly, so it follows the
            // GiftAnimation coroutine started on the line above.
            PanelGameControl.Instance.animationFinishCallBack = () =>
            {
                MonoSingletonBase<PopWinManager>.Instance.Show(context.window, context);
            };

        }

        /// <summary>
        /// 雷神之庇护礼包非免费领取出现 传入参数 notfree1;notfree2
        /// </summary>
        /// <param name="showType"></param>
        public void ShowLeiShenZhiBiHuGiftPackNotFree(string showType)
        {
            // Expects "notfree1" or "notfree2" from ShowGiftPack_Type5. Only "notfree1" records
            // the level as shown, so "notfree2" offers can repeat. The game pauses; a successful
            // purchase plays PlayLeidian(10) and closing resumes the game.
            int giftPackId = 6;
            int giftPackIdFreeGet = 5;
            int giftPackId2 = 9;

            int gameLevel = GlobalVarMgr.CurLevel;
            if (showType == "notfree1")
            {
                //标记今关已经显示过了第一次
                Singleton<DBMgr>.Instance.SavePublicInfo("LeiShenNotFreeShowed", gameLevel, "True");
            }

            GiftPackContext context = Singleton<GiftPackModel>.Instance.GetContext(giftPackId);
            int closeButton = Singleton<PayControlJsonData>.Instance.GetIntOfSpecialGiftsMap(giftPackIdFreeGet, "closeButton");
            string tip = GetRepalceContent(Singleton<PayControlJsonData>.Instance.GetStringOfSpecialGiftsMap(giftPackIdFreeGet, "chargeHint"), giftPackId);
            // The tip falls back to the context's existing tip when the configured text is empty,
            // but the button text below is assigned without such a fallback.
            context.tip = tip == string.Empty ? context.tip : tip;
            context.getBtnText = GetRepalceContent(Singleton<PayControlJsonData>.Instance.GetStringOfSpecialGiftsMap(giftPackIdFreeGet, "buttonShow"), giftPackId);
            GameController.Instance.PauseGame(true);

            context.buySuccessCallBack = () =>
            {
                RoleController.Instance.roleSkill.PlayLeidian(10);
            };

            context.finishCallBack = () =>
                {
                    GameController.Instance.ResumeGame();
                };
            context.window = MonoSingletonBase<PopWinManager>.Instance.GiftPacks[giftPackId2 - 1];
            //0(立即关闭)直接用0倒计时
            if (closeButton == 0)
            {
                context.window.GetComponentInChildren<CountDownAndShow>(true).countDownSeconds = 0;
            }
            else
            {
                //1(倒计时关闭)传入大于0表示需要倒计时
                context.window.GetComponentInChildren<CountDownAndShow>(true).countDownSeconds = 3;
            }

            // As in the free variant, the window opens only when the animation's finish callback
            // runs.
            PanelGameControl.Instance.StartCoroutine(PanelGameControl.Instance.GiftAnimation());
            PanelGameControl.Instance.animationFinishCallBack = () =>
            {
                MonoSingletonBase<PopWinManager>.Instance.Show(context.window, context);
            };

        }

        #endregion

        #region 弹出方法6
        /// <summary>
        /// Runs only while pack 7 is unbought. Pack 6's "popLocationA" is a level threshold: below
        /// it "popLocationB" is used, at or above it "popLocationC", e.g. with A = 10, level 9 uses
        /// B and level 10 uses C.
        /// </summary>
        public void ShowGiftPack_Type6()
        {
            if (Singleton<PayControlJsonData>.Instance.GetChargingShow())
            {
                int giftPackId = 6;
                int giftPackId2 = 7;

                int giftPackId3 = 9;
                int gameLevel = GlobalVarMgr.CurLevel;
                if (Singleton<PayControlJsonData>.Instance.GetChargingShow())
                {
                    int openLevel6 = ExtensionTool.ToInt(Singleton<PayControlJsonData>.Instance.GetStringOfSpecialGiftsMap(giftPackId, "popLocationA"));
                    string popLocation5 = Singleton<PayControlJsonData>.Instance.GetStringOfSpecialGiftsMap(giftPackId, "popLocationB");
                    string popLocation6 = Singleton<PayControlJsonData>.Instance.GetStringOfSpecialGiftsMap(giftPackId, "popLocationC");
                    if (!ShopModel.IsBought(giftPackId2.ToString()))
                    {
                        if (gameLevel < openLevel6)
                        {
                            ShowGiftPack_Type6Sub(popLocation5);
                        }
                        else
                        {
                            ShowGiftPack_Type6Sub(popLocation6);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// "0" or empty disables the offer. A value containing "%" is a chance: the number is
        /// divided by 100 and compared with a uniform draw in [0, 1], so 30 shows the offer when
        /// the draw is at most 0.3. Any other value is a level list matched against CurLevel.
        /// </summary>
        private void ShowGiftPack_Type6Sub(string popLocation)
        {
            int gameLevel = GlobalVarMgr.CurLevel;
            if (popLocation == "0" || popLocation == string.Empty)
            {
                return;
            }
            if (popLocation.Contains("%"))
            {
                // Random.Range with float bounds includes both ends, so a value of 100 always
                // passes and 0 passes only on an exact 0 draw.
                float num = popLocation.Replace('%', '\0').ToFloat() / 100;
                float rand = UnityEngine.Random.Range(0f, 1f);
                if (rand <= num)
                {
                    ShowGiftPack_Type6SubSub();
                }
            }
            else
            {
                string[] popLocationArrya = GetStringArray(popLocation);
                if (popLocationArrya.Contains(gameLevel.ToString()))
                {
                    ShowGiftPack_Type6SubSub();
                }
            }
        }

        /// <summary>
        /// The per-level "HongHuangShowed" flag is read before it is written, so the first call on
        /// a level sees false and later calls see true. Pack 6's "popRule" picks between first time
        /// only and every time; any other value shows nothing, though the flag is still recorded.
        /// </summary>
        private void ShowGiftPack_Type6SubSub()
        {
            int giftPackId = 6;
            int giftPackId2 = 7;

            int giftPackId3 = 9;
            int gameLevel = GlobalVarMgr.CurLevel;
            int popRule = Singleton<PayControlJsonData>.Instance.GetIntOfSpecialGiftsMap(giftPackId, "popRule");
            Dictionary<int, string> HongHuangShoweds = Singleton<DBMgr>.Instance.GetPublicInfoDict("HongHuangShowed");
            bool isShowed = ExtensionTool.ToBool(HongHuangShoweds[gameLevel]);
            if (!isShowed)
            {
                Singleton<DBMgr>.Instance.SavePublicInfo("HongHuangShowed", gameLevel, "True");
            }
            if (popRule == (int)HongHuangPopRule.OnlyFisrtTime)
            {
                if (!isShowed)
                {
                    ShowHongHuangZhiLiGiftPack();
                }
            }
            else if (popRule == (int)HongHuangPopRule.AllTime)
            {
                ShowHongHuangZhiLiGiftPack();
            }
        }

        /// <summary>
        /// Offers pack 7 using pack 6's "chargeHint" and "buttonShow" text filled with pack 7's
        /// title and price, pausing the game first. A purchase calls PlayHongHuang(true) and
        /// closing resumes the game.
        /// </summary>
        private void ShowHongHuangZhiLiGiftPack()
        {
            int giftPackId = 6;
            int giftPackId2 = 7;

            int giftPackId3 = 9;
            int gameLevel = GlobalVarMgr.CurLevel;
            GiftPackContext context5 = Singleton<GiftPackModel>.Instance.GetContext(giftPackId2);
            string tip = GetRepalceContent(Singleton<PayControlJsonData>.Instance.GetStringOfSpecialGiftsMap(giftPackId, "chargeHint"), context5.giftPackId);
            context5.tip = tip == string.Empty ? context5.tip : tip;
            context5.getBtnText = GetRepalceContent(Singleton<PayControlJsonData>.Instance.GetStringOfSpecialGiftsMap(giftPackId, "buttonShow"), context5.giftPackId);
            GameController.Instance.PauseGame(true);

            context5.buySuccessCallBack = () =>
            {
                RoleController.Instance.roleSkill.PlayHongHuang(true);
            };
            context5.finishCallBack = () =>
            {
                GameController.Instance.ResumeGame();
            };
            // Uses pack 9's window, index 8, and sets a countdown of 0 so it can be closed at
            // once; unlike the LeiShen offers it opens immediately with no animation step.
            context5.window = MonoSingletonBase<PopWinManager>.Instance.GiftPacks[giftPackId3 - 1];
            //立即可关闭
            context5.window.GetComponentInChildren<CountDownAndShow>(true).countDownSeconds = 0;
            MonoSingletonBase<PopWinManager>.Instance.Show(context5.window, context5);
        }
        #endregion

        #region  弹出方法7
        /// <summary>
        /// 获取免费复活的复活数量
        /// </summary>
        public int GetType7_FreeReviveNum()
        {
            // Pack 7's config holds the revive settings; the count is returned as read, with no
            // check on its range.
            int exceptIdOL = 7;
            int freeReviveNum = Singleton<PayControlJsonData>.Instance.GetIntOfSpecialGiftsMap(exceptIdOL, "freeReviveNum");

            return freeReviveNum;
        }

        /// <summary>
        /// 获取复活按钮显示的文字
        /// </summary>
        public string GetType7_ReviveButtonShow(bool isPay)
        {
            int exceptIdOL = 7;
            int giftPackId = 9;
            // Paid text is pack 7's "buttonShow" filled with pack 9's title and price; free text
            // is "freeReviveButtonShow" returned without replacement, so any placeholders in it
            // stay literal.
            if (isPay)
            {
                float normalPrice = GiftPackModel.GetCost(giftPackId);
                return GetRepalceContent(Singleton<PayControlJsonData>.Instance.GetStringOfSpecialGiftsMap(exceptIdOL, "buttonShow"), giftPackId);
            }
            else
            {
                return Singleton<PayControlJsonData>.Instance.GetStringOfSpecialGiftsMap(exceptIdOL, "freeReviveButtonShow");
            }
        }
        /// <summary>
        /// 获取复活提示的文字
        /// </summary>
        public string GetType7_ReviveTip(bool isPay)
        {
            int exceptIdOL = 7;
            int giftPackId = 9;
            // Free revive uses a fixed rich-text string with a Unity color tag instead of a config
            // entry.
            if (isPay)
            {
                float normalPrice = GiftPackModel.GetCost(giftPackId);
                return GetRepalceContent(Singleton<PayControlJsonData>.Instance.GetStringOfSpecialGiftsMap(exceptIdOL, "chargeHint"), giftPackId);
            }
            else
            {
                return "复活立即<color=#00ff00ff>“洪荒之力”</color>";
            }
        }

        /// <summary>
        /// Free revive calls Reborn directly. A paid revive follows pack 7's "chargeType": 1 pays
        /// for pack 9 with the death panel's PayCallBack, 2 spends 40 of item 2, and any other
        /// value does nothing.
        /// </summary>
        public void Type7_Reborn(bool isPay)
        {
            int exceptIdOL = 7;
            int giftPackId = 9;
            if (!isPay)
            {
                GameUIControl.Instance.scPanelDeathControl.Reborn();
            }
            else
            {
                int payType = Singleton<PayControlJsonData>.Instance.GetIntOfSpecialGiftsMap(exceptIdOL, "chargeType");
                //1 money 2 gem
                if (payType == 1)
                {
                    PayBuildPayManage.Instance.Pay(giftPackId, GameUIControl.Instance.scPanelDeathControl.PayCallBack);
                }
                else if (payType == 2)
                {
                    int itemId = 2;
                    int needGem = 40;
                    // With 45 of item 2 the player is left with 5 and revived; with 39 nothing is
                    // spent and the shortage flow for item 2 runs instead.
                    if (ItemUtil.Get(itemId) >= needGem)
                    {
                        // The cost is deducted before Reborn so the revive only happens after
                        // payment.
                        ItemUtil.Add(itemId, -needGem);
                        GameUIControl.Instance.scPanelDeathControl.Reborn();
                    }
                    else
                    {
                        // No callbacks are passed, so finishing or buying in the shortage flow
                        // does not revive the player.
                        ShowGiftPackResource_Type4(itemId);
                    }
                }
            }
        }

        /// <summary>
        /// True only for "chargeType" 1, the money branch of Type7_Reborn; gem payment and any
        /// other value give false.
        /// </summary>
        public bool Type7_isMoneyPay()
        {
            int exceptIdOL = 7;
            int payType = Singleton<PayControlJsonData>.Instance.GetIntOfSpecialGiftsMap(exceptIdOL, "chargeType");

            if (payType == 1)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region 弹出方法8
        /// <summary>
        /// Same threshold scheme as ShowGiftPack_Type6 but with pack 8's "popLocationA/B/C" and no
        /// bought check, e.g. with A = 5, level 4 uses B and level 5 uses C.
        /// </summary>
        public void ShowGiftPack_Type8()
        {
            int exceptIdOL = 8;
            int gameLevel = GlobalVarMgr.CurLevel;
            if (Singleton<PayControlJsonData>.Instance.GetChargingShow())
            {
                int popLevel = ExtensionTool.ToInt(Singleton<PayControlJsonData>.Instance.GetStringOfSpecialGiftsMap(exceptIdOL, "popLocationA"));
                string popLocationB = Singleton<PayControlJsonData>.Instance.GetStringOfSpecialGiftsMap(exceptIdOL, "popLocationB");
                string popLocationC = Singleton<PayControlJsonData>.Instance.GetStringOfSpecialGiftsMap(exceptIdOL, "popLocationC");
                if (gameLevel < popLevel)
                {
                    ShowGiftPack_Type8Sub(popLocationB);
                }
                else
                {
                    ShowGiftPack_Type8Sub(popLocationC);
                }
            }
        }

        /// <summary>
        /// Same rules as ShowGiftPack_Type6Sub: "0" or empty disables, a "%" value is a chance
        /// against a uniform draw, and anything else is a level list.
        /// </summary>
        private void ShowGiftPack_Type8Sub(string popLocation)
        {
            int gameLevel = GlobalVarMgr.CurLevel;
            if (popLocation == "0" || popLocation == string.Empty)
            {
                return;
            }
            if (popLocation.Contains("%"))
            {
                float num = popLocation.Replace('%', '\0').ToFloat() / 100;
                float rand = UnityEngine.Random.Range(0f, 1f);
                if (rand <= num)
                {
                    ShowGiftPack_Type8SubSub();
                }
            }
            else
            {
                string[] popLocationArrya = GetStringArray(popLocation);
                if (popLocationArrya.Contains(gameLevel.ToString()))
                {
                    ShowGiftPack_Type8SubSub();
                }
            }
        }

        /// <summary>
        /// Pack 8's "popRule" is read as faildTimes. 1 applies the offer once per level using
        /// "DaManGuanNotFreeShowed"; 2 applies it while the level's "DaManGuanNotFreeBuyed" flag is
        /// not true; any other value does nothing.
        /// </summary>
        private void ShowGiftPack_Type8SubSub()
        {
            int exceptIdOL = 8;
            int gameLevel = GlobalVarMgr.CurLevel;

            int faildTimes = Singleton<PayControlJsonData>.Instance.GetIntOfSpecialGiftsMap(exceptIdOL, "popRule");
            Dictionary<int, string> DaManGuanNotFreeShoweds = Singleton<DBMgr>.Instance.GetPublicInfoDict("DaManGuanNotFreeShowed");
            bool isShowed = ExtensionTool.ToBool(DaManGuanNotFreeShoweds[gameLevel]);
            if (faildTimes == 1)
            {
                //只弹出一次
                if (!isShowed)
                {
                    SetDaManGuan();
                }
            }
            else if (faildTimes == 2)
            {
                //本关没有购买过就弹出
                Dictionary<int, string> DaManGuanNotFreeBuyeds = Singleton<DBMgr>.Instance.GetPublicInfoDict("DaManGuanNotFreeBuyed");
                bool isBuyed = ExtensionTool.ToBool(DaManGuanNotFreeBuyeds[gameLevel]);
                if (!isBuyed)
                {
                    SetDaManGuan();
                }
            }
        }

        /// <summary>
        /// Does not open a window. It records the level as shown, then turns the reward panel into
        /// a paid offer by enabling CanBuyAll and writing pack 8's button and hint text filled with
        /// pack 10's title and price.
        /// </summary>
        private void SetDaManGuan()
        {
            int gameLevel = GlobalVarMgr.CurLevel;

            //标记记录
            Dictionary<int, string> DaManGuanNotFreeShoweds = Singleton<DBMgr>.Instance.GetPublicInfoDict("DaManGuanNotFreeShowed");
            bool isShowed = ExtensionTool.ToBool(DaManGuanNotFreeShoweds[gameLevel]);
            // Only writes the flag when it is not already set, so repeated offers under rule 2
            // leave it unchanged.
            if (!isShowed)
            {
                Singleton<DBMgr>.Instance.SavePublicInfo("DaManGuanNotFreeShowed", gameLevel, "True");
            }

            int exceptIdOL = 8;
            int giftPackId = 10;

            GameUIControl.Instance.scPanelRewardControl.CanBuyAll = true;
            float normalPrice = GiftPackModel.GetCost(giftPackId);
            string chargeHint = GetRepalceContent(Singleton<PayControlJsonData>.Instance.GetStringOfSpecialGiftsMap(exceptIdOL, "chargeHint"), giftPackId);
            string buttonShow = GetRepalceContent(Singleton<PayControlJsonData>.Instance.GetStringOfSpecialGiftsMap(exceptIdOL, "buttonShow"), giftPackId);
            GameUIControl.Instance.scPanelRewardControl.textReceive.text = buttonShow;
            GameUIControl.Instance.scPanelRewardControl.textTips.text = chargeHint;
        }
        #endregion

        #region 拓展
        /// <summary>
        /// Fills "${name}" with the pack title and "${yuan}" with its cost via float.ToString, e.g.
        /// a cost of 6 gives "6" and 6.5 gives "6.5". The content must not be null, since
        /// string.Replace is called on it; an empty string comes back empty, which callers treat as
        /// "keep the default".
        /// </summary>
        public static string GetRepalceContent(string content, int giftPackId)
        {
            float normalPrice = GiftPackModel.GetCost(giftPackId);
            string name = GiftPackModel.GetTitle(giftPackId);
            return content.Replace("${name}", name).Replace("${yuan}", normalPrice.ToString());
        }

        /// <summary>
        /// Removes the surrounding braces with TrimBoth and splits on commas, so "{3,7,12}" gives
        /// "3", "7" and "12". Split does not trim spaces, so " 7" would not match level "7", and
        /// empty content gives a single empty entry.
        /// </summary>
        public static string[] GetStringArray(string content)
        {
            content = content.TrimBoth("{", "}");
            return content.Split(',');
        }
        #endregion
    }
}
