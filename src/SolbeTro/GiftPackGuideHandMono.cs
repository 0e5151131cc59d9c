/*
 * Draws an animated pointing hand inside this object. On every enable it rebuilds a single "hand"
 * image child and turns and shifts it toward one of four corners chosen by type. It then loops the
 * hand back and forth toward its starting point with a DOTween yoyo.
 */
namespace SolbeTro {
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.UI;

    public class GiftPackGuideHandMono : MonoBehaviour
    {
        private Tweener t;

        //手指放置位置：1-右下；2-右上；3-左上；4-左下
        public int type = 1;

        private void OnEnable()
        {
            this.ShowGuideHand(this.type);
        }

        //type. 1-右下；2-右上；3-左上；4-左下
        public void ShowGuideHand(int type)
        {
            // Old children are removed first, so repeated enables leave one hand instead of
            // stacking copies.
            GameObjectExtendUtil.RemoveAllChildren(this.gameObject);
            GameObject go = new GameObject();
            go.name = "hand";
            var icon = go.AddComponent<Image>();
            icon.sprite = ImageLoad.Instance.NewSprite("GameUI/shouzhi");
            GameObjectExtendUtil.AddChildToParent(this.gameObject, go);
            go.transform.position = this.transform.position;
            // Raycasts are off, so taps pass through the hand to the UI beneath it.
            go.GetComponent<Image>().raycastTarget = false;
            go.GetComponent<Image>().SetNativeSize();

            Vector2 pos = new Vector2();
            Vector2 offset = new Vector2();
            Vector2 oldPos = go.transform.localPosition;
            // Type 1 puts the hand 100 units right and down without rotation; types 2, 3 and 4
            // rotate it by 90, 180 and 270 degrees and move it to the other corners. Each offset
            // points 50 units per axis back toward the start. Any other type leaves pos and offset
            // at zero, so the hand sits at local (0,0) and does not move.
            switch (type)
            {
                case 1:
                    pos = oldPos + new Vector2(100, -100);
                    offset = new Vector2(-50f, 50f);
                    break;
                case 2:
                    go.transform.localEulerAngles = new Vector3(0, 0, 90);
                    pos = oldPos + new Vector2(100, 100);
                    offset = new Vector2(-50f, -50f);
                    break;
                case 3:
                    go.transform.localEulerAngles = new Vector3(0, 0, 180);
                    pos = oldPos + new Vector2(-100, 100);
                    offset = new Vector2(50f, -50f);
                    break;
                case 4:
                    go.transform.localEulerAngles = new Vector3(0, 0, 270);
                    pos = oldPos + new Vector2(-100, -100);
                    offset = new Vector2(50f, 50f);
                    break;
            }
            go.transform.localPosition = pos;

            // With -1 loops and Yoyo, the hand moves by offset in 0.5 s and then back, forever.
            // For type 1 it swings between (+100,-100) and (+50,-50) from its start.
            t = go.transform.DOBlendableLocalMoveBy(offset, 0.5f).SetLoops(-1, LoopType.Yoyo);


        }
    }
}
