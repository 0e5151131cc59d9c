/*
 * Static device and app settings. It switches the frame rate between the value in frame and one
 * frame per second when idle, and it limits auto-rotation to landscape. It also builds a JSON
 * snapshot of app and hardware details, tests for a LAN connection and reads the device
 * identifier. frame is the only state, and it is read when SetDefaultFrameRate runs.
 */
using UnityEngine;
using Sword;
using System.Collections.Generic;
using MiniJSON;


namespace Sword
{

    public class ApplicationUtil
    {
        public ApplicationUtil()
        {
        }

        /// <summary>
        /// Changing this has no effect until SetDefaultFrameRate is called again.
        /// </summary>
        public static int frame = 35;

        public static void SetDefaultFrameRate()
        {
            UnityEngine.Application.targetFrameRate = frame;
        }

        public static void SetIdleFrameRate()
        {
            // One frame per second leaves the app nearly paused until SetDefaultFrameRate restores
            // the normal rate.
            UnityEngine.Application.targetFrameRate = 1;
        }

        #region 强制横屏

        /// <summary>
        /// Sets the orientation.  强制横屏显示
        /// </summary>
        public static void SetOrientation()
        {
            //指定游戏横屏
            Screen.orientation = ScreenOrientation.AutoRotation;
            // AutoRotation with both portrait flags off lets the device flip between the two
            // landscape sides but never turn to portrait.
            Screen.autorotateToLandscapeRight = true;
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToPortrait = false;
            Screen.autorotateToPortraitUpsideDown = false;
        }

        #endregion

        #region APP信息捕获

        public static string GetSystemInfoStr( string uid ,int channelId, int subChannelId, string version,int versionCode)
        {

            // A list rather than a map, so the JSON is a positional array of 21 values whose
            // meaning depends on this exact order.
            List<object> logMap = new List<object>();
            logMap.Add(uid);
            logMap.Add(channelId);
            logMap.Add(subChannelId);
            logMap.Add(version);
            logMap.Add(versionCode);
            
            logMap.Add(SystemInfo.operatingSystem);
            logMap.Add(SystemInfo.processorType);
            logMap.Add(SystemInfo.processorCount);
            logMap.Add(SystemInfo.systemMemorySize);
            logMap.Add(SystemInfo.graphicsMemorySize);
            logMap.Add(SystemInfo.graphicsDeviceName);
            logMap.Add(SystemInfo.graphicsDeviceVendor);
            logMap.Add(SystemInfo.graphicsDeviceID);
            logMap.Add(SystemInfo.graphicsDeviceVendorID);
            logMap.Add(SystemInfo.graphicsDeviceVersion);
            logMap.Add(SystemInfo.graphicsShaderLevel);
            logMap.Add(SystemInfo.graphicsPixelFillrate);
            logMap.Add(SystemInfo.deviceName);
            logMap.Add(SystemInfo.deviceModel);
            // Time values describe the moment of the call, not the device, so two calls give
            // different JSON.
            logMap.Add(UnityEngine.Time.timeSinceLevelLoad);
            logMap.Add(UnityEngine.Time.deltaTime);

            string SystemJson = Json.Serialize(logMap);
            return SystemJson;
        }


        //检测wifi
        public static bool IsWifi()
        {
            // Only LAN reachability counts, which Unity reports for Wi-Fi or cable. Mobile data or
            // no connection returns false.
            if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
            {
                return true;
            }

            return false;
        }

        public static string GetMac()
        {
            string mac = string.Empty;
            // Returns Unity's device identifier, not a hardware MAC address.
            mac = SystemInfo.deviceUniqueIdentifier;
            return mac;
        }

        #endregion
    }

}
