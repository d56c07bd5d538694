/*
 * Keeps a user's local settings files in step with a server and reads the current settings back.
 * The public entry points check the mblnLocalSettingsWithServerSync flag, reset mclsDisposeEvent,
 * refresh the local file dictionary and call InternalLocalSettingsWithServerSync, either directly
 * or through AsyncInternalLocalSettingsWithServerSync on a worker thread. The internal step sends
 * a settings-sync request, applies its result, then sends one batch of further requests and
 * applies each response it can match. Each method wraps its body in CExceptionService calls, sends
 * any collected file-system errors in its finally block unless disposal has begun, and sets
 * mclsDisposeEvent again at the end.
 */
using GalroRio;
using PGSettingsLogic1;
using System.Collections.Generic;

using System;
using GarviViaLogic1;
using PGLocalizationConstManager1;
using PGSpecialOfferDecl1;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using PGNotificationDecl1;
using AIPortableService2;
using PGApplicationDecl1;
using CALTARIOClientLibraryDecl1;
using ElvaNix;
using GarviViaLogicDecl1;
using AIPortableApplicationService1;
namespace PGSettingsLogic1
{
	public partial class CSettingsLogic : IExceptionHandle, IDisposable, IChildObjectsDisposeMethod
	{
		#region Other Event Handlers

