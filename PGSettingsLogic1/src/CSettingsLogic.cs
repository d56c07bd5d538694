/*
 * Manages settings files: it enumerates installed, local and roaming files, combines old-format
 * and new-format settings logic, and opens user sessions and authentication checks on top of them.
 * Two static helpers read or write notification data without an instance: each builds its own
 * statistics and new-format logic, works with local files, then disposes them and reports
 * collected file system errors in finally. The constructor fills the file dictionaries and creates
 * both settings logics while a ManualResetEvent gate is reset, then sets it; AuthenticationCheck
 * and LinkedUserAdd reset and set the same gate around their thread dispatch. Several fields are
 * static, so they are shared by every instance and some are reset by each constructor.
 */
using GalroRio;
using AIPortableService2;
using AIThreadingManager1;
using PGContentDataDecl1;
using PGDataLoader3;
using PGFileDecl1;
using PGNotificationDecl1;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using GarviViaLogic1;
using GarviViaLogicDecl1;
using ElvaNix;
using PGPurchaseDecl1;
using PGSpecialOfferDecl1;
using PGUserDataDecl1;
using PGUserDecl1;
using System;
using System.Collections.Generic;
using System.Threading;

namespace PGSettingsLogic1
{
	/// <summary>
	/// Логика по работе с файлами настроек.
	/// </summary>
	public partial class CSettingsLogic : IDisposable, IExceptionHandle, IChildObjectsDisposeMethod
	{
		public event OnErrorOccurredDelegate OnErrorOccurred;

		/// <summary>
		/// These IExceptionHandle members let the exception service raise the error event, read the
		/// current delegate, and add or remove handlers without touching the event directly.
		/// </summary>
		void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
		{
			OnErrorOccurred(this, iException);
		}

		OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet()
		{
			return OnErrorOccurred;
		}

		void IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
		{
			OnErrorOccurred += iOnErrorOccurredHandler;
		}

		void IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
		{
			OnErrorOccurred -= iOnErrorOccurredHandler;
		}

		/// <summary>
		/// Set to true by the constructor; Dispose checks it, so disposal processing runs only for
		/// an object that got through construction.
		/// </summary>
		private bool mblnIsInitialized;
		public bool IsInitialized
		{
			get { return mblnIsInitialized; }
			set { mblnIsInitialized = value; }
		}

		/// <summary>
		/// Hands disposal to CExceptionService.DisposeProcess with a null second argument, and does
		/// nothing while the object is not initialized.
		/// </summary>
		public void Dispose()
		{
			if (mblnIsInitialized)
				CExceptionService.DisposeProcess(this, null);
		}

		/// <summary>
		/// The finalizer always defers to the exception service, whatever the initialization flag
		/// holds.
		/// </summary>
		~CSettingsLogic()
		{
			CExceptionService.DestructorProcess(this);
		}

		// Общее состояние приложения, его рекомендуется сохранять лишь при существенных изменениях.
		private SApplicationStatistics mclsStatistics;

		// Последние загруженные данные по всему приложению.
		private static SApplicationData mclsLastApplicationData;

		// Логика по работе со старым форматом файлов настроек.
		private COldSettingsLogic mclsOldSettingsLogic;

		// Логика по работе с новым форматом файлов настроек.
		private CNewSettingsLogic mclsNewSettingsLogic;

		// Сведения по всем контентам, загруженным в приложение.
		private Dictionary<string, SFilesGroupData> mdicContentMainFile;

		// Признак того, что настройки обновились с сервера с момента последней проверки.
		private bool mblnIsSettingsUpdated;

		/// <summary>
		/// Static, so it is shared by all instances; each constructor resets it to false.
		/// </summary>
		private static bool mblnLocalSettingsWithServerSync;

		// Логика покупок.
		private CPurchaseLogic mclsPurchaseLogic;

		#region Кеширование файлов настроек.

		/// <summary>
		/// Keyed by string and holding untyped values; every new instance starts with an empty
		/// cache.
		/// </summary>
		private Dictionary<string, object> mdicFilesCache;

		/// <summary>
		/// Static and replaced with an empty dictionary by every constructor, so a new instance
		/// drops entries put there by any earlier instance.
		/// </summary>
		private static Dictionary<string, Guid> mdicServerFiles;

		// Список установленных с приложением файлов.
		private Dictionary<string, SFileInfo> mdicInstalledFiles;

