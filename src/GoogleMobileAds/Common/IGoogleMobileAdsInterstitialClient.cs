namespace GoogleMobileAds.Common
{
  using GoogleMobileAds.Api;

  // Define a C# interface defining the GoogleMobileAds interstitial API.
  internal interface IGoogleMobileAdsInterstitialClient
  {
    /// <summary>
    /// Create the interstitial first; check IsLoaded before ShowInterstitial.
    /// </summary>
    void CreateInterstitialAd(string adUnitId);

    void LoadAd(AdRequest request);

    bool IsLoaded();

    void ShowInterstitial();

    void DestroyInterstitial();
  }
}
