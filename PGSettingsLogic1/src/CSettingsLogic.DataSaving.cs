/*
 * Persists and reloads the current user's application, lesson, exam and dictionary data on the
 * local device. Each public entry point follows the same path: reset mclsDisposeEvent, refresh
 * mdicLocalFiles, check the content's main data, save the local and roaming data, then hand the
 * specific item to CContentLessonsLogic or CContentDictionaryLogic. Every file-system failure
 * along the way goes into one list per call, and the finally block sends that list to the server
 * only when disposal has not begun, then sets the event again. InternalApplicationDataSave does a
 * full save of all content with a file map and exception list supplied by the caller.
 * ChildObjectsDispose raises mblnDisposeBeginning and waits on the same event before it disposes
 * the loaders and both settings-logic objects, so a save that is still running can finish its
 * reporting first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using GalroRio;
using AIPortableService2;
using PGUserDataDecl1;
using PGContentDecl1;
using PGContentDataDecl1;
using ElvaNix;
using PGFileDecl1;
using PGLocalizationConstManager1;
using PGUserDecl1;
using PGRatingDecl1;
using PGSpecialOfferDecl1;
using PGApplicationDecl1;
using PGPurchaseDecl1;
using PGMessageDecl1;
using GarviViaLogicDecl1;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using GarviViaLogic1;

namespace PGSettingsLogic1
{
    public partial class CSettingsLogic : IExceptionHandle, IDisposable, IChildObjectsDisposeMethod
    {
        #region " Methods "

        // Save Application Data 
        private void InternalApplicationDataSave(SApplicationData iApplicationData, Dictionary<string, SFileInfo> iLocalFiles, List<SFileSystemException> iFileSystemExceptions)
        {
            // The first four locals describe this call to CExceptionService: the sender, its
            // argument values, the declaring type and the method's signature text.
            IExceptionHandle lclsSender = this;
            // Name and value pairs that AfterBodyProcess receives, so a reported failure can carry
            // the arguments it was called with.
            object[,] lvarMethodParameters = new object[,] { { "iApplicationData", iApplicationData }, { "iLocalFiles", iLocalFiles }, { "iFileSystemExceptions", iFileSystemExceptions } };
            Type lclsType = typeof(CSettingsLogic);
            // The text is passed verbatim to BeforeBodyProcess as this method's identity; if the
            // signature changes, this string still shows the old one until it is edited by hand.
            const string lconMethodName = "InternalApplicationDataSave(GarviViaCommonLogicDecl1.SApplicationData, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.List<ElvaNix.SFileSystemException>)";

            #region " Declare and initialize local variables. "
            // Holds the raw exception from the body; it is handed to AfterBodyProcess rather than
            // rethrown here.
            Exception lclsException = null;

            // Not assigned anywhere in this method, so AfterBodyProcess always receives null for
            // it.
            CException lclsInnerCompositeException = null;
            #endregion
            #region " Declare and initialize composite exception. "
            // Filled through the ref argument of BeforeBodyProcess and later passed to
            // AfterBodyProcess.
            CException lclsCompositeException = null;
            #endregion

            // The steps run in a fixed order: local data, roaming data, lesson content, dictionary
            // content, then statistics and session. The first step that throws skips every later
            // step, so a failed lesson save also means no dictionary or session data is written.
            try
            {
                // This method is registered with the Public handling type, while the public entry
                // points below use Internal.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, lclsSender, lclsType, lconMethodName, ref lclsCompositeException);

                // Save the local data
                LocalApplicationDataSave(iApplicationData, iLocalFiles, iFileSystemExceptions);

                // Save the user roaming data
                UserRoamingDataSave(mclsStatistics, mclsNewSettingsLogic, iApplicationData.DeviceID, iApplicationData.CurrentUser, iLocalFiles);

                // save Content Lessons main data and User data
                foreach (SAppUserContentLessonsData lclsSAppUserContentLessonsData in iApplicationData.CurrentUser.ContentLessons.Values)
                {
                    // Receives the application-level lesson content that matches the user's entry,
                    // when one exists.
                    SApplicationContentLessonsData lclsSApplicationContentLessonsData;
                    // User lesson content with no matching application entry is skipped without
                    // any error. Inside the match, exams are saved only when the user has at least
                    // one, and a lesson or dictionary is saved only when its ID is also a key of
                    // the content's main data. A user lesson whose ID is missing from
                    // LessonMainPageData is therefore left unsaved.
                    if (iApplicationData.ContentLessons.TryGetValue(lclsSAppUserContentLessonsData.ContentShortID, out lclsSApplicationContentLessonsData))
                    {
                        // save the lesson Exams data
                        if (lclsSAppUserContentLessonsData.Exams.Count > 0)
                            CContentLessonsLogic.ContentLessonsExamsDataSave(mclsNewSettingsLogic, iApplicationData, lclsSAppUserContentLessonsData.ContentShortID, iLocalFiles, iFileSystemExceptions);

                        // save the Lessons data 
                        foreach (SUserLessonData lclsUserLessonData in lclsSAppUserContentLessonsData.Lessons.Values)
                            if (lclsSApplicationContentLessonsData.ContentMainData.LessonMainPageData.ContainsKey(new SGuid(lclsUserLessonData.LessonID)))
                                CContentLessonsLogic.ContentLessonsLessonDataSave(mclsNewSettingsLogic, iApplicationData, lclsSAppUserContentLessonsData.ContentShortID, lclsUserLessonData.LessonID, iLocalFiles, iFileSystemExceptions);

                        // save the Lessons Dictionaries main and user data 
                        foreach (SUserDictionaryData lclsUserDictionaryData in lclsSAppUserContentLessonsData.Dictionaries.Values)
                            if (lclsSApplicationContentLessonsData.Dictionaries.ContainsKey(new SGuid(lclsUserDictionaryData.DictionaryID)))
                                CContentLessonsLogic.ContentLessonsDictionaryDataSave(mclsNewSettingsLogic, iApplicationData, lclsSAppUserContentLessonsData.ContentShortID, lclsUserDictionaryData.DictionaryID, iLocalFiles, iFileSystemExceptions);
                    }
                }

                // save Content Dictionaries main data and User data
                foreach (SAppUserContentDictionaryData lclsSAppUserContentDictionaryData in iApplicationData.CurrentUser.ContentDictionary.Values)
                {
                    // Receives the application-level dictionary content that matches the user's
                    // ContentShortID.
                    SApplicationContentDictionaryData lclsSApplicationContentDictionaryData;
                    // Three conditions must all hold before a save: the content exists at
                    // application level, the user's DictionaryData is not null, and its
                    // DictionaryID equals the main data's dictionary ID. For example, a user entry
                    // whose DictionaryData is null, or whose ID differs from
                    // DictionaryMainData.ID, is skipped.
                    if (iApplicationData.ContentDictionary.TryGetValue(lclsSAppUserContentDictionaryData.ContentShortID, out lclsSApplicationContentDictionaryData))
                        if (lclsSAppUserContentDictionaryData.DictionaryData != null)
                            if (lclsSApplicationContentDictionaryData.ContentMainData.DictionaryMainData.ID == lclsSAppUserContentDictionaryData.DictionaryData.DictionaryID)
                                // save the Content Dictionary data to the local device
                                CContentDictionaryLogic.ContentDictionaryDataSave(mclsNewSettingsLogic, iApplicationData, lclsSAppUserContentDictionaryData.ContentShortID, iLocalFiles, iFileSystemExceptions);
                }

                // prepare the statistics
                CCommon.StatisticsPrepare(mclsStatistics, false);

                // Save the session and user statistics data to the local device
                mclsNewSettingsLogic.UserSessionDataSave(mclsStatistics, iLocalFiles, iApplicationData.DeviceID, iApplicationData.CurrentUser.ID, mclsStatistics.SessionID);
            }
            catch (Exception ex)
            {
                // Only stored here, so control always reaches AfterBodyProcess below.
                lclsException = ex;
            }

            // Called outside the try, so it runs after success and after failure alike and decides
            // what to do with lclsException.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, lclsSender, lclsException, lclsCompositeException, lvarMethodParameters, lclsInnerCompositeException);
        }

        // Save Content Lessons Exams data and User data to the local device
        public void ContentLessonsExamsDataSave(SApplicationData iApplicationData, string iContentShortID)
        {
            // Unlike InternalApplicationDataSave, this entry point refreshes and uses the class's
            // own mdicLocalFiles and builds its own exception list instead of taking them from the
            // caller.
            IExceptionHandle lclsSender = this;
            object[,] lvarMethodParameters = new object[,] { { "iApplicationData", iApplicationData }, { "iContentShortID", iContentShortID } };
            Type lclsType = typeof(CSettingsLogic);
            const string lconMethodName = "ContentLessonsExamsDataSave(GarviViaCommonLogicDecl1.SApplicationData, System.String)";

            #region " Declare and initialize local variables. "
            // Typed CException because the catch wraps the raw exception through
            // MethodExceptionCreate before storing it.
            CException lclsException = null;

            // Catches a failure inside the finally block itself so that AfterFinalizerProcess
            // still runs.
            Exception lclsFinalizerException = null;

            // Stays null if BeforeBodyProcess or Reset throws first, and the null check in finally
            // then skips the send.
            List<SFileSystemException> lclsFileSystemExceptions = null;
            #endregion
            #region " Declare and initialize composite exception. "
            CException lclsCompositeException = null;
            #endregion

            try
            {
                // Reset here pairs with Set in finally. Between them, ChildObjectsDispose's
                // WaitOne blocks until this call finishes or the timeout passes.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Internal, lclsSender, lclsType, lconMethodName, ref lclsCompositeException);

                // set file system local objects
                mclsDisposeEvent.Reset();
                // A new list for each call, shared by every later step so that all file-system
                // failures of this save are reported together.
                lclsFileSystemExceptions = new List<SFileSystemException>();

                // refresh the local File Information from local files collection
                LocalFilesRefresh(lclsFileSystemExceptions);

                // The content's main data is checked before anything is saved, so the exam save
                // below works on the refreshed main data.
                ContentLessonsCheck(iApplicationData, iContentShortID);

                // Save the local data
                LocalApplicationDataSave(iApplicationData, mdicLocalFiles, lclsFileSystemExceptions);

                // Save the user roaming data
                UserRoamingDataSave(mclsStatistics, mclsNewSettingsLogic, iApplicationData.DeviceID, iApplicationData.CurrentUser, mdicLocalFiles);

                // save the Content Lesson data 
                CContentLessonsLogic.ContentLessonsExamsDataSave(mclsNewSettingsLogic, iApplicationData, iContentShortID, mdicLocalFiles, lclsFileSystemExceptions);
            }
            catch (Exception ex)
            {
                // Wraps the exception with this object as sender; the wrapped form goes to
                // AfterFinalizerProcess.
                lclsException = CExceptionService.MethodExceptionCreate(lclsSender, ex);
            }
            finally
            {
                try
                {
                    // Reassigns the variable that BeforeBodyProcess filled, so only failures from
                    // this finally block are collected in it.
                    lclsCompositeException = CExceptionService.CompositeExceptionOpen();
                    try
                    {
                        // The send is skipped when disposal has begun, when the list was never
                        // created, or when it is empty. mblnDisposeBeginning goes by ref, so the
                        // sender can read and change the flag during the send.
                        if ((!mblnDisposeBeginning) && (lclsFileSystemExceptions != null) && (lclsFileSystemExceptions.Count > 0))
                            // Send Error file system information to the Cloud Server
                            CCommon.FileSystemExceptionsSend(this, mclsStatistics, lclsFileSystemExceptions, mclsDisposeEvent, ref mblnDisposeBeginning);
                    }
                    catch (Exception ex)
                    {
                        // A failed send is only recorded, so the Set below still runs.
                        CExceptionService.CompositeExceptionElementAdd(lclsCompositeException, ex);
                    }

                    try
                    {
                        // Releases a waiting ChildObjectsDispose. It has its own try so that a
                        // failure in the send cannot leave the event unset.
                        mclsDisposeEvent.Set();
                    }
                    catch (Exception ex)
                    {
                        CExceptionService.CompositeExceptionElementAdd(lclsCompositeException, ex);
                    }
                }
                catch (Exception ex)
                {
                    // Kept apart from the body's exception; both reach AfterFinalizerProcess.
                    lclsFinalizerException = ex;
                }

                // Receives the body exception, the finalizer's composite and the finalizer
                // exception at once, and it runs on every path out of the method.
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.Internal, lclsSender, lclsException, lclsCompositeException, lclsFinalizerException, lvarMethodParameters);
            }
        }

        // Get Current Session ID 
        public Guid CurrentSessionIDGet()
        {
            // Reads the session ID of the shared statistics object under the same exception
            // handling as the other members.
            IExceptionHandle lclsSender = this;
            // The method has no parameters, so there is nothing to report with a failure.
            object[,] lvarMethodParameters = null;
            Type lclsType = typeof(CSettingsLogic);
            const string lconMethodName = "CurrentSessionIDGet()";

            #region " Declare and initialize method return. "
            // Stays at the default from this declaration if reading mclsStatistics.SessionID
            // throws, for example when mclsStatistics is null.
            Guid clsUserDataLoad = new Guid();
            #endregion
            #region " Declare and initialize local variables. "
            Exception lclsException = null;

            CException lclsInnerCompositeException = null;
            #endregion
            #region " Declare and initialize composite exception. "
            CException lclsCompositeException = null;
            #endregion

            try
            {
                // Registered as Internal, as the other public entry points are.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Internal, lclsSender, lclsType, lconMethodName, ref lclsCompositeException);

                // Get the current session ID
                clsUserDataLoad = mclsStatistics.SessionID;
            }
            catch (Exception ex)
            {
                // Stored for AfterBodyProcess instead of being rethrown.
                lclsException = ex;
            }

            // Runs whether or not the read failed.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Internal, lclsSender, lclsException, lclsCompositeException, lvarMethodParameters, lclsInnerCompositeException);

            // Reached only if AfterBodyProcess returns; after a failure that value is still the
            // default set at the declaration.
            return clsUserDataLoad;
        }

        // Session Data Save to Files 
        public void SessionDataSave(SApplicationData iApplicationData)
        {
            // Saves only the session and statistics data. It performs no content check, local
            // application save or roaming save.
            IExceptionHandle lclsSender = this;
            object[,] lvarMethodParameters = new object[,] { { "iApplicationData", iApplicationData } };
            Type lclsType = typeof(CSettingsLogic);
            // Signature text passed to BeforeBodyProcess; it must be edited if the parameter list
            // changes.
            const string lconMethodName = "SessionDataSave(GarviViaCommonLogicDecl1.SApplicationData)";

            #region " Declare and initialize local variables. "
            CException lclsException = null;

            Exception lclsFinalizerException = null;

            // Null until the try creates it, so a failure before that point means no send in
            // finally.
            List<SFileSystemException> lclsFileSystemExceptions = null;
            #endregion
            #region " Declare and initialize composite exception. "
            CException lclsCompositeException = null;
            #endregion

            try
            {
                // The Internal handling type matches the sibling save methods.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Internal, lclsSender, lclsType, lconMethodName, ref lclsCompositeException);

                // set file system local objects
                mclsDisposeEvent.Reset();
                // Collects file-system failures from LocalFilesRefresh and the session save for a
                // single report.
                lclsFileSystemExceptions = new List<SFileSystemException>();

                // refresh the local File Information from local files collection
                LocalFilesRefresh(lclsFileSystemExceptions);

                // prepare the statistics
                CCommon.StatisticsPrepare(mclsStatistics, false);

                // Save the session and user statistics data to the local device
                mclsNewSettingsLogic.UserSessionDataSave(mclsStatistics, mdicLocalFiles, mclsStatistics.CurrentDeviceID, iApplicationData.CurrentUser.ID, mclsStatistics.SessionID);
            }
            catch (Exception ex)
            {
                // Wrapped with this object as sender before it is handed to AfterFinalizerProcess.
                lclsException = CExceptionService.MethodExceptionCreate(lclsSender, ex);
            }
            finally
            {
                try
                {
                    // Starts a separate composite for failures raised by the cleanup steps below.
                    lclsCompositeException = CExceptionService.CompositeExceptionOpen();
                    try
                    {
                        // The same three guards as the other entry points: no send once disposal
                        // has begun, or when nothing failed.
                        if ((!mblnDisposeBeginning) && (lclsFileSystemExceptions != null) && (lclsFileSystemExceptions.Count > 0))
                            // Send Error file system information to the Cloud Server
                            CCommon.FileSystemExceptionsSend(this, mclsStatistics, lclsFileSystemExceptions, mclsDisposeEvent, ref mblnDisposeBeginning);
                    }
                    catch (Exception ex)
                    {
                        // Recording instead of rethrowing keeps the Set below reachable.
                        CExceptionService.CompositeExceptionElementAdd(lclsCompositeException, ex);
                    }

                    try
                    {
                        // Must run on every path; otherwise ChildObjectsDispose waits the full
                        // timeout for this call.
                        mclsDisposeEvent.Set();
                    }
                    catch (Exception ex)
                    {
                        CExceptionService.CompositeExceptionElementAdd(lclsCompositeException, ex);
                    }
                }
                catch (Exception ex)
                {
                    // A failure in opening the composite lands here.
                    lclsFinalizerException = ex;
                }

                // Reports the outcome of both the body and the cleanup.
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.Internal, lclsSender, lclsException, lclsCompositeException, lclsFinalizerException, lvarMethodParameters);
            }
        }

        // Load Content Lessons Exam data and User data from the local device files
        public void ContentLessonsExamsDataLoad(SApplicationData iApplicationData, string iContentShortID)
        {
            // Loads one content's exam data into iApplicationData, reading from the old and new
            // settings logic, the files cache, and the local and installed file maps.
            IExceptionHandle lclsSender = this;
            // Argument pairs reported with any failure.
            object[,] lvarMethodParameters = new object[,] { { "iApplicationData", iApplicationData }, { "iContentShortID", iContentShortID } };
            Type lclsType = typeof(CSettingsLogic);
            const string lconMethodName = "ContentLessonsExamsDataLoad(GarviViaCommonLogicDecl1.SApplicationData, System.String)";

            #region " Declare and initialize local variables. "
            // Holds the wrapped body exception.
            CException lclsException = null;

            Exception lclsFinalizerException = null;

            // Remains null if the body fails before it is created.
            List<SFileSystemException> lclsFileSystemExceptions = null;
            #endregion
            #region " Declare and initialize composite exception. "
            CException lclsCompositeException = null;
            #endregion

            try
            {
                // The Reset that follows blocks disposal from completing until the finally block
                // sets the event.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Internal, lclsSender, lclsType, lconMethodName, ref lclsCompositeException);

                // set file system local objects
                mclsDisposeEvent.Reset();
                // Shared by the refresh, the check and the loader, so every file-system failure of
                // this load is sent in one batch.
                lclsFileSystemExceptions = new List<SFileSystemException>();

                // refresh the local File Information from local files collection
                LocalFilesRefresh(lclsFileSystemExceptions);

                // check and refresh main data for the current Content
                ContentLessonsCheck(iApplicationData, iContentShortID);

                // Load the Content Lesson data from local files
                CContentLessonsLogic.ContentLessonsExamsDataLoad(mclsOldSettingsLogic, mclsNewSettingsLogic, mclsStatistics, mdicContentMainFile[iContentShortID], mdicFilesCache, iApplicationData, iContentShortID, mdicLocalFiles, mdicInstalledFiles, lclsFileSystemExceptions);
            }
            catch (Exception ex)
            {
                // A ContentShortID that is not a key of mdicContentMainFile makes the indexer in
                // the load call throw KeyNotFoundException; it is caught and wrapped here.
                lclsException = CExceptionService.MethodExceptionCreate(lclsSender, ex);
            }
            finally
            {
                try
                {
                    // Collects failures from the send and the Set.
                    lclsCompositeException = CExceptionService.CompositeExceptionOpen();
                    try
                    {
                        // No report is sent during disposal or when the list is null or empty.
                        if ((!mblnDisposeBeginning) && (lclsFileSystemExceptions != null) && (lclsFileSystemExceptions.Count > 0))
                            // Send Error file system information to the Cloud Server
                            CCommon.FileSystemExceptionsSend(this, mclsStatistics, lclsFileSystemExceptions, mclsDisposeEvent, ref mblnDisposeBeginning);
                    }
                    catch (Exception ex)
                    {
                        // Kept in the composite so that the event is still set below.
                        CExceptionService.CompositeExceptionElementAdd(lclsCompositeException, ex);
                    }

                    try
                    {
                        // Paired with the Reset in the body.
                        mclsDisposeEvent.Set();
                    }
                    catch (Exception ex)
                    {
                        CExceptionService.CompositeExceptionElementAdd(lclsCompositeException, ex);
                    }
                }
                catch (Exception ex)
                {
                    // Only failures that escape the inner try blocks reach here.
                    lclsFinalizerException = ex;
                }

                // Always runs at the end of the finally block.
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.Internal, lclsSender, lclsException, lclsCompositeException, lclsFinalizerException, lvarMethodParameters);
            }
        }

        // Save Content Lessons Lesson data and User data to the local device
        public void ContentLessonsLessonDataSave(SApplicationData iApplicationData, string iContentShortID, Guid iLessonID)
        {
            IExceptionHandle lclsSender = this;
            // Unlike the full save, the given iLessonID is passed straight on without checking
            // LessonMainPageData, so any ID check is left to CContentLessonsLogic.
            object[,] lvarMethodParameters = new object[,] { { "iApplicationData", iApplicationData }, { "iContentShortID", iContentShortID }, { "iLessonID", iLessonID } };
            Type lclsType = typeof(CSettingsLogic);
            const string lconMethodName = "ContentLessonsLessonDataSave(GarviViaCommonLogicDecl1.SApplicationData, System.String, System.Guid)";

            #region " Declare and initialize local variables. "
            // The wrapped body exception.
            CException lclsException = null;

            Exception lclsFinalizerException = null;

            // Null until the try creates it.
            List<SFileSystemException> lclsFileSystemExceptions = null;
            #endregion
            #region " Declare and initialize composite exception. "
            CException lclsCompositeException = null;
            #endregion

            try
            {
                // Registered as Internal.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Internal, lclsSender, lclsType, lconMethodName, ref lclsCompositeException);

                // set file system local objects
                mclsDisposeEvent.Reset();
                // Passed to the local save and the lesson save, so their failures are reported
                // together.
                lclsFileSystemExceptions = new List<SFileSystemException>();

                // refresh the local File Information from local files collection
                LocalFilesRefresh(lclsFileSystemExceptions);

                // check and refresh main data for the current Content
                ContentLessonsCheck(iApplicationData, iContentShortID);

                // Save the local data
                LocalApplicationDataSave(iApplicationData, mdicLocalFiles, lclsFileSystemExceptions);

                // Save the user roaming data
                UserRoamingDataSave(mclsStatistics, mclsNewSettingsLogic, iApplicationData.DeviceID, iApplicationData.CurrentUser, mdicLocalFiles);

                // save the Content Lesson data 
                CContentLessonsLogic.ContentLessonsLessonDataSave(mclsNewSettingsLogic, iApplicationData, iContentShortID, iLessonID, mdicLocalFiles, lclsFileSystemExceptions);
            }
            catch (Exception ex)
            {
                // Wraps the body failure with this object as sender.
                lclsException = CExceptionService.MethodExceptionCreate(lclsSender, ex);
            }
            finally
            {
                try
                {
                    // Fresh composite for the cleanup phase.
                    lclsCompositeException = CExceptionService.CompositeExceptionOpen();
                    try
                    {
                        // Sends only when disposal has not started and at least one failure was
                        // collected.
                        if ((!mblnDisposeBeginning) && (lclsFileSystemExceptions != null) && (lclsFileSystemExceptions.Count > 0))
                            // Send Error file system information to the Cloud Server
                            CCommon.FileSystemExceptionsSend(this, mclsStatistics, lclsFileSystemExceptions, mclsDisposeEvent, ref mblnDisposeBeginning);
                    }
                    catch (Exception ex)
                    {
                        // Send failures are recorded so the event is still set.
                        CExceptionService.CompositeExceptionElementAdd(lclsCompositeException, ex);
                    }

                    try
                    {
                        // Lets a pending ChildObjectsDispose continue.
                        mclsDisposeEvent.Set();
                    }
                    catch (Exception ex)
                    {
                        CExceptionService.CompositeExceptionElementAdd(lclsCompositeException, ex);
                    }
                }
                catch (Exception ex)
                {
                    // Holds a failure from opening the composite.
                    lclsFinalizerException = ex;
                }

                // Final report for body and cleanup.
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.Internal, lclsSender, lclsException, lclsCompositeException, lclsFinalizerException, lvarMethodParameters);
            }
        }

        // Save Content Lessons Dictionary data and User data to the local device
        public void ContentLessonsDictionaryDataSave(SApplicationData iApplicationData, string iContentShortID, Guid iDictionaryID)
        {
            IExceptionHandle lclsSender = this;
            // As with the lesson save, iDictionaryID is passed on without the
            // Dictionaries.ContainsKey check that the full save applies.
            object[,] lvarMethodParameters = new object[,] { { "iApplicationData", iApplicationData }, { "iContentShortID", iContentShortID }, { "iDictionaryID", iDictionaryID } };
            Type lclsType = typeof(CSettingsLogic);
            const string lconMethodName = "ContentLessonsDictionaryDataSave(GarviViaCommonLogicDecl1.SApplicationData, System.String, System.Guid)";

            #region " Declare and initialize local variables. "
            // The wrapped body exception.
            CException lclsException = null;

            Exception lclsFinalizerException = null;

            // Null until created, which stops the finally block from sending anything.
            List<SFileSystemException> lclsFileSystemExceptions = null;
            #endregion
            #region " Declare and initialize composite exception. "
            CException lclsCompositeException = null;
            #endregion

            try
            {
                // Internal handling type, as in the sibling methods.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Internal, lclsSender, lclsType, lconMethodName, ref lclsCompositeException);

                // set file system local objects
                mclsDisposeEvent.Reset();
                // One list for this whole call's file-system failures.
                lclsFileSystemExceptions = new List<SFileSystemException>();

                // refresh the local File Information from local files collection
                LocalFilesRefresh(lclsFileSystemExceptions);

                // check and refresh main data for the current Content
                ContentLessonsCheck(iApplicationData, iContentShortID);

                // Save the local data
                LocalApplicationDataSave(iApplicationData, mdicLocalFiles, lclsFileSystemExceptions);

                // Save the user roaming data
                UserRoamingDataSave(mclsStatistics, mclsNewSettingsLogic, iApplicationData.DeviceID, iApplicationData.CurrentUser, mdicLocalFiles);

                // save the Content Lesson data 
                CContentLessonsLogic.ContentLessonsDictionaryDataSave(mclsNewSettingsLogic, iApplicationData, iContentShortID, iDictionaryID, mdicLocalFiles, lclsFileSystemExceptions);
            }
            catch (Exception ex)
            {
                // Wrapped with this object as sender.
                lclsException = CExceptionService.MethodExceptionCreate(lclsSender, ex);
            }
            finally
            {
                try
                {
                    // Separate composite for the cleanup steps.
                    lclsCompositeException = CExceptionService.CompositeExceptionOpen();
                    try
                    {
                        // The same guards on disposal and an empty list.
                        if ((!mblnDisposeBeginning) && (lclsFileSystemExceptions != null) && (lclsFileSystemExceptions.Count > 0))
                            // Send Error file system information to the Cloud Server
                            CCommon.FileSystemExceptionsSend(this, mclsStatistics, lclsFileSystemExceptions, mclsDisposeEvent, ref mblnDisposeBeginning);
                    }
                    catch (Exception ex)
                    {
                        // Recorded so that the Set still runs.
                        CExceptionService.CompositeExceptionElementAdd(lclsCompositeException, ex);
                    }

                    try
                    {
                        // Paired with the Reset at the start of the body.
                        mclsDisposeEvent.Set();
                    }
                    catch (Exception ex)
                    {
                        // A failed Set is recorded as well.
                        CExceptionService.CompositeExceptionElementAdd(lclsCompositeException, ex);
                    }
                }
                catch (Exception ex)
                {
                    // Failures outside the inner try blocks.
                    lclsFinalizerException = ex;
                }

                // Runs on every exit from the method.
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.Internal, lclsSender, lclsException, lclsCompositeException, lclsFinalizerException, lvarMethodParameters);
            }
        }

        // Save Content Dictionary data and User data to the local device
        public void ContentDictionaryDataSave(SApplicationData iApplicationData, string iContentShortID)
        {
            // Uses ContentDictionaryCheck rather than ContentLessonsCheck. It does not apply the
            // DictionaryData null and ID-match checks of the full save.
            IExceptionHandle lclsSender = this;
            object[,] lvarMethodParameters = new object[,] { { "iApplicationData", iApplicationData }, { "iContentShortID", iContentShortID } };
            Type lclsType = typeof(CSettingsLogic);
            const string lconMethodName = "ContentDictionaryDataSave(GarviViaCommonLogicDecl1.SApplicationData, System.String)";

            #region " Declare and initialize local variables. "
            // The wrapped body exception.
            CException lclsException = null;

            Exception lclsFinalizerException = null;

            // Null until created inside the try.
            List<SFileSystemException> lclsFileSystemExceptions = null;
            #endregion
            #region " Declare and initialize composite exception. "
            CException lclsCompositeException = null;
            #endregion

            try
            {
                // Internal handling type.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Internal, lclsSender, lclsType, lconMethodName, ref lclsCompositeException);

                // set file system local objects
                mclsDisposeEvent.Reset();
                // Collects failures from the refresh, the check and both saves.
                lclsFileSystemExceptions = new List<SFileSystemException>();

                // refresh the local File Information from local files collection
                LocalFilesRefresh(lclsFileSystemExceptions);

                // check and refresh main data for the current Content
                ContentDictionaryCheck(iApplicationData, iContentShortID);

                // Save the local data
                LocalApplicationDataSave(iApplicationData, mdicLocalFiles, lclsFileSystemExceptions);

                // Save the user roaming data
                UserRoamingDataSave(mclsStatistics, mclsNewSettingsLogic, iApplicationData.DeviceID, iApplicationData.CurrentUser, mdicLocalFiles);

                // save the Content Dictionary data 
                CContentDictionaryLogic.ContentDictionaryDataSave(mclsNewSettingsLogic, iApplicationData, iContentShortID, mdicLocalFiles, lclsFileSystemExceptions);
            }
            catch (Exception ex)
            {
                // Wraps the body failure.
                lclsException = CExceptionService.MethodExceptionCreate(lclsSender, ex);
            }
            finally
            {
                try
                {
                    // Composite for the cleanup phase.
                    lclsCompositeException = CExceptionService.CompositeExceptionOpen();
                    try
                    {
                        // Skips the report during disposal or when there is nothing to send.
                        if ((!mblnDisposeBeginning) && (lclsFileSystemExceptions != null) && (lclsFileSystemExceptions.Count > 0))
                            // Send Error file system information to the Cloud Server
                            CCommon.FileSystemExceptionsSend(this, mclsStatistics, lclsFileSystemExceptions, mclsDisposeEvent, ref mblnDisposeBeginning);
                    }
                    catch (Exception ex)
                    {
                        // Recorded so that the event is still set.
                        CExceptionService.CompositeExceptionElementAdd(lclsCompositeException, ex);
                    }

                    try
                    {
                        // Releases any waiting ChildObjectsDispose.
                        mclsDisposeEvent.Set();
                    }
                    catch (Exception ex)
                    {
                        // A failed Set is recorded.
                        CExceptionService.CompositeExceptionElementAdd(lclsCompositeException, ex);
                    }
                }
                catch (Exception ex)
                {
                    // Holds a failure from outside the inner try blocks.
                    lclsFinalizerException = ex;
                }

                // Reports both the body and the cleanup.
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.Internal, lclsSender, lclsException, lclsCompositeException, lclsFinalizerException, lvarMethodParameters);
            }
        }

        // Free managed resources
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            // Tears down the child objects after in-flight saves have had a chance to finish their
            // reporting.
            IExceptionHandle lclsSender = this;
            object[,] lvarMethodParameters = null;
            Type lclsType = typeof(CSettingsLogic);
            // The explicit interface name is part of the identity text.
            const string lconMethodName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";

            #region " Declare and initialize local variables. "
            // The raw failure, passed to AfterBodyProcess.
            Exception lclsException = null;

            // Never assigned here, so AfterBodyProcess always receives null for it.
            CException lclsInnerCompositeException = null;
            #endregion
            #region " Declare and initialize composite exception. "
            // Filled by BeforeBodyProcess through ref.
            CException lclsCompositeException = null;
            #endregion

            // Waiting comes first, then disposal of the loaders and both settings objects in that
            // order; a throw during disposal skips the rest.
            try
            {
                // Uses the Finalizer handling type, unlike the save methods.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Finalizer, lclsSender, lclsType, lconMethodName, ref lclsCompositeException);

                // set the disposing flag 
                try
                {
                    // Setting the flag before waiting makes any save whose finally block checks it
                    // afterwards skip its send. The WaitOne result is not checked, so disposal
                    // goes on once ServerRequestTimeout passes even if a save still holds the
                    // event reset.
                    mblnDisposeBeginning = true;

                    // Waits when the file systems events will finished 
                    mclsDisposeEvent.WaitOne(CPolyglotConst.ServerRequestTimeout);
                }
                catch (Exception ex)
                {
                    // A failure while waiting is recorded, and disposal still proceeds.
                    CExceptionService.CompositeExceptionElementAdd(lclsCompositeException, ex);
                }

                // Free the Content Data Loaders
                if (mdicDataLoaders != null)
                    foreach (SContentLoadInfo lclsContentLoadInfo in mdicDataLoaders.Values)
                        CExceptionService.ObjectDispose(lclsContentLoadInfo.DataLoader, true);
                // Cleared after every loader in Values has been disposed, so a second call finds
                // null and skips the loop.
                mdicDataLoaders = null;

                // Free the COldSettingsLogic object
                CExceptionService.ObjectDispose(mclsOldSettingsLogic, true);
                // Cleared after disposal, so a second call passes null to ObjectDispose.
                mclsOldSettingsLogic = null;

                // Free the CNewSettingsLogic object
                CExceptionService.ObjectDispose(mclsNewSettingsLogic, true);
                // Same clearing for the new settings logic, which the save methods above use.
                mclsNewSettingsLogic = null;
            }
            catch (Exception ex)
            {
                // A throw from any disposal step stops the later steps and is stored here.
                lclsException = ex;
            }

            // Runs whether or not the disposal steps failed.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Finalizer, lclsSender, lclsException, lclsCompositeException, lvarMethodParameters, lclsInnerCompositeException);
        }
        #endregion
    }
}
