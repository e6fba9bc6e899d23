public class BonificacionesTier
{
    /// <summary>
    /// One part is worth tier + bonif: boots (2) and gloves (3) give it as puntos de parada, any
    /// other parte as bonus de oro.
    /// </summary>
    public static BonificacionesDeTier GetTierBonifs(int tier, int bonif, int parte)
    {
        int valor = tier + bonif;
        if (parte == 2 || parte == 3)
        {
            return new BonificacionesDeTier(valor, 0);
        }
        return new BonificacionesDeTier(0, valor);
    }
}
