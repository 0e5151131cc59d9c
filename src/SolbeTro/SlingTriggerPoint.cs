/*
 * A swinging sling. StartRotate sets the sling to OriRot and swings it between OriRot and
 * TargetRot without end. When the role enters, it is attached to the sling. It is released at the
 * end of a swing that reaches the larger Z angle. While the sling is enabled, its tweens follow
 * the game pause event, and they are killed when it is disabled.
 */
using DG.Tweening;
using UnityEngine;

namespace SolbeTro
{

    public class SlingTriggerPoint : RoadTriggerPointBase
    {
        /// <summary>
        /// 旋转方向；
        /// </summary>
        public Vector3 OriRot = new Vector3(0, 0, -25);

        public Vector3 TargetRot = new Vector3(0, 0, 25);

        public float RotTime = 2f;

        public Vector3 jumpDelta;

        private bool roleSlinged;

        public void StartRotate()
        {
            float endAngle = Mathf.Max(OriRot.z, TargetRot.z);

            // Cleared so that no release happens until the role enters again.
            roleSlinged = false;

            transform.localRotation = Quaternion.Euler(OriRot);

            transform.DOLocalRotate(TargetRot, RotTime).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutQuad).OnStepComplete(()=> 
            {
                // Euler angles read back in the range 0 to 360, so the larger end angle is wrapped
                // the same way. For example, an end angle of -10 becomes 350. With the defaults,
                // the release happens within 1° of the 25° end, and only once the role has
                // entered.
                if (Mathf.Abs(transform.localEulerAngles.z - (endAngle + 360) % 360) < 1.0f && roleSlinged)
                {
                    RoleController.Instance.LeaveSling();
                }
            });
        }

        private void OnEnable()
        {
            GameInfo.Instance.IsPauseChangeEvent += this.PauseEvent;
        }

        private void OnDisable()
        {
            GameInfo.Instance.IsPauseChangeEvent -= this.PauseEvent;

            transform.DOKill();
        }

        public override void TriggerPointEnter(Collider col)
        {
            base.TriggerPointEnter(col);

            RoleController.Instance.GoSling(transform, jumpDelta);

            roleSlinged = true;
        }

        private void PauseEvent(bool pause)
        {
            if (pause)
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
