/*
 * Client-side description of one store product: store ID, caption, consumable and subscription
 * flags, functionality type and linked content short ID. The four text fields with Order 100 to
 * 103 are serialized after all unordered members, which come first in alphabetical order.
 */
using System;

using AIPortableService2;

using System.Runtime.Serialization;

namespace PGContentDataDecl1
{
    [DataContract(IsReference = true)]
    public class SClientStoreProductData
    {
        [DataMember(Order = 100)]
        public String StoreProductTitle;
        [DataMember(Order = 101)]
        public String StoreProductDescription;
        [DataMember(Order = 102)]
        public String PricePrefix;
        [DataMember(Order = 103)]
        public String PriceSuffix;

        [DataMember]
        public String StoreProductID; 
        [DataMember]
        public String Caption;
        [DataMember]
        public Boolean IsConsumable;        
        [DataMember]
        public Boolean IsSubscription;
        [DataMember]
        public StoreProductFunctionalityTypesEnum FunctionalityType;
        [DataMember]
        public String ContentShortID;
    }
}
