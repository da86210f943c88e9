using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each click on the attached Button asks HwPayMgr to pay for the product id set in the inspector.
/// </summary>
public class HwPayBtn : MonoBehaviour
{
    [SerializeField] public string id;
    Button btn;

    void Start()
    {
        init();
    }

    void init()
    {
        btn = GetComponent<Button>();
        // If there is no Button component, no listener is added and the script does nothing.
        if (!btn) return;
        btn.onClick.AddListener(() =>
        {
            HwPayMgr.Instance.Pay(id);
        });
    }
}
