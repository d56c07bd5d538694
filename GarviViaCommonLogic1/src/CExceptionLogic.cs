/*
 * Reports a client-side CException to the application server's error log. ExceptionDataSend builds
 * an SError record on the calling thread via ClientErrorLogRecordCreate, which classifies the
 * error with ErrorTypeGet and attaches device, package, licence, statistics and ad state to the
 * exception before serializing it. The finished record is then sent from a work thread. Every
 * method wraps its body in the BeforeBodyProcess/AfterBodyProcess pair, passing its arguments as
 * name/value pairs so a failure is reported with them.
 */
using System;
using System.Collections.Generic;
using AIPortableApplicationService1;
using GalroRio;
using AIPortableService2;

using ELMetadataDecl1;
using ELDecl1;
using AIThreadingManager1;

namespace GarviViaCommonLogic1
{
	public static class CExceptionLogic
	{
		public static void ExceptionDataSend(object iOwner, CException iException)
		{
			IExceptionHandle clsRefToExceptionHandle = null;
			object[,] arrParameters = { { "iOwner", iOwner }, { "iException", iException } };
			Exception clsErrorTemp = null;
			CException clsErrorTemp2 = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.StaticMethod, clsRefToExceptionHandle, typeof(CExceptionLogic), "ExceptionDataSend(System.Object, GalroRio.CException)", ref clsErrorTemp2);


