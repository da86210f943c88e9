/*
 * Each Show raises scr_Perm.i_level by one and saves it, shows the score and best, and requests
 * interstitial ad 1001. The next button restarts the game, closes ad 1001 and requests ad 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinWindow : WindowsBase
{
    public Button nextBtn;
    public Text score;
    public Text highScore;

    void Start() {
        init();
    }

    protected override void init()
    {
        nextBtn.onClick.AddListener(() =>
        {
            onClickNext();
        });
    }

    private void onClickNext() {
        FindObjectOfType<scr_Game>().GameRestart();
        SDKManager.Instance.CloseNativeInterstitialAD(1001);
        SDKManager.Instance.RequestAds(AdType.ShowNativeInterstitialAd, 1);
    }

    public override void Show(System.Action callback = null)
    {
        base.Show(callback);
        scr_Perm.i_level += 1;
        scr_Perm.Save();
        score.text = "分数 " + scr_Game.i_score;
        highScore.text = "最高分 " + scr_Game.i_best;
        SDKManager.Instance.RequestAds(AdType.ShowNativeInterstitialAd, 1001);
    }
}
