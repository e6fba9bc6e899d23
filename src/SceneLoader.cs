/*
 * A persistent singleton like GameManager: the first instance survives scene loads, and a later
 * one is queued by Destroy and removed at the end of the frame. ShowLoadingScreen needs
 * loadingScreen assigned first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Persistent singleton that loads scenes and shows the loading screen.
/// </summary>
public class SceneLoader : MonoBehaviour
{
    public static SceneLoader Instance = null;

    public GameObject loadingScreen;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void LoadScene(string name)
    {
        SceneManager.LoadScene(name);
    }

    public void ShowLoadingScreen(bool show)
    {
        loadingScreen.SetActive(show);
    }

    public void HideLoadingScreen()
    {
        ShowLoadingScreen(false);
    }
}
