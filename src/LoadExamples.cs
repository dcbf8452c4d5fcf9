/*
 * Shows a native ad through the SDK singleton, then loads the named scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadExamples : MonoBehaviour
{
    public void LoadExample(string level)
    {
		Debug.Log("LoadExample里的LoadLevel");
        GarletraSDKManager.instance.ShowNativeAd();
		// Loading replaces the current scene, so the ad call comes first.
		Application.LoadLevel(level);
    }


}
