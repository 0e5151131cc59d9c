/*
 * Each time the object is enabled, looks up the current role's PlayerIcon in the RoleData config
 * table and shows that sprite on the Image on the same object.
 */
using UnityEngine;
namespace SolbeTro
{
    public class SetRoleSprite : MonoBehaviour
    {
        void OnEnable()
        {
            string spriteStr = Singleton<DBMgr>.Instance.GetConfigDic("RoleData")[Singleton<RoleModel>.Instance.CurRoleId]["PlayerIcon"];
            Sprite newSprite = ImageLoad.Instance.NewSprite(spriteStr);
            GetComponent<UnityEngine.UI.Image>().sprite = newSprite;
        }
    }
}
