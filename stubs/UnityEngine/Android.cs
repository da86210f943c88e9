// Stand-in for the Unity engine's Android bridge and the game's Android activity, which
// carries the ad network and Huawei payments. There is no phone here: each call is printed.
// A rewarded video counts as watched; a payment answers unpaid unless a test approves it.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        static bool approve;

        /// <summary>For a test only: the stand-in's payments answer paid from now on.</summary>
        public static void ApprovePayments(bool approved) => approve = approved;

        public void CallStatic(string method, params object[] args)
        {
            Console.WriteLine("[android] " + method + "(" + string.Join(", ", args) + ")");
            if (method == "showRewardVideo")
                GameObject.Find("SDKManager").SendMessage("SDKCallBack", "{\"type\":\"reward\",\"param\":\"\",\"msg\":\"\"}");
            else if (method == "pay" && approve)
                GameObject.Find("HwPayMgr").SendMessage("PayCallBack", args[0]);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
        public T GetStatic<T>(string field) where T : AndroidJavaObject, new() => new T();
    }
}
