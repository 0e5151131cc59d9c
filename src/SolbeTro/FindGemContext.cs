/*
 * Data-bind context for the gem-finding entry screen, holding two max and current count pairs and
 * the list of entries. The constructor registers it as ContextMgr.Instance.FindGem, where
 * FindGemModel writes it and FindGemItemContext reads it. OnShow asks FindGemModel to refill it
 * each time the screen shows.
 */
using UnityEngine;
using Slash.Unity.DataBind.Core.Presentation;
using Slash.Unity.DataBind.Core.Data;
using Slash;
using CustomET;
using SolbeTro;

namespace SolbeTro
{
    public class FindGemContext : Context
    {
        public FindGemContext()
        {
            ContextMgr.Instance.FindGem = this;
        }

        public override void OnShow()
        {
            base.OnShow();
            Singleton<FindGemModel>.Instance.GetContext();
        }

        // property or collection
		private readonly Property<int> maxCount1Property = new Property<int>();
		private readonly Property<int> curCount1Property = new Property<int>();
		private readonly Property<int> maxCount2Property = new Property<int>();
		private readonly Property<int> curCount2Property = new Property<int>();
		private readonly Collection<FindGemItemContext> itemList = new Collection<FindGemItemContext>();
		public int maxCount1
		{
			get { return maxCount1Property.Value; }
			set {maxCount1Property.Value = value; }
		}
		public int curCount1
		{
			get { return curCount1Property.Value; }
			set {curCount1Property.Value = value; }
		}
		public int maxCount2
		{
			get { return maxCount2Property.Value; }
			set {maxCount2Property.Value = value; }
		}
		public int curCount2
		{
			get { return curCount2Property.Value; }
			set {curCount2Property.Value = value; }
		}
		public Collection<FindGemItemContext> Items
		{
			get { return itemList; }
		}
    }
}
