/*
 * Keeps the source names and numbers of PurchaseSync5PurchaseSourceTypesEnum, 0 to 7, and adds
 * InternalCurrency at 8, so a number cast from that type lands on the same name.
 */
using System.Runtime.Serialization;

namespace PGPurchaseDecl1
{
    [DataContractAttribute]
    public enum PurchaseSync6PurchaseSourceTypesEnum: int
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
