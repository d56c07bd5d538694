// Stands in for the app's own server: the progress backup - PGFileManager1 (FilesSync2, FilesTransfer2).
// The server is a store of the users' own files (named D_<device>_U_<user|Null>_..._V_<n>.<ext> as 047
// CFileNameLogic names them), one blob with an ID per owner and name without version: FilesSync2
// compares the client's list with it (newer on the server: download; newer or missing on the server:
// upload; same: the ID for a file the client named), FilesTransfer2 stores uploads and hands out bodies.
// A file belongs to the user its name names (U_Null: the user who uploads it); a user sees its own
// files and those of the users linked to it.
using System;
using System.Collections.Generic;
using System.Linq;
using PGFileDecl1;

namespace Server
{
	internal sealed class CFileRequests
	{
		private sealed class SFileName
		{
			public string NameWithoutVersionAndExtension;
			public long Version;
			public Guid DeviceID;
			public Guid? UserID;
		}

		private readonly CStore mclsStore;

		private CFileRequests(CStore iStore)
		{
			mclsStore = iStore;
		}

		public static void Register(CRequestDispatcher iDispatcher, CStore iStore)
		{
			CFileRequests clsRequests = new CFileRequests(iStore);
			iDispatcher.Register<SFilesSync2Params>("PGFileManager1.CFilesSync2UniqueRequest", clsRequests.FilesSync2);
			iDispatcher.Register<SFilesTransfer2Params>("PGFileManager1.CFilesTransfer2UniqueRequest", clsRequests.FilesTransfer2);
		}

		private object FilesSync2(SFilesSync2Params iParams)
		{
			SFilesSync2Result clsResult = new SFilesSync2Result();
			lock (mclsStore.Lock)
			{
				HashSet<Guid> hshUserIDs = VisibleUserIDsGet(iParams.RequestInfo.UserID);
				// One file a name; where a linked user's device-only file (U_Null) bears the same name, the user's own wins.
				Dictionary<string, SFileRecord> dicFiles = new Dictionary<string, SFileRecord>();
				foreach (SFileRecord clsFile in mclsStore.Files.Where(clsItem => hshUserIDs.Contains(clsItem.OwnerUserID)).OrderBy(clsItem => clsItem.OwnerUserID == iParams.RequestInfo.UserID ? 0 : 1))
				{
					dicFiles.TryAdd(clsFile.NameWithoutVersionAndExtension, clsFile);
				}
				HashSet<Guid> hshMentioned = new HashSet<Guid>();
				foreach (SFilesSync2FileData clsClientFile in iParams.Files)
				{
					SFileRecord clsFile = null;
					if (clsClientFile.ID.HasValue)
					{
						clsFile = dicFiles.Values.FirstOrDefault(clsItem => clsItem.ID == clsClientFile.ID.Value);
					}
					else if (clsClientFile.Name != null)
					{
						SFileName clsName = NameParse(clsClientFile.Name);
						if (clsName != null)
						{
							dicFiles.TryGetValue(clsName.NameWithoutVersionAndExtension, out clsFile);
						}
					}
					if (clsFile == null)
					{
						// The client uploads what the server lacks; a file it names by ID it finds by that ID.
						clsResult.UploadFiles.Add(new SFilesSync2FileData { ID = clsClientFile.ID, Name = clsClientFile.Name, Version = clsClientFile.Version });
						continue;
					}
					hshMentioned.Add(clsFile.ID);
					if (clsFile.Version > clsClientFile.Version)
					{
						clsResult.DownloadFiles.Add(FileDataGet(clsFile));
					}
					else if (clsFile.Version < clsClientFile.Version)
					{
						clsResult.UploadFiles.Add(new SFilesSync2FileData { ID = clsFile.ID, Name = clsClientFile.Name, Version = clsClientFile.Version });
					}
					else if (!clsClientFile.ID.HasValue)
					{
						clsResult.FileWithoutIDs.Add(FileDataGet(clsFile));
					}
				}
				foreach (SFileRecord clsFile in dicFiles.Values.Where(clsItem => !hshMentioned.Contains(clsItem.ID)))
				{
					clsResult.DownloadFiles.Add(FileDataGet(clsFile));
				}
			}
			return clsResult;
		}

