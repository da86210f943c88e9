using UnityEngine;

/// <summary>
/// Stores the chosen skin id in PlayerPrefs under one key; if no value has been saved, it reads as
/// 0.
/// </summary>
public class DataManager : MonoBehaviour
{
    private DataManager() { }

    private static DataManager instance;

    public static DataManager Instance
    {
        get
        {
            // While instance is null, each call returns a new object without storing it, so skin
            // data is shared only through PlayerPrefs.
            if (instance == null)
                return new DataManager();
            else
                return instance;
        }
    }

    public int SkinId
    {
        get { return PlayerPrefs.GetInt("SKIN_KEY", 0); }
        set { PlayerPrefs.SetInt("SKIN_KEY", value); }
    }


}
