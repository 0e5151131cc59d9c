/*
 * Bound data for one daily-task row: description, two rewards, activity points, target and current
 * counts, and task state. It also has id and gotoPage as plain fields. Replace copies every value
 * from one instance into another, so a row already bound to the UI can be updated in place.
 * ClickGoToBtn opens the row's page through ContextMgr.UI.SetPage.
 */
using UnityEngine;
using Slash.Unity.DataBind.Core.Data;

namespace SolbeTro
{
    public class EveryDayTaskItemContext : Context
    {
        /// <summary>
        /// Plain fields, not Properties, so changes to them notify no binding; they are read when a
        /// button is clicked.
        /// </summary>
        public int id;
        public string gotoPage;
        private readonly Property<string> missionDescProperty = new Property<string>();
        private readonly Property<AchievementAwardContext> award1Property = new Property<AchievementAwardContext>();
        private readonly Property<AchievementAwardContext> award2Property = new Property<AchievementAwardContext>();
        private readonly Property<int> activityProperty = new Property<int>();
        private readonly Property<int> tagetNumProperty = new Property<int>();
        private readonly Property<int> curNumProperty = new Property<int>();
        private readonly Property<EveryDayTaskState> eveyDayTaskStateProperty = new Property<EveryDayTaskState>();

        public EveryDayTaskItemContext()
        {
        }

        public string missionDesc
        {
            get
            {
                return missionDescProperty.Value;
            }
            set
            {
                missionDescProperty.Value = value;
            }
        }

        public AchievementAwardContext award1
        {
            get
            {
                return award1Property.Value;
            }
            set
            {
                award1Property.Value = value;
            }
        }

        public AchievementAwardContext award2
        {
            get
            {
                return award2Property.Value;
            }
            set
            {
                award2Property.Value = value;
            }
        }

        public int activity
        {
            get
            {
                return activityProperty.Value;
            }
            set
            {
                activityProperty.Value = value;
            }
        }

        public int tagetNum
        {
            get
            {
                return tagetNumProperty.Value;
            }
            set
            {
                tagetNumProperty.Value = value;
            }
        }

        public int curNum
        {
            get
            {
                return curNumProperty.Value;
            }
            set
            {
                curNumProperty.Value = value;
            }
        }

        public EveryDayTaskState eveyDayTaskState
        {
            get
            {
                return eveyDayTaskStateProperty.Value;
            }
            set
            {
                eveyDayTaskStateProperty.Value = value;
            }
        }

        public void ClickGetBtn()
        {
            
        }

        /// <summary>
        /// The first parameter, named source, is the one overwritten, and the values come from the
        /// second one, named target. All nine members are copied, including the unbound id and
        /// gotoPage.
        /// </summary>
        public static void Replace(EveryDayTaskItemContext source, EveryDayTaskItemContext target)
        {
            source.id = target.id;
            source.missionDesc = target.missionDesc;
            source.award1 = target.award1;
            source.award2 = target.award2;
            source.activity = target.activity;
            source.tagetNum = target.tagetNum;
            source.curNum = target.curNum;
            source.eveyDayTaskState = target.eveyDayTaskState;
            source.gotoPage = target.gotoPage;
        }

        public void ClickGoToBtn()
        {
            // gotoPage is passed to SetPage exactly as stored.
            MonoSingletonBase<ContextMgr>.Instance.UI.SetPage(gotoPage);
        }

    }
}
