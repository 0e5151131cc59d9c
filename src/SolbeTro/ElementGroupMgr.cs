/*
 * Builds the element lists for one section. Each group ID is resolved to a list of item or road
 * entries, either taken from a per-ID cache or parsed from CSV content. Every entry gets its
 * absolute X and its group transform before being appended to itemInfoList or roadInfoList. Init
 * has to run first, because it attaches the RunSceneElementMgr that later spawns and recycles
 * these entries by distance. ReSortElement has to run after the lists are filled, since spawning
 * walks them in ascending X order, and RecycleGroup and Clear tear the group down again.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using PathologicalGames;

namespace SolbeTro
{
    /// <summary>
    /// 管理一个ItemGroup或者RoadGroup
    /// </summary>
    public class ElementGroupMgr : MonoBehaviour
    {
        RunSceneElementMgr runSceneElementMgr;
        public List<RunSceneElementInfo> itemInfoList = new List<RunSceneElementInfo>();
        public List<RunSceneElementInfo> roadInfoList = new List<RunSceneElementInfo>();

        public ElementGroupMgr Init(Section section)
        {
            // The spawner is added to this same GameObject, so its transform is the one whose
            // local X ReSortElement adds.
            runSceneElementMgr = gameObject.AddComponent<RunSceneElementMgr>().Init(this, section);

            itemInfoList.Clear();
            roadInfoList.Clear();
            return this;
        }

        //通过道具组ID生成新的组,返回组节点.
        public Transform GenerateItemGroupByID(string ID, RunSceneElementInfo groupCon)
        {
            // Worked case: with the section at x=100, the group entry at x=5 and an item at x=2
            // inside the group, positionX is 107 before ReSortElement adds its own offset.
            Vector3 groupPos = SectionMgr.Instance.transform.localPosition + groupCon.pos;

            // The group object is created at the default position with no parent, and each entry's
            // pos is later used as its local position under it.
            GameObject group = new GameObject();
            group.name = "ItemGruopGO:" + ID;

            List<RunSceneElementInfo> list;

            // int.Parse throws a FormatException if ID is not an integer.
            int intID = int.Parse(ID);
            // A key that is present but maps to a null or empty list counts as a miss; it is
            // reparsed and the entry is overwritten.
            if (Section.itemCacheTable.Contains(intID) &&
                (List<RunSceneElementInfo>)Section.itemCacheTable[intID] != null &&
                ((List<RunSceneElementInfo>)Section.itemCacheTable[intID]).Count > 0)
            {
                // Cloning keeps the per-group edits made below out of the cached entries.
                list = RunScenEelementInfoMgr.CloneItemList((List<RunSceneElementInfo>)Section.itemCacheTable[intID]);
            }
            else
            {
                string strContent = CsvDataBase<ItemGroupData>.Instance.GetContent(intID);
                list = RunScenEelementInfoMgr.ExplainContentStr(strContent);

                // On a miss the parsed list itself goes into the cache and is then edited below,
                // so the entries of the first group built for an ID are the cached objects.
                Section.itemCacheTable[intID] = list;//添加到Cache里面.
            }

            for (int i = 0; i < list.Count; i++)
            {
                RunSceneElementInfo con = list[i];
                //更新组Item的坐标
                Vector3 itemPos = groupPos + list[i].pos;
                con.positionX = itemPos.x;
                // Setting parent here lets the spawner attach each pooled object to its group when
                // the object is created later.
                con.parent = group.transform;//在含有数值之前添加关系.

                itemInfoList.Add(con);
            }

            return group.transform;
        }

        //通过房间组ID生成新的道具组.
        public Transform GenerateRoadGroupObjectByID(string ID, RunSceneElementInfo groupCon)
        {
            Vector3 groupPos = SectionMgr.Instance.transform.localPosition + groupCon.pos;

            GameObject group = new GameObject();
            group.name = "RoadGroup:" + ID;

            int intID = int.Parse(ID);
            List<RunSceneElementInfo> roadGroup;
            // Unlike the item path, any key that is present counts as a hit, and Add is reached
            // only when the key is absent.
            if (Section.roadCacheTable.Contains(intID))
            {
                roadGroup = RunScenEelementInfoMgr.CloneItemList((List<RunSceneElementInfo>)Section.roadCacheTable[intID]);
            }
            else
            {
                string roadstrContent = CsvDataBase<RoadGroupData>.Instance.GetContent(intID);
                roadGroup = RunScenEelementInfoMgr.ExplainContentStr(roadstrContent);

                Section.roadCacheTable.Add(intID, roadGroup);//添加到Cache里面.
            }

            for (int i = 0; i < roadGroup.Count; i++)
            {
                RunSceneElementInfo con = roadGroup[i];
                //更新组Item的坐标
                Vector3 itemPos = groupPos + con.pos;
                con.positionX = itemPos.x;
                con.parent = group.transform;

                roadInfoList.Add(con);
            }

            return group.transform;
        }

        /// <summary>
        /// 回收一个组,主动调用的时候确保所有的东西再Cache或者内存池里，不进行再次回收判断，一般用于切关卡.
        /// </summary>
        /// <param name="tran"></param>
        public void RecycleGroup(Transform tran, Action callback)
        {
            // Only an active group is despawned, into the road pool if it carries RoadBase and
            // into the item pool otherwise; an inactive group is only moved.
            if (tran.gameObject.activeInHierarchy)
            {
                if (tran.GetComponent<RoadBase>() != null)
                {
                    runSceneElementMgr.RecycleRoadElement(tran);
                }
                else
                {
                    runSceneElementMgr.RecycleItemElement(tran);
                }
            }
            // The transform is moved under the item pool in both cases, and the callback runs
            // afterwards only when it is not null.
            tran.parent = runSceneElementMgr.itemPool.transform;
            if (callback != null)
            {
                callback();
            }
        }

        public void Clear()
        {
            runSceneElementMgr.itemList.Clear();
            itemInfoList.Clear();
            runSceneElementMgr.roadList.Clear();
            roadInfoList.Clear();
        }

        /// <summary>
        /// Must run once both lists are complete, before the spawner's distance checks rely on
        /// their order.
        /// </summary>
        public void ReSortElement()
        {
            runSceneElementMgr.ReSortElement(itemInfoList);
            runSceneElementMgr.ReSortElement(roadInfoList);
        }
    }
}
