/*
 * Gift pack prop that shows only in common fights when PayControl reports a pack type; on pickup a
 * Leishen prop opens the free or the paid pack depending on that type.
 */
using UnityEngine;

namespace SolbeTro
{
    public class GiftBagProp : PropsBase
    {
        public enum GiftType
        {
            Leishen = 6,
            Honghuang = 7,
        }
        public GiftType Type;
        private string showType;
        /// <summary>
        /// Init never calls base.Init; it only hides the prop or caches showType.
        /// </summary>
        public override void Init()
        {
            if (GlobalVarMgr.CurFightType != FightType.common)
            {
                Hide();
                return;
            }
            if (GlobalVarMgr.CurFightType == FightType.common)
            {
                showType = Singleton<PayControl>.Instance.ShowGiftPack_Type5();
                // A null type hides the prop for the run.
                if (showType == null)
                {
                    Hide();
                    return;
                }
            }
        }

        public override void GetItem()
        {
            base.GetItem();
            // Honghuang pickups run only base.GetItem; any showType other than free is passed on
            // to the paid pack call.
            if (Type == GiftType.Leishen)
            {
                if (showType == "free")
                {
                    Singleton<PayControl>.Instance.ShowLeiShenZhiBiHuGiftPackFree();
                }
                else
                {
                    Singleton<PayControl>.Instance.ShowLeiShenZhiBiHuGiftPackNotFree(showType);
                }
            }
        }

        private void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
