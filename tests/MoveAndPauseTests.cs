/*
 * Covers MoveObjectTo flights toward the bottom bar, their animation and flag handling, and the
 * pause toggle. Stub time advances 1/60 s per frame, so frame counts stand for durations.
 */
using UnityEngine;
using Xunit;

public class MoveAndPauseTests : WorldTest
{
    [Fact]
    public void BagAndGloveReachTheirPlacesThenGoAndClearTheFlags()
    {
        // The two static flags are set before Start and the selector's flag right after, so the
        // test can see the flight clear all three.
        BotBarControl.animationPlaying = true;
        LevelSelectUIController.animationPlaying = true;
        Start("Home");
        LevelSelectorUI selector = Find<LevelSelectorUI>("LevelSelector");
        selector.animationPlaying = true;
        GameObject bolsa = Engine.FindAny("Bolsa");
        Transform bolsaTransform = bolsa.transform;

        // After 30 frames the bag is still flying. By 70 frames it and the glove are destroyed,
        // and the destroyed objects compare equal to null.
        Engine.RunFrames(30);
        Assert.True(bolsa != null && BotBarControl.animationPlaying && selector.animationPlaying);
        Engine.RunFrames(40);

        Assert.True(bolsa == null && Engine.FindAny("Guante") == null);
        // The transform kept from before destruction still holds the bag's last position, which
        // must equal BotBar's.
        Assert.Equal(Engine.FindAny("BotBar").transform.position, bolsaTransform.position);
        Assert.False(BotBarControl.animationPlaying || LevelSelectUIController.animationPlaying || selector.animationPlaying);
    }

    [Fact]
    public void WithDestroyOffItStaysAndPlaysItsAnimation()
    {
        Start("Home");
        GameObject moneda = new GameObject("Moneda");
        // The object stays inactive while destroy, speed and Destination are set, so all three are
        // in place when it activates.
        moneda.SetActive(false);
        MoveObjectTo move = moneda.AddComponent<MoveObjectTo>();
        Animation animacion = moneda.AddComponent<Animation>();
        move.destroy = false;
        move.speed = 4;
        move.Destination = Engine.FindAny("BotBar");
        moneda.SetActive(true);

        Engine.RunFrames(20);

        // The stub animation lasts 0.5 s, which is 30 frames, so isPlaying at frame 20 shows it
        // started on arrival.
        Assert.True(moneda != null && animacion.isPlaying);
        Assert.Equal(move.Destination.transform.position, moneda.transform.position);
    }

    [Fact]
    public void AGrowingBagStillFliesWhenTheTrainingAnimationHasAlreadyEnded()
    {
        Start("Home");
        // Sixty frames (1 s) outlast the 0.5 s clip, so the training animation has ended before
        // the bag is created.
        new GameObject("Entrenamiento").AddComponent<Animation>().Play();
        Engine.RunFrames(60);
        GameObject bolsa = new GameObject("BolsaEntrenamiento");
        MoveObjectTo move = bolsa.AddComponent<MoveObjectTo>();
        move.scaleAndShrink = true;
        move.speed = 2;
        move.SetDestination(Engine.FindAny("BotBar"));

        Engine.RunFrames(300);

        Assert.True(bolsa == null);
    }

    [Fact]
    public void PauseTogglesTimeScaleAndItsImage()
    {
        Start("Home");
        pauseScript pausa = Find<pauseScript>("Pausa");
        GameObject imagen = Engine.FindAny("ImagenPausa");
        Assert.False(imagen.activeSelf);

        pausa.pause();
        // The first pause sets timeScale to 0 and shows the image; the second restores 1 and hides
        // it.
        Assert.True(Time.timeScale == 0 && imagen.activeSelf);
        pausa.pause();
        Assert.True(Time.timeScale == 1 && !imagen.activeSelf);
    }
}
