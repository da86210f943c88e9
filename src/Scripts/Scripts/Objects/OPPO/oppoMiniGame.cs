/*
 * On the oppo channel a click calls SDKManager.Jump(3); on any other channel the object
 * deactivates itself at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class oppoMiniGame : MonoBehaviour
{

    void Start()
    {
        if (SDKManager.Instance.channel == "oppo")
        {
            GetComponent<Button>().onClick.AddListener(() =>
            {
                SDKManager.Instance.Jump(3);
            });
        }
        else
        {
            gameObject.SetActive(false);
        }
    }


}
