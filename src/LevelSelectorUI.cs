using UnityEngine;

public class LevelSelectorUI : MonoBehaviour
{
    public bool animationPlaying;

    /// <summary>
    /// The glove is gone, so the animations are allowed again.
    /// </summary>
    public void GuanteDestroyed()
    {
        animationPlaying = false;
    }
}
