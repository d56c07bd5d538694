/*
 * Carries the ad unit ID and the height for an ad banner.
 */
namespace GarviViaCommonLogicDecl1
{
    public class SAdBannerSkinSettings
    {
        public string AdUnitID;

        public int AdBannerHeight;
    }
}
