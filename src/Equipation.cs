/*
 * Holds a goalkeeper outfit as resource-path strings for shirt, shorts, socks, boots and gloves,
 * plus a tier and a bonus value for the four scored parts, and caches their combined tier bonus in
 * currentBonus. Parts are numbered 0 shirt, 1 shorts, 2 boots, 3 gloves, and that numbering is
 * shared by CalculateBonus, CalculateDifference, CheckSame and SetParte and is passed on to
 * BonificacionesTier.GetTierBonifs. The setters refresh the cached bonus unless called with
 * calculate false, and SetParte never refreshes it, so a caller batching changes must call
 * CalculateBonus afterwards or GetCurrentBonification and CalculateDifference read a stale total.
 * The path helpers expect names made of slash-separated segments.
 */
using UnityEngine;

[System.Serializable]
public class Equipation
{
    private string Camiseta;
    private string Pantalon;
    private string Calcetines;
    private string Botas;
    private string Guantes;

    private int tierCamiseta;
    private int tierPantalon;
    private int tierGuantes;
    private int tierBotas;

    private int bonifCamiseta;
    private int bonifPantalon;
    private int bonifGuantes=0;
    private int bonifBotas=0;

    private int currentSkin=0;

    /// <summary>
    /// Sum of the four parts' bonuses; it is set only by CalculateBonus, so an Equipation built
    /// with calculate false has no total until that runs.
    /// </summary>
    private BonificacionesDeTier currentBonus;

    /// <summary>
    /// Every part starts at tier 1 with bonus 0 on the same default paths; passing false skips the
    /// bonus sum.
    /// </summary>
    public Equipation(bool calculate=true)
    {
        Camiseta = "Bronce/crimson/crimsonTshirt";
        Pantalon = "Bronce/crimson/crimsonShorts";
        Calcetines = "Bronce/crimson/crimsonSocks";
        Botas = "Bronce/crimson/crimsonShoes";
        Guantes = "Bronce/crimson/crimsonShorts";

        tierCamiseta = tierPantalon = tierGuantes = tierBotas = 1;
        bonifCamiseta = bonifPantalon = bonifGuantes = bonifBotas = 0;
        currentSkin = 0;
        if (calculate)
        {
            CalculateBonus();
        }
    }
    /// <summary>
    /// Copies every field from other, then recomputes the bonus instead of taking other's cached
    /// total.
    /// </summary>
    public Equipation(Equipation other)
    {
        Camiseta = other.Camiseta;
        Pantalon = other.Pantalon;
        Calcetines = other.Calcetines;
        Botas = other.Botas;
        Guantes = other.Guantes;

        tierCamiseta = other.tierCamiseta;
        tierPantalon = other.tierPantalon;
        tierBotas = other.tierBotas;
        tierGuantes = other.tierGuantes;

        bonifCamiseta = other.bonifCamiseta;
        bonifPantalon = other.bonifPantalon;
        bonifBotas = other.bonifBotas;
        bonifGuantes = other.bonifGuantes;

        currentSkin = other.currentSkin;

        CalculateBonus();
    }
    public void CalculateBonus()
    {
        // The total is rebuilt from zero each time, adding parts 0 to 3 in the same numbering that
        // CalculateDifference and SetParte use.
        currentBonus = new BonificacionesDeTier(0, 0);
        currentBonus += BonificacionesTier.GetTierBonifs(tierCamiseta, bonifCamiseta,0);

        currentBonus += BonificacionesTier.GetTierBonifs(tierPantalon, bonifPantalon, 1);
        currentBonus += BonificacionesTier.GetTierBonifs(tierBotas, bonifBotas, 2);
        currentBonus += BonificacionesTier.GetTierBonifs(tierGuantes, bonifGuantes, 3);
    }
    /// <summary>
    /// Returns how the total would change if part parte took the given tier and bonus: the current
    /// part's contribution is removed from a copy of the total, the candidate's is added, and the
    /// old total is subtracted again, so the result equals the candidate's contribution minus the
    /// current one. For a parte outside 0 to 3 nothing is removed.
    /// </summary>
    public BonificacionesDeTier CalculateDifference(int parte, int tier, int bonif)
    {
        // Starts from a new object holding the two cached totals rather than from currentBonus
        // itself, which is still needed unchanged for the final subtraction.
        BonificacionesDeTier tempBonifs = new BonificacionesDeTier(currentBonus.GetPuntosParada(), currentBonus.GetBonusOro());

        if (parte == 0)
        {
            tempBonifs -= BonificacionesTier.GetTierBonifs(tierCamiseta, bonifCamiseta, parte);
        }
        else if (parte == 1)
        {
            tempBonifs -= BonificacionesTier.GetTierBonifs(tierPantalon, bonifPantalon, parte);
        }
        else if (parte == 2)
        {
            tempBonifs -= BonificacionesTier.GetTierBonifs(tierBotas, bonifBotas, parte);
        }
        else if (parte == 3)
        {
            tempBonifs -= BonificacionesTier.GetTierBonifs(tierGuantes, bonifGuantes, parte);
        }

        tempBonifs += BonificacionesTier.GetTierBonifs(tier, bonif,parte);
        return tempBonifs - currentBonus;
    }
    
