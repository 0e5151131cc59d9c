/*
 * Holds the bindable state of the glory shop: one weekly item, the day items, three best scores
 * and the Glory balance. OnShow runs any due refreshes through GloryShopModel, has the model
 * refill these properties, then shows the GloryShopMono view. The day refresh button does the same
 * after charging a fee.
 */
using Slash.Unity.DataBind.Core.Data;
using UnityEngine;
using CustomET;

namespace SolbeTro
{
	/// <summary>
	/// 荣耀商店视图参数
	/// </summary>
	public class GloryShopContext : Context {


		private readonly Property<GloryShopItemContext> weekItemProperty = new Property<GloryShopItemContext>();

		private readonly Collection<GloryShopItemContext> dayItems = new Collection<GloryShopItemContext>();

		private readonly Property<int> HighestWuJinScoreProperty = new Property<int>();

		private readonly Property<int> HighestWuJinDistanceProperty = new Property<int>();

		private readonly Property<int> HighestWuJinPerfactProperty = new Property<int>();

		private readonly Property<int> GloryProperty = new Property<int>();


		public GloryShopContext() 
        {
            // Registers itself as the shared instance. GloryShopModel, the item contexts and the
            // view reach the shop only through ContextMgr.GloryShop, so the most recently
            // constructed context is the one that gets updated.
            MonoSingletonBase<ContextMgr>.Instance.GloryShop = this;
		}


        public override void OnShow()
        {
			base.OnShow();
			// The refreshes must come before GetContext so that the rebuilt items reflect the new
			// selection.
			if (GloryShopModel.NeedRefreshDayItems())
			{
				Singleton<GloryShopModel>.Instance.RefreshDayItems();
			}
			if (GloryShopModel.NeedRefreshWeekItem())
			{
				Singleton<GloryShopModel>.Instance.RefreshWeekItem();
			}
			Singleton<GloryShopModel>.Instance.GetContext();
			MonoSingletonBase<UIControllerMono>.Instance.GloryShopMono.Show();
		}
       
		#region 

		public int HighestWuJinScore
		{
			get 
			{ 
				return HighestWuJinScoreProperty.Value; 
			}
			set
			{
				HighestWuJinScoreProperty.Value = value;
			}
		}

		public int HighestWuJinDistance
		{
			get 
            { 
				return HighestWuJinDistanceProperty.Value; 
			}
			set
			{
				HighestWuJinDistanceProperty.Value = value;
			}
		}

		public int HighestWuJinPerfact
		{
			get 
			{
				return HighestWuJinPerfactProperty.Value; 
			}
			set
			{
				HighestWuJinPerfactProperty.Value = value;
			}
		}

		public int Glory
		{
			get 
			{ 
				return GloryProperty.Value; 
			}
			set
			{
				GloryProperty.Value = value;
			}
		}

		public GloryShopItemContext weekItem
		{
			get
			{
				return weekItemProperty.Value;
			}
			set
			{
				weekItemProperty.Value = value;
			}
		}

		public Collection<GloryShopItemContext> DayItems
		{
			get 
            { 
				return dayItems;
			}
		}
		#endregion


		public void ToGo()
		{
			MonoSingletonBase<UIManager>.Instance.SetPage("BuyPlayUI");
		}

		public void ClickDayRefreshBtn() 
		{
			// The check reads UI.Gem, and the fee of 3 is then deducted through item id "2". The
			// refresh runs regardless of the timer, and RefreshDayItems resets the day timestamp.
			int refreshFee = 3;
			if (MonoSingletonBase<ContextMgr>.Instance.UI.Gem < refreshFee) 
			{
				UIManager.Tip("钻石不足！");
				return;
			}

			ItemUtil.Add("2", -refreshFee);
			Singleton<GloryShopModel>.Instance.RefreshDayItems();
			Singleton<GloryShopModel>.Instance.GetContext();
		}
	}
}
