/*
 * Builds a user's settings record for the CSettingsLogic partial class and holds helpers for
 * preparing lesson content and repairing local files tied to one constant user ID. UserSettingsGet
 * refreshes the local file list, maps the application ID to a default content short ID, and passes
 * both settings-logic objects and the file dictionaries to InternalUserSettingsGet. That method
 * starts from the user's roaming data, or from defaults when there is none. It then merges
 * per-user lesson records from newer-format roaming application data, newest first, and finally
 * from the old-format record. File-system errors gathered on the way are sent out in the finally
 * block, and the dispose event is set again there.
 */
using System;
using System.Collections.Generic;
using GalroRio;
using ElvaNix;
using GarviViaCommonLogicDecl1;
using GarviViaCommonLogic1;
using AIPortableService2;
using PGFileDecl1;
using PGContentDecl1;
using PGContentDataDecl1;
using PGUserDataDecl1;
using PGUserDecl1;
using PGRatingDecl1;
using PGSpecialOfferDecl1;
using PGApplicationDecl1;
using PGPurchaseDecl1;
using AIThreadingManager1;

namespace PGSettingsLogic1
{
	public partial class CSettingsLogic: IExceptionHandle, IDisposable, IChildObjectsDisposeMethod
	{
		#region "Private Methods"
		/// <summary>
		/// Loads the common lesson data for the content's main file and copies its fields into a
		/// new entry in iApplicationData.ContentLessons, keyed by the short ID. The entry is added
		/// before the content binaries, so if the add fails the binaries are never registered.
		/// </summary>
		private void InternalContentLessonsPrepare(SApplicationData iApplicationData, string iContentShortID)
		{
			try
			{
				SApplicationContentLessonsData newApplicationContentLessonsData;
				SContentLessonsData newContentLessonsData;

				newApplicationContentLessonsData = new SApplicationContentLessonsData();
				newApplicationContentLessonsData.ContentMainData = new SContentLessonsData();
				newApplicationContentLessonsData.ContentMainData.ContentShortID = iContentShortID;
				// The dictionary indexer throws KeyNotFoundException when no main file is
				// registered for iContentShortID.
				newContentLessonsData = CContentDataLogic.LessonsContentCommonDataLoad(mclsStatistics, mdicContentMainFile[iContentShortID], mdicLocalFiles, mdicInstalledFiles, mdicFilesCache);
				newApplicationContentLessonsData.ContentMainData.Hints = newContentLessonsData.Hints;
				newApplicationContentLessonsData.ContentMainData.LessonMainPageData = newContentLessonsData.LessonMainPageData;
				newApplicationContentLessonsData.ContentMainData.TranslationLogics = newContentLessonsData.TranslationLogics;
				newApplicationContentLessonsData.ContentMainData.WordForms = newContentLessonsData.WordForms;
				newApplicationContentLessonsData.ContentMainData.Words = newContentLessonsData.Words;
				newApplicationContentLessonsData.ContentMainData.WordsByWordFormID = newContentLessonsData.WordsByWordFormID;
				newApplicationContentLessonsData.ContentMainData.InternalCurrencyVersion = newContentLessonsData.InternalCurrencyVersion;
				// Dictionary.Add throws ArgumentException if this content was already prepared
				// into the same application data.
				iApplicationData.ContentLessons.Add(newApplicationContentLessonsData.ContentMainData.ContentShortID, newApplicationContentLessonsData);
				CCommon.ContentBinariesAdd(iApplicationData, newContentLessonsData.ContentBinaries);
			}
			catch (Exception exp)
			{
				throw exp;
			}
		}

