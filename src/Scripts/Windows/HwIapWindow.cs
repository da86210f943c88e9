using UnityEngine;

public class HwIapWindow : WindowsBase
{
    public UnityEngine.UI.Button closeBtn;
    // Start is called before the first frame update
    protected void Start()
    {
        init();
    }

    protected override void init()
    {
        // This closes by the HW_IAP constant rather than by the windowsType field.
        closeBtn.onClick.AddListener(()=> {
            GameManager.Instance.HideWindow(WindowsType.HW_IAP);
        });
    }
}
