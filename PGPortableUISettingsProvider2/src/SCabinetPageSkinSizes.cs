/*
 * Cabinet page sizes: navigator, separator, user name and user info layout plus an icon size.
 */
using AIPortableService2;

namespace PGPortableUISettingsProvider2
{
    public class SCabinetPageSkinSizes : SPageSkinSizes
    {
        public SControlOffsets NavigatorOffsets;
        public SControlOffsets SeparatorOffsets;
        public SControlOffsets UserNameOffsets;

        public double SeparatorHeight;
        public double UserInfoHeight;
        public double Line1TopMargin;
        public double LinesOffset;
        public double ImageToTextOffset;

        public SSize IconSize;
    }
}
