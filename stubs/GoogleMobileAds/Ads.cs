// Stand-in for the ad network's plug-in (GoogleMobileAds): a load succeeds at once and raises
// AdLoaded; loads, Show, Hide and Destroy print what the player would see; an interstitial's Show
// prints, then raises AdClosed, as a player closing it would. No ad is fetched.
using System;

namespace GoogleMobileAds
{
}

namespace GoogleMobileAds.Api
{
    public enum AdSize { SmartBanner }

    public enum AdPosition { Bottom }

    public class AdRequest
    {
        internal string extras = "";

        public class Builder
        {
            AdRequest request = new AdRequest();

            public Builder AddExtra(string key, string value)
            {
                request.extras += " " + key + "=" + value;
                return this;
            }

            public AdRequest Build()
            {
                return request;
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class BannerView
    {
        string unit;

        public event EventHandler<EventArgs> AdLoaded;
        /// <summary>
        /// This stub never raises AdFailedToLoad, unlike the plug-in, which raises it when a
        /// request fails.
        /// </summary>
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

        /// <summary>
        /// The size and position are ignored in this stub, unlike the plug-in, which sizes and
        /// places the banner by them.
        /// </summary>
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            unit = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("[ads] banner " + unit + " loaded" + request.extras);
            AdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void Show()
        {
            Console.WriteLine("[ads] banner shown");
        }

        public void Hide()
        {
            Console.WriteLine("[ads] banner hidden");
        }

        public void Destroy()
        {
            Console.WriteLine("[ads] banner destroyed");
        }
    }

    public class InterstitialAd
    {
        string unit;
        bool loaded;

        public event EventHandler<EventArgs> AdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
        public event EventHandler<EventArgs> AdClosed;
        public event EventHandler<EventArgs> AdLeftApplication;

        public InterstitialAd(string adUnitId)
        {
            unit = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Console.WriteLine("[ads] interstitial " + unit + " loaded" + request.extras);
            AdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            loaded = false;
            Console.WriteLine("[ads] interstitial shown");
            AdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            loaded = false;
            Console.WriteLine("[ads] interstitial destroyed");
        }
    }
}
