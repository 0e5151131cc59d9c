/*
 * Caches Panel and PanelTongQu under Win in Awake; in Start the final SetActive pair leaves
 * PanelTongQu shown and Panel hidden.
 */
using UnityEngine;
using UnityEngine.UI;
namespace SolbeTro
{
	public class GameAboutControl : MonoBehaviour
	{
		GameObject panel;
		GameObject panelTongQu;
		void Awake()
		{
			panel=transform.FindChild("Win/Panel").gameObject;
			panelTongQu=transform.FindChild("Win/PanelTongQu").gameObject;

			return;
		}
		void Start()
		{
			panel.SetActive(true);
			panelTongQu.SetActive(false);

			panel.SetActive(false);
			panelTongQu.SetActive(true);

			return;
		}
	}
}
