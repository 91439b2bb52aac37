namespace GoogleMobileAds.Api
{
  /// <summary>
  /// Values used for gender based targeting.
  /// </summary>
  public enum Gender
  {
    /// <summary>
    /// Gender value for ad targeting.
    /// </summary>
    Unknown,
    Male,
    Female
  }
}
