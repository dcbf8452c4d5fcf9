/*
 * Drives one level button in the level-select menu from the progress saved in PrefsManager. On
 * enable and again on start, a level that is not unlocked shows a lock and a disabled button,
 * while an unlocked level shows its stars and best time if completed or a "--:--" placeholder
 * otherwise. Start also writes the level number label, with a few buttons given fixed numbers.
 * Pressing the button stores the chosen level in PrefsManager and loads the Gameplay scene
 * asynchronously behind a loading screen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour
{

    public int levelNo;
    public Text levelTxt;
    public GameObject levelLock;
    public GameObject starPanel;
    public GameObject[] star;

    public AudioClip tapSound;
    public AudioSource source;
    public Text levelTimeText;

    [HideInInspector]
    public Button levelButton;

    void Awake()
    {
        levelButton = this.gameObject.GetComponent<Button>();
    }

    void OnEnable()
    {

        // Any status other than unLocked counts as locked: lock shown, the parent's Image hidden,
        // the button disabled and all stars cleared.
        if (PrefsManager.getCurrentLevelStatus(levelNo) != PrefsManager.unLocked)
        {
            levelLock.SetActive(true);
            levelLock.transform.parent.gameObject.GetComponent<Image>().enabled = false;
            levelButton.interactable = false;
            for (int i = 0; i < star.Length; i++)
            {
                star[i].SetActive(false);
            }
        }
        else
        {
            levelLock.SetActive(false);
            levelLock.transform.parent.gameObject.GetComponent<Image>().enabled = true;
            levelButton.interactable = true;
            if (PrefsManager.getLevelCompleteStatus(levelNo) == PrefsManager.completed)
            {
                levelTimeText.text = PrefsManager.getLevelBestTime (levelNo) + " sec";
                starPanel.SetActive(true);
                // All stars are cleared first so a re-enabled button does not keep stars from an
                // earlier count; then the first N are shown, e.g. 2 stars with 3 objects leaves
                // star[0] and star[1] on and star[2] off. The stored count must not exceed
                // star.Length.
                for (int i = 0; i < star.Length; i++)
                {
                    star[i].SetActive(false);
                }
                for (int i = 0; i < PrefsManager.getLevelsStars(levelNo); i++)
                {
                    star[i].SetActive(true);
                }
            }
            else
            {
                for (int i = 0; i < star.Length; i++)
                {
                    star[i].SetActive(false);
                }
                levelTimeText.text = "--:--";
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        // The label sits on the first child of levelTxt and is one-based, so levelNo 0 shows "1".
        levelTxt.transform.GetChild(0).transform.gameObject.GetComponent<Text>().text = (levelNo + 1) + string.Empty;

        // Inside the "Levels (2)" group, three buttons override the label, e.g. levelNo 15 under
        // "Level (6)" shows 22; both the parent name and the number must match.
        if (levelTxt.transform.parent.parent.name == "Levels (2)")
        {
            if (levelTxt.transform.parent.name == "Level (6)" && levelNo == 15)
            {
                levelTxt.transform.GetChild(0).transform.gameObject.GetComponent<Text>().text = "22";
            }
            if (levelTxt.transform.parent.name == "Level (7)" && levelNo == 18)
            {
                levelTxt.transform.GetChild(0).transform.gameObject.GetComponent<Text>().text = "23";
            }
            if (levelTxt.transform.parent.name == "Level (8)" && levelNo == 19)
            {
                levelTxt.transform.GetChild(0).transform.gameObject.GetComponent<Text>().text = "24";
            }
        }

        // Repeats the OnEnable display, which ran just before, and also hides levelTxt for locked
        // levels.
        if (PrefsManager.getCurrentLevelStatus(levelNo) != PrefsManager.unLocked)
        {
            levelLock.SetActive(true);
            levelLock.transform.parent.gameObject.GetComponent<Image>().enabled = false;
            levelButton.interactable = false;
            levelTxt.transform.gameObject.SetActive(false);
        }
        else
        {
            levelLock.SetActive(false);
            levelButton.interactable = true;
            levelLock.transform.parent.gameObject.GetComponent<Image>().enabled = true;
            levelTxt.transform.gameObject.SetActive(true);
            if (PrefsManager.getLevelCompleteStatus(levelNo) == PrefsManager.completed)
            {
                 levelTimeText.text = PrefsManager.getLevelBestTime (levelNo) + " sec";
                starPanel.SetActive(true);
                for (int i = 0; i < star.Length; i++)
                {
                    star[i].SetActive(false);
                }
                for (int i = 0; i < PrefsManager.getLevelsStars(levelNo); i++)
                {
                    star[i].SetActive(true);
                }
            }
            else
            {
                for (int i = 0; i < star.Length; i++)
                {
                    star[i].SetActive(false);
                }
                levelTimeText.text = "--:--";
            }
        }
    }

    public void loadLevel()
    {
        Debug.Log("带LoadNext的load：真正的载入游戏，是这里！！！");

        GarletraSDKManager.instance.ShowNativeAd();
        source.Play();
        // Must happen before the scene loads, because LevelsController.Awake in Gameplay reads the
        // current level back to choose which level object to activate.
        PrefsManager.setCurrentLevel(levelNo);
        LoadNext();
    }
    public void LoadNext()
    {
        // The loading screen is turned on before the asynchronous load starts.
        MainUIController.Instance.loadingOn();
        SceneManager.LoadSceneAsync("Gameplay");
    }
}
