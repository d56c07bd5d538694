/*
 * Holds the per-button skin settings list, created empty; CToolbarSkinManager reads entries by
 * list index.
 */
using AIPortableService2;
using System.Collections.Generic;
using XAButton1;

namespace PGXamarinBaseToolbarSkin3
{
  public class SToolbarSkinSettings
  {
    public List<SToolbarButtonSkinSettings> ButtonSkinSettings;

    public SToolbarSkinSettings()
    {
      ButtonSkinSettings = new List<SToolbarButtonSkinSettings>();
    }
  }
}
