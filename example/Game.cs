/*
 * Drives the game from code: Start resets Host, points player prefs at a file, builds the prefabs
 * and the manager object, registers BuildScene as the scene loader and loads the first firehouse.
 * Each scene built gets new pools, a new Jones and a firehouse; every scene but the first
 * firehouse also gets a run HUD, and InZone reports whether that HUD exists. Step advances Host
 * one frame and, when PrintLabels is on, prints each label whose text changed; Wait repeats Step
 * over a span of game time. Tap, Set and Menu find UI by its visible text or name and act on it,
 * while the other commands stage zone events directly and need the zone HUD.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using PathologicalGames;
using UnityEngine;
using Object = UnityEngine.Object;

// Does Unity's part for the game: creates the managers and the pools, builds each scene the game asks for,
// runs the frames and turns commands into taps, drags and the Menu key.
public class Game
{
    /// <summary>
    /// Compared with the scene name in BuildScene to mark the firehouse as the tutorial one.
    /// </summary>
    public const string TutorialZoneSceneName = "Tutorial Zone";
    /// <summary>
    /// Handed to ZoneListManager as its list of zone scenes.
    /// </summary>
    public static readonly string[] ZoneSceneNames = { "Burning Suburbs", "Burning Forest", "Burning Downtown" };
    /// <summary>
    /// The four regular kitty types; with GoldenKittyType they give the five kitty prefabs, in this
    /// order, that are pooled in every scene.
    /// </summary>
    public static readonly string[] KittyTypes = { "Tabby Kitty", "Black Kitty", "White Kitty", "Ginger Kitty" };
    public const string GoldenKittyType = "Golden Kitty";
    /// <summary>
    /// Where the firehouse of any zone scene, tutorial included, is spawned; the first firehouse
    /// sits at the origin instead.
    /// </summary>
    public static readonly Vector3 ZoneFirehousePosition = new Vector3(200f, 0f, 0f);

    /// <summary>
    /// Last text printed for each label, so PrintChangedLabels writes a label only when its text
    /// differs from what it printed before.
    /// </summary>
    readonly Dictionary<UILabel, string> shownLabels = new Dictionary<UILabel, string>();

    /// <summary>
    /// Built once in CreateManagers and reused by every BuildScene call.
    /// </summary>
    GameObject firehousePrefab;
    GameObject playerPrefab;
    GameObject deadlyFirePrefab;
    GameObject zoneUIPrefab;
    GameObject continueScreenPrefab;
    GameObject fadeScreenPrefab;
    GameObject[] kittyPrefabs;

    /// <summary>
    /// Holds the manager components and the HUD pool; built once per Game.
    /// </summary>
    public GameObject Managers { get; private set; }
    public GameObject Player { get; private set; }
    public FirehouseMainRoomRegion Firehouse { get; private set; }
    public GameObject ZoneUI { get; private set; }
    public ContinueScreenHandler ContinueScreen { get; private set; }
    /// <summary>
    /// When true, each Step prints changed labels; Program turns it on.
    /// </summary>
    public bool PrintLabels { get; set; }

    // Starts the game on a fresh world; prefsFile keeps the player's progress between runs (null: memory only).
    public static Game Start(bool freeVersion, string prefsFile)
    {
        // The Host reset, the prefs file and the free flag are all set before CreateManagers adds
        // a single manager.
        Host.Reset();
        PlayerPrefs.UseFile(prefsFile);
        AdMobManager.IsFreeVersion = freeVersion;

        Game game = new Game();
        game.CreateManagers();
        // BuildScene becomes the loader before the first LoadScene names the first firehouse
        // scene; one Step then runs a first frame before the game is returned.
        Host.SceneLoader = game.BuildScene;
        Host.LoadScene(RunnerSoul.FirstFirehouseSceneName);
        game.Step();
        return game;
    }

    void CreateManagers()
    {
        firehousePrefab = FirehousePrefabs.Firehouse();
        playerPrefab = FirehousePrefabs.Player();
        deadlyFirePrefab = FirehousePrefabs.DeadlyFire();
        zoneUIPrefab = HUDPrefabs.ZoneUI();
        continueScreenPrefab = HUDPrefabs.ContinueScreen();
        fadeScreenPrefab = HUDPrefabs.FadeScreen();
        // Five prefabs: each regular type in KittyTypes order, then the golden kitty; all of them
        // go into each scene's kitties pool.
        kittyPrefabs = KittyTypes.Concat(new[] { GoldenKittyType }).Select(FirehousePrefabs.Kitty).ToArray();

        Managers = new GameObject("Global Managers");
        // The object stays inactive while components are added and their fields filled (zone list,
        // kitty types, GUI prefabs, HUD pool), and it is switched on only at the end, once the
        // managers are set up.
        Managers.SetActive(false);
        Managers.AddComponent<GlobalManagers>();
        Managers.AddComponent<MetricsManager>();
        Managers.AddComponent<AdMobManager>();
        Managers.AddComponent<GameStateManager>();
        Managers.AddComponent<ScoreManager>();
        Managers.AddComponent<HazardManager>();
        Managers.AddComponent<MissionManager>();
        Managers.AddComponent<IAPManager>();
        Managers.AddComponent<PerformanceManager>();
        // The music manager gets an empty clip named "Idyllic" as its idyllic track.
        Managers.AddComponent<MusicManager>().idyllicTrack = new AudioClip { name = "Idyllic" };
        Managers.AddComponent<ZoneListManager>().zoneScenes = ZoneSceneNames;
        KittyManager kittyManager = Managers.AddComponent<KittyManager>();
        kittyManager.kittyTypes = KittyTypes;
        kittyManager.goldenKittyType = GoldenKittyType;

        GUIManager guiManager = Managers.AddComponent<GUIManager>();
        guiManager.emptyUIPrefab = HUDPrefabs.EmptyUI().transform;
        guiManager.firehouseMainRoomUIPrefab = HUDPrefabs.FirehouseMainRoomUI().transform;
        guiManager.firehouseShopUIPrefab = HUDPrefabs.FirehouseShopUI().transform;
        guiManager.pauseScreenUIPrefab = HUDPrefabs.PauseScreen().transform;
        // An empty pool, child of the managers, named by GUIManager's hudPool.
        Pool(Managers, guiManager.hudPool);

        Managers.SetActive(true);
    }

    /// <summary>
    /// Makes an object named "&lt;poolName&gt; Pool", parents it when a parent is given, and
    /// registers each prefab's transform. It activates the object only after poolName and the
    /// prefabs are set; with no prefabs the pool starts empty.
    /// </summary>
    static SpawnPool Pool(GameObject parent, string poolName, params GameObject[] prefabs)
    {
        GameObject poolObj = new GameObject(poolName + " Pool");
        poolObj.SetActive(false);
        if (parent != null)
        {
            poolObj.transform.parent = parent.transform;
        }
        SpawnPool pool = poolObj.AddComponent<SpawnPool>();
        pool.poolName = poolName;
        foreach (GameObject prefab in prefabs)
        {
            pool.prefabs.Add(prefab.transform);
        }
        poolObj.SetActive(true);
        return pool;
    }

    // Builds the scene the game asked to load: the first firehouse, the tutorial zone or a zone.
    void BuildScene(string sceneName)
    {
        // Every scene load makes a new firehouse pool, deadly fire pool and kitties pool, none of
        // them parented.
        SpawnPool firehouses = Pool(null, "Firehouses", firehousePrefab);
        Pool(null, FirehousePrefabs.DeadlyFirePool, deadlyFirePrefab);
        Pool(null, Managers.GetComponent<KittyManager>().kittiesPool, kittyPrefabs);

        // A new Jones is made for each scene, and the zone HUD and continue screen are cleared, so
        // InZone is false until the zone branch below sets ZoneUI.
        Player = (GameObject)Object.Instantiate(playerPrefab);
        Player.name = "Jones";
        ZoneUI = null;
        ContinueScreen = null;

        if (sceneName == RunnerSoul.FirstFirehouseSceneName)
        {
            // First firehouse: it is spawned at the origin, flagged as initial and Jones is placed
            // on it; there is no zone HUD, so InZone stays false.
            Firehouse = firehouses.Spawn(firehousePrefab.transform, Vector3.zero, Quaternion.identity).GetComponent<FirehouseMainRoomRegion>();
            Firehouse.isInitialFirehouse = true;
            Player.transform.position = Firehouse.transform.position;
        }
        else
        {
            // Any other scene name, tutorial or zone, gets the firehouse at ZoneFirehousePosition
            // and a zone HUD; only the tutorial name sets isTutorialFirehouse.
            Firehouse = firehouses.Spawn(firehousePrefab.transform, ZoneFirehousePosition, Quaternion.identity).GetComponent<FirehouseMainRoomRegion>();
            Firehouse.isTutorialFirehouse = sceneName == TutorialZoneSceneName;
            ZoneUI = Pool(null, "Zone UI", zoneUIPrefab).Spawn(zoneUIPrefab.transform).gameObject;
            // The jump/slide button is built with no target; pointing it at this scene's Jones
            // gives its TriggerJump message a receiver.
            ZoneUI.GetComponent<JumpSlideButtonHandler>().buttonMessageComp.target = Player;
        }

        // Every scene, first firehouse included, gets a fade screen.
        Object.Instantiate(fadeScreenPrefab);
    }

    public bool InZone
    {
        // True while the zone HUD is set; Program refuses kitty, golden, arrive, lives and
        // continue otherwise.
        get { return ZoneUI != null; }
    }

    public void Step()
    {
        Host.Step();
        if (PrintLabels)
        {
            PrintChangedLabels();
        }
    }

    public void Wait(float seconds)
    {
        // Counts frames of Host.FrameTime until the span is used up. The small margin absorbs
        // float drift, so with a FrameTime of 0.1 a wait of 1 runs 10 steps rather than an 11th at
        // t near 0.99999. Zero or negative seconds step nothing.
        for (float t = 0f; t < seconds - 0.0001f; t += Host.FrameTime)
        {
            Step();
        }
    }

    void PrintChangedLabels()
    {
        foreach (UILabel label in Object.FindObjectsOfType<UILabel>())
        {
            string shown;
            // A label seen for the first time leaves shown null, which is read as empty, so a new
            // empty label prints nothing and a new label with text prints once.
            shownLabels.TryGetValue(label, out shown);
            if ((shown ?? string.Empty) != label.text)
            {
                shownLabels[label] = label.text;
                // Button captions are children named "Label", so they print under the button's
                // name, with "(Clone)" stripped; the caption of "Run Button" prints as "Run
                // Button: RUN".
                string name = label.name == "Label" ? label.transform.parent.name : label.name;
                Host.Output.WriteLine(name.Replace("(Clone)", string.Empty) + ": " + Plain(label.text));
            }
        }
    }

    // label text as a player reads it: colour codes dropped, line breaks as spaces
    public static string Plain(string text)
    {
        // Drops colour tags of six hex digits and the closing "[-]", then collapses whitespace
        // runs to one space: "[FF0000]CONTINUE?[-]\n10" becomes "CONTINUE? 10".
        text = Regex.Replace(text, @"\[([0-9A-Fa-f]{6}|-)\]", string.Empty);
        return Regex.Replace(text, @"\s+", " ").Trim();
    }

    static bool Names(GameObject obj, string text)
    {
        // The match is case-insensitive against the object's own name or any label text below it,
        // both made plain, so "run" and "run button" both find the firehouse's Run Button.
        string wanted = Plain(text).ToLowerInvariant();
        return Plain(obj.name).ToLowerInvariant() == wanted
            || obj.GetComponentsInChildren<UILabel>().Any(l => Plain(l.text).ToLowerInvariant() == wanted);
    }

    // Taps the active button that reads text; false when there is none.
    public bool Tap(string text)
    {
        // Plain buttons are searched before delayed ones, and the first enabled match wins when
        // several read the same.
        IEnumerable<Behaviour> buttons = Object.FindObjectsOfType<UIButtonMessage>().Cast<Behaviour>()
            .Concat(Object.FindObjectsOfType<UIButtonDelayedMessage>());
        Behaviour button = buttons.FirstOrDefault(b => b.enabled && Names(b.gameObject, text));
        if (button == null)
        {
            return false;
        }
        // OnClick goes to the button's own object and needs no receiver.
        button.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        return true;
    }

    // Drags the named slider to value (0 to 1) or ticks the named checkbox ("on" or "off").
    public bool Set(string name, string value)
    {
        // A slider wins when the value parses as an invariant-culture number, which is passed to
        // Drag unchecked. Otherwise a checkbox of that name is tried with "on" or "off", so a
        // slider name with "on" returns false unless a checkbox of that name matches.
        UISlider slider = Object.FindObjectsOfType<UISlider>().FirstOrDefault(s => Names(s.gameObject, name));
        float amount;
        if (slider != null && float.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out amount))
        {
            slider.Drag(amount);
            return true;
        }
        UICheckbox checkbox = Object.FindObjectsOfType<UICheckbox>().FirstOrDefault(c => Names(c.gameObject, name));
        if (checkbox != null && (value == "on" || value == "off"))
        {
            checkbox.isChecked = value == "on";
            return true;
        }
        return false;
    }

    public void Menu()
    {
        Host.PressMenu();
    }

    public void SetPaused(bool paused)
    {
        Host.SetPaused(paused);
    }

    // Kitties appear where Jones is, as the zone's spawners would place them in her way.
    public void Kitties(int count)
    {
        for (int i = 0; i < count; i++)
        {
            // A count of zero or less spawns nothing; each pass places a random regular kitty
            // pickup at Jones's current position.
            KittyManager.Singleton.SpawnRandomKittyPickup(Player.transform.position, Quaternion.identity);
        }
    }

    public void GoldenKitty()
    {
        KittyManager.Singleton.SpawnGoldenKittyPickup(Player.transform.position, Quaternion.identity);
    }

    // The run reaches the zone's firehouse: its HUD goes and Jones runs inside.
    public void Arrive()
    {
        Object.Destroy(ZoneUI);
        // Jones is moved onto the firehouse spawned for this scene.
        Player.transform.position = Firehouse.transform.position;
    }

    public void Lives(int fromLives, int toLives)
    {
        // Needs the zone HUD. The lives panel slides in, then shows the drop from fromLives to
        // toLives over the handler's own reduction delay plus two seconds, with the other
        // arguments null or empty.
        LivesDisplayHandler livesDisplay = ZoneUI.GetComponentInChildren<LivesDisplayHandler>();
        livesDisplay.screenTween.Play(true);
        livesDisplay.DisplayLivesReduction(fromLives, toLives, LivesDisplayHandler.TimeUntilLivesReduction + 2f, null, string.Empty, null, string.Empty);
    }

    public void OpenContinueScreen()
    {
        // Needs the zone HUD: the screen is parented under it and kept in ContinueScreen until the
        // next scene clears it.
        GameObject screen = (GameObject)Object.Instantiate(continueScreenPrefab);
        screen.transform.parent = ZoneUI.transform;
        ContinueScreen = screen.GetComponent<ContinueScreenHandler>();
    }
}
