/*
 * Holds the database file names, the Excel folders, and the connection strings and paths built
 * from them. The connection-string fields are formatted once, when the class is first used, while
 * the two path properties rebuild their string on every read.
 */
using System;
using UnityEngine;

namespace SolbeTro
{
    //常量信息类
    public class ConstInfo
    {
        //获取配置数据库的路径
        public static string DBConfig = "gameConfig.db";
        //获取用户数据库的路径
        public static string DBUser = "UserData.db";
        //配置Excel表的路径
        public static string ExcelPathConfig = "Assets/Excel/Config/";
        //用户Excel表的路径
        public static string ExcelPathUser = "Assets/Excel/User/";

        /// <summary>
        /// The Base strings point at the copies shipped in streamingAssets, and the Local ones at
        /// the same file names under persistentDataPath.
        /// </summary>
        public static string BaseConfigDB = String.Format("data source={0}/{1}", Application.streamingAssetsPath, DBConfig);
        public static string BaseUserDB = String.Format("data source={0}/{1}", Application.streamingAssetsPath, DBUser);
        public static string LocalConfigDB = String.Format("data source={0}/{1}", Application.persistentDataPath, DBConfig);
        public static string LocalUserDB = String.Format("data source={0}/{1}", Application.persistentDataPath, DBUser);
        public static string DBBasePath
        {
            get
            {
                // Builds a jar:file URL into the assets folder of the package found at
                // Application.dataPath.
                return string.Format("jar:file://{0}!/assets/", Application.dataPath);//安卓下路径
            }
        }
        public static string DBCopyPath
        {
            get
            {
                return string.Format("{0}/", Application.persistentDataPath); //音频、视频、图片等下载到本地   
            }
        }
    }
}
