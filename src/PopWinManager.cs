/*
 * Opens and closes pop-up windows through a single shared instance. A window is shown and then
 * given a data-binding context through the ContextHolder on the same object. The window is given
 * directly, picked by gift pack number, or taken from a context built by GiftPackModel. ClosePopup
 * hides each gift pack window in the list and deactivates the activity egg object if it is active.
 */
using Devdog.InventorySystem.UI;
using SolbeTro;
using Slash.Unity.DataBind.Core.Data;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PopWinManager : SolbeTro.MonoSingletonBase<PopWinManager>
{
	public UIWindow AccountLevelUpGoldenAward;

	public UIWindow AccountLevelUpPowerAward;

	public UIWindow AccountLevelUpItemAward;

	/// <summary>
	/// Indexed by gift pack number minus one, so pack 1 is element 0.
	/// </summary>
	public List<UIWindow> GiftPacks;

	public override void Init()
	{
	}

	public void Show(UIWindow window, Context context)
	{
		window.Show();
		UnityEngine.Debug.LogWarning(window);
		window.GetComponent<Slash.Unity.DataBind.Core.Presentation.ContextHolder>().Context = context;
	}

	public void ShowGiftPack(int id, Context context)
	{
		this.Show(this.GiftPacks[id - 1], context);
	}

	public SolbeTro.GiftPackContext ShowGiftPack(int id)
	{
		SolbeTro.GiftPackContext context = Singleton<GiftPackModel>.Instance.GetContext(id);
		// The context carries its own window, so this overload never reads GiftPacks.
		MonoSingletonBase<PopWinManager>.Instance.Show(context.window, context);
		return context;
	}

	public void ClosePopup()
	{
        if (GiftPacks != null)
        {
            foreach (var item in GiftPacks)
            {
                item.Hide();
            }
        }
        
		// The egg object is only deactivated when it exists and is active in the hierarchy.
		if (UIControllerMono.Instance.ActivityEggMono != null && UIControllerMono.Instance.ActivityEggMono.gameObject.activeInHierarchy)
		{
			UIControllerMono.Instance.ActivityEggMono.gameObject.SetActive(false);
		}
	}
}
