using AIPortableService2;

namespace PGPortableUISettingsProvider2
{
    /// <summary>
    /// Цвета графического оформления общей страницы (вспомогательный класс).
    /// </summary>
    public class SAuthenticationPageColors
    {
        /// <summary>
        /// Цвет индикатора процесса.
        /// </summary>
        public uint ProgressRing;

        /// <summary>
        /// Цвета информационного блока.
        /// </summary>
        public SColorSettings InfoItemCaption;

        /// <summary>
        /// Инициализация без параметров.
        /// </summary>
        public SAuthenticationPageColors()
        {
            // ProgressRing is a value type and needs no allocation; only the reference member is
            // created, so it is never null.
            InfoItemCaption = new SColorSettings();
        }
    }
}
