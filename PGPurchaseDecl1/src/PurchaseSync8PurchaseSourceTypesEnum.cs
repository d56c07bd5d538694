using System.Runtime.Serialization;

namespace PGPurchaseDecl1
{
    /// <summary>
    /// Same members and numbers as versions 6 and 7 up to 8. Add new sources only at the end.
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
        [EnumMemberAttribute]InternalCurrency= 8,
        // Name that the settings logic uses for this store.
        MicrosoftStore= WindowsStore,
        // Stores that the settings logic names and this list lacks. AndroidStore and IosStore stand
        // beside GoogleStore and AppleStore in the same switches, so they cannot share their values.
        [EnumMemberAttribute]AndroidStore= 9,
        [EnumMemberAttribute]IosStore= 10,
        [EnumMemberAttribute]NokiaStore= 11,
        [EnumMemberAttribute]YandexStore= 12,
        [EnumMemberAttribute]GalaxyStore= 13
    }
}
