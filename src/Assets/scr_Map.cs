/*
 * Sells stage objects one at a time for scr_Perm.i_gems. The static index counts purchases, and
 * Check runs every frame to show the first index objects, set the next price, and lock the buy
 * button once all are bought. Also handles the sound toggle, the coin window and the back button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class scr_Map : MonoBehaviour
{
    public Sprite[] soundSprites;
    // holds the object for each stage
    public GameObject[] allobjects;
    public static bool max;
    public static int index;
    private int i_cost;

    // cost of each objects
    public Text txt_cost;
    public Button but_Buy, sound_btn;

    private void Start()
    {
        Check();
    }

    private void Update()
    {
        Check();
    }

    // control the number of objects
    private void Check()
    {
        // The price rises with purchases: 25 for the first, 100 for the second, and 300 for each
        // one after that.
        if (index == 0)
        {
            i_cost = 25;
        }
        else if (index == 1)
        {
            i_cost = 100;
        }
        else
        {
            i_cost = 300;
        }

        for (int i = 0; i < allobjects.Length; i++)
        {
            if (i < index)
            {
                allobjects[i].SetActive(true);
            }
            else
            {
                allobjects[i].SetActive(false);
            }
        }

        // Once every object is bought, the price shows the max label and the buy button is
        // disabled; the static max stays true.
        if (index == allobjects.Length)
        {
            max = true;
            txt_cost.text = "最大值";
            txt_cost.color = Color.white;
            but_Buy.interactable = false;
        }
        else
        {
            txt_cost.text = i_cost.ToString();
        }
    }

    // buy object
    public void Buy()
    {
        // The gem check comes first, so a short balance opens the coin window. A purchase only
        // goes through while objects remain, and it saves afterwards.
        if (scr_Perm.i_gems < i_cost)
        {
            GameManager.Instance.ShowToast("金币不足", 1f);
            GameManager.Instance.ShowWindow(WindowsType.COIN);
            return;
        }

        if (allobjects.Length != index)
        {
            scr_Perm.i_gems -= i_cost;
            index += 1;
            Check();
            scr_Perm.Save();
        }
    }

    public void ClickSound()
    {
        AudioManager.instance.SetMusic();
        AudioManager.instance.SetSound();
        refreshSoundSprite();
    }

    public void ClickCoin()
    {
        GameManager.Instance.ShowWindow(WindowsType.COIN);
    }

    private void refreshSoundSprite()
    {
        bool hassound = AudioManager.instance.GetSound();
        // soundSprites[0] shows sound on and soundSprites[1] shows sound off.
        sound_btn.GetComponent<Image>().sprite = hassound ? soundSprites[0] : soundSprites[1];
    }

    public void Back()
    {
        SceneManager.LoadScene("Main");
        SDKManager.Instance.RequestAds(AdType.ShowNativeInterstitialAd, 2);

    }
}
