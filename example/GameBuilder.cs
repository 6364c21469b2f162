// The engine's part of starting the game: it builds the scenes "LoadScene" and "Game" with the game's
// own components, sets the references between them as the scenes would, fills what the code indexes
// with blank placeholders, loads the two config tables from src/Config and sets the game going.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Net;
using UnityEngine.UI;

public static partial class GameBuilder
{
    static StandIns.GameServer server;
    /// <summary>The scene's objects, made inactive until the whole scene is built, then woken in order.</summary>
    static readonly List<GameObject> roots = new List<GameObject>();
    /// <summary>Buttons and toggles by creation order, for Click.</summary>
    static readonly List<Selectable> controls = new List<Selectable>();
    /// <summary>Toggles outside a toggle group, which a click flips.</summary>
    static readonly List<Toggle> switches = new List<Toggle>();
    /// <summary>Sliders by creation order, for Slide.</summary>
    static readonly List<Slider> sliders = new List<Slider>();
    static GameObject prefabRoot;

    /// <summary>The game's server stand-in, started once; HTTP.url points at it.</summary>
    public static StandIns.GameServer Server => server ??= new StandIns.GameServer();

    /// <summary>Loads "LoadScene" and runs its first frame, as the engine does when the game starts.</summary>
    public static void Start()
    {
        controls.Clear();
        switches.Clear();
        sliders.Clear();
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == "LoadScene") BuildLoadScene();
            else if (scene.name == "Game") BuildGame();
        };
        SceneManager.LoadScene("LoadScene");
        StandIn.RunFrame();
    }

    public static void RunFrames(int count)
    {
        for (int i = 0; i < count; i++) StandIn.RunFrame();
    }

    /// <summary>
    /// Clicks the newest active button of that name, or turns on the newest active toggle of that
    /// name, turning off the toggles beside it first, as their toggle group does; a switch (a toggle
    /// outside a group) flips.
    /// </summary>
    public static bool Click(string name)
    {
        for (int i = controls.Count - 1; i >= 0; i--)
        {
            var c = controls[i];
            if (c == null || c.name != name || !c.gameObject.activeInHierarchy || !c.enabled || !c.interactable) continue;
            if (c is Button b) b.onClick.Invoke();
            else if (switches.Contains(c)) ((Toggle)c).isOn = !((Toggle)c).isOn;
            else
            {
                foreach (Transform t in c.transform.parent)
                    if (t.GetComponent<Toggle>() is Toggle other && other != c) other.isOn = false;
                ((Toggle)c).isOn = true;
            }
            return true;
        }
        return false;
    }

    /// <summary>Sets the newest active slider of that name, as a drag on it does; false when there is none.</summary>
    public static bool Slide(string name, float value)
    {
        var s = sliders.LastOrDefault(c => c != null && c.name == name && c.gameObject.activeInHierarchy && c.enabled && c.interactable);
        if (s == null) return false;
        s.value = value;
        return true;
    }

    static void BuildLoadScene()
    {
        BeginScene();
        var app = Add<App>("App");
        app.gameObject.AddComponent<SDKTool>();
        app.gameObject.AddComponent<HTTP>().url = Server.Url;
        app.gameObject.AddComponent<Socket>();
        app.gameObject.AddComponent<EventManager>();

        var config = Add<ConfigManager>("ConfigManager");
        config.gameLvConfig = Table<GameLvConfig>("GameLvConfig.csv");
        config.upLVConfig = Table<UpLVConfig>("UpLVConfig.csv");
        Add<UserData>("UserData");
        var sound = Add<SoundManager>("SoundManager");
        Set(sound, "soundInfos", Enum.GetValues<Enums.SoundId>().Select(id => new SoundInfo
        {
            id = id,
            type = id is Enums.SoundId.SoundMain or Enums.SoundId.BG_1 or Enums.SoundId.BG_2 or Enums.SoundId.BG_3 or Enums.SoundId.UIBG
                ? Enums.SoundType.SoundMusic : Enums.SoundType.SoundEffect,
            clip = AudioClip.Create(id.ToString(), 44100, 1, 44100, false),
        }).ToList());
        var resources = Add<ResourceManager>("ResourceManager");
        Set(resources, "atlasConfig", ScriptableObject.CreateInstance<AtlasConfig>());
        Set(resources, "prefabConfig", ScriptableObject.CreateInstance<PrefabConfig>());
        Add<UICamera>("UICamera");

        var ui = Add<UIMgr>("UIMgr");
        var layers = Obj("Layers", ui.transform).transform;
        var dlgs = Obj("Dlgs", ui.transform).transform;
        Set(ui, "_layerRoot", layers);
        Set(ui, "_dlgRoot", dlgs);
        ui.diamondInfo = Add<DiamondInfo>("DiamondInfo", ui.transform).gameObject;

        Layer<SplashLayer>(Enums.LayerId.LayerSplash, layers);
        var main = Layer<MainLayer>(Enums.LayerId.LayerMain, layers);
        foreach (var name in new[] { "StartBtn", "TaskBtn", "PlayerBtn", "PlaneBtn", "RankBtn", "DailyBtn" })
            Btn(name, main.transform, main.OnBtnListener);
        Btn("SetBtn", main.transform, b => ui.OpenSetDlg());
        main.Lv_Show = Blanks<Text>("Lv_Show", 5, main.transform);
        main.Lv_boss = BlankObjs("Lv_boss", 5, main.transform);
        foreach (var (tab, image, panel) in new[] { ("Task", "taskImage", "TaskUI"), ("Fire", "fireImage", "FireUI"), ("Plane", "planeImage", "PlaneUI"), ("Role", "roleImage", "RoleUI") })
        {
            var toggle = Tgl(tab + "Toggle", main.transform);
            toggle.onValueChanged.AddListener(on => main.OnBtnListener(toggle));
            main.toggles.Add(toggle);
            main.toHideObjs.Add(Obj(image, main.transform));
            main.showUIs.Add(Obj(panel, main.transform));
        }
        Set(main.toggles[1], "m_IsOn", true);
        var fire = main.showUIs[1].AddComponent<FireUI>();
        fire.powerUpBtn = Btn("PowerUpBtn", fire.transform, fire.OnBtnListener);
        fire.rateUpBtn = Btn("RateUpBtn", fire.transform, fire.OnBtnListener);
        fire.rateSprites = Assets<Sprite>("rateSprite", 5);

        var run = Layer<RunIngLayer>(Enums.LayerId.LayerRunIng, layers);
        run.teachT.SetParent(run.TeachObj.transform, false); // the finger is TeachObj's child: hiding TeachObj ends its trail of dots
        run.pos = Blanks<Transform>("pos", 4, run.transform).ToArray();
        for (int i = 0; i < run.pos.Length; i++) run.pos[i].localPosition = new Vector3(i % 2 * 200, i / 2 * 200, 0);
        run.tipsSpriteBG = Assets<Sprite>("tipsSpriteBG", 5);
        run.tipsSpriteList = Assets<Sprite>("tipsSprite", 4);
        run.gamgeSliderInfo.hangGangList = Blanks<Transform>("hangGang", 4, run.transform);
        run.tipsInfo.leftRihtList = Blanks<Transform>("tipsSide", 2, run.transform);
        run.tipsInfo.spriteList = Assets<Sprite>("praise", 3);
        run.againBtn = Btn("AgainBtn", run.transform, b => run.OnBtnListener(b.gameObject)).gameObject;
        run.bossSliderInfo.obj.SetActive(false); // the scene holds the boss bar hidden: only a boss shows it

        var result = Layer<ResultLayer>(Enums.LayerId.ResultLayer, layers);
        result.fireUI = fire;
        result.BackMainBtn = Btn("BackMainBtn", result.transform, b => result.OnBtnListener(b.gameObject));
        result.RestartBtn = Btn("RestartBtn", result.transform, b => result.OnBtnListener(b.gameObject));
        result.NextPassBtn = Btn("NextPassBtn", result.transform, b => result.OnBtnListener(b.gameObject));
        // OnEnable hides RestartBtn after a win, yet its handler steps back a level when the run was won:
        // the win panel holds a replay button of the same name.
        Btn("RestartBtn", result.scusses.transform, b => result.OnBtnListener(b.gameObject));
        result.TeachBtn = Btn("TeachBtn", result.transform, b => result.ShowTeachUI());
        Btn("CloseTeachBtn", result.upTeachUI.transform, b => result.CloseTeachBtn());
        Btn("CloseTeachUIBtn", result.TeachUIshow.transform, b => result.CloseTeachUI());
        result.stars = BlankObjs("star", 3, result.transform);
        result.sliderStars = BlankObjs("sliderStar", 3, result.transform);
        result.Lv_shows = BlankObjs("Lv_show", 4, result._Lv_pos);
        result.Lv_boss = BlankObjs("Lv_boss", 4, result._Lv_pos);
        result.Lv_T = Blanks<Text>("Lv_T", 4, result._Lv_pos);

        var player = Layer<PlayerLayer>(Enums.LayerId.PlayerLayer, layers);
        Btn("RetrrnMainBtn", player.transform, player.OnBtnListener);

        Dlg<ExitDlg>(Enums.DlgId.DlgExit, dlgs);
        Dlg<NoticeDlg>(Enums.DlgId.DlgNotice, dlgs);
        var first = Dlg<FirstTimeDlg>(Enums.DlgId.FirtTime, dlgs);
        first.textTest.text = "Shoot the bricks of your colour and clear every tower!";
        first.OkBtn = Btn("OkBtn", first.transform, b => first.OkBtnClick()).gameObject;
        var set = Dlg<SetDlg>(Enums.DlgId.DlgSet, dlgs);
        Btn("CloseBtn", set.transform, set.onBtnLisenter);
        Switch("MusicToggle", set.transform).onValueChanged.AddListener(on => SoundManager.Instance.isMusicOn = on);
        Switch("EffectToggle", set.transform).onValueChanged.AddListener(on => SoundManager.Instance.isEffectOn = on);
        var volume = Add<Slider>("VolumeSlider", set.transform);
        Set(volume, "m_Value", 1f); // at the default volume, as the scene holds it
        volume.onValueChanged.AddListener(v => SoundManager.Instance.volume = v);
        sliders.Add(volume);
        var daily = Dlg<DailyDlg>(Enums.DlgId.DailyDlg, dlgs);
        Btn("GetBtn", daily.transform, daily.OnBtnListener);
        Btn("CloseBtn", daily.transform, daily.OnBtnListener);
        var task = Dlg<TaskDlg>(Enums.DlgId.TaskDlg, dlgs);
        Btn("CloseBtn", task.transform, task.OnBtnListener);
        var rank = Dlg<RankDlg>(Enums.DlgId.RankDlg, dlgs);
        Btn("CloseBtn", rank.transform, rank.OnBtnListener);
        var plane = Dlg<PlaneDlg>(Enums.DlgId.PlaneDlg, dlgs);
        Btn("GetBtn", plane.transform, plane.OnBtnListener);
        Btn("ReturnBtn", plane.transform, plane.OnBtnListener);
        var playerDlg = Dlg<PlayerDlg>(Enums.DlgId.PlayerDlg, dlgs);
        Btn("GetBtn", playerDlg.transform, playerDlg.OnBtnListener);
        Btn("ReturnBtn", playerDlg.transform, playerDlg.OnBtnListener);
        EndScene();

        // [RuntimeInitializeOnLoadMethod] methods run after the first scene has woken.
        foreach (var m in typeof(App).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
            if (m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute))) m.Invoke(null, null);
    }

    /// <summary>A table asset filled from src/Config through resetData: a header line, then one row per ID.</summary>
    static T Table<T>(string file) where T : AbstractConfig
    {
        var table = ScriptableObject.CreateInstance<T>();
        table.resetData(File.ReadLines(Path.Combine(AppContext.BaseDirectory, "Config", file)).Skip(1)
            .Where(line => line.Trim().Length > 0).Select(line => line.Trim().Split(',').ToList()).ToList());
        return table;
    }

    /// <summary>A layer as the scene holds it: inactive under the layer root until UIMgr shows it.</summary>
    static T Layer<T>(Enums.LayerId id, Transform root) where T : BaseLayer
    {
        var layer = Add<T>(id.ToString(), root);
        layer.id = id;
        layer.gameObject.SetActive(false);
        return layer;
    }

    static T Dlg<T>(Enums.DlgId id, Transform root) where T : BaseDlg
    {
        var dlg = Add<T>(id.ToString(), root);
        dlg.id = id;
        dlg.gameObject.SetActive(false);
        return dlg;
    }

    static void BeginScene()
    {
        roots.Clear();
        prefabRoot = Obj("Prefabs");
    }

    /// <summary>Wakes the scene's objects in the order they were made, as a loaded scene does.</summary>
    static void EndScene()
    {
        foreach (var go in roots) if (go != prefabRoot) go.SetActive(true);
    }

    /// <summary>A scene object: at the root (inactive until EndScene), or a child of parent.</summary>
    static GameObject Obj(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        if (parent == null)
        {
            go.SetActive(false);
            roots.Add(go);
        }
        else go.transform.SetParent(parent, false);
        return go;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component => Obj(name, parent).AddComponent<T>();

    /// <summary>A prefab placeholder: kept under an inactive holder, so only its clones run.</summary>
    static GameObject Prefab(string name) => Obj(name, prefabRoot.transform);

    static Button Btn(string name, Transform parent, Action<Button> handler)
    {
        var b = Add<Button>(name, parent);
        b.onClick.AddListener(() => handler(b));
        controls.Add(b);
        return b;
    }

    static Toggle Tgl(string name, Transform parent)
    {
        var t = Add<Toggle>(name, parent);
        controls.Add(t);
        return t;
    }

    /// <summary>A toggle outside any group, on as the scene holds it (the settings start on): a click flips it.</summary>
    static Toggle Switch(string name, Transform parent)
    {
        var t = Tgl(name, parent);
        Set(t, "m_IsOn", true);
        switches.Add(t);
        return t;
    }

    /// <summary>count blank children named name0, name1, ... under parent, each with a T.</summary>
    static List<T> Blanks<T>(string name, int count, Transform parent) where T : Component =>
        Enumerable.Range(0, count).Select(i => typeof(T) == typeof(Transform) ? (T)(Component)Obj(name + i, parent).transform : Add<T>(name + i, parent)).ToList();

    static List<GameObject> BlankObjs(string name, int count, Transform parent) =>
        Enumerable.Range(0, count).Select(i => Obj(name + i, parent)).ToList();

    static List<T> Assets<T>(string name, int count) where T : UnityEngine.Object, new() =>
        Enumerable.Range(0, count).Select(i => new T { name = name + i }).ToList();

    /// <summary>Sets a private serialized field, as the scene's saved values would.</summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
}
