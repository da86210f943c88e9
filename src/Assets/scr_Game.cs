/*
 * Builds a level when the scene starts and then runs its game loop. Build places scr_Perm.i_stages
 * stages one after another along z. Each stage gets a ground that widens from stage to stage, a
 * cup, and a randomized group of balls and enemies, and an end piece follows the last stage.
 * SpawnStage and SpawnCollectables share v3_spawnPos and tr_preStage, so they must run in that
 * order for each stage. Static fields expose the score, flags and UI objects to other scripts.
 * Update watches bl_waitEnd and then calls End, which records the best score, shows the win or
 * fail window and saves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class scr_Game : MonoBehaviour
{
    // CONTROL
    /// <summary>
    /// Indicates the value for the current index within a collection.
    /// </summary>
    public static int stageNow = 0;

    // OBJECTS

    /// <summary>
    /// The stage prefab.
    /// </summary>
    public GameObject pref_stage;

    /// <summary>
    /// The end prefab.
    /// </summary>
    public GameObject[] pref_end, pref_endHouse, pref_endForest;

    /// <summary>
    /// The spawn position.
    /// </summary>
    private Vector3 v3_spawnPos = new Vector3(0f, 25.5f, 0f);

    /// <summary>
    /// The size of each ball.
    /// </summary>
    private float fl_ballSize = 1.25f;

    /// <summary>
    /// The balls to spawn
    /// </summary>
    public GameObject[] obj_balls1,obj_balls2, obj_balls3, obj_balls4, obj_balls5;

    /// <summary>
    /// Holds the spawned game object
    /// </summary>
    private Transform tr_preStage;

    /// <summary>
    /// The cup script.
    /// </summary>
    public static scr_Cup[] scr_cup;

    /// <summary>
    /// The score.
    /// </summary>
    [Space(16)]
    public static int i_score = 0;

    /// <summary>
    /// The high score.
    /// </summary>
    public static int i_best = 0;

    /// <summary>
    /// The score within the level
    /// </summary>
    public Text txt_scoreOut;

    /// <summary>
    /// The text of the score.
    /// </summary>
    public Text txt_score;

    /// <summary>
    /// SetEnvironment writes scr_Perm colors into these shared material assets, so every renderer
    /// that uses them is recolored at once.
    /// </summary>
    [Space(16)]
    /// <summary>
    /// Materials from the water, ground, bridge, markierung
    /// </summary>
    public Material mat_water, mat_ground, mat_bridge, mat_markierung;

    // GENERAL CONTROL

    // indicates that the game is running 
    /// <summary>
    /// Control if the game started or stopped.
    /// </summary>
    public static bool bl_start = false;

    // player bool loses
    /// <summary>
    /// Control if the user lost or won
    /// </summary>
    public static bool won;

    // LEVEL UI

    /// <summary>
    /// The object level bar.
    /// </summary>
    [Space(16)]
    public GameObject obj_gridLevel;

    // static variable for LevelBar
    /// <summary>
    /// Control the visibility of the grid of game over screen.
    /// </summary>
    public static GameObject obj_gridLevelS;

    /// <summary>
    /// Controls the visibility of the score
    /// </summary>
    public static GameObject obj_scoreS;

    // control the score for the bounce anim
    /// <summary>
    /// Control activation of score bounce animation
    /// </summary>
    public static bool scoreBounceAnim = false;
    /// <summary>
    /// False while the score text grows toward scale 1.5, true while it shrinks back to 1;
    /// TextBounce clears it together with scoreBounceAnim when the bounce ends.
    /// </summary>
    private bool scoreBounceTo = false;

    // bool and variable of wait scene to load end scene
    /// <summary>
    /// Control the wait time to load next scene
    /// </summary>
    public static bool bl_waitEnd = false;
    /// <summary>
    /// Seconds counted since a winning bl_waitEnd was seen; End is called once this reaches 1.
    /// </summary>
    private float fl_waitEndTime;

    /// <summary>
    /// Control saves and permanent variables
    /// </summary>
    public scr_Perm perm_;

    /// <summary>
    /// Permanent/Save script
    /// </summary>
    public static scr_Perm perm;

    //decoration
    [Space(16)]
    public GameObject[] pref_deko;
    /// <summary>
    /// House decorations; SpawnHouse decides how many are placed beside each stage.
    /// </summary>
    public GameObject[] pref_haus;
    /// <summary>
    /// Forest decorations, placed two per stage once scr_Perm.i_level is above 89, as set by
    /// SpawnForest.
    /// </summary>
    public GameObject[] pref_forest;

    /// <summary>
    /// Swapped onto the final stage's ground and cup walls when CheckLastStage is true; renderers
    /// tagged bonuslinerand get the second material.
    /// </summary>
    [Space(16)]
    public Material mat_bonusLineGround;
    public Material mat_bonusLineMarkierung;
    /// <summary>
    /// Ball meshes for normal stages, indexed by scr_Perm.CheckMesh(); the bonus stage uses
    /// ms_crystal with mat_crystal instead.
    /// </summary>
    public Mesh[] mesh;
    public Mesh ms_crystal;
    public Material mat_crystal;

    /// <summary>
    /// tr_temp holds the end piece spawned after the last stage, and tr holds the ball group of the
    /// stage being filled; SpawnStage declares its own local tr_temp.
    /// </summary>
    private Transform tr_temp, tr;

    //Text to show
    public static string s_perfect = "完美";
    
    /// <summary>
    /// ChangePerfectText(false) shows one of these at random; true shows s_perfect.
    /// </summary>
    public static string[] s_textother = { "酷", "完美", "真棒", "漂亮", "太棒了" };

    //Text in the game
    [Space(32)]
    public GameObject obj_perfectText;
    /// <summary>
    /// Static copies filled by SetText so that static methods such as ChangePerfectText can reach
    /// the inspector objects.
    /// </summary>
    public static GameObject obj_perfectTextS;

    public GameObject obj_bonusText;
    public static GameObject obj_bonusTextS;

    public GameObject obj_sizeText;
    public static GameObject obj_sizeTextS;

    // initialize
    private void Start()
    {
        // targetFrameRate only takes effect when vSyncCount is 0, so both are set to cap the game
        // at 60 fps.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
        // Static fields survive the scene reload done by GameRestart, so the score and the flags
        // in Restart are reset here; i_best is not reset and keeps its highest value.
        i_score = 0;
        Restart();
        Build();
        obj_gridLevelS = obj_gridLevel;
        obj_scoreS = txt_scoreOut.gameObject;
        SetText();
        perm = perm_;
    }

    // reset vars
    private void Restart()
    {
        stageNow = 0;
        bl_start = false;
        bl_waitEnd = false;
        won = false;
    }

    /// <summary>
    /// Leaves the main menu: hides that window, lets scr_Player move, sets bl_start, and shows the
    /// in-level score and the level bar.
    /// </summary>
    public void GameStart()
    {
        // game start        
        print("GameStart------>>>>>>");
        GameManager.Instance.HideWindow(WindowsType.MAIN);
        scr_Player.bl_move = true;
        bl_start = true;
        txt_scoreOut.gameObject.SetActive(true);
        obj_gridLevel.SetActive(true);
        SDKManager.Instance.OnUpdateBannerPaused(false);
    }


    /// <summary>
    /// Reloading the Main scene recreates this object, and its Start then resets the statics.
    /// </summary>
    public void GameRestart()
    {
        SceneManager.LoadScene("Main");
    }

    /// <summary>
    /// Needs obj_gridLevelS and obj_scoreS, which Start assigns. i_best is raised first. Both
    /// outcomes hide the level bar and the score, and both call scr_Perm.Save before
    /// scr_Perm.SetDifficulty with the outcome; only a win plays the win sound.
    /// </summary>
    public static void End(bool win)
    {
        SDKManager.Instance.OnUpdateBannerPaused(true);
        if (scr_Game.i_score > scr_Game.i_best)
        {
            scr_Game.i_best = scr_Game.i_score;
        }
        if (win)
        {
            AudioManager.instance.PlayEffect(SoundClipType.WIN);

            GameManager.Instance.ShowWindow(WindowsType.WIN);
            scr_Game.obj_gridLevelS.SetActive(false);
            scr_Game.obj_scoreS.SetActive(false);

            scr_Perm.Save();
            scr_Perm.SetDifficulty(true);
        }
        else
        {
            GameManager.Instance.ShowWindow(WindowsType.FAIL);
            scr_Perm.Save();
            scr_Game.obj_gridLevelS.SetActive(false);
            scr_Game.obj_scoreS.SetActive(false);

            scr_Perm.SetDifficulty(false);
        }

    }

    // spawn map and cups
    private void Build()
    {
        // One cup slot per stage. SpawnStage fills scr_cup[i] before Init receives the ball count
        // from SpawnCollectables, and SpawnCollectables uses the z position that SpawnStage just
        // left in v3_spawnPos.
        scr_cup = new scr_Cup[scr_Perm.i_stages];
        for (int i = 0; i < scr_Perm.i_stages; i++)
        {
            SpawnStage(i);
            scr_cup[i].Init(SpawnCollectables(i));
        }
        SetEnvironment();
    }

    // spawn normal stage
    private void SpawnStage(int i)
    {
        // Stages are parented under the scene object named Stages. Child 0 is scaled as the
        // ground, child 1 carries the scr_Cup, and children 2 and 3 are positioned relative to the
        // ground's far end.
        Transform tr_Parent = GameObject.Find("Stages").transform;
        Transform tr_temp = Instantiate(pref_stage, tr_Parent).transform;

        // The random decoration is placed only when houses and forests do not come in pairs, which
        // is true for i_level 0 to 59 (SpawnHouse returns 2 for 60 to 89, SpawnForest returns 2
        // from 90).
        if (SpawnHouse() != 2 && SpawnForest() != 2)
        {
            //decoration
            Transform deko = Instantiate(pref_deko[Random.Range(0, pref_deko.Length)]).transform;
            deko.SetParent(tr_temp, false);
            deko.localPosition = new Vector3(0, 25, 0);
        }


        // c alternates the side: the first piece goes to negative x, and the second goes to
        // positive x, turned 180 degrees.
        int c = 1;
        //haus
        for (int j = 0; j < SpawnHouse(); j++)
        {
            Transform deko1 = Instantiate(pref_haus[Random.Range(0, pref_haus.Length)]).transform;
            deko1.SetParent(tr_temp, false);
            // Half of the ground width plus a margin. For i = 2 the ground is 30 * 1.125^2 = 37.97
            // wide, so a house with x scale 1 sits at -(20 + 37.97 + 1) / 2 = -29.48 and the
            // second house at +29.48.
            deko1.localPosition = new Vector3((20 + 30 * Mathf.Pow(1.125f, i) + deko1.localScale.x) / -2 * c, 0, 0); //scl = 30 Basiswert vom ground
            if (j == 1)
            {
                deko1.localEulerAngles = Vector3.up * 180;
            }
            c *= -1;
        }

        //forest
        for (int j = 0; j < SpawnForest(); j++)
        {
            Transform deko1 = Instantiate(pref_forest[Random.Range(0, pref_forest.Length)]).transform;
            deko1.SetParent(tr_temp, false);
            // Same placement as the houses but without the 20 unit margin, so forest pieces sit
            // closer to the ground edge.
            deko1.localPosition = new Vector3((30 * Mathf.Pow(1.125f, i) + deko1.localScale.x) / -2 * c, 0, 0); //scl = 30 Basiswert vom ground
            if (j == 1)
            {
                deko1.localEulerAngles = Vector3.up * 180;
            }
            c *= -1;
        }

        scr_cup[i] = tr_temp.GetChild(1).GetComponent<scr_Cup>();

        //calculate size of ground
        Vector3 v3_scale = tr_temp.GetChild(0).localScale;
        tr_temp.GetChild(0).localScale += Vector3.forward * 180;
        // The first stage is centred half its ground length plus 15 along z. Each later stage
        // moves forward by half its own ground length, plus half the previous ground's length,
        // plus 10.
        if (i == 0)
        {
            v3_spawnPos.z = tr_temp.GetChild(0).localScale.z / 2 + 15;
        }
        else
        {
            v3_spawnPos.z += (tr_temp.GetChild(0).localScale.z / 2 + tr_preStage.localScale.z / 2 + 10);
        }
        // v3_spawnPos is shared with SpawnCollectables, which sets y to 1 for the balls; the
        // stages are lowered to -25.5.
        v3_spawnPos.y = -25.5f;
        tr_temp.position = v3_spawnPos;

        // The ground width grows 12.5% per stage: 30 for stage 0, 33.75 for stage 1, about 48.06
        // for stage 4.
        tr_temp.GetChild(0).localScale = new Vector3(30 * Mathf.Pow(1.125f, i), tr_temp.GetChild(0).localScale.y, tr_temp.GetChild(0).localScale.z);
        // Measured from the ground's half length h: the cup goes to h + 6, child 3's first child
        // to h + 10.5, and child 2 to h - 4.5.
        scr_cup[i].transform.localPosition = new Vector3(scr_cup[i].transform.localPosition.x, scr_cup[i].transform.localPosition.y, tr_temp.GetChild(0).localScale.z / 2 + 5 + 1);
        tr_temp.GetChild(3).GetChild(0).localPosition = new Vector3(tr_temp.GetChild(3).GetChild(0).transform.localPosition.x, tr_temp.GetChild(3).GetChild(0).transform.localPosition.y, tr_temp.GetChild(0).localScale.z / 2 + 10 + 0.5f);
        tr_temp.GetChild(2).localPosition = new Vector3(tr_temp.GetChild(2).transform.localPosition.x, tr_temp.GetChild(2).transform.localPosition.y, tr_temp.GetChild(0).localScale.z / 2 - 5 + 0.5f);

        // cup calculate
        Vector3 v3_scaleSide = tr_temp.GetChild(0).localScale.x / 2 * Vector3.left;
        scr_cup[i].tr_L.localPosition += v3_scaleSide;
        scr_cup[i].tr_R.localPosition += v3_scaleSide * -1;
        scr_cup[i].tr_L.localScale = new Vector3(scr_cup[i].tr_L.localScale.x, scr_cup[i].tr_L.localScale.y, scr_cup[i].tr_L.localScale.z * tr_temp.GetChild(0).localScale.z / v3_scale.z);
        scr_cup[i].tr_R.localScale = new Vector3(scr_cup[i].tr_R.localScale.x, scr_cup[i].tr_R.localScale.y, scr_cup[i].tr_R.localScale.z * tr_temp.GetChild(0).localScale.z / v3_scale.z);
        scr_cup[i].stop.localScale = new Vector3(30 * Mathf.Pow(1.125f, i), 50, 150);

        // place the end in the child
        tr_temp.GetChild(3).GetChild(0).GetChild(0).SetParent(tr_temp);
        tr_temp.GetChild(1).localScale = new Vector3(tr_temp.GetChild(1).localScale.x * Mathf.Pow(1.125f, i), tr_temp.GetChild(1).localScale.y, tr_temp.GetChild(1).localScale.z);
        tr_temp.GetChild(3).localScale = new Vector3(tr_temp.GetChild(3).localScale.x * Mathf.Pow(1.125f, i), tr_temp.GetChild(3).localScale.y, tr_temp.GetChild(3).localScale.z);
        tr_temp.GetChild(tr_temp.childCount - 1).SetParent(tr_temp.GetChild(3).GetChild(0));

        // The next SpawnStage call and the end-piece placement measure their gap from this ground.
        tr_preStage = tr_temp.GetChild(0);

        // On the bonus stage the ground and both cup walls get the bonus materials, and the cup is
        // flagged through bl_bonusLine.
        if (CheckLastStage(i))
        {
            scr_cup[i].bl_bonusLine = true;

            MeshRenderer[] ar_group = tr_temp.GetChild(0).GetComponentsInChildren<MeshRenderer>();
            foreach (MeshRenderer go in ar_group)
            {
                go.material = mat_bonusLineGround;
                if (go.tag == "bonuslinerand")
                {
                    go.material = mat_bonusLineMarkierung;
                }
            }
            ar_group = scr_cup[i].tr_L.GetComponentsInChildren<MeshRenderer>();
            foreach (MeshRenderer go in ar_group)
            {
                go.material = mat_bonusLineGround;
                if (go.tag == "bonuslinerand")
                {
                    go.material = mat_bonusLineMarkierung;
                }
            }
            ar_group = scr_cup[i].tr_R.GetComponentsInChildren<MeshRenderer>();
            foreach (MeshRenderer go in ar_group)
            {
                go.material = mat_bonusLineGround;
                if (go.tag == "bonuslinerand")
                {
                    go.material = mat_bonusLineMarkierung;
                }
            }

            // end of bonus line isles
        }
    }

    // spawnes the normal end and balls
    private int SpawnCollectables(int i)
    {
        // The ball group for stage i comes from its own array, obj_balls1 to obj_balls5 for
        // indices 0 to 4, and is parented under the scene object named Balls.
        Transform tr_collectables = GameObject.Find("Balls").transform;

        if (i == 0)
        {
            tr = Instantiate(obj_balls1[Random.Range(0, obj_balls1.Length)], tr_collectables).transform;
        }
        else if (i == 1)
        {
            tr = Instantiate(obj_balls2[Random.Range(0, obj_balls2.Length)], tr_collectables).transform;
        }
        else if (i == 2)
        {
            tr = Instantiate(obj_balls3[Random.Range(0, obj_balls3.Length)], tr_collectables).transform;
        }
        else if (i == 3)
        {
            tr = Instantiate(obj_balls4[Random.Range(0, obj_balls4.Length)], tr_collectables).transform;
        }
        else if (i == 4)
        {
            tr = Instantiate(obj_balls5[Random.Range(0, obj_balls5.Length)], tr_collectables).transform;
        }

        // Only y changes here; z still holds the stage position SpawnStage just computed, so the
        // group lands on that stage.
        v3_spawnPos.y = 1.0f;
        MeshFilter[] ar_mesh = tr.GetComponentsInChildren<MeshFilter>();
        // Children tagged Enemy, BOOM or Deko keep their meshes. All others get the crystal mesh
        // and material on the bonus stage, or the scr_Perm.CheckMesh() mesh on other stages.
        foreach (MeshFilter mf in ar_mesh)
        {
            if (CheckLastStage(i))
            {
                if (mf.tag != "Enemy" && mf.tag != "BOOM" && mf.tag != "Deko")
                {
                    mf.mesh = ms_crystal;
                    mf.GetComponent<MeshRenderer>().material = mat_crystal;
                }
            }
            else if (mf.tag != "Enemy" && mf.tag != "BOOM" && mf.tag != "Deko")
            {
                mf.mesh = mesh[scr_Perm.CheckMesh()];
            }
        }

        // Every direct Enemy child starts hidden. Those whose name contains any string in
        // scr_Perm.type become candidates, and the break counts each one only once.
        scr_Perm.CalculateEnemies();
        int j = 0;
        List<Transform> ar_enemies = new List<Transform>();

        foreach (Transform go in tr)
        {
            if (go.tag == "Enemy")
            {
                go.gameObject.SetActive(false);
                foreach (string s in scr_Perm.type)
                {
                    if (go.name.Contains(s))
                    {
                        j++;
                        ar_enemies.Add(go);
                        break;
                    }
                }
            }
        }
        //calculate the missing type out
        scr_Perm.i_enemies = scr_Perm.i_enemies > j ? j : scr_Perm.i_enemies;

        // The wanted count is first capped at the number of candidates and written back to
        // scr_Perm.i_enemies; for example, 3 wanted with 2 candidates shows both. Each pick is
        // removed from the list, so the random picks never repeat.
        for (int k = 0; k < scr_Perm.i_enemies; k++)
        {
            int o = UnityEngine.Random.Range(0, ar_enemies.Count);
            ar_enemies[o].gameObject.SetActive(true);
            ar_enemies.RemoveAt(o);
        }

        // the bonus stage spawns no collectables
        if (CheckLastStage(i))
        {
            // On the bonus stage every child is hidden, including the enemies just activated.
            foreach (Transform go in tr)
            {
                go.gameObject.SetActive(false);
            }
        }

        tr.position = v3_spawnPos;

        // i_size counts the non-Enemy, non-BOOM children below, whether or not they are active,
        // and is the value cup Init receives.
        int i_size = 0;
        Transform look = new GameObject().transform;
        // i_flip is 1 or -1 with equal odds, and later mirrors every child's local x.
        int i_flip = UnityEngine.Random.Range(0, 2) == 1 ? 1/* links */ : -1/* rechts */;

        // Half the time the group is turned 180 degrees about y, and each child not named Enemy2
        // is turned to look at a point 4 units toward world -z from itself.
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            tr.localEulerAngles = new Vector3(0, -180, 0);
            foreach (Transform go in tr)
            {
                if (!go.name.Contains("Enemy2"))
                {
                    look.position = go.position - Vector3.forward * 4;
                    go.LookAt(look);
                }
            }
        }
        // Destroy takes effect at the end of the frame, so look can still be moved in the loop
        // that follows.
        Destroy(look.gameObject);

        // Enemies other than Enemy2 always end up facing world -z, whichever way the group was
        // turned.
        foreach (Transform go in tr)
            if (!go.name.Contains("Enemy2"))
                if (go.tag == "Enemy")
                {
                    look.position = go.position - Vector3.forward;
                    go.LookAt(look);
                }

        foreach (Transform go in tr)
        { // mustn't be enemy or boom
            // Every non-enemy, non-BOOM child is set up as a ball: tag Ball, layer 11, scale
            // fl_ballSize, and a Rigidbody with gravity, no drag and no interpolation.
            if (go.tag != "Enemy" && go.tag != "BOOM")
            {
                go.tag = "Ball"; // tag
                go.gameObject.layer = 11;
                go.localScale = new Vector3(fl_ballSize, fl_ballSize, fl_ballSize);
                go.GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.Discrete;
                go.GetComponent<Rigidbody>().mass = 0; // mass
                go.GetComponent<Rigidbody>().drag = 0; // drag
                go.GetComponent<Rigidbody>().angularDrag = 0; // adrag
                go.GetComponent<Rigidbody>().useGravity = true; // gravity
                go.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.None; // interpol
                i_size++;
            }
            // The flip applies to every child, enemies included, so the whole layout is mirrored
            // when i_flip is -1.
            go.localPosition = new Vector3(go.localPosition.x * i_flip, go.localPosition.y, go.localPosition.z); // flips
        }

        foreach (Transform go in tr)
        {
            // Children named Enemy3 are given a fixed local height of 0.5.
            if (go.name.Contains("Enemy3"))
            {
                go.localPosition = new Vector3(go.localPosition.x, 0.5f, go.localPosition.z);
            }
        }

        // spawn the first end
        if (i == scr_Perm.i_stages - 1)
        {
            // After the last stage an end piece follows: a plain end for i_level 0 to 29, a house
            // end for 30 to 89, and a forest end from 90.
            if (SpawnHouse() == 0 && SpawnForest() == 0)
            {
                tr_temp = Instantiate(pref_end[Random.Range(0, pref_end.Length)].transform, tr_collectables);
            }
            else if (SpawnHouse() == 1 || SpawnHouse() == 2)
            {
                tr_temp = Instantiate(pref_endHouse[Random.Range(0, pref_endHouse.Length)].transform, tr_collectables);
            }
            else if (SpawnForest() != 0)
            {
                tr_temp = Instantiate(pref_endForest[Random.Range(0, pref_endForest.Length)].transform, tr_collectables);
            }
            // The end piece sits half its length, plus half the last ground's length, plus 10
            // beyond the last stage, at the same -25.5 height.
            if (i == 0)
            {
                v3_spawnPos.z += (tr_temp.localScale.z / 2 + tr_preStage.localScale.z / 2 + 10);
            }
            else
            {
                v3_spawnPos.z += (tr_temp.localScale.z / 2 + tr_preStage.localScale.z / 2 + 10);
            }
            v3_spawnPos.y = -25.5f;
            tr_temp.position = v3_spawnPos;
        }

        return i_size;
    }

    /// <summary>
    /// True only for the last stage of a level where i_level + 1 is a multiple of 5, such as
    /// i_level 4, 9 or 14; i_level 0 is excluded.
    /// </summary>
    private bool CheckLastStage(int i)
    {
        return (scr_Perm.i_level + 1) % 5 == 0 && i == scr_Perm.i_stages - 1 && scr_Perm.i_level != 0;
    }

    /// <summary>
    /// Houses per stage: 1 for i_level 30 to 59, 2 for 60 to 89, otherwise 0. Both the decoration
    /// and the end-piece choice read this value.
    /// </summary>
    public int SpawnHouse()
    {
        if (scr_Perm.i_level > 89)
        {
            return 0;
        }
        else if (scr_Perm.i_level > 59)
        {
            return 2;
        }
        else if (scr_Perm.i_level > 29)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Two forest pieces per stage once i_level is above 89, none before that.
    /// </summary>
    public int SpawnForest()
    {
        if (scr_Perm.i_level > 89)
        {
            return 2;
        }
        return 0;
    }

    // sets the color for each map node
    private void SetEnvironment()
    {
        mat_water.color = scr_Perm.c_water;
        mat_ground.color = scr_Perm.c_ground;
        mat_bridge.color = scr_Perm.c_bridge;
        mat_markierung.color = scr_Perm.c_markierung;
    }

    /// <summary>
    /// The score texts are rewritten every frame from the static i_score, so other scripts only
    /// need to change the number.
    /// </summary>
    private void Update()
    {
        txt_scoreOut.text = i_score.ToString();
        txt_score.text = i_score.ToString();

        if (scoreBounceAnim)
        {
            TextBounce();
        }

        // A win waits one second before End runs. A loss calls End on the first frame the flag is
        // seen. Clearing bl_waitEnd makes End run only once.
        if (bl_waitEnd)
        {
            if (won)
            {
                fl_waitEndTime += Time.deltaTime;
                if (fl_waitEndTime >= 1)
                {
                    End(won);
                    bl_waitEnd = false;
                }
            }
            else
            {
                End(won);
                bl_waitEnd = false;
            }
        }
    }

    /// <summary>
    /// Control the bouncing animation
    /// </summary>
    public void TextBounce()
    {
        // to the big one
        if (!scoreBounceTo)
        {
            // The scale grows at 6 units per second along the scale vector and shrinks at 2. From
            // 1 to 1.5 the distance is about 0.87, so growing takes about 0.14 s and shrinking
            // about 0.43 s. MoveTowards returns the exact target once it is within one step, so
            // the equality checks are reached.
            obj_scoreS.transform.localScale = Vector3.MoveTowards(obj_scoreS.transform.localScale, 1.5f * Vector3.one, 6 * Time.deltaTime);
            if (obj_scoreS.transform.localScale == Vector3.one * 1.5f)
            {
                scoreBounceTo = true;
            }
        }
        // to the small one
        else
        {
            obj_scoreS.transform.localScale = Vector3.MoveTowards(obj_scoreS.transform.localScale, Vector3.one, 2 * Time.deltaTime);
            if (obj_scoreS.transform.localScale == Vector3.one)
            {
                scoreBounceTo = false;
                scoreBounceAnim = false;
            }
        }
    }

    /// <summary>
    /// Set the text that appears in-game
    /// </summary>
    private void SetText()
    {
        obj_perfectTextS = obj_perfectText;
        obj_bonusTextS = obj_bonusText;
        obj_sizeTextS = obj_sizeText;
    }

    /// <summary>
    /// Changes what text will appear in-game
    /// </summary>
    /// <param name="perfect">if true then the text will be "Perfect", otherwise it will be one of the texts from the array</param>
    public static void ChangePerfectText(bool perfect)
    {
        // The same text is written to the object and to its first child, which serves as a shadow,
        // before the object is shown.
        if (perfect)
        {
            obj_perfectTextS.GetComponent<Text>().text = s_perfect;
            obj_perfectTextS.transform.GetChild(0).GetComponent<Text>().text = s_perfect;
        }
        else
        {
            string s = s_textother[UnityEngine.Random.Range(0, s_textother.Length)];
            obj_perfectTextS.GetComponent<Text>().text = s;
            obj_perfectTextS.transform.GetChild(0).GetComponent<Text>().text = s; // shadow
        }
        obj_perfectTextS.SetActive(true);
    }
}
