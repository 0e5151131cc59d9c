/*
 * Shares one RenderTexture from this object's camera among several RawImages and counts how many
 * have registered. The first SetRenTexture made while the camera has no target creates a 500 by
 * 500 texture and makes it the camera target. UnSetRenTexture detaches and releases the texture
 * once the count falls to zero, so the next registration builds a new one.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolbeTro
{
    /// <summary>
    /// UI中的RawImage显示摄像机的图像信息
    /// 思路：实时创建一个RenderTexture，把摄像机的内容输出给它，然后我们把这个RenderTexture绑定到RawImage中
    /// </summary>

    public class CameraTexture : MonoBehaviour
    {
        //流程：
        //绑定RenderTexture到camera,设置camera的targetTexture，然后将targetTexture交给RawImage
        //无引用时解除camera的targetTexture
        [HideInInspector]
        public RenderTexture renderTexture;//渲染导出
        /// <summary>
        /// With two RawImages registered the count is 2; the first unregister leaves 1 and keeps
        /// the texture, and the second reaches 0 and releases it.
        /// </summary>
        private int referenceCount = 0;//多界面引用。

        public void SetRenTexture(RawImage inRawImage)
        {
            referenceCount++;
            if (GetComponent<Camera>().targetTexture == null)
            {
                renderTexture = new RenderTexture(500, 500, 1);
                renderTexture.antiAliasing = 2;        //抗锯齿线
                GetComponent<Camera>().targetTexture = renderTexture; //把RenderTexture设置为camera需要输出的target
            }
            inRawImage.texture = renderTexture;        //将RenderTexture赋值给RawImage
        }

        public void UnSetRenTexture()
        {
            referenceCount--;
            if (referenceCount <= 0)
            {
                GetComponent<Camera>().targetTexture = null;
                renderTexture.Release();
            }
        }
    }
}
