/*
 * One gem-finding entry with background and product sprites and its config id. Clicking it
 * compares the summed current counts with the summed maxima and shows a tip when they are used up.
 * Otherwise it saves its id as "FindGemType" and switches to the BuyPlayUI page.
 */
using UnityEngine;
using Slash.Unity.DataBind.Core.Data;
using Slash;
using CustomET;
using SolbeTro;

namespace SolbeTro
{
    public class FindGemItemContext : Context
    {
        private readonly Property<Sprite> BGProperty = new Property<Sprite>();
        private readonly Property<Sprite> ProductProperty = new Property<Sprite>();
        /// <summary>
        /// Config key, set by FindGemModel.GetContext.
        /// </summary>
        public int id;
        public FindGemItemContext()
        {
        }
        // property or collection
        public Sprite BG
        {
            get { return BGProperty.Value; }
            set { BGProperty.Value = value; }
        }
        public Sprite Product
        {
            get { return ProductProperty.Value; }
            set { ProductProperty.Value = value; }
        }
        public void OnClickBtn()
        {
            int maxCount = ContextMgr.Instance.FindGem.maxCount1 + ContextMgr.Instance.FindGem.maxCount2;
            int curCount = ContextMgr.Instance.FindGem.curCount1 + ContextMgr.Instance.FindGem.curCount2;
            // Example: maxima 2 + 1 = 3 and counts 2 + 1 = 3, so entry is blocked.
            if (curCount >= maxCount)
            {
                UIManager.Tip("今天进入次数已满！");
                return;
            }

            Singleton<DBMgr>.Instance.SaveGameInfo("FindGemType", id.ToString());
            ContextMgr.Instance.UI.SetPage("BuyPlayUI");
        }
    }
}
