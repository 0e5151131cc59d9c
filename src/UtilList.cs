/*
 * Index-based readers over parsed JSON lists. They return null, 0 or an empty string when the list
 * is null or the index is past the end.
 */
using UnityEngine;
using System.Collections.Generic;

static class UtilList
{
    public static List<object> ToList(this List<object> s, int key)
    {
        // Only the upper bound is checked, so a negative index throws on the indexer.
        if (s != null && s.Count > key)
        {
            var obj = s[key] as List<object>;
            return obj;
        }
        return null;
    }

    public static int ToListInt(this List<object> s, int key)
    {
        if (s != null && s.Count > key)
        {
            // Convert.ToInt32 turns a null element into 0, parses numeric strings and rounds
            // floating-point values.
            return System.Convert.ToInt32(s[key]);
        }
        return 0;

    }

    public static string ToString(this List<object> s, int key)
    {
        if (s != null && s.Count > key)
        {
           return s[key].ToString();
        }
        return string.Empty;
    }
}
