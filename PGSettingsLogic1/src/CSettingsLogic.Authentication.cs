/*
 * Handles account changes for the settings logic: linking a user to a linked-user application,
 * checking authentication on the server, signing out, and reloading settings from storage. The
 * public entry points LinkUserTo, SignOut and SettingsUpdate either do the work themselves or hand
 * it to a worker thread. The private Server helpers send one request through
 * CCommon.UniqueRequestExecute and post the result to a callback with
 * CThreadingManager.AsyncMainThreadCodeExecute. The instance methods share one frame: arguments
 * are packed for CExceptionService, mclsDisposeEvent is reset during the work and set again in
 * finally, and the server helpers check mblnDisposeBeginning before and after each request.
 * File-system errors are gathered in a local list and reported from finally, and only when
 * disposal has not begun.
 */
using System;
using System.Collections.Generic;
using GalroRio;
using AIPortableApplicationService1;
using AIPortableService2;
using AIThreadingManager1;
using PGContentDataDecl1;
using PGContentDecl1;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using ElvaNix;
using PGNotificationDecl1;
using PGUserDataDecl1;
using PGUserDecl1;
using CALTARIOClientLibraryDecl1;

namespace PGSettingsLogic1
{
    public partial class CSettingsLogic :
        IChildObjectsDisposeMethod,
        IExceptionHandle,
        IDisposable
    {
        /// <summary>
        /// Привязка аутентифицированного пользователя и связанного пользователя.
        /// </summary>
        /// <param name="iApplicationData">Данные приложения.</param>
        /// <param name="iAuthentication"></param>
        /// <param name="iLinkedUserApplicationID">Идентификатор приложения связанного пользователя.</param>
        /// <param name="iResultCallback">Результат выполнения.</param>
        public void LinkUserTo(SApplicationData iApplicationData, SAuthentication iAuthentication, Guid iLinkedUserApplicationID, LinkUserToResultDelegate iResultCallback)
        {
            // objClass, typClass and strMethodSignature identify the call to CExceptionService;
            // the signature is a string literal, so it does not follow a rename or a parameter
            // change on its own and must be edited with the method.
            IExceptionHandle objClass = this;
            // Pairs each parameter name with its value; the table is used only by
            // AfterFinalizerProcess in finally, so a parameter added to the method has to be added
            // here too to be passed along.
            object[,]
            arrMethodParameters =
            {
                { nameof(iApplicationData), iApplicationData },
                { nameof(iAuthentication), iAuthentication },
                { nameof(iLinkedUserApplicationID), iLinkedUserApplicationID },
                { nameof(iResultCallback), iResultCallback }
            };
            Type typClass = typeof(CSettingsLogic);
            string strMethodSignature = "LinkUserTo(GarviViaCommonLogicDecl1.SApplicationData, PGUserDataDecl1.SAuthentication, System.Guid, PGSettingsLogic1.LinkUserToResultDelegate)";
            // Three separate slots reach AfterFinalizerProcess: objException holds a failure of
            // the body, objChildExceptions the composite of failures inside the cleanup steps, and
            // exception a failure of opening that composite.
            Exception exception = null;
            CException objException = null;
            CException objChildExceptions = null;
            try
            {
                // The public entry points pass ShowMessage, while the private server helpers and
                // UserDefaultSettingsSet pass ChildCall.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ShowMessage, objClass, typClass, strMethodSignature, ref objChildExceptions);
                // Linking is refused only when both conditions hold:
                // CSettingsLogicConst.DEBUD_USERID is set and the runtime mode is Debug. Either
                // condition alone lets the request through to the worker thread.
                if (CSettingsLogicConst.DEBUD_USERID != null && CApplication.RuntimeMode == RuntimeModesEnum.Debug)
                {
                    CExceptionService.UserExceptionThrow("Добавление связанного пользователя в этом режиме не поддерживается.");
                }
                else
                {
                    // The event is reset before the work item is queued, and finally sets it again
                    // as soon as queuing returns. ServerLinkUserTo resets and sets it on its own
                    // for the server part.
                    mclsDisposeEvent.Reset();
                    // The server call runs in the lambda given to WorkThreadCodeExecute, so
                    // LinkUserTo returns without any result. The outcome reaches the caller only
                    // through iResultCallback, which ServerLinkUserTo invokes.
                    CThreadingManager.WorkThreadCodeExecute(this, false, true, () =>
                    {
                        ServerLinkUserTo(iApplicationData, iAuthentication, iLinkedUserApplicationID, iResultCallback);
                    });
                }
            }
            catch (Exception exp)
            {
                // Body failures are wrapped here rather than rethrown; they reach
                // CExceptionService only through AfterFinalizerProcess, after the cleanup has run.
                objException = CExceptionService.MethodExceptionCreate(objClass, exp);
            }
            finally
            {
                try
                {
                    // Each cleanup step gets its own try, so a failure in one step is added to
                    // this composite and the remaining steps still run.
                    objChildExceptions = CExceptionService.CompositeExceptionOpen();
                    try
                    {
                        mclsDisposeEvent.Set();
                    }
                    catch (Exception exp)
                    {
                        CExceptionService.CompositeExceptionElementAdd(objChildExceptions, exp);
                    }
                }
                catch (Exception exp)
                {
                    // Only a failure outside the per-step handlers lands here, such as one raised
                    // by CompositeExceptionOpen itself.
                    exception = exp;
                }
                // Reached on every exit path, carrying all three failure slots and the parameter
                // table.
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.ShowMessage, objClass, objException, objChildExceptions, exception, arrMethodParameters);
            }
        }

