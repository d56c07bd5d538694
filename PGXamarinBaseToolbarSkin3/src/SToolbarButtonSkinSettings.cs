/*
 * Pairs a button position with its content settings; the constructor creates the content settings,
 * so ContentSettings starts non-null.
 */
using AIPortableService2;

namespace PGXamarinBaseToolbarSkin3
{
  public class SToolbarButtonSkinSettings
  {
    public long Position;

    public SToolbarButtonSkinContentSettings ContentSettings;

    public SToolbarButtonSkinSettings()
    {
      ContentSettings = new SToolbarButtonSkinContentSettings();
    }
  }
}
