// Stand-in for the Google Mobile Ads (AdMob) plugin. No ad is fetched or shown: an interstitial
// counts as loaded after LoadAd unless noFill is set, and showing or hiding writes a line.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public bool childDirected { get; private set; }
        public List<string> keywords { get; } = new List<string>();

        public class Builder
        {
            readonly AdRequest request = new AdRequest();
            public Builder TagForChildDirectedTreatment(bool value) { request.childDirected = value; return this; }
            public Builder AddKeyword(string keyword) { request.keywords.Add(keyword); return this; }
            public AdRequest Build() => request;
        }
    }

    public class BannerView
    {
        readonly string id;
        readonly AdPosition position;
        public BannerView(string adUnitId, AdSize size, AdPosition position) { id = adUnitId; this.position = position; }
        public void LoadAd(AdRequest request) { }
        public void Show() => Console.WriteLine("banner shown: " + id + " at " + position);
        public void Hide() => Console.WriteLine("banner hidden: " + id);
        public void Destroy() => Console.WriteLine("banner destroyed: " + id);
    }

    public class InterstitialAd
    {
        /// <summary>When set, no interstitial loads: the network has no ad to fill the request.</summary>
        public static bool noFill { get; set; }

        readonly string id;
        bool loaded;
        public InterstitialAd(string adUnitId) { id = adUnitId; }
        public void LoadAd(AdRequest request) => loaded = !noFill;
        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            Console.WriteLine("interstitial shown: " + id);
            loaded = false;
        }
    }
}
