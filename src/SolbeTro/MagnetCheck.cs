/*
 * The role's magnet: a trigger around the role whose size follows the magnet type. While a
 * Middle or Large magnet is on, coins and score pickups that enter it fly to the role.
 */
using UnityEngine;
using CustomET;

namespace SolbeTro
{
    public class MagnetCheck : MonoSingletonBase<MagnetCheck>
    {
        public enum MagnetColliderType
        {
            Small,
            Middle,
            Large,
        }

        public Vector3[] colliderSizes = { new Vector3(1, 2, 2), new Vector3(6, 6, 2), new Vector3(12, 12, 2) };
        private MagnetColliderType curType = MagnetColliderType.Small;
        private BoxCollider checkCol;

        void Awake()
        {
            checkCol = GetComponent<BoxCollider>();
        }

        public void Magnet(MagnetColliderType type)
        {
            curType = type;
            if (checkCol != null)
            {
                checkCol.size = colliderSizes[(int)type];
            }
        }

        void OnTriggerEnter(Collider col)
        {
            PropsBase prop;
            if (curType == MagnetColliderType.Small || !col.CompareTag("Item") || (prop = col.transform.FindComponentInParents<PropsBase>()) == null)
            {
                return;
            }
            if (prop is CoinProp || prop is ScoreProp)
            {
                prop.UseAbsorbAnim(RoleController.Instance.transform, 0.3f);
            }
        }
    }
}
