/*
 * Turns rows of the GiftPack config into GiftPackContext objects for the gift-pack window. Init
 * must run first, because GetContext and GetPayCode read the infos table it loads; GetCost and
 * GetTitle reload the config themselves. Award strings are split into AwardsContext entries, and
 * the first three awards of pack 1 may be replaced by fixed ones.
 */
using System.Collections.Generic;
using CustomET;
using UnityEngine;
namespace SolbeTro
{
	public class GiftPackModel : Singleton<GiftPackModel>
	{

		/// <summary>
		/// 大礼包信息
		/// </summary>
		public Dictionary<int, Dictionary<string, string>> infos;


		public GiftPackModel()
		{
		}

		public void Init()
		{
			infos = Singleton<DBMgr>.Instance.GetConfigDic("GiftPack");
		}

		public GiftPackContext GetContext(int id)
		{
			GiftPackContext giftPackContext = new GiftPackContext();
			giftPackContext.title = infos[id]["Title"];

			// PrefabId is 1-based: a PrefabId of 2 selects PopWinManager.GiftPacks[1].
			giftPackContext.window = MonoSingletonBase<PopWinManager>.Instance.GiftPacks[infos[id]["PrefabId"].ToInt() - 1];
			giftPackContext.cost = infos[id]["Cost"].ToFloat();
			giftPackContext.tip = PayControl.GetRepalceContent(Singleton<PayControlJsonData>.Instance.GetString("chargingCueContent"), id);
			AwardsContext[] awardsContexts = GetAwardsContexts(infos[id]["Awards"]);
			// This must run before the award slots are copied below, because it overwrites array
			// entries in place.
			CheckZunXiangLiBao(awardsContexts, id);
			// At most five awards are shown. Extra entries are ignored, and missing entries or an
			// empty column leave the slot null.
			giftPackContext.award1 = awardsContexts == null || awardsContexts.Length < 1 ? null : awardsContexts[0];
			giftPackContext.award2 = awardsContexts == null || awardsContexts.Length < 2 ? null : awardsContexts[1];
			giftPackContext.award3 = awardsContexts == null || awardsContexts.Length < 3 ? null : awardsContexts[2];
			giftPackContext.award4 = awardsContexts == null || awardsContexts.Length < 4 ? null : awardsContexts[3];
			giftPackContext.award5 = awardsContexts == null || awardsContexts.Length < 5 ? null : awardsContexts[4];

			// Each of the three description columns is split on '|' into at most three slots; an
			// empty column leaves all three null.
			string[] descs = GetDescs(infos[id]["Descs"]);
			giftPackContext.desc1 = descs == null || descs.Length < 1 ? null : descs[0];
			giftPackContext.desc2 = descs == null || descs.Length < 2 ? null : descs[1];
			giftPackContext.desc3 = descs == null || descs.Length < 3 ? null : descs[2];

			descs = GetDescs(infos[id]["GameSceneDescs"]);
			giftPackContext.GameSceneDesc1 = descs == null || descs.Length < 1 ? null : descs[0];
			giftPackContext.GameSceneDesc2 = descs == null || descs.Length < 2 ? null : descs[1];
			giftPackContext.GameSceneDesc3 = descs == null || descs.Length < 3 ? null : descs[2];

			descs = GetDescs(infos[id]["OtherDescs"]);
			giftPackContext.otherDesc1 = descs == null || descs.Length < 1 ? null : descs[0];
			giftPackContext.otherDesc2 = descs == null || descs.Length < 2 ? null : descs[1];
			giftPackContext.otherDesc3 = descs == null || descs.Length < 3 ? null : descs[2];

			giftPackContext.closeBtnIcon = ImageLoad.Instance.NewSprite(infos[id]["CloseBtnIcon"]);
			giftPackContext.getBtnText = PayControl.GetRepalceContent(Singleton<PayControlJsonData>.Instance.GetString("chargingButtrnContent"), id);
			giftPackContext.isShowCancelBtn = Singleton<PayControlJsonData>.Instance.GetInt("twoButtrn") == 1 ? true : false;
			giftPackContext.giftPackId = id;
			// GiftBuyTimes holds one entry per pack in id order, so pack id 1 reads index 0.
			giftPackContext.buyCount = Singleton<DBMgr>.Instance.GetPublicInfo("GiftBuyTimes")[id - 1].ToInt();

			// The get button is hidden once ShopModel reports this pack id as bought.
			giftPackContext.isShowGetBtn = !ShopModel.IsBought((giftPackContext.giftPackId).ToString());
			return giftPackContext;
		}

