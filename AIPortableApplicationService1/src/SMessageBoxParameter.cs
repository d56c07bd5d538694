using System;

namespace AIPortableApplicationService1
{
    /// <summary>
    /// Параметр содержимого окна.
    /// </summary>
    public class SMessageBoxParameter
    {
        /// <summary>
        /// Индекс элемента управления.
        /// </summary>
        public int Position;

        /// <summary>
        /// Значение параметра.
        /// </summary>
        public Object Value;
    }
}
