/*
 * Data for the level select screen. LevelItemContext is one level's entry: plain fields hold its
 * task, monsters and suggested purchase, while each Data Bind Property behind a public accessor
 * holds a value that bound views read, and setting the accessor updates them. InitItems turns a
 * '|'-joined list of item ids into the Items collection, and ClickSuggestBtn hands the whole entry
 * to PayControl to show its suggested gift pack. SelectLevelInfo is a small record of a level's
 * id, type and name.
 */
using System;
using Slash.Unity.DataBind.Core.Data;
using Slash.Unity.DataBind.Core.Presentation;
using UnityEngine;
using CustomET;

namespace SolbeTro
{
    public class SelectLevelInfo
    {
        public int Id = 0;
        public int type = 0;
        public string name;
    }
    public class LevelItemContext : Context
    {
        public int Id = 0;
        public int Part = 0;

        public int TaskType = 0;
        public int TaskScore = 0;
        public string NpcInfo;
        public string Monster1 = null;
        public string Monster2 = null;
        public string Monster3 = null;
        public int SuggestGiftPackId = 0;
        public int SuggestItemId = 0;
        public string SuggestToPage = null;

        /// <summary>
        /// Each Property backs the accessor of the same name below; only its Value changes, and
        /// readonly keeps the holder that bindings use from being replaced.
        /// </summary>
        readonly Property<string> taskDescProperty = new Property<string>();
        readonly Property<int> taskCountProperty = new Property<int>();
        readonly Property<int> powerProperty = new Property<int>();
        readonly Property<int> levelProperty = new Property<int>();
        readonly Property<int> typeProperty = new Property<int>();
        readonly Property<Sprite> iconImgProperty = new Property<Sprite>();
        readonly Property<bool> isOpenProperty = new Property<bool>();

        /// <summary>
        /// InitItems clears and refills this one collection rather than replacing it, so whatever
        /// holds Items sees the new list.
        /// </summary>
        readonly Collection<ItemContext> items = new Collection<ItemContext>();

        readonly Property<bool> isUseSuggestProperty = new Property<bool>();
        readonly Property<Sprite> suggestIconProperty = new Property<Sprite>();
        readonly Property<float> buyCostProperty = new Property<float>();
        readonly Property<bool> isDisplayBuyCostProperty = new Property<bool>();

        public string TaskDesc { get { return this.taskDescProperty.Value; } set { this.taskDescProperty.Value = value; } }
        public int TaskCount { get { return this.taskCountProperty.Value; } set { this.taskCountProperty.Value = value; } }
        public int Power { get { return this.powerProperty.Value; } set { this.powerProperty.Value = value; } }
        public int Level { get { return this.levelProperty.Value; } set { this.levelProperty.Value = value; } }
        public int type { get { return this.typeProperty.Value; } set { this.typeProperty.Value = value; } }
        public Sprite IconImg { get { return this.iconImgProperty.Value; } set { this.iconImgProperty.Value = value; } }

        public bool IsOpen { get { return this.isOpenProperty.Value; } set { this.isOpenProperty.Value = value; } }
        public Collection<ItemContext> Items { get { return this.items; } }

        public bool isUseSuggest { get { return this.isUseSuggestProperty.Value; } set { this.isUseSuggestProperty.Value = value; } }
        public Sprite suggestIcon { get { return this.suggestIconProperty.Value; } set { this.suggestIconProperty.Value = value; } }
        public float buyCost { get { return this.buyCostProperty.Value; } set { this.buyCostProperty.Value = value; } }
        public bool isDisplayBuyCost { get { return this.isDisplayBuyCostProperty.Value; } set { this.isDisplayBuyCostProperty.Value = value; } }
        public void InitItems(string DropRewards)
        {
            // "101|102" gives two parts; an empty text gives one empty part, which ToInt reads as
            // 0, so Items then holds a single ItemContext for id 0.
            string[] dropInfos = DropRewards.Split('|');
            // Clearing first drops the entries left by an earlier call.
            this.Items.Clear();
            for (int i = 0; i < dropInfos.Length; i++)
            {
                // Each non-empty part must be an integer in invariant format, or int.Parse throws.
                ItemContext item = new ItemContext(CustomET.ExtensionTool.ToInt(dropInfos[i]));
                this.Items.Add(item);
            }
        }

        public void ClickSuggestBtn()
        {
            // The whole entry is passed to PayControl, not only its ids.
            Singleton<PayControl>.Instance.ShowGiftPackSuggest_Type4(this);
        }
    }
}
