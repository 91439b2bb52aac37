namespace GoogleMobileAds.Common
{
  using GoogleMobileAds.Api;

  // Define a C# interface defining the GoogleMobileAds banner API.
  internal interface IGoogleMobileAdsBannerClient
  {
    /// <summary>
    /// A banner view must be created before ads are loaded, shown or hidden.
    /// </summary>
    void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

    void LoadAd(AdRequest request);

    void ShowBannerView();

    void HideBannerView();

    void DestroyBannerView();
  }
}
