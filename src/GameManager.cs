using UnityEngine;

/// <summary>
/// Persistent singleton holding the player, loaded from PlayerPrefs in Awake.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance = null;

    public Player player;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);

            player = new Player();
            player.Load();
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
