/*
 * Plain data for one item or road to spawn, filled first by parsing and then by group placement.
 */
using UnityEngine;

namespace SolbeTro
{
    /// <summary>
    /// 要生成的一个房间或者道具的信息
    /// </summary>
    public class RunSceneElementInfo
    {
        public string prefabName;//路径名字.
        public Vector3 pos;//本地坐标.
        public Quaternion rotate;//本地旋转.
        public Vector3 scale;//本地缩放.
        public string otherInfo;//其他信息.
        /// <summary>
        /// Absolute X used for sorting and for the spawn distance check; it stays 0 until a group
        /// places the entry.
        /// </summary>
        public float positionX;
        public Transform parent;
        public RunSceneElementInfo()
        {
        }
    }
}
