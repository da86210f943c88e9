/*
 * On the oppo channel, opens a privacy panel with a mask, and the confirm button hides both. On
 * other channels this object deactivates itself, yet the panel and mask are still hidden and the
 * confirm listener is still added.
 */
using UnityEngine;
using UnityEngine.UI;


public class oppoPrivate : MonoBehaviour
{
    public Button OnPrivate;
    public Button ConfirmButton;


    public GameObject privatePanel;
    public GameObject mask;

    private void Start()
    {
        if (SDKManager.Instance.channel == "oppo")
        {
            OnPrivate.onClick.AddListener(() =>
            {
                mask.SetActive(true);
                privatePanel.SetActive(true);
                // Moves the scroll content back to its local origin each time the panel opens.
                privatePanel.GetComponent<ScrollRect>().content.transform.localPosition = Vector2.zero;
            });

            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }

        privatePanel.SetActive(false);
        mask.SetActive(false);

        ConfirmButton.onClick.AddListener(() =>
        {
            privatePanel.SetActive(false);
            mask.SetActive(false);
        });
    }



}
