// Stands in for the app's own server: the reports the client sends - file system errors
// (GarviViaServerLogic1.CFileSystemExceptionsSendUniqueRequest, from 061 CCommon) and error reports
// (ELManager1.CUniqueLogic with an ELDecl1.SError, from 020 CExceptionLogic). Each is appended, one JSON
// line an entry, to logs/filesystem.log and logs/errors.log of the data folder.
using System;
using System.Collections.Generic;
using System.Linq;
using AIPortableService2;
using ELDecl1;
using ElvaNix;
using GalroRio;

namespace Server
{
	internal sealed class CReportRequests
	{
		private readonly CStore mclsStore;

		private CReportRequests(CStore iStore)
		{
			mclsStore = iStore;
		}

		public static void Register(CRequestDispatcher iDispatcher, CStore iStore)
		{
			CReportRequests clsRequests = new CReportRequests(iStore);
			iDispatcher.Register<SFileSystemExceptionsSendParams>("GarviViaServerLogic1.CFileSystemExceptionsSendUniqueRequest", clsRequests.FileSystemExceptionsSend);
			iDispatcher.Register<SError>("ELManager1.CUniqueLogic", clsRequests.ErrorSave);
		}

		private object FileSystemExceptionsSend(SFileSystemExceptionsSendParams iParams)
		{
			object objEntry = new
			{
				ReceiveDate = DateTime.UtcNow,
				iParams.UserID,
				iParams.DeviceID,
				ApplicationVersion = iParams.ApplicationStatistics?.Version?.ToString(),
				Exceptions = (iParams.FileSystemExceptions ?? new List<SFileSystemException>()).Select(clsException => new
				{
					clsException.Date,
					clsException.StorageType,
					clsException.FilePath,
					FileSize = clsException.FileBody?.Length,
					Exception = ExceptionEntryGet(clsException.FileException),
				}).ToList(),
			};
			lock (mclsStore.Lock)
			{
				mclsStore.LogAppend("filesystem.log", objEntry);
			}
			return null;
		}

		private object ErrorSave(SError iError)
		{
			SExceptionInfo clsException = null;
			if (iError.ExceptionBinary != null)
			{
				SerializationModesEnum enmMode = iError.IsProtoBuf2Serialization ? SerializationModesEnum.ProtoBufBinary2 :
					iError.IsProtoBufSerialization ? SerializationModesEnum.ProtoBufBinary : SerializationModesEnum.DataContractBinary;
				clsException = CSerializer.SerializedObjectGet<SExceptionInfo>(iError.ExceptionBinary, enmMode);
			}
			object objEntry = new
			{
				ReceiveDate = DateTime.UtcNow,
				iError.Time,
				iError.Message,
				Parameters = (iError.Parameters ?? new Dictionary<ELMetadataDecl1.ELParamTypesEnum, SErrorParam>()).ToDictionary(clsParam => clsParam.Key.ToString(), clsParam => clsParam.Value?.Value?.ToString()),
				Exception = ExceptionEntryGet(clsException),
			};
			lock (mclsStore.Lock)
			{
				mclsStore.LogAppend("errors.log", objEntry);
			}
			return null;
		}

		private static object ExceptionEntryGet(SExceptionInfo iException)
		{
			if (iException == null)
			{
				return null;
			}
			return new
			{
				iException.Message,
				iException.Source,
				Parameters = (iException.Parameters ?? new Dictionary<string, SStructureInfo>()).ToDictionary(clsParam => clsParam.Key, clsParam => clsParam.Value?.SimpleData ?? clsParam.Value?.TypeName),
				Children = (iException.ChildExceptions ?? new List<SExceptionInfo>()).Select(ExceptionEntryGet).ToList(),
			};
		}
	}
}
