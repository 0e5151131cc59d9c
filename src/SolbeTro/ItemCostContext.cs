/*
 * Binds one cost entry for UI. Update takes a list of item id and count, fills Name, Count and
 * Icon from that item's config row, and keeps the callback. ToGo later runs that callback, so it
 * does something only after Update has supplied one.
 */
using CustomET;
using Slash.Unity.DataBind.Core.Data;
using System;
using System.Collections.Generic;
using UnityEngine;


namespace SolbeTro
{
    public class ItemCostContext : Context
    {
        private System.Action Act;

        private readonly Property<string> nameProperty = new Property<string>();
        private readonly Property<int> CountProperty = new Property<int>();
        private readonly Property<Sprite> IconProperty = new Property<Sprite>();

        public ItemCostContext()
        {
        }

        public override void Update(object obj, System.Action act)
        {
            // obj is read as [itemId, count], so [1001, 5] shows item 1001 with Count 5. Any other
            // type makes item null, and the next index access throws.
            var item = obj as List<int>;
            Act = act;
            Count = item[1];
            Name = Singleton<ConfigData>.Instance.ItemConfig[item[0]]["Name"];
            Icon = ImageLoad.Instance.NewSprite(Singleton<ConfigData>.Instance.ItemConfig[item[0]]["Icon"]);
        }

        public string Name
        {
            get { return nameProperty.Value; }
            set { nameProperty.Value = value; }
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
            // The null check makes ToGo do nothing before Update or when no callback was given.
            if(Act != null) Act();
        }
    }
}
