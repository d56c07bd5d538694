/*
 * Holds the state colors, SVG settings and icon size for one button's content.
 */
using AIPortableService2;

namespace PGXamarinBaseToolbarSkin3
{
  public class SToolbarButtonSkinContentSettings
  {
    public SStateColors Colors;
    public SSvgSettings SvgSettings;
    public SSize IconSize;
  }
}
