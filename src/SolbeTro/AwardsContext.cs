/*
 * Holds one gift item for data-bound UI: plain fields keep the item's id, count and icon id, and
 * bindable properties hold its icon, background and description. AwardsInfo is the plain copy of
 * the same data. ToAwardInfo goes from context to info, and ToAwardsContext goes back, loading the
 * sprites again from item config instead of carrying them across.
 */
namespace SolbeTro
{
    using Slash.Unity.DataBind.Core.Data;
    using UnityEngine;
    using CustomET;
    using Devdog.InventorySystem.UI;

    public class AwardsContext : Context
    {
        //礼品信息
        public int itemId;
        public int itemCount;
        public int itemIconId;


        private readonly Property<Sprite> itemIconProperty = new Property<Sprite>();
        private readonly Property<Sprite> backGroundProperty = new Property<Sprite>();
        private readonly Property<string> itemDescProperty = new Property<string>();
        public Sprite itemIcon
        {
            get { return this.itemIconProperty.Value; }
            set { this.itemIconProperty.Value = value; }
        }

        public Sprite backGround
        {
            get { return this.backGroundProperty.Value; }
            set { this.backGroundProperty.Value = value; }
        }

        public string itemDesc
        {
            get { return this.itemDescProperty.Value; }
            set { this.itemDescProperty.Value = value; }
        }

        public AwardsInfo ToAwardInfo()
        {
            // The sprites are not copied here; ToAwardsContext loads them again from config.
            return new AwardsInfo { itemId = this.itemId, itemCount = this.itemCount, itemIconId = this.itemIconId, itemDesc = this.itemDesc };
        }

    }

    public class AwardsInfo
    {
        public int itemId;
        public int itemCount;
        public int itemIconId;
        public string itemDesc;

        public Sprite backGround;

        public AwardsContext ToAwardsContext()
        {
            AwardsContext ac = new AwardsContext();
            ac.itemId = itemId;
            ac.itemCount = itemCount;
            ac.itemIconId = itemIconId;
            // The icon is looked up by itemIconId, which can differ from itemId; the background
            // below uses itemId.
            ac.itemIcon = ImageLoad.Instance.NewSprite(Singleton<ConfigData>.Instance.ItemConfig[itemIconId]["Icon"]);
            ac.itemDesc = itemDesc;

            int trait = Singleton<ConfigData>.Instance.ItemConfig[itemId]["Trait"].ToInt();
            // Trait picks the frame sprite: 0 maps to "Dress/box06" and any other value n maps to
            // "Dress/box0" + (n+1), so Trait 2 gives "Dress/box03".
            ac.backGround = ImageLoad.Instance.NewSprite("Dress/box0" + (trait == 0 ? 6 : trait + 1));
            return ac;
        }
    }
}
