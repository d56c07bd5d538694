using System.Collections.Generic;

namespace PGXamarinBaseToolbarSkin2
{
    /// <summary>
    /// Настройки оболочки панели инструментов.
    /// </summary>
    public class SToolbarSkinSettings
    {
        /// <summary>
        /// Настройки кнопок.
        /// </summary>
        public List<SToolbarButtonSkinSettings> ButtonSkinSettings;

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        public SToolbarSkinSettings()
        {
            // Starts empty, so a new instance supports no button positions until entries are
            // added.
            ButtonSkinSettings = new List<SToolbarButtonSkinSettings>();
        }
    }
}
