using AIPortableService2;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
    /// <summary>
    /// Serialized by name. None is zero and the default.
    /// </summary>
    [DataContract]
    public enum SpecialOfferTypesEnum
    {
        [EnumMember]
        None,
        [EnumMember]
        Simple,
        [EnumMember]
        AfterInstall,
        [EnumMember]
        AfterOpenLessons,
        [EnumMember]
        AfterInternalCurrency,
        [EnumMember]
        AfterAnswers,
        [EnumMember]
        AfterMiddleRate,

        // Names used by CPolyglotCommonLogic: offers with fixed dates and offers that start after
        // the install.
        Static = Simple,
        Relative = AfterInstall,

        // Offer kinds of another version (CEnumConvert).
        [EnumMember]
        PurchaseToFunctionalitySpecialOffer = 7,
        [EnumMember]
        PurchaseWithFunctionalitySpecialOffer = 8,
        [EnumMember]
        FunctionalitySpecialOffer = 9,
        [EnumMember]
        ReturnSubscriptionSpecialOffer = 10,
        [EnumMember]
        ReturnProductSpecialOffer = 11,
        [EnumMember]
        ProductSpecialOffer = 12,
    }
}
