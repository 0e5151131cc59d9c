/*
 * Describes one glory shop entry, either the weekly item or a day item, as bindable properties
 * that GloryShopModel fills from a config row. Its buy handler grants the item, charges the cost,
 * records the row as bought in its own table, then reshows the whole shop so every entry is
 * rebuilt.
 */
using Slash.Unity.DataBind.Core.Data;
using UnityEngine;
using CustomET;

namespace SolbeTro
{
	/// <summary>
	/// 单个商品的视图参数
	/// </summary>
	public class GloryShopItemContext : Context {

		/// <summary>
		/// 商品id
		/// </summary>
		public int id;

		/// <summary>
		/// 商品type
		/// </summary>
		public int itemId;

		/// <summary>
		/// 图标id
		/// </summary>
		public int iconId;

		/// <summary>
		/// Holds either "GloryShopWeek" or "GloryShopDay"; together with id, it locates the row
		/// whose state ClickBuyBtn writes.
		/// </summary>
		public string table;


		/// <summary>
		/// Each Property holds the value behind the matching public property below, which reads and
		/// writes its Value.
		/// </summary>
		private readonly Property<string> descProperty = new Property<string>();

		private readonly Property<Sprite> iconProperty = new Property<Sprite>();

		private readonly Property<Sprite> backGroundProperty = new Property<Sprite>();

		private readonly Property<int> countProperty = new Property<int>();

		private readonly Property<int> costProperty = new Property<int>();

		private readonly Property<bool> isBroughtProperty = new Property<bool>();

		private readonly Property<bool> isShowCountProperty = new Property<bool>();

		private readonly Property<bool> isNotGrayProperty = new Property<bool>();

		private readonly Property<bool> isPieceProperty = new Property<bool>();

		#region 

		public string desc
		{
			get
			{
				return descProperty.Value;
			}
			set
			{
				descProperty.Value = value;
			}
		}

		public Sprite icon
		{
			get
			{
				return iconProperty.Value;
			}
			set
			{
				iconProperty.Value = value;
			}
		}

		public Sprite backGround
		{
			get
			{
				return backGroundProperty.Value;
			}
			set
			{
				backGroundProperty.Value = value;
			}
		}

		public int count
		{
			get
			{
				return countProperty.Value;
			}
			set
			{
				countProperty.Value = value;
			}
		}

		public int cost
		{
			get
			{
				return costProperty.Value;
			}
			set
			{
				costProperty.Value = value;
			}
		}

		/// <summary>
		/// 是否已经购买
		/// </summary>
		public bool isBrought
		{
			get
			{
				return isBroughtProperty.Value;
			}
			set
			{
				isBroughtProperty.Value = value;
			}
		}

		/// <summary>
		/// 是否显示数量
		/// </summary>
		public bool isShowCount
		{
			get 
			{
				return isShowCountProperty.Value;
			}
			set
			{
				isShowCountProperty.Value = value;
			}
		}

		/// <summary>
		/// 是否是不灰
		/// </summary>
		public bool isNotGray
		{
			get
			{
				return isNotGrayProperty.Value;
			}
			set
			{
				isNotGrayProperty.Value = value;
			}
		}

		/// <summary>
		/// 是否是碎片
		/// </summary>
		public bool isPiece
		{
			get
			{
				return isPieceProperty.Value;
			}
			set
			{
				isPieceProperty.Value = value;
			}
		}

		#endregion



		/// <summary>
		/// Grants count of itemId and deducts cost through item id "4". It then saves the Bought
		/// state before calling OnShow, so the rebuilt context reads isBrought as true.
		/// </summary>
		public void ClickBuyBtn() 
		{
			ItemUtil.Add(itemId, count);
			ItemUtil.Add("4", -cost);
			Singleton<DBMgr>.Instance.SaveConfigValue(table, "state", id, ((int)GloryShopItemState.Bought).ToString());
			MonoSingletonBase<ContextMgr>.Instance.GloryShop.OnShow();
		}
	}
}
