/*
 * Describes one file for the file logic: its content, naming, serialization mode, version and
 * storage. Optional device, user, session, lesson and dictionary IDs stay null when they do not
 * apply. FileData is an untyped object that the caller has to cast.
 */
using AIPortableService2;
using System;

namespace GarviViaCommonLogicDecl1
{
    public class SFileInfo
    {
        #region Fields

        public ContentTypesEnum? ContentType;

        public string ContentShortID;

        public FileLogicalTypesEnum FileLogicalType;

        public string Name;

        public string NameWithoutVersionAndExtension;

        public SerializationModesEnum SerializationMode;

        public Guid? DeviceID;

        public Guid? UserID;

        public Guid? SessionID;

        public Guid? LessonID;

        public Guid? DictionaryID;

        public string DictionaryShortID;

        public Guid? DictionaryLearnRoundID;

        public Guid? DictionaryExamID;

        public long? LessonPosition;

        public long? FileNumber;

        public long Version;

        public StorageTypesEnum StorageType;

        public object FileData;

        #endregion
    }
}
