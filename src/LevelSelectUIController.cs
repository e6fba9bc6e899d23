/*
 * Holds one static animationPlaying flag, separate from LevelSelectorUI's per-instance field of
 * that name.
 */
using UnityEngine;

public class LevelSelectUIController : MonoBehaviour
{
    public static bool animationPlaying;
}
