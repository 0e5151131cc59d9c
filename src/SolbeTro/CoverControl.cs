/*
 * Caches the Logo image under ImageCover in Awake, then in Start sets its sprite from ImageLoad's
 * logo_TongQu path.
 */
using UnityEngine;
using UnityEngine.UI;
namespace SolbeTro
{
	public class CoverControl : MonoBehaviour
	{
		Image image;
		void Awake()
		{
			image=transform.FindChild("ImageCover/Logo").GetComponent<Image>();

			return;
		}
		void Start()
		{
			image.sprite=ImageLoad.Instance.NewSprite("Image_TongQu/logo_TongQu");
			return;
		}
	}
}
