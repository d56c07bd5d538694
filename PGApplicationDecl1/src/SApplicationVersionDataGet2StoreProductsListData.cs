/*
 * Groups store products under a name and list type for display on a purchase offer page; each
 * entry in Items ties one product description to a position.
 */
using System;
using System.Collections.Generic;
using CALTARIOClientLibraryDecl1;

namespace PGApplicationDecl1
{
    [System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class SApplicationVersionDataGet2StoreProductsListData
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
        public ApplicationVersionDataGet2StoreProductsListTypesEnum Type;

        /// <summary>
        /// Описание набора продуктов в списке
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<SApplicationVersionDataGet2StoreProductsListItemData> Items;

        /// <summary>
        /// Items is created empty for code that assembles a list; when the object comes from
        /// deserialization this constructor is skipped and Items stays null if not sent.
        /// </summary>
        public SApplicationVersionDataGet2StoreProductsListData()
        {
            Items = new List<SApplicationVersionDataGet2StoreProductsListItemData>();
        }
    }
}
