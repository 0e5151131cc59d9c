/*
 * Moves the camera toward a target position worked out from the role each time UpdatePos is
 * called, and the caller has to drive it every frame because the class has no Update of its own.
 * The X and Z targets are the role position plus an offset chosen by the role's movement state.
 * The Y target depends on the level flags and the role state, and a periodic tween re-centres it.
 * The smoothed position posTemp eases toward the target on each axis and then takes any shake
 * offset. ChangeFollowSpeed and RecoverFollowSpeed tween the follow speed, and the Focus and
 * Adjust methods snap or re-centre the camera when called.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

namespace SolbeTro
{
    public class CameraFollow : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so if there are several instances, the last one to wake is the one other
        /// code reaches.
        /// </summary>
        public static CameraFollow instace;

        #region 变量
        Transform m_Transform;//主摄像机的位置.

        [HideInInspector]
        public bool isRoleStay;//角色是否不动.

        /// <summary>
        /// Lower and upper bounds of the camera's Y relative to the role while it is airborne; with
        /// the role at y=10, the target Y is held between 8.3 and 11.5.
        /// </summary>
        float minYOffset = -1.7f;
        float maxYOffset = 1.5f;

        private Vector3 posTemp = Vector3.zero;//临时值.
        /// <summary>
        /// Scaled by deltaTime and used as the Lerp t: with 5 on an axis and a 0.02 s frame, the
        /// camera covers 10% of the remaining gap on that axis.
        /// </summary>
        public Vector3 posFollowSpeed = Vector3.one;//镜头跟随速度(Lerp系数).

        private Camera thiscamera;
        private Vector3 cameraCurPos = Vector3.zero;//镜头当前位置.

        /// <summary>
        /// Taken from the camera's position in Awake, so wherever the camera sits in the scene at
        /// start becomes its follow offset from the role.
        /// </summary>
        private Vector3 cameraFollowDeltaPos = Vector3.zero;//镜头需要初始化的深度值
        /// <summary>
        /// Same as the follow offset but with half its X, so a starting X of 4 gives 2 while the
        /// role stands still.
        /// </summary>
        private Vector3 cameraStayDeltaPos = Vector3.zero;//镜头需要初始化的stay深度值.
        public Vector3 cameraCenterPos = Vector3.zero;//triggerStopPoint的时候俩边摄像机相对角色的位置(水平居中)
        public Vector3 cameraPosOffset = Vector3.zero;//镜头游戏进行时的偏移.
        private float playerToScreenPosXPercent;//角色在屏幕上的水平百分比(0~1)
        private float playerToScreenPosYPercent;//角色在屏幕上的垂直百分比(0~1)

        public bool isCanMove = true;//告知是否可以更新位置.
        public bool isOnRoadRealtimeFollowMode;//是否开启镜头连续Y轴向下。
        public bool isRealtimeFollowMode;//是否开启镜头连续Y轴向下。
        /// <summary>
        /// Counts calls made in a realtime follow mode; a re-centre is requested on every 11th
        /// counted call (the count goes 0 to 10, then resets).
        /// </summary>
        int realtimeCheckIndex;
        /// <summary>
        /// Copy of the follow speed at wake time, which RecoverFollowSpeed tweens back to.
        /// </summary>
        Vector3 oriFollowSpeed;
        /// <summary>
        /// Request flag that UpdatePos consumes on its next call; it is set either by the counter
        /// or by AdjustCameraPos.
        /// </summary>
        bool isAdjust;
        #endregion

        void Awake()
        {
            instace = this;

            m_Transform = transform;

            thiscamera = GetComponent<Camera>();//获取相机
            cameraCurPos = transform.position;
            posTemp = cameraCurPos;
            //镜头位置.
            cameraFollowDeltaPos = cameraCurPos;
            cameraStayDeltaPos = new Vector3(cameraCurPos.x * 0.5f, cameraCurPos.y, cameraCurPos.z);

            oriFollowSpeed = posFollowSpeed;
        }

        //每帧更新位置.
        public void UpdatePos(Vector3 rolePos, bool roleIsGround)
        {
            // While this is false the camera is frozen: neither the target nor posTemp changes,
            // and a pending adjust request waits.
            if (!isCanMove)//不允许更新.
            {
                return;
            }

            // Depth always follows the role with the follow offset, whatever state the role is in.
            cameraCurPos.z = rolePos.z + cameraFollowDeltaPos.z + cameraPosOffset.z;

            //判断水平方向
            if (isRoleStay)//如果角色不动了.
            {
                cameraCurPos.x = rolePos.x + cameraStayDeltaPos.x + cameraPosOffset.x;
            }
            else
            {
                cameraCurPos.x = rolePos.x + cameraFollowDeltaPos.x + cameraPosOffset.x;
            }

            // These path and target states override the stay/follow choice above, so the role is
            // framed with the centre offset.
            if (RoleController.Instance.isGoingPath
            || RoleController.Instance.isGotoTarget
            || RoleController.Instance.isGotoDistantPlace)
            {
                cameraCurPos.x = rolePos.x + cameraCenterPos.x + cameraPosOffset.x;
            }

            //判断垂直方向.
            if (MonoSingletonBase<GameInfo>.Instance.isBossSpace
            || MonoSingletonBase<GameInfo>.Instance.isEnlargeSpace)//boss关
            {
                // In boss or enlarged spaces, Y ignores the role and stays at a height set only by
                // the two offsets.
                cameraCurPos.y = cameraFollowDeltaPos.y + cameraPosOffset.y;
            }
            else if (RoleController.Instance.isGoingPath
            || RoleController.Instance.isHanging
            || RoleController.Instance.isGotoTarget
            || RoleController.Instance.isStrop)
            {
                cameraCurPos.y = rolePos.y + cameraCenterPos.y + cameraPosOffset.y;
            }
            else if (RoleController.Instance.isGotoDistantPlace)
            {
                cameraCurPos.y = rolePos.y + cameraFollowDeltaPos.y + cameraPosOffset.y;
            }
            else if (!roleIsGround)
            {
                // This branch runs only when the role is airborne and in none of the states above:
                // Y keeps its last target but is clamped into the window around the role. When the
                // role is grounded in that case, the target Y is left as it is and only the
                // re-centre tween moves it.
                cameraCurPos.y = Mathf.Clamp(cameraCurPos.y
                , rolePos.y + minYOffset
                , rolePos.y + maxYOffset);
            }

            //如果设置了连续跟随镜头.
            if ((isRealtimeFollowMode || (isOnRoadRealtimeFollowMode && RoleController.Instance.character.isGrounded)))
            {
                if (realtimeCheckIndex < 10)
                {
                    realtimeCheckIndex++;
                }
                else
                {
                    realtimeCheckIndex = 0;
                    isAdjust = true;
                }
            }

            if (isAdjust)
            {
                // Killing any previous tween by its id keeps at most one re-centre running, so a
                // repeated request restarts it toward the new role height.
                DOTween.Kill("AdjustCamera");
                // SetSpeedBased turns 1.4 into a speed in units per second rather than a duration,
                // so a 2.8 unit gap takes about 2 seconds. The end value is read once here, so a
                // role that keeps moving is only re-targeted on the next request.
                DOTween.To(() => cameraCurPos.y, (x) => { cameraCurPos.y = x; },
                rolePos.y + cameraFollowDeltaPos.y + cameraPosOffset.y,
                1.4f).SetSpeedBased().SetId<Tweener>("AdjustCamera");

                isAdjust = false;
            }

            // The shake offset is added after the Lerp, so it is stored in posTemp and the Lerp
            // pulls it back toward the target on later frames; Z is never shaken.
            posTemp.x = Mathf.Lerp(posTemp.x, cameraCurPos.x, posFollowSpeed.x * Time.deltaTime) + shakeDelta.x;
            posTemp.y = Mathf.Lerp(posTemp.y, cameraCurPos.y, posFollowSpeed.y * Time.deltaTime) + shakeDelta.y;
            posTemp.z = Mathf.Lerp(posTemp.z, cameraCurPos.z, posFollowSpeed.z * Time.deltaTime);

            m_Transform.localPosition = posTemp;
        }

        //立刻贴近玩家.
        public void FocusOnPlayer(Vector3 playerPos, Vector3 offset = new Vector3())
        {
            // Sets both the target and the smoothed position, so the next UpdatePos starts with no
            // catch-up lag; the follow offset is used whatever the stay or path state.
            cameraCurPos = playerPos + cameraFollowDeltaPos + offset;
            posTemp = cameraCurPos;

            m_Transform.localPosition = cameraCurPos;
        }

        //改变镜头跟随速度(一般用于传送门室，因为需要镜头会旋转.).
        public void ChangeFollowSpeed(Vector3 cameraPosFollowSpeed, float duration = 0)
        {
            // Both ids are killed so that a change and a recovery never run against each other on
            // posFollowSpeed.
            DOTween.Kill("ChangeFollowSpeed");
            DOTween.Kill("RecoverFollowSpeed");

            DOTween.To(() => posFollowSpeed, (x) => { posFollowSpeed = x; },
                cameraPosFollowSpeed, duration).SetId<Tweener>("ChangeFollowSpeed");
        }

        //恢复镜头跟随速度.
        public void RecoverFollowSpeed(float duration = 0)
        {
            DOTween.Kill("ChangeFollowSpeed");
            DOTween.Kill("RecoverFollowSpeed");

            DOTween.To(() => posFollowSpeed, (x) => { posFollowSpeed = x; },
                oriFollowSpeed, duration).SetId<Tweener>("RecoverFollowSpeed");
        }

        //调整镜头位置.
        public void AdjustCameraPos()
        {
            isAdjust = true;
        }

        //调整镜头位置,立刻调整.
        public void AdjustCameraPosInstantly(Vector3 playerPos)
        {
            // Only X snaps, using the stay offset; Y and Z keep the camera's current local
            // position.
            cameraCurPos = new Vector3(playerPos.x + cameraStayDeltaPos.x,
                                       m_Transform.localPosition.y,
                                       m_Transform.localPosition.z);
            posTemp = cameraCurPos;

            m_Transform.localPosition = cameraCurPos;
        }

        //镜头震动(百分比值).
        public void Shake(float offset)
        {
            // Below this quality level the call does nothing and no shake coroutine starts.
            if (QualitySetting.QualityLevel < 12)
            {
                return;
            }

            StartCoroutine(ShakeCamera(offset));
        }

        Vector3 shakeDelta = Vector3.zero;//震动的临时值.

        //镜头震动.
        IEnumerator ShakeCamera(float offset)
        {
            // Runs until the summed smoothed frame time passes 0.25 s, drawing a fresh random X
            // and Y offset within ±offset every frame, and then zeroes the offset.
            float count = 0;

            while (count <= 0.25f)
            {
                count += Time.smoothDeltaTime;

                shakeDelta.x = Random.Range(-offset, offset);
                shakeDelta.y = Random.Range(-offset, offset);

                yield return 0;
            }

            shakeDelta = Vector3.zero;
        }
    }
}
