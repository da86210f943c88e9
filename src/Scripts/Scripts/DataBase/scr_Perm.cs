using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class scr_Perm : MonoBehaviour {
	public static int i_level, i_best, i_gems;
	public static int index = 0;

	public static bool max = false;

    public static int i_selectedSkin;
    public static bool bl_setVibrate;
    public static List<int> skins = new List<int>();
    public static bool pushnotstart, accept;

    void Awake()
    {
        Load();
    }

	public static void Save()
    {
        Data data = new Data();
        data.i_level = i_level;
        data.i_best = i_best;
        data.i_money = i_gems;
        data.index = index;
        data.max = max;
        data.i_selectedSkin = i_selectedSkin;
        data.bl_setVibrate = bl_setVibrate;
        data.skins = skins;
        data.pushnotstart = pushnotstart;
        data.accept = accept;
        File.WriteAllText (Application.persistentDataPath+"Chaining.data", JsonUtility.ToJson (data));
	}
	public static void Load()
    {
        Data data = null;
		if(File.Exists (Application.persistentDataPath+"Chaining.data"))
        {
            try
            {
                data = JsonUtility.FromJson<Data>(File.ReadAllText (Application.persistentDataPath+"Chaining.data"));
            }
            catch (System.ArgumentException)
            {
                data = null;
            }
        }

        if (data != null)
        {
            i_level = data.i_level;
            i_best = data.i_best;
            i_gems = data.i_money;
            index = data.index;
            max = data.max;
            i_selectedSkin = data.i_selectedSkin;
            bl_setVibrate = data.bl_setVibrate;
            skins = data.skins;
            pushnotstart = data.pushnotstart;
            accept = data.accept;
		}
        else
        {
			i_level = 0;
			i_best = 0;
			i_gems = 0;
			bl_setVibrate = true;
            pushnotstart = false;
            accept = false;
            i_selectedSkin = 0;
            skins.Clear();
            Save();
        }
	}
}

[System.Serializable]
internal class Data
{
    public int i_level;
    public int i_best;
    public int i_money;
    public int index;
    public bool max;
    public int i_selectedSkin;
    public bool bl_setVibrate;
    public List<int> skins;
    public bool pushnotstart, accept;
}
