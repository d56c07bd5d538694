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

        // Names used by CEnumConvert.
        StatsForDay = Day,
        StatsForWeek = Week,
        StatsForMonth = Month,
        StatsForYear = Year,

        // The prize item of a competition, not a period.
        [EnumMember]
        CompetitionPrize = 6,
    }
}
