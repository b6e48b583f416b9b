/*
 * A plain stand-in for the Google Mobile Ads SDK's GoogleMobileAds.Api, not that SDK. There is no
 * ad network here: every request loads at once, nothing is drawn, and each ad keeps its state
 * (loaded, shown, destroyed) where a test or the host can read it.
 */
using System;

namespace GoogleMobileAds.Api {

    public enum AdSize { SmartBanner, MediumRectangle }

    public enum AdPosition { Bottom, Center }

    public class AdRequest {
        public class Builder {
            public Builder AddTestDevice(string deviceId) {
                return this;
            }

            public AdRequest Build() {
                return new AdRequest();
            }
        }
    }

    // A loaded banner shows until it is hidden.
    public class BannerView {
        public readonly string AdUnitId;
        public readonly AdSize Size;
        public readonly AdPosition Position;
        public bool Loaded, Shown, Destroyed;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) {
            AdUnitId = adUnitId;
            Size = adSize;
            Position = position;
        }

        public void LoadAd(AdRequest request) {
            Loaded = Shown = !Destroyed;
        }

        public void Show() {
            Shown = Loaded && !Destroyed;
        }

        public void Hide() {
            Shown = false;
        }

        public void Destroy() {
            Destroyed = true;
            Shown = false;
        }
    }

    // The ad has nothing in it, so one that is shown is closed at once.
    public class InterstitialAd {
        public readonly string AdUnitId;
        public bool Loaded, Shown, Destroyed;

#pragma warning disable 67 // nothing here fails to load or leaves the application
        public event EventHandler<EventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore 67
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) {
            AdUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request) {
            Loaded = !Destroyed;
        }

        public bool IsLoaded() {
            return Loaded && !Destroyed;
        }

        public void Show() {
            if (IsLoaded()) {
                Shown = true;
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            }
        }

        public void Destroy() {
            Destroyed = true;
        }
    }
}
