using AIPortableService2;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
    /// <summary>
    /// Serialized by name. None is zero and the default.
    /// </summary>
    [DataContract]
    public enum PurchaseSourceTypesEnum
    {
        [EnumMember]
        None,
        [EnumMember]
        AppleStore,
        [EnumMember]
        GoogleStore,
        [EnumMember]
        WindowsStore,
        [EnumMember]
        PromoCode,
        [EnumMember]
        Promote,
        [EnumMember]
        Other,
        [EnumMember]
        ViewAd,
        /// <summary>
        /// This value sits beside SUserPurchase.InternalCurrencySum and InternalCurrencyVersion.
        /// </summary>
        [EnumMember]
        InternalCurrency,
    }
}
