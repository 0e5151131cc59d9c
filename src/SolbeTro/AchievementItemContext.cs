/*
 * Bound data for one achievement row: description, two reward slots, target and current counts,
 * state, stage and a slider fraction, plus the page the go-to button opens. Replace lets an
 * existing row take on another row's values. AchievementItemMono reads id and both awards when the
 * reward is claimed.
 */
using Slash.Unity.DataBind.Core.Data;
using Slash.Unity.DataBind.Core.Presentation;
using UnityEngine;
using UnityEngine.UI;
using CustomET;

namespace SolbeTro
{
    public class AchievementItemContext : Context
    {
        /// <summary>
        /// The achievement config id. AchievementItemMono uses it as the key when it writes the
        /// collected state.
        /// </summary>
        public int id;
        /// <summary>
        /// The page name that ClickGoToBtn hands to SetPage. It is a plain field, so changing it
        /// does not notify the view.
        /// </summary>
        public string gotoPage;

        private readonly Property<string> missionDescProperty = new Property<string>();
        public string missionDesc
        {
            get
            {
                return this.missionDescProperty.Value;
            }
            set
            {
                this.missionDescProperty.Value = value;
            }
        }

        /// <summary>
        /// There are exactly two reward slots, and the claim code reads both.
        /// </summary>
        private readonly Property<AchievementAwardContext> award1Property = new Property<AchievementAwardContext>();
        public AchievementAwardContext award1
        {
            get
            {
                return this.award1Property.Value;
            }
            set
            {
                this.award1Property.Value = value;
            }
        }

        private readonly Property<AchievementAwardContext> award2Property = new Property<AchievementAwardContext>();
        public AchievementAwardContext award2
        {
            get
            {
                return this.award2Property.Value;
            }
            set
            {
                this.award2Property.Value = value;
            }
        }


        private readonly Property<int> tagetNumProperty = new Property<int>();
        public int tagetNum
        {
            get
            {
                return this.tagetNumProperty.Value;
            }
            set
            {
                this.tagetNumProperty.Value = value;
            }
        }

        private readonly Property<int> curNumProperty = new Property<int>();
        public int curNum
        {
            get
            {
                return this.curNumProperty.Value;
            }
            set
            {
                this.curNumProperty.Value = value;
            }
        }
        private readonly Property<AchievementState> achievementStateProperty = new Property<AchievementState>();
        public AchievementState achievementState
        {
            get
            {
                return this.achievementStateProperty.Value;
            }
            set
            {
                this.achievementStateProperty.Value = value;
            }
        }
        private readonly Property<int> stageProperty = new Property<int>();
        public int stage
        {
            get
            {
                return this.stageProperty.Value;
            }
            set
            {
                this.stageProperty.Value = value;
            }
        }
        private readonly Property<float> sliderPercentProperty = new Property<float>();
        public float sliderPercent
        {
            get
            {
                return this.sliderPercentProperty.Value;
            }
            set
            {
                this.sliderPercentProperty.Value = value;
            }
        }

        public void ClickGetBtn()
        {
            
        }

        /// <summary>
        /// Copies every value of target into source, so the first argument is the one overwritten.
        /// Bound values go through their properties, so views bound to source refresh. award1 and
        /// award2 end up referencing the same objects target holds.
        /// </summary>
        public static void Replace(AchievementItemContext source, AchievementItemContext target)
        {
            source.id = target.id;
            source.missionDesc = target.missionDesc;
            source.award1 = target.award1;
            source.award2 = target.award2;
            source.tagetNum = target.tagetNum;
            source.curNum = target.curNum;
            source.achievementState = target.achievementState;
            // id and gotoPage are copied as well, so a reused row also claims for and navigates to
            // the new entry.
            source.gotoPage = target.gotoPage;
            source.stage = target.stage;
            source.sliderPercent = target.sliderPercent;
        }
        public void ClickGoToBtn()
        {
            MonoSingletonBase<ContextMgr>.Instance.UI.SetPage(this.gotoPage);
        }
    }
}
