/*
 * Runs the death overlay: each Show decides whether this revive is free, paid or neither, sets up
 * the revive and close buttons to match, and starts a four-second countdown that ends by revealing
 * the close button. Tapping revive hands off to PayControl and records a used free revive.
 * PayCallBack then shows a failure tip or calls Reborn. Closing routes to the result panel for the
 * current fight type. The free-revive count and the first-death guide flag persist through DBMgr.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using CustomET;


namespace SolbeTro
{
    /// <summary>
    /// 游戏内死亡UI
    /// </summary>
    public class PanelDeathControl : MonoBehaviour
    {
        /// <summary>
        /// 倒计时
        /// </summary>
        private Image imgCountDown;
        private Text textCountTime;

        /// <summary>
        /// 关闭死亡面板按钮
        /// </summary>
        private Button buttonDClose;

        /// <summary>
        /// 强化
        /// </summary>
        private Button buttonUpgrade;

        /// <summary>
        /// 复活
        /// </summary>
        private Button buttonReborn;
        private Text textReborn;
        private Text textReborn2;
        private Image costIcon;

        /// <summary>
        /// 默认倒计时
        /// </summary>
        private int countTime = 3;

        private Vector2 orgBuyButtonSize = new Vector2(222, 87);

        /// <summary>
        /// 是不是免费复活
        /// </summary>
        private bool isFreeReborn = false;

        private int freeRebornCount = 0;//第几次免费复活

        /// <summary>
        /// When true at Show, the revive guide overlay is displayed; it is cleared and saved after
        /// the first revive tap.
        /// </summary>
        private bool isFirstFreeReborn = false;//是否第一次死亡(引导)

        void Awake()
        {
            imgCountDown = transform.Find("BGPanel/BGCountDown/Image").GetComponent<Image>();
            textCountTime = transform.Find("BGPanel/BGCountDown/TextCount").GetComponent<Text>();
            buttonDClose = transform.Find("BGPanel/ButtonClose").GetComponent<Button>();
            // Hidden at start; DeathCountDown re-enables it when the countdown ends.
            buttonDClose.gameObject.SetActive(false);
            buttonUpgrade = transform.Find("BGPanel/ButtonUpgrade").GetComponent<Button>();
            buttonReborn = transform.Find("BGPanel/ButtonReborn").GetComponent<Button>();
            textReborn = buttonReborn.transform.Find("Text").GetComponent<Text>();
            textReborn2 = buttonReborn.transform.Find("Text2").GetComponent<Text>();
            costIcon = buttonReborn.transform.Find("CostIcon").GetComponent<Image>();

            EventTriggerListener.Get(buttonUpgrade.gameObject).onClick += TouchUpgrade;
            EventTriggerListener.Get(buttonReborn.gameObject).onClick += TouchRebornButton;
            EventTriggerListener.Get(buttonDClose.gameObject).onClick += CloseDeathPanel;
        }

        /// <summary>
        /// 显示隐藏死亡UI
        /// </summary>
        /// <param name="isShow"></param>
        public void Show(bool isShow)
        {
            transform.gameObject.SetActive(isShow);

            To2DManager1.Instance.LoadRoleModel(Singleton<RoleModel>.Instance.CurRoleId, new Vector3(0, 0.16f, 0), new Vector3(1, 1, 1), new Vector3(0, 155.6f, 0), To2DManager1.AnimationType.Lose);
            isFirstFreeReborn = (Singleton<DBMgr>.Instance.GetGameInfo("IsFirstFreeReborn")).ToBool();

            if (isShow)
            {
                buttonReborn.interactable = true;
                // At role level 5 or above, the upgrade button is hidden and the revive button
                // moves to x = 0, keeping its y and z.
                if (Singleton<RoleModel>.Instance.GetCurRoleInfo().Level >= 5)
                {
                    buttonUpgrade.gameObject.SetActive(false);
                    buttonReborn.transform.localPosition = new Vector3(0, buttonReborn.transform.localPosition.y, buttonReborn.transform.localPosition.z);
                    textReborn2.alignment = TextAnchor.MiddleCenter;
                }

                freeRebornCount = (Singleton<DBMgr>.Instance.GetGameInfo("FreeRebornCount")).ToInt();

                // Common levels 1 and 2 never give a free revive. Otherwise the revive is free
                // while the used count is below PayControl's allowance: with an allowance of 2, a
                // count of 1 is free and a count of 2 is paid.
                if (GlobalVarMgr.CurFightType == FightType.common && GlobalVarMgr.CurLevel <= 2)
                {
                    isFreeReborn = false;
                }
                else if (freeRebornCount < Singleton<PayControl>.Instance.GetType7_FreeReviveNum())
                {
                    isFreeReborn = true;
                }
                else
                {
                    isFreeReborn = false;
                }

                if (isFirstFreeReborn)
                {
                    ShowGuideReborn(true);
                }

                textReborn.text = Singleton<PayControl>.Instance.GetType7_ReviveButtonShow(IsPay());
                textReborn2.text = Singleton<PayControl>.Instance.GetType7_ReviveTip(IsPay());

                // IsPay is not the opposite of isFreeReborn: on common levels 1 and 2 both are
                // false, so that revive is neither paid nor counted as free.
                if (IsPay())
                {
                    // The close button is hidden again further down, so it only shows once
                    // DeathCountDown finishes.
                    buttonDClose.gameObject.SetActive(true);
                    if (Singleton<PayControl>.Instance.Type7_isMoneyPay())
                    {
                        costIcon.gameObject.SetActive(false);
                    }
                    else
                    {
                        costIcon.gameObject.SetActive(true);
                    }

                    // Paid revives take the button's click area from two config keys, used as
                    // sizeDelta width and height.
                    buttonReborn.GetComponent<RectTransform>().sizeDelta = new Vector2(Singleton<PayControlJsonData>.Instance.GetInt("buttonClickAreaLength"), Singleton<PayControlJsonData>.Instance.GetInt("buttonClickAreaWidth"));
                }
                else
                {
                    buttonDClose.gameObject.SetActive(false);
                    costIcon.gameObject.SetActive(false);
                    buttonReborn.GetComponent<RectTransform>().sizeDelta = orgBuyButtonSize;
                }

                // The config value is 1-based: a value of 1 selects closeBtnImgPaths[0], and
                // SetNativeSize then resizes the button to that sprite.
                buttonDClose.GetComponent<Image>().sprite = ImageLoad.Instance.NewSprite(GiftPackMono.closeBtnImgPaths[Singleton<PayControlJsonData>.Instance.GetInt("closeButtrnFuzziness") - 1]);
                buttonDClose.GetComponent<Image>().SetNativeSize();

                countTime = 3;
                imgCountDown.DOFillAmount(0.5f, 1.5f);
                imgCountDown.gameObject.SetActive(true);
                transform.Find("BGPanel/BGCountDown").gameObject.SetActive(true);
                buttonDClose.gameObject.SetActive(false);

                AudioManger.Instance.PlaySound(AudioManger.SoundName.Fairy_RoleDie);

                // Started by name so that StopCoroutine with the same string can stop it when the
                // panel is hidden.
                StartCoroutine("DeathCountDown");
            }
            else
            {
                StopCoroutine("DeathCountDown");
            }
        }

        /// <summary>
        /// Returns true only when the revive must be bought: never on common levels 1 and 2, and
        /// never while free revives remain.
        /// </summary>
        bool IsPay()
        {
            if (GlobalVarMgr.CurFightType == FightType.common && GlobalVarMgr.CurLevel <= 2)
            {
                return false;
            }
            if (freeRebornCount < Singleton<PayControl>.Instance.GetType7_FreeReviveNum())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 倒计时
        /// </summary>
        /// <returns></returns>
        IEnumerator DeathCountDown()
        {
            // Shows 3, 2, 1 and 0 one second apart with a tick sound each, then waits one more
            // second, four seconds in total before the close button appears.
            AudioManger.Instance.PlaySound(AudioManger.SoundName.G_CountDown);
            countTime = 3;
            textCountTime.text = countTime.ToString();

            yield return new WaitForSeconds(1);

            AudioManger.Instance.PlaySound(AudioManger.SoundName.G_CountDown);
            countTime = 2;
            textCountTime.text = countTime.ToString();

            yield return new WaitForSeconds(1);

            AudioManger.Instance.PlaySound(AudioManger.SoundName.G_CountDown);
            countTime = 1;
            textCountTime.text = countTime.ToString();

            yield return new WaitForSeconds(1);

            AudioManger.Instance.PlaySound(AudioManger.SoundName.G_CountDown);
            countTime = 0;
            textCountTime.text = countTime.ToString();

            yield return new WaitForSeconds(1);

            // Reveals the close button and hides the countdown graphics; if the panel is hidden
            // before this point, the coroutine is stopped and this never runs.
            buttonDClose.gameObject.SetActive(true);
            transform.Find("BGPanel/BGCountDown").gameObject.SetActive(false);
            imgCountDown.gameObject.SetActive(false);
        }

        /// <summary>
        /// 强化升级
        /// </summary>
        /// <param name="go"></param>
        private void TouchUpgrade(GameObject go)
        {
            if (go == buttonUpgrade.gameObject)
            {

            }
        }

        /// <summary>
        /// 复活
        /// </summary>
        private void TouchRebornButton(GameObject go)
        {
            if (go == buttonReborn.gameObject)
            {
                // Stays disabled until PayCallBack or the next Show re-enables it, so repeated
                // taps cannot start several revives.
                buttonReborn.interactable = false;
                // IsPay is evaluated before freeRebornCount changes, so this decision uses the
                // count read in Show.
                Singleton<PayControl>.Instance.Type7_Reborn(IsPay());
                if (isFreeReborn)
                {
                    freeRebornCount++;
                    Singleton<DBMgr>.Instance.SaveGameInfo("FreeRebornCount", freeRebornCount.ToString());
                }
                if (isFirstFreeReborn)
                {
                    isFirstFreeReborn = false;
                    ShowGuideReborn(false);
                    // Saves the string form of false, so later Show calls skip the guide.
                    Singleton<DBMgr>.Instance.SaveGameInfo("IsFirstFreeReborn", isFirstFreeReborn.ToString());
                }
            }
        }

        public void PayCallBack(string result)
        {
            buttonReborn.interactable = true;
            // Any result other than the Success name, an empty string included, counts as failure.
            // The panel stays open with the button re-enabled.
            if (result != AndroidPayConfig.AndroidPayResult.Success.ToString())
            {
                UIManager.Tip("购买失败");
                return;
            }

            Reborn();
        }


        /// <summary>
        /// 复活接口
        /// </summary>
        public void Reborn()
        {
            GameUIControl.Instance.showDeathPanel(false);
            GameController.Instance.Reborn();
            GameInfo.Instance.RoleInfo.CurHp = GameInfo.Instance.RoleInfo.maxHp;
            // Revive tasks and achievements are counted only when IsPay is false. IsPay uses the
            // current freeRebornCount: with an allowance of 1, a count raised from 0 to 1 by the
            // tap already reads as paid here.
            if(!IsPay())
            {
                AchievementCheckManager.Instance.Check(EveryDayTaskType.FuHuo, 1);
                AchievementCheckManager.Instance.Check(AchievementType.FuHuo, 1);
            }

        }


        private void CloseDeathPanel(GameObject go)
        {
            // Hiding stops the countdown coroutine. The fight type then picks the result panel,
            // and both common and unlisted types go to the lose panel.
            Show(false);
            switch (GlobalVarMgr.CurFightType)
            {
                case FightType.common:
                    GameUIControl.Instance.showResultLosePanel(true);
                    break;
                case FightType.overLess:
                    GameUIControl.Instance.showResultWuJingPanel(true);
                    break;
                case FightType.findGem:
                    GameUIControl.Instance.showResultXunBaoPanel(true);
                    break;
                default:
                    GameUIControl.Instance.showResultLosePanel(true);
                    break;
            }
        }

        /// <summary>
        /// 购买复活引导 ,在第一次死亡的时候进行引导 
        /// </summary>
        /// <param name="isShow"></param>
        private void ShowGuideReborn(bool isShow) {
            // The guide lives under GameUIControl's GameUI/GameGuide node. A GuideDeathControl is
            // added there if missing, and the revive button is always passed as the highlight
            // target.
            GameObject go = GameUIControl.Instance.transform.Find("GameUI/GameGuide").gameObject;
            var guide = go.transform.GetComponent<GuideDeathControl>();
            if (guide == null)
            {
                guide = go.transform.gameObject.AddComponent<GuideDeathControl>();
            }
            guide.Show(isShow, buttonReborn.gameObject);
        }
    }
}
