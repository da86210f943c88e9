// The game's scenes and prefabs, built in code as the Unity scenes and prefabs hold them.
// Art and sound are blank placeholders. Sizes and places let a truck driven straight down
// the middle sweep the balls, stop at the Stop line and push them into the cup.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The scene builders read the prefab and skin fields that Prefabs fills, so Prefabs must have run
/// before any scene is built.
/// </summary>
static class Scenes
{
    /// <summary>
    /// The GameObject constructor adds the components. SetParent with worldPositionStays false
    /// keeps the local position and scale, and the active state is set last.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, bool active = true, params Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent) go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Every UI object gets a RectTransform ahead of the other components.
    /// </summary>
    static GameObject UI(string name, Transform parent, params Type[] components) =>
        Obj(name, parent, true, new[] { typeof(RectTransform) }.Concat(components).ToArray());

    static GameObject Label(string name, Transform parent, string text)
    {
        GameObject go = UI(name, parent, typeof(Text));
        go.GetComponent<Text>().text = text;
        return go;
    }

    /// <summary>
    /// These asset types are made with their bare constructor and serve as blank placeholders.
    /// </summary>
    static readonly Type[] blanks = { typeof(Material), typeof(Texture), typeof(Mesh), typeof(Sprite), typeof(AudioClip) };