    /// <summary>
    /// Debug text with one part per line; only the shirt shows its bonus, and socks and boots show
    /// just their paths.
    /// </summary>
    public override string ToString()
    {
        string description = Camiseta+", "+ tierCamiseta + ", "+ bonifCamiseta;
        description += "\n" + Pantalon+", "+tierPantalon;
        description += "\n" + Calcetines;
        description += "\n" + Botas;
        description += "\n" + Guantes + ", " + tierGuantes;
        return description;
    }

    /// <summary>
    /// The tier argument is compared with the stored tier minus one. For example, a stored shirt
    /// tier of 3 with bonus 2 makes CheckSame(2, 2, 0) true. Any parte other than 0, 1 or 2 checks
    /// the gloves.
    /// </summary>
    public bool CheckSame(int tier, int bonif, int parte)
    {
        if (parte == 0)
        {
            return tier == (tierCamiseta - 1) && bonif == bonifCamiseta;
        }
        else if (parte == 1)
        {
            return tier == (tierPantalon - 1) && bonif == bonifPantalon;
        }
        else if (parte == 2)
        {
            return tier == (tierBotas - 1) && bonif == bonifBotas;
        }
        else
        {
            return tier == (tierGuantes - 1) && bonif == bonifGuantes;
        }
    }

    /// <summary>
    /// Replaces the shirt path, tier and bonus together; calculate false leaves the cached total
    /// for a later CalculateBonus.
    /// </summary>
    internal void SetCamiseta(string camisetaActual, int tierCamisetaActual, int bonifCamisetaActual, bool calculate=true)
    {
        Camiseta = camisetaActual;
        tierCamiseta = tierCamisetaActual;
        bonifCamiseta = bonifCamisetaActual;
        if (calculate)
        {
            CalculateBonus();
        }
    }
    internal void SetPantalon(string pantalonActual, int tierPantalonActual, int bonifPantalonActual, bool calculate = true)
    {
        Pantalon = pantalonActual;
        tierPantalon = tierPantalonActual;
        bonifPantalon = bonifPantalonActual;
        if (calculate)
        {
            CalculateBonus();
        }
    }
    internal void SetGuantes(string guantesActual, int tierGuantesActual, int bonifGuantesActual, bool calculate = true)
    {
        Guantes = guantesActual;
        tierGuantes = tierGuantesActual;
        bonifGuantes = bonifGuantesActual;
        if (calculate)
        {
            CalculateBonus();
        }
    }
    /// <summary>
    /// Socks change only together with the boots and carry no tier or bonus of their own.
    /// </summary>
    internal void SetBotas(string botasName, string calcetinesName, int tierBotas, int bonifBotas, bool calculate = true)
    {
        Botas = botasName;
        Calcetines = calcetinesName; 
        this.tierBotas = tierBotas; 
        this.bonifBotas=bonifBotas;
        if (calculate)
        {
            CalculateBonus();
        }
    }

