/*
 * Declares int-backed enums, each with None = 0 as its default value. Members are listed out of
 * numeric order, so the explicit numbers, not their position, define each value. For example,
 * Trial is 1 although LessonsAvailable is written before it.
 */
namespace GarviViaMetadataDecl1
{
    public enum PGApplicationWorkModesEnum
    {
        /// <summary>
        /// None = 0 is what an unassigned field of this type holds, since
        /// default(PGApplicationWorkModesEnum) is 0.
        /// </summary>
        None = 0,
        LessonsAvailable = 2,
        Trial = 1,
        LessonsPaid = 3
    }

    public enum PGDeviceTypesEnum
    {
        None = 0,
        /// <summary>
        /// Desktop is 3 even though it is listed first after None; Phone is 1 and Tablet is 2.
        /// </summary>
        Desktop = 3,
        Phone = 1,
        Tablet = 2
    }

    public enum PGFileTypesEnum
    {
        None = 0,
        Installed = 3,
        Roaming = 2,
        Local = 1
    }

    public enum PGNavigationTreeNodeParamTypesEnum
    {
        None = 0,
        ThematicDictionaryID = 1
    }

    public enum PGNavigationTreeNodeTypesEnum
    {
        None = 0,
        ContentDictionaries = 4,
        ChildNavigationNodes = 3,
        Settings = 1,
        ContentLessons = 2
    }

    /// <summary>
    /// Casting an int outside 0 to 4 to this type does not throw; the result simply matches no
    /// named member.
    /// </summary>
    public enum PGSerializationTypesEnum
    {
        None = 0,
        DataContractXML = 1,
        ProtoBufBinary = 3,
        DataContractBinary = 2,
        /// <summary>
        /// ProtoBufBinary2 is 4 and ProtoBufBinary is 3, so these two are separate values.
        /// </summary>
        ProtoBufBinary2 = 4
    }
}
