/*
 * Builds a leftward-scrolling strip of award entries under this transform. Show clears old
 * children and creates two rows of entries through CreateActivityEggAward. Each entry gets a
 * linear DOTween slide so the second row follows the first. CreateActivityEggAward fills one
 * prefab instance from the item configs and parents it here.
 */
using System.Collections.Generic;
using CustomET;
using DG.Tweening;
using UnityEngine;

namespace SolbeTro
{
    public class ActivityEggAwardItemsContentMono : MonoBehaviour
    {
        /// <summary>
        /// itemIds and descs are read pairwise by index, so descs needs at least as many entries as
        /// itemIds or the lookup throws.
        /// </summary>
        public void Show(List<int> itemIds, List<string> descs)
        {
            var childCount = transform.childCount;
            for (int i = 0; i < childCount; i++)
            {
                // Destroy is deferred to the end of the frame, so old children still exist while
                // the new ones are added after them.
                Destroy(transform.GetChild(i).gameObject);
            }
            var prefab = Resources.Load("Prefabs/ActivityEggAwradItem") as GameObject;
            int itemCount = itemIds.Count;
            // Both rows move at 110 / 0.5 = 220 units per second, whatever the item count.
            float eachWidth = 110;
            float eachSpeed = 0.5f;
            for (int i = 0; i < itemCount; i++)
            {
                var rt = CreateActivityEggAward(prefab, itemIds[i], descs[i]);
                // The first row starts one width left of the anchor: with 3 items it sits at x =
                // -110, 0 and 110.
                rt.anchoredPosition = new Vector2(-eachWidth + i * eachWidth, 8f);
                // Slides left by one row length (3 items: 330 units in 1.5 s), then jumps right by
                // twice that. The entry that ended at -440 lands at 220, where the second row's
                // first entry began, and from there it loops the double-length slide.
                rt.DOBlendableLocalMoveBy(new Vector3(-eachWidth * itemCount, 0, 0), eachSpeed * itemCount).SetEase(Ease.Linear).OnComplete(() =>
                    { //从头开始
                        rt.anchoredPosition = new Vector2(rt.anchoredPosition.x + 2 * eachWidth * itemCount, rt.anchoredPosition.y);
                        rt.DOBlendableLocalMoveBy(new Vector3(-2 * eachWidth * itemCount, 0, 0), eachSpeed * itemCount * 2).SetEase(Ease.Linear).OnComplete(() =>
                            {
                                rt.anchoredPosition = new Vector2(rt.anchoredPosition.x + 2 * eachWidth * itemCount, rt.anchoredPosition.y);
                            }).SetLoops(-1);
                    });

            }

            for (int i = 0; i < itemCount; i++)
            {
                var rt = CreateActivityEggAward(prefab, itemIds[i], descs[i]);
                // The second row starts one row length further right (3 items: 220, 330 and 440)
                // and loops the double-length slide from the start.
                rt.anchoredPosition = new Vector2(-eachWidth + i * eachWidth + eachWidth * itemCount, 8f);
                rt.DOBlendableLocalMoveBy(new Vector3(-2 * eachWidth * itemCount, 0, 0), eachSpeed * itemCount * 2).SetEase(Ease.Linear).OnComplete(() =>
                    { //从头开始
                        rt.anchoredPosition = new Vector2(rt.anchoredPosition.x + 2 * eachWidth * itemCount, rt.anchoredPosition.y);
                    }).SetLoops(-1);
            }
        }

        public RectTransform CreateActivityEggAward(GameObject prefab, int itemId, string desc)
        {
            var itemConfig = Singleton<DBMgr>.Instance.GetConfigDic("Item");
            var obj = GameObject.Instantiate(prefab);
            var mono = obj.GetComponent<ActivityEggAwardItemMono>();

            var trait = Singleton<ConfigData>.Instance.ItemConfig[itemId]["Trait"].ToInt();

            // Trait picks the frame: 0 uses box06 and any other value uses trait + 1, so trait 2
            // gives box03.
            mono.backGround.sprite = ImageLoad.Instance.NewSprite("Dress/box0" + (trait == 0 ? 6 : trait + 1));
            mono.icon.sprite = ImageLoad.Instance.NewSprite(itemConfig[itemId]["Icon"]);
            mono.desc.text = TextQuality.SetTextColor(desc, (QualityType)Singleton<ConfigData>.Instance.ItemConfig[itemId]["Trait"].ToInt());
            // The piece marker is set both ways, so the result never depends on the prefab's
            // default.
            if (ItemUtil.IsPiece(itemId))
            {
                mono.piece.SetActive(true);
            }
            else
            {
                mono.piece.SetActive(false);
            }

            // SetParent keeps the world transform by default, so local position and scale are
            // reset to sit at the parent origin at unit scale.
            mono.transform.SetParent(transform);
            mono.transform.localPosition = Vector3.zero;
            mono.transform.localScale = Vector3.one;

            var rt = mono.GetComponent<RectTransform>();
            return rt;

        }
    }
}
