/*
 * Bindable state of one dress piece in the dress screen, with actions to wear it, remove it and
 * level it up. Wearing and removing go through RoleModel.SaveRoleDress and then refresh the dress
 * screen. UpLevel checks gold first, then pieces; a piece shortfall can be covered from the shared
 * DressPieceCount pool through a confirm window whose callback is PayXPieceUp, and both paths end
 * in SaveUp.
 */
using System.Collections.Generic;
using Slash.Unity.DataBind.Core.Presentation;
using Slash.Unity.DataBind.Foundation.Providers;
using Slash.Unity.DataBind.Core.Data;
using UnityEngine;


namespace SolbeTro
{
    public class DressItemContext : Context
    {
        public int Id;
        public string model;
        /// <summary>
        /// Part slot passed to UpdateDressList when the piece is worn.
        /// </summary>
        public int partType;

        readonly Property<bool> haveProperty = new Property<bool>();
        readonly Property<string> nameProperty = new Property<string>();
        readonly Property<string> decProperty = new Property<string>();
        readonly Property<string> decAddProperty = new Property<string>();
        readonly Property<int> levelProperty = new Property<int>();
        readonly Property<Sprite> skillImgProperty = new Property<Sprite>();
        readonly Property<Sprite> traitImgProperty = new Property<Sprite>();
        readonly Property<bool> isDressProperty = new Property<bool>();
        readonly Property<bool> isOpenProperty = new Property<bool>();
        readonly Property<int> pieceCountProperty = new Property<int>();
        readonly Property<int> payPieceProperty = new Property<int>();
        readonly Property<int> payGoldProperty = new Property<int>();

        readonly Property<int> traitProperty = new Property<int>();
        readonly Property<int> typeProperty = new Property<int>();

        public DressItemContext()
        {

        }

        public override void Init()
        {
            base.Init();
        }

        public bool Have
        {
            get { return this.haveProperty.Value; }
            set { this.haveProperty.Value = value; }
        }

        public string Name
        {
            get { return this.nameProperty.Value; }
            set { this.nameProperty.Value = value; }
        }

        public string dec
        {
            get { return this.decProperty.Value; }
            set { this.decProperty.Value = value; }
        }
        
        public string decAdd
        {
            get { return this.decAddProperty.Value; }
            set { this.decAddProperty.Value = value; }
        }

        public int Level
        {
            get { return this.levelProperty.Value; }
            set { this.levelProperty.Value = value; }
        }

        public Sprite SkillImg
        {
            get { return this.skillImgProperty.Value; }
            set { this.skillImgProperty.Value = value; }
        }

        public Sprite TraitImg
        {
            get { return this.traitImgProperty.Value; }
            set { this.traitImgProperty.Value = value; }
        }

        public bool isDress
        {
            get { return this.isDressProperty.Value; }
            set { this.isDressProperty.Value = value; }
        }
        public bool isOpen
        {
            get { return this.isOpenProperty.Value; }
            set { this.isOpenProperty.Value = value; }
        }

        public int pieceCount
        {
            get { return this.pieceCountProperty.Value; }
            set { this.pieceCountProperty.Value = value; }
        }
        public int payPiece
        {
            get { return this.payPieceProperty.Value; }
            set { this.payPieceProperty.Value = value; }
        }
        public int payGold
        {
            get { return this.payGoldProperty.Value; }
            set { this.payGoldProperty.Value = value; }
        }
        public int trait
        {
            get { return this.traitProperty.Value; }
            set { this.traitProperty.Value = value; }
        }
        public int type
        {
            get { return this.typeProperty.Value; }
            set { this.typeProperty.Value = value; }
        }

        /// <summary>
        /// Does nothing for unowned pieces. The dress state is saved before the list for partType
        /// is refreshed, and isDress is set last.
        /// </summary>
        public void TapDressItem()
        {
            if (!Have)
            {
                return;
            }
            ContextMgr.Instance.Dress.CloseItemWin();
            RoleModel.Instance.SaveRoleDress(this, true);
            ContextMgr.Instance.Dress.UpdateDressList(partType);
            isDress = true;
        }
        /// <summary>
        /// Counterpart of TapDressItem, but refreshes the worn list instead of one part's list.
        /// </summary>
        public void TapUnDressItem()
        {
            if (!Have)
            {
                return;
            }
            ContextMgr.Instance.Dress.CloseItemWin();
            RoleModel.Instance.SaveRoleDress(this, false);
            ContextMgr.Instance.Dress.UpdateWearList();

            isDress = false;
        }

        public void UpLevel()
        {
            // Gold is checked before pieces; a short balance opens the purchase prompt for item 1,
            // with UpLevel passed as the callback.
            if (ContextMgr.Instance.UI.Gold < payGold)
            {
                PayControl.Instance.ShowGiftPackResource_Type4(1, UpLevel);
                return;
            }
            if (pieceCount < payPiece)
            {
                // Converts the shortfall into a pool cost, e.g. payPiece 10 and pieceCount 6 ask
                // NeedXPiece for 4 pieces of this trait. If the pool covers it, the PieceToUp
                // window opens with item 110000 and that cost; otherwise only a tip is shown.
                var need = DressModel.Instance.NeedXPiece(trait, (payPiece - pieceCount));
                if (need <= ContextMgr.Instance.UI.DressPieceCount)
                {
                    var list = new List<int>() { 110000, need };
                    WinManager.Instance.OpenWin(WinType.PieceToUp, list, PayXPieceUp);
                }
                else
                {
                    UIManager.Tip("碎片不足！");
                }

                return;
            }
            SaveUp(payPiece);
        }

        public void PayXPieceUp()
        {
            // Recomputes the cost at call time from the current payPiece and pieceCount, then
            // spends only the owned pieces, since the rest came from the pool.
            ContextMgr.Instance.UI.DressPieceCount -= DressModel.Instance.NeedXPiece(trait, (payPiece - pieceCount));
            SaveUp(pieceCount);
        }

        public void SaveUp(int piece)
        {
            DressModel.Instance.SaveDressLevel(this, piece);
            EventDispatcher.Instance.Dispatch("ShowEffect");
            // When Level is 1 after saving, the piece is worn automatically, still subject to the
            // Have check in TapDressItem.
            if (Level == 1)
            {
                TapDressItem();
            }
        }
    }
}
