/*
 * Builds up a distance-style score each frame from the player's base speed plus its current
 * vertical velocity, scaled by Multiplier, and shows it in ScoreUI. Static events control it: game
 * start and unpause resume scoring, pause stops it, death stops it and checks the best score, and
 * reset sets it to zero. A new best is rounded, stored and submitted to the Play Games
 * leaderboard.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour
{
    public float ScoreAmount;
    
    public float Multiplier;
    public GameObject Player;
    private float PlayerSpeed;

    private PlayerMovement PlayerVelocity;

    public Text ScoreUI; 

    private bool PlayerDead;

    public float DoubleScoreAbilityDuration;
    
    public int HighScore;
    public Text HighScoreText;

    private void Start()
    {
        PlayerMovement.DeadPlayer += HighScoreCheck;
        Restart.ResetButtonPressed += ResetScore;
        ShipMenu.StartGame += StartScore;
        PauseGame.Pause += StopScore;
        PauseGame.UnPause += StartScore;
        Player = GameObject.Find("Player");
        // Base speed is read only once here, so later changes to PlayerMovement.PlayerSpeed, such
        // as the speed ability, do not affect scoring.
        PlayerSpeed = Player.GetComponent<PlayerMovement>().PlayerSpeed;
        PlayerVelocity = Player.GetComponent<PlayerMovement>();
    }

    private void Update()
    {
        if(PlayerDead == false)
        {
            
            // Example: speed 1, Y velocity 4, Multiplier 2 and deltaTime 0.02 add (1+4)*2*0.02 =
            // 0.2.
            ScoreAmount = ScoreAmount + (PlayerSpeed + PlayerVelocity.PlayerYVelocity) * Multiplier * Time.deltaTime;
            
            ScoreUI.text = ScoreAmount.ToString("#") + " Zms";
        }
        
    }

    void StopScore()
    {
        PlayerDead = true;
    }

    void ResetScore()
    {
        ScoreAmount = 0;
    }

    public void DoubleScoreAbility()
    {

        StartCoroutine(DoubleScore());
    }

    public IEnumerator DoubleScore()
    {
        Multiplier = Multiplier * 2;

        yield return new WaitForSeconds(DoubleScoreAbilityDuration);
        Multiplier = 1;

    }

    void StartScore()
    {
        PlayerDead = false;
    }

    void HighScoreCheck()
    {

        PlayerDead = true;
        if (ScoreAmount > HighScore)
        {
            HighScore = Mathf.RoundToInt(ScoreAmount);
            PlayGames.AddScoreToLeaderboard(GPGSIds.leaderboard_leaderboard, HighScore);
        }

        HighScoreText.text = "Last flight - " + ScoreAmount.ToString("#") + " Zms" + System.Environment.NewLine + "Best flight - " + HighScore.ToString("#") + " Zms";
    }

    public void CheckLeaderboard()
    {
        PlayGames.ShowLeaderboardsUI();
    }
}
