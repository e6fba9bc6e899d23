/*
 * Opens the bag panel in the Home scene with saved bag counts and checks counts, covers and the
 * purchase panel. It also checks the panel's fly-in and fly-out against the banner. Home sets
 * PlayerPrefs before Start so the scene reads them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PanelAbrirBolsasTests : WorldTest
{
    private PanelAbrirBolsas panel;

    private void Home(int tutorial)
    {
        // With only Bags1=2 and Bags3=1 saved, the four counts read "0", "2", "0", "1", and types
        // with no key show 0.
        PlayerPrefs.SetInt("Bags1", 2);
        PlayerPrefs.SetInt("Bags3", 1);
        PlayerPrefs.SetInt("HomeTutorial", tutorial);
        Start("Home");
        panel = Find<PanelAbrirBolsas>("AbrirBolsas");
        panel.AbrirPanelAbrirBolsas();
    }

    private static string[] Cantidades()
    {
        // Reads the count texts Bolsas0 to Bolsas3 in type order.
        return Enumerable.Range(0, 4).Select(i => Find<Text>("Bolsas" + i).text).ToArray();
    }

    private static bool Activo(string name)
    {
        return Engine.FindAny(name).activeSelf;
    }

    [Fact]
    public void OpeningABagTakesItAndUpdatesItsCount()
    {
        Home(0);
        Assert.Equal(new[] { "0", "2", "0", "1" }, Cantidades());
        Assert.False(Activo("Tapadera0"));
        Assert.True(Find<Button>("Cancelar").interactable);

        // Type 1 drops from 2 to 1, in both its text and PlayerPrefs, and the panel stays open.
        panel.OpenBag(1);

        Assert.Equal(new[] { "0", "1", "0", "1" }, Cantidades());
        Assert.Equal(1, PlayerPrefs.GetInt("Bags1"));
        Assert.True(Activo("PanelBolsas"));
        Assert.False(Activo("CompraBolsas"));
    }

    [Fact]
    public void WithNoBagThePurchasePanelOpens()
    {
        Home(0);

        // Type 0 has no bag, so the purchase panel opens instead and the count stays "0".
        panel.OpenBag(0);

        Assert.True(Activo("CompraBolsas"));
        Assert.Equal("0", Cantidades()[0]);
    }

    [Fact]
    public void InTutorialTwoTheCoversShowAndThePanelClosesAfterABag()
    {
        // Tutorial stage 2 covers all four bags and disables Cancelar. Opening the single type 3
        // bag uses it up and closes the panel.
        Home(2);
        Assert.True(Enumerable.Range(0, 4).All(i => Activo("Tapadera" + i)));
        Assert.False(Find<Button>("Cancelar").interactable);

        panel.OpenBag(3);

        Assert.False(Activo("PanelBolsas"));
        Assert.Equal(0, PlayerPrefs.GetInt("Bags3"));
    }

    [Fact]
    public void ThePanelFliesInHidingTheBannerWhichComesBackAfterItCloses()
    {
        PlayerPrefs.SetInt("HomeTutorial", 0);
        Start("Home");
        MacroAdsManager.Instance.ShowBanner();
        panel = Find<PanelAbrirBolsas>("AbrirBolsas");
        panel.AbrirPanelAbrirBolsas();
        // Opening the panel hides the banner at once. Its scale then grows from below 1 to exactly
        // one within 11 frames.
        Assert.False(MacroAdsManager.Instance.IsBannerOnScreen);
        Engine.RunFrames(1);
        Assert.True(panel.transform.localScale.x < 1);
        Engine.RunFrames(10);
        Assert.Equal(Vector3.one, panel.transform.localScale);
        Assert.Equal(Vector3.zero, panel.transform.position);

        panel.CloseAbrirBolsasPanel();
        Engine.RunFrames(10);
        // Ten frames after closing, the panel is still flying out with the banner hidden. By 40
        // frames it is gone and the banner is back.
        Assert.False(MacroAdsManager.Instance.IsBannerOnScreen);
        Assert.True(Activo("PanelBolsas"));
        Engine.RunFrames(30);
        Assert.True(MacroAdsManager.Instance.IsBannerOnScreen);
        Assert.False(Activo("PanelBolsas"));
    }
}
