/*
 * Caches the BtnAbout and BtnMore objects under Win/BtnNode in Awake, then deactivates both in
 * Start so neither button is shown.
 */
using UnityEngine;
using UnityEngine.UI;
namespace SolbeTro
{
	public class GameSettingControl : MonoBehaviour
	{
		GameObject buttonAbout;
		GameObject buttonMore;
		void Awake()
		{
			buttonAbout=transform.FindChild("Win/BtnNode/BtnAbout").gameObject;
			buttonMore=transform.FindChild("Win/BtnNode/BtnMore").gameObject;

			return;
		}
		void Start()
		{
			buttonAbout.SetActive(false);
			buttonMore.SetActive(false);

			return;
		}
	}
}
