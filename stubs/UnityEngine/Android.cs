// Stand-in for the Android device behind Unity's AndroidJavaClass / AndroidJavaObject. The
// activity's answers come back as the Java side sends them, through UnitySendMessage on the next
// frame: "init" answers "PayManage".PayControlCallBack with no pay-control data, "pay" answers
// "PayManage".CallBack with a failure (the device pays nothing), "exit" answers
// "AndroidIFConnecter".ExitGameCallBack with the player's confirmation ("3000"), "more" opens nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        /// <summary>What the billing side answers a "pay" call; "2000" would be paid.</summary>
        public static string payResult = "2001";
        /// <summary>The calls the game made, with their first argument.</summary>
        public static readonly List<string> calls = new List<string>();
        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public static void UnitySendMessage(string objectName, string method, string message)
        {
            Engine.Post(() =>
            {
                GameObject go = GameObject.Find(objectName);
                if (go != null) go.SendMessage(method, message, SendMessageOptions.DontRequireReceiver);
            });
        }

        public void Call(string method, params object[] args)
        {
            calls.Add(args.Length > 0 ? method + " " + args[0] : method);
            switch (method)
            {
                case "init": UnitySendMessage("PayManage", "PayControlCallBack", ""); break;
                case "pay": UnitySendMessage("PayManage", "CallBack", payResult); break;
                case "exit": UnitySendMessage("AndroidIFConnecter", "ExitGameCallBack", "3000"); break;
            }
        }
        public T Call<T>(string method, params object[] args) { Call(method, args); return default(T); }
        public T Get<T>(string field) { return default(T); }
        public T GetStatic<T>(string field)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(field);
            return default(T);
        }
        public void CallStatic(string method, params object[] args) { Call(method, args); }
        public T CallStatic<T>(string method, params object[] args) { return Call<T>(method, args); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
