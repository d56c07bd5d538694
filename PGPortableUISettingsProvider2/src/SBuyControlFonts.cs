/*
 * Holds the caption font and the promo discount font for a buy control, both created in the
 * constructor rather than left null.
 */
using AIPortableService2;

namespace PGPortableUISettingsProvider2
{
    public class SBuyControlFonts
    {
        public SFontSettings CaptionFont;
        public SFontSettings PromoActionDiscount;

        public SBuyControlFonts()
        {
            CaptionFont = new SFontSettings();
            PromoActionDiscount = new SFontSettings();
        }
    }
}
