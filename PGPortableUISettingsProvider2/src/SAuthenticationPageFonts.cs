/*
 * Groups three font settings for an authentication page: one for navigator items and two for info
 * item captions and values.
 */
using AIPortableService2;
using Xamarin.Forms;

namespace PGPortableUISettingsProvider2
{
    public class SAuthenticationPageFonts
    {
        public SFontSettings NavigatorItemFont;
        public SFontSettings InfoItemCaptionFont;
        public SFontSettings InfoItemValueFont;

        /// <summary>
        /// Each field gets its own new instance, so none starts null and changing one font does not
        /// touch the others.
        /// </summary>
        public SAuthenticationPageFonts()
        {
            NavigatorItemFont = new SFontSettings();
            InfoItemCaptionFont = new SFontSettings();
            InfoItemValueFont = new SFontSettings();
        }
    }
}
