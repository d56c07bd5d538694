/*
 * Shared button heights, widths and offsets for the speak and next buttons.
 */
using AIPortableService2;

namespace PGPortableUISettingsProvider2
{
    public class SCommonSkinSizes
    {
        public double ButtonsHeight;
        public double ButtonsMaxWidth;
        public double ButtonsSeparatorWidth;
        public SControlOffsets SpeakButtonOffset;
        public SControlOffsets NextButtonOffset;
    }
}
