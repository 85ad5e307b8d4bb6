using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Exp is the carried CurrentExp plus the current run's score. Reaching maxExp raises the level,
/// the threshold and the rank art.
/// </summary>
public class ExpBar : MonoBehaviour
{

    public Slider ExpSlider;

    public Score ScoreScript;

    

    public float maxExp;
    public float CurrentExp;
    public float CurrentLevelExp;

    public float ExpIncrease; //increases maxExp after every level up

    public GameObject Background;
    public GameObject RankName;
    public GameObject Rank;
    public GameObject Hexagon;
    public GameObject Stars;

    public Sprite[] Backgrounds; //changes all the stuff when you level up
    public Sprite[] RankNames;
    public Sprite[] Hexagons;
    public Sprite[] Ranks;
    public Sprite[] StarAmounts;

    public int CurrentLevel; 
    float LevelUpExp;
    public float oldLevelUpExp; //OldLevelUp used to change exp increase when level up has happened.

    private AudioSource LvlUpSfx;

    
    

    void Start()
    {
        LvlUpSfx = GetComponent<AudioSource>();
        ExpSlider = GetComponent<Slider>();
        ExpSlider.maxValue = maxExp;
        Restart.ResetButtonPressed += RestartLevelExp;
        
    }

    // Update is called once per frame

    void Update()
    {
        //Exp is fetched when score changes
        CurrentLevelExp = ScoreScript.ScoreAmount;
        // The slider's maxValue is kept equal to maxExp, so a full bar means a level up.
        ExpSlider.value = CurrentLevelExp + CurrentExp;
        // checks for level up
        if (CurrentExp + CurrentLevelExp >= maxExp)
        {
            // At most one level is gained per frame.
            LevelUp();
        }

        //adds the textures if the tier switches
        if (CurrentLevel <= Backgrounds.Length)
        {
            // Sprites are indexed by CurrentLevel - 1, so level 1 shows element 0. CurrentLevel
            // must be at least 1, and the other four arrays need at least Backgrounds.Length
            // entries.
            Background.GetComponent<Image>().sprite = Backgrounds[CurrentLevel - 1];
            RankName.GetComponent<Image>().sprite = RankNames[CurrentLevel - 1];
            Rank.GetComponent<Image>().sprite = Ranks[CurrentLevel - 1];
            Hexagon.GetComponent<Image>().sprite = Hexagons[CurrentLevel - 1];
            Stars.GetComponent<Image>().sprite = StarAmounts[CurrentLevel - 1];

        }
        else
        {
            //And if the current level exceeds the array then it'll just keep the last textures.
            Background.GetComponent<Image>().sprite = Backgrounds[Backgrounds.Length-1];
            // Past the last tier, each array shows its own last element.
            RankName.GetComponent<Image>().sprite = RankNames[RankNames.Length - 1];
            Rank.GetComponent<Image>().sprite = Ranks[Ranks.Length - 1];
            Hexagon.GetComponent<Image>().sprite = Hexagons[Hexagons.Length - 1];
            Stars.GetComponent<Image>().sprite = StarAmounts[StarAmounts.Length - 1];
        }
        
    }
    void RestartLevelExp() //after restart the exp resets to current level
    {
        // CurrentLevelExp still holds last frame's score here, so the run's exp is kept whichever
        // ResetButtonPressed handler runs first.
        CurrentExp = CurrentExp + CurrentLevelExp;

    }

    void LevelUp()
    {
        LvlUpSfx.Play();
        CurrentLevel = CurrentLevel + 1;
        // The spent exp comes off the carried exp, since the score stays in CurrentLevelExp.
        CurrentExp = CurrentExp - maxExp;

        
        // CurrentLevel / 5 is integer division, so Floor has nothing to round: levels 5–9 give 1
        // and 10–14 give 2.
        LevelUpExp = Mathf.Floor(CurrentLevel / 5);
        print(LevelUpExp);
        //Level up exp sets the increase value to decide which way it should go
        if (LevelUpExp <= oldLevelUpExp)
        {
            // Tier not past oldLevelUpExp: maxExp grows by the unchanged ExpIncrease, e.g. 100 +
            // 10 = 110.
            maxExp = maxExp + ExpIncrease;
            LevelUpExp = LevelUpExp + 1;
        }
        else
        {
            print("Exp Increased");
            LevelUpExp = 1;

            // Tier passed oldLevelUpExp: ExpIncrease grows by 5 before it is added, e.g. 10
            // becomes 15 and maxExp goes from 110 to 125.
            ExpIncrease = ExpIncrease + (LevelUpExp * 5);
            maxExp = maxExp + ExpIncrease;
            // This is always 1 after this branch. Once it is 1, every level up from level 10 on
            // comes here.
            oldLevelUpExp = LevelUpExp;
        }



        // Keeps the slider's full mark in step with the new threshold.
        ExpSlider.maxValue = maxExp;

        //changes visuals if the level is not exceeded by array's limit.
        if (CurrentLevel <= Backgrounds.Length)
        {
            Background.GetComponent<Image>().sprite = Backgrounds[CurrentLevel - 1];
            RankName.GetComponent<Image>().sprite = RankNames[CurrentLevel - 1];
            Rank.GetComponent<Image>().sprite = Ranks[CurrentLevel - 1];
            Hexagon.GetComponent<Image>().sprite = Hexagons[CurrentLevel - 1];
            Stars.GetComponent<Image>().sprite = StarAmounts[CurrentLevel - 1];

        }
    }


}
