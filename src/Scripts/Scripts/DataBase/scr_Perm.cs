/*
 * Declares the static game progress fields and a serializable Data snapshot of them. It also
 * declares a binder that limits deserialization to Data and List<int>.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;

public partial class scr_Perm : MonoBehaviour {
	public static int i_best;
	public static int index = 0;

	public static bool max = false;

    public static int i_selectedSkin;
    public static bool bl_setVibrate;
    /// <summary>
    /// One static list shared by every caller; it starts empty rather than null.
    /// </summary>
    public static List<int> skins = new List<int>();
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

//Lets the save file hold only the types that Data is made of
internal class DataBinder : SerializationBinder
{
    public override System.Type BindToType(string assemblyName, string typeName)
    {
        // Resolves the name read from the stream; an unresolved name gives null, which fails both
        // checks and also throws.
        System.Type type = System.Type.GetType(typeName + ", " + assemblyName);
        if (type != typeof(Data) && type != typeof(List<int>)) throw new SerializationException(typeName);
        return type;
    }
}
