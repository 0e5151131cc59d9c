/*
 * The role's section trigger: passing a section's leave collider builds the next section, passing
 * an enter collider recycles the section behind. preCollider is the last leave collider handled,
 * so the same one never builds twice.
 */
using UnityEngine;

namespace SolbeTro
{
    public class SectionCheck : MonoBehaviour
    {
        public static Collider preCollider;

        void OnTriggerEnter(Collider col)
        {
            SectionList sectionList = SectionMgr.Instance.CurSectionList;
            if (sectionList == null || col == preCollider)
            {
                return;
            }
            if (sectionList.IsSectionLeaveCollider(col.transform))
            {
                preCollider = col;
                sectionList.leaveColliderList.Remove(col.transform);
                sectionList.CreateNextSection();
            }
            else if (sectionList.IsSectionEnterCollider(col.transform))
            {
                sectionList.enterCollderList.Remove(col.transform);
                sectionList.RecyclePreSection();
            }
        }
    }
}
