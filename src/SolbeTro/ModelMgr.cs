/*
 * Runs game startup on Awake in a fixed order. ItemUtil.Init runs first, so the item cache is
 * filled before the refresh check and the model init calls that follow. The rest run one after
 * another in the order listed.
 */
using UnityEngine;

namespace SolbeTro
{
    public class ModelMgr : MonoBehaviour
    { 
        // Use this for initialization
        void Awake()
        {
            // Add and Set need ItemCount already filled; only Get fills it on demand.
            ItemUtil.Init();
            RefreshController.Instance.CheckRefresh();
            DressModel.Instance.InitContext();
            RoleModel.Instance.InitGameInfo();
            RoleModel.Instance.InitRoleInfo(RoleModel.Instance.CurRoleId,true);
            PartnerModel.Instance.InitContext();
            DiceModel.Instance.InitContext();
            GiftPackModel.Instance.Init();
            ShopModel.Instance.Init();
            EveryDayTaskModel.Instance.Init();
            AchievementModel.Instance.Init();
            ActivityEggModel.Instance.Init();
            BuyPlayAccountSkillModel.Instance.Init();
            OpenPropModel.Instance.Init();
        }
        // Use this for initialization
        void Start()
        {
            
        }
        // Update is called once per frame
        void Update()
        {

        }
    }


}
