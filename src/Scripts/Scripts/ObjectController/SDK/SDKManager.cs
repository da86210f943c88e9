/*
 * Connects the game to the Android activity. Awake takes the current activity from UnityPlayer,
 * and each public method calls a static method on it by name. OnRewardShow stores one callback and
 * asks for a rewarded video. The Android side answers with JSON sent to SDKCallBack, which runs
 * that callback for a reward answer. Instance is set in Awake, and the object survives scene
 * loads.
 */
using System;
using UnityEngine;

public enum AdType
{
    ShowNativeInterstitialAd,
}

public class SDKManager : MonoBehaviour
{
    public static SDKManager Instance;

    public string channel;

    AndroidJavaClass ac;
    AndroidJavaObject ao;

    Action rewardCallback;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        ac = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        ao = ac.GetStatic<AndroidJavaObject>("currentActivity");
    }

    public void OnUpdateBannerPaused(bool paused)
    {
        ao.CallStatic("updateBannerPaused", paused);
    }

    public void RequestAds(AdType type, int id)
    {
        ao.CallStatic("requestAds", type.ToString(), id);
    }

    public void CloseNativeInterstitialAD(int id)
    {
        ao.CallStatic("closeNativeInterstitialAd", id);
    }

    public void Jump(int id)
    {
        ao.CallStatic("jump", id);
    }

    public void OnRewardShow(Action callback)
    {
        rewardCallback = callback;
        ao.CallStatic("showRewardVideo");
    }

    // the Android side answers here
    public void SDKCallBack(string json)
    {
        callBackInfo info = JsonUtility.FromJson<callBackInfo>(json);
        if (info.type == "reward" && rewardCallback != null)
        {
            // The field is cleared before the call, so a repeated reward message does nothing. A
            // callback that starts another video can then store its own callback.
            Action callback = rewardCallback;
            rewardCallback = null;
            callback();
        }
    }
}
