using System;
using UnityEngine;
using System.Collections.Generic;

public class Constants : MonoBehaviour {

	public enum Scene{
		Splash,MainMenu,Gameplay
	}

	public enum ItemId{
		bottle,
        ceilingBulb,
        cup,
        Desk,
        Laptop,
        Melon,
        Watermelon,
        Pallet,
        MetalBarrell,
        woodenBarrel,
        plate,
        Plant,
        Rabbit,
        girl,
        TV,
        LCD,
        Vase,
        WoodenBox,
        smallVase,
	}
	[System.Serializable]
	public class itemInfo{
		public string itemName;
		public ItemId itemId;
		public GameObject item;
		public int itemCount;
	}


	private const int defaultCoins = 100;
	private const int defaultSound = 1;
	//==========================================================Game Data==================================================
	private static List<string> _itemName;
	public static int Coins
	{
		get
		{
			return PlayerPrefs.GetInt ("Coins", defaultCoins);
		}
		set
		{
			// Negative totals are stored as 0, so spending more than the balance leaves it empty
			// rather than negative.
			if(value < 0)//Exception case
				value = 0;
			PlayerPrefs.SetInt("Coins", value);
		}
	}
	public static List<string> itemName {
		get{
			// Built once on first access. Entries follow the order and count of ItemId, 19 each,
			// so a new item has to be added to both.
			if (_itemName == null) {
				InitialiseItemName ();
			}
			return _itemName;
		}
	}
	static void InitialiseItemName(){
		_itemName = new List<string> ();
        _itemName.Add("瓶子");
        _itemName.Add("天花板灯泡");
        _itemName.Add("杯子");
        _itemName.Add("台灯");
        _itemName.Add("笔记本电脑");
        _itemName.Add("哈密瓜");
        _itemName.Add("西瓜");
        _itemName.Add("托盘");
        _itemName.Add("金属桶");
        _itemName.Add("木桶");
        _itemName.Add("盘子");
        _itemName.Add("植物");
        _itemName.Add("兔子雕像");
        _itemName.Add("女孩雕像");
        _itemName.Add("电视");
        _itemName.Add("液晶显示");
        _itemName.Add("花瓶");
        _itemName.Add("木盒子");
        _itemName.Add("小花瓶");

    }


	public static bool IsSound
	{
		get
		{
			// Sound counts as on until a value is saved.
			return Convert.ToBoolean (PlayerPrefs.GetInt ("Sound", defaultSound ));
		}
		set
		{
			PlayerPrefs.SetInt ("Sound", Convert.ToInt32(value));
		}
	}

	public static int selectedLevel = 0;
	//============================================level=Section===============================

	//	levelPref=A constant which is used to make the key for levels
	private const string levelPref = "Level";
	//	this is to check the level is locked or not
	public static bool isLevelLocked(int levelNum)
	{
		// Level 0 is always open and unlock-all opens every level. Otherwise a level needs a
		// nonzero Level<n> key.
		return !isUnLockAll && PlayerPrefs.GetInt(levelPref+levelNum,0)==0 && levelNum!=0; 
	}
	public static bool UnlockNextLevel(int levelNum)
	{
		// Unlocks the level after levelNum. Returns true only on the first unlock, and false when
		// that key is already set.
		levelNum = levelNum + 1;
		if (PlayerPrefs.GetInt (levelPref + levelNum, 0) == 0) {
			PlayerPrefs.SetInt (levelPref + levelNum, 1);
			return true;
		} else {
			return false;
		}
	}
	//==========================================================Level stars==================================================

	//	totalStar=Total stars available in each levels
	private const int totalStars = 3;
	//	Defines the star of level gets collected or not
	private const string levelStarPrefs = "star";


	/*	setLevelStars is used to set the star for that level that's why there level Number is 
		mentioned here and stars is for store that how many stars we will collect in that level
		max 3 stars we can collect in each levels that's why preference set with that value 	*/
	public int GetLevelStars(int levelNumber)
	{
		return PlayerPrefs.GetInt (levelStarPrefs + levelNumber , 0);
	}
	public int setLevelStars(int levelNumber,int stars)
	{
		// Stars above 3 are capped. The value returned is what was stored.
		if (stars > totalStars)
			stars = totalStars;
		PlayerPrefs.SetInt (levelStarPrefs + levelNumber, stars);
		return PlayerPrefs.GetInt (levelStarPrefs + levelNumber, stars);
	}

	//===============================================================PlayerXP====================================================

	//The Array values define the XP per upgrade level
	public static int[] playerLevelExperience = new int[]{ 0, 10, 110, 310, 500, 1000, 2000, 5000, 10000, 15000, 20000, 5000000 };
	/* Return True when the XP harder condition are reached*/
	public static bool isXpReached(int xplevel)
	{
		return isUnLockAll || (playerLevel >= xplevel );
	}

	public static int playerLevel {
		get {
			int level = 0;
			int curPlayerXp = playerXP;
			// The rank is the index of the last threshold not above the XP. With 150 XP the loop
			// stops at 310 (index 3) and steps back to rank 2. The default 10 XP gives rank 1, and
			// 5000000 or more gives rank 11.
			for (int i = 0; i<playerLevelExperience.Length; i++) {
				if (curPlayerXp < playerLevelExperience [i]) {
					i--;//Because we tested 1 over it.
					level = i;
					break;
				} else if ((i + 1) == playerLevelExperience.Length) {
					// for checking : if the player is at maxLevel
					level = i;
				}
			}
			return level;
		}

	}

	public static int playerXP
	{
		get {
			return PlayerPrefs.GetInt("playerXP",10);
		}
		set {
			// Assigning adds to the saved XP instead of replacing it, so playerXP = 50 grants 50
			// more.
			PlayerPrefs.SetInt("playerXP",PlayerPrefs.GetInt("playerXP",0)+value);
		}

	}
	//==========================================================OTHER DATA==================================================
	public static bool isUnLockAll
	{
		get{
			// The key is spelled UnllockAll, and renaming it would orphan saved values.
			return PlayerPrefs.GetInt("UnllockAll",0) != 0;
		}
	}
	public static bool RemoveAdds
	{
		get
		{
			return PlayerPrefs.GetInt ("removeAdd", 0) != 0;
		} set
		{
			if(value)
			PlayerPrefs.SetInt ("removeAdd", 1);
			else
			PlayerPrefs.SetInt ("removeAdd", 0);
		}
	}
}
