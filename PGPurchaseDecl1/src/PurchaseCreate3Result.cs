using System.Runtime.Serialization;

namespace PGPurchaseDecl1
{
    /// <summary>
    /// Result of a purchase created for internal currency. Values start at 1, so an unset result
    /// matches none of them.
    /// </summary>
    [DataContractAttribute]
    public enum PurchaseCreate3Result: int
    {
        [EnumMemberAttribute]SUCCESS= 1,
        [EnumMemberAttribute]NOT_ENOUGH_INTERNAL_CURRENCY= 2,
        [EnumMemberAttribute]LESSON_TRIAL_NOT_AVAILABLE= 3,
        [EnumMemberAttribute]ALREADY_CREATED= 4
    }
}
