/*
 * Holds one default button font, created in the constructor so it never starts null.
 */
using AIPortableService2;
using Xamarin.Forms;

namespace PGPortableUISettingsProvider2
{
    public class SButtonFonts
    {
        public SFontSettings Default;

        public SButtonFonts()
        {
            Default = new SFontSettings();
        }
    }
}
