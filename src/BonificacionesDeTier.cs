/// <summary>
/// A kit's two bonuses: puntos de parada and bonus de oro.
/// </summary>
[System.Serializable]
public class BonificacionesDeTier
{
    /// <summary>
    /// Both fields are private, so the getters and operators are the only access.
    /// </summary>
    private int puntosParada;
    private int bonusOro;

    public BonificacionesDeTier(int puntosParada, int bonusOro)
    {
        this.puntosParada = puntosParada;
        this.bonusOro = bonusOro;
    }

    public int GetPuntosParada()
    {
        return puntosParada;
    }

    public int GetBonusOro()
    {
        return bonusOro;
    }

    /// <summary>
    /// Adds part by part into a new object: (2,0) + (0,3) gives (2,3), and neither operand changes.
    /// </summary>
    public static BonificacionesDeTier operator +(BonificacionesDeTier a, BonificacionesDeTier b)
    {
        return new BonificacionesDeTier(a.puntosParada + b.puntosParada, a.bonusOro + b.bonusOro);
    }

    /// <summary>
    /// (2,3) - (2,0) gives (0,3); results can go negative.
    /// </summary>
    public static BonificacionesDeTier operator -(BonificacionesDeTier a, BonificacionesDeTier b)
    {
        return new BonificacionesDeTier(a.puntosParada - b.puntosParada, a.bonusOro - b.bonusOro);
    }
}
