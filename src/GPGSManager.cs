/*
 * Wraps Google Play Games sign-in in a singleton that persists across scenes. Awake keeps the
 * first instance, configures and activates the Play Games platform with a profile scope, and
 * destroys any later copies. Start signs in again automatically if a PlayerPrefs flag records an
 * earlier successful login. Login, LogOut and the sign-in callback keep the logged field and that
 * flag in step, then raise onGPGSLogin. A successful sign-in also starts a coroutine that
 * downloads the avatar and raises onPictureDownloaded.
 */
using System.Collections;
using UnityEngine.SocialPlatforms;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class GPGSManager : MonoBehaviour
{
    /// <summary>
    /// Set only by the first Awake, so Instance is null until that Awake has run.
    /// </summary>
    static GPGSManager instance;
    public static GPGSManager Instance { get { return instance; } }


    public static System.Action<bool> onGPGSLogin;
    public static System.Action onPictureDownloaded;

    bool _isUserLogged;

    Texture2D profilePic = null;

    private void Awake()
    {
        if (Instance == null)
        {
            _isUserLogged = false;

            //if not, set instance to this
            instance = this;
            //And prevent it from being destroyed on scene load
            DontDestroyOnLoad(gameObject);

            PlayGamesPlatform.DebugLogEnabled = true;

            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
                 .AddOauthScope("profile")
                 .Build();

            // InitializeInstance comes before Activate so the activated platform uses this
            // configuration.
            PlayGamesPlatform.InitializeInstance(config);
            PlayGamesPlatform.Activate();
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
            return;
        }
    }

    private void Start()
    {
        if (PlayerPrefs.HasKey("GPGSLogged") && PlayerPrefs.GetInt("GPGSLogged") == 1)
        {
            Login();
        }
    }

    public void Login()
    {
        // Listeners get false both here and on a failed sign-in, so false alone doesn't mean
        // authentication failed.
        if (_isUserLogged)
        {
            Debug.LogError("User is already Logged!");

            if (onGPGSLogin != null)
            {
                onGPGSLogin(false);
            }

            return;
        }

        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                _isUserLogged = true;
                // profilePic stays null until this download completes.
                StartCoroutine(StartPictureDownload());

                // Storing 1 makes Start sign in automatically on the next launch.
                PlayerPrefs.SetInt("GPGSLogged", 1);
            }
            else
            {
                _isUserLogged = false;
                PlayerPrefs.SetInt("GPGSLogged", 0);
            }

            if (onGPGSLogin != null)
            {
                onGPGSLogin(success);
            }
        });
    }

    public bool IsUserLogged()
    {
        return _isUserLogged;
    }

    public string GetServerAuthCode()
    {
        return PlayGamesPlatform.Instance.GetServerAuthCode();
    }

    public string GetName()
    {
        return PlayGamesPlatform.Instance.GetUserDisplayName();
    }

    public string GetAvatarURL()
    {
        return PlayGamesPlatform.Instance.GetUserImageUrl();
    }

    internal void LogOut()
    {
        PlayGamesPlatform.Instance.SignOut();

        _isUserLogged = false;
        PlayerPrefs.SetInt("GPGSLogged", 0);

        if (onGPGSLogin != null)
        {
            onGPGSLogin(false);
        }
    }

    IEnumerator StartPictureDownload()
    {
        // Start a download of the given URL
        WWW www = new WWW(PlayGamesPlatform.Instance.GetUserImageUrl());

        // Wait until the download is done
        yield return www;

        // onPictureDownloaded fires even when no texture arrived, so handlers should check
        // GetProfilePic for null.
        if (www.texture != null)
        {
            profilePic = www.texture;
        }
        else
        {
            profilePic = null;
        }

        if (onPictureDownloaded != null)
        {
            onPictureDownloaded();
        }
    }

    internal Texture2D GetProfilePic()
    {
        return this.profilePic;
    }

    private void OnPlayFabLogin(bool success)
    {
        // Signs out only when a failure arrives while signed in; a failure while signed out is
        // ignored.
        if (!success && _isUserLogged)
        {
            LogOut();
        }
    }
}