    // Fills each empty field that is a plain button, text, image or placeholder asset.
    static T Add<T>(GameObject go) where T : Component
    {
        T c = go.AddComponent<T>();
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type t = f.FieldType;
            // Fields that the component's own initializer already set are skipped.
            if (f.GetValue(c) != null) continue;
            // A Button field gets a child object named after the field, with an Image and a
            // Button.
            if (t == typeof(Button)) f.SetValue(c, UI(f.Name, go.transform, typeof(Image), typeof(Button)).GetComponent<Button>());
            else if (t == typeof(Text) || t == typeof(Image)) f.SetValue(c, UI(f.Name, go.transform, t).GetComponent(t));
            else if (Array.IndexOf(blanks, t) >= 0) f.SetValue(c, Activator.CreateInstance(t));
            else if (t.IsArray && Array.IndexOf(blanks, t.GetElementType()) >= 0)
            {
                // Arrays of blank assets get five fresh entries each. For example,
                // AudioManager.clips gets five clips, so PlayEffect(WIN) finds clips[0].
                var a = Array.CreateInstance(t.GetElementType(), 5);
                for (int i = 0; i < a.Length; i++) a.SetValue(Activator.CreateInstance(t.GetElementType()), i);
                f.SetValue(c, a);
            }
        }
        return c;
    }

    /// <summary>
    /// The field is looked up by name, including private ones. A misspelled name makes GetField
    /// return null, and SetValue then throws a NullReferenceException.
    /// </summary>
    static void Set(object o, string field, object value) =>
        o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(o, value);

    /// <summary>
    /// The object is registered under this Resources path and returned unchanged.
    /// </summary>
    static GameObject Prefab(GameObject go, string path)
    {
        Resources.Add(path, go);
        return go;
    }

    static GameObject Mesh(string name, Transform parent, Vector3 position, Vector3 scale, string tag = "Untagged")
    {
        GameObject go = Obj(name, parent, true, typeof(MeshFilter), typeof(MeshRenderer));
        go.tag = tag;
        go.transform.localPosition = position;
        go.transform.localScale = scale;
        return go;
    }

    static BoxCollider Box(GameObject go, Vector3 size, bool trigger, Vector3 center = default)
    {
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.center = center;
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// These fields are filled by Prefabs and read later by MainScene and the window builders.
    /// </summary>
    static GameObject pref_stage, pref_balls, pref_levelImg;
    static GameObject[] ends, deko, haus, forest;
    static readonly List<SkinConfig> skins = new();

    /// <summary>
    /// The channel is captured in the Loading closure and reaches SDKManager only when that scene
    /// is built.
    /// </summary>
    public static void Add(string channel)
    {
        Resources.MakePrefabs(Prefabs);
        SceneManager.AddScene("Loading", () => Loading(channel));
        SceneManager.AddScene("Main", MainScene);
        SceneManager.AddScene("Map", Map);
    }

    static void Prefabs()
    {
        // the stage, its children in the order scr_Game.SpawnStage reads them
        pref_stage = Obj("Stage");
        Transform stage = pref_stage.transform;
        // The ground is 30 wide, which bounds the lane the truck drives down.
        GameObject ground = Mesh("Ground", stage, Vector3.zero, new Vector3(30, 50, 20));
        Mesh("Markierung", ground.transform, new Vector3(0, 0.5f, 0), new Vector3(0.05f, 0.01f, 1), "bonuslinerand");
        GameObject cup = Obj("Cup", stage);
        // The cup, the stop line and both side walls all sit at y 25.5, the far end of the stage.
        cup.transform.localPosition = new Vector3(0, 25.5f, 0);
        Box(cup, new Vector3(30, 12, 10), true);
        GameObject stop = Obj("Stop", stage);
        stop.tag = "Stop";
        stop.transform.localPosition = new Vector3(0, 25.5f, 0);
        // Only the box size is set, so stop.localScale.x stays 1. scr_Cup.SetRand therefore gives
        // rand as 0.5 minus the truck's fl_scale.
        Box(stop, new Vector3(1, 1, 0.01f), true);
        GameObject bridge = Mesh("Bridge", stage, new Vector3(0, 25, 0), new Vector3(6, 1, 1));
        GameObject end = Obj("BridgeEnd", bridge.transform);
        Mesh("Pillar", end.transform, Vector3.zero, Vector3.one);
        // The cup's 30 by 12 by 10 trigger makes scr_Cup.OnTriggerEnter count colliders that enter
        // it.
        var cupScript = cup.AddComponent<scr_Cup>();
        cupScript.stop = stop.transform;
        cupScript.tr_L = Mesh("L", stage, new Vector3(0, 25.5f, 0), new Vector3(1, 2, 20)).transform;
        cupScript.tr_R = Mesh("R", stage, new Vector3(0, 25.5f, 0), new Vector3(1, 2, 20)).transform;
        Mesh("Rand", cupScript.tr_L, Vector3.up, Vector3.one, "bonuslinerand");
        Mesh("Rand", cupScript.tr_R, Vector3.up, Vector3.one, "bonuslinerand");

        // a ball group: balls in the middle of the lane, enemies and a bomb to the sides
        pref_balls = Obj("BallGroup");
        // z runs -50, -30, -10, 10, 30, 50, each with x -1 and 1, which makes twelve balls near
        // the middle of the lane.
        for (int z = -50; z <= 50; z += 20)
            foreach (int x in new[] { -1, 1 })
            {
                GameObject ball = Mesh("Ball", pref_balls.transform, new Vector3(x, 0, z), Vector3.one);
                ball.AddComponent<Rigidbody>();
                Box(ball, Vector3.one, false);
            }
        // The enemies sit at x ±6 or -9, outside the balls at x ±1, so a truck that keeps to the
        // middle misses them.
        Enemy<scr_wall>("Enemy1", "Enemy", new Vector3(6, 0, -20));
        Enemy<scr_wall>("Enemy2", "Enemy", new Vector3(-6, 0, 10));
        Enemy<scr_BOOM>("Enemy3", "Enemy", new Vector3(6, 0, 40));
        Enemy<scr_BOOM>("BOOM", "BOOM", new Vector3(-9, 0, -35));

        // There is one prefab per end kind, and each goes into its own one-element array in
        // MainScene.
        ends = new[] { "End", "EndHouse", "EndForest" }.Select(n => Mesh(n, null, Vector3.zero, new Vector3(30, 50, 40))).ToArray();
        deko = new[] { Mesh("Palms", null, Vector3.zero, Vector3.one) };
        haus = new[] { Mesh("Haus", null, Vector3.zero, new Vector3(10, 10, 10)) };
        forest = new[] { Mesh("Forest", null, Vector3.zero, new Vector3(10, 10, 10)) };

        pref_levelImg = UI("LevelImg", null, typeof(Image));
        Obj("check", pref_levelImg.transform, false, typeof(RectTransform), typeof(Image));

        // Clearing the list first keeps a second run of Prefabs from doubling the skins. Skin 0
        // costs 0, so SkinItem.IsOwned counts it as owned from the start.
        skins.Clear();
        string[] names = { "默认", "消防车", "警车", "金色" };
        int[] costs = { 0, 100, 300, 1000 };
        for (int i = 0; i < names.Length; i++)
        {
            GameObject model = Mesh("Skin" + i, null, Vector3.zero, Vector3.one);
            model.AddComponent<str_name>().skinName = names[i];
            skins.Add(new SkinConfig { icon = new Sprite(), name = names[i], player = model, cost = costs[i] });
        }

        Windows();
        GameObject toast = Prefab(UI("Toast", null, typeof(Toast), typeof(Animation)), "common/Toast");
        Label("toastText", toast.transform, "");
    }

    /// <summary>
    /// Each enemy gets a 4 by 3 by 1 trigger and a ParticleSystem child stored in its ps field. A
    /// bomb also gets a fire child.
    /// </summary>
    static void Enemy<T>(string name, string tag, Vector3 position) where T : Component
    {
        GameObject enemy = Mesh(name, pref_balls.transform, position, Vector3.one, tag);
        Box(enemy, new Vector3(4, 3, 1), true);
        T script = enemy.AddComponent<T>();
        Set(script, "ps", Obj("ps", enemy.transform, true, typeof(ParticleSystem)).GetComponent<ParticleSystem>());
        if (script is scr_BOOM boom) boom.obj_fire = Obj("fire", enemy.transform);
    }

    /// <summary>
    /// The window prefab is registered as windows/ plus the class name, for example
    /// windows/MainWindow. Add fills its button, text and image fields with children.
    /// </summary>
    static T Window<T>(WindowsType type) where T : WindowsBase
    {
        GameObject go = Prefab(UI(typeof(T).Name, null), "windows/" + typeof(T).Name);
        T window = Add<T>(go);
        window.windowsType = type;
        return window;
    }

    static void Windows()
    {
        MainWindow main = Window<MainWindow>(WindowsType.MAIN);
        main.startBtn.gameObject.AddComponent<anim_taptostart>();
        main.coinText.gameObject.AddComponent<UpdateValue>();
        Label("title", main.transform, "清理海滩");

        FailWindow fail = Window<FailWindow>(WindowsType.FAIL);
        fail.gameObject.AddComponent<anim_Popup>();
        Label("title", fail.transform, "失败");

        WinWindow win = Window<WinWindow>(WindowsType.WIN);
        win.gameObject.AddComponent<anim_Popup>();
        UI("bg", win.transform, typeof(Image), typeof(anim_winPanel)).GetComponent<anim_winPanel>().win = true;
        UI("shine", win.transform, typeof(Image), typeof(anim_winshine));
        Label("title", win.transform, "胜利");

        CoinWindows coin = Window<CoinWindows>(WindowsType.COIN);
        coin.gameObject.AddComponent<anim_Popup>();
        Label("title", coin.transform, "看视频 +500 钻石");

        ShopWindow shop = Window<ShopWindow>(WindowsType.SKIN);
        shop.content = UI("content", shop.transform).transform;
        // Each item's id is its index in skins. GameManager gets this same list in Canvas, so the
        // id indexes GameManager.Instance.skins.
        for (int i = 0; i < skins.Count; i++)
        {
            GameObject item = UI("skin" + i, shop.content, typeof(Image), typeof(Button));
            SkinItem skin = Add<SkinItem>(item);
            skin.id = i;
            skin.usedMark = Label("used", item.transform, "使用中");
        }

        HwIapWindow iap = Window<HwIapWindow>(WindowsType.HW_IAP);
        // There are two pay buttons, with ids 001 and 002, each labelled with its amount.
        foreach (var (id, words) in new[] { ("001", "200 钻石"), ("002", "2000 钻石") })
        {
            GameObject pay = UI("pay" + id, iap.transform, typeof(Image), typeof(Button));
            pay.AddComponent<HwPayBtn>().id = id;
            Label("price", pay.transform, words);
        }

        Window<SkinTrialWindow>(WindowsType.SKIN_TRIAL);
    }

    /// <summary>
    /// WaitTime and ScenceName are written by field name, so LoadScence moves to Main after 0.5
    /// seconds as configured here.
    /// </summary>
    static void Loading(string channel)
    {
        Obj("SDKManager").AddComponent<SDKManager>().channel = channel;
        GameObject audio = Obj("AudioManager");
        AudioManager manager = Add<AudioManager>(audio);
        manager.musicSource = audio.AddComponent<AudioSource>();
        manager.soundSource = audio.AddComponent<AudioSource>();
        LoadScence load = Obj("LoadScence").AddComponent<LoadScence>();
        Set(load, "WaitTime", 0.5f);
        Set(load, "ScenceName", "Main");
        UI("Fade", UI("Canvas", null).transform, typeof(Image), typeof(Scr_Fade));
    }

    // the canvas with its window and toast parents, and the GameManager that fills them
    static GameManager Canvas(out Transform canvas, bool showMain)
    {
        canvas = UI("Canvas", null).transform;
        GameManager manager = Obj("GameManager").AddComponent<GameManager>();
        manager.windowsParent = UI("Windows", canvas).transform;
        manager.toastParent = UI("Toasts", canvas).transform;
        manager.windows = new List<WindowsBase>();
        manager.skins = skins;
        manager.isInit = showMain;
        return manager;
    }

    /// <summary>
    /// The shadow child copies the text, and the whole popup starts inactive until the game turns
    /// it on.
    /// </summary>
    static GameObject PopupText(string name, Transform parent, string text, bool bonus = false)
    {
        GameObject go = Label(name, parent, text);
        go.AddComponent<anim_PopupText>().bl_bonus = bonus;
        Label("shadow", go.transform, text);
        go.SetActive(false);
        return go;
    }

    static void MainScene()
    {
        GameObject camera = Obj("Main Camera", null, true, typeof(Camera), typeof(scr_Camera));
        // The MainCamera tag lets Camera.main find this camera.
        camera.tag = "MainCamera";
        camera.transform.localPosition = new Vector3(0, 20, -25);
        Obj("Stages");
        Obj("Balls");
        Mesh("Water", null, new Vector3(0, -10, 500), new Vector3(500, 1, 2000)).AddComponent<anim_water>();
        GameManager manager = Canvas(out Transform canvas, true);

        // the level bar
        GameObject grid = UI("LevelBar", canvas);
        scr_LevelBar bar = grid.AddComponent<scr_LevelBar>();
        bar.pref_levelImg = pref_levelImg;
        bar.img_first = UI("levelNow", grid.transform, typeof(Image)).GetComponent<Image>();
        bar.img_last = UI("levelNext", grid.transform, typeof(Image)).GetComponent<Image>();
        // Each end image gets a level label with a shadow label under it, and Show skips the
        // shadow labels.
        foreach (Image img in new[] { bar.img_first, bar.img_last }) Label("shadow", Label("level", img.transform, "").transform, "");

        Obj("HwPayMgr").AddComponent<HwPayMgr>();
        scr_Perm perm = Add<scr_Perm>(Obj("Perm"));

        // the truck, its vacuum and the trail
        GameObject truck = Obj("Truck", null, true, typeof(Rigidbody), typeof(TrailRenderer));
        truck.tag = "Player";
        truck.transform.localScale = new Vector3(1.8f, 1.2f, 1.8f);
        // The vacuum starts inactive. Its 8 by 8 trigger is wider than the truck.
        GameObject vacuum = Obj("Staubsauger", null, false, typeof(scr_Staubsauger));
        Box(vacuum, new Vector3(8, 3, 8), true);
        scr_Player player = truck.AddComponent<scr_Player>();
        // The solid 2 by 2 by 3 box is stored in box_. The second box is a 2 by 2 by 2 trigger
        // centred 2 ahead of the truck.
        player.box_ = Box(truck, new Vector3(2, 2, 3), false);
        Box(truck, new Vector3(2, 2, 2), true, new Vector3(0, 0, 2));
        player.tr_targetStaubsauger = vacuum.transform;
        player.staub_par = Obj("dust", vacuum.transform).transform;
        player.trail = truck.GetComponent<TrailRenderer>();
        player.c_trail2 = Color.white;

        scr_Game game = Add<scr_Game>(Obj("Game"));
        player.scr_game = game;
        game.perm_ = perm;
        game.pref_stage = pref_stage;
        // All five ball fields share one array, so every stage spawns the same ball group.
        game.obj_balls1 = game.obj_balls2 = game.obj_balls3 = game.obj_balls4 = game.obj_balls5 = new[] { pref_balls };
        game.pref_end = new[] { ends[0] };
        game.pref_endHouse = new[] { ends[1] };
        game.pref_endForest = new[] { ends[2] };
        game.pref_deko = deko;
        game.pref_haus = haus;
        game.pref_forest = forest;
        game.obj_gridLevel = grid;
        game.txt_scoreOut = Label("scoreOut", canvas, "").GetComponent<Text>();
        // scoreOut starts hidden, and txt_score is the shadow text inside it.
        game.txt_scoreOut.gameObject.SetActive(false);
        game.txt_score = Label("shadow", game.txt_scoreOut.transform, "").GetComponent<Text>();
        game.obj_perfectText = PopupText("perfectText", canvas, "");
        game.obj_bonusText = PopupText("bonusText", canvas, "奖励关", true);
        game.obj_sizeText = PopupText("sizeText", canvas, "变大");
        Add<scr_Material>(Obj("Material"));

        // OPPO extras, the privacy panel
        var oppo = UI("oppoPrivate", canvas, typeof(oppoPrivate)).GetComponent<oppoPrivate>();
        oppo.gameObject.SetActive(false);
        oppo.OnPrivate = UI("OnPrivate", oppo.transform, typeof(Image), typeof(Button)).GetComponent<Button>();
        oppo.mask = UI("mask", oppo.transform, typeof(Image));
        oppo.privatePanel = UI("privatePanel", oppo.transform, typeof(ScrollRect));
        // The cast holds because Label builds through UI, which adds a RectTransform.
        oppo.privatePanel.GetComponent<ScrollRect>().content = (RectTransform)Label("policy", oppo.privatePanel.transform, "隐私政策").transform;
        oppo.ConfirmButton = UI("ConfirmButton", oppo.privatePanel.transform, typeof(Image), typeof(Button)).GetComponent<Button>();
        GameObject mini = UI("oppoMiniGame", canvas, typeof(Image), typeof(Button), typeof(oppoMiniGame));
        mini.SetActive(false);
        var chanel = Obj("ChanelADCtr").AddComponent<ChanelADCtr>();
        chanel.m_oppoPrivate = oppo.transform;
        chanel.m_oppoMiniGame = mini.transform;

        Scr_PP pp = UI("Scr_PP", canvas, typeof(Scr_PP)).GetComponent<Scr_PP>();
        Label("ppText", pp.transform, "请阅读并同意隐私政策");
        UI("acceptBtn", pp.transform, typeof(Image), typeof(Button)).GetComponent<Button>().onClick.AddListener(pp.Accept);
        UI("policyBtn", pp.transform, typeof(Image), typeof(Button)).GetComponent<Button>().onClick.AddListener(pp.PrivacyPolicy);
    }

    /// <summary>
    /// Add fills but_Buy and sound_btn before the listeners below are attached, so this order is
    /// needed. Canvas is called with showMain false here.
    /// </summary>
    static void Map()
    {
        Canvas(out Transform canvas, false);
        GameObject go = Obj("Map");
        scr_Map map = Add<scr_Map>(go);
        map.allobjects = new[] { "Boat", "Tower", "Lighthouse" }.Select(n => Mesh(n, go.transform, Vector3.zero, Vector3.one)).ToArray();
        map.but_Buy.onClick.AddListener(map.Buy);
        map.sound_btn.onClick.AddListener(map.ClickSound);
        // Each anim_button gets a new UnityEvent that carries the one method.
        foreach (var (name, method) in new (string, UnityEngine.Events.UnityAction)[] { ("coinBtn", map.ClickCoin), ("backBtn", map.Back) })
        {
            var button = UI(name, canvas, typeof(Image), typeof(anim_button)).GetComponent<anim_button>();
            button.methods = new UnityEngine.Events.UnityEvent();
            button.methods.AddListener(method);
        }
        UI("coins", canvas, typeof(Text), typeof(UpdateValue));
    }
}
