/*
 * Plays the Gameplay scene through LevelsController and checks what the player would see and what
 * gets saved. Each test starts from the engine and prefs that Fresh clears, moves game time in
 * whole seconds so that invokes fall due, and sets controller fields directly to play out shots
 * and clears.
 */
using UnityEngine.UI;
using Xunit;

public class GameplayTests : Fresh
{
    // Level 1 of the scene: 60 s, 3 stars down to 40 s left, 2 down to 20 s; waves of 3 and 2.
    static LevelsController Start(int level)
    {
        // The level is saved before the scene loads, since the test expects the scene to open the
        // saved level.
        PrefsManager.setCurrentLevel(level);
        Play(Constants.Scene.Gameplay);
        return LevelsController.instence;
    }

    [Fact]
    public void SetupShowsOnlyTheCurrentLevelAndItsFirstWave()
    {
        LevelsController game = Start(1);
        Level level = game.currentLevel;
        // Index 1 was saved, so only levels[1] should be active.
        Assert.False(game.levels[0].activeSelf);
        Assert.True(game.levels[1].activeSelf);
        Assert.True(level.levelsWave[0].waveParent.activeSelf);
        Assert.False(level.levelsWave[1].waveParent.activeSelf);
        Assert.Equal(level.levelsWave[0].levelsProp, game.wavesEnemy);
        Assert.True(game.ennviroment.activeSelf);
        Assert.Same(game.gunsScope[0], game.player.ZoomImage.GetComponent<Image>().sprite);
        Assert.Equal(level.playerStartPosition.position, game.ourPlayer.transform.position);
        Assert.Equal(level.playerStartPosition.rotation, game.ourPlayer.transform.root.rotation);
        Assert.Equal(level.LevelStartMessage, game._UIController.startText.text);
        // The two items of level 2 give one name-and-count line each, each ending in a newline.
        Assert.Equal("笔记本电脑 x1\n电视 x2\n", game._UIController.itemsText.text);
    }

    [Fact]
    public void StarsDropWithTimeAndTimeOutEndsTheLevel()
    {
        LevelsController game = Start(0);
        // After 19 one-second frames the level still has 3 stars; the 20th frame, with 40 s left,
        // drops it to 2.
        Frames(19);
        Assert.Equal(3, game.levelsStar);
        Frames(1);
        Assert.Equal(2, game.levelsStar);
        // With 20 s left the stars fall to 1, and after 20 more seconds the time is out and the
        // game-over panel appears.
        Frames(20);
        Assert.Equal(1, game.levelsStar);
        Assert.False(game._UIController.gameOverPanel.activeSelf);
        Frames(20);
        Assert.True(game._UIController.gameOverPanel.activeSelf);
        Assert.Equal("You Need To Be More Fast", game._UIController.gameOverText.text);
    }

    [Fact]
    public void LosingEveryStarEndsTheLevel()
    {
        LevelsController game = Start(0);
        // Zero stars alone, with time still left, is expected to end the level on the next second.
        game.levelsStar = 0;
        Frames(1);
        Assert.True(LevelsController.isGameOver);
        Assert.Equal("Try Not To Hit Freindly", game._UIController.gameOverText.text);
    }

    [Fact]
    public void CountingUpDropsStarsAsTimeRises()
    {
        LevelsController game = Start(0);
        // One frame with isGameOver set halts the countdown; timing then restarts at 0 through
        // CountLevelsTime, and the stars are expected to fall to 1 at 20 s and to 0 at 40 s.
        LevelsController.isGameOver = true;
        Frames(1);
        LevelsController.isGameOver = false;
        game.levelsTime = 0;
        game.CountLevelsTime();
        Frames(20);
        Assert.Equal(1, game.levelsStar);
        Frames(20);
        Assert.Equal(0, game.levelsStar);
    }

    [Fact]
    public void ClearedWavesBringTheNextThenTheLevelCompletes()
    {
        LevelsController game = Start(0);
        Frames(9);
        // Clearing the first wave is expected to start the second, with its 2 targets.
        game.wavesEnemy = 0;
        game.checkIsLevelComplete();
        Assert.True(game.currentLevel.levelsWave[1].waveParent.activeSelf);
        Assert.Equal(2, game.wavesEnemy);
        game.wavesEnemy = 0;
        // Two headshots meet level 1's goal of 2, and the complete panel is expected one second
        // late rather than at once.
        game.levelsHeadshot = 2;
        game.checkIsLevelComplete();
        Frames(1);
        Assert.False(game._UIController.levelCompletePanel.activeSelf);
        Frames(1);
        Assert.True(game._UIController.levelCompletePanel.activeSelf);
        Assert.Equal(PrefsManager.completed, PrefsManager.getLevelCompleteStatus(0));
        Assert.Equal(3, PrefsManager.getLevelsStars(0));
        Assert.Equal(10, PrefsManager.getLevelBestTime(0));
        Assert.False(Constants.isLevelLocked(1));
        // Three stars at 50 coins each are added to the starting 100.
        Assert.Equal(100 + 3 * 50, Constants.Coins);

        // A worse replay keeps the best stars and time.
        PrefsManager.setLevelComplete(0, 1, 30);
        Assert.Equal(3, PrefsManager.getLevelsStars(0));
        Assert.Equal(10, PrefsManager.getLevelBestTime(0));
    }

    [Fact]
    public void TooFewHeadshotsEndTheLevelAndStopTheTimer()
    {
        LevelsController game = Start(0);
        game.wavesEnemy = 0;
        game.checkIsLevelComplete();
        game.wavesEnemy = 0;
        // With only 1 of the 2 headshots, clearing the last wave is expected to fail the level.
        game.levelsHeadshot = 1;
        game.checkIsLevelComplete();
        Assert.Equal("Take 1 Enemy With Headshot", game._UIController.gameOverText.text);
        Assert.True(LevelsController.isGameOver);
        // The seconds left are read after the failure and must not change over two more frames.
        int timeLeft = game.levelsTime;
        Frames(2);
        Assert.Equal(timeLeft, game.levelsTime);
    }

    [Fact]
    public void FailedLevelShowsItsMessageAfterTheDelay()
    {
        LevelsController game = Start(0);
        // The panel is expected only once 2 s of game time pass: hidden after one frame and shown
        // after two.
        game.LevelFaild(2f);
        Frames(1);
        Assert.False(game._UIController.gameOverPanel.activeSelf);
        Frames(1);
        Assert.Equal("Next Time Be Ready", game._UIController.gameOverText.text);
    }
}
