/*
 * Binds the conversion of one item into pieces. Update reads the item's name, Type and Trait, asks
 * DressModel how many pieces one such item yields for that Trait, and shows the name and icon of
 * the piece item tied to its Type. Type2PieceDic links each column type to the piece item whose
 * config row supplies those fields. ToGo switches page by the stored Type and leaves popups open.
 */
using CustomET;
using Slash.Unity.DataBind.Core.Data;
using System;
using System.Collections.Generic;
using UnityEngine;


namespace SolbeTro
{
    public class ItemToPieceContext : Context
    {
        private readonly Property<string> nameProperty = new Property<string>();
        private readonly Property<string> NamePieceProperty = new Property<string>();
        private readonly Property<int> CountProperty = new Property<int>();
        private readonly Property<Sprite> IconProperty = new Property<Sprite>();
        private int type;
        private int trait;
        /// <summary>
        /// Only DRESS and PARTNER have entries. Update indexes the dictionary directly, so any
        /// other Type throws KeyNotFoundException.
        /// </summary>
        private Dictionary<int, int> Type2PieceDic;

        public ItemToPieceContext()
        {
            Type2PieceDic = new Dictionary<int, int> {
                {(int)ColumnType.DRESS, 110000 },
                {(int)ColumnType.PARTNER,120000 },
            };
        }

        public override void Update(object obj, Action act)
        {
            // Going through ToString lets obj arrive either as a boxed number or as a string.
            int itemId = obj.ToString().ToInt();
            Name = Singleton<ConfigData>.Instance.ItemConfig[itemId]["Name"];
            type = Singleton<ConfigData>.Instance.ItemConfig[itemId]["Type"].ToInt();
            trait = Singleton<ConfigData>.Instance.ItemConfig[itemId]["Trait"].ToInt();
            // The second argument is 1, so Count is the yield for a single item of this Trait.
            Count = Singleton<DressModel>.Instance.ItemToXPiece(trait, 1);
            NamePiece = Singleton<ConfigData>.Instance.ItemConfig[Type2PieceDic[type]]["Name"];
            Icon = ImageLoad.Instance.NewSprite(Singleton<ConfigData>.Instance.ItemConfig[Type2PieceDic[type]]["Icon"]);
        }

        public string Name
        {
            get { return nameProperty.Value; }
            set { nameProperty.Value = value; }
        }

        public string NamePiece
        {
            get { return NamePieceProperty.Value; }
            set { NamePieceProperty.Value = value; }
        }

        public int Count
        {
            get { return CountProperty.Value; }
            set { CountProperty.Value = value; }
        }

        public Sprite Icon
        {
            get { return IconProperty.Value; }
            set { IconProperty.Value = value; }
        }

        public void ToGo()
        {
            if (type == (int)ColumnType.DRESS) MonoSingletonBase<UIManager>.Instance.SetPage("DressUI");
            else if (type == (int)ColumnType.PARTNER) MonoSingletonBase<UIManager>.Instance.SetPage("PartnerUI");
        }
    }
}
