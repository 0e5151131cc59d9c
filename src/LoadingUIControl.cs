/*
 * Drives the loading screen from one coroutine started in Start. On first entry it shows a notice
 * texture for 1.5 seconds. It then stops all audio, picks the scene and its music from the loading
 * type, and loads the scene asynchronously with activation held back. The bar climbs one percent
 * per frame, then the coroutine waits on payment setup before activating the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SolbeTro;
using UnityEngine.SceneManagement;

public class LoadingUIControl : MonoBehaviour
{
    public static LoadingUIControl Instance;

    private RawImage logoGO;
    private Slider slider;
    private Text textProgress;
    private AnimatorManager animatorManager;

    private float progress;

    /// <summary>
    /// Cap in seconds on the payment wait; it is measured from st, set in Awake, so time spent on
    /// the notice and on loading counts against it.
    /// </summary>
    private float maxWaitTime = 2f;
    private float st;

	// Use this for initialization
	void Awake ()
    {
        Instance = this;

        slider = transform.Find ("LoadingPanel/Slider").GetComponent<Slider> ();
        textProgress = transform.Find ("LoadingPanel/Slider/Text").GetComponent<Text> ();

        logoGO = transform.FindChild ("Image").GetComponent<RawImage> ();
        logoGO.gameObject.SetActive (false);

        st = Time.time;
	}

    void Start()
    {
        StartCoroutine (loadScene (GlobalVarMgr.loadingSceneType));

        animatorManager = transform.Find("LoadingPanel/Slider/HandleSlideArea/Handle/dxm_MX").GetComponent<AnimatorManager>();
        animatorManager.Init();
        animatorManager.IsMoveForward = true;
        animatorManager.Run();
    }

    IEnumerator loadScene(LoadingType type)
    {
        if (GlobalVarMgr.FirstEnter)
        {
            GlobalVarMgr.FirstEnter = false;
            logoGO.gameObject.SetActive (true);
            slider.gameObject.SetActive (false);
            logoGO.texture = Resources.Load<Texture>("VersionTextures/jiangkanggonggao_withoutText");
            yield return new WaitForSeconds(1.5f);
            logoGO.gameObject.SetActive(false);
            slider.gameObject.SetActive(true);
        }
        AudioManger.Instance.StopAll ();

        int displayProgress = 0;
        int toProgress = 0;
        // Stays RunScene if the type matches neither case, and then no music starts.
        string sceneName = "RunScene";
        //swtich the BackMusic
        switch (type) 
        {
            case LoadingType.type_runScene:
                sceneName = "RunScene";
                AudioManger.Instance.PlayMusic (AudioManger.MusicName.BG_Game);
            break;
            case LoadingType.type_UIScene:
                sceneName = "UI";
                AudioManger.Instance.PlayMusic (AudioManger.MusicName.BG_UI);
            break;
        }
        AsyncOperation op = SceneManager.LoadSceneAsync(sceneName);
        op.allowSceneActivation = false;
        // While activation is held back, Unity reports progress only up to 0.9, so this loop ends
        // there; e.g. progress 0.45 gives toProgress 45, and the bar steps toward it one percent
        // per frame.
        while (op.progress < 0.9f)
        {
            toProgress = (int)(op.progress * 100);
            while (displayProgress < toProgress)
            {
                ++displayProgress;
                slider.value = displayProgress / 100f;
                textProgress.text = string.Empty+displayProgress + "%";

                yield return new WaitForEndOfFrame();
            }
            yield return null;
        }

        // Fills the display to 100 percent before the scene may activate.
        toProgress = 100;
        while (displayProgress < toProgress)
        {
            ++displayProgress;
            slider.value = displayProgress / 100f;
            textProgress.text = string.Empty + displayProgress + "%";

            yield return new WaitForEndOfFrame();
        }


        // Waits only while setup is running without a callback and within the time cap; if st is
        // already over 2 seconds old, this exits at once.
        while(!PayBuildPayManage.Instance.isInitCallBacked && PayBuildPayManage.Instance.isIniting && Time.time - st <= maxWaitTime)
        {
            yield return 0;
        }
        // Cleared whether the wait ended by callback or by timeout.
        PayBuildPayManage.Instance.isIniting = false;

        op.allowSceneActivation = true;
    }
}
