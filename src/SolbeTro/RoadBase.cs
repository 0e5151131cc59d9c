/*
 * Base component for a road segment. Init scans the direct children by name: it adds safe reborn
 * points and fly-down points to their lists and sets up any path jump trigger. It then caches the
 * local positions of the start and end point transforms and returns the end point's position. The
 * two properties also let other code read or replace the cached positions.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SolbeTro
{
    /// <summary>
    /// 路面基础类
    /// </summary>
    public class RoadBase : MonoBehaviour
    {

        /// <summary>
        /// 路面类型
        /// </summary>
        public RoadType roadType;

        /// <summary>
        /// 路面长度
        /// </summary>
        public float roadLength;


        public Transform endPointTransform;

        public Transform startPointTransform;

        /// <summary>
        /// 安全点位置
        /// </summary>
        public List<Transform> roadSafeRebornPointList = new List<Transform>();


        /// <summary>
        /// 从天空下降的点
        /// </summary>
        public List<Transform> flyDownPointList = new List<Transform>();  

        private Vector3 mEndPointPos = Vector3.zero;

        private Vector3 mStartPointPos = Vector3.zero;

        public Vector3 endPointPos
        {
            get
            {
                return mEndPointPos;
            }

            set
            {
                mEndPointPos = value;
            }
        }

        
        public Vector3 startPointPos
        {
            get
            {
                return mStartPointPos;
            }

            set
            {
                mStartPointPos = value;
            }
        }


        public virtual Vector3 Init()
        {

            // Names are matched with Contains, so a child named RoadSafeRebornPoint_2 also counts.
            // Each call appends to the lists without clearing them first.
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).name.Contains("RoadSafeRebornPoint"))
                {
                    roadSafeRebornPointList.Add(transform.GetChild(i));
                }
                if (transform.GetChild(i).name.Contains("FlyDownPoint"))
                {
                    flyDownPointList.Add(transform.GetChild(i));
                }
                if(transform.GetChild(i).name.Contains("StartPathTriggerPoint"))
                {
                    // A child whose name contains StartPathTriggerPoint must carry a
                    // GoPathTriggerPoint. Its Init lays out the jump path points.
                    transform.GetChild(i).GetComponent<GoPathTriggerPoint>().Init();
                }
            }

            // A missing end or start point is logged and Vector3.zero is returned, leaving both
            // cached positions as they were. The start point is checked only after the end point
            // passes.
            if (endPointTransform == null)
            {
                Debug.LogError("Road End Point is missing!");
                return Vector3.zero;
            }

            if (startPointTransform == null)
            {
                Debug.LogError("Road Start Point is missing!");
                return Vector3.zero;
            }

            // These positions are local to each point transform's own parent, not world positions.
            mEndPointPos = endPointTransform.localPosition;
            mStartPointPos = startPointTransform.localPosition;

            return mEndPointPos;
        }
    }
}
