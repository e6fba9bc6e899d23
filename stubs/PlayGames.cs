// Stand-in for Google Play Games sign-in, which is not rebuilt. The device's account comes from
// the environment: GPGS_PLAYER gives its display name (unset or empty: no account, sign-in fails)
// and GPGS_PICTURE its picture's URL.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public Builder AddOauthScope(string scope)
            {
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        internal static PlayGamesPlatform instance;
        public static bool DebugLogEnabled;
        private string player = "";
        private string picture = "";

        public static PlayGamesPlatform Instance
        {
            get { return instance ?? (instance = new PlayGamesPlatform()); }
        }

        public ILocalUser localUser { get { return this; } }

        public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration)
        {
            instance = new PlayGamesPlatform();
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        /// <summary>
        /// Unlike the Play Games plugin, which signs in through Google Play services and reports
        /// later, this stub reads GPGS_PLAYER and calls the callback before Authenticate returns.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            player = Environment.GetEnvironmentVariable("GPGS_PLAYER") ?? "";
            picture = player.Length > 0 ? Environment.GetEnvironmentVariable("GPGS_PICTURE") ?? "" : "";
            if (DebugLogEnabled)
            {
                Debug.Log(player.Length > 0 ? "Play Games: signed in as " + player : "Play Games: no account on this device");
            }
            callback(player.Length > 0);
        }

        public string GetUserDisplayName()
        {
            return player;
        }

        public string GetUserImageUrl()
        {
            return picture;
        }

        /// <summary>
        /// A fresh one-time code while signed in.
        /// </summary>
        public string GetServerAuthCode()
        {
            return player.Length > 0 ? Guid.NewGuid().ToString("N") : "";
        }

        public void SignOut()
        {
            player = "";
            picture = "";
        }
    }
}
