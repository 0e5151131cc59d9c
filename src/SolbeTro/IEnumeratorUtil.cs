/*
 * A timed effect on an object: start runs at once, end runs when the duration has passed. Starting
 * again while one runs replaces it, so the new duration counts from then and the end runs once.
 */
using System;
using System.Collections;
using UnityEngine;

namespace SolbeTro
{
    public class IEnumeratorUtil : MonoBehaviour
    {
        private Coroutine running;

        public void StartUtilCoroutine(float duration, int count, Action onStart, Action onUpdate, Action onEnd, bool flag)
        {
            if (running != null) StopCoroutine(running);
            running = StartCoroutine(Run(duration, onStart, onUpdate, onEnd));
        }

        private IEnumerator Run(float duration, Action onStart, Action onUpdate, Action onEnd)
        {
            if (onStart != null) onStart();
            float end = Time.time + duration;
            while (Time.time < end)
            {
                yield return null;
                if (onUpdate != null) onUpdate();
            }
            running = null;
            if (onEnd != null) onEnd();
        }
    }
}
