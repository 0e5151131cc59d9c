/*
 * Refills a stored power value over time while the object is enabled. One point is earned per
 * elapsed five-minute period since the saved last-add time, capped at the stored limit. A
 * countdown to the next point is shown in TimeRemain. When the countdown ends, the coroutine adds
 * a point and calls OnEnable again, which recomputes and restarts the cycle.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using SolbeTro;
using Slash.Unity.DataBind.Core.Data;
using CustomET;
public class PowerMono : MonoBehaviour {

	public Text TimeRemain;
	private int period=5;
    private int powerItemId = 3;

	void OnEnable()
	{
		DateTime LastTime = new DateTime(Singleton<DBMgr>.Instance.GetGameInfo("PowerLastAddTime").ToLong());

		double diff = TimeTool.GetDiff(DateTime.Now, LastTime, "M");
		int Coin= Singleton<DBMgr>.Instance.GetGameInfo("Power").ToInt();
		int CoinLimit = Singleton<DBMgr>.Instance.GetGameInfo("PowerLimit").ToInt();
		int m_num = (int)(diff / period);
		// diff is treated as minutes, since the remainder is multiplied by 60: 12.5 minutes gives
		// m_num 2 and s_num 150 seconds into the next period.
		int s_num = (int)((diff - m_num * period) * 60);
	
		if (m_num > 0)
		{
			if (Coin >= CoinLimit)
			{
				
			}
			else
			{
				if (Coin + m_num > CoinLimit)
				{
					if (Coin < CoinLimit)
						ItemUtil.Add(powerItemId, (CoinLimit - Coin));
				}
				else
				{
					ItemUtil.Add(powerItemId, m_num);
				}
			}

			// Backdating by s_num keeps the partial period, so in that example the next point
			// falls due 150 seconds later.
			Singleton<DBMgr>.Instance.SaveGameInfo("PowerLastAddTime", DateTime.Now.AddSeconds(-s_num).Ticks.ToString());
		}

		//时间记时


		StopCoroutine("DoJiShi");

		if (Coin < CoinLimit)
		{
			// Started by name so StopCoroutine("DoJiShi") can end it on re-entry; with 150 seconds
			// already elapsed this counts down 300 - 150 = 150.
			StartCoroutine("DoJiShi", period * 60 - s_num);
		}
		else
		{
			// At the limit no countdown runs and the stamp moves to now, so time spent full earns
			// nothing later.
			TimeRemain.text = string.Empty;
			Singleton<DBMgr>.Instance.SaveGameInfo("PowerLastAddTime", DateTime.Now.Ticks.ToString());
		}
	}

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.P))
        {
            ItemUtil.Add(powerItemId, -10);
        }
    }

	IEnumerator DoJiShi(int seconds){

		while (seconds > 0){
			string[] hhmmSS = TimeTool.ToFormateTime(seconds);
			TimeRemain.text = hhmmSS[1] + ":" + hhmmSS[2];
			seconds--;
			yield return new WaitForSeconds(1f);
		} 

		int Power = Singleton<DBMgr>.Instance.GetGameInfo("Power").ToInt();
		int PowerLimit = Singleton<DBMgr>.Instance.GetGameInfo("PowerLimit").ToInt();
		if (Power < PowerLimit)
		{
            ItemUtil.Add(powerItemId, 1);
			Singleton<DBMgr>.Instance.SaveGameInfo("PowerLastAddTime", DateTime.Now.Ticks.ToString());
		}

		// Re-running OnEnable recomputes the state and starts the next countdown.
		OnEnable ();
	}
}
