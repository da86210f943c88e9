using UnityEngine;


/// <summary>
/// Bridges Huawei purchases to Java. Reissue checks the channel and fetches the current Android
/// activity, Pay forwards a product id to it, and PayCallBack credits gems and saves. Reissue must
/// run before Pay, because only Reissue sets isHw and ao; until then Pay returns early.
/// </summary>
public class HwPayMgr : MonoBehaviour
{
    private HwPayMgr() { }
    public static HwPayMgr Instance;

    AndroidJavaClass ac;
    AndroidJavaObject ao;

    bool isHw;

    void Awake()
    {
        // Instance holds the most recently woken HwPayMgr, which HwPayBtn calls through.
        Instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    public void Reissue()
    {
        isHw = SDKManager.Instance.channel.Equals("huawei");
        if (!isHw) return;
        ac = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        if (ac == null)//没有创建到该对象
            return;
        ao = ac.GetStatic<AndroidJavaObject>("currentActivity");
        ao.CallStatic("reissue");
    }

    public void Pay(string id)
    {
        if (!isHw) return;
        ao.CallStatic("pay", id);
    }

    public void PayCallBack(string arg)
    {
        // Only "001" (+200 gems) and "002" (+2000 gems) change anything; any other argument is
        // ignored and nothing is saved.
        switch (arg)
        {
            case "001":
                scr_Perm.i_gems = scr_Perm.i_gems + 200;
                scr_Perm.Save();
                break;
            case "002":
                scr_Perm.i_gems = scr_Perm.i_gems + 2000;
                scr_Perm.Save();
                break;
        }

    }

}
