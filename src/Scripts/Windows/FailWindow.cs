/*
 * Shows the result of a lost run. Opening it grants a random gem reward and fills in score and
 * best, and a rewarded ad can double that reward. Either close button restarts the game and swaps
 * the native interstitial ads.
 */
using UnityEngine;
using UnityEngine.UI;

public class FailWindow : WindowsBase
{
    public int reward = 50;
    public Button coinBtn;
    public Button claimx2Btn;
    public Button continueBtn;
    public Button backBtn;
    public Text coinValue;
    public Text score;
    public Text highScore;

    void Start() {
        init();
    }

    protected override void init()
    {
        claimx2Btn.onClick.AddListener(() => 
        {
            onClickClaimx2();
        });

        backBtn.onClick.AddListener(() => 
        {
            onClickClose();
        });
        continueBtn.onClick.AddListener(() => 
        {
            onClickClose();
        });

        coinBtn.onClick.AddListener(() =>
        {
            onClickCoinBtn();
        });
    }

    private void onClickCoinBtn()
    {
        GameManager.Instance.ShowWindow(WindowsType.COIN);
    }

    private void onClickClaimx2() {
        SDKManager.Instance.OnRewardShow(() => 
        {
            claimX2Callback();
        });
    }

    private void claimX2Callback() {
        claimx2Btn.gameObject.SetActive(false);
        coinValue.text = "+" + (reward * 2);
        // Adds the reward a second time: with a reward of 17 the total becomes 34, matching the
        // "+34" text. Hiding the button stops a second claim through it.
        scr_Perm.i_gems += reward;
        scr_Perm.Save();
        GameManager.Instance.ShowToast("钻石 +" + reward, 1.0f);
    }

    private void onClickClose() {
        FindObjectOfType<scr_Game>().GameRestart();
        SDKManager.Instance.CloseNativeInterstitialAD(1001);
        SDKManager.Instance.RequestAds(AdType.ShowNativeInterstitialAd, 1);
    }

    public override void Show(System.Action callback = null)
    {
        base.Show(callback);
        // Integer Random.Range excludes the upper bound, so the reward is 10 to 29, granted and
        // saved as soon as the window opens.
        reward = Random.Range(10,30);
        scr_Perm.i_gems += reward;
        scr_Perm.Save();
        coinValue.text = "+" + reward;
        score.text = "分数 " + scr_Game.i_score;
        highScore.text = "最高分 " + scr_Game.i_best;
        SDKManager.Instance.RequestAds(AdType.ShowNativeInterstitialAd, 1001);
    }
}
