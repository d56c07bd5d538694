/*
 * Plain data holder for how one navigator indicator looks: whether an icon, text, border or arc is
 * shown, the icon source, size or text, the caption, the state and the arc sector.
 */
using AIPortableService2;
using GarviViaCommonLogicDecl1;

namespace PGXamarinNavigatorIndicatorSkin1
{
    public class SNavigatorIndicatorSkinSettings
    {
        public bool HasIcon;
        public SSvgSettings IconSettings;
        public SSize? IconSize;
        public bool IconAsText;
        public string IconText;
        public NavigatorItemStatesEnum IndicatorState;
        public bool UseAlternativeAppearance;
        public bool HasText;
        public string Text;
        public bool HasBorder;
        public bool HasArc;
        public double Sector;
    }
}
