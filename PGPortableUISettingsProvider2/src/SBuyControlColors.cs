using System;
using System.Collections.Generic;

using AIPortableService2;
using AIPortableApplicationService1;

namespace PGPortableUISettingsProvider2
{
    /// <summary>
    /// Цвета кнопок (вспомогательный класс).
    /// </summary>
    public class SBuyControlColors
    {
        /// <summary>
        /// Фон.
        /// </summary>
        /// <remarks>Значение UInt32 или null.</remarks>
        public Dictionary<ButtonStatesEnum, Nullable<uint>> Background;

        /// <summary>
        /// Цвета тектовой подписи.
        /// </summary>
        public Dictionary<ButtonStatesEnum, SColorSettings> Caption;

        /// <summary>
        /// Цвета индикации скидки.
        /// </summary>
        public SColorSettings DiscountColors;

        /// <summary>
        /// Инициализация без параметров.
        /// </summary>
        public SBuyControlColors()
        {
            // Each dictionary starts with a key for every button state, so the indexer setters in
            // CColorProvider work and lookups by state do not throw.
            Background = new Dictionary<ButtonStatesEnum, Nullable<uint>>();
            Caption = new Dictionary<ButtonStatesEnum, SColorSettings>();
            DiscountColors = new SColorSettings();

            foreach (ButtonStatesEnum LButtonState in Enum.GetValues(typeof(ButtonStatesEnum)))
            {
                // A null background means no background colour has been set for that state.
                Background[LButtonState] = default;
                // Each state gets its own SColorSettings instance, so changing the caption colours
                // for one state does not affect the others.
                Caption[LButtonState] = new SColorSettings();
            }
        }
    }
}
