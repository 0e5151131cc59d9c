/*
 * Caches the BG child in Awake; Start deactivates then reactivates it, so it always ends active.
 */
using UnityEngine;
using UnityEngine.UI;
namespace SolbeTro
{
	public class MainBgControl : MonoBehaviour
	{
		GameObject bgGo;
		void Awake()
		{
			bgGo=transform.FindChild("BG").gameObject;
		}
		void Start()
		{
			bgGo.SetActive(false);
			bgGo.SetActive(true);
		}
	}
}
