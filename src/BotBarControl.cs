/*
 * Holds one static flag, animationPlaying, shared by all instances and false until set.
 */
using UnityEngine;

public class BotBarControl : MonoBehaviour
{
    public static bool animationPlaying;
}
