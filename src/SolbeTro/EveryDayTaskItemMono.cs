/*
 * Handles claiming one daily-task row. ClickGetBtn adds the row's activity points, saves the task
 * state as "2", starts the animation, shows a popup for the two rewards and grants them.
 * StartEffect chains tweens: the row slides out while a star flies to a target, then the slider
 * moves to the new percent. Only after the slider finishes is the panel reloaded and the row moved
 * back.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using Slash.Unity.DataBind.Core.Presentation;
using CustomET;

namespace SolbeTro
{
    public class EveryDayTaskItemMono : MonoBehaviour
    {
        public UnityEngine.UI.Slider slider;
        public Transform xingxing;
        public Transform GetBtton;
        public Transform xingxingTargetMoveTo;
        public ContextHolder contextHolder;

        private EveryDayTaskItemContext itemContext;

        public void ClickGetBtn()
        {
            // The context is read from the ContextHolder on each click, so it always matches the
            // row's current binding.
            itemContext = contextHolder.Context as EveryDayTaskItemContext;
            int percent = Singleton<EveryDayTaskModel>.Instance.AddActivity(itemContext.activity);
            Singleton<DBMgr>.Instance.SavePublicInfo("EveryDayTaskCurState", itemContext.id, 2.ToString());
            // The returned value is used as a percentage: 50 becomes a slider value of 0.5.
            float sliderPercent = percent / 100f;
            StartEffect(sliderPercent);




            Dictionary<int, Dictionary<string, string>> itemDic = Singleton<DBMgr>.Instance.GetConfigDic("Item");
            List<Sprite> icons = new List<Sprite>();
            List<string> contents = new List<string>();
            List<int> awardItemIds = new List<int>();
            List<int> awardItemCounts = new List<int>();
            // Exactly two rewards are read; their string ids are parsed with ToInt for the Item
            // table and for granting.
            icons.Add(itemContext.award1.icon);
            icons.Add(itemContext.award2.icon);
            contents.Add(itemDic[itemContext.award1.id.ToInt()]["Name"] + "x" + itemContext.award1.count);
            contents.Add(itemDic[itemContext.award2.id.ToInt()]["Name"] + "x" + itemContext.award2.count);
            awardItemIds.Add(itemContext.award1.id.ToInt());
            awardItemIds.Add(itemContext.award2.id.ToInt());
            awardItemCounts.Add(itemContext.award1.count);
            awardItemCounts.Add(itemContext.award2.count);
            MonoSingletonBase<UIControllerMono>.Instance.AwardsMono.Show(awardItemIds, icons, contents, Vector2.zero, Vector2.zero, true, 2f, "AchievementFinishEffect", true);

            // Items are granted after the popup is shown, in award1, award2 order.
            for (int i = 0; i < awardItemIds.Count; i++)
            {
                ItemUtil.Add(awardItemIds[i].ToString(), awardItemCounts[i]);
            }

        }

        private void StartEffect(float sliderPercent)
        {
            // The row slide and the star flight both start now and last 0.4 s each.
            transform.DOLocalMoveX(900, 0.4f);
            xingxing.position = GetBtton.position;
            xingxing.gameObject.SetActive(true);

            xingxing.DOMove(xingxingTargetMoveTo.position, 0.4f).OnComplete(
                delegate
                {
                    xingxing.gameObject.SetActive(false);
                    // The slider tween starts only when the star arrives, so the reload comes
                    // about 0.8 s after the click. Resetting X to 0 afterwards puts the row back
                    // in view.
                    DOTween.To(() => slider.value, x => slider.value = x, sliderPercent, 0.4f).SetEase(Ease.Linear).OnComplete(delegate
                    {
                        Singleton<EveryDayTaskModel>.Instance.GetContext();
                        transform.localPosition = new Vector3(0f, transform.localPosition.y, transform.localPosition.z);
                    });
                });
        }

    }
}