		/// <summary>
		/// Acts only when the current user is the constant user ID from CSettingsLogicConst. The
		/// replacement is the last authenticated user that differs from it; failing that, the user
		/// owning the most local files for this device; failing that, a fresh Guid. Afterwards any
		/// local file still tagged with the constant ID is deleted, whether or not the block ran.
		/// </summary>
		private void UncorrentUserIDFix(SLocalApplicationData2 iLocalApplicationData, Dictionary<string, SFileInfo> iLocalFiles, List<SFileSystemException> iFileSystemExceptions)
		{
			try
			{
				Guid? tmpUserID;
				Dictionary<Guid, List<SFileInfo>> tmpUserWords;
				int tmpMaxCount;
				bool tmpOldUserExists;
				List<SFileInfo> tmpMaxList;
				Guid? tmpGuid;

				if (iLocalApplicationData.CurrentUserID == CSettingsLogicConst.DIANA_OBVONIX_USERID)
				{
					tmpUserID = null;
					tmpOldUserExists = false;
					// Each match overwrites tmpUserID, so the last one enumerated wins. For
					// example, values X, constant, Y give Y.
					foreach (KeyValuePair<string, Guid> tmpAuthentication in iLocalApplicationData.Authentications)
					{
						if (!(tmpAuthentication.Value == CSettingsLogicConst.DIANA_OBVONIX_USERID))
						{
							tmpUserID = tmpAuthentication.Value;
							tmpOldUserExists = true;
						}
					}
					if (!(tmpUserID.HasValue))
					{
						tmpUserWords = new Dictionary<Guid, List<SFileInfo>>();
						// Only files with a real user ID that were written by this same device are
						// counted. They are grouped per user.
						foreach (SFileInfo tmpFileInfo in iLocalFiles.Values)
						{
							if ((tmpFileInfo.UserID.HasValue && tmpFileInfo.UserID.Value != CSettingsLogicConst.DIANA_OBVONIX_USERID) && (tmpFileInfo.DeviceID.HasValue && tmpFileInfo.DeviceID.Value == iLocalApplicationData.DeviceID))
							{
								if (!(tmpUserWords.TryGetValue(tmpFileInfo.UserID.Value, out tmpMaxList)))
								{
									tmpMaxList = new List<SFileInfo>();
									tmpUserWords.Add(tmpFileInfo.UserID.Value, tmpMaxList);
								}
								tmpMaxList.Add(tmpFileInfo);
							}
						}
						tmpMaxCount = 0;
						foreach (KeyValuePair<Guid, List<SFileInfo>> tmpPair in tmpUserWords)
						{
							// The strict comparison means a tie keeps the user met first in
							// enumeration order: counts U1=3 and U2=3 give U1. With no groups,
							// tmpMaxCount stays 0 and no user is chosen.
							if (tmpPair.Value.Count > tmpMaxCount)
							{
								tmpMaxCount = tmpPair.Value.Count;
								tmpUserID = tmpPair.Key;
							}
						}
					}
					if (!(tmpUserID.HasValue))
					{
						tmpUserID = Guid.NewGuid();
					}
					iLocalApplicationData.CurrentUserID = tmpUserID.Value;
					tmpGuid = iLocalApplicationData.DefaultUserID;
					// The nested conditional is true only when DefaultUserID is non-null and
					// equals the constant. A default that pointed at the constant is cleared when
					// an authenticated user took over, and otherwise follows the newly chosen
					// current user.
					if ((tmpGuid.HasValue ? tmpGuid.HasValue ? tmpGuid.GetValueOrDefault() == CSettingsLogicConst.DIANA_OBVONIX_USERID : default(bool) : default(bool)))
					{
						if (tmpOldUserExists)
						{
							iLocalApplicationData.DefaultUserID = null;
						}
						else
						{
							iLocalApplicationData.DefaultUserID = iLocalApplicationData.CurrentUserID;
						}
					}
					// Old and new device IDs are the same here, so only the user part of the
					// matching files changes.
					mclsNewSettingsLogic.UserIDForFilesChange(CSettingsLogicConst.DIANA_OBVONIX_USERID, iLocalApplicationData.CurrentUserID, iLocalApplicationData.DeviceID, iLocalApplicationData.DeviceID, iLocalFiles, this.mstrDefaultContentShortID, iFileSystemExceptions);
				}
				// Iterates over a copy because iLocalFiles is passed to FileDelete, which may
				// remove entries while the loop runs.
				foreach (SFileInfo tmpFileInfo in new List<SFileInfo>(iLocalFiles.Values))
				{
					tmpGuid = tmpFileInfo.UserID;
					if ((tmpGuid.HasValue ? tmpGuid.HasValue ? tmpGuid.GetValueOrDefault() == CSettingsLogicConst.DIANA_OBVONIX_USERID : default(bool) : default(bool)))
					{
						CFileLogic.FileDelete(StorageTypesEnum.Local, tmpFileInfo.Name, iLocalFiles);
					}
				}
			}
			catch (Exception exp)
			{
				throw exp;
			}
		}

