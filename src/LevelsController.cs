/*
 * Sets up and runs the chosen level in the Gameplay scene and decides its outcome. Awake activates
 * only the level object saved in PrefsManager, equips the selected gun and its scope sprite,
 * copies the level's time, star thresholds and reward, places the player and activates the first
 * wave. The static isGameOver and isLevelComplete flags, reset in OnEnable, stop both timers and
 * mark the end of play. Stars start at 3 and drop when the timer reaches the level's thresholds;
 * the outcome is reported through UIController, often after an Invoke delay.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelsController : MonoBehaviour
{


    /// <summary>
    /// When set in the Inspector, Awake erases all PlayerPrefs before it reads the selected gun and
    /// level.
    /// </summary>
    public bool isClearPlayerPrefs;

    public GameObject[] levels;
    public Sprite[] gunsScope;
    public UIController _UIController;

    public PlayerWeapons player;



    [HideInInspector]
    public int levelsWave;
    [HideInInspector]
    public int wavesEnemy;

    [HideInInspector]
    public int levelsFriendly;
    [HideInInspector]
    public int levelsTime;
    [HideInInspector]
    public int levelsStar = 3;
    [HideInInspector]
    public int levelsMin3StarTime;
    [HideInInspector]
    public int levelsMin2StarTime;

    [HideInInspector]
    public int levelsBullet;
    [HideInInspector]
    public int levelsHeadshot;
    [HideInInspector]
    public int levelsReward;

    [HideInInspector]
    public Level currentLevel;
    public GameObject ourPlayer;
    public GameObject ennviroment;
    public static LevelsController instence;

    /// <summary>
    /// Static, so they outlive the scene; OnEnable resets them for each new level.
    /// </summary>
    public static bool isGameOver, isLevelComplete;
    void Awake()
    {

        ennviroment.SetActive(true);
        instence = this.GetComponent<LevelsController>();
        if (isClearPlayerPrefs)
            PlayerPrefs.DeleteAll();

        player.firstWeapon = PrefsManager.getSelectedGun();
        // The selected gun index also indexes gunsScope, so gunsScope needs one sprite per gun
        // index.
        player.ZoomImage.GetComponent<Image>().sprite = gunsScope[PrefsManager.getSelectedGun()];

        for (int i = 0; i < levels.Length; i++)
        {
            levels[i].SetActive(false);
        }
        // The saved level index must lie inside levels; every other level object stays disabled.
        levels[PrefsManager.getCurrentLevel()].SetActive(true);
        currentLevel = levels[PrefsManager.getCurrentLevel()].GetComponent<Level>();


        levelsWave = 0;
        levelsStar = 3;
        wavesEnemy = currentLevel.levelsWave[levelsWave].levelsProp;

        for (int i = 0; i < currentLevel.levelsWave.Length; i++)
        {
            // Adds up the friendly counts of all waves, starting from the field's current value,
            // which is 0 on a fresh component.
            levelsFriendly = levelsFriendly + currentLevel.levelsWave[i].levelsFriendly;
        }
        levelsTime = currentLevel.levelTime;
        levelsMin3StarTime = currentLevel.time3Star;
        levelsMin2StarTime = currentLevel.time2Star;
        levelsReward = currentLevel.cashFor1Star;
        ourPlayer.transform.root.transform.rotation = currentLevel.playerStartPosition.rotation;
        ourPlayer.transform.position = currentLevel.playerStartPosition.position;
        // Only the first wave starts active; checkIsLevelComplete activates the later ones.
        for (int i = 0; i < currentLevel.levelsWave.Length; i++)
        {
            currentLevel.levelsWave[i].waveParent.SetActive(false);
        }
        currentLevel.levelsWave[levelsWave].waveParent.SetActive(true);
    }

    void OnEnable()
    {
        LevelsController.isGameOver = false;
        LevelsController.isLevelComplete = false;
    }

    void Start()
    {
        _UIController.showStartLevel(currentLevel.LevelStartMessage);
        _UIController.itemslist(currentLevel.ItemsList);
    }

    /// <summary>
    /// Runs once per second through Invoke until the level ends. Star loss to zero is checked
    /// first. On the tick where time equals levelsMin3StarTime one star is lost, and at
    /// levelsMin2StarTime stars become 1. Example: levelTime 60, time3Star 40, time2Star 20 gives 2
    /// stars at 40, 1 at 20 and game over at 0.
    /// </summary>
    public void levelsCountDownTime()
    {
        if (levelsStar <= 0)
        {
            _UIController.GameOver("Try Not To Hit Freindly");
            LevelsController.isGameOver = true;
        }
        else
        {
            if (levelsTime > 0 && !LevelsController.isLevelComplete && !LevelsController.isGameOver)
            {
                if (levelsTime == levelsMin3StarTime)
                    levelsStar--;
                else if (levelsTime == levelsMin2StarTime)
                    levelsStar = 1;
                levelsTime--;
                Invoke("levelsCountDownTime", 1.0f);
            }
            else if (levelsTime <= 0 && !LevelsController.isLevelComplete && !LevelsController.isGameOver)
            {
                _UIController.GameOver("You Need To Be More Fast");
                LevelsController.isGameOver = true;
            }
        }
    }
    /// <summary>
    /// Counts up instead of down with the same equality checks, so a threshold only counts if the
    /// time passes it on the way up; it has no time limit and no star check.
    /// </summary>
    public void CountLevelsTime()
    {
        if (!LevelsController.isLevelComplete && !LevelsController.isGameOver)
        {
            if (levelsTime == levelsMin3StarTime)
                levelsStar--;
            else if (levelsTime == levelsMin2StarTime)
                levelsStar = 1;
            levelsTime++;

            Invoke("CountLevelsTime", 1.0f);
        }
    }

    /// <summary>
    /// Does nothing while wavesEnemy is above zero. After the last wave the headshot rule applies,
    /// e.g. headShotCount 3 with 1 headshot fails with "Take 2 Enemy With Headshot".
    /// </summary>
    public void checkIsLevelComplete()
    {
        if (wavesEnemy <= 0)
        {
            levelsWave++;
            if (currentLevel.levelsWave.Length == levelsWave)
            {
                if (levelsHeadshot >= currentLevel.headShotCount)
                {
                    LevelComplete();
                }
                else
                {
                    _UIController.GameOver("Take " + (currentLevel.headShotCount - levelsHeadshot) + " Enemy With Headshot");
                    LevelsController.isGameOver = true;
                }
            }
            else
            {
                // The next wave is switched on and its count loaded; the finished wave's object is
                // not switched off here.
                currentLevel.levelsWave[levelsWave].waveParent.SetActive(true);
                wavesEnemy = currentLevel.levelsWave[levelsWave].levelsProp;
            }
        }
    }

    void LevelComplete()
    {
        // The flag is set at once so both timers stop, while the completion screen appears 1.5
        // seconds later.
        LevelsController.isLevelComplete = true;
        Invoke("setLevelComplete", 1.5f);
    }
    void setLevelComplete()
    {
        _UIController.LevelComplete();
    }

    /// <summary>
    /// The overload without a delay waits 0.5 seconds before showing the failure screen.
    /// </summary>
    public void LevelFaild()
    {
        LevelsController.isGameOver = true;
        Invoke("setLevelFaild", 0.5f);
    }

    public void LevelFaild(float delay)
    {
        LevelsController.isGameOver = true;
        Invoke("setLevelFaild", delay);
    }

    void setLevelFaild()
    {
        _UIController.GameOver("Next Time Be Ready");
    }
}
