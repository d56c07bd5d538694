/*
 * Declares the shared constants and the serializable request and result shapes used between client
 * and server. A static constants class lists fully qualified class names, each prefixed with the
 * assembly name it also declares, along with a few limits and setting keys. The data contract
 * classes come mostly in Params and Result pairs: settings sync in its version 8 and version 9
 * forms, sync codes, file transfer, owner lookup and statistics. Classes marked IsReference=true
 * keep object identity when serialized, so a shared instance is written once and referenced after
 * that; the IsReference=false classes are written by value. Constructors fill collection members
 * with empty containers, but only objects created with new get them, and a serializer that skips
 * constructors can leave those members null.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using GarviViaMetadataDecl1;
using GarviViaCommonLogicDecl1;
using AIPortableService2;
using GalroRio;
using CALTARIOClientLibraryDecl1;

namespace ElvaNix
{
public static partial class CPolyglotServerLogicConst
{
/// <summary>
/// Thirty minutes, held as a static field because a TimeSpan cannot be declared const. Unlike the
/// const members below, it is read at run time instead of being copied into calling assemblies when
/// they are compiled.
/// </summary>
public static TimeSpan SYNCCODE_LIFEDURATION = TimeSpan.FromMinutes(30);
/// <summary>
/// Every _CLASSNAME string below starts with this same text followed by a dot, so renaming the
/// assembly or its namespace means editing all of them together.
/// </summary>
public const string SERVERLOGIC_ASSEMBLYNAME = "GarviViaServerLogic1";
/// <summary>
/// Type names are kept as plain strings, so the compiler does not check them; a rename on the class
/// side shows up only when the string is used.
/// </summary>
public const string LESSONVIDEOINFOGET_CLASSNAME = "GarviViaServerLogic1.CLessonVideoInfoGetUniqueRequest";
public const string STATISTICSSEND_CLASSNAME = "GarviViaServerLogic1.CStatisticsSendUniqueRequest";
public const string OWNERDATABYDEVICEIDGET_CLASSNAME = "GarviViaServerLogic1.COwnerDataByDeviceIDGetUniqueRequest";
public const string SETTINGSSYNC_CLASSNAME = "GarviViaServerLogic1.CSettingsSyncUniqueRequest";
/// <summary>
/// Each numbered settings sync variant is a separate entry with its own class name. Adding a
/// version means adding another constant rather than reusing one.
/// </summary>
public const string SETTINGSSYNC2_CLASSNAME = "GarviViaServerLogic1.CSettingsSync2UniqueRequest";
public const string SETTINGSSYNC3_CLASSNAME = "GarviViaServerLogic1.CSettingsSync3UniqueRequest";
public const string SETTINGSSYNC4_CLASSNAME = "GarviViaServerLogic1.CSettingsSync4UniqueRequest";
public const string SETTINGSSYNC5_CLASSNAME = "GarviViaServerLogic1.CSettingsSync5UniqueRequest";
public const string SETTINGSSYNC6_CLASSNAME = "GarviViaServerLogic1.CSettingsSync6UniqueRequest";
public const string SETTINGSSYNC7_CLASSNAME = "GarviViaServerLogic1.CSettingsSync7UniqueRequest";
public const string SETTINGSSYNC8_CLASSNAME = "GarviViaServerLogic1.CSettingsSync8UniqueRequest";
public const string SETTINGSSYNC9_CLASSNAME = "GarviViaServerLogic1.CSettingsSync9UniqueRequest";
public const string OWNERDATAGET1_CLASSNAME = "GarviViaServerLogic1.COwnerDataGet1UniqueRequest";
public const string DEVICEDATAGET1_CLASSNAME = "GarviViaServerLogic1.CDeviceDataGet1UniqueRequest";
public const string SESSIONDATAGET1_CLASSNAME = "GarviViaServerLogic1.CSessionDataGet1UniqueRequest";
public const string SERVERDATEGET1_CLASSNAME = "GarviViaServerLogic1.CServerDateGet1UniqueRequest";
public const string FILETRANSFER_CLASSNAME = "GarviViaServerLogic1.CFileTransferUniqueRequest";
public const string FILETRANSFER2_CLASSNAME = "GarviViaServerLogic1.CFileTransfer2UniqueRequest";
public const string FILETRANSFER3_CLASSNAME = "GarviViaServerLogic1.CFileTransfer3UniqueRequest";
public const string LASTAPPLICATIONVERSIONGET1_CLASSNAME = "GarviViaServerLogic1.CLastApplicationVersionGet1UniqueRequest";
public const string LASTAPPLICATIONVERSIONGET2_CLASSNAME = "GarviViaServerLogic1.CLastApplicationVersionGet2UniqueRequest";
public const string FILESYSTEMEXCEPTIONSSEND_CLASSNAME = "GarviViaServerLogic1.CFileSystemExceptionsSendUniqueRequest";
public const string CONTENTFILESSYNC1_CLASSNAME = "GarviViaServerLogic1.CContentFilesSync1UniqueRequest";
public const string CONTENTFILESSYNC2_CLASSNAME = "GarviViaServerLogic1.CContentFilesSync2UniqueRequest";
public const string CONTENTFILEDOWNLOAD_CLASSNAME = "GarviViaServerLogic1.CContentFileDownloadUniqueRequest";
public const string CONTENTFILEDOWNLOAD2_CLASSNAME = "GarviViaServerLogic1.CContentFileDownload2UniqueRequest";
public const string SYNCCODEGET_CLASSNAME = "GarviViaServerLogic1.CSyncCodeGetUniqueRequest";
/// <summary>
/// The length is 6 and is typed long, so comparing it with a string's int Length widens the int and
/// needs no cast.
/// </summary>
public const long SYNCCODE_LENGTH = 6;
public const string SYNCCODESEND_CLASSNAME = "GarviViaServerLogic1.CSyncCodeSendUniqueRequest";
public const string POLYGLOTPROMOCODEDATAGET_CLASSNAME = "GarviViaServerLogic1.CPolyglotPromoCodeDataGetUniqueRequest";
public const string ADSGET1_CLASSNAME = "GarviViaServerLogic1.CAdsGet1UniqueRequest";
public const string DEBUGPARAMSGET1_CLASSNAME = "GarviViaServerLogic1.CDebugParamsGet1UniqueRequest";
public const string INSTALLINFOSAVE1_CLASSNAME = "GarviViaServerLogic1.CInstallInfoSave1UniqueRequest";
/// <summary>
/// The settings key comes first, followed by one node name and the three field names read under
/// that node, all grouped by the LESSONVIDEOSETTINGS prefix.
/// </summary>
public const string LESSONVIDEO_UNIQUESETTINGSKEY = "LessonVideoSettings";
public const string LESSONVIDEOSETTINGS_LESSONNODE = "Lesson";
public const string LESSONVIDEOSETTINGS_LESSONNODE_LESSONNUMBER = "LessonNumber";
public const string LESSONVIDEOSETTINGS_LESSONNODE_FULLVIDEOURL = "FullVideoURL";
public const string LESSONVIDEOSETTINGS_LESSONNODE_SHORTVIDEOURL = "ShortVideoURL";
/// <summary>
/// A limit of 100000 whose unit the shown code does not state. Because it is const, callers
/// compiled against it keep the old value until they are rebuilt.
/// </summary>
public const long DOWNLOAD_MAX_TOTAL_SIZE = 100000;
}
}

namespace ElvaNix
{
/// <summary>
/// Represents version of library or auto-updated libraries infromation
/// </summary>
[DataContract(IsReference=true)]
public partial class SSettingsSync8VersionInfo
{
/// <summary>
/// Each version part is a ushort, so it ranges from 0 to 65535. None of these members sets Order,
/// so DataContractSerializer writes them alphabetically (Build, Major, Minor, PackageName,
/// Revision), and their order in the source does not affect the wire format.
/// </summary>
[DataMember] public ushort Build;
[DataMember] public ushort Major;
[DataMember] public ushort Minor;
[DataMember] public string PackageName;
[DataMember] public ushort Revision;
}


/// <summary>
/// Input params data contract for SettingsSync.
/// </summary>
[DataContract(IsReference=true)]
public partial class SSettingsSync8ParamsUserInfo
{
/// <summary>
/// With IsReference=true, if the same user object appears twice in one graph, it is written once
/// and the second occurrence becomes a reference to it.
/// </summary>
[DataMember] public System.Guid ID;
[DataMember] public System.DateTime CreateDate;
[DataMember] public System.Collections.Generic.List<SSettingsSync8UserAuthenticationInfo> Authentications;
[DataMember] public System.Collections.Generic.List<System.Guid> Polyglot1DeviceIDs;
/// <summary>
/// Only the two lists are created here. ID stays Guid.Empty and CreateDate stays DateTime.MinValue
/// until they are assigned.
/// </summary>
public SSettingsSync8ParamsUserInfo()
{
this.Authentications = new System.Collections.Generic.List<SSettingsSync8UserAuthenticationInfo>();
this.Polyglot1DeviceIDs = new System.Collections.Generic.List<System.Guid>();
}
}


[DataContract(IsReference=true)]
public partial class SSettingsSync8UserAuthenticationInfo
{
/// <summary>
/// Type uses the version 8 enum, which keeps this class separate from its version 9 twin even
/// though their fields match.
/// </summary>
[DataMember] public SettingsSync8AuthenticationTypesEnum Type;
[DataMember] public string OtherSystemUserID;
[DataMember] public string FirstName;
[DataMember] public string LastName;
[DataMember] public string Email;
/// <summary>
/// Both dates are nullable, so a missing date stays distinct from DateTime.MinValue.
/// </summary>
[DataMember] public System.Nullable<System.DateTime> CreateDate;
[DataMember] public System.Nullable<System.DateTime> LastAuthenticationDate;
}


[DataContract(IsReference=true)]
public partial class SSettingsSync8SessionInfo
{
/// <summary>
/// AppVersion is free text rather than a version structure, unlike the OSVersion member of the
/// device info.
/// </summary>
[DataMember] public string AppVersion;
[DataMember] public System.DateTime ClientDate;
[DataMember] public long PageNavigationsCount;
[DataMember] public System.DateTime SessionBeginDate;
/// <summary>
/// Durations travel as TimeSpan values, and counts and sizes are typed long.
/// </summary>
[DataMember] public System.TimeSpan SessionActivityDuration;
[DataMember] public System.Guid SessionID;
[DataMember] public System.TimeSpan MaxNavigationDuration;
[DataMember] public long MaxFileSize;
[DataMember] public System.TimeSpan MaxFileLoadDuration;
[DataMember] public System.TimeSpan MaxFileSaveDuration;
[DataMember] public SettingsSync8PlatformTypesEnum PlatformType;
[DataMember] public SettingsSync8AppLanguagesEnum AppLanguage;
/// <summary>
/// The four internal currency figures are independent longs; nothing in this class ties them
/// together or limits their range.
/// </summary>
[DataMember] public long InternalCurrencyReward;
[DataMember] public long RewardVideoInternalCurrency;
[DataMember] public long AnswerInternalCurrency;
[DataMember] public long InternalCurrencyVersion;
}


[DataContract(IsReference=true)]
public partial class SSettingsSync8Result
{
/// <summary>
/// The result carries only the user record; it is null unless the sender sets it.
/// </summary>
[DataMember] public SSettingsSync8ResultUserInfo UserData;
}


[DataContract(IsReference=true)]
public partial class SSettingsSync8Params
{
/// <summary>
/// RequestInfo, UserData, LicenseInfo and DeviceInfo are not created by the constructor and stay
/// null until assigned.
/// </summary>
[DataMember] public SClientRequestInfo2 RequestInfo;
[DataMember] public SettingsSync8PlatformTypesEnum PlatformType;
[DataMember] public SettingsSync8AppLanguagesEnum AppLanguage;
[DataMember] public SSettingsSync8ParamsUserInfo UserData;
[DataMember] public System.Collections.Generic.List<SSettingsSync8SessionInfo> Sessions;
[DataMember] public SSettingsSync8LicenseInfo LicenseInfo;
[DataMember] public SSettingsSync8DeviceInfo DeviceInfo;
/// <summary>
/// Only Sessions is initialized, so a fresh params object can have sessions added without a null
/// check.
/// </summary>
public SSettingsSync8Params()
{
this.Sessions = new System.Collections.Generic.List<SSettingsSync8SessionInfo>();
}
}


[DataContract(IsReference=true)]
public partial class SSettingsSync8LicenseInfo
{
[DataMember] public System.Nullable<System.DateTime> Polyglot1PurchaseDate;
/// <summary>
/// The license state is a nullable enum, so "not known" is kept apart from every defined work mode.
/// </summary>
[DataMember] public System.Nullable<SettingsSync8ApplicationWorkModesEnum> Polyglot1LicenseState;
[DataMember] public System.Nullable<System.DateTime> InstallDate;
[DataMember] public System.Collections.Generic.List<string> ProductTransactionIDs;
/// <summary>
/// Extra data rides along as a raw string; nothing here parses or validates it.
/// </summary>
[DataMember] public string XML;
public SSettingsSync8LicenseInfo()
{
this.ProductTransactionIDs = new System.Collections.Generic.List<string>();
}
}


[DataContract(IsReference=true)]
public partial class SSettingsSync8DeviceInfo
{
[DataMember] public System.Guid DeviceID;
[DataMember] public System.Nullable<System.DateTime> InstallDate;
[DataMember] public SettingsSync8DeviceTypesEnum DeviceType;
/// <summary>
/// ScreenDiagonal is a plain double that defaults to 0, whereas SPolyglotDeviceData keeps a
/// nullable diagonal.
/// </summary>
[DataMember] public double ScreenDiagonal;
[DataMember] public string DeviceModelID;
[DataMember] public string SystemLanguage;
[DataMember] public SSettingsSync8VersionInfo OSVersion;
[DataMember] public string XML;
}


/// <summary>
/// Represents version of library or auto-updated libraries infromation
/// </summary>
[DataContract(IsReference=true)]
public partial class SSettingsSync9VersionInfo
{
/// <summary>
/// This mirrors the version 8 version info field for field but is a distinct type, so either
/// contract can change without touching the other.
/// </summary>
[DataMember] public ushort Build;
[DataMember] public ushort Major;
[DataMember] public ushort Minor;
[DataMember] public string PackageName;
[DataMember] public ushort Revision;
}


[DataContract(IsReference=true)]
public partial class SSettingsSync9UserAuthenticationInfo
{
[DataMember] public SettingsSync9AuthenticationTypesEnum Type;
[DataMember] public string OtherSystemUserID;
[DataMember] public string FirstName;
[DataMember] public string LastName;
[DataMember] public string Email;
[DataMember] public System.Nullable<System.DateTime> CreateDate;
[DataMember] public System.Nullable<System.DateTime> LastAuthenticationDate;
}


[DataContract(IsReference=true)]
public partial class SSettingsSync9SessionInfo
{
[DataMember] public string AppVersion;
[DataMember] public System.DateTime ClientDate;
[DataMember] public long PageNavigationsCount;
[DataMember] public System.DateTime SessionBeginDate;
[DataMember] public System.TimeSpan SessionActivityDuration;
[DataMember] public System.Guid SessionID;
[DataMember] public System.TimeSpan MaxNavigationDuration;
[DataMember] public long MaxFileSize;
[DataMember] public System.TimeSpan MaxFileLoadDuration;
[DataMember] public System.TimeSpan MaxFileSaveDuration;
[DataMember] public SettingsSync9PlatformTypesEnum PlatformType;
[DataMember] public SettingsSync9AppLanguagesEnum AppLanguage;
[DataMember] public long InternalCurrencyReward;
[DataMember] public long RewardVideoInternalCurrency;
[DataMember] public long AnswerInternalCurrency;
[DataMember] public long InternalCurrencyVersion;
}


/// <summary>
/// Result data contract for SettingsSync.
/// </summary>
[DataContract(IsReference=true)]
public partial class SSettingsSync9ResultUserInfo
{
[DataMember] public System.Guid ID;
[DataMember] public System.DateTime CreateDate;
[DataMember] public bool IsActive;
/// <summary>
/// The work mode is nullable, so a user record can report none at all.
/// </summary>
[DataMember] public System.Nullable<SettingsSync9ApplicationWorkModesEnum> Polyglot1ApplicationWorkMode;
[DataMember] public System.Collections.Generic.List<SSettingsSync9UserAuthenticationInfo> Authentications;
[DataMember] public System.Collections.Generic.List<System.Guid> Polyglot1DeviceIDs;
/// <summary>
/// LinkedUsers and LinkUserTo share one element type, and each entry holds a pair of Guids.
/// </summary>
[DataMember] public System.Collections.Generic.List<SSettingsSync9LinkedUser> LinkedUsers;
[DataMember] public System.Collections.Generic.List<SSettingsSync9LinkedUser> LinkUserTo;
/// <summary>
/// All four lists start empty, so a result built with new never reports a null list for these
/// members.
/// </summary>
public SSettingsSync9ResultUserInfo()
{
this.Authentications = new System.Collections.Generic.List<SSettingsSync9UserAuthenticationInfo>();
this.Polyglot1DeviceIDs = new System.Collections.Generic.List<System.Guid>();
this.LinkedUsers = new System.Collections.Generic.List<SSettingsSync9LinkedUser>();
this.LinkUserTo = new System.Collections.Generic.List<SSettingsSync9LinkedUser>();
}
}


[DataContract(IsReference=true)]
public partial class SSettingsSync9Result
{
[DataMember] public SSettingsSync9ResultUserInfo UserData;
}


/// <summary>
/// Input params data contract for SettingsSync.
/// </summary>
[DataContract(IsReference=true)]
public partial class SSettingsSync9ParamsUserInfo
{
[DataMember] public System.Guid ID;
[DataMember] public System.DateTime CreateDate;
[DataMember] public System.Collections.Generic.List<SSettingsSync9UserAuthenticationInfo> Authentications;
/// <summary>
/// This is the same shape as the version 8 params user info, but it uses the version 9
/// authentication type.
/// </summary>
[DataMember] public System.Collections.Generic.List<System.Guid> Polyglot1DeviceIDs;
public SSettingsSync9ParamsUserInfo()
{
this.Authentications = new System.Collections.Generic.List<SSettingsSync9UserAuthenticationInfo>();
this.Polyglot1DeviceIDs = new System.Collections.Generic.List<System.Guid>();
}
}


[DataContract(IsReference=true)]
public partial class SSettingsSync9Params
{
[DataMember] public SClientRequestInfo2 RequestInfo;
[DataMember] public SettingsSync9PlatformTypesEnum PlatformType;
[DataMember] public SettingsSync9AppLanguagesEnum AppLanguage;
[DataMember] public SSettingsSync9ParamsUserInfo UserData;
[DataMember] public System.Collections.Generic.List<SSettingsSync9SessionInfo> Sessions;
[DataMember] public SSettingsSync9LicenseInfo LicenseInfo;
[DataMember] public SSettingsSync9DeviceInfo DeviceInfo;
public SSettingsSync9Params()
{
// As in version 8, only Sessions is created here; the other reference members start as null.
this.Sessions = new System.Collections.Generic.List<SSettingsSync9SessionInfo>();
}
}


[DataContract(IsReference=true)]
public partial class SSettingsSync9LinkedUser
{
/// <summary>
/// A link is just two Guids, and both default to Guid.Empty when unset.
/// </summary>
[DataMember] public System.Guid LinkedUserID;
[DataMember] public System.Guid LinkedUserApplicationID;
}


[DataContract(IsReference=true)]
public partial class SSettingsSync9LicenseInfo
{
[DataMember] public System.Nullable<System.DateTime> Polyglot1PurchaseDate;
[DataMember] public System.Nullable<SettingsSync9ApplicationWorkModesEnum> Polyglot1LicenseState;
[DataMember] public System.Nullable<System.DateTime> InstallDate;
[DataMember] public System.Collections.Generic.List<string> ProductTransactionIDs;
[DataMember] public string XML;
public SSettingsSync9LicenseInfo()
{
// ProductTransactionIDs starts empty. Duplicates are allowed, since it is a List.
this.ProductTransactionIDs = new System.Collections.Generic.List<string>();
}
}


[DataContract(IsReference=true)]
public partial class SSettingsSync9DeviceInfo
{
[DataMember] public System.Guid DeviceID;
[DataMember] public System.Nullable<System.DateTime> InstallDate;
[DataMember] public SettingsSync9DeviceTypesEnum DeviceType;
[DataMember] public double ScreenDiagonal;
[DataMember] public string DeviceModelID;
[DataMember] public string SystemLanguage;
[DataMember] public SSettingsSync9VersionInfo OSVersion;
/// <summary>
/// The device info carries its own XML string, separate from the one in the license info.
/// </summary>
[DataMember] public string XML;
}


[DataContract(IsReference=false)]
public partial class SSyncCodeSendResult
{
/// <summary>
/// Sync code contracts use IsReference=false, so a shared instance is written again at each place
/// it occurs.
/// </summary>
[DataMember] public SyncCodeSendRequestResultsEnum Result;
}


[DataContract(IsReference=false)]
public partial class SSyncCodeSendParams
{
[DataMember] public System.Guid DeviceID;
/// <summary>
/// The code travels as a string; the SYNCCODE_LENGTH constant of 6 is not enforced by this class.
/// </summary>
[DataMember] public string SyncCode;
}


[DataContract(IsReference=false)]
public partial class SSyncCodeGetResult
{
[DataMember] public string SyncCode;
/// <summary>
/// Adding SYNCCODE_LIFEDURATION to this date shifts it by 30 minutes; for example, a code dated
/// 10:00 gives 10:30.
/// </summary>
[DataMember] public System.DateTime SyncCodeDate;
}


[DataContract(IsReference=false)]
public partial class SSyncCodeGetParams
{
/// <summary>
/// This request carries only the device Guid.
/// </summary>
[DataMember] public System.Guid DeviceID;
}


[DataContract(IsReference=true)]
public partial class SPolyglotSyncDevicesSyncCodeData
{
[DataMember] public CALTARIOClientLibraryDecl1.SLink ID;
/// <summary>
/// The code and its date are stored together with an SLink identifier.
/// </summary>
[DataMember] public string Code;
[DataMember] public System.DateTime CodeDate;
}


[DataContract(IsReference=true)]
public partial class SPolyglotSyncDevicesData
{
[DataMember] public CALTARIOClientLibraryDecl1.SLink ID;
[DataMember] public System.Collections.Generic.List<SPolyglotSyncDevicesDeviceData> Devices;
/// <summary>
/// SyncCodes uses the default string comparer, which is ordinal and case-sensitive. Add throws on a
/// duplicate key, while the indexer overwrites the existing entry.
/// </summary>
[DataMember] public System.Collections.Generic.Dictionary<string, SPolyglotSyncDevicesSyncCodeData> SyncCodes;
public SPolyglotSyncDevicesData()
{
this.Devices = new System.Collections.Generic.List<SPolyglotSyncDevicesDeviceData>();
this.SyncCodes = new System.Collections.Generic.Dictionary<string, SPolyglotSyncDevicesSyncCodeData>();
}
}


[DataContract(IsReference=true)]
public partial class SPolyglotSyncDevicesDeviceData
{
[DataMember] public CALTARIOClientLibraryDecl1.SLink ID;
[DataMember] public CALTARIOClientLibraryDecl1.SLink DeviceID;
}


[DataContract(IsReference=false)]
public partial class SFileTransferResult
{
/// <summary>
/// The download list starts empty, so a result with nothing to download still serializes an empty
/// collection.
/// </summary>
[DataMember] public System.Collections.Generic.List<SPolyglotFileData> DownloadFiles;
public SFileTransferResult()
{
this.DownloadFiles = new System.Collections.Generic.List<SPolyglotFileData>();
}
}


[DataContract(IsReference=false)]
public partial class SFileTransferParams
{
/// <summary>
/// Files to send go out with their full data, while downloads are requested by Guid only.
/// </summary>
[DataMember] public System.Collections.Generic.List<SPolyglotFileData> SendFiles;
[DataMember] public System.Collections.Generic.List<System.Guid> DownloadFileIDs;
public SFileTransferParams()
{
this.SendFiles = new System.Collections.Generic.List<SPolyglotFileData>();
this.DownloadFileIDs = new System.Collections.Generic.List<System.Guid>();
}
}


[DataContract(IsReference=false)]
public partial class SSettingsSyncResult
{
/// <summary>
/// Members that have Order are written after those without it, in Order sequence, so ServerFiles,
/// which has no Order, comes before these three.
/// </summary>
[DataMember(Order=100)] public System.Nullable<bool> NeedGenerateNewDeviceID;
[DataMember(Order=101)] public System.Nullable<bool> Promoted;
/// <summary>
/// Keys are enum values, so there is at most one entry for each content type.
/// </summary>
[DataMember(Order=102)][CProtobufDataMember(PreserveReferences=false)] public System.Collections.Generic.Dictionary<ContentOldTypesEnum, SContentFileData> ContentMainFiles;
/// <summary>
/// The outer key is an SGuid and the inner key a string. For example, ServerFiles[g]["a"] returns
/// one SPolyglotFileData.
/// </summary>
[DataMember] public System.Collections.Generic.Dictionary<SGuid, System.Collections.Generic.Dictionary<string, SPolyglotFileData>> ServerFiles;
public SSettingsSyncResult()
{
this.ServerFiles = new System.Collections.Generic.Dictionary<SGuid, System.Collections.Generic.Dictionary<string, SPolyglotFileData>>();
// The order of initialization here does not matter, since the two dictionaries are independent.
this.ContentMainFiles = new System.Collections.Generic.Dictionary<ContentOldTypesEnum, SContentFileData>();
}
}


[DataContract(IsReference=false)]
public partial class SPolyglotFileData
{
/// <summary>
/// SerializationType has Order=100, so it is written after every unordered member of this class.
/// </summary>
[DataMember(Order=100)] public System.Nullable<PGSerializationTypesEnum> SerializationType;
[DataMember] public CALTARIOClientLibraryDecl1.SLink ID;
/// <summary>
/// Size is stored separately from Body, and nothing here keeps it equal to Body.Length.
/// </summary>
[DataMember] public byte[] Body;
[DataMember] public string Name;
/// <summary>
/// Both name forms are stored as given; neither is derived from the other in this class.
/// </summary>
[DataMember] public string NameWithoutVersionAndExtension;
[DataMember] public long Version;
[DataMember] public CALTARIOClientLibraryDecl1.SLink DeviceID;
[DataMember] public long Size;
[DataMember] public System.DateTime CreationDate;
[DataMember] public System.DateTime LastModificationDate;
}


[DataContract(IsReference=false)]
public partial class SSettingsSyncParams
{
[DataMember] public SApplicationStatistics ApplicationStatistics;
/// <summary>
/// LocalFiles has the same nested shape as ServerFiles in the result, so the two can be matched key
/// by key.
/// </summary>
[DataMember] public System.Collections.Generic.Dictionary<SGuid, System.Collections.Generic.Dictionary<string, SPolyglotFileData>> LocalFiles;
/// <summary>
/// The keys use the same enum type as ContentMainFiles, which lets each client version be paired
/// with a content file of the same type.
/// </summary>
[DataMember(Order=100)][CProtobufDataMember(PreserveReferences=false)] public System.Collections.Generic.Dictionary<ContentOldTypesEnum, long> ClientContentVersions;
public SSettingsSyncParams()
{
this.LocalFiles = new System.Collections.Generic.Dictionary<SGuid, System.Collections.Generic.Dictionary<string, SPolyglotFileData>>();
this.ClientContentVersions = new System.Collections.Generic.Dictionary<ContentOldTypesEnum, long>();
}
}


[DataContract(IsReference=false)]
public partial class SOwnerDataByDeviceIDGetResult
{
/// <summary>
/// The result holds a single SLink for the owner.
/// </summary>
[DataMember] public CALTARIOClientLibraryDecl1.SLink OwnerID;
}


[DataContract(IsReference=false)]
public partial class SOwnerDataByDeviceIDGetParams
{
/// <summary>
/// Both identifiers are nullable, so a caller can send either one, both, or neither.
/// </summary>
[DataMember] public System.Nullable<System.Guid> DeviceID;
[DataMember] public System.Nullable<System.Guid> SessionID;
}


/// <summary>
/// Полуглот-устройство
/// </summary>
public partial class SPolyglotDeviceData
{
/// <summary>
/// Unlike the other classes here, this one has no DataContract or DataMember attributes.
/// </summary>
public CALTARIOClientLibraryDecl1.SLink ID;
public System.Nullable<PGDeviceTypesEnum> DeviceType;
public System.Nullable<double> ScreenDiagonalInches;
public string SystemLanguage;
public string DeviceInfoXML;
public System.Nullable<System.DateTime> LastActivityDate;
/// <summary>
/// The device has three identifiers in different types: ID is an SLink, DeviceUniqueKey is a
/// nullable Guid, and DeviceID is a string.
/// </summary>
public System.Nullable<System.Guid> DeviceUniqueKey;
public string ApplicationVersion;
public string LastIPAddress;
public string DeviceID;
}


[DataContract(IsReference=false)]
public partial class SStatisticsSendParams
{
/// <summary>
/// ApplicationStatistics is the same type carried by SSettingsSyncParams, here sent on its own.
/// </summary>
[DataMember] public SApplicationStatistics ApplicationStatistics;
}
}
