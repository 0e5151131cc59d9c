// Stand-in for Simple Waypoint System (SWS): a path of waypoint transforms and the component that
// moves an object along it (through the DOTween stand-in's path tween).
using DG.Tweening;
using UnityEngine;

namespace SWS
{
    public class PathManager : MonoBehaviour
    {
        public Transform[] waypoints = new Transform[0];
    }

    public class splineMove : MonoBehaviour
    {
        public enum TimeValue { time, speed }
        public enum LoopType { none, loop, pingPong, random, yoyo }
        public PathManager pathContainer;
        public bool onStart;
        public PathType pathType = PathType.CatmullRom;
        public PathMode pathMode = PathMode.Full3D;
        public float speed = 5;
        public TimeValue timeValue = TimeValue.speed;
        public LoopType loopType = LoopType.none;
        public float lookAhead;
        public AxisConstraint lockRotation;
        public Tweener tween;

        void Start() { if (onStart) StartMove(); }

        public void StartMove()
        {
            if (pathContainer == null || pathContainer.waypoints.Length == 0) return;
            var pts = new Vector3[pathContainer.waypoints.Length];
            for (int i = 0; i < pts.Length; i++) pts[i] = pathContainer.waypoints[i].position;
            Stop();
            tween = transform.DOPath(pts, speed, pathType, pathMode).SetEase(Ease.Linear);
            if (timeValue == TimeValue.speed) tween.SetSpeedBased(true);
            // LoopType.random plays the path once in waypoint order here, where SWS moves between
            // the waypoints in random order.
            if (loopType == LoopType.loop) tween.SetLoops(-1);
            else if (loopType == LoopType.pingPong || loopType == LoopType.yoyo) tween.SetLoops(-1, DG.Tweening.LoopType.Yoyo);
        }
        public void Stop() { if (tween != null) tween.Kill(); tween = null; }
        public void Pause() { if (tween != null) tween.Pause(); }
        public void Resume() { if (tween != null) tween.Play(); }
    }
}
