/*
 * Bindable detail data for the chosen account skill, filled by AccountSkillModel.GetContext and
 * read by AccountSkillContext.ClickUpGradeBtn. Three values drive the upgrade checks there: lvl at
 * 100 blocks upgrading, needAccountLevel is compared with the account level, and cost is the gold
 * taken per upgrade. id is a plain unbound field and is the key under which the next level is
 * saved.
 */
using Slash.Unity.DataBind.Core.Data;
using UnityEngine;

namespace SolbeTro
{
    public class AccountSkillSelectedContext : Context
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

        private readonly Property<string> nameProperty = new Property<string>();

        public string name
        {
            get { return this.nameProperty.Value; }
            set { this.nameProperty.Value = value; }
        }

        private readonly Property<string> descProperty = new Property<string>();

        public string desc
        {
            get { return this.descProperty.Value; }
            set { this.descProperty.Value = value; }
        }

        private readonly Property<int> costProperty = new Property<int>();

        public int cost
        {
            get { return this.costProperty.Value; }
            set { this.costProperty.Value = value; }
        }

        /// <summary>
        /// The model sets this false at level 100 or above. The upgrade click checks lvl directly
        /// rather than this flag.
        /// </summary>
        private readonly Property<bool> canUpProperty = new Property<bool>();

        public bool canUp
        {
            get { return this.canUpProperty.Value; }
            set { this.canUpProperty.Value = value; }
        }

        private readonly Property<int> needAccountLevelProperty = new Property<int>();

        public int needAccountLevel
        {
            get { return this.needAccountLevelProperty.Value; }
            set { this.needAccountLevelProperty.Value = value; }
        }
    }
}
