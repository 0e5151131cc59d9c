/*
 * Static helpers for time, number and cost math. Timestamps are seconds since 1970-01-01, rebuilt
 * as local DateTime values. Countdowns show at most two of day, hour, minute and second, and large
 * numbers are shortened or given separators. Missing resources or research time are priced in gold
 * on sublinear curves, one per kind, which ResToGold sums.
 */
using UnityEngine;
using Sword;
using System.Collections.Generic;
using System;
using System.Text;

public class UtilMath
{

  public UtilMath ()
  {
  }

  /// <summary>
  /// Holds formatted countdowns keyed by seconds. Only values under 20 minutes are stored, so it
  /// never exceeds 1200 entries, and entries are never removed.
  /// </summary>
  static Dictionary<int, string> cdTimeCache = new Dictionary<int, string> ();

  /// <summary>
  /// Seconds per day, hour and minute, index-aligned with unitList; FormatCdTime walks both in this
  /// order.
  /// </summary>
  static int[] timeList = new int[] {
    24 * 3600,
    3600,
    60
  };
  static string[] unitList = new string[] {
        I18n._("天"),
    I18n._("时"),
    I18n._("分")
  };

  public static int ToInt (float v)
  {
    // The cast truncates toward zero, so -1.7 gives -1, unlike FloorToInt, which gives -2.
    int r = (int)v;
    return r;
  }

  public static int ToInt (string sv)
  {
    // int.Parse throws on null, empty or non-numeric text.
    int r = int.Parse (sv);
    return r;
  }

  public static float ToFloat (int v)
  {
    return v;
  }


  public static int FloorToInt (float f)
  {
    return Mathf.FloorToInt (f);
  }

  //unix时间戳
  public static long UnixTimeStempNow ()
  {
    // Both instants are taken in local time and their tick difference is divided by 10,000,000
    // ticks per second.
    long timeStamp = (DateTime.Now.ToLocalTime ().Ticks - DateTime.Parse ("1970-01-01 00:00:00").ToLocalTime ().Ticks) / 10000000;
    return timeStamp;
  }

  public static int GetDaysInMonth ()
  {

    // Rebuilds the current local date from the timestamp, then returns the length of its month,
    // e.g. 29 for a leap-year February.
    DateTime dt = new DateTime (1970, 1, 1, 0, 0, 0, 0).ToLocalTime ().AddSeconds (UnixTimeStempNow ());
    return DateTime.DaysInMonth (dt.Year, dt.Month);
  }

  /// <summary>
  /// 返回本地时间
  /// </summary>
  /// <returns>
  /// The date time now.
  /// </returns>
  public static DateTime GetNowDateTime ()
  {
    DateTime dt = new DateTime (1970, 1, 1, 0, 0, 0, 0).ToLocalTime ().AddSeconds (UnixTimeStempNow ());
    return dt;
  }

  /// <summary>
  /// 将1970年1月1日00:00:00到现在的秒数转换为特定的时间字符串
  /// 
  /// 
  /// </summary>
  /// <returns>
  /// The time.
  /// </returns>
  public static string FormatTime (long seconds, string formatStr)
  {
    // Counts seconds from the epoch converted to local time, so the text is in the device's time
    // zone.
    DateTime dt = new DateTime (1970, 1, 1, 0, 0, 0, 0).ToLocalTime ().AddSeconds (seconds);
    return dt.ToString (formatStr);
  }

  public static string FormatCdTime (int t)
  {
    if (cdTimeCache.ContainsKey (t)) {
      return cdTimeCache [t];
    }
    string s = string.Empty;
    if (t <= 0) {
      s =I18n._( "0秒");
    } else {
      StringBuilder sb = new StringBuilder ();
      int curt = t;
      int curOpCount = 0;
      for (int i = 0; i < timeList.Length; i++) {
        // Stops once two units are written, so smaller units are dropped, not rounded. For
        // example, t = 3725 gives 01 hour, 02 minutes, and the 5 seconds are dropped.
        if (curOpCount >= 2) {
          break;
        }
        int basev = timeList [i];
        string unitStr = unitList [i];

        // Integer division picks the whole units, and curt keeps the remainder for the next
        // smaller unit; e.g. 90000 gives 1 day with 3600 left, then 1 hour.
        int v = (curt / (basev));
        curt %= basev;
        if (v > 0) {
          curOpCount++;
          sb.Append (string.Format ("{0:D2}{1:s}", v, unitStr));
        }
        if (curt <= 0) {
          break;
        }
      }
      // Seconds are appended only when fewer than two larger units were written. For example, t =
      // 45 writes no unit and becomes 45 seconds.
      if (curOpCount < 2) {
        sb.Append (string.Format (I18n._("{0:D2}秒"), curt));
      }
      s = sb.ToString ();
    }
    if (t < 20 * 60) {
      cdTimeCache [t] = s; 
    }
    return s;
  }

