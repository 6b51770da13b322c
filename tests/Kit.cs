// Plays the engine's part for the tests: builds the objects the game's scenes and popup prefabs
// would hold, with the fields a scene would wire, and registers them under the scenes' names.
using System;
using System.Globalization;
using System.Reflection;
using Assets.Scripts;
using Assets.Scripts.AppOffer;
using Assets.Scripts.Popups;
using Assets.Scripts.Shop;
using Assets.Scripts.Shop.Bits;
using Assets.Scripts.Shop.Locations;
using Assets.Scripts.Shop.Pucks;
using Assets.Scripts.UI.Popups;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Kit
{
    /// <summary>
    /// Point to the bodies and goals of the Game scene built last. Goal() and the tests read them,
    /// so they go stale once another scene is loaded.
    /// </summary>
    public static PauseObjects puck, topClub, botClub;
    public static GoalEvent topGoal, botGoal;

    /// <summary>
    /// A fresh install: empty engine and PlayerPrefs, the game's statics at their start, every scene
    /// registered, and the objects the first scene keeps across scenes, started.
    /// </summary>
    public static void Fresh(string language = "en")
    {
        // Empties the engine and PlayerPrefs. The culture set next comes from the parameter, "en"
        // unless one is given.
        EngineHost.Reset();
        CultureInfo.CurrentUICulture = new CultureInfo(language);
        // The game's statics outlive each test in the process, so they are reset here one by one.
        // The assembly attribute above disables parallel tests, so no two tests can share them at
        // once.
        Settings.vsBot = Settings.oneByOne = Settings.training = Settings.championship = Settings.onGame = false;
        Settings.maxScore = 7;
        Settings.gamesCount = Settings.pauseInGameCount = 0;
        Settings.table = Settings.Table.Hockey;
        Settings.difficult = Settings.difficultOneByOne = Settings.Difficult.Medium;
        Settings.speed = Settings.Speed.Slow;
        Settings.vibration = true;
        Score.ResetScore();
        ResultScore.xpInGame = 0;
        Buttons.stop = false;
        Championship.clearAll();
        Championship.currentState = Championship.States.WinGame;
        BotFSM.isChanged = false;
        Experience.endGame = false;
        Experience.currentLevel = 1;
        Experience.currentExperience = 0;
        Experience.experienceToNextlevel = Constants.levels[0];
        VideoLoader.update = false;
        com.brivelin.airhockey.SDKProxyNew.interstitialState = 0;
        com.brivelin.airhockey.SDKProxyNew.videoState = 0;
        // Registers each scene name with a builder. Application.LoadLevel through EngineHost then
        // builds that scene on demand.
        EngineHost.RegisterScene("Menu", Menu);
        EngineHost.RegisterScene("Game", Game);
        EngineHost.RegisterScene("SettingsOne", SettingsOne);
        EngineHost.RegisterScene("Championship", ChampionshipLevels);
        EngineHost.RegisterScene("ChampionshipHome", ChampionshipHome);
        EngineHost.RegisterScene("Profile", () => Make<Experience>("xp", e => e.UI = true));
        // The kept objects are built, then one frame runs them, so they are active before the
        // test's first scene.
        EngineHost.Build(Kept);
        EngineHost.Frame();
    }

    /// <summary>
    /// The objects of the first scene that live across scenes: ads, sign-in, music, sounds, popups.
    /// </summary>
    public static void Kept()
    {
        Make<AdSDK>("AdSDK");
        Make<GameService>("GameService");
        var music = Make<MusicMangerSingletone>("music");
        var sounds = Make<GameMusicManager>("sounds", m => m.audioClips = new AudioClip[3]);
        var popups = Make<PopupsController>("popups");
        // The popups array has one slot per PopupType, indexed by the enum's value. Any type not
        // assigned below keeps a null slot.
        popups.popups = new Popup[Enum.GetValues(typeof(PopupType)).Length];
        popups.popups[(int)PopupType.NotEnoughMoney] = Prefab<NoMoneyPopup>();
        popups.popups[(int)PopupType.NoConnection] = Prefab<NoConnectionPopup>();
        popups.popups[(int)PopupType.NoVideos] = Prefab<NoVideosPopup>();
        // All six result types share ResultPopup and differ only in type. Each gets a VideoLoader
        // child.
        foreach (PopupType t in new[] { PopupType.OnePlayerWin, PopupType.OnePlayerLose, PopupType.OnePlayerDraw, PopupType.TwoPlayersWin, PopupType.TwoPlayersLose, PopupType.TwoPlayersDraw })
            popups.popups[(int)t] = Prefab<ResultPopup>(p => { p.type = t; Child<VideoLoader>(p.gameObject); });
        popups.popups[(int)PopupType.Pause] = Prefab<PausePopup>();
        popups.popups[(int)PopupType.Settings] = Prefab<SettingsPopup>(p =>
        {
            // Each settings row is a ToggleManager tagged with its name, holding three or two
            // buttons.
            p.difficultToggle = Row(p.gameObject, "Difficult", 3);
            p.tableToggle = Row(p.gameObject, "Table", 3);
            p.speedToggle = Row(p.gameObject, "Speed", 2);
            p.vibroToggle = Row(p.gameObject, "Vibro", 2);
        });
        popups.popups[(int)PopupType.Shop] = Prefab<ShopPopup>();
        popups.popups[(int)PopupType.FreeCoins] = Prefab<FreeCoinsPopup>(p => Child<VideoLoader>(p.gameObject).isFreeWindow = true);
        popups.popups[(int)PopupType.Bgs] = Prefab<BgsPopup>(p => { p.bgprefab = Row<BgVisualizer>(); p.boughtbgprefab = Row<BoughtBgVisualizer>(); });
        popups.popups[(int)PopupType.Bits] = Prefab<BitsPopup>(p => { p.bitprefab = Row<BitVisualizer>(); p.boughtbitprefab = Row<BoughtBitVisualizer>(); });
        popups.popups[(int)PopupType.Pucks] = Prefab<PucksUI>(p => { p.puckprefab = Row<PuckVisualizer>(); p.boughtpuckprefab = Row<BoughtPuckVisualizer>(); });
        popups.popups[(int)PopupType.Exit] = Prefab<ExitPopup>();
        popups.popups[(int)PopupType.Help] = Prefab<HeplPopup>(p => Child<HelpManager>(p.gameObject));
        popups.popups[(int)PopupType.Championship] = Prefab<ChampionshipPopup>(p => p.text = Child<LanguageManager>(p.gameObject, l => l.ui = true));
        popups.popups[(int)PopupType.ExitChampionship] = Prefab<ExitChampionshipPopup>();
        popups.popups[(int)PopupType.PlayersPopup] = Prefab<PlayersPopup>();
        popups.popups[(int)PopupType.SearchPopup] = Prefab<SearchPopup>();
    }

    public static void Menu()
    {
        Camera();
        Make<Experience>("experience");
        Make<MenuButtons>("menuButtons");
        Make<MenuUI>("menuUI");
        float y = 4;
        // y drops before each use, so the eight buttons sit at y 3, 2, 1, 0, -1, -2, -3, -4 and do
        // not overlap their 0.8-high colliders.
        foreach (string tag in new[] { "Menu_Start1", "Menu_Start2", "Menu_Shop", "Menu_Settings", "Menu_Help", "Menu_VK", "Menu_FB", "Championship" })
            SpriteButton(tag, new Vector3(0, y -= 1, 0));
    }

    /// <summary>
    /// The table: the bot's mallet "club top" on the upper half, the player's "club bot" on the
    /// lower half, walls, and a goal at each end.
    /// </summary>
    public static void Game()
    {
        Camera();
        // Each half is a 8×9 box centred 4.5 above or below the middle. Bot and CoverMouse use it
        // as the area a club is kept in.
        var topHalf = Box("content top", new Vector2(0, 4.5f), new Vector2(8, 9));
        var botHalf = Box("content bot", new Vector2(0, -4.5f), new Vector2(8, 9));
        var puckObj = Body("puck", Vector2.zero, 0.5f);
        var top = Body("club top", new Vector2(0, 6), 0.5f);
        var bot = Body("club bot", new Vector2(0, -6), 0.5f);
        bot.tag = "club_bot";
        // The bot's logic sits on "club top". It follows the puck's transform inside the top half,
        // and CoverMouse with top set also acts on that club.
        var botAi = Add<Bot>(top, b => { b.puck = puckObj.transform; b.content = topHalf; });
        Add<BotFSM>(top);
        Add<CoverMouse>(top, c => { c.content = topHalf; c.top = true; });
        Add<CoverMouse>(bot, c => c.content = botHalf);
        Add<Puck>(puckObj, p => p.bot = botAi);
        // These statics must be set before the goals are added below, because Goal() copies them
        // into each GoalEvent.
        puck = puckObj.GetComponent<PauseObjects>();
        topClub = top.GetComponent<PauseObjects>();
        botClub = bot.GetComponent<PauseObjects>();
        // One particle prefab, destroyed after it is created, is shared by both walls'
        // ContactManager.
        var particle = EngineHost.NewPrefab("particle");
        Add<ParticleSystem>(particle);
        Add<DestroyAfterCreate>(particle);
        foreach (var x in new[] { -4.2f, 4.2f })
            Add<ContactManager>(Box(x < 0 ? "wall left" : "wall right", new Vector2(x, 0), new Vector2(0.4f, 19)), c => c.particle = particle);
        // The goal display object is created inactive, with Animation and GoalShow, and both
        // GoalEvents share it.
        var goal = new GameObject("goalShow");
        goal.SetActive(false);
        Add<Animation>(goal);
        Add<GoalShow>(goal);
        topGoal = Add<GoalEvent>(Box("goal top", new Vector2(0, 9.2f), new Vector2(3, 0.4f)), g => Goal(g, true, goal));
        botGoal = Add<GoalEvent>(Box("goal bot", new Vector2(0, -9.2f), new Vector2(3, 0.4f)), g => Goal(g, false, goal));
        // The pause button is tapped by its name "Game_Pause". ApplyGameElements receives the same
        // object.
        var pauseButton = SpriteButton("Game_Pause", new Vector3(2, 0, 0));
        Add<PauseButton>(pauseButton);
        // Pause holds the three bodies it freezes. The pause test checks the puck's velocity being
        // zeroed and then given back.
        Make<Pause>("pause", p => p.objects = new[] { puck, topClub, botClub });
        Make<TimerOnGame>("timer");
        Make<ApplyGameElements>("elements", a => a.pauseButton = pauseButton);
    }

    public static void SettingsOne()
    {
        Camera();
        float y = 3;
        // Adds one Change button per value of Change.Value, each with its own LanguageManager as
        // text, followed by the three table buttons. Positions start at y 2 and go down.
        foreach (Change.Value v in Enum.GetValues(typeof(Change.Value)))
            Add<Change>(SpriteButton("Settings_Change", new Vector3(0, y -= 1, 0)), c => { c.value = v; c.text = Add<LanguageManager>(c.gameObject); });
        foreach (string table in new[] { "Hockey", "Football", "AirHockey" })
            SpriteButton("Settings_Forward_" + table, new Vector3(0, y -= 1, 0));
    }

    /// <summary>
    /// The level choice: one button per championship level.
    /// </summary>
    public static void ChampionshipLevels()
    {
        Camera();
        // The three level buttons sit at y 2, 0 and -2. Their Buttons components are what the
        // tests check through enabled.
        Make<ChampionshipMenu>("levels", m =>
        {
            m.junior_champ = SpriteButton("Championship_Junior", new Vector3(0, 2, 0)).GetComponent<Buttons>();
            m.high_champ = SpriteButton("Championship_High", new Vector3(0, 0, 0)).GetComponent<Buttons>();
            m.elite_champ = SpriteButton("Championship_Elite", new Vector3(0, -2, 0)).GetComponent<Buttons>();
        });
    }

    /// <summary>
    /// The run's table: two group blocks of four rows, the play button, and the stage pager with its
    /// dots and stage text beside the blocks.
    /// </summary>
    public static void ChampionshipHome()
    {
        Camera();
        SpriteButton("Championship_Play", new Vector3(0, -4, 0));
        Make<Championship>("championship", c =>
        {
            c.groups = new System.Collections.Generic.List<GameObject>();
            // Each block gets four TextMesh children in order. The tests read them with
            // GetChild(0…3) as a group's rows.
            for (int g = 0; g < 2; g++)
            {
                var block = new GameObject("group_" + (g + 1));
                block.transform.SetParent(c.transform);
                for (int i = 0; i < 4; i++)
                    Child<TextMesh>(block);
                c.groups.Add(block);
            }
            // Five dots cover the longest run, Elite's five stages. The dot sprites are set here
            // because Fill skips Sprite fields.
            c.scroller = Make<ScrollRectCS>("scroller", s =>
            {
                s.dot = new Sprite();
                s.currentDot = new Sprite();
                for (int i = 0; i < 5; i++)
                    s.dots.Add(Child<SpriteRenderer>(s.gameObject).gameObject);
            });
        });
    }

    /// <summary>
    /// Clicks a sprite button (Buttons) through the mouse and the main camera's raycast.
    /// </summary>
    public static void Tap(GameObject button)
    {
        Camera cam = UnityEngine.Camera.main;
        // Maps the button's offset from the camera to screen pixels, using orthographicSize 10
        // from Camera(). A button at x 0, y 2 lands at half the screen width and at 0.6 of the
        // height, since (2/10 + 1)/2 is 0.6.
        Vector3 p = button.transform.position - cam.transform.position;
        float aspect = (float)Screen.width / Screen.height;
        EngineHost.Click(new Vector3((p.x / (cam.orthographicSize * aspect) + 1) / 2 * Screen.width, (p.y / cam.orthographicSize + 1) / 2 * Screen.height, 0));
    }

    public static void Tap(string tag) => Tap(GameObject.Find(tag));

    /// <summary>
    /// Casts whatever popup is open. A different popup type throws InvalidCastException, and no
    /// popup gives null.
    /// </summary>
    public static T Opened<T>() where T : Popup => (T)PopupsController.Instance.OpenedPopup;

    /// <summary>
    /// Loads a scene as the engine would and runs its first frame.
    /// </summary>
    public static void Load(string scene)
    {
        Application.LoadLevel(scene);
        EngineHost.Frame();
    }

    public static T Make<T>(string name, Action<T> setup = null) where T : Component => Add(new GameObject(name), setup);

    /// <summary>
    /// setup runs before Fill. Fields that setup assigns are then not null, so Fill leaves them
    /// alone and fills only the rest.
    /// </summary>
    public static T Add<T>(GameObject go, Action<T> setup = null) where T : Component
    {
        T c = go.AddComponent<T>();
        setup?.Invoke(c);
        Fill(c);
        return c;
    }

    public static T Child<T>(GameObject parent, Action<T> setup = null) where T : Component
    {
        // The child is named after the component type.
        var go = new GameObject(typeof(T).Name);
        go.transform.SetParent(parent.transform);
        return Add(go, setup);
    }

    /// <summary>
    /// Prefabs come from EngineHost.NewPrefab, named after their type, and are set up and filled
    /// like scene objects.
    /// </summary>
    static T Prefab<T>(Action<T> setup = null) where T : Component => Add(EngineHost.NewPrefab(typeof(T).Name), setup);

    /// <summary>
    /// A shop row prefab: a RectTransform, its sprite and price, and an owned row's toggle.
    /// </summary>
    static T Row<T>() where T : Component
    {
        var go = EngineHost.NewPrefab(typeof(T).Name);
        go.AddComponent<RectTransform>();
        return Add<T>(go);
    }

    static ToggleManager Row(GameObject parent, string tag, int count)
    {
        var row = new GameObject(tag);
        row.transform.SetParent(parent.transform);
        row.tag = tag;
        return Add<ToggleManager>(row, t =>
        {
            // Each button gets an Image in its setup, because Button.image reads
            // GetComponent<Image>().
            t.buttons = new Button[count];
            for (int i = 0; i < count; i++)
                t.buttons[i] = Child<Button>(row, b => b.gameObject.AddComponent<Image>());
        });
    }

    /// <summary>
    /// Gives every unset engine-typed field (texts, buttons, renderers, objects) a child holding it,
    /// as a prefab or scene would.
    /// </summary>
    static void Fill(Component c)
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            // Only fields a scene could wire count: public ones or those marked SerializeField.
            // Fields already set are skipped, as are types outside the engine's assembly, abstract
            // types, Transform and Sprite.
            bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField));
            Type t = f.FieldType;
            if (!serialized || f.GetValue(c) != null || t.Assembly != typeof(GameObject).Assembly || t.IsAbstract || t == typeof(Transform) || t == typeof(Sprite))
                continue;
            // A GameObject field gets a new child named after the field.
            if (t == typeof(GameObject))
            {
                var go = new GameObject(f.Name);
                go.transform.SetParent(c.transform);
                f.SetValue(c, go);
            }
            else if (typeof(Component).IsAssignableFrom(t))
            {
                var go = new GameObject(f.Name);
                go.transform.SetParent(c.transform);
                var part = go.AddComponent(t);
                // A Button built here also gets an Image, so its image property is not null.
                if (part is Button)
                    go.AddComponent<Image>();
                f.SetValue(c, part);
            }
        }
    }

    static void Camera()
    {
        // Tap relies on this camera: it is found through Camera.main by the MainCamera tag, and it
        // sits at z -10 with orthographicSize 10.
        var cam = Make<Camera>("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        cam.orthographicSize = 10;
    }

    static GameObject SpriteButton(string tag, Vector3 position)
    {
        var go = new GameObject(tag);
        go.tag = tag;
        go.transform.position = position;
        // The 1.5×0.8 collider is what the click's raycast hits. The object's name is also its
        // tag, so GameObject.Find(tag) in Tap finds it.
        Add<BoxCollider>(go, b => b.size = new Vector3(1.5f, 0.8f, 1));
        Add<SpriteRenderer>(go);
        Add<Buttons>(go);
        return go;
    }

    static GameObject Box(string name, Vector2 position, Vector2 size)
    {
        var go = new GameObject(name);
        go.transform.position = position;
        Add<BoxCollider2D>(go, b => b.size = size);
        return go;
    }

    static GameObject Body(string name, Vector2 position, float radius)
    {
        var go = new GameObject(name);
        go.transform.position = position;
        // PauseObjects is added last, and Game() reads it back with GetComponent.
        Add<Rigidbody2D>(go);
        Add<CircleCollider2D>(go, c => c.radius = radius);
        Add<SpriteRenderer>(go);
        Add<PauseObjects>(go);
        return go;
    }

    static void Goal(GoalEvent g, bool top, GameObject goal)
    {
        // The bodies come from Kit's statics, so this only works after Game() has set them.
        g.top = top;
        g.puck = puck;
        g.topClub = topClub;
        g.botClub = botClub;
        g.goal = goal;
    }
}
