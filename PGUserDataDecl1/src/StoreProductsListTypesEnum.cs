/*
 * Names the kinds of product list as a data contract: None 0 through ContentMainProducts 6, then
 * OrderedByUsage15Products 7 and OrderedByDateTimeSince15Products 8. Their explicit numbers
 * continue the sequence, so no two members share a value.
 */
using AIPortableService2;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
    [DataContract]
    public enum StoreProductsListTypesEnum
    {
        [EnumMember]
        None,
        [EnumMember]
        Polyglot16MainProducts,
        [EnumMember]
        Polyglot32MainProducts,
        [EnumMember]
        RuGrammaMainProducts,
        [EnumMember]
        RussianAsForeignMainProducts,
        [EnumMember]
        ApplicationMainProducts,
        [EnumMember]
        ContentMainProducts,

        // List kinds of another version (CEnumConvert).
        [EnumMember]
        OrderedByUsage15Products = 7,
        [EnumMember]
        OrderedByDateTimeSince15Products = 8,
    }
}
