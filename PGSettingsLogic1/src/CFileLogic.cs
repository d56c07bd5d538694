/*
 * Wraps CFileSystem reads, writes, deletes and listings for three storage types (Zalroria, Local,
 * Roaming) and keeps two side records in step with them: an optional caller-owned SFileInfo
 * dictionary keyed by file path, and per-file SFileStatistics inside SApplicationStatistics. Loads
 * time the read and register the file's info the first time it is seen. They also delete content
 * judged unusable: empty local or roaming files in the byte load, and bodies that fail to
 * deserialize in the typed load. Saves serialize non-byte data, replace the file and turn a
 * disk-full failure into a false result plus the IsFullDisk flag. File system calls run under a
 * type lock, the dictionary under its own lock, and statistics under the iStatistics lock.
 */
using System;
using System.Collections.Generic;
using GalroRio;
using AIPortableService2;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using ElvaNix;

namespace PGSettingsLogic1
{
	internal static class CFileLogic
	{
		private const bool FILES_OPERATION_LOG = true;
		/// <summary>
		/// Set to true by InternalFileSave when a write fails for lack of disk space; within this
		/// class only the IsFullDisk setter can clear it.
		/// </summary>
		private static bool mblnIsFullDisk;

		public static bool IsFullDisk
		{
			get
			{
				return mblnIsFullDisk;
			}
			set
			{
				mblnIsFullDisk = value;
			}
		}

