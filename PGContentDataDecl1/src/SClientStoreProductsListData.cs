/*
 * Describes a named, typed list of store products, plus captions for the purchase page and buy
 * buttons. Each item wraps a product with its own Position. One SClientStoreProductData object can
 * therefore appear in several lists at different positions, and with IsReference it is serialized
 * only once.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace PGContentDataDecl1
{
    [DataContract(IsReference = true)]
    public class SClientStoreProductsListItemData
    {
        [DataMember]
        public SClientStoreProductData ProductData;
        [DataMember]
        public Int64 Position;
    }


    [DataContract(IsReference = true)]
    public class SClientStoreProductsListData
    {
        [DataMember(Order = 100)]
        public String PurchasePageCaption;
        [DataMember(Order = 101)]
        public String PurchasePageDescription;
        [DataMember(Order = 102)]
        public String PurchasePageBuyButtonCaption;
        [DataMember(Order = 103)]
        public String OtherPageBuyButtonCaption;

        [DataMember]
        public String Name;
        [DataMember]
        public StoreProductsListTypesEnum Type;
        [DataMember]
        public List<SClientStoreProductsListItemData> Items;


        /// <summary>
        /// Starts Items empty, while the captions, Name and Type keep their default values.
        /// </summary>
        public SClientStoreProductsListData()
        {
            Items = new List<SClientStoreProductsListItemData>();
        }
    }
}
