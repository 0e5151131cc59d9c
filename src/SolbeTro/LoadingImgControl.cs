/*
 * Caches the loading panel's background RawImage and icon Image in Awake, then Start assigns their
 * texture and sprite.
 */
using UnityEngine;
using UnityEngine.UI;
namespace SolbeTro
{
	public class LoadingImgControl : MonoBehaviour
	{
		RawImage imageBg;
		Image imageIcon;
		void Awake()
		{
			imageBg=transform.FindChild("LoadingPanel/ImageBg").GetComponent<RawImage>();
			imageIcon=transform.FindChild("LoadingPanel/Image").GetComponent<Image>();

			return;
		}
		void Start()
		{
			imageBg.texture=Resources.Load<Texture>("VersionTextures/bgLoading_TongQu");
			imageIcon.sprite=ImageLoad.Instance.NewSprite("Image_TongQu/logo_TongQu");
			
			// Both objects are enabled after their images are assigned, so they show even if left
			// inactive in the scene.
			imageBg.gameObject.SetActive(true);
			imageIcon.gameObject.SetActive(true);
			return;
		}
	}
}
