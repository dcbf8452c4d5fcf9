// The start: Unity's part in one play-through, on the engine stand-in. It loads the scenes, runs
// frames and taps as a player would; all it prints is read off the game's own objects.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Fills EngineHost's scene table first, because Load only logs an error and builds nothing for a
// scene name that is not in it.
Scenes.List();
EngineHost.Load(Constants.Scene.Splash.ToString());
// The first Frame runs Start on each component that the load woke, then moves game time on by a
// tenth of a second.
EngineHost.Frame(0.1f);
// FindObjectOfType searches only objects active in the hierarchy, so this finds the LoadExamples
// object that the Splash builder made.
UnityEngine.Object.FindObjectOfType<LoadExamples>().LoadExample(Constants.Scene.MainMenu.ToString());
EngineHost.Frame(0.1f);
ShowLevels();

Debug.Log("> The player taps level 1");
Scenes.levelButtons[0].loadLevel();
EngineHost.Frame(0.1f);
LevelsController game = LevelsController.instence;
Debug.Log("Start message: " + game._UIController.startText.text);
Debug.Log("Items:\n" + game._UIController.itemsText.text);
// Frame calls no Update, so the level's clock can only move through invokes that fall due as these
// 25 seconds of game time pass.
for (int i = 0; i < 25; i++)
{
    EngineHost.Frame(1f);
}
Debug.Log("After 25 s: " + game.levelsTime + " s left, " + game.levelsStar + " stars");

Debug.Log("> The player shoots every target with a headshot");
// Each pass removes one target and counts one headshot before the check, and the loop ends as soon
// as either static flag is set.
while (!LevelsController.isLevelComplete && !LevelsController.isGameOver)
{
    game.wavesEnemy--;
    game.levelsHeadshot++;
    game.checkIsLevelComplete();
}
// Two more seconds are needed because the gameplay tests expect the complete panel to be hidden
// after one frame and shown only after the second.
EngineHost.Frame(1f);
EngineHost.Frame(1f);
UIController hud = game._UIController;
Debug.Log("Level complete panel: " + hud.levelCompletePanel.activeSelf + ", stars " + hud.stars.Count(s => s.activeSelf));

Debug.Log("> The player goes back to the menu");
// Here the scene loads at once, so after one frame the menu buttons already reflect what the level
// just saved.
SceneManager.LoadSceneAsync(Constants.Scene.MainMenu.ToString());
EngineHost.Frame(0.1f);
ShowLevels();
Debug.Log("Coins: " + Constants.Coins);

Debug.Log("> The player buys coins");
// This SKU is the one the Splash scene's table pays 500 coins for, and the next line shows whether
// the coins arrived.
InAppManager.Instance.PurchaseCall("coins_500");
Debug.Log("Coins: " + Constants.Coins);

static void ShowLevels()
{
    foreach (LevelSelection level in Scenes.levelButtons)
    {
        Debug.Log("Level button " + level.levelTxt.transform.GetChild(0).GetComponent<Text>().text
            + (level.levelLock.activeSelf ? ": locked" : ": open")
            + (level.levelTxt.gameObject.activeSelf ? ", number shown" : ", number hidden")
            + ", stars " + level.star.Count(s => s.activeSelf) + ", " + level.levelTimeText.text);
    }
}
