/*
 * Runs a once-a-day reset. CheckRefresh compares today's local date with the stored
 * LastRefreshTime ticks. On a new calendar day it saves the current time, calls Refresh on several
 * models and records a DengLu achievement step. Refresh itself does no date check.
 */
using System;
using UnityEngine;

namespace SolbeTro
{
    public class RefreshController : SingletonMono<RefreshController>
    {
        public void Refresh()
        {
            Singleton<EveryDayTaskModel>.Instance.RefreshEveryDayTask(true);

            Singleton<ActivityEggModel>.Instance.Refresh();
            Singleton<FindGemModel>.Instance.Refresh();

            Singleton<PowerShopModel>.Instance.Refresh();
        }

        public void CheckRefresh()
        {
            long now = DateTime.Now.Ticks;
            // long.Parse throws if the stored value is not a number.
            long lastTicks = long.Parse(Singleton<DBMgr>.Instance.GetGameInfo("LastRefreshTime"));
            DateTime lastdate = new DateTime(lastTicks);
            if (!IsSameDay(DateTime.Now, lastdate))
            {
                // The time is saved before Refresh, so a second call on the same day finds a
                // matching date and does nothing.
                Singleton<DBMgr>.Instance.SaveGameInfo("LastRefreshTime", now.ToString());

                Refresh();

                MonoSingletonBase<AchievementCheckManager>.Instance.Check(AchievementType.DengLu, 1);
            }
        }

        public bool IsSameDay(DateTime date1, DateTime date2)
        {
            // Only the date parts are compared, so 23:59 and 00:01 on the next day count as
            // different days and trigger a refresh.
            if (date1.Year == date2.Year && date1.Month == date2.Month && date1.Day == date2.Day)
            {
                return true;
            }
            return false;
        }
    }
}
