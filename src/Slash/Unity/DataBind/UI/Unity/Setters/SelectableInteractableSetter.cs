/*
 * Drives a Selectable's interactable flag from a bound bool. When IsGray is on, it also greys the
 * whole control: child Images swap to mat while disabled, and, if IsTextGray is on as well, child
 * Texts turn grey with their gradient, outline and shadow effects switched off. Enabling reverses
 * this. Everything is recomputed from the new value, so nothing about the previous look is stored.
 */
using Slash.Unity.DataBind.Foundation.Setters;
using UnityEngine;
using UnityEngine.UI;

namespace Slash.Unity.DataBind.UI.Unity.Setters
{
    /// <summary>
    ///     Sets the interactable property of a selectable Unity UI component.
    /// </summary>
    [AddComponentMenu("Data Bind/UnityUI/Setters/[DB] Selectable Interactable Setter (Unity)")]
    public class SelectableInteractableSetter : ComponentSingleSetter<Selectable, bool>
    {
        /// <summary>
        /// Material put on child Images while the control is disabled.
        /// </summary>
        public Material mat;

        public bool IsGray = true;

        /// <summary>
        /// Only read when IsGray is true.
        /// </summary>
        public bool IsTextGray = true;

        protected override void OnValueChanged(bool newValue)
        {
            this.Target.interactable = newValue;

            if (IsGray == true)
            {
                //Image gray
                Image[] BImage = this.Target.gameObject.GetComponentsInChildren<Image>();
                int countI = BImage.Length;
                if (countI > 0)
                {
                    if (newValue == true)
                    {
                        for (int i = 0; i < countI; ++i)
                        {
                            // A null material gives each Image its default back, so any custom
                            // material set elsewhere is lost on enable.
                            BImage[i].material = null;
                        }

                    }
                    else
                    {
                        for (int i = 0; i < countI; ++i)
                        {
                            BImage[i].material = mat;
                        }
                    }
                }


                //Font gray
                if (IsTextGray == true)
                {
                    Text[] BText = this.Target.gameObject.GetComponentsInChildren<Text>();
                    int count = BText.Length;
                    if (count > 0)
                    {
                        if (newValue == true)
                        {
                            for (int i = 0; i < count; ++i)
                            {
                                var cgradient = BText[i].GetComponent<CustomGradient>();
                                if (cgradient)
                                {
                                    cgradient.enabled = true;
                                }

                                var outline = BText[i].GetComponent<Outline>();
                                if (outline)
                                {
                                    outline.enabled = true;
                                }

                                // Outline derives from Shadow, so on a Text that has only an
                                // Outline this returns that same Outline.
                                var shadow = BText[i].GetComponent<Shadow>();
                                if (shadow)
                                {
                                    shadow.enabled = true;
                                }
                                // The colour is set to white, not restored, so texts that had
                                // another colour come back white.
                                BText[i].color = Color.white;
                            }
                        }
                        else
                        {
                            for (int i = 0; i < count; ++i)
                            {
                                var cgradient = BText[i].GetComponent<CustomGradient>();
                                if (cgradient)
                                {
                                    cgradient.enabled = false;
                                }

                                var outline = BText[i].GetComponent<Outline>();
                                if (outline)
                                {
                                    outline.enabled = false;
                                }

                                var shadow = BText[i].GetComponent<Shadow>();
                                if (shadow)
                                {
                                    shadow.enabled = false;
                                }
                                BText[i].color = Color.gray;
                            }
                        }
                    }
                }

            }
        }


        protected override void Reset()
        {
            base.Reset();
        }
    }
}
