/*
 * Links a dictionary's main data to a content short ID, a currency version and a price. The price
 * is nullable, while the Int64 version always holds a value.
 */
using System;
using System.Runtime.Serialization;

namespace PGContentDataDecl1
{
    [DataContract(IsReference = true)]
    public class SContentDictionaryData
    {
        [DataMember]
        public String ContentShortID;
        [DataMember]
        public Int64 InternalCurrencyVersion;
        [DataMember]
        public Nullable<Int64> InternalCurrencyPrice;
        [DataMember]
        public SDictionaryMainData DictionaryMainData;
    }
}