		// Список всех локально сохранённых файлов.
		private Dictionary<string, SFileInfo> mdicLocalFiles;

		// Список всех файлов, сохранённых в профиль ОС пользователя.
		private Dictionary<string, SFileInfo> mdicRoamingFiles;

		#endregion Кеширование файлов настроек.

		/// <summary>
		/// Backing field for Current; it holds whichever instance was assigned last.
		/// </summary>
		private static CSettingsLogic mclsSettingsLogic;

		/// <summary>
		/// Passed by ref to FileSystemExceptionsSend and checked before sending, so errors are not
		/// reported once disposal has begun.
		/// </summary>
		private bool mblnDisposeBeginning;

		/// <summary>
		/// Gate shared by the constructor, AuthenticationCheck and LinkedUserAdd: each resets it
		/// while working and sets it again in finally.
		/// </summary>
		private ManualResetEvent mclsDisposeEvent;

		/// <summary>
		/// Derived from the application ID in the constructor and used to limit local and roaming
		/// file loads to the default content.
		/// </summary>
		private string mstrDefaultContentShortID;

		/// <summary>
		/// Created empty per instance and keyed by string.
		/// </summary>
		private Dictionary<string, SContentLoadInfo> mdicDataLoaders;

		/// <summary>
		/// Plain static get and set with no locking around the shared field.
		/// </summary>
		public static CSettingsLogic Current
		{
			get
			{
				CSettingsLogic result;
				result = mclsSettingsLogic;
				return result;
			}
			set
			{
				mclsSettingsLogic = value;
			}
		}

