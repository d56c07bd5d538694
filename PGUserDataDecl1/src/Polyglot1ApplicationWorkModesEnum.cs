/*
 * Names the application's work mode as a data contract: None 0, Trial 1, LessonsAvailable 2 and
 * LessonsPaid 3, with aliases reusing those numbers.
 */
using AIPortableService2;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
    [DataContract]
    public enum Polyglot1ApplicationWorkModesEnum
    {
        [EnumMember]
        None,
        [EnumMember]
        Trial,
        [EnumMember]
        LessonsAvailable,
        [EnumMember]
        LessonsPaid,

        // Names used by CEnumConvert.
        Free = Trial,
        PaidParentAccess = LessonsAvailable,
        Licensed = LessonsPaid,
    }
}
