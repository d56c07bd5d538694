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
        RewardAd,

        // The pages' names. Every page narrows its content column in the mode with reward videos
        // and the internal currency (toolbar with currency and reward video, lessons bought with
        // currency, lesson list first); a banner is shown with the tasks only.
        ApplicationPay = RewardAd,
        DESKTOP = RewardAd,
        No = RewardAd,
        Ad = RewardAd,
        VERTICAL = RewardAd,
        Everywhere = RewardAd,
        Advertising = RewardAd,
        AdAndAnnoyingDialogs = RewardAd,
        TWScreenFreeVersion = RewardAd,
        WithTasksOnly = BannerAd
    }
}
