using AIPortableService2;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
    /// <summary>
    /// Serialized by name. None is zero and the default.
    /// </summary>
    [DataContract]
    public enum RatingTypesEnum
    {
        [EnumMember]
        None,
        [EnumMember]
        ContentLessonsQuestionAnswerInternalCurrency,

        // Names used by CEnumConvert and CRatingLogic for the rating of the currency earned by
        // answers.
        Default = ContentLessonsQuestionAnswerInternalCurrency,
        Regular = ContentLessonsQuestionAnswerInternalCurrency,
    }
}
