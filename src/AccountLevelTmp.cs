/*
 * Shows the account level, a percent label and a progress slider, and animates them when
 * experience is added. OnEnable reads the stored experience and converts it through
 * AccountLevelModel into a level and a 0–1 fraction, which it keeps in orgLvl and orgPrecent.
 * AddExp animates the labels and the slider from those captured values to the level reached with
 * the extra experience. It then hides the select-level mask and either opens the level-up award
 * popup or pops ShowSequenceMgr.
 */
using UnityEngine;
using UnityEngine.UI;
using SolbeTro;
using DG.Tweening;
public class AccountLevelTmp : MonoBehaviour
{
    public Text lvl;
    public Text precent;
    public Slider slider;
    /// <summary>
    /// Level and fraction captured in OnEnable; AddExp uses them as the animation's starting point.
    /// </summary>
    int orgLvl;
    float orgPrecent;

    void OnEnable()
    {
        int ownTmp = CustomET.ExtensionTool.ToInt(Singleton<DBMgr>.Instance.GetGameInfo("GameExpTmp"));
        Singleton<AccountLevelModel>.Instance.GetLevelAndPrecent(ownTmp, ref orgLvl, ref orgPrecent);

        lvl.text = orgLvl.ToString();
        slider.value = orgPrecent;
        precent.text = ((int)(orgPrecent * 100)).ToString() + "%";

    }
    public void AddExp(int addExp)
    {
        int ownTmp = CustomET.ExtensionTool.ToInt(Singleton<DBMgr>.Instance.GetGameInfo("GameExpTmp"));

        int nowLvl = 0; float nowPrecent = 0;
        Debug.LogWarning(ownTmp + addExp);
        Singleton<AccountLevelModel>.Instance.GetLevelAndPrecent(ownTmp + addExp, ref nowLvl, ref nowPrecent);

        float speed = 0.5f;
        int tempLvl = orgLvl;
        float tmpPrecent = orgPrecent;
        DOTween.To(() => { return tempLvl; }, x => { tempLvl = x; }, nowLvl, speed).OnUpdate(() =>
        {
            lvl.text = tempLvl.ToString();
        });
        DOTween.To(() => { return tmpPrecent; }, x => { tmpPrecent = x; }, nowPrecent, speed).OnUpdate(() =>
        {
            precent.text = ((int)(tmpPrecent * 100)).ToString() + "%";
        });

        Sequence mySequence = DOTween.Sequence();

        // Distance to travel in level units, so each full bar lasts speed2 and the whole climb
        // takes speed seconds; e.g. level 2 at 0.6 to level 4 at 0.3 gives cha 1.7 and speed2
        // about 0.29, and segments of 0.4, 1 and 0.3 bars add up to 0.5 s.
        float cha = nowLvl + nowPrecent - (orgLvl + orgPrecent);
        bool isLvlUp  = nowLvl != orgLvl;
        // Only used when the level changes; the same-level branch uses speed directly.
        float speed2 = speed / cha;
        for (int i = orgLvl; i <= nowLvl; i++)
        {
            if (i == orgLvl)
            {
                if (orgLvl == nowLvl)
                {
                    mySequence.Append(DOTween.To(() => { return slider.value; }, x => { slider.value = x; }, nowPrecent, speed));
                }
                else
                {
                    mySequence.Append(DOTween.To(() => { return slider.value; }, x => { slider.value = x; }, 1, (1 - orgPrecent) * speed2).OnComplete(() =>
                        {
                            slider.value = 0;
                        }));
                }

            
                continue;
            }
            if (i == nowLvl)
            {
                mySequence.Append(DOTween.To(() => { return slider.value; }, x => { slider.value = x; }, nowPrecent, nowPrecent * speed2));
                continue;
            }
            mySequence.Append(DOTween.To(() => { return slider.value; }, x => { slider.value = x; }, 1, 1 * speed2).OnComplete(() =>
            {
                slider.value= 0;
            }));

        }
        mySequence.OnComplete(() =>
        {
            MonoSingletonBase<UIControllerMono>.Instance.SelectLevelUIMono.mask.SetActive(false);
            if (isLvlUp)
            {
                MonoSingletonBase<PopWinManager>.Instance.Show(MonoSingletonBase<PopWinManager>.Instance.AccountLevelUpGoldenAward, Singleton<AccountLevelUpGoldenAwardModel>.Instance.GetContext());
            }
            else
            {
                ShowSequenceMgr.Instance.Pop();
            }
        });
    }
}
