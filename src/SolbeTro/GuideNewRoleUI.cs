/*
 * Drives the tutorial panel for the new-role step. Tapping its button selects level 4, calls
 * SetRoleForTest(5, true), hides the panel and starts the level through ToGo.
 */
using UnityEngine;
using UnityEngine.UI;
using CustomET;
using DG.Tweening;

namespace SolbeTro
{
    //引导新角色
    public class GuideNewRoleUI : MonoBehaviour
    {
        private Button button;

        // Use this for initialization
        void Awake ()
        {
            button = transform.Find("Button").GetComponent<Button>();
            EventTriggerListener.Get(button.gameObject).onClick += TouchButton;
        }

        void Start()
        {
        }

        public void Show(bool isShow)
        {
            gameObject.SetActive(isShow);
            // Showing the panel locks GuideControl, and hiding it releases the lock so polling
            // starts again.
            GuideControl.Instance.IsGuiding = isShow;
            if (isShow)
            {
                // Highlights this panel's button through the shared mask.
                GuideControl.Instance.scHighlightMask.SetMask(button.gameObject, null,
                    GuideControl.Instance.gameObject);
            }
            else
            {
                
            }
        }

        private void TouchButton(GameObject go)
        {
            if (go == button.gameObject)
            {
                Singleton<SelectLevelModel>.Instance.SetCurLevel(4);
                Singleton<RoleModel>.Instance.SetRoleForTest(5, true);
                Show(false);
                MonoSingletonBase<ContextMgr>.Instance.SelectLevel.ToGo();
            }
        }

    }
}
