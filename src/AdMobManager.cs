using UnityEngine;
using GoogleMobileAds.Api;

public class AdMobManager : MonoBehaviour
{
    public string BannerID;
    BannerView Banner;

    // 시작할 때 하단 배너 광고를 띄움
    void Start()
    {
        Banner = new BannerView(BannerID, AdSize.Banner, AdPosition.Bottom);
        Banner.LoadAd(new AdRequest());
    }

    // 앱 종료 전에 배너를 없앰
    public void DestoryBanner()
    {
        Banner.Destroy();
    }
}
