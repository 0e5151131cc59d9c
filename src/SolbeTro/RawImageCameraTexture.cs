/*
 * Pairs this object's RawImage with a shared CameraTexture: enabling registers the image and shows
 * it, and disabling unregisters it and hides it. The shared reference count therefore follows how
 * many of these images are enabled, and cameraTexture has to be assigned.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolbeTro
{
    /// <summary>
    /// UI中的RawImage显示摄像机的图像信息
    /// 思路：实时创建一个RenderTexture，把摄像机的内容输出给它，然后我们把这个RenderTexture绑定到RawImage中
    /// </summary>

    public class RawImageCameraTexture : MonoBehaviour
    {
        public CameraTexture cameraTexture;
        void OnEnable()
        {
            SetRenTexture();
        }
        public void SetRenTexture()
        {
            RawImage rawImage = GetComponent<RawImage>();
            cameraTexture.SetRenTexture(rawImage);
            rawImage.enabled = true;
        }

        public void OnDisable()
        {
            RawImage rawImage = GetComponent<RawImage>();
            cameraTexture.UnSetRenTexture();
            rawImage.enabled = false;
        }

    }
}
