using AIPortableService2;
using System.Collections.Generic;

namespace PGXamarinBaseToolbarSkin2
{
    /// <summary>
    /// Настройки содержимого оболочки кнопки панели инструментов.
    /// </summary>
    public class SToolbarButtonSkinContentSettings
    {
        /// <summary>
        /// Список элементов иконки.
        /// </summary>
        public List<SIconElementSettings> IconElements;

        /// <summary>
        /// Размеры иконки.
        /// </summary>
        public SSize IconSize;
    }
}
