/*
 * Checks game rules on a freshly loaded scene. Each test starts from the base class's scene and
 * data folder, changes a component field or feeds touches, advances the engine with Engine.Frame
 * or RunUntil, and asserts on component state. RunUntil fails a test after ten simulated seconds.
 */
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules and branches that the jobs rest on.
/// </summary>
public class RuleTests : SceneTest
{
    [Theory]
    [InlineData(0, "Stage 1", false)]
    [InlineData(2, "Stage 2", true)]
    [InlineData(4, "Stage 3", true)]
    [InlineData(6, "Final Stage", true)]
    [InlineData(8, "Stage 1", true)]
    public void PassedChunksPickTheBandAndItsMusic(int passed, string clip, bool keepsPlaybackTime)
    {
        var music = Of<AudioSource>(Scene.GameManager);
        music.Play();
        // Half a second of play first, so a track that kept playing is past 0.5 s and a restarted
        // one is not.
        Scene.Run(0.5f);
        Of<SpawningLevels>(Scene.StartChunk).PassedLevels = passed;
        // With 8 passed chunks the test expects Stage 1 again with the playback time kept, unlike
        // with 0.
        RunUntil(() => Of<Spawning>(Scene.GameManager).SpawnedLevels == 1);
        Assert.NotNull(GameObject.Find("Chunk A(Clone)"));
        Assert.Equal(clip, music.clip.name);
        Assert.True(music.isPlaying);
        Assert.Equal(keepsPlaybackTime, music.time > 0.5f);
    }

    [Fact]
    public void PassingATierGrowsTheIncreaseAndKeepsTheLastRankArt()
    {
        var exp = Of<ExpBar>(Scene.ExpSlider);
        exp.CurrentLevel = 4;
        Score.ScoreAmount = 100;
        Engine.Frame(Dt);
        // From level 4, a score of 100 is expected to reach level 5 in one frame, with an increase
        // of 15 and maxExp 115.
        Assert.Equal((5, 15f, 115f, 1f), (exp.CurrentLevel, exp.ExpIncrease, exp.maxExp, exp.oldLevelUpExp));
        Assert.Equal(exp.Backgrounds[2], Of<Image>(exp.Background).sprite);
        Assert.Equal(exp.Hexagons[2], Of<Image>(exp.Hexagon).sprite);

        // 214 and 215 sit on either side of the next level-up. After it, maxExp grows by the
        // unchanged increase: 115 + 15 = 130.
        Score.ScoreAmount = 214;
        Engine.Frame(Dt);
        Assert.Equal(5, exp.CurrentLevel);
        Score.ScoreAmount = 215;
        Engine.Frame(Dt);
        Assert.Equal((6, 15f, 130f), (exp.CurrentLevel, exp.ExpIncrease, exp.maxExp));
    }

    [Fact]
    public void TwoFingersHoldTwoPlanetsAThirdIsIgnoredAndAReleaseFreesTheNearest()
    {
        // Places a chunk at height y and returns its planet, so each finger can start on its own
        // planet.
        GameObject ChunkPlanet(float y)
        {
            var chunk = Object.Instantiate(Scene.ChunkPrefab, new Vector3(0, y, 0), Quaternion.identity);
            return Of<DestroyGameObjects>(chunk).GetComponentInChildren<PlanetMovement>().gameObject;
        }
        var cores = new[] { Scene.StartPlanetCore, ChunkPlanet(20), ChunkPlanet(30) };
        // One frame lets the new chunks start before their components are read.
        Engine.Frame(Dt);
        var planets = cores.Select(c => Of<PlanetMovement>(c)).ToArray();
        Vector3 a = cores[0].transform.position, b = cores[1].transform.position, c = cores[2].transform.position;
        var right = new Vector3(1, 0, 0);

        Engine.Frame(Dt, Finger(0, TouchPhase.Began, a), Finger(1, TouchPhase.Began, b));
        // A third finger that begins while two are still down is expected to leave its planet
        // unmovable.
        Engine.Frame(Dt, Finger(0, TouchPhase.Stationary, a), Finger(1, TouchPhase.Stationary, b), Finger(2, TouchPhase.Began, c));
        Assert.Equal(new[] { true, true, false }, planets.Select(p => p.CanMove));

        // Moving the fingers one unit apart should move each held planet one unit in x, within
        // 1e-3.
        Engine.Frame(Dt, Finger(0, TouchPhase.Moved, a + right), Finger(1, TouchPhase.Moved, b - right));
        Assert.Equal(a.x + 1, cores[0].transform.position.x, 1e-3);
        Assert.Equal(b.x - 1, cores[1].transform.position.x, 1e-3);

        // Lifting finger 1 frees only its planet, which turns white while planet 0 keeps
        // MovingColour.
        Engine.Frame(Dt, Finger(0, TouchPhase.Stationary, a + right), Finger(1, TouchPhase.Ended, b - right));
        Assert.Equal(new[] { true, false, false }, planets.Select(p => p.CanMove));
        Assert.Equal(planets[0].MovingColour, Of<SpriteRenderer>(Of<PlanetCore>(cores[0]).myPlanet).color);
        Assert.Equal(Color.white, Of<SpriteRenderer>(Of<PlanetCore>(cores[1]).myPlanet).color);

        // With a hold free again, finger 2 can take the third planet.
        Engine.Frame(Dt, Finger(0, TouchPhase.Stationary, a + right), Finger(2, TouchPhase.Began, c));
        Assert.True(planets[2].CanMove);
    }

