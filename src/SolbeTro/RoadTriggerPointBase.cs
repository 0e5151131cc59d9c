/*
 * Base for road trigger points. Subclasses override the enter and exit hooks, which do nothing
 * here.
 */
using UnityEngine;
namespace SolbeTro
{

    public class RoadTriggerPointBase : MonoBehaviour
    {

        public virtual void TriggerPointEnter(Collider col)
        {

        }

        public virtual void TriggerPointExit(Collider col)
        {

        }
    }
}
