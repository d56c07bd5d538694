/*
 * Holds two line fonts for a cabinet page, each a separate instance made by the constructor.
 */
using AIPortableService2;
using Xamarin.Forms;

namespace PGPortableUISettingsProvider2
{
    public class SCabinetPageFonts
    {
        public SFontSettings Line1Font;
        public SFontSettings Line2Font;

        public SCabinetPageFonts()
        {
            Line1Font = new SFontSettings();
            Line2Font = new SFontSettings();
        }
    }
}
