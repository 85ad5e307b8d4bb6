using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loads the game's scene and runs 15 seconds at 60 frames a second, printing the game's own
/// texts and the ship's height once a second.
/// </summary>
public static class Program
{
    public static void Main()
    {
        var scene = GameScene.Load();
        for (int second = 1; second <= 15; second++)
        {
            scene.Run(1);
            Console.WriteLine("[{0,2} s] height {1:0.0} | score '{2}' | best '{3}' | crates '{4}' | level {5} | chunks {6} | {7}",
                second,
                scene.Player.transform.position.y,
                scene.ScoreText.GetComponent<Text>().text,
                scene.HighScoreText.GetComponent<Text>().text.Replace(Environment.NewLine, " / "),
                scene.CoinArea.GetComponent<Text>().text,
                scene.ExpSlider.GetComponent<ExpBar>().CurrentLevel,
                scene.GameManager.GetComponent<Spawning>().SpawnedLevels,
                Screen.Labels.FirstOrDefault());
        }
    }
}
