using UnityEngine;

public class HomeTutorialManager : MonoBehaviour
{
    /// <summary>
    /// The home tutorial's step, 0 when none is saved.
    /// </summary>
    public static int GetCurrentTutorial()
    {
        return PlayerPrefs.GetInt("HomeTutorial", 0);
    }
}
