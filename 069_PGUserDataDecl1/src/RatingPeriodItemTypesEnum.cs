using AIPortableService2;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
    /// <summary>
    /// Serialized by name. None is zero.
    /// </summary>
    [DataContract]
    public enum RatingPeriodItemTypesEnum
    {
        [EnumMember]
        None,
        [EnumMember]
        Hour,
        [EnumMember]
        Day,
        [EnumMember]
        Week,
        [EnumMember]
        Month,
        [EnumMember]
        Year,
    }
}
