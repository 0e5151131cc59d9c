/*
 * Builds a data-bound view of one item from its ItemConfig row: a name colored by quality, an icon
 * sprite and a background sprite chosen by the item's Trait. Each value sits in a Property field,
 * so UI bound to Name, Icon or Bg follows changes.
 */
using CustomET;
using Slash.Unity.DataBind.Core.Data;
using UnityEngine;


namespace SolbeTro
{

    public class ItemContext : Context
    {
        public int ItemId;
        private readonly Property<string> nameProperty = new Property<string>();
        private readonly Property<Sprite> iconProperty = new Property<Sprite>();
        private readonly Property<Sprite> bgProperty = new Property<Sprite>();

        public ItemContext(int itemId)
        {
            var config = Singleton<ConfigData>.Instance.ItemConfig[itemId];
            ItemId = itemId;
            Name = TextQuality.SetTextColor(config["Name"], (QualityType)config["Trait"].ToInt());
            Icon = ImageLoad.Instance.NewSprite(config["Icon"]);
            // The background path is "Dress/box0" plus a digit. Trait 0 maps to 6 and any other
            // Trait t maps to t+1, so Trait 2 gives "Dress/box03".
            Bg = ImageLoad.Instance.NewSprite("Dress/box0" + (config["Trait"].ToInt() == 0 ? 6 : config["Trait"].ToInt() + 1));

        }

        public string Name
        {
            get { return nameProperty.Value; }
            set { nameProperty.Value = value; }
        }

        public Sprite Icon
        {
            get { return iconProperty.Value; }
            set { iconProperty.Value = value; }
        }

        public Sprite Bg
        {
            get { return bgProperty.Value; }
            set { bgProperty.Value = value; }
        }
    }
}