				// The record is built before the thread hop, so it captures the exception and
				// environment as they are at the call; the delegate only closes over the finished
				// clsError.
				SError clsError = ClientErrorLogRecordCreate(iException);
				CThreadingManager.WorkThreadCodeExecute(iOwner, delegate
				{
					try
					{
						// Sends the record to the server's ELManager1 logic with a 100-second
						// timeout using ProtoBuf2; any failure of the send is discarded inside the
						// work thread, so it never re-enters the exception pipeline.
						CRequestManager.UniqueRequestExecute(CApplicationService.Current.ApplicationServerURL, TimeSpan.FromSeconds(100), "ELManager1", "ELManager1.CUniqueLogic", null, clsError, SerializationModesEnum.ProtoBuf2, true);
					}
					catch (Exception)
					{

					}
				});
			}
			catch (Exception exp)
			{
				clsErrorTemp = exp;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.StaticMethod, clsRefToExceptionHandle, clsErrorTemp, clsErrorTemp2, arrParameters, null);
		}

		private static SError ClientErrorLogRecordCreate(CException iException)
		{
			IExceptionHandle clsRefToExceptionHandle = null;
			object[,] arrParameters = { { "iException", iException } };
			SError clsError = null;
			Exception clsErrorTemp = null;
			CException clsErrorTemp2 = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateStaticMethod, clsRefToExceptionHandle, typeof(CExceptionLogic), "ClientErrorLogRecordCreate(GalroRio.CException)", ref clsErrorTemp2);


				// Taken once and used for both Time and the ClientTime parameter, so the two
				// always match.
				DateTime clsNow = DateTime.UtcNow;
				List<CException> clsExceptions = iException.LeafExceptionsGet();
				// Message and message source come from the first leaf exception, while the error
				// source comes from the top exception; an empty leaf list makes this index throw,
				// and clsError is then returned as null unless AfterBodyProcess rethrows.
				CException clsException = clsExceptions[0];
				string strMessage = clsException.Message;
				string strMessageSource = clsException.Source;
				string strErrorSource = iException.Source;
				ELErrorTypesEnum enmType = ErrorTypeGet(iException);

				//package version
				string strPackageVersion = string.Empty;
				object oLicenceInfo = null;
				object oPackageName = null, oDeviceInformation = null, oStatistics = null, oRoamingStorageQuota = null, oAdManagerState;
				object oDeviceInformation2 = CDeviceInformation.DeviceInformation;
				// Builds a space-separated version string: for example, OS version 10.0, device
				// type Phone and application version 1.2.3 give "10.0 Phone 1.2.3". If any step
				// throws, the partial string is kept and the exception is stored as the package
				// name.
				try
				{
					strPackageVersion = CDeviceInformation.DeviceInformation.OSVersion.ToString();
					if (CDeviceInformation.DeviceInformation != null)
					{
						strPackageVersion += " " + CDeviceInformation.DeviceInformation.DeviceType.ToString();
					}
					if (CApplication.Version != null)
					{
						oPackageName = CApplication.Version.PackageName;
						if (strPackageVersion.Length > 0)
						{
							strPackageVersion += " ";
						}
						strPackageVersion += CApplication.Version.ToString();
					}
				}
				catch (Exception e)
				{
					oPackageName = e;
				}

				// Each probe has its own try so one failing source does not stop the others; the
				// memory probe records the exception object, while the licence, statistics and ad
				// probes record only its message.
				try
				{
					oDeviceInformation = CApplicationService.Current.Application.MemoryUsageInfoGet();
				}
				catch (Exception e)
				{
					oDeviceInformation = e;
				}
				try
				{
					oLicenceInfo = CApplicationService.Current.Store.LicenseInfoGet();
				}
				catch (Exception e)
				{
					oLicenceInfo = e.Message;
				}

				try
				{
					oStatistics = CApplicationService.Current.StatisticsGet();
				}
				catch (Exception e)
				{
					oStatistics = e.Message;
				}

				try
				{
					oAdManagerState = CAdManager.StateGet();
				}
				catch (Exception e)
				{
					oAdManagerState = e.Message;
				}


				try
				{
					foreach (KeyValuePair<string, string> clsAppData in CApplication.ApplicationParametersGet())
					{
						// Application parameters are added to the exception itself; if enumerating
						// them fails, its message is recorded under ApplicationParametersException
						// instead.
						iException.ParameterAdd(clsAppData.Key, clsAppData.Value);
					}
				}
				catch (Exception e)
				{
					iException.ParameterAdd("ApplicationParametersException", e.Message);
				}


				iException.ParameterAdd("DeviceInformation", oDeviceInformation2);
				iException.ParameterAdd("LicenseInfo", oLicenceInfo);
				iException.ParameterAdd("PackageName", oPackageName);
				iException.ParameterAdd("PackageVersion", strPackageVersion);
				iException.ParameterAdd("MemoryManagerInfo", oDeviceInformation);
				iException.ParameterAdd("Statistics", oStatistics);
				iException.ParameterAdd("RoamingStorageQuota", oRoamingStorageQuota);
				iException.ParameterAdd("AdManagerState", oAdManagerState);

				// All ParameterAdd calls must come before this line, because the exception info is
				// serialized here into ExceptionBinary and later additions would not reach it.
				byte[] arrBinaryRepresentation = CSerializer.ObjectSerialize(CExceptionService.ExceptionInfoGet((CException)iException), SerializationModesEnum.ProtoBuf2);

				clsError = new SError
				{
					Time = clsNow,
					IsProtoBuf2Serialization = true,
					Message = strMessage,
					ExceptionBinary = arrBinaryRepresentation,
				};
				clsError.Parameters.Add(ELParamTypesEnum.ErrorSource, new SErrorParam(ELParamTypesEnum.ErrorSource, strErrorSource));
				clsError.Parameters.Add(ELParamTypesEnum.ErrorMessageSource, new SErrorParam(ELParamTypesEnum.ErrorMessageSource, strMessageSource));
				// Counts the leaf exceptions gathered above, not every node of the tree.
				clsError.Parameters.Add(ELParamTypesEnum.NumberOfExceptions, new SErrorParam(ELParamTypesEnum.NumberOfExceptions, clsExceptions.Count));
				clsError.Parameters.Add(ELParamTypesEnum.ErrorType, new SErrorParam(ELParamTypesEnum.ErrorType, enmType));
				clsError.Parameters.Add(ELParamTypesEnum.ClientTime, new SErrorParam(ELParamTypesEnum.ClientTime, clsNow));
				clsError.Parameters.Add(ELParamTypesEnum.ClientPackage, new SErrorParam(ELParamTypesEnum.ClientPackage, strPackageVersion));
			}
			catch (Exception exp)
			{
				clsErrorTemp = exp;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateStaticMethod, clsRefToExceptionHandle, clsErrorTemp, clsErrorTemp2, arrParameters, null);
			return (clsError);
		}

		private static ELErrorTypesEnum ErrorTypeGet(CException iException)
		{
			IExceptionHandle clsRefToExceptionHandle = null;
			object[,] arrParameters = { { "iException", iException } };
			ELErrorTypesEnum enmResult = ELErrorTypesEnum.NotSpecified;
			Exception clsErrorTemp = null;
			CException clsErrorTemp2 = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateStaticMethod, clsRefToExceptionHandle, typeof(CExceptionLogic), "ErrorTypeGet(GalroRio.CException)", ref clsErrorTemp2);


				// Only a tree whose status is ExceptionPart is classed as such; every other status
				// maps to Unknown, and NotSpecified is returned only if the body throws before the
				// assignment.
				if (iException.StatusGet() == ExceptionTreeStatusesEnum.ExceptionPart)
				{
					enmResult = ELErrorTypesEnum.ExceptionPart;
				}
				else
				{
					enmResult = ELErrorTypesEnum.Unknown;
				}
			}
			catch (Exception exp)
			{
				clsErrorTemp = exp;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateStaticMethod, clsRefToExceptionHandle, clsErrorTemp, clsErrorTemp2, arrParameters, null);
			return (enmResult);
		}
	}//CExceptionLogic
}//GarviViaCommonLogic1-ns
