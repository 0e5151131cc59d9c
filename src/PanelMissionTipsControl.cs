/*
 * Shows a mission tip panel that keeps the game paused while visible. Show(true) pauses, writes
 * the mission name and needed count into the second text, and starts a coroutine that slides the
 * panel in and closes it after the enter and show times. Touching the mask closes it early, and
 * Show(false) hides the panel and resumes the game.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using SolbeTro;
using CustomET;
using UnityEngine.UI;

public class PanelMissionTipsControl : MonoBehaviour
{
    GameObject mask;
    GameObject panel;

    Text text1;
    Text text2;

    void Awake()
    {
        mask = transform.Find("Mask").gameObject;
        panel = transform.Find("Panel").gameObject;

        text1 = panel.transform.Find("Text1").GetComponent<Text>();
        text2 = panel.transform.Find("Text2").GetComponent<Text>();


        EventTriggerListener.Get(mask).onDown += Touch;

    }

    public void Show(bool isShow)
    {
        gameObject.SetActive(isShow);

        if (isShow)
        {
            GameController.Instance.PauseGame(false);
            // Mission name and need come from GameUIControl's info, loaded by
            // GameUIInfo.LoadCommon.
            text2.text = "2." + GameUIControl.Instance.info.commonMissionName + GameUIControl.Instance.info.commonMissionNeed;

            StartCoroutine(AnimationShow(0.3f, 1.5f));
        }
        else
        {
            GameController.Instance.ResumeGame();
            StopCoroutine("AnimationShow");
        }
    }

    IEnumerator AnimationShow(float enterTime, float showTime)
    {
        Vector3 pos = panel.transform.localPosition;
        // Starts 500 units above the resting spot and moves back down by 500, ending where it
        // began.
        panel.transform.localPosition = new Vector2(pos.x, pos.y + 500);
        panel.transform.DOBlendableLocalMoveBy(new Vector2(0, -500), enterTime);

        yield return new WaitForSeconds(enterTime + showTime);

        // With the arguments from Show, this closes after 0.3 + 1.5 = 1.8 seconds.
        Show(false);

    }


    private void Touch(GameObject go)
    {
        Show(false);
    }
}
