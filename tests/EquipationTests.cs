/*
 * Checks the kit's bonus sums, part comparisons and set and prop detection on fresh Equipation
 * objects, with no scene started. Each test builds its own default kit, so no state carries
 * between cases.
 */
using Xunit;

public class EquipationTests
{
    [Fact]
    public void DefaultKitGivesBootsAndGlovesAsParadaAndTheRestAsOro()
    {
        BonificacionesDeTier bonus = new Equipation().GetCurrentBonification();

        Assert.Equal(2, bonus.GetPuntosParada());
        Assert.Equal(2, bonus.GetBonusOro());
    }

    [Fact]
    public void CalculateDifferenceSwapsTheChangedPartAndOnlyAddsAnUnknownOne()
    {
        Equipation kit = new Equipation();

        // All three calls go to the same untouched default kit, so each result is independent of
        // the others. Part 9 is not one of the kit's parts, and the test expects it to yield 2
        // gold and no parry points.
        BonificacionesDeTier botas = kit.CalculateDifference(2, 3, 1);
        BonificacionesDeTier camiseta = kit.CalculateDifference(0, 2, 0);
        BonificacionesDeTier desconocida = kit.CalculateDifference(9, 2, 0);

        Assert.Equal((3, 0), (botas.GetPuntosParada(), botas.GetBonusOro()));
        Assert.Equal((0, 1), (camiseta.GetPuntosParada(), camiseta.GetBonusOro()));
        Assert.Equal((0, 2), (desconocida.GetPuntosParada(), desconocida.GetBonusOro()));
    }

    [Fact]
    public void CheckSameTakesAZeroBasedTierAndAnyOtherParteAsTheGloves()
    {
        Equipation kit = new Equipation();
        // The gloves get 3 and 2. As the test name has it, CheckSame's first argument is a
        // zero-based tier, so the last call's 2 matches the gloves' 3, and parte 7 is not another
        // part, so it is read as the gloves.
        kit.SetGuantes("Bronce/quake/quakeShorts", 3, 2);

        Assert.True(kit.CheckSame(0, 0, 0));
        Assert.False(kit.CheckSame(1, 0, 0));
        Assert.True(kit.CheckSame(2, 2, 7));
    }

    [Fact]
    public void LegendarySameSetAndPropFollowTheParts()
    {
        Equipation kit = new Equipation();
        Assert.True(kit.IsSameSet());
        Assert.False(kit.HasProp());

        // Three Oro kodak parts make a prop path from the set's folder and name. The default
        // gloves still break the set, so the kit is neither legendary nor one set until they
        // change too.
        kit.SetCamiseta("Oro/kodak/kodakTshirt", 4, 0);
        kit.SetPantalon("Oro/kodak/kodakShorts", 4, 0);
        kit.SetBotas("Oro/kodak/kodakShoes", "Oro/kodak/kodakSocks", 4, 0);
        Assert.False(kit.IsLegendary());
        Assert.False(kit.IsSameSet());
        Assert.True(kit.HasProp());
        Assert.Equal("Oro/kodak/kodakProp", kit.GetProp());

        kit.SetGuantes("Oro/kodak/kodakGloves", 4, 0);
        Assert.True(kit.IsLegendary());
        Assert.True(kit.IsSameSet());
    }
}
