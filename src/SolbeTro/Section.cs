/*
 * Builds one track section from its CSV layout and later tears it down. CreateSectionByID attaches
 * a fresh ElementGroupMgr, clears the spawn-point lists and parses the section's element list,
 * caching it by id in a static table so each layout is parsed once. Each entry becomes an item
 * group or a road group placed at its stored local position and rotation. RecycleSection hands
 * every group back to the ElementGroupMgr, destroys the GameObject once the last one is done, and
 * drops the section's colliders from the current SectionList.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

namespace SolbeTro {
    [ExecuteInEditMode]
    public class Section : MonoBehaviour {

        public Transform startPosition;
        public Transform endPosition;
        public Transform enterCollider;
        public Transform leaveCollider;
        public SectionInfo Info;

        public float sectionLen;
        private RunSceneElementMgr runSceneElementMgr;

        public ElementGroupMgr elementGroupMgr;

        public List<Transform> roadSafeRebornPointList = new List<Transform>();

        public List<Transform> flyDownPointList = new List<Transform>();

        /// <summary>
        /// Static, so all sections share these tables; SectionMgr fills itemCacheTable with parsed
        /// item groups.
        /// </summary>
        public static Hashtable itemCacheTable = new Hashtable();
        public static Hashtable roadCacheTable = new Hashtable();
        public static Hashtable sectionCacheTable = new Hashtable();

        /// <summary>
        /// ID is a numeric string, parsed to int.
        /// </summary>
        public void CreateSectionByID(string ID) {
            elementGroupMgr = gameObject.AddComponent<ElementGroupMgr>().Init(this);
            roadSafeRebornPointList.Clear();
            flyDownPointList.Clear();
            GenerateSection(CustomET.ExtensionTool.ToInt(ID));
        }

        public void RecycleSection() {
            for(int childCount = transform.childCount, childIndex = 0; childIndex < childCount; childIndex++) {
                Transform childTran = transform.GetChild(childIndex);
                int childJIndex = childTran.childCount;
                System.Action completeFunc = null;
                for(; childJIndex > 0; childJIndex--) {
                    Transform childJTran = childTran.GetChild(0);
                    // Only the last group of the last child carries the callback that destroys
                    // this GameObject; every other recycle passes null.
                    if(childIndex + 1 == childCount && childJIndex == 1) {
                        completeFunc = () => { Destroy(gameObject); };
                    }
                    elementGroupMgr.RecycleGroup(childJTran, completeFunc);
                }
            }
            elementGroupMgr.Clear();
            roadSafeRebornPointList.Clear();
            flyDownPointList.Clear();
            SectionMgr.Instance.CurSectionList.enterCollderList.Remove(enterCollider);
            SectionMgr.Instance.CurSectionList.leaveColliderList.Remove(leaveCollider);
        }

        private void GenerateSection(int id) {

            GameObject go = gameObject;
            go.name = "Section:" + id;

            List<RunSceneElementInfo> infoList;
            if(sectionCacheTable.Contains(id)) {
                infoList = (List<RunSceneElementInfo>) sectionCacheTable[id];
            } else {
                string infoStr = CsvDataBase<SectionData>.Instance.GetContent(id);
                infoList = RunScenEelementInfoMgr.ExplainContentStr(infoStr);
                sectionCacheTable.Add(id, infoList);
            }
            for(int i = 0; i < infoList.Count; i++) {
                RunSceneElementInfo info = infoList[i];
                string prefabName = info.prefabName;
                // Entries are named kind:id, e.g. RoadGroup:5 builds road group 5.
                string[] prefabNameArr = prefabName.Split(':');
                Transform element = null;
                if(prefabNameArr[0] == "ItemGruopGO") {
                    element = elementGroupMgr.GenerateItemGroupByID(prefabNameArr[1], info);
                } else if(prefabNameArr[0] == "RoadGroup") {
                    element = elementGroupMgr.GenerateRoadGroupObjectByID(prefabNameArr[1], info);
                } else {
                    // An unknown kind stops generation and leaves the elements built so far in
                    // place.
                    Debug.LogError("error Data");
                    return;
                }
                element.parent = go.transform;
                element.localPosition = info.pos;
                element.localRotation = info.rotate;
            }
        }

        public void ReSortElement() {
            elementGroupMgr.ReSortElement();
        }

    }
}
