/*
 * Base for styled-font components, holding Text with gradient, shadow and outline; runs in edit
 * mode too.
 */
using UnityEngine;
using UnityEngine.UI;
namespace SolbeTro
{
    [ExecuteInEditMode]
    public class FontBase : MonoBehaviour
    {
        protected Text text;
        protected CustomGradient gradient;
        protected Shadow shadow;
        protected Outline outline;
    }
}
