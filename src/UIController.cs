/*
 * Drives the gameplay canvas. showStartLevel opens the start panel and starts LevelsController's
 * countdown; itemslist writes one name-and-count line per item; GameOver shows the reason;
 * LevelComplete lights the stars won, saves the result, unlocks the next level and pays the coins.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{
    public GameObject startPanel;
    public Text startText;
    public Text itemsText;
    public GameObject gameOverPanel;
    public Text gameOverText;
    public GameObject levelCompletePanel;
    public GameObject[] stars;

    public void showStartLevel(string message)
    {
        startPanel.SetActive(true);
        startText.text = message;
        LevelsController.instence.levelsCountDownTime();
    }

    public void itemslist(Constants.itemInfo[] items)
    {
        // The text is cleared first so that a second call replaces the list instead of appending
        // to it.
        itemsText.text = string.Empty;
        for (int i = 0; i < items.Length; i++)
        {
            itemsText.text += Constants.itemName[(int)items[i].itemId] + " x" + items[i].itemCount + "\n";
        }
    }

    public void GameOver(string reason)
    {
        gameOverPanel.SetActive(true);
        gameOverText.text = reason;
    }

    public void LevelComplete()
    {
        LevelsController controller = LevelsController.instence;
        int level = PrefsManager.getCurrentLevel();
        levelCompletePanel.SetActive(true);
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(i < controller.levelsStar);
        }
        // The time saved is the level's limit minus the seconds left; for example, a 60 s limit
        // with 50 s left records 10.
        PrefsManager.setLevelComplete(level, controller.levelsStar, controller.currentLevel.levelTime - controller.levelsTime);
        Constants.UnlockNextLevel(level);
        // With a reward of 50 and 3 stars, this adds 150 coins.
        Constants.Coins += controller.levelsReward * controller.levelsStar;
    }
}
