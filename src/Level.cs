/*
 * Holds one level's Inspector data: waves with their counts and parent objects, time limit, star
 * thresholds, coins per star, headshot goal, start point, message and item list.
 */
using UnityEngine;

public class Level : MonoBehaviour
{
    [System.Serializable]
    public class Wave
    {
        public int levelsProp;
        public int levelsFriendly;
        public GameObject waveParent;
    }

    public Wave[] levelsWave;
    public int levelTime;
    public int time3Star;
    public int time2Star;
    public int cashFor1Star;
    public int headShotCount;
    public Transform playerStartPosition;
    public string LevelStartMessage;
    public Constants.itemInfo[] ItemsList;
}
