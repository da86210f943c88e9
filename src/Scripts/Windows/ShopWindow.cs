/*
 * Collects the skin items under content and closes on back with an interstitial request.
 * UpdateStates lets callers refresh every item's state.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopWindow : WindowsBase
{
    public Transform content;
    public SkinItem[] skinItems;
    public Button backBtn;
    /// <summary>
    /// Not serialized, so it is found during init rather than set in the Inspector.
    /// </summary>
    [System.NonSerialized]
    public scr_Player player;

    void Start() {
        init();
    }

    protected override void init()
    {
        skinItems = content.GetComponentsInChildren<SkinItem>();
        backBtn.onClick.AddListener(() =>
        {
            GameManager.Instance.HideWindow(WindowsType.SKIN);
            SDKManager.Instance.RequestAds(AdType.ShowNativeInterstitialAd, 3);
        });
        player = FindObjectOfType<scr_Player>();
    }
    public void UpdateStates() {
        foreach (SkinItem skinItem in skinItems)
        {
            skinItem.UpdateState();
        }
    }
    
}
