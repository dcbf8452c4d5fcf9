/*
 * Checks the main menu's LevelSelection buttons against progress saved through PrefsManager and
 * Constants, and checks scene loading from a level button and from LoadExamples. Saved data is
 * written before Play, so the buttons show it when the menu builds. Progress saved afterwards
 * appears only once a button's object is disabled and enabled again. Stars counts the active star
 * objects on a button.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Fresh
{
    /// <summary>
    /// For example, a level saved with 2 stars shows two active star objects.
    /// </summary>
    static int Stars(LevelSelection level)
    {
        return level.star.Count(s => s.activeSelf);
    }

    [Fact]
    public void LevelButtonsShowLocksStarsAndTimes()
    {
        // The assertions below expect button 0 to show 2 stars and "35 sec" from these values.
        PrefsManager.setLevelComplete(0, 2, 35);
        // Unlocking after level 0 opens button 1, while button 2 stays locked.
        Constants.UnlockNextLevel(0);
        Play(Constants.Scene.MainMenu);
        LevelSelection done = Scenes.levelButtons[0], open = Scenes.levelButtons[1], locked = Scenes.levelButtons[2];
        Assert.Equal(2, Stars(done));
        Assert.Equal("35 sec", done.levelTimeText.text);
        Assert.True(open.levelButton.interactable);
        Assert.False(open.levelLock.activeSelf);
        // A level that is open but not yet finished shows "--:--" instead of a time.
        Assert.Equal("--:--", open.levelTimeText.text);
        Assert.True(locked.levelLock.activeSelf);
        Assert.False(locked.levelTxt.gameObject.activeSelf);
        Assert.False(locked.levelButton.interactable);
        Assert.Equal(0, Stars(locked));
        // The number is read from the first child of levelTxt, not from levelTxt itself.
        Assert.Equal("22", Scenes.levelButtons[3].levelTxt.transform.GetChild(0).GetComponent<Text>().text);
    }

    [Fact]
    public void LevelButtonIsShownAgainWhenEnabled()
    {
        Play(Constants.Scene.MainMenu);
        LevelSelection level = Scenes.levelButtons[0];
        PrefsManager.setLevelComplete(0, 3, 20);
        level.gameObject.SetActive(false);
        // Re-enabling the object makes the button show the progress saved after the menu had
        // loaded.
        level.gameObject.SetActive(true);
        Assert.Equal(3, Stars(level));
        Assert.Equal("20 sec", level.levelTimeText.text);
    }

    [Fact]
    public void LoadLevelSavesTheLevelAndLoadsGameplay()
    {
        Play(Constants.Scene.Splash);
        Constants.UnlockNextLevel(0);
        Play(Constants.Scene.MainMenu);
        LevelSelection level = Scenes.levelButtons[1];
        // Loading stores 1 as the current level, logs the native ad message, plays the button's
        // audio, shows the loading panel and brings up the gameplay scene.
        level.loadLevel();
        Assert.Equal(1, PrefsManager.getCurrentLevel());
        Assert.Contains("A native ad would show here", log.ToString());
        Assert.True(level.source.isPlaying);
        Assert.True(MainUIController.Instance.loading.activeSelf);
        Assert.NotNull(Object.FindObjectOfType<LevelsController>());
    }

    [Fact]
    public void LoadExampleLoadsOnlyAListedScene()
    {
        Play(Constants.Scene.Splash);
        LoadExamples loader = Object.FindObjectOfType<LoadExamples>();
        // A name not in the loader's list logs an error, and the current scene stays loaded.
        loader.LoadExample("Credits");
        Assert.Contains("'Credits' couldn't be loaded", log.ToString());
        Assert.NotNull(Object.FindObjectOfType<LoadExamples>());
        // A listed name replaces the splash scene, so the loader is gone and the level buttons
        // exist.
        loader.LoadExample("MainMenu");
        Assert.Null(Object.FindObjectOfType<LoadExamples>());
        Assert.NotNull(Object.FindObjectOfType<LevelSelection>());
        Assert.Contains("A native ad would show here", log.ToString());
    }
}
