/*
 * Starts a path jump for the role. Init removes the DOTweenPath found in Awake. It then places
 * child transforms at the local positions listed in the parent PathProp's hangPath, creating
 * children when there are too few. On entry, the children in order become the path. In Roll mode
 * they are passed as waypoints to a PathManager, which is added if missing. Any other mode passes
 * their world positions along with the time, the camera offset and the animation type.
 */
using DG.Tweening;
using SWS;
using UnityEngine;

namespace SolbeTro
{

    /// <summary>
    /// 开始人物空中跳跃的点；
    /// </summary>
    [ExecuteInEditMode]
    public class GoPathTriggerPoint : RoadTriggerPointBase
    {

        private DOTweenPath dtPath;

        private Vector3 pathDelta =  new Vector3(0.0f, 0.0f, 0.0f);

        private PathProp hangPathProp;

        /// <summary>
        /// 空中跳跃的时间;
        /// </summary>
        public float time = 1.5f;

        /// <summary>
        /// 摄像机的偏移;
        /// </summary>
        public Vector3 cameraDeltaPos = Vector3.zero;

        public GoPathAnimationType animationType = GoPathAnimationType.Slide;

        private void Awake()
        {
            dtPath = GetComponent<DOTweenPath>();
        }

        public void Init()
        {
            if(dtPath != null)
            {
                Destroy(dtPath);
            }

            InitPathPoints();
        }

        public void InitPathPoints()
        {

           if((hangPathProp = transform.parent.GetComponent<PathProp>()) != null)
            {
                for (int i = 0; i < hangPathProp.hangPath.Length; i++)
                {
                    Transform p;
                    // Existing children are reused by index. For example, 3 children and 5
                    // hangPath entries reuse children 0–2 and create point_3 and point_4. Children
                    // beyond the length of hangPath are left in place and still become path points
                    // on entry.
                    if (i >= transform.childCount)
                    {
                        p = new GameObject("point_" + i).transform;
                    }
                    else
                    {
                        p = transform.GetChild(i);
                    }
                    // New objects are created at the scene root, so they are parented here before
                    // their local position is set from hangPath.
                    p.SetParent(transform);

                    p.localPosition = hangPathProp.hangPath[i];
                }
            }

        }

        public override void TriggerPointEnter(Collider col)
        {
            // World positions are read at the moment of entry, so the path follows wherever this
            // object and its children are at that time.
            Vector3[] path = new Vector3[transform.childCount];
            for (int i = 0; i < path.Length; i++)
            {
                path[i] = transform.GetChild(i).position;
            }


            if(animationType == GoPathAnimationType.Roll)
            {
                PathManager manager = GetComponent<PathManager>();
                if (manager == null)
                {
                    manager = gameObject.AddComponent<PathManager>();
                }

                // The waypoint array is rebuilt on every entry so that it matches the current
                // children.
                manager.waypoints = new Transform[transform.childCount];

                for(int i = 0; i < transform.childCount; i++)
                {
                    manager.waypoints[i] = transform.GetChild(i);
                }
                RoleController.Instance.GoRoll(manager, time);
            }
            else
            {
                RoleController.Instance.GoPath(path, time, cameraDeltaPos, animationType);
            }
        }
    }
}
