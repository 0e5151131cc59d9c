// Stand-in for Devdog's UIWindow (Devdog.InventorySystem.UI): a window object that is shown
// (activated) and hidden (deactivated, at once or after a delay).
using System.Collections;
using UnityEngine;

namespace Devdog.InventorySystem.UI
{
    public class UIWindow : MonoBehaviour
    {
        public bool hideOnStart;
        public bool isVisible { get; private set; }
        public event System.Action OnShow, OnHide;

        void Awake() { isVisible = gameObject.activeSelf && !hideOnStart; if (hideOnStart) gameObject.SetActive(false); }

        public virtual void Show()
        {
            isVisible = true;
            gameObject.SetActive(true);
            if (OnShow != null) OnShow();
        }
        public virtual void Hide()
        {
            isVisible = false;
            gameObject.SetActive(false);
            if (OnHide != null) OnHide();
        }
        public void Hide(float delay)
        {
            if (delay <= 0 || !gameObject.activeInHierarchy) { Hide(); return; }
            isVisible = false;
            StartCoroutine(HideLater(delay));
        }
        IEnumerator HideLater(float delay) { yield return new WaitForSeconds(delay); if (!isVisible) Hide(); }
        public void Toggle() { if (isVisible) Hide(); else Show(); }
    }
}
