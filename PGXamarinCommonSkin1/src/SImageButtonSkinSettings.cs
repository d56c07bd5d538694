/*
 * Holds the skin settings for an image button: a color set for each button state, plus the icon
 * type and icon size.
 */
using AIPortableService2;
using PGPortableUISettingsProvider2;
using System.Collections.Generic;

namespace PGXamarinCommonSkin1
{
    #region SImageButtonSkinSettings

    public class SImageButtonSkinSettings
    {
        public Dictionary<ButtonStatesEnum, SColorSettings> Colors;

        public IconTypesEnum IconType;
        public SSize IconSize;
    }

    #endregion SImageButtonSkinSettings
}
