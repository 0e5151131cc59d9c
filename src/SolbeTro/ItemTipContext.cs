/*
 * Binds a tip for one item. Update parses the item id from obj's string form and reads the item's
 * Type, Name and Icon from its config row. ToGo uses the stored Type to switch to the dress or
 * partner page and then closes the popup, so it depends on Update having run.
 */
using CustomET;
using Slash.Unity.DataBind.Core.Data;
using UnityEngine;


namespace SolbeTro
{

    public class ItemTipContext : Context
    {
        private readonly Property<string> nameProperty = new Property<string>();
        private readonly Property<Sprite> IconProperty = new Property<Sprite>();
        /// <summary>
        /// Holds the column type from config, which ToGo compares with ColumnType values.
        /// </summary>
        private int type;
        public ItemTipContext()
        {
        }

        public override void Update(object obj)
        {
            int itemId = obj.ToString().ToInt();
            type = Singleton<ConfigData>.Instance.ItemConfig[itemId]["Type"].ToInt();
            Name = Singleton<ConfigData>.Instance.ItemConfig[itemId]["Name"];
            Icon = ImageLoad.Instance.NewSprite(Singleton<ConfigData>.Instance.ItemConfig[itemId]["Icon"]);
        }

        public string Name
        {
            get { return nameProperty.Value; }
            set { nameProperty.Value = value; }
        }

        public Sprite Icon
        {
            get { return IconProperty.Value; }
            set { IconProperty.Value = value; }
        }

        public void ToGo()
        {
            if(type == (int)ColumnType.DRESS) MonoSingletonBase<UIManager>.Instance.SetPage("DressUI");
            else if (type == (int)ColumnType.PARTNER) MonoSingletonBase<UIManager>.Instance.SetPage("PartnerUI");
            // The popup closes for every type, even when neither page matched.
            MonoSingletonBase<PopWinManager>.Instance.ClosePopup();
        }
    }
}
