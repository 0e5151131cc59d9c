/*
 * Bridges C# to the Android activity for more-games and exit prompts. The first use of Instance
 * builds a persistent GameObject, attaches this component and calls Init(true). Init(true) gets
 * the current activity and starts payment setup. MoreGame and ExitGame rely on that, so Instance
 * must have been accessed first.
 */
using UnityEngine;
using SolbeTro;

public class AndroidIFConnecter : MonoBehaviour
{
    private static AndroidIFConnecter instance;

    public static AndroidIFConnecter Instance
    {
        get
        {
            if (instance == null)
            {
                var AndroidIFConnecter = new GameObject("AndroidIFConnecter");
                DontDestroyOnLoad(AndroidIFConnecter);
                instance = AndroidIFConnecter.AddComponent<AndroidIFConnecter>();
                instance.Init(true);
            }
            return instance;
        }
    }

    private AndroidJavaClass androidJC;
    private AndroidJavaObject androidJO;
    public void Init(bool initSDK = false)
    {
        // Init() with no argument does nothing, so later calls after Instance exists don't fetch
        // the activity again.
        if (initSDK)
        {
            androidJC = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            androidJO = androidJC.GetStatic<AndroidJavaObject>("currentActivity");

            SolbeTro.PayBuildPayManage.Instance.Init();
        }
    }

    public void MoreGame() { androidJO.Call("more"); }

    public void ExitGame()
    {
        //添加判断不判断存档也不会崩溃
        if (GameController.Instance != null)
        {
            GameController.Instance.PauseGame(true);
        }

        androidJO.Call("exit");
    }

    /// <summary>
    /// Not called from C# here; it acts on a result string. 3000 quits the app, 3001 and 3002
    /// resume the game paused by ExitGame, and any other value is ignored.
    /// </summary>
    private void ExitGameCallBack(string result)
    {
        if (result == "3000")
        {
            Debug.Log(result + "  退出成功");
            Application.Quit();
        }
        else if (result == "3001")
        {
            if (GameController.Instance != null)
            {
                GameController.Instance.ResumeGame();
            }

            Debug.Log(result + "  退出失败");
        }
        else if (result == "3002")
        {
            if (GameController.Instance != null)
            {
                GameController.Instance.ResumeGame();
            }

            Debug.Log(result + "  取消退出");
        }
    }
}
