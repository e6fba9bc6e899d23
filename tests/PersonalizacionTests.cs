/*
 * Works the customization screen, covering name and number input, kit and skin stepping, and the
 * exit that saves and loads Home.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PersonalizacionTests : WorldTest
{
    private readonly Personalizacion pantalla;

    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts the scene afresh.
    /// </summary>
    public PersonalizacionTests()
    {
        Start("Personalizacion");
        pantalla = Find<Personalizacion>("Personalizacion");
    }

    private static Equipation Kit { get { return GameManager.Instance.player.GetCurrentEquipation(); } }

    [Fact]
    public void NameNumberAndKitAreSavedAndHomeLoads()
    {
        pantalla.OnNombreChanged("ana");
        pantalla.OnNumeroChanged("7");
        pantalla.OnNextEquipacionButton();
        // The name is shown upper-cased, so "ana" becomes "ANA".
        Assert.Equal("ANA", Find<Text>("Nombre").text);
        Assert.Equal("7", Find<Text>("Dorsal").text);

        pantalla.OnExitbutton();

        Assert.Equal("Home", SceneManager.GetActiveScene().name);
        // A fresh Player loaded from PlayerPrefs proves the exit saved name, number and the kodak
        // kit picked with next.
        Player saved = new Player();
        saved.Load();
        Assert.Equal("ANA", saved.GetName());
        Assert.Equal(7, saved.GetNumber());
        Assert.Equal("Bronce/kodak/kodakTshirt", saved.GetCurrentEquipation().GetCamiseta());
    }

    [Fact]
    public void NamesWithASpaceAndEmptyValuesAreIgnored()
    {
        // A name with a space and empty values are all ignored, so the player keeps an empty name
        // and number 0.
        pantalla.OnNombreChanged("ana maria");
        pantalla.OnNombreChanged("");
        pantalla.OnNumeroChanged("");

        Assert.Equal("", GameManager.Instance.player.GetName());
        Assert.Equal(0, GameManager.Instance.player.GetNumber());
    }

    [Fact]
    public void PreviewKitAndSkinWrapBothWays()
    {
        Assert.Equal("Bronce/crimson/crimsonTshirt", Kit.GetCamiseta());
        // Prev from crimson reaches sailor and next returns to crimson. Skin 0 steps back to 2 and
        // forward again to 0.
        pantalla.OnPrevEquipacionButton();
        Assert.Equal("Bronce/sailor/sailorShoes", Kit.GetBotas());
        pantalla.OnNextEquipacionButton();
        Assert.Equal("Bronce/crimson/crimsonShoes", Kit.GetBotas());

        pantalla.OnPrevPielButton();
        Assert.Equal(2, Kit.GetSkin());
        pantalla.OnNextPielButton();
        Assert.Equal(0, Kit.GetSkin());
    }

    [Fact]
    public void ExitNeedsANameAndANumberAboveZero()
    {
        pantalla.OnNumeroChanged("7");
        // The first exit lacks a name and the second has number 0, so the scene stays and no Name
        // is saved.
        pantalla.OnExitbutton();
        pantalla.OnNombreChanged("ana");
        pantalla.OnNumeroChanged("0");
        pantalla.OnExitbutton();

        Assert.Equal("Personalizacion", SceneManager.GetActiveScene().name);
        Assert.False(UnityEngine.PlayerPrefs.HasKey("Name"));
    }
}
