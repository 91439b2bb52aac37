namespace GoogleMobileAds.Common
{
  // Defines a C# interface providing access to AdMob ad events.
  internal interface IAdListener
  {
    /// <summary>
    /// Each method raises the matching ad event to listeners.
    /// </summary>
    void FireAdLoaded();

    void FireAdFailedToLoad(string message);

    void FireAdOpened();

    void FireAdClosing();

    void FireAdClosed();

    void FireAdLeftApplication();
  }
}
