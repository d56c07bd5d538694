using AIPortableService2;

namespace PGPortableUISettingsProvider2
{
    /// <summary>
    /// Цвета страницы кабинета (вспомогательный класс).
    /// </summary>
    public class SCabinetPageColors
    {
        /// <summary>
        /// Цвета разделительной линии.
        /// </summary>
        public SColorSettings SeparatorColorSettings;

        /// <summary>
        /// Цвета строки о пробной версии.
        /// </summary>
        public SColorSettings Line1ColorSettings; // "Пробная версия"

        /// <summary>
        /// Цвета строки состояния средства приобретения.
        /// </summary>
        public SColorSettings Line2ColorSettings; // "Курс оплачен, доступен до ..."

        /// <summary>
        /// Инициализация без параметров.
        /// </summary>
        public SCabinetPageColors()
        {
            // All three members are created here so callers can set their colours straight away
            // without checking for null.
            SeparatorColorSettings = new SColorSettings();
            Line1ColorSettings = new SColorSettings();
            Line2ColorSettings = new SColorSettings();
        }
    }
}
