/*
 * Graph layout sizes for legend, number and percent columns, row spacing and separators.
 */
using AIPortableService2;

namespace PGPortableUISettingsProvider2
{
    public class SGraphSizes
    {
        /// <summary>
        /// The only nullable field here, so it can stay unset while the others default to 0.
        /// </summary>
        public double? MaxWidth;
        public SOffset LegendMargins;
        public SSize LegendBar;
        public double NumberWidth;
        public SOffset NumberMargins;
        public double PercentWidth;
        public SOffset PercentMargins;
        public double GraphHeight;
        public double RowDistance;
        public double TopSeparatorHeight;
        public double BottomSeparatorHeight;
    }
}
