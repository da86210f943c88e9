/*
 * Manages UI windows. At start it loads every WindowsBase prefab under the windows resources
 * folder, then shows MAIN if isInit is set. ShowWindow reuses a window already in the windows list
 * or instantiates the matching prefab, stretches it over windowsParent and adds it to the list.
 * Either way the window is reset, moved to the top of the sibling order and shown. HideWindow acts
 * only on windows already in the list, and one toast object is created on first use and reused.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Windows and prefabs are matched through WindowsBase.windowsType; ShowWindow and HideWindow
/// return at once for NONE.
/// </summary>
public enum WindowsType
{
    NONE,
    MAIN,
    GAME,
    FAIL,
    WIN,
    SET,
    TIPS_WIN,
    TIPS_SKIN,
    COIN,
    HW_IAP,
    SKIN,
    SKIN_TRIAL,
}

[Serializable]

public class SkinConfig
{
    public Sprite icon;
    public string name;
    public GameObject player;
    public int cost;
}

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    [SerializeField]
    public Transform windowsParent;
    [SerializeField]
    public Transform toastParent;

    /// <summary>
    /// Prefab templates; Start fills this array from Resources, replacing any inspector value.
    /// </summary>
    [SerializeField]
    private WindowsBase[] windowBases;

    /// <summary>
    /// Instances already created, searched before any prefab, so ShowWindow instantiates each type
    /// only once.
    /// </summary>
    [SerializeField]
    public List<WindowsBase> windows;

    [SerializeField]
    public List<SkinConfig> skins;

    private Transform toast;
    public bool isInit = true;

    private GameManager() { }
    private void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        // Prefabs must load before Init, because showing MAIN may need to instantiate from
        // windowBases.
        InitWindowsBase();

        Init();
    }

    private void Init()
    {
        if (isInit)
        {
            ShowWindow(WindowsType.MAIN);
        }
    }

    private void InitWindowsBase()
    {
        windowBases = Resources.LoadAll<WindowsBase>("windows/");
    }

    public WindowsBase GetWindow(WindowsType type)
    {
        // Returns the first match in list order, or null when there is none.
        for (int i = 0; i < windows.Count; i++)
        {
            if (windows[i].windowsType == type)
            {
                return windows[i];
            }
        }
        return null;
    }

    public void ShowWindow(WindowsType type, Action callback = null)
    {
        if (type == WindowsType.NONE)
            return;
        WindowsBase window = GetWindow(type);
        if (window)
        {
            // Resetting and bringing the window to the front lets a reopened window start over and
            // draw above the other windows.
            window.OnReset();
            window.transform.SetAsLastSibling();

            window.Show(callback);
        }
        else
        {
            WindowsBase newWindow = null;
            for (int i = 0; i < windowBases.Length; i++)
            {
                if (windowBases[i].windowsType == type)
                {
                    newWindow = Instantiate(windowBases[i].gameObject).GetComponent<WindowsBase>();
                    break;
                }
            }
            // When no prefab has this type, nothing is shown and the callback is never run.
            if (newWindow == null)
            {
                return;
            }
            windows.Add(newWindow);
            newWindow.OnReset();
            // The parent is set after instantiation; the rect edits that follow then size the
            // window against windowsParent.
            newWindow.transform.SetParent(windowsParent);
            newWindow.transform.SetAsLastSibling();

            RectTransform rt = newWindow.GetComponent<RectTransform>();
            // Zero inset and size on the left and top edges, followed by full 0-to-1 anchors,
            // leave the rect covering its parent with no offset.
            rt.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0, 0);
            rt.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 0, 0);
            rt.anchorMin = Vector2.zero;
            rt.anchorMax = Vector2.one;
            rt.localScale = Vector3.one;

            newWindow.Show(callback);
        }
    }

    public void HideWindow(WindowsType type, Action callback = null)
    {
        if (type == WindowsType.NONE)
            return;
        WindowsBase window = GetWindow(type);
        if (!window)
        {
            // A window that was never shown has nothing to hide, and the callback is not run.
            return;
        }
        window.Hide(callback);
    }

    public void ShowToast(string msg, float time = 1f)
    {
        // The toast is created from the common/Toast resource on the first call, and later calls
        // reuse that same object.
        if (toast)
        {
            toast.GetComponent<Toast>().Show(msg, time);
        }
        else
        {
            toast = Instantiate(Resources.Load<GameObject>("common/Toast"), toastParent).transform;
            toast.SetParent(toastParent);
            toast.GetComponent<Toast>().Show(msg, time);
        }
    }

}
