/*
 * Holds only a border width for the background.
 */
namespace PGPortableUISettingsProvider2
{
    public class SBackgroundSkinSizes
    {
        public double BorderWidth;
    }
}