    /// <summary>
    /// The skin index is kept apart from the parts and does not affect the bonus.
    /// </summary>
    internal void SetSkin(int skin)
    {
        this.currentSkin = skin;
    }

    /// <summary>
    /// Changes only tier and bonus, leaving the path and the cached total as they are; a parte
    /// outside 0 to 3 is ignored.
    /// </summary>
    internal void SetParte(int tier, int bonif,int parte)
    {
        if (parte == 0)
        {
            tierCamiseta = tier; bonifCamiseta = bonif;
        }
        else if (parte == 1)
        {
            tierPantalon = tier; bonifPantalon = bonif;
        }
        else if (parte == 2)
        {
            tierBotas = tier; bonifBotas = bonif;
        }
        else if (parte == 3)
        {
            tierGuantes = tier; bonifGuantes = bonif;
        }
    }

    public BonificacionesDeTier GetCurrentBonification()
    {
        return currentBonus;
    }
    public string GetCamiseta()
    {
        return Camiseta;
    }

    public string GetPantalones()
    {
        return Pantalon;
    }

    public string GetCalcetines()
    {
        return Calcetines;
    }

    public string GetBotas()
    {
        return Botas;
    }

    public string GetGuantes()
    {
        return Guantes;
    }
    /// <summary>
    /// Drops the last six characters of the shirt path and appends "Prop"; the default
    /// "Bronce/crimson/crimsonTshirt" gives "Bronce/crimson/crimsonProp". A path shorter than six
    /// characters makes Substring throw. GetBall follows the same rule with "Ball".
    /// </summary>
    public string GetProp()
    {
        return Camiseta.Substring(0, Camiseta.Length - 6) + "Prop";
    }
    public string GetBall()
    {
        return Camiseta.Substring(0, Camiseta.Length - 6) + "Ball";
    }

    public int GetTierCamiseta()
    {
        return tierCamiseta;
    }

    public int GetTierPantalones()
    {
        return tierPantalon;
    }

    public int GetTierGuantes()
    {
        return tierGuantes;
    }

    public int GetTierBotas()
    {
        return tierBotas;
    }

    public int GetBonusCamiseta()
    {
        return bonifCamiseta;
    }

    public int GetBonusPantalon()
    {
        return bonifPantalon;
    }

    public int GetBonusGuantes()
    {
        return bonifGuantes;
    }

    public int GetBonusBotas()
    {
        return bonifBotas;
    }

    public int GetSkin()
    {
        return currentSkin;
    }

    /// <summary>
    /// True only when all four tiered parts are at tier 4 or above; socks are not considered.
    /// </summary>
    internal bool IsLegendary()
    {
        bool legendary = false;

        if(GetTierBotas()>=4 && GetTierCamiseta()>=4 && GetTierGuantes()>=4 && GetTierPantalones()>=4)
        {
            legendary = true;
        }
        return legendary;
    }

    /// <summary>
    /// Compares the second slash-separated segment of the shirt, shorts, gloves and boots paths;
    /// socks are not compared. A path without a '/' makes the index throw.
    /// </summary>
    internal bool IsSameSet()
    {
        bool sameSet = false;
        string nameSet = Camiseta.Split('/')[1];

        if(nameSet==Pantalon.Split('/')[1] && nameSet==Guantes.Split('/')[1] && nameSet == Botas.Split('/')[1])
        {
            sameSet = true;
        }

        return sameSet;
    }

    /// <summary>
    /// Depends only on the shirt tier, the same threshold of 4 that IsLegendary applies to each
    /// part.
    /// </summary>
    internal bool HasProp()
    {
        return GetTierCamiseta() >= 4;
    }
}
