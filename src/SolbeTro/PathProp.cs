/*
 * Base for path props: Init puts the start and end trigger children at startPos and endPos, copies
 * useTime into the GoPathTriggerPoint child and has it build its path points. Reset shows the
 * model again, after subclasses hide it on pickup, and despawns the prop to ItemsPool.
 */
using UnityEngine;
using PathologicalGames;

namespace SolbeTro
{
    public class PathProp : PropsBase
    {
        [HideInInspector]
        public Vector3[] hangPath;
        [HideInInspector]
        public Vector3 startPos;
        [HideInInspector]
        public Vector3 endPos;
        public float useTime = 3f;

        [HideInInspector]
        protected GoPathTriggerPoint goPath;
        [HideInInspector]
        protected Transform model;

        public override void Init()
        {
            base.Init();
            InitPathInfo();
        }

        //** Convert start ,end point position to relevant trigger position
        public void InitPathInfo()
        {
            goPath = gameObject.GetComponentInChildren<GoPathTriggerPoint>();

            // The children must be named StartPathTriggerPoint, PathEndTriggerPoint and Model; if
            // one is missing FindChild returns null and the next access throws.
            transform.FindChild("StartPathTriggerPoint").localPosition = startPos;

            // Set before InitPathPoints so the points are built with this time.
            goPath.time = useTime;

            transform.FindChild("PathEndTriggerPoint").localPosition = endPos;

            model = transform.FindChild("Model");

            goPath.InitPathPoints();
        }

        public override void Reset()
        {
            model.gameObject.SetActive(true);

            if (pool == null)
            {
                pool = PoolManager.Pools["ItemsPool"];
            }

            if (transform.gameObject.activeInHierarchy)
            {
                pool.Despawn(transform);
            }
        }
    }
}
