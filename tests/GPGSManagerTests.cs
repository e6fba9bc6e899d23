/*
 * Drives sign-in, the profile picture and sign-out through GPGSManager against the stub platform.
 * GPGS_PLAYER chooses whether the device has an account, and the saved GPGSLogged flag records the
 * outcome.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class GPGSManagerTests : WorldTest
{
    [Fact]
    public void LoginSignsInDownloadsThePictureAndLogOutSignsOut()
    {
        string picture = Path.GetTempFileName();
        Environment.SetEnvironmentVariable("GPGS_PLAYER", "Ana");
        // The stub WWW reads only local files, so pointing at an existing temp file lets the
        // picture download succeed.
        Environment.SetEnvironmentVariable("GPGS_PICTURE", "file://" + picture);
        Start("Home");
        List<bool> logins = new List<bool>();
        GPGSManager.onGPGSLogin = logins.Add;
        bool downloaded = false;
        GPGSManager.onPictureDownloaded = () => downloaded = true;
        GPGSManager gpgs = GPGSManager.Instance;
        Assert.False(gpgs.IsUserLogged());

        gpgs.Login();
        // Two frames run before the checks, giving the picture download time to finish and fire
        // onPictureDownloaded.
        Engine.RunFrames(2);
        Assert.True(gpgs.IsUserLogged());
        Assert.Equal(1, PlayerPrefs.GetInt("GPGSLogged"));
        Assert.Equal("Ana", gpgs.GetName());
        Assert.True(downloaded && gpgs.GetProfilePic() != null);

        gpgs.Login();
        gpgs.LogOut();
        // Three reports are expected: true from the first sign-in, then false from the repeated
        // Login and false from LogOut.
        Assert.Equal(new[] { true, false, false }, logins);
        Assert.False(gpgs.IsUserLogged());
        Assert.Equal(0, PlayerPrefs.GetInt("GPGSLogged"));
        File.Delete(picture);
    }

    [Fact]
    public void LoginWithoutAnAccountFails()
    {
        Start("Home");
        bool? result = null;
        GPGSManager.onGPGSLogin = success => result = success;

        GPGSManager.Instance.Login();

        Assert.False(result);
        Assert.False(GPGSManager.Instance.IsUserLogged());
        // The -1 default tells a missing key apart from a stored 0, so this proves a failed
        // sign-in writes 0.
        Assert.Equal(0, PlayerPrefs.GetInt("GPGSLogged", -1));
    }

    [Fact]
    public void StartSignsInAfterASavedSuccessfulSignIn()
    {
        Environment.SetEnvironmentVariable("GPGS_PLAYER", "Ana");
        // With the saved flag at 1, starting the scene signs in without any call to Login.
        PlayerPrefs.SetInt("GPGSLogged", 1);

        Start("Home");

        Assert.True(GPGSManager.Instance.IsUserLogged());
    }
}
