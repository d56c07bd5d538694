using System.Collections.Generic;

namespace PGXamarinBaseToolbarSkin4
{
    /// <summary>
    /// Настройки панели кнопок.
    /// </summary>
    public class SToolbarSkinSettings
    {
        /// <summary>
        /// Настройки кнопок.
        /// </summary>
        public List<SToolbarButtonSkinSettings> ButtonSkinSettings;

        /// <summary>
        /// Конструктор структуры.
        /// </summary>
        public SToolbarSkinSettings()
        {
            // The list starts empty; its order must match the order of the toolbar's buttons,
            // because layout looks settings up by the same index.
            ButtonSkinSettings = new List<SToolbarButtonSkinSettings>();
        }
    }
}
