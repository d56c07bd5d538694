/*
 * Holds the same names and numbers as PurchaseSync4PurchaseSourceTypesEnum, 0 to 7; a cast between
 * the two keeps the number, and serialization keeps the name.
 */
using System.Runtime.Serialization;

namespace PGPurchaseDecl1
{
    [DataContractAttribute]
    public enum PurchaseSync5PurchaseSourceTypesEnum: int
    {
        [EnumMemberAttribute]None= 0,
        [EnumMemberAttribute]AppleStore= 1,
        [EnumMemberAttribute]GoogleStore= 2,
        [EnumMemberAttribute]WindowsStore= 3,
        [EnumMemberAttribute]PromoCode= 4,
        [EnumMemberAttribute]Promote= 5,
        [EnumMemberAttribute]Other= 6,
        [EnumMemberAttribute]ViewAd= 7
    }
}
