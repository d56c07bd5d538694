namespace GarviViaCommonLogicDecl1
{
    /// <summary>
    /// Ad modes; WithoutAd is a separate value from None.
    /// </summary>
    public enum AdModesEnum
    {
        None,
        WithoutAd,
        BannerAd,
        RewardAd
    }
}
