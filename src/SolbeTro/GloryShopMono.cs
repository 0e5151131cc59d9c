/*
 * Shows the glory shop and runs two on-screen countdowns, one to the weekly rotation and one to
 * the next day refresh, and restarts both on every Show. When a countdown reaches zero it calls
 * OnShow on the context, which refreshes the data and calls Show again.
 */
using Slash.Unity.DataBind.Core.Presentation;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace SolbeTro
{
	public class GloryShopMono : UIBoxMono {

		public ContextHolder contextHolder;

		public Text weekDaoJiShiTxt;

		public Text dayDaoJiShiTxt;

		private GloryShopContext context;

		private Coroutine CoroutineWeek;

		private Coroutine CoroutineDay;

		public override void Show(object o = null)
		{
			base.Show();
			context = contextHolder.Context as GloryShopContext;
			DealWithWeekDaoJiShi();
			DealWithDayDaoJiShi();
		}

		private void DealWithWeekDaoJiShi()
		{
			System.DateTime now = System.DateTime.Now;
			System.DateTime nextMonday = now.AddDays(7).GetDateTimeOfMonday();
			int diffSecond = (int)TimeTool.GetDiff(nextMonday, now, "S");
			// The string overload of StartCoroutine takes a single argument, so the seconds and
			// the target Text are packed into an object array. The previous run is stopped first
			// so that repeated Show calls do not stack countdowns.
			if (CoroutineWeek != null)
			{
				StopCoroutine(CoroutineWeek);
			}
			CoroutineWeek = StartCoroutine("DaoJiShi", new object[] { diffSecond, weekDaoJiShiTxt });
		}

		private void DealWithDayDaoJiShi()
		{
			System.DateTime now = System.DateTime.Now;
			System.DateTime target;
			// Before 12 the target is GetDateTimeOfHalf of today; otherwise it is the next day's
			// GetDateTimeOfZero.
			if (now.Hour < 12)
			{
				target = now.GetDateTimeOfHalf();
			}
			else
			{
				target = now.AddDays(1).GetDateTimeOfZero();
			}

			int diffSecond = (int)TimeTool.GetDiff(target, now, "S");
			if (CoroutineDay != null)
			{
				StopCoroutine(CoroutineDay);
			}
			CoroutineDay = StartCoroutine("DaoJiShi", new object[] { diffSecond, dayDaoJiShiTxt });
		}

		private IEnumerator DaoJiShi(object[] parameters) 
		{
			int seconds = (int)parameters[0];
			Text TimeRemain = (Text)parameters[1];
			while (seconds > 0)
			{
				TimeRemain.text = TimeTool.ToFormateTime(seconds, ":");
				seconds--;
				yield return new WaitForSeconds(1);
			}
			//代表时间到了
			context.OnShow();


		}
	}
}
