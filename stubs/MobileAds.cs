// Stand-in for Google Mobile Ads, which is not rebuilt: an ad network with no real ads. Its events
// come on a later frame than the call, as over a network; a load fails while
// Application.internetReachability is NotReachable.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize { Width = 320, Height = 50 };
        public int Width, Height;
    }

    public enum AdPosition
    {
        Bottom
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class Reward : EventArgs
    {
    }

    /// <summary>
    /// What the stand-in's ads share: loading, and events that stop once the ad is destroyed.
    /// </summary>
    public abstract class AdBase
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;
        protected bool loaded;
        private bool destroyed;

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Destroy()
        {
            destroyed = true;
            loaded = false;
        }

        protected void Load()
        {
            Later(() =>
            {
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No network" });
                }
                else
                {
                    loaded = true;
                    OnAdLoaded?.Invoke(this, EventArgs.Empty);
                }
            });
        }

        /// <summary>
        /// A shown ad is used up; Show on an ad that is not loaded does nothing.
        /// </summary>
        protected bool UseUp(string what)
        {
            if (!loaded)
            {
                return false;
            }
            loaded = false;
            Debug.Log("Ads: " + what + " shown");
            return true;
        }

        protected void Later(Action action)
        {
            Engine.Later(() =>
            {
                if (!destroyed)
                {
                    action();
                }
            });
        }

        protected void Close()
        {
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class InterstitialAd : AdBase
    {
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            Load();
        }

        /// <summary>
        /// The ad opens, then the person closes it.
        /// </summary>
        public void Show()
        {
            if (UseUp("interstitial"))
            {
                Later(() =>
                {
                    OnAdOpening?.Invoke(this, EventArgs.Empty);
                    Later(Close);
                });
            }
        }
    }

    public class RewardBasedVideoAd : AdBase
    {
        internal static RewardBasedVideoAd instance;

        /// <summary>
        /// Stand-in switch that only tests set: the person closes each video before its reward.
        /// </summary>
        public static bool closeEarly;

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public static RewardBasedVideoAd Instance
        {
            get { return instance ?? (instance = new RewardBasedVideoAd()); }
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            Load();
        }

        /// <summary>
        /// The video starts, rewards the person unless closed early, then closes.
        /// </summary>
        public void Show()
        {
            if (UseUp("rewarded video"))
            {
                Later(() =>
                {
                    OnAdStarted?.Invoke(this, EventArgs.Empty);
                    Later(() =>
                    {
                        if (!closeEarly)
                        {
                            OnAdRewarded?.Invoke(this, new Reward());
                        }
                        Later(Close);
                    });
                });
            }
        }
    }

    public class BannerView : AdBase
    {
        /// <summary>
        /// The stand-in screen's density: pixels per density-independent pixel.
        /// </summary>
        private const float density = 3;
        private readonly AdSize size;
        public event EventHandler<EventArgs> OnAdOpening;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            size = adSize;
        }

        public void LoadAd(AdRequest request)
        {
            Load();
        }

        public void Show()
        {
            if (loaded)
            {
                Debug.Log("Ads: banner shown");
            }
        }

        public void Hide()
        {
            Debug.Log("Ads: banner hidden");
        }

        public float GetHeightInPixels()
        {
            return size.Height * density;
        }

        public float GetWidthInPixels()
        {
            return size.Width * density;
        }
    }
}
