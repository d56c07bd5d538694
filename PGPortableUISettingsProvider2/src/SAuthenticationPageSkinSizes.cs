/*
 * Holds the authentication page's navigator, logo and progress ring sizes on top of common page
 * settings.
 */
using AIPortableService2;

namespace PGPortableUISettingsProvider2
{
    public class SAuthenticationPageSkinSizes : SPageSkinSizes
    {
        public SControlOffsets NavigatorOffsets;
        public SOffset NavigatorItemMargins;

        public SSize LogoSize;
        public SSize ProgressRingSize;
        public double ProgressRingToCaptionOffset;
    }
}
