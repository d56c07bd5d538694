/*
 * Holds the exam page's colors as public fields that callers fill in after construction. The
 * constructor gives each of the eleven SStateColors, SSeparatorColors and SColorSettings fields a
 * fresh instance, so callers can set their members directly without creating them first. The eight
 * uint color fields stay at 0 until assigned.
 */
using AIPortableService2;

namespace PGPortableUISettingsProvider2
{
    /// <summary>
    /// Цвета графического оформления общей страницы (вспомогательный класс).
    /// </summary>
    public class SExamPageColors
    {
        public SStateColors ListItem;
        public SStateColors ListItemIcon;
        public SStateColors ListItemCaption;
        public SStateColors ListItemState;
        public SStateColors TopBorder;
        public SStateColors BottomBorder;
        public SSeparatorColors StatisticsBorder;
        public uint FinishedRoundsColor;
        public uint DurationColor;
        public uint EvveVosColor;
        public uint WordErrorsColor;
        public uint GrammaticErrorsColor;
        public uint BadMarkColor;
        public uint GoodMarkColor;
        public uint UndefinedMarkColor;
        public SColorSettings ImageNotYetAvailable;
        public SColorSettings AvailableNotPassed;
        public SColorSettings PassedGood;
        public SColorSettings PassedBad;

        /// <summary>
        /// Инициализация без параметров.
        /// </summary>
        public SExamPageColors()
        {
            // Each field gets its own instance, so changing the colors in ListItem, for example,
            // leaves ListItemIcon untouched.
            ListItem = new SStateColors();
            ListItemIcon = new SStateColors();
            ListItemCaption = new SStateColors();
            ListItemState = new SStateColors();
            TopBorder = new SStateColors();
            BottomBorder = new SStateColors();
            StatisticsBorder = new SSeparatorColors();
            ImageNotYetAvailable = new SColorSettings();
            AvailableNotPassed = new SColorSettings();
            PassedGood = new SColorSettings();
            PassedBad = new SColorSettings();
        }
    }
}
