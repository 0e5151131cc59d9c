/*
 * One skill slot in the account skill panel, exposing its icon, saved level and upgradability as
 * bindable properties. The plain id field is not bound and tells which skill the slot shows.
 */
using Slash.Unity.DataBind.Core.Data;
using UnityEngine;

namespace SolbeTro
{
    public class AccountSkillItemContext : Context
    {
        public int id;
        private readonly Property<Sprite> iconProperty = new Property<Sprite>();

        public Sprite icon
        {
            get { return this.iconProperty.Value; }
            set { this.iconProperty.Value = value; }
        }

        private readonly Property<int> lvlProperty = new Property<int>();

        public int lvl
        {
            get { return this.lvlProperty.Value; }
            set { this.lvlProperty.Value = value; }
        }

        private readonly Property<bool> canUpProperty = new Property<bool>();

        public bool canUp
        {
            get { return this.canUpProperty.Value; }
            set { this.canUpProperty.Value = value; }
        }
    }
}
