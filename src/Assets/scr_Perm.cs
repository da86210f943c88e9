/*
 * Keeps the game's progress in static fields, loads it from and saves it to a binary file, and
 * derives per-level settings from the current level. On Awake it loads the save, then uses the
 * loaded level to pick the stage count and one of six colour and texture themes. Each theme is
 * applied to shared materials and render settings. Static helpers turn the level into enemy counts
 * and types, and keep a difficulty score that adjusts player speed. Progress is written back when
 * the component is disabled and whenever other code calls Save.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Collections.Generic;

public partial class scr_Perm : MonoBehaviour {

    /// <summary>
    /// All four are static, so they outlive scene loads; only i_enemies has an explicit
    /// initializer, but the others also start at the int default of zero.
    /// </summary>
    public static int i_level, i_stages, i_gems, i_enemies = 0;
    /// <summary>
    /// Enemy type names appended by CalculateEnemies.
    /// </summary>
    public static List<string> type = new List<string>();
    public static bool bl_iphone;
    public static bool pushnotstart, accept;
    public bool revive;
    public static int i_levelabstand = 0;
    
    void Awake () {
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
        // Load must run first because SetLevel and SetEnvironment both read i_level.
        Load();
        SetLevel();
        SetEnvironment();
    }
    
    public bool CheckNet() {
        return false;
    }
    
    /// <summary>
    /// Maps level to stage count: level 0 to 1 gives 2 stages, 2 to 3 gives 3, 4 to 6 gives 4, and
    /// 7 or higher gives 5.
    /// </summary>
    void SetLevel () {
        if(i_level <= 1) {i_stages = 2;}
        else if (i_level <= 3) {i_stages = 3;}
        else if (i_level <= 6) {i_stages = 4;}
        else {i_stages = 5;}
    }
    
    public static Color c_water, c_ground, c_bridge, c_markierung;
    
    public Material mat_objects;
    
    public Texture t_normal, t_dark, t_orange, t_pink, t_ice, t_blue;
    public static int environment;
    
    [Space(32)]
    public Material mat_haus1, mat_haus2, mat_haus3;
    public Texture[] txt_red;
    public Texture[] txt_orange;
    public Texture[] txt_yellow;
    public Texture[] txt_lila;

    [Header ("0 grün, 1 orange, 2 blau, 3 rot, 4 lila"), Space(32)]
    public Material mat_baum1, mat_baum2, mat_baum3;
    [Space(16)]
    public Texture[] txt_baum1;
    public Texture[] txt_baum2;
    public Texture[] txt_baum3;



    
    void SetEnvironment () {
        int div = 6;    //Anzahl an Environments
        // Moves to the next theme every five levels and repeats every thirty. Level 17 gives 17 %
        // 30 = 17, then 17 / 5 = 3, the pink theme. Level 32 gives 2 / 5 = 0. Results run 0 to 5,
        // and 5 falls to the final branch.
        environment = i_level % (div*5) / 5;
        if (environment == 0) {     //Grüne Wiese
            c_water = Color.HSVToRGB( (10f/16f), 1, 1 );
            c_ground = Color.HSVToRGB( (25f/360f), 1, 1 );
            c_markierung = Color.HSVToRGB( (25f/360f), 1, (6f/16f) );
            c_bridge = Color.HSVToRGB( (25f/360f), 1, (10f/16f) );
            RenderSettings.fogColor = Color.HSVToRGB( (8f/16f), 0.175f, 1 );
            // These are material assets, so swapping their textures changes every renderer that
            // uses them.
            mat_objects.SetTexture("_MainTex", t_normal);
            SetHouseMaterial (0);
            SetBaumMaterial (3);
        } else if (environment == 1) {      //Orangenbewohner
            c_water = Color.HSVToRGB( (230f/360f), 1, 1 );
            c_ground = Color.HSVToRGB( (20f/360f), 1, 1 );
            c_markierung = Color.HSVToRGB( (20f/360f), 1, (6f/16f) );
            c_bridge = Color.HSVToRGB( (20f/360f), 1, (10f/16f) );
            RenderSettings.fogColor = Color.HSVToRGB( (25f/360f), 0.175f, 1 );
            mat_objects.SetTexture("_MainTex", t_orange);
            SetHouseMaterial (3);
            SetBaumMaterial (0);
        } else if (environment == 2) {      //Dunkle Rasen
            c_water = Color.HSVToRGB( (160f/360f), 1, (4f/16f) );
            c_ground = Color.HSVToRGB( (120f/360f), (10f/16f), 1 );
            c_markierung = Color.HSVToRGB( (160f/360f), 1, (6f/16f) );
            c_bridge = Color.HSVToRGB( (120f/360f), (10f/16f), (10f/16f) );
            RenderSettings.fogColor = Color.HSVToRGB( (60f/360f), 0.175f, 1 );
            mat_objects.SetTexture("_MainTex", t_dark);
            SetHouseMaterial (2);
            SetBaumMaterial (1);
        } else if (environment == 3) {      //Pinke Gräser
            c_water = Color.HSVToRGB( (350f/360f), 0.88f, 1 );
            c_ground = Color.HSVToRGB( (350f/360f), (12f/16f), 1 );
            c_markierung = Color.HSVToRGB( (350f/360f), 1, (6f/16f) );
            c_bridge = Color.HSVToRGB( (350f/360f), (12f/16f), (10f/16f) );
            RenderSettings.fogColor = Color.HSVToRGB( (25f/360f), 0.175f, 1 );
            mat_objects.SetTexture("_MainTex", t_pink);
            SetHouseMaterial (3);
            SetBaumMaterial (2);
        } else if (environment == 4) {      //Icelants
            c_water = Color.HSVToRGB( (200f/360f), (4f/16f), (6f/16f) );
            c_ground = Color.HSVToRGB( (25f/360f), (0f/16f), (8f/16f) );
            c_markierung = Color.HSVToRGB( (205f/360f), (0f/16f), (4f/16f) );
            c_bridge = Color.HSVToRGB( (25f/360f), (0f/16f), (6f/16f) );
            RenderSettings.fogColor = Color.HSVToRGB( (160f/360f), 0.25f, 1 );
            mat_objects.SetTexture("_MainTex", t_ice);
            SetHouseMaterial (1);
            SetBaumMaterial (4);
        } else {        //Blau
            c_water = Color.HSVToRGB( (205f/360f), 1, (6f/16f) );
            c_ground = Color.HSVToRGB( (205f/360f), (12f/16f), 1 );
            c_markierung = Color.HSVToRGB( (205f/360f), 1, (6f/16f) );
            c_bridge = Color.HSVToRGB( (205f/360f), (12f/16f), (10f/16f) );
            RenderSettings.fogColor = Color.HSVToRGB( (280f/360f), 0.175f, 1 );
            mat_objects.SetTexture("_MainTex", t_blue);
            SetHouseMaterial (0);
            SetBaumMaterial (3);
        }
    }

    public void SetHouseMaterial (int i) {
        // i must be 0 to 3; any other value keeps this empty array and the a[0] read throws. Each
        // selected array needs at least three textures, one per house material.
        Texture[] a = new Texture[0];
        
        switch(i) {
            case 0:
            a = txt_red;
            break;
            case 1:
            a = txt_orange;
            break;
            case 2:
            a = txt_yellow;
            break;
            case 3:
            a = txt_lila;
            break;
        }
        
        mat_haus1.SetTexture("_MainTex", a[0]);
        mat_haus2.SetTexture("_MainTex", a[1]);
        mat_haus3.SetTexture("_MainTex", a[2]);

    }
    
    public void SetBaumMaterial (int i) {
        // i indexes all three tree arrays, so each needs more than i entries; the header above
        // gives the order.
        mat_baum1.SetTexture("_MainTex", txt_baum1[i]);
        mat_baum2.SetTexture("_MainTex", txt_baum2[i]);
        mat_baum3.SetTexture("_MainTex", txt_baum3[i]);
        
    }

    public static void Save () {
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        // File.Create replaces any existing save, so each call writes a complete snapshot.
        FileStream file = File.Create (Application.persistentDataPath + "/data2.dat");
        
        Data data = new Data();
        data.i_level = i_level;
        data.i_best = scr_Game.i_best;
        data.i_money = i_gems;
        data.index = scr_Map.index;
        data.max = scr_Map.max;
        // The selected skin is read from DataManager, and Load does not write it back.
        data.i_selectedSkin = DataManager.Instance.SkinId;
        data.pushnotstart = pushnotstart;
        data.accept = accept;
        data.skins = skins;

        binaryFormatter.Serialize (file, data);
        file.Close();
    }
    
    public void Load () {
        print(Application.persistentDataPath);
        if (File.Exists (Application.persistentDataPath + "/data2.dat")) {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            // The binder is consulted to resolve serialized type names before Data is rebuilt.
            binaryFormatter.Binder = new DataBinder();
            using (FileStream file = File.Open (Application.persistentDataPath + "/data2.dat", FileMode.Open)) try {
            Data data = (Data)binaryFormatter.Deserialize (file);
            
            // If Deserialize throws, none of these assignments run and the earlier static values
            // stay as they were.
            i_level = data.i_level;
            scr_Game.i_best = data.i_best;
            i_gems = data.i_money;
            scr_Map.index = data.index;
            scr_Map.max = data.max;
            pushnotstart = data.pushnotstart;
            accept = data.accept;
            skins = data.skins;
            } catch (System.Exception) {}    //unreadable save: start as new
        }
    // Runs whether or not a save file existed, and only when an HwPayMgr instance is present.
    if (HwPayMgr.Instance){
        HwPayMgr.Instance.Reissue();
    }    
    }
    
    public static int CheckMesh () {
        // Position within the current five-level block, 0 to 4: level 17 gives 2.
        return i_level % 5;
    }

    public static int difficulty;

    /// <summary>
    /// Moves one step per result with no bound; GetDifficulty does the clamping.
    /// </summary>
    public static void SetDifficulty (bool win) {
        if(win) {
            difficulty += 1;
        } else {
            difficulty -= 1;
        }
    }
    
    public static void GetDifficulty () {
        // Clamps difficulty into 0 to 10 and stores it back, then adds it on top of playerSpeed.
        // scr_Player.Restart resets speed to 50 first, so speed ends between 50 and 60; difficulty
        // 13 becomes 10 and gives 60.
        difficulty = difficulty > 10 ? 10 : difficulty < 0 ? 0 : difficulty;
        scr_Player.playerSpeed += difficulty;
    }
    
    public static void CalculateEnemies () {
        // Up to i_levelabstand, no enemies are set and no types are added.
        if (i_level <= i_levelabstand) {
            i_enemies = 0;
        } else {
            // One enemy per five levels, rounded down: level 12 gives 2.
            i_enemies = i_level / 5;
            
            // The type mix follows bands of five levels past i_levelabstand. With an offset of 0,
            // level 12 is below 15 and adds only Enemy3; from offset plus 30 on, all three are
            // added. Entries are appended to type, not replaced.
            if (i_level < i_levelabstand + 5) {
                type.Add ("Enemy1");
            } else if (i_level < i_levelabstand + 10) {
                type.Add ("Enemy2");
            } else if (i_level < i_levelabstand + 15) {
                type.Add ("Enemy3");
            } else if (i_level < i_levelabstand + 20) {
                type.Add ("Enemy1");
                type.Add ("Enemy2");
            } else if (i_level < i_levelabstand + 25) {
                type.Add ("Enemy1");
                type.Add ("Enemy3");
            } else if (i_level < i_levelabstand + 30) {
                type.Add ("Enemy2");
                type.Add ("Enemy3");
            } else {
                type.Add ("Enemy1");
                type.Add ("Enemy2");
                type.Add ("Enemy3");
            }
        }
    }
    
    void OnDisable () {
        // OnDisable also runs when the object is destroyed or its scene unloads, so progress is
        // saved then too.
        Save ();
    }
    
    
    
}
