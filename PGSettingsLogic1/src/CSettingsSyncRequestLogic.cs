/*
 * Builds the settings-sync request from local user, license, device and session statistics, then
 * applies the server's reply back to the user and application data. RequestGet copies user
 * identity and authentications and serializes the license and device descriptions. It then walks
 * the user's sessions newest first and picks this device's current session plus older sessions
 * that need sending, capped at ten. ResponseResultApply expects the params that RequestGet
 * produced: it marks their sessions as sent and adopts the server's user ID, moving files and
 * dropping old links when that ID differs. It also replaces linked users, device IDs and
 * authentications. The two private helpers keep the application-wide authentication-key map in
 * step with the user's own authentication list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using AIPortableApplicationService1;
#region Package Link
using GalroRio;
using AIPortableService2;
using PGDataLoader3;
using PGLocalizationConstManager1;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using ElvaNix;
using PGUserDataDecl1;
using CALTARIOClientLibraryDecl1;
#endregion

namespace PGSettingsLogic1
{
    #region Class CSettingsSyncRequestLogic
    internal static class CSettingsSyncRequestLogic
    {
        #region Methods
        #region RequestGet
        /// <summary>
        /// Get request for CSettingsSync.
        /// </summary>
        public static SSettingsSync9Params RequestGet(
            SApplicationData iApplicationData,
            SUserData iUserData,
            DateTime iCurrentDate,
            CNewSettingsLogic iNewSettingsLogic,
            SApplicationStatistics iStatistics,
            Dictionary<string, SFileInfo> iLocalFiles,
            List<SFileSystemException> iFileSystemExceptions)
        {
            IExceptionHandle exceptionHandle = null;

            object[,] arrInputParams =
            {
                { "iApplicationData", iApplicationData },
                { "iUserData", iUserData },
                { "iCurrentDate", iCurrentDate },
                { "iNewSettingsLogic", iNewSettingsLogic },
                { "iStatistics", iStatistics },
                { "iLocalFiles", iLocalFiles },
                { "iFileSystemExceptions", iFileSystemExceptions },
            };

            Type callerType = typeof(CSettingsSyncRequestLogic);
            string callerMethodName = "RequestGet(GarviViaCommonLogicDecl1.SApplicationData, GarviViaCommonLogicDecl1.SUserData, System.DateTime, PGSettingsLogic1.CNewSettingsLogic, GarviViaCommonLogicDecl1.SApplicationStatistics, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.List<ElvaNix.SFileSystemException>)";

            SSettingsSync9Params returns = null;
            Exception exceptionMethod = null;
            CException exception = null;

            CException exceptionLogging = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcessHandle, exceptionHandle, callerType, callerMethodName, out exceptionLogging);
                // RequestInfo ties the request to this device and user; language and platform come
                // from process-wide settings, not from the arguments.
                returns = new SSettingsSync9Params()
                {
                    RequestInfo = CCommon.ClientRequestInfo2Get(iApplicationData.DeviceID, iUserData.ID),
                    AppLanguage = CEnumConvert.AppLanguageConvert(CConstManager.Language),
                    PlatformType = CEnumConvert .PlatformType3Convert(CExceptionService.RuntimeType),
                    UserData = new SSettingsSync9ParamsUserInfo()
                    {
                        ID = iUserData.ID,
                        CreateDate = iUserData.CreateDate,
                    },
                };
                // IDs are appended to the collection held by the new UserData object rather than
                // assigned as a new list.
                foreach (Guid deviceID in iUserData.Polyglot1DeviceIDs)
                    returns.UserData.Polyglot1DeviceIDs.Add(deviceID);
                // Each local authentication becomes a wire record; its Type goes through
                // CEnumConvert, and the other fields are copied as they are.
                foreach (SAuthentication authentication in iUserData.Authentications)
                {
                    returns.UserData.Authentications.Add(new SSettingsSync9UserAuthenticationInfo()
                    {
                        CreateDate = authentication.CreateDate,
                        LastAuthenticationDate = authentication.LastAuthenticationDate,
                        OtherSystemUserID = authentication.OtherSystemUserID,
                        FirstName = authentication.FirstName,
                        LastName = authentication.LastName,
                        Email = authentication.Email,
                        Type = CEnumConvert.SettingsSyncAuthenticationTypeConvert(authentication.Type),
                    });
                }
                {
                    // LicenseInfo is always set, even with no local license info; in that case it
                    // stays an object with default fields instead of null.
                    SApplicationLicenseInfo licenseInfo = CApplicationService.Current.Store.LicenseInfoGet();
                    returns.LicenseInfo = new SSettingsSync9LicenseInfo();
                    if (licenseInfo != null)
                    {
                        // Base
                        returns.LicenseInfo.InstallDate = licenseInfo.AcquirementDate;
                        // The license object is serialized in FastBinaryLcw mode, and the
                        // resulting bytes are turned into the XML string by UTF-8 decoding.
                        byte[] licenseInfoXMLBuf = CSerializer.ObjectSerialize(licenseInfo, SerializationModesEnum.FastBinaryLcw);
                        returns.LicenseInfo.XML = Encoding.UTF8.GetString(licenseInfoXMLBuf, 0, licenseInfoXMLBuf.Length);
                        // Polyglot1FreeLessons
                        returns.LicenseInfo.ProductTransactionIDs = new List<string>();
                        // Only products with a non-blank transaction ID are sent. Example:
                        // transaction IDs "", " " and "T1" give the list ["T1"].
                        foreach (SProductLicenseInfo productLicenseInfo in licenseInfo.Products.Values)
                        {
                            if (!String.IsNullOrWhiteSpace(productLicenseInfo.TransactionID))
                                returns.LicenseInfo.ProductTransactionIDs.Add(productLicenseInfo.TransactionID);
                        }
                        // Polyglot1Lessons
                        SProductLicenseInfo polyglot1LessonsPurchaseProductInfo =
                            CLicenseLogic.Polyglot1LessonsPurchaseLicenseInfoGet(licenseInfo, CConstManager.Language, CExceptionService.RuntimeType);
                        // When no lesson purchase exists for the current language and runtime,
                        // Polyglot1PurchaseDate keeps its default.
                        if (polyglot1LessonsPurchaseProductInfo != null)
                            returns.LicenseInfo.Polyglot1PurchaseDate = polyglot1LessonsPurchaseProductInfo.PurchaseDate;
                        // Polyglot1License
                        LicenseStatesEnum polyglot1LicenseState = CLicenseLogic.Polyglot1LicenseStateGet(licenseInfo, CConstManager.Language, CExceptionService.RuntimeType);
                        returns.LicenseInfo.Polyglot1LicenseState = CEnumConvert.SettingsSyncLicenseStateConvert(polyglot1LicenseState);
                    }
                }
                {
                    // DeviceID and InstallDate always come from the application data. Model, type,
                    // OS version, screen, language and the serialized blob are filled only when
                    // device information is available.
                    SDeviceInformation deviceInformation = CDeviceInformation.DeviceInformation;
                    returns.DeviceInfo = new SSettingsSync9DeviceInfo()
                    {
                        DeviceID = iApplicationData.DeviceID,
                        InstallDate = iApplicationData.InstallDate,
                    };
                    if (deviceInformation != null)
                    {
                        returns.DeviceInfo.DeviceModelID = deviceInformation.ID;
                        returns.DeviceInfo.DeviceType = CEnumConvert.SettingsSyncDeviceTypeConvert(deviceInformation.DeviceType);
                        returns.DeviceInfo.OSVersion = CEnumConvert.VersionConvert(deviceInformation.OSVersion);
                        returns.DeviceInfo.ScreenDiagonal = deviceInformation.ScreenDiagonalInches;
                        returns.DeviceInfo.SystemLanguage = deviceInformation.SystemLanguage;
                        byte[] deviceInformationXMLBuf = CSerializer.ObjectSerialize(deviceInformation,SerializationModesEnum.FastBinaryLcw); ;
                        returns.DeviceInfo.XML = Encoding.UTF8.GetString(deviceInformationXMLBuf, 0, deviceInformationXMLBuf.Length);
                    }
                }
                // Sessions are copied into a list and sorted by UTC begin date in descending
                // order, because the comparison is negated. Example: begins at 10:00, 12:00 and
                // 11:00 are ordered 12:00, 11:00, 10:00. The newest sessions are therefore
                // considered first and fill the ten slots.
                List<SUserSessionData> sessions = new List<SUserSessionData>(iUserData.Sessions.Values);
                sessions.Sort((SUserSessionData iFirstValue, SUserSessionData iSecondValue) =>
                              {
                                  return -1 * iFirstValue.BeginDate.ToUniversalTime().CompareTo(iSecondValue.BeginDate.ToUniversalTime());
                              });
                foreach (SUserSessionData session in sessions)
                {
                    // Sessions from other devices add nothing, but the cap check below still runs
                    // for them.
                    if (session.DeviceID == iApplicationData.DeviceID)
                    {
                        SApplicationStatistics statisticsNow = null;
                        bool sync = false;
                        // The running session is always sent. Its statistics are cloned while the
                        // lock on iStatistics is held, so code that locks the same object cannot
                        // change it during the copy.
                        if (session.ID == iStatistics.SessionID)
                        {
                            sync = true;
                            lock(iStatistics)
                                statisticsNow = CSerializer.ObjectClone<SApplicationStatistics>(iStatistics, null);
                        }
                        else//не текущая сессия
                            if(session.SendToServerDate == null || 
                               session.SendToServerDate.Value.ToUniversalTime() < session.LastUpdateDate.ToUniversalTime() ||
                               (session.SendToServerDate.Value.ToUniversalTime() > CSettingsLogicConst.SESSION_REPEAT_SYNC_MIN_DATE &&
                                session.SendToServerDate.Value.ToUniversalTime() < CSettingsLogicConst.SESSION_REPEAT_SYNC_MAX_DATE))
                            {
                                // This branch is reached for a past session that was never sent,
                                // was updated after its last send, or was last sent strictly
                                // between SESSION_REPEAT_SYNC_MIN_DATE and
                                // SESSION_REPEAT_SYNC_MAX_DATE. Its statistics are read from the
                                // user's local files, and a null result is handled below.
                                sync = true;
                                statisticsNow = iNewSettingsLogic.UserSessionDataGet(iLocalFiles, session.ID, iFileSystemExceptions);
                            }
                        // Without statistics, the record is built from the stored session fields,
                        // with version and platform taken from iStatistics. File and navigation
                        // maxima then keep their defaults.
                        if (sync)
                            if (statisticsNow == null)
                            {
                                SSettingsSync9SessionInfo sessionInfo = new SSettingsSync9SessionInfo();
                                returns.Sessions.Add(sessionInfo);
                                sessionInfo.AppLanguage = CEnumConvert.AppLanguageConvert(CConstManager.Language);
                                sessionInfo.AppVersion = iStatistics.Version.ShortVersionStringViewGet();
                                sessionInfo.PlatformType = CEnumConvert.PlatformType3Convert(iStatistics.RuntimeType.Value);
                                sessionInfo.SessionActivityDuration = session.ActivityDuration;
                                sessionInfo.SessionBeginDate = session.BeginDate;
                                sessionInfo.ClientDate = session.LastUpdateDate;
                                sessionInfo.SessionID = session.ID;
                                sessionInfo.RewardVideoInternalCurrency = session.RewardVideoInternalCurrency;
                                // The answer reward is the sum of every value in every inner
                                // collection. Example: entries holding {1, 2} and {3} give 6.
                                sessionInfo.AnswerInternalCurrency = session.AnswersReward.Sum(clsContentItem => clsContentItem.Value.Values.Sum());
                                sessionInfo.InternalCurrencyVersion = session.InternalCurrencyVersion;
                            }
                            else
                            {
                                // With statistics, version, platform, begin date, client date and
                                // session ID come from the snapshot. The currency fields still
                                // come from the stored session.
                                SSettingsSync9SessionInfo sessionInfo = new SSettingsSync9SessionInfo();
                                returns.Sessions.Add(sessionInfo);
                                sessionInfo.AppLanguage = CEnumConvert.AppLanguageConvert(CConstManager.Language);
                                sessionInfo.AppVersion = statisticsNow.Version.ShortVersionStringViewGet();
                                sessionInfo.PlatformType = CEnumConvert.PlatformType3Convert(statisticsNow.RuntimeType.Value);
                                // With no tracking data, SessionActivityDuration keeps its
                                // default.
                                if (statisticsNow.ActivityTrackingData != null)
                                    sessionInfo.SessionActivityDuration = statisticsNow.ActivityTrackingData.TotalActiveDuration;
                                sessionInfo.SessionBeginDate = statisticsNow.StartDate;
                                // When no current date was recorded, the session start date is
                                // used as the client date.
                                if (statisticsNow.CurrentDate.HasValue)
                                    sessionInfo.ClientDate = statisticsNow.CurrentDate.Value;
                                else
                                    sessionInfo.ClientDate = statisticsNow.StartDate;
                                sessionInfo.SessionID = statisticsNow.SessionID;
                                sessionInfo.RewardVideoInternalCurrency = session.RewardVideoInternalCurrency;
                                sessionInfo.AnswerInternalCurrency = session.AnswersReward.Sum(clsContentItem => clsContentItem.Value.Values.Sum());
                                sessionInfo.InternalCurrencyVersion = session.InternalCurrencyVersion;
                                // File
                                List<SFileStatistics> files = new List<SFileStatistics>();
                                files.AddRange(statisticsNow.InstalledFiles.Values);
                                files.AddRange(statisticsNow.LocalFiles.Values);
                                files.AddRange(statisticsNow.RoamingFiles.Values);
                                foreach (SFileStatistics clsFileStatistics in files)
                                {
                                    // A file is skipped only when its name is empty and its type
                                    // is ApplicationSettings5. An unnamed file of any other type
                                    // still counts.
                                    if (!String.IsNullOrEmpty(clsFileStatistics.Name) ||
                                        clsFileStatistics.FileType != FileTypesEnum.ApplicationSettings5)
                                    {
                                        // Each maximum starts from the new record's default value,
                                        // so only a larger value replaces it; a file without a
                                        // value leaves it unchanged.
                                        if (clsFileStatistics.MaxSize.HasValue &&
                                            sessionInfo.MaxFileSize < clsFileStatistics.MaxSize.Value)
                                            sessionInfo.MaxFileSize = clsFileStatistics.MaxSize.Value;
                                        if (clsFileStatistics.LoadMaxDuration.HasValue &&
                                            sessionInfo.MaxFileLoadDuration < clsFileStatistics.LoadMaxDuration.Value)
                                            sessionInfo.MaxFileLoadDuration = clsFileStatistics.LoadMaxDuration.Value;
                                        if (clsFileStatistics.SaveMaxDuration.HasValue &&
                                            sessionInfo.MaxFileSaveDuration < clsFileStatistics.SaveMaxDuration.Value)
                                            sessionInfo.MaxFileSaveDuration = clsFileStatistics.SaveMaxDuration.Value;
                                    }
                                }
                                // The longest single navigation across all pages is kept.
                                // PageNavigationsCount is copied as a total, not computed here.
                                foreach (SNavigationStatistics navigationStatistics in statisticsNow.NavigationStatistics.Values)
                                    if (sessionInfo.MaxNavigationDuration < navigationStatistics.NavigationDurationMax)
                                        sessionInfo.MaxNavigationDuration = navigationStatistics.NavigationDurationMax;
                                sessionInfo.PageNavigationsCount = statisticsNow.NavigationCount;
                            }

                    }
                    // The check runs after every session, including skipped ones, so the loop
                    // stops as soon as ten records exist. Sessions left out keep their
                    // SendToServerDate, because ResponseResultApply stamps only the sessions that
                    // were sent, so they qualify again on a later sync.
                    if (returns.Sessions.Count >= 10)//Ограничение конфигурации веб-сервера
                        break;
                }
            }
            catch (Exception exceptionCatched)
            {
                // On failure, returns can come back partly filled: it is assigned before most of
                // the work, and nothing here resets it.
                exception = CExceptionService.MethodExceptionCreate(exceptionHandle, exceptionCatched);
            }
            finally
            {
                try
                {
                    // The exceptionLogging value set by BeforeBodyProcess is replaced here by a
                    // newly opened composite exception. A failure while opening it goes to
                    // exceptionMethod.
                    exceptionLogging = CExceptionService.CompositeExceptionOpen();
                }
                catch (Exception exceptionFinalizer)
                {
                    exceptionMethod = exceptionFinalizer;
                }
                // Running from finally, this call sees both the body exception and any finalizer
                // exception, whichever path was taken.
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.ProcessHandle, exceptionHandle, exception, exceptionLogging, exceptionMethod, arrInputParams);
            }
            return returns;
        }
        #endregion
        #region ResponseResultApply
        /// <summary>
        /// Apply response result for CSettingsSync.
        /// </summary>
        /// <param name="iSettingsSyncParams">Синхронизации параметры. Параметр не является null.</param>
        /// <param name="iSettingsSyncResult">Результат синхронизации.
        /// Параметр не является null.</param>
        /// <param name="iApplicationData">Данные приложения.
        /// Параметр не является null.</param>
        /// <param name="iUserData">Данные пользователя.
        /// Параметр не является null.</param>
        /// <param name="iCurrentDate">Текущее дата и время.
        /// Параметр не является null.</param>
        /// <param name="iNewSettingsLogic">Логика по работе с файлами пользователя в новом формате.
        /// Параметр не является null.</param>
        /// <param name="iDefaultContentShortID">Пакет материала, открывающийся по умолчанию. 
        /// Параметр не является null.</param>
        /// <param name="iPurchaseLogic">Логика по покупкам. 
        /// Параметр не является null.</param>
        /// <param name="iStatistics">Статистика. 
        /// Параметр не является null.</param>
        /// <param name="iLocalFiles">Локальные файлы. 
        /// Параметр не является null.</param>
        /// <param name="iFileSystemExceptions">Исключения с файлами. 
        /// Параметр не является null.</param>
        /// <param name="ioIsSettingsUpdated">Данные понели с настройками программы обновлены.
        /// Параметр не является null.
        /// Может быть как входным, так и выходным.</param>
        public static void ResponseResultApply(
            SSettingsSync9Params iSettingsSyncParams,
            SSettingsSync9Result iSettingsSyncResult,
            SApplicationData iApplicationData,
            SUserData iUserData,
            DateTime iCurrentDate,
            CNewSettingsLogic iNewSettingsLogic,
            string iDefaultContentShortID,
            CPurchaseLogic iPurchaseLogic,
            SApplicationStatistics iStatistics,
            Dictionary<string, SFileInfo> iLocalFiles,
            List<SFileSystemException> iFileSystemExceptions,
            ref bool ioIsSettingsUpdated)
        {
            IExceptionHandle exceptionHandle = null;

            object[,] arrInputParams =
            {
                { "iSettingsSyncParams", iSettingsSyncParams },
                { "iSettingsSyncResult", iSettingsSyncResult },
                { "iApplicationData", iApplicationData },
                { "iUserData", iUserData },
                { "iCurrentDate", iCurrentDate },
                { "iNewSettingsLogic", iNewSettingsLogic },
                { "iDefaultContentShortID", iDefaultContentShortID },
                { "iPurchaseLogic", iPurchaseLogic },
                { "iStatistics", iStatistics },
                { "iLocalFiles", iLocalFiles },
                { "iFileSystemExceptions", iFileSystemExceptions },
                { "ioIsSettingsUpdated", ioIsSettingsUpdated },
            };

            Type callerType = typeof(CSettingsSyncRequestLogic);
            string callerMethodName = "ResponseResultApply(ElvaNix.SSettingsSync9Params, ElvaNix.SSettingsSync9Result, GarviViaCommonLogicDecl1.SApplicationData, GarviViaCommonLogicDecl1.SUserData, System.DateTime, PGSettingsLogic1.CNewSettingsLogic, System.String, PGSettingsLogic1.CPurchaseLogic, GarviViaCommonLogicDecl1.SApplicationStatistics, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.List<ElvaNix.SFileSystemException>, System.Boolean)";


            Exception exceptionMethod = null;
            CException exception = null;

            CException exceptionLogging = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcessHandle, exceptionHandle, callerType, callerMethodName, out exceptionLogging);
                // This flag becomes true only when the server returns a different user ID. It
                // feeds ioIsSettingsUpdated at the end.
                bool isClientChanged = false;
                if (iUserData.ID != iSettingsSyncResult.UserData.ID)
                {
                    // The user's files are re-keyed from the old ID to the server's ID before the
                    // ID itself is replaced below.
                    iNewSettingsLogic.UserIDForFilesChange(iUserData.ID, iSettingsSyncResult.UserData.ID, null, iApplicationData.DeviceID, iLocalFiles, iDefaultContentShortID, iFileSystemExceptions);
                    if (iApplicationData.DefaultUserID == iUserData.ID)
                        iApplicationData.DefaultUserID = null;
                    // The loop iterates over a copy of the map, so removing entries inside it does
                    // not alter the collection being enumerated. Every key that still points at
                    // the old user ID is dropped.
                    foreach (KeyValuePair<string, Guid> authenticationRef in new Dictionary<string, Guid>(iApplicationData.Authentications))
                        if (authenticationRef.Value == iUserData.ID)
                            iApplicationData.Authentications.Remove(authenticationRef.Key);
                    isClientChanged = true;
                }
                // Each sent session is looked up by its ID wrapped in SGuid and stamped with
                // iCurrentDate. Sessions that were not included keep their old send date.
                foreach (SSettingsSync9SessionInfo session in iSettingsSyncParams.Sessions)
                    iUserData.Sessions[new SGuid(session.SessionID)].SendToServerDate = iCurrentDate;//прописали всем сессиям, что по ним была синхронизация
                // The server's ID must be in place before AuthenticationAdd runs below, because
                // the new authentication keys are mapped to iUserData.ID.
                iUserData.ID = iSettingsSyncResult.UserData.ID;
                iUserData.CreateDate = iSettingsSyncResult.UserData.CreateDate;
                iUserData.Polyglot1ApplicationWorkMode = CEnumConvert.SettingsSyncApplicationWorkModeConvert(iSettingsSyncResult.UserData.Polyglot1ApplicationWorkMode);
                // Linked-user maps are rebuilt from the reply, not merged. Duplicate LinkedUserIDs
                // in the reply make Dictionary.Add throw, and the catch then skips every later
                // step.
                iUserData.LinkedUsers = new Dictionary<Guid, SLinkedUser>();
                foreach (SSettingsSync9LinkedUser linkedUserInfo in iSettingsSyncResult.UserData.LinkedUsers)
                {
                    SLinkedUser linkedUser = new SLinkedUser();
                    {
                        linkedUser.LinkedUserID = linkedUserInfo.LinkedUserID;
                        linkedUser.LinkedUserApplicationID = linkedUserInfo.LinkedUserApplicationID;
                    }
                    iUserData.LinkedUsers.Add(linkedUser.LinkedUserID, linkedUser);
                }
                iUserData.LinkUserTo = new Dictionary<Guid, SLinkedUser>();
                foreach (SSettingsSync9LinkedUser linkUserToInfo in iSettingsSyncResult.UserData.LinkUserTo)
                {
                    SLinkedUser linkUserTo = new SLinkedUser();
                    {
                        linkUserTo.LinkedUserID = linkUserToInfo.LinkedUserID;
                        linkUserTo.LinkedUserApplicationID = linkUserToInfo.LinkedUserApplicationID;
                    }
                    iUserData.LinkUserTo.Add(linkUserTo.LinkedUserID, linkUserTo);
                }
                // The device list is cleared and refilled in place, so it matches the server's
                // list exactly.
                iUserData.Polyglot1DeviceIDs.Clear();
                foreach (Guid deviceInfo in iSettingsSyncResult.UserData.Polyglot1DeviceIDs)
                    iUserData.Polyglot1DeviceIDs.Add(deviceInfo);
                // Old authentication keys must leave the application map before the list is
                // cleared, because the keys are computed from the stored authentications.
                AuthenticationsClear(iApplicationData.Authentications, iUserData);
                bool authenticationUserLast = false;
                foreach (SSettingsSync9UserAuthenticationInfo authenticationInfo in iSettingsSyncResult.UserData.Authentications)
                {
                    SAuthentication authentication = new SAuthentication();
                    {
                        authentication.CreateDate = authenticationInfo.CreateDate;
                        authentication.LastAuthenticationDate = authenticationInfo.LastAuthenticationDate;
                        authentication.Email = authenticationInfo.Email;
                        authentication.FirstName = authenticationInfo.FirstName;
                        authentication.LastName = authenticationInfo.LastName;
                        authentication.OtherSystemUserID = authenticationInfo.OtherSystemUserID;
                        authentication.Type = CEnumConvert.SettingsSyncAuthenticationTypeConvert(authenticationInfo.Type);
                    }
                    // Each server authentication is added to the user's list and re-points its key
                    // in the application map to this user.
                    AuthenticationAdd(iApplicationData.Authentications, iUserData, authentication);
                    // LastAuthentication is kept only when some incoming authentication has the
                    // same Type, PolyglotLogin and OtherSystemUserID; otherwise it is set to null
                    // below.
                    if (iUserData.LastAuthentication != null &&
                        authentication.Type == iUserData.LastAuthentication.Type && authentication.PolyglotLogin == iUserData.LastAuthentication.PolyglotLogin && authentication.OtherSystemUserID == iUserData.LastAuthentication.OtherSystemUserID)
                        authenticationUserLast = true;
                }
                if (!authenticationUserLast)
                    iUserData.LastAuthentication = null;
                // When the server reports ConfigurationV1 and the MultiUserInCloudWatchStore
                // functionality is not available, Store.Promote is called.
                if(iSettingsSyncResult.UserData.Polyglot1ApplicationWorkMode ==
                   SettingsSync9ApplicationWorkModesEnum.ConfigurationV1)
                    if (!iPurchaseLogic.FunctionalityTypeCheck(PurchaseFunctionalityTypesEnum.MultiUserInCloudWatchStore, null, null, false).Available)
                        CApplicationService.Current.Store.Promote("Проставлен по синхронизации с сервером.");
                // The flag is only ever raised here, never cleared, so a true value passed in by
                // the caller stays true.
                if (!ioIsSettingsUpdated)
                    ioIsSettingsUpdated = isClientChanged;
            }
            catch (Exception exceptionCatched)
            {
                // Changes made before the failing step stay applied; nothing here rolls them back.
                exceptionMethod = exceptionCatched;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcessHandle, exceptionHandle, exceptionMethod, exceptionLogging, arrInputParams, exception);
        }
        #endregion

        #region AuthenticationAdd
        /// <summary>
        /// Аутентифицировать пользователя.
        /// </summary>
        /// <param name="iApplicationAuthenticationsCache">Пользователи по аутентификации.
        /// Параметр не является null.</param>
        /// <param name="iUserData">Пользователь.
        /// Параметр не является null.</param>
        /// <param name="iAuthentication">Аутентификация.
        /// Параметр не является null.</param>
        private static void AuthenticationAdd(
            Dictionary<string, Guid> iApplicationAuthenticationsCache,
            SUserData iUserData,
            SAuthentication iAuthentication)
        {
            IExceptionHandle exceptionHandle = null;

            object[,] arrInputParams =
            {
                { "iApplicationAuthenticationsCache", iApplicationAuthenticationsCache },
                { "iUserData", iUserData },
                { "iAuthentication", iAuthentication },
            };

            Type callerType = typeof(CSettingsSyncRequestLogic);
            string callerMethodName = "AuthenticationAdd(System.Collections.Generic.Dictionary<System.String, System.Guid>, GarviViaCommonLogicDecl1.SUserData, PGUserDataDecl1.SAuthentication)";

            Exception exceptionMethod = null;
            CException exception = null;

            CException exceptionLogging = null;

            try
            {
                // The helpers pass MethodHandle to the exception service, while the public methods
                // pass ProcessHandle.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MethodHandle, exceptionHandle, callerType, callerMethodName, out exceptionLogging);

                // The key combines Type, OtherSystemUserID and PolyglotLogin, so two
                // authentications that match on all three share one map entry.
                string authenticationKey =
                    CCommon.AuthenticationKeyGet(iAuthentication.Type, iAuthentication.OtherSystemUserID, iAuthentication.PolyglotLogin);
                // Remove before Add re-points an existing key to this user instead of making Add
                // throw on a duplicate. The user's own list is not deduplicated.
                iApplicationAuthenticationsCache.Remove(authenticationKey);
                iApplicationAuthenticationsCache.Add(authenticationKey, iUserData.ID);
                iUserData.Authentications.Add(iAuthentication);
            }
            catch (Exception exceptionCatched)
            {
                exceptionMethod = exceptionCatched;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MethodHandle, exceptionHandle, exceptionMethod, exceptionLogging, arrInputParams, exception);
        }        
        #endregion
        #region AuthenticationsClear
        /// <summary>
        /// Разаутентифицировать пользователя.
        /// </summary>
        /// <param name="iApplicationAuthenticationsCache">Пользователи по аутентификации.
        /// Параметр не является null.</param>
        /// <param name="iUserData">Пользователь.
        /// Параметр не является null.</param>
        private static void AuthenticationsClear(
            Dictionary<string, Guid> iApplicationAuthenticationsCache,
            SUserData iUserData)
        {
            IExceptionHandle exceptionHandle = null;

            object[,] arrInputParams =
            {
                { "iApplicationAuthenticationsCache", iApplicationAuthenticationsCache },
                { "iUserData", iUserData },
            };

            Type callerType = typeof(CSettingsSyncRequestLogic);
            string callerMethodName = "AuthenticationsClear(System.Collections.Generic.Dictionary<System.String, System.Guid>, GarviViaCommonLogicDecl1.SUserData)";

            Exception exceptionMethod = null;
            CException exception = null;

            CException exceptionLogging = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MethodHandle, exceptionHandle, callerType, callerMethodName, out exceptionLogging);

                // Dictionary.Remove ignores keys that are absent, so authentications that were
                // never mapped cause no error.
                foreach (SAuthentication authentication in iUserData.Authentications)
                {
                    var authenticationKey = 
                        CCommon.AuthenticationKeyGet(authentication.Type, authentication.OtherSystemUserID, authentication.PolyglotLogin);
                    iApplicationAuthenticationsCache.Remove(authenticationKey);
                }
                // The list is cleared only after every key has been removed, because the keys are
                // derived from its entries.
                iUserData.Authentications.Clear();
            }
            catch (Exception exceptionCatched)
            {
                exceptionMethod = exceptionCatched;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MethodHandle, exceptionHandle, exceptionMethod, exceptionLogging, arrInputParams, exception);
        }
        #endregion
        #endregion
    }
    #endregion
}
