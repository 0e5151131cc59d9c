/*
 * Spawns pooled items and roads ahead of the role and despawns them behind it, working from the
 * sorted info lists of the ElementGroupMgr on the same object. After Init, each create index only
 * moves forward, so entries behind it are not spawned again. Each spawned Transform is appended to
 * itemList or roadList in spawn order. Roads also add to the section's reborn and fly-down points,
 * and the first and last roads place the section's enter and leave colliders. The work runs on one
 * FixedUpdate in every 11.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using PathologicalGames;

namespace SolbeTro
{
    //运行时界面元素管理器
    //只用于刷新道具，房间.
    public class RunSceneElementMgr : MonoBehaviour
    {
        public bool isMonsterSpace;//当前房间是否存在怪物

        //对象池
        public SpawnPool itemPool;
        public SpawnPool roadPool;

        //路障索引
        public int roadCreateIndex;
        public int roadRecycleIndex;

        //道具索引
        public int itemCreateIndex;
        public int itemRecycleIndex;

        RoadBase roadTemp;//加载时的临时道路对象

        /// <summary>
        /// Init sets both of these fields to the same ElementGroupMgr.
        /// </summary>
        ElementGroupMgr roadMgr;//地图组管理器
        ElementGroupMgr itemMgr;//道具组管理器

        Section section;

        /// <summary>
        /// Counts 0 to 10, so the spawn and recycle pass runs on every 11th FixedUpdate.
        /// </summary>
        int check;//每几帧进行刷新.

        public RunSceneElementMgr Init(ElementGroupMgr elementGroupMgr, Section section)
        {
            // Both pools are looked up by name in PoolManager, so pools named ItemsPool and
            // RoadPool have to be registered before Init.
            itemPool = PoolManager.Pools["ItemsPool"];
            roadPool = PoolManager.Pools["RoadPool"];

            roadMgr = elementGroupMgr;
            itemMgr = elementGroupMgr;

            this.section = section;//当前房间数据管理器.
            itemList.Clear();
            roadList.Clear();

            itemCreateIndex = 0;
            roadCreateIndex = 0;
            itemRecycleIndex = 0;
            roadRecycleIndex = 0;

            return this;
        }

        public List<Transform> roadList = new List<Transform>();
        public List<Transform> itemList = new List<Transform>();

        void FixedUpdate()
        {
            if (check == 0)
            {
                CreateElementByDistance();
                RecycleElementByDistance();
            }

            check++;
            if (check > 10)
            {
                check = 0;
            }
        }

        //通过距离生成对象池中的元素.
        public void CreateElementByDistance()
        {
            //道具，超前显示20单位距离.
            float CreateDis = 20;
            float curDis = RoleController.Instance.transform.position.x;
            float carveDis = curDis + CreateDis;

            // Walks the items from the first unspawned one and stops at the first whose positionX
            // is not below role X + 20, which relies on the list being sorted. With the role at
            // x=50, entries below positionX 70 are spawned.
            for (int i = itemCreateIndex; i < itemMgr.itemInfoList.Count; i++)
            {
                if (itemMgr.itemInfoList[i].positionX < carveDis)
                {
                    itemCreateIndex++;

                    //对象池生成对象.
                    Transform item = itemPool.Spawn(itemMgr.itemInfoList[i].prefabName);
                    item.parent = itemMgr.itemInfoList[i].parent;
                    item.localPosition = itemMgr.itemInfoList[i].pos;
                    item.localRotation = itemMgr.itemInfoList[i].rotate;
                    item.localScale = itemMgr.itemInfoList[i].scale;

                    item.gameObject.SetActive(true);

                    //道具特殊状态. 磁铁，暴风，等控制属性.
                    ItemOtherInfo.Instance.SetOtherInfoOfTrans(item, itemMgr.itemInfoList[i].otherInfo);
                    // Every item prefab has to carry ItemBase, and its Init runs after the
                    // other-info step.
                    item.GetComponent<ItemBase>().Init();

                    itemList.Add(item);//添加到集合进行回收.
                }
                else
                {
                    break;
                }
            }

            //地形，超前显示100单位距离.
            float CreateDis2 = 100;
            float curDis2 = RoleController.Instance.transform.position.x;
            float carveDis2 = curDis2 + CreateDis2;

            for (int i = roadCreateIndex; i < roadMgr.roadInfoList.Count; i++)
            {
                if (roadMgr.roadInfoList[i].positionX < carveDis2)
                {
                    roadCreateIndex++;

                    RunSceneElementInfo con = roadMgr.roadInfoList[i];

                    Transform item = roadPool.Spawn(con.prefabName);
                    roadTemp = item.GetComponent<RoadBase>();
                    item.parent = con.parent;
                    item.localPosition = con.pos;
                    // Road scale is not taken from the info, so a spawned road keeps whatever
                    // scale the pooled object has.
                    item.localRotation = con.rotate;

                    ItemBase[] items = item.GetComponentsInChildren<ItemBase>();
                    foreach (ItemBase itemTemp in items)//生成内部的道具.
                    {
                        itemTemp.Init();
                    }

                    // roadList grows in the same order as roadInfoList, so index i also addresses
                    // this road in roadList, which DealRaod relies on.
                    roadList.Add(item);
                    //添加到临时的一个安全复活点列表.
                    roadTemp.Init();

                    if (roadTemp.roadSafeRebornPointList.Count > 0)
                    {
                        section.roadSafeRebornPointList.AddRange(roadTemp.roadSafeRebornPointList);
                    }

                    if (roadTemp.flyDownPointList.Count > 0)
                    {
                        section.flyDownPointList.AddRange(roadTemp.flyDownPointList);
                    }

                    DealRaod(i);
                }
                else
                {
                    break;
                }
            }
        }

        //通过距离回收可见元素.
        public void RecycleElementByDistance()
        {
            //道具慢慢消失
            float RecycleDis = 20;
            float curDis = RoleController.Instance.transform.position.x;
            float recycleDis = curDis - RecycleDis;

            // Every remaining item whose world X is more than 20 behind the role is despawned if
            // it is still active and has no PathProp, and itemRecycleIndex is set to the last such
            // index found.
            for (int i = itemRecycleIndex; i < itemList.Count; i++)
            {
                if (itemList[i].position.x < recycleDis)
                {
                    itemRecycleIndex = i;

                    if (itemList[i].gameObject.activeInHierarchy)
                    {
                        if (itemList[i].GetComponent<PathProp>() == null)
                            itemPool.Despawn(itemList[i]);
                    }
                }
            }

            float RecycleDis2 = 100;

            if (MonoSingletonBase<GameInfo>.Instance.isEnlargeSpace)
            {
                //放大道具回收远点.
                RecycleDis2 = 200;
            }
            //地形慢慢消失
            float curDis2 = RoleController.Instance.transform.position.x;
            float recycleDis2 = curDis2 - RecycleDis2;

            // At most one road is recycled per pass, and only in list order: the road at
            // roadRecycleIndex has to fall behind before later roads are checked. With the role at
            // x=250 the cut-off is x=150, or x=50 in an enlarged space.
            int roadIndex = roadRecycleIndex;
            if (roadIndex < roadList.Count)
            {
                if (roadList[roadIndex].position.x < recycleDis2)
                {
                    roadRecycleIndex += 1;

                    if (roadList[roadIndex].gameObject.activeInHierarchy)
                    {
                        roadPool.Despawn(roadList[roadIndex]);
                    }
                }
            }
        }

        public void RecycleRoadElement(Transform element)
        {
            roadPool.Despawn(element);
        }

        public void RecycleItemElement(Transform element)
        {
            itemPool.Despawn(element);
        }

        /// <summary>
        /// For the first road, places the enter collider SectionColDistance to the right of its
        /// start point; for the last road, places the leave collider the same distance left of its
        /// end point. Both colliders are resized to 0.4 by 15 by 5 and registered with the current
        /// section list, and a section with a single road does both.
        /// </summary>
        void DealRaod(int curIndex)
        {
            if (curIndex == 0)
            {
                section.startPosition = roadList[0].GetComponent<RoadBase>().startPointTransform;
                section.enterCollider = GetChildByName(section.startPosition.parent, "EnterCollider");
                section.enterCollider.GetComponent<BoxCollider>().size = new Vector3(0.4f, 15, 5);
                section.enterCollider.localPosition = section.startPosition.localPosition + new Vector3(section.Info.SectionColDistance, 0, 0);
                SectionMgr.Instance.CurSectionList.enterCollderList.Add(section.enterCollider);
            }

            if (curIndex == roadMgr.roadInfoList.Count - 1)
            {
                section.endPosition = roadList[curIndex].GetComponent<RoadBase>().endPointTransform;
                section.leaveCollider = GetChildByName(section.endPosition.parent, "LeaveCollider");
                section.leaveCollider.GetComponent<BoxCollider>().size = new Vector3(0.4f, 15, 5);
                section.leaveCollider.localPosition = section.endPosition.localPosition - new Vector3(section.Info.SectionColDistance, 0, 0);
                SectionMgr.Instance.CurSectionList.leaveColliderList.Add(section.leaveCollider);
            }
        }

        /// <summary>
        /// Shifts each positionX by this object's local X and then sorts; each further call shifts
        /// the values by that amount again.
        /// </summary>
        public void ReSortElement(List<RunSceneElementInfo> infoList)
        {
            Vector3 center = transform.localPosition;
            int count = infoList.Count;
            for (int i = 0; i < count; i++)
            {
                infoList[i].positionX += center.x;
            }

            RunScenEelementInfoMgr.QuickSort(infoList, 0, count - 1);
        }

        /// <summary>
        /// Searches direct children only and returns the first one whose name matches, or null when
        /// none does.
        /// </summary>
        Transform GetChildByName(Transform trans, string name)
        {
            for (int i = 0; i < trans.childCount; i++)
            {
                if (trans.GetChild(i).name == name)
                {
                    return trans.GetChild(i);
                }
            }
            return null;
        }
    }
}
