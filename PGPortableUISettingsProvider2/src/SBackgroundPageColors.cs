using AIPortableService2;

namespace PGPortableUISettingsProvider2
{
    /// <summary>
    /// Цвета фона страниц (вспомогательный класс).
    /// </summary>
    public class SBackgroundPageColors
    {
        /// <summary>
        /// Цвет фона.
        /// </summary>
        public uint Background;

        /// <summary>
        /// Инициализация без параметров.
        /// </summary>
        public SBackgroundPageColors()
        {
            // The single uint field defaults to zero, which is a fully transparent colour until
            // the caller sets it.
            ;
        }
    }
}
