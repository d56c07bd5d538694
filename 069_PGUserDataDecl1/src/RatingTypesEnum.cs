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
    }
}
