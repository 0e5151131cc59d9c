/*
 * Represents one dice box offer. The constructor reads the fixed config: cost, pay item, icons,
 * free draw count and per-draw cooldowns. InitData loads saved progress, and updateTime derives
 * the bindable countdown and the NoFree flag. ToBuy either spends the pay item or uses a free
 * draw, which advances CurFree, restarts the cooldown and saves CurFree and LastTime. Free draws
 * reset once per day in updateDayTime.
 */
using System.Collections.Generic;
using Slash.Unity.DataBind.Core.Presentation;
using Slash.Unity.DataBind.Foundation.Providers;
using Slash.Unity.DataBind.Core.Data;
using UnityEngine;
using System;
using CustomET;

namespace SolbeTro
{
    public class DiceItemContext : Context
    {

        readonly Property<Sprite> ItemIdProperty = new Property<Sprite>();
        readonly Property<int> CostProperty = new Property<int>();
        readonly Property<string> BtnDecProperty = new Property<string>();
        readonly Property<Sprite> IconProperty = new Property<Sprite>();
        readonly Property<string> DecProperty = new Property<string>();
        readonly Property<int> CountTimeProperty = new Property<int>();
        readonly Property<bool> NoFreeProperty = new Property<bool>();
        
        public Dictionary<string, string> DicInfo;
        public int Id;
        int Type;
        int PayItemid;
        int FreeCount;
        /// <summary>
        /// Cooldown lengths indexed by CurFree, split from the pipe separated FreeTime config; must
        /// have more than CurFree entries while CurFree is below FreeCount.
        /// </summary>
        string[] FreeTimes;

        bool IsFirst;
        int CurFree;
        int LastTime;

        public DiceItemContext(Dictionary<string, string> dic)
        {
            DicInfo = dic;
            Id = dic["Id"].ToInt();
            Type = dic["Type"].ToInt();
            PayItemid = dic["ItemId"].ToInt();
            ItemId = ImageLoad.Instance.NewSprite(ConfigData.Instance.ItemConfig[PayItemid]["Icon"]);
            Cost = dic["Cost"].ToInt();
            BtnDec = dic["BtnDec"];
            Icon = ImageLoad.Instance.NewSprite(dic["Icon"]);
            Dec = dic["Dec"];
            FreeTimes = dic["FreeTime"].Split('|');
            FreeCount = ExtensionTool.ToInt(dic["FreeCount"]);
        }

        public void InitData(Dictionary<string, string> dic)
        {
            IsFirst = dic["IsFirst"].ToBool();
            CurFree = dic["CurFree"].ToInt();
            LastTime = dic["LastTime"].ToInt();

            // Starts as paid; when FreeCount is 0 the early return keeps it so, and no countdown
            // is started.
            NoFree = true;

            if (FreeCount == 0)
            {
                return;
            }
            updateDayTime();
            updateTime();
        }

        /// <summary>
        /// Marks a free draw as just used: the cooldown restarts from now and the next FreeTimes
        /// entry applies.
        /// </summary>
        public void UpdateLastTime()
        {
            LastTime = (int)TimeTool.DateTimeToTimestamp(DateTime.Now);
            CurFree++;

            updateTime();
        }

        public Sprite ItemId
        {
            get { return this.ItemIdProperty.Value; }
            set { this.ItemIdProperty.Value = value; }
        }
        public int Cost
        {
            get { return this.CostProperty.Value; }
            set { this.CostProperty.Value = value; }
        }
        public string BtnDec
        {
            get { return this.BtnDecProperty.Value; }
            set { this.BtnDecProperty.Value = value; }
        }
        public Sprite Icon
        {
            get { return this.IconProperty.Value; }
            set { this.IconProperty.Value = value; }
        }
        public string Dec
        {
            get { return this.DecProperty.Value; }
            set { this.DecProperty.Value = value; }
        }
        public int CountTime
        {
            get { return this.CountTimeProperty.Value; }
            set { this.CountTimeProperty.Value = value; }
        }
        public bool NoFree
        {
            get { return this.NoFreeProperty.Value; }
            set { this.NoFreeProperty.Value = value; }
        }

        /// <summary>
        /// Example: FreeTimes 0|300|600, FreeCount 3, CurFree 1 and LastTime 100 before now give
        /// 300 - 100 = 200 left. Once CurFree reaches FreeCount, NoFree is true and CountTime is 0.
        /// The tick action is registered with TimeCountMgr only when time remains.
        /// </summary>
        void updateTime()
        {
            int now = (int)TimeTool.DateTimeToTimestamp(DateTime.Now);
            NoFree = CurFree >= FreeCount;
            int temp = NoFree ? 0 : FreeTimes[CurFree].ToInt();
            int leftTime = temp - (now - LastTime);
            CountTime = leftTime > 0 ? leftTime : 0;

            if (CountTime > 0)
            {
                TimeCountMgr.Instance.AddAction(countTimeCallBack);
            }
        }

        void countTimeCallBack()
        {
            CountTime--;
        }

        void updateDayTime()
        {
            // Timestamp of today's midnight; a LastTime before it means the last draw was on an
            // earlier day.
            int oneDay = (int)TimeTool.DateTimeToTimestamp(TimeTool.GetDateTimeOfZero(DateTime.Now));

            if (LastTime < oneDay)
            {
                // Moving LastTime to midnight makes updateTime count the first cooldown from the
                // start of the day; only CurFree is saved here.
                LastTime = oneDay;
                CurFree = 0;
                DBMgr.Instance.SaveValue("DiceData", "CurFree", Id, CurFree.ToString());
            }
        }

        public void ToBuy()
        {
            // Paid path while a cooldown runs, when free draws are used up, or always for type 3
            // items. Too little of the pay item opens the purchase prompt and returns before
            // IsFirst is cleared.
            if(CountTime > 0 || NoFree || Type == 3)
            {
                if (ItemUtil.Get(PayItemid) < Cost)
                {
                    PayControl.Instance.ShowGiftPackResource_Type4(PayItemid);
                    return;
                }
                ItemUtil.Add(PayItemid, -Cost);
                DiceModel.Instance.GetRandomGifts(DicInfo, IsFirst);
            }
            else
            {
                // Free path: rewards first, then CurFree and LastTime move forward, the matching
                // slot in the dress screen is updated, and both values are saved.
                DiceModel.Instance.GetRandomGifts(DicInfo, IsFirst);
                UpdateLastTime();
                ContextMgr.Instance.DiceDress.UpdateToLuck(Id);
                
                DBMgr.Instance.SaveValue("DiceData", "CurFree", Id, CurFree.ToString());
                DBMgr.Instance.SaveValue("DiceData", "LastTime", Id, LastTime.ToString());
            }

            // Cleared only in memory; GetRandomGifts saves the false value when it grants the
            // first-time reward.
            if (IsFirst)
            {
                IsFirst = false;
            }
        }
    }

}
