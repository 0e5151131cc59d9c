/*
 * Data-bind context for the outfit screen, holding the bound values for the part grid, the worn
 * pieces, the item popup and the suit bonus. The constructor registers it as
 * ContextMgr.Instance.Dress, where DressModel reads SuitType and pushes updates. UpdateDressList
 * fills the grid for one part and then calls UpdateWearList, so every grid refresh also recomputes
 * the suit. Hiding the screen or switching role calls BackDressWears, which reverts worn pieces to
 * the saved ones.
 */
using UnityEngine;
using Slash.Unity.DataBind.Core.Data;
using System.Collections.Generic;
using Slash;
using CustomET;
using SolbeTro;

namespace SolbeTro
{
	public class DressUIContext : Context 
	{
		/// <summary>
		/// Part shown in the grid; starts at 1 and is changed by TapDress.
		/// </summary>
		public int CurPart = 1;

		private readonly Property<string> nameProperty = new Property<string>();
		private readonly Property<int> levelProperty = new Property<int>();
		private readonly Property<Sprite> skillImgProperty = new Property<Sprite> ();
		// open win
		private readonly Property<bool> itemWinProperty = new Property<bool>();
		private readonly Property<DressItemContext> itemContextProperty = new Property<DressItemContext>();
		// list
		private readonly Collection<DressItemContext> dressItems = new Collection<DressItemContext>();
		private readonly Collection<DressItemContext> dressWears = new Collection<DressItemContext>();

		//suit bonus
		private readonly Property<string> SuitTextProperty = new Property<string>();
		private readonly Property<int> SuitTypeProperty = new Property<int>();

		public DressUIContext()
		{
			ContextMgr.Instance.Dress = this;
		}

		public override void OnShow ()
		{
			base.OnShow ();
			UpdateDressList(CurPart);
		}

		public override void OnHide ()
		{
			base.OnHide ();
			Singleton<DressModel>.Instance.BackDressWears();
		}

		public void UpdateDressList(int part)
		{
			List<DressInfo> list = Singleton<DressModel>.Instance.GetDressByPart(part);
			dressItems.Clear();
			// The grid always has exactly 10 slots. Pieces past the tenth are left out, and empty
			// slots get Have=false placeholders.
			for (int i = 0; i < 10; ++i)
			{
				if (i < list.Count) {
					DressInfo info = list [i];
					dressItems.Add (getcontext (info));
				} else {
					dressItems.Add (new DressItemContext () {
						Have = false
					});
				}
			}
			UpdateWearList();
		}
		public void UpdateWearList() 
		{
			List<DressInfo> wearList = Singleton<DressModel>.Instance.GetWearDress(Singleton<RoleModel>.Instance.CurRoleId);
			dressWears.Clear();
			for (int i = 0; i < wearList.Count; ++i)
			{
				DressInfo info = wearList[i];
				dressWears.Add(getcontext( info));
			}

			//suit
			updateSuitType();
		}
		public void UpdateCurDress(DressInfo info)
		{
			// Replacing itemContext makes an open popup show the new level.
			itemContext = getcontext(info);
			//load list
			UpdateDressList(CurPart);
		}

		private DressItemContext getcontext(DressInfo info)
		{
			// Trait 0 uses box06, and trait t uses box0 followed by t+1. The dec text shows the
			// current bonus with level floored at 1, and decAdd shows the next level's value. For
			// example, init 5, upgrade 2 and level 1 give 5 and 7.
			return new DressItemContext()
			{
				Id = info.Id,
				Have = true,
				Name = info.name,
				Level = info.level,
				SkillImg = ImageLoad.Instance.NewSprite (info.icon),
				TraitImg = ImageLoad.Instance.NewSprite("Dress/box0" + (info.trait == 0 ? 6 : info.trait + 1)),
				isDress = info.isDress,
				isOpen = (info.level > 0),
				pieceCount = info.pieceCount,
				payPiece = info.payPiece,
				payGold = info.payGold,
                model = info.model,
                partType = info.partType,
                trait = info.trait,
                type = info.type,
                dec = string.Format(ConfigData.Instance.PropConfig[info.propType],
                string.Format("<size=19><color=#00FF12>{0}</color></size>", (info.propInit + Mathf.Max(info.level - 1, 0) * info.propUpgrade))),
				decAdd = (info.propInit + info.level * info.propUpgrade).ToString()
			};
		}

		//suit
		void updateSuitType()
		{
			// A suit needs at least 3 worn pieces, all with the same positive type; anything else
			// sets SuitType to 0.
			if (dressWears.Count < 3) 
			{
				SuitType = 0;
				return;
			}

			int type = dressWears[0].type;
			for (int i = 0; i < dressWears.Count; ++i)
			{
                if (dressWears[i].type <= 0 || dressWears[i].type != type)
                {
                    SuitType = 0;
                    return;
                }                
			}

            SuitType = type;
            // SuitText is written only when a suit is found, so it keeps its old text after
            // SuitType returns to 0.
            SuitText = ConfigData.Instance.PropConfig[SuitType];
		}

		// property or collection
		public Sprite SkillImg
		{
			get { return skillImgProperty.Value; }
			set { skillImgProperty.Value = value; }
		}

		public bool itemWin
		{
			get { return itemWinProperty.Value; }
			set { itemWinProperty.Value = value; }
		}

		public DressItemContext itemContext 
		{
			get { return itemContextProperty.Value; }
			set { itemContextProperty.Value = value; }
		}

		public Collection<DressItemContext> DressItems
		{
			get { return dressItems; }
		}

		public Collection<DressItemContext> DressWears
		{
			get { return dressWears; }
		}
        public int SuitType
		{
			get { return SuitTypeProperty.Value; }
			set { SuitTypeProperty.Value = value; }
		}
		public string SuitText
		{
			get { return SuitTextProperty.Value; }
			set { SuitTextProperty.Value = value; }
		}

		// 展板
		public void SelectLift()
		{
			//save 3wear
			Singleton<DressModel>.Instance.BackDressWears();

			// Reverts the current role's worn pieces before calling the main context's liftBtn,
			// then refreshes the grid and worn list.
			ContextMgr.Instance.Main.liftBtn();
			UpdateDressList(CurPart);
		}
		public void SelectRight()
		{
			//save 3wear
			Singleton<DressModel>.Instance.BackDressWears();

			ContextMgr.Instance.Main.rightBtn();
			UpdateDressList(CurPart);
		}
		public void TapWearDress(int index)
		{
		}

		// 网格
		public void TapDress(int index)
		{
			// The index is the part number, and it is kept so later refreshes show the same part.
			CurPart = index;
			UpdateDressList (index);
		}
		//tap item button to open
		public void TapItem(DressItemContext itemC)
		{
			// Stores the tapped item before setting the flag that opens the popup.
			itemContext = itemC;
			itemWin = true;
		}
		public void CloseItemWin()
		{
			itemWin = false;
		}
	}
}
