// Stand-in for DOTween (DG.Tweening): the shortcut tweens on transforms and widgets, and the
// DOTween Pro path component.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static T On<T>(T t, object target) where T : Tween { t.target = target; return t; }

        /// <summary>
        /// The snapping argument is ignored here, as it is in every shortcut in this stub that
        /// takes one. In DOTween, a true value rounds the tweened values to whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform tr, Vector3 end, float d, bool snapping = false) { return On(DOTween.To(() => tr.position, v => tr.position = v, end, d), tr); }
        public static Tweener DOMoveX(this Transform tr, float end, float d, bool snapping = false) { return On(DOTween.To(() => tr.position.x, v => { var p = tr.position; p.x = v; tr.position = p; }, end, d), tr); }
        public static Tweener DOMoveY(this Transform tr, float end, float d, bool snapping = false) { return On(DOTween.To(() => tr.position.y, v => { var p = tr.position; p.y = v; tr.position = p; }, end, d), tr); }
        public static Tweener DOMoveZ(this Transform tr, float end, float d, bool snapping = false) { return On(DOTween.To(() => tr.position.z, v => { var p = tr.position; p.z = v; tr.position = p; }, end, d), tr); }
        public static Tweener DOLocalMove(this Transform tr, Vector3 end, float d, bool snapping = false) { return On(DOTween.To(() => tr.localPosition, v => tr.localPosition = v, end, d), tr); }
        public static Tweener DOLocalMoveX(this Transform tr, float end, float d, bool snapping = false) { return On(DOTween.To(() => tr.localPosition.x, v => { var p = tr.localPosition; p.x = v; tr.localPosition = p; }, end, d), tr); }
        public static Tweener DOLocalMoveY(this Transform tr, float end, float d, bool snapping = false) { return On(DOTween.To(() => tr.localPosition.y, v => { var p = tr.localPosition; p.y = v; tr.localPosition = p; }, end, d), tr); }
        public static Tweener DOLocalMoveZ(this Transform tr, float end, float d, bool snapping = false) { return On(DOTween.To(() => tr.localPosition.z, v => { var p = tr.localPosition; p.z = v; tr.localPosition = p; }, end, d), tr); }
        public static Tweener DOScale(this Transform tr, Vector3 end, float d) { return On(DOTween.To(() => tr.localScale, v => tr.localScale = v, end, d), tr); }
        public static Tweener DOScale(this Transform tr, float end, float d) { return DOScale(tr, Vector3.one * end, d); }
        public static Tweener DOScaleX(this Transform tr, float end, float d) { return On(DOTween.To(() => tr.localScale.x, v => { var s = tr.localScale; s.x = v; tr.localScale = s; }, end, d), tr); }
        public static Tweener DOScaleY(this Transform tr, float end, float d) { return On(DOTween.To(() => tr.localScale.y, v => { var s = tr.localScale; s.y = v; tr.localScale = s; }, end, d), tr); }

        static Tweener Rotate(Transform tr, Vector3 end, float d, RotateMode mode, bool local)
        {
            Func<Quaternion> get = () => local ? tr.localRotation : tr.rotation;
            Action<Quaternion> set = q => { if (local) tr.localRotation = q; else tr.rotation = q; };
            Quaternion startQ = Quaternion.identity; Vector3 from = Vector3.zero, change = Vector3.zero;
            return DOTween.Action(tr, d, () =>
            {
                startQ = get();
                from = local ? tr.localEulerAngles : tr.eulerAngles;
                change = end - from;
                if (mode == RotateMode.Fast) change = new Vector3(Wrap(change.x), Wrap(change.y), Wrap(change.z));
                if (mode == RotateMode.LocalAxisAdd || mode == RotateMode.WorldAxisAdd) change = end;
            }, t =>
            {
                if (mode == RotateMode.LocalAxisAdd) set(startQ * Quaternion.Euler(change * t));
                else if (mode == RotateMode.WorldAxisAdd) set(Quaternion.Euler(change * t) * startQ);
                else set(Quaternion.Euler(from + change * t));
            });
        }
        static float Wrap(float a) { a %= 360f; if (a > 180f) a -= 360f; if (a < -180f) a += 360f; return a; }
        public static Tweener DORotate(this Transform tr, Vector3 end, float d, RotateMode mode = RotateMode.Fast) { return Rotate(tr, end, d, mode, false); }
        public static Tweener DOLocalRotate(this Transform tr, Vector3 end, float d, RotateMode mode = RotateMode.Fast) { return Rotate(tr, end, d, mode, true); }

        /// <summary>An additive move: each frame adds the change since the last frame, so several can run at once.</summary>
        static Tweener Blend<T>(Transform tr, float d, Func<float, T> at, Action<T, T> addDelta)
        {
            T last = at(0);
            return DOTween.Action(tr, d, () => { last = at(0); }, t => { T now = at(t); addDelta(now, last); last = now; });
        }
        public static Tweener DOBlendableMoveBy(this Transform tr, Vector3 by, float d, bool snapping = false)
        {
            return Blend(tr, d, t => by * t, (now, last) => tr.position += now - last);
        }
        public static Tweener DOBlendableLocalMoveBy(this Transform tr, Vector3 by, float d, bool snapping = false)
        {
            return Blend(tr, d, t => by * t, (now, last) => tr.localPosition += now - last);
        }
        public static Tweener DOBlendableLocalRotateBy(this Transform tr, Vector3 by, float d, RotateMode mode = RotateMode.Fast)
        {
            return Blend(tr, d, t => by * t, (now, last) => tr.localRotation = tr.localRotation * Quaternion.Euler(now - last));
        }
        public static Tweener DOBlendableScaleBy(this Transform tr, Vector3 by, float d)
        {
            return Blend(tr, d, t => by * t, (now, last) => tr.localScale += now - last);
        }

        /// <summary>
        /// The vibrato, randomness and snapping arguments are ignored. The stub picks a new random
        /// offset on every update, scaled by strength and faded by 1 - t when fadeOut is set. In
        /// DOTween, vibrato sets how many shakes there are and randomness limits how much each
        /// shake's direction varies.
        /// </summary>
        public static Tweener DOShakePosition(this Transform tr, float d, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            Vector3 origin = Vector3.zero;
            var tw = DOTween.Action(tr, d, () => origin = tr.localPosition, t =>
            {
                if (t >= 1f) { tr.localPosition = origin; return; }
                float k = fadeOut ? 1f - t : 1f;
                var r = new Vector3(UnityEngine.Random.Range(-1f, 1f) * strength.x, UnityEngine.Random.Range(-1f, 1f) * strength.y, UnityEngine.Random.Range(-1f, 1f) * strength.z);
                tr.localPosition = origin + r * k;
            });
            tw.ease = Ease.Linear;
            return tw;
        }
        public static Tweener DOShakePosition(this Transform tr, float d, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            return DOShakePosition(tr, d, Vector3.one * strength, vibrato, randomness, snapping, fadeOut);
        }

        /// <summary>Moves along the waypoints from the current position (Catmull-Rom or straight segments).</summary>
        public static Tweener DOPath(this Transform tr, Vector3[] path, float d, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            // The resolution, pathMode and gizmoColor arguments are ignored. Time is split evenly
            // between segments whatever their lengths, so with 3 segments each one takes a third
            // of the duration. DOTween measures the path and moves along it at constant speed by
            // default.
            var pts = new List<Vector3>();
            return DOTween.Action(tr, d, () => { pts.Clear(); pts.Add(tr.position); pts.AddRange(path); }, t =>
            {
                if (pts.Count < 2) return;
                int segs = pts.Count - 1;
                float f = Mathf.Clamp01(t) * segs;
                int i = Math.Min((int)f, segs - 1);
                float u = f - i;
                Vector3 p1 = pts[i], p2 = pts[i + 1];
                if (pathType == PathType.CatmullRom)
                {
                    Vector3 p0 = i > 0 ? pts[i - 1] : p1, p3 = i + 2 < pts.Count ? pts[i + 2] : p2;
                    float u2 = u * u, u3 = u2 * u;
                    tr.position = 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * u2 + (3f * p1 - p0 - 3f * p2 + p3) * u3);
                }
                else tr.position = Vector3.LerpUnclamped(p1, p2, u);
            });
        }

        public static int DOKill(this Component c, bool complete = false) { return DOTween.Kill(c, complete); }
        public static int DOPause(this Component c) { return DOTween.Pause(c); }
        public static int DOPlay(this Component c) { return DOTween.Play(c); }
        public static int DOComplete(this Component c) { return DOTween.Complete(c); }
        public static int DOKill(this Material m, bool complete = false) { return DOTween.Kill(m, complete); }

        public static Tweener DOColor(this Graphic g, Color end, float d) { return On(DOTween.To(() => g.color, v => g.color = v, end, d), g); }
        public static Tweener DOFade(this Graphic g, float end, float d) { return On(DOTween.To(() => g.color.a, v => { var c = g.color; c.a = v; g.color = c; }, end, d), g); }
        public static Tweener DOFillAmount(this Image img, float end, float d) { return On(DOTween.To(() => img.fillAmount, v => img.fillAmount = v, end, d), img); }
        public static Tweener DOColor(this SpriteRenderer r, Color end, float d) { return On(DOTween.To(() => r.color, v => r.color = v, end, d), r); }
        public static Tweener DOFade(this SpriteRenderer r, float end, float d) { return On(DOTween.To(() => r.color.a, v => { var c = r.color; c.a = v; r.color = c; }, end, d), r); }
        public static Tweener DOColor(this Material m, Color end, float d) { return On(DOTween.To(() => m.color, v => m.color = v, end, d), m); }
        public static Tweener DOValue(this Slider s, float end, float d) { return On(DOTween.To(() => s.value, v => s.value = v, end, d), s); }
        public static Tweener DOAnchorPos(this RectTransform r, Vector2 end, float d) { return On(DOTween.To(() => r.anchoredPosition, v => r.anchoredPosition = v, end, d), r); }
    }

    /// <summary>DOTween Pro's path component: the waypoints set in the editor, played as a path tween.</summary>
    public class DOTweenPath : MonoBehaviour
    {
        public float duration = 1;
        public List<Vector3> wps = new List<Vector3>();
        public PathType pathType;
        /// <summary>
        /// This stub never reads autoPlay, so nothing plays until DOPlay is called. The DOTween Pro
        /// component starts its path by itself when autoPlay is set.
        /// </summary>
        public bool autoPlay = true;
        public void DOPlay() { transform.DOPath(wps.ToArray(), duration, pathType); }
        public void DOPause() { transform.DOPause(); }
        public void DOKill() { transform.DOKill(); }
    }
}