		/// <summary>
		/// Reads notifications from local files without needing an instance. If no local
		/// application data is found, the returned SNotificationData keeps the values it was
		/// created with; otherwise its four lists are copied and special offers are computed from
		/// version data, stored offers, install date and user settings.
		/// </summary>
		public static SNotificationData NotificationsGet(object iOwner)
		{
			SNotificationData result;
			SApplicationStatistics clsStatistics;
			CNewSettingsLogic clsNewSettingsLogic;
			COldSettingsLogic clsOldSettingsLogic;
			List<SFileSystemException> lstFileSystemExceptions;

			clsStatistics = new SApplicationStatistics();
			clsNewSettingsLogic = new CNewSettingsLogic(clsStatistics);
			clsOldSettingsLogic = null;
			lstFileSystemExceptions = null;

			try
			{
				string strDefaultContentShortID;
				strDefaultContentShortID = CPolyglotConst.DefaultContentShortIDGet(CPolyglotConst.APPLICATION_ID);

				HashSet<string> hshLocalFileUids;
				Dictionary<string, SFileInfo> dicLocalFiles;
				hshLocalFileUids = CFileLogic.FilesGet(clsStatistics, StorageTypesEnum.Local);
				dicLocalFiles = CNewSettingsLogic.AllFilesGet(clsStatistics, hshLocalFileUids,
					StorageTypesEnum.Local,
					strDefaultContentShortID, // Загружаем только стандартный контент. Остальные нас сейчас не интересуют.
					lstFileSystemExceptions);

				HashSet<string> hshRoamingFileUids;
				Dictionary<string, SFileInfo> dicRoamingFiles;
				hshRoamingFileUids = CFileLogic.FilesGet(clsStatistics, StorageTypesEnum.Roaming);
				dicRoamingFiles = CNewSettingsLogic.AllFilesGet(clsStatistics, hshRoamingFileUids,
					StorageTypesEnum.Roaming,
					strDefaultContentShortID, // Загружаем только стандартный контент. Остальные нас сейчас не интересуют.
					lstFileSystemExceptions);

				// Only failures from the calls that receive this list after this point are
				// gathered and reported in finally.
				lstFileSystemExceptions = new List<SFileSystemException>();

				SLocalApplicationData2 objLocalApplicationData2;
				objLocalApplicationData2 = clsNewSettingsLogic.LocalApplicationData2Get(dicLocalFiles, lstFileSystemExceptions);

				result = new SNotificationData();
				if (objLocalApplicationData2 != null)
				{
					// Each list that is null in the stored data is replaced by an empty one, so
					// callers can iterate the result without null checks.
					result.SimpleNotifications = objLocalApplicationData2.SimpleNotifications;
					if (result.SimpleNotifications == null)
						result.SimpleNotifications = new List<SSimpleNotification>();

					result.SimpleNotificationShows = objLocalApplicationData2.SimpleNotificationShows;
					if (result.SimpleNotificationShows == null)
						result.SimpleNotificationShows = new List<SNotificationShow>();

					result.SpecialOfferNotifications = objLocalApplicationData2.SpecialOfferNotifications;
					if (result.SpecialOfferNotifications == null)
						result.SpecialOfferNotifications = new List<SSpecialOfferNotification>();

					result.SpecialOfferNotificationShows = objLocalApplicationData2.SpecialOfferNotificationShows;
					if (result.SpecialOfferNotificationShows == null)
						result.SpecialOfferNotificationShows = new List<SNotificationShow>();

					// The old-format logic is created only on this branch, because the user
					// settings load below needs it; otherwise the variable stays null.
					clsOldSettingsLogic = new COldSettingsLogic(clsStatistics,
						hshLocalFileUids,
						hshRoamingFileUids,
						dicLocalFiles,
						strDefaultContentShortID);

					// Installed files are loaded only here, since they are needed just for the
					// application version data.
					HashSet<string> hshInstalledFileUids;
					hshInstalledFileUids = CFileLogic.FilesGet(clsStatistics, StorageTypesEnum.Installed);
					Dictionary<string, SFileInfo> dicInstalledFiles;
					dicInstalledFiles = CNewSettingsLogic.AllFilesGet(clsStatistics, hshInstalledFileUids,
						StorageTypesEnum.Installed,
						strDefaultContentShortID, // Загружаем только стандартный контент. Остальные нас сейчас не интересуют.
						lstFileSystemExceptions);

					SUserData objUserData;
					// Uses the user and device stored in the local application data; both false
					// flags keep the load limited to standard settings.
					objUserData = InternalUserSettingsGet(
						objLocalApplicationData2.CurrentUserID,
						objLocalApplicationData2.DeviceID,
						false, // Загружаем только стандартные настройки. Остальные нас сейчас не интересуют.
						strDefaultContentShortID,
						false,
						clsNewSettingsLogic,
						clsOldSettingsLogic,
						dicLocalFiles,
						dicRoamingFiles,
						lstFileSystemExceptions);

					SClientApplicationVersionData objApplicationVersionData;
					// Version data is read from both the local and the installed files.
					objApplicationVersionData = CContentDataLogic.ApplicationVersionDataLoad(clsStatistics, dicLocalFiles, dicInstalledFiles);

					result.SpecialOffers = CPolyglotCommonLogic.SpecialOfferGet(objApplicationVersionData, objLocalApplicationData2.SpecialOffers, objLocalApplicationData2.InstallDate, objUserData);
				}
			}
			finally
			{
				// Both logics are disposed in finally, so they are released whether or not loading
				// threw.
				CExceptionService.ObjectDispose(clsNewSettingsLogic);
				CExceptionService.ObjectDispose(clsOldSettingsLogic);

                // Reports only when errors were collected; with no instance there is no dispose
                // event, so null and a throwaway flag are passed.
                if (lstFileSystemExceptions != null && lstFileSystemExceptions.Count > 0)
                {
					bool blnDummyDisposeBeginning = false;
					CCommon.FileSystemExceptionsSend(iOwner, clsStatistics, lstFileSystemExceptions, null, ref blnDummyDisposeBeginning);
				}
            }

			return result;
		}

