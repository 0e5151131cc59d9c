/*
 * Coin pickup: credits CurCoin with the Count configured for this prop's id in
 * CollectionPropModel, then plays a particle, a sound and a pickup model chosen by coinPropType.
 * Small coins use the silver set; middle and large coins share the gold set.
 */
using UnityEngine;

namespace SolbeTro
{
    public class CoinProp : PropsBase
    {
        public enum CoinPropType
        {
            SmallCoin,
            MiddleCoin,
            LargeCoin,
        }

        public CoinPropType coinPropType;

        public override void Init()
        {
            base.Init();
            // Re-enables the child named BoxCollider on every Init, undoing HideCollider, so a
            // prop hidden earlier becomes collectable again.
            CustomET.ExtensionTool.FindChildByName(gameObject, "BoxCollider").SetActive(true);
        }
        public void HideCollider()
        {
            // The collider stays off until the next Init.
            CustomET.ExtensionTool.FindChildByName(gameObject, "BoxCollider").SetActive(false);
        }

        public override void GetItem()
        {
            // Coins are added before base.GetItem, whereas ScoreProp adds after it; an id missing
            // from the config throws KeyNotFoundException.
            GameInfo.Instance.AccountCheck.CurCoin += Singleton<CollectionPropModel>.Instance.GetCount(id);
            base.GetItem();
            if(coinPropType == CoinPropType.SmallCoin)
            {
                RoleController.Instance.PlayGetSilverParticle();
                AudioManger.Instance.PlaySound(AudioManger.SoundName.G_GetCoin);
                PickupItemMgr.Instance.PickupItem_model(PickupItemMgr.ModelName.Silver, transform.position, new Vector3(1.2f, 2.2f, 3.9f), 1f);
            }
            else if(coinPropType == CoinPropType.MiddleCoin)
            {
                RoleController.Instance.PlayGetGoldParticle();
                AudioManger.Instance.PlaySound(AudioManger.SoundName.G_GetGold);
                PickupItemMgr.Instance.PickupItem_model(PickupItemMgr.ModelName.Gold, transform.position, new Vector3(1.2f, 2.2f, 3.9f),1f);
            }
            else if (coinPropType == CoinPropType.LargeCoin)
            {
                RoleController.Instance.PlayGetGoldParticle();
                AudioManger.Instance.PlaySound(AudioManger.SoundName.G_GetGold);
                PickupItemMgr.Instance.PickupItem_model(PickupItemMgr.ModelName.Gold, transform.position, new Vector3(1.2f, 2.2f, 3.9f), 1f);
            }
        }
    }
}
