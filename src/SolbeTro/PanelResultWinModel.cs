/*
 * Holds the current level's opponents for the win screen. Init loads the Npc and Item config
 * tables and empties the list. LoadConfig then fills listInfo from the level's NpcInfo string,
 * sorted from highest to lowest score. Init must run first because LoadConfig reads both tables.
 */
using System.Collections.Generic;
using UnityEngine;
using CustomET;

namespace SolbeTro{
	public class PanelResultWinModel : Singleton<PanelResultWinModel>{

		//初始化本关卡，竞速人信息
		public List<ResultWinPlayerInfo> listInfo = new List<ResultWinPlayerInfo> ();

		private Dictionary<int,Dictionary<string,string>> npcConfig;
		private Dictionary<int,Dictionary<string,string>> itemConfig;

		public PanelResultWinModel() {
		}

		public void Init(){
			npcConfig = Singleton<DBMgr>.Instance.GetConfigDic ("Npc");
			itemConfig = Singleton<DBMgr>.Instance.GetConfigDic ("Item");
			listInfo.Clear();
		}
			
		/// <summary>
		/// NpcInfo is '|'-separated 'npcId,score' pairs; for example, '3,500|7,800' gives two
		/// entries. A pair with fewer than two fields is logged and skipped. Ids missing from
		/// either table throw KeyNotFoundException.
		/// </summary>
		public void LoadConfig(int seleteLvId){
			listInfo.Clear();
			string[] configStr =  MonoSingletonBase<ContextMgr>.Instance.SelectLevel.CurLevel.NpcInfo.Split('|');
			int strLength = configStr.Length;
			for(int i=0; i<strLength; i++){
				string[] stringInfo = configStr[i].Split(',');
				if (stringInfo.Length < 2) {
					Debug.LogError ("PanelResultWinModel.LoadConfig stringInfo.length<2");
				} else {
					ResultWinPlayerInfo playerInfo = new ResultWinPlayerInfo ();
					playerInfo.score = ExtensionTool.ToInt (stringInfo [1]);
					playerInfo.name = npcConfig [ExtensionTool.ToInt (stringInfo [0])] ["Name"];
					int icon = ExtensionTool.ToInt (npcConfig [ExtensionTool.ToInt (stringInfo [0])] ["IconId"]);
					playerInfo.icon = itemConfig [icon] ["Icon"];
					listInfo.Add (playerInfo);
				}
			}
			// The reversed comparison sorts scores from high to low; List.Sort is not stable, so
			// the order of equal scores is not fixed.
			listInfo.Sort (delegate (ResultWinPlayerInfo x, ResultWinPlayerInfo y){
				return y.score.CompareTo(x.score);
			});
		}		
	}
}
