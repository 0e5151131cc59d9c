/*
 * Defines the data-bind contexts for a part's reward panel. PartGiftContext is one required item,
 * with its owned count, needed count and icons. PartLevelContext is the part itself, with its
 * name, open flag, award state, and collections of required items and awards.
 * SelectLevelModel.GetPartContext creates and fills both. The Id fields are plain ints rather than
 * bindable Properties.
 */
using Slash.Unity.DataBind.Core.Data;
using CustomET;
using UnityEngine;

namespace SolbeTro
{
    public class PartGiftContext : Context
    {
        /// <summary>
        /// Item id taken from the part's AwardTargets entry.
        /// </summary>
        public int Id = 0;

        readonly Property<int> countProperty = new Property<int>();
        readonly Property<int> needProperty = new Property<int>();
        readonly Property<Sprite> iconProperty = new Property<Sprite>();
        readonly Property<Sprite> iconBgProperty = new Property<Sprite>();

        public int Count { get { return this.countProperty.Value; } set { this.countProperty.Value = value; } }
        public int Need { get { return this.needProperty.Value; } set { this.needProperty.Value = value; } }
        public Sprite Icon { get { return this.iconProperty.Value; } set { this.iconProperty.Value = value; } }
        public Sprite IconBg { get { return this.iconBgProperty.Value; } set { this.iconBgProperty.Value = value; } }

        public override void Init()
        {
            base.Init();
        }
    }

    public class PartLevelContext : Context
    {
        public int Id = 0;
        public int GiftId = 0;

        readonly Property<string> nameProperty = new Property<string>();
        readonly Property<bool> isOpenProperty = new Property<bool>();
        readonly Property<int> typeProperty = new Property<int>();
        readonly Property<int> awardsStateProperty = new Property<int>();
        /// <summary>
        /// Filled in AwardTargets order by GetPartContext.
        /// </summary>
        readonly Collection<PartGiftContext> giftItems = new Collection<PartGiftContext>();
        readonly Collection<AwardsContext> awardItems = new Collection<AwardsContext>();

        public string Name { get { return this.nameProperty.Value; } set { this.nameProperty.Value = value; } }
        public bool IsOpen { get { return this.isOpenProperty.Value; } set { this.isOpenProperty.Value = value; } }
        /// <summary>
        /// Holds a PartAwardsState value stored as int; GetPartContext sets it.
        /// </summary>
        public int awardsState { get { return this.awardsStateProperty.Value; } set { this.awardsStateProperty.Value = value; } }
        public Collection<PartGiftContext> GiftItems { get { return this.giftItems; } }

        public Collection<AwardsContext> AwardItems { get { return this.awardItems; } }
        public void OpenGift()
        {

        }

    }
}
