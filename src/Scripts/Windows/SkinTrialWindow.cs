/*
 * Offers a random unowned skin before a run. Watching a rewarded video puts that skin on the
 * player and starts the game, while skip starts the game unchanged. Show rebuilds the list of
 * unowned skins every time and hides the try button when that list is empty, so skinId is only set
 * when there is a skin to offer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkinTrialWindow : WindowsBase
{
    public Button tryBtn;
    public Button skipBtn;
    public Image icon;
    public Text skinName;
    private int skinId;

    void Start() {
        init();
    }

    protected override void init()
    {
        tryBtn.onClick.AddListener(onClickTry);
        skipBtn.onClick.AddListener(startRun);
    }

    // offers one skin the player does not own
    public override void Show(System.Action callback = null)
    {
        base.Show(callback);
        List<int> notOwned = new List<int>();
        for (int i = 0; i < GameManager.Instance.skins.Count; i++)
        {
            if (!SkinItem.IsOwned(i))
            {
                notOwned.Add(i);
            }
        }
        tryBtn.gameObject.SetActive(notOwned.Count > 0);
        if (notOwned.Count > 0)
        {
            // The integer Random.Range excludes its upper bound, so with 3 unowned skins the index
            // is 0, 1 or 2.
            skinId = notOwned[Random.Range(0, notOwned.Count)];
            icon.sprite = GameManager.Instance.skins[skinId].icon;
            skinName.text = GameManager.Instance.skins[skinId].name;
        }
    }

    private void onClickTry() {
        SDKManager.Instance.OnRewardShow(() =>
        {
            FindObjectOfType<scr_Player>().ChangeSkin(skinId);
            startRun();
        });
    }

    private void startRun() {
        GameManager.Instance.HideWindow(windowsType);
        FindObjectOfType<scr_Game>().GameStart();
    }
}
