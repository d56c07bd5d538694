using System;
using System.Collections.Generic;

using AIPortableService2;

namespace PGPortableUISettingsProvider2
{
    /// <summary>
    /// Цвета графического оформления графика (вспомогательный класс).
    /// </summary>
    public class SGraphColors
    {
        /// <summary>
        /// Цвет фона.
        /// </summary>
        /// <remarks>Значение UInt32 или Null.</remarks>
        public Nullable<uint> Background;

        /// <summary>
        /// Цвет подписей элементов графика.
        /// </summary>
        public SColorSettings LegendTextColors;

        /// <summary>
        /// Цвет указателей на шкале Y.
        /// </summary>
        public SColorSettings NumberColors;

        /// <summary>
        /// Цвета разделительных линий.
        /// </summary>
        public SSeparatorColors SeparatorColors;

        /// <summary>
        /// Цвет элементов графика.
        /// </summary>
        public List<SColorSettings> GraphColors;

        /// <summary>
        /// Цвет индикации пустого графика.
        /// </summary>
        public SColorSettings NoGraphColors;

        /// <summary>
        /// Инициализация без параметров.
        /// </summary>
        public SGraphColors()
        {
            // Background is left null to mean no background colour; every other member is created
            // so it is never null.
            LegendTextColors = new SColorSettings();
            NumberColors = new SColorSettings();
            // The list starts empty; GraphColorsGet puts a new list in its place.
            GraphColors = new List<SColorSettings>();
            SeparatorColors = new SSeparatorColors();
            NoGraphColors = new SColorSettings();
        }
    }
}
