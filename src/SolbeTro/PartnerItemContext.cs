/*
 * Holds one partner's bound data on the partner screen. PartnerModel.InitContext creates each
 * instance, sets its identity, art, level and owned pieces, then calls UpdateLevel to load the
 * next level's costs and bonus texts. UpLevel checks gold first, then pieces. It either upgrades
 * directly, offers to cover a piece shortfall with general partner pieces through PayXPieceUp, or
 * shows a message. Both upgrade paths end in SaveUp, which persists through PartnerModel and
 * refreshes this entry.
 */
using System.Collections.Generic;
using UnityEngine;
using Slash.Unity.DataBind.Core.Data;
using System;
using CustomET;


namespace SolbeTro
{
    /// <summary>
    /// 伙伴项 Context
    /// </summary>
    public class PartnerItemContext : Context
    {
        #region Properties

        /// <summary>
        /// 索引
        /// </summary>
        public int Index;
        /// <summary>
        /// 道具ID
        /// </summary>
        public int Id;
        /// <summary>
        /// 碎片ID
        /// </summary>
        public int PieceId;
        /// <summary>
        /// 特征
        /// </summary>
        public int Trait;

        private readonly Property<string> nameProperty = new Property<string>();
        /// <summary>
        /// 名字
        /// </summary>
        public string Name
        {
            get { return nameProperty.Value; }
            set
            {
                nameProperty.Value = value;
            }
        }

        private readonly Property<string> modelProperty = new Property<string>();
        /// <summary>
        /// 模型
        /// </summary>
        public string Model
        {
            get { return modelProperty.Value; }
            set
            {
                modelProperty.Value = value;
            }
        }


        private readonly Property<int> levelProperty = new Property<int>();
        /// <summary>
        /// 等级
        /// </summary>
        public int Level
        {
            get { return levelProperty.Value; }
            set
            {
                levelProperty.Value = value;
                // Only turns IsOpen on; setting Level to 0 leaves IsOpen as it was, so InitContext
                // also sets IsOpen explicitly.
                if (value > 0)
                {
                    IsOpen = true;
                }
            }
        }

        private readonly Property<Sprite> iconImgProperty = new Property<Sprite>();
        /// <summary>
        /// 头像
        /// </summary>
        public Sprite IconImg
        {
            get { return iconImgProperty.Value; }
            set
            {
                iconImgProperty.Value = value;
            }
        }

        private readonly Property<Sprite> bgImgProperty = new Property<Sprite>();
        /// <summary>
        /// 背景
        /// </summary>
        public Sprite BgImg
        {
            get { return bgImgProperty.Value; }
            set
            {
                bgImgProperty.Value = value;
            }
        }

        private readonly Property<Sprite> pieceImgProperty = new Property<Sprite>();
        /// <summary>
        /// 碎片头像
        /// </summary>
        public Sprite PieceImg
        {
            get { return pieceImgProperty.Value; }
            set
            {
                pieceImgProperty.Value = value;
            }
        }

        private readonly Property<bool> isOpenProperty = new Property<bool>();
        /// <summary>
        /// 已解锁
        /// </summary> 
        public bool IsOpen
        {
            get { return isOpenProperty.Value; }
            set
            {
                // Changing IsOpen also switches the button label between the unlock and upgrade
                // wording.
                BtnText = value ? "升级" : "解锁";
                isOpenProperty.Value = value;
            }
        }

        private readonly Property<bool> isCheckProperty = new Property<bool>();
        private readonly Property<string> btnTextProperty = new Property<string>();
        /// <summary>
        /// 按钮文本
        /// </summary>
        public string BtnText
        {
            get { return btnTextProperty.Value; }
            set
            {
                btnTextProperty.Value = value;
            }
        }

        private readonly Property<int> pieceCountProperty = new Property<int>();
        /// <summary>
        /// 碎片总数
        /// </summary>
        public int PieceTotal
        {
            // PieceTotal is the number of pieces owned, loaded from the ItemCount table.
            // PieceCount below is the number the next level needs. Each one wraps the field that
            // bears its own name.
            get { return pieceTotalProperty.Value; }
            set
            {
                pieceTotalProperty.Value = value;
            }
        }

        private readonly Property<int> pieceTotalProperty = new Property<int>();
        /// <summary>
        /// 所需碎片数
        /// </summary>
        public int PieceCount
        {
            get { return pieceCountProperty.Value; }
            set
            {
                pieceCountProperty.Value = value;
            }
        }



