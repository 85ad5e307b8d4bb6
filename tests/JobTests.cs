/*
 * Checks each job of the game in the loaded scene by what it leaves behind: positions, velocities,
 * sprites, clips, label texts, the save file and static values such as Ship.PlayerSpeed and
 * Score.ScoreAmount. Time moves only through Engine.Frame, one step of a given length with
 * optional touches, and through Scene.Run for a span of seconds. Tests wait with RunUntil where
 * the moment of an event depends on the flight, such as a crash or a pick-up being reached. Place
 * puts prefab copies relative to the ship's current height, and MoveStartPlanetAside moves the
 * whole start planet to (20, 16).
 */
using System.IO;
using System.Linq;
using System.Text.Json;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each job of the game, in the start's scene.
/// </summary>
public class JobTests : SceneTest
{
    /// <summary>
    /// The copy lands aboveShip units above where the ship is now, at z 0; the identity rotation
    /// has no effect in the stub's Instantiate.
    /// </summary>
    GameObject Place(GameObject prefab, float x, float aboveShip)
    {
        return UnityEngine.Object.Instantiate(prefab, new Vector3(x, Scene.Player.transform.position.y + aboveShip, 0), Quaternion.identity);
    }

    void MoveStartPlanetAside()
    {
        // The core's parent is moved, so the core and every other child follow it, because a
        // child's position is kept relative to its parent.
        Scene.StartPlanetCore.transform.parent.position = new Vector3(20, 16, 0);
    }

    [Fact]
    public void ShipClimbsAndTheCameraPartsAndBackgroundFollow()
    {
        Scene.Run(0.5f);
        // The ship climbs at its speed of 3 plus this upward velocity of 1, so one frame adds 4 *
        // Dt to its height.
        Of<Rigidbody2D>(Scene.Player).velocity = new Vector2(0, 1);
        float ship = Scene.Player.transform.position.y;
        float background = Scene.Background.transform.position.y;
        Engine.Frame(Dt);
        float climbed = Scene.Player.transform.position.y;
        Assert.Equal(ship + (3 + 1) * Dt, climbed, 1e-4);
        Assert.Equal(4, Ship.PlayerYVelocity);
        // The camera is held 4 above the ship, the moving parts 2 above it at x 2, and the
        // background climbs 2 per second, the ship's 4 minus 2.
        Assert.Equal(climbed + 4, Scene.MainCamera.transform.position.y, 1e-4);
        Assert.Equal(new Vector3(2, climbed + 2, 0), Scene.MovingPartsObject.transform.position);
        Assert.Equal(background + (4 - 2) * Dt, Scene.Background.transform.position.y, 1e-4);
    }

    [Fact]
    public void FingerDragsAPlanetSideways()
    {
        var core = Scene.StartPlanetCore;
        var body = Of<PlanetCore>(core).myPlanet;
        var planet = Of<PlanetMovement>(core);
        Vector3 start = core.transform.position;
        Vector3 moved = start + new Vector3(1.5f, 0.5f, 0);
        // A touch that begins on the planet's core and then moves by (1.5, 0.5) carries the planet
        // sideways only: x follows the finger, y stays where it was.
        Engine.Frame(Dt, Finger(0, TouchPhase.Began, start));
        Engine.Frame(Dt, Finger(0, TouchPhase.Moved, moved));
        Assert.Equal(moved.x, core.transform.position.x, 1e-3);
        Assert.Equal(start.y, core.transform.position.y);
        Assert.Equal(moved.x, body.transform.position.x, 1e-3);
        Assert.True(planet.CanMove);
        Assert.Equal(planet.MovingColour, Of<SpriteRenderer>(body).color);
        Assert.True(Of<AudioSource>(core).isPlaying);

        // Lifting the finger ends the drag, puts the body's colour back to white and stops the
        // drag sound.
        Engine.Frame(Dt, Finger(0, TouchPhase.Ended, moved));
        Assert.False(planet.CanMove);
        Assert.Equal(Color.white, Of<SpriteRenderer>(body).color);
        Assert.False(Of<AudioSource>(core).isPlaying);

        // A touch that begins and ends without a Moved phase between them leaves the planet
        // unmovable, even when it ends 5 units higher.
        Engine.Frame(Dt, Finger(0, TouchPhase.Began, moved));
        Engine.Frame(Dt, Finger(0, TouchPhase.Ended, moved + new Vector3(0, 5, 0)));
        Assert.False(planet.CanMove);
    }

