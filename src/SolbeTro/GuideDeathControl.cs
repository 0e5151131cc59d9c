/*
 * Runs the revive guide overlay: Awake makes sure a HighlightMask sits on the same object, and
 * Show toggles the object and, only when showing, aims the mask at the given target.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


namespace SolbeTro
{
    /// <summary>
    /// 死亡时复活的引导
    /// </summary>
    public class GuideDeathControl : MonoBehaviour
    {
        private HighlightMask scHighlightMask;

        void Awake()
        {
            scHighlightMask = transform.GetComponent<HighlightMask>();
            if (scHighlightMask == null)
            {
                scHighlightMask = transform.gameObject.AddComponent<HighlightMask>();
            }
        }

        /// <summary>
        /// 显示
        /// </summary>
        /// <param name="isShow"></param>
        public void Show(bool isShow,GameObject go=null)
        {
            transform.gameObject.SetActive(isShow);
            if (isShow)
            {
                // A null go is passed on as it is.
                scHighlightMask.SetMask(go, null, gameObject, true, 1, true, string.Empty);
            }
        }
    }
}
