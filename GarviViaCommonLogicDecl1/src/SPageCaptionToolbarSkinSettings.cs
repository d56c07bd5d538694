/*
 * Holds the buttons of a page caption toolbar. The constructor creates an empty list, so a new
 * toolbar has no buttons instead of a null list.
 */
using System.Collections.Generic;

namespace GarviViaCommonLogicDecl1
{
    public class SPageCaptionToolbarSkinSettings
    {
        public List<SPageCaptionToolbarButtonSkinSettings> Buttons;

        public SPageCaptionToolbarSkinSettings()
        {
            Buttons = new List<SPageCaptionToolbarButtonSkinSettings>();
        }
    }
}
