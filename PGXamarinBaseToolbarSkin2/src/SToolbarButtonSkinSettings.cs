using AIPortableService2;

namespace PGXamarinBaseToolbarSkin2
{
    /// <summary>
    /// Настройки оболочки кнопки панели инструментов.
    /// </summary>
    public class SToolbarButtonSkinSettings
    {
        /// <summary>
        /// Цведовые настройки состояний оболочки кнопки панели инструментов.
        /// </summary>
        public SStateColors Colors;

        /// <summary>
        /// Позиция в панели инструментов.
        /// </summary>
        public long Position;

        /// <summary>
        /// Настройки содержимого оболочки.
        /// </summary>
        public SToolbarButtonSkinContentSettings ContentSettings;

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        public SToolbarButtonSkinSettings()
        {
            // Created here so the image elements and icon size can be filled in without a null
            // check first.
            ContentSettings = new SToolbarButtonSkinContentSettings();
        }
    }
}
