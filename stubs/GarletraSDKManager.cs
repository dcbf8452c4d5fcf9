// Stand-in for the ad SDK's manager, which can't be had here: no ads are served, it only logs
// where one would show.
using UnityEngine;

public class GarletraSDKManager : MonoBehaviour
{
    public static GarletraSDKManager instance;

    void Awake()
    {
        instance = this;
    }

    public void ShowNativeAd()
    {
        Debug.Log("A native ad would show here");
    }
}
