/*
 * Drives the tutorial panel for the partner step. When the shared HighlightMask reports its button
 * touched, it grants one of item 21001, hides itself and hands over to GuideControl's
 * PartnerChoose step.
 */
using UnityEngine;
using UnityEngine.UI;
using CustomET;
using DG.Tweening;

namespace SolbeTro
{
    //引导伙伴
    public class GuidePartnerUI : MonoBehaviour
    {
        private Button button;

        // Use this for initialization
        void Awake()
        {
            button = transform.Find("Button").GetComponent<Button>();
            EventTriggerListener.Get(button.gameObject).onClick += TouchButton;
        }

        void Start()
        {
            // Listens to the shared mask rather than only its own button, because the highlighted
            // button is reported through the mask.
            GuideControl.Instance.scHighlightMask.TouchButtonEvent += TouchEvent;
        }

        void OnDisable()
        {
            GuideControl.Instance.scHighlightMask.TouchButtonEvent -= TouchEvent;
        }

        public void Show(bool isShow)
        {
            gameObject.SetActive(isShow);
            // Hiding the panel clears IsGuiding, but the PartnerChoose step called right after
            // sets it again.
            GuideControl.Instance.IsGuiding = isShow;
            if (isShow)
            {
                GuideControl.Instance.scHighlightMask.SetMask(button.gameObject, null,
                    GuideControl.Instance.gameObject);
            }
            else
            {
                StopCoroutine("DoGuideAnimation");
            }
        }

        private void TouchButton(GameObject go)
        {
            if (go == button.gameObject)
            {
            }
        }

        //当前步骤点击了某个按钮
        private void TouchEvent(GameObject go)
        {
            if (go == button.gameObject)
            {
                ItemUtil.Add(21001, 1);
                Show(false);
                GuideControl.Instance.ShowGuide(GuideControl.GuideState.PartnerChoose);
            }
        }

    }
}
