// Stands in for the app's own server: its storage, plain files in one data folder (no database).
//   users/<userID>.json      a user: application, sign-ins, devices, links, sessions, purchases, rating
//                            items, received messages, used promo codes
//   devices/<deviceID>.json  a device: what SettingsSync9 reports of it and of its store licence
//   files/index.json         the progress files (blobs) of all users: ID, owner, name, version, size
//   files/<fileID>.bin       a progress file's body
//   installs/<deviceID>.json install info and install referrer tracks of a device
//   logs/*.log               error reports, file system errors, debug log posts (one entry a line)
//   apple-accounts.json      the web Apple sign-ins the server has issued (email -> subject)
//   content/...              course files and ApplicationVersion data (read only, see CContentStore)
//   messages.json, notifications.json, specialoffers.json, ratings.json, promocodes.json,
//   debugparams.json         what the server has to hand out (absent: nothing)
// Everything is held in memory and written through on change; one lock guards it all.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ElvaNix;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using PGPurchaseDecl1;

namespace Server
{
	public sealed class SAuthenticationRecord
	{
		public SettingsSync9AuthenticationTypesEnum Type;
		public string OtherSystemUserID;
		public string PolyglotLogin;
		public string PolyglotPassword;
		public string FirstName;
		public string LastName;
		public string Email;
		public DateTime? CreateDate;
		public DateTime? LastAuthenticationDate;
	}

	public sealed class SUserLinkRecord
	{
		public Guid UserID;
		public Guid ApplicationID;
	}

	public sealed class SSessionRecord
	{
		public Guid ID;
		public Guid? DeviceID;
		public string AppVersion;
		public DateTime BeginDate;
		public DateTime ClientDate;
		public DateTime? LastUpdateDate;
		public TimeSpan ActivityDuration;
		public TimeSpan AccountedActivityDuration;
		public long AnswerInternalCurrency;
		public long RewardVideoInternalCurrency;
		public long InternalCurrencyVersion;
	}

	public sealed class SPurchaseRecord
	{
		public Guid ID;
		public bool IsActive;
		public Guid? DeviceID;
		public DateTime? PurchaseDate;
		public DateTime? EndDate;
		public TimeSpan? GameTime;
		public bool IsConsumed;
		public Guid? PromoCodeID;
		public string StoreProductID;
		public string StorePurchaseID;
		public double? Sum;
		public DateTime? ClientLastUpdateDate;
		public DateTime? ServerLastUpdateDate;
		public PurchaseSync8FunctionalityTypesEnum FunctionalityType;
		public PurchaseSync8PurchaseSourceTypesEnum SourceType;
		public string ContentShortID;
		public Guid? ContentItemID;
		public long? InternalCurrencySum;
		public long InternalCurrencyVersion;
	}

	public sealed class SRatingItemRecord
	{
		public Guid RatingID;
		public Guid? ContentItemID;
		public Guid ID;
		public DateTime BeginDate;
		public DateTime EndDate;
		public long Value;
	}

	public sealed class SUserRecord
	{
		public Guid ID;
		public Guid ApplicationID;
		public DateTime CreateDate;
		public bool IsActive = true;
		/// <summary>Set only by whoever keeps the data folder; the server never sets it.</summary>
		public SettingsSync9ApplicationWorkModesEnum? WorkMode;
		public List<SAuthenticationRecord> Authentications = new List<SAuthenticationRecord>();
		public List<Guid> DeviceIDs = new List<Guid>();
		public List<Guid> Polyglot1DeviceIDs = new List<Guid>();
		public List<SUserLinkRecord> LinkedUsers = new List<SUserLinkRecord>();
		public List<SUserLinkRecord> LinkUserTo = new List<SUserLinkRecord>();
		public Dictionary<Guid, SSessionRecord> Sessions = new Dictionary<Guid, SSessionRecord>();
		public Dictionary<Guid, SPurchaseRecord> Purchases = new Dictionary<Guid, SPurchaseRecord>();
		public List<SRatingItemRecord> RatingItems = new List<SRatingItemRecord>();
		/// <summary>Message ID -> the server date the client reported receiving it.</summary>
		public Dictionary<Guid, DateTime> ReceivedMessages = new Dictionary<Guid, DateTime>();
		public Dictionary<Guid, List<DateTime>> MessageShows = new Dictionary<Guid, List<DateTime>>();
		public List<Guid> CheckedPromoCodes = new List<Guid>();
	}

	public sealed class SLicenseRecord
	{
		public DateTime? InstallDate;
		public DateTime? Polyglot1PurchaseDate;
		public SettingsSync9ApplicationWorkModesEnum? Polyglot1LicenseState;
		public List<string> ProductTransactionIDs = new List<string>();
		public string XML;
	}

	public sealed class SDeviceRecord
	{
		public Guid ID;
		public List<Guid> UserIDs = new List<Guid>();
		public DateTime FirstSyncDate;
		public DateTime LastSyncDate;
		public DateTime? InstallDate;
		public SettingsSync9PlatformTypesEnum PlatformType;
		public SettingsSync9AppLanguagesEnum AppLanguage;
		public string ApplicationVersion;
		public SettingsSync9DeviceTypesEnum DeviceType;
		public double ScreenDiagonal;
		public string DeviceModelID;
		public string SystemLanguage;
		public string OSVersion;
		public string XML;
		public SLicenseRecord License;
	}

	public sealed class SFileRecord
	{
		public Guid ID;
		public Guid OwnerUserID;
		public Guid? DeviceID;
		public string Name;
		public string NameWithoutVersionAndExtension;
		public long Version;
		public long Size;
		public DateTime UploadDate;
	}

