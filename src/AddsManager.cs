/*
 * Grants in-app purchase rewards from the inAppSku table that the Inspector fills. InappReward
 * applies each entry whose sku matches: it adds coins, sets Constants.RemoveAdds, or stores the
 * UnllockAll pref as 1. Awake publishes the instance.
 */
using UnityEngine;

public class AddsManager : MonoBehaviour
{
    public enum Reward
    {
        Coins, RemoveAds, UnlockAll
    }

    [System.Serializable]
    public class InAppSku
    {
        public string sku;
        public Reward reward;
        public int coins;
    }

    public static AddsManager Instance;

    public string inappBaseKey;
    public InAppSku[] inAppSku;

    void Awake()
    {
        Instance = this;
    }

    public void InappReward(string sku)
    {
        for (int i = 0; i < inAppSku.Length; i++)
        {
            if (inAppSku[i].sku != sku)
                continue;
            // Any reward that is neither Coins nor RemoveAds falls to the last branch; an unknown
            // SKU changes nothing.
            if (inAppSku[i].reward == Reward.Coins)
                Constants.Coins += inAppSku[i].coins;
            else if (inAppSku[i].reward == Reward.RemoveAds)
                Constants.RemoveAdds = true;
            else
                PlayerPrefs.SetInt("UnllockAll", 1);
        }
    }
}
