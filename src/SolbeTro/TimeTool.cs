/*
 * Time helpers: differences in a unit, countdown text, the start of a day, half day or week, and
 * Unix time stamps.
 */
using System;

namespace SolbeTro
{
    public static class TimeTool
    {
        /// <summary>a - b in days ("d"), hours ("H"), minutes ("M") or seconds ("S").</summary>
        public static double GetDiff(DateTime a, DateTime b, string unit)
        {
            TimeSpan span = a - b;
            switch (unit)
            {
                case "d": return span.TotalDays;
                case "H": return span.TotalHours;
                case "M": return span.TotalMinutes;
                case "S": return span.TotalSeconds;
                default: throw new ArgumentException("unit " + unit);
            }
        }

        /// <summary>Seconds as two-digit hours, minutes and seconds.</summary>
        public static string[] ToFormateTime(int seconds)
        {
            return new string[] { (seconds / 3600).ToString("00"), (seconds % 3600 / 60).ToString("00"), (seconds % 60).ToString("00") };
        }

        /// <summary>Seconds as "hh:mm:ss" with the given separator.</summary>
        public static string ToFormateTime(int seconds, string separator)
        {
            return string.Join(separator, ToFormateTime(seconds));
        }

        public static DateTime GetDateTimeOfZero(this DateTime time)
        {
            return time.Date;
        }

        public static DateTime GetDateTimeOfHalf(this DateTime time)
        {
            return time.Date.AddHours(12);
        }

        /// <summary>Monday 0:00 of the week the time falls in.</summary>
        public static DateTime GetDateTimeOfMonday(this DateTime time)
        {
            return time.Date.AddDays(-(((int)time.DayOfWeek + 6) % 7));
        }

        public static long DateTimeToTimestamp(DateTime time)
        {
            return new DateTimeOffset(time).ToUnixTimeSeconds();
        }
    }
}