		/// <summary>
		/// Returns the lesson with the smallest Position: positions 3, 1, 2 yield the one at 1. An
		/// empty dictionary makes tmpLessons[0] throw ArgumentOutOfRangeException. Because
		/// List.Sort is not stable, equal positions may yield any of the tied lessons.
		/// </summary>
		private SLessonMainPageData FirstLessonGet(Dictionary<SGuid, SLessonMainPageData> iLessons)
		{
			SLessonMainPageData functionReturnValue = default(SLessonMainPageData);
			try
			{
				List<SLessonMainPageData> tmpLessons;

				tmpLessons = new List<SLessonMainPageData>(iLessons.Values);
				tmpLessons.Sort((SLessonMainPageData iFirstValue, SLessonMainPageData iSecondValue) => iFirstValue.Position.CompareTo(iSecondValue.Position));
				functionReturnValue = tmpLessons[0];
				return functionReturnValue;
			}
			catch (Exception exp)
			{
				throw exp;
			}
		}
		#endregion

		#region "Public Methods"
		/// <summary>
		/// The dispose event stays reset for the whole call and is set again in finally, whatever
		/// the outcome. Failures are wrapped by CExceptionService.MethodExceptionCreate before
		/// being rethrown.
		/// </summary>
		public SUserData UserSettingsGet(Guid iCurrentDeviceID, Guid iUserID, Guid iUserApplicationID, bool iAddPurchasesFromAllDevices)
		{
			SUserData functionReturnValue = default(SUserData);
			List<SFileSystemException> tmpFileSystemExceptions = null;

			try
			{
				mclsDisposeEvent.Reset();
				tmpFileSystemExceptions = new List<SFileSystemException>();
				// Refreshes mdicLocalFiles before it is read below.
				LocalFilesRefresh(tmpFileSystemExceptions);
				string defaultContentShortID = CPolyglotConst.DefaultContentShortIDGet(iUserApplicationID);
				// Passes false for iAddAllLocalDevicesToUser, so only devices already linked to
				// the user contribute lesson records.
				functionReturnValue = InternalUserSettingsGet(iUserID, iCurrentDeviceID, false, defaultContentShortID, iAddPurchasesFromAllDevices, mclsNewSettingsLogic, mclsOldSettingsLogic, mdicLocalFiles, mdicRoamingFiles, tmpFileSystemExceptions);
			}
			catch (Exception exp)
			{
				var compoundException = GalroRio.CExceptionService.MethodExceptionCreate(this, exp);
				throw compoundException;
			}
			finally
			{
				try
				{
					// Each cleanup step has its own try, so a failure while sending errors still
					// lets the event be set. Errors are collected into the composite.
					var exceptionComposite = GalroRio.CExceptionService.CompositeExceptionOpen();
					try
					{
						// tmpFileSystemExceptions is still null if Reset threw before it was
						// created. Sending is also skipped once disposal has begun.
						if (!(mblnDisposeBeginning) && tmpFileSystemExceptions != null && tmpFileSystemExceptions.Count > 0)
						{
							CCommon.FileSystemExceptionsSend(this, mclsStatistics, tmpFileSystemExceptions, mclsDisposeEvent, ref mblnDisposeBeginning);
						}
					}
					catch (Exception exp)
					{
						GalroRio.CExceptionService.CompositeExceptionElementAdd(exceptionComposite, exp);
					}
					try
					{
						mclsDisposeEvent.Set();
					}
					catch (Exception exp)
					{
						GalroRio.CExceptionService.CompositeExceptionElementAdd(exceptionComposite, exp);
					}

				}
				catch (Exception exp)
				{
					// An exception thrown here replaces any exception already propagating from the
					// try block.
					var compoundException = GalroRio.CExceptionService.MethodExceptionCreate(this, exp);
					GalroRio.CExceptionService.AfterFinalizerProcess(this, compoundException);
					throw compoundException;
				}
			}
			return functionReturnValue;
		}

