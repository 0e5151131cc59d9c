/*
 * A guide step that, on the level-select page, highlights that page's go button through
 * GuideControl's highlight mask.
 */
using UnityEngine;

namespace SolbeTro
{
    public class GuideFirstGame : GuideBase
    {
        private GameObject mainUIButton;

        private GameObject selectUIButon;

        private void Awake()
        {
            GameObject root = GameObject.Find("Canvas");
            // Both paths must exist under the Canvas object when Awake runs, or Find returns null
            // and .gameObject throws.
            mainUIButton = root.transform.Find("MainUI/Main/RightPanel/btngo").gameObject;
            selectUIButon = root.transform.Find("SelectLevelUI/SelectLevel/RightPanel/Bottom/ToGo").gameObject;
        }

        private void Start()
        {
            GuideControl.Instance.scHighlightMask.TouchButtonEvent += TouchEvent;
        }

        /// <summary>
        /// 关卡选择界面的点击开始
        /// </summary>
        public override void Show(bool isShow)
        {
            // Once a show has succeeded, later calls return immediately, so the mask is set at
            // most once per instance.
            if (this.isShow)
            {
                return;
            }

            // A requested show on any other page leaves isShow false, so a later call can still
            // succeed.
            this.isShow = isShow && MonoSingletonBase<ContextMgr>.Instance.UI.Page == "SelectLevelUI";
            if (this.isShow)
            {
                GuideControl.Instance.scHighlightMask.SetMask(selectUIButon, null, gameObject);
            }
        }


        private void TouchEvent(GameObject go)
        {
        }

        private void OnDisable()
        {
            GuideControl.Instance.scHighlightMask.TouchButtonEvent -= TouchEvent;
        }
    }
}
