using AIPortableService2;

namespace PGPortableUISettingsProvider2
{
    /// <summary>
    /// Цвета графического оформления общей страницы (вспомогательный класс).
    /// </summary>
    public class SCommonColors
    {
        /// <summary>
        /// Цвета кнопок.
        /// </summary>
        public SStateColors ButtonsColorSettings;

        /// <summary>
        /// Инициализация без параметров.
        /// </summary>
        public SCommonColors()
        {
            // ButtonsColorSettings is not created here and stays null until a caller assigns it.
            ;
        }
    }
}
