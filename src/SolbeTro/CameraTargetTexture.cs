/*
 * Renders RenCamera into a new RenderTexture sized to this object's RawImage and shows that
 * texture in the RawImage, rebuilding it each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolbeTro
{
    /// <summary>
    /// UI中的RawImage显示摄像机的图像信息
    /// 思路：实时创建一个RenderTexture，把摄像机的内容输出给它，然后我们把这个RenderTexture绑定到RawImage中
    /// </summary>

    public class CameraTargetTexture : MonoBehaviour
    {

        public Camera RenCamera;

        private RenderTexture renderTexture;
        private RawImage rawImage;

        void Awake()
        {

        }

        void OnEnable()
        {
            SetRenTexture();
        }
        public void SetRenTexture()
        {
            rawImage = GetComponent<RawImage>();
            // Releasing the old texture before replacing it frees its hardware resources on every
            // re-enable rather than keeping one alive per call.
            if (renderTexture != null)
            {
                renderTexture.Release();
            }
            //RenderTexture中，第一个参数是宽，第二个是高,第三个参数是深度缓存至少为16（因为是实时渲染的物体，建议32）
            renderTexture = new RenderTexture((int)rawImage.rectTransform.sizeDelta.x, (int)rawImage.rectTransform.sizeDelta.y, 24);
            renderTexture.antiAliasing = 2;        //抗锯齿线
            RenCamera.targetTexture = renderTexture; //把RenderTexture设置为camera需要输出的target
            rawImage.texture = renderTexture;        //将RenderTexture赋值给RawImage
            rawImage.enabled = true;
        }
    }
}
