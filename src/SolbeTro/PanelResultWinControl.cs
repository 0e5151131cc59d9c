/*
 * Runs the win result screen. Show loads the level's opponents through PanelResultWinModel and the
 * player's result through ResultInfo, fills the score, gold and bonus rows, works out the player's
 * new rank, and records stars, achievements and experience. setNpcInfo, setTempInfo and
 * ResultWinAnimation must run in that order, because they set lastPlayerIndex, enterPlayerIndex,
 * playerIndex and tempIndex, which the DoWinAnimation coroutine reads. The coroutine slides in the
 * score, bonus rows and gold. If the player climbed, it drops a copy of the player into a short
 * strip of neighbouring rows, then inserts that copy into the scroll list through SetPlayerContext
 * before opening the reward panel.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using CustomET;
using PathologicalGames;

namespace SolbeTro{

	public class PanelResultWinControl : MonoBehaviour {

		/// <summary>
		/// Set in Awake to the last instance that woke, so other code can reach the panel without a
		/// reference.
		/// </summary>
		public static PanelResultWinControl Instance;

		private SpawnPool gameUIPool;

		/// <summary>
		/// Copied from the selected level's type on every Show(true); this class never reads it
		/// back.
		/// </summary>
		public int lastSeleteLevelType;

		//结果Panel
		private GameObject panel;
		private Text textScoreWin;
		private GameObject nodeGold;
		private Text textGold;
		private Text textGoldStr;
		private ResultInfo info = new ResultInfo();
		/// <summary>
		/// One entry per child of LayoutPlus. setInfo and the animation index info.listPlusWin with
		/// the same i, so that list needs at least this many entries.
		/// </summary>
		private List<GameObject> listPlus;
		private GameObject playerContent;
		/// <summary>
		/// Board rows under Content in display order; filled in Awake and rebuilt by
		/// SetPlayerContext after the player is inserted.
		/// </summary>
		private List<GameObject> listPlayerItems;
		private GameObject playerTemp;
		/// <summary>
		/// Short strip of rows under PlayerTemp that shows the player's neighbours in the model
		/// ranking; setTempInfo may destroy one of them.
		/// </summary>
		private List<GameObject> listPlayerTempItems;

		private GameObject effectHuang;
		private GameObject effectLan;
		private GameObject effectHuangguang;
		private GameObject effectGuangyunSG;
		private GameObject effectGuangyunXZ;
		public Material materialYin;
		public Material materialTong;

		//玩家进入排行榜的名次
		private int enterPlayerIndex;

		/// <summary>
		/// playerIndex counts the opponents that score strictly higher than the player, which makes
		/// it the player's new zero-based rank. tempIndex is the strip slot the player is inserted
		/// before: 0 when the player is first, otherwise 1.
		/// </summary>
		private int playerIndex;
		private int tempIndex;

		//玩家进入排行榜之前的名次
		private int lastPlayerIndex = -1;

		/// <summary>
		/// Caches children by fixed paths, so a renamed child throws here. The three light effects
		/// start hidden until the animation turns them on.
		/// </summary>
		void Awake(){
			Instance = this;
			panel = transform.Find ("Panel").gameObject;
			textScoreWin = panel.transform.Find ("TextScore").GetComponent<Text>();
			nodeGold = panel.transform.Find ("NodeGold").gameObject;
			textGold = nodeGold.transform.Find ("TextGold").GetComponent<Text>();
			textGoldStr = nodeGold.transform.Find ("Text").GetComponent<Text>();

			GameObject plus = panel.transform.Find ("LayoutPlus").gameObject;
			listPlus = new List<GameObject>();
			int plusCount = plus.transform.childCount;
			for (int i = 0; i < plusCount; i++) {
				listPlus.Add(plus.GetChilds()[i]);
			}

			playerContent = panel.transform.Find ("ScrollViewPlayer/Viewport/Content").gameObject;
			GameObject playerItem = panel.transform.Find ("ScrollViewPlayer/Viewport/Temp/Item").gameObject;
			listPlayerItems = new List<GameObject> ();
			int playerCount = playerContent.transform.childCount;
			for (int i = 0; i < playerCount; i++) {
				listPlayerItems.Add (playerContent.GetChilds () [i]);
			}

			playerTemp = panel.transform.Find ("PlayerTemp").gameObject;
			listPlayerTempItems = new List<GameObject> ();
			int playerTempCount = playerTemp.transform.childCount;
			for (int i = 0; i < playerTempCount; i++) {
				listPlayerTempItems.Add (playerTemp.GetChilds () [i]);
			}

			effectHuangguang = panel.transform.Find ("JieSuanUI_Guangyun&huangguang").gameObject;
			effectGuangyunSG = panel.transform.Find ("JieSuanUI_Guangyun_SG").gameObject;
			effectGuangyunXZ = panel.transform.Find ("JieSuanUI_Guangyun_XZ").gameObject;
			effectHuangguang.SetActive (false);
			effectGuangyunSG.SetActive (false);
			effectGuangyunXZ.SetActive (false);
		}

		void Start(){
			loadEffect ();
		}

		/// <summary>
		/// The null check makes a second call only refresh the pool reference, so the two effect
		/// templates are spawned a single time even though both Start and ResultWinAnimation call
		/// this.
		/// </summary>
		void loadEffect(){
			gameUIPool = PoolManager.Pools ["GameUIPool"];
			if (effectHuang != null) return;
			effectHuang = gameUIPool.Spawn ("JieSuanUI_ceshi(huang)").gameObject;
			effectLan = gameUIPool.Spawn ("JieSuanUI_ceshi(lan)").gameObject;
		}

		/// <summary>
		/// goldPercent is multiplied by 100 for the percent label. A bonus row shows ImageTrue when
		/// its value is nonzero and ImageFalse when it is zero.
		/// </summary>
		private void setInfo(){
			textScoreWin.text = info.score.ToString ();
			textGold.text = info.gold.ToString ();
			textGoldStr.text = "金币加成" + info.goldPercent*100 + "%";
			for (int i = 0; i < listPlus.Count; i++) {
				Text textScore = listPlus[i].transform.Find ("Node/TextScore").GetComponent<Text>();
				Image imageTrue =  listPlus[i].transform.Find ("Node/ImageTrue").GetComponent<Image>();
				Image imageFalse =  listPlus[i].transform.Find ("Node/ImageFalse").GetComponent<Image>();
				textScore.text = info.listPlusWin [i].ToString();
				if (info.listPlusWin [i] != 0f) {
					imageTrue.gameObject.SetActive (true);
					imageFalse.gameObject.SetActive (false);
				} else {
					imageTrue.gameObject.SetActive (false);
					imageFalse.gameObject.SetActive (true);
				}
			}
			setNpcInfo ();
		}

		/// <summary>
		/// Indexes info.listPlayer by the number of board rows, so that list must be at least as
		/// long as the board.
		/// </summary>
		private void setNpcInfo(){
			for (int i = 0; i < listPlayerItems.Count; i++) {
				ResultWinPlayerInfo resultPlayerInfo = info.listPlayer [i];
				setItemInfo (listPlayerItems [i], i, resultPlayerInfo.isMe, resultPlayerInfo.score, resultPlayerInfo.name, resultPlayerInfo.icon);

				//有可能直接超越玩家
				if (resultPlayerInfo.isMe) {
					lastPlayerIndex = i;
					// enterPlayerIndex is assigned only when the player's old row is among the
					// first seven; for example, old row 3 gives 4, which shifts the board's
					// starting x in ResultWinAnimation.
					if (i < 7) {
						enterPlayerIndex = 7 - i;
					}
				}
			}
		}

		/// <summary>
		/// Scores are sorted from high to low, so the loop stops at the first opponent the player
		/// matches or beats. With scores 900, 700, 500 and a player score of 600, playerIndex is 2.
		/// A tie places the player ahead of the opponent.
		/// </summary>
		private void setTempInfo(){
			playerIndex = 0;
			for (int i = 0; i < PanelResultWinModel.Instance.listInfo.Count; i++) {
				if (info.score < PanelResultWinModel.Instance.listInfo[i].score) {
					playerIndex = i + 1;
				} else {
					break;
				}
			}
			// Outside the top ten (playerIndex above 9), neither the strip nor tempIndex is
			// touched.
			if (playerIndex <= 9) {
				// When first, the strip shows opponents 0 and 1, moves them 65 to the right and
				// removes the third row, because the player has nobody above.
				if (playerIndex == 0) {
					for (int i = 0; i < listPlayerTempItems.Count - 1; i++) {
						ResultWinPlayerInfo resultPlayerInfo = PanelResultWinModel.Instance.listInfo[i];
						setItemInfo (listPlayerTempItems [i], i, false, resultPlayerInfo.score, resultPlayerInfo.name, resultPlayerInfo.icon);
						listPlayerTempItems [i].transform.localPosition = new Vector2(listPlayerTempItems [i].transform.localPosition.x + 65f,listPlayerTempItems [i].transform.localPosition.y);
					}
					Destroy (listPlayerTempItems [2]);
					listPlayerTempItems.RemoveAt (2);
					tempIndex = 0;
				} else if (playerIndex == 9) {
					//倒数第二个位置
					for (int i = 0; i < listPlayerTempItems.Count - 1; i++) {
						// At rank 9 the strip shows opponents 8 and 9 (ranks 9 and 10), and the
						// player goes between them.
						int index = playerIndex - 1 + i;
						ResultWinPlayerInfo resultPlayerInfo = PanelResultWinModel.Instance.listInfo[index];
						setItemInfo (listPlayerTempItems [i], index, false, resultPlayerInfo.score, resultPlayerInfo.name, resultPlayerInfo.icon);
						listPlayerTempItems [i].transform.localPosition = new Vector2(listPlayerTempItems [i].transform.localPosition.x + 65f,listPlayerTempItems [i].transform.localPosition.y);
					}
					Destroy (listPlayerTempItems [2]);
					listPlayerTempItems.RemoveAt (2);
					tempIndex = 1;
				} else {
					//正常排名
					for (int i = 0; i < listPlayerTempItems.Count; i++) {
						// For example, playerIndex 4 fills the rows with opponents 3, 4 and 5
						// (ranks 4 to 6), with the player inserted before row 1.
						int index = playerIndex - 1 + i;
						ResultWinPlayerInfo resultPlayerInfo = PanelResultWinModel.Instance.listInfo[index];
						setItemInfo (listPlayerTempItems [i], index, false, resultPlayerInfo.score, resultPlayerInfo.name, resultPlayerInfo.icon);
					}
					tempIndex = 1;
				}
			}
		}

		/// <summary>
		/// The steps depend on their order: the model must be loaded before setTempInfo, and
		/// playerIndex must be set before the star tier below is chosen.
		/// </summary>
		public void Show(bool isShow){
			transform.gameObject.SetActive (isShow);
			if (isShow) {
				PanelResultWinModel.Instance.Init ();
				PanelResultWinModel.Instance.LoadConfig (GlobalVarMgr.CurLevel);
				info.LoadInfoForWin ();
				setInfo ();
				setTempInfo ();
				ResultWinAnimation ();
				lastSeleteLevelType = ContextMgr.Instance.SelectLevel.CurLevel.type;

				// Rank 0 records 3, ranks 1 to 4 record 2, and any lower rank records 1. The two
				// lower tiers also swap the material of the light effect.
				if (playerIndex == 0) {
					SelectLevelModel.Instance.UpdateLevelScore (3);
					if (GlobalVarMgr.CurLevel == 4) {
						DBMgr.Instance.SaveGameInfo ("IsGuideOver", "1");
					}
					AchievementCheckManager.Instance.Check (AchievementType.ChuangGuanHuangGuan, 1);
				} else if (playerIndex < 5) {
					SelectLevelModel.Instance.UpdateLevelScore (2);
					effectHuangguang.transform.Find ("Particle System").GetComponent<ParticleSystem> ().GetComponent<Renderer> ().material = materialYin;
				} else {
					SelectLevelModel.Instance.UpdateLevelScore (1);
					effectHuangguang.transform.Find ("Particle System").GetComponent<ParticleSystem> ().GetComponent<Renderer> ().material = materialTong;
				}
				GameUIControl.Instance.info.SetCollectToQSL ();
				GlobalVarMgr.IsWinBack = true;
				AddExp ();

			} else {
				// Stops the result sequence when the panel is hidden.
				StopCoroutine ("DoWinAnimation");
			}
		}

		/// <summary>
		/// Adds the Exp of the saved selected level to the stored GameExp, saves the new total,
		/// then derives and saves GameLevel from that total through AccountLevelModel.
		/// </summary>
		private void AddExp(){
			int curLevel = ExtensionTool.ToInt(DBMgr.Instance.GetGameInfo ("GameCurSelectLevel"));
			int curExp = ExtensionTool.ToInt (DBMgr.Instance.GetConfigDic ("SelectLevel") [curLevel] ["Exp"]);
			int gameExp = ExtensionTool.ToInt (DBMgr.Instance.GetGameInfo ("GameExp"));
			int newExp = gameExp + curExp;
			int oldLevel = ExtensionTool.ToInt (DBMgr.Instance.GetGameInfo ("GameLevel"));
			DBMgr.Instance.SaveGameInfo ("GameExp", newExp.ToString ());
			int newLevel=0;
			float percent=0;
			AccountLevelModel.Instance.GetLevelAndPrecent (newExp, ref newLevel, ref percent);
			DBMgr.Instance.SaveGameInfo ("GameLevel", newLevel.ToString ());
		}

		/// <summary>
		/// 设置玩家信息
		/// </summary>
		private void setItemInfo(GameObject go, int index, bool isMe, int score = -1, string playerName = "", string icon = ""){
			// The row's children are looked up by name, so every row prefab needs TextScore,
			// ImageQuality, ImageIcon, TextName, ImageCrown and TextRanking.
			Text textScore = go.transform.Find ("TextScore").GetComponent<Text> ();
			Image imageBg = go.transform.Find ("ImageQuality").GetComponent<Image> ();
			Image imgaeIcon = go.transform.Find ("ImageIcon").GetComponent<Image> ();
			Text textName = go.transform.Find ("TextName").GetComponent<Text> ();
			Image imageCrown = go.transform.Find ("ImageCrown").GetComponent<Image> ();
			Text textRanking = go.transform.Find ("TextRanking").GetComponent<Text> ();

			//设置头像
			imageCrown.gameObject.SetActive (true);
			// The default arguments (icon "", score -1, playerName "") leave the current sprite or
			// text unchanged. This lets SetPlayerContext renumber rows without passing their data
			// again.
			if (icon != string.Empty) {
				imgaeIcon.sprite = ImageLoad.Instance.NewSprite (icon);
				imgaeIcon.SetNativeSize ();
			}
			if (score != -1) {
				textScore.text = score.ToString ();
			}
			if (playerName != string.Empty) {
				textName.text = playerName;
			}
			// The displayed ranking is one-based: index 0 shows 1.
			textRanking.text = (index + 1).ToString ();

			//是否是我
			if (isMe) {
				// The player's own row gets a different background sprite from opponent rows.
				imageBg.overrideSprite = ImageLoad.Instance.NewSprite ("GameOver/imgwobg");
			} else {
				imageBg.overrideSprite = ImageLoad.Instance.NewSprite ("GameOver/imgtabg");
			}

			//设置皇冠
			if (index == 0) {
				imageCrown.overrideSprite = ImageLoad.Instance.NewSprite ("GameOver/imgcrownjin");
			} else if (index == 1) {
				imageCrown.overrideSprite = ImageLoad.Instance.NewSprite ("GameOver/imgcrownyin");
			} else if (index == 2) {
				imageCrown.overrideSprite = ImageLoad.Instance.NewSprite ("GameOver/imgcrowntong");
			} else {
				// The crown is switched on above and hidden again here for every rank below third.
				imageCrown.gameObject.SetActive (false);
			}
		}

		/*****  游戏结算界面动画（获胜统计界面动画） **************************/
		public void ResultWinAnimation(){
			// Reloads the templates because the Instantiate calls below need effectHuang and
			// effectLan.
			loadEffect ();
			//车畅出场动画
			To2DManager1.Instance.LoadRoleModel (RoleModel.Instance.CurRoleId, new Vector3 (0f, 0f, 0f), new Vector3 (0.8f, 0.8f, 0.8f), new Vector3 (0f, 178.1f, 0f), To2DManager1.AnimationType.Win);
			// Start x is -975 + 130 × enterPlayerIndex; for example, enterPlayerIndex 4 gives
			// -455.
			playerContent.transform.localPosition = new Vector2 (-975 + enterPlayerIndex * 130, -115);
			// The gold node waits 100 below its resting place, and DoWinAnimation slides it up by
			// 100.
			nodeGold.transform.localPosition = new Vector2 (0, -100f);
			textScoreWin.gameObject.SetActive (false);
			nodeGold.SetActive (false);
			effectGuangyunSG.SetActive (false);
			effectHuangguang.SetActive (false);
			effectGuangyunXZ.SetActive (false);

			//设置层级
			UIDepth uiDepth = textScoreWin.GetComponent<UIDepth>();
			// The score text starts at order 1 and is raised to 7 in DoHuangGuang when the light
			// effect appears.
			uiDepth.setOrder(1);

			for (int i = 0; i < listPlus.Count; i++) {
				GameObject plusNode = listPlus [i].transform.Find ("Node").gameObject;
				GameObject effect = null;
				if (info.listPlusWin [i] != 0f) {
					// Each bonus row gets its own clone of the template: effectHuang for a nonzero
					// bonus, effectLan for zero.
					effect = Instantiate (effectHuang);
				} else {
					effect = Instantiate (effectLan);
				}
				effect.transform.parent = listPlus [i].transform;
				effect.transform.localPosition = new Vector3 (180f, -7f, 0);
				effect.transform.localScale = new Vector3 (1, 1, 1);
				// The node is pushed 400 to the right and hidden; DoWinAnimation moves it back by
				// -400.
				plusNode.transform.localPosition = new Vector2 (400f, 0f);
				listPlus [i].SetActive (false);
			}
			for (int i = 0; i < listPlayerTempItems.Count; i++) {
				// Strip rows drop to y -200 and stay hidden; the ranking step raises them by 200.
				listPlayerTempItems [i].transform.localPosition = new Vector2 (listPlayerTempItems [i].transform.localPosition.x, -200f);
				listPlayerTempItems [i].SetActive (false);
			}
			StartCoroutine (DoWinAnimation ());
		}

		/// <summary>
		/// 进入结算界面的动画
		/// </summary>
		IEnumerator DoWinAnimation(){
			//1、进场动画
			yield return new WaitForSeconds (0.5f);
			// Lifts the board by 200, from y -115 to 85.
			playerContent.transform.DOBlendableLocalMoveBy (new Vector2 (0, 200f), 0.5f);
			yield return new WaitForSeconds (0.5f);
			int number = 0;
			textScoreWin.gameObject.SetActive (true);
			// Tweens number from 0 to info.score over 1.5 s, and each update writes the current
			// value to the score text.
			Tween t1 = DOTween.To (() => number, x => number = x, info.score, 1.5f);
			t1.OnUpdate (delegate {
				UpdateScore (number);
			});

			//2、加成统计动画
			for (int i = 0; i < listPlus.Count; i++) {
				yield return new WaitForSeconds (0.1f);
				listPlus [i].SetActive (true);
				GameObject node = listPlus [i].transform.Find ("Node").gameObject;
				// Bonus rows enter 0.1 s apart, each with a success or failure sound that depends
				// on its value.
				Tween tween = node.transform.DOBlendableLocalMoveBy (new Vector2 (-400f, 0), 0.1f);
				if (info.listPlusWin [i] != 0f) {
					
					AudioManger.Instance.PlaySound (AudioManger.SoundName.UI_Task_Suc);
				} else {
					AudioManger.Instance.PlaySound (AudioManger.SoundName.UI_Task_Unsuc);
				}
			}

			AudioManger.Instance.PlaySound (AudioManger.SoundName.UI_Task_End);
			//3、金币
			yield return new WaitForSeconds (0.2f);
			nodeGold.SetActive (true);
			nodeGold.transform.DOBlendableLocalMoveBy (new Vector2 (0, 100f), 0.3f);
			yield return new WaitForSeconds (1.0f);

			//4、排名动画
			GameObject meGO = null;
			// The ranking step runs when the player was already on the board and the new rank is
			// at or above the old row, or when the player was not on the board and the new rank is
			// within the top ten.
			if (lastPlayerIndex != -1 && playerIndex <= lastPlayerIndex || lastPlayerIndex == -1 && playerIndex <= 9) {
				//1、Item上升>改变层级
				playerContent.transform.DOBlendableLocalMoveBy (new Vector2 (130 * (7 - playerIndex - enterPlayerIndex), 0f), 1f);
				yield return new WaitForSeconds (0.5f);

				textScoreWin.gameObject.SetActive (false);
				nodeGold.SetActive (false);

				//2、临时Item序列下降排名加升一位
				for (int i = 0; i < listPlayerTempItems.Count; i++) {
					yield return new WaitForSeconds (0.1f);
					listPlayerTempItems [i].SetActive (true);
					Tween tween = listPlayerTempItems [i].transform.DOBlendableLocalMoveBy (new Vector2 (0, 200f), 0.3f);
				}

				effectGuangyunXZ.SetActive (true);
				effectGuangyunSG.SetActive (true);
				yield return new WaitForSeconds (0.5f);

				//插入我到临时里，我先放在最后位置，在播放动画
				GameObject playerTemp = panel.transform.Find ("PlayerTemp").gameObject;
				// Clones the row at tempIndex so the player row has the same layout. It is placed
				// 150 above the strip and starts at scale 0 before popping to 3 and then settling
				// at 1.
				meGO = Instantiate (listPlayerTempItems [tempIndex]);
				meGO.transform.parent = playerTemp.transform;
				meGO.transform.localPosition = new Vector2 (listPlayerTempItems [tempIndex].transform.localPosition.x, listPlayerTempItems [1].transform.localPosition.y + 150f);
				//设置我的信息
				meGO.transform.localScale = new Vector2 (0, 0);
				Text meScore = meGO.transform.Find ("TextScore").GetComponent<Text>();
				Text meName = meGO.transform.Find ("TextName").GetComponent<Text>();
				Text meRanking = meGO.transform.Find ("TextRanking").GetComponent<Text>();
				Image meIcon = meGO.transform.Find ("ImageIcon").GetComponent<Image>();
				meIcon.sprite = ImageLoad.Instance.NewSprite ("Item/iconzj0"+RoleModel.Instance.CurRoleId);
				meName.text = "我";
				meScore.gameObject.SetActive (false);
				meName.gameObject.SetActive (false);
				meRanking.gameObject.SetActive (false);

				meGO.transform.DOScale (new Vector2 (3, 3), 0.3f);
				yield return new WaitForSeconds (0.3f);

				meGO.transform.DOScale (new Vector2 (1, 1), 0.1f);
				yield return new WaitForSeconds (1f);
				AudioManger.Instance.PlaySound (AudioManger.SoundName.UI_ListUpdate);

				// The player row and the row it displaces both drop 150 together, so the player
				// takes that row's slot.
				meGO.transform.DOBlendableLocalMoveBy (new Vector2 (0, -150f), 0.3f);
				listPlayerTempItems [tempIndex].transform.DOBlendableLocalMoveBy (new Vector2 (0, -150f), 0.3f);

				yield return new WaitForSeconds (0.3f);
				// The displaced opponent moves to the last slot, and the previous last row is
				// hidden. Its rank rises by one: at playerIndex 4 it held rank 5 and now shows 6.
				if (playerIndex != 9) {
					//这里先放在了最后一个位置
					listPlayerTempItems [tempIndex].transform.localPosition = listPlayerTempItems [listPlayerTempItems.Count - 1].transform.localPosition;
					Text text = listPlayerTempItems [tempIndex].transform.Find ("TextRanking").GetComponent<Text>();
					text.text = (playerIndex + 2).ToString ();
					listPlayerTempItems [listPlayerTempItems.Count - 1].SetActive (false);
				} else {
					// At rank 9 the displaced opponent leaves the top ten, so it is only hidden.
					listPlayerTempItems [tempIndex].SetActive (false);
				}
			}

			//5、获胜统计界面光圈动画
			StartCoroutine (DoHuangGuang ());

			//排名变化
			if (lastPlayerIndex != -1 && playerIndex <= lastPlayerIndex || lastPlayerIndex == -1 && playerIndex <= 9) {
				// The strip rows slide out 0.1 s apart. The player row leaves just before the row
				// at tempIndex, which keeps the visual order.
				for (int i = 0; i < listPlayerTempItems.Count; i++) {
					yield return new WaitForSeconds (0.1f);
					if (i == tempIndex) {
						StartCoroutine (DoOut (meGO));
						yield return new WaitForSeconds (0.1f);
					}
					StartCoroutine(DoOut (listPlayerTempItems [i]));
				}
				// Must run after the loop has started the player row's exit, because it clones
				// meGO into the board.
				SetPlayerContext (meGO, playerIndex);
			}
		

			yield return new WaitForSeconds (1f);
			//显示统计界面按钮
			ShowRewardPanel();
		}

		/// <summary>
		/// 玩家上升进去Content内
		/// </summary>
		/// <param name="go">Go.</param>
		/// <param name="index">Index.</param>
		private void SetPlayerContext(GameObject go, int index){
			// Inserts a copy of the player row at sibling position index, then turns all its
			// children back on, because score, name and ranking were hidden during the animation.
			GameObject goTemp = GameObjectExtendUtil.AddChildToParent (playerContent, Instantiate (go));
			goTemp.transform.SetSiblingIndex (index);
			int count = goTemp.transform.childCount;
			for (int i = 0; i < count; i++) {
				goTemp.transform.GetChild (i).gameObject.SetActive (true);
			}
			// Insertion shifts the player's old row from lastPlayerIndex to lastPlayerIndex + 1,
			// which is the row hidden here. A player who was not on the board pushes out the last
			// row instead.
			if (lastPlayerIndex >= 0) {
				playerContent.transform.GetChild (lastPlayerIndex + 1).gameObject.SetActive (false);
			} else {
				playerContent.transform.GetChild (playerContent.transform.childCount - 1).gameObject.SetActive (false);
			}
			listPlayerItems.Clear();
			listPlayerItems = new List<GameObject>();
			//重新设置信息
			for (int i = 0; i < playerContent.transform.childCount; i++) {
				
				listPlayerItems.Add (playerContent.GetChilds () [i]);
				bool isMe = false;
				int score = -1;
				if (i == index) {
					isMe = true;
					score = info.score;
				}
				int countIndex = i;
				// Rows after the player's old row count one lower, because the hidden old row
				// takes a position. For example, with an old row of 5 and a new rank of 2, child 7
				// is numbered 6.
				if (i > lastPlayerIndex && lastPlayerIndex != -1) {
					countIndex = countIndex - 1;
				}
				setItemInfo (listPlayerItems [i], countIndex, isMe, score);
			}
		}



		/// <summary>
		/// 获胜统计界面光圈动画
		/// </summary>
		IEnumerator DoHuangGuang(){
			// Plays the closing sound and light effect, then shows the score and gold again 0.3 s
			// later, above the effect thanks to order 7.
			AudioManger.Instance.PlaySound (AudioManger.SoundName.UI_PassLast);
			effectHuangguang.SetActive (true);
			UIDepth uiDepth = textScoreWin.GetComponent<UIDepth>();
			uiDepth.setOrder(7);
			yield return new WaitForSeconds (0.3f);
			textScoreWin.gameObject.SetActive (true);
			nodeGold.SetActive (true);
		}

		/// <summary>
		/// 临时进度条功下走
		/// </summary>
		IEnumerator DoOut(GameObject go){
			// Slides the object down 200 over 0.3 s and then hides it, which is how strip rows
			// leave.
			go.transform.DOBlendableLocalMoveBy (new Vector2(0,-200f), 0.3f);
			yield return new WaitForSeconds (0.3f);
			go.SetActive (false);
		}

		/// <summary>
		/// 刷新分数
		/// </summary>
		/// <param name="num">Number.</param>
		private void UpdateScore(float num){
			// Receives the int that the score tween is counting.
			textScoreWin.text = num.ToString ();
		}


		/// <summary>
		/// 显示奖励面板
		/// </summary>
		private void ShowRewardPanel(){
			// Turns off the effects and the score text before GameUIControl opens the reward
			// panel.
			StopCoroutine ("DoWinAnimation");
			effectHuangguang.SetActive (false);
			effectGuangyunXZ.SetActive (false);
			effectGuangyunSG.SetActive (false);
			textScoreWin.gameObject.SetActive (false);
			//最后显示 或者背景变暗
			GameUIControl.Instance.showRewardPanel (true);
		}

	}
}
