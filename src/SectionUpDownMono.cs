/*
 * Each frame, toggles the previous and next section arrows. On part 1, the next arrow shows only
 * when the saved progress part CurPart is beyond 1. On any other part, only the previous arrow
 * shows.
 */
using UnityEngine;
using SolbeTro;
public class SectionUpDownMono : MonoBehaviour
{
    public GameObject tfPre;
    public GameObject tfNext;
    void Update()
    {
        int part = MonoSingletonBase<ContextMgr>.Instance.SelectLevel.CurPart.Id;
        int curPart = Singleton<SelectLevelModel>.Instance.CurPart;
        if (part == 1)
        {
            if (curPart > 1)
            {
                tfNext.SetActive(true);
                tfPre.SetActive(false);
            }
            else
            {
                tfNext.SetActive(false);
                tfPre.SetActive(false);
            }
        }
        else
        {
            tfNext.SetActive(false);
            tfPre.SetActive(true);
        }

    }
}
