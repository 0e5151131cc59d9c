/*
 * When the role enters, this reads the Delta, ChangeTime and KeepTime settings from the child
 * CameraAdjustPoint components, in child order, and plays them as a chain. Each step tweens the
 * shared camera offset linearly to its Delta over ChangeTime, then waits KeepTime in a coroutine,
 * then moves on to the next step. After the last step, the camera follow is told to readjust its
 * position. The tween callback and the coroutine share index and adjustInfo, so each new entry
 * rebuilds the list and restarts from the first step.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace SolbeTro
{
    /// <summary>
    /// 调整摄像机位置的触发点
    /// </summary>
    public class CameraAdjustTrrigerPoint : RoadTriggerPointBase
    {
        /// <summary>
        /// Holds a snapshot of the child settings taken at entry, so later edits to the children do
        /// not affect a chain that is already running.
        /// </summary>
        private List<AdjustInfo> adjustInfo;

        private int index;


        public override void TriggerPointEnter(Collider col)
        {
            adjustInfo = new List<AdjustInfo>();
            for (int i = 0; i < transform.childCount; i++)
            {
                CameraAdjustPoint cap;
                if ((cap = transform.GetChild(i).GetComponent<CameraAdjustPoint>()) != null)
                {
                    AdjustInfo info = new AdjustInfo();
                    info.Delta = cap.Delta;
                    info.ChangeTime = cap.ChangeTime;
                    info.KeepTime = cap.KeepTime;
                    adjustInfo.Add(info);
                }
            }

            index = 0;
            SetCameraOffset();
        }

        /// <summary>
        /// 设置摄像机偏移值；
        /// </summary>
        private void SetCameraOffset()
        {
            // With no CameraAdjustPoint children, the camera is readjusted at once and no tween
            // starts.
            if (index >= adjustInfo.Count)
            {
                CameraFollow.instace.AdjustCameraPos();
                return;
            }

            //以自定义时间调整位置
            DOTween.To(()=> { return CameraFollow.instace.cameraPosOffset; }, x => CameraFollow.instace.cameraPosOffset = x, adjustInfo[index].Delta, adjustInfo[index].ChangeTime).SetEase(Ease.Linear).OnComplete( () =>
            {
                //完成后维持自定义时间
                StopCoroutine("KeepOffset");
                // The coroutine is started by name so that StopCoroutine("KeepOffset") can cancel
                // a pending wait before a new one begins.
                StartCoroutine("KeepOffset");
            });
        }

        /// <summary>
        /// 设置维持和下一个调整偏移值的协程方法；
        /// </summary>
        /// <returns></returns>
        private IEnumerator KeepOffset()
        {
            yield return new WaitForSeconds(adjustInfo[index].KeepTime);

            index++;

            SetCameraOffset();
        }


        private struct AdjustInfo{
            public Vector3 Delta;
            public float ChangeTime;
            public float KeepTime;
        }
    }
}
