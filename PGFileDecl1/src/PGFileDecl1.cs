/*
 * Defines the data shapes exchanged for file synchronisation, file transfer and XML file
 * retrieval, along with string constants that name a server-side assembly and request classes. A
 * caller fills a Params object, whose lists the constructor has already created, and gets back the
 * matching Result object. The numbered variants (Sync1 and Sync2, Transfer1 and Transfer2) are
 * separate types, so each keeps its own wire shape. Only members marked DataMember travel in
 * data-contract serialization. SFileData is a plain class with no contract attributes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using CALTARIOClientLibraryDecl1;
using GarviViaMetadataDecl2;
using ElvaNix;


namespace PGFileDecl1
{
	// SFileData, etc. are used both on client and in server.
	public class SFileData
	{
		/// <summary>
		/// The identity fields here use SLink, while the contract types below carry Guid values.
		/// </summary>
		public SLink ID;
		public SLink DeviceID;
		public SLink UserID;
		public PGSerializationTypesEnum SerializationType;
		public string Name;
		public string NameWithoutVersionAndExtension;
		public Int64 Version;
		public Int64 Size;
		public DateTime CreationDate;
		public DateTime LastModificationDate;
		/// <summary>
		/// Holds the file content as a raw byte array; this class does not compress or decompress
		/// it.
		/// </summary>
		public Byte[] ZIPBody;
	}


	// ================================
	//          FilesSync1
	// ================================
	// SFilesSync1FileData, SFilesSync*Params and SFilesSync*Result are serialized
	// on both the client and the FilesSync1 server logic.
	[DataContract(IsReference = true)] 
	public class SFilesSync1Result
	{
		/// <summary>
		/// With IsReference set, one file instance placed in two of these lists is written once and
		/// is deserialized as a single shared object.
		/// </summary>
		[DataMember]
		public List<SFilesSync1FileData> DownloadFiles;

		[DataMember]
		public List<SFilesSync1FileData> UploadFiles;

		[DataMember]
		public List<SFilesSync1FileData> FileWithoutIDs;


		/// <summary>
		/// Creates empty lists so code can add entries without null checks. DataContractSerializer
		/// does not run constructors, so a list missing from an incoming payload stays null after
		/// deserialization.
		/// </summary>
		public SFilesSync1Result()
		{
			DownloadFiles = new List<SFilesSync1FileData>();
			UploadFiles = new List<SFilesSync1FileData>();
			FileWithoutIDs = new List<SFilesSync1FileData>();
		}
	}


	[DataContract(IsReference = true)] 
	public class SFilesSync1FileData
	{
		[DataMember]
		// Can be null.
		public Guid? ID;

		[DataMember]
		public string Name;

		[DataMember]
		public Int64 Version;

		/// <summary>
		/// Unlike Version, Size is nullable, so a reader must check HasValue before using it.
		/// </summary>
		[DataMember]
		// should be null if it is on the client, and not valid. 
		public Int64? Size;
	}


	/// <summary>
	/// Identifies the caller with three separate Guids, which FilesSync2 replaces with a single
	/// SClientRequestInfo2.
	/// </summary>
	[DataContract(IsReference = true)]
	public class SFilesSync1Params
	{
		[DataMember]
		public Guid ApplicationID;

		[DataMember]
		public Guid UserID;

		[DataMember]
		public Guid DeviceID;

		[DataMember]
		public List<SFilesSync1FileData> Files;


		public SFilesSync1Params()
		{
			Files = new List<SFilesSync1FileData>();
		}
	}


	// ================================
	//          FilesSync2
	// ================================
	[DataContract(IsReference = true)] 
	public class SFilesSync2Result
	{
		/// <summary>
		/// Has the same three-list shape as SFilesSync1Result but is typed to SFilesSync2FileData,
		/// so the two sync variants are not interchangeable.
		/// </summary>
		[DataMember]
		public List<SFilesSync2FileData> DownloadFiles;

		[DataMember]
		public List<SFilesSync2FileData> UploadFiles;

		[DataMember]
		public List<SFilesSync2FileData> FileWithoutIDs;


		public SFilesSync2Result()
		{
			DownloadFiles = new List<SFilesSync2FileData>();
			UploadFiles = new List<SFilesSync2FileData>();
			FileWithoutIDs = new List<SFilesSync2FileData>();
		}
	}


	[DataContract(IsReference = true)]
	public class SFilesSync2Params
	{
		[DataMember]
		public SClientRequestInfo2 RequestInfo;

		[DataMember]
		public List<SFilesSync2FileData> Files;


		public SFilesSync2Params()
		{
			Files = new List<SFilesSync2FileData>();
		}
	}


	/// <summary>
	/// Its members match SFilesSync1FileData one for one, but the types are distinct, so moving
	/// data between them means copying each field.
	/// </summary>
	[DataContract(IsReference = true)] 
	public class SFilesSync2FileData
	{
		[DataMember]
		// Can be null.
		public Guid? ID;

		[DataMember]
		public string Name;

		[DataMember]
		public Int64 Version;

		[DataMember]
		// should be null if it is on the client, and not valid. 
		public Int64? Size;
	}


	// ================================
	//          FilesTransfer1
	// ================================
	// SFilesTransfer1FileData, SFilesTransfer1Params, and SFilesTransfer1Result are serialized
	// on both the client and the FilesTransfer1 server logic.
	[DataContract(IsReference = true)] 
	public class SFilesTransfer1Result
	{
		/// <summary>
		/// Only downloaded files come back; this result has no member that reports on SendFiles.
		/// </summary>
		[DataMember]
		public List<SFilesTransfer1FileData> DownloadFiles;


		public SFilesTransfer1Result()
		{
			DownloadFiles = new List<SFilesTransfer1FileData>();
		}
	}


	[DataContract(IsReference = true)] 
	public class SFilesTransfer1Params
	{
		[DataMember]
		public Guid UserID;

		[DataMember]
		public Guid DeviceID;

		[DataMember]
		public List<SFilesTransfer1FileData> SendFiles;

		/// <summary>
		/// Downloads are requested by Guid alone, while uploads in SendFiles carry a name and a
		/// body.
		/// </summary>
		[DataMember]
		public List<Guid> DownloadFileIDs;


		public SFilesTransfer1Params()
		{
			SendFiles = new List<SFilesTransfer1FileData>();
			DownloadFileIDs = new List<Guid>();
		}
	}


	[DataContract(IsReference = true)] 
	public class SFilesTransfer1FileData
	{
		[DataMember]
		// Can be null.
		public Guid? ID;

		[DataMember]
		public string Name;

		/// <summary>
		/// The whole file content travels inside the message, so the payload grows with each file
		/// sent.
		/// </summary>
		[DataMember]
		public Byte[] Body;
	}

	// ================================
	//          FilesTransfer2
	// ================================
	// SFilesTransfer2FileData, SFilesTransfer2Params, and SFilesTransfer2Result are serialized
	// on both the client and the FilesTransfer2 server logic.
	[DataContract(IsReference = true)] 
	public class SFilesTransfer2Result
	{
		[DataMember]
		public List<SFilesTransfer2FileData> DownloadFiles;

		/// <summary>
		/// Sits beside DownloadFiles so that Transfer2, unlike Transfer1, can return entries for
		/// the files it received.
		/// </summary>
		[DataMember]
		public List<SFilesTransfer2FileData> UploadedFiles;


		public SFilesTransfer2Result()
		{
			DownloadFiles = new List<SFilesTransfer2FileData>();
			UploadedFiles = new List<SFilesTransfer2FileData>();
		}
	}


	[DataContract(IsReference = true)] 
	public class SFilesTransfer2Params
	{
		[DataMember]
		public Guid UserID;

		[DataMember]
		public Guid DeviceID;

		[DataMember]
		public List<SFilesTransfer2FileData> SendFiles;

		[DataMember]
		public List<Guid> DownloadFileIDs;


		/// <summary>
		/// Both lists start empty, so a request can carry only uploads, only downloads, or neither.
		/// </summary>
		public SFilesTransfer2Params()
		{
			SendFiles = new List<SFilesTransfer2FileData>();
			DownloadFileIDs = new List<Guid>();
		}
	}


	[DataContract(IsReference = true)] 
	public class SFilesTransfer2FileData
	{
		[DataMember]
		// Can be null.
		public Guid? ID;

		[DataMember]
		public string Name;

		[DataMember]
		public Byte[] Body;
	}


	// ================================
	// SXMLFileGet
	// ================================
	// Used to get a file as an XML.
	[DataContract(IsReference = true)]
	public class SXMLFileGetParams
	{
		[DataMember]
		public Guid FileID;
	}


	// ================================
	//         CFileConst
	// ================================
	static public class CFileConst
	{
		// ---------------------------------------
		// Assembly Name
		// ---------------------------------------
		public const string		SERVERLOGIC_ASSEMBLYNAME		= "PGFileManager1";

		// ---------------------------------------
		// FilesSync
		// ---------------------------------------
		public const string		FILESSYNC1_CLASSNAME			= "PGFileManager1.CFilesSync1UniqueRequest";
		/// <summary>
		/// Each class name begins with the value of SERVERLOGIC_ASSEMBLYNAME, so renaming that
		/// assembly means updating every one of these strings to match.
		/// </summary>
		public const string		FILESSYNC2_CLASSNAME			= "PGFileManager1.CFilesSync2UniqueRequest";
		public const string		FILESTRANSFER1_CLASSNAME		= "PGFileManager1.CFilesTransfer1UniqueRequest";
		public const string		FILESTRANSFER2_CLASSNAME		= "PGFileManager1.CFilesTransfer2UniqueRequest";
		public const string		XMLFILEGET_CLASSNAME			= "PGFileManager1.CXMLFileGetUniqueRequest";
	}
}
