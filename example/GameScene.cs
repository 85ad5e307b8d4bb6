/*
 * Builds the game's scene in code and drives it frame by frame for a host. Load makes an empty
 * GameScene and hands its Build method to Engine.LoadScene, which first tears down any earlier
 * scene and resets the static fields of the assembly holding the game's scripts, and only then
 * calls Build. Build creates the player, the canvas and its menus, the GameManager's scripts, the
 * camera, the scrolling world and a set of prefabs. It wires each script's Inspector fields to
 * objects and clips made just before, and keeps the main objects in public fields for the host to
 * read. Run then advances time in fixed steps of FrameTime.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// The game's scene, built in code as Unity would load it: its objects, their components, the
/// Inspector values and the prefabs. Art and sound are blank placeholders.
/// </summary>
public class GameScene
{
    /// <summary>
    /// One simulated frame at 60 frames a second, about 0.0167 s; Run steps the engine by exactly
    /// this much each frame, however long the host takes.
    /// </summary>
    public const float FrameTime = 1f / 60;

    public GameObject Player;
    public GameObject MainCamera;
    public GameObject GameManager;
    public GameObject Canvas;
    public GameObject ScoreText;
    public GameObject HighScoreText;
    public GameObject CoinArea;
    public GameObject ExpSlider;
    public GameObject PauseButton;
    public GameObject ShipMenu;
    public GameObject Panel;
    /// <summary>
    /// Filled by Build with the three ship buttons under Panel, in order; their Button components
    /// are kept separately in MenuScrolling.bttn.
    /// </summary>
    public GameObject[] ShipButtons = new GameObject[3];
    public GameObject CreditsButton;
    public GameObject ShipImage;
    public GameObject Settings;
    public GameObject MusicSlider;
    public GameObject EffectsSlider;
    public GameObject Credits;
    public GameObject Loading;
    public GameObject Background;
    public GameObject MovingPartsObject;
    public GameObject FurthestMarker;
    public GameObject StartChunk;
    public GameObject StartPlanetCore;
    public GameObject ChunkPrefab;
    /// <summary>
    /// Indexed in the order Double Score, Double Speed, Duplicate Ship, Magnet; each chunk's
    /// AbilitySpawner is given this same array.
    /// </summary>
    public GameObject[] PickUpPrefabs = new GameObject[4];
    public GameObject CratePrefab;
    public AudioMixer Mixer;

    /// <summary>
    /// Loads the scene anew, as the engine loads it at launch.
    /// </summary>
    public static GameScene Load()
    {
        // The scene object must exist first because Build is an instance method that fills its
        // fields; LoadScene runs Build itself after clearing the old scene, so every field is set
        // when Load returns. PlayerMovement's assembly is passed so the game scripts' statics are
        // reset; Awake and Start of the new scripts wait for the first Engine.Frame.
        var scene = new GameScene();
        Engine.LoadScene(typeof(PlayerMovement).Assembly, scene.Build);
        return scene;
    }

    public void Run(float seconds)
    {
        // The frame count is seconds divided by FrameTime, rounded: Run(1) gives 60 frames,
        // Run(0.01) rounds 0.6 up to 1, and Run(0) or a negative time runs none.
        for (int i = 0; i < Mathf.RoundToInt(seconds / FrameTime); i++)
        {
            Engine.Frame(FrameTime);
        }
    }

    /// <summary>
    /// Makes a plain object, hangs it under parent when one is given, and places it at (x, y) with
    /// z 0.
    /// </summary>
    static GameObject Make(string name, GameObject parent, float x, float y)
    {
        var go = new GameObject(name);
        go.transform.parent = parent != null ? parent.transform : null;
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// UI objects get a RectTransform and no position; Build later casts the transform of Panel,
    /// Center and the ship buttons to RectTransform, which relies on this component being added
    /// here.
    /// </summary>
    static GameObject Ui(string name, GameObject parent)
    {
        var go = new GameObject(name);
        go.AddComponent<RectTransform>();
        go.transform.parent = parent != null ? parent.transform : null;
        return go;
    }

    static CircleCollider2D Circle(GameObject go, float radius, bool trigger)
    {
        var circle = go.AddComponent<CircleCollider2D>();
        circle.radius = radius;
        circle.isTrigger = trigger;
        return circle;
    }

    /// <summary>
    /// Only assigns the clip and does not start it; the length in seconds is where the stub
    /// AudioSource stops a playing clip.
    /// </summary>
    static AudioSource Sound(GameObject go, string clip, float length)
    {
        var source = go.AddComponent<AudioSource>();
        source.clip = new AudioClip(clip, length);
        return source;
    }

    /// <summary>
    /// Three sprites named with suffixes 1 to 3, e.g. Sprites("Ship") gives Ship 1, Ship 2 and Ship
    /// 3.
    /// </summary>
    static Sprite[] Sprites(string name)
    {
        return new[] { new Sprite(name + " 1"), new Sprite(name + " 2"), new Sprite(name + " 3") };
    }

    /// <summary>
    /// The Image is added before T, so the script of type T, or later code calling
    /// GetComponent&lt;Image&gt;, finds the sprite already set; a null sprite, as for Ship Image,
    /// leaves the Image blank.
    /// </summary>
    static T WithImage<T>(GameObject go, Sprite sprite) where T : Component, new()
    {
        go.AddComponent<Image>().sprite = sprite;
        return go.AddComponent<T>();
    }

    void Build()
    {
        // A portrait screen; with the camera's orthographic size of 5 the stub camera maps 1920 /
        // (2 × 5) = 192 pixels to one world unit.
        Screen.width = 1080;
        Screen.height = 1920;
        var shipSprites = Sprites("Ship");
        // The explosion prefab is built before the player because PlayerMovement.Explosion points
        // at it; its animation lasts half a second.
        var explosion = Engine.Prefab("Explosion");
        explosion.AddComponent<SpriteRenderer>();
        explosion.AddComponent<Explosion>().ExplosionAnim = new AnimationClip(0.5f);

        Player = Make("Player", null, 0, 0);
        Player.AddComponent<SpriteRenderer>().sprite = shipSprites[0];
        Player.AddComponent<Rigidbody2D>();
        Circle(Player, 0.4f, false);
        Sound(Player, "Engine", 30);
        var movement = Player.AddComponent<PlayerMovement>();
        movement.PlayerSpeed = 3;
        movement.Explosion = explosion;
        movement.CrashClip = new AudioClip("Crash", 1);
        movement.SpeedUpClip = new AudioClip("Speed Up", 3);
        // The same AudioClip object that Sound put on the player's AudioSource just above, not a
        // second clip.
        movement.StandardMovementClip = Player.GetComponent<AudioSource>().clip;
        movement.DoubleSpeedAbilityDuration = 3;
        var abilities = Player.AddComponent<PlayerAbilities>();
        abilities.AbilityDuration = 3;
        Player.AddComponent<LineTrajectory>();

        // UI
        Canvas = Ui("Canvas", null);
        ScoreText = Ui("Score Text", Canvas);
        var scoreText = ScoreText.AddComponent<Text>();
        HighScoreText = Ui("High Score Text", Canvas);
        var highScoreText = HighScoreText.AddComponent<Text>();
        CoinArea = Ui("Coin Area", Canvas);
        // The Text is added in the same statement and handed to CurrencyCount, so the count and
        // its label share one object; Program reads this Text.
        CoinArea.AddComponent<CurrencyCount>().CurrentAmount = CoinArea.AddComponent<Text>();

        GameManager = Make("GameManager", null, 0, 0);
        GameManager.AddComponent<GameManager>();
        GameManager.AddComponent<AudioSource>();
        var spawning = GameManager.AddComponent<Spawning>();
        spawning.Stage1 = new AudioClip("Stage 1", 120);
        spawning.Stage2 = new AudioClip("Stage 2", 120);
        spawning.Stage3 = new AudioClip("Stage 3", 120);
        spawning.FinalStage = new AudioClip("Final Stage", 120);
        spawning.TitleMusic = new AudioClip("Title", 120);
        spawning.fadetime = 1;
        GameManager.AddComponent<PlayerController>();
        var score = GameManager.AddComponent<Score>();
        score.Multiplier = 1;
        score.DoubleScoreAbilityDuration = 3;
        score.ScoreUI = scoreText;
        score.HighScoreText = highScoreText;
        // Linked only now because the Score lives on GameManager, which is made after the player.
        abilities.Score = score;
        GameManager.AddComponent<PlayGames>();
        var save = GameManager.AddComponent<SaveSystem>();
        // The save asset is created in memory, starting at level 1 with the first ship sprite; its
        // load indicator is set further down, once Loading exists.
        save.saveFile = ScriptableObject.CreateInstance<SaveObject>();
        save.saveFile.StartingLevel = 1;
        save.saveFile.StartingShip = shipSprites[0];
        GameManager.AddComponent<FPS>();

        ExpSlider = Ui("Exp Slider", Canvas);
        ExpSlider.AddComponent<Slider>();
        Sound(ExpSlider, "Level Up", 1);
        var exp = ExpSlider.AddComponent<ExpBar>();
        exp.ScoreScript = score;
        exp.maxExp = 100;
        exp.ExpIncrease = 10;
        exp.CurrentLevel = 1;
        exp.Background = Ui("Rank Background", ExpSlider);
        exp.RankName = Ui("Rank Name", ExpSlider);
        exp.Rank = Ui("Rank", ExpSlider);
        exp.Hexagon = Ui("Hexagon", ExpSlider);
        exp.Stars = Ui("Stars", ExpSlider);
        // Each of the five rank parts gets an Image; the sprite sets assigned below have three
        // entries each, from Sprites.
        foreach (var image in new[] { exp.Background, exp.RankName, exp.Rank, exp.Hexagon, exp.Stars })
        {
            image.AddComponent<Image>();
        }
        exp.Backgrounds = Sprites("Background");
        exp.RankNames = Sprites("Rank Name");
        exp.Ranks = Sprites("Rank");
        exp.Hexagons = Sprites("Hexagon");
        exp.StarAmounts = Sprites("Stars");

        PauseButton = Ui("Pause Button", Canvas);
        var pause = WithImage<PauseGame>(PauseButton, new Sprite("Pause Up"));
        pause.ClickImage = new Sprite("Pause Down");
        // Reads back the Pause Up sprite that WithImage put on the Image, so the unclicked state
        // uses the very sprite the button starts with.
        pause.UnClickImage = PauseButton.GetComponent<Image>().sprite;

        ShipMenu = Ui("Ship Menu", Canvas);
        Panel = Ui("Panel", ShipMenu);
        var scrolling = ShipMenu.AddComponent<MenuScrolling>();
        Sound(ShipMenu, "Select", 0.3f);
        scrolling.Panel = (RectTransform)Panel.transform;
        scrolling.bttn = new Button[3];
        // Buttons sit at x 0, 300 and 600 in the panel, button i showing ship sprite i.
        for (int i = 0; i < 3; i++)
        {
            ShipButtons[i] = Ui("Ship Button " + (i + 1), Panel);
            ((RectTransform)ShipButtons[i].transform).anchoredPosition = new Vector2(i * 300, 0);
            scrolling.bttn[i] = WithImage<Button>(ShipButtons[i], shipSprites[i]);
        }
        // Only the third button carries ShipButton and a 250 × 250 size; it gets the red ship
        // sprites and all three Button components.
        var shipButton = ShipButtons[2].AddComponent<ShipButton>();
        shipButton.ShipColors = Sprites("Red Ship");
        shipButton.Buttons = scrolling.bttn;
        ((RectTransform)ShipButtons[2].transform).sizeDelta = new Vector2(250, 250);
        scrolling.center = (RectTransform)Ui("Center", ShipMenu).transform;
        scrolling.cutOffRange = 450;
        scrolling.StandardColor = Color.white;
        scrolling.fadedColor = new Color(1, 1, 1, 0.5f);

        Credits = Ui("Credits", Canvas);
        Credits.SetActive(false);
        CreditsButton = Ui("Credits Button", ShipMenu);
        Sound(CreditsButton, "Click", 0.2f);
        var credits = WithImage<CreditScreenButton>(CreditsButton, new Sprite("Credits Up"));
        credits.PointerUpSprite = CreditsButton.GetComponent<Image>().sprite;
        credits.PointerDownSprite = new Sprite("Credits Down");
        credits.ShipMenu = ShipMenu;
        credits.CreditScreen = Credits;
        ShipImage = Ui("Ship Image", ShipMenu);
        WithImage<HandleImage>(ShipImage, null);
        Settings = Ui("Settings", ShipMenu);
        Sound(Settings, "Bloop", 0.2f);
        var settings = Settings.AddComponent<Settings>();
        // One mixer serves both Settings.Music and the public Mixer field, so the host sees
        // whatever Settings sets on it.
        Mixer = settings.Music = new AudioMixer();
        MusicSlider = Ui("Music Slider", Settings);
        settings.MusicSlider = MusicSlider.AddComponent<Slider>();
        EffectsSlider = Ui("Effects Slider", Settings);
        settings.SfxSlider = EffectsSlider.AddComponent<Slider>();
        Ui("High Score Tab", ShipMenu).AddComponent<HighScoreTab>();

        var menu = Canvas.AddComponent<ShipMenu>();
        menu.Menu = ShipMenu;
        menu.PauseButton = PauseButton;
        Canvas.AddComponent<Restart>().Player = Player;
        Loading = Ui("Loading", Canvas);
        // Loading starts inactive and is handed to SaveSystem as its load indicator.
        Loading.SetActive(false);
        save.loadIndicator = Loading;

        MainCamera = Make("Main Camera", null, 0, 4);
        // Make puts the camera at (0, 4); Translate moves it to z −10, so with orthographic size 5
        // it sees y from −1 to 9 around the ship at the origin.
        MainCamera.transform.Translate(new Vector3(0, 0, -10));
        MainCamera.AddComponent<Camera>().orthographicSize = 5;
        var cameraScript = MainCamera.AddComponent<CameraScript>();
        cameraScript.YIncrease = 4;
        cameraScript.Menu = menu;

        // World
        Background = Make("Background", null, 0.5f, 8);
        var backgroundPrefab = Engine.Prefab("Background");
        // The scene's first background and the background prefab get identical components; both
        // spawn the prefab with a SpawnYDistance of 20.
        foreach (var background in new[] { Background, backgroundPrefab })
        {
            background.AddComponent<SpriteRenderer>();
            Circle(background, 1, true);
            background.AddComponent<BackgroundScroller>().ScrollSpeed = 2;
            var tiling = background.AddComponent<BackgroundSpawn>();
            tiling.SpawnYDistance = 20;
            tiling.SpawnedObject = backgroundPrefab;
        }
        MovingPartsObject = Make("Moving Parts", null, 2, 0);
        MovingPartsObject.AddComponent<MovingParts>().YIncrease = 2;
        FurthestMarker = Make("Furthest Distance", null, 0, 0);
        FurthestMarker.AddComponent<ParticleSystem>();
        FurthestMarker.AddComponent<FurthestDistance>();

        // Prefabs
        var uiCrate = Engine.Prefab("UI Crate");
        uiCrate.AddComponent<RectTransform>();
        uiCrate.AddComponent<Image>();
        CratePrefab = Engine.Prefab("Crate");
        CratePrefab.AddComponent<SpriteRenderer>();
        Circle(CratePrefab, 0.4f, true);
        var crate = CratePrefab.AddComponent<CrateInteraction>();
        crate.UICrate = uiCrate;
        crate.CratePullDuration = 3;
        // Pull is a child inside the crate prefab, so when a crate is copied its Pull field points
        // at the copy's own child, since the engine's copy remaps references within the original.
        crate.Pull = Make("Pull", CratePrefab, 0, 0);
        Circle(crate.Pull, 3, true);
        crate.Pull.AddComponent<ItemPull>().Speed = 4;

        var extraShip = Engine.Prefab("Extra Ship");
        extraShip.AddComponent<SpriteRenderer>().sprite = shipSprites[0];
        extraShip.AddComponent<MovingParts>().YIncrease = 1;
        string[] pickUps = { "Double Score", "Double Speed", "Duplicate Ship", "Magnet" };
        for (int i = 0; i < 4; i++)
        {
            PickUpPrefabs[i] = Engine.Prefab(pickUps[i]);
            PickUpPrefabs[i].AddComponent<SpriteRenderer>();
            Circle(PickUpPrefabs[i], 0.5f, true);
            Sound(PickUpPrefabs[i], "Pick Up", 0.5f);
        }
        PickUpPrefabs[0].AddComponent<DoubleScoreAbility>();
        PickUpPrefabs[1].AddComponent<DoubleSpeedAbility>();
        PickUpPrefabs[2].AddComponent<DuplicateShipPowerUp>().ExtraShip = extraShip;
        var magnet = PickUpPrefabs[3].AddComponent<MagneticPowerUp>();
        magnet.AbilityDuration = 3;
        // The same clip the pick-up sound got from Sound, not a new one.
        magnet.PickUpStart = PickUpPrefabs[3].GetComponent<AudioSource>().clip;
        magnet.PickUpEnd = new AudioClip("Magnet End", 0.5f);

        // Two chunk prefabs that spawn each other, so no chunk copies a live chunk.
        ChunkPrefab = Chunk(Engine.Prefab("Chunk A"), 2, 6);
        var chunkB = Chunk(Engine.Prefab("Chunk B"), -2, 6);
        Levels(ChunkPrefab, chunkB);
        Levels(chunkB, ChunkPrefab);

        // The first chunk is a scene object at y 6 whose levels lead to Chunk A; its planet core
        // at (0, 16) is kept in StartPlanetCore.
        StartChunk = Make("Start Chunk", null, 0, 6);
        Circle(StartChunk, 1, true);
        Levels(StartChunk, ChunkPrefab);
        StartPlanetCore = Planet(StartChunk, 0, 16);
    }

    /// <summary>
    /// Fills a chunk prefab: it sits at y 12, its planet at 12 + planetY (18 for both chunks), its
    /// ability spawner at y 15 with a chance of 1, and a crate spawn point at (−1, 14). It reads
    /// PickUpPrefabs and CratePrefab, so those must be made first.
    /// </summary>
    GameObject Chunk(GameObject chunk, float planetX, float planetY)
    {
        chunk.transform.position = new Vector3(0, 12, 0);
        chunk.AddComponent<DestroyGameObjects>();
        Circle(chunk, 1, true);
        Planet(chunk, planetX, 12 + planetY);
        var abilities = Make("Ability Spawner", chunk, 0, 15).AddComponent<AbilitySpawner>();
        abilities.Abilities = PickUpPrefabs;
        abilities.ChanceToSpawn = 1;
        Make("Spawn Point", chunk, -1, 14).AddComponent<SpawnPoint>().SpawnedObject = CratePrefab;
        return chunk;
    }

    /// <summary>
    /// All five difficulty tiers share one array holding only next, so whichever tier applies, the
    /// same chunk follows; the passed thresholds are 2, 4, 6 and 8.
    /// </summary>
    static void Levels(GameObject chunk, GameObject next)
    {
        var levels = chunk.AddComponent<SpawningLevels>();
        levels.EasyLevels = levels.MediumLevels = levels.HardLevels = levels.ShipCaptainLevels = levels.SpaceKingLevels = new[] { next };
        levels.EasyLevelsPassed = 2;
        levels.MediumLevelsPassed = 4;
        levels.HardLevelsPassed = 6;
        levels.ShipCaptainLevelsPassed = 8;
    }

    /// <summary>
    /// A planet: the core that a finger drags, and beside it the body with the look and the pull.
    /// </summary>
    static GameObject Planet(GameObject parent, float x, float y)
    {
        // Planet, core and body are all made at (x, y), core and body as children of the planet;
        // the core's solid 0.8 collider and the body's 3-unit trigger with PlanetPull sit on
        // separate objects, and the core is returned.
        var planet = Make("Planet", parent, x, y);
        var core = Make("Core", planet, x, y);
        var body = Make("Body", planet, x, y);
        Circle(core, 0.8f, false);
        Sound(core, "Planet Move", 1);
        var movement = core.AddComponent<PlanetMovement>();
        movement.MovingColour = new Color(1, 0.5f, 0.5f, 1);
        movement.Pull = body;
        // PlanetMovement.Pull and PlanetCore.myPlanet both refer to the body object, not to the
        // core they sit on.
        core.AddComponent<PlanetCore>().myPlanet = body;
        body.AddComponent<SpriteRenderer>();
        body.AddComponent<PlanetLook>().PlanetLooks = Sprites("Planet");
        Circle(body, 3, true).gameObject.AddComponent<PlanetPull>().PullAmount = 1;
        return core;
    }
}
