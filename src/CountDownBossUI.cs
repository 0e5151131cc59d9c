/*
 * Runs a boss-stage countdown on two texts, the whole part and the thousandths. Show arms it with
 * a time, an optional start delay and an action. While it is shown, not paused and not stopped,
 * Update subtracts the real time that passed since the last frame, using up the delay first. Once
 * half the time is gone it shows a gift pack once in boss space. At 4 seconds or less it starts a
 * 3-second countdown display that carries the action, and at zero it hides the boss UI.
 */
using CustomET;
using UnityEngine;
using SolbeTro;
using UnityEngine.UI;
using DG.Tweening;

public class CountDownBossUI : MonoBehaviour {

    bool stop = false;

    Text text1;
    Text text2;

    private bool isShow = false;
    private float countTime;
    /// <summary>
    /// Gift threshold, half the starting time.
    /// </summary>
    private float giftTime;
    private float delayTime;

    private bool haveShowThreeTime = false;

    private System.Action action;

    public bool Stop
    {
        get { return stop; }
        set { stop = value; }
    }

	void Awake () {
        text1 = transform.Find("Text1").GetComponent<Text>();
        text2 = transform.Find("Text2").GetComponent<Text>();
	}
	
    void Start()
    {
    }

    public void Show(bool isShow, float time = 0, float delayTime = 0, System.Action action = null)
    {
        this.isShow = isShow;
        this.countTime = time;
        this.giftTime = time / 2;
        this.delayTime = delayTime;
        this.action = action;

        Stop = false;
        haveShowThreeTime = false;

        isGiftShowed = false;

        setTimeText();
        
    }

    private float waitTime = 1f;
    /// <summary>
    /// Stays -1 until the first running frame so that frame only records the time; every skipped
    /// frame also resets it.
    /// </summary>
    private float lastTime = -1;

    bool isGiftShowed = false;

    void Update()
    {
        if (!isShow || MonoSingletonBase<GameInfo>.Instance.IsPause)
        {
            // Resetting the time here keeps paused or hidden spans from being subtracted later.
            lastTime = UnityEngine.Time.time;
            return;
        }

        if (lastTime == -1 || Stop)
        {
            lastTime = UnityEngine.Time.time;
            return;
        }

        if (delayTime > 0)
        {
            // The delay is used up before the countdown moves; any overshoot past zero is not
            // carried into countTime.
            delayTime -= UnityEngine.Time.time - lastTime;
            lastTime = UnityEngine.Time.time;
            return;
        }

        countTime -= UnityEngine.Time.time - lastTime;
        lastTime = UnityEngine.Time.time;

        if (countTime < giftTime && !isGiftShowed && MonoSingletonBase<GameInfo>.Instance.isBossSpace)
        {
            Singleton<PayControl>.Instance.ShowGiftPack_Type6();
            isGiftShowed = true;
        }


        if (countTime < 0)
        {
            countTime = 0;
        }

        setTimeText();

        // The flag limits this call to once per Show.
        if (!haveShowThreeTime && countTime <= 4)
        {
            haveShowThreeTime = true;

            GameUIControl.Instance.ShowCountDown(3f, 1f, true, null, action);
        }

        if (countTime <= 0)
        {
            GameUIControl.Instance.ShowBossUI(false);
        }
    }

    private void setTimeText()
    {
        // For countTime 12.345, text1 shows "12" and text2 shows "345".
        int min = (int)System.Math.Floor(countTime);
        int mill = (int)System.Math.Floor((countTime - min) * 1000);

        // Reads back the last shown whole number, so the scale pulse plays only when it changes.
        int last = text1.text.ToInt();

        text1.text = min.ToString();
        text2.text = mill.ToString();

        if (last != min)
        {
            text1.transform.DOScale(new Vector2(1.5f, 1.5f), 0.1f);
            text1.transform.DOScale(new Vector2(1.0f, 1.0f), 0.4f).SetDelay(0.1f);
        }
    }
}