        /// <summary>
        /// Аутентификация пользователя на сервере.
        /// </summary>
        /// <param name="iApplicationData">Данные приложения.</param>
        /// <param name="iAuthentication">Аутентификая.</param>
        /// <param name="iAuthenticateDate">Дата аутентификации.</param>
        /// <param name="iCopyDefaultUserSettings">Копировать настройки пользователя поумолчанию текущему пользователю.</param>
        /// <param name="iResultCallback">Результат выполнения.</param>
        private void ServerAuthenticationCheck(SApplicationData iApplicationData, SAuthentication iAuthentication, DateTime iAuthenticateDate, bool iCopyDefaultUserSettings, AuthenticationCheckResultDelegate iResultCallback)
        {
            // Uses the same frame as LinkUserTo but with ChildCall handling; the result goes back
            // only through iResultCallback, never as a return value.
            IExceptionHandle objClass = this;
            object[,]
            arrMethodParameters =
            {
                { nameof(iApplicationData), iApplicationData },
                { nameof(iAuthentication), iAuthentication },
                { nameof(iAuthenticateDate), iAuthenticateDate },
                { nameof(iCopyDefaultUserSettings), iCopyDefaultUserSettings },
                { nameof(iResultCallback), iResultCallback }
            };
            Type typClass = typeof(CSettingsLogic);
            string strMethodSignature = "ServerAuthenticationCheck(GarviViaCommonLogicDecl1.SApplicationData, PGUserDataDecl1.SAuthentication, System.DateTime, System.Boolean, PGSettingsLogic1.AuthenticationCheckResultDelegate)";
            Exception exception = null;
            CException objException = null;
            CException objChildExceptions = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ChildCall, objClass, typClass, strMethodSignature, ref objChildExceptions);
                // The event is reset before the dispose check, so it stays reset for the whole
                // request. Finally sets it again whether the method returns early, completes or
                // fails.
                mclsDisposeEvent.Reset();
                // If disposal has already begun, nothing is sent and the callback is never
                // invoked.
                if (!mblnDisposeBeginning)
                {
                    // Авторизация пользователя.
                    SUniqueResponse sruAuthenticationResponse = CCommon.UniqueRequestExecute(CAuthenticateRequestLogic.RequestParamsGet(iApplicationData, iCopyDefaultUserSettings, iAuthentication, iAuthenticateDate), mclsDisposeEvent, null, ref mblnDisposeBeginning);
                    // mblnDisposeBeginning is passed to the request by ref, so the request can
                    // change it. It is read again here so that a disposal begun during the request
                    // leaves the response unapplied and the callback uncalled.
                    if (!mblnDisposeBeginning)
                    {
                        // ResponseResultApply turns the response into a result code and a nullable
                        // user ID. Both are held in locals so the lambda below can carry them to
                        // the callback.
                        CAuthenticateRequestLogic.ResponseResultApply(sruAuthenticationResponse, out Guid? nidUserID, out Authenticate3AuthenticateResultsEnum enmResult);
                        // The callback is posted through AsyncMainThreadCodeExecute rather than
                        // invoked on the current thread. It receives the original iAuthentication
                        // together with the result and user ID.
                        CThreadingManager.AsyncMainThreadCodeExecute(this, true, () =>
                        {
                            iResultCallback.Invoke(iAuthentication, enmResult, nidUserID);
                        });
                    }
                }
            }
            catch (Exception exp)
            {
                objException = CExceptionService.MethodExceptionCreate(objClass, exp);
            }
            finally
            {
                try
                {
                    // The composite is opened only here, after the body, and collects just the
                    // failures of the cleanup steps below.
                    objChildExceptions = CExceptionService.CompositeExceptionOpen();
                    try
                    {
                        mclsDisposeEvent.Set();
                    }
                    catch (Exception exp)
                    {
                        CExceptionService.CompositeExceptionElementAdd(objChildExceptions, exp);
                    }
                }
                catch (Exception exp)
                {
                    exception = exp;
                }
                // Called with ChildCall, matching the value given to BeforeBodyProcess at the
                // start of this method.
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.ChildCall, objClass, objException, objChildExceptions, exception, arrMethodParameters);
            }
        }

        /// <summary>
        /// Добавление связанного пользователя.
        /// </summary>
        /// <param name="iApplicationData">Данные приложения.</param>
        /// <param name="iAuthentication">Аутентификация.</param>
        /// <param name="iLinkedUserApplicationID">Идентификатор приложения связанного пользователя.</param>
        /// <param name="iResultCallback">Результат выполнения.</param>
        private void ServerLinkedUserAdd(SApplicationData iApplicationData, SAuthentication iAuthentication, Guid iLinkedUserApplicationID, LinkedUserAddResultDelegate iResultCallback)
        {
            // Mirrors ServerLinkUserTo step for step; only the request logic class, the result
            // enum and the callback type differ.
            IExceptionHandle objClass = this;
            object[,]
            arrMethodParameters =
            {
                { nameof(iApplicationData), iApplicationData },
                { nameof(iAuthentication), iAuthentication },
                { nameof(iLinkedUserApplicationID), iLinkedUserApplicationID },
                { nameof(iResultCallback), iResultCallback }
            };
            Type typClass = typeof(CSettingsLogic);
            string strMethodSignature = "ServerLinkedUserAdd(GarviViaCommonLogicDecl1.SApplicationData, PGUserDataDecl1.SAuthentication, System.Guid, PGSettingsLogic1.LinkedUserAddResultDelegate)";
            // Stays null until the dispose check passes, which lets finally skip reporting when no
            // work was started.
            List<SFileSystemException> lstLocalExceptions = null;
            Exception exception = null;
            CException objException = null;
            CException objChildExceptions = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ChildCall, objClass, typClass, strMethodSignature, ref objChildExceptions);
                mclsDisposeEvent.Reset();
                if (!mblnDisposeBeginning)
                {
                    // Errors from the local settings sync are gathered here rather than thrown,
                    // and are sent from finally.
                    lstLocalExceptions = new List<SFileSystemException>();
                    // The sync runs first, for the current user and the linked users, and the
                    // request is built afterwards from the same iApplicationData.
                    InternalLocalSettingsWithServerSync(iApplicationData, iApplicationData.CurrentUser, iApplicationData.LinkedUsers, mdicLocalFiles, lstLocalExceptions, null);

                    SUniqueRequest sruLinkedUserAddRequest = CLinkedUserAddRequestLogic.RequestParamsGet(iApplicationData, iAuthentication, iLinkedUserApplicationID);
                    // The request object is kept in a local because ResponseResultApply needs it
                    // together with the response.
                    SUniqueResponse sruLinkedUserAddResponse = CCommon.UniqueRequestExecute(sruLinkedUserAddRequest,  mclsDisposeEvent, null, ref mblnDisposeBeginning);
                    // As in the authentication check, the by-ref dispose flag is read again after
                    // the request, before anything is applied.
                    if (!mblnDisposeBeginning)
                    {
                        // Unlike the authentication check, ResponseResultApply here also receives
                        // iApplicationData, in addition to the request and the response.
                        CLinkedUserAddRequestLogic.ResponseResultApply(sruLinkedUserAddRequest, sruLinkedUserAddResponse, iApplicationData, out Guid? nidUserID, out LinkedUserAdd1ResultsEnum enmResult);
                        CThreadingManager.AsyncMainThreadCodeExecute(this, true, () =>
                        {
                            iResultCallback.Invoke(iAuthentication, enmResult, nidUserID);
                        });                       
                    }
                }
            }
            catch (Exception exp)
            {
                objException = CExceptionService.MethodExceptionCreate(objClass, exp);
            }
            finally
            {
                try
                {
                    objChildExceptions = CExceptionService.CompositeExceptionOpen();
                    try
                    {
                        // Reporting needs three things: disposal not begun, a list that was
                        // created, and at least one entry. A null or empty list sends nothing.
                        if (!mblnDisposeBeginning && lstLocalExceptions != null && lstLocalExceptions.Count > 0)
                        {
                            // FileSystemExceptionsSend also takes the dispose event and the by-ref
                            // dispose flag. It runs before the event is set in the next step.
                            CCommon.FileSystemExceptionsSend(this, mclsStatistics, lstLocalExceptions, mclsDisposeEvent, ref mblnDisposeBeginning);
                        }
                    }
                    catch (Exception exp)
                    {
                        CExceptionService.CompositeExceptionElementAdd(objChildExceptions, exp);
                    }
                    try
                    {
                        // The event is set last, after reporting, so it stays reset while the
                        // report is being sent.
                        mclsDisposeEvent.Set();
                    }
                    catch (Exception exp)
                    {
                        CExceptionService.CompositeExceptionElementAdd(objChildExceptions, exp);
                    }
                }
                catch (Exception exp)
                {
                    // Only a failure in opening the composite reaches this slot; failures of the
                    // steps themselves are added to the composite.
                    exception = exp;
                }
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.ChildCall, objClass, objException, objChildExceptions, exception, arrMethodParameters);
            }
        }

        /// <summary>
        /// Привязка аутентифицированного пользователя и связанного пользователя.
        /// </summary>
        /// <param name="iApplicationData">Данные приложения.</param>
        /// <param name="iAuthentication">Аутентификация.</param>
        /// <param name="iLinkedUserApplicationID">Идентификатор приложения связанного пользователя.</param>
        /// <param name="iResultCallback">Результат выполнения.</param>
        private void ServerLinkUserTo(SApplicationData iApplicationData, SAuthentication iAuthentication, Guid iLinkedUserApplicationID, LinkUserToResultDelegate iResultCallback)
        {
            // Runs on the worker thread that LinkUserTo starts. The debug-mode refusal is checked
            // there, not here.
            IExceptionHandle objClass = this;
            object[,]
            arrMethodParameters =
            {
                { nameof(iApplicationData), iApplicationData },
                { nameof(iAuthentication), iAuthentication },
                { nameof(iLinkedUserApplicationID), iLinkedUserApplicationID },
                { nameof(iResultCallback), iResultCallback }
            };
            Type typClass = typeof(CSettingsLogic);
            string strMethodSignature = "ServerLinkUserTo(GarviViaCommonLogicDecl1.SApplicationData, PGUserDataDecl1.SAuthentication, System.Guid, PGSettingsLogic1.LinkUserToResultDelegate)";
            List<SFileSystemException> lstLocalExceptions = null;
            Exception exception = null;
            CException objException = null;
            CException objChildExceptions = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ChildCall, objClass, typClass, strMethodSignature, ref objChildExceptions);
                mclsDisposeEvent.Reset();
                if (!mblnDisposeBeginning)
                {
                    lstLocalExceptions = new List<SFileSystemException>();
                    // Synchronizes local settings for CurrentUser and LinkedUsers and adds any
                    // file errors to lstLocalExceptions. This happens before the link request is
                    // built from iApplicationData.
                    InternalLocalSettingsWithServerSync(iApplicationData, iApplicationData.CurrentUser, iApplicationData.LinkedUsers, mdicLocalFiles, lstLocalExceptions, null);

                    SUniqueRequest sruLinkUserToRequest = CLinkUserToRequestLogic.RequestParamsGet(iApplicationData, iAuthentication, iLinkedUserApplicationID);
                    // Passing mclsDisposeEvent and the dispose flag lets the request take part in
                    // disposal; the flag is read again right after the request.
                    SUniqueResponse sruLinkUserToResponse = CCommon.UniqueRequestExecute(sruLinkUserToRequest,  mclsDisposeEvent, null, ref mblnDisposeBeginning);
                    if (!mblnDisposeBeginning)
                    {
                        // The result is a LinkUserTo1ResultsEnum. The callback gets the same
                        // iAuthentication that was passed in, together with the result and the
                        // nullable user ID.
                        CLinkUserToRequestLogic.ResponseResultApply(sruLinkUserToRequest, sruLinkUserToResponse, iApplicationData, out Guid? nidUserID, out LinkUserTo1ResultsEnum enmResult);
                        CThreadingManager.AsyncMainThreadCodeExecute(this, true, () =>
                        {
                            iResultCallback.Invoke(iAuthentication, enmResult, nidUserID);
                        });                       
                    }
                }
            }
            catch (Exception exp)
            {
                objException = CExceptionService.MethodExceptionCreate(objClass, exp);
            }
            finally
            {
                try
                {
                    objChildExceptions = CExceptionService.CompositeExceptionOpen();
                    try
                    {
                        // Uses the same reporting rule as ServerLinkedUserAdd: disposal not begun,
                        // and a non-empty list.
                        if (!mblnDisposeBeginning && lstLocalExceptions != null && lstLocalExceptions.Count > 0)
                        {
                            CCommon.FileSystemExceptionsSend(this, mclsStatistics, lstLocalExceptions, mclsDisposeEvent, ref mblnDisposeBeginning);
                        }
                    }
                    catch (Exception exp)
                    {
                        CExceptionService.CompositeExceptionElementAdd(objChildExceptions, exp);
                    }
                    try
                    {
                        mclsDisposeEvent.Set();
                    }
                    catch (Exception exp)
                    {
                        CExceptionService.CompositeExceptionElementAdd(objChildExceptions, exp);
                    }
                }
                catch (Exception exp)
                {
                    exception = exp;
                }
                // Uses ChildCall, because this helper is reached only through the worker thread
                // started by LinkUserTo.
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.ChildCall, objClass, objException, objChildExceptions, exception, arrMethodParameters);
            }
        }
        /// <summary>
        /// Выполнить выход из аутентификации.
        /// </summary>
        /// <param name="iApplicationData">Данные приложения.</param>
        public void SignOut(SApplicationData iApplicationData)
        {
            // Signs out on the calling thread: it saves, rebuilds CurrentUser and LinkedUsers from
            // the default user or from fresh defaults, opens a new session and resets statistics.
            IExceptionHandle objClass = this;
            object[,]
            arrMethodParameters =
            {
                { nameof(iApplicationData), iApplicationData }
            };
            Type typClass = typeof(CSettingsLogic);
            string strMethodSignature = "SignOut(GarviViaCommonLogicDecl1.SApplicationData)";
            List<SFileSystemException> lstLocalExceptions = null;
            Exception exception = null;
            CException objException = null;
            CException objChildExceptions = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ShowMessage, objClass, typClass, strMethodSignature, ref objChildExceptions);
                // Uses the same debug-mode guard as LinkUserTo; when it fires, none of the data
                // below is changed.
                if (CSettingsLogicConst.DEBUD_USERID != null && CApplication.RuntimeMode == RuntimeModesEnum.Debug)
                {
                    CExceptionService.UserExceptionThrow("Отмена аутентификации в этом режиме не поддерживается.");
                }
                else
                {
                    // Here the event is reset only in the non-debug branch, but finally sets it on
                    // every path.
                    mclsDisposeEvent.Reset();
                    lstLocalExceptions = new List<SFileSystemException>();
                    // The local file list is refreshed before the first save. That save runs while
                    // iApplicationData still holds the signed-in user, before CurrentUser is
                    // replaced below.
                    LocalFilesRefresh(lstLocalExceptions);
                    InternalApplicationDataSave(iApplicationData, mdicLocalFiles, lstLocalExceptions);

                    // A single UTC timestamp is taken so that the session's BeginDate, its
                    // LastUpdateDate and the statistics CurrentDate all share the same value.
                    DateTime dtmCurrentDate = DateTime.UtcNow;
                    // With a stored DefaultUserID, that user's settings become current again.
                    // Without one, a new user is created whose fresh ID also becomes
                    // DefaultUserID, so the next sign-out takes the first branch.
                    if (iApplicationData.DefaultUserID != null)
                    {
                        // The default user is loaded with mstrDefaultContentShortID and false as
                        // the fifth argument. Linked users below use a per-application content ID
                        // and true.
                        iApplicationData.CurrentUser = InternalUserSettingsGet(iApplicationData.DefaultUserID.Value, iApplicationData.DeviceID, false, mstrDefaultContentShortID, false, mclsNewSettingsLogic, mclsOldSettingsLogic, mdicLocalFiles, mdicRoamingFiles, lstLocalExceptions);
                        // Привязанным пользователям установить настройки по умолчанию.
                        iApplicationData.LinkedUsers = new List<SUserData>();
                        // Iterates the linked users of the newly loaded CurrentUser, not of the
                        // signed-out one. For example, two entries there yield two SUserData items
                        // in LinkedUsers, in that collection's enumeration order.
                        foreach (SLinkedUser sluLinkedUser in iApplicationData.CurrentUser.LinkedUsers.Values)
                        {
                            // Each linked user's default content ID comes from its
                            // LinkedUserApplicationID through CPolyglotConst.
                            string strDefaultContentShortID = CPolyglotConst.DefaultContentShortIDGet(sluLinkedUser.LinkedUserApplicationID);
                            SUserData sudLinkedUser = InternalUserSettingsGet(sluLinkedUser.LinkedUserID, iApplicationData.DeviceID, false, strDefaultContentShortID, true, mclsNewSettingsLogic, mclsOldSettingsLogic, mdicLocalFiles, mdicRoamingFiles, lstLocalExceptions);
                            iApplicationData.LinkedUsers.Add(sudLinkedUser);
                        }
                    }
                    else
                    {
                        // A brand-new user starts with no linked users and takes its values from
                        // UserDefaultSettingsSet.
                        iApplicationData.CurrentUser = new SUserData();
                        iApplicationData.CurrentUser.ID = Guid.NewGuid();
                        iApplicationData.DefaultUserID = iApplicationData.CurrentUser.ID;
                        iApplicationData.LinkedUsers = new List<SUserData>();
                        UserDefaultSettingsSet(iApplicationData.CurrentUser);
                    }

                    // A new session is opened for whichever user is now current. It starts with
                    // zero activity and with BeginDate equal to LastUpdateDate.
                    SUserSessionData susdCurrentUserSessionData = new SUserSessionData();
                    susdCurrentUserSessionData.BeginDate = dtmCurrentDate;
                    susdCurrentUserSessionData.ID = Guid.NewGuid();
                    susdCurrentUserSessionData.DeviceID = iApplicationData.DeviceID;
                    susdCurrentUserSessionData.LastUpdateDate = dtmCurrentDate;
                    susdCurrentUserSessionData.ActivityDuration = TimeSpan.Zero;
                    susdCurrentUserSessionData.AccountedActivityDuration = TimeSpan.Zero;
                    // GetValueOrDefault gives the default of its type when the application version
                    // data holds no currency version.
                    susdCurrentUserSessionData.InternalCurrencyVersion = iApplicationData.ApplicationVersionData.InternalCurrencyVersion.GetValueOrDefault();
                    // Sessions is keyed by an SGuid that wraps the session ID, the same ID
                    // assigned to mclsStatistics.SessionID below.
                    iApplicationData.CurrentUser.Sessions.Add(new SGuid(susdCurrentUserSessionData.ID), susdCurrentUserSessionData);
                    // Установка статистики.
                    mclsStatistics.ActivityTrackingData = null;
                    // Statistics are reset to empty collections and a zero navigation count for
                    // the new session, and CActivityTrackingManager.Clear is called, so nothing
                    // gathered before sign-out stays in mclsStatistics.
                    mclsStatistics.CurrentDate = dtmCurrentDate;
                    mclsStatistics.InstalledFiles = new Dictionary<string, SFileStatistics>();
                    mclsStatistics.LocalFiles = new Dictionary<string, SFileStatistics>();
                    mclsStatistics.NavigationCount = 0;
                    mclsStatistics.NavigationStatistics = new Dictionary<SDynamicReference, SNavigationStatistics>();
                    mclsStatistics.RoamingFiles = new Dictionary<string, SFileStatistics>();
                    mclsStatistics.SessionID = susdCurrentUserSessionData.ID;
                    CActivityTrackingManager.Clear();

                    // The second save stores the new current user, its linked users, the new
                    // session and DefaultUserID.
                    InternalApplicationDataSave(iApplicationData, mdicLocalFiles, lstLocalExceptions);
                }
                // This line sits outside the else block, so the application haptic setting comes
                // from whatever CurrentUser holds once the body gets this far.
                CApplication.HapticFeedback = iApplicationData.CurrentUser.HapticFeedback;
            }
            catch (Exception exp)
            {
                objException = CExceptionService.MethodExceptionCreate(objClass, exp);
            }
            finally
            {
                try
                {
                    objChildExceptions = CExceptionService.CompositeExceptionOpen();
                    try
                    {
                        // Errors from the refresh, from both saves and from every
                        // InternalUserSettingsGet call land in this one list.
                        if (!mblnDisposeBeginning && lstLocalExceptions != null && lstLocalExceptions.Count > 0)
                        {
                            CCommon.FileSystemExceptionsSend(this, mclsStatistics, lstLocalExceptions, mclsDisposeEvent, ref mblnDisposeBeginning);
                        }
                    }
                    catch (Exception exp)
                    {
                        CExceptionService.CompositeExceptionElementAdd(objChildExceptions, exp);
                    }
                    try
                    {
                        mclsDisposeEvent.Set();
                    }
                    catch (Exception exp)
                    {
                        CExceptionService.CompositeExceptionElementAdd(objChildExceptions, exp);
                    }
                }
                catch (Exception exp)
                {
                    exception = exp;
                }
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.ShowMessage, objClass, objException, objChildExceptions, exception, arrMethodParameters);
            }
        }
        /// <summary>
        /// Задать настройки пользователя по умолчанию.
        /// </summary>
        /// <param name="iUser"></param>
        private static void UserDefaultSettingsSet(SUserData iUser)
        {
            // A static method has no instance, so objClass is null. It uses the shorter
            // AfterBodyProcess form with no finally block and does not touch the dispose event.
            IExceptionHandle objClass = null;
            object[,]
            arrMethodParameters =
            {
                { nameof(iUser), iUser }
            };
            Type typClass = typeof(CSettingsLogic);
            string strMethodSignature = "UserDefaultSettingsSet(GarviViaCommonLogicDecl1.SUserData)";
            Exception exception = null;
            CException objException = null;
            CException objChildExceptions = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ChildCall, objClass, typClass, strMethodSignature, ref objChildExceptions);
                // Overwrites each listed field on the given user. Fields not listed here, such as
                // ID, keep the values the caller set.
                iUser.AutoGoToNextTask = false;
                // CreateDate is in UTC, matching the UTC session timestamps used in SignOut.
                iUser.CreateDate = DateTime.UtcNow;
                // The two ApiPolyglotDictionaries application types get
                // ChoiceBeforeCorrectWordsOnePress; every other application type gets
                // ChoiceWordsOnePress.
                if (CApplicationInfo.ApplicationType == ApplicationTypesEnum.ApiPolyglotDictionariesAndroid || CApplicationInfo.ApplicationType == ApplicationTypesEnum.ApiPolyglotDictionariesApple)
                {
                    iUser.SayAnswerMode = SayAnswerModesEnum.ChoiceBeforeCorrectWordsOnePress;
                }
                else
                {
                    iUser.SayAnswerMode = SayAnswerModesEnum.ChoiceWordsOnePress;
                }
                iUser.SayAnswerTwice = false;
                iUser.LastApplicationVersionDoNotAskMe = false;
                iUser.LastApplicationVersionAskMe = null;
                iUser.WriteReviewDoNotAskMe = false;
                iUser.WriteReviewMessageLastShowDate = null;
                iUser.GameTime = TimeSpan.Zero;
                iUser.LastWorkContentShortID = null;
                iUser.UseContraction = false;
                // HapticFeedback starts false, so SignOut's later CApplication.HapticFeedback
                // assignment turns haptics off for a newly created user.
                iUser.HapticFeedback = false;
            }
            catch (Exception exp)
            {
                // The failure is kept and passed to AfterBodyProcess instead of being rethrown
                // here.
                exception = exp;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ChildCall, objClass, exception, objChildExceptions, arrMethodParameters, objException);
        }
        /// <summary>
        /// Обновить настройки.
        /// </summary>
        /// <param name="iApplicationData">Данные приложения.</param>
        public void SettingsUpdate(SApplicationData iApplicationData)
        {
            // Reloads settings from storage only when mblnIsSettingsUpdated is set. It fills in
            // content missing from the reload, re-prepares the current user's lessons and
            // dictionaries, and then replaces the listed fields of iApplicationData.
            IExceptionHandle objClass = this;
            object[,]
            arrMethodParameters =
            {
                { nameof(iApplicationData), iApplicationData }
            };
            Type typClass = typeof(CSettingsLogic);
            string strMethodSignature = "SettingsUpdate(GarviViaCommonLogicDecl1.SApplicationData)";
            List<SFileSystemException> lstLocalExceptions = null;
            Exception exception = null;
            CException objException = null;
            CException objChildExceptions = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ShowMessage, objClass, typClass, strMethodSignature, ref objChildExceptions);
                mclsDisposeEvent.Reset();
                // The flag is cleared before the reload starts. A failure later in the block
                // therefore leaves it false, and later calls skip the reload until the flag is set
                // again.
                if (mblnIsSettingsUpdated)
                {
                    mblnIsSettingsUpdated = false;
                    lstLocalExceptions = new List<SFileSystemException>();
                    // Обновление информации о локальных файлах.
                    LocalFilesRefresh(lstLocalExceptions);
                    // The in-memory data is saved first, so sadApplicationData is read only after
                    // the current data has been written.
                    InternalApplicationDataSave(iApplicationData, mdicLocalFiles, lstLocalExceptions);
                    SApplicationData sadApplicationData = InternalSettingsGet(mdicLocalFiles, mdicRoamingFiles, mdicInstalledFiles, lstLocalExceptions);
                    // Загрузить отсутствующие уроки.
                    foreach (SApplicationContentLessonsData ldaLessonsData in iApplicationData.ContentLessons.Values)
                    {
                        // Content known in memory but absent from the reload has its main file
                        // loaded and is prepared into sadApplicationData. Content already present
                        // in the reload is left alone.
                        if (!sadApplicationData.ContentLessons.ContainsKey(ldaLessonsData.ContentMainData.ContentShortID))
                        {
                            // Загрузка главного файла.
                            SFilesGroupData sfgdFilesGroupMainFileData = CContentDataLogic.ContentMainDataLoad(mclsStatistics, ldaLessonsData.ContentMainData.ContentShortID, mdicLocalFiles, mdicInstalledFiles);
                            // A null main file means this lesson set is skipped, without updating
                            // mdicContentMainFile and without preparation.
                            if (sfgdFilesGroupMainFileData != null)
                            {
                                // The entry is overwritten or added, so mdicContentMainFile holds
                                // one main file per ContentShortID, the one loaded last.
                                if (mdicContentMainFile.ContainsKey(ldaLessonsData.ContentMainData.ContentShortID))
                                {
                                    mdicContentMainFile[ldaLessonsData.ContentMainData.ContentShortID] = sfgdFilesGroupMainFileData;
                                }
                                else
                                {
                                    mdicContentMainFile.Add(ldaLessonsData.ContentMainData.ContentShortID, sfgdFilesGroupMainFileData);
                                }
                                // Загрузка и подготовка содержимого урока.
                                InternalContentLessonsPrepare(sadApplicationData, ldaLessonsData.ContentMainData.ContentShortID);
                            }
                        }
                    }
                    // Загрузить отсутствующие словари.
                    foreach (SApplicationContentDictionaryData ldaDictionaryData in iApplicationData.ContentDictionary.Values)
                    {
                        // Dictionaries go through the same steps as lessons: load the main file,
                        // record it in mdicContentMainFile, then prepare.
                        if (!sadApplicationData.ContentDictionary.ContainsKey(ldaDictionaryData.ContentMainData.ContentShortID))
                        {
                            // Загрузка главного файла.
                            SFilesGroupData sfgdFilesGroupMainFileData = CContentDataLogic.ContentMainDataLoad(mclsStatistics, ldaDictionaryData.ContentMainData.ContentShortID, mdicLocalFiles, mdicInstalledFiles);
                            if (sfgdFilesGroupMainFileData != null)
                            {
                                if (mdicContentMainFile.ContainsKey(ldaDictionaryData.ContentMainData.ContentShortID))
                                {
                                    mdicContentMainFile[ldaDictionaryData.ContentMainData.ContentShortID] = sfgdFilesGroupMainFileData;
                                }
                                else
                                {
                                    mdicContentMainFile.Add(ldaDictionaryData.ContentMainData.ContentShortID, sfgdFilesGroupMainFileData);
                                }
                                // Загрузка и подготовка содержимого словаря.
                                InternalContentDictionaryPrepare(sadApplicationData, ldaDictionaryData.ContentMainData.ContentShortID);
                            }
                        }
                    }

                    
                    // The per-user repair runs only when the reload still has the same current
                    // user. If the user changed, the reloaded data is copied over without this
                    // repair.
                    if (sadApplicationData.CurrentUser.ID == iApplicationData.CurrentUser.ID)
                    {
                        // Исправление несоответствий между уроками и их данными о пользовательских данных.
                        foreach (SAppUserContentLessonsData ludcldUserContentLessonsDetailsData in iApplicationData.CurrentUser.ContentLessons.Values)
                        {
                            // User lesson data whose content is no longer in
                            // iApplicationData.ContentLessons is skipped.
                            if (iApplicationData.ContentLessons.TryGetValue(ludcldUserContentLessonsDetailsData.ContentShortID, out SApplicationContentLessonsData ladLessonsData))
                            {
                                // Indexed directly, so an entry for this ContentShortID is
                                // expected in mdicContentMainFile at this point.
                                SFilesGroupData sfgdFilesGroupMainFileData = mdicContentMainFile[ludcldUserContentLessonsDetailsData.ContentShortID];
                                foreach (KeyValuePair<SGuid, SUserLessonData> ligdUserLessonInfoData in ludcldUserContentLessonsDetailsData.Lessons)
                                {
                                    // A lesson is re-prepared only if the content still lists it
                                    // in LessonMainPageData and the user has details for it. For
                                    // example, a user lesson whose DetailsData is null is skipped
                                    // even when the content lists it.
                                    if (ladLessonsData.ContentMainData.LessonMainPageData.ContainsKey(ligdUserLessonInfoData.Key) && ligdUserLessonInfoData.Value.DetailsData != null)
                                    {
                                        // sadApplicationData is passed to the preparation, and the
                                        // lesson is then read from
                                        // sadApplicationData.ContentLessons rather than from the
                                        // in-memory ladLessonsData used in the check above.
                                        CContentLessonsLogic.ContentLessonsLessonContentPrepare(mclsStatistics, sfgdFilesGroupMainFileData, mdicFilesCache, sadApplicationData, ladLessonsData.ContentMainData.ContentShortID, mdicLocalFiles, mdicInstalledFiles, ligdUserLessonInfoData.Key.Value);
                                        SApplicationContentLessonsData ladContentLessonsData = sadApplicationData.ContentLessons[ludcldUserContentLessonsDetailsData.ContentShortID];
                                        SLesson llLessonData = ladContentLessonsData.Lessons[ligdUserLessonInfoData.Key];
                                        HashSet<SGuid> lstWordFormIDs;
                                        // A lesson without a DictionaryID takes its word forms
                                        // from the lesson itself. A lesson with one has that
                                        // dictionary prepared first, then takes its word forms
                                        // from ladContentLessonsData.Dictionaries under the same
                                        // ID.
                                        if (llLessonData.DictionaryID == null)
                                        {
                                            lstWordFormIDs = CCommon.OldDictionaryWordFormsGet(llLessonData);
                                        }
                                        else
                                        {
                                            // Загрузить и подготовить словарь.
                                            CContentLessonsLogic.ContentLessonsDictionaryDataPrepare(mclsOldSettingsLogic, mclsNewSettingsLogic, mclsStatistics, sfgdFilesGroupMainFileData, mdicFilesCache, sadApplicationData, ladLessonsData.ContentMainData.ContentShortID, mdicLocalFiles, mdicInstalledFiles, lstLocalExceptions, llLessonData.DictionaryID.Value);
                                            lstWordFormIDs = CCommon.NewDictionaryWordFormsGet(ladContentLessonsData.Dictionaries[llLessonData.DictionaryID]);
                                        }
                                        // Загрузить и подготовить урок.
                                        CContentLessonsLogic.ContentLessonsLessonDataPrepare(mclsOldSettingsLogic, mclsNewSettingsLogic, mclsStatistics, sfgdFilesGroupMainFileData, mdicFilesCache, sadApplicationData, ladLessonsData.ContentMainData.ContentShortID, mdicLocalFiles, mdicInstalledFiles, lstLocalExceptions, ligdUserLessonInfoData.Key.Value, lstWordFormIDs);
                                        // Заполнение пользовательских словарей, если необходимо.
                                        if (llLessonData.DictionaryID != null)
                                        {
                                            // Only lessons linked to a dictionary copy their data
                                            // into the user's dictionary for that ID. They use the
                                            // same word-form set that was passed to the lesson
                                            // preparation.
                                            LessonDataToDictionaryDataAdd(ladContentLessonsData, sadApplicationData.CurrentUser.ContentLessons[ludcldUserContentLessonsDetailsData.ContentShortID].Dictionaries[llLessonData.DictionaryID.Value], sadApplicationData.CurrentUser.ContentLessons[ludcldUserContentLessonsDetailsData.ContentShortID].Lessons[ligdUserLessonInfoData.Key], lstWordFormIDs);
                                        }
                                    }
                                }
                            }
                        }
                        // Исправление несоответствий между словарями и их данными о пользовательских данных.
                        foreach (SAppUserContentDictionaryData ludcdsDictionaryDetailsData in iApplicationData.CurrentUser.ContentDictionary.Values)
                        {
                            // Dictionary user data is repaired only when its content is still
                            // known in iApplicationData.ContentDictionary.
                            if (iApplicationData.ContentDictionary.TryGetValue(ludcdsDictionaryDetailsData.ContentShortID, out SApplicationContentDictionaryData dadDictionaryData))
                            {
                                // Looked up before the condition below, so a main file entry is
                                // expected for every matching content ID, even one the condition
                                // then skips.
                                SFilesGroupData sfgdFilesGroupMainFileData = mdicContentMainFile[ludcdsDictionaryDetailsData.ContentShortID];
                                // Requires user dictionary data, matching dictionary IDs and
                                // existing details. For example, user data for dictionary A under
                                // content whose main dictionary is B is not prepared.
                                if (ludcdsDictionaryDetailsData.DictionaryData != null && dadDictionaryData.ContentMainData.DictionaryMainData.ID == ludcdsDictionaryDetailsData.DictionaryData.DictionaryID && ludcdsDictionaryDetailsData.DictionaryData.DetailsData != null)
                                {
                                    _ = sadApplicationData.ContentDictionary[ludcdsDictionaryDetailsData.ContentShortID];
                                    // Загрузить и подготовить словарь.
                                    CContentDictionaryLogic.ContentDictionaryDataPrepare(mclsOldSettingsLogic, mclsNewSettingsLogic, mclsStatistics, sfgdFilesGroupMainFileData, mdicFilesCache, sadApplicationData, dadDictionaryData.ContentMainData.ContentShortID, mdicLocalFiles, mdicInstalledFiles, lstLocalExceptions, dadDictionaryData.ContentMainData.DictionaryMainData.ID.Value);
                                }
                            }
                        }
                    }
                    // Only the listed fields are copied from the reloaded settings.
                    iApplicationData.ApplicationCaption = sadApplicationData.ApplicationCaption;
                    iApplicationData.ChoiceButtonsMaxCount = sadApplicationData.ChoiceButtonsMaxCount;
                    iApplicationData.DeviceID = sadApplicationData.DeviceID;
                    iApplicationData.LocalSettingsVersion = sadApplicationData.LocalSettingsVersion;
                    // ContentLessons and ContentDictionary are taken whole from the reload, so the
                    // content prepared above into sadApplicationData becomes the in-memory
                    // content.
                    iApplicationData.ContentLessons = sadApplicationData.ContentLessons;
                    iApplicationData.ContentDictionary = sadApplicationData.ContentDictionary;
                    // CurrentUser is replaced before the HapticFeedback assignment below, so that
                    // setting comes from the reloaded user.
                    iApplicationData.CurrentUser = sadApplicationData.CurrentUser;
                    iApplicationData.LinkedUsers = sadApplicationData.LinkedUsers;
                    iApplicationData.DefaultUserID = sadApplicationData.DefaultUserID;
                }
                // Runs even when no reload happened, so each call reapplies the current user's
                // haptic setting.
                CApplication.HapticFeedback = iApplicationData.CurrentUser.HapticFeedback;
            }
            catch (Exception exp)
            {
                objException = CExceptionService.MethodExceptionCreate(objClass, exp);
            }
            finally
            {
                try
                {
                    objChildExceptions = CExceptionService.CompositeExceptionOpen();
                    try
                    {
                        // Errors from the refresh, the save, the reload and those preparation
                        // calls that receive lstLocalExceptions all share this list.
                        if (!mblnDisposeBeginning && lstLocalExceptions != null && lstLocalExceptions.Count > 0)
                        {
                            CCommon.FileSystemExceptionsSend(this, mclsStatistics, lstLocalExceptions, mclsDisposeEvent, ref mblnDisposeBeginning);
                        }
                    }
                    catch (Exception exp)
                    {
                        CExceptionService.CompositeExceptionElementAdd(objChildExceptions, exp);
                    }
                    try
                    {
                        mclsDisposeEvent.Set();
                    }
                    catch (Exception exp)
                    {
                        CExceptionService.CompositeExceptionElementAdd(objChildExceptions, exp);
                    }
                }
                catch (Exception exp)
                {
                    exception = exp;
                }
                // Uses ShowMessage, like the other public entry points, matching the value given
                // to BeforeBodyProcess.
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.ShowMessage, objClass, objException, objChildExceptions, exception, arrMethodParameters);
            }
        } 
    }
}
