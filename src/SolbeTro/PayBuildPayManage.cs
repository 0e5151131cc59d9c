/*
 * Bridges Unity to the Android activity for payments. Init must run before Pay, because Init
 * fetches the current activity through UnityPlayer and calls its Java init method. Pay then calls
 * the activity's pay method with the pay code for the chosen index and keeps the caller's
 * callback. CallBack turns a result into a string for that callback. PayControlCallBack stores
 * pay-control data and refreshes PayControlJsonData.
 */
using UnityEngine;

namespace SolbeTro
{
    public class PayBuildPayManage : MonoBehaviour
    {

        #region Instance
        private static PayBuildPayManage instance;

        /// <summary>
        /// Looks for an existing component in the scene first, and otherwise creates one on a new
        /// "PayManage" object. Only an object created here is marked DontDestroyOnLoad.
        /// </summary>
        public static PayBuildPayManage Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<PayBuildPayManage>();
                    if (instance == null)
                    {
                        GameObject T_GameObject = new GameObject("PayManage");
                        instance = T_GameObject.AddComponent<PayBuildPayManage>();
                        DontDestroyOnLoad(T_GameObject);
                    }
                }
                return instance;
            }
        }

        #endregion
        /// <summary>
        /// Set by PayControlCallBack for every result, including empty ones.
        /// </summary>
        public bool isInitCallBacked = false;
        public delegate void PayCallBack(string result);

        event PayCallBack payCallBack;

        public void Init()
        {
            AndroidInit();
        }

        public bool isIniting = true;
        AndroidJavaClass androidJC;
        AndroidJavaObject androidJO;

        void AndroidInit()
        {
            Debug.Log("android SDK init");

            androidJC = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            androidJO = androidJC.GetStatic<AndroidJavaObject>("currentActivity");
            androidJO.Call("init");
        }


        /// <summary>
        /// Holds the index passed to the most recent Pay call; it starts at 1.
        /// </summary>
        int payIndex = 1;

        public void Pay(int PayIndex, PayCallBack paycallback)
        {
            // Replaces any pending callback, so only the latest Pay call receives a result.
            payCallBack = paycallback;
            payIndex = PayIndex;
            androidJO.Call("pay", Singleton<GiftPackModel>.Instance.GetPayCode(PayIndex));
        }

        void CallBack(string result)
        {
            Debug.Log("pay result: " + result);
            string temp;
            // Only the exact string "2000" becomes "Success"; every other result is passed to the
            // callback unchanged.
            if (result == "2000")
            {
                temp = "Success";
            }
            else
            {
                temp = result;
            }
            if (payCallBack != null)
            {
                payCallBack(temp);
                // Clearing the callback after invoking it means each callback runs at most once. A
                // later result with nothing pending is only logged.
                payCallBack = null;
            }
        }

        void PayControlCallBack(string result)
        {
            Debug.Log("result : " + result);
            isInitCallBacked = true;
            // A null or empty result leaves the current pay-control data and useDefault unchanged.
            if (string.IsNullOrEmpty(result))
            {
                return;
            }

            // The data is written and useDefault is cleared before RefreshData is called.
            PayControlJsonData.WriteData(result);
            PayControlJsonData.useDefault = false;
            Singleton<PayControlJsonData>.Instance.RefreshData();

        }

    }
}
