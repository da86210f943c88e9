/*
 * Offers gems for a rewarded ad. Claiming grants 500 gems and saves once the ad callback runs;
 * skipping closes the window and requests an interstitial.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinWindows : WindowsBase
{
    public Button claimBtn;
    public Button skipBtn;

    void Start() {
        init();
    }

    protected override void init()
    {
        claimBtn.onClick.AddListener(() =>
        {
            onClickClaim();
        });
        skipBtn.onClick.AddListener(() =>
        {
            onClickSkip();
        });
    }

    private void onClickClaim() { 
        SDKManager.Instance.OnRewardShow(() => 
        {
            onClickClaimCallback();
        });
    }

    private void onClickClaimCallback() {
        // Saved at once, so the grant is kept even if the game quits before scr_Perm is disabled.
        scr_Perm.i_gems += 500;
        scr_Perm.Save();
        GameManager.Instance.ShowToast("钻石 +" + 500, 1.0f);
    }
    
    private void onClickSkip() {
        GameManager.Instance.HideWindow(windowsType);
        SDKManager.Instance.RequestAds(AdType.ShowNativeInterstitialAd, 2);
    }
}
