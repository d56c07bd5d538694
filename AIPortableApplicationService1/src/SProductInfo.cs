using System;

namespace AIPortableApplicationService1
{
    /// <summary>
    /// Информация о продукте.
    /// </summary>
    public class SProductInfo
    {
        /// <summary>
        /// Идентификатор продукта.
        /// </summary>
        public String ID;

        /// <summary>
        /// Признак многокаратности использования.
        /// </summary>
        public Boolean IsConsumable;
    }
}