		/// <summary>
		/// Reads the local application data across all contents, replaces only its two "shows"
		/// lists with those passed in, and writes it back. Other notification lists in the stored
		/// data are left as loaded; if no application data is found, nothing is written.
		/// </summary>
		public static void NotificationShowsSave(object iOwner, SNotificationData iNotificationData)
		{
			SApplicationStatistics clsStatistics;
			CNewSettingsLogic clsNewSettingsLogic;
			List<SFileSystemException> lstFileSystemExceptions;

			clsStatistics = new SApplicationStatistics();
			clsNewSettingsLogic = new CNewSettingsLogic(clsStatistics);
			lstFileSystemExceptions = null;

			try
			{
				HashSet<string> hshFileUids;
				Dictionary<string, SFileInfo> dicLocalFiles;
				hshFileUids = CFileLogic.FilesGet(clsStatistics, StorageTypesEnum.Local);
				dicLocalFiles = CNewSettingsLogic.AllFilesGet(clsStatistics, hshFileUids,
					StorageTypesEnum.Local,
					null, // Загружаем все контенты, т.к. эти файлы не привязаны к какому-либо одному контенту.
					lstFileSystemExceptions);

				// Only errors from the read below are collected and reported in finally.
				lstFileSystemExceptions = new List<SFileSystemException>();

				SLocalApplicationData2 objLocalApplicationData2;
				objLocalApplicationData2 = clsNewSettingsLogic.LocalApplicationData2Get(dicLocalFiles, lstFileSystemExceptions);

				if (objLocalApplicationData2 != null)
				{
					objLocalApplicationData2.SimpleNotificationShows = iNotificationData.SimpleNotificationShows;
					objLocalApplicationData2.SpecialOfferNotificationShows = iNotificationData.SpecialOfferNotificationShows;

					// The same local file dictionary used for reading is passed back for the save.
					clsNewSettingsLogic.LocalApplicationData2Save(objLocalApplicationData2, dicLocalFiles);
				}
			}
			finally
			{
				CExceptionService.ObjectDispose(clsNewSettingsLogic);

				if (lstFileSystemExceptions != null && lstFileSystemExceptions.Count > 0)
				{
					bool blnDummyDisposeBeginning = false;
					CCommon.FileSystemExceptionsSend(iOwner, clsStatistics, lstFileSystemExceptions, null, ref blnDummyDisposeBeginning);
				}
			}
		}

		#region Создание и блокировка.

		/// <summary>
		/// Создание и инициализация объекта.
		/// </summary>
		/// <param name="iStatistics">Статистика работы приложения.</param>
		public CSettingsLogic(SApplicationStatistics iStatistics, CPurchaseLogic iPurchaseLogic)
		{
			// The object is initialized from its constructor on, as the exception service's
			// Constructor kind marks it; its public methods refuse an uninitialized object.
			mblnIsInitialized = true;
			// Resets the shared static flag, which affects every instance, not just this one.
			mblnLocalSettingsWithServerSync = false;

			// Разрешено.
			mclsDisposeEvent = new ManualResetEvent(true);
			// Запрещено. В начале работы любое присвоение должно это проверять. После работы блокировка >1 раза не возможна.
			mclsDisposeEvent.Reset();

			// The statistics object is kept and shared with both settings logics created below.
			mclsStatistics = iStatistics;
			mclsPurchaseLogic = iPurchaseLogic;
			mdicFilesCache = new Dictionary<string, object>();
			// Replaces the static server-file map for all instances.
			mdicServerFiles = new Dictionary<string, Guid>();

			mdicContentMainFile = new Dictionary<string, SFilesGroupData>();
			mdicDataLoaders = new Dictionary<string, SContentLoadInfo>();

			List<SFileSystemException> lstFileSystemExceptions;
			lstFileSystemExceptions = new List<SFileSystemException>();

			try
			{
				mstrDefaultContentShortID = CPolyglotConst.DefaultContentShortIDGet(CPolyglotConst.APPLICATION_ID);

				// Installed files are loaded through an overload without a UID set, and the null
				// filter loads all contents.
				mdicInstalledFiles = CNewSettingsLogic.AllFilesGet(mclsStatistics, StorageTypesEnum.Installed, null, lstFileSystemExceptions);

				HashSet<string> hshLocalFileUids;
				hshLocalFileUids = CFileLogic.FilesGet(mclsStatistics, StorageTypesEnum.Local);
				// Local and roaming loads, unlike the installed load, are limited to the default
				// content.
				mdicLocalFiles = CNewSettingsLogic.AllFilesGet(mclsStatistics, hshLocalFileUids, 
					StorageTypesEnum.Local,
					mstrDefaultContentShortID,
					lstFileSystemExceptions);

				HashSet<string> hshRoamingFileUids;
				hshRoamingFileUids = CFileLogic.FilesGet(mclsStatistics, StorageTypesEnum.Roaming);
				mdicRoamingFiles = CNewSettingsLogic.AllFilesGet(mclsStatistics, hshRoamingFileUids,
					StorageTypesEnum.Roaming,
					mstrDefaultContentShortID,
					lstFileSystemExceptions);

				// Created after the file loads because it takes the local and roaming UID sets and
				// the local file dictionary.
				mclsOldSettingsLogic = new COldSettingsLogic(mclsStatistics, 
					hshLocalFileUids,
					hshRoamingFileUids,
					mdicLocalFiles,
					mstrDefaultContentShortID);
				mclsNewSettingsLogic = new CNewSettingsLogic(mclsStatistics);
			}
			finally
			{
				// Errors are sent only if disposal has not begun, passing the gate and the ref
				// flag so sending can take part in the disposal order.
				if (!mblnDisposeBeginning && lstFileSystemExceptions != null && lstFileSystemExceptions.Count > 0)
					CCommon.FileSystemExceptionsSend(this, mclsStatistics, lstFileSystemExceptions, mclsDisposeEvent, ref mblnDisposeBeginning);

				// При любом исходе запрещаем все последующие блокировки.
				mclsDisposeEvent.Set();
			}
		}

