/*
 * Turns total account experience into a level and progress toward the next level, using ascending
 * Exp thresholds from the AccountLevel config.
 */
using CustomET;
using SolbeTro;

public class AccountLevelModel : Singleton<AccountLevelModel>
{
    /// <summary>
    /// 默认状态1级，0%；满级为最大数量，0%
    /// </summary>
    /// <param name="exp"></param>
    public void GetLevelAndPrecent(int exp, ref int lvl, ref float precent)
    {
        if (exp == 0)
        {
            lvl = 1;
            precent = 0;
        }
        else
        {
            var infos = DBMgr.Instance.GetConfigList("AccountLevel");
            // Finds the highest threshold not above exp. With thresholds 0, 100, 300, exp 150
            // gives level 2 and 50/200 = 0.25, and exp 300 gives level 3 at 0. If nothing matches,
            // lvl and precent keep their passed values.
            for (int i = infos.Count - 1; i >= 0; i--)
            {
                var info = infos[i];
                int nexp = info["Exp"].ToInt();
                int deltaexp = exp - nexp;
                if (deltaexp >= 0)
                {
                    if (i == infos.Count - 1)
                    {
                        lvl = infos.Count;
                        precent = 0;
                    }
                    else
                    {
                        lvl = i + 1;
                        precent = deltaexp / (float)(infos[(i + 1)]["Exp"].ToInt() - infos[i]["Exp"].ToInt());
                    }
                    break;
                }
            }
        }
    }
}
