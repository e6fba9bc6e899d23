/*
 * Keeps the player's name, number, four bag counts and current kit, and copies them to and from
 * PlayerPrefs. GameManager calls Load once in Awake, and the scripts that change the player call
 * Save after the change. Load and Save use the same keys, so a key renamed in one must be renamed
 * in the other, or the saved value is ignored and the default is used.
 */
using UnityEngine;

/// <summary>
/// The player's name, shirt number, bags and current kit, kept in PlayerPrefs.
/// </summary>
[System.Serializable]
public class Player
{
    /// <summary>
    /// These starting values are also Load's fallbacks for keys never saved.
    /// </summary>
    private string name = "";
    private int number = 0;
    private Inventory inventory = new Inventory(new int[4]);
    private Equipation currentEquipation = new Equipation();

    public string GetName()
    {
        return name;
    }

    public void SetName(string name)
    {
        this.name = name;
    }

    public int GetNumber()
    {
        return number;
    }

    public void SetNumber(int number)
    {
        this.number = number;
    }

    /// <summary>
    /// Ad removal is a purchase, and nothing in the game buys it.
    /// </summary>
    public bool GetNoAds()
    {
        return false;
    }

    public Inventory GetInventory()
    {
        return inventory;
    }

    public Equipation GetCurrentEquipation()
    {
        return currentEquipation;
    }

    /// <summary>
    /// What is not saved keeps a new player's value.
    /// </summary>
    public void Load()
    {
        name = PlayerPrefs.GetString("Name", name);
        number = PlayerPrefs.GetInt("Number", number);
        // Reads Bags0 to Bags3, each 0 when unsaved. The new Inventory replaces the old one, so an
        // Inventory fetched before Load no longer belongs to the player.
        int[] bolsas = new int[4];
        for (int i = 0; i < bolsas.Length; ++i)
        {
            bolsas[i] = PlayerPrefs.GetInt("Bags" + i, 0);
        }
        inventory = new Inventory(bolsas);

        // Every getter default comes from this fresh Equipation, so each part missing from
        // PlayerPrefs keeps that object's own value.
        Equipation e = new Equipation(false);
        e.SetCamiseta(PlayerPrefs.GetString("Camiseta", e.GetCamiseta()), PlayerPrefs.GetInt("TierCamiseta", e.GetTierCamiseta()), PlayerPrefs.GetInt("BonusCamiseta", e.GetBonusCamiseta()), false);
        e.SetPantalon(PlayerPrefs.GetString("Pantalon", e.GetPantalones()), PlayerPrefs.GetInt("TierPantalon", e.GetTierPantalones()), PlayerPrefs.GetInt("BonusPantalon", e.GetBonusPantalon()), false);
        e.SetBotas(PlayerPrefs.GetString("Botas", e.GetBotas()), PlayerPrefs.GetString("Calcetines", e.GetCalcetines()), PlayerPrefs.GetInt("TierBotas", e.GetTierBotas()), PlayerPrefs.GetInt("BonusBotas", e.GetBonusBotas()), false);
        e.SetGuantes(PlayerPrefs.GetString("Guantes", e.GetGuantes()), PlayerPrefs.GetInt("TierGuantes", e.GetTierGuantes()), PlayerPrefs.GetInt("BonusGuantes", e.GetBonusGuantes()), false);
        e.SetSkin(PlayerPrefs.GetInt("Skin", e.GetSkin()));
        // Runs only after all parts and the skin are set.
        e.CalculateBonus();
        // The player's kit is replaced only once it is fully read.
        currentEquipation = e;
    }

    public void Save()
    {
        PlayerPrefs.SetString("Name", name);
        PlayerPrefs.SetInt("Number", number);
        // Four counts, under the same Bags keys that Load reads.
        for (int i = 0; i < 4; ++i)
        {
            PlayerPrefs.SetInt("Bags" + i, inventory.GetBags(i));
        }

        Equipation e = currentEquipation;
        PlayerPrefs.SetString("Camiseta", e.GetCamiseta());
        PlayerPrefs.SetInt("TierCamiseta", e.GetTierCamiseta());
        PlayerPrefs.SetInt("BonusCamiseta", e.GetBonusCamiseta());
        PlayerPrefs.SetString("Pantalon", e.GetPantalones());
        PlayerPrefs.SetInt("TierPantalon", e.GetTierPantalones());
        PlayerPrefs.SetInt("BonusPantalon", e.GetBonusPantalon());
        PlayerPrefs.SetString("Calcetines", e.GetCalcetines());
        PlayerPrefs.SetString("Botas", e.GetBotas());
        PlayerPrefs.SetInt("TierBotas", e.GetTierBotas());
        PlayerPrefs.SetInt("BonusBotas", e.GetBonusBotas());
        PlayerPrefs.SetString("Guantes", e.GetGuantes());
        PlayerPrefs.SetInt("TierGuantes", e.GetTierGuantes());
        PlayerPrefs.SetInt("BonusGuantes", e.GetBonusGuantes());
        PlayerPrefs.SetInt("Skin", e.GetSkin());
        // Called once, after every key is set.
        PlayerPrefs.Save();
    }
}