        private readonly Property<int> goldCountProperty = new Property<int>();
        /// <summary>
        /// 金币数
        /// </summary>
        public int GoldCount
        {
            get { return goldCountProperty.Value; }
            set
            {
                goldCountProperty.Value = value;
            }
        }
        private readonly Property<string> gift1Property = new Property<string>();
        /// <summary>
        /// 加成描述
        /// </summary>
        public string Gift1
        {
            get { return gift1Property.Value; }
            set
            {
                gift1Property.Value = value;
            }
        }
        private readonly Property<string> gift2Property = new Property<string>();
        /// <summary>
        /// 加成描述
        /// </summary>
        public string Gift2
        {
            get { return gift2Property.Value; }
            set
            {
                gift2Property.Value = value;
            }
        }
        private readonly Property<string> gift3Property = new Property<string>();
        /// <summary>
        /// 加成描述
        /// </summary>
        public string Gift3
        {
            get { return gift3Property.Value; }
            set
            {
                gift3Property.Value = value;
            }
        }

        #endregion

        #region
        public override void Init()
        {
            base.Init();
        }

        public void UpdateLevel()
        {
            // Index is 1-based and keys rows as Index * 100 + Level, so partner 2 at level 3 reads
            // row 203. The row holds the cost of the next upgrade.
            Dictionary<string, string> dic = Singleton<PartnerModel>.Instance.PartnerLevelData[Index * 100 + Level];
            PieceCount = ExtensionTool.ToInt(dic["PieceCount"]);
            GoldCount = ExtensionTool.ToInt(dic["GoldCount"]);
            Gift1 = Singleton<PartnerModel>.Instance.GetGiftDec(1, dic);
            Gift2 = Singleton<PartnerModel>.Instance.GetGiftDec(2, dic);
            Gift3 = Singleton<PartnerModel>.Instance.GetGiftDec(3, dic);
        }

        public void SelectPartner()
        {
            // Assigns only when the id differs, so an unchanged selection writes nothing.
            if (MonoSingletonBase<ContextMgr>.Instance.UI.Partner != Id)
                MonoSingletonBase<ContextMgr>.Instance.UI.Partner = Id;
        } 

        public void UpLevel()
        {
            // Gold is checked before pieces; a gold shortfall opens the gold top-up pack with
            // UpLevel as the callback.
            if (MonoSingletonBase<ContextMgr>.Instance.UI.Gold < GoldCount)
            {
                Singleton<PayControl>.Instance.ShowGiftPackResource_Type4(1, UpLevel);
            }
            else if (PieceTotal < PieceCount)
            {
                // The missing pieces are converted into an amount of general partner pieces
                // through NeedXPiece and compared with the player's pool.
                int needCount = Singleton<DressModel>.Instance.NeedXPiece(Trait, PieceCount - PieceTotal);
                if (needCount <= MonoSingletonBase<ContextMgr>.Instance.UI.PartnerPieceCount)
                {
                    // Opens a confirm window; PayXPieceUp runs only through this callback.
                    MonoSingletonBase<WinManager>.Instance.OpenWin(3, new List<int> { 120000, needCount }, PayXPieceUp);
                }
                else
                {
                    UIManager.Tip("碎片不足！");
                }
            }
            else
            {
                SaveUp(PieceCount);
            }
        }

        public void PayXPieceUp()
        {
            // Recomputes the conversion from the current values rather than reusing the amount
            // shown in the window.
            MonoSingletonBase<ContextMgr>.Instance.UI.PartnerPieceCount -= Singleton<DressModel>.Instance.NeedXPiece(Trait, PieceCount - PieceTotal);
            // Uses up all owned pieces: needing 10 with 7 owned, the 3 missing are paid from the
            // pool and SaveUp(7) leaves PieceTotal at 0.
            SaveUp(PieceTotal);
        }

        public void SaveUp(int piece)
        {
            // Saving first raises Level, so UpdateLevel then loads the row for the new level.
            Singleton<PartnerModel>.Instance.SavePartnerLevel(this, piece);
            UpdateLevel();
            Singleton<EventDispatcher>.Instance.Dispatch("ShowPartnerEffect", Id);
            // A first unlock also makes this partner the selected one.
            if (Level == 1)
            {
                MonoSingletonBase<ContextMgr>.Instance.UI.Partner = Id;
            } 
        }
        #endregion
    }
}
