// Stand-in for Unity's Java bridge (AndroidJavaClass, AndroidJavaObject) and for the phone SDK's
// activity behind UnityPlayer.currentActivity, the ad, pay and verification service. Each call on the
// activity is printed and remembered in Engine.SdkCalls. Only pay answers, and it answers unpaid:
// payFailed reaches the "SDKManager" object as UnitySendMessage would send it. Every other answer
// is sent by the host (the start's `send` command, or a test).
using System;
using System.Linq;
using EngineHost;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public void Call(string methodName, params object[] args)
        {
            string call = methodName + "(" + string.Join(", ", args.Select(a => a is Array list ? "[" + string.Join(", ", list.Cast<object>()) + "]" : a)) + ")";
            Engine.SdkCalls.Add(call);
            Engine.Print("SDK " + call);
            if (methodName == "pay")
            {
                string answer = JsonUtility.ToJson(new PayAnswer { param = args[3].ToString(), msg = "not paid" });
                GameObject.Find("SDKManager")?.SendMessage("payFailed", answer);
            }
        }

        public void Dispose()
        {
        }

        class PayAnswer
        {
            public string param;
            public string msg;
        }
    }

    /// <summary>
    /// The UnityPlayer class; its static currentActivity is the stand-in activity.
    /// </summary>
    public class AndroidJavaClass : AndroidJavaObject
    {
        static readonly AndroidJavaObject activity = new AndroidJavaObject();
        readonly string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        public T GetStatic<T>(string fieldName) where T : class
        {
            return className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" ? activity as T : null;
        }
    }
}
