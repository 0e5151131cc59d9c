/*
 * String extensions for parsing hex colours and numbers, and for cutting text around a marker.
 */
using UnityEngine;
using System;

/// <summary>
/// 字符串扩展类
/// </summary>
public static class StringExt
{
    /// <summary>
    /// 字符串转颜色值
    /// </summary>
    public static Color ToColor(this string In)
    {
        // Six hex digits are read as RGB with full alpha: FF8000 gives r 1, g 128/255, b 0.
        if (In.Length == 6)
        {
            int rgb = int.Parse(In, System.Globalization.NumberStyles.HexNumber);
            byte r = System.Convert.ToByte((rgb & 0xFF0000) >> 16);
            byte g = System.Convert.ToByte((rgb & 0x00FF00) >> 8);
            byte b = System.Convert.ToByte(rgb & 0x0000FF);

            return new Color(r / 255f, g / 255f, b / 255f);
        }
        else
        {
            // Any other length is read as RRGGBBAA; FF000080 is red at alpha 128/255. Values with
            // the top bit set parse as negative ints, but masking with uint constants promotes to
            // long, so each shift still gives 0 to 255.
            int rgb = int.Parse(In, System.Globalization.NumberStyles.HexNumber);
            byte r = System.Convert.ToByte((rgb & 0xFF000000) >> 24);
            byte g = System.Convert.ToByte((rgb & 0x00FF0000) >> 16);
            byte b = System.Convert.ToByte((rgb & 0x0000FF00) >> 8);
            byte a = System.Convert.ToByte(rgb & 0x000000FF);

            return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
        }
    }

    /// <summary>
    /// 字符串转long类型
    /// </summary>
    public static long ToLong(this string In)
    {
        // Parses with the current culture's number format.
        return long.Parse(In);
    }

    /// <summary>
    /// 字符串转float类型
    /// </summary>
    public static float ToFloat(this string In)
    {
        return float.Parse(In);
    }

    /// <summary>
    /// 去除左侧的字符串。
    /// 用法举例："assets-resources-textures-npc".TrimLeft("assets-resources-");
	/// 结果："textures-npc"
    /// </summary>   
    public static string TrimLeft(this string s, string left)
    {
        // Cuts at the first occurrence anywhere, not only at the start:
        // "x-assets-y".TrimLeft("assets-") gives "y".
        int i = s.IndexOf(left);
        if (i == -1)
            return s;

        return s.Substring(i + left.Length);
    }

    /// <summary>
    /// 去除右侧字符串。
    /// 用法举例："assets-resources-textures-npc".TrimRight("-npc");
	/// 结果："assets-resources-textures"
    /// </summary>     
    public static string TrimRight(this string s, string right)
    {
        // Cuts at the last occurrence and also drops anything after it.
        int i = s.LastIndexOf(right);
        if (i == -1)
            return s;
        return s.Substring(0, i);
    }

    /// <summary>
    /// 去除左右两侧的字符串。
    /// 用法举例："assets-resources-textures-npc".TrimBoth("assets-", "-npc");
	/// 结果："resources-textures"
    /// </summary>   
    public static string TrimBoth(this string s, string left, string right)
    {
        s = TrimLeft(s, left);
        s = TrimRight(s, right);
        return s;
    }
}