    /// <summary>
    /// Prices res missing out of totalNeedRes as ceil(1.125 * total^0.75 * res/total / 10). For
    /// example, total 10000 and res 5000 give ceil(56.25) = 57. Zero or negative res costs nothing.
    /// </summary>
    public static int ConvertGasToGold(int res, int totalNeedRes)
    {
        if(res < 0)
        {
            return 0;
        }
        if(res == 0)
        {
            return 0;
        }
        return Mathf.CeilToInt(1.125f * Mathf.Pow(totalNeedRes, 0.75f) * ((float)res / totalNeedRes) / 10);
    }

    /// <summary>
    /// Same curve with factor 0.9, so total 10000 and res 5000 give ceil(45.0) = 45.
    /// </summary>
    public static int ConvertMineralToGold(int res, int totalNeedRes)
    {
        if (res < 0)
        {
            return 0;
        }
        if (res == 0)
        {
            return 0;
        }
        return Mathf.CeilToInt(0.9f * Mathf.Pow(totalNeedRes, 0.75f) * ((float)res / totalNeedRes) / 10);
    }

    /// <summary>
    /// Factor 1.5, the highest of the three resources, so total 10000 and res 5000 give 75.
    /// </summary>
    public static int ConvertDarkMatterToGold(int res ,int totalNeedRes)
    {
        if (res < 0)
        {
            return 0;
        }
        if (res == 0)
        {
            return 0;
        }
        return Mathf.CeilToInt(1.5f * Mathf.Pow(totalNeedRes, 0.75f) * ((float)res / totalNeedRes) / 10);
    }

    /// <summary>
    /// Uses exponent 0.95 and factor 0.15. A full 10000 of 10000 gives ceil(0.15 * 6309.6 / 10) =
    /// 95.
    /// </summary>
    public static int ConvertResearchTimeToGold(int time,int totalTime)
    {
        if (time < 0)
        {
            return 0;
        }
        if (time == 0)
        {
            return 0;
        }
        return Mathf.CeilToInt(0.15f * Mathf.Pow(totalTime, 0.95f) * ((float)time / totalTime) / 10);
    }

    /// <summary>
    /// Thresholds are strict, so 1000 prints as 1000 and 1001 gives 1.0K. One decimal is kept, e.g.
    /// 2500000 gives 2.5M. Negative values print unchanged.
    /// </summary>
    public static string FormatScience(int value)
    {
        string vStr = string.Empty;
        if (value > 1000000000)
        {
            vStr = (value / 1000000000f).ToString("0.0") + "B";
        }
        else if (value > 1000000)
        {
            vStr = (value / 1000000f).ToString("0.0") + "M";
        }
        else if (value > 1000)
        {
            vStr = (value / 1000f).ToString("0.0") + "K";
        }
        else
        {
            vStr = value.ToString();
        }

        return vStr;
    }


    /// <summary>
    /// Formats as currency with no decimals in the current culture, then drops the first character.
    /// With a one-character leading symbol only the grouped digits remain, e.g. 1,234,567.
    /// </summary>
    public static string FormatDouHao(int value)
    {
        string vStr = string.Empty;
        vStr = value.ToString("C0");
        vStr = vStr.Substring(1);
        return vStr;
    }


    public static string GetJsonString(object json)
    {
        if (json == null)
        {
            return string.Empty;
        }
        return json.ToString();
    }

    /// <summary>
    /// Sums gold slot by slot: slot 0 is mineral, slot 1 gas, slot 3 dark matter. Slot 2 adds its
    /// cost directly, whatever the shortfall, and slots past 3 add nothing. costs must be at least
    /// as long as notEnough.
    /// </summary>
    public static int ResToGold(int[] notEnough, int[] costs)
    {
        int gold = 0;
        for (int i = 0, max = notEnough.Length; i < max; i++)
        {
            switch (i)
            {
                case 0:
                    gold += ConvertMineralToGold(notEnough[i], costs[i]);
                    break;
                case 1:
                    gold += ConvertGasToGold(notEnough[i], costs[i]);
                    break;
                case 2:
                    gold += costs[i];
                    break;
                case 3:
                    gold += ConvertDarkMatterToGold(notEnough[i], costs[i]);
                    break;
                default:

                    break;
            }
        }

        return gold;
    }


  public static int GetJsonInt (object json)
  {
    return UtilObject.ToInt (json);
  }
  

  //格式化时间戳
  public static string FormatTime(int secs, string format="")
  {
    // Adds secs to the epoch in local time. An empty format falls back to a localized
    // year-month-day hour:minute pattern. An int argument selects this overload over the long one.
    DateTime s = System.TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).Add(new TimeSpan(0, 0, secs));
    if (UtilObject.IsNullOrEmpty(format)) {
      format = I18n._("yyyy年MM月dd号 HH:mm");
    }
    return s.ToString(format);
  }
}
