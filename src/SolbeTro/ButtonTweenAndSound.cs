/*
 * Plays a sound on press, scales the button up to 1.1 while it is held, and scales it back to its
 * rest scale on release. Both pointer handlers only set the start and target scales; a single
 * coroutine lerps between them, and a handler starts it only when none is running, so a release
 * during the press tween redirects the tween that is already running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;


namespace SolbeTro
{
    /// <summary>
    /// Button tween and sound
    /// 按钮触碰声音，和触碰动画
    /// 根据枚举进行声音设置
    /// 动画的开关
    /// </summary>
    public class ButtonTweenAndSound : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        //动画持续时间
        float tweenDuration = 0.1f;
        // Is able to hold button down, or is button meant to
        // return after calling OnPointerDown event
        bool canButtonBeHeldDown = true;

        /// <summary>
        /// Taken from the scale in Awake, so the rest scale is whatever scale the object was placed
        /// with.
        /// </summary>
        private Vector3 onUpScale;
        private Vector3 onDownScale = new Vector3(1.1f, 1.1f, 1.1f);
        private Vector3 tweenTargetScale = Vector3.one;
        private Vector3 tweenStartingScale = Vector3.one;

        private bool internalTweenInProgress;
        private float tweenTimeElapsed;
        public bool TweenOpen = true;
        /// <summary>
        /// Time advances by this fixed step each frame rather than by real frame time, so a
        /// 0.1-second tween always takes about six frames.
        /// </summary>
        private float deltaTime = 1f / 60f;
        public UISoundType SoundType = UISoundType.常规;
        Button button;
        void Awake()
        {
            onUpScale = transform.localScale;
            button = transform.GetComponent<Button>();
        }
        void OnEnable()
        {
            // Disabling the object stops its coroutines, so the flag and scale are reset here to
            // keep the in-progress flag from staying set.
            internalTweenInProgress = false;
            tweenTimeElapsed = 0;
            transform.localScale = onUpScale;
        }

        void OnDisable()
        {
        }

        /// <summary>
        /// Raises the pointer down event.
        /// </summary>
        /// <param name="eventData">Event data.</param>
        public void OnPointerDown(PointerEventData eventData)
        {
            // The sound plays before the tween and interactable checks, so it sounds even on a
            // non-interactable button; the 常规 value plays nothing.
            if (SoundType != UISoundType.常规)
            {
                // The conversion goes by integer value, so each UISoundType must share its number
                // with the matching AudioManger.SoundName.
                AudioManger.SoundName soundRequest = (AudioManger.SoundName)System.Enum.ToObject( typeof(AudioManger.SoundName), (int)SoundType);
                AudioManger.Instance.PlaySound( soundRequest);
            }
            if (!TweenOpen)
            {
                return;
            }
            // Needs a Button on the same object; it is looked up in Awake.
            if (!button.interactable)
            {
                return;
            }
            if (tweenDuration <= 0)
            {
                transform.localScale = onDownScale;
            }
            else
            {
                // Snapping to the rest scale first makes every press grow from the rest size, even
                // if a release tween was half-way through.
                transform.localScale = onUpScale;
                tweenTargetScale = onDownScale;
                tweenStartingScale = transform.localScale;

                if (!internalTweenInProgress)
                {
                    StartCoroutine(ScaleTween());
                    internalTweenInProgress = true;

                }
            }

        }

        /// <summary>
        /// Raises the pointer up event.
        /// </summary>
        /// <param name="eventData">Event data.</param>
        public void OnPointerUp(PointerEventData eventData)
        {
            if (!button.interactable)
            {
                return;
            }
            if (tweenDuration <= 0)
            {
                transform.localScale = onUpScale;
            }
            else
            {
                tweenTargetScale = onUpScale;
                tweenStartingScale = transform.localScale;

                // If a tween is already running, it keeps its elapsed time and simply heads for
                // the new target from the scale it has reached.
                if (!internalTweenInProgress)
                {
                    StartCoroutine(ScaleTween());
                    internalTweenInProgress = true;

                }
            }
        }

        /// <summary>
        /// Scale tween coroutine is used to swap the scale of an 
        /// object
        /// </summary>
        IEnumerator ScaleTween()
        {
            // Reset time tracker
            tweenTimeElapsed = 0;

            while (tweenTimeElapsed < tweenDuration)
            {
                // Calculate new scale
                transform.localScale = Vector3.Lerp(tweenStartingScale, tweenTargetScale, tweenTimeElapsed / tweenDuration);
                yield return null;
                tweenTimeElapsed += deltaTime;
            }

            // Final check to insure scale is set
            transform.localScale = tweenTargetScale;
            internalTweenInProgress = false;

            // Runs only when canButtonBeHeldDown is false, and sends the button back to rest
            // without waiting for release.
            if (!canButtonBeHeldDown)
            {
                // Basicly the reverse of earlier scaling
                if (tweenDuration <= 0)
                {
                    transform.localScale = onUpScale;
                }
                else
                {
                    tweenTargetScale = onUpScale;
                    tweenStartingScale = transform.localScale;

                    StartCoroutine(ScaleTween());
                    internalTweenInProgress = true;

                }
            }
        }
    }

}