		/// <summary>
		/// Returns null for an empty string; otherwise it builds one AwardsContext per
		/// '|'-separated entry.
		/// </summary>
		public static AwardsContext[] GetAwardsContexts(string content)
		{
			if (content.Length == 0)
			{
				return null;
			}
			var arr = content.Split('|');
			int num = arr.Length;
			var awardsContexts = new AwardsContext[num];

			for (int i = 0; i < num; i++)
				awardsContexts[i] = GetAwardsContext(arr[i]);

			return awardsContexts;
		}

		public static AwardsContext GetAwardsContext(string content)
		{
			//id,数量,图标Id,描述
			var arr = content.Split(',');
			AwardsContext awardsContext = new AwardsContext();
			// All four comma fields are required. The icon sprite comes from the third field,
			// while the background depends on the item id's Trait.
			awardsContext.itemId = arr[0].ToInt();
			awardsContext.itemCount = arr[1].ToInt();
			awardsContext.itemIconId = arr[2].ToInt();
			awardsContext.itemIcon = ImageLoad.Instance.NewSprite(Singleton<ConfigData>.Instance.ItemConfig[awardsContext.itemIconId]["Icon"]);
			int trait = Singleton<ConfigData>.Instance.ItemConfig[awardsContext.itemId]["Trait"].ToInt();
			// Trait 0 maps to Dress/box06, and any other trait t maps to Dress/box0 followed by
			// t+1; for example, trait 2 gives Dress/box03.
			awardsContext.backGround = ImageLoad.Instance.NewSprite("Dress/box0" + (trait == 0 ? 6 : trait + 1));
			awardsContext.itemDesc = arr[3];
			return awardsContext;
		}

		public string[] GetDescs(string content)
		{
			if (content.Length == 0)
			{
				return null;
			}
			string[] strs = content.Split('|');
			return strs;
		}

        public string GetPayCode(int id)
        {
            return infos[id]["PayCode"];
        }

		private void CheckZunXiangLiBao(AwardsContext[] awardsContexts, int id) 
		{
			// Only pack 1 is affected, and only when PayControl reports the change. The first
			// three slots are replaced, so the config must list at least three awards.
			if (id == 1 && Singleton<PayControl>.Instance.CheckZunXiangLiBaoChange())
            {
                awardsContexts[0] = NewAwardsContext(1, 20000, 8000001);
                awardsContexts[1] = NewAwardsContext(2, 200, 8000006);
                awardsContexts[2] = NewAwardsContext(3, 30);
            }
		}

        /// <summary>
        /// Builds an award from the Item config instead of a config string. If iconId is left at
        /// -1, the item's own icon is used. The description is the item name followed by "x" and
        /// the count, so a count of 30 appends x30. No background sprite or itemIconId is set.
        /// </summary>
        private AwardsContext NewAwardsContext(int itemId, int count, int iconId = -1) 
        {
            Dictionary<int, Dictionary<string, string>> item = Singleton<DBMgr>.Instance.GetConfigDic("Item");
            var awardsContext = new AwardsContext();
            awardsContext.itemId = itemId;
            awardsContext.itemCount = count;
            iconId = (iconId != -1) ? iconId : itemId;
            awardsContext.itemIcon = ImageLoad.Instance.NewSprite(item[iconId]["Icon"]);
            awardsContext.itemDesc = item[itemId]["Name"] + "x" + awardsContext.itemCount;
            return awardsContext;
        }

        /// <summary>
        /// Reads the config directly, so unlike GetContext it does not depend on Init.
        /// </summary>
        public static float GetCost(int giftPackId)
        {
            Dictionary<int, Dictionary<string, string>> giftPack = Singleton<DBMgr>.Instance.GetConfigDic("GiftPack");
            return giftPack[giftPackId]["Cost"].ToFloat();
        }

        public static string GetTitle(int giftPackId)
        {
            Dictionary<int, Dictionary<string, string>> giftPack = Singleton<DBMgr>.Instance.GetConfigDic("GiftPack");
            return giftPack[giftPackId]["Title"].ToString();
        }
    }
}
