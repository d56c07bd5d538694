using System.Collections.Generic;
using AIPortableService2;
using PGPortableUISettingsProvider2;

namespace PGXamarinBaseToolbarSkin4
{
    /// <summary>
    /// Настройки содержимого кнопки панели.
    /// </summary>
    public class SToolbarButtonSkinContentSettings
    {
        /// <summary>
        /// Параметры иконки.
        /// </summary>
        public Dictionary<ButtonStatesEnum, SColorSettings> Colors;

        /// <summary>
        /// Параметры svg.
        /// </summary>
        public SSvgSettings SvgSettings;

        /// <summary>
        /// Размер иконки.
        /// </summary>
        public SSize IconSize;

        /// <summary>
        /// Имеет ли заголовок.
        /// </summary>
        public bool HasText;

        /// <summary>
        /// Заголовок кнопки.
        /// </summary>
        public string Text;
    }


    /// <summary>
    /// Настройки кнопки панели.
    /// </summary>
    public class SToolbarButtonSkinSettings
    {
        /// <summary>
        /// Позиция кнопки на панели.
        /// </summary>
        public long Position;

        /// <summary>
        /// Параметры контента.
        /// </summary>
        public SToolbarButtonSkinContentSettings ContentSettings;

        /// <summary>
        /// Код иконки.
        /// </summary>
        public IconTypesEnum IconType;

        /// <summary>
        /// Отступы кнопки.
        /// </summary>
        public SOffset Margins;

        /// <summary>
        /// Размер кнопки.
        /// </summary>
        public SSize Sizes;

        
        /// <summary>
        /// Конструктор структуры.
        /// </summary>
        public SToolbarButtonSkinSettings()
        {
            // The nested objects are created up front, so layout code can read Margins and Sizes
            // without checking for null.
            ContentSettings = new SToolbarButtonSkinContentSettings();
            Margins = new SOffset();
            Sizes = new SSize();
        }
    }
}