	public sealed class CStore
	{
		private static readonly JsonSerializerSettings mclsJsonSettings = new JsonSerializerSettings
		{
			Formatting = Formatting.Indented,
			Converters = { new StringEnumConverter() },
			DateTimeZoneHandling = DateTimeZoneHandling.RoundtripKind,
		};

		private readonly Dictionary<Guid, SUserRecord> mdicUsers = new Dictionary<Guid, SUserRecord>();
		private readonly Dictionary<Guid, SDeviceRecord> mdicDevices = new Dictionary<Guid, SDeviceRecord>();
		private readonly Dictionary<Guid, SFileRecord> mdicFiles = new Dictionary<Guid, SFileRecord>();

		public CStore(string iDataFolder)
		{
			DataFolder = Path.GetFullPath(iDataFolder);
			Directory.CreateDirectory(DataFolder);
			foreach (SUserRecord clsUser in FolderRead<SUserRecord>("users"))
			{
				mdicUsers[clsUser.ID] = clsUser;
			}
			foreach (SDeviceRecord clsDevice in FolderRead<SDeviceRecord>("devices"))
			{
				mdicDevices[clsDevice.ID] = clsDevice;
			}
			foreach (SFileRecord clsFile in JsonRead<List<SFileRecord>>(Path.Combine("files", "index.json")) ?? new List<SFileRecord>())
			{
				mdicFiles[clsFile.ID] = clsFile;
			}
			Content = new CContentStore(Path.Combine(DataFolder, "content"));
		}

		public string DataFolder { get; }

		/// <summary>Held by every handler while it reads and changes the data.</summary>
		public object Lock { get; } = new object();

		public CContentStore Content { get; }

		public IEnumerable<SUserRecord> Users => mdicUsers.Values;

		public SUserRecord UserGet(Guid iUserID)
		{
			mdicUsers.TryGetValue(iUserID, out SUserRecord clsUser);
			return clsUser;
		}

		public void UserSave(SUserRecord iUser)
		{
			mdicUsers[iUser.ID] = iUser;
			JsonWrite(Path.Combine("users", iUser.ID + ".json"), iUser);
		}

		public SDeviceRecord DeviceGet(Guid iDeviceID)
		{
			mdicDevices.TryGetValue(iDeviceID, out SDeviceRecord clsDevice);
			return clsDevice;
		}

		public void DeviceSave(SDeviceRecord iDevice)
		{
			mdicDevices[iDevice.ID] = iDevice;
			JsonWrite(Path.Combine("devices", iDevice.ID + ".json"), iDevice);
		}

		public IEnumerable<SFileRecord> Files => mdicFiles.Values;

		public SFileRecord FileGet(Guid iFileID)
		{
			mdicFiles.TryGetValue(iFileID, out SFileRecord clsFile);
			return clsFile;
		}

		public byte[] FileBodyGet(Guid iFileID)
		{
			string strPath = Path.Combine(DataFolder, "files", iFileID + ".bin");
			return File.Exists(strPath) ? File.ReadAllBytes(strPath) : null;
		}

		public void FileSave(SFileRecord iFile, byte[] iBody)
		{
			Directory.CreateDirectory(Path.Combine(DataFolder, "files"));
			BytesWrite(Path.Combine(DataFolder, "files", iFile.ID + ".bin"), iBody);
			mdicFiles[iFile.ID] = iFile;
			JsonWrite(Path.Combine("files", "index.json"), mdicFiles.Values.OrderBy(clsFile => clsFile.UploadDate).ToList());
		}

		/// <summary>A file the keeper of the data folder writes (messages.json and the like); null when there is none.</summary>
		public T DataGet<T>(string iFileName) where T : class
		{
			return JsonRead<T>(iFileName);
		}

		public void DataSave(string iFileName, object iData)
		{
			JsonWrite(iFileName, iData);
		}

		/// <summary>Appends one entry, as a line of JSON, to logs/<paramref name="iLogName"/>.</summary>
		public void LogAppend(string iLogName, object iEntry)
		{
			LogTextAppend(iLogName, JsonConvert.SerializeObject(iEntry, Formatting.None, mclsJsonSettings));
		}

		public void LogTextAppend(string iLogName, string iText)
		{
			Directory.CreateDirectory(Path.Combine(DataFolder, "logs"));
			File.AppendAllText(Path.Combine(DataFolder, "logs", iLogName), iText + Environment.NewLine);
		}

		private IEnumerable<T> FolderRead<T>(string iFolder)
		{
			string strFolder = Path.Combine(DataFolder, iFolder);
			if (!Directory.Exists(strFolder))
			{
				yield break;
			}
			foreach (string strFile in Directory.GetFiles(strFolder, "*.json"))
			{
				yield return JsonConvert.DeserializeObject<T>(File.ReadAllText(strFile), mclsJsonSettings);
			}
		}

		private T JsonRead<T>(string iRelativePath) where T : class
		{
			string strPath = Path.Combine(DataFolder, iRelativePath);
			return File.Exists(strPath) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(strPath), mclsJsonSettings) : null;
		}

		private void JsonWrite(string iRelativePath, object iData)
		{
			string strPath = Path.Combine(DataFolder, iRelativePath);
			Directory.CreateDirectory(Path.GetDirectoryName(strPath));
			BytesWrite(strPath, System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(iData, mclsJsonSettings)));
		}

		/// <summary>Writes a sibling file first and moves it over, so a file is never left half written.</summary>
		private static void BytesWrite(string iPath, byte[] iData)
		{
			string strTemp = iPath + ".tmp";
			File.WriteAllBytes(strTemp, iData);
			File.Move(strTemp, iPath, true);
		}
	}
}
