/*
 * Extension readers for dictionaries from a JSON parser, each looking up one key and converting or
 * casting its value. A missing key or wrong type never throws from the lookup: scalar readers fall
 * back to an empty string, 0 or false, and container readers fall back to null. Most of them log
 * an error naming the key. The dictionary itself must not be null.
 */
using UnityEngine;
using System.Collections.Generic;

static class UtilDictionary
{
    public static string ToJsonString(this Dictionary<string, object> s, string key)
    {

        if (s.ContainsKey(key))
        {
            // A key that is present with a null value throws here, because ToString is called on
            // it.
            return s[key].ToString();
        }

        Debug.LogError("parse error key " + key);
        return string.Empty;
    }
    public static int ToJsonInt(this Dictionary<string, object> s, string key)
    {
        int value = 0;

        if (s.ContainsKey(key))
        {
            // A missing key and unparsable text both leave value at 0 and log nothing. For
            // example, "12.5" fails int.TryParse and gives 0.
            if (!int.TryParse(s[key].ToString(), out value))
            {
            }
        }
        else
        {
        }
        return value;
    }

    public static float ToJsonFloat(this Dictionary<string, object> s, string key)
    {
        float value = 0;
        if (s.ContainsKey(key))
        {
            // Parses with the current culture; a failed parse leaves value at 0.
            if (!float.TryParse(s[key].ToString(), out value))
            {
                Debug.LogError("parse error key " + key + s[key]);
            }
        }
        else
        {
            Debug.LogError("parse error key " + key);
        }
        return value;
    }

    /// <summary>
    /// 获取布尔值
    /// </summary>
    public static bool ToJsonBool(this Dictionary<string, object> s, string key)
    {
        bool value = false;
        if (s.ContainsKey(key))
        {
            // bool.TryParse accepts "true" or "false" in any case, so a boxed bool works. Text
            // such as "1" or "0" fails and gives false.
            if (!bool.TryParse(s[key].ToString(), out value))
            {
                Debug.LogError("parse error key " + key + s[key]);
            }
        }
        else
        {
            Debug.LogError("parse error key " + key);
        }
        return value;
    }

    public static Dictionary<string, object> ToJsonDic(this Dictionary<string, object> s, string key)
    {
        // The type check means a nested value of any other type is handled like a missing key.
        if (s.ContainsKey(key) && s[key] is Dictionary<string, object>)
        {
            return (Dictionary<string, object>)s[key];
        }

        Debug.LogError("parse error key " + key);
        return null;
    }
    /// <summary>
    /// Same behaviour as the string-keyed overload, for dictionaries keyed by object.
    /// </summary>
    public static Dictionary<object, object> ToJsonDic(this Dictionary<object, object> s, object key)
    {
        if (s.ContainsKey(key) && s[key] is Dictionary<object, object>)
        {
            return (Dictionary<object, object>)s[key];
        }

        Debug.LogError("parse error key " + key);
        return null;
    }
    public static List<object> ToJsonList(this Dictionary<string, object> s, string key)
    {
        if (s.ContainsKey(key) && s[key] is List<object>)
        {
            return (List<object>)s[key];
        }

        Debug.LogError("parse error key " + key);
        return null;
    }

    /// <summary>
    /// The string key is matched in the object-keyed dictionary by value equality. The value must
    /// be an object[]; a List&lt;object&gt; is treated as missing.
    /// </summary>
    public static object[] ToArray(this Dictionary<object, object> s, string key)
    {
        if (s.ContainsKey(key) && s[key] is object[])
        {
            return (object[])s[key];
        }
        Debug.LogError("parse error key " + key);
        return null;
    }
    /// <summary>
    /// Same lookup and result as ToJsonList, under another name.
    /// </summary>
    public static List<object> ToArray(this Dictionary<string, object> s, string key)
    {
        if (s.ContainsKey(key) && s[key] is List<object>)
        {
            return (List<object>)s[key];
        }

        Debug.LogError("parse error key " + key);
        return null;
    }
}
