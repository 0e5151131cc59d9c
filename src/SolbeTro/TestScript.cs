/*
 * Debug component that marks the guide as over when the A key is released, then logs the new value
 * of GuideControl.Instance.IsGuideOver.
 */
using UnityEngine;

namespace SolbeTro
{
    public class TestScript : MonoBehaviour
    {

        public int lvl;
        public float precent;
        public int exp;

        public void Update()
        {
            // GetKeyUp is true only in the frame the key is released, so each press sets the flag
            // and logs once.
            if (Input.GetKeyUp(KeyCode.A))
            {
                GuideControl.Instance.IsGuideOver = true;
                Debug.LogWarning("GuideControl.Instance.IsGuideOver:" + GuideControl.Instance.IsGuideOver);
            }
        }

        public ActivityEggMono mono;
    }
}
