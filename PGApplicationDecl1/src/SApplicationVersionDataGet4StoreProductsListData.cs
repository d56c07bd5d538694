/*
 * Represents one product list of the fourth call: a name, a list type and Items, where each item
 * holds a product description and its position.
 */
using System;
using System.Collections.Generic;
using CALTARIOClientLibraryDecl1;

namespace PGApplicationDecl1
{
    [System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class SApplicationVersionDataGet4StoreProductsListData
    {
        /// <summary>
        /// Название списка продуктов
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name;

        /// <summary>
        /// Тип списка продуктов
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ApplicationVersionDataGet4StoreProductsListTypesEnum Type;

        /// <summary>
        /// Описание набора продуктов в списке
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<SApplicationVersionDataGet4StoreProductsListItemData> Items;

        /// <summary>
        /// Items is initialised empty for code that fills it; since the serializer bypasses
        /// constructors on read, a payload without Items leaves it null.
        /// </summary>
        public SApplicationVersionDataGet4StoreProductsListData()
        {
            Items = new List<SApplicationVersionDataGet4StoreProductsListItemData>();
        }
    }
}
