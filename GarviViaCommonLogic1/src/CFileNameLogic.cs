/*
 * Builds underscore-separated file and folder names from device, user, content, lesson, dictionary
 * and version values, and parses such names back into an SFileInfo with a logical file type. Full
 * names get an optional "_V_<n>" marker and a ".pbf2" extension; the roaming user-data builders
 * stop before both, and FileNameWithVersionAndExtensionGet adds them. FileInfoGet splits a name on
 * the dot and on "_", then passes the parts down a chain of private parsers. Each parser tests one
 * key at a fixed index and hands the next index on, and they all fill one shared SFileInfo as they
 * go. Every method places its body between CExceptionService.BeforeBodyProcess and
 * AfterBodyProcess, and FileObjectTypeGet maps a parsed logical type to the data type stored in
 * the file.
 */
using System;

using GalroRio;
using AIPortableService2;
using GarviViaCommonLogicDecl1;
using PGContentDataDecl1;
using PGUserDataDecl1;
using GarviViaCommonLogic1;

namespace GarviViaCommonLogic1
    {
    /// <summary>
    /// Builds and parses underscore-separated file names. A parsed name must use exactly the tokens
    /// the builders below write: the parsers find each field by its position in the split name, so
    /// a changed constant or an extra separator inside a value moves every later field.
    /// </summary>
    public static class CFileNameLogic
        {
        #region Constants
        /// <summary>
        /// Compared with the whole first "_"-separated part of a name, not as a prefix, so
        /// "LocalApplicationData2" never matches this token and the two settings files stay apart.
        /// </summary>
        private const string SETTINGS_FILE_NAME_LOCAL_WITHOUT_VERSION_AND_EXTENSION = "LocalApplicationData";
        /// <summary>
        /// Written by LocalApplicationData2FileNameGet and mapped to SLocalApplicationData2 by
        /// FileObjectTypeGet.
        /// </summary>
        private const string SETTINGS_FILE_NAME_LOCAL2_WITHOUT_VERSION_AND_EXTENSION = "LocalApplicationData2";
        /// <summary>
        /// FileInfoGet tests this before the other three fixed names. Each test is an exact
        /// equality on part 0, so the order among the four does not change which one matches.
        /// </summary>
        private const string STATISTICS_FILE_NAME_LOCAL_WITHOUT_VERSION_AND_EXTENSION = "ApplicationStatistics";
        /// <summary>
        /// Its builder takes a nullable version, so both "ApplicationVersion.pbf2" and
        /// "ApplicationVersion_V_9.pbf2" are produced. Both parse as ApplicationVersion because
        /// only part 0 is compared.
        /// </summary>
        private const string APPLICATION_VERSION_FILE_PREFIX = "ApplicationVersion";
        /// <summary>
        /// Shared by lessons content and dictionary content. Both parsers compare it with the part
        /// right after the content short ID, at index 2.
        /// </summary>
        private const string CONTENT_MAIN_FILE_PREFIX = "Main";
        /// <summary>
        /// Has the same text as the dictionary Common token. Each is written only by its own
        /// builder and read only by its own parser, so the prefix before it decides the type.
        /// </summary>
        private const string LESSONS_CONTENT_COMMON_FILE_PREFIX = "Common";
        /// <summary>
        /// Checked one place after "Exam" and two places after a lesson GUID, so the same word
        /// marks both kinds of translations.
        /// </summary>
        private const string LESSONS_CONTENT_TRANSLATIONS_FILE_PREFIX = "Translations";
        /// <summary>
        /// The exam file has no GUID after its key. ContentLessonsFileNameParse tests it before the
        /// Lid and Did keys.
        /// </summary>
        private const string LESSONS_CONTENT_EXAM_FILE_PREFIX = "Exam";
        private const string LESSONS_CONTENT_EXAM_TRANSLATIONS_FILE_PREFIX = "Translations";
        private const string DICTIONARY_CONTENT_COMMON_FILE_PREFIX = "Common";
        private const string DICTIONARIES_LEARN_FILE_PREFIX = "Learn";
        /// <summary>
        /// A name must start with this key and a parseable GUID to reach user parsing. It is the
        /// last leading key FileInfoGet tries.
        /// </summary>
        private const string FILE_DEVICE_PREFIX = "D";
        /// <summary>
        /// Read right after the device GUID, at index 2 of the split name.
        /// </summary>
        private const string FILE_USER_PREFIX = "U";
        /// <summary>
        /// Appears at index 0 in content files and at index 4 inside user files, right after the
        /// user GUID.
        /// </summary>
        private const string FILE_CONTENT_LESSONS_SHORTID_PREFIX = "CLsid";
        private const string FILE_CONTENT_DICTIONARY_SHORTID_PREFIX = "CDsid";
        /// <summary>
        /// LessonPositionGet compares a whole part with this, so "Lid" at the same position does
        /// not match it.
        /// </summary>
        private const string FILE_LESSON_PREFIX = "L";
        private const string FILE_LESSON_ID_PREFIX = "Lid";
        private const string FILE_DICTIONARY_ID_PREFIX = "Did";
        /// <summary>
        /// Differs from the "CDsid" content key. The dictionary short ID appears only inside
        /// user-data names.
        /// </summary>
        private const string FILE_DICTIONARY_SHORTID_PREFIX = "Dsid";
        private const string FILE_DICTIONARY_LEARN_ROUND_PREFIX = "DLRid";
        private const string FILE_DICTIONARY_EXAM_PREFIX = "DEid";
        /// <summary>
        /// Read two places after the user key. It is followed by the session GUID.
        /// </summary>
        private const string FILE_SESSION_PREFIX = "S";
        /// <summary>
        /// Also the middle of the "_V_" marker that FileInfoGet splits on, and the key
        /// ContentFolderNameVersionGet compares. ContentFolderNameGet writes the same letter as a
        /// literal, so the two must change together.
        /// </summary>
        private const string FILE_VERSION_PREFIX = "V";
        /// <summary>
        /// Separates every name segment and every key from its value. A value that itself contains
        /// "_" adds parts to the split and shifts all later indexes, so short IDs must not contain
        /// it. Guid.ToString() uses hyphens, so GUID segments stay whole.
        /// </summary>
        private const string FILE_PARAM_SEPARATOR = "_";
        /// <summary>
        /// FileInfoGet splits on this and accepts only names with exactly one dot, so a value
        /// containing "." makes the name unparseable.
        /// </summary>
        private const string FILE_EXTENSION_SEPARATOR = ".";
        /// <summary>
        /// Recognised only when parsing. It sets SerializationMode to DataContractSerialization.
        /// </summary>
        private const string DATACONTRACT_FILE_EXTENSION = "xml";
        /// <summary>
        /// Recognised only when parsing. It sets SerializationMode to ProtobufSerialization.
        /// </summary>
        private const string PROTOBUF_FILE_EXTENSION = "pbf";
        /// <summary>
        /// Every builder in this class writes this extension. The other two extensions are only
        /// recognised when parsing.
        /// </summary>
        private const string PROTOBUF2_FILE_EXTENSION = "pbf2";

        /// <summary>
        /// A user segment of "U_Null" is accepted as a user, but UserID is left null.
        /// </summary>
        private const string DEFAULT_USER_ID = "Null";
        /// <summary>
        /// Compared exactly, so a session key or content key in the same slot never matches it.
        /// </summary>
        private const string USER_ROAMING_DATA_FILE_SUFFIX = "UserRoamingData";
        /// <summary>
        /// Written by the lesson dictionaries builder right after the lesson position. The parser
        /// looks for it two parts after the "L" key.
        /// </summary>
        private const string DICTIONARY_ANSWER_FILE_SUFFIX = "Dictionary";
        /// <summary>
        /// Takes the same slot as the Dictionary suffix, and the builder for lesson tasks writes it
        /// there.
        /// </summary>
        private const string TASKS_ANSWER_FILE_SUFFIX = "Tasks";
        #endregion
        #region Public
        /// <summary>
        /// Example: 12 gives "V_12", which ContentFolderNameVersionGet reads back as 12.
        /// </summary>
        public static string ContentFolderNameGet(Int64 iVersion)
            {
            // Handed to both CExceptionService calls. This method never assigns it, so null is
            // what they receive.
            IExceptionHandle lExceptionHandle = null;
            // Name-value pairs handed to AfterBodyProcess so that a handled failure can report the
            // arguments. Here the single pair records the version.
            object[,] lParameters = new object[,] { { "iVersion", iVersion } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            // A hand-written literal made of the name and the parameter types. It does not follow
            // the method automatically, so a rename or a signature change needs this text updated
            // too.
            String lMethodName = "ContentFolderNameGet(System.Int64)";
            // Stays null if anything in the body throws before the only assignment.
            String lResult = null;
            Exception lProcessingException = null;
            // Handed to AfterBodyProcess without ever being set in this method.
            CException lHandledException = null;
            // Passed by ref to BeforeBodyProcess, so that call may fill it before the body runs.
            // It is then handed on to AfterBodyProcess.
            CException lRethrowedException = null;

            try
                {
                // Each method wraps its body this way. An exception from the body is caught and
                // handed to AfterBodyProcess together with lParameters instead of leaving the
                // method here. If AfterBodyProcess returns, the result keeps the value it had
                // before the exception.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                // Int64.ToString() keeps the minus sign, so -1 gives "V_-1".
                // ContentFolderNameVersionGet still reads that back as -1, because Int64.TryParse
                // accepts a sign.
                lResult = "V" + FILE_PARAM_SEPARATOR + iVersion.ToString();
                }
            catch (Exception lException)
                {
                // The exception is stored rather than rethrown, so that one AfterBodyProcess call
                // below handles both the normal and the failing path.
                lProcessingException = lException;
                }

            // Runs whether or not the body threw. lProcessingException is still null when nothing
            // failed.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lProcessingException,
                lRethrowedException, lParameters, lHandledException);

            // Null after a failure, because the concatenation above is the only assignment.
            return lResult;
            }
        /// <summary>
        /// Reads the version from a folder name made by ContentFolderNameGet. Example: "V_12" gives
        /// 12. Extra parts after the number are ignored, so "V_12_x" also gives 12. Any other
        /// shape, or a non-numeric version, gives null.
        /// </summary>
        public static Nullable<Int64> ContentFolderNameVersionGet(String iFolderName)
            {
            IExceptionHandle lExceptionHandle = null;
            // Records the folder name as given, including null, for the exception handler.
            object[,] lParameters = new object[,] { { "iFolderName", iFolderName } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "ContentFolderNameVersionGet(System.String)";
            // Null is the answer for "not a version folder", so callers must tell it apart from
            // version 0, which "V_0" yields.
            Nullable<Int64> lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                // A null folder name throws here and goes to the exception handling, so the result
                // stays null.
                String[] lFolderNameParts = iFolderName.Split(new String[] { FILE_PARAM_SEPARATOR }, StringSplitOptions.None);

                // TryParse writes lVersion even when it fails, but the value is read only after
                // TryParse returned true.
                Int64 lVersion;
                // The length check comes first so that a name without "_" does not index past the
                // end of the array.
                if (lFolderNameParts.Length >= 2 && lFolderNameParts[0] == FILE_VERSION_PREFIX && Int64.TryParse(lFolderNameParts[1], out lVersion))
                    {
                    // Comparison with the key is ordinal and case-sensitive. Example: "v_12" gives
                    // null, while "V_12" gives 12.
                    lResult = lVersion;
                    }
                }
            catch (Exception lException)
                {
                // Besides a null name, nothing in the body throws: the length check guards the
                // index.
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lProcessingException,
                lRethrowedException, lParameters, lHandledException);

            // Null both for a non-version name and after a caught exception.
            return lResult;
            }
        /// <summary>
        /// Parses a full file name into SFileInfo. It returns null when no logical type can be
        /// found, including an unknown extension and a name that does not have exactly one dot.
        /// </summary>
        public static SFileInfo FileInfoGet(String iFileName, String iDefaultContentShortID)
            {
            IExceptionHandle lExceptionHandle = null;
            // iDefaultContentShortID matters only on the user path, when the name has no content
            // segment.
            object[,] lParameters = new object[,] { { "iFileName", iFileName }, { "iDefaultContentShortID", iDefaultContentShortID } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "FileInfoGet(System.String, System.String)";
            // Assigned only after a logical type is found, so every path that fails, and any
            // exception, returns null.
            SFileInfo lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                // Created before any test so that the parsers can write fields into it as they
                // match. If no type is found, the object is dropped.
                SFileInfo lFileInfo = new SFileInfo();
                // The full name is kept as given, extension included.
                lFileInfo.Name = iFileName;

                // Example: "CLsid_abc_Main_V_3.pbf2" splits into "CLsid_abc_Main_V_3" and "pbf2".
                // "a.b.pbf2" gives three parts and is rejected below.
                String[] lFileNameParts = iFileName.Split(new String[] { FILE_EXTENSION_SEPARATOR }, StringSplitOptions.None);

                // Stays null unless exactly one branch below recognises the name.
                Nullable<FileLogicalTypesEnum> lFileLogicalType = null;

                // Names with no extension, such as those returned by the
                // ...WithoutVersionAndExtensionGet builders, fail here. They must first pass
                // through FileNameWithVersionAndExtensionGet.
                if (lFileNameParts.Length == 2)       //Имя файла должно иметь вид ......yyy.xxx , где yyy - основная часть имени, xxx - расширение
                    {
                    // The extension is compared ordinally and case-sensitively, so "PBF2" or "Xml"
                    // is not recognised.
                    String lExtension = lFileNameParts[1];
                    // Null here means the extension is unknown, and parsing stops.
                    Nullable<SerializationModesEnum> lSerializationMode = null;

                    if (lExtension == DATACONTRACT_FILE_EXTENSION)
                        lSerializationMode = SerializationModesEnum.DataContractSerialization;
                    else
                        if (lExtension == PROTOBUF_FILE_EXTENSION)
                            lSerializationMode = SerializationModesEnum.ProtobufSerialization;
                    else
                        if (lExtension == PROTOBUF2_FILE_EXTENSION)
                            lSerializationMode = SerializationModesEnum.Protobuf2Serialization;

                    // An unknown extension leaves lFileLogicalType null, so the method returns
                    // null.
                    if (lSerializationMode != null)
                        {
                        // Set before the type is known. If the type later stays null, the whole
                        // object is discarded, and this value with it.
                        lFileInfo.SerializationMode = lSerializationMode.Value;

                        // Splits on the whole "_V_" marker, not on "_", so the part before it is
                        // the name without version. If there is no marker, part 0 is the whole
                        // stem and the version stays unset.
                        String[] lFileNameWithoutVersionAndExtensionParts = lFileNameParts[0].Split(new String[] { FILE_PARAM_SEPARATOR + FILE_VERSION_PREFIX + FILE_PARAM_SEPARATOR },
                            StringSplitOptions.None);

                        // Example: "CLsid_abc_Main_V_3" gives "CLsid_abc_Main". A name with no
                        // marker keeps its whole stem.
                        lFileInfo.NameWithoutVersionAndExtension = lFileNameWithoutVersionAndExtensionParts[0];

                        // LongParamGet does its own bounds check, so a name without "_V_" gives
                        // null here instead of throwing.
                        Nullable<Int64> lVersion = LongParamGet(lFileNameWithoutVersionAndExtensionParts, 1);

                        // A marker followed by a non-numeric part leaves Version unassigned, while
                        // the logical type may still be found.
                        if (lVersion != null)
                            {
                            // Example: "LocalApplicationData_V_1" sets Version to 1.
                            lFileInfo.Version = lVersion.Value;
                            }

                        // This split on plain "_" still contains the "V" and version parts at the
                        // end. The parsers below look only at fixed leading indexes, so those
                        // trailing parts do not change the result.
                        String[] lFileNameWithoutVersionAndExtensionParts2 = lFileNameParts[0].Split(new String[] { FILE_PARAM_SEPARATOR }, StringSplitOptions.None);

                        // The fixed local names are tested first. The prefix checks below only run
                        // when none of them matches.
                        if (lFileNameWithoutVersionAndExtensionParts2[0] == STATISTICS_FILE_NAME_LOCAL_WITHOUT_VERSION_AND_EXTENSION)
                            {
                            // These four fixed names carry no further fields; Version, if present,
                            // is all that is read from them.
                            lFileLogicalType = FileLogicalTypesEnum.LocalApplicationStatistics;
                            }
                        else
                            if (lFileNameWithoutVersionAndExtensionParts2[0] == SETTINGS_FILE_NAME_LOCAL_WITHOUT_VERSION_AND_EXTENSION)
                            {
                            lFileLogicalType = FileLogicalTypesEnum.LocalApplicationData;
                            }
                        else
                            if (lFileNameWithoutVersionAndExtensionParts2[0] == SETTINGS_FILE_NAME_LOCAL2_WITHOUT_VERSION_AND_EXTENSION)
                            {
                            lFileLogicalType = FileLogicalTypesEnum.LocalApplicationData2;
                            }
                        else
                            if (lFileNameWithoutVersionAndExtensionParts2[0] == APPLICATION_VERSION_FILE_PREFIX)
                            {
                            // Only part 0 is compared, so anything after "ApplicationVersion" in
                            // the name is ignored.
                            lFileLogicalType = FileLogicalTypesEnum.ApplicationVersion;
                            }
                        else
                            {
                            // Prefixed names are tried in this order: lesson content ("CLsid"),
                            // dictionary content ("CDsid"), then device ("D"). Each one takes its
                            // key at index 0 and its value at index 1, so the next field starts at
                            // index 2.
                            lFileInfo.ContentShortID = ContentLessonsShortIDGet(lFileNameWithoutVersionAndExtensionParts2, 0);

                            // Example: "CLsid_abc_Main" sets ContentShortID to "abc" and hands
                            // index 2, "Main", to the lessons parser.
                            if (lFileInfo.ContentShortID != null)
                                {
                                lFileInfo.ContentType = ContentTypesEnum.Lessons;
                                // A null result from the parser keeps lFileLogicalType null. A
                                // known content key with an unknown tail therefore still yields
                                // null.
                                lFileLogicalType = ContentLessonsFileNameParse(lFileNameWithoutVersionAndExtensionParts2, 2, lFileInfo);
                                }
                            else
                                {
                                // Reached only when part 0 is not "CLsid". The lessons lookup has
                                // just set ContentShortID to null, and this call overwrites it.
                                lFileInfo.ContentShortID = ContentDictionaryShortIDGet(lFileNameWithoutVersionAndExtensionParts2, 0);

                                if (lFileInfo.ContentShortID != null)
                                    {
                                    // ContentType is set before the tail is checked, and it is
                                    // dropped with the object if the tail fails.
                                    lFileInfo.ContentType = ContentTypesEnum.Dictionary;
                                    // Index 2 is the part after "CDsid_<id>", the same position
                                    // the lessons branch uses.
                                    lFileLogicalType = ContentDictionaryFileNameParse(lFileNameWithoutVersionAndExtensionParts2, 2, lFileInfo);
                                    }
                                else
                                    {
                                    // Only a device name that starts "D_<guid>" goes on to user
                                    // parsing. Anything else leaves the type null.
                                    lFileInfo.DeviceID = DeviceIDGet(lFileNameWithoutVersionAndExtensionParts2, 0);

                                    // Example: for "D_<g>_V_7" the device ID is set here, and the
                                    // user parser returns DeviceRoamingData because part 2 is "V",
                                    // not "U".
                                    if (lFileInfo.DeviceID != null)
                                        {
                                        // The user parse starts at index 2, the part right after
                                        // the device GUID.
                                        lFileLogicalType = UserFileNameParse(lFileNameWithoutVersionAndExtensionParts2, 2, lFileInfo, iDefaultContentShortID);
                                        }
                                    }
                                }
                            }
                        }
                    }

                // The type is assigned only on success, so a caller never receives a partly filled
                // SFileInfo.
                if (lFileLogicalType != null)
                    {
                    // lFileInfo is returned only here, once the logical type is known.
                    lResult = lFileInfo;
                    // The logical type is stored last, after every field the parsers filled.
                    lResult.FileLogicalType = lFileLogicalType.Value;
                    }
                }
            catch (Exception lException)
                {
                // A null file name and an unguarded index in a content parser both end here, with
                // lResult still null.
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lProcessingException,
                lRethrowedException, lParameters, lHandledException);

            // Either a fully typed SFileInfo or null; no partly filled object is returned.
            return lResult;
            }
        #endregion
        #region Private
        /// <summary>
        /// Parses what follows "D_&lt;guid&gt;", starting with the user segment at iNextPartIndex.
        /// </summary>
        private static Nullable<FileLogicalTypesEnum> UserFileNameParse(String[] iFileNameParts, Int32 iNextPartIndex, SFileInfo iFileInfo, String iDefaultContentShortID)
            {
            IExceptionHandle lExceptionHandle = null;
            // Every argument, including the shared SFileInfo and the default short ID, is listed
            // for the handler.
            object[,] lParameters = new object[,] { { "iFileNameParts", iFileNameParts }, { "iNextPartIndex", iNextPartIndex }, { "iFileInfo", iFileInfo },
                { "iDefaultContentShortID", iDefaultContentShortID } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "UserFileNameParse(System.String[], System.Int32, GarviViaCommonLogicDecl1.SFileInfo, System.String)";
            // Null means the tail matched no layout. FileInfoGet then returns null for the whole
            // name.
            Nullable<FileLogicalTypesEnum> lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                // The private parsers pass WithStandardExceptionHandle, while the public methods
                // pass the call-stack variant. The choice is made only by this argument.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                // Filled by UserIDGet through an out parameter, so it always has a value after the
                // call.
                Boolean lUserExist;
                // UserIDGet returns "exists" separately from the ID because "U_Null" is a valid
                // user with no GUID.
                UserIDGet(iFileNameParts, iNextPartIndex, out lUserExist, out iFileInfo.UserID);

                // Example: for "D_<g>_U_<u>_S_<s>", index 2 is "U" with a GUID at 3, so the next
                // checks start at index 4.
                if (lUserExist)     //Имя файла должно начинаться с 'U_'. Если после него есть пара имя-значение, но ошибочная, то userID будет null
                    {
                    // The length check guards the index two places past the user key, which is the
                    // first part after "U_<id>".
                    if (iFileNameParts.Length >= iNextPartIndex + 3 && iFileNameParts[iNextPartIndex + 2] == USER_ROAMING_DATA_FILE_SUFFIX)
                        {
                        // The UserRoamingData builder writes no version. Any parts after the
                        // suffix are ignored here.
                        lResult = FileLogicalTypesEnum.UserRoamingData;
                        }
                    else
                        {
                        // The session key is checked before the content keys. "S" followed by a
                        // valid GUID makes the name a session file.
                        iFileInfo.SessionID = SessionIDGet(iFileNameParts, iNextPartIndex + 2);

                        if (iFileInfo.SessionID != null)
                            {
                            // A session file carries no content short ID. ContentShortID stays
                            // null here because FileInfoGet's two content lookups both failed
                            // before the device path was taken.
                            lResult = FileLogicalTypesEnum.UserSession;
                            }
                        else
                            {
                            // After the user, an optional content short ID takes two parts. When
                            // it is present, the lesson or dictionary tail starts four places on;
                            // when it is absent, it starts two places on.
                            iFileInfo.ContentShortID = ContentLessonsShortIDGet(iFileNameParts, iNextPartIndex + 2);

                            // Example: "..._U_<u>_CLsid_c_L_4_Dictionary_1" sets ContentShortID to
                            // "c", so this branch is skipped and the tail is parsed from index 6.
                            if (iFileInfo.ContentShortID == null)
                                {
                                // Reached only when the "CLsid" lookup failed, so both content
                                // keys are tried at the same index.
                                iFileInfo.ContentShortID = ContentDictionaryShortIDGet(iFileNameParts, iNextPartIndex + 2);

                                if (iFileInfo.ContentShortID == null)
                                    {
                                    // With no content segment the tail is parsed as lesson user
                                    // data, and the caller's default content short ID is filled in
                                    // afterwards. The parse does not read ContentShortID, so this
                                    // order does not change the type.
                                    lResult = ContentLessonsUserFileNameParse(iFileNameParts, iNextPartIndex + 2, iFileInfo);
                                    // Overwrites the null left by the two failed lookups. A null
                                    // default leaves ContentShortID null.
                                    iFileInfo.ContentShortID = iDefaultContentShortID;
                                    }
                                else
                                    {
                                    // Only a "CDsid" segment leads to dictionary-content user
                                    // parsing. Its tail must be "Dsid_x_" followed by "DLRid" or
                                    // "DEid".
                                    lResult = ContentDictionaryUserFileNameParse(iFileNameParts, iNextPartIndex + 4, iFileInfo);
                                    }
                                }
                            else
                                {
                                // Index + 4 skips "U_<id>" and "CLsid_<c>". With the user key at
                                // 2, the tail starts at 6.
                                lResult = ContentLessonsUserFileNameParse(iFileNameParts, iNextPartIndex + 4, iFileInfo);
                                }
                            }
                        }
                    }
                else
                    {
                    // Any part after "D_<guid>" that is not a valid user segment also lands here.
                    // This includes an unparseable user GUID, as the comment above notes.
                    lResult = FileLogicalTypesEnum.DeviceRoamingData;
                    }
                }
            catch (Exception lException)
                {
                // Even when the user parse throws, FileInfoGet sees only a null type and returns
                // null.
                lProcessingException = lException;
                }

            // The shared SFileInfo may already hold fields set before the failure, but FileInfoGet
            // discards it unless a type came back.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithStandardExceptionHandle, lExceptionHandle, lProcessingException, lRethrowedException,
                lParameters, lHandledException);

            // One of UserRoamingData, UserSession, DeviceRoamingData, a lesson or dictionary data
            // type, or null.
            return lResult;
            }
        /// <summary>
        /// Expects "Dsid_x_DLRid_g_n" or "Dsid_x_DEid_g_n", where n is the file number four places
        /// after the Dsid key. If no layout matches, or n is missing or not numeric, the result is
        /// null.
        /// </summary>
        private static Nullable<FileLogicalTypesEnum> ContentDictionaryUserFileNameParse(String[] iFileNameParts, Int32 iNextPartIndex, SFileInfo iFileInfo)
            {
            IExceptionHandle lExceptionHandle = null;
            // The SFileInfo passed in is the one FileInfoGet returns, so fields set here show in
            // its result.
            object[,] lParameters = new object[,] { { "iFileNameParts", iFileNameParts }, { "iNextPartIndex", iNextPartIndex }, { "iFileInfo", iFileInfo } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "ContentDictionaryUserFileNameParse(System.String[], System.Int32, GarviViaCommonLogicDecl1.SFileInfo)";
            // The result is set as soon as a key matches and can be cleared again by
            // FileNumberGet.
            Nullable<FileLogicalTypesEnum> lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                // Example: for a tail "Dsid_d_DLRid_<r>_2" starting at 6, this reads "d" from
                // index 7.
                iFileInfo.DictionaryShortID = DictionaryShortIDGet(iFileNameParts, iNextPartIndex);

                if (iFileInfo.DictionaryShortID != null)
                    {
                    // The round key sits two places after the dictionary key, right after the
                    // short ID.
                    iFileInfo.DictionaryLearnRoundID = DictionaryLearnRoundIDGet(iFileNameParts, iNextPartIndex + 2);

                    if (iFileInfo.DictionaryLearnRoundID != null)
                        {
                        lResult = FileLogicalTypesEnum.DictionaryContentDictionaryLearnRoundData;
                        // FileNumberGet clears lResult when the number is missing, so a name
                        // without a file number is rejected as a whole.
                        FileNumberGet(iFileNameParts, iNextPartIndex + 4, out iFileInfo.FileNumber, ref lResult);
                        }
                    else
                        {
                        // Tried only when the round key did not match. Both keys use the same
                        // index, so at most one of the two IDs is set.
                        iFileInfo.DictionaryExamID = DictionaryExamIDGet(iFileNameParts, iNextPartIndex + 2);

                        if (iFileInfo.DictionaryExamID != null)
                            {
                            // Set first and then checked by FileNumberGet, which reads the same
                            // slot as in the round layout.
                            lResult = FileLogicalTypesEnum.DictionaryContentDictionaryExamData;
                            // Index + 4 is past "Dsid_<d>_DEid_<e>". With the tail at 6, the
                            // number is at 10.
                            FileNumberGet(iFileNameParts, iNextPartIndex + 4, out iFileInfo.FileNumber, ref lResult);
                            }
                        }
                    }
                }
            catch (Exception lException)
                {
                // Guid and number lookups do not throw on bad text, so a failure here comes from
                // outside the parsing itself.
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithStandardExceptionHandle, lExceptionHandle, lProcessingException, lRethrowedException,
                lParameters, lHandledException);

            // Null when the Dsid key is missing, when neither ID key matches, or when the number
            // is missing.
            return lResult;
            }
        /// <summary>
        /// Tail layouts: "L_p_Dictionary_n", "L_p_Tasks_n", "Dsid_x_Learn_n", "Dsid_x_DLRid_g_n",
        /// "Dsid_x_DEid_g_n", or a bare "n" for exam data.
        /// </summary>
        private static Nullable<FileLogicalTypesEnum> ContentLessonsUserFileNameParse(String[] iFileNameParts, Int32 iNextPartIndex, SFileInfo iFileInfo)
            {
            IExceptionHandle lExceptionHandle = null;
            // The index points at the first part after the user segment and any content segment.
            object[,] lParameters = new object[,] { { "iFileNameParts", iFileNameParts }, { "iNextPartIndex", iNextPartIndex }, { "iFileInfo", iFileInfo } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "ContentLessonsUserFileNameParse(System.String[], System.Int32, GarviViaCommonLogicDecl1.SFileInfo)";
            // Null when a lesson position is found but its suffix is unknown, or when a file
            // number is missing.
            Nullable<FileLogicalTypesEnum> lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                // Both user-data parsers pass the same handling mode as the other private helpers.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                // The lesson "L" key is checked before "Dsid", so a tail that starts with
                // "L_<number>" is never read as dictionary data.
                iFileInfo.LessonPosition = LessonPositionGet(iFileNameParts, iNextPartIndex);
                // Example: a tail "L_4_Dictionary_1" starting at 6 gives LessonPosition 4, finds
                // "Dictionary" at 8 and the number 1 at 9.
                if (iFileInfo.LessonPosition != null)
                    {
                    // When the lesson position parses but the suffix is neither "Dictionary" nor
                    // "Tasks", the result stays null. Such names do not fall through to the
                    // dictionary or exam branches.
                    if (iFileNameParts.Length >= iNextPartIndex + 3 && iFileNameParts[iNextPartIndex + 2] == DICTIONARY_ANSWER_FILE_SUFFIX)
                        {
                        // The number sits at index + 3, the part after the suffix.
                        lResult = FileLogicalTypesEnum.LessonDictionariesData;
                        // A missing or non-numeric number clears the type, and the whole name is
                        // rejected.
                        FileNumberGet(iFileNameParts, iNextPartIndex + 3, out iFileInfo.FileNumber, ref lResult);
                        }
                    else
                        if (iFileNameParts.Length >= iNextPartIndex + 3 && iFileNameParts[iNextPartIndex + 2] == TASKS_ANSWER_FILE_SUFFIX)
                        {
                        // Same layout as the Dictionary branch, with only the suffix word
                        // different.
                        lResult = FileLogicalTypesEnum.LessonTasksData;
                        // The number is read from the same slot as in the Dictionary branch.
                        FileNumberGet(iFileNameParts, iNextPartIndex + 3, out iFileInfo.FileNumber, ref lResult);
                        }
                    }
                else
                    {
                    // Reached only when there is no "L_<number>" pair at this index.
                    iFileInfo.DictionaryShortID = DictionaryShortIDGet(iFileNameParts, iNextPartIndex);

                    if (iFileInfo.DictionaryShortID != null)
                        {
                        // "Learn" takes the place of a round or exam key, so its file number comes
                        // one part earlier (index + 3) than in the DLRid and DEid layouts (index +
                        // 4).
                        if (iFileNameParts.Length >= iNextPartIndex + 3 && iFileNameParts[iNextPartIndex + 2] == DICTIONARIES_LEARN_FILE_PREFIX)
                            {
                            // Example: "Dsid_d_Learn_2" from index 6 finds "Learn" at 8 and the
                            // number 2 at 9.
                            lResult = FileLogicalTypesEnum.DictionaryLearnData;
                            // Index + 3 here, against index + 4 in the GUID-keyed layouts below.
                            FileNumberGet(iFileNameParts, iNextPartIndex + 3, out iFileInfo.FileNumber, ref lResult);
                            }
                        else
                            {
                            // Example: "Dsid_d_DLRid_<r>_2" from index 6 gives the round GUID at 9
                            // and the number at 10.
                            iFileInfo.DictionaryLearnRoundID = DictionaryLearnRoundIDGet(iFileNameParts, iNextPartIndex + 2);

                            if (iFileInfo.DictionaryLearnRoundID != null)
                                {
                                // Same layout as the dictionary-content variant, but this branch
                                // gives the lessons-side type.
                                lResult = FileLogicalTypesEnum.DictionaryLearnRoundData;
                                FileNumberGet(iFileNameParts, iNextPartIndex + 4, out iFileInfo.FileNumber, ref lResult);
                                }
                            else
                                {
                                // Tried only when the learn-round key failed at the same index.
                                iFileInfo.DictionaryExamID = DictionaryExamIDGet(iFileNameParts, iNextPartIndex + 2);

                                if (iFileInfo.DictionaryExamID != null)
                                    {
                                    // With both the exam GUID and the number present, this is the
                                    // lessons-side dictionary exam type.
                                    lResult = FileLogicalTypesEnum.DictionaryExamData;
                                    // Same slot as the round number, since both keys carry a GUID
                                    // value.
                                    FileNumberGet(iFileNameParts, iNextPartIndex + 4, out iFileInfo.FileNumber, ref lResult);
                                    }
                                }
                            }
                        }
                    else
                        {
                        // This is the fallback for any tail that is neither a lesson nor a
                        // dictionary. It counts as exam data only if the part at iNextPartIndex is
                        // a number; otherwise FileNumberGet clears the type.
                        lResult = FileLogicalTypesEnum.ExamData;
                        // Example: "3" at index 6 gives ExamData with FileNumber 3, while "x"
                        // there clears the type.
                        FileNumberGet(iFileNameParts, iNextPartIndex, out iFileInfo.FileNumber, ref lResult);
                        }
                    }
                }
            catch (Exception lException)
                {
                // The result stays whatever was assigned before the failure.
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithStandardExceptionHandle, lExceptionHandle, lProcessingException, lRethrowedException,
                lParameters, lHandledException);

            // One of the six tail layouts, or null.
            return lResult;
            }
        /// <summary>
        /// Parses the part after "CLsid_&lt;id&gt;": "Main", "Common", "Exam", "Exam_Translations",
        /// "Lid_g[_Translations]" or "Did_g". Anything else returns null.
        /// </summary>
        private static Nullable<FileLogicalTypesEnum> ContentLessonsFileNameParse(String[] iFileNameParts, Int32 iNextPartIndex, SFileInfo iFileInfo)
            {
            IExceptionHandle lExceptionHandle = null;
            // The index passed in is always 2 from FileInfoGet, the part after the content short
            // ID.
            object[,] lParameters = new object[,] { { "iFileNameParts", iFileNameParts }, { "iNextPartIndex", iNextPartIndex }, { "iFileInfo", iFileInfo } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "ContentLessonsFileNameParse(System.String[], System.Int32, GarviViaCommonLogicDecl1.SFileInfo)";
            // Null when the part at the index is not a known key, or when the index is past the
            // end.
            Nullable<FileLogicalTypesEnum> lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                // Content parsers use the same handling mode as the user-data parsers.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                // This index is not bounds-checked. A name made only of "CLsid_<id>" throws here,
                // and the exception goes to the handler with the result left null.
                if (iFileNameParts[iNextPartIndex] == CONTENT_MAIN_FILE_PREFIX)
                    {
                    // Anything after "Main" is ignored, including the trailing "V" and version
                    // parts.
                    lResult = FileLogicalTypesEnum.LessonsContentMainData;
                    }
                else
                    if (iFileNameParts[iNextPartIndex] == LESSONS_CONTENT_COMMON_FILE_PREFIX)
                    {
                    // "Common" needs no further parts; the version, if any, was read by
                    // FileInfoGet.
                    lResult = FileLogicalTypesEnum.LessonsContentCommonData;
                    }
                else
                    if (iFileNameParts[iNextPartIndex] == LESSONS_CONTENT_EXAM_FILE_PREFIX)
                    {
                    // A length of at least index + 2 is needed to read the part right after
                    // "Exam".
                    if (iFileNameParts.Length >= iNextPartIndex + 2 && iFileNameParts[iNextPartIndex + 1] == LESSONS_CONTENT_TRANSLATIONS_FILE_PREFIX)
                        {
                        // Example: "CLsid_abc_Exam_Translations_V_3" has "Translations" at index
                        // 3.
                        lResult = FileLogicalTypesEnum.LessonsContentExamTranslationsData;
                        }
                    else
                        {
                        // Example: "CLsid_abc_Exam_V_3" has "V" after "Exam", so it is exam data,
                        // not translations. "CLsid_abc_Exam" fails the length check and also lands
                        // here.
                        lResult = FileLogicalTypesEnum.LessonsContentExamData;
                        }
                    }
                else
                    {
                    // A match needs "Lid" and a parseable GUID in the next part. Otherwise the Did
                    // key is tried at the same index.
                    iFileInfo.LessonID = LessonIDGet(iFileNameParts, iNextPartIndex);

                    if (iFileInfo.LessonID != null)
                        {
                        // "Translations" comes after the lesson GUID, at index + 2.
                        if (iFileNameParts.Length >= iNextPartIndex + 3 && iFileNameParts[iNextPartIndex + 2] == LESSONS_CONTENT_TRANSLATIONS_FILE_PREFIX)
                            {
                            // Example: "CLsid_abc_Lid_<g>_Translations_V_2" has "Translations" at
                            // index 4.
                            lResult = FileLogicalTypesEnum.LessonsContentLessonTranslationsData;
                            }
                        else
                            {
                            // Example: "CLsid_abc_Lid_<g>_V_2" has "V" at index 4, so it is plain
                            // lesson data.
                            lResult = FileLogicalTypesEnum.LessonsContentLessonData;
                            }
                        }
                    else
                        {
                        // Reached only after Main, Common, Exam and Lid have all failed at this
                        // index.
                        iFileInfo.DictionaryID = DictionaryIDGet(iFileNameParts, iNextPartIndex);

                        if (iFileInfo.DictionaryID != null)
                            {
                            // The dictionary GUID is the last field. Later parts other than the
                            // version are ignored.
                            lResult = FileLogicalTypesEnum.LessonsContentDictionaryData;
                            }
                        }
                    }
                }
            catch (Exception lException)
                {
                // An index past the end, as in a bare "CLsid_<id>" name, ends here with a null
                // result.
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithStandardExceptionHandle, lExceptionHandle, lProcessingException, lRethrowedException,
                lParameters, lHandledException);

            // The lessons content type, or null.
            return lResult;
            }
        /// <summary>
        /// Parses the part after "CDsid_&lt;id&gt;": "Main", "Common" or "Did_g". Like the lessons
        /// variant, it reads index 2 without a bounds check.
        /// </summary>
        private static Nullable<FileLogicalTypesEnum> ContentDictionaryFileNameParse(String[] iFileNameParts, Int32 iNextPartIndex, SFileInfo iFileInfo)
            {
            IExceptionHandle lExceptionHandle = null;
            // As with the lessons variant, FileInfoGet passes index 2.
            object[,] lParameters = new object[,] { { "iFileNameParts", iFileNameParts }, { "iNextPartIndex", iNextPartIndex }, { "iFileInfo", iFileInfo } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "ContentDictionaryFileNameParse(System.String[], System.Int32, GarviViaCommonLogicDecl1.SFileInfo)";
            Nullable<FileLogicalTypesEnum> lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                // Reads part 2 of a "CDsid_<id>_..." name.
                if (iFileNameParts[iNextPartIndex] == CONTENT_MAIN_FILE_PREFIX)
                    {
                    lResult = FileLogicalTypesEnum.LessonsContentMainData;
                    }
                else
                    if (iFileNameParts[iNextPartIndex] == DICTIONARY_CONTENT_COMMON_FILE_PREFIX)
                    {
                    // Matches only the exact token "Common". A lessons-only key such as "Exam"
                    // here gives null.
                    lResult = FileLogicalTypesEnum.DictionaryContentCommonData;
                    }
                else
                    {
                    // Only the Did key is tried. Dictionary content has no Lid or Exam branch.
                    iFileInfo.DictionaryID = DictionaryIDGet(iFileNameParts, iNextPartIndex);

                    if (iFileInfo.DictionaryID != null)
                        {
                        // Example: "CDsid_abc_Did_<g>_V_1" sets DictionaryID and gives this type.
                        lResult = FileLogicalTypesEnum.DictionaryContentDictionaryData;
                        }
                    }
                }
            catch (Exception lException)
                {
                // Handled the same way as the lessons content parser.
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithStandardExceptionHandle, lExceptionHandle, lProcessingException, lRethrowedException,
                lParameters, lHandledException);

            // A dictionary content type or null; FileInfoGet has already set ContentType to
            // Dictionary.
            return lResult;
            }
        /// <summary>
        /// Maps a logical type to the data type it is serialized as. Types without an entry here go
        /// to SystemExceptionThrow inside the try block, so they reach AfterBodyProcess like any
        /// other error.
        /// </summary>
        public static Type FileObjectTypeGet(FileLogicalTypesEnum iFileLogicalType)
            {
            IExceptionHandle lExceptionHandle = null;
            // The enum value is recorded so that the handler can report which type was
            // unsupported.
            object[,] lParameters = new object[,] { { "iFileLogicalType", iFileLogicalType } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "FileObjectTypeGet(GarviViaCommonLogicDecl1.FileLogicalTypesEnum)";
            // Stays null for an unmapped type, because SystemExceptionThrow is called before any
            // assignment.
            Type lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                // Each of the nine compared values appears once, so the order of the chain does
                // not change the result.
                if (iFileLogicalType == FileLogicalTypesEnum.LocalApplicationStatistics)
                    {
                    lResult = typeof(SApplicationStatistics);
                    }
                else
                    if (iFileLogicalType == FileLogicalTypesEnum.ExamData)
                    {
                    // Exam data without a key before its number maps here.
                    lResult = typeof(SExamRoamingUserData);
                    }
                else
                    if (iFileLogicalType == FileLogicalTypesEnum.LessonDictionariesData)
                    {
                    // The lesson "Dictionary" suffix files map to this type.
                    lResult = typeof(SDictionaryRoamingUserData);
                    }
                else
                    if (iFileLogicalType == FileLogicalTypesEnum.LessonTasksData)
                    {
                    // The lesson "Tasks" suffix files map to this type.
                    lResult = typeof(SLessonTaskRoamingUserData);
                    }
                else
                    if (iFileLogicalType == FileLogicalTypesEnum.LocalApplicationData)
                    {
                    lResult = typeof(SLocalApplicationData);
                    }
                else
                    if (iFileLogicalType == FileLogicalTypesEnum.LocalApplicationData2)
                    {
                    lResult = typeof(SLocalApplicationData2);
                    }
                else
                    if (iFileLogicalType == FileLogicalTypesEnum.DeviceRoamingData)
                    {
                    // Device names with no valid user segment map here.
                    lResult = typeof(SRoamingApplicationData);
                    }
                else
                    if (iFileLogicalType == FileLogicalTypesEnum.UserRoamingData)
                    {
                    lResult = typeof(SUserRoamingData);
                    }
                else
                    if (iFileLogicalType == FileLogicalTypesEnum.UserSession)
                    {
                    lResult = typeof(SApplicationStatistics);
                    }
                else
                    {
                    // Types that FileInfoGet can return but that are not listed above, such as
                    // ApplicationVersion or any content type, reach this call.
                    CExceptionService.SystemExceptionThrow("Неподдерживаемый тип файла", "Тип файла", iFileLogicalType);
                    }
                }
            catch (Exception lException)
                {
                // The exception from SystemExceptionThrow lands here like any other error.
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lProcessingException,
                lRethrowedException, lParameters, lHandledException);

            // A Type, or null for an unsupported logical type if AfterBodyProcess returns.
            return lResult;
            }
        /// <summary>
        /// Reads the file number at iStartIndex. If it is missing or not numeric, it sets
        /// ioFileLogicalType to null so that the caller rejects the name.
        /// </summary>
        private static void FileNumberGet(String[] iFileNameParts, Int32 iStartIndex, out Nullable<Int64> oFileNumber, ref Nullable<FileLogicalTypesEnum> ioFileLogicalType)
            {
            IExceptionHandle lExceptionHandle = null;
            // Records the logical type as it was on entry, before this call may clear it.
            object[,] lParameters = new object[,] { { "iFileNameParts", iFileNameParts }, { "iStartIndex", iStartIndex }, { "ioFileLogicalType", ioFileLogicalType } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "FileNumberGet(System.String[], System.Int32, System.Nullable<System.Int64>, System.Nullable<GarviViaCommonLogicDecl1.FileLogicalTypesEnum>)";
            // Holds the number until the out parameter is written at the end.
            Nullable<Int64> lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                // Example: with parts ending "Learn", "2" and the index on "2", this gives 2. A
                // name that stops before the index gives null.
                lResult = LongParamGet(iFileNameParts, iStartIndex);

                if (lResult == null)
                    {
                    // Clearing the caller's type is the only way this method reports failure,
                    // since it returns nothing.
                    ioFileLogicalType = null;
                    }
                }
            catch (Exception lException)
                {
                // The file number stays null here, and the type keeps its value from entry.
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithStandardExceptionHandle, lExceptionHandle, lProcessingException, lRethrowedException,
                lParameters, lHandledException);

            // The out parameter is assigned after AfterBodyProcess, so it is always set when the
            // method returns, even after a caught exception.
            oFileNumber = lResult;
            }
        /// <summary>
        /// Returns null instead of throwing when the index is past the end or the text is not an
        /// Int64. Int64.TryParse also accepts a leading sign and surrounding whitespace, so "-3"
        /// gives -3.
        /// </summary>
        private static Nullable<Int64> LongParamGet(String[] iFileNameParts, Int32 iStartIndex)
            {
            IExceptionHandle lExceptionHandle = null;
            // Callers pass either index 1 of the "_V_" split or a tail index past a key.
            object[,] lParameters = new object[,] { { "iFileNameParts", iFileNameParts }, { "iStartIndex", iStartIndex } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "LongParamGet(System.String[], System.Int32)";
            // Null stands for both "no such part" and "not a number".
            Nullable<Int64> lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                Int64 lValue;
                // Length >= iStartIndex + 1 keeps the index inside the array for the non-negative
                // indexes that callers here pass.
                if (iFileNameParts.Length >= iStartIndex + 1 && Int64.TryParse(iFileNameParts[iStartIndex], out lValue))
                    {
                    // Example: "2" gives 2, while "2a" and an empty part give null.
                    lResult = lValue;
                    }
                }
            catch (Exception lException)
                {
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithStandardExceptionHandle, lExceptionHandle, lProcessingException, lRethrowedException,
                lParameters, lHandledException);

            // Shared by FileInfoGet for the version and by FileNumberGet for file numbers.
            return lResult;
            }
        /// <summary>
        /// Matches "L_&lt;number&gt;" and returns the number as the lesson position.
        /// </summary>
        private static Nullable<Int64> LessonPositionGet(String[] iFileNameParts, Int32 iStartIndex)
            {
            IExceptionHandle lExceptionHandle = null;
            // Called by ContentLessonsUserFileNameParse at the first tail index.
            object[,] lParameters = new object[,] { { "iFileNameParts", iFileNameParts }, { "iStartIndex", iStartIndex } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "LessonPositionGet(System.String[], System.Int32)";
            // Null unless both the key and a numeric value are present.
            Nullable<Int64> lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                Int64 lValue;
                // Needs both the key and its value, hence Length >= index + 2. Example: "L","4"
                // gives 4; "L","x" gives null, and the caller then tries the Dsid key.
                if (iFileNameParts.Length >= iStartIndex + 2 && iFileNameParts[iStartIndex] == FILE_LESSON_PREFIX && Int64.TryParse(iFileNameParts[iStartIndex + 1], out lValue))
                    {
                    // Negative positions parse too, since TryParse accepts a sign.
                    lResult = lValue;
                    }
                }
            catch (Exception lException)
                {
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithStandardExceptionHandle, lExceptionHandle, lProcessingException, lRethrowedException,
                lParameters, lHandledException);

            return lResult;
            }
        /// <summary>
        /// oUserExist is true for "U_Null" and for "U_&lt;valid guid&gt;". oUserID is set only in
        /// the GUID case.
        /// </summary>
        private static void UserIDGet(String[] iFileNameParts, Int32 iStartIndex, out Boolean oUserExist, out Nullable<Guid> oUserID)
            {
            IExceptionHandle lExceptionHandle = null;
            // Only the inputs are listed; the out parameters have no value on entry.
            object[,] lParameters = new object[,] { { "iFileNameParts", iFileNameParts }, { "iStartIndex", iStartIndex } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "UserIDGet(System.String[], System.Int32, System.Boolean, System.Nullable<System.Guid>)";
            // False unless one of the two accepted forms is found.
            Boolean lUserExist = false;
            // Stays null for "U_Null" even though a user is reported.
            Nullable<Guid> lUserID = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                // The length check guards the value index, iStartIndex + 1.
                if (iFileNameParts.Length >= iStartIndex + 2 && iFileNameParts[iStartIndex] == FILE_USER_PREFIX)
                    {
                    // Checked before Guid.TryParse, since "Null" is not a GUID. The match is
                    // exact, so "null" is rejected.
                    if (iFileNameParts[iStartIndex + 1] == DEFAULT_USER_ID)
                        {
                        lUserExist = true;
                        }
                    else
                        {
                        Guid lParamValue;
                        // Guid.TryParse also accepts braced and 32-digit forms, so it takes more
                        // than the hyphenated text the builders write.
                        if (Guid.TryParse(iFileNameParts[iStartIndex + 1], out lParamValue))
                            {
                            lUserExist = true;
                            lUserID = lParamValue;
                            }
                        }
                    }
                }
            catch (Exception lException)
                {
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithStandardExceptionHandle, lExceptionHandle, lProcessingException, lRethrowedException,
                lParameters, lHandledException);

            // Assigned after AfterBodyProcess, so both out values are set on every path that
            // returns.
            oUserExist = lUserExist;
            oUserID = lUserID;
            }
        /// <summary>
        /// Matches "S_&lt;guid&gt;" at iStartIndex and returns the GUID. It returns null when the
        /// key, the value or the room for both is missing.
        /// </summary>
        private static Nullable<Guid> SessionIDGet(String[] iFileNameParts, Int32 iStartIndex)
            {
            IExceptionHandle lExceptionHandle = null;
            object[,] lParameters = new object[,] { { "iFileNameParts", iFileNameParts }, { "iStartIndex", iStartIndex } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "SessionIDGet(System.String[], System.Int32)";
            Nullable<Guid> lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                Guid lValue;
                // Example: parts "S","<guid>" at 4 and 5 give that GUID, while "S","abc" give null
                // and the caller tries the content keys.
                if (iFileNameParts.Length >= iStartIndex + 2 && iFileNameParts[iStartIndex] == FILE_SESSION_PREFIX && Guid.TryParse(iFileNameParts[iStartIndex + 1], out lValue))
                    {
                    lResult = lValue;
                    }
                }
            catch (Exception lException)
                {
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithStandardExceptionHandle, lExceptionHandle, lProcessingException, lRethrowedException,
                lParameters, lHandledException);

            // UserFileNameParse treats a non-null result as a session file.
            return lResult;
            }
        /// <summary>
        /// The short ID is returned as raw text with no validation, so any non-empty or empty value
        /// after "CLsid" is accepted.
        /// </summary>
        private static String ContentLessonsShortIDGet(String[] iFileNameParts, Int32 iStartIndex)
            {
            IExceptionHandle lExceptionHandle = null;
            object[,] lParameters = new object[,] { { "iFileNameParts", iFileNameParts }, { "iStartIndex", iStartIndex } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "ContentLessonsShortIDGet(System.String[], System.Int32)";
            String lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                // Example: parts "CLsid","abc" give "abc". A "CLsid" as the last part gives null
                // because its value is missing.
                if (iFileNameParts.Length >= iStartIndex + 2 && iFileNameParts[iStartIndex] == FILE_CONTENT_LESSONS_SHORTID_PREFIX)
                    {
                    // The value is returned as the raw part text.
                    lResult = iFileNameParts[iStartIndex + 1];
                    }
                }
            catch (Exception lException)
                {
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithStandardExceptionHandle, lExceptionHandle, lProcessingException, lRethrowedException,
                lParameters, lHandledException);

            return lResult;
            }
        /// <summary>
        /// Same as the lessons lookup, but for the "CDsid" key. The value is raw text, so "CDsid"
        /// followed by any part matches.
        /// </summary>
        private static String ContentDictionaryShortIDGet(String[] iFileNameParts, Int32 iStartIndex)
            {
            IExceptionHandle lExceptionHandle = null;
            object[,] lParameters = new object[,] { { "iFileNameParts", iFileNameParts }, { "iStartIndex", iStartIndex } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "ContentDictionaryShortIDGet(System.String[], System.Int32)";
            String lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                // Same bounds rule: the key and its value must both be inside the array.
                if (iFileNameParts.Length >= iStartIndex + 2 && iFileNameParts[iStartIndex] == FILE_CONTENT_DICTIONARY_SHORTID_PREFIX)
                    {
                    lResult = iFileNameParts[iStartIndex + 1];
                    }
                }
            catch (Exception lException)
                {
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithStandardExceptionHandle, lExceptionHandle, lProcessingException, lRethrowedException,
                lParameters, lHandledException);

            return lResult;
            }
        /// <summary>
        /// Returns the raw text after a "Dsid" key. Inside user names it is read right after the
        /// content segment, or right after the user segment when there is none.
        /// </summary>
        private static String DictionaryShortIDGet(String[] iFileNameParts, Int32 iStartIndex)
            {
            IExceptionHandle lExceptionHandle = null;
            object[,] lParameters = new object[,] { { "iFileNameParts", iFileNameParts }, { "iStartIndex", iStartIndex } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "DictionaryShortIDGet(System.String[], System.Int32)";
            String lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                // Example: "Dsid","d" at 6 and 7 give "d".
                if (iFileNameParts.Length >= iStartIndex + 2 && iFileNameParts[iStartIndex] == FILE_DICTIONARY_SHORTID_PREFIX)
                    {
                    lResult = iFileNameParts[iStartIndex + 1];
                    }
                }
            catch (Exception lException)
                {
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithStandardExceptionHandle, lExceptionHandle, lProcessingException, lRethrowedException,
                lParameters, lHandledException);

            return lResult;
            }
        /// <summary>
        /// Matches "Did_&lt;guid&gt;". Both content parsers call it at index 2, after the content
        /// short ID.
        /// </summary>
        private static Nullable<Guid> DictionaryIDGet(String[] iFileNameParts, Int32 iStartIndex)
            {
            IExceptionHandle lExceptionHandle = null;
            object[,] lParameters = new object[,] { { "iFileNameParts", iFileNameParts }, { "iStartIndex", iStartIndex } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "DictionaryIDGet(System.String[], System.Int32)";
            Nullable<Guid> lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                Guid lValue;
                // A malformed GUID gives null, so the caller's type stays null.
                if (iFileNameParts.Length >= iStartIndex + 2 && iFileNameParts[iStartIndex] == FILE_DICTIONARY_ID_PREFIX && Guid.TryParse(iFileNameParts[iStartIndex + 1], out lValue))
                    {
                    lResult = lValue;
                    }
                }
            catch (Exception lException)
                {
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithStandardExceptionHandle, lExceptionHandle, lProcessingException, lRethrowedException,
                lParameters, lHandledException);

            return lResult;
            }
        /// <summary>
        /// Matches "DLRid_&lt;guid&gt;". Both user-data parsers call it two parts after "Dsid".
        /// </summary>
        private static Nullable<Guid> DictionaryLearnRoundIDGet(String[] iFileNameParts, Int32 iStartIndex)
            {
            IExceptionHandle lExceptionHandle = null;
            object[,] lParameters = new object[,] { { "iFileNameParts", iFileNameParts }, { "iStartIndex", iStartIndex } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "DictionaryLearnRoundIDGet(System.String[], System.Int32)";
            Nullable<Guid> lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                Guid lValue;
                // A non-null result makes the caller read the file number two parts further on.
                if (iFileNameParts.Length >= iStartIndex + 2 && iFileNameParts[iStartIndex] == FILE_DICTIONARY_LEARN_ROUND_PREFIX && Guid.TryParse(iFileNameParts[iStartIndex + 1], out lValue))
                    {
                    lResult = lValue;
                    }
                }
            catch (Exception lException)
                {
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithStandardExceptionHandle, lExceptionHandle, lProcessingException, lRethrowedException,
                lParameters, lHandledException);

            return lResult;
            }
        /// <summary>
        /// Matches "DEid_&lt;guid&gt;". It is tried only after the learn-round key at the same
        /// index has failed.
        /// </summary>
        private static Nullable<Guid> DictionaryExamIDGet(String[] iFileNameParts, Int32 iStartIndex)
            {
            IExceptionHandle lExceptionHandle = null;
            object[,] lParameters = new object[,] { { "iFileNameParts", iFileNameParts }, { "iStartIndex", iStartIndex } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "DictionaryExamIDGet(System.String[], System.Int32)";
            Nullable<Guid> lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                Guid lValue;
                // Same key-then-GUID check as the round lookup, at the same position.
                if (iFileNameParts.Length >= iStartIndex + 2 && iFileNameParts[iStartIndex] == FILE_DICTIONARY_EXAM_PREFIX && Guid.TryParse(iFileNameParts[iStartIndex + 1], out lValue))
                    {
                    lResult = lValue;
                    }
                }
            catch (Exception lException)
                {
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithStandardExceptionHandle, lExceptionHandle, lProcessingException, lRethrowedException,
                lParameters, lHandledException);

            return lResult;
            }
        /// <summary>
        /// Matches "Lid_&lt;guid&gt;" right after a lessons content short ID.
        /// </summary>
        private static Nullable<Guid> LessonIDGet(String[] iFileNameParts, Int32 iStartIndex)
            {
            IExceptionHandle lExceptionHandle = null;
            object[,] lParameters = new object[,] { { "iFileNameParts", iFileNameParts }, { "iStartIndex", iStartIndex } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "LessonIDGet(System.String[], System.Int32)";
            Nullable<Guid> lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                Guid lValue;
                // A failed match makes ContentLessonsFileNameParse try the Did key next.
                if (iFileNameParts.Length >= iStartIndex + 2 && iFileNameParts[iStartIndex] == FILE_LESSON_ID_PREFIX && Guid.TryParse(iFileNameParts[iStartIndex + 1], out lValue))
                    {
                    lResult = lValue;
                    }
                }
            catch (Exception lException)
                {
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithStandardExceptionHandle, lExceptionHandle, lProcessingException, lRethrowedException,
                lParameters, lHandledException);

            return lResult;
            }
        /// <summary>
        /// Matches "D_&lt;guid&gt;". FileInfoGet calls it only at index 0, and only after both
        /// content keys have failed.
        /// </summary>
        private static Nullable<Guid> DeviceIDGet(String[] iFileNameParts, Int32 iStartIndex)
            {
            IExceptionHandle lExceptionHandle = null;
            object[,] lParameters = new object[,] { { "iFileNameParts", iFileNameParts }, { "iStartIndex", iStartIndex } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "DeviceIDGet(System.String[], System.Int32)";
            Nullable<Guid> lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                Guid lValue;
                // Example: "D","<guid>" give that GUID, while "D","x" give null and FileInfoGet
                // returns null.
                if (iFileNameParts.Length >= iStartIndex + 2 && iFileNameParts[iStartIndex] == FILE_DEVICE_PREFIX && Guid.TryParse(iFileNameParts[iStartIndex + 1], out lValue))
                    {
                    lResult = lValue;
                    }
                }
            catch (Exception lException)
                {
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithStandardExceptionHandle, lExceptionHandle, lProcessingException, lRethrowedException,
                lParameters, lHandledException);

            return lResult;
            }

        #region Получение основного префикса имени файла
        /// <summary>
        /// Gives "CLsid_&lt;id&gt;". A null ID concatenates as an empty string, which gives
        /// "CLsid_".
        /// </summary>
        private static String LessonsContentPrefixGet(String iContentShortID)
            {
            IExceptionHandle lExceptionHandle = null;
            object[,] lParameters = new object[,] { { "iContentShortID", iContentShortID } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "LessonsContentPrefixGet(System.String)";
            String lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                // Every lessons content builder starts with this, so part 0 is "CLsid" and part 1
                // is the short ID, which is what FileInfoGet checks first.
                lResult = FILE_CONTENT_LESSONS_SHORTID_PREFIX + FILE_PARAM_SEPARATOR + iContentShortID;
                }
            catch (Exception lException)
                {
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithStandardExceptionHandle, lExceptionHandle, lProcessingException, lRethrowedException,
                lParameters, lHandledException);

            return lResult;
            }
        /// <summary>
        /// Gives "CDsid_&lt;id&gt;", the dictionary-content counterpart of the lessons prefix.
        /// FileInfoGet checks it only after the "CLsid" test fails.
        /// </summary>
        private static String DictionaryContentPrefixGet(String iContentShortID)
            {
            IExceptionHandle lExceptionHandle = null;
            object[,] lParameters = new object[,] { { "iContentShortID", iContentShortID } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "DictionaryContentPrefixGet(System.String)";
            String lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                // As with the lessons prefix, a null ID gives "CDsid_" followed by nothing.
                lResult = FILE_CONTENT_DICTIONARY_SHORTID_PREFIX + FILE_PARAM_SEPARATOR + iContentShortID;
                }
            catch (Exception lException)
                {
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithStandardExceptionHandle, lExceptionHandle, lProcessingException, lRethrowedException,
                lParameters, lHandledException);

            return lResult;
            }
        #endregion
        #region Формирование основной версии имяфайла
        /// <summary>
        /// Example: ("abc", 3) gives "CLsid_abc_Main_V_3.pbf2", and ("abc", null) gives
        /// "CLsid_abc_Main.pbf2".
        /// </summary>
        public static String LessonsContentMainFileNameGet(String iContentShortID, Nullable<Int64> iVersion)
            {
            IExceptionHandle lExceptionHandle = null;
            object[,] lParameters = new object[,] { { "iContentShortID", iContentShortID }, { "iVersion", iVersion } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "LessonsContentMainFileNameGet(System.String, System.Nullable<System.Int64>)";
            String lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                // The helper has its own exception wrapper. If it returns null, C# concatenation
                // treats that as empty text for the additions below.
                lResult = LessonsContentPrefixGet(iContentShortID);
                // "Main" lands at index 2, where the content parser looks first.
                lResult += FILE_PARAM_SEPARATOR + CONTENT_MAIN_FILE_PREFIX;
                // The version is optional. When it is present it is written as "_V_<n>" before the
                // extension, which is the marker FileInfoGet splits on.
                if (iVersion != null)
                    {
                    lResult += FILE_PARAM_SEPARATOR + FILE_VERSION_PREFIX + FILE_PARAM_SEPARATOR + iVersion.Value.ToString();
                    }

                // The parser maps this extension to Protobuf2Serialization.
                lResult += FILE_EXTENSION_SEPARATOR + PROTOBUF2_FILE_EXTENSION;
                }
            catch (Exception lException)
                {
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lProcessingException,
                lRethrowedException, lParameters, lHandledException);

            return lResult;
            }
        /// <summary>
        /// Example: ("abc", 3) gives "CDsid_abc_Main_V_3.pbf2".
        /// </summary>
        public static String DictionaryContentMainFileNameGet(String iContentShortID, Nullable<Int64> iVersion)
            {
            IExceptionHandle lExceptionHandle = null;
            object[,] lParameters = new object[,] { { "iContentShortID", iContentShortID }, { "iVersion", iVersion } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "DictionaryContentMainFileNameGet(System.String, System.Nullable<System.Int64>)";
            String lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                // Builds the dictionary-content prefix instead of the lessons prefix; the rest of
                // the layout is the same.
                lResult = DictionaryContentPrefixGet(iContentShortID);
                lResult += FILE_PARAM_SEPARATOR + CONTENT_MAIN_FILE_PREFIX;
                // Example: ("abc", null) gives "CDsid_abc_Main.pbf2".
                if (iVersion != null)
                    {
                    lResult += FILE_PARAM_SEPARATOR + FILE_VERSION_PREFIX + FILE_PARAM_SEPARATOR + iVersion.Value.ToString();
                    }

                // The same single extension as every other full-name builder.
                lResult += FILE_EXTENSION_SEPARATOR + PROTOBUF2_FILE_EXTENSION;
                }
            catch (Exception lException)
                {
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lProcessingException,
                lRethrowedException, lParameters, lHandledException);

            return lResult;
            }
        #endregion
        #region Формирование общей версии имени файла
        /// <summary>
        /// Example: ("abc", 4) gives "CLsid_abc_Common_V_4.pbf2", which FileInfoGet reads as
        /// LessonsContentCommonData with version 4.
        /// </summary>
        public static String LessonsContentCommonFileNameGet(String iContentShortID, Nullable<Int64> iVersion)
            {
            IExceptionHandle lExceptionHandle = null;
            object[,] lParameters = new object[,] { { "iContentShortID", iContentShortID }, { "iVersion", iVersion } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "LessonsContentCommonFileNameGet(System.String, System.Nullable<System.Int64>)";
            String lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                lResult = LessonsContentPrefixGet(iContentShortID);
                // "Common" lands at index 2 of the split.
                lResult += FILE_PARAM_SEPARATOR + LESSONS_CONTENT_COMMON_FILE_PREFIX;
                if (iVersion != null)
                    {
                    // Concatenating the nullable value here gives the same text as
                    // iVersion.Value.ToString(), because the null case is excluded above.
                    lResult += FILE_PARAM_SEPARATOR + FILE_VERSION_PREFIX + FILE_PARAM_SEPARATOR + iVersion;
                    }

                // The extension is added last, after the optional version.
                lResult += FILE_EXTENSION_SEPARATOR + PROTOBUF2_FILE_EXTENSION;
                }
            catch (Exception lException)
                {
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lProcessingException,
                lRethrowedException, lParameters, lHandledException);

            return lResult;
            }
        /// <summary>
        /// Example: ("abc", null) gives "CDsid_abc_Common.pbf2", which parses as
        /// DictionaryContentCommonData.
        /// </summary>
        public static String DictionaryContentCommonFileNameGet(String iContentShortID, Nullable<Int64> iVersion)
            {
            IExceptionHandle lExceptionHandle = null;
            object[,] lParameters = new object[,] { { "iContentShortID", iContentShortID }, { "iVersion", iVersion } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "DictionaryContentCommonFileNameGet(System.String, System.Nullable<System.Int64>)";
            String lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                lResult = DictionaryContentPrefixGet(iContentShortID);
                lResult += FILE_PARAM_SEPARATOR + DICTIONARY_CONTENT_COMMON_FILE_PREFIX;
                if (iVersion != null)
                    {
                    // The version marker follows "Common", so it does not disturb index 2.
                    lResult += FILE_PARAM_SEPARATOR + FILE_VERSION_PREFIX + FILE_PARAM_SEPARATOR + iVersion;
                    }

                lResult += FILE_EXTENSION_SEPARATOR + PROTOBUF2_FILE_EXTENSION;
                }
            catch (Exception lException)
                {
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lProcessingException,
                lRethrowedException, lParameters, lHandledException);

            return lResult;
            }
        #endregion
        #region Формирование версии имени файла для урока контента уроков
        /// <summary>
        /// Example: a lesson GUID and version 2 give "CLsid_&lt;id&gt;_Lid_&lt;guid&gt;_V_2.pbf2".
        /// </summary>
        public static String LessonsContentLessonFileNameGet(String iContentShortID, Guid iLessonID, Nullable<Int64> iVersion)
            {
            IExceptionHandle lExceptionHandle = null;
            object[,] lParameters = new object[,] { { "iContentShortID", iContentShortID }, { "iLessonID", iLessonID }, { "iVersion", iVersion } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "LessonsContentLessonFileNameGet(System.String, System.Guid, System.Nullable<System.Int64>)";
            String lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                lResult = LessonsContentPrefixGet(iContentShortID);
                // Guid.ToString() gives the hyphenated form, which LessonIDGet parses back with
                // Guid.TryParse without adding parts.
                lResult = lResult + FILE_PARAM_SEPARATOR + FILE_LESSON_ID_PREFIX + FILE_PARAM_SEPARATOR + iLessonID.ToString();
                if (iVersion != null)
                    {
                    // The marker comes after the GUID, so index 4 is "V" and the parser picks
                    // plain lesson data.
                    lResult += FILE_PARAM_SEPARATOR + FILE_VERSION_PREFIX + FILE_PARAM_SEPARATOR + iVersion;
                    }

                lResult += FILE_EXTENSION_SEPARATOR + PROTOBUF2_FILE_EXTENSION;
                }
            catch (Exception lException)
                {
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lProcessingException,
                lRethrowedException, lParameters, lHandledException);

            return lResult;
            }
        #endregion
        #region Формирование версии имени файла для словаря контента уроков
        /// <summary>
        /// Gives "CLsid_&lt;id&gt;_Did_&lt;guid&gt;[_V_n].pbf2". The parser reaches the Did key
        /// only after Main, Common, Exam and Lid fail at index 2.
        /// </summary>
        public static String LessonsContentDictionaryFileNameGet(String iContentShortID, Guid iDictionaryID, Nullable<Int64> iVersion)
            {
            IExceptionHandle lExceptionHandle = null;
            object[,] lParameters = new object[,] { { "iContentShortID", iContentShortID }, { "iDictionaryID", iDictionaryID }, { "iVersion", iVersion } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "LessonsContentDictionaryFileNameGet(System.String, System.Guid, System.Nullable<System.Int64>)";
            String lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                lResult = LessonsContentPrefixGet(iContentShortID);
                // The GUID sits at index 3, read by DictionaryIDGet.
                lResult = lResult + FILE_PARAM_SEPARATOR + FILE_DICTIONARY_ID_PREFIX + FILE_PARAM_SEPARATOR + iDictionaryID.ToString();
                if (iVersion != null)
                    {
                    lResult += FILE_PARAM_SEPARATOR + FILE_VERSION_PREFIX + FILE_PARAM_SEPARATOR + iVersion;
                    }

                lResult += FILE_EXTENSION_SEPARATOR + PROTOBUF2_FILE_EXTENSION;
                }
            catch (Exception lException)
                {
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lProcessingException,
                lRethrowedException, lParameters, lHandledException);

            return lResult;
            }
        #endregion
        #region Формирование версии имени файла для словаря контента словарей
        /// <summary>
        /// Gives "CDsid_&lt;id&gt;_Did_&lt;guid&gt;[_V_n].pbf2", which parses as
        /// DictionaryContentDictionaryData.
        /// </summary>
        public static String DictionaryContentDictionaryFileNameGet(String iContentShortID, Guid iDictionaryID, Nullable<Int64> iVersion)
            {
            IExceptionHandle lExceptionHandle = null;
            object[,] lParameters = new object[,] { { "iContentShortID", iContentShortID }, { "iDictionaryID", iDictionaryID }, { "iVersion", iVersion } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "DictionaryContentDictionaryFileNameGet(System.String, System.Guid, System.Nullable<System.Int64>)";
            String lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                lResult = DictionaryContentPrefixGet(iContentShortID);
                // Same layout as the lessons variant; only the prefix decides the content type.
                lResult = lResult + FILE_PARAM_SEPARATOR + FILE_DICTIONARY_ID_PREFIX + FILE_PARAM_SEPARATOR + iDictionaryID.ToString();
                if (iVersion != null)
                    {
                    lResult += FILE_PARAM_SEPARATOR + FILE_VERSION_PREFIX + FILE_PARAM_SEPARATOR + iVersion;
                    }

                lResult += FILE_EXTENSION_SEPARATOR + PROTOBUF2_FILE_EXTENSION;
                }
            catch (Exception lException)
                {
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lProcessingException,
                lRethrowedException, lParameters, lHandledException);

            return lResult;
            }
        #endregion
        #region Формирование версии имени файла для перевода контента уроков для урока
        /// <summary>
        /// "Translations" sits after the lesson GUID, which is where ContentLessonsFileNameParse
        /// looks for it.
        /// </summary>
        public static String LessonsContentTranslationsFileNameGet(String iContentShortID, Guid iLessonID, Nullable<Int64> iVersion)
            {
            IExceptionHandle lExceptionHandle = null;
            object[,] lParameters = new object[,] { { "iContentShortID", iContentShortID }, { "iLessonID", iLessonID }, { "iVersion", iVersion } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "LessonsContentTranslationsFileNameGet(System.String, System.Guid, System.Nullable<System.Int64>)";
            String lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                lResult = LessonsContentPrefixGet(iContentShortID);
                // Example: content "abc", GUID g and version 2 give
                // "CLsid_abc_Lid_g_Translations_V_2.pbf2".
                lResult = lResult + FILE_PARAM_SEPARATOR + FILE_LESSON_ID_PREFIX + FILE_PARAM_SEPARATOR + iLessonID.ToString() + FILE_PARAM_SEPARATOR +
                    LESSONS_CONTENT_TRANSLATIONS_FILE_PREFIX;

                if (iVersion != null)
                    {
                    lResult += FILE_PARAM_SEPARATOR + FILE_VERSION_PREFIX + FILE_PARAM_SEPARATOR + iVersion;
                    }

                lResult += FILE_EXTENSION_SEPARATOR + PROTOBUF2_FILE_EXTENSION;
                }
            catch (Exception lException)
                {
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lProcessingException,
                lRethrowedException, lParameters, lHandledException);

            return lResult;
            }
        #endregion
        #region Формирование версий имен файлов для общего теста контента уроков
        /// <summary>
        /// Gives "CLsid_&lt;id&gt;_Exam[_V_n].pbf2". Without a version the split ends at "Exam",
        /// and the parser's length check then picks exam data, not translations.
        /// </summary>
        public static String LessonsContentExamFileNameGet(String iContentShortID, Nullable<Int64> iVersion)
            {
            IExceptionHandle lExceptionHandle = null;
            object[,] lParameters = new object[,] { { "iContentShortID", iContentShortID }, { "iVersion", iVersion } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "LessonsContentExamFileNameGet(System.String, System.Nullable<System.Int64>)";
            String lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                lResult = LessonsContentPrefixGet(iContentShortID);
                // "Exam" is the last fixed part. The next part is either "V" or nothing.
                lResult += FILE_PARAM_SEPARATOR + LESSONS_CONTENT_EXAM_FILE_PREFIX;

                if (iVersion != null)
                    {
                    lResult += FILE_PARAM_SEPARATOR + FILE_VERSION_PREFIX + FILE_PARAM_SEPARATOR + iVersion;
                    }

                lResult += FILE_EXTENSION_SEPARATOR + PROTOBUF2_FILE_EXTENSION;
                }
            catch (Exception lException)
                {
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lProcessingException,
                lRethrowedException, lParameters, lHandledException);

            return lResult;
            }
        /// <summary>
        /// Gives "CLsid_&lt;id&gt;_Exam_Translations[_V_n].pbf2". Both Translations constants have
        /// the same text, so the parser can check for either one.
        /// </summary>
        public static String LessonsContentExamTranslationsFileNameGet(String iContentShortID, Nullable<Int64> iVersion)
            {
            IExceptionHandle lExceptionHandle = null;
            object[,] lParameters = new object[,] { { "iContentShortID", iContentShortID }, { "iVersion", iVersion } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "LessonsContentExamTranslationsFileNameGet(System.String, System.Nullable<System.Int64>)";
            String lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                lResult = LessonsContentPrefixGet(iContentShortID);
                // Two parts are added: "Exam" at index 2 and "Translations" at index 3.
                lResult += FILE_PARAM_SEPARATOR + LESSONS_CONTENT_EXAM_FILE_PREFIX + FILE_PARAM_SEPARATOR + LESSONS_CONTENT_EXAM_TRANSLATIONS_FILE_PREFIX;

                if (iVersion != null)
                    {
                    lResult += FILE_PARAM_SEPARATOR + FILE_VERSION_PREFIX + FILE_PARAM_SEPARATOR + iVersion;
                    }

                lResult += FILE_EXTENSION_SEPARATOR + PROTOBUF2_FILE_EXTENSION;
                }
            catch (Exception lException)
                {
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lProcessingException,
                lRethrowedException, lParameters, lHandledException);

            return lResult;
            }
        #endregion
        #region Формирование версии имени файла статистики приложения
        /// <summary>
        /// Example: 5 gives "ApplicationStatistics_V_5.pbf2".
        /// </summary>
        public static String ApplicationStatisticsFileNameGet(Int64 iVersion)
            {
            IExceptionHandle lExceptionHandle = null;
            object[,] lParameters = new object[,] { { "iVersion", iVersion } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "ApplicationStatisticsFileNameGet(System.Int64)";
            String lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                // The version is required here, unlike the nullable builders. Part 0 stays
                // "ApplicationStatistics" whatever the number is.
                lResult = STATISTICS_FILE_NAME_LOCAL_WITHOUT_VERSION_AND_EXTENSION + FILE_PARAM_SEPARATOR + FILE_VERSION_PREFIX + FILE_PARAM_SEPARATOR + iVersion +
                    FILE_EXTENSION_SEPARATOR + PROTOBUF2_FILE_EXTENSION;
                }
            catch (Exception lException)
                {
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lProcessingException,
                lRethrowedException, lParameters, lHandledException);

            return lResult;
            }
        #endregion
        #region Формирование версии имени файла версии приложения
        /// <summary>
        /// Example: 9 gives "ApplicationVersion_V_9.pbf2" and null gives "ApplicationVersion.pbf2".
        /// Both parse as ApplicationVersion because only part 0 is compared.
        /// </summary>
        public static String ApplicationVersionFileNameGet(Nullable<Int64> iVersion)
            {
            IExceptionHandle lExceptionHandle = null;
            object[,] lParameters = new object[,] { { "iVersion", iVersion } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "ApplicationVersionFileNameGet(System.Nullable<System.Int64>)";
            String lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                lResult = APPLICATION_VERSION_FILE_PREFIX;

                if (iVersion != null)
                    {
                    // On a non-null Nullable, ToString() gives the number's text.
                    lResult += FILE_PARAM_SEPARATOR + FILE_VERSION_PREFIX + FILE_PARAM_SEPARATOR + iVersion.ToString();
                    }

                lResult += FILE_EXTENSION_SEPARATOR + PROTOBUF2_FILE_EXTENSION;
                }
            catch (Exception lException)
                {
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lProcessingException,
                lRethrowedException, lParameters, lHandledException);

            return lResult;
            }
        #endregion
        #region Формирование имени файла данных сессии пользователя в роуминге
        /// <summary>
        /// There is no version or extension. FileInfoGet cannot parse this name until
        /// FileNameWithVersionAndExtensionGet has added them.
        /// </summary>
        public static String UserSessionFileNameGet(Guid iDeviceID, Guid iUserID, Guid iSessionID)
            {
            IExceptionHandle lExceptionHandle = null;
            object[,] lParameters = new object[,] { { "iDeviceID", iDeviceID }, { "iUserID", iUserID }, { "iSessionID", iSessionID } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "UserSessionFileNameGet(System.Guid, System.Guid, System.Guid)";
            String lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                // The parts come out as D, device, U, user, S, session at indexes 0 to 5, matching
                // the device check at 0, the user check at 2 and the session check at 4.
                lResult = FILE_DEVICE_PREFIX + FILE_PARAM_SEPARATOR + iDeviceID.ToString() + FILE_PARAM_SEPARATOR + FILE_USER_PREFIX + FILE_PARAM_SEPARATOR + iUserID.ToString() +
                    FILE_PARAM_SEPARATOR + FILE_SESSION_PREFIX + FILE_PARAM_SEPARATOR + iSessionID.ToString();
                }
            catch (Exception lException)
                {
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lProcessingException,
                lRethrowedException, lParameters, lHandledException);

            return lResult;
            }
        #endregion
        #region Формирование имени файла данных общих данных пользователя в роуминге
        /// <summary>
        /// Gives "D_&lt;device&gt;_U_&lt;user&gt;_UserRoamingData". The suffix lands two places
        /// after the user key, which is where UserFileNameParse checks for it.
        /// </summary>
        public static String UserRoamingDataFileNameGet(Guid iDeviceID, Guid iUserID)
            {
            IExceptionHandle lExceptionHandle = null;
            object[,] lParameters = new object[,] { { "iDeviceID", iDeviceID }, { "iUserID", iUserID } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "UserRoamingDataFileNameGet(System.Guid, System.Guid)";
            String lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                // The user parameter is a plain Guid, so this builder never writes "U_Null".
                lResult = FILE_DEVICE_PREFIX + FILE_PARAM_SEPARATOR + iDeviceID.ToString() + FILE_PARAM_SEPARATOR + FILE_USER_PREFIX + FILE_PARAM_SEPARATOR + iUserID.ToString() +
                    FILE_PARAM_SEPARATOR + USER_ROAMING_DATA_FILE_SUFFIX;
                }
            catch (Exception lException)
                {
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lProcessingException,
                lRethrowedException, lParameters, lHandledException);

            return lResult;
            }
        #endregion
        #region Формирование имени файла данных локального приложения
        /// <summary>
        /// Example: 1 gives "LocalApplicationData_V_1.pbf2", which parses as LocalApplicationData
        /// with version 1.
        /// </summary>
        public static String LocalApplicationDataFileNameGet(Int64 iVersion)
            {
            IExceptionHandle lExceptionHandle = null;
            object[,] lParameters = new object[,] { { "iVersion", iVersion } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "LocalApplicationDataFileNameGet(System.Int64)";
            String lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                // The version marker always follows the name, so FileInfoGet can always read the
                // version.
                lResult = SETTINGS_FILE_NAME_LOCAL_WITHOUT_VERSION_AND_EXTENSION + FILE_PARAM_SEPARATOR + FILE_VERSION_PREFIX + FILE_PARAM_SEPARATOR + iVersion +
                    FILE_EXTENSION_SEPARATOR + PROTOBUF2_FILE_EXTENSION;
                }
            catch (Exception lException)
                {
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lProcessingException,
                lRethrowedException, lParameters, lHandledException);

            return lResult;
            }
        #endregion
        #region Формирование имени файла данных локального приложения 2
        /// <summary>
        /// Example: 1 gives "LocalApplicationData2_V_1.pbf2". The trailing "2" is part of part 0,
        /// so the name maps to LocalApplicationData2.
        /// </summary>
        public static String LocalApplicationData2FileNameGet(Int64 iVersion)
            {
            IExceptionHandle lExceptionHandle = null;
            object[,] lParameters = new object[,] { { "iVersion", iVersion } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "LocalApplicationData2FileNameGet(System.Int64)";
            String lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                // Same layout as the first settings file with a different leading name.
                lResult = SETTINGS_FILE_NAME_LOCAL2_WITHOUT_VERSION_AND_EXTENSION + FILE_PARAM_SEPARATOR + FILE_VERSION_PREFIX + FILE_PARAM_SEPARATOR + iVersion +
                    FILE_EXTENSION_SEPARATOR + PROTOBUF2_FILE_EXTENSION;
                }
            catch (Exception lException)
                {
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lProcessingException,
                lRethrowedException, lParameters, lHandledException);

            return lResult;
            }
        #endregion
        #region Формирование имени файла данных общих данных приложения в роуминге
        /// <summary>
        /// Example: a device GUID and version 7 give "D_&lt;guid&gt;_V_7.pbf2". It has no user
        /// segment, so it parses as DeviceRoamingData.
        /// </summary>
        public static String RoamingApplicationDataFileNameGet(Guid iDeviceID, Nullable<Int64> iVersion)
            {
            IExceptionHandle lExceptionHandle = null;
            object[,] lParameters = new object[,] { { "iDeviceID", iDeviceID }, { "iVersion", iVersion } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "RoamingApplicationDataFileNameGet(System.Guid, System.Nullable<System.Int64>)";
            String lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                // Only the device key and GUID, so a user parse finds either "V" or nothing at
                // index 2.
                lResult = FILE_DEVICE_PREFIX + FILE_PARAM_SEPARATOR + iDeviceID.ToString();
                if (iVersion != null)
                    {
                    // With no version the split has just two parts, and UserIDGet's length check
                    // reports no user.
                    lResult += FILE_PARAM_SEPARATOR + FILE_VERSION_PREFIX + FILE_PARAM_SEPARATOR + iVersion;
                    }

                lResult += FILE_EXTENSION_SEPARATOR + PROTOBUF2_FILE_EXTENSION;
                }
            catch (Exception lException)
                {
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lProcessingException,
                lRethrowedException, lParameters, lHandledException);

            return lResult;
            }
        #endregion
        #region Формирование полного имени файла
        /// <summary>
        /// Adds the optional "_V_&lt;n&gt;" and the ".pbf2" extension to a name built by one of the
        /// ...WithoutVersionAndExtensionGet methods. A null version gives just "&lt;name&gt;.pbf2".
        /// </summary>
        public static String FileNameWithVersionAndExtensionGet(String iFileNameWithoutVersionAndExtension, Nullable<Int64> iVersion)
            {
            IExceptionHandle lExceptionHandle = null;
            object[,] lParameters = new object[,] { { "iFileNameWithoutVersionAndExtension", iFileNameWithoutVersionAndExtension }, { "iVersion", iVersion } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "FileNameWithVersionAndExtensionGet(System.String, System.Nullable<System.Int64>)";
            String lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                // Example: "D_<g>_U_<u>_CLsid_c_3" with version 2 gives
                // "D_<g>_U_<u>_CLsid_c_3_V_2.pbf2". FileInfoGet then splits off "_V_2" and still
                // finds the number 3 at index 6.
                lResult = iFileNameWithoutVersionAndExtension;
                if (iVersion != null)
                    {
                    // Written the same way as in the other builders, so FileInfoGet's "_V_" split
                    // finds it.
                    lResult += FILE_PARAM_SEPARATOR + FILE_VERSION_PREFIX + FILE_PARAM_SEPARATOR + iVersion.ToString();
                    }

                lResult += FILE_EXTENSION_SEPARATOR + PROTOBUF2_FILE_EXTENSION;
                }
            catch (Exception lException)
                {
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lProcessingException,
                lRethrowedException, lParameters, lHandledException);

            return lResult;
            }
        #endregion
        #region Формирование имени файла данных словаря контента уроков в роуминге
        /// <summary>
        /// Example: content "c", dictionary "d", number 2 give
        /// "D_&lt;g&gt;_U_&lt;u&gt;_CLsid_c_Dsid_d_Learn_2".
        /// </summary>
        public static String RoamingLessonsContentDictionaryLearnDataFileWithoutVersionAndExtensionGet(Guid iDeviceID, Guid iUserID, String iContentShortID, String iDictionaryShortID,
            Int64 iFileNumber)
            {
            IExceptionHandle lExceptionHandle = null;
            object[,] lParameters = new object[,] { { "iDeviceID", iDeviceID }, { "iUserID", iUserID }, { "iContentShortID", iContentShortID }, { "iDictionaryShortID", iDictionaryShortID },
                { "iFileNumber", iFileNumber } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "RoamingLessonsContentDictionaryLearnDataFileWithoutVersionAndExtensionGet(System.Guid, System.Guid, System.String, System.String, System.Int64)";
            String lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                String lContentShortIDPart;
                // A null content ID leaves the segment out, and the parser then fills in its
                // default content short ID.
                if (iContentShortID == null)
                    {
                    lContentShortIDPart = String.Empty;
                    }
                else
                    {
                    // Ends with a separator so that the next key follows directly. The empty case
                    // adds nothing and keeps "Dsid" right after the user GUID.
                    lContentShortIDPart = FILE_CONTENT_LESSONS_SHORTID_PREFIX + FILE_PARAM_SEPARATOR + iContentShortID + FILE_PARAM_SEPARATOR;
                    }

                // With a content ID the parts are D, g, U, u, CLsid, c, Dsid, d, Learn, 2. The
                // tail starts at 6, and the number is at 9.
                lResult = FILE_DEVICE_PREFIX + FILE_PARAM_SEPARATOR + iDeviceID.ToString() + FILE_PARAM_SEPARATOR + FILE_USER_PREFIX + FILE_PARAM_SEPARATOR + iUserID.ToString() + FILE_PARAM_SEPARATOR +
                    lContentShortIDPart + FILE_DICTIONARY_SHORTID_PREFIX + FILE_PARAM_SEPARATOR + iDictionaryShortID + FILE_PARAM_SEPARATOR + DICTIONARIES_LEARN_FILE_PREFIX +
                    FILE_PARAM_SEPARATOR + iFileNumber.ToString();
                }
            catch (Exception lException)
                {
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lProcessingException,
                lRethrowedException, lParameters, lHandledException);

            return lResult;
            }
        /// <summary>
        /// Gives
        /// "D_&lt;g&gt;_U_&lt;u&gt;[_CLsid_&lt;c&gt;]_Dsid_&lt;d&gt;_DLRid_&lt;r&gt;_&lt;n&gt;".
        /// The parser reads the number four parts after "Dsid".
        /// </summary>
        public static String RoamingLessonsContentDictionaryLearnRoundDataFileWithoutVersionAndExtensionGet(Guid iDeviceID, Guid iUserID, String iContentShortID,
            String iDictionaryShortID, Guid iDictionaryLearnID, Int64 iFileNumber)
            {
            IExceptionHandle lExceptionHandle = null;
            object[,] lParameters = new object[,] { { "iDeviceID", iDeviceID }, { "iUserID", iUserID }, { "iContentShortID", iContentShortID }, { "iDictionaryShortID", iDictionaryShortID },
                { "iDictionaryLearnID", iDictionaryLearnID }, { "iFileNumber", iFileNumber } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "RoamingLessonsContentDictionaryLearnRoundDataFileWithoutVersionAndExtensionGet(System.Guid, System.Guid, System.String, System.String, System.Guid, System.Int64)";
            String lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                String lContentShortIDPart;
                if (iContentShortID == null)
                    {
                    lContentShortIDPart = String.Empty;
                    }
                else
                    {
                    // Same optional lessons segment as in the learn builder.
                    lContentShortIDPart = FILE_CONTENT_LESSONS_SHORTID_PREFIX + FILE_PARAM_SEPARATOR + iContentShortID + FILE_PARAM_SEPARATOR;
                    }

                // Without a content ID the tail starts at index 4, and the parser fills in the
                // caller's default short ID.
                lResult = FILE_DEVICE_PREFIX + FILE_PARAM_SEPARATOR + iDeviceID.ToString() + FILE_PARAM_SEPARATOR + FILE_USER_PREFIX + FILE_PARAM_SEPARATOR + iUserID.ToString() + FILE_PARAM_SEPARATOR +
                    lContentShortIDPart + FILE_DICTIONARY_SHORTID_PREFIX + FILE_PARAM_SEPARATOR + iDictionaryShortID + FILE_PARAM_SEPARATOR + FILE_DICTIONARY_LEARN_ROUND_PREFIX +
                    FILE_PARAM_SEPARATOR + iDictionaryLearnID.ToString() + FILE_PARAM_SEPARATOR + iFileNumber.ToString();
                }
            catch (Exception lException)
                {
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lProcessingException,
                lRethrowedException, lParameters, lHandledException);

            return lResult;
            }
        /// <summary>
        /// Same layout with "CDsid" in place of "CLsid". It parses as
        /// DictionaryContentDictionaryLearnRoundData.
        /// </summary>
        public static String RoamingDictionaryContentDictionaryLearnRoundDataFileWithoutVersionAndExtensionGet(Guid iDeviceID, Guid iUserID, String iContentShortID,
            String iDictionaryShortID, Guid iDictionaryLearnID, Int64 iFileNumber)
            {
            IExceptionHandle lExceptionHandle = null;
            object[,] lParameters = new object[,] { { "iDeviceID", iDeviceID }, { "iUserID", iUserID }, { "iContentShortID", iContentShortID }, { "iDictionaryShortID", iDictionaryShortID },
                { "iDictionaryLearnID", iDictionaryLearnID }, { "iFileNumber", iFileNumber } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "RoamingDictionaryContentDictionaryLearnRoundDataFileWithoutVersionAndExtensionGet(System.Guid, System.Guid, System.String, System.String, System.Guid, System.Int64)";
            String lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;

            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                // Unlike the lessons variants, this always writes the "CDsid" segment, because the
                // parser reaches dictionary-content user data only through it.
                String lContentShortIDPart = FILE_CONTENT_DICTIONARY_SHORTID_PREFIX + FILE_PARAM_SEPARATOR + iContentShortID + FILE_PARAM_SEPARATOR;

                // A null content ID still writes "CDsid__", an empty value, which
                // ContentDictionaryShortIDGet accepts as an empty short ID.
                lResult = FILE_DEVICE_PREFIX + FILE_PARAM_SEPARATOR + iDeviceID.ToString() + FILE_PARAM_SEPARATOR + FILE_USER_PREFIX + FILE_PARAM_SEPARATOR + iUserID.ToString() + FILE_PARAM_SEPARATOR +
                    lContentShortIDPart + FILE_DICTIONARY_SHORTID_PREFIX + FILE_PARAM_SEPARATOR + iDictionaryShortID + FILE_PARAM_SEPARATOR +
                    FILE_DICTIONARY_LEARN_ROUND_PREFIX + FILE_PARAM_SEPARATOR + iDictionaryLearnID.ToString() + FILE_PARAM_SEPARATOR + iFileNumber.ToString();
                }
            catch (Exception lException)
                {
                lProcessingException = lException;
                }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lProcessingException,
                lRethrowedException, lParameters, lHandledException);

            return lResult;
            }
        /// <summary>
        /// Gives "...[_CLsid_&lt;c&gt;]_Dsid_&lt;d&gt;_DEid_&lt;e&gt;_&lt;n&gt;", which parses as
        /// DictionaryExamData.
        /// </summary>
        public static String RoamingLessonsContentDictionaryExamDataFileWithoutVersionAndExtensionGet(Guid iDeviceID, Guid iUserID, String iContentShortID, String iDictionaryShortID,
            Guid iDictionaryExamID, Int64 iFileNumber)
            {
            IExceptionHandle lExceptionHandle = null;
            object[,] lParameters = new object[,] { { "iDeviceID", iDeviceID }, { "iUserID", iUserID }, { "iContentShortID", iContentShortID }, { "iDictionaryShortID", iDictionaryShortID },
                { "iDictionaryExamID", iDictionaryExamID }, { "iFileNumber", iFileNumber } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "RoamingLessonsContentDictionaryExamDataFileWithoutVersionAndExtensionGet(System.Guid, System.Guid, System.String, System.String, System.Guid, System.Int64)";
            String lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;
            
            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                String lContentShortIDPart;
                if (iContentShortID == null)
                    {
                    lContentShortIDPart = String.Empty;
                    }
                else
                    {
                    // The content segment is optional here, as in the other lessons-side builders.
                    lContentShortIDPart = FILE_CONTENT_LESSONS_SHORTID_PREFIX + FILE_PARAM_SEPARATOR + iContentShortID + FILE_PARAM_SEPARATOR;
                    }

                // The DEid GUID sits where the round GUID would, so the number lands in the same
                // slot.
                lResult = FILE_DEVICE_PREFIX + FILE_PARAM_SEPARATOR + iDeviceID.ToString() + FILE_PARAM_SEPARATOR + FILE_USER_PREFIX + FILE_PARAM_SEPARATOR + iUserID.ToString() + FILE_PARAM_SEPARATOR +
                    lContentShortIDPart + FILE_DICTIONARY_SHORTID_PREFIX + FILE_PARAM_SEPARATOR + iDictionaryShortID + FILE_PARAM_SEPARATOR + FILE_DICTIONARY_EXAM_PREFIX +
                    FILE_PARAM_SEPARATOR + iDictionaryExamID.ToString() + FILE_PARAM_SEPARATOR + iFileNumber.ToString();
                }
            catch (Exception lException)
                {
                lProcessingException = lException;
                }
            
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lProcessingException,
                lRethrowedException, lParameters, lHandledException);
            
            return lResult;
            }
        /// <summary>
        /// The "CDsid" counterpart of the exam builder above. It parses as
        /// DictionaryContentDictionaryExamData.
        /// </summary>
        public static String RoamingDictionaryContentDictionaryExamDataFileWithoutVersionAndExtensionGet(Guid iDeviceID, Guid iUserID, String iContentShortID,
            String iDictionaryShortID, Guid iDictionaryExamID, Int64 iFileNumber)
            {
            IExceptionHandle lExceptionHandle = null;
            object[,] lParameters = new object[,] { { "iDeviceID", iDeviceID }, { "iUserID", iUserID }, { "iContentShortID", iContentShortID }, { "iDictionaryShortID", iDictionaryShortID },
                { "iDictionaryExamID", iDictionaryExamID }, { "iFileNumber", iFileNumber } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "RoamingDictionaryContentDictionaryExamDataFileWithoutVersionAndExtensionGet(System.Guid, System.Guid, System.String, System.String, System.Guid, System.Int64)";
            String lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;
            
            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                // Always present, so this name goes down the dictionary-content user path.
                String lContentShortIDPart =  FILE_CONTENT_DICTIONARY_SHORTID_PREFIX + FILE_PARAM_SEPARATOR + iContentShortID + FILE_PARAM_SEPARATOR;

                // Example: content "c", dictionary "d", exam e and number 1 give
                // "D_<g>_U_<u>_CDsid_c_Dsid_d_DEid_e_1".
                lResult = FILE_DEVICE_PREFIX + FILE_PARAM_SEPARATOR + iDeviceID.ToString() + FILE_PARAM_SEPARATOR + FILE_USER_PREFIX + FILE_PARAM_SEPARATOR + iUserID.ToString() + FILE_PARAM_SEPARATOR +
                    lContentShortIDPart + FILE_DICTIONARY_SHORTID_PREFIX + FILE_PARAM_SEPARATOR + iDictionaryShortID + FILE_PARAM_SEPARATOR + FILE_DICTIONARY_EXAM_PREFIX +
                    FILE_PARAM_SEPARATOR + iDictionaryExamID.ToString() + FILE_PARAM_SEPARATOR + iFileNumber.ToString();
                }
            catch (Exception lException)
                {
                lProcessingException = lException;
                }
            
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lProcessingException,
                lRethrowedException, lParameters, lHandledException);
            
            return lResult;
            }
        /// <summary>
        /// Example: content "c", lesson position 4, number 1 give
        /// "D_&lt;g&gt;_U_&lt;u&gt;_CLsid_c_L_4_Dictionary_1".
        /// </summary>
        public static String RoamingLessonsContentLessonDictionariesDataFileWithoutVersionAndExtensionGet(Guid iDeviceID, Guid iUserID, String iContentShortID, Int64 iLessonPosition,	
            Int64 iFileNumber)
            {
            IExceptionHandle lExceptionHandle = null;
            object[,] lParameters = new object[,] { { "iDeviceID", iDeviceID }, { "iUserID", iUserID }, { "iContentShortID", iContentShortID }, { "iLessonPosition", iLessonPosition },
                { "iFileNumber", iFileNumber } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "RoamingLessonsContentLessonDictionariesDataFileWithoutVersionAndExtensionGet(System.Guid, System.Guid, System.String, System.Int64, System.Int64)";
            String lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;
            
            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                String lContentShortIDPart;
                if (iContentShortID == null)
                    {
                    lContentShortIDPart = String.Empty;
                    }
                else
                    {
                    lContentShortIDPart = FILE_CONTENT_LESSONS_SHORTID_PREFIX + FILE_PARAM_SEPARATOR + iContentShortID + FILE_PARAM_SEPARATOR;
                    }

                // With a content ID the parts are D, g, U, u, CLsid, c, L, 4, Dictionary, 1. The
                // lesson key is at 6, its suffix at 8 and the number at 9.
                lResult = FILE_DEVICE_PREFIX + FILE_PARAM_SEPARATOR + iDeviceID.ToString() + FILE_PARAM_SEPARATOR + FILE_USER_PREFIX + FILE_PARAM_SEPARATOR + iUserID.ToString() + FILE_PARAM_SEPARATOR +
                    lContentShortIDPart + FILE_LESSON_PREFIX + FILE_PARAM_SEPARATOR + iLessonPosition.ToString() + FILE_PARAM_SEPARATOR + DICTIONARY_ANSWER_FILE_SUFFIX + FILE_PARAM_SEPARATOR +
                    iFileNumber.ToString();
                }
            catch (Exception lException)
                {
                lProcessingException = lException;
                }
            
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lProcessingException,
                lRethrowedException, lParameters, lHandledException);
            
            return lResult;
            }
        /// <summary>
        /// Same as the lesson dictionaries builder with "Tasks" as the suffix. It parses as
        /// LessonTasksData.
        /// </summary>
        public static String RoamingLessonsContentLessonTasksDataFileWithoutVersionAndExtensionGet(Guid iDeviceID, Guid iUserID, String iContentShortID, Int64 iLessonPosition,	
            Int64 iFileNumber)
            {
            IExceptionHandle lExceptionHandle = null;
            object[,] lParameters = new object[,] { { "iDeviceID", iDeviceID }, { "iUserID", iUserID }, { "iContentShortID", iContentShortID }, { "iLessonPosition", iLessonPosition },
                { "iFileNumber", iFileNumber } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "RoamingLessonsContentLessonTasksDataFileWithoutVersionAndExtensionGet(System.Guid, System.Guid, System.String, System.Int64, System.Int64)";
            String lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;
            
            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                String lContentShortIDPart;
                if (iContentShortID == null)
                    {
                    lContentShortIDPart = String.Empty;
                    }
                else
                    {
                    lContentShortIDPart = FILE_CONTENT_LESSONS_SHORTID_PREFIX + FILE_PARAM_SEPARATOR + iContentShortID + FILE_PARAM_SEPARATOR;
                    }

                // Only the suffix differs from the Dictionary layout, so the indexes are the same.
                lResult = FILE_DEVICE_PREFIX + FILE_PARAM_SEPARATOR + iDeviceID.ToString() + FILE_PARAM_SEPARATOR + FILE_USER_PREFIX + FILE_PARAM_SEPARATOR + iUserID.ToString() + FILE_PARAM_SEPARATOR +
                    lContentShortIDPart + FILE_LESSON_PREFIX + FILE_PARAM_SEPARATOR + iLessonPosition.ToString() + FILE_PARAM_SEPARATOR + TASKS_ANSWER_FILE_SUFFIX + FILE_PARAM_SEPARATOR +
                    iFileNumber.ToString();
                }
            catch (Exception lException)
                {
                lProcessingException = lException;
                }
            
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lProcessingException,
                lRethrowedException, lParameters, lHandledException);
            
            return lResult;
            }
        /// <summary>
        /// Exam data has no key before the number. Example: content "c", number 3 give
        /// "D_&lt;g&gt;_U_&lt;u&gt;_CLsid_c_3", which the parser reads as ExamData through its
        /// fallback branch.
        /// </summary>
        public static String RoamingLessonsContentExamDataFileWithoutVersionAndExtensionGet(Guid iDeviceID, Nullable<Guid> iUserID, String iContentShortID, Int64 iFileNumber)
            {
            IExceptionHandle lExceptionHandle = null;
            object[,] lParameters = new object[,] { { "iDeviceID", iDeviceID }, { "iUserID", iUserID }, { "iContentShortID", iContentShortID }, { "iFileNumber", iFileNumber } };
            Type lTypeOfObject = typeof(CFileNameLogic);
            String lMethodName = "RoamingLessonsContentExamDataFileWithoutVersionAndExtensionGet(System.Guid, System.Nullable<System.Guid>, System.String, System.Int64)";
            String lResult = null;
            Exception lProcessingException = null;
            CException lHandledException = null;
            CException lRethrowedException = null;
            
            try
                {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lTypeOfObject, lMethodName, ref lRethrowedException);

                String lContentShortIDPart;
                if (iContentShortID == null)
                    {
                    lContentShortIDPart = String.Empty;
                    }
                else
                    {
                    lContentShortIDPart = FILE_CONTENT_LESSONS_SHORTID_PREFIX + FILE_PARAM_SEPARATOR + iContentShortID + FILE_PARAM_SEPARATOR;
                    }

                // A null user writes "U_Null", which UserIDGet accepts while leaving UserID null.
                // Example: device g, no user, no content and number 3 give "D_g_U_Null_3".
                lResult = FILE_DEVICE_PREFIX + FILE_PARAM_SEPARATOR + iDeviceID.ToString() + FILE_PARAM_SEPARATOR + FILE_USER_PREFIX + FILE_PARAM_SEPARATOR +
                    (iUserID != null ? iUserID.Value.ToString() : DEFAULT_USER_ID) + FILE_PARAM_SEPARATOR +
                    lContentShortIDPart + iFileNumber.ToString();
                }
            catch (Exception lException)
                {
                lProcessingException = lException;
                }
            
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithCallStackWithoutReturnWithStandardExceptionHandle, lExceptionHandle, lProcessingException,
                lRethrowedException, lParameters, lHandledException);
            
            return lResult;
            }
        #endregion
        #endregion
        }
    }
