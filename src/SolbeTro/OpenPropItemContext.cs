/*
 * One purchasable pre-game prop, holding bindable display values plus the id and cost type that
 * drive buying. ClickBuyBtn charges gold or gems, updates the owned count saved under
 * OpenPropCount and asks OpenPropModel to rebuild. ClickCheckIsUsingBtn toggles whether the prop
 * is used and saves that choice. Replace lets an existing bound item take over another item's
 * values.
 */
using CustomET;
using System.Collections.Generic;
using Slash.Unity.DataBind.Core.Data;
using UnityEngine;

namespace SolbeTro
{
    public class OpenPropItemContext : Context
    {
        public int id;
        /// <summary>
        /// A value of 1 is charged against gold and 2 against gems. Any other value buys without
        /// charging.
        /// </summary>
        public int costType;

        private readonly Property<Sprite> iconProperty = new Property<Sprite>();

        public Sprite icon
        {
            get { return this.iconProperty.Value; }
            set { this.iconProperty.Value = value; }
        }

        private readonly Property<Sprite> backGroundProperty = new Property<Sprite>();

        public Sprite backGround
        {
            get { return this.backGroundProperty.Value; }
            set { this.backGroundProperty.Value = value; }
        }

        private readonly Property<Sprite> costIconProperty = new Property<Sprite>();

        public Sprite costIcon
        {
            get { return this.costIconProperty.Value; }
            set { this.costIconProperty.Value = value; }
        }

        private readonly Property<int> costCountProperty = new Property<int>();

        public int costCount
        {
            get { return this.costCountProperty.Value; }
            set { this.costCountProperty.Value = value; }
        }

        private readonly Property<bool> isSelectedProperty = new Property<bool>();

        public bool isSelected
        {
            get { return this.isSelectedProperty.Value; }
            set { this.isSelectedProperty.Value = value; }
        }

        private readonly Property<string> descProperty = new Property<string>();

        public string desc
        {
            get { return this.descProperty.Value; }
            set { this.descProperty.Value = value; }
        }

        private readonly Property<int> ownCountProperty = new Property<int>();

        public int ownCount
        {
            get { return this.ownCountProperty.Value; }
            set { this.ownCountProperty.Value = value; }
        }

        private readonly Property<bool> isShowToggleProperty = new Property<bool>();

        public bool isShowToggle
        {
            get { return this.isShowToggleProperty.Value; }
            set { this.isShowToggleProperty.Value = value; }
        }

        /// <summary>
        /// Copies every value from target onto source, so source keeps its bindings while showing
        /// target's data.
        /// </summary>
        public static void Replace(OpenPropItemContext source, OpenPropItemContext target)
        {
            source.icon = target.icon;
            source.costIcon = target.costIcon;
            source.costCount = target.costCount;
            source.isSelected = target.isSelected;
            source.desc = target.desc;
            source.ownCount = target.ownCount;
            source.id = target.id;
            source.costType = target.costType;
            source.isShowToggle = target.isShowToggle;
            source.backGround = target.backGround;
        }

        public void ClickBuyBtn()
        {
            // If funds are short, the gift pack screen for that currency opens and nothing is
            // charged or saved.
            if (costType == 1)
            {
                if (ContextMgr.Instance.UI.Gold < costCount)
                {
                    PayControl.Instance.ShowGiftPackResource_Type4(costType);
                    return;
                }

                ItemUtil.Add(costType, -costCount);
            }
            else if (costType == 2)
            {
                if (ContextMgr.Instance.UI.Gem < costCount)
                {
                    PayControl.Instance.ShowGiftPackResource_Type4(costType);
                    return;
                }

                ItemUtil.Add(costType, -costCount);
            }

            // Prop 1 does not stack. It picks a random MysteryToneUp row and stores its 1-based
            // index, so row 0 is saved as "1". It then sets ownCount to 1 and writes it only when
            // the stored count differs.
            if (id == 1) //Ps 处理
            {
                UIControllerMono.Instance.OpenPropMono.ShowPs();
                List<Dictionary<string, string>> psConfigs = DBMgr.Instance.GetConfigList("MysteryToneUp");
                // Random.Range with integers excludes the upper bound, so the index stays below
                // Count.
                int psIndex = UnityEngine.Random.Range(0, psConfigs.Count);
                DBMgr.Instance.SaveGameInfo("MysteryToneUpUseId", (psIndex + 1).ToString());
                ownCount = 1;
                if (DBMgr.Instance.GetPublicInfoDict("OpenPropCount")[id].ToInt() != ownCount)
                {
                    DBMgr.Instance.SavePublicInfo("OpenPropCount", id, ownCount.ToString());
                }
            }
            else
            {
                // Other props stack: an owned count of 2 becomes 3 and is saved.
                ownCount++;
                DBMgr.Instance.SavePublicInfo("OpenPropCount", id, ownCount.ToString());
            }

            isShowToggle = true;
            // The model is asked to rebuild after saving, so it reads the new count.
            OpenPropModel.Instance.GetContext();
        }

        public void ClickCheckIsUsingBtn()
        {
            isSelected = !isSelected;
            // The state is stored through bool.ToString, as "True" or "False".
            DBMgr.Instance.SavePublicInfo("OpenPropUISelectedState", id, isSelected.ToString());
        }
    }
}