		/// <summary>
		/// The dictionary entry is removed only after the delete call returns, because both steps
		/// share one try block. If CFileSystem.FileDelete throws, the entry stays and the exception
		/// is swallowed.
		/// </summary>
		public static void FileDelete(StorageTypesEnum iStorageType, string iFilePath, Dictionary<string, SFileInfo> iFileInfos)
		{
			try
			{
				lock (typeof(CFileLogic))
				{
					CFileSystem.FileDelete(iStorageType, iFilePath);
				}
				if (iFileInfos != null)
				{
					lock (iFileInfos)
					{
						iFileInfos.Remove(iFilePath);
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Returns the raw bytes, or null when the read fails and iThrowException is false. The
		/// file info is registered only after a successful read. The load duration is still
		/// recorded after a failure.
		/// </summary>
		public static byte[] FileLoad(SApplicationStatistics iStatistics, StorageTypesEnum iStorageType, string iFilePath, string iDefaultContentShortID, Dictionary<string, SFileInfo> iFileInfos, bool iThrowException)
		{
			SFileStatistics lobjStatistics = FileStatisticsGet(iStatistics, iStorageType, iFilePath);
			DateTime now = DateTime.UtcNow;
			byte[] array = null;
			try
			{
				lock (typeof(CCommon))
				{
					array = CFileSystem.FileDataRead(iStorageType, iFilePath);
				}
				if (iFileInfos != null)
				{
					lock (iFileInfos)
					{
						if (!iFileInfos.ContainsKey(iFilePath))
						{
							SFileInfo sFileInfo = CFileNameLogic.FileInfoGet(iFilePath, iDefaultContentShortID);
							if (sFileInfo != null)
							{
								sFileInfo.StorageType = iStorageType;
								iFileInfos.Add(iFilePath, sFileInfo);
							}
						}
					}
				}
			}
			catch (Exception)
			{
				if (iThrowException)
				{
					throw;
				}
			}
			// The duration is taken before the empty-file cleanup, so delete time is not counted.
			// For example, if the stored maximum is 20 ms and this read takes 35 ms,
			// LoadMaxDuration becomes 35 ms.
			TimeSpan timeSpan = DateTime.UtcNow.Subtract(now);
			// A zero-length local or roaming file is deleted and dropped from iFileInfos, but the
			// empty array is still returned to the caller. Zalroria files are never deleted here.
			if ((iStorageType == StorageTypesEnum.Local || iStorageType == StorageTypesEnum.Roaming) && array != null && array.Length == 0)
			{
				try
				{
					lock (typeof(CCommon))
					{
						CFileSystem.FileDelete(iStorageType, iFilePath);
					}
					if (iFileInfos != null)
					{
						lock (iFileInfos)
						{
							iFileInfos.Remove(iFilePath);
						}
					}
				}
				catch
				{
				}
			}
			// MaxSize and LoadMaxDuration only ever grow. A failed read leaves array null, so only
			// the duration can change.
			lock (iStatistics)
			{
				if (!lobjStatistics.LoadMaxDuration.HasValue || lobjStatistics.LoadMaxDuration.Value < timeSpan)
				{
					lobjStatistics.LoadMaxDuration = timeSpan;
				}
				if (array != null && (!lobjStatistics.MaxSize.HasValue || lobjStatistics.MaxSize.Value < array.Length))
				{
					lobjStatistics.MaxSize = array.Length;
				}
			}
			return array;
		}

		/// <summary>
		/// Convenience form that discards the raw body and any captured exception. A swallowed
		/// failure shows up only as default(T).
		/// </summary>
		public static T FileLoad<T>(SApplicationStatistics iStatistics, StorageTypesEnum iStorageType, string iFilePath, string iDefaultContentShortID, SerializationModesEnum iSerializationMode, Dictionary<string, SFileInfo> iFileInfos, bool iExceptionThrow)
		{
			T result;
			byte[] iFileBody;
			Exception iFileException;
			InternalFileLoad<T>(iStatistics, iStorageType, iFilePath, iDefaultContentShortID, iSerializationMode, iFileInfos, iExceptionThrow, out result, out iFileBody, out iFileException);
			return result;
		}

		/// <summary>
		/// When InternalFileLoad captured an error without throwing, this form appends a record to
		/// iFileSystemExceptions. The record wraps the original error as a child of a new
		/// CException that carries storage type, path and mode as parameters. FileBody is null if
		/// the read itself failed, or holds the bytes that would not deserialize.
		/// </summary>
		public static T FileLoad<T>(SApplicationStatistics iStatistics, StorageTypesEnum iStorageType, string iFilePath, string iDefaultContentShortID, SerializationModesEnum iSerializationMode, Dictionary<string, SFileInfo> iFileInfos, bool iExceptionThrow, List<SFileSystemException> iFileSystemExceptions)
		{
			T result;
			byte[] iFileBody = null;
			Exception iFileException = null;
			InternalFileLoad<T>(iStatistics, iStorageType, iFilePath, iDefaultContentShortID, iSerializationMode, iFileInfos, iExceptionThrow, out result, out iFileBody, out iFileException);
			if (iFileException != null)
			{
				CException cException = GalroRio.CExceptionService.SystemExceptionCreate("Ошибка доступа к файловой системе");
				cException.ParameterAdd("iStorageType", iStorageType);
				cException.ParameterAdd("iFilePath", iFilePath);
				cException.ParameterAdd("iSerializationMode", iSerializationMode);
				cException.ChildExceptionAdd(iFileException);
				SFileSystemException item = new SFileSystemException
				{
					Date = DateTime.UtcNow,
					FileBody = iFileBody,
					FileExceptionObject = cException,
					FilePath = iFilePath,
					StorageType = iStorageType
				};
				iFileSystemExceptions.Add(item);
			}
			return result;
		}

		/// <summary>
		/// Reads, registers the file info, deserializes, deletes unusable content, updates
		/// statistics, then fills the three outputs. Errors are captured in ex rather than thrown
		/// only when iExceptionThrow is false and the storage is not Zalroria.
		/// </summary>
		private static void InternalFileLoad<T>(SApplicationStatistics iStatistics, StorageTypesEnum iStorageType, string iFilePath, string iDefaultContentShortID, SerializationModesEnum iSerializationMode, Dictionary<string, SFileInfo> iFileInfos, bool iExceptionThrow, out T oFileObject, out byte[] oFileBody, out Exception oFileException)
		{
			SFileStatistics lobjStatistics = FileStatisticsGet(iStatistics, iStorageType, iFilePath);
			DateTime now = DateTime.UtcNow;
			byte[] array = null;
			T result = default(T);
			Exception ex = null;
			try
			{
				lock (typeof(CFileLogic))
				{
					array = CFileSystem.FileDataRead(iStorageType, iFilePath);
				}
				if (iFileInfos != null)
				{
					lock (iFileInfos)
					{
						if (!iFileInfos.ContainsKey(iFilePath))
						{
							SFileInfo sFileInfo = CFileNameLogic.FileInfoGet(iFilePath, iDefaultContentShortID);
							if (sFileInfo != null)
							{
								sFileInfo.StorageType = iStorageType;
								iFileInfos.Add(iFilePath, sFileInfo);
							}
						}
					}
				}
			}
			catch (Exception ex2)
			{
				// Read failures rethrow for Zalroria (installed) storage even when iExceptionThrow
				// is false; for local and roaming the error is kept in ex and returned to the
				// caller.
				if (iExceptionThrow || iStorageType == StorageTypesEnum.Zalroria)
				{
					throw;
				}
				ex = ex2;
			}
			// Deserialization runs only when bytes were read. A failed read leaves array null and
			// the result default(T).
			if (array != null)
			{
				try
				{
					result = CSerializer.SerializedObjectGet<T>(array, iSerializationMode);
				}
				catch (Exception ex3)
				{
					if (iExceptionThrow || iStorageType == StorageTypesEnum.Zalroria)
					{
						throw;
					}
					ex = ex3;
				}
				// Zalroria never reaches this point with ex set, because both catches rethrow for
				// it. So any deletion below applies to local or roaming storage.
				if (ex != null)
				{
					bool flag = false;
					// Non-JSON content that fails to deserialize is always deleted, whatever the
					// storage type, including Zalroria when iExceptionThrow is false is impossible
					// because that path rethrew above.
					if (iSerializationMode != SerializationModesEnum.Json)
					{
						flag = true;
					}
					// JSON content is deleted only when every byte is zero. For example, a body 00
					// 00 00 00 is deleted but 00 7B 00 00 is kept. An empty array skips the loop,
					// leaves flag2 true and is also deleted.
					if (!flag && (iStorageType == StorageTypesEnum.Local || iStorageType == StorageTypesEnum.Roaming))
					{
						bool flag2 = true;
						for (int i = 0; i <= array.Length - 1; i++)
						{
							if (array[i] != 0)
							{
								flag2 = false;
								break;
							}
						}
						if (flag2)
						{
							flag = true;
						}
					}
					if (flag)
					{
						// Delete failures are swallowed. The deserialization error in ex is still
						// handed back to the caller.
						try
						{
							lock (typeof(CCommon))
							{
								CFileSystem.FileDelete(iStorageType, iFilePath);
							}
							if (iFileInfos != null)
							{
								lock (iFileInfos)
								{
									iFileInfos.Remove(iFilePath);
								}
							}
						}
						catch
						{
						}
					}
				}
			}
			// Unlike the byte FileLoad, this duration is taken inside the statistics lock after
			// any deletion, so delete time is included.
			lock (iStatistics)
			{
				if (array != null && (!lobjStatistics.MaxSize.HasValue || lobjStatistics.MaxSize.Value < array.Length))
				{
					lobjStatistics.MaxSize = array.Length;
				}
				TimeSpan timeSpan = DateTime.UtcNow.Subtract(now);
				if (!lobjStatistics.LoadMaxDuration.HasValue || lobjStatistics.LoadMaxDuration.Value < timeSpan)
				{
					lobjStatistics.LoadMaxDuration = timeSpan;
				}
			}
			oFileObject = result;
			oFileBody = array;
			oFileException = ex;
		}

		/// <summary>
		/// Maps a storage type to its statistics dictionary for FilesGet. Other storage types go to
		/// SystemExceptionThrow and leave the result null.
		/// </summary>
		private static Dictionary<string, SFileStatistics> FileStatisticsGet(SApplicationStatistics iStatistics, StorageTypesEnum iStorageType)
		{
			Dictionary<string, SFileStatistics> result = null;
			if (iStorageType == StorageTypesEnum.Zalroria)
			{
				result = iStatistics.InstalledFiles;
			}
			else if (iStorageType == StorageTypesEnum.Local)
			{
				result = iStatistics.LocalFiles;
			}
			else if (iStorageType == StorageTypesEnum.Roaming)
			{
				result = iStatistics.RoamingFiles;
			}
			else
			{
				GalroRio.CExceptionService.SystemExceptionThrow("Неизвестный тип хранилища", "Тип хранилища", iStorageType);
			}
			return result;
		}

		/// <summary>
		/// Gets or creates the per-file statistics entry, with FileType matching the storage. Loads
		/// call this before starting their timer, so creating the entry is not timed.
		/// </summary>
		private static SFileStatistics FileStatisticsGet(SApplicationStatistics iStatistics, StorageTypesEnum iStorageType, string iFilePath)
		{
			SFileStatistics result = null;
			lock (iStatistics)
			{
				if (iStorageType == StorageTypesEnum.Local)
				{
					if (!iStatistics.LocalFiles.TryGetValue(iFilePath, out result))
					{
						result = new SFileStatistics();
						result.Name = iFilePath;
						result.FileType = FileTypesEnum.Applic;
						iStatistics.LocalFiles.Add(result.Name, result);
					}
				}
				else if (iStorageType == StorageTypesEnum.Roaming)
				{
					if (!iStatistics.RoamingFiles.TryGetValue(iFilePath, out result))
					{
						result = new SFileStatistics();
						result.Name = iFilePath;
						result.FileType = FileTypesEnum.Applic_Roaming;
						iStatistics.RoamingFiles.Add(result.Name, result);
					}
				}
				else if (iStorageType == StorageTypesEnum.Zalroria)
				{
					if (!iStatistics.InstalledFiles.TryGetValue(iFilePath, out result))
					{
						result = new SFileStatistics();
						result.Name = iFilePath;
						result.FileType = FileTypesEnum.Installed;
						iStatistics.InstalledFiles.Add(result.Name, result);
					}
				}
				else
				{
					GalroRio.CExceptionService.SystemExceptionThrow("Неизвестный тип файла", "Тип файла", iStorageType);
				}
			}
			return result;
		}

		/// <summary>
		/// The object overload always supplies a serialization mode. A byte[] passed here is
		/// written as is and the mode is ignored.
		/// </summary>
		public static bool FileSave(SApplicationStatistics iStatistics, StorageTypesEnum iStorageType, string iFilePath, string iDefaultContentShortID, object iFileData, Guid iDeviceID, SerializationModesEnum iSerializationMode, Dictionary<string, SFileInfo> iFileInfos)
		{
			return InternalFileSave(iStatistics, iStorageType, iFilePath, iDefaultContentShortID, iFileData, iDeviceID, iSerializationMode, iFileInfos);
		}

		/// <summary>
		/// Passes a null mode, which is never used because byte[] data skips serialization.
		/// </summary>
		public static bool FileSave(SApplicationStatistics iStatistics, StorageTypesEnum iStorageType, string iFilePath, string iDefaultContentShortID, byte[] iFileData, Guid? iDeviceID, Dictionary<string, SFileInfo> iFileInfos)
		{
			return InternalFileSave(iStatistics, iStorageType, iFilePath, iDefaultContentShortID, iFileData, iDeviceID, null, iFileInfos);
		}

		private static bool InternalFileSave(SApplicationStatistics iStatistics, StorageTypesEnum iStorageType, string iFilePath, string iDefaultContentShortID, object iFileData, Guid? iDeviceID, SerializationModesEnum? iSerializationMode, Dictionary<string, SFileInfo> iFileInfos)
		{
			bool result = false;
			DateTime now = DateTime.UtcNow;
			byte[] array;
			if (iFileData is byte[])
			{
				array = (byte[])iFileData;
			}
			else
			{
				// The Value read cannot see null through the two public overloads. Only the object
				// overload reaches this branch, and it always passes a mode.
				SerializationModesEnum? serializationModesEnum = iSerializationMode;
				array = CSerializer.ObjectSerialize(iFileData, serializationModesEnum.Value);
			}
			bool flag = false;
			// A CException counts as disk-full only when it has exactly one leaf exception and
			// that leaf's message starts with one of the two texts. Any other CException is
			// rethrown, and other exception types pass through untouched.
			lock (typeof(CFileLogic))
			{
				try
				{
					CFileSystem.FileDataReplace(iStorageType, iFilePath, array);
				}
				catch (GalroRio.CException cException)
				{
					List<GalroRio.CException> list = cException.LeafExceptionsGet();
					if (list.Count == 1)
					{
						GalroRio.CException cException2 = list[0];
						if (cException2.Message.StartsWith("There is not enough space on the disk") || cException2.Message.StartsWith("Disk full"))
						{
							mblnIsFullDisk = true;
							flag = true;
						}
					}
					if (!flag)
					{
						throw cException;
					}
				}
			}
			if (!flag)
			{
				// The start time is taken before serialization, so SaveMaxDuration covers
				// serializing and writing together.
				TimeSpan timeSpan = DateTime.UtcNow.Subtract(now);
				if (iFileInfos != null)
				{
					lock (iFileInfos)
					{
						if (!iFileInfos.ContainsKey(iFilePath))
						{
							SFileInfo sFileInfo = CFileNameLogic.FileInfoGet(iFilePath, iDefaultContentShortID);
							if (sFileInfo != null)
							{
								sFileInfo.StorageType = iStorageType;
								iFileInfos.Add(iFilePath, sFileInfo);
							}
						}
					}
				}
				// Statistics and file info are updated only after a successful write. A disk-full
				// save returns false and leaves both unchanged.
				SFileStatistics sFileStatistics = FileStatisticsGet(iStatistics, iStorageType, iFilePath);
				lock (iStatistics)
				{
					if (!sFileStatistics.SaveMaxDuration.HasValue || sFileStatistics.SaveMaxDuration.Value < timeSpan)
					{
						sFileStatistics.SaveMaxDuration = timeSpan;
					}
					if (array != null && (!sFileStatistics.MaxSize.HasValue || sFileStatistics.MaxSize.Value < array.Length))
					{
						sFileStatistics.MaxSize = array.Length;
					}
					// SaveCount counts successful saves. Version and DeviceID are overwritten by
					// each save, so DeviceID is null after a byte save made without one.
					sFileStatistics.SaveCount++;
					sFileStatistics.Version = CApplication.Version;
					sFileStatistics.DeviceID = iDeviceID;
				}
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Lists the storage's files and adds a statistics entry, typed by FileTypeGet, for any
		/// name not yet recorded. The returned set has one entry per listed name, with duplicates
		/// collapsed.
		/// </summary>
		public static HashSet<string> FilesGet(SApplicationStatistics iStatistics, StorageTypesEnum iStorageType)
		{
			HashSet<string> result = new HashSet<string>();
			Dictionary<string, SFileStatistics> dictionary = FileStatisticsGet(iStatistics, iStorageType);
			FileTypesEnum fileType = FileTypeGet(iStorageType);
			List<string> source;
			lock (typeof(CFileLogic))
			{
				source = CFileSystem.FilesGet(iStorageType, null);
			}
			lock (iStatistics)
			{
				foreach (string item in source)
				{
					if (!dictionary.ContainsKey(item))
					{
						SFileStatistics sFileStatistics = new SFileStatistics();
						sFileStatistics.FileType = fileType;
						sFileStatistics.Name = item;
						dictionary.Add(sFileStatistics.Name, sFileStatistics);
					}
					result.Add(item);
				}
				return result;
			}
		}

		/// <summary>
		/// Same storage-to-type mapping that FileStatisticsGet applies when it creates entries.
		/// Unknown storage goes to SystemExceptionThrow, and the result otherwise stays None.
		/// </summary>
		private static FileTypesEnum FileTypeGet(StorageTypesEnum iStorageType)
		{
			FileTypesEnum result = FileTypesEnum.None;
			if (iStorageType == StorageTypesEnum.Zalroria)
			{
				result = FileTypesEnum.Installed;
			}
			else if (iStorageType == StorageTypesEnum.Local)
			{
				result = FileTypesEnum.Applic;
			}
			else if (iStorageType == StorageTypesEnum.Roaming)
			{
				result = FileTypesEnum.Applic_Roaming;
			}
			else
			{
				GalroRio.CExceptionService.SystemExceptionThrow("Неизвестный тип хранилища", "Тип хранилища", iStorageType);
			}
			return result;
		}
	}
}