    [Fact]
    public void PullTurnsTheShipTowardThePlanetTheMoreTheDeeper()
    {
        // Putting the ship at (1, 11) sets it off the planet's vertical line, so the pull has a
        // sideways part, and RunUntil waits for the first frame in which that part appears.
        Scene.Player.transform.position = new Vector3(1, 11, 0);
        var body = Of<Rigidbody2D>(Scene.Player);
        Vector3 planet = Of<PlanetCore>(Scene.StartPlanetCore).myPlanet.transform.position;
        RunUntil(() => body.velocity.x != 0);
        float lastGain = 0;
        for (int i = 0; i < 10; i++)
        {
            Vector3 before = body.velocity;
            Engine.Frame(Dt);
            Vector3 gain = (Vector3)body.velocity - before;
            Vector3 toward = planet - Scene.Player.transform.position;
            // The ratio is the cosine of the angle between the frame's velocity gain and the
            // direction to the planet; above 0.99 means the two lie within about 8 degrees.
            Assert.True((gain.x * toward.x + gain.y * toward.y) / gain.magnitude / toward.magnitude > 0.99f);
            // Each frame's gain must be bigger than the last, so the pull grows as the ship closes
            // in.
            Assert.True(gain.magnitude > lastGain);
            lastGain = gain.magnitude;
        }
    }

    [Fact]
    public void CrashStopsTheFlightAndRecordsIt()
    {
        var controller = Of<PlayerController>(Scene.GameManager);
        // A touch on the planet marks finger1 as active; the test then runs on until the ship's
        // speed drops to 0, which is the crash.
        Engine.Frame(Dt, Finger(0, TouchPhase.Began, Scene.StartPlanetCore.transform.position));
        Assert.True(controller.finger1.active);
        RunUntil(() => Ship.PlayerSpeed == 0);
        float score = Score.ScoreAmount;
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        Assert.False(Of<SpriteRenderer>(Scene.Player).enabled);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, Of<Rigidbody2D>(Scene.Player).constraints);
        Assert.Equal(Ship.CrashClip, Of<AudioSource>(Scene.Player).clip);
        Assert.True(Of<AudioSource>(Scene.Player).isPlaying);
        // The last flight is formatted with "#", which rounds to a whole number, and the best with
        // RoundToInt; a score of 12.6 gives "13" in both lines.
        Assert.Equal("Last flight - " + score.ToString("#") + " Zms" + System.Environment.NewLine + "Best flight - " + Mathf.RoundToInt(score) + " Zms",
            Of<Text>(Scene.HighScoreText).text);
        Engine.Frame(Dt);
        // The save file shows up one frame after the crash, and the furthest marker moves to the
        // height where the ship stopped.
        Assert.True(File.Exists(Path.Combine(Folder, "save.json")));
        Assert.Equal(Scene.Player.transform.position.y, Scene.FurthestMarker.transform.position.y);
        Assert.Equal(0, Of<Spawning>(Scene.GameManager).SpawnedLevels);
        Assert.False(controller.finger1.active);
        // A touch on the planet after the crash no longer activates finger1.
        Engine.Frame(Dt, Finger(0, TouchPhase.Began, Scene.StartPlanetCore.transform.position));
        Assert.False(controller.finger1.active);

