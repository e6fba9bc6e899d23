/// <summary>
/// The player's bag count of each tier, 0 to 3.
/// </summary>
[System.Serializable]
public class Inventory
{
    private int[] bolsas;

    public Inventory(int[] bolsas)
    {
        this.bolsas = bolsas;
    }

    public int GetBags(int tier)
    {
        return bolsas[tier];
    }

    public void RemoveBag(int tier)
    {
        bolsas[tier]--;
    }
}
