/*
 * Acts as a trigger-box sensor that collects obstacles ahead of the partner. Recheck clears the
 * list and sweeps the box's transform from local x 1 to 4 over RecheckDuration. During the sweep,
 * and while the box stays at x 4 afterwards, OnTriggerEnter adds the ObstacleBase behind any
 * collider tagged "Item". PartnerSkill reads ObstaclesList after the sweep time has passed.
 * Pausing the game pauses the sweep tween.
 */
using UnityEngine;
using System.Collections.Generic;
using CustomET;
using DG.Tweening;

namespace SolbeTro
{
    public class PartnerSkillCheck : MonoBehaviour
    {
        public List<ObstacleBase> ObstaclesList;
        private BoxCollider checkCol;
        [HideInInspector]
        public float RecheckDuration = 0.1f;
        /// <summary>
        /// The local x the sweep ends at.
        /// </summary>
        private float target = 4;

        void Awake()
        {
            ObstaclesList = new List<ObstacleBase>();
            checkCol = GetComponent<BoxCollider>();
        }

        void OnEnable()
        {
            MonoSingletonBase<GameInfo>.Instance.IsPauseChangeEvent += PauseEvent;
        }
        void OnDisable()
        {
            MonoSingletonBase<GameInfo>.Instance.IsPauseChangeEvent -= PauseEvent;
        }

        private void PauseEvent(bool isPause)
        {
            if (isPause)
            {
                checkCol.transform.DOPause();
            }
            else
            {
                checkCol.transform.DOPlay();
            }
        }
        
        public void Recheck()
        {
            ObstaclesList.Clear();
            // Snapping back to x = 1 before tweening means each sweep covers the full 1 to 4 range
            // again.
            checkCol.transform.localPosition = new Vector3(1, 0, 0);
            checkCol.transform.DOLocalMoveX(target, RecheckDuration, false);
        }

        void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("Item"))
            {
                ObstacleBase obsScript;
                // Looks up the obstacle component from the collider's parents; tagged colliders
                // without one are ignored.
                if ((obsScript = other.transform.FindComponentInParents<ObstacleBase>()) != null)
                {
                    ObstaclesList.Add(obsScript);
                }
            }
        }
    }
}
