using UnityEngine;

namespace SolbeTro
{
    /// <summary>
    /// 调整摄像机位置
    /// </summary>
    public class CameraAdjustPoint : MonoBehaviour
    {

        /// <summary>
        /// 调整到的位置的Y偏移量和Z偏移量；
        /// </summary>
        public Vector3 Delta;

        /// <summary>
        /// 调整位置的时间；
        /// </summary>
        public float ChangeTime;

        /// <summary>
        /// 维持调整位置的时间；
        /// </summary>
        public float KeepTime;
    }
}