        // The explosion is gone within 0.6 s and the score does not change after the crash; a
        // second later the title music plays at a volume between 0.4 and 0.8.
        Scene.Run(0.6f);
        Assert.Null(GameObject.Find("Explosion(Clone)"));
        Assert.Equal(score, Score.ScoreAmount);
        Scene.Run(1);
        var music = Of<AudioSource>(Scene.GameManager);
        Assert.Equal(Of<Spawning>(Scene.GameManager).TitleMusic, music.clip);
        Assert.InRange(music.volume, 0.4f, 0.8f);
    }

    [Fact]
    public void TwoSecondsAfterACrashTheMenuReturnsAndStartFliesAgain()
    {
        RunUntil(() => GameObject.Find("Chunk A(Clone)") != null);
        RunUntil(() => Ship.PlayerSpeed == 0);
        float runScore = Score.ScoreAmount;
        // At 1.95 s after the crash the ship has not yet been reset; by 2.05 s it is back at the
        // origin with zero velocity.
        Scene.Run(1.95f);
        Assert.NotEqual(0, Scene.Player.transform.position.y);
        Scene.Run(0.1f);
        Assert.Equal(new Vector3(0, 0, 0), Scene.Player.transform.position);
        Assert.Equal(new Vector2(0, 0), Of<Rigidbody2D>(Scene.Player).velocity);
        CrashAndWaitForMenu();
        // Back at the menu the camera sits at height 1, the spawned chunks are gone, the score is
        // 0 and the run's score has been added to the experience bar.
        Assert.Equal(1, Scene.MainCamera.transform.position.y, 1e-3);
        Assert.Null(GameObject.Find("Chunk A(Clone)"));
        Assert.False(Scene.PauseButton.activeSelf);
        Assert.Equal(0, Score.ScoreAmount);
        Assert.Equal(runScore, Of<ExpBar>(Scene.ExpSlider).CurrentExp, 1e-3);

        // GameStart hides the ship menu, shows the pause button, restores speed 3 and plays the
        // Stage1 clip.
        Of<ShipMenu>(Scene.Canvas).GameStart();
        Assert.False(Scene.ShipMenu.activeSelf);
        Assert.True(Scene.PauseButton.activeSelf);
        Assert.Equal(3, Ship.PlayerSpeed);
        var music = Of<AudioSource>(Scene.GameManager);
        Assert.Equal(Of<Spawning>(Scene.GameManager).Stage1, music.clip);
        Assert.True(music.isPlaying);
        Engine.Frame(Dt, Finger(0, TouchPhase.Began, Scene.StartPlanetCore.transform.position));
        Assert.True(Of<PlayerController>(Scene.GameManager).finger1.active);
        RunUntil(() => !Of<CameraScript>(Scene.MainCamera).Moving);
        Engine.Frame(Dt);
        // Once the camera stops moving it follows the ship again, 4 units above it.
        Assert.Equal(Scene.Player.transform.position.y + 4, Scene.MainCamera.transform.position.y, 1e-3);
        Assert.True(Score.ScoreAmount > 0);
        RunUntil(() => GameObject.Find("Chunk A(Clone)") != null);
    }

    [Fact]
    public void EnteringAChunkTriggerSpawnsTheNextChunk()
    {
        var spawning = Of<Spawning>(Scene.GameManager);
        RunUntil(() => spawning.SpawnedLevels == 1);
        var chunk = Of<SpawningLevels>(GameObject.Find("Chunk A(Clone)"));
        Assert.Equal(0, chunk.transform.position.x);
        // The chunk is placed at x 0 and 12 above the ship's height from before the last frame,
        // which is the current height minus one frame's climb of 3 * Dt at speed 3.
        Assert.Equal(Scene.Player.transform.position.y - 3 * Dt + 12, chunk.transform.position.y, 1e-3);
        Assert.Equal(spawning.Stage1, Of<AudioSource>(Scene.GameManager).clip);
        Assert.True(Of<AudioSource>(Scene.GameManager).isPlaying);
        // One more frame lets the chunk fill its spawn points: the crate stands on its SpawnPoint,
        // the ability spawner holds a copy of one of the pick-up prefabs, and the planet shows one
        // of its PlanetLooks sprites.
        Engine.Frame(Dt);
        var crate = chunk.GetComponentInChildren<CrateInteraction>();
        Assert.Equal(chunk.GetComponentInChildren<SpawnPoint>().transform.position, crate.transform.position);
        var pickUp = chunk.GetComponentInChildren<AbilitySpawner>().GetComponentInChildren<SpriteRenderer>();
        Assert.Contains(pickUp.gameObject.name, Scene.PickUpPrefabs.Select(p => p.name + "(Clone)"));
        var look = chunk.GetComponentInChildren<PlanetLook>();
        Assert.Contains(Of<SpriteRenderer>(look.gameObject).sprite, look.PlanetLooks);
        Scene.Run(0.5f);
        // Entering the start chunk again spawns nothing more, so SpawnedLevels stays at 1.
        Visit(Scene.StartChunk);
        Assert.Equal(1, spawning.SpawnedLevels);
    }

    [Fact]
    public void ShipEnteringABackgroundTilesOneAboveThatAResetClears()
    {
        RunUntil(() => GameObject.Find("Background(Clone)") != null);
        var copy = GameObject.Find("Background(Clone)").transform.position;
        var spawner = Scene.Background.transform.position;
        Assert.Equal(spawner.x, copy.x);
        // The copy of the background is placed at the spawner's x and 20 above it.
        Assert.Equal(spawner.y + 20, copy.y, 1e-3);
        CrashAndWaitForMenu();
        Assert.Null(GameObject.Find("Background(Clone)"));
    }

    [Fact]
    public void ScoreGrowsBySpeedAndClimbTimesMultiplier()
    {
        Score.Multiplier = 2;
        float before = Score.ScoreAmount;
        Scene.Run(1);
        // Over one second the score grows by speed 3 plus climb 3, times the multiplier 2: 6 * 2 =
        // 12, which is also the label's text, so the score started from 0.
        Assert.Equal(before + (3 + 3) * 2, Score.ScoreAmount, 1e-3);
        Assert.Equal("12 Zms", Of<Text>(Scene.ScoreText).text);
        Of<CurrencyCount>(Scene.CoinArea).Currency = 7;
        Engine.Frame(Dt);
        // The coin label shows the count after a leading space.
        Assert.Equal(" 7", Of<Text>(Scene.CoinArea).text);
    }

    [Fact]
    public void PickUpsTakeEffectThenGo()
    {
        MoveStartPlanetAside();
        // The durations are cut to 0.5 s so that a run of 0.6 s outlasts each effect.
        Score.DoubleScoreAbilityDuration = Ship.DoubleSpeedAbilityDuration = 0.5f;
        Of<MagneticPowerUp>(Scene.PickUpPrefabs[3]).AbilityDuration = 0.5f;
        // The pick-up is placed 1.2 above the ship, and the helper returns once it has been
        // destroyed or its sprite hidden, which is when the ship has collected it.
        GameObject PickUp(int i)
        {
            var p = Place(Scene.PickUpPrefabs[i], 0, 1.2f);
            RunUntil(() => !p || !Of<SpriteRenderer>(p).enabled);
            return p;
        }

        var doubleScore = PickUp(0);
        Visit(doubleScore);
        Assert.Equal(2, Score.Multiplier);
        Assert.True(Of<AudioSource>(doubleScore).isPlaying);
        Scene.Run(0.6f);
        Assert.False(doubleScore);
        Assert.Equal(1, Score.Multiplier);

        var sfx = Of<AudioSource>(Scene.Player);
        Visit(PickUp(1));
        // Double speed takes the ship from 3 to 6 with the speed-up clip, and after the 0.5 s it
        // is back to 3 with the standard clip.
        Assert.Equal(6, Ship.PlayerSpeed);
        Assert.Equal(Ship.SpeedUpClip, sfx.clip);
        Scene.Run(0.6f);
        Assert.Equal(3, Ship.PlayerSpeed);
        Assert.Equal(Ship.StandardMovementClip, sfx.clip);

        var extra = PickUp(2).transform.position;
        var ship = GameObject.Find("Extra Ship(Clone)");
        // An extra ship appears at the pick-up's x, one unit above the ship.
        Assert.Equal(new Vector3(extra.x, Scene.Player.transform.position.y + 1, 0), ship.transform.position);

        // The crate sits 6 to the left and 2 above the ship; the magnet pick-up turns on its Pull
        // object and plays the start clip, and by 0.55 s the end clip is playing.
        var crate = Place(Scene.CratePrefab, -6, 2);
        Engine.Frame(Dt);
        var magnet = PickUp(3);
        var pull = Of<CrateInteraction>(crate).Pull;
        Assert.True(pull.activeSelf);
        Assert.Equal(Of<MagneticPowerUp>(magnet).PickUpStart, Of<AudioSource>(magnet).clip);
        Scene.Run(0.55f);
        Assert.Equal(Of<MagneticPowerUp>(magnet).PickUpEnd, Of<AudioSource>(magnet).clip);
        Assert.True(Of<AudioSource>(magnet).isPlaying);
        Scene.Run(0.5f);
        Assert.False(magnet);
        // A second magnet keeps the crate's Pull on for more than 2 s and has turned it off by 3.1
        // s.
        PickUp(3);
        Scene.Run(2);
        Assert.True(pull.activeSelf);
        Scene.Run(1.1f);
        Assert.False(pull.activeSelf);
    }

    [Fact]
    public void ShipCollectsCratesAndAMagnetPullsThem()
    {
        var crate = Place(Scene.CratePrefab, 0, 1.5f);
        Vector3 screen = default;
        RunUntil(() =>
        {
            if (crate)
            {
                screen = Camera.main.WorldToScreenPoint(crate.transform.position);
            }
            return !crate;
        });
        // The UI crate copy is placed at the screen point of the crate's last world position
        // before it was collected.
        Assert.Equal(screen, GameObject.Find("UI Crate(Clone)").transform.position);

        var pulled = Place(Scene.CratePrefab, 2.5f, 1);
        Place(Scene.PickUpPrefabs[3], 0, 1);
        Engine.Frame(Dt);
        RunUntil(() => Of<CrateInteraction>(pulled).Pull.activeSelf);
        Vector3 before = pulled.transform.position;
        // Once the pull is on, the crate moves left toward the ship by 4 * Dt in every frame that
        // moves it.
        RunUntil(() => pulled.transform.position.x != before.x, 1);
        Assert.Equal(4 * Dt, Vector3.Distance(before, pulled.transform.position), 1e-4);
        Assert.True(pulled.transform.position.x < before.x);
        before = pulled.transform.position;
        Engine.Frame(Dt);
        Assert.Equal(4 * Dt, Vector3.Distance(before, pulled.transform.position), 1e-4);
    }

    [Fact]
    public void ExpFillsTheBarAndLevelsUp()
    {
        var exp = Of<ExpBar>(Scene.ExpSlider);
        var slider = Of<Slider>(Scene.ExpSlider);
        // With 40 experience and a score of 59 the bar shows 99, still below the first level's
        // 100, so the level stays 1.
        exp.CurrentExp = 40;
        Score.ScoreAmount = 59;
        Engine.Frame(Dt);
        Assert.Equal(40 + Score.ScoreAmount, slider.value, 1e-3);
        Assert.Equal(1, exp.CurrentLevel);

        // A score of 60 makes 100, which reaches the first level: the level becomes 2, the bar's
        // maximum rises by 10 to 110, a sound plays and the rank and star sprites move to their
        // second entries.
        Score.ScoreAmount = 60;
        Engine.Frame(Dt);
        Assert.Equal(2, exp.CurrentLevel);
        Assert.Equal(110, exp.maxExp);
        Assert.Equal(110, slider.maxValue);
        Assert.True(Of<AudioSource>(Scene.ExpSlider).isPlaying);
        Assert.Equal(exp.Ranks[1], Of<Image>(exp.Rank).sprite);
        Assert.Equal(exp.StarAmounts[1], Of<Image>(exp.Stars).sprite);
        Engine.Frame(Dt);
        // The next frame subtracts the 100 already spent: 40 + 60 - 100 = 0.
        Assert.Equal(40 + Score.ScoreAmount - 100, slider.value, 1e-3);
    }

    [Fact]
    public void PauseFreezesTheFlightAndResumesIt()
    {
        var pause = Of<PauseGame>(Scene.PauseButton);
        var body = Of<Rigidbody2D>(Scene.Player);
        body.velocity = new Vector2(0.5f, 0.25f);
        Ship.DoubleSpeedAbilityDuration = 0.2f;
        Ship.DoubleSpeedAbility();
        // PauseClick and PauseClickUp swap the button between its pressed and released sprites,
        // and PausePressed pauses the game.
        pause.PauseClick();
        Assert.Equal(pause.ClickImage, Of<Image>(Scene.PauseButton).sprite);
        pause.PausePressed();
        pause.PauseClickUp();
        Assert.Equal(pause.UnClickImage, Of<Image>(Scene.PauseButton).sprite);
        var ship = Scene.Player.transform.position;
        var background = Scene.Background.transform.position;
        float score = Score.ScoreAmount;
        // Half a second of pause moves neither the ship nor the background and adds nothing to the
        // score.
        Scene.Run(0.5f);
        Assert.Equal(ship, Scene.Player.transform.position);
        Assert.Equal(background, Scene.Background.transform.position);
        Assert.Equal(score, Score.ScoreAmount);

        // Pressing pause again restores speed 3 and the velocity exactly as it was, and the next
        // frame adds to the score and moves the background up again.
        pause.PausePressed();
        Assert.Equal(3, Ship.PlayerSpeed);
        Assert.Equal(new Vector2(0.5f, 0.25f), body.velocity);
        Engine.Frame(Dt);
        Assert.True(Score.ScoreAmount > score);
        Assert.True(Scene.Background.transform.position.y > background.y);
    }

    [Fact]
    public void DraggingTheCarouselSelectsTheNearestShip()
    {
        CrashAndWaitForMenu();
        var scrolling = Of<MenuScrolling>(Scene.ShipMenu);
        var panel = (RectTransform)Scene.Panel.transform;
        var buttons = Scene.ShipButtons;
        // The panel starts at -300; a drag to -580 is 20 from -600 and 280 from -300, so the third
        // button becomes the nearest one and is the only one shown in the standard colour.
        Assert.Equal(-300, panel.anchoredPosition.x);
        scrolling.StartDrag();
        panel.anchoredPosition = new Vector2(-580, 0);
        Engine.Frame(Dt);
        Assert.Equal(900, ((RectTransform)buttons[0].transform).anchoredPosition.x);
        Assert.Equal(scrolling.StandardColor, Of<Image>(buttons[2]).color);
        Assert.Equal(scrolling.fadedColor, Of<Image>(buttons[1]).color);

        var ship = Of<Image>(buttons[2]).sprite;
        // After the drag ends the panel snaps to -600, a sound plays, the ship takes the chosen
        // sprite and every button shows that ship's colours at a size of 250 by 250.
        scrolling.EndDrag();
        RunUntil(() => scrolling.messageSend);
        Assert.Equal(-600, panel.anchoredPosition.x);
        Assert.True(Of<AudioSource>(Scene.ShipMenu).isPlaying);
        Assert.Equal(ship, Of<SpriteRenderer>(Scene.Player).sprite);
        Assert.Equal(Of<ShipButton>(buttons[2]).ShipColors, buttons.Select(b => Of<Image>(b).sprite));
        Assert.Equal(new Vector2(250, 250), ((RectTransform)buttons[0].transform).sizeDelta);
        Engine.Frame(Dt);
        // The ship image in the menu picks up the new sprite one frame later.
        Assert.Equal(ship, Of<Image>(Scene.ShipImage).sprite);
    }

    [Fact]
    public void SettingsSlidersSetTheMixer()
    {
        CrashAndWaitForMenu();
        // The slider values reach the mixer's MusicMaster and SoundEffectsMaster parameters
        // unchanged after one frame.
        Of<Slider>(Scene.MusicSlider).value = -20;
        Of<Slider>(Scene.EffectsSlider).value = -5;
        Engine.Frame(Dt);
        Assert.True(Scene.Mixer.GetFloat("MusicMaster", out float music));
        Assert.True(Scene.Mixer.GetFloat("SoundEffectsMaster", out float effects));
        Assert.Equal((-20f, -5f), (music, effects));
        Of<Settings>(Scene.Settings).Drag();
        Assert.True(Of<AudioSource>(Scene.Settings).isPlaying);
    }

    [Fact]
    public void ADeathSavesAndTheNextLaunchLoadsIt()
    {
        // The scene starts with the LoadGame preference set to 1.
        Assert.Equal(1, PlayerPrefs.GetInt("LoadGame"));
        Of<CurrencyCount>(Scene.CoinArea).Currency = 5;
        Of<SpriteRenderer>(Scene.Player).sprite = Of<Image>(Scene.ShipButtons[2]).sprite;
        RunUntil(() => Ship.PlayerSpeed == 0);
        Engine.Frame(Dt);
        int best = Score.HighScore;
        Assert.True(best > 0);
        var exp = Of<ExpBar>(Scene.ExpSlider);
        // The saved experience is the bar's current experience plus the experience of the levels
        // already reached, and the saved increase of 10 is the step seen when the bar's maximum
        // went from 100 to 110.
        float carried = exp.CurrentExp + exp.CurrentLevelExp;
        var save = JsonDocument.Parse(File.ReadAllText(Path.Combine(Folder, "save.json"))).RootElement;
        Assert.Equal(carried, save.GetProperty("CurrentExp").GetSingle());
        Assert.Equal(best, save.GetProperty("Highscore").GetInt32());
        Assert.Equal(5, save.GetProperty("CurrentCrates").GetInt32());
        Assert.Equal(10, save.GetProperty("CurrentExpIncrease").GetSingle());

        // Loading the scene again reads the save back: experience, best score, crates and the
        // third ship's sprite, and the loading screen is hidden after one frame.
        Scene = GameScene.Load();
        Engine.Frame(Dt);
        Assert.Equal(carried, Of<ExpBar>(Scene.ExpSlider).CurrentExp);
        Assert.Equal(best, Score.HighScore);
        Assert.Equal(5, Of<CurrencyCount>(Scene.CoinArea).Currency);
        Assert.Equal("Ship 3", Of<SpriteRenderer>(Scene.Player).sprite.name);
        Assert.False(Scene.Loading.activeSelf);
    }

    [Fact]
    public void SignsInReportsTheBestAndShowsItsBoard()
    {
        Assert.True(Social.localUser.authenticated);
        RunUntil(() => Ship.PlayerSpeed == 0);
        // The board shown is the game's leaderboard, with the local player first at the best
        // score; one frame later no active object named Player is found.
        Score.CheckLeaderboard();
        Assert.Equal(GPGSIds.leaderboard_leaderboard, PlayGamesPlatform.Instance.ShownLeaderboard);
        Assert.Equal(new[] { "1. Local player - " + Score.HighScore }, PlayGamesPlatform.Instance.ShownEntries);
        Engine.Frame(Dt);
        Assert.Null(GameObject.Find("Player"));
    }

    [Fact]
    public void CreditsButtonShowsTheCreditsAndADeathResetsIt()
    {
        CrashAndWaitForMenu();
        var button = Of<CreditScreenButton>(Scene.CreditsButton);
        var image = Of<Image>(Scene.CreditsButton);
        // A press plays the button's sound and shows its pressed sprite; the release shows the
        // released sprite and swaps the ship menu for the credits.
        button.PointerDown();
        Assert.True(Of<AudioSource>(Scene.CreditsButton).isPlaying);
        Assert.Equal(button.PointerDownSprite, image.sprite);
        button.PointerUp();
        Assert.Equal(button.PointerUpSprite, image.sprite);
        Assert.False(Scene.ShipMenu.activeSelf);
        Assert.True(Scene.Credits.activeSelf);

        // A button left pressed when a flight starts shows its released sprite again by the time
        // the ship crashes.
        button.PointerDown();
        Of<ShipMenu>(Scene.Canvas).GameStart();
        RunUntil(() => Ship.PlayerSpeed == 0);
        Assert.Equal(button.PointerUpSprite, image.sprite);
    }

    [Fact]
    public void FrameTimeLabelShowsTheSmoothedFrameTime()
    {
        // The first frame of 1/60 s smoothed to 1/600 s; a frame of 0.02 s moves it a tenth of
        // the way: 0.0035 s.
        Engine.Frame(0.02f);
        // 1 / 0.0035 s is about 285.7, shown rounded as 286 fps.
        Assert.Equal(new[] { "3.5 ms (286 fps)" }, Screen.Labels);
    }

    [Fact]
    public void TimedAbilitiesLastAbilityDuration()
    {
        MoveStartPlanetAside();
        var abilities = Of<PlayerAbilities>(Scene.Player);
        abilities.AbilityDuration = 1;
        int on = 0, off = 0;
        PlayerAbilities.Magnet += () => on++;
        PlayerAbilities.MagnetOff += () => off++;
        abilities.DoubleScoreAbility();
        abilities.DoubleSpeedAbility();
        abilities.MagneticAbility();
        // With all three abilities on, the multiplier is 2, the speed is 6 and the magnet event
        // has fired once; 1.05 s later, past the one-second duration, the multiplier is 1, the
        // speed is 1 and the off event has fired once.
        Assert.Equal((2f, 6f, 1, 0), (Score.Multiplier, Ship.PlayerSpeed, on, off));
        Scene.Run(1.05f);
        Assert.Equal((1f, 1f, 1, 1), (Score.Multiplier, Ship.PlayerSpeed, on, off));

        abilities.DoubleSpeedAbility();
        // While paused the speed stays at 0, even after the ability's one second has passed.
        Of<PauseGame>(Scene.PauseButton).PausePressed();
        Scene.Run(1.05f);
        Assert.Equal(0, Ship.PlayerSpeed);
    }
}
