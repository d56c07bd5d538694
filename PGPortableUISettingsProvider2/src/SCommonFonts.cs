/*
 * Holds a single shared buttons font; with no constructor, the field stays null until assigned.
 */
using AIPortableService2;
using Xamarin.Forms;

namespace PGPortableUISettingsProvider2
{
    public class SCommonFonts
    {
        public SFontSettings ButtonsFont;
    }
}
