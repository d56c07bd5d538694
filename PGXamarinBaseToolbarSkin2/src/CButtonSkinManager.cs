namespace PGXamarinBaseToolbarSkin2
{
    /// <summary>
    /// Диспетчер оболочек командных кнопок.
    /// </summary>
    public class CButtonSkinManager : XAButton1.AButtonSkinManager
    {
        //
        // Глобальные переменные класса.
        //

        /// <summary>
        /// Настройки оболочки.
        /// </summary>
        SToolbarButtonSkinSettings mclsSettings;

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        public CButtonSkinManager()
        {
        }

        /// <summary>
        /// Применить настройки.
        /// </summary>
        /// <param name="iSettings">Настройки.
        /// Должны быть задействованы все настройки, исключая оболочку.</param>
        public override void SettingsApply(object iSettings)
        {
            // The cast throws InvalidCastException if the object is not a
            // SToolbarButtonSkinSettings; a null passes and is only detected when a skin is built
            // from it.
            mclsSettings = (SToolbarButtonSkinSettings)iSettings;
        }

        /// <summary>
        /// Получить оболочку командной кнопки.
        /// </summary>
        /// <param name="iContent">Содержимое оболочки.</param>
        /// <returns>Оболочка командной кнопки.</returns>
        public override XAButton1.AButtonSkin ButtonSkinGet(object iContent)
        {
            XAButton1.AButtonSkin result;

            // Every skin shares this one settings object, and the content argument is not used, so
            // each skin starts from ContentSettings in the settings.
            result = new UCButtonSkin(mclsSettings);
            return result;
        }
    }
}
