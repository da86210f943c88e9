/*
 * Wires the main menu buttons: sound toggle, coin window, gift window, skin shop, map scene, skin
 * trial before a normal start, and a super start that waits for a rewarded ad. On init it also
 * sets the sound icon and gem text once. The gift button is shown only on the huawei channel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainWindow : WindowsBase
{
    [SerializeField]
    public Sprite[] soundSprites;
    public Button soundBtn;
    public Button coinBtn;
    public Text coinText;
    public Button giftBtn;
    public Button shopBtn;
    public Button mapBtn;
    public Button signBtn;
    public Button startBtn;
    public Button superStartBtn;

    void Start() {
        init();
    }

    protected override void init()
    {
        soundBtn.onClick.AddListener(onClickSoundBtn);
        coinBtn.onClick.AddListener(onClickCoinBtn);
        giftBtn.onClick.AddListener(onClickGiftBtn);
        shopBtn.onClick.AddListener(onClickShopBtn);
        mapBtn.onClick.AddListener(onClickMapBtn);
        signBtn.onClick.AddListener(onClickSignBtn);
        startBtn.onClick.AddListener(onClickStartBtn);
        superStartBtn.onClick.AddListener(onClickSuperStart);
        refreshSoundSprite();
        refreshCoin();
        giftBtn.gameObject.SetActive(SDKManager.Instance.channel == "huawei");
    }
    void onClickCoinBtn()
    {
        GameManager.Instance.ShowWindow(WindowsType.COIN);
    }
    void onClickSoundBtn()
    {
        AudioManager.instance.SetMusic();
        AudioManager.instance.SetSound();
        refreshSoundSprite();
        // Random.Range(0,2) returns 0 or 1, so the interstitial is requested about half the time.
        if(Random.Range(0,2) < 1)
        {
            SDKManager.Instance.RequestAds(AdType.ShowNativeInterstitialAd, 3);
        }
    }
    void onClickGiftBtn()
    {
        GameManager.Instance.ShowWindow(WindowsType.HW_IAP);
    }
    void onClickShopBtn()
    {
        GameManager.Instance.ShowWindow(WindowsType.SKIN);
    }
    void onClickMapBtn()
    {
        SceneManager.LoadScene("Map");
    }
    void onClickSignBtn()
    {

    }
    void onClickStartBtn()
    {
        GameManager.Instance.ShowWindow(WindowsType.SKIN_TRIAL);
    }
    void onClickSuperStart() {
        SDKManager.Instance.OnRewardShow(() => {
            onClickSuperStartCallback();
        });
    }
    void onClickSuperStartCallback() {
        scr_Game game = FindObjectOfType<scr_Game>();
        if(game)
        {
            game.GameStart();
        }
        // Runs whether or not a scr_Game was found, and needs scr_Player.Awake to have set the
        // static companion reference.
        scr_Player.tr_targetStaubsaugerS.gameObject.SetActive(true);
    }
    void refreshSoundSprite()
    {
        bool isSoundOn = AudioManager.instance.GetSound();
        // Index 0 is the sound-on icon, index 1 the sound-off icon.
        soundBtn.GetComponent<Image>().sprite = isSoundOn ? soundSprites[0] : soundSprites[1];
    }
    void refreshCoin()
    {
        // Filled once during init.
        coinText.text = scr_Perm.i_gems.ToString();
    }
}
