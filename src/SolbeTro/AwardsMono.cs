/*
 * Plays the reward popup: a row of item icons with captions that scale in, slide, hold and fade
 * out, after which the popup hides and fires a one-shot callback. The Show overloads convert their
 * inputs step by step, turning counts into "Name x count" captions and item ids or paths into
 * sprites. The sprite overload then packs everything into an ArrayList and restarts the ShowAwards
 * coroutine. All tweens share one id so a new run can kill the previous one, and the background
 * colour cached in Awake lets each run pick an opaque or transparent backdrop.
 */
using CustomET;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace SolbeTro
{
    public class AwardsMono : UIBoxMono
    {
        public Transform content;
        public Image backGround;
        /// <summary>
        /// Cached in Awake so the transparent mode can zero the alpha and a later run can restore
        /// the full colour.
        /// </summary>
        private Color orgBackGroundColor;
        public AwardEffects AwardEffects;
        public float waitForEffectSeconds;
        public Transform Awards;
        /// <summary>
        /// Every tween started here gets this id, so DOTween.Kill can stop a previous animation in
        /// one call.
        /// </summary>
        private string tweenId = "AwardsTweenId";
        public delegate void FinishCallBack();

        /// <summary>
        /// Invoked once when the popup finishes or is closed, then cleared. It must be set again
        /// before each Show that needs it.
        /// </summary>
        public FinishCallBack finishCallBack;

        private void Awake()
        {
            orgBackGroundColor = backGround.color;
        }

        /// <summary>
        /// With no positions given both are zero, which ShowAwards treats as a rise from 300 units
        /// below the centre to the centre.
        /// </summary>
        public void Show(List<int> itemIds, List<int> itemCounts, bool useBlackBackGround = true, float toScale = 2,
            string effect = null, bool isMainMaskRayCast = true)
        {
            var itemConfigs = DBMgr.Instance.GetConfigDic("Item");
            List<string> descs = new List<string>();
            for (int i = 0; i < itemIds.Count; i++)
            {
                int itemId = itemIds[i];
                descs.Add(itemConfigs[itemId]["Name"] + "x" + itemCounts[i]);
            }

            // Item ids double as icon ids, so each icon is the Icon column of the item's own
            // config row.
            Show(itemIds, itemIds, descs, Vector2.zero, Vector2.zero, useBlackBackGround, toScale, effect,isMainMaskRayCast);
        }

        public void Show(List<int> itemIds, List<int> itemCounts, Vector2 startPosition,
            Vector2 endPosition, bool useBlackBackGround = true, float toScale = 2,
            string effect = null, bool isMainMaskRayCast = true)
        {
            var itemConfigs = DBMgr.Instance.GetConfigDic("Item");
            List<string> descs = new List<string>();
            for (int i = 0; i < itemIds.Count; i++)
            {
                int itemId = itemIds[i];
                descs.Add(itemConfigs[itemId]["Name"] + "x" + itemCounts[i]);
            }

            Show(itemIds, itemIds, descs, startPosition, endPosition, useBlackBackGround, toScale, effect,isMainMaskRayCast);
        }

        public void Show(List<int> itemIds, List<int> iconIds, List<string> descs, Vector2 startPosition,
            Vector2 endPosition, bool useBlackBackGround = true, float toScale = 2,
            string effect = null, bool isMainMaskRayCast = true)
        {
            List<Sprite> icons = new List<Sprite>();
            var itemConfigs = DBMgr.Instance.GetConfigDic("Item");
            foreach (int iconId in iconIds)
            {
                icons.Add(ImageLoad.Instance.NewSprite(itemConfigs[iconId]["Icon"]));
            }

            Show(itemIds, icons, descs, startPosition, endPosition, useBlackBackGround, toScale, effect,isMainMaskRayCast);
        }

        public void Show(List<int> itemIds, List<string> iconPaths, List<string> descs, Vector2 startPosition,
            Vector2 endPosition, bool useBlackBackGround = true, float toScale = 2,
            string effect = null, bool isMainMaskRayCast = true)
        {
            List<Sprite> icons = new List<Sprite>();
            foreach (string iconPath in iconPaths)
            {
                icons.Add(ImageLoad.Instance.NewSprite(iconPath));
            }

            Show(itemIds, icons, descs, startPosition, endPosition, useBlackBackGround, toScale, effect,isMainMaskRayCast);
        }

        public void Show(List<int> itemIds, List<Sprite> icons, List<string> descs, Vector2 startPosition,
            Vector2 endPosition, bool useBlackBackGround = true, float toScale = 2,
            string effect = null, bool isMainMaskRayCast = true)
        {
            base.Show(null);
            var image = GetComponent<Image>();
            // Decides whether the popup's own image blocks clicks to what lies beneath it.
            image.raycastTarget = isMainMaskRayCast;
            // Stopping by name cancels a run still in progress. This works because the coroutine
            // below is started by name.
            StopCoroutine("ShowAwards");
            // StartCoroutine with a method name passes a single argument, so all eight values go
            // into one list. Their order must match the casts in ShowAwards.
            ArrayList arrayList = new ArrayList();
            arrayList.Add(itemIds);
            arrayList.Add(icons);
            arrayList.Add(descs);
            arrayList.Add(startPosition);
            arrayList.Add(endPosition);
            arrayList.Add(useBlackBackGround);
            arrayList.Add(toScale);
            arrayList.Add(effect);
            StartCoroutine("ShowAwards", arrayList);
        }


        /// <summary>
        /// Spawns one award cell under content, shows the piece marker for piece items and colours
        /// the caption by the item's Trait quality. Local position and scale are reset after
        /// parenting so the cell starts centred at normal size.
        /// </summary>
        public RectTransform CreateAward(GameObject prefab, int itemId, Sprite icon, string desc)
        {
            GameObject go = GameObject.Instantiate(prefab);
            var item = go.GetComponent<AwardItemMono>();

            if (ItemUtil.IsPiece(itemId))
            {
                item.piece.SetActive(true);
            }
            else
            {
                item.piece.SetActive(false);
            }

            item.icon.sprite = icon;
            item.desc.text =
                TextQuality.SetTextColor(desc,
                    (QualityType) (Singleton<ConfigData>.Instance.ItemConfig[itemId]["Trait"].ToInt()));
            item.transform.SetParent(content);
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            RectTransform rt = item.GetComponent<RectTransform>();
            return rt;
        }
        


        IEnumerator ShowAwards(ArrayList paramters)
        {
            // Kills tweens from an earlier run so they cannot move or hide the new content.
            DOTween.Kill(tweenId);
            this.Awards.gameObject.SetActive(false);
            List<int> itemIds = (List<int>) paramters[0];
            List<Sprite> icons = (List<Sprite>) paramters[1];
            var descs = (List<string>) paramters[2];
            var startPosition = (Vector2) paramters[3];
            var endPosition = (Vector2) paramters[4];
            var useBlackBackGround = (bool) paramters[5];
            var toScale = (float) paramters[6];
            var effect = (string) paramters[7];
            // The rewards stay hidden for as long as AwardEffects.Show reports for the chosen
            // effect.
            yield return new WaitForSeconds(AwardEffects.Show(effect));
            this.Awards.gameObject.SetActive(true);
            AudioManger.Instance.PlaySound(AudioManger.SoundName.UI_GetReward);
            if (useBlackBackGround)
            {
                backGround.color = orgBackGroundColor;
            }
            else
            {
                backGround.color = new Color(orgBackGroundColor.r, orgBackGroundColor.g, orgBackGroundColor.b, 0);
            }
            int childCount = content.childCount;
            
            // Destroy is deferred to the end of the frame, so indexing children by position while
            // destroying them still reaches each old cell.
            for (int i = 0; i < childCount; i++)
            {
                
                GameObject.Destroy(content.GetChild(i).gameObject);
            }
            GameObject prefab = Resources.Load("Prefabs/AwardItem") as GameObject;
            // The loop count comes from icons, so itemIds and descs need at least as many entries.
            int count = icons.Count;
            // Cells are centred on zero and spaced 160 units apart. Four cells land at -240, -80,
            // 80 and 240; three land at -160, 0 and 160.
            float eachWidth = 160;
            for (int i = 0; i < count; i++)
            {
                var rt = CreateAward(prefab, itemIds[i], icons[i], descs[i]);
                if (count % 2 == 0)
                {
                    if (i < count / 2)
                    {
                        rt.anchoredPosition = new Vector2((i - count / 2 + 0.5f) * eachWidth, 0);
                    }
                    else
                    {
                        rt.anchoredPosition = new Vector2((i - count / 2 + 1 - 0.5f) * eachWidth, 0);
                    }
                }
                else
                {
                    if (i == count / 2)
                    {
                        rt.anchoredPosition = new Vector2((0) * eachWidth, 0);
                    }
                    else if (i < count / 2)
                    {
                        rt.anchoredPosition = new Vector2((i - count / 2) * eachWidth, 0);
                    }
                    else
                    {
                        rt.anchoredPosition = new Vector2((i - count / 2) * eachWidth, 0);
                    }
                }

                var item = rt.GetComponent<AwardItemMono>();
                // The icon and caption start at zero scale and grow over 0.6 s, the icon to
                // toScale and the caption to normal size.
                item.icon.transform.localScale = Vector3.zero;
                item.icon.transform.DOScale(new Vector3(toScale, toScale, toScale), 0.6f).SetId(tweenId);
                item.desc.transform.localScale = Vector3.zero;
                item.desc.transform.DOScale(Vector3.one, 0.6f).SetId(tweenId);
            }

            // Both values zero means no positions were given, so content starts 300 units lower
            // and rises to zero.
            if (startPosition == Vector2.zero && endPosition == Vector2.zero)
            {
                startPosition -= new Vector2(0, 300);
            }

            content.GetComponent<RectTransform>().anchoredPosition = startPosition;
            // Alpha is forced back to 1 because the previous run ended with these graphics faded
            // to 0.
            var maskableGraphics = content.GetComponentsInChildren<MaskableGraphic>();
            foreach (var maskableGraphic in maskableGraphics)
            {
                maskableGraphic.color = new Color(maskableGraphic.color.r, maskableGraphic.color.g,
                    maskableGraphic.color.b, 1);
            }

            // The chain moves content for 0.6 s and then runs a 1 s rotate to zero. Next it fades
            // the graphics over 0.5 s alongside a 0.5 s rotate, and finally hides the popup and
            // fires the callback once.
            content.DOLocalMove(endPosition, 0.6f).SetId(tweenId).OnComplete(delegate
            {
                content.DOLocalRotate(Vector3.zero, 1).SetId(tweenId).OnComplete(delegate
                {
                    foreach (var maskableGraphic in maskableGraphics)
                    {
                        maskableGraphic.DOColor(
                                new Color(maskableGraphic.color.r, maskableGraphic.color.g, maskableGraphic.color.b,
                                    0),
                                0.5f)
                            .SetId(tweenId);
                    }

                    content.DOLocalRotate(Vector3.zero, 0.5f).SetId(tweenId).OnComplete(delegate
                        {
                            gameObject.SetActive(false);
                            if (finishCallBack != null)
                            {
                                finishCallBack();
                                finishCallBack = null;
                            }
                        }
                    );
                });
            });
        }

        /// <summary>
        /// Closing hides the popup and fires the pending callback at once, as the end of the
        /// animation does.
        /// </summary>
        public void ClickClose()
        {
            gameObject.SetActive(false);
            if (finishCallBack != null)
            {
                finishCallBack();
                finishCallBack = null;
            }
        }
    }
}