		/// <summary>
		/// Re-enumerates local storage and loads only files whose UIDs are not yet keys of
		/// mdicLocalFiles. Example: known keys {a, b} and storage {a, b, c} load only c. Files that
		/// disappeared from storage stay in the dictionary, and errors go to the caller's list.
		/// </summary>
		private void LocalFilesRefresh(List<SFileSystemException> iFileSystemExceptions)
		{
			HashSet<string> hshFileUids;
			hshFileUids = CFileLogic.FilesGet(mclsStatistics, StorageTypesEnum.Local);
			// Ищем только новые файлы.
			foreach (string strFileUid in mdicLocalFiles.Keys)
				hshFileUids.Remove(strFileUid);

			Dictionary<string, SFileInfo> dicNewLocalFiles;
			dicNewLocalFiles = CNewSettingsLogic.AllFilesGet(mclsStatistics, hshFileUids, 
				StorageTypesEnum.Local,
				mstrDefaultContentShortID,
				iFileSystemExceptions);

			// Добавляем только новые файлы, элементы уже существующих не трогаем.
			foreach (KeyValuePair<string, SFileInfo> objFileInfo in dicNewLocalFiles)
				if (!mdicLocalFiles.ContainsKey(objFileInfo.Key))
					mdicLocalFiles.Add(objFileInfo.Key, objFileInfo.Value);

		}
		#endregion Создание и блокировка.

		#region Параметры.

		/// <summary>
		/// Признак того, что настройки обновились с сервера с момента последней проверки.
		/// </summary>
		public bool IsSettingsUpdated
		{
			get { return mblnIsSettingsUpdated; }
		}

		/// <summary>
		/// Forwards to the static CFileLogic flag, so every instance sees the same value.
		/// </summary>
		public bool IsFullDisk
		{
			get { return CFileLogic.IsFullDisk; }
			set { CFileLogic.IsFullDisk = value; }
		}

		#endregion Параметры.

		#region Сессии.

		/// <summary>
		/// Открыть сессию пользователя.
		/// </summary>
		/// <param name="iUserData">Данные по текущему пользователю.</param>
		public void UserSessionOpen(Guid iCurrentDeviceID, SUserData iUserData)
		{
			SUserSessionData objUserSession;

			// Создаём новую сессию.
			objUserSession = new SUserSessionData();
			objUserSession.BeginDate = DateTime.UtcNow;
			objUserSession.ID = Guid.NewGuid();
			// The device is taken from the last loaded application data, not from
			// iCurrentDeviceID.
			objUserSession.DeviceID = mclsLastApplicationData.DeviceID;
			objUserSession.LastUpdateDate = DateTime.UtcNow; // Чтобы сессия сразу не закрывалась.
			objUserSession.ActivityDuration = TimeSpan.Zero;
			objUserSession.AccountedActivityDuration = TimeSpan.Zero;
			// An unset currency version becomes 0 through GetValueOrDefault.
			objUserSession.InternalCurrencyVersion = mclsLastApplicationData.ApplicationVersionData.InternalCurrencyVersion.GetValueOrDefault();
			// Add throws on a duplicate key; the fresh Guid makes a clash unlikely.
			iUserData.Sessions.Add(new SGuid(objUserSession.ID), objUserSession);

			// Собираем статистику сессии.
			mclsStatistics.ActivityTrackingData = null;
			mclsStatistics.CurrentDate = DateTime.UtcNow;
			mclsStatistics.InstalledFiles = new Dictionary<string, SFileStatistics>();
			mclsStatistics.LocalFiles = new Dictionary<string, SFileStatistics>();
			mclsStatistics.NavigationCount = 0;
			mclsStatistics.NavigationStatistics = new Dictionary<SDynamicReference, SNavigationStatistics>();
			mclsStatistics.RoamingFiles = new Dictionary<string, SFileStatistics>();
			mclsStatistics.SessionID = objUserSession.ID;
			// Activity tracking restarts together with the statistics.
			CActivityTrackingManager.Clear();
		}

