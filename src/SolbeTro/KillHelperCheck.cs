/*
 * The kill helper: a trigger in front of the role that, while on, kills every obstacle that
 * enters it (monsters as perfect kills, other obstacles by a final hit). KillHelperTrriger turns
 * it on for a time and a number of kills; PersistentKillTrriger keeps it on until Reset.
 */
using System.Collections;
using UnityEngine;
using CustomET;

namespace SolbeTro
{
    /// <summary>
    /// killHelperState gates OnTriggerEnter, killCount limits the kills while it is on, and the
    /// BoxCollider is resized while on and put back by Reset.
    /// </summary>
    public class KillHelperCheck : MonoSingletonBase<KillHelperCheck>
    {
        private bool killHelperState = false;
        private int killCount;
        private BoxCollider checkCol;
        /// <summary>
        /// The collider size read in Awake and restored by Reset; it stays zero when there is no
        /// BoxCollider.
        /// </summary>
        private Vector3 orgSize;

        public bool KillHelperState
        {
            get { return killHelperState; }
        }

        void Awake()
        {
            checkCol = GetComponent<BoxCollider>();
            if (checkCol != null)
            {
                orgSize = checkCol.size;
            }
        }

        public void KillHelperTrriger(float time, float distance)
        {
            // The distance becomes the box's x size while y and z keep their original values, and
            // int.MaxValue leaves the kills unlimited in practice, e.g. KillHelperTrriger(3, 10)
            // gives a box 10 wide for 3 seconds.
            KillHelperTrriger(time, int.MaxValue, new Vector3(distance, orgSize.y, orgSize.z), false);
        }

        /// <summary>
        /// 开启time秒，最多杀count个
        /// </summary>
        public void KillHelperTrriger(float time, int count, Vector3 size, bool isSkill)
        {
            TurnOn(count, size);
            // Stopping by name first makes a second call restart the timer; otherwise the earlier
            // timer would still run and call Reset too soon.
            StopCoroutine("KillTimeIE");
            StartCoroutine("KillTimeIE", time);
        }

        /// <summary>
        /// 持续开启，直到Reset
        /// </summary>
        public void PersistentKillTrriger(float time, Vector3 size = default(Vector3))
        {
            // The timer is stopped so that a timed helper still running cannot switch this one
            // off.
            StopCoroutine("KillTimeIE");
            TurnOn(int.MaxValue, size);
        }

        public void Reset()
        {
            StopCoroutine("KillTimeIE");
            killHelperState = false;
            if (checkCol != null)
            {
                checkCol.size = orgSize;
            }
        }

        private void TurnOn(int count, Vector3 size)
        {
            killHelperState = true;
            killCount = count;
            // A zero size, the default, leaves the collider as it is.
            if (checkCol != null && size != Vector3.zero)
            {
                checkCol.size = size;
            }
        }

        IEnumerator KillTimeIE(float time)
        {
            while (time > 0)
            {
                // Paused time is not counted, so a 3 second helper lasts 3 seconds of play.
                if (!GameInfo.Instance.IsPause)
                {
                    time -= Time.deltaTime;
                }
                yield return null;
            }
            Reset();
        }

        void OnTriggerEnter(Collider col)
        {
            ObstacleBase obs;
            // Returns early when the helper is off, no kills are left, the collider is not tagged
            // Item, there is no ObstacleBase on it or above it, or the obstacle is inactive.
            if (!killHelperState || killCount <= 0 || !col.CompareTag("Item") || (obs = col.transform.FindComponentInParents<ObstacleBase>()) == null || !obs.isActive)
            {
                return;
            }
            killCount--;
            MonsterObs mons = obs as MonsterObs;
            if (mons != null)
            {
                mons.isHelperKilled = true;
                mons.BeKill();
                // The monster also leaves MonsterCheck's list, so that check no longer holds a
                // monster that is already dead.
                MonsterCheck.Instance.RemoveMonsterFromList(mons);
                mons.SuccessKillAddValue();
            }
            else
            {
                obs.FinalHit();
            }
        }
    }
}
