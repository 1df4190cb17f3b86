// Stand-in for the Google Mobile Ads plug-in: no ad is served; a banner is recorded as shown from LoadAd
// until Destroy.
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public class AdRequest { }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Bottom }

    public class BannerView
    {
        public static readonly List<BannerView> Shown = new List<BannerView>();

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        public void LoadAd(AdRequest request) => Shown.Add(this);
        public void Destroy() => Shown.Remove(this);
    }
}
