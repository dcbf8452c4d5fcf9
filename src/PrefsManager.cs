/*
 * Keeps level progress in PlayerPrefs under a fixed prefix followed by the level number, while
 * lock state and stars go through a private Constants instance. setLevelComplete is the one writer
 * of completion, best time and stars, and it reads the old values before it overwrites them.
 */
using UnityEngine;

public static class PrefsManager
{
    /// <summary>
    /// unLocked and completed share the value 1, and a level never finished reads 0 from
    /// getLevelCompleteStatus.
    /// </summary>
    public const int locked = 0;
    public const int unLocked = 1;
    public const int completed = 1;

    private const string levelCompletePref = "LevelComplete";
    private const string levelBestTimePref = "LevelBestTime";
    private const string currentLevelPref = "CurrentLevel";
    private const string selectedGunPref = "SelectedGun";

    // Stars and locks stay with Constants, which owns their keys.
    private static readonly Constants constants = new Constants();

    public static int getCurrentLevelStatus(int level)
    {
        return Constants.isLevelLocked(level) ? locked : unLocked;
    }

    public static int getLevelCompleteStatus(int level)
    {
        return PlayerPrefs.GetInt(levelCompletePref + level, 0);
    }

    // The best time is in whole seconds.
    public static int getLevelBestTime(int level)
    {
        return PlayerPrefs.GetInt(levelBestTimePref + level, 0);
    }

    public static int getLevelsStars(int level)
    {
        return constants.GetLevelStars(level);
    }

    // A replay keeps the best stars and the lowest time of the level.
    public static void setLevelComplete(int level, int stars, int time)
    {
        // This check must run before the completed flag is written below; otherwise a first finish
        // would be compared with the default best time of 0 and never saved. For example, a finish
        // in 10 s followed by a replay in 30 s keeps 10.
        if (getLevelCompleteStatus(level) != completed || time < getLevelBestTime(level))
            PlayerPrefs.SetInt(levelBestTimePref + level, time);
        if (stars > getLevelsStars(level))
            constants.setLevelStars(level, stars);
        PlayerPrefs.SetInt(levelCompletePref + level, completed);
    }

    public static int getCurrentLevel()
    {
        return PlayerPrefs.GetInt(currentLevelPref, 0);
    }

    public static void setCurrentLevel(int level)
    {
        PlayerPrefs.SetInt(currentLevelPref, level);
    }

    public static int getSelectedGun()
    {
        return PlayerPrefs.GetInt(selectedGunPref, 0);
    }
}
