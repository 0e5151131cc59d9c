/*
 * A trigger ahead of the role that keeps the active obstacles inside it; the role's automatic
 * skill waits for ObstacleList to hold one.
 */
using System.Collections.Generic;
using UnityEngine;
using CustomET;

namespace SolbeTro
{
    public class ObsCheck : MonoSingletonBase<ObsCheck>
    {
        public List<ObstacleBase> ObstacleList = new List<ObstacleBase>();

        void OnTriggerEnter(Collider col)
        {
            ObstacleBase obs;
            if (col.CompareTag("Item") && (obs = col.transform.FindComponentInParents<ObstacleBase>()) != null && obs.isActive && !ObstacleList.Contains(obs))
            {
                ObstacleList.Add(obs);
            }
        }

        void OnTriggerExit(Collider col)
        {
            ObstacleBase obs;
            if (col.CompareTag("Item") && (obs = col.transform.FindComponentInParents<ObstacleBase>()) != null)
            {
                ObstacleList.Remove(obs);
            }
        }
    }
}
