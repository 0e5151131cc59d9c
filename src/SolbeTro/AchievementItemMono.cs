/*
 * Handles claiming one achievement row's reward. It stores state 2 for the achievement and slides
 * the row off to the right, refreshing through the model when the slide ends. It then shows the
 * two rewards with an effect and adds them to the player's items.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Slash.Unity.DataBind.Core.Presentation;
using Slash.Unity.DataBind.Core.Data;
using CustomET;

namespace SolbeTro
{
    public class AchievementItemMono : MonoBehaviour
    {
        public ContextHolder contextHolder;

        public AchievementItemContext itemContext;

        public void ClickGetBtn()
        {
            // Read at click time, so the claim uses whatever context the holder has now.
            itemContext = contextHolder.Context == null ? null : (contextHolder.Context as AchievementItemContext);

            // Saved before StartEffect, whose completion callback calls
            // AchievementModel.GetContext.
            Singleton<DBMgr>.Instance.SavePublicInfo("AchievementCurState", itemContext.id, 2.ToString());

            // 动画：奖励列表滑出后更新列表，再复位
            StartEffect();

            // 显示发放物品动画

            Dictionary<int, Dictionary<string, string>> itemDict = Singleton<ConfigData>.Instance.ItemConfig;

            List<Sprite> iconSpriteList = new List<Sprite>();
            List<string> itemDescList = new List<string>();
            List<int> itemIdList = new List<int>();
            List<int> itemCountList = new List<int>();

            iconSpriteList.Add(itemContext.award1.icon);
            iconSpriteList.Add(itemContext.award2.icon);
            // Each label is the item's config name followed by "x" and the count, for example Name
            // x3.
            itemDescList.Add(itemDict[itemContext.award1.id.ToInt()]["Name"] + "x" + itemContext.award1.count);
            itemDescList.Add(itemDict[itemContext.award2.id.ToInt()]["Name"] + "x" + itemContext.award2.count);
            itemIdList.Add(itemContext.award1.id.ToInt());
            itemIdList.Add(itemContext.award2.id.ToInt());
            itemCountList.Add(itemContext.award1.count);
            itemCountList.Add(itemContext.award2.count);

            UIControllerMono.Instance.AwardsMono.Show(itemIdList, iconSpriteList, itemDescList, Vector2.zero, Vector2.zero, true, 2f, "AchievementFinishEffect", true);
            for (int i = 0; i < itemIdList.Count; i++)
            {
                ItemUtil.Add(itemIdList[i].ToString(), itemCountList[i]);
            }
        }
        private void StartEffect()
        {
            // Slides to local x 900 over 0.3 seconds. Only when the slide completes does the model
            // refresh and x return to 0, with y and z kept.
            transform.DOLocalMoveX(900, 0.3f).SetEase(Ease.Linear).OnComplete(() =>
            {
                Singleton<AchievementModel>.Instance.GetContext();
                transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
            });
        }
    }
}
