/*
 * Panel behaviour that hides the ps object whenever the panel is enabled and can show it again on
 * demand.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace SolbeTro
{
    public class OpenPropMono : UIBoxMono
    {
        public GameObject ps;

        public override void Show(object o = null)
        {
            base.Show(o);
        }

        private void OnEnable()
        {
            ps.gameObject.SetActive(false);
        }
        public void ShowPs()
        {
            // Turning it off first reactivates ps even when it is already active.
            ps.gameObject.SetActive(false);
            ps.gameObject.SetActive(true);
        }
    }
}
