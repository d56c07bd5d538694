/*
 * Help page sizes, adding a single content offset.
 */
using AIPortableService2;

namespace PGPortableUISettingsProvider2
{
    public class SHelpPageSkinSizes : SPageSkinSizes
    {
        public SControlOffsets ContentOffsets;
    }
}