		/// <summary>
		/// Runs a full synchronous sync for the application's CurrentUser and LinkedUsers and
		/// returns the server exceptions collected along the way. If a sync is already running,
		/// nothing is done and an empty list is returned.
		/// </summary>
		public List<CException> LocalSettingsWithServerFullSync(SApplicationData iApplicationData)
		{
			IExceptionHandle clsThisForExceptionService = this;
			object[,] arrMethodParams = new object[,] { { "iApplicationData", iApplicationData } };
			Type clsThisForReflection = typeof(CSettingsLogic);
			string strMethodSignatureForExceptionService = "LocalSettingsWithServerFullSync(GarviViaCommonLogicDecl1.SApplicationData)";
			List<CException> returnResult = null;
			List<SFileSystemException> errors = null;
			Exception latestException = null;
			CException bodyException = null, afterBodyException = null;
			try
			{
				// Prepares the composite exception slot that the finally block replaces with its
				// own container before reporting.
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.StaticMethod, clsThisForExceptionService, clsThisForReflection, strMethodSignatureForExceptionService, out afterBodyException);
				// The event is reset while the body runs and set again in the finally block. It is
				// also handed to the server calls and the error sender together with
				// mblnDisposeBeginning.
				mclsDisposeEvent.Reset();
				// The list is created before the flag check, so a skipped call returns an empty
				// list, not null. It stays null only if BeforeBodyProcess or the reset throws.
				returnResult = new List<CException>();
				// This flag keeps syncs from overlapping. It is set before the work starts and
				// cleared at the end of InternalLocalSettingsWithServerSync or when a step throws, so a
				// call made while it is true is skipped.
				if (mblnLocalSettingsWithServerSync == false)
				{
					mblnLocalSettingsWithServerSync = true;
					errors = new List<SFileSystemException>();
					// Refreshes the local file state and gathers file-system errors into errors.
					// It runs before mdicLocalFiles is read on the next line.
					LocalFilesRefresh(errors);
					// returnResult is passed as the server-exception list, so server errors found
					// during the sync end up in the value this method returns.
					InternalLocalSettingsWithServerSync(iApplicationData, iApplicationData.CurrentUser, iApplicationData.LinkedUsers, mdicLocalFiles, errors, returnResult);
				}
			}
			catch (Exception exc)
			{
				// Clearing the flag here lets a later call start a new sync after a failure in
				// refresh or sync setup.
				mblnLocalSettingsWithServerSync = false;
				bodyException = CExceptionService.MethodExceptionCreate(clsThisForExceptionService, exc);
			}
			finally
			{
				try
				{
					// Each cleanup step has its own try block, and its failure is added to this
					// composite. A failure while sending errors therefore cannot stop the event
					// from being set.
					afterBodyException = CExceptionService.CompositeExceptionOpen();
					try
					{
						// errors is null when the flag skipped the body, so nothing is sent then.
						// Nothing is sent either when the list is empty or once disposal has
						// begun.
						if ((mblnDisposeBeginning == false) && (errors != null) && (errors.Count > 0))
						{
							CCommon.FileSystemExceptionsSend(this, mclsStatistics, errors, mclsDisposeEvent, ref mblnDisposeBeginning);
						}
					}
					catch (Exception exc)
					{
						CExceptionService.CompositeExceptionElementAdd(afterBodyException, exc);
					}
					try
					{
						mclsDisposeEvent.Set();
					}
					catch (Exception exc)
					{
						CExceptionService.CompositeExceptionElementAdd(afterBodyException, exc);
					}
				}
				catch (Exception exc)
				{
					latestException = exc;
				}
				// Hands over the body exception, the cleanup composite and any failure of the
				// cleanup block itself, together with the parameters, for reporting.
				CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.StaticMethod, clsThisForExceptionService, bodyException, afterBodyException, latestException, arrMethodParams);
			}
			return returnResult;
		}

		/// <summary>
		/// Works the same as the single-argument overload, except that the sync covers the given
		/// user and linked users instead of the ones in iApplicationData. iApplicationData still
		/// supplies the device ID and the CurrentUser ID that the internal step uses when it saves
		/// session data.
		/// </summary>
		public List<CException> LocalSettingsWithServerFullSync(SApplicationData iApplicationData, SUserData iUserData, List<SUserData> iLinkedUsers)
		{
			IExceptionHandle clsThisForExceptionService = this;
			object[,] arrMethodParams = new object[,] { { "iApplicationData", iApplicationData }, { "iUserData", iUserData }, { "iLinkedUsers", iLinkedUsers } };
			Type clsThisForReflection = typeof(CSettingsLogic);
			string strMethodSignatureForExceptionService = "LocalSettingsWithServerFullSync(GarviViaCommonLogicDecl1.SApplicationData, GarviViaCommonLogicDecl1.SUserData, System.Collections.Generic.List<GarviViaCommonLogicDecl1.SUserData>)";
			List<CException> returnResult = null;
			List<SFileSystemException> errors = null;
			Exception latestException = null;
			CException bodyException = null, afterBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.StaticMethod, clsThisForExceptionService, clsThisForReflection, strMethodSignatureForExceptionService, out afterBodyException);
				mclsDisposeEvent.Reset();
				returnResult = new List<CException>();
				if (mblnLocalSettingsWithServerSync == false)
				{
					mblnLocalSettingsWithServerSync = true;
					errors = new List<SFileSystemException>();
					LocalFilesRefresh(errors);
					// The explicit user and linked-user list replace iApplicationData.CurrentUser
					// and LinkedUsers only in the calls that take iUserData and iLinkedUsers.
					InternalLocalSettingsWithServerSync(iApplicationData, iUserData, iLinkedUsers, mdicLocalFiles, errors, returnResult);
				}
			}
			catch (Exception exc)
			{
				mblnLocalSettingsWithServerSync = false;
				bodyException = CExceptionService.MethodExceptionCreate(clsThisForExceptionService, exc);
			}
			finally
			{
				try
				{
					afterBodyException = CExceptionService.CompositeExceptionOpen();
					try
					{
						if ((mblnDisposeBeginning == false) && (errors != null) && (errors.Count > 0))
						{
							CCommon.FileSystemExceptionsSend(this, mclsStatistics, errors, mclsDisposeEvent, ref mblnDisposeBeginning);
						}
					}
					catch (Exception exc)
					{
						CExceptionService.CompositeExceptionElementAdd(afterBodyException, exc);
					}
					try
					{
						mclsDisposeEvent.Set();
					}
					catch (Exception exc)
					{
						CExceptionService.CompositeExceptionElementAdd(afterBodyException, exc);
					}
				}
				catch (Exception exc)
				{
					latestException = exc;
				}
				CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.StaticMethod, clsThisForExceptionService, bodyException, afterBodyException, latestException, arrMethodParams);
			}
			return returnResult;
		}

		/// <summary>
		/// Starts a sync that returns no result. With iAsync true, the work is queued on a worker
		/// thread and this method returns at once, leaving the flag set for the worker to clear.
		/// With iAsync false, the sync runs inline like the full-sync overload.
		/// </summary>
		public void LocalSettingsWithServerSync(SApplicationData iApplicationData, bool iAsync)
		{
			IExceptionHandle clsThisForExceptionService = this;
			object[,] arrMethodParams = new object[,] { { "iApplicationData", iApplicationData }, {"iAsync", iAsync } };
			Type clsThisForReflection = typeof(CSettingsLogic);
			string strMethodSignatureForExceptionService = "LocalSettingsWithServerSync(GarviViaCommonLogicDecl1.SApplicationData, System.Boolean)";
			List<SFileSystemException> errors = null;
			Exception latestException = null;
			CException bodyException = null, afterBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.StaticMethod, clsThisForExceptionService, clsThisForReflection, strMethodSignatureForExceptionService, out afterBodyException);
				mclsDisposeEvent.Reset();
				if (mblnLocalSettingsWithServerSync == false)
				{
					mblnLocalSettingsWithServerSync = true;
					if (iAsync)
					{
						// In this branch errors stays null, so the finally block below sends
						// nothing and sets the event while the worker may still be running. The
						// worker resets the event itself and sends its own errors.
						AIThreadingManager1.CThreadingManager.WorkThreadCodeExecute(this, false, true, () => AsyncInternalLocalSettingsWithServerSync(iApplicationData));
					}
					else
					{
						errors = new List<SFileSystemException>();
						LocalFilesRefresh(errors);
						// null is passed as the server-exception list, so this caller keeps no
						// record of server errors.
						InternalLocalSettingsWithServerSync(iApplicationData, iApplicationData.CurrentUser, iApplicationData.LinkedUsers, mdicLocalFiles, errors, null);
					}
				}
			}
			catch (Exception exc)
			{
				mblnLocalSettingsWithServerSync = false;
				bodyException = CExceptionService.MethodExceptionCreate(clsThisForExceptionService, exc);
			}
			finally
			{
				try
				{
					afterBodyException = CExceptionService.CompositeExceptionOpen();
					try
					{
						if ((mblnDisposeBeginning == false) && (errors != null) && (errors.Count > 0))
						{
							CCommon.FileSystemExceptionsSend(this, mclsStatistics, errors, mclsDisposeEvent, ref mblnDisposeBeginning);
						}
					}
					catch (Exception exc)
					{
						CExceptionService.CompositeExceptionElementAdd(afterBodyException, exc);
					}
					try
					{
						mclsDisposeEvent.Set();
					}
					catch (Exception exc)
					{
						CExceptionService.CompositeExceptionElementAdd(afterBodyException, exc);
					}
				}
				catch (Exception exc)
				{
					latestException = exc;
				}
				CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.StaticMethod, clsThisForExceptionService, bodyException, afterBodyException, latestException, arrMethodParams);
			}
		}

		/// <summary>
		/// Runs on the worker thread queued by LocalSettingsWithServerSync. It does nothing if
		/// disposal has already begun. Otherwise it refreshes local files, converts roaming lesson
		/// data and runs the internal sync. The conversion step happens only on this path.
		/// </summary>
		private void AsyncInternalLocalSettingsWithServerSync(SApplicationData iApplicationData)
		{
			IExceptionHandle clsThisForExceptionService = this;
			object[,] arrMethodParams = new object[,] { { "iApplicationData", iApplicationData } };
			Type clsThisForReflection = typeof(CSettingsLogic);
			string strMethodSignatureForExceptionService = "AsyncInternalLocalSettingsWithServerSync(GarviViaCommonLogicDecl1.SApplicationData)";
			List<SFileSystemException> errors = null;
			Exception latestException = null;
			CException bodyException = null, afterBodyException = null;
			try
			{
				// ThreadMethod is used here and in the internal sync, while the public entry
				// points pass StaticMethod.
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ThreadMethod, clsThisForExceptionService, clsThisForReflection, strMethodSignatureForExceptionService, out afterBodyException);
				mclsDisposeEvent.Reset();
				// When disposal has begun, the internal sync is not called. That call is what
				// normally clears mblnLocalSettingsWithServerSync.
				if (mblnDisposeBeginning == false)
				{
					errors = new List<SFileSystemException>();
					LocalFilesRefresh(errors);
					// Runs after LocalFilesRefresh because it takes the refreshed mdicLocalFiles,
					// and before the sync so the sync sees the converted data.
					mclsNewSettingsLogic.RoamingLessonDataConvert(mclsStatistics.CurrentDeviceID, mdicLocalFiles, mstrDefaultContentShortID, errors);
					InternalLocalSettingsWithServerSync(iApplicationData, iApplicationData.CurrentUser, iApplicationData.LinkedUsers, mdicLocalFiles, errors, null);
				}
			}
			catch (Exception exc)
			{
				// Clears the flag set by the caller before it queued this work, so a failed worker
				// run does not block later syncs.
				mblnLocalSettingsWithServerSync = false;
				bodyException = CExceptionService.MethodExceptionCreate(clsThisForExceptionService, exc);
			}
			finally
			{
				try
				{
					afterBodyException = CExceptionService.CompositeExceptionOpen();
					try
					{
						if ((mblnDisposeBeginning == false) && (errors != null) && (errors.Count > 0))
						{
							CCommon.FileSystemExceptionsSend(this, mclsStatistics, errors, mclsDisposeEvent, ref mblnDisposeBeginning);
						}
					}
					catch (Exception exc)
					{
						CExceptionService.CompositeExceptionElementAdd(afterBodyException, exc);
					}
					try
					{
						mclsDisposeEvent.Set();
					}
					catch (Exception exc)
					{
						CExceptionService.CompositeExceptionElementAdd(afterBodyException, exc);
					}
				}
				catch (Exception exc)
				{
					latestException = exc;
				}
				CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.ThreadMethod, clsThisForExceptionService, bodyException, afterBodyException, latestException, arrMethodParams);
			}
		}

		/// <summary>
		/// Performs the server exchange in two phases. First comes a single settings-sync request.
		/// Then, only if that returned a result and disposal has not begun, a batch of requests
		/// whose responses are routed by RequestID. Unlike the public methods it has no finally
		/// block: exceptions are caught, the flag is cleared, and AfterBodyProcess reports them.
		/// </summary>
		private void InternalLocalSettingsWithServerSync(SApplicationData iApplicationData, SUserData iUserData, List<SUserData> iLinkedUsers, Dictionary<string, SFileInfo> iLocalFiles, List<SFileSystemException> iFileSystemExceptions,
			List<CException> iServerExceptions)
		{
			IExceptionHandle clsThisForExceptionService = this;
			object[,] arrMethodParams = new object[,] { { "iApplicationData", iApplicationData }, { "iUserData", iUserData },
				{ "iLinkedUsers", iLinkedUsers }, { "iLocalFiles", iLocalFiles }, { "iFileSystemExceptions", iFileSystemExceptions }, { "iServerExceptions", iServerExceptions } };
			Type clsThisForReflection = typeof(CSettingsLogic);
			string strMethodSignatureForExceptionService = "InternalLocalSettingsWithServerSync(GarviViaCommonLogicDecl1.SApplicationData, GarviViaCommonLogicDecl1.SUserData, "+
				"System.Collections.Generic.List<GarviViaCommonLogicDecl1.SUserData>, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, " +
				"System.Collections.Generic.List<ElvaNix.SFileSystemException>, System.Collections.Generic.List<GalroRio.CException>)";
			Exception latestException = null;
			CException bodyException = null, afterBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ThreadMethod, clsThisForExceptionService, clsThisForReflection, strMethodSignatureForExceptionService, out afterBodyException);
				// This one UTC timestamp is passed both to building the settings request and to
				// applying its response, so both use the same start time.
				DateTime dtmStartRequestDateTime = DateTime.UtcNow;
				CCommon.StatisticsPrepare(mclsStatistics, false);
				// Session data is saved for iApplicationData.CurrentUser.ID even when iUserData
				// names a different user.
				mclsNewSettingsLogic.UserSessionDataSave(mclsStatistics, iLocalFiles, iApplicationData.DeviceID, iApplicationData.CurrentUser.ID, mclsStatistics.SessionID);
				// Roaming data is saved before the request is built from iLocalFiles. It is saved
				// again after the settings response is applied and once more after the batch.
				UserRoamingDataSave(mclsStatistics, mclsNewSettingsLogic, iApplicationData.DeviceID, iUserData, iLocalFiles);
				SSettingsSync9Params objSettingsSync9Params = CSettingsSyncRequestLogic.RequestGet(iApplicationData, iUserData, dtmStartRequestDateTime, mclsNewSettingsLogic, mclsStatistics, iLocalFiles, iFileSystemExceptions);
				// The request is run by assembly and type name. Server errors go to
				// iServerExceptions, which may be null. A null result skips both phases that
				// follow.
				SSettingsSync9Result objSettingsSync9Result = CCommon.UniqueRequestExecute<SSettingsSync9Result>("GarviViaServerLogic1", "GarviViaServerLogic1.CSettingsSync9UniqueRequest",
					objSettingsSync9Params, mclsDisposeEvent, iServerExceptions, ref mblnDisposeBeginning);
				if ((mblnDisposeBeginning == false) && (objSettingsSync9Result != null))
				{
					// May set mblnIsSettingsUpdated through the ref argument.
					CSettingsSyncRequestLogic.ResponseResultApply(objSettingsSync9Params, objSettingsSync9Result, iApplicationData, iUserData, dtmStartRequestDateTime, mclsNewSettingsLogic, mstrDefaultContentShortID, mclsPurchaseLogic,
						mclsStatistics, iLocalFiles, iFileSystemExceptions, ref mblnIsSettingsUpdated);
					UserRoamingDataSave(mclsStatistics, mclsNewSettingsLogic, iApplicationData.DeviceID, iUserData, iLocalFiles);
				}
				// The same condition is evaluated again, reading the field afresh, so disposal
				// flagged after the first block stops the batch.
				if ((mblnDisposeBeginning == false) && (objSettingsSync9Result != null))
				{
					// Every request added here keeps its own variable, because its RequestID is
					// needed later to route the matching response.
					List<SUniqueRequest> lstUniqueRequests = new List<SUniqueRequest>();

					// Kept in a variable because the content response step receives the same
					// dictionary again.
					Dictionary<string, SFileInfo> dicContentMainInstalledFiles = CContentDataLogic.ContentMainFileLastVersionsGet(iLocalFiles, mdicInstalledFiles);
					SUniqueRequest objContentSyncUniqueRequest = CContentSyncRequestLogic.RequestGet(iApplicationData, iUserData, dicContentMainInstalledFiles, iLocalFiles);
					lstUniqueRequests.Add(objContentSyncUniqueRequest);

					// Filled while the files request is built and read again when the files
					// response is applied.
					Dictionary<Guid, SFileInfo> dicServerFileIDsToDelete = new Dictionary<Guid, SFileInfo>();
					SUniqueRequest objFilesSyncUniqueRequest = CFilesSyncRequestLogic.RequestGet(iApplicationData.DeviceID, iUserData, iLinkedUsers, mdicServerFiles, iLocalFiles, dicServerFileIDsToDelete);
					lstUniqueRequests.Add(objFilesSyncUniqueRequest);

					SUniqueRequest objMessagesSyncUniqueRequest = CMessagesSyncRequestLogic.RequestGet(iApplicationData, iUserData);
					lstUniqueRequests.Add(objMessagesSyncUniqueRequest);

					SUniqueRequest objLastApplicationVersionGetUniqueRequest = CLastApplicationVersionGetRequestLogic.RequestGet(iApplicationData, iUserData);
					lstUniqueRequests.Add(objLastApplicationVersionGetUniqueRequest);

					SUniqueRequest objApplicationVersionDataGetUniqueRequest = CApplicationVersionDataGetRequestLogic.RequestGet(iApplicationData, iUserData);
					lstUniqueRequests.Add(objApplicationVersionDataGetUniqueRequest);

					SUniqueRequest objServerDateGetUniqueRequest = CServerDateGetRequestLogic.RequestGet();
					lstUniqueRequests.Add(objServerDateGetUniqueRequest);

					SUniqueRequest objDebugParamsGetUniqueRequest = CDebugParamsGetRequestLogic.RequestGet(iApplicationData, iUserData);
					lstUniqueRequests.Add(objDebugParamsGetUniqueRequest);

					// A request is added only when a referrer track exists. No result variable
					// exists for it, so its response matches none of the branches below.
					SUniqueRequest objInstallInfoSaveUniqueRequest = null;
					SReferrerTrack objReferrerTrack = CReferrerTrackLogic.ReferrerTrackGet();
					if (objReferrerTrack != null)
					{
						objInstallInfoSaveUniqueRequest = CInstallInfoSaveRequestLogic.RequestGet(iApplicationData, iUserData, objReferrerTrack);
						lstUniqueRequests.Add(objInstallInfoSaveUniqueRequest);
					}

					SUniqueRequest objSpecialOffersGetUniqueRequest = CSpecialOffersGetRequestLogic.RequestGet(iApplicationData, iUserData);
					lstUniqueRequests.Add(objSpecialOffersGetUniqueRequest);

					SUniqueRequest objNotificationsGetUniqueRequest = CNotificationsGetRequestLogic.RequestGet(iApplicationData, iUserData);
					lstUniqueRequests.Add(objNotificationsGetUniqueRequest);

					SUniqueRequest objRatingsGetUniqueRequest = CRatingsGetRequestLogic.RequestGet(iApplicationData, iUserData);
					lstUniqueRequests.Add(objRatingsGetUniqueRequest);

					// Rating items are closed before the ratings-sync request is built. A null
					// request, meaning nothing to send, is left out of the batch.
					CRatingLogic.AllUserRatingItemsClose(iApplicationData, iUserData);
					SUniqueRequest objRatingsSyncUniqueRequest = CRatingsSyncRequestLogic.RequestGet(iApplicationData, iUserData);
					if (objRatingsSyncUniqueRequest != null)
						lstUniqueRequests.Add(objRatingsSyncUniqueRequest);

					// Sends all requests in one call. A null or empty response list skips every
					// apply step, including the final roaming save and the update-flag merge.
					List<SUniqueResponse> lstUniqueResponses = CCommon.UniqueRequestsExecute(lstUniqueRequests, mclsDisposeEvent, iServerExceptions, ref mblnDisposeBeginning);

					if ((mblnDisposeBeginning == false) && (lstUniqueResponses != null) && (lstUniqueResponses.Count > 0))
					{
						object objContentSyncResult = null;

						object objFilesSyncResult = null;

						object objMessagesSyncResult = null;
						object objLastApplicationVersionGetResult = null;
						object objApplicationVersionDataGetResult = null;
						object objServerDateGetResult = null;
						object objDebugParamsGetResult = null;
						object objSpecialOffersGetResult = null;
						object objNotificationsGetResult = null;
						object objRatingsGetResult = null;
						object objRatingsSyncResult = null;

						// Each response is matched to its request by RequestID. A response with no
						// match is ignored, and if two responses share an ID, the later one wins.
						foreach (SUniqueResponse objUniqueResponse in lstUniqueResponses)
						{
							if (objUniqueResponse.Request.RequestID == objContentSyncUniqueRequest.RequestID)
							{
								objContentSyncResult = objUniqueResponse.Result;
							}

							else if (objUniqueResponse.Request.RequestID == objFilesSyncUniqueRequest.RequestID)
							{
								objFilesSyncResult = objUniqueResponse.Result;
							}

							else if (objUniqueResponse.Request.RequestID == objMessagesSyncUniqueRequest.RequestID)
							{
								objMessagesSyncResult = objUniqueResponse.Result;
							}
							else if (objUniqueResponse.Request.RequestID == objLastApplicationVersionGetUniqueRequest.RequestID)
							{
								objLastApplicationVersionGetResult = objUniqueResponse.Result;
							}
							else if (objUniqueResponse.Request.RequestID == objApplicationVersionDataGetUniqueRequest.RequestID)
							{
								objApplicationVersionDataGetResult = objUniqueResponse.Result;
							}
							else if (objUniqueResponse.Request.RequestID == objServerDateGetUniqueRequest.RequestID)
							{
								objServerDateGetResult = objUniqueResponse.Result;
							}
							else if (objUniqueResponse.Request.RequestID == objDebugParamsGetUniqueRequest.RequestID)
							{
								objDebugParamsGetResult = objUniqueResponse.Result;
							}
							else if (objUniqueResponse.Request.RequestID == objSpecialOffersGetUniqueRequest.RequestID)
							{
								objSpecialOffersGetResult = objUniqueResponse.Result;
							}
							else if (objUniqueResponse.Request.RequestID == objNotificationsGetUniqueRequest.RequestID)
							{
								objNotificationsGetResult = objUniqueResponse.Result;
							}
							else if (objUniqueResponse.Request.RequestID == objRatingsGetUniqueRequest.RequestID)
							{
								objRatingsGetResult = objUniqueResponse.Result;
							}
							else if ((objRatingsSyncUniqueRequest != null) && (objUniqueResponse.Request.RequestID == objRatingsSyncUniqueRequest.RequestID))
							{
								objRatingsSyncResult = objUniqueResponse.Result;
							}
						}

						// Results are applied in a fixed order: server date and debug parameters,
						// version data, messages, content, files, then offers, notifications and
						// ratings. A result that is missing is skipped on its own, without
						// affecting the others.
						if (objServerDateGetResult != null)
							CServerDateGetRequestLogic.ResponseResultApply(objServerDateGetResult, iApplicationData);
						if (objDebugParamsGetResult != null)
							CDebugParamsGetRequestLogic.ResponseResultApply(objDebugParamsGetResult);

						if (objLastApplicationVersionGetResult != null)
							CLastApplicationVersionGetRequestLogic.ResponseResultApply(objLastApplicationVersionGetResult, iApplicationData);
						if (objApplicationVersionDataGetResult != null)
							CApplicationVersionDataGetRequestLogic.ResponseResultApply(objApplicationVersionDataGetResult, iApplicationData, mclsNewSettingsLogic, iLocalFiles);

						if (objMessagesSyncResult != null)
							CMessagesSyncRequestLogic.ResponseResultApply(objMessagesSyncUniqueRequest.Params, objMessagesSyncResult, iUserData);

						// Receives the dispose event and the ref flag, so it may set
						// mblnDisposeBeginning. The files step below checks the flag after it
						// runs.
						if (objContentSyncResult != null)
							CContentSyncRequestLogic.ResponseResultApply(objContentSyncResult, iApplicationData, iUserData, dicContentMainInstalledFiles, mclsStatistics, iLocalFiles, mdicInstalledFiles, mclsDisposeEvent, 
								iServerExceptions, ref mblnDisposeBeginning);

						// Collects the files step's update signal separately from the settings
						// step's, so the two can be merged below.
						bool blnApplyIsSettingsUpdated = false;
						if ((objFilesSyncResult != null) && (mblnDisposeBeginning == false))
							CFilesSyncRequestLogic.ResponseResultApply(objFilesSyncResult, mstrDefaultContentShortID, iApplicationData, iUserData, mclsStatistics, iLocalFiles, mdicServerFiles, dicServerFileIDsToDelete, mclsDisposeEvent,
								iServerExceptions, ref mblnDisposeBeginning, ref blnApplyIsSettingsUpdated);

						if (objSpecialOffersGetResult != null)
							CSpecialOffersGetRequestLogic.ResponseResultApply(objSpecialOffersGetResult, iApplicationData);
						if (objNotificationsGetResult != null)
							CNotificationsGetRequestLogic.ResponseResultApply(objNotificationsGetResult, iApplicationData);
						if (objRatingsGetResult != null)
							CRatingsGetRequestLogic.ResponseResultApply(objRatingsGetResult, iApplicationData);

						if (objRatingsSyncResult != null)
							CRatingsSyncRequestLogic.ResponseResultApply(objRatingsSyncResult, iUserData);

						// The third roaming save stores any changes the batch responses made to
						// the local files, unless disposal has begun.
						if (mblnDisposeBeginning == false)
						{
							UserRoamingDataSave(mclsStatistics, mclsNewSettingsLogic, iApplicationData.DeviceID, iUserData, iLocalFiles);
						}

						// The field only goes from false to true here. If the files step reports
						// true while the field is false, the field becomes true. A field that is
						// already true stays true.
						if (mblnIsSettingsUpdated == false)
							mblnIsSettingsUpdated = blnApplyIsSettingsUpdated;
					}
				}
				// The flag is cleared when the steps above finish, and also when one of them throws.
				mblnLocalSettingsWithServerSync = false;
			}
			catch (Exception exc)
			{
				// Clears the flag so an exception from any step, including one in the batch, does
				// not block later syncs.
				mblnLocalSettingsWithServerSync = false;
				latestException = exc;
			}
			// bodyException is never assigned in this method, so only latestException carries a
			// failure.
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ThreadMethod, clsThisForExceptionService, latestException, afterBodyException, arrMethodParams, bodyException);
		}

		/// <summary>
		/// Refreshes local files, builds the application data from the local, roaming and installed
		/// file dictionaries, and caches it in mclsLastApplicationData. It also copies the current
		/// user's haptic setting into CApplication. It does not touch the sync flag, so it can run
		/// while a sync is in progress.
		/// </summary>
		public SApplicationData SettingsGet()
		{
			IExceptionHandle clsThisForExceptionService = this;
			object[,] arrMethodParams = null;
			Type clsThisForReflection = typeof(CSettingsLogic);
			string strMethodSignatureForExceptionService = "SettingsGet()";
			SApplicationData returnResult = null;
			List<SFileSystemException> errors = null;
			Exception latestException = null;
			CException bodyException = null, afterBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.StaticMethod, clsThisForExceptionService, clsThisForReflection, strMethodSignatureForExceptionService, out afterBodyException);
				mclsDisposeEvent.Reset();
				errors = new List<SFileSystemException>();
				LocalFilesRefresh(errors);

				// returnResult stays null if the refresh or InternalSettingsGet throws. That null
				// is what the caller receives after the exception is reported.
				returnResult = InternalSettingsGet(mdicLocalFiles, mdicRoamingFiles, mdicInstalledFiles, errors);
				mclsLastApplicationData = returnResult;
				CApplication.HapticFeedback = returnResult.CurrentUser.HapticFeedback;
			}
			catch (Exception exc)
			{
				bodyException = CExceptionService.MethodExceptionCreate(clsThisForExceptionService, exc);
			}
			finally
			{
				try
				{
					afterBodyException = CExceptionService.CompositeExceptionOpen();
					try
					{
						if ((mblnDisposeBeginning == false) && (errors != null) && (errors.Count > 0))
						{
							CCommon.FileSystemExceptionsSend(this, mclsStatistics, errors, mclsDisposeEvent, ref mblnDisposeBeginning);
						}
					}
					catch (Exception exc)
					{
						CExceptionService.CompositeExceptionElementAdd(afterBodyException, exc);
					}
					try
					{
						mclsDisposeEvent.Set();
					}
					catch (Exception exc)
					{
						CExceptionService.CompositeExceptionElementAdd(afterBodyException, exc);
					}
				}
				catch (Exception exc)
				{
					latestException = exc;
				}
				CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.StaticMethod, clsThisForExceptionService, bodyException, afterBodyException, latestException, arrMethodParams);
			}
			return returnResult;
		}

		/// <summary>
		/// Builds a new list of 39 fixed phrases on each call, each telling the user that an answer
		/// was not right. The method is static and has no instance, so the exception service
		/// receives a null handle.
		/// </summary>
		private static List<string> InevveVoCheerUpsGet()
		{
			IExceptionHandle clsThisForExceptionService = null;
			object[,] arrMethodParams = null;
			Type clsThisForReflection = typeof(CSettingsLogic);
			string strMethodSignatureForExceptionService = "InevveVoCheerUpsGet()";
			List<string> returnResult = null;
			Exception latestException = null;
			CException bodyException = null, afterBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ThreadMethod, clsThisForExceptionService, clsThisForReflection, strMethodSignatureForExceptionService, out afterBodyException);
				// Phrases are added in a fixed order, so the same phrase always sits at the same
				// index in the returned list.
				returnResult = new List<string>();
				returnResult.Add("Sorry, that's not it");
				returnResult.Add("Wrong answer");
				returnResult.Add("That wasn’t a right answer");
				returnResult.Add("That was not a right one");
				returnResult.Add("That's an error");
				returnResult.Add("That is an error, for sure");
				returnResult.Add("That one was off target");
				returnResult.Add("That’s not it");
				returnResult.Add("That's not the answer you need");
				returnResult.Add("You picked the wrong answer");
				returnResult.Add("Got the wrong one");
				returnResult.Add("You're not right");
				returnResult.Add("Incorrect");
				returnResult.Add("Pretty much incorrect");
				returnResult.Add("I'm afraid not");
				returnResult.Add("That's wrong");
				returnResult.Add("That is wrong");
				returnResult.Add("Close, but not quite");
				returnResult.Add("Not that one");
				returnResult.Add("Sorry, that's a miss");
				returnResult.Add("Sorry, you're mistaken");
				returnResult.Add("Everyone makes mistakes");
				returnResult.Add("No");
				returnResult.Add("Hmm… that's not right");
				returnResult.Add("Don't worry. You'll get there");
				returnResult.Add("I don't think so");
				returnResult.Add("That answer is incorrect");
				returnResult.Add("You missed the mark");
				returnResult.Add("You missed the spot");
				returnResult.Add("Oops, try again");
				returnResult.Add("Better luck next time");
				returnResult.Add("Not quite");
				returnResult.Add("That's not quite true");
				returnResult.Add("Close, but not exactly");
				returnResult.Add("Jog on");
				returnResult.Add("Well, you didn't pull that");
				returnResult.Add("Actually, no");
				returnResult.Add("Not yet");
				returnResult.Add("Keep on trying");
			}
			catch (Exception exc)
			{
				// If an exception is raised while the list is being built, the partly filled list
				// is still returned after reporting.
				latestException = exc;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ThreadMethod, clsThisForExceptionService, latestException, afterBodyException, arrMethodParams, bodyException);
			return returnResult;
		}
		#endregion
	}
}