		private object FilesTransfer2(SFilesTransfer2Params iParams)
		{
			SFilesTransfer2Result clsResult = new SFilesTransfer2Result();
			DateTime dtmNow = DateTime.UtcNow;
			lock (mclsStore.Lock)
			{
				HashSet<Guid> hshUserIDs = VisibleUserIDsGet(iParams.UserID);
				foreach (SFilesTransfer2FileData clsSendFile in iParams.SendFiles)
				{
					SFileName clsName = NameParse(clsSendFile.Name);
					Guid uidOwner = clsName?.UserID ?? iParams.UserID;
					// Only a user's own files (or those of a user linked to it) are kept; anything else is not stored and not reported as stored.
					if (clsName == null || clsSendFile.Body == null || !hshUserIDs.Contains(uidOwner))
					{
						Console.Error.WriteLine(DateTime.UtcNow.ToString("o") + " FilesTransfer2: not stored for " + iParams.UserID + ": " + clsSendFile.Name);
						continue;
					}
					SFileRecord clsFile = mclsStore.Files.FirstOrDefault(clsItem => clsItem.NameWithoutVersionAndExtension == clsName.NameWithoutVersionAndExtension && clsItem.OwnerUserID == uidOwner);
					if (clsFile == null)
					{
						clsFile = new SFileRecord { ID = Guid.NewGuid(), NameWithoutVersionAndExtension = clsName.NameWithoutVersionAndExtension };
					}
					// An older version than the one stored leaves the stored one in place.
					if (clsFile.Name == null || clsName.Version >= clsFile.Version)
					{
						clsFile.OwnerUserID = uidOwner;
						clsFile.DeviceID = clsName.DeviceID;
						clsFile.Name = clsSendFile.Name;
						clsFile.Version = clsName.Version;
						clsFile.Size = clsSendFile.Body.Length;
						clsFile.UploadDate = dtmNow;
						mclsStore.FileSave(clsFile, clsSendFile.Body);
					}
					clsResult.UploadedFiles.Add(new SFilesTransfer2FileData { ID = clsFile.ID, Name = clsSendFile.Name });
				}
				foreach (Guid uidFileID in iParams.DownloadFileIDs)
				{
					SFileRecord clsFile = mclsStore.FileGet(uidFileID);
					if (clsFile != null && hshUserIDs.Contains(clsFile.OwnerUserID))
					{
						clsResult.DownloadFiles.Add(new SFilesTransfer2FileData { ID = clsFile.ID, Name = clsFile.Name, Body = mclsStore.FileBodyGet(clsFile.ID) });
					}
				}
			}
			return clsResult;
		}

		private HashSet<Guid> VisibleUserIDsGet(Guid iUserID)
		{
			HashSet<Guid> hshResult = new HashSet<Guid> { iUserID };
			SUserRecord clsUser = mclsStore.UserGet(iUserID);
			if (clsUser != null)
			{
				hshResult.UnionWith(clsUser.LinkedUsers.Select(clsLink => clsLink.UserID));
			}
			return hshResult;
		}

		private static SFilesSync2FileData FileDataGet(SFileRecord iFile)
		{
			return new SFilesSync2FileData { ID = iFile.ID, Name = iFile.Name, Version = iFile.Version, Size = iFile.Size };
		}

		/// <summary>D_&lt;device&gt;_U_&lt;user|Null&gt;_..._V_&lt;n&gt;.&lt;ext&gt;; null for any other name.</summary>
		private static SFileName NameParse(string iName)
		{
			string[] arrNameParts = iName.Split('.');
			if (arrNameParts.Length != 2)
			{
				return null;
			}
			string[] arrVersionParts = arrNameParts[0].Split(new[] { "_V_" }, StringSplitOptions.None);
			string[] arrParts = arrNameParts[0].Split('_');
			if (arrParts.Length < 4 || arrParts[0] != "D" || !Guid.TryParse(arrParts[1], out Guid uidDeviceID) || arrParts[2] != "U")
			{
				return null;
			}
			SFileName clsResult = new SFileName { NameWithoutVersionAndExtension = arrVersionParts[0], DeviceID = uidDeviceID };
			if (arrVersionParts.Length > 1 && long.TryParse(arrVersionParts[1], out long lngVersion))
			{
				clsResult.Version = lngVersion;
			}
			if (Guid.TryParse(arrParts[3], out Guid uidUserID))
			{
				clsResult.UserID = uidUserID;
			}
			else if (arrParts[3] != "Null")
			{
				return null;
			}
			return clsResult;
		}
	}
}
