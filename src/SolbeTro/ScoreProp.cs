/*
 * Score pickup: adds the configured Count for its id to both CurScore and PickupScore, then plays
 * the score particle and a sound and increments the mission counter for scorePropType.
 */
using UnityEngine;

namespace SolbeTro
{
    public class ScoreProp : PropsBase
    {
        /// <summary>
        /// Small_StarIce is the only type a ToLove wave upgrades, to MiddleLoveScoreProp.
        /// </summary>
        public enum ScorePropType
        {
            Small_StarIce,
            Middle_ColorfulCube,
            Large_Gonggong,
            Large_ColorfulStar,
            Large_Duoduo
        }

        //** 主要是分积分的种类
        public ScorePropType scorePropType;

        public override void Init()
        {
            base.Init();
        }

        public override void GetItem()
        {
            base.GetItem();
            // GetCount is called twice with the same id, so both totals grow by the same amount; a
            // Count of 5 adds 5 to each.
            GameInfo.Instance.AccountCheck.CurScore += Singleton<CollectionPropModel>.Instance.GetCount(id);

            GameInfo.Instance.AccountCheck.PickupScore += Singleton<CollectionPropModel>.Instance.GetCount(id);
            switch (scorePropType)
            {
                // Small and middle types play G_GetScore; the three large types play
                // G_GetHightScore.
                case ScorePropType.Small_StarIce:
                    RoleController.Instance.PlayGetScoreParticle();
                    AudioManger.Instance.PlaySound(AudioManger.SoundName.G_GetScore);
                    GameInfo.Instance.MissionCheck.Collect_S_StarCounts++;
                    break;
                case ScorePropType.Middle_ColorfulCube:
                    RoleController.Instance.PlayGetScoreParticle();
                    AudioManger.Instance.PlaySound(AudioManger.SoundName.G_GetScore);
                    GameInfo.Instance.MissionCheck.Collect_M_CubeCounts++;
                    break;
                case ScorePropType.Large_ColorfulStar:
                    RoleController.Instance.PlayGetScoreParticle();
                    AudioManger.Instance.PlaySound(AudioManger.SoundName.G_GetHightScore);
                    GameInfo.Instance.MissionCheck.Collect_L_ColorfulStarCounts++;
                    break;
                // Large_Gonggong and Large_Duoduo both add one to Collect_L_PenguinCounts.
                case ScorePropType.Large_Gonggong:
                    RoleController.Instance.PlayGetScoreParticle();
                    AudioManger.Instance.PlaySound(AudioManger.SoundName.G_GetHightScore);
                    GameInfo.Instance.MissionCheck.Collect_L_PenguinCounts += 1;
                    break;
                case ScorePropType.Large_Duoduo:
                    RoleController.Instance.PlayGetScoreParticle();
                    AudioManger.Instance.PlaySound(AudioManger.SoundName.G_GetHightScore);
                    GameInfo.Instance.MissionCheck.Collect_L_PenguinCounts += 1;
                    break;
            }
        }
    }
}
