/*
 * A platform that shakes briefly when the role steps on it and then drops 10 units. Awake records
 * its start position and OnEnable restores it, so a reused object starts in place. While the role
 * is on the platform, its tweens pause and resume with the game pause event.
 */
using UnityEngine;
using DG.Tweening;

namespace SolbeTro
{
    public class PlatformTriggerPoint : RoadTriggerPointBase
    {
        private Vector3 localPos;
        private void Awake()
        {
            localPos = transform.localPosition;
        }

        private void OnEnable()
        {
            transform.localPosition = localPos;
        }

        public override void TriggerPointEnter(Collider col)
        {
            transform.DOShakePosition(0.2f, new Vector3(0.2f, 0.2f, 0.1f), 10, 90);
            // The 0.2 s delay lets the shake finish before the 0.8 s accelerating fall. The drop
            // target is computed from the position at the moment of entry.
            transform.DOLocalMove(transform.localPosition + new Vector3(0, -10, 0), 0.8f).SetEase(Ease.InExpo).SetDelay<Tweener>(0.2f);

            GameInfo.Instance.IsPauseChangeEvent += this.PauseEvent;
        }

        public override void TriggerPointExit(Collider col)
        {
            GameInfo.Instance.IsPauseChangeEvent -= this.PauseEvent;
        }

        private void PauseEvent(bool isPause)
        {
            if (isPause)
            {
                transform.DOPause();
            }
            else
            {
                transform.DOPlay();
            }
        }
    }
}
