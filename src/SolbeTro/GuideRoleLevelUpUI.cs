/*
 * Plays the tutorial animation for a role level-up, then highlights the button. A tap is accepted
 * only after the animation finishes, and it gives one free upgrade through the Role context and
 * closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using CustomET;
using System.Collections;
using DG.Tweening;

namespace SolbeTro
{
    //角色等级提升流程
    public class GuideRoleLevelUpUI : MonoBehaviour
    {
        private Button button;
        private GameObject mask;
        private GameObject img;
        private GameObject effect;

        /// <summary>
        /// Blocks taps until the animation has finished. GuideAnimation resets it to false on each
        /// show.
        /// </summary>
        public bool canTouch = false;

        private int gemNum = 50;

        // Use this for initialization
        void Awake()
        {
            button = transform.Find("Button").GetComponent<Button>();
            mask = transform.Find("NodeGuide/Mask").gameObject;
            img = transform.Find("NodeGuide/Image").gameObject;
            effect = transform.Find("NodeGuide/Effect").gameObject;
            
            EventTriggerListener.Get(button.gameObject).onClick += TouchButton;
        }

        void Start()
        {
        }

        public void Show(bool isShow)
        {
            gameObject.SetActive(isShow);
            GuideControl.Instance.IsGuiding = isShow;
            if (isShow)
            {
                GuideAnimation();
            }
            else
            {
                StopCoroutine("DoGuideAnimation");
            }
        }

        private void GuideAnimation()
        {
            // Resets the image's start pose each time the panel is shown, so the relative moves
            // always end at the same place.
            img.transform.localPosition = new Vector2(-227, 116);
            img.transform.localScale = new Vector2(0.6f, 0.6f);
            mask.SetActive(false);
            img.SetActive(false);
            effect.SetActive(false);
            canTouch = false;
            StartCoroutine(DoGuideAnimation());
        }

        private IEnumerator DoGuideAnimation()
        {
            // The timeline runs 0.5 s delay, 0.3 s grow, 1 s hold and 0.3 s shrink, so the button
            // becomes active about 2.1 s after Show.
            yield return new WaitForSeconds(0.5f);
            img.SetActive(true);
            // Moving by (227, -116) from (-227, 116) puts the image at (0, 0), while its scale
            // grows from 0.6 to 2 over 0.3 s.
            img.transform.DOBlendableLocalMoveBy(new Vector2(227f, -116f), 0.3f);
            img.transform.DOScale(new Vector2(2f, 2f), 0.3f);
            yield return new WaitForSeconds(0.3f);
            mask.SetActive(true);
            effect.SetActive(true);
            yield return new WaitForSeconds(1f);
            // Moves by (30, 245) and shrinks to zero, pointing the image away before the button is
            // highlighted.
            img.transform.DOBlendableLocalMoveBy(new Vector2(30f, 245f), 0.3f);
            img.transform.DOScale(new Vector2(0, 0), 0.3f);
            effect.SetActive(false);
            yield return new WaitForSeconds(0.3f);
            mask.SetActive(false);
            GuideControl.Instance.scHighlightMask.SetMask(button.gameObject, null, GuideControl.Instance.gameObject);
            canTouch = true;
        }

        private void TouchButton(GameObject go)
        {
            // Taps made during the animation are ignored.
            if (go == button.gameObject && canTouch)
            {
                MonoSingletonBase<ContextMgr>.Instance.Role.UpOneFree();
                Show(false);
            }
        }

    }
}
