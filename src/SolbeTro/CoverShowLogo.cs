/*
 * Activates tf's game object every time this component is enabled, including re-enables.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolbeTro
{
    public class CoverShowLogo : MonoBehaviour
    {
        public Transform tf;

        private void OnEnable()
        {
            tf.gameObject.SetActive(true);
        }
    }
}
