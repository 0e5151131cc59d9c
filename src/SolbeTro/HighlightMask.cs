/*
 * Dims the screen around one tutorial target by placing four copies of a mask prefab around the
 * target's rectangle. It can also add an animated pointing hand, and then waits for the target to
 * be clicked. SetMask builds the pieces and the hand and subscribes TouchButton to the target's
 * click; that click removes both and raises TouchButtonEvent. The target, mask pieces, hand
 * objects and page name are shared fields, so only one highlight is tracked at a time and a new
 * SetMask replaces the record of the previous one. In hand-only mode Update removes the hand once
 * the UI page changes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace SolbeTro
{
    //集中遮罩 用高亮区域在遮罩上挖洞
    public class HighlightMask : MonoBehaviour
    {

        public delegate void DataChangeHandle<T>(T gameObject);
        /// <summary>
        /// Set in Awake, so the last instance to wake is the one reached through it.
        /// </summary>
        public static HighlightMask Instance;

        /// <summary>
        /// Default mask prefab, used when SetMask or SetMaskPartnerChoose get no mask.
        /// </summary>
        public GameObject maskGo;
        /// <summary>
        /// Prefab copied for the static hand marker placed at the target.
        /// </summary>
        public GameObject xinShouZhiYing;

        /// <summary>
        /// The current highlight target, not this component's own object; TouchButton compares
        /// clicks against it.
        /// </summary>
        private GameObject gameObject;
        /// <summary>
        /// Full-cover piece shown only during the SetMaskPartnerChoose delay.
        /// </summary>
        private GameObject maskWait;
        private GameObject hand;
        private GameObject handeffect;
        /// <summary>
        /// Page shown when a hand-only guide began; while justHand is set, Update compares it with
        /// the current page.
        /// </summary>
        private string nowPage;
        private bool justHand;

        /// <summary>
        /// Mask pieces of the current highlight; cleared at the start of SetMask and destroyed by
        /// DestoryMask.
        /// </summary>
        private List<GameObject> listMask = new List<GameObject>();

        public event DataChangeHandle<GameObject> TouchButtonEvent;

        void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Positions are taken in world space and then shifted in the parent's local space by half
        /// the target's size and the 1000-unit mask size, so the four squares border the target's
        /// rectangle.
        /// </summary>
        public void SetMask(GameObject go, GameObject mask = null, GameObject parentNode = null,
                                        bool haveHand = false, int handType = 1, bool haveMask=true,string page="")
        {
            gameObject = go;
            nowPage = page;
            justHand = !haveMask;

            GameObject parentGo = parentNode;

            if (parentGo == null)
            {
                parentGo = transform.gameObject;
            }
            int maskH = 1000;
            int maskW = 1000;
            float x = go.transform.position.x;
            float y = go.transform.position.y;
            float Width = go.GetComponent<RectTransform>().rect.width;
            float Height = go.GetComponent<RectTransform>().rect.height;
            if (mask == null)
            {
                mask = maskGo;
            }
            // A template is sized once and copied four times, then destroyed at the end so only
            // the copies stay.
            GameObject newPre = Instantiate(mask);

             newPre.GetComponent<RectTransform>().sizeDelta=new Vector2(maskW, maskH);
            GameObject go1 = parentGo.AddChildToParent( Instantiate(newPre), null);
            GameObject go2 = parentGo.AddChildToParent(Instantiate(newPre), null);
            GameObject go3 = parentGo.AddChildToParent( Instantiate(newPre), null);
            GameObject go4 = parentGo.AddChildToParent( Instantiate(newPre), null);

            // All four copies start at the target's world position, so the local shifts below are
            // relative to the target in the parent's space.
            go1.transform.position = new Vector3(x, y, 0);
            go2.transform.position = new Vector3(x, y, 0);
            go3.transform.position = new Vector3(x, y, 0);
            go4.transform.position = new Vector3(x, y, 0);

            // Read before any shift; Vector2 is a copy, so it keeps the target's local position
            // for the hand.
            Vector2 localPos = go1.transform.localPosition;
            // For a 200 by 100 target at local (0, 0), the pieces end at (-100, 50), (100, -950),
            // (-900, -1050) and (-1100, -50).
            go1.transform.localPosition = new Vector2(go1.transform.localPosition.x - Width / 2, go1.transform.localPosition.y + Height / 2);
            go2.transform.localPosition = new Vector2(go2.transform.localPosition.x + Width / 2, go2.transform.localPosition.y + Height / 2 - maskW);
            go3.transform.localPosition = new Vector2(go3.transform.localPosition.x + Width / 2 - maskH, go3.transform.localPosition.y - Height / 2 - maskW);
            go4.transform.localPosition = new Vector2(go4.transform.localPosition.x - Width / 2 - maskH, go4.transform.localPosition.y - Height / 2);

            listMask.Clear();

            listMask.Add(go1);
            listMask.Add(go2);
            listMask.Add(go3);
            listMask.Add(go4);

            //显示交互点击问题
            if (haveHand)
            {
                ShowGuideHand(parentGo,handType, localPos);
            }
            

            //添加点击监听
            EventTriggerListener.Get(go).onClick += TouchButton;

            // With haveMask false the pieces are still built and then destroyed, leaving only the
            // hand and the click listener; justHand was already set, so Update now watches the
            // page.
            if (!haveMask)
            {
                DestoryMask();
            }
            Destroy(newPre);
        }

        public void SetMaskPartnerChoose(float waitTime, GameObject go, GameObject mask = null, GameObject parentNode = null,
                                bool haveHand = false, int handType = 1)
        {
            // Starts the delayed highlight, and the caller returns at once.
            StartCoroutine(WaitToSetPartnerChooseMask(waitTime, go, mask, parentNode, haveHand, handType));
        }

        IEnumerator<WaitForSeconds> WaitToSetPartnerChooseMask(float waitTime, GameObject go, GameObject mask = null, GameObject parentNode = null,
                        bool haveHand = false, int handType = 1)
        {
            GameObject parentGo = parentNode;

            if (parentGo == null)
            {
                parentGo = transform.gameObject;
            }

            if (mask == null)
            {
                mask = maskGo;
            }
            // Covers a 1000 by 1000 square at (-500, -500) for the delay; it is removed only after
            // SetMask has placed the real pieces.
            maskWait = parentGo.AddChildToParent(Instantiate(mask), null);
            maskWait.GetComponent<RectTransform>().sizeDelta=new Vector2(1000, 1000);
            maskWait.transform.localPosition = new Vector3(-500, -500, 0);

            yield return new WaitForSeconds(waitTime);

            // Highlights the first child of go, not go itself, and always with haveMask true, so
            // the page check in Update stays off on this path.
            SetMask(go.transform.GetChild(0).gameObject, mask, parentNode, haveHand, handType);
            Destroy(maskWait);
        }

        //显示引导箭头 玩家可点击
        public void ShowGuideHand(GameObject node, int type, Vector2 pos)
        {
            // The moving hand is built in code with the sprite from ImageLoad, next to a copy of
            // the static prefab placed at the target.
            GameObject shouzhi = new GameObject();
            Image handeffectImage = shouzhi.AddComponent<Image>();
            handeffectImage.sprite = ImageLoad.Instance.NewSprite("GameUI/shouzhi");

            hand = node.AddChildToParent(Instantiate(xinShouZhiYing), null);

            handeffect = node.AddChildToParent(shouzhi, null);

            hand.transform.localPosition = pos;
            handeffect.transform.localPosition = pos;

            // Keeps the moving sprite from catching the click meant for the target.
            handeffectImage.raycastTarget = false;

            Vector2 offset = new Vector2();
            Vector2 targetOffset = new Vector2();
            // The type picks the rotation and the diagonal start. For type 1 with pos (0, 0), the
            // hand starts at (100, -100) and moves by (-50, 50) to (50, -50). Any other type
            // leaves both vectors zero, so the hand sits still at the parent's origin.
            switch (type)
            {
                #region
                case 1:
                    offset = pos + new Vector2(100, -100);
                    targetOffset = new Vector2(-50, 50);
                    break;
                case 2:
                    shouzhi.transform.localEulerAngles = new Vector3(0, 0, 90);

                    offset = pos + new Vector2(100, 100);
                    targetOffset = new Vector2(-50, -50);
                    break;

                case 3:
                    shouzhi.transform.localEulerAngles = new Vector3(0, 0, 180);
                    offset = pos + new Vector2(-100, 100);
                    targetOffset = new Vector2(50, -50);
                    break;
                case 4:
                    shouzhi.transform.localEulerAngles = new Vector3(0, 0, 270);
                    offset = pos + new Vector2(-100, -100);
                    targetOffset = new Vector2(50, 50);
                    break;
                    #endregion
            }
            shouzhi.transform.localPosition = offset;
            // Moves over half a second and back, with endless Yoyo loops (-1).
            shouzhi.transform.DOBlendableLocalMoveBy(targetOffset, 0.5f).SetLoops(-1, LoopType.Yoyo);
        }

        void Update()
        {
            if (justHand)
            {
                // When the ContextMgr page differs from the one recorded, the guide ends and
                // IsGuiding is reset.
                if (MonoSingletonBase<ContextMgr>.Instance.UI.Page != nowPage)
                {
                    DestoryHand();
                    justHand = false;
                    nowPage = string.Empty;
                    GuideControl.Instance.IsGuiding = false;
                }
            }
        }

        //什么时候触发
        void TouchButton(GameObject go)
        {
            // Clicks on other objects are ignored, and the handler stays subscribed until the
            // target itself is clicked.
            if (go == gameObject)
            {
                // Unsubscribed first so that a later click on the same object does not run this
                // again.
                EventTriggerListener.Get(go).onClick -= TouchButton;

                DestoryMask();
                DestoryHand();

                if (TouchButtonEvent != null)
                {
                    TouchButtonEvent(go);
                }
            }
        }

        public void DestoryMask()
        {
            // Destroys the tracked pieces but leaves the list as it is; SetMask clears it before
            // adding new ones.
            for (int i = listMask.Count - 1; i >= 0; i--)
            {
                Destroy(listMask[i]);
            }
        }

        public void DestoryHand()
        {
            Destroy(hand);
            Destroy(handeffect);
        }
    }
}