		/// <summary>
		/// Static, so every state it needs arrives as parameters. A null iDefaultContentShortID
		/// returns only the user-level data, without lesson records.
		/// </summary>
		private static SUserData InternalUserSettingsGet(Guid iUserID, Guid iCurrentDeviceID, bool iAddAllLocalDevicesToUser, string iDefaultContentShortID, bool iAddPurchasesFromAllDevices, CNewSettingsLogic iNewSettingsLogic, COldSettingsLogic iOldSettingsLogic, Dictionary<string, SFileInfo> iLocalFiles, Dictionary<string, SFileInfo> iRoamingFiles, List<SFileSystemException> iFileSystemExceptions)
		{
			SUserData functionReturnValue = default(SUserData);
			try
			{
				List<SUserRoamingData> tmpUserRoamingDatas;
				SAppUserContentLessonsData newAppUserContentLessonsData;
				List<SRoamingApplicationData> tmpRoamingApplicationDatas;
				SRoamingApplicationData tmpRoamingApplicationData;

				tmpUserRoamingDatas = iNewSettingsLogic.UserRoamingDatasGet(iLocalFiles, iRoamingFiles, iUserID, iFileSystemExceptions);
				// No roaming data for this user yields a new record with default settings and the
				// requested ID.
				if (tmpUserRoamingDatas.Count == 0)
				{
					functionReturnValue = new SUserData();
					functionReturnValue.ID = iUserID;
					UserDefaultSettingsSet(functionReturnValue);
				}
				else
				{
					// Device IDs from every roaming record are collected so the checks below can
					// test which devices belong to the user.
					functionReturnValue = UserDataFromUserRoamingDataGet(iCurrentDeviceID, tmpUserRoamingDatas, iDefaultContentShortID, iAddPurchasesFromAllDevices);
					foreach (SUserRoamingData tmpUserRoamingData in tmpUserRoamingDatas)
					{
						foreach (SGuid tmpDeviceID in tmpUserRoamingData.Polyglot1DeviceIDs)
						{
							functionReturnValue.Polyglot1DeviceIDs.Add(tmpDeviceID.Value);
						}
					}
				}
				if (!(iDefaultContentShortID == null))
				{
					// Reuses an existing record for the default content, and creates one only when
					// it is absent.
					if (!(functionReturnValue.ContentLessons.TryGetValue(iDefaultContentShortID, out newAppUserContentLessonsData)))
					{
						newAppUserContentLessonsData = new SAppUserContentLessonsData();
						newAppUserContentLessonsData.ContentShortID = iDefaultContentShortID;
						functionReturnValue.ContentLessons.Add(newAppUserContentLessonsData.ContentShortID, newAppUserContentLessonsData);
					}
					tmpRoamingApplicationDatas = iNewSettingsLogic.RoamingApplicationDataGet(iLocalFiles, iRoamingFiles, iDefaultContentShortID, iFileSystemExceptions);
					// Multiplying the comparison by -1 sorts by descending UTC edit date: edits at
					// 12:00 and 10:00 come out 12:00 first. UserSync therefore receives the newest
					// data first.
					tmpRoamingApplicationDatas.Sort((SRoamingApplicationData iFirstValue, SRoamingApplicationData iSecondValue) => -1 * iFirstValue.LastEditDate.ToUniversalTime().CompareTo(iSecondValue.LastEditDate.ToUniversalTime()));
					for (int I = 0; I <= tmpRoamingApplicationDatas.Count - 1; I++)
					{
						SRoamingApplicationData tmpNewRoamingApplicationData = tmpRoamingApplicationDatas[I];
						// When the flag is set, the record's device and its listed devices join
						// the user first, so the Contains check below passes for them.
						if (iAddAllLocalDevicesToUser)
						{
							functionReturnValue.Polyglot1DeviceIDs.Add(tmpNewRoamingApplicationData.DeviceID);
							if (tmpNewRoamingApplicationData.DeviceIDs != null)
							{
								foreach (Guid tmpDeviceID in tmpNewRoamingApplicationData.DeviceIDs)
								{
									functionReturnValue.Polyglot1DeviceIDs.Add(tmpDeviceID);
								}
							}
							if (tmpNewRoamingApplicationData.DeviceIDsProtoBuf != null)
							{
								foreach (SGuid tmpDeviceID in tmpNewRoamingApplicationData.DeviceIDsProtoBuf)
								{
									functionReturnValue.Polyglot1DeviceIDs.Add(tmpDeviceID.Value);
								}
							}
						}
						// Users from both the Users and UsersProtobuf dictionaries are merged, but
						// only when the record's own device is linked to the user.
						if (functionReturnValue.Polyglot1DeviceIDs.Contains(tmpNewRoamingApplicationData.DeviceID))
						{
							if (tmpNewRoamingApplicationData.Users != null)
							{
								foreach (SUser user in tmpNewRoamingApplicationData.Users.Values)
								{
									CCommon.UserSync(newAppUserContentLessonsData, user);
								}
							}
							if (tmpNewRoamingApplicationData.UsersProtobuf != null)
							{
								foreach (SUser user in tmpNewRoamingApplicationData.UsersProtobuf.Values)
								{
									CCommon.UserSync(newAppUserContentLessonsData, user);
								}
							}
						}
					}
					// The old-format logic yields at most one record, and the null check covers
					// having none.
					tmpRoamingApplicationData = iOldSettingsLogic.RoamingApplicationDataGet();
					if (tmpRoamingApplicationData != null)
					{
						if (iAddAllLocalDevicesToUser)
						{
							functionReturnValue.Polyglot1DeviceIDs.Add(tmpRoamingApplicationData.DeviceID);
							if (tmpRoamingApplicationData.DeviceIDs != null)
							{
								foreach (Guid tmpDeviceID in tmpRoamingApplicationData.DeviceIDs)
								{
									functionReturnValue.Polyglot1DeviceIDs.Add(tmpDeviceID);
								}
							}
							if (tmpRoamingApplicationData.DeviceIDsProtoBuf != null)
							{
								foreach (SGuid tmpDeviceID in tmpRoamingApplicationData.DeviceIDsProtoBuf)
								{
									functionReturnValue.Polyglot1DeviceIDs.Add(tmpDeviceID.Value);
								}
							}
						}
						// Unlike the loop above, this checks only that the user has at least one
						// linked device, not that this record's own DeviceID is among them.
						if (functionReturnValue.Polyglot1DeviceIDs.Count > 0)
						{
							if (tmpRoamingApplicationData.Users != null)
							{
								foreach (SUser user in tmpRoamingApplicationData.Users.Values)
								{
									CCommon.UserSync(newAppUserContentLessonsData, user);
								}
							}
							if (tmpRoamingApplicationData.UsersProtobuf != null)
							{
								foreach (SUser user in tmpRoamingApplicationData.UsersProtobuf.Values)
								{
									CCommon.UserSync(newAppUserContentLessonsData, user);
								}
							}
						}
					}
				}
			}
			catch (Exception exp)
			{
				throw exp;
			}
			return functionReturnValue;
		}
		#endregion
	}
}
