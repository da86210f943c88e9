/*
 * One shop entry, whose id indexes GameManager.Instance.skins. Start wires the button and draws
 * the entry from that skin and the saved data. A skin counts as owned when it costs 0 or its id is
 * in scr_Perm.skins. A click buys the skin if needed, makes it the chosen skin in DataManager,
 * puts it on the shop's player and redraws the entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinItem : MonoBehaviour
{
    public int id;
    public Image icon;
    public Text costText;
    public GameObject usedMark;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(onClickItem);
        UpdateState();
    }

    public static bool IsOwned(int id)
    {
        return GameManager.Instance.skins[id].cost == 0 || scr_Perm.skins.Contains(id);
    }

    public void UpdateState()
    {
        SkinConfig skin = GameManager.Instance.skins[id];
        icon.sprite = skin.icon;
        costText.text = IsOwned(id) ? skin.name : skin.cost.ToString();
        usedMark.SetActive(DataManager.Instance.SkinId == id);
    }

    private void onClickItem()
    {
        if (!IsOwned(id))
        {
            int cost = GameManager.Instance.skins[id].cost;
            // When gems fall short, the player sees a toast and the coin window, and nothing is
            // spent. For example, with cost 300, 250 gems stops here, while 300 gems buys the skin
            // and leaves 0.
            if (scr_Perm.i_gems < cost)
            {
                GameManager.Instance.ShowToast("金币不足", 1f);
                GameManager.Instance.ShowWindow(WindowsType.COIN);
                return;
            }
            scr_Perm.i_gems -= cost;
            scr_Perm.skins.Add(id);
            scr_Perm.Save();
        }
        DataManager.Instance.SkinId = id;
        ShopWindow shop = FindObjectOfType<ShopWindow>();
        shop.player.ChangeSkin(id);
        shop.UpdateStates();
    }
}
