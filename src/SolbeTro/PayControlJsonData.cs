/*
 * Holds purchase and gift-offer settings parsed from JSON and answers typed queries for them,
 * replacing out-of-range values with values from a bundled copy. RefreshData fills two
 * dictionaries. data comes from either the bundled PayControl resource or the PayControl.txt file,
 * depending on useDefault. defaultData always comes from the bundled resource. Getters read data
 * first and, for a fixed set of keys, check the value against an allowed set, using defaultData
 * when the check fails. WriteData only saves text to the file; it affects lookups once useDefault
 * is false and RefreshData runs again.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;

namespace SolbeTro
{
    public class PayControlJsonData : Singleton<PayControlJsonData>
    {
        /// <summary>
        /// Resource name without an extension, as Resources.Load expects; the same asset holds the
        /// live settings while useDefault is true and is always the fallback source.
        /// </summary>
        private const string DefaultFilePath = "PayControl";
        private const string FileName = "PayControl.txt";

        /// <summary>
        /// Consulted first by every getter; replaced as a whole on each RefreshData.
        /// </summary>
        public Dictionary<string, object> data = new Dictionary<string, object>();
        /// <summary>
        /// Used only as a fallback; a value taken from here is returned as is, without passing the
        /// range check itself.
        /// </summary>
        public Dictionary<string, object> defaultData = new Dictionary<string, object>();

        /// <summary>
        /// Static, so it is shared by all instances; while true, data and defaultData are parsed
        /// from the same bundled text and hold the same content.
        /// </summary>
        public static bool useDefault = true;

        public PayControlJsonData()
        {
            // Loads both dictionaries at construction, so getters can be called as soon as the
            // instance exists.
            RefreshData();
        }

        public void RefreshData()
        {
            string content;
            if (useDefault)
            {
                var textAsset = Resources.Load(DefaultFilePath) as TextAsset;
                content = textAsset.text;
                // MiniJSON yields a JSON object as Dictionary<string, object>; if the top-level
                // JSON value is not an object, the 'as' cast gives null.
                data = Json.Deserialize(content) as Dictionary<string, object>;
            }
            else
            {
                content = FileTool.ReadFile(FileName);
                data = Json.Deserialize(content) as Dictionary<string, object>;
            }

            // defaultData is reloaded from the resource on every refresh, whatever useDefault
            // holds.
            var defaultTextAsset = Resources.Load(DefaultFilePath) as TextAsset;
            content = defaultTextAsset.text;
            defaultData = Json.Deserialize(content) as Dictionary<string, object>;
        }

        public static void WriteData(string content)
        {
            // Only saves the text; data keeps its current contents until RefreshData runs with
            // useDefault false.
            FileTool.createORwriteFile(FileName, content);
        }

        /// <summary>
        /// A missing key throws, and a value that isn't an integer string throws in int.Parse.
        /// Values go through ToString because MiniJSON stores JSON numbers as long or double, not
        /// int.
        /// </summary>
        public int GetInt(string key)
        {
            var value = int.Parse(data[key].ToString());
            // The listed keys are on/off flags, and only 0 or 1 is kept: mall = 5 returns
            // defaultData's mall instead. A key that isn't listed returns whatever is stored.
            switch (key)
            {
                case "mall":
                case "threeYuan":
                case "oneKey":
                case "recommend":
                case "twoButtrn":
                case "chargingShow":
                    {
                        if (value != 1 && value != 0)
                        {
                            return int.Parse(defaultData[key].ToString());
                        }
                        break;
                    }
            }

            return value;
        }

        /// <summary>
        /// Same pattern as GetInt for text settings: chargingCueFuzziness must be exactly one of
        /// the strings 0 to 3, so 4 or 01 falls back to the default.
        /// </summary>
        public string GetString(string key)
        {
            var value = data[key].ToString();
            switch (key)
            {
                case "chargingCueFuzziness":
                    {
                        if (value != "0" && value != "1" && value != "2" && value != "3")
                        {
                            return defaultData[key].ToString();
                        }
                        break;
                    }
            }

            return value;
        }
        /// <summary>
        /// Unlike GetInt, falls back when giftsType is absent rather than when its value is out of
        /// range; any value that is present is parsed and returned.
        /// </summary>
        public int GetGiftsType()
        {
            if (data.ContainsKey("giftsType"))
            {
                return int.Parse(data["giftsType"].ToString());
            }
            return int.Parse(defaultData["giftsType"].ToString());
        }

        /// <summary>
        /// Walks two levels of nested JSON objects, mainKey then subKey, in data or, when
        /// isUseDefaultData is true, in defaultData; a missing key throws, and a non-object value
        /// fails the cast.
        /// </summary>
        private Dictionary<string, object> GetDictionary(string mainKey, string subKey, bool isUseDefaultData = false)
        {
            if (isUseDefaultData == false)
            {
                var mainDictionary = (Dictionary<string, object>)data[mainKey];
                var subDictionary = (Dictionary<string, object>)mainDictionary[subKey];
                return subDictionary;
            }

            var defaultMainDictionary = (Dictionary<string, object>)defaultData[mainKey];
            var defaultSubDictionary = (Dictionary<string, object>)defaultMainDictionary[subKey];
            return defaultSubDictionary;
        }

        private Dictionary<string, object> GetSpecialGiftsMap(string subKey, bool isUseDefaultData = false)
        {
            return GetDictionary("specialGiftsMap", subKey, isUseDefaultData);
        }

        /// <summary>
        /// Reads key from the specialGiftsMap entry named type_ plus the number, so type 4 reads
        /// specialGiftsMap.type_4. The default entry is fetched before any check, so defaultData
        /// must contain the same type_N entry even for keys that are never checked.
        /// </summary>
        public int GetIntOfSpecialGiftsMap(int type, string key)
        {
            var source = GetDictionary("specialGiftsMap", "type_" + type);
            var defaultSource = GetDictionary("specialGiftsMap", "type_" + type, true);

            var value = int.Parse(source[key].ToString());
            // Allowed sets per type are: 1, popRule 1-3 and followUp and leadSign 0/1; 2, popRule
            // 1-5; 3, popLimit 0/1; 4, popRule 0, 1 or 3; 5, popRule 1/2 and closeButton 0/1; 6
            // and 8, popRule 1/2; 7, chargeType 1/2. A value outside its set returns the default
            // entry's value.
            if (type == 1)
            {
                switch (key)
                {
                    case "popRule":
                        {
                            if (value != 1 && value != 2 && value != 3)
                            {
                                return int.Parse(defaultSource[key].ToString());
                            }
                            break;
                        }
                    case "followUp":
                        {
                            if (value != 0 && value != 1)
                            {
                                return int.Parse(defaultSource[key].ToString());
                            }
                            break;
                        }
                    case "leadSign":
                        {
                            if (value != 0 && value != 1)
                            {
                                return int.Parse(defaultSource[key].ToString());
                            }
                            break;
                        }
                }
            }
            if (type == 2)
            {
                switch (key)
                {
                    case "popRule":
                        {
                            if (value != 1 && value != 2 && value != 3 && value != 4 && value != 5)
                            {
                                return int.Parse(defaultSource[key].ToString());
                            }
                            break;
                        }
                }
            }
            if (type == 3)
            {
                switch (key)
                {
                    case "popLimit":
                        {
                            if (value != 0 && value != 1)
                            {
                                return int.Parse(defaultSource[key].ToString());
                            }
                            break;
                        }
                }
            }
            if (type == 4)
            {
                switch (key)
                {
                    case "popRule":
                        {
                            // 2 is not in this set, so a type 4 popRule of 2 returns the default.
                            if (value != 0 && value != 1 && value != 3)
                            {
                                return int.Parse(defaultSource[key].ToString());
                            }
                            break;
                        }
                }
            }
            if (type == 5)
            {
                switch (key)
                {
                    case "popRule":
                        {
                            if (value != 1 && value != 2)
                            {
                                return int.Parse(defaultSource[key].ToString());
                            }
                            break;
                        }
                    case "closeButton":
                        {
                            if (value != 0 && value != 1)
                            {
                                return int.Parse(defaultSource[key].ToString());
                            }
                            break;
                        }
                }
            }
            if (type == 6)
            {
                switch (key)
                {
                    case "popRule":
                        {
                            if (value != 1 && value != 2)
                            {
                                return int.Parse(defaultSource[key].ToString());
                            }
                            break;
                        }
                }
            }
            if (type == 7)
            {
                switch (key)
                {
                    case "chargeType":
                        {
                            if (value != 1 && value != 2)
                            {
                                return int.Parse(defaultSource[key].ToString());
                            }
                            break;
                        }
                }
            }
            if (type == 8)
            {
                switch (key)
                {
                    case "popRule":
                        {
                            if (value != 1 && value != 2)
                            {
                                return int.Parse(defaultSource[key].ToString());
                            }
                            break;
                        }
                }
            }

            // Reached when the value passed its check or when the type and key pair has no check
            // at all.
            return value;
        }

        /// <summary>
        /// Returns the raw text of the entry, with no range check and no default fallback.
        /// </summary>
        public string GetStringOfSpecialGiftsMap(int type, string key)
        {
            var source = GetDictionary("specialGiftsMap", "type_" + type);

            var value = source[key].ToString();
            return value;
        }

        /// <summary>
        /// Goes through GetInt, so an out-of-range chargingShow has already been replaced by the
        /// default before the comparison with 1.
        /// </summary>
        public bool GetChargingShow()
        {
            return GetInt("chargingShow") == 1 ? true : false;
        }
    }
}
