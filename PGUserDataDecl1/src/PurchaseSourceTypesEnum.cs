/*
 * Names where a purchase came from and is the type of SUserPurchase.SourceType. The base members
 * run from None 0 to InternalCurrency 8, and the later members have explicit numbers from 9 to 16,
 * so each of them has its own value. The aliases MicrosoftStore, PROMO and INTERNAL_CURRENCY reuse
 * 3, 4 and 8.
 */
using AIPortableService2;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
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
        [EnumMember]
        InternalCurrency,

        // Names used by CPurchaseLogic and CEnumConvert.
        MicrosoftStore = WindowsStore,
        PROMO = PromoCode,
        INTERNAL_CURRENCY = InternalCurrency,

        // Stores and grants the list above lacks.
        [EnumMember]
        AndroidStore = 9,
        [EnumMember]
        IosStore = 10,
        [EnumMember]
        NokiaStore = 11,
        [EnumMember]
        YandexStore = 12,
        [EnumMember]
        GalaxyStore = 13,
        [EnumMember]
        FIRST_16LESSON_CHECK = 14,
        [EnumMember]
        SCHOOL_VERSION = 15,
        [EnumMember]
        REVIEWER = 16,
    }
}
