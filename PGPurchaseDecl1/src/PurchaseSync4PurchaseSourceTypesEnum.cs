/*
 * Lists the purchase sources as int-backed data-contract enum members; DataContractSerializer
 * writes each by its member name, so renaming a member changes serialized data.
 */
using System.Runtime.Serialization;

namespace PGPurchaseDecl1
{
    [DataContractAttribute]
    public enum PurchaseSync4PurchaseSourceTypesEnum: int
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
