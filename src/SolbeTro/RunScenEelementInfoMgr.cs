/*
 * Turns group content strings into RunSceneElementInfo lists, copies such lists entry by entry,
 * and sorts them in place by positionX. Parsing and cloning both produce new info objects that
 * callers then edit, and the sort lets spawning stop at the first entry that is out of range.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SolbeTro
{
    /// <summary>
    /// 运行中的RunSceneElementInfo的管理器
    /// 1.对数据文件进行数据转存
    /// 2.对数据进行分块排序
    /// 3.复制数据
    /// </summary>
    public class RunScenEelementInfoMgr
    {
        //复制一份List
        public static List<RunSceneElementInfo> CloneItemList(List<RunSceneElementInfo> list)
        {
            // Each field is copied into a new object; the vectors and the quaternion are structs
            // and copy by value, while parent still points at the same Transform.
            List<RunSceneElementInfo> tempList = new List<RunSceneElementInfo>();
            for (int i = 0; i < list.Count; i++)
            {
                RunSceneElementInfo info = new RunSceneElementInfo();
                info.prefabName = list[i].prefabName;
                info.pos = list[i].pos;
                info.rotate = list[i].rotate;
                info.scale = list[i].scale;
                info.otherInfo = list[i].otherInfo;
                info.positionX = list[i].positionX;
                info.parent = list[i].parent;
                tempList.Add(info);
            }
            return tempList;
        }

        //  "ItemGroupData1|4219,0,0^0*0* 0* 0* 1|0
        //  string data ->  RunSceneElementInfo prefabName a* b* c
        public static List<RunSceneElementInfo> ExplainContentStr(string strContent)
        {
            List<RunSceneElementInfo> result = new List<RunSceneElementInfo>();
            // Records are separated by '|' and fields by '^'. Field 0 is the prefab name, field 1
            // is x*y*z, field 2 is four rotation values or empty, optional field 3 is three scale
            // values, and optional field 4 is extra text. Every record needs at least three
            // fields, or reading strlist[1] or strlist[2] throws.
            string[] strheads = strContent.Split('|');
            for (int i = 0; i < strheads.Length; i++)
            {
                string[] strlist = strheads[i].Split('^');
                RunSceneElementInfo info = new RunSceneElementInfo();
                info.prefabName = strlist[0];

                // Splitting on '*' can leave leading spaces such as ' 0.0', which float.Parse
                // accepts by default.
                string[] poslist = strlist[1].Split('*');
                Vector3 pos = new Vector3(float.Parse(poslist[0]),
                                           float.Parse(poslist[1]),
                                           float.Parse(poslist[2]));
                info.pos = pos;

                //旋转四元数
                Quaternion q = new Quaternion();
                // An empty field, or exactly this identity text, gives the identity rotation
                // without any parsing.
                if (strlist[2] == "" || strlist[2] == "0.0* 0.0* 0.0* 1.0")
                {
                    q.x = 0;
                    q.y = 0;
                    q.z = 0;
                    q.w = 1;
                }
                else
                {
                    string[] rotatelist = strlist[2].Split('*');
                    q.x = float.Parse(rotatelist[0]);
                    q.y = float.Parse(rotatelist[1]);
                    q.z = float.Parse(rotatelist[2]);
                    q.w = float.Parse(rotatelist[3]);
                }
                info.rotate = q;
                // A record with no scale field gets scale one, and a record with no fifth field
                // gets an empty otherInfo.
                if (strlist.Length >= 4)//考虑到缩放
                {
                    Vector3 scale;
                    if (strlist[3] == "" || strlist[3] == "1.0* 1.0* 1.0")
                    {
                        scale = Vector3.one;
                    }
                    else
                    {
                        string[] scalelist = strlist[3].Split('*');
                        scale = new Vector3(float.Parse(scalelist[0]),
                                                   float.Parse(scalelist[1]),
                                                   float.Parse(scalelist[2]));
                    }
                    info.scale = scale;
                }
                else
                {
                    info.scale = new Vector3(1, 1, 1);
                }
                if (strlist.Length >= 5)//考虑到其他信息
                {
                    info.otherInfo = strlist[4];
                }
                else
                {
                    info.otherInfo = string.Empty;
                }

                // positionX and parent are left unset here; ElementGroupMgr fills them in for each
                // group.
                info.positionX = 0;
                info.parent = null;

                result.Add(info);
            }
            return result;
        }

        /// <summary>
        /// Sorts the inclusive range left..right ascending by positionX. An empty or one-element
        /// range returns at once, so passing count-1 of -1 for an empty list does nothing. Entries
        /// with equal keys may change order.
        /// </summary>
        public static void QuickSort(List<RunSceneElementInfo> unsort, int left, int right)
        {
            //截取最小的子序列.
            if (left < right)
            {
                int pos = Partition(unsort, left, right);

                QuickSort(unsort, left, pos - 1);
                QuickSort(unsort, pos + 1, right);

            }
        }

        /// <summary>
        /// Takes the first element as the pivot and moves values into the hole it leaves. Scanning
        /// from the right, the first value below the pivot fills the hole; then from the left, the
        /// first value above it fills the new hole, until the two ends meet and the pivot drops in.
        /// With positionX 5,8,2 the 2 moves to index 0, the 8 to index 2, and 5 lands at index 1,
        /// which is returned.
        /// </summary>
        static int Partition(List<RunSceneElementInfo> oriList, int begin, int end)
        {
            RunSceneElementInfo temp = oriList[begin];//默认将第一个数组看成待插入的哨兵位置.
            float v = oriList[begin].positionX;//标志值.
            while (begin < end)
            {
                //右边最后一个小于基准值的值替换掉哨兵位置.
                while (begin < end && v <= oriList[end].positionX)
                {
                    end--;
                }
                oriList[begin] = oriList[end];

                while (begin < end && v >= oriList[begin].positionX)
                {
                    begin++;
                }
                oriList[end] = oriList[begin];
            }
            oriList[begin] = temp;

            return begin;
        }
    }
}
