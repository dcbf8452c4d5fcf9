/*
 * Publishes its instance in Awake; loadingOn reveals the loading object.
 */
using UnityEngine;

public class MainUIController : MonoBehaviour
{
    public static MainUIController Instance;

    public GameObject loading;

    void Awake()
    {
        Instance = this;
    }

    public void loadingOn()
    {
        loading.SetActive(true);
    }
}
