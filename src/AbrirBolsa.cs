using System;
using UnityEngine;

public class AbrirBolsa : MonoBehaviour
{
    public static Action onOpenBag;

    /// <summary>
    /// Opens a bag of this tier: it leaves the player's inventory and the player is saved.
    /// </summary>
    public void ChangeTier(int tier)
    {
        Player player = GameManager.Instance.player;
        player.GetInventory().RemoveBag(tier);
        player.Save();

        if (onOpenBag != null)
        {
            onOpenBag();
        }
    }
}
