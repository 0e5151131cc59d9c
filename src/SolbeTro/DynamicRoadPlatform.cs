/*
 * Moves and rotates a platform from a start pose to a target pose once triggered, after a short
 * shake. The move and the rotation each have their own linear duration and delay. While they run,
 * the platform's tweens pause and resume with the game's pause event. OnEnable restores the start
 * pose, so a reused object begins from its origin.
 */
using DG.Tweening;
using UnityEngine;


namespace SolbeTro
{
    public class DynamicRoadPlatform : MonoBehaviour
    {
        public Vector3 oriPos;

        public Vector3 targetPos;

        public float moveTime;
        public float moveDelay;


        public Vector3 oriRot;

        public Vector3 targetRot;

        public float rotTime;
        public float rotDelay;

        public Transform Platform;


        private void OnEnable()
        {
            Platform.localPosition = oriPos;
            Platform.localEulerAngles = oriRot;
        }

        public void TriggerPointEnter()
        {

            Platform.DOShakePosition(0.2f, new Vector3(0.2f, 0.2f, 0.1f), 10, 90);

            GameInfo.Instance.IsPauseChangeEvent += this.PauseEvent;


            Platform.DOLocalMove(targetPos, moveTime).SetEase(Ease.Linear).SetDelay<Tweener>(moveDelay).OnComplete(() =>
            {
                // Only the tween that finishes last unsubscribes. For example, a move of 0.5+1=1.5
                // s against a rotation of 0+2=2 s leaves the rotation callback to remove the
                // handler. On a tie, the >= here and the > below mean only the move callback
                // removes it.
                if (moveDelay + moveTime >= rotDelay + rotTime)
                {
                    GameInfo.Instance.IsPauseChangeEvent -= this.PauseEvent;
                }
            });


            Platform.DORotate(targetRot, rotTime).SetEase(Ease.Linear).SetDelay<Tweener>(rotDelay).OnComplete(() =>
            {
                if (rotDelay + rotTime > moveDelay + moveTime)
                {
                    GameInfo.Instance.IsPauseChangeEvent -= this.PauseEvent;
                }
            });
        }


        private void PauseEvent(bool isPause)
        {
            if (isPause)
            {
                Platform.DOPause();
            }
            else
            {
                Platform.DOPlay();
            }
        }
    }
}
