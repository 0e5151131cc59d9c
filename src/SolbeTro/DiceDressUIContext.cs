/*
 * Holds the bindable state of the dress dice screen: a normal item list, a luck item list, a luck
 * mode flag and the luck cap. The constructor registers the instance in ContextMgr, so DiceModel
 * can fill its lists and items can call back into it. OnShow recomputes both values each time the
 * screen appears.
 */
using Slash.Unity.DataBind.Core.Presentation;
using Slash.Unity.DataBind.Foundation.Providers;
using Slash.Unity.DataBind.Core.Data;
using UnityEngine;

namespace SolbeTro
{
    public class DiceDressUIContext : Context
    {
        /// <summary>
        /// Luck threshold for luck mode; checked in OnShow and ToCheck, and spent by
        /// DiceModel.GetRandomGifts for type 2 draws.
        /// </summary>
        public int NeedLuck = 100;
        readonly Property<int> MaxLuckProperty = new Property<int>();
        readonly Property<bool> IsLuckProperty = new Property<bool>();

        readonly Collection<DiceItemContext> itemList = new Collection<DiceItemContext>();
        readonly Collection<DiceItemContext> luckitemList = new Collection<DiceItemContext>();

        public DiceDressUIContext()
        {
            ContextMgr.Instance.DiceDress = this;
        }

        public override void OnShow()
        {
            base.OnShow();
            IsLuck = ContextMgr.Instance.UI.Luck >= NeedLuck;
            MaxLuck = DiceModel.Instance.GetMaxLuck();
        }

        public bool IsLuck
        {
            get { return this.IsLuckProperty.Value; }
            set { this.IsLuckProperty.Value = value; }
        }
        public int MaxLuck
        {
            get { return this.MaxLuckProperty.Value; }
            set { this.MaxLuckProperty.Value = value; }
        }
        public Collection<DiceItemContext> ItemList
        {
            get
            {
                return this.itemList;
            }
        }

        public Collection<DiceItemContext> LuckitemList
        {
            get
            {
                return this.luckitemList;
            }
        }

        /// <summary>
        /// Maps an Id to a slot with (Id - 1) % 3, e.g. Id 2 gives slot 1. When IsLuck is true the
        /// slot in the normal list is updated, otherwise the slot in the luck list.
        /// </summary>
        public void UpdateToLuck(int Id)
        {
            var list = IsLuck ? itemList : luckitemList;
            list[(Id - 1) % 3].UpdateLastTime();
        }

        public void ToCheck()
        {
            // Leaving luck mode always works; entering it needs UI luck at or above NeedLuck,
            // otherwise only a tip is shown.
            if (IsLuck)
            {
                IsLuck = false;
            }
            else if (ContextMgr.Instance.UI.Luck >= NeedLuck)
            {
                IsLuck = true;
            }
            else
            {
                UIManager.Tip($"需要{NeedLuck}幸运值！");
            }
        }
    }
}
