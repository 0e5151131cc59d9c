/*
 * On entry, this snaps moveObj to leftX and tweens its local X to rightX over useTime, either once
 * or back and forth forever. It then subscribes to the game pause event so that pausing and
 * resuming also pause and resume moveObj's tweens.
 */
using DG.Tweening;
using UnityEngine;

namespace SolbeTro
{

    public class LeftRightMoveTriggerPoint : RoadTriggerPointBase
    {

        /// <summary>
        /// 移动的物体；
        /// </summary>
        public Transform moveObj;

        /// <summary>
        /// 移动到最左边时物体的X轴坐标
        /// </summary>
        public float leftX;

        /// <summary>
        ///  移动到最右边时物体的X轴坐标
        /// </summary>
        public float rightX;

        public float useTime = 1.0f;


        /// <summary>
        /// 是否循环移动；
        /// </summary>
        public bool isLoop = true;


        public override void TriggerPointEnter(Collider col)
        {
            base.TriggerPointEnter(col);

            // A missing moveObj is logged and the trigger stops here, so no tween starts and no
            // pause handler is added.
            if (moveObj == null)
            {
                Debug.LogError("MoveObj Is Null. ");
                return;
            }

            // Only X is reset. Y and Z keep their current local values.
            moveObj.localPosition = new Vector3(leftX, moveObj.localPosition.y, moveObj.localPosition.z);

            if (isLoop)
            {
                // A loop count of -1 with Yoyo means left to right, then right to left, without
                // end, with each leg taking useTime.
                moveObj.DOLocalMoveX(rightX, useTime).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
            }
            else
            {
                moveObj.DOLocalMoveX(rightX, useTime).SetEase(Ease.Linear);
            }

            GameInfo.Instance.IsPauseChangeEvent += this.PauseEvent;
        }

        private void PauseEvent(bool isPause)
        {
            if (isPause)
            {
                moveObj.DOPause();
            }
            else
            {
                moveObj.DOPlay();
            }
        }
    }
}
