using System.Runtime.Serialization;

namespace PGPurchaseDecl1
{
    /// <summary>
    /// Same members and numbers as versions 6 and 7. Add new sources only at the end.
    /// </summary>
    [DataContractAttribute]
    public enum PurchaseSync8PurchaseSourceTypesEnum: int
    {
        /// <summary>
        /// Zero is the default, so an unset source arrives as None.
        /// </summary>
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