		#endregion Сессии.

		#region Контент.

		/// <summary>
		/// In demonstration mode with a debug user set, it throws a user exception. Otherwise a
		/// known authentication key answers RegularMode on the main thread with the stored user ID,
		/// and an unknown key sends the check to the server on a work thread. The finally block
		/// sets the gate once dispatch returns or throws.
		/// </summary>
		public void AuthenticationCheck(SApplicationData iApplicationData,
			SAuthentication iAuthentication, DateTime iAuthenticateDate,
			bool iCopyDefaultUserSettings,
			AuthenticationCheckResultDelegate iResultCallback)
		{
			try
			{
				// Если приложение настроено на работу в демонстрационном режиме, то остальной код работать не может.
				if (CSettingsLogicConst.DEBUD_USERID.HasValue && CApplication.RuntimeMode == RuntimeModesEnum.DemonstrationMode)
					CExceptionService.UserExceptionThrow("Аутентификация в этом режиме не поддерживается.");
				else
				{
					Guid uidUserID;
					// Блокировка, т.к. в БД мог быть добавлен связанный пользователь.
					mclsDisposeEvent.Reset();
					string strAuthenticationKeyGet;
					// The key combines authentication type, other-system user ID and login, and is
					// looked up in the application data's authentication map.
					strAuthenticationKeyGet = CCommon.AuthenticationKeyGet(iAuthentication.Type, iAuthentication.OtherSystemUserID, iAuthentication.PolyglotLogin);
					if (iApplicationData.Authentications.TryGetValue(strAuthenticationKeyGet, out uidUserID))
					{
						// Тихо переходим в Обычный режим.
						CThreadingManager.AsyncMainThreadCodeExecute(this, true, () =>
						{
							// uidUserID is captured by the lambda, so the callback gets the ID
							// found by TryGetValue.
							iResultCallback(iAuthentication, Authenticate3AuthenticateResultsEnum.RegularMode, uidUserID);
						});
					}
					else
					{
						// На случай если есть связанные пользователи.
						CThreadingManager.WorkThreadCodeExecute(this, false, true, () =>
						{
							// Если интернет не работает, то переводим приложение в Обычный режим (или в Режим установки, если нет локально сохранённых настроек).
							ServerAuthenticationCheck(iApplicationData, iAuthentication, iAuthenticateDate, iCopyDefaultUserSettings, iResultCallback);
						});
					}
				}
			}
			finally
			{
				// Setting an already set ManualResetEvent has no effect, so the demonstration-mode
				// path that never reset it is unaffected.
				mclsDisposeEvent.Set();
			}
		}

		/// <summary>
		/// Same gate and demonstration-mode check as AuthenticationCheck; the server call to add
		/// the linked user always runs on a work thread.
		/// </summary>
		public void LinkedUserAdd(SApplicationData iApplicationData,
			SAuthentication iAuthentication, Guid iLinkedUserApplicationID,
			LinkedUserAddResultDelegate iResultCallback)
		{
			try
			{
				// Если приложение настроено на работу в демонстрационном режиме, то остальной код работать не может.
				if (CSettingsLogicConst.DEBUD_USERID.HasValue && CApplication.RuntimeMode == RuntimeModesEnum.DemonstrationMode)
					CExceptionService.UserExceptionThrow("Добавление связанного пользователя в этом режиме не поддерживается.");
				else
				{
					// Блокировка, т.к. в БД мог быть добавлен связанный пользователь.
					mclsDisposeEvent.Reset();
					CThreadingManager.WorkThreadCodeExecute(this, false, true, () =>
					{
						ServerLinkedUserAdd(iApplicationData, iAuthentication, iLinkedUserApplicationID, iResultCallback);
					});
				}
			}
			finally
			{
				// The gate is set again once dispatch returns or the demonstration-mode exception
				// is thrown.
				mclsDisposeEvent.Set();
			}
		}

		#endregion Контент.
	}
}