    [Fact]
    public void CarouselWrapsTheOtherWayAndSettlesOnTheFirstShip()
    {
        Of<ShipMenu>(Scene.Canvas).MenuUp();
        Engine.Frame(Dt);
        var scrolling = Of<MenuScrolling>(Scene.ShipMenu);
        var panel = (RectTransform)Scene.Panel.transform;
        scrolling.StartDrag();
        // Dragging the panel 20 to the left is expected to move ship button 2 to x -300.
        panel.anchoredPosition = new Vector2(-20, 0);
        Engine.Frame(Dt);
        Assert.Equal(-300, ((RectTransform)Scene.ShipButtons[2].transform).anchoredPosition.x);

        scrolling.EndDrag();
        // After release, the panel is expected at 0 and the player is expected to have the first
        // button's sprite once messageSend is true.
        RunUntil(() => scrolling.messageSend);
        Assert.Equal(0, panel.anchoredPosition.x);
        Assert.Equal(Of<Image>(Scene.ShipButtons[0]).sprite, Of<SpriteRenderer>(Scene.Player).sprite);
    }

    [Fact]
    public void OnlyALaterLaunchLoadsAndAMissingOrShiplessSaveGetsStartValues()
    {
        var output = new StringWriter();
        var console = System.Console.Out;
        // Console output is captured only across this load and its first frame.
        System.Console.SetOut(output);
        Scene = GameScene.Load();
        Of<ExpBar>(Scene.ExpSlider).CurrentLevel = 4;
        Engine.Frame(Dt);
        System.Console.SetOut(console);
        // A first launch keeps start values: level 1, despite the 4 set before the frame.
        Assert.Equal(1, Of<ExpBar>(Scene.ExpSlider).CurrentLevel);
        Assert.False(Scene.Loading.activeSelf);
        Assert.Contains("Load Complete", output.ToString());

        // With PlayerPrefs.json gone, the written save is expected to be ignored (high score 0),
        // and LoadGame to become 1.
        File.Delete(Path.Combine(Folder, "PlayerPrefs.json"));
        File.WriteAllText(Path.Combine(Folder, "save.json"), "{\"CurrentLevel\": 3, \"Highscore\": 50, \"CurrentShip\": {\"instanceID\": 0}, \"StartingShip\": {\"instanceID\": 1}}");
        Scene = GameScene.Load();
        Engine.Frame(Dt);
        Assert.Equal(0, Score.HighScore);
        Assert.Equal(1, PlayerPrefs.GetInt("LoadGame"));

        // The next launch loads the save. With the player sprite cleared, the ship is expected to
        // come back as Ship 1.
        Scene = GameScene.Load();
        Of<SpriteRenderer>(Scene.Player).sprite = null;
        Engine.Frame(Dt);
        Assert.Equal(50, Score.HighScore);
        Assert.Equal(3, Of<ExpBar>(Scene.ExpSlider).CurrentLevel);
        Assert.Equal("Ship 1", Of<SpriteRenderer>(Scene.Player).sprite?.name);
    }

    [Fact]
    public void OnlyABetterFlightIsANewBest()
    {
        Score.HighScore = 1000;
        // Waits until the ship stops. The best score, its text and the leaderboard are expected to
        // stay as they were.
        RunUntil(() => Ship.PlayerSpeed == 0);
        Assert.Equal(1000, Score.HighScore);
        Assert.EndsWith("Best flight - 1000 Zms", Of<Text>(Scene.HighScoreText).text);
        Score.CheckLeaderboard();
        Assert.Empty(PlayGamesPlatform.Instance.ShownEntries);
    }
}
