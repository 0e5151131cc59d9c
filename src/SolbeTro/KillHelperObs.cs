/*
 * A helper monster that runs GetItem whether it is hit, killed or finally struck. GetItem counts a
 * break for missions, adds coin and score bonuses, starts the kill-helper effect, plays a burst
 * effect and returns the monster to its pool.
 */
using UnityEngine;

namespace SolbeTro
{
    public class KillHelperObs : ObstacleBase
    {
        public float KillDuration = 0.2f;
        public float killDistanse = 3;

        public override KillType BeKill()
        {
            GetItem();
            return KillType.None;
        }

        public override void FinalHit()
        {
            GetItem();
        }

        public override void GetItem()
        {
            base.GetItem();
            GameInfo.Instance.MissionCheck.BreakSnowmanCounts++;

            GameInfo.Instance.AccountCheck.CurCoin += (int)GameInfo.Instance.PropertyAdd.GetPropertyAdd(PropertyAddType.Playing_coin_snowman);
            GameInfo.Instance.AccountCheck.CurScore += (int)GameInfo.Instance.PropertyAdd.GetPropertyAdd(PropertyAddType.Playing_score_snowman);
            // A killDistanse of 0 falls back to 0.2 s and distance 4, ignoring KillDuration.
            if (killDistanse == 0)
            {
                KillHelperCheck.Instance.KillHelperTrriger(0.2f, 4);
            }
            else
            {
                KillHelperCheck.Instance.KillHelperTrriger(KillDuration, killDistanse);
            }
            
            ItemEffect.Instance.PlayItemEffect(transform.position, "Sw_Xueren", 4f);

            // Only the despawn is skipped when no pool is set or the object is already inactive;
            // the counts and rewards above are still added on every call.
            if (pool != null && transform.gameObject.activeInHierarchy)
            {
                pool.Despawn(transform);
            }
        }
    }
}
