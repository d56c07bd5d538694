/*
 * Identical in names and numbers to PurchaseSync6PurchaseSourceTypesEnum, 0 to 8, including
 * InternalCurrency, so values pass between the two by cast or by name.
 */
using System.Runtime.Serialization;

namespace PGPurchaseDecl1
{
    [DataContractAttribute]
    public enum PurchaseSync7PurchaseSourceTypesEnum: int
    {
        [EnumMemberAttribute]None= 0,
        [EnumMemberAttribute]AppleStore= 1,
        [EnumMemberAttribute]GoogleStore= 2,
        [EnumMemberAttribute]WindowsStore= 3,
        [EnumMemberAttribute]PromoCode= 4,
        [EnumMemberAttribute]Promote= 5,
        [EnumMemberAttribute]Other= 6,
        [EnumMemberAttribute]ViewAd= 7,
        [EnumMemberAttribute]InternalCurrency= 8
    }
}
