/*
 * Logging front end whose methods carry Conditional("LOG"). The compiler drops every call to them,
 * including evaluation of the arguments, unless the calling code defines the LOG symbol. Log picks
 * a Unity console channel for each SCLogType and prefixes the local time. DebugLog and NetLog wrap
 * text in Unity rich-text color tags.
 */
using UnityEngine;
using System.Text;
using System;
using System.Diagnostics;
public class UtilLog
{
    /// <summary>
    /// Stored as a byte, with values from 0 for Normal to 6 for Net.
    /// </summary>
    public enum SCLogType : byte
    {
        Normal = 0,
        Debug,
        Warning,
        Exception,
        Error,
        Special,
        Net,
    };

    #region Private

    [Conditional("LOG")]
    static void Log(object oLog, SCLogType logType)
    {
        // A null oLog throws here, before any channel is chosen.
        string logText = oLog.ToString();
        switch (logType)
        {
            // Normal, Special and Net write nothing in this switch.
            case SCLogType.Normal:
                break;
            case SCLogType.Debug:
                UnityEngine.Debug.Log("【Time: " + DateTime.Now + "】 " + logText);
                break;
            case SCLogType.Warning:
                UnityEngine.Debug.LogWarning("【Time: " + DateTime.Now + "】 " + logText);
                break;
            // Exception and Error both go to the error channel with the same timestamp prefix.
            case SCLogType.Exception:
                UnityEngine.Debug.LogError("【Time: " + DateTime.Now + "】 " + logText);
                break;
            case SCLogType.Error:
                UnityEngine.Debug.LogError("【Time: " + DateTime.Now + "】 " + logText);
                break;
            case SCLogType.Special:
                break;
            case SCLogType.Net:
                break;
            default:
                break;
        }
    }

    #endregion
    #region Public

    [Conditional("LOG")]
    public static void LogNormal(object oLog)
    {
    }

    [Conditional("LOG")]
    public static void LogDebug(object oLog)
    {
    }

    [Conditional("LOG")]
    public static void LogWarning(object oLog)
    {
    }

    [Conditional("LOG")]
    public static void LogException(object oLog)
    {
    }

    [Conditional("LOG")]
    public static void LogError(object oLog)
    {
    }

    [Conditional("LOG")]
    public static void LogSpecial(object log)
    {

    }

    [Conditional("LOG")]
    public static void LogNet(object oLog)
    {
    }

    #endregion

    [Conditional("LOG")]
    static void DebugLog(object text)
    {
        // The text is placed between an opening and a closing color tag, which the Unity console
        // renders as colored text.
        StringBuilder sb = new StringBuilder();
        sb.Append("<color=#00ff00>");
        sb.Append(text);
        sb.Append("</color>");
        UnityEngine.Debug.Log(sb.ToString());
    }

    [Conditional("LOG")]
    static void NetLog(object text)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<color=#00ffff>");
        sb.Append(text);
        sb.Append("</color>");
        UnityEngine.Debug.Log(sb.ToString());
    }
}
