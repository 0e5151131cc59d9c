/*
 * Conversion extensions for loosely typed values such as parsed JSON. They turn numbers into int,
 * byte, ushort and float, numeric lists and arrays into Vector3 and Vector2, and typed arrays into
 * nested List<object>. ToInt is the hub that ToByte, ToUshort and Toint pass through, and the
 * Vector3 readers pass through ToFloat. The ArrayToList overloads build the same nested
 * List<object> shape that the list readers accept, so data held in typed arrays can be read by
 * code written for parsed lists, such as ToVec3List.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Sword
{
    public static class UtilObject
    {
        public static int ToInt(this object obj)
        {
            // Null gives 0 instead of throwing.
            if (obj == null)
                return 0;
            int temp = 0;

            // Convert.ToInt32 rounds a float to the nearest integer, with halves going to even:
            // 2.5 gives 2 and 3.5 gives 4.
            if (obj is float)
            {
                temp = Convert.ToInt32(obj);
            }
            else if (obj is int)
            {
                temp = (int)obj;
            }
            else if (obj is long)
            {
                // In the default unchecked context, this cast keeps only the low 32 bits of a long
                // outside the int range.
                temp = (int)((long)obj);
            }
            else if (obj is Enum)
            {
                // Unboxing straight to int requires the enum's underlying type to be int.
                temp = (int)obj;
            }
            else
            {
                // All other types, including doubles and strings, go through their text. "7"
                // parses directly; "3.7" fails int.TryParse, parses as a float and rounds to 4;
                // text that is neither leaves 0.
                bool canBeInt = int.TryParse(obj.ToString(), out temp);
                if (!canBeInt)
                {
                    float tempFloat;
                    // float.TryParse uses the current culture's decimal separator.
                    canBeInt = float.TryParse(obj.ToString(), out tempFloat);
                    if (canBeInt)
                    {
                        temp = Convert.ToInt32(tempFloat);
                    }
                }
            }
            return temp;

        }

        public static byte ToByte(this object obj)
        {
            int value = obj.ToInt();
            // Convert.ToByte throws OverflowException outside 0 to 255, so a value of 300 fails.
            return Convert.ToByte(value);
        }

        public static ushort ToUshort(this object obj)
        {
            int value = obj.ToInt();
            // Throws OverflowException outside 0 to 65535, so any negative value fails.
            return Convert.ToUInt16(value);
        }

        public static int Toint(this object obj)
        {
            return ToInt(obj);
        }

        public static string Tostring(this object obj)
        {
            // Calling this on a null reference throws, unlike ToInt and ToFloat, which return 0.
            return obj.ToString();
        }

        /// <summary>
        /// Reads the first three elements as x, y and z. Fewer than three elements throws, and any
        /// extra elements are ignored.
        /// </summary>
        public static Vector3 ToVec3(this List<object> objs)
        {
            return new Vector3(objs[0].ToFloat(),
                objs[1].ToFloat(),
                objs[2].ToFloat());
        }

        /// <summary>
        /// Each element is boxed and then converted with ToFloat.
        /// </summary>
        public static Vector3 ToVec3(this int[] objs)
        {
            return new Vector3(objs[0].ToFloat(),
                objs[1].ToFloat(),
                objs[2].ToFloat());
        }

        public static Vector3 ToVec3(this short[] objs)
        {
            return new Vector3(objs[0].ToFloat(),
                objs[1].ToFloat(),
                objs[2].ToFloat());
        }

        public static Vector3 ToVec3(this float[] objs)
        {
            return new Vector3(objs[0].ToFloat(),
                objs[1].ToFloat(),
                objs[2].ToFloat());
        }

        public static List<Vector3> ToVec3List(this List<object> objList)
        {
            List<Vector3> _slots = new List<Vector3>();

            // Null entries are skipped, so the result can be shorter than the input.
            for (int i = 0; i < objList.Count; i++)
            {
                object obj = objList[i];
                if (obj == null)
                {
                    continue;
                }

                // Each non-null entry must be a List<object> with at least three numeric elements.
                // Any other type gives null here and then throws when indexed.
                List<object> _obj = obj as List<object>;
                float[] va = new float[3];
                for (int idx = 0; idx < 3; idx++)
                {
                    va[idx] = (float)Convert.ToDouble(_obj[idx]);
                }

                Vector3 v = new Vector3(va[0], va[1], va[2]);
                _slots.Add(v);
            }
            return _slots;
        }

        public static List<Vector3> ToVec3List(this float[][] objList)
        {
            List<Vector3> _slots = new List<Vector3>();

            // Works like the List<object> overload: null rows are skipped and each row needs at
            // least three values.
            for (int i = 0; i < objList.Length; i++)
            {
                object obj = objList[i];
                if (obj == null)
                {
                    continue;
                }

                float[] _obj = obj as float[];
                float[] va = new float[3];
                for (int idx = 0; idx < 3; idx++)
                {
                    va[idx] = (float)((double)_obj[idx]);
                }

                Vector3 v = new Vector3(va[0], va[1], va[2]);
                _slots.Add(v);
            }
            return _slots;
        }

        /// <summary>
        /// Builds each Vector2 from the first two ints of a row and skips null rows.
        /// </summary>
        public static List<Vector2> ToVec2List(this int[][] objList)
        {
            List<Vector2> _slots = new List<Vector2>();

            for (int i = 0; i < objList.Length; i++)
            {
                object obj = objList[i];
                if (obj == null)
                {
                    continue;
                }

                int[] _obj = obj as int[];

                Vector2 v = new Vector2(_obj[0], _obj[1]);
                _slots.Add(v);
            }
            return _slots;
        }


        /// <summary>
        /// Any nonzero value, including a negative one, is true.
        /// </summary>
        public static bool ToBool(this int o)
        {
            if (o == 0)
            {
                return false;
            }
            return true;
        }


        public static float ToFloat(this object obj)
        {
            if (obj == null)
                return 0;
            // Convert.ToSingle accepts boxed numbers and numeric strings, and throws
            // FormatException for other text.
            return Convert.ToSingle(obj);
        }

        public static T GetListElem<T>(this object obj, int index)
        {
            // The as cast succeeds only for a List of exactly T. Anything else gives null, which
            // throws NullReferenceException on the indexer.
            List<T> tlist = obj as List<T>;
            return tlist[index];
        }

        public static void Add<T>(this Queue<T> queue, T obj)
        {
            // Lets a Queue be filled through an Add call; it only calls Enqueue.
            queue.Enqueue(obj);
        }

        public static T GetLast<T>(this List<T> list)
        {
            // A null or empty list gives default(T) instead of throwing.
            if (list == null || list.Count == 0)
                return default(T);

            int count = list.Count;
            return list[count - 1];
        }


        public static bool IsNullOrEmpty(this string str)
        {
            return string.IsNullOrEmpty(str);
        }

        #region 对数组转成List<object> 的支持
        /// <summary>
        /// Boxes each element into a list presized to the array length; a null array throws on
        /// Length.
        /// </summary>
        public static List<object> ArrayToList(this string[] strArr)
        {
            List<object> list = new List<object>(strArr.Length);
            foreach (string str in strArr)
            {
                list.Add(str);
            }
            return list;
        }

        public static List<object> ArrayToList(this float[] strArr)
        {
            List<object> list = new List<object>(strArr.Length);
            foreach (float value in strArr)
            {
                list.Add(value);
            }
            return list;
        }

        public static List<object> ArrayToList(this int[] strArr)
        {
            List<object> list = new List<object>(strArr.Length);
            foreach (int value in strArr)
            {
                list.Add(value);
            }
            return list;
        }

        public static List<object> ArrayToList(this short[] strArr)
        {
            List<object> list = new List<object>(strArr.Length);
            foreach (short value in strArr)
            {
                list.Add(value);
            }
            return list;
        }

        public static List<object> ArrayToList(this byte[] strArr)
        {
            List<object> list = new List<object>(strArr.Length);
            foreach (byte value in strArr)
            {
                list.Add(value);
            }
            return list;
        }

        /// <summary>
        /// Each row becomes its own nested List&lt;object&gt; through the one-dimensional overload.
        /// For example, {{"a","b"},{"c"}} becomes a list of two lists holding 2 and 1 elements. A
        /// null row throws.
        /// </summary>
        public static List<object> ArrayToList(this string[][] strArr)
        {
            List<object> list = new List<object>(strArr.Length);
            foreach (string[] value in strArr)
            {
                list.Add(ArrayToList(value));
            }
            return list;
        }

        public static List<object> ArrayToList(this float[][] strArr)
        {
            List<object> list = new List<object>(strArr.Length);
            foreach (float[] value in strArr)
            {
                list.Add(ArrayToList(value));
            }
            return list;
        }

        public static List<object> ArrayToList(this int[][] strArr)
        {
            List<object> list = new List<object>(strArr.Length);
            foreach (int[] value in strArr)
            {
                list.Add(ArrayToList(value));
            }
            return list;
        }

        public static List<object> ArrayToList(this short[][] strArr)
        {
            List<object> list = new List<object>(strArr.Length);
            foreach (short[] value in strArr)
            {
                list.Add(ArrayToList(value));
            }
            return list;
        }

        public static List<object> ArrayToList(this byte[][] strArr)
        {
            List<object> list = new List<object>(strArr.Length);
            foreach (byte[] value in strArr)
            {
                list.Add(ArrayToList(value));
            }
            return list;
        }


        /// <summary>
        /// Copies the array element by element into a new List&lt;int&gt;.
        /// </summary>
        public static List<int> ToIntList(this int[] obj)
        {
            List<int> list = new List<int>();
            for (int i = 0, len = obj.Length; i < len; i++)
            {
                list.Add(obj[i]);
            }


            return list;
        }
        #endregion
    }
}
