/*
 * Fills the FindGem context from saved game info and the "FindGem" config table. The single saved
 * counter FindGemCurCount is split across two limits. The first allows 2 entries, and the second
 * allows 1 more unless saved FindGemMax equals 2, in which case it allows none. Refresh resets the
 * counter to "0".
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Slash;
using CustomET;
using SolbeTro;
namespace SolbeTro
{
    public class FindGemModel : Singleton<FindGemModel>
    {
        public FindGemModel()
        {
        }
        //mode
        public void GetContext()
        {
            //cur count
            int curCount = Singleton<DBMgr>.Instance.GetGameInfo("FindGemCurCount").ToInt();
            //max1
            ContextMgr.Instance.FindGem.maxCount1 = 2;
            // Caps pair 1 at 2. Example: a saved 3 gives curCount1 2 and curCount2 1.
            if (curCount <= 2)
            {
                ContextMgr.Instance.FindGem.curCount1 = curCount;
            }
            else
            {
                ContextMgr.Instance.FindGem.curCount1 = 2;
            }
            //max2
            if (Singleton<DBMgr>.Instance.GetGameInfo("FindGemMax").ToInt() == 2)
            {
                ContextMgr.Instance.FindGem.maxCount2 = 0;
                ContextMgr.Instance.FindGem.curCount2 = 0;
            }
            else
            {
                ContextMgr.Instance.FindGem.maxCount2 = 1;
                // Pair 2 shows 1 once the counter passes 2; any higher counter still shows 1.
                if (curCount <= 2)
                {
                    ContextMgr.Instance.FindGem.curCount2 = 0;
                }
                else
                {
                    ContextMgr.Instance.FindGem.curCount2 = 1;
                }
            }

            //list
            List<FindGemItemContext> list = new List<FindGemItemContext>();
            Dictionary<int, Dictionary<string, string>> dataDic = Singleton<DBMgr>.Instance.GetConfigDic("FindGem");
            foreach (int key in dataDic.Keys)
            {
                Dictionary<string, string> data = dataDic[key];
                FindGemItemContext context = new FindGemItemContext();
                string bg = data["BG"];
                context.BG = ImageLoad.Instance.NewSprite(bg);
                string product = data["Product"];
                context.Product = ImageLoad.Instance.NewSprite(product);
                context.id = key;

                list.Add(context);
            }
            // Sorts by ascending id, since Dictionary key order isn't guaranteed.
            list.Sort(delegate(FindGemItemContext o1, FindGemItemContext o2)
            {
                //这里需要按照自定义的规则返回相应的值
                if (o2.id > o1.id)
                {
                    return -1;
                }
                else if (o2.id < o1.id)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            });
            // The bound list is cleared and refilled on each show, so entries never pile up.
            ContextMgr.Instance.FindGem.Items.Clear();
            foreach (FindGemItemContext context in list)
            {
                ContextMgr.Instance.FindGem.Items.Add(context);
            }
        }
        //刷新
        public void Refresh()
        {
            int curCount = Singleton<DBMgr>.Instance.GetGameInfo("FindGemCurCount").ToInt();
            // Writes only when the counter isn't already zero.
            if (curCount != 0)
            {
                Singleton<DBMgr>.Instance.SaveGameInfo("FindGemCurCount", "0");
            }
        }
    }
}
