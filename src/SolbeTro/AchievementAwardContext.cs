/*
 * One reward slot of an achievement row, holding an item id as a string plus a bound icon and
 * count. AchievementItemMono converts the id to an int to look up the item's name and to grant the
 * count.
 */
using Slash.Unity.DataBind.Core.Data;
using UnityEngine;

namespace SolbeTro
{
    public class AchievementAwardContext : Context
    {
        public string id;

        public AchievementAwardContext()
        {
        }

        private readonly Property<Sprite> iconProperty = new Property<Sprite>();
        public Sprite icon
        {
            get
            {
                return this.iconProperty.Value;
            }
            set
            {
                this.iconProperty.Value = value;
            }
        }

        private readonly Property<int> countProperty = new Property<int>();
        public int count
        {
            get
            {
                return this.countProperty.Value;
            }
            set
            {
                this.countProperty.Value = value;
            }
        }
    }
}
