// Plain stand-in for the Google Mobile Ads plug-in: there is no ad network here, so a load completes
// as the next frame begins and a shown ad is printed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public enum AdSize { Banner }

    public enum AdPosition { Top }

    public class InterstitialAd
    {
        private readonly string adUnitId;

        public event EventHandler<EventArgs> OnAdLoaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            PlayerLoop.Later += () => this.OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void Show() => Console.WriteLine("Interstitial shown: " + this.adUnitId);
    }

    public class BannerView
    {
        private readonly string banner;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            this.banner = $"{size} at {position}, {adUnitId}";
        }

        public void LoadAd(AdRequest request) => Console.WriteLine("Banner shown: " + this.banner);
    }
}
