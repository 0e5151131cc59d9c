/*
 * Keeps a chain of sections built from a list of section ids and extends it as the run goes on.
 * Init builds the first section; each CreateNextSection appends the next id's section at the
 * previous section's end point, wrapping back through the list, and RecyclePreSection drops the
 * oldest. The enter and leave collider lists are tested here by membership and pruned by Section.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SolbeTro {
    public class SectionList : MonoBehaviour {
        public List<Transform> enterCollderList = new List<Transform>();
        public List<Transform> leaveColliderList = new List<Transform>();
        /// <summary>
        /// Index into sectionIDList of the newest section; Init leaves it at 0 for the first one.
        /// </summary>
        private int sectionIndex = 0;

        private List<string> sectionIDList = new List<string>();

        private List<Section> sectionList = new List<Section>();

        /// <summary>
        /// Must be called before CreateNextSection, which needs a section already in the chain.
        /// </summary>
        public void Init(List<string> idList, SectionInfo firstInfo) {
            Section sectionObject = CreateSection(idList[0]);
            sectionObject.Info = firstInfo;
            sectionObject.Info.Parent = transform;
            sectionObject.transform.localPosition = firstInfo.Pos;
            sectionObject.ReSortElement();
            sectionIDList = idList;
        }

        private Section CreateSection(string ID) {
            Transform sectionTran = new GameObject("Section").transform;
            Section sectionScript = sectionTran.gameObject.AddComponent<Section>();
            sectionTran.parent = transform;
            sectionScript.CreateSectionByID(ID);
            sectionList.Add(sectionScript);
            return sectionScript;
        }

        public void RecycleSectionList() {
            for(int j = sectionList.Count - 1; j >= 0; j--) {
                sectionList[j].RecycleSection();
            }
            Destroy(gameObject);
        }

        public bool IsSectionEnterCollider(Transform trans) {
            if(enterCollderList.IndexOf(trans) >= 0) {
                return true;
            }
            return false;
        }

        public bool IsSectionLeaveCollider(Transform trans) {
            if(leaveColliderList.IndexOf(trans) >= 0) {
                return true;
            }
            return false;
        }


        public void CreateNextSection() {
            // Advances while another id remains. Past the end it wraps to index 1, so the opening
            // section is used only once, or to 0 for a one-id list; e.g. with ids a, b, c, the
            // section after c is b.
            if(sectionIndex <= sectionIDList.Count - 2) {
                sectionIndex++;
            } else {
                if (GlobalVarMgr.CurFightType == FightType.findGem) {
                    // Find-gem runs fetch a fresh id list for the same target on each wrap, with a
                    // different last flag from the one used at start.
                    SectionMgr.Instance.sectionIDList = CsvDataBase<LevelRoadData>.Instance.GetSectionIDList(SectionMgr.Instance.FindGemTargetID, true, false);
                    sectionIDList = SectionMgr.Instance.sectionIDList;
                }
                // 找宝物的section.id=1，所以需要与普通关卡区分一下
                sectionIndex = sectionIDList.Count > 1 ? 1 : 0;
            }

            Section curSectionScript = CreateSection(sectionIDList[sectionIndex]);
            // The new section was just appended, so Count - 2 is the previous one, and its end
            // point becomes the new section's start.
            Section preSectionScript = sectionList[sectionList.Count - 2];
            curSectionScript.transform.position = preSectionScript.endPosition.position;
            curSectionScript.ReSortElement();
            SectionInfo info = new SectionInfo();
            info.Pos = curSectionScript.transform.position;
            info.SectionColDistance = preSectionScript.Info.SectionColDistance;
            info.Parent = preSectionScript.Info.Parent;
            curSectionScript.Info = info;
        }

        public void RecyclePreSection() {
            // Keeps at least one section alive.
            if(sectionList.Count < 2) {
                return;
            }
            sectionList[0].RecycleSection();
            sectionList.RemoveAt(0);
        }

        ///<summary>
        ///找到角色附近的重生点
        ///</summary>
        public Vector3 GetNearestSafeRebornPointPos(Vector3 playerPos) {
            List<Vector3> posList = new List<Vector3>();
            for(int i = 0; i < sectionList.Count; i++) {
                // The sections begun behind the role, and the first one ahead when they hold no point
                // ahead of it.
                if(sectionList[i].transform.position.x < playerPos.x || posList.Count == 0) {
                    for(int j = 0; j < sectionList[i].roadSafeRebornPointList.Count; j++) {
                        if(sectionList[i].roadSafeRebornPointList[j].position.x < playerPos.x) {
                            continue;
                        }
                        posList.Add(sectionList[i].roadSafeRebornPointList[j].position);
                    }
                }
            }

            // Distances start at 2000, so if no point is closer than that, index 0 is returned.
            // E.g. with points 5 and 3 units away, the second wins.
            float rDistance = 2000f;
            float tmpDistance;
            int nearestIndex = 0;
            for(int i = 0; i < posList.Count; i++) {
                tmpDistance = Vector3.Distance(posList[i], playerPos);
                if(tmpDistance < rDistance) {
                    nearestIndex = i;
                    rDistance = tmpDistance;
                }
            }

            return posList[nearestIndex];
        }
    }
}
