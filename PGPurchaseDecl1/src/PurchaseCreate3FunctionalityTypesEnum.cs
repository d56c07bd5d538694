using System.Runtime.Serialization;

namespace PGPurchaseDecl1
{
    /// <summary>
    /// The functionality types the settings logic sends with a purchase created for internal
    /// currency: a lesson, and the two component kinds. They take their numbers from
    /// PurchaseSync8FunctionalityTypesEnum, so a purchase keeps its number between the two requests.
    /// </summary>
    [DataContractAttribute]
    public enum PurchaseCreate3FunctionalityTypesEnum: int
    {
        [EnumMemberAttribute]ContentLessons_lesson= 12,
        [EnumMemberAttribute]PurchasedProductComponentSubscription= 25,
        [EnumMemberAttribute]PurchasedProductComponentExtend= 26
    }
}
