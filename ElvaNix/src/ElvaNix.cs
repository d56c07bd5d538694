/*
 * Declares the data-contract shapes for a set of client/server calls: ads, install info, content
 * download and sync, debug parameters, device, owner and session lookups, file-system exception
 * reports, file transfer, version checks, promo codes, server date and settings sync. Types whose
 * names end in Params hold what a caller fills in, those ending in Result hold what comes back,
 * and the smaller data types appear only inside their lists and dictionaries. Only fields marked
 * DataMember are serialized. Most classes set IsReference=true, so an instance reachable twice in
 * one graph is written once and referenced after that. Constructors create empty collections so a
 * caller can add to them at once, but DataContractSerializer does not run constructors when it
 * deserializes, so a collection left out of the payload arrives as null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ElvaNix
{
	/// <summary>
	/// One ad entry. With IsReference=true, the same instance added twice to SAdsGet1Result.Ads is
	/// written once, and the receiver gets a single shared object in both list positions.
	/// </summary>
	[DataContract(IsReference=true)]
    public class SAdsGet1AdData
    {
        /// <summary>
        /// Creates Files empty so entries can be added straight away. The dictionary uses the
        /// default string comparer, which is ordinal and case-sensitive, so "a.png" and "A.png" are
        /// separate keys. Calling Add twice with the same name throws ArgumentException, while the
        /// indexer replaces the earlier body.
        /// </summary>
        public SAdsGet1AdData()
        {
            Files = new Dictionary<string, byte[]>();
        }

        [DataMember()]
        public System.String ID;

        /// <summary>
        /// Nullable, so "no interval given" (null) is kept apart from an interval of zero
        /// (TimeSpan.Zero).
        /// </summary>
        [DataMember()]
        public System.Nullable<System.TimeSpan> ShowInterval;
        [DataMember()]
        public System.String MainFileName;
        [DataMember()]
        public System.Collections.Generic.Dictionary<System.String, System.Byte[]> Files;
    }

	[DataContract(IsReference=true)]
    public class SAdsGet1Result
    {
        /// <summary>
        /// Starts with an empty list, so a result with no ads serializes as an empty Ads element
        /// rather than a null one.
        /// </summary>
        public SAdsGet1Result()
        {
            Ads = new List<SAdsGet1AdData>();
        }

        [DataMember()]
        public System.Collections.Generic.List<SAdsGet1AdData> Ads;
    }

	[DataContract(IsReference=true)]
    public class SAdsGet1Params
    {
        /// <summary>
        /// Guid fields are value types. Any left unset are sent as Guid.Empty, not omitted.
        /// </summary>
        [DataMember()]
        public System.Guid ApplicationID;
        [DataMember()]
        public System.Guid UserID;
        [DataMember()]
        public System.Guid DeviceID;
        /// <summary>
        /// Left unset, this holds the enum's zero value.
        /// </summary>
        [DataMember()]
        public AdsGet1PlatformTypesEnum PlatformType;
     }

	/// <summary>
	/// One name/value pair. Because the pairs are kept in a List and not a dictionary, two entries
	/// with the same ParamName can both be sent.
	/// </summary>
	[DataContract(IsReference=true)]
	public class SInstallInfoSave1ParamsInstallParamData
	{
		[DataMember()]
		public System.String ParamName;
		[DataMember()]
		public System.String ParamValue;
    }

	[DataContract(IsReference=true)]
	public class SInstallInfoSave1Params
	{
		/// <summary>
		/// Only InstallInfoParams is created here. RequestInfo stays null until the caller assigns
		/// it.
		/// </summary>
		public SInstallInfoSave1Params()
		{
			InstallInfoParams = new List<ElvaNix.SInstallInfoSave1ParamsInstallParamData>();
		}
		
		[DataMember()]
		public SClientRequestInfo RequestInfo;
		[DataMember()]
		public System.String InstallInfoAdvertisingID;
		[DataMember()]
		public System.Boolean InstallInfoLimitAdvertisingIDUsage;
		/// <summary>
		/// A non-nullable DateTime. If never set it is serialized as DateTime.MinValue.
		/// </summary>
		[DataMember()]
		public System.DateTime InstallInfoCreationTimestamp;
		[DataMember()]
		public System.String InstallInfoFirstAppVersion;
		[DataMember()]
		public System.Collections.Generic.List<SInstallInfoSave1ParamsInstallParamData> InstallInfoParams;
    }

	/// <summary>
	/// Same fields as SClientRequestInfo plus IsDebug. The two are unrelated types, so neither can
	/// be passed where the other is expected.
	/// </summary>
	[DataContract(IsReference=true)]
    public class SClientRequestInfo2
    {
        [DataMember()]
        public System.Guid ApplicationID;
        [DataMember()]
        public System.Guid DeviceID;
        [DataMember()]
        public System.Guid UserID;
        [DataMember()]
        public System.String ApplicationVersion;
        [DataMember()]
        public System.Boolean IsDebug;
     }

	[DataContract(IsReference=true)]
    public class SClientRequestInfo
    {
        [DataMember()]
        public System.Guid ApplicationID;
        [DataMember()]
        public System.Guid DeviceID;
        [DataMember()]
        public System.Guid UserID;
        [DataMember()]
        public System.String ApplicationVersion;
     }

	/// <summary>
	/// Names one content type, the main-file version the client has, and the file names asked for
	/// under it.
	/// </summary>
	[DataContract(IsReference=true)]
    public class SContentFiles
    {
        /// <summary>
        /// An empty Files list is still serialized, as an empty element.
        /// </summary>
        public SContentFiles()
        {
            Files = new List<System.String>();
        }

        [DataMember()]
        public GarviViaCommonLogicDecl1.ContentOldTypesEnum ContentType;
        [DataMember()]
        public System.Int64 MainFileVersion;
        [DataMember()]
        public System.Collections.Generic.List<System.String> Files;
    }

	/// <summary>
	/// IsReference=false covers only this wrapper, which is written without an object id. Its
	/// SContentFileData items keep their own IsReference=true handling, so an item that repeats is
	/// still written once and referenced after that.
	/// </summary>
	[DataContract(IsReference=false)]
    public class SContentFileDownloadResult
    {
        public SContentFileDownloadResult()
        {
            Files = new List<SContentFileData>();
        }

        [DataMember()]
        public System.Collections.Generic.List<SContentFileData> Files;
    }

	[DataContract(IsReference=true)]
    public class SContentFileDownloadParams
    {
        public SContentFileDownloadParams()
        {
            Contents = new List<SContentFiles>();
        }

        [DataMember()]
        public System.Collections.Generic.List<SContentFiles> Contents;
    }

    /// <summary>
    /// The constructor is empty: every field starts at its default, with Name and Body both null.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SContentFileData
    {
        public SContentFileData()
        {

        }

        [DataMember()]
        public GarviViaCommonLogicDecl1.ContentOldTypesEnum ContentType;
        [DataMember()]
        public System.String Name;
        /// <summary>
        /// DataContractSerializer writes byte arrays as base64 text. The encoded payload is about
        /// four thirds the size of the raw body.
        /// </summary>
        [DataMember()]
        public byte[] Body;
    }

	/// <summary>
	/// Builds on SContentFiles' shape by adding caller IDs, and uses
	/// ContentFileDownload2ContentTypesEnum in place of the older content-type enum.
	/// </summary>
	[DataContract(IsReference=true)]
    public class SContentFileDownload2Params
    {
        public SContentFileDownload2Params()
        {
            Contents = new List<ElvaNix.SContentFileDownload2ParamsContentFiles>();
        }

        [DataMember()]
        public System.Guid ApplicationID;
        [DataMember()]
        public System.Guid UserID;
        [DataMember()]
        public System.Guid DeviceID;
        [DataMember()]
        public System.Collections.Generic.List<SContentFileDownload2ParamsContentFiles> Contents;
    }

	/// <summary>
	/// Version and file list for one content type in a Download2 request. MainFileVersion defaults
	/// to 0 when unset.
	/// </summary>
	[DataContract(IsReference=true)]
    public class SContentFileDownload2ParamsContentFiles
    {
        public SContentFileDownload2ParamsContentFiles()
        {
            Files = new List<System.String>();
        }

        [DataMember()]
        public ContentFileDownload2ContentTypesEnum ContentType;
        [DataMember()]
        public System.Int64 MainFileVersion;
        [DataMember()]
        public System.Collections.Generic.List<System.String> Files;
    }

	/// <summary>
	/// As with SContentFileDownloadResult, only the wrapper is serialized by value. Each
	/// SContentFileDownload2ResultFileData item keeps reference handling.
	/// </summary>
	[DataContract(IsReference=false)]
    public class SContentFileDownload2Result
    {
        public SContentFileDownload2Result()
        {
            Files = new List<ElvaNix.SContentFileDownload2ResultFileData>();
        }

        [DataMember()]
        public System.Collections.Generic.List<SContentFileDownload2ResultFileData> Files;
    }

	[DataContract(IsReference=true)]
    public class SContentFileDownload2ResultFileData
    {
        public SContentFileDownload2ResultFileData()
        {

        }

        [DataMember()]
        public ContentFileDownload2ContentTypesEnum ContentType;
        [DataMember()]
        public System.String Name;
        [DataMember()]
        public byte[] Body;
    }

	[DataContract(IsReference=true)]
    public class SContentFilesSync1ContentFileData
    {
        public SContentFilesSync1ContentFileData()
        {

        }

        [DataMember()]
        public ContentFilesSync1ContentTypesEnum ContentType;
        [DataMember()]
        public System.String Name;
        [DataMember()]
        public byte[] Body;
    }

	/// <summary>
	/// Keyed by content type, so a result holds at most one main file for each type. A second Add
	/// with the same key throws.
	/// </summary>
	[DataContract(IsReference=true)]
    public class SContentFilesSync1Result
    {
        public SContentFilesSync1Result()
        {
            ContentMainFiles = new Dictionary<ContentFilesSync1ContentTypesEnum, ElvaNix.SContentFilesSync1ContentFileData>();
        }

        [DataMember()]
        public System.Collections.Generic.Dictionary<ContentFilesSync1ContentTypesEnum, SContentFilesSync1ContentFileData> ContentMainFiles;
    }

	/// <summary>
	/// The constructor creates the version map empty. If no versions are sent, the payload still
	/// carries an empty dictionary.
	/// </summary>
	[DataContract(IsReference=true)]
    public class SContentFilesSync1Params
    {
        public SContentFilesSync1Params()
        {
            ClientContentVersions = new Dictionary<ContentFilesSync1ContentTypesEnum, System.Int64>();
        }

        [DataMember()]
        public System.Guid ApplicationID;
        [DataMember()]
        public System.Guid UserID;
        [DataMember()]
        public System.Guid DeviceID;
        [DataMember()]
        public ContentFilesSync1PlatformTypesEnum PlatformType;
        [DataMember()]
        public System.String ApplicationVersion;
        /// <summary>
        /// One Int64 version per content type. For example, adding a type with 3 and then assigning
        /// the same type 5 through the indexer leaves a single entry of 5.
        /// </summary>
        [DataMember()]
        public System.Collections.Generic.Dictionary<ContentFilesSync1ContentTypesEnum, System.Int64> ClientContentVersions;
    }

	/// <summary>
	/// Same layout as SContentFilesSync1Result, but keyed by ContentFilesSync2ContentTypesEnum, so
	/// Sync1 and Sync2 maps are not interchangeable.
	/// </summary>
	[DataContract(IsReference=true)]
    public class SContentFilesSync2Result
    {
        public SContentFilesSync2Result()
        {
            ContentMainFiles = new Dictionary<ContentFilesSync2ContentTypesEnum, ElvaNix.SContentFilesSync2ContentFileData>();
        }

        [DataMember()]
        public System.Collections.Generic.Dictionary<ContentFilesSync2ContentTypesEnum, SContentFilesSync2ContentFileData> ContentMainFiles;
    }

	/// <summary>
	/// Mirrors SContentFilesSync1Params field for field, with the Sync2 enums for platform and
	/// content type.
	/// </summary>
	[DataContract(IsReference=true)]
    public class SContentFilesSync2Params
    {
        public SContentFilesSync2Params()
        {
            ClientContentVersions = new Dictionary<ContentFilesSync2ContentTypesEnum, System.Int64>();
        }

        [DataMember()]
        public System.Guid ApplicationID;
        [DataMember()]
        public System.Guid UserID;
        [DataMember()]
        public System.Guid DeviceID;
        [DataMember()]
        public ContentFilesSync2PlatformTypesEnum PlatformType;
        [DataMember()]
        public System.String ApplicationVersion;
        [DataMember()]
        public System.Collections.Generic.Dictionary<ContentFilesSync2ContentTypesEnum, System.Int64> ClientContentVersions;
    }

	[DataContract(IsReference=true)]
    public class SContentFilesSync2ContentFileData
    {
        public SContentFilesSync2ContentFileData()
        {

        }

        [DataMember()]
        public ContentFilesSync2ContentTypesEnum ContentType;
        [DataMember()]
        public System.String Name;
        [DataMember()]
        public byte[] Body;
    }

	/// <summary>
	/// A flat string-to-string map. Keys are compared ordinally, and the constructor creates it
	/// empty.
	/// </summary>
	[DataContract(IsReference=true)]
    public class SDebugParamsGet1Result
    {
        public SDebugParamsGet1Result()
        {
            DebugParams = new Dictionary<System.String, System.String>();
        }

        [DataMember()]
        public System.Collections.Generic.Dictionary<System.String, System.String> DebugParams;
    }

	[DataContract(IsReference=true)]
    public class SDebugParamsGet1Params
    {
        [DataMember()]
        public System.Guid ApplicationID;
        [DataMember()]
        public System.Guid UserID;
        [DataMember()]
        public System.Guid DeviceID;
    }

	/// <summary>
	/// Same three fields as SOwnerDataGet1Result and SSessionDataGet1Result. LastUpdateDate is
	/// nullable, so "no date" is sent as null and not as MinValue.
	/// </summary>
	[DataContract(IsReference=true)]
    public class SDeviceDataGet1Result
    {
        [DataMember()]
        public CALTARIOClientLibraryDecl1.SLink ApplicationID;
        [DataMember()]
        public System.String ApplicationName;
        [DataMember()]
        public System.Nullable<System.DateTime> LastUpdateDate;
    }

	[DataContract(IsReference=true)]
    public class SDeviceDataGet1Params
    {
        [DataMember()]
        public CALTARIOClientLibraryDecl1.SLink DeviceID;
    }

    /// <summary>
    /// One failed file operation: when it happened, which storage held the file, its path, its
    /// bytes and the error.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SFileSystemException
    {
        public SFileSystemException()
        {
            
        }

		[DataMember()]
        public System.DateTime Date;
        [DataMember()]
        public AIPortableService2.StorageTypesEnum StorageType;
        [DataMember()]
        public System.String FilePath;
        /// <summary>
        /// May be left null when no file contents go with the report.
        /// </summary>
        [DataMember()]
        public System.Byte[] FileBody;
		/// <summary>
		/// The serializable form of the error, which is the only error data that reaches the
		/// receiver.
		/// </summary>
		[DataMember()]
        public GalroRio.SExceptionInfo FileException;	
		/// <summary>
		/// Has no DataMember attribute, so it is never serialized. It exists only in the process
		/// that set it and is null on any deserialized copy.
		/// </summary>
		public GalroRio.CException FileExceptionObject;
    }

	[DataContract(IsReference=true)]
    public class SFileSystemExceptionsSendParams
    {
        public SFileSystemExceptionsSendParams()
        {
            FileSystemExceptions = new List<ElvaNix.SFileSystemException>();
        }

        /// <summary>
        /// Both IDs are nullable, so a report can be sent before a user or device ID is known.
        /// </summary>
        [DataMember()]
        public System.Nullable<System.Guid> UserID;
        [DataMember()]
        public System.Nullable<System.Guid> DeviceID;
        /// <summary>
        /// The constructor creates this list. An empty list is a valid report that carries only the
        /// IDs and statistics.
        /// </summary>
        [DataMember()]
        public System.Collections.Generic.List<SFileSystemException> FileSystemExceptions;
        [DataMember()]
        public GarviViaCommonLogicDecl1.SApplicationStatistics ApplicationStatistics;
    }

	[DataContract(IsReference=true)]
    public class SFileTransfer3TransferFileData
    {
        public SFileTransfer3TransferFileData()
        {

        }

        /// <summary>
        /// Nullable ID, so a file that has not yet been given an ID can still be carried.
        /// </summary>
        [DataMember()]
        public System.Nullable<System.Guid> ID;
        [DataMember()]
        public System.String Name;
        [DataMember()]
        public byte[] Body;
    }

	[DataContract(IsReference=true)]
    public class SFileTransfer3Result
    {
        public SFileTransfer3Result()
        {
            DownloadFiles = new List<SFileTransfer3TransferFileData>();
        }

        [DataMember()]
        public System.Collections.Generic.List<SFileTransfer3TransferFileData> DownloadFiles;
    }	

	[DataContract(IsReference=true)]
    public class SFileTransfer3Params
    {
        /// <summary>
        /// Both lists start empty, so one request can upload files, ask for downloads, do both, or
        /// do neither.
        /// </summary>
        public SFileTransfer3Params()
        {
            SendFiles = new List<SFileTransfer3TransferFileData>();
            DownloadFileIDs = new List<System.Guid>();
        }

        [DataMember()]
        public System.Guid UserID;
        [DataMember()]
        public System.Guid DeviceID;
        [DataMember()]
        public System.Collections.Generic.List<SFileTransfer3TransferFileData> SendFiles;
        /// <summary>
        /// A plain list of Guids, so duplicate IDs are kept as separate entries.
        /// </summary>
        [DataMember()]
        public System.Collections.Generic.List<System.Guid> DownloadFileIDs;
    }	

	[DataContract(IsReference=true)]
    public class SFileTransfer2Result
    {
        public SFileTransfer2Result()
        {
            DownloadFiles = new List<ElvaNix.STransferFileData>();
        }

        [DataMember()]
        public System.Collections.Generic.List<STransferFileData> DownloadFiles;
    }

	/// <summary>
	/// Unlike SFileTransfer3Params, this carries no user or device IDs, only files to send and IDs
	/// to fetch.
	/// </summary>
	[DataContract(IsReference=true)]
    public class SFileTransfer2Params
    {
        public SFileTransfer2Params()
        {
            SendFiles = new List<ElvaNix.STransferFileData>();
            DownloadFileIDs = new List<System.Guid>();
        }

        [DataMember()]
        public System.Collections.Generic.List<STransferFileData> SendFiles;
        [DataMember()]
        public System.Collections.Generic.List<System.Guid> DownloadFileIDs;
    }

	/// <summary>
	/// Same fields as SFileTransfer3TransferFileData, but a distinct type used by the version 2
	/// transfer classes.
	/// </summary>
	[DataContract(IsReference=true)]
    public class STransferFileData
    {
        public STransferFileData()
        {
	
        }

        [DataMember()]
        public System.Nullable<System.Guid> ID;
        [DataMember()]
        public System.String Name;
        [DataMember()]
        public System.Byte[] Body;
    }

	/// <summary>
	/// Versions are carried as plain strings. Nothing here parses or orders them.
	/// </summary>
	[DataContract(IsReference=true)]
    public class SLastApplicationVersionGet2Result
    {
        /// <summary>
        /// CriticalVersions starts empty. LastVersion and OldestVersion stay null until set.
        /// </summary>
        public SLastApplicationVersionGet2Result()
        {
            CriticalVersions = new List<System.String>();
        }

        [DataMember()]
        public System.String LastVersion;
        [DataMember()]
        public System.String OldestVersion;
        [DataMember()]
        public System.Collections.Generic.List<System.String> CriticalVersions;
    }

	[DataContract(IsReference=true)]
    public class SLastApplicationVersionGet2Params
    {
        [DataMember()]
        public System.Guid ApplicationID;
        [DataMember()]
        public System.Guid DeviceID;
        [DataMember()]
        public System.Guid UserID;
        [DataMember()]
        public LastApplicationVersionGet2PlatformTypesEnum PlatformType;
    }

	[DataContract(IsReference=true)]
    public class SOwnerDataGet1Result
    {
        [DataMember()]
        public CALTARIOClientLibraryDecl1.SLink ApplicationID;
        [DataMember()]
        public System.String ApplicationName;
        [DataMember()]
        public System.Nullable<System.DateTime> LastUpdateDate;
    }

	[DataContract(IsReference=true)]
    public class SOwnerDataGet1Params
    {
        [DataMember()]
        public CALTARIOClientLibraryDecl1.SLink OwnerID;
    }

	/// <summary>
	/// PromoCodeParams is a settings-node object. With IsReference=true on this class, a result
	/// seen twice in one graph is written once.
	/// </summary>
	[DataContract(IsReference=true)]
    public class SPolyglotPromoCodeDataGetResult
    {
        [DataMember()]
        public CALTARIOClientLibraryDecl1.SLink PromoCodeID;
        [DataMember()]
        public AIPortableService2.SSettingsNode PromoCodeParams;
     }

	[DataContract(IsReference=true)]
    public class SPolyglotPromoCodeDataGetParams
    {
        [DataMember()]
        public System.String PromoCode;
    }

	/// <summary>
	/// Carries only the server's DateTime. No matching params type is declared here.
	/// </summary>
	[DataContract(IsReference=true)]
    public class SServerDateGet1Result
    {
        [DataMember()]
        public System.DateTime ServerDate;
     }

	[DataContract(IsReference=true)]
    public class SSessionDataGet1Result
    {
        [DataMember()]
        public CALTARIOClientLibraryDecl1.SLink ApplicationID;
        [DataMember()]
        public System.String ApplicationName;
        [DataMember()]
        public System.Nullable<System.DateTime> LastUpdateDate;
    }

	[DataContract(IsReference=true)]
    public class SSessionDataGet1Params
    {
        [DataMember()]
        public CALTARIOClientLibraryDecl1.SLink SessionID;
    }

	/// <summary>
	/// Each entry records one way a user signs in. Type says which kind of entry it is, and the
	/// string fields are left null when they do not apply.
	/// </summary>
	[DataContract(IsReference=true)]
    public class SSettingsSync3UserAuthenticationInfo
    {
        [DataMember()]
        public SettingsSync3AuthenticationTypesEnum Type;
        [DataMember()]
        public System.String PolyglotLogin;
        [DataMember()]
        public System.String PolyglotPassword;
        [DataMember()]
        public System.String OtherSystemUserID;
        [DataMember()]
        public System.String FirstName;
        [DataMember()]
        public System.String LastName;
        [DataMember()]
        public System.String Email;
    }

	[DataContract(IsReference=true)]
    public class SSettingsSync3UserInfo
    {
        /// <summary>
        /// Creates both collections. ID, CreateDate and IsActive keep their value-type defaults:
        /// Guid.Empty, DateTime.MinValue and false.
        /// </summary>
        public SSettingsSync3UserInfo()
        {
            Authentications = new List<ElvaNix.SSettingsSync3UserAuthenticationInfo>();
            Polyglot1DeviceIDs = new HashSet<AIPortableService2.SGuid>();
        }

        [DataMember()]
        public System.Guid ID;
        [DataMember()]
        public System.DateTime CreateDate;
        [DataMember()]
        public System.Boolean IsActive;
        /// <summary>
        /// Nullable, so "no work mode sent" is told apart from the enum's zero value.
        /// </summary>
        [DataMember()]
        public System.Nullable<SettingsSync3ApplicationWorkModesEnum> Polyglot1ApplicationWorkMode;
        [DataMember()]
        public System.Collections.Generic.List<SSettingsSync3UserAuthenticationInfo> Authentications;
        /// <summary>
        /// A HashSet: adding an SGuid that SGuid's own equality considers equal to one already
        /// present leaves the set unchanged, so each device ID appears at most once.
        /// </summary>
        [DataMember()]
        public System.Collections.Generic.HashSet<AIPortableService2.SGuid> Polyglot1DeviceIDs;
    }

	/// <summary>
	/// Describes a synced file by ID, name, version and size only. It carries no body, unlike
	/// SSettingsSync3ContentFileData.
	/// </summary>
	[DataContract(IsReference=true)]
    public class SSettingsSync3SyncFileData
    {
        public SSettingsSync3SyncFileData()
        {

        }

        [DataMember()]
        public System.Nullable<System.Guid> ID;
        [DataMember()]
        public System.String Name;
        [DataMember()]
        public System.Int64 Version;
        /// <summary>
        /// Nullable, so an unknown size (null) is kept apart from a zero-byte file (0).
        /// </summary>
        [DataMember()]
        public System.Nullable<System.Int64> Size;
    }

	[DataContract(IsReference=true)]
    public class SSettingsSync3ContentFileData
    {
        public SSettingsSync3ContentFileData()
        {

        }

        [DataMember()]
        public SettingsSync3ContentTypesEnum ContentType;
        [DataMember()]
        public System.String Name;
        [DataMember()]
        public byte[] Body;
    }

	/// <summary>
	/// Records the single moment a message was shown.
	/// </summary>
	[DataContract(IsReference=true)]
    public class SSettingsSync3ParamsMessageShowData
    {
        public SSettingsSync3ParamsMessageShowData()
        {

        }

        [DataMember()]
        public System.DateTime Date;
    }

	/// <summary>
	/// One message the client reports back: its ID, when the server sent it, and every time it was
	/// shown. The constructor creates the shows list empty, so a received but never shown message
	/// has zero entries.
	/// </summary>
	[DataContract(IsReference=true)]
    public class SSettingsSync3ParamsMessageData
    {
        public SSettingsSync3ParamsMessageData()
        {
            MessageShows = new List<ElvaNix.SSettingsSync3ParamsMessageShowData>();
        }

        [DataMember()]
        public System.Guid MessageID;
        [DataMember()]
        public System.DateTime ReceiveServerDate;
        [DataMember()]
        public System.Collections.Generic.List<SSettingsSync3ParamsMessageShowData> MessageShows;
    }

	/// <summary>
	/// A message as delivered by the server, with its validity window and repeat rule.
	/// </summary>
	[DataContract(IsReference=true)]
    public class SSettingsSync3ResultMessageData
    {
        public SSettingsSync3ResultMessageData()
        {

        }

        [DataMember()]
        public System.Guid ID;
        [DataMember()]
        public System.DateTime BeginDate;
        [DataMember()]
        public System.DateTime EndDate;
        [DataMember()]
        public System.String Caption;
        [DataMember()]
        public System.String Text;
        [DataMember()]
        public SettingsSync3MessageRepeatTypesEnum RepeatType;
        /// <summary>
        /// Nullable, so a repeat type can come with no frequency at all.
        /// </summary>
        [DataMember()]
        public System.Nullable<System.Int64> RepeatFrequency;
    }

	[DataContract(IsReference=true)]
    public class SSettingsSync3Result
    {
        /// <summary>
        /// Creates the content map and all four lists. ServerDate and UserData are left at default
        /// and null.
        /// </summary>
        public SSettingsSync3Result()
        {
            ContentMainFiles = new Dictionary<SettingsSync3ContentTypesEnum, SSettingsSync3ContentFileData>();
            DownloadFiles = new List<SSettingsSync3SyncFileData>();
            UploadFiles = new List<SSettingsSync3SyncFileData>();
            FileWithoutIDs = new List<SSettingsSync3SyncFileData>();
            Messages = new List<SSettingsSync3ResultMessageData>();
        }

        [DataMember()]
        public System.DateTime ServerDate;
        /// <summary>
        /// UserData appears in both the params and this result. Because SSettingsSync3UserInfo is
        /// IsReference=true, one instance shared in a graph is serialized once.
        /// </summary>
        [DataMember()]
        public SSettingsSync3UserInfo UserData;
        [DataMember()]
        public System.Collections.Generic.Dictionary<SettingsSync3ContentTypesEnum, SSettingsSync3ContentFileData> ContentMainFiles;
        [DataMember()]
        public System.Collections.Generic.List<SSettingsSync3SyncFileData> DownloadFiles;
        [DataMember()]
        public System.Collections.Generic.List<SSettingsSync3SyncFileData> UploadFiles;
        /// <summary>
        /// Has the same element type as DownloadFiles and UploadFiles, so which list an entry lands
        /// in is the only thing that tells them apart.
        /// </summary>
        [DataMember()]
        public System.Collections.Generic.List<SSettingsSync3SyncFileData> FileWithoutIDs;
        [DataMember()]
        public System.Collections.Generic.List<SSettingsSync3ResultMessageData> Messages;
    }

	[DataContract(IsReference=true)]
    public class SSettingsSync3Params
    {
        /// <summary>
        /// Creates the three collections. UserData and ApplicationStatistics stay null until the
        /// caller fills them in.
        /// </summary>
        public SSettingsSync3Params()
        {
            LocalFiles = new List<SSettingsSync3SyncFileData>();
            ClientContentVersions = new Dictionary<SettingsSync3ContentTypesEnum, System.Int64>();
            AppliedMessages = new List<SSettingsSync3ParamsMessageData>();
        }

        [DataMember()]
        public System.Guid ApplicationID;
        [DataMember()]
        public SSettingsSync3UserInfo UserData;
        [DataMember()]
        public System.Guid DeviceID;
        [DataMember()]
        public GarviViaCommonLogicDecl1.SApplicationStatistics ApplicationStatistics;
        [DataMember()]
        public System.Collections.Generic.List<SSettingsSync3SyncFileData> LocalFiles;
        /// <summary>
        /// Keyed by SettingsSync3ContentTypesEnum, so each content type has at most one version
        /// entry.
        /// </summary>
        [DataMember()]
        public System.Collections.Generic.Dictionary<SettingsSync3ContentTypesEnum, System.Int64> ClientContentVersions;
        [DataMember()]
        public System.Collections.Generic.List<SSettingsSync3ParamsMessageData> AppliedMessages;
    }

	/// <summary>
	/// The older settings-sync result shape. It uses SContentFileData keyed by ContentOldTypesEnum,
	/// and SSyncFileData lists in place of the Sync3 file type.
	/// </summary>
	[DataContract(IsReference=true)]
    public class SSettingsSync2Result
    {
        public SSettingsSync2Result()
        {
            ContentMainFiles = new Dictionary<GarviViaCommonLogicDecl1.ContentOldTypesEnum, SContentFileData>();
            DownloadFiles = new List<ElvaNix.SSyncFileData>();
            UploadFiles = new List<ElvaNix.SSyncFileData>();
            FileWithoutIDs = new List<ElvaNix.SSyncFileData>();
        }

        /// <summary>
        /// Both booleans default to false when the sender leaves them unset.
        /// </summary>
        [DataMember()]
        public System.Boolean NeedGenerateNewDeviceID;
        [DataMember()]
        public System.Boolean Promoted;
        [DataMember()]
        public System.Collections.Generic.Dictionary<GarviViaCommonLogicDecl1.ContentOldTypesEnum, SContentFileData> ContentMainFiles;
        [DataMember()]
        public System.Collections.Generic.List<SSyncFileData> DownloadFiles;
        [DataMember()]
        public System.Collections.Generic.List<SSyncFileData> UploadFiles;
        [DataMember()]
        public System.Collections.Generic.List<SSyncFileData> FileWithoutIDs;
    }
}
