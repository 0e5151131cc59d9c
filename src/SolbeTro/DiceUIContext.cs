/*
 * Bindable state of the dice entry screen, with a name, a child level item and a level item list.
 * ToPartner and ToDress switch the UIManager page by name to the partner or dress dice screen.
 */
using Slash.Unity.DataBind.Core.Presentation;
using Slash.Unity.DataBind.Core.Data;
using UnityEngine;

namespace SolbeTro
{
    public class DiceUIContext : Context
    {
        readonly Property<string> nameProperty = new Property<string>();
        readonly Property<LevelItemContext> childProperty = new Property<LevelItemContext>();
        readonly Collection<LevelItemContext> itemList = new Collection<LevelItemContext>();

        public DiceUIContext()
        {
        }

        public string Name
        {
            get { return this.nameProperty.Value; }
            set { this.nameProperty.Value = value; }
        }

        public LevelItemContext Child
        {
            get { return this.childProperty.Value; }
            set { this.childProperty.Value = value; }
        }

        public Collection<LevelItemContext> ItemList
        {
            get
            {
                return this.itemList;
            }
        }
        public void ToPartner()
        {
            UIManager.Instance.SetPage("PartnerDiceUI");
        }
        public void ToDress()
        {
            UIManager.Instance.SetPage("DressDiceUI");
        }
    }
}
