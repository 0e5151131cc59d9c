/*
 * Hides the target object on enable, then either shows it at once (countDownSeconds 0), keeps it
 * hidden (-1), or runs a one-second-per-tick countdown that updates the text and plays a sound
 * each tick before revealing the target and turning itself and the countdown root off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CountDownAndShow : MonoBehaviour
{
    public Text countDownText;
    public GameObject goShow;
    public GameObject goRoot;
    public int countDownSeconds = 3;
    // Use this for initialization
    private void OnEnable()
    {
        goShow.SetActive(false);
        // Stopping by name before starting keeps a second enable from running two countdowns at
        // once.
        StopCoroutine("CountDown");
        if (countDownSeconds == 0)
        {
            goRoot.SetActive(false);
            goShow.SetActive(true);
        }
        else if (countDownSeconds == -1)
        {
            goRoot.SetActive(false);
            goShow.SetActive(false);
        }
        else
            StartCoroutine("CountDown", countDownSeconds);
    }

    IEnumerator CountDown(int seconds)
    {
        goRoot.SetActive(true);
        countDownText.text = seconds.ToString();
        // The loop runs seconds + 1 times, so with 3 there are four ticks and four sounds, and the
        // reveal comes about four seconds after enable.
        while (seconds >= 0)
        {
            seconds--;
            AudioManger.Instance.PlaySound(AudioManger.SoundName.G_CountDown);
            yield return new WaitForSeconds(1);
            countDownText.text = seconds.ToString();
        }
        goShow.SetActive(true);
        gameObject.SetActive(false);
        goRoot.SetActive(false);
    }
}
