/*
 * Keeps a program's settings, session statistics and learning progress as versioned files, mostly
 * in StorageTypesEnum.Безопасное storage, and reads them back. Callers first turn a storage
 * listing into a name-keyed map of parsed SFileInfo entries with the static AllFilesGet, then pass
 * that map to the instance loaders and savers. Loaders group entries by logical type and identity,
 * try versions newest first and keep the first readable one. Save methods write the next version
 * or next numbered file and delete older versions only after a successful write. Loads record
 * DeviceID and Version in the shared SApplicationStatistics under a lock, and each method hands
 * caught exceptions to CExceptionService.AfterBodyProcess.
 */
using System;
using System.Collections.Generic;

using GalroRio;
using AIPortableService2;
using PGApplicationDecl1;
using PGContentDataDecl1;
using PGFileDecl1;
using PGMessageDecl1;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using GarviViaLogic1;
using GarviViaLogicDecl1;
using ElvaNix;
using PGPurchaseDecl1;
using PGRatingDecl1;
using PGSpecialOfferDecl1;
using PGUserDataDecl1;
using PGUserDecl1;

namespace PGSettingsLogic1
{
    /// <summary>
    /// The class implements IExceptionHandle so that CExceptionService, which receives this
    /// instance in every instance-level BeforeBodyProcess and AfterBodyProcess call, can raise the
    /// OnErrorOccurred event and read or change its handlers. Dispose and the finalizer both hand
    /// the instance back to the same service, so setup and teardown of error handling stay in one
    /// place.
    /// </summary>
    class CNewSettingsLogic : IExceptionHandle, IDisposable
    {
        /// <summary>
        /// This is the backing field for IsInitialized. Nothing in this class sets it, so it stays
        /// false, and Dispose does nothing, until outside code sets the property to true.
        /// </summary>
        private bool mblnIsInitialized;

        /// <summary>
        /// The property is public and writable in both directions. Setting it back to false after
        /// initialization makes a later Dispose skip CExceptionService.DisposeProcess.
        /// </summary>
        public bool IsInitialized
        {
            get { return mblnIsInitialized; }
            set { mblnIsInitialized = value; }
        }

        /// <summary>
        /// Inside this class the event is raised only through
        /// IExceptionHandle.OnErrorOccuredInvoke. Handlers receive this instance as sender and the
        /// CException being reported.
        /// </summary>
        public event OnErrorOccurredDelegate OnErrorOccurred;

        void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
        {
            // This throws if no handler is subscribed.
            this.OnErrorOccurred(this, iException);
        }

        /// <summary>
        /// The method returns the current invocation list. That list is null while no handler is
        /// subscribed, so a caller must check it before invoking.
        /// </summary>
        OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet()
        {
            return this.OnErrorOccurred;
        }

        /// <summary>
        /// The handler is added to the event. Subscribing the same handler twice makes it run twice
        /// per error, as with any C# event.
        /// </summary>
        void IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
        {
            this.OnErrorOccurred += iOnErrorOccurredHandler;
        }

        /// <summary>
        /// One occurrence of the handler is removed. Removing a handler that was never added leaves
        /// the list unchanged.
        /// </summary>
        void IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
        {
            this.OnErrorOccurred -= iOnErrorOccurredHandler;
        }

        /// <summary>
        /// Nothing here records that disposal already happened, so each further call to Dispose
        /// repeats DisposeProcess while IsInitialized is still true.
        /// </summary>
        public void Dispose()
        {
            // Disposal is handed to the exception service only after initialization, which the
            // IsInitialized setter marks.
            if (this.mblnIsInitialized)
            {
                CExceptionService.DisposeProcess(this, null);
            }
        }

        /// <summary>
        /// The finalizer runs when the collector finalizes the object. Unlike Dispose, it calls the
        /// service whatever IsInitialized holds.
        /// </summary>
        ~CNewSettingsLogic()
        {
            CExceptionService.DestructorProcess(this);
        }
        
        /// <summary>
        /// This is the maximum number of answers per roaming data file. A save that exceeds it
        /// spills into the next numbered file.
        /// </summary>
        const long FILE_ANSWERS_MAXCOUNT = 50l;        
        /// <summary>
        /// These are the shared file statistics. Every load updates them under a lock on this
        /// object.
        /// </summary>
        SApplicationStatistics mclsStatistics;

        /// <summary>
        /// The same SApplicationStatistics instance later serves as the lock object and as the
        /// statistics target for every instance load. A null argument is stored as is. The first
        /// lock on it then throws ArgumentNullException, and that method's catch records the error.
        /// </summary>
        public CNewSettingsLogic(SApplicationStatistics iStatistics)
        {
            // These are name/value pairs of the arguments, handed to AfterBodyProcess so that a
            // reported error carries the call's inputs. lclsTraceException is filled by
            // BeforeBodyProcess and passed back the same way.
            Object[,] lclsMethodParameters = { { "iStatistics", iStatistics } }; Exception lclsInternalException = null; CException lclsTraceException = null;
            try
            {
                // The call sits inside the try, so a failure in the service's own entry step is
                // captured like any body error. The signature string identifies this constructor
                // in whatever the service records.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, this, typeof(CNewSettingsLogic), "CNewSettingsLogic(GarviViaCommonLogicDecl1.SApplicationStatistics)", out lclsTraceException);
                this.mclsStatistics = iStatistics;
            }
            catch (Exception lobjException)
            {
                lclsInternalException = lobjException;
            }
            // Errors raised while storing the statistics are passed here rather than thrown from
            // the constructor.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, this, lclsInternalException, lclsTraceException, lclsMethodParameters, null);
        }
        
        /// <summary>
        /// The newest readable local application data is loaded.
        /// </summary>
        public SLocalApplicationData2 LocalApplicationData2Get(Dictionary<string, SFileInfo> iLocalFiles, List<SFileSystemException> iFileSystemExceptions)
        {
            // The same shape repeats in every method: the arguments are captured for error
            // reports, the result defaults to null, and a try surrounds the body.
            Object[,] lclsMethodParameters = { { "iLocalFiles", iLocalFiles }, { "iFileSystemExceptions", iFileSystemExceptions } }; Exception lclsInternalException = null; CException lclsTraceException = null;
            // The result stays null unless some version loads, so callers must treat null as "no
            // usable local data", not as an error signal alone.
            SLocalApplicationData2 lclsResult = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, this, typeof(CNewSettingsLogic), "LocalApplicationData2Get(System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.List<ElvaNix.SFileSystemException>)", out lclsTraceException);

                // Entries are picked by FileLogicalType alone, with no device or user test, so
                // LocalApplicationData2 versions written by any device land in one candidate list.
                List<SFileInfo> lclsFiles=new List<SFileInfo>();
                foreach(SFileInfo lclsFile in iLocalFiles.Values)
                {
                    if(lclsFile.FileLogicalType==FileLogicalTypesEnum.LocalApplicationData2)
                    {
                        lclsFiles.Add(lclsFile);
                    }
                }
                // The files are sorted by Version, newest first. The newest readable copy is used,
                // and damaged newer copies fall back to older ones.
                lclsFiles.Sort((SFileInfo iFirstValue, SFileInfo iSecondValue) => { return (-1) * iFirstValue.Version.CompareTo(iSecondValue.Version); });
                // For example, versions 2, 5 and 3 sort to 5, 3, 2. If version 5 loads as null,
                // version 3 is tried next, and version 2 only if 3 fails too.
                foreach(SFileInfo lclsFile in lclsFiles)
                {
                    // A null result means this version could not be loaded, and the loop tries the
                    // next older one. If all fail, the method returns null.
                    lclsResult=CFileLogic.FileLoad<SLocalApplicationData2>(this.mclsStatistics, StorageTypesEnum.Безопасное, lclsFile.Name, null, lclsFile.SerializationMode, iLocalFiles, false, iFileSystemExceptions);
                    if(lclsResult!=null)
                    {
                        // The shared statistics object is locked because loaders may run on
                        // several threads. The entry for a loaded file must already exist, or the
                        // indexer throws.
                        lock (this.mclsStatistics)
                        {
                            SFileStatistics lclsFileStatistics=this.mclsStatistics.LocalFiles[lclsFile.Name];
                            // The statistics record the DeviceID and Version stored inside the
                            // loaded record, not the version number parsed from the file name. The
                            // save method stamps that Version from CApplication.Version, while the
                            // name's number goes into FileVersion.
                            lclsFileStatistics.DeviceID=lclsResult.DeviceID;
                            lclsFileStatistics.Version=lclsResult.Version;
                        }
                        // The loop stops at the first success, so older versions are never read
                        // once a newer one loads.
                        break;
                    }
                }
                // ServerFiles is never null in a returned object, so callers can add to it without
                // checking.
                if(lclsResult!=null)
                {
                    if(lclsResult.ServerFiles==null)
                    {
                        lclsResult.ServerFiles=new Dictionary<string, Guid>();
                    }                  
                }
            }
            catch (Exception lobjException)
            {
                // An exception after a successful load still leaves lclsResult set. The method can
                // therefore return a loaded record even when a later step, such as the statistics
                // lookup, failed.
                lclsInternalException = lobjException;
            }
            // Every public method follows this pattern: any exception is captured and handed to
            // the service here, and the default or partial result is returned.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, this, lclsInternalException, lclsTraceException, lclsMethodParameters, null);
            return lclsResult;
        }

        /// <summary>
        /// Local application data is saved as the next version, and all earlier versions are
        /// deleted.
        /// </summary>
        public void LocalApplicationData2Save(SLocalApplicationData2 iLocalApplicationData, Dictionary<string, SFileInfo> iLocalFiles)
        {
            Object[,] lclsMethodParameters = { { "iLocalApplicationData", iLocalApplicationData }, { "iLocalFiles", iLocalFiles } }; Exception lclsInternalException = null; CException lclsTraceException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, this, typeof(CNewSettingsLogic), "LocalApplicationData2Save(PGUserDataDecl1.SLocalApplicationData2, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>)", out lclsTraceException);

                // Every current file of this kind is collected for deletion. Only the new highest
                // version survives a successful save.
                List<string> lclsFilesOld = new List<string>();
                // The counter starts at 0 so that, with no existing file, the first name gets
                // version 1. Any existing version raises it.
                long lngVersion = 0;
                // One pass builds both the delete list and the highest version. For example, files
                // at versions 3 and 4 give lngVersion 4 and a new file at version 5, and
                // afterwards both 3 and 4 are deleted.
                foreach (SFileInfo lclsFile in iLocalFiles.Values)
                {
                    if (lclsFile.FileLogicalType == FileLogicalTypesEnum.LocalApplicationData2)
                    {
                        lclsFilesOld.Add(lclsFile.Name);
                        if (lclsFile.Version > lngVersion)
                        {
                            lngVersion = lclsFile.Version;
                        }
                    }
                }

                // The new name carries the maximum version plus one. With no existing files this
                // gives version 1.
                String lstrFileNameNew = CFileNameLogic.LocalApplicationData2FileNameGet(lngVersion + 1);
                // FileVersion inside the record matches the number in the new name, so the stored
                // record itself tells which file version it was written as.
                iLocalApplicationData.FileVersion = lngVersion + 1;
                iLocalApplicationData.Version = CApplication.Version;
                // Old files are deleted only when the new one was saved, so a failed write leaves
                // the previous data readable.
                if (CFileLogic.FileSave(this.mclsStatistics, StorageTypesEnum.Безопасное, lstrFileNameNew, null, iLocalApplicationData, iLocalApplicationData.DeviceID, SerializationModesEnum.МассивБайт, iLocalFiles))
                {
                    // The old names were gathered into a separate list before saving. Deleting
                    // through iLocalFiles therefore never changes a dictionary that is being
                    // enumerated, which would throw InvalidOperationException, and the name just
                    // saved is not in the list.
                    foreach (string lstrFileName in lclsFilesOld)
                    {
                        CFileLogic.FileDelete(StorageTypesEnum.Безопасное, lstrFileName, iLocalFiles);
                    }
                }                
            }
            catch (Exception lobjException)
            {
                lclsInternalException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, this, lclsInternalException, lclsTraceException, lclsMethodParameters, null);
        }

        /// <summary>
        /// Application version data is saved as the next version, and older copies are deleted.
        /// </summary>
        public void ApplicationVersionDataSave(SClientApplicationVersionData iApplicationVersionData, Guid iDeviceID, Dictionary<string, SFileInfo> iLocalFiles)
        {
            Object[,] lclsMethodParameters = { { "iApplicationVersionData", iApplicationVersionData }, { "iDeviceID", iDeviceID }, { "iLocalFiles", iLocalFiles } }; Exception lclsInternalException = null; CException lclsTraceException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, this, typeof(CNewSettingsLogic), "ApplicationVersionDataSave(PGContentDataDecl1.SClientApplicationVersionData, System.Guid, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>)", out lclsTraceException);

                // Every ApplicationVersion entry is collected for deletion after the save, from
                // any device, because there is no device test here.
                List<string> lclsFilesOld = new List<string>();
                long lngVersion = 0;
                // With no ApplicationVersion entries, lngVersion stays 0 and the first file gets
                // version 1. With versions 1 and 7 present, the new file is version 8 and both
                // older files are removed afterwards.
                foreach (SFileInfo lclsFile in iLocalFiles.Values)
                {
                    if (lclsFile.FileLogicalType == FileLogicalTypesEnum.ApplicationVersion)
                    {
                        lclsFilesOld.Add(lclsFile.Name);
                        if (lclsFile.Version > lngVersion)
                        {
                            lngVersion = lclsFile.Version;
                        }
                    }
                }

                // The version is taken from file names only. Nothing in the saved object records
                // it.
                String lstrFileNameNew = CFileNameLogic.ApplicationVersionFileNameGet(lngVersion + 1);
                // The owner device passed to FileSave is the iDeviceID argument. It is not read
                // from the saved object, unlike in the local and roaming data savers.
                if (CFileLogic.FileSave(this.mclsStatistics, StorageTypesEnum.Безопасное, lstrFileNameNew, null, iApplicationVersionData, iDeviceID, SerializationModesEnum.МассивБайт, iLocalFiles))
                {
                    // Deletion runs only when FileSave returned true. A false result leaves every
                    // earlier version in place, so the last readable copy survives.
                    foreach (string lstrFileName in lclsFilesOld)
                    {
                        CFileLogic.FileDelete(StorageTypesEnum.Безопасное, lstrFileName, iLocalFiles);
                    }
                }
            }
            catch (Exception lobjException)
            {
                lclsInternalException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, this, lclsInternalException, lclsTraceException, lclsMethodParameters, null);
        }

        /// <summary>
        /// The newest readable statistics of one session are loaded.
        /// </summary>
        public SApplicationStatistics UserSessionDataGet(Dictionary<string, SFileInfo> iLocalFiles, Guid iSessionID, List<SFileSystemException> iFileSystemExceptions)
        {
            Object[,] lclsMethodParameters = { { "iLocalFiles", iLocalFiles }, { "iSessionID", iSessionID }, { "iFileSystemExceptions", iFileSystemExceptions } }; Exception lclsInternalException = null; CException lclsTraceException = null;
            SApplicationStatistics lclsResult = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, this, typeof(CNewSettingsLogic), "UserSessionDataGet(System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Guid, System.Collections.Generic.List<ElvaNix.SFileSystemException>)", out lclsTraceException);

                List<SFileInfo> lclsFiles = new List<SFileInfo>();
                // Every Statistics entry must carry a SessionID. The && test reads SessionID.Value
                // only after the type matches, and a null value then throws
                // InvalidOperationException, which ends the method through the catch with a null
                // result.
                foreach (SFileInfo lclsFile in iLocalFiles.Values)
                {
                    // Statistics files are per session, and only the given session's versions are
                    // considered.
                    if (lclsFile.FileLogicalType == FileLogicalTypesEnum.Statistics && lclsFile.SessionID.Value == iSessionID)
                    {
                        lclsFiles.Add(lclsFile);
                    }
                }
                // The newest readable session version is returned, or null if none can be read.
                lclsFiles.Sort((SFileInfo iFirstValue, SFileInfo iSecondValue) => { return (-1) * iFirstValue.Version.CompareTo(iSecondValue.Version); });
                foreach (SFileInfo lclsFile in lclsFiles)
                {
                    // The same fallback as the local data loaders applies: null from FileLoad
                    // moves on to the next older version of this session.
                    lclsResult = CFileLogic.FileLoad<SApplicationStatistics>(this.mclsStatistics, StorageTypesEnum.Безопасное, lclsFile.Name, null, lclsFile.SerializationMode, iLocalFiles, false, iFileSystemExceptions);
                    if (lclsResult != null)
                    {
                        lock (this.mclsStatistics)
                        {
                            SFileStatistics lclsFileStatistics = this.mclsStatistics.LocalFiles[lclsFile.Name];
                            // Session statistics keep their owner in CurrentDeviceID, so that
                            // field, not a DeviceID, goes into the per-file entry.
                            lclsFileStatistics.DeviceID = lclsResult.CurrentDeviceID;
                            lclsFileStatistics.Version = lclsResult.Version;
                        }
                        break;
                    }
                }
            }
            catch (Exception lobjException)
            {
                lclsInternalException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, this, lclsInternalException, lclsTraceException, lclsMethodParameters, null);
            // The result is null when the session has no Statistics entries, when none of them
            // loads, or when an exception occurs before the first successful load.
            return lclsResult;
        }

        /// <summary>
        /// Session statistics are saved as the next version of that session's file.
        /// </summary>
        public void UserSessionDataSave(SApplicationStatistics iStatistics, Dictionary<string, SFileInfo> iLocalFiles, Guid iDeviceID, Guid iUserID, Guid iSessionID)
        {
            Object[,] lclsMethodParameters = { { "iStatistics", iStatistics }, { "iLocalFiles", iLocalFiles }, { "iDeviceID", iDeviceID }, { "iUserID", iUserID }, { "iSessionID", iSessionID } }; Exception lclsInternalException = null; CException lclsTraceException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, this, typeof(CNewSettingsLogic), "UserSessionDataSave(GarviViaCommonLogicDecl1.SApplicationStatistics, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Guid, System.Guid, System.Guid)", out lclsTraceException);

                List<string> lclsFilesOld = new List<string>();
                // With session files at versions 1 and 2, lngVersion ends at 2 and the new file is
                // written as version 3. Files of other sessions do not affect the count.
                long lngVersion = 0;
                foreach (SFileInfo lclsFile in iLocalFiles.Values)
                {
                   // Only files of this session are replaced. Other sessions' statistics stay.
                   if (lclsFile.FileLogicalType == FileLogicalTypesEnum.Statistics && lclsFile.SessionID.Value == iSessionID)
                    {
                        lclsFilesOld.Add(lclsFile.Name);
                        if (lclsFile.Version > lngVersion)
                        {
                            lngVersion = lclsFile.Version;
                        }
                    }
                }

                // The base name comes from device, user and session, and the next line adds the
                // version and extension. LocalApplicationData2Save instead gets a versioned name
                // from one builder call.
                String lstrFileNameNew = CFileNameLogic.UserSessionFileNameGet(iDeviceID, iUserID, iSessionID);
                lstrFileNameNew = CFileNameLogic.FileNameWithVersionAndExtensionGet(lstrFileNameNew, lngVersion + 1);
                // The owner device comes from the statistics object, not from iDeviceID, which is
                // used only in the file name.
                if (CFileLogic.FileSave(this.mclsStatistics, StorageTypesEnum.Безопасное, lstrFileNameNew, null, iStatistics, iStatistics.CurrentDeviceID, SerializationModesEnum.МассивБайт, iLocalFiles))
                {
                    // Old session files are deleted only after FileSave succeeds. The filter that
                    // picked them used the session ID alone, while iDeviceID and iUserID only
                    // shape the new name. An older copy of the same session named for another
                    // device or user is therefore removed as well.
                    foreach (string lstrFileName in lclsFilesOld)
                    {
                        CFileLogic.FileDelete(StorageTypesEnum.Безопасное, lstrFileName, iLocalFiles);
                    }
                }
            }
            catch (Exception lobjException)
            {
                lclsInternalException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, this, lclsInternalException, lclsTraceException, lclsMethodParameters, null);
        }

        /// <summary>
        /// The newest readable roaming data of the given user is loaded for each device.
        /// </summary>
        public List<SUserRoamingData> UserRoamingDatasGet(Dictionary<string, SFileInfo> iLocalFiles, Dictionary<string, SFileInfo> iRoamingFiles, Guid iUserID, List<SFileSystemException> iFileSystemExceptions)
        {
            Object[,] lclsMethodParameters = { { "iLocalFiles", iLocalFiles }, { "iRoamingFiles", iRoamingFiles }, { "iUserID", iUserID }, { "iFileSystemExceptions", iFileSystemExceptions } }; Exception lclsInternalException = null; CException lclsTraceException = null;
            List<SUserRoamingData> lclsResult = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, this, typeof(CNewSettingsLogic), "UserRoamingDatasGet(System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Guid, System.Collections.Generic.List<ElvaNix.SFileSystemException>)", out lclsTraceException);

                // The list is never null when the method succeeds. It holds one entry per device
                // with a readable file.
                lclsResult = new List<SUserRoamingData>();

                // Both maps are merged into one list. A name present in both local and roaming
                // storage appears twice, and both entries compete as versions of that device.
                List<SFileInfo> lclsAllFiles = new List<SFileInfo>();
                lclsAllFiles.AddRange(iLocalFiles.Values);
                lclsAllFiles.AddRange(iRoamingFiles.Values);

                Dictionary<Guid, List<SFileInfo>> lclsFilesGroup = new Dictionary<Guid, List<SFileInfo>>();
                foreach (SFileInfo lclsFile in lclsAllFiles)
                {
                    // Files from local and roaming storage are merged and grouped by device. Each
                    // device contributes its newest readable version.
                    if (lclsFile.FileLogicalType == FileLogicalTypesEnum.UserRoamingData && lclsFile.UserID.Value == iUserID)
                    {
                        List<SFileInfo> lclsGroup;
                        // DeviceID.Value requires every matching UserRoamingData entry to carry a
                        // device ID, just as UserID.Value in the test above requires a user ID. A
                        // missing one throws, and the catch returns the list built so far, which
                        // is still empty at this stage.
                        if(!lclsFilesGroup.TryGetValue(lclsFile.DeviceID.Value, out lclsGroup))
                        {
                            lclsGroup = new List<SFileInfo>();
                            lclsFilesGroup.Add(lclsFile.DeviceID.Value, lclsGroup);
                        }
                        lclsGroup.Add(lclsFile);
                    }
                }

                foreach (List<SFileInfo> lclsFilesGroupElement in lclsFilesGroup.Values)
                {
                    // Local and roaming versions of one device are ranked together. With local
                    // version 4 and roaming version 6, the roaming copy is tried first and the
                    // local one only if it fails.
                    lclsFilesGroupElement.Sort((SFileInfo iFirstValue, SFileInfo iSecondValue) => { return (-1) * iFirstValue.Version.CompareTo(iSecondValue.Version); });
                    foreach (SFileInfo lclsFile in lclsFilesGroupElement)
                    {
                        SUserRoamingData lclsUserRoamingData;
                        // Only secure-storage files pass the local file list to the loader.
                        // Roaming files are loaded without it.
                        if (lclsFile.StorageType == StorageTypesEnum.Безопасное)
                        {
                            lclsUserRoamingData = CFileLogic.FileLoad<SUserRoamingData>(this.mclsStatistics, lclsFile.StorageType, lclsFile.Name, null, lclsFile.SerializationMode, iLocalFiles, false, iFileSystemExceptions);
                        }
                        else
                        {
                            lclsUserRoamingData = CFileLogic.FileLoad<SUserRoamingData>(this.mclsStatistics, lclsFile.StorageType, lclsFile.Name, null, lclsFile.SerializationMode, null, false, iFileSystemExceptions);
                        }

                        if (lclsUserRoamingData != null)
                        {
                            lock (this.mclsStatistics)
                            {
                                // Statistics are kept per storage, so the entry is taken from the
                                // map that matches where the file was found.
                                SFileStatistics lclsFileStatistics;
                                if (lclsFile.StorageType == StorageTypesEnum.Безопасное)
                                {
                                    lclsFileStatistics = this.mclsStatistics.LocalFiles[lclsFile.Name];
                                }
                                else
                                {
                                    lclsFileStatistics = this.mclsStatistics.RoamingFiles[lclsFile.Name];
                                }
                                // The recorded DeviceID and Version come from the loaded record. A
                                // file grouped under one device therefore reports the device
                                // written inside it.
                                lclsFileStatistics.DeviceID = lclsUserRoamingData.DeviceID;
                                lclsFileStatistics.Version = lclsUserRoamingData.Version;
                                // Each device group contributes at most one record. A device whose
                                // versions all fail to load is simply absent from the result.
                                lclsResult.Add(lclsUserRoamingData);
                            }
                            break;
                        }
                    }
                }
            }
            catch (Exception lobjException)
            {
                lclsInternalException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, this, lclsInternalException, lclsTraceException, lclsMethodParameters, null);
            // The result is null only when an exception occurs before the list is created.
            // Otherwise it is a possibly empty list.
            return lclsResult;
        }

        /// <summary>
        /// The user's roaming data is saved as the next version for its device, and older versions
        /// are deleted.
        /// </summary>
        public void UserRoamingDataSave(Dictionary<string, SFileInfo> iLocalFiles, SUserRoamingData iUserRoamingData)
        {
            Object[,] lclsMethodParameters = { { "iLocalFiles", iLocalFiles }, { "iUserRoamingData", iUserRoamingData } }; Exception lclsInternalException = null; CException lclsTraceException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, this, typeof(CNewSettingsLogic), "UserRoamingDataSave(System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, PGUserDataDecl1.SUserRoamingData)", out lclsTraceException);

                List<string> lclsFilesOld = new List<string>();
                long lngVersion = 0;
                // Only iLocalFiles is scanned, so versions held in roaming storage neither raise
                // the new version number nor get deleted. With local versions 2 and 3, the new
                // file is version 4 whatever roaming storage holds.
                foreach (SFileInfo lclsFile in iLocalFiles.Values)
                {
                    // Only this device's and user's files are replaced. Roaming data from other
                    // devices is left alone.
                    if (lclsFile.FileLogicalType == FileLogicalTypesEnum.UserRoamingData && lclsFile.DeviceID.Value == iUserRoamingData.DeviceID && lclsFile.UserID.Value == iUserRoamingData.UserID)
                    {
                        lclsFilesOld.Add(lclsFile.Name);
                        if (lclsFile.Version > lngVersion)
                        {
                            lngVersion = lclsFile.Version;
                        }
                    }
                }

                // The base name is built from the record's own DeviceID and UserID, the same
                // values the filter above matched on. The old files and the new one therefore
                // share an identity.
                String lstrFileNameNew = CFileNameLogic.UserRoamingDataFileNameGet(iUserRoamingData.DeviceID, iUserRoamingData.UserID);
                lstrFileNameNew = CFileNameLogic.FileNameWithVersionAndExtensionGet(lstrFileNameNew, lngVersion + 1);
                // The file version and application version are stamped before saving, so a later
                // load can update the statistics entry.
                iUserRoamingData.FileVersion = lngVersion + 1;
                iUserRoamingData.Version = CApplication.Version;
                // The record is saved into StorageTypesEnum.Безопасное in МассивБайт mode, with
                // its DeviceID as owner.
                if (CFileLogic.FileSave(this.mclsStatistics, StorageTypesEnum.Безопасное, lstrFileNameNew, null, iUserRoamingData, iUserRoamingData.DeviceID, SerializationModesEnum.МассивБайт, iLocalFiles))
                {
                    foreach (string lstrFileName in lclsFilesOld)
                    {
                        CFileLogic.FileDelete(StorageTypesEnum.Безопасное, lstrFileName, iLocalFiles);
                    }
                }
            }
            catch (Exception lobjException)
            {
                lclsInternalException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, this, lclsInternalException, lclsTraceException, lclsMethodParameters, null);
        }

        // Files from file system.

        public static Dictionary<string, SFileInfo> AllFilesGet(SApplicationStatistics iStatistics, StorageTypesEnum iStorageType, string iDefaultContentShortID, List<SFileSystemException> iFileSystemExceptions)
        {
            Object[,] lclsMethodParameters = { { "iStatistics", iStatistics }, { "iStorageType", iStorageType }, { "iDefaultContentShortID", iDefaultContentShortID }, { "iFileSystemExceptions", iFileSystemExceptions } }; Exception lclsInternalException = null; CException lclsTraceException = null;
            Dictionary<string, SFileInfo> lclsResult = null;
            try
            {
                // A static method has no instance, so null goes where instance methods pass this.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, null, typeof(CNewSettingsLogic), "AllFilesGet(GarviViaCommonLogicDecl1.SApplicationStatistics, AIPortableService2.StorageTypesEnum, System.String, System.Collections.Generic.List<ElvaNix.SFileSystemException>)", out lclsTraceException);

                // CFileLogic.FilesGet lists the raw names present in the given storage. Parsing
                // and filtering happen in InternalAllFilesGet.
                HashSet<string> lclsFiles = CFileLogic.FilesGet(iStatistics, iStorageType);
                // The result is whatever InternalAllFilesGet returned, including the partial map
                // it returns when it fails midway.
                lclsResult = InternalAllFilesGet(iStatistics, lclsFiles, iStorageType, iDefaultContentShortID, iFileSystemExceptions);
            }
            catch (Exception lobjException)
            {
                lclsInternalException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, null, lclsInternalException, lclsTraceException, lclsMethodParameters, null);
            // The result is null if the listing failed before InternalAllFilesGet ran. A failure
            // inside that method is handled there, and the map built so far comes back.
            return lclsResult;
        }

        /// <summary>
        /// Callers that already hold the raw name set use this overload, which skips the storage
        /// scan.
        /// </summary>
        public static Dictionary<string, SFileInfo> AllFilesGet(SApplicationStatistics iStatistics, HashSet<string> iFiles, StorageTypesEnum iStorageType, string iDefaultContentShortID, List<SFileSystemException> iFileSystemExceptions)
        {
            Object[,] lclsMethodParameters = { { "iStatistics", iStatistics }, { "iFiles", iFiles }, { "iStorageType", iStorageType }, { "iDefaultContentShortID", iDefaultContentShortID }, { "iFileSystemExceptions", iFileSystemExceptions } }; Exception lclsInternalException = null; CException lclsTraceException = null;
            Dictionary<string, SFileInfo> lclsResult = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, null, typeof(CNewSettingsLogic), "AllFilesGet(GarviViaCommonLogicDecl1.SApplicationStatistics, System.Collections.Generic.HashSet<System.String>, AIPortableService2.StorageTypesEnum, System.String, System.Collections.Generic.List<ElvaNix.SFileSystemException>)", out lclsTraceException);

                // The result matches the listing overload, but iFiles must already hold the raw
                // names of iStorageType, since that storage type is stamped onto each parsed entry
                // with no check of where the names came from.
                lclsResult = InternalAllFilesGet(iStatistics, iFiles, iStorageType, iDefaultContentShortID, iFileSystemExceptions);
            }
            catch (Exception lobjException)
            {
                lclsInternalException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, null, lclsInternalException, lclsTraceException, lclsMethodParameters, null);
            return lclsResult;
        }

        /// <summary>
        /// The method turns raw names into a map from parsed Name to SFileInfo and stamps the
        /// storage type on each entry. For local storage it also reads each content group file so
        /// that its members take the group's versions. It is private and is reached through both
        /// AllFilesGet overloads, which wrap it in a second round of error handling.
        /// </summary>
        static Dictionary<string, SFileInfo> InternalAllFilesGet(SApplicationStatistics iStatistics, HashSet<string> iFiles, StorageTypesEnum iStorageType, string iDefaultContentShortID, List<SFileSystemException> iFileSystemExceptions)
        {
            Object[,] lclsMethodParameters = { { "iStatistics", iStatistics }, { "iFiles", iFiles }, { "iStorageType", iStorageType }, { "iDefaultContentShortID", iDefaultContentShortID }, { "iFileSystemExceptions", iFileSystemExceptions } }; Exception lclsInternalException = null; CException lclsTraceException = null;
            Dictionary<string, SFileInfo> lclsResult = null;
            try
            {
                // The Static handle type and the null instance mark this as a static call for the
                // service.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Static, null, typeof(CNewSettingsLogic), "InternalAllFilesGet(GarviViaCommonLogicDecl1.SApplicationStatistics, System.Collections.Generic.HashSet<System.String>, AIPortableService2.StorageTypesEnum, System.String, System.Collections.Generic.List<ElvaNix.SFileSystemException>)", out lclsTraceException);

                // The map is created before the loop, so a failure later in the method still
                // returns every entry parsed up to that point.
                lclsResult = new Dictionary<string, SFileInfo>();
                // Each raw name is parsed on its own. The HashSet's order does not matter, because
                // results are keyed by parsed name.
                foreach (string lstrFile in iFiles)
                {
                    // File's name parse.
                    SFileInfo lclsFileInfo = CFileNameLogic.FileInfoGet(lstrFile, iDefaultContentShortID);
                    // Names that do not parse are ignored, so unrelated files never reach the
                    // loaders.
                    if (lclsFileInfo != null)
                    {
                        // The parser gets only the name and the default content short ID, so the
                        // storage is set here. UserRoamingDatasGet and RoamingApplicationDataGet
                        // later choose their load call and statistics map from this field.
                        lclsFileInfo.StorageType = iStorageType;
                        // Add throws if two names parse to the same Name. The catch then records
                        // the error and returns the partial dictionary.
                        lclsResult.Add(lclsFileInfo.Name, lclsFileInfo);
                    }
                }

                // Content file groups are read only from local storage. Other storage types keep
                // the versions parsed from file names.
                if (iStorageType == StorageTypesEnum.Локальное)
                {                    
                    // Changing Version and FileData on entries while enumerating Values is
                    // allowed, because no key is added or removed.
                    foreach (SFileInfo lclsFileInfo in lclsResult.Values)
                    {
                        if (lclsFileInfo.FileLogicalType == FileLogicalTypesEnum.ContentFileGroup)
                        {
                            // The group file lists the versions of its member files. Those
                            // override the versions parsed from names, so later newest-version
                            // choices follow the group.
                            SFilesGroupData lclsGroupData = CFileLogic.FileLoad<SFilesGroupData>(iStatistics, lclsFileInfo.StorageType, lclsFileInfo.Name, iDefaultContentShortID, lclsFileInfo.SerializationMode, null, true, iFileSystemExceptions);
                            // The loaded group object stays attached to its entry through
                            // FileData.
                            lclsFileInfo.FileData = lclsGroupData;
                            // The group entry's own version is replaced by the Version stored
                            // inside the group file.
                            lclsFileInfo.Version = lclsGroupData.Version;

                            foreach (PGContentDataDecl1.SFileData lclsGroupFileData in lclsGroupData.Files.Values)
                            {
                                // Members the download left to the installed storage are not in
                                // this listing.
                                SFileInfo lclsGroupFileInfo;
                                // Member names are looked up as keys of the result, so a member
                                // counts only when its stored name equals the parsed Name of a
                                // listed file. Members not found are skipped without error.
                                if (lclsResult.TryGetValue(lclsGroupFileData.Name, out lclsGroupFileInfo))
                                {
                                    // For example, a member listed in the group with Version 3
                                    // gets Version 3 here, even if its file name parsed to another
                                    // number. The newest-first sorts in the loaders then follow
                                    // the group's numbers.
                                    lclsGroupFileInfo.Version = lclsGroupFileData.Version;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception lobjException)
            {
                lclsInternalException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Static, null, lclsInternalException, lclsTraceException, lclsMethodParameters, null);
            return lclsResult;
        }

        /// <summary>
        /// The newest readable local application data is loaded, and ServerFiles is set to an empty
        /// map when it is missing.
        /// </summary>
        public SLocalApplicationData LocalApplicationDataGet(Dictionary<string, SFileInfo> iLocalFiles, List<SFileSystemException> iFileSystemExceptions)
        {
            Object[,] lclsMethodParameters = { { "iLocalFiles", iLocalFiles }, { "iFileSystemExceptions", iFileSystemExceptions } }; Exception lclsInternalException = null; CException lclsTraceException = null;
            SLocalApplicationData lclsResult = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, this, typeof(CNewSettingsLogic), "LocalApplicationDataGet(System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.List<ElvaNix.SFileSystemException>)", out lclsTraceException);

                // The newest-first fallback of LocalApplicationData2Get is applied here to the
                // LocalApplicationData kind and its record type.
                List<SFileInfo> lclsFiles = new List<SFileInfo>();
                foreach (SFileInfo lclsFile in iLocalFiles.Values)
                {
                    if (lclsFile.FileLogicalType == FileLogicalTypesEnum.LocalApplicationData)
                    {
                        lclsFiles.Add(lclsFile);
                    }
                }
                lclsFiles.Sort((SFileInfo iFirstValue, SFileInfo iSecondValue) => { return (-1) * iFirstValue.Version.CompareTo(iSecondValue.Version); });
                foreach (SFileInfo lclsFile in lclsFiles)
                {
                    // Storage is fixed to StorageTypesEnum.Безопасное whatever StorageType the
                    // entry carries, and no content short ID is passed.
                    lclsResult = CFileLogic.FileLoad<SLocalApplicationData>(this.mclsStatistics, StorageTypesEnum.Безопасное, lclsFile.Name, null, lclsFile.SerializationMode, iLocalFiles, false, iFileSystemExceptions);
                    if (lclsResult != null)
                    {
                        lock (this.mclsStatistics)
                        {
                            SFileStatistics lclsFileStatistics = this.mclsStatistics.LocalFiles[lclsFile.Name];
                            lclsFileStatistics.DeviceID = lclsResult.DeviceID;
                            lclsFileStatistics.Version = lclsResult.Version;
                        }
                        break;
                    }
                }
                if (lclsResult != null)
                {
                    if (lclsResult.ServerFiles == null)
                    {
                        lclsResult.ServerFiles = new Dictionary<string, Guid>();
                    }
                }
            }
            catch (Exception lobjException)
            {
                lclsInternalException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, this, lclsInternalException, lclsTraceException, lclsMethodParameters, null);
            return lclsResult;
        }

        /// <summary>
        /// The newest readable roaming application data is loaded for each device across local and
        /// roaming storage.
        /// </summary>
        public List<SRoamingApplicationData> RoamingApplicationDataGet(Dictionary<string, SFileInfo> iLocalFiles, Dictionary<string, SFileInfo> iRoamingFiles, string iDefaultContentShortID, List<SFileSystemException> iFileSystemExceptions)
        {
            Object[,] lclsMethodParameters = { { "iLocalFiles", iLocalFiles }, { "iRoamingFiles", iRoamingFiles }, { "iDefaultContentShortID", iDefaultContentShortID }, { "iFileSystemExceptions", iFileSystemExceptions } }; Exception lclsInternalException = null; CException lclsTraceException = null;
            List<SRoamingApplicationData> lclsResult = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, this, typeof(CNewSettingsLogic), "RoamingApplicationDataGet(System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.String, System.Collections.Generic.List<ElvaNix.SFileSystemException>)", out lclsTraceException);

                // The list is created first, so an exception anywhere in the body still yields the
                // devices added before it.
                lclsResult = new List<SRoamingApplicationData>();

                // Local and roaming entries share one list, and the same name in both storages
                // appears twice.
                List<SFileInfo> lclsAllFiles = new List<SFileInfo>();
                lclsAllFiles.AddRange(iLocalFiles.Values);
                lclsAllFiles.AddRange(iRoamingFiles.Values);

                Dictionary<Guid, List<SFileInfo>> lclsFilesGroup = new Dictionary<Guid, List<SFileInfo>>();
                foreach (SFileInfo lclsFile in lclsAllFiles)
                {
                    // Every device's roaming application data is loaded. The user is not filtered
                    // here.
                    if (lclsFile.FileLogicalType == FileLogicalTypesEnum.RoamingApplicationData)
                    {
                        List<SFileInfo> lclsGroup;
                        // Grouping needs DeviceID.Value on each RoamingApplicationData entry. A
                        // missing device ID throws and ends the method through the catch.
                        if (!lclsFilesGroup.TryGetValue(lclsFile.DeviceID.Value, out lclsGroup))
                        {
                            lclsGroup = new List<SFileInfo>();
                            lclsFilesGroup.Add(lclsFile.DeviceID.Value, lclsGroup);
                        }
                        lclsGroup.Add(lclsFile);
                    }
                }

                foreach (List<SFileInfo> lclsFilesGroupElement in lclsFilesGroup.Values)
                {
                    // For example, a device with local version 2 and roaming version 3 loads the
                    // roaming copy first and falls back to the local one.
                    lclsFilesGroupElement.Sort((SFileInfo iFirstValue, SFileInfo iSecondValue) => { return (-1) * iFirstValue.Version.CompareTo(iSecondValue.Version); });
                    foreach (SFileInfo lclsFile in lclsFilesGroupElement)
                    {
                        SRoamingApplicationData lclsRoamingUserApplicationData;
                        if (lclsFile.StorageType == StorageTypesEnum.Безопасное)
                        {
                            // Unlike UserRoamingDatasGet, this loader passes
                            // iDefaultContentShortID to FileLoad for both storages.
                            lclsRoamingUserApplicationData = CFileLogic.FileLoad<SRoamingApplicationData>(this.mclsStatistics, lclsFile.StorageType, lclsFile.Name, iDefaultContentShortID, lclsFile.SerializationMode, iLocalFiles, false, iFileSystemExceptions);
                        }
                        else
                        {
                            lclsRoamingUserApplicationData = CFileLogic.FileLoad<SRoamingApplicationData>(this.mclsStatistics, lclsFile.StorageType, lclsFile.Name, iDefaultContentShortID, lclsFile.SerializationMode, null, false, iFileSystemExceptions);
                        }

                        if (lclsRoamingUserApplicationData != null)
                        {
                            lock (this.mclsStatistics)
                            {
                                SFileStatistics lclsFileStatistics;

                                // Statistics are kept per storage, so the entry is taken from the
                                // map that matches where the file was found.
                                if (lclsFile.StorageType == StorageTypesEnum.Безопасное)
                                {
                                    lclsFileStatistics = this.mclsStatistics.LocalFiles[lclsFile.Name];
                                }
                                else
                                {
                                    lclsFileStatistics = this.mclsStatistics.RoamingFiles[lclsFile.Name];
                                }
                                lclsFileStatistics.DeviceID = lclsRoamingUserApplicationData.DeviceID;
                                lclsFileStatistics.Version = lclsRoamingUserApplicationData.Version;
                            }
                            // One newest readable record per device is returned. The adding is
                            // done outside the lock because the result list is local.
                            lclsResult.Add(lclsRoamingUserApplicationData);

                            break;
                        }
                    }
                }
            }
            catch (Exception lobjException)
            {
                lclsInternalException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, this, lclsInternalException, lclsTraceException, lclsMethodParameters, null);
            return lclsResult;
        }
        
        /// <summary>
        /// Old serialized roaming lesson files are converted to the byte-array format.
        /// </summary>
        public void RoamingLessonDataConvert(Guid iDeviceID, Dictionary<string, SFileInfo> iLocalFiles, string iDefaultContentShortID, List<SFileSystemException> iFileSystemExceptions)
        {
            Object[,] lclsMethodParameters = { { "iDeviceID", iDeviceID }, { "iLocalFiles", iLocalFiles }, { "iDefaultContentShortID", iDefaultContentShortID }, { "iFileSystemExceptions", iFileSystemExceptions } }; Exception lclsInternalException = null; CException lclsTraceException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, this, typeof(CNewSettingsLogic), "RoamingLessonDataConvert(System.Guid, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.String, System.Collections.Generic.List<ElvaNix.SFileSystemException>)", out lclsTraceException);

                // Groups
                Dictionary<string, List<SFileInfo>> lclsFilesGroupTasks = new Dictionary<string, List<SFileInfo>>();
                // Dictionary and task files are kept apart because they deserialize into different
                // record types. Within each, the key is the name without version, so one key
                // collects all versions of one numbered file.
                Dictionary<string, List<SFileInfo>> lclsFilesGroupDict = new Dictionary<string, List<SFileInfo>>();
                // DeviceID.Value is read only for the two lesson kinds, after the type test. Such
                // entries must carry a device ID, or the method stops through the catch.
                foreach (SFileInfo lclsFile in iLocalFiles.Values)
                {
                    // Only this device's files are converted. Files from other devices are read as
                    // they are elsewhere.
                    if(lclsFile.FileLogicalType==FileLogicalTypesEnum.RoamingLessonTasksData && lclsFile.DeviceID.Value==iDeviceID)
                    {
                        List<SFileInfo> lclsGroup;
                        if (!lclsFilesGroupTasks.TryGetValue(lclsFile.NameWithoutVersionAndExtension, out lclsGroup))
                        {
                            lclsGroup = new List<SFileInfo>();
                            lclsFilesGroupTasks.Add(lclsFile.NameWithoutVersionAndExtension, lclsGroup);
                        }
                        lclsGroup.Add(lclsFile);
                    }
                    else if (lclsFile.FileLogicalType == FileLogicalTypesEnum.RoamingLessonDictionariesData && lclsFile.DeviceID.Value == iDeviceID)
                    {
                        List<SFileInfo> lclsGroup;
                        if (!lclsFilesGroupDict.TryGetValue(lclsFile.NameWithoutVersionAndExtension, out lclsGroup))
                        {
                            lclsGroup = new List<SFileInfo>();
                            lclsFilesGroupDict.Add(lclsFile.NameWithoutVersionAndExtension, lclsGroup);
                        }
                        lclsGroup.Add(lclsFile);
                    }
                }

                // Dictionaries: convert to new serialization mode.
                foreach (KeyValuePair<string, List<SFileInfo>> lclsFilesGroupItem in lclsFilesGroupDict)
                {
                    List<SFileInfo> lclsFilesGroupElement = lclsFilesGroupItem.Value;
                    // For example, versions 2 and 1, both ProtoBuf, sort to 2, 1. Version 2 is
                    // loaded, converted and saved as version 3 in МассивБайт, and then versions 2
                    // and 1 are deleted.
                    lclsFilesGroupElement.Sort((SFileInfo iFirstValue, SFileInfo iSecondValue) => { return (-1) * iFirstValue.Version.CompareTo(iSecondValue.Version); });
                    foreach (SFileInfo lclsFile in lclsFilesGroupElement)
                    {
                        // New serialization used.
                        if (lclsFile.SerializationMode == SerializationModesEnum.Пакет || lclsFile.SerializationMode == SerializationModesEnum.МассивБайт)
                        {
                            // Once the newest version is already Пакет or МассивБайт, older
                            // versions in the group are left untouched, whatever their format.
                            break;
                        }

                        // Versions in other formats are passed over, and the next older version is
                        // tried.
                        if (lclsFile.SerializationMode == SerializationModesEnum.ProtoBuf)
                        {
                            // The old record is read in its stored ProtoBuf mode, with the default
                            // content short ID and the local file list.
                            SDictionaryRoamingUserData lclsOldDictionaryRoamingData = CFileLogic.FileLoad<SDictionaryRoamingUserData>(this.mclsStatistics, StorageTypesEnum.Безопасное, lclsFile.Name, iDefaultContentShortID, lclsFile.SerializationMode, iLocalFiles, false, iFileSystemExceptions);
                            if (lclsOldDictionaryRoamingData != null)
                            {
                                lock (this.mclsStatistics)
                                {
                                    SFileStatistics lclsFileStatistics = this.mclsStatistics.LocalFiles[lclsFile.Name];
                                    lclsFileStatistics.DeviceID = lclsOldDictionaryRoamingData.DeviceID;
                                    lclsFileStatistics.Version = lclsOldDictionaryRoamingData.Version;
                                }

                                // Convert data to new data model. Back Compability.
                                foreach (SDictionaryUserAnswer lclsOldDictionaryAnswer in lclsOldDictionaryRoamingData.Answers)
                                {
                                    // Answers that lack the keyed map get an empty one first, so
                                    // the copy step below always has a target.
                                    if(lclsOldDictionaryAnswer.TaskElementsProtoBuf==null)
                                    {
                                        lclsOldDictionaryAnswer.TaskElementsProtoBuf = new Dictionary<SGuid, PGUserDataDecl1.SUserAnswerTaskElement>();
                                    }
                                    if (lclsOldDictionaryAnswer.TaskElements != null)
                                    {
                                        foreach (PGUserDataDecl1.SUserAnswerTaskElement lclsAnswer in lclsOldDictionaryAnswer.TaskElements.Values)
                                        {
                                            // Each element is re-keyed by an SGuid built from its
                                            // TaskElementID. Two elements with the same ID make
                                            // Add throw ArgumentException, and the catch then
                                            // stops the whole conversion with later groups
                                            // unconverted.
                                            lclsOldDictionaryAnswer.TaskElementsProtoBuf.Add(new SGuid(lclsAnswer.TaskElementID), lclsAnswer);
                                        }
                                        lclsOldDictionaryAnswer.TaskElements = null;
                                    }
                                }

                                // The converted copy becomes the next version of the same file
                                // number, so loaders that take the newest version pick it up.
                                string lstrFileNameNew = CFileNameLogic.FileNameWithVersionAndExtensionGet(lclsFilesGroupItem.Key, lclsFile.Version + 1);
                                lclsOldDictionaryRoamingData.Version = CApplication.Version;
                                lclsOldDictionaryRoamingData.FileVersion = lclsFile.Version + 1;
                                // Every version in the group, including the converted source, is
                                // deleted only after the new copy saved. A failed save leaves all
                                // of them.
                                if (CFileLogic.FileSave(this.mclsStatistics, StorageTypesEnum.Безопасное, lstrFileNameNew, iDefaultContentShortID, lclsOldDictionaryRoamingData, lclsOldDictionaryRoamingData.DeviceID, SerializationModesEnum.МассивБайт, iLocalFiles))
                                {
                                    foreach (SFileInfo lclsFileOld in lclsFilesGroupElement)
                                    {
                                        // lclsFilesGroupElement was built before the save and does
                                        // not contain the new name. Deleting every entry in it
                                        // therefore leaves only the converted copy.
                                        CFileLogic.FileDelete(StorageTypesEnum.Безопасное, lclsFileOld.Name, iLocalFiles);
                                    }
                                }

                                // Only the newest readable ProtoBuf version is converted. Older
                                // ones are removed with it above.
                                break;
                            }
                        }
                    }
                }

                // Tasks: convert to new serialization mode.
                foreach (KeyValuePair<string, List<SFileInfo>> lclsFilesGroupItem in lclsFilesGroupTasks)
                {
                    List<SFileInfo> lclsFilesGroupElement = lclsFilesGroupItem.Value;
                    lclsFilesGroupElement.Sort((SFileInfo iFirstValue, SFileInfo iSecondValue) => { return (-1) * iFirstValue.Version.CompareTo(iSecondValue.Version); });
                    foreach (SFileInfo lclsFile in lclsFilesGroupElement)
                    {
                        // New serialization used.
                        if (lclsFile.SerializationMode == SerializationModesEnum.Пакет || lclsFile.SerializationMode == SerializationModesEnum.МассивБайт)
                        {
                            break;
                        }

                        // This mirrors the dictionary conversion, for lesson task files.
                        if (lclsFile.SerializationMode == SerializationModesEnum.ProtoBuf)
                        {
                            // Task files are read in their stored ProtoBuf mode into
                            // SLessonTaskRoamingUserData, with the same content short ID and file
                            // list as the dictionary branch.
                            SLessonTaskRoamingUserData lclsOldDictionaryRoamingData = CFileLogic.FileLoad<SLessonTaskRoamingUserData>(this.mclsStatistics, StorageTypesEnum.Безопасное, lclsFile.Name, iDefaultContentShortID, lclsFile.SerializationMode, iLocalFiles, false, iFileSystemExceptions);
                            if (lclsOldDictionaryRoamingData != null)
                            {
                                lock (this.mclsStatistics)
                                {
                                    SFileStatistics lclsFileStatistics = this.mclsStatistics.LocalFiles[lclsFile.Name];
                                    lclsFileStatistics.DeviceID = lclsOldDictionaryRoamingData.DeviceID;
                                    lclsFileStatistics.Version = lclsOldDictionaryRoamingData.Version;
                                }

                                // Convert data to new data model. Back Compability.
                                foreach (SLessonTaskUserAnswer lclsOldDictionaryAnswer in lclsOldDictionaryRoamingData.Answers)
                                {
                                    if (lclsOldDictionaryAnswer.TaskElementsProtoBuf == null)
                                    {
                                        lclsOldDictionaryAnswer.TaskElementsProtoBuf = new Dictionary<SGuid, PGUserDataDecl1.SUserAnswerTaskElement>();
                                    }
                                    if (lclsOldDictionaryAnswer.TaskElements != null)
                                    {
                                        foreach (PGUserDataDecl1.SUserAnswerTaskElement lclsAnswer in lclsOldDictionaryAnswer.TaskElements.Values)
                                        {
                                            // Duplicate TaskElementID values throw here as in the
                                            // dictionary branch and end the conversion through the
                                            // catch.
                                            lclsOldDictionaryAnswer.TaskElementsProtoBuf.Add(new SGuid(lclsAnswer.TaskElementID), lclsAnswer);
                                        }
                                        lclsOldDictionaryAnswer.TaskElements = null;
                                    }
                                }

                                // The converted task data becomes the next version of the same
                                // numbered file.
                                string lstrFileNameNew = CFileNameLogic.FileNameWithVersionAndExtensionGet(lclsFilesGroupItem.Key, lclsFile.Version + 1);
                                lclsOldDictionaryRoamingData.Version = CApplication.Version;
                                lclsOldDictionaryRoamingData.FileVersion = lclsFile.Version + 1;
                                if (CFileLogic.FileSave(this.mclsStatistics, StorageTypesEnum.Безопасное, lstrFileNameNew, iDefaultContentShortID, lclsOldDictionaryRoamingData, lclsOldDictionaryRoamingData.DeviceID, SerializationModesEnum.МассивБайт, iLocalFiles))
                                {
                                    foreach (SFileInfo lclsFileOld in lclsFilesGroupElement)
                                    {
                                        // As for dictionaries, the delete list predates the save,
                                        // so the converted task copy survives the deletion loop.
                                        CFileLogic.FileDelete(StorageTypesEnum.Безопасное, lclsFileOld.Name, iLocalFiles);
                                    }
                                }

                                // One conversion per group is enough. Later versions in the sorted
                                // list are older.
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception lobjException)
            {
                lclsInternalException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, this, lclsInternalException, lclsTraceException, lclsMethodParameters, null);
        }

        /// <summary>
        /// The roaming dictionary and task answers of one lesson position are loaded for every
        /// device.
        /// </summary>
        public Dictionary<SGuid, SRoamingLessonData> RoamingUserContentLessonsLessonDataGet(Guid? iUserID, string iContentShortID, long iLessonPosition, Dictionary<string, SFileInfo> iLocalFiles, List<SFileSystemException> iFileSystemExceptions)
        {
            Object[,] lclsMethodParameters = { { "iUserID", iUserID }, { "iContentShortID", iContentShortID }, { "iLessonPosition", iLessonPosition }, { "iLocalFiles", iLocalFiles }, { "iFileSystemExceptions", iFileSystemExceptions } }; Exception lclsInternalException = null; CException lclsTraceException = null;
            Dictionary<SGuid, SRoamingLessonData> lclsResult = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, this, typeof(CNewSettingsLogic), "RoamingUserContentLessonsLessonDataGet(System.Nullable<System.Guid>, System.String, System.Int64, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.List<ElvaNix.SFileSystemException>)", out lclsTraceException);

                // The map is keyed by SGuid of the device ID found inside each loaded record. An
                // empty map means no matching file could be read.
                lclsResult = new Dictionary<SGuid, SRoamingLessonData>();

                // Groups
                Dictionary<string, List<SFileInfo>> lclsFilesGroupTasks = new Dictionary<string, List<SFileInfo>>();
                Dictionary<string, List<SFileInfo>> lclsFilesGroupDict= new Dictionary<string, List<SFileInfo>>();
                // UserID == iUserID compares nullable Guids. A null iUserID therefore selects
                // files that carry no user ID, and a given user never matches such files.
                // LessonPosition.Value is read only after the other tests pass.
                foreach (SFileInfo lclsFile in iLocalFiles.Values)
                {
                    // Only one lesson's files are loaded: matching user, content and position.
                    // Files from all devices are included.
                    if (lclsFile.FileLogicalType == FileLogicalTypesEnum.RoamingLessonTasksData && lclsFile.UserID==iUserID && lclsFile.ContentShortID==iContentShortID && lclsFile.LessonPosition.Value==iLessonPosition)
                    {
                        List<SFileInfo> lclsGroup;
                        if (!lclsFilesGroupTasks.TryGetValue(lclsFile.NameWithoutVersionAndExtension, out lclsGroup))
                        {
                            lclsGroup = new List<SFileInfo>();
                            lclsFilesGroupTasks.Add(lclsFile.NameWithoutVersionAndExtension, lclsGroup);
                        }
                        lclsGroup.Add(lclsFile);
                    }
                    else if (lclsFile.FileLogicalType == FileLogicalTypesEnum.RoamingLessonDictionariesData && lclsFile.UserID == iUserID && lclsFile.ContentShortID == iContentShortID && lclsFile.LessonPosition.Value == iLessonPosition)
                    {
                        List<SFileInfo> lclsGroup;
                        if (!lclsFilesGroupDict.TryGetValue(lclsFile.NameWithoutVersionAndExtension, out lclsGroup))
                        {
                            lclsGroup = new List<SFileInfo>();
                            lclsFilesGroupDict.Add(lclsFile.NameWithoutVersionAndExtension, lclsGroup);
                        }
                        lclsGroup.Add(lclsFile);
                    }
                }

                // Load dictionary data.
                foreach (List<SFileInfo> lclsFilesGroupElement in lclsFilesGroupDict.Values)
                {
                    // Within a numbered file the newest readable version wins, and older versions
                    // serve as fallbacks.
                    lclsFilesGroupElement.Sort((SFileInfo iFirstValue, SFileInfo iSecondValue) => { return (-1) * iFirstValue.Version.CompareTo(iSecondValue.Version); });
                    // Each numbered file is read independently. A device with dictionary files 0
                    // and 1 contributes the newest readable version of each, and both sets of
                    // answers are appended to that device's record.
                    foreach (SFileInfo lclsFile in lclsFilesGroupElement)
                    {
                        // iContentShortID both filters and loads, so each load uses the same
                        // content as the selection.
                        SDictionaryRoamingUserData lclsDictionaryRoamingData = CFileLogic.FileLoad<SDictionaryRoamingUserData>(this.mclsStatistics, StorageTypesEnum.Безопасное, lclsFile.Name, iContentShortID, lclsFile.SerializationMode, iLocalFiles, false, iFileSystemExceptions);
                        if (lclsDictionaryRoamingData != null)
                        {
                            lock (this.mclsStatistics)
                            {
                                SFileStatistics lclsFileStatistics = this.mclsStatistics.LocalFiles[lclsFile.Name];
                                lclsFileStatistics.DeviceID = lclsDictionaryRoamingData.DeviceID;
                                lclsFileStatistics.Version = lclsDictionaryRoamingData.Version;
                            }

                            SRoamingLessonData lclsLessonDataRoaming;
                            // Results are keyed by device. Answers from all numbered files of one
                            // device are merged into one record.
                            if (!lclsResult.TryGetValue(new SGuid(lclsDictionaryRoamingData.DeviceID), out lclsLessonDataRoaming))
                            {
                                lclsLessonDataRoaming = new SRoamingLessonData();
                                lclsLessonDataRoaming.DeviceID = lclsDictionaryRoamingData.DeviceID;
                                lclsLessonDataRoaming.LessonID = lclsDictionaryRoamingData.LessonID;
                                lclsLessonDataRoaming.UserID = lclsDictionaryRoamingData.UserID;
                                lclsResult.Add(new SGuid(lclsLessonDataRoaming.DeviceID), lclsLessonDataRoaming);
                            }

                            if (lclsLessonDataRoaming.DictionaryRoamingUserData == null)
                            {
                                // The dictionary part is created the first time a device yields
                                // dictionary data. Its DeviceID, LessonID and UserID come from
                                // that first record only.
                                lclsLessonDataRoaming.DictionaryRoamingUserData = new SDictionaryRoamingUserData();
                                lclsLessonDataRoaming.DictionaryRoamingUserData.DeviceID = lclsDictionaryRoamingData.DeviceID;
                                lclsLessonDataRoaming.DictionaryRoamingUserData.LessonID = lclsDictionaryRoamingData.LessonID;
                                lclsLessonDataRoaming.DictionaryRoamingUserData.UserID = lclsDictionaryRoamingData.UserID;
                            }

                            // Answers are appended in dictionary order of the groups, so their
                            // order across numbered files is not guaranteed.
                            lclsLessonDataRoaming.DictionaryRoamingUserData.Answers.AddRange(lclsDictionaryRoamingData.Answers);
                     
                            break;
                        }
                    }
                }

                // Load lessons task data.
                foreach (List<SFileInfo> lclsFilesGroupElement in lclsFilesGroupTasks.Values)
                {
                    lclsFilesGroupElement.Sort((SFileInfo iFirstValue, SFileInfo iSecondValue) => { return (-1) * iFirstValue.Version.CompareTo(iSecondValue.Version); });
                    foreach (SFileInfo lclsFile in lclsFilesGroupElement)
                    {
                        // Tasks are loaded like dictionaries, one readable version per numbered
                        // file.
                        SLessonTaskRoamingUserData lclsDictionaryRoamingData = CFileLogic.FileLoad<SLessonTaskRoamingUserData>(this.mclsStatistics, StorageTypesEnum.Безопасное, lclsFile.Name, iContentShortID, lclsFile.SerializationMode, iLocalFiles, false, iFileSystemExceptions);
                        if (lclsDictionaryRoamingData != null)
                        {
                            lock (this.mclsStatistics)
                            {
                                SFileStatistics lclsFileStatistics = this.mclsStatistics.LocalFiles[lclsFile.Name];
                                lclsFileStatistics.DeviceID = lclsDictionaryRoamingData.DeviceID;
                                lclsFileStatistics.Version = lclsDictionaryRoamingData.Version;
                            }

                            SRoamingLessonData lclsLessonDataRoaming;
                            // Dictionary and task data of the same device share one
                            // SRoamingLessonData entry.
                            if (!lclsResult.TryGetValue(new SGuid(lclsDictionaryRoamingData.DeviceID), out lclsLessonDataRoaming))
                            {
                                lclsLessonDataRoaming = new SRoamingLessonData();
                                lclsLessonDataRoaming.DeviceID = lclsDictionaryRoamingData.DeviceID;
                                lclsLessonDataRoaming.LessonID = lclsDictionaryRoamingData.LessonID;
                                lclsLessonDataRoaming.UserID = lclsDictionaryRoamingData.UserID;
                                lclsResult.Add(new SGuid(lclsLessonDataRoaming.DeviceID), lclsLessonDataRoaming);
                            }

                            if (lclsLessonDataRoaming.LessonTaskRoamingUserData == null)
                            {
                                // The task container mirrors the dictionary part and takes its
                                // identity from the first task record loaded for the device.
                                lclsLessonDataRoaming.LessonTaskRoamingUserData = new SLessonTaskRoamingUserData();
                                lclsLessonDataRoaming.LessonTaskRoamingUserData.DeviceID = lclsDictionaryRoamingData.DeviceID;
                                lclsLessonDataRoaming.LessonTaskRoamingUserData.UserID = lclsDictionaryRoamingData.UserID;
                                lclsLessonDataRoaming.LessonTaskRoamingUserData.LessonID = lclsDictionaryRoamingData.LessonID;
                            }

                            // Answers are appended, not replaced, so several numbered task files
                            // of one device end up in one list.
                            lclsLessonDataRoaming.LessonTaskRoamingUserData.Answers.AddRange(lclsDictionaryRoamingData.Answers);

                            break;
                        }
                    }
                }
            }
            catch (Exception lobjException)
            {
                lclsInternalException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, this, lclsInternalException, lclsTraceException, lclsMethodParameters, null);
            // The result is null only when the failure came before the map was created. Otherwise
            // it is a possibly partial map.
            return lclsResult;
        }

        /// <summary>
        /// Answers are appended to the latest numbered lesson dictionary and task files. Files are
        /// capped at FILE_ANSWERS_MAXCOUNT answers, and superseded versions are deleted after a
        /// successful save.
        /// </summary>
        public void RoamingUserContentLessonsLessonDataSave(SRoamingLessonData iLessonRoamingData, string iContentShortID, long iLessonPosition, Dictionary<string, SFileInfo> iLocalFiles, List<SFileSystemException> iFileSystemExceptions)
        {
            Object[,] lclsMethodParameters = { { "iLessonRoamingData", iLessonRoamingData }, { "iContentShortID", iContentShortID }, { "iLessonPosition", iLessonPosition }, { "iLocalFiles", iLocalFiles }, { "iFileSystemExceptions", iFileSystemExceptions } }; Exception lclsInternalException = null; CException lclsTraceException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, this, typeof(CNewSettingsLogic), "RoamingUserContentLessonsLessonDataSave(PGSettingsLogic1.SRoamingLessonData, System.String, System.Int64, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.List<ElvaNix.SFileSystemException>)", out lclsTraceException);

                // Groups
                Dictionary<string, List<SFileInfo>> lclsFilesGroupTasks = new Dictionary<string, List<SFileInfo>>();
                Dictionary<string, List<SFileInfo>> lclsFilesGroupDict = new Dictionary<string, List<SFileInfo>>();
                foreach (SFileInfo lclsFile in iLocalFiles.Values)
                {
                    // Files must match the record's DeviceID, UserID and ContentShortID and the
                    // iLessonPosition argument. The iContentShortID argument is not part of this
                    // filter. It is used only when loading and saving.
                    if (lclsFile.FileLogicalType == FileLogicalTypesEnum.RoamingLessonTasksData && lclsFile.DeviceID.Value == iLessonRoamingData.DeviceID && lclsFile.UserID==iLessonRoamingData.UserID && lclsFile.ContentShortID == iLessonRoamingData.ContentShortID && lclsFile.LessonPosition.Value == iLessonPosition)
                    {
                        List<SFileInfo> lclsGroup;
                        if (!lclsFilesGroupTasks.TryGetValue(lclsFile.NameWithoutVersionAndExtension, out lclsGroup))
                        {
                            lclsGroup = new List<SFileInfo>();
                            lclsFilesGroupTasks.Add(lclsFile.NameWithoutVersionAndExtension, lclsGroup);
                        }
                        lclsGroup.Add(lclsFile);
                    }
                    else if (lclsFile.FileLogicalType == FileLogicalTypesEnum.RoamingLessonDictionariesData && lclsFile.DeviceID.Value == iLessonRoamingData.DeviceID && lclsFile.UserID == iLessonRoamingData.UserID && lclsFile.ContentShortID == iLessonRoamingData.ContentShortID && lclsFile.LessonPosition.Value == iLessonPosition)
                    {
                        List<SFileInfo> lclsGroup;
                        if (!lclsFilesGroupDict.TryGetValue(lclsFile.NameWithoutVersionAndExtension, out lclsGroup))
                        {
                            lclsGroup = new List<SFileInfo>();
                            lclsFilesGroupDict.Add(lclsFile.NameWithoutVersionAndExtension, lclsGroup);
                        }
                        lclsGroup.Add(lclsFile);
                    }
                }

                // Save dictionary data.
                if (iLessonRoamingData.DictionaryRoamingUserData != null)
                {
                    // Find latest file.
                    List<SFileInfo> lclsFilesGroupLatest = null;
                    // Null means no file of this kind exists yet, and the first new file will be
                    // number 0.
                    long? lngFileNumberMaximum = null;

                    // Dictionary enumeration order does not matter, because the loop keeps
                    // whichever group has the largest FileNumber. Groups for files 0, 1 and 2 make
                    // file 2's group the latest.
                    foreach (KeyValuePair<string, List<SFileInfo>> lclsFilesGroupItem in lclsFilesGroupDict)
                    {
                        if (lngFileNumberMaximum.HasValue)
                        {
                            // Groups are keyed by the name without version. Their first entry's
                            // FileNumber picks the highest-numbered file, which is the only one
                            // that may be appended to. Earlier numbers count as full.
                            if (lngFileNumberMaximum.Value < lclsFilesGroupItem.Value[0].FileNumber)
                            {
                                lngFileNumberMaximum = lclsFilesGroupItem.Value[0].FileNumber;
                                lclsFilesGroupLatest = lclsFilesGroupItem.Value;
                            }
                        }
                        else
                        {
                            // The first group seen seeds the maximum, so a single group becomes
                            // the latest one.
                            lngFileNumberMaximum =  lclsFilesGroupItem.Value[0].FileNumber;
                            lclsFilesGroupLatest = lclsFilesGroupItem.Value;
                        }
                    }

                    // Read current file.
                    SDictionaryRoamingUserData lclsDictionaryRoamingData = null;
                    // lclsFileChange names where the current chunk will be written. Null means the
                    // loop must build a new name.
                    SFileInfo lclsFileChange = null;
                    // The number stays null until an existing file is found. The loop uses it to
                    // tell "continue after file N" from "start at 0".
                    long? lngFileNumberNew = null;
                    // A reopened file gets its current version plus one. A brand-new file starts
                    // at version 1.
                    long lngVersionNew = 1;
                    if (lclsFilesGroupLatest != null)
                    {
                        // Sorting puts the newest version of the latest numbered file first. Only
                        // that version is reopened, and older versions are not tried if it fails
                        // to load.
                        lclsFilesGroupLatest.Sort((SFileInfo iFirstValue, SFileInfo iSecondValue) => { return (-1) * iFirstValue.Version.CompareTo(iSecondValue.Version); });
                        lclsFileChange = lclsFilesGroupLatest[0];

                        // The reopened file is read with the given iContentShortID, in whatever
                        // mode it was stored.
                        lclsDictionaryRoamingData = CFileLogic.FileLoad<SDictionaryRoamingUserData>(this.mclsStatistics, StorageTypesEnum.Безопасное, lclsFileChange.Name, iContentShortID, lclsFileChange.SerializationMode, iLocalFiles, false, iFileSystemExceptions);
                        if (lclsDictionaryRoamingData != null)
                        {
                            lock (this.mclsStatistics)
                            {
                                SFileStatistics lclsFileStatistics = this.mclsStatistics.LocalFiles[lclsFileChange.Name];
                                lclsFileStatistics.DeviceID = lclsDictionaryRoamingData.DeviceID;
                                lclsFileStatistics.Version = lclsDictionaryRoamingData.Version;
                            }

                            // A file that already holds FILE_ANSWERS_MAXCOUNT answers is not
                            // reopened. Nulling it makes the save loop start the next file number
                            // instead of growing this one.
                            if (lclsDictionaryRoamingData.Answers.Count < FILE_ANSWERS_MAXCOUNT)
                            {
                                // ContentShortID is refreshed from the incoming data before the
                                // file is written back.
                                lclsDictionaryRoamingData.ContentShortID = iLessonRoamingData.ContentShortID;

                                // Convert data to new data model. Back Compability.
                                foreach (SDictionaryUserAnswer lclsOldDictionaryAnswer in lclsDictionaryRoamingData.Answers)
                                {
                                    if (lclsOldDictionaryAnswer.TaskElementsProtoBuf == null)
                                    {
                                        lclsOldDictionaryAnswer.TaskElementsProtoBuf = new Dictionary<SGuid, PGUserDataDecl1.SUserAnswerTaskElement>();
                                    }
                                    if (lclsOldDictionaryAnswer.TaskElements != null)
                                    {
                                        foreach (PGUserDataDecl1.SUserAnswerTaskElement lclsAnswer in lclsOldDictionaryAnswer.TaskElements.Values)
                                        {
                                            lclsOldDictionaryAnswer.TaskElementsProtoBuf.Add(new SGuid(lclsAnswer.TaskElementID), lclsAnswer);
                                        }
                                        // Nulling the old map keeps the element from being written
                                        // twice in the new format.
                                        lclsOldDictionaryAnswer.TaskElements = null;
                                    }
                                }
                            }
                            else
                            {
                                lclsDictionaryRoamingData = null;
                            }
                        }

                        // The number and version are taken even if the load returned null. An
                        // unreadable or full latest file is therefore never overwritten; writing
                        // continues at its number plus one.
                        lngFileNumberNew = lclsFileChange.FileNumber;
                        // For example, latest file 2 at version 3 gives lngFileNumberNew 2 and
                        // lngVersionNew 4. A reopened file 2 is rewritten as version 4, while a
                        // full or unreadable one leads the loop to start file 3 at version 1.
                        lngVersionNew = lclsFileChange.Version+1;
                    }

                    // Create new file.
                    if (lclsDictionaryRoamingData == null)
                    {
                        // A full or unreadable latest file must not be written to, so the entry
                        // taken from it is dropped here.
                        lclsFileChange = null;
                    }

                    // Null marks "nothing saved", which is different from a failed save. Both skip
                    // the cleanup.
                    bool? blnFileSave=null;

                    // The loop walks the incoming answers by index, because the index decides both
                    // when the reopened file's next version is named (i == 0) and when the last
                    // chunk is flushed.
                    for (int i = 0; i <= iLessonRoamingData.DictionaryRoamingUserData.Answers.Count - 1; i++)
                    {
                        // A new file is started when nothing was reopened or the previous chunk
                        // was just saved. Numbering continues from the last file seen: the latest
                        // number plus one, with the version reset to 1.
                        if (lclsDictionaryRoamingData == null)
                        {
                            if (lngFileNumberNew.HasValue)
                            {
                                // lngFileNumberMaximum is kept in step with the last number used,
                                // but only lngFileNumberNew decides the next name.
                                lngFileNumberMaximum = lngFileNumberNew;
                                lngFileNumberNew = (lngFileNumberMaximum.Value + 1);
                                lngVersionNew = 1;
                            }
                            else
                            {
                                // Starting at 0 happens only when no file of this kind exists yet
                                // for the device, user, content and lesson. The first file is then
                                // number 0, version 1.
                                lngFileNumberNew = 0;
                            }

                            // A fresh record takes its identity from the incoming data. The
                            // answers it collects are only the new ones.
                            lclsDictionaryRoamingData = new SDictionaryRoamingUserData();
                            lclsDictionaryRoamingData.DeviceID = iLessonRoamingData.DeviceID;
                            lclsDictionaryRoamingData.UserID = iLessonRoamingData.UserID;
                            lclsDictionaryRoamingData.ContentShortID = iLessonRoamingData.ContentShortID;
                            lclsDictionaryRoamingData.LessonID = iLessonRoamingData.LessonID;

                            // The base name encodes device, user, content, lesson position and
                            // file number. The version is added on the next line.
                            string lstrFileNameWithoutVersionAndExtension = CFileNameLogic.RoamingLessonsContentLessonDictionariesDataFileWithoutVersionAndExtensionGet(lclsDictionaryRoamingData.DeviceID, iLessonRoamingData.UserID, iLessonRoamingData.ContentShortID, iLessonPosition, lngFileNumberNew.Value);
                            string lstrFileNameWithVersion = CFileNameLogic.FileNameWithVersionAndExtensionGet(lstrFileNameWithoutVersionAndExtension, lngVersionNew);

                            lclsFileChange = new SFileInfo();                     
                            lclsFileChange.Name = lstrFileNameWithVersion;
                            // FileNumber is set so that the entry, once added to a group, reports
                            // the number it was written under.
                            lclsFileChange.FileNumber = lngFileNumberNew.Value;
                            lclsFileChange.ContentShortID = iLessonRoamingData.ContentShortID;
                            lclsFileChange.SerializationMode = SerializationModesEnum.МассивБайт;
                            lclsFileChange.Version = lngVersionNew;

                            List<SFileInfo> lclsGroup;
                            // The lookup normally misses, since the number is one above the
                            // highest seen. The new group makes the cleanup below see the new file
                            // as the newest version of its number.
                            if (!lclsFilesGroupDict.TryGetValue(lstrFileNameWithoutVersionAndExtension, out lclsGroup))
                            {
                                lclsGroup = new List<SFileInfo>();
                                lclsFilesGroupDict.Add(lstrFileNameWithoutVersionAndExtension, lclsGroup);
                            }
                            lclsGroup.Add(lclsFileChange);
                        }
                        else if (i==0)
                        {
                            // This branch is reached only on the first answer of a reopened file.
                            // The name is rebuilt with the reopened file's number and the next
                            // version, so the loaded version is not overwritten in place.
                            string lstrFileNameWithVersion = CFileNameLogic.FileNameWithVersionAndExtensionGet(CFileNameLogic.RoamingLessonsContentLessonDictionariesDataFileWithoutVersionAndExtensionGet(lclsDictionaryRoamingData.DeviceID, iLessonRoamingData.UserID, iLessonRoamingData.ContentShortID, iLessonPosition, lngFileNumberNew.Value), lngVersionNew);
                            lclsFileChange = new SFileInfo();
                            lclsFileChange.Name = lstrFileNameWithVersion;
                            lclsFileChange.Version = lngVersionNew;
                            lclsFileChange.ContentShortID = iLessonRoamingData.ContentShortID;
                            lclsFileChange.SerializationMode = SerializationModesEnum.МассивБайт;
                            // The new entry joins the loaded file's group, so the cleanup below
                            // treats it as the newest version and deletes the one it replaces.
                            lclsFilesGroupLatest.Add(lclsFileChange);
                            lclsFilesGroupLatest.Sort((SFileInfo iFirstValue, SFileInfo iSecondValue) => { return (-1) * iFirstValue.Version.CompareTo(iSecondValue.Version); });
                        }

                        SDictionaryUserAnswer lclsAnswer = iLessonRoamingData.DictionaryRoamingUserData.Answers[i];
                        // Answers are appended to the loaded or fresh record, so a reopened file
                        // keeps its earlier answers ahead of the new ones.
                        lclsDictionaryRoamingData.Answers.Add(lclsAnswer);

                        // The chunk is written when it reaches FILE_ANSWERS_MAXCOUNT answers or
                        // when the last incoming answer is added. With a cap of 50, a reopened
                        // file holding 30 answers and 45 new answers, the reopened file is saved
                        // once it reaches 50. The remaining 25 go into a fresh file, which is
                        // saved at the final index.
                        if (lclsDictionaryRoamingData.Answers.Count >= FILE_ANSWERS_MAXCOUNT || i == iLessonRoamingData.DictionaryRoamingUserData.Answers.Count - 1)
                        {
                            // Both stamps are written on every chunk. Version takes
                            // CApplication.Version, and FileVersion takes the version in the
                            // chunk's file name, which for a fresh number is 1.
                            lclsDictionaryRoamingData.Version = CApplication.Version;
                            lclsDictionaryRoamingData.FileVersion = lngVersionNew;
                            // The save always uses МассивБайт, so a reopened file read in another
                            // mode is written back in МассивБайт.
                            blnFileSave = CFileLogic.FileSave(this.mclsStatistics, StorageTypesEnum.Безопасное, lclsFileChange.Name, iContentShortID, lclsDictionaryRoamingData, lclsDictionaryRoamingData.DeviceID, SerializationModesEnum.МассивБайт, iLocalFiles);
                            // A failed save stops the loop. blnFileSave then holds false, so the
                            // cleanup below deletes nothing, and older versions stay on disk as
                            // the readable copy.
                            if (!blnFileSave.Value)
                            {
                                break;
                            }

                            // Clearing the buffer makes the next iteration start a new file with
                            // the next file number and version 1.
                            lclsDictionaryRoamingData = null;
                            lclsFileChange = null;
                        }                        
                    }

                    // Cleanup runs only if at least one save happened and the last one succeeded.
                    // If there are no incoming answers, blnFileSave stays null and no file is
                    // touched.
                    if (blnFileSave.HasValue && blnFileSave.Value)
                    {
                        // All dictionary groups of this device, user, content and lesson are
                        // trimmed, including ones this call did not write to. Any numbered file
                        // that still had several versions ends with only its newest.
                        foreach (List<SFileInfo> lclsFilesGroupElement in lclsFilesGroupDict.Values)
                        {
                            lclsFilesGroupElement.Sort((SFileInfo iFirstValue, SFileInfo iSecondValue) => { return (-1) * iFirstValue.Version.CompareTo(iSecondValue.Version); });
                            // Each group is sorted newest first, and its newest version is kept.
                            // Every older version of the same numbered file, including the one
                            // that was reopened and rewritten, is deleted.
                            lclsFilesGroupElement.RemoveAt(0);
                            foreach (SFileInfo lclsFile in lclsFilesGroupElement)
                            {
                                CFileLogic.FileDelete(StorageTypesEnum.Безопасное, lclsFile.Name, iLocalFiles);
                            }
                        }
                    }
                }

                // Save lessons task data.
                if (iLessonRoamingData.LessonTaskRoamingUserData != null)
                {
                    // Find latest file.
                    List<SFileInfo> lclsFilesGroupLatest = null;
                    long? lngFileNumberMaximum = null;

                    // The highest-numbered task file is found the same way as for dictionaries.
                    // Task and dictionary files are numbered independently.
                    foreach (KeyValuePair<string, List<SFileInfo>> lclsFilesGroupItem in lclsFilesGroupTasks)
                    {
                        if (lngFileNumberMaximum.HasValue)
                        {
                            if (lngFileNumberMaximum.Value < lclsFilesGroupItem.Value[0].FileNumber)
                            {
                                lngFileNumberMaximum = lclsFilesGroupItem.Value[0].FileNumber;
                                lclsFilesGroupLatest = lclsFilesGroupItem.Value;
                            }
                        }
                        else
                        {
                            lngFileNumberMaximum = lclsFilesGroupItem.Value[0].FileNumber;
                            lclsFilesGroupLatest = lclsFilesGroupItem.Value;
                        }
                    }

                    // Read current file.
                    SLessonTaskRoamingUserData lclsDictionaryRoamingData = null;
                    SFileInfo lclsFileChange = null;
                    long? lngFileNumberNew = null;
                    long lngVersionNew = 1;
                    if (lclsFilesGroupLatest != null)
                    {
                        lclsFilesGroupLatest.Sort((SFileInfo iFirstValue, SFileInfo iSecondValue) => { return (-1) * iFirstValue.Version.CompareTo(iSecondValue.Version); });
                        lclsFileChange = lclsFilesGroupLatest[0];

                        // The reopened task file is read with iContentShortID in its stored mode.
                        // Its TaskElements are converted below only if it still has room.
                        lclsDictionaryRoamingData = CFileLogic.FileLoad<SLessonTaskRoamingUserData>(this.mclsStatistics, StorageTypesEnum.Безопасное, lclsFileChange.Name, iContentShortID, lclsFileChange.SerializationMode, iLocalFiles, false, iFileSystemExceptions);
                        if (lclsDictionaryRoamingData != null)
                        {
                            lock (this.mclsStatistics)
                            {
                                SFileStatistics lclsFileStatistics = this.mclsStatistics.LocalFiles[lclsFileChange.Name];
                                lclsFileStatistics.DeviceID = lclsDictionaryRoamingData.DeviceID;
                                lclsFileStatistics.Version = lclsDictionaryRoamingData.Version;
                            }

                            // Full files, those with FILE_ANSWERS_MAXCOUNT or more answers, are
                            // left as they are and writing moves on to the next file number.
                            if (lclsDictionaryRoamingData.Answers.Count < FILE_ANSWERS_MAXCOUNT)
                            {
                                // The task record's ContentShortID is refreshed from the incoming
                                // lesson data, matching the dictionary branch.
                                lclsDictionaryRoamingData.ContentShortID = iLessonRoamingData.ContentShortID;
                                // Convert data to new data model. Back Compability.
                                foreach (SLessonTaskUserAnswer lclsOldDictionaryAnswer in lclsDictionaryRoamingData.Answers)
                                {
                                    if (lclsOldDictionaryAnswer.TaskElementsProtoBuf == null)
                                    {
                                        lclsOldDictionaryAnswer.TaskElementsProtoBuf = new Dictionary<SGuid, PGUserDataDecl1.SUserAnswerTaskElement>();
                                    }
                                    if (lclsOldDictionaryAnswer.TaskElements != null)
                                    {
                                        foreach (PGUserDataDecl1.SUserAnswerTaskElement lclsAnswer in lclsOldDictionaryAnswer.TaskElements.Values)
                                        {
                                            lclsOldDictionaryAnswer.TaskElementsProtoBuf.Add(new SGuid(lclsAnswer.TaskElementID), lclsAnswer);
                                        }
                                        lclsOldDictionaryAnswer.TaskElements = null;
                                    }
                                }
                            }
                            else
                            {
                                lclsDictionaryRoamingData = null;
                            }
                        }

                        // As for dictionaries, a null load still advances numbering past the
                        // existing file, so its content is never replaced.
                        lngFileNumberNew = lclsFileChange.FileNumber;
                        // For example, latest task file 0 at version 1 holding 50 answers is full.
                        // With 5 new answers, the loop writes file 1 at version 1 holding those 5.
                        lngVersionNew = lclsFileChange.Version + 1;
                    }

                    // Create new file.
                    if (lclsDictionaryRoamingData == null)
                    {
                        lclsFileChange = null;
                    }

                    // The flag stays null when there are no task answers, so an empty list neither
                    // writes nor deletes anything.
                    bool? blnFileSave=null;

                    // This is the same chunking as the dictionary branch above. Files hold at most
                    // FILE_ANSWERS_MAXCOUNT answers, and the highest-numbered file is appended to
                    // while it has room.
                    for (int i = 0; i <= iLessonRoamingData.LessonTaskRoamingUserData.Answers.Count - 1; i++)
                    {
                        if (lclsDictionaryRoamingData == null)
                        {
                            if (lngFileNumberNew.HasValue)
                            {
                                lngFileNumberMaximum = lngFileNumberNew;
                                lngFileNumberNew = (lngFileNumberMaximum.Value + 1);
                                // Resetting the version to 1 matters after a reopened file.
                                // Otherwise a fresh number would carry the reopened file's next
                                // version.
                                lngVersionNew = 1;
                            }
                            else
                            {
                                lngFileNumberNew = 0;
                            }

                            lclsDictionaryRoamingData = new SLessonTaskRoamingUserData();
                            lclsDictionaryRoamingData.DeviceID = iLessonRoamingData.DeviceID;
                            lclsDictionaryRoamingData.UserID = iLessonRoamingData.UserID;
                            lclsDictionaryRoamingData.ContentShortID = iLessonRoamingData.ContentShortID;
                            lclsDictionaryRoamingData.LessonID = iLessonRoamingData.LessonID;

                            // Task files use their own name builder, with the same parts as the
                            // dictionary names.
                            string lstrFileNameWithoutVersionAndExtension = CFileNameLogic.RoamingLessonsContentLessonTasksDataFileWithoutVersionAndExtensionGet(lclsDictionaryRoamingData.DeviceID, iLessonRoamingData.UserID, iLessonRoamingData.ContentShortID, iLessonPosition, lngFileNumberNew.Value);
                            string lstrFileNameWithVersion = CFileNameLogic.FileNameWithVersionAndExtensionGet(lstrFileNameWithoutVersionAndExtension, lngVersionNew);

                            lclsFileChange = new SFileInfo();
                            lclsFileChange.Name = lstrFileNameWithVersion;
                            lclsFileChange.FileNumber = lngFileNumberNew.Value;
                            lclsFileChange.ContentShortID = iLessonRoamingData.ContentShortID;
                            lclsFileChange.SerializationMode = SerializationModesEnum.МассивБайт;
                            lclsFileChange.Version = lngVersionNew;

                            List<SFileInfo> lclsGroup;
                            if (!lclsFilesGroupTasks.TryGetValue(lstrFileNameWithoutVersionAndExtension, out lclsGroup))
                            {
                                lclsGroup = new List<SFileInfo>();
                                lclsFilesGroupTasks.Add(lstrFileNameWithoutVersionAndExtension, lclsGroup);
                            }
                            lclsGroup.Add(lclsFileChange);
                        }
                        else if (i == 0)
                        {
                            string lstrFileNameWithVersion = CFileNameLogic.FileNameWithVersionAndExtensionGet(CFileNameLogic.RoamingLessonsContentLessonTasksDataFileWithoutVersionAndExtensionGet(lclsDictionaryRoamingData.DeviceID, iLessonRoamingData.UserID, iLessonRoamingData.ContentShortID, iLessonPosition, lngFileNumberNew.Value), lngVersionNew);
                            lclsFileChange = new SFileInfo();
                            lclsFileChange.Name = lstrFileNameWithVersion;
                            lclsFileChange.Version = lngVersionNew;
                            lclsFileChange.ContentShortID = iLessonRoamingData.ContentShortID;
                            lclsFileChange.SerializationMode = SerializationModesEnum.МассивБайт;
                            lclsFilesGroupLatest.Add(lclsFileChange);
                            lclsFilesGroupLatest.Sort((SFileInfo iFirstValue, SFileInfo iSecondValue) => { return (-1) * iFirstValue.Version.CompareTo(iSecondValue.Version); });
                        }

                        SLessonTaskUserAnswer lclsAnswer = iLessonRoamingData.LessonTaskRoamingUserData.Answers[i];
                        lclsDictionaryRoamingData.Answers.Add(lclsAnswer);

                        // A chunk is flushed when it holds FILE_ANSWERS_MAXCOUNT answers or at the
                        // final incoming index, whichever comes first.
                        if (lclsDictionaryRoamingData.Answers.Count >= FILE_ANSWERS_MAXCOUNT || i == iLessonRoamingData.LessonTaskRoamingUserData.Answers.Count - 1)
                        {
                            lclsDictionaryRoamingData.Version = CApplication.Version;
                            lclsDictionaryRoamingData.FileVersion = lngVersionNew;
                            blnFileSave = CFileLogic.FileSave(this.mclsStatistics, StorageTypesEnum.Безопасное, lclsFileChange.Name, iContentShortID, lclsDictionaryRoamingData, lclsDictionaryRoamingData.DeviceID, SerializationModesEnum.МассивБайт, iLocalFiles);
                            if (!blnFileSave.Value)
                            {
                                break;
                            }

                            // Only the buffer is cleared here. The next iteration starts a new
                            // file because the buffer is null, and it builds a fresh
                            // lclsFileChange there.
                            lclsDictionaryRoamingData = null;
                        }
                    }

                    // Older versions of every task group are deleted only after the last chunk was
                    // saved successfully.
                    if (blnFileSave.HasValue && blnFileSave.Value)
                    {
                        // Every task group is trimmed to its newest version, whether or not this
                        // call wrote to it.
                        foreach (List<SFileInfo> lclsFilesGroupElement in lclsFilesGroupTasks.Values)
                        {
                            lclsFilesGroupElement.Sort((SFileInfo iFirstValue, SFileInfo iSecondValue) => { return (-1) * iFirstValue.Version.CompareTo(iSecondValue.Version); });
                            lclsFilesGroupElement.RemoveAt(0);
                            foreach (SFileInfo lclsFile in lclsFilesGroupElement)
                            {
                                CFileLogic.FileDelete(StorageTypesEnum.Безопасное, lclsFile.Name, iLocalFiles);
                            }
                        }
                    }
                }
            }
            catch (Exception lobjException)
            {
                lclsInternalException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, this, lclsInternalException, lclsTraceException, lclsMethodParameters, null);
        }

        /// <summary>
        /// Learn, round and exam answers of one dictionary are appended to capped numbered files
        /// for the given content type.
        /// </summary>
        public void RoamingUserDictionaryDataSave(ContentTypesEnum iContentType, SRoamingDictionaryData iDictionaryRoamingData, string iContentShortID, Dictionary<string, SFileInfo> iLocalFiles, List<SFileSystemException> iFileSystemExceptions)
        {
            Object[,] lclsMethodParameters = { { "iContentType", iContentType }, { "iDictionaryRoamingData", iDictionaryRoamingData }, { "iContentShortID", iContentShortID }, { "iLocalFiles", iLocalFiles }, { "iFileSystemExceptions", iFileSystemExceptions } }; Exception lclsInternalException = null; CException lclsTraceException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, this, typeof(CNewSettingsLogic), "RoamingUserDictionaryDataSave(GarviViaCommonLogicDecl1.ContentTypesEnum, PGSettingsLogic1.SRoamingDictionaryData, System.String, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.List<ElvaNix.SFileSystemException>)", out lclsTraceException);

                // Only lesson and dictionary content have file-name builders below. Any other type
                // raises a system exception, which the catch records, before any file is read or
                // written.
                if (iContentType != ContentTypesEnum.Урок && iContentType != ContentTypesEnum.Словарь)
                {
                    CExceptionService.SystemExceptionThrow("Тип контента не поддерживается", "Тип контента", iContentType);
                }

                // Groups

                // Learn
                Dictionary<string, List<SFileInfo>> lclsFilesGroupLearn = new Dictionary<string, List<SFileInfo>>();

                // LearnRounds
                Dictionary<Guid, Dictionary<string, List<SFileInfo>>> lclsFilesGroupLearnRounds = new Dictionary<Guid, Dictionary<string, List<SFileInfo>>>();

                // Exams
                Dictionary<Guid, Dictionary<string, List<SFileInfo>>> lclsFilesGroupExams= new Dictionary<Guid, Dictionary<string, List<SFileInfo>>>();

                // One pass sorts matching files into three structures. Learn groups are keyed by
                // base name, and round and exam groups first by their round or exam ID, then by
                // base name.
                foreach (SFileInfo lclsFile in iLocalFiles.Values)
                {
                    // Only files of the same device, user, content and dictionary are collected.
                    // Data saved on other devices is never rewritten here.
                    if (lclsFile.FileLogicalType == FileLogicalTypesEnum.RoamingDictionaryContentDictionaryLearnData && lclsFile.DeviceID.Value == iDictionaryRoamingData.DeviceID && lclsFile.UserID == iDictionaryRoamingData.UserID && lclsFile.ContentShortID == iDictionaryRoamingData.ContentShortID && lclsFile.DictionaryShortID == iDictionaryRoamingData.DictionaryShortID)
                    {
                        List<SFileInfo> lclsGroup;
                        if (!lclsFilesGroupLearn.TryGetValue(lclsFile.NameWithoutVersionAndExtension, out lclsGroup))
                        {
                            lclsGroup = new List<SFileInfo>();
                            lclsFilesGroupLearn.Add(lclsFile.NameWithoutVersionAndExtension, lclsGroup);
                        }
                        lclsGroup.Add(lclsFile);
                    }
                    else if ((lclsFile.FileLogicalType == FileLogicalTypesEnum.RoamingDictionaryContentDictionaryLearnRoundData || lclsFile.FileLogicalType == FileLogicalTypesEnum.RoamingLessonsContentDictionaryLearnRoundData) && lclsFile.DeviceID.Value == iDictionaryRoamingData.DeviceID && lclsFile.UserID == iDictionaryRoamingData.UserID && lclsFile.ContentShortID == iDictionaryRoamingData.ContentShortID && lclsFile.DictionaryShortID == iDictionaryRoamingData.DictionaryShortID)
                    {
                        // Round files of both the lesson-content and dictionary-content kinds are
                        // accepted here. The learn filter above takes only the
                        // RoamingDictionaryContentDictionaryLearnData kind.
                        Dictionary<string, List<SFileInfo>> lclsGroupLearnRound;
                        // DictionaryLearnRoundID.Value must be set on every matching round entry.
                        // A missing one throws and ends the method through the catch.
                        if (!lclsFilesGroupLearnRounds.TryGetValue(lclsFile.DictionaryLearnRoundID.Value, out lclsGroupLearnRound))
                        {
                            lclsGroupLearnRound = new Dictionary<string, List<SFileInfo>>();
                            lclsFilesGroupLearnRounds.Add(lclsFile.DictionaryLearnRoundID.Value, lclsGroupLearnRound);
                        }

                        List<SFileInfo> lclsGroup;
                        if (!lclsGroupLearnRound.TryGetValue(lclsFile.NameWithoutVersionAndExtension, out lclsGroup))
                        {
                            lclsGroup = new List<SFileInfo>();
                            lclsGroupLearnRound.Add(lclsFile.NameWithoutVersionAndExtension, lclsGroup);
                        }
                        lclsGroup.Add(lclsFile);
                    }
                    else if ((lclsFile.FileLogicalType == FileLogicalTypesEnum.RoamingDictionaryContentDictionaryExamData || lclsFile.FileLogicalType == FileLogicalTypesEnum.RoamingLessonsContentDictionaryExamData) && lclsFile.DeviceID.Value == iDictionaryRoamingData.DeviceID && lclsFile.UserID == iDictionaryRoamingData.UserID && lclsFile.ContentShortID == iDictionaryRoamingData.ContentShortID && lclsFile.DictionaryShortID == iDictionaryRoamingData.DictionaryShortID)
                    {
                        Dictionary<string, List<SFileInfo>> lclsGroupExam;
                        // Exam entries are grouped by DictionaryExamID.Value in the same way, and
                        // that value must likewise be present.
                        if (!lclsFilesGroupExams.TryGetValue(lclsFile.DictionaryExamID.Value, out lclsGroupExam))
                        {
                            lclsGroupExam = new Dictionary<string, List<SFileInfo>>();
                            lclsFilesGroupExams.Add(lclsFile.DictionaryExamID.Value, lclsGroupExam);
                        }

                        List<SFileInfo> lclsGroup;
                        if (!lclsGroupExam.TryGetValue(lclsFile.NameWithoutVersionAndExtension, out lclsGroup))
                        {
                            lclsGroup = new List<SFileInfo>();
                            lclsGroupExam.Add(lclsFile.NameWithoutVersionAndExtension, lclsGroup);
                        }
                        lclsGroup.Add(lclsFile);
                    }
                }

                // Save roaming learn data of the dictionary.
                if (iDictionaryRoamingData.LearnRoamingUserData != null)
                {
                    // Find latest file.
                    List<SFileInfo> lclsFilesGroupLatest = null;
                    long? lngFileNumberMaximum = null;

                    // The latest learn file is found across all learn groups of this device, user,
                    // content and dictionary.
                    foreach (KeyValuePair<string, List<SFileInfo>> lclsFilesGroupItem in lclsFilesGroupLearn)
                    {
                        if (lngFileNumberMaximum.HasValue)
                        {
                            if (lngFileNumberMaximum.Value < lclsFilesGroupItem.Value[0].FileNumber)
                            {
                                lngFileNumberMaximum = lclsFilesGroupItem.Value[0].FileNumber;
                                lclsFilesGroupLatest = lclsFilesGroupItem.Value;
                            }
                        }
                        else
                        {
                            lngFileNumberMaximum = lclsFilesGroupItem.Value[0].FileNumber;
                            lclsFilesGroupLatest = lclsFilesGroupItem.Value;
                        }
                    }

                    // Read current file.
                    SNewDictionaryRoamingUserData lclsDictionaryRoamingData = null;
                    SFileInfo lclsFileChange = null;
                    long? lngFileNumberNew = null;
                    long lngVersionNew = 1;
                    // The block is skipped when the device has no learn file for this dictionary
                    // yet, and numbering then starts at 0.
                    if (lclsFilesGroupLatest != null)
                    {
                        lclsFilesGroupLatest.Sort((SFileInfo iFirstValue, SFileInfo iSecondValue) => { return (-1) * iFirstValue.Version.CompareTo(iSecondValue.Version); });
                        lclsFileChange = lclsFilesGroupLatest[0];

                        // Learn data is read as SNewDictionaryRoamingUserData. No TaskElements
                        // conversion is done for these record types, unlike the lesson and exam
                        // savers.
                        lclsDictionaryRoamingData = CFileLogic.FileLoad<SNewDictionaryRoamingUserData>(this.mclsStatistics, StorageTypesEnum.Безопасное, lclsFileChange.Name, iContentShortID, lclsFileChange.SerializationMode, iLocalFiles, false, iFileSystemExceptions);
                        if (lclsDictionaryRoamingData != null)
                        {
                            lock (this.mclsStatistics)
                            {
                                SFileStatistics lclsFileStatistics = this.mclsStatistics.LocalFiles[lclsFileChange.Name];
                                lclsFileStatistics.DeviceID = lclsDictionaryRoamingData.DeviceID;
                                lclsFileStatistics.Version = lclsDictionaryRoamingData.Version;
                            }

                            // LearnAnswers is the list checked here, not Answers, because this
                            // record type keeps learn answers under that name.
                            if (lclsDictionaryRoamingData.LearnAnswers.Count < FILE_ANSWERS_MAXCOUNT)
                            {
                                lclsDictionaryRoamingData.ContentShortID = iDictionaryRoamingData.ContentShortID;
                            }
                            else
                            {
                                lclsDictionaryRoamingData = null;
                            }
                        }

                        lngFileNumberNew = lclsFileChange.FileNumber;
                        lngVersionNew = lclsFileChange.Version + 1;
                    }

                    // Create new file.
                    if (lclsDictionaryRoamingData == null)
                    {
                        lclsFileChange = null;
                    }

                    // The flag stays null until the first flush. It ends as the result of the last
                    // FileSave attempted for learn data.
                    bool? blnFileSave=null;

                    // Learn answers are split into files of at most FILE_ANSWERS_MAXCOUNT. The
                    // newest numbered file is topped up first, then new numbers follow. For
                    // example, a full file 3 with 10 new answers gives file 4, version 1, holding
                    // 10 answers.
                    for (int i = 0; i <= iDictionaryRoamingData.LearnRoamingUserData.LearnAnswers.Count - 1; i++)
                    {
                        if (lclsDictionaryRoamingData == null)
                        {
                            if (lngFileNumberNew.HasValue)
                            {
                                lngFileNumberMaximum = lngFileNumberNew;
                                lngFileNumberNew = (lngFileNumberMaximum.Value + 1);
                                lngVersionNew = 1;
                            }
                            else
                            {
                                lngFileNumberNew = 0;
                            }

                            // A fresh learn record copies device, user, content and dictionary
                            // identity from the incoming data, then receives up to
                            // FILE_ANSWERS_MAXCOUNT answers.
                            lclsDictionaryRoamingData = new SNewDictionaryRoamingUserData();
                            lclsDictionaryRoamingData.DeviceID = iDictionaryRoamingData.DeviceID;
                            lclsDictionaryRoamingData.UserID = iDictionaryRoamingData.UserID;
                            lclsDictionaryRoamingData.ContentShortID = iDictionaryRoamingData.ContentShortID;
                            lclsDictionaryRoamingData.DictionaryShortID = iDictionaryRoamingData.DictionaryShortID;

                            // The learn name is built with
                            // RoamingLessonsContentDictionaryLearnDataFileWithoutVersionAndExtensionGet
                            // for both content types. Only rounds and exams switch builder on
                            // iContentType.
                            string lstrFileNameWithoutVersionAndExtension = CFileNameLogic.RoamingLessonsContentDictionaryLearnDataFileWithoutVersionAndExtensionGet(lclsDictionaryRoamingData.DeviceID, lclsDictionaryRoamingData.UserID, iDictionaryRoamingData.ContentShortID, lclsDictionaryRoamingData.DictionaryShortID, lngFileNumberNew.Value);
                            string lstrFileNameWithVersion = CFileNameLogic.FileNameWithVersionAndExtensionGet(lstrFileNameWithoutVersionAndExtension, lngVersionNew);

                            lclsFileChange = new SFileInfo();
                            lclsFileChange.Name = lstrFileNameWithVersion;
                            lclsFileChange.FileNumber = lngFileNumberNew.Value;
                            lclsFileChange.SerializationMode = SerializationModesEnum.МассивБайт;
                            lclsFileChange.Version = lngVersionNew;
                            lclsFileChange.ContentShortID = iDictionaryRoamingData.ContentShortID;

                            List<SFileInfo> lclsGroup;
                            if (!lclsFilesGroupLearn.TryGetValue(lstrFileNameWithoutVersionAndExtension, out lclsGroup))
                            {
                                lclsGroup = new List<SFileInfo>();
                                lclsFilesGroupLearn.Add(lstrFileNameWithoutVersionAndExtension, lclsGroup);
                            }
                            lclsGroup.Add(lclsFileChange);
                        }
                        else if (i == 0)
                        {
                            // The reopened learn file gets its next version under the same builder
                            // and file number.
                            string lstrFileNameWithVersion = CFileNameLogic.FileNameWithVersionAndExtensionGet(CFileNameLogic.RoamingLessonsContentDictionaryLearnDataFileWithoutVersionAndExtensionGet(lclsDictionaryRoamingData.DeviceID, lclsDictionaryRoamingData.UserID, iDictionaryRoamingData.ContentShortID, lclsDictionaryRoamingData.DictionaryShortID, lngFileNumberNew.Value), lngVersionNew);
                            lclsFileChange = new SFileInfo();
                            lclsFileChange.Name = lstrFileNameWithVersion;
                            lclsFileChange.Version = lngVersionNew;
                            lclsFileChange.ContentShortID = iDictionaryRoamingData.ContentShortID;
                            lclsFileChange.SerializationMode = SerializationModesEnum.МассивБайт;
                            lclsFilesGroupLatest.Add(lclsFileChange);
                            lclsFilesGroupLatest.Sort((SFileInfo iFirstValue, SFileInfo iSecondValue) => { return (-1) * iFirstValue.Version.CompareTo(iSecondValue.Version); });
                        }

                        SNewDictionaryUserAnswer lclsAnswer = iDictionaryRoamingData.LearnRoamingUserData.LearnAnswers[i];
                        // LearnAnswers is both counted and filled here, matching the check made
                        // when the latest file was read.
                        lclsDictionaryRoamingData.LearnAnswers.Add(lclsAnswer);

                        if (lclsDictionaryRoamingData.LearnAnswers.Count >= FILE_ANSWERS_MAXCOUNT ||  i == iDictionaryRoamingData.LearnRoamingUserData.LearnAnswers.Count - 1)
                        {
                            lclsDictionaryRoamingData.Version = CApplication.Version;
                            // FileVersion matches the version part of lclsFileChange.Name for this
                            // chunk.
                            lclsDictionaryRoamingData.FileVersion = lngVersionNew;
                            // The name from lclsFileChange decides where the chunk goes. On the
                            // first chunk it is either the reopened file's next version or a newly
                            // numbered file.
                            blnFileSave= CFileLogic.FileSave(this.mclsStatistics, StorageTypesEnum.Безопасное, lclsFileChange.Name, iContentShortID, lclsDictionaryRoamingData, lclsDictionaryRoamingData.DeviceID, SerializationModesEnum.МассивБайт, iLocalFiles);
                            if (!blnFileSave.Value)
                            {
                                break;
                            }

                            lclsDictionaryRoamingData = null;
                            lclsFileChange = null;
                        }                  
                    }
                    
                    // Each learn group keeps only its newest version once every chunk up to the
                    // last has been saved.
                    if (blnFileSave.HasValue && blnFileSave.Value)
                    {
                        foreach (List<SFileInfo> lclsFilesGroupElement in lclsFilesGroupLearn.Values)
                        {
                            lclsFilesGroupElement.Sort((SFileInfo iFirstValue, SFileInfo iSecondValue) => { return (-1) * iFirstValue.Version.CompareTo(iSecondValue.Version); });
                            lclsFilesGroupElement.RemoveAt(0);
                            foreach (SFileInfo lclsFile in lclsFilesGroupElement)
                            {
                                CFileLogic.FileDelete(StorageTypesEnum.Безопасное, lclsFile.Name, iLocalFiles);
                            }
                        }
                    }
                }

                // Save roaming learn rounds data of the dictionary.
                foreach (SNewDictionaryLearnRoundRoamingUserData lclsDictionaryLearnRoundRoamingData in iDictionaryRoamingData.LearnRoundRoamingUserDatas.Values)
                {
                    // Find latest file.
                    bool? blnFileSave = null;
                    // Each round starts its own search state, so numbering, reopening and cleanup
                    // never cross from one round to another.
                    List<SFileInfo> lclsFilesGroupLatest = null;
                    long? lngFileNumberMaximum = null;

                    Dictionary<string, List<SFileInfo>> lclsFilesGroupLearnRound;
                    // A round with no files yet gets an empty group map. The search below then
                    // finds nothing and numbering starts at 0.
                    if (!lclsFilesGroupLearnRounds.TryGetValue(lclsDictionaryLearnRoundRoamingData.DictionaryLearnRoundID, out lclsFilesGroupLearnRound))
                    {
                        lclsFilesGroupLearnRound = new Dictionary<string, List<SFileInfo>>();
                        // Registering the empty map in lclsFilesGroupLearnRounds lets new files of
                        // this round be recorded in the same structure the cleanup walks.
                        lclsFilesGroupLearnRounds.Add(lclsDictionaryLearnRoundRoamingData.DictionaryLearnRoundID, lclsFilesGroupLearnRound);
                    }

                    // The highest file number within this one round is found. Each round ID is
                    // numbered independently.
                    foreach (KeyValuePair<string, List<SFileInfo>> lclsFilesGroupItem in lclsFilesGroupLearnRound)
                    {
                        if (lngFileNumberMaximum.HasValue)
                        {
                            if (lngFileNumberMaximum.Value < lclsFilesGroupItem.Value[0].FileNumber)
                            {
                                lngFileNumberMaximum = lclsFilesGroupItem.Value[0].FileNumber;
                                lclsFilesGroupLatest = lclsFilesGroupItem.Value;
                            }
                        }
                        else
                        {
                            lngFileNumberMaximum = lclsFilesGroupItem.Value[0].FileNumber;
                            lclsFilesGroupLatest = lclsFilesGroupItem.Value;
                        }
                    }

                    // Read current file.
                    SNewDictionaryLearnRoundRoamingUserData lclsDictionaryRoamingData = null;
                    SFileInfo lclsFileChange = null;
                    long? lngFileNumberNew = null;
                    long lngVersionNew = 1;
                    // The block is entered only when the round already has files on this device.
                    if (lclsFilesGroupLatest != null)
                    {
                        lclsFilesGroupLatest.Sort((SFileInfo iFirstValue, SFileInfo iSecondValue) => { return (-1) * iFirstValue.Version.CompareTo(iSecondValue.Version); });
                        lclsFileChange = lclsFilesGroupLatest[0];

                        // Only the newest version of the round's highest-numbered file is
                        // reopened. Round records count Answers, not LearnAnswers.
                        lclsDictionaryRoamingData = CFileLogic.FileLoad<SNewDictionaryLearnRoundRoamingUserData>(this.mclsStatistics, StorageTypesEnum.Безопасное, lclsFileChange.Name, iContentShortID, lclsFileChange.SerializationMode, iLocalFiles, false, iFileSystemExceptions);
                        if (lclsDictionaryRoamingData != null)
                        {
                            lock (this.mclsStatistics)
                            {
                                SFileStatistics lclsFileStatistics = this.mclsStatistics.LocalFiles[lclsFileChange.Name];
                                lclsFileStatistics.DeviceID = lclsDictionaryRoamingData.DeviceID;
                                lclsFileStatistics.Version = lclsDictionaryRoamingData.Version;
                            }

                            if (lclsDictionaryRoamingData.Answers.Count < FILE_ANSWERS_MAXCOUNT)
                            {
                                lclsDictionaryRoamingData.ContentShortID = iDictionaryRoamingData.ContentShortID;
                            }
                            else
                            {
                                lclsDictionaryRoamingData = null;
                            }
                        }

                        lngFileNumberNew = lclsFileChange.FileNumber;
                        // For example, round file 1 at version 2 holds 20 answers and 40 new
                        // answers arrive. File 1 is rewritten as version 3 after 30 more answers,
                        // and the last 10 go to file 2 at version 1.
                        lngVersionNew = lclsFileChange.Version + 1;
                    }

                    // Create new file.
                    if (lclsDictionaryRoamingData == null)
                    {
                        lclsFileChange = null;
                    }

                    // Rounds use the same chunking as learn data, with FILE_ANSWERS_MAXCOUNT
                    // answers per file.
                    for (int i = 0; i <= lclsDictionaryLearnRoundRoamingData.Answers.Count - 1; i++)
                    {
                        if (lclsDictionaryRoamingData == null)
                        {
                            if (lngFileNumberNew.HasValue)
                            {
                                lngFileNumberMaximum = lngFileNumberNew;
                                lngFileNumberNew = (lngFileNumberMaximum.Value + 1);
                                lngVersionNew = 1;
                            }
                            else
                            {
                                lngFileNumberNew = 0;
                            }

                            lclsDictionaryRoamingData = new SNewDictionaryLearnRoundRoamingUserData();
                            lclsDictionaryRoamingData.DeviceID = lclsDictionaryLearnRoundRoamingData.DeviceID;
                            lclsDictionaryRoamingData.UserID = lclsDictionaryLearnRoundRoamingData.UserID;
                            lclsDictionaryRoamingData.ContentShortID = iDictionaryRoamingData.ContentShortID;
                            lclsDictionaryRoamingData.DictionaryShortID = lclsDictionaryLearnRoundRoamingData.DictionaryShortID;
                            // The round ID goes into both the record and the name, so files of
                            // different rounds never share a base name.
                            lclsDictionaryRoamingData.DictionaryLearnRoundID = lclsDictionaryLearnRoundRoamingData.DictionaryLearnRoundID;

                            string lstrFileNameWithoutVersionAndExtension=null;
                            // Lesson content and dictionary content use different name builders.
                            // The check at the top of the method limits iContentType to these two,
                            // so the name is set whenever that check lets the call continue.
                            if(iContentType==ContentTypesEnum.Урок)
                            {
                                lstrFileNameWithoutVersionAndExtension = CFileNameLogic.RoamingLessonsContentDictionaryLearnRoundDataFileWithoutVersionAndExtensionGet(lclsDictionaryRoamingData.DeviceID, lclsDictionaryRoamingData.UserID, iDictionaryRoamingData.ContentShortID, lclsDictionaryRoamingData.DictionaryShortID, lclsDictionaryRoamingData.DictionaryLearnRoundID, lngFileNumberNew.Value);
                            }
                            else if(iContentType==ContentTypesEnum.Словарь)
                            {
                                lstrFileNameWithoutVersionAndExtension = CFileNameLogic.RoamingDictionaryContentDictionaryLearnRoundDataFileWithoutVersionAndExtensionGet(lclsDictionaryRoamingData.DeviceID, lclsDictionaryRoamingData.UserID, iDictionaryRoamingData.ContentShortID, lclsDictionaryRoamingData.DictionaryShortID, lclsDictionaryRoamingData.DictionaryLearnRoundID, lngFileNumberNew.Value);
                            }

                            string lstrFileNameWithVersion = CFileNameLogic.FileNameWithVersionAndExtensionGet(lstrFileNameWithoutVersionAndExtension, lngVersionNew);

                            lclsFileChange = new SFileInfo();
                            lclsFileChange.Name = lstrFileNameWithVersion;
                            lclsFileChange.FileNumber = lngFileNumberNew.Value;
                            lclsFileChange.SerializationMode = SerializationModesEnum.МассивБайт;
                            lclsFileChange.Version = lngVersionNew;
                            lclsFileChange.ContentShortID = iDictionaryRoamingData.ContentShortID;

                            List<SFileInfo> lclsGroup;
                            if (!lclsFilesGroupLearnRound.TryGetValue(lstrFileNameWithoutVersionAndExtension, out lclsGroup))
                            {
                                lclsGroup = new List<SFileInfo>();
                                lclsFilesGroupLearnRound.Add(lstrFileNameWithoutVersionAndExtension, lclsGroup);
                            }
                            lclsGroup.Add(lclsFileChange);
                        }
                        else if (i == 0)
                        {
                            // The name is rebuilt with the same builder choice as for a new file,
                            // using the reopened number and the next version.
                            string lstrFileNameWithVersion=null;
                            if (iContentType == ContentTypesEnum.Урок)
                            {                                
                                lstrFileNameWithVersion = CFileNameLogic.FileNameWithVersionAndExtensionGet(CFileNameLogic.RoamingLessonsContentDictionaryLearnRoundDataFileWithoutVersionAndExtensionGet(lclsDictionaryRoamingData.DeviceID, lclsDictionaryRoamingData.UserID, iDictionaryRoamingData.ContentShortID, lclsDictionaryRoamingData.DictionaryShortID, lclsDictionaryRoamingData.DictionaryLearnRoundID, lngFileNumberNew.Value), lngVersionNew);
                            }
                            else if (iContentType == ContentTypesEnum.Словарь)
                            {
                                lstrFileNameWithVersion = CFileNameLogic.FileNameWithVersionAndExtensionGet(CFileNameLogic.RoamingDictionaryContentDictionaryLearnRoundDataFileWithoutVersionAndExtensionGet(lclsDictionaryRoamingData.DeviceID, lclsDictionaryRoamingData.UserID, iDictionaryRoamingData.ContentShortID, lclsDictionaryRoamingData.DictionaryShortID, lclsDictionaryRoamingData.DictionaryLearnRoundID, lngFileNumberNew.Value), lngVersionNew);
                            }

                            lclsFileChange = new SFileInfo();
                            lclsFileChange.Name = lstrFileNameWithVersion;
                            lclsFileChange.Version = lngVersionNew;
                            lclsFileChange.ContentShortID = iDictionaryRoamingData.ContentShortID;
                            lclsFileChange.SerializationMode = SerializationModesEnum.МассивБайт;
                            lclsFilesGroupLatest.Add(lclsFileChange);
                            lclsFilesGroupLatest.Sort((SFileInfo iFirstValue, SFileInfo iSecondValue) => { return (-1) * iFirstValue.Version.CompareTo(iSecondValue.Version); });
                        }

                        SNewDictionaryUserAnswer lclsAnswer = lclsDictionaryLearnRoundRoamingData.Answers[i];
                        lclsDictionaryRoamingData.Answers.Add(lclsAnswer);

                        // The flush test counts the combined answers: the stored ones of a
                        // reopened round file plus the new ones added so far.
                        if (lclsDictionaryRoamingData.Answers.Count >= FILE_ANSWERS_MAXCOUNT || i == lclsDictionaryLearnRoundRoamingData.Answers.Count - 1)
                        {
                            lclsDictionaryRoamingData.Version = CApplication.Version;
                            lclsDictionaryRoamingData.FileVersion = lngVersionNew;
                            // Chunks are saved with iContentShortID, while names and filters used
                            // the record's ContentShortID.
                            blnFileSave = CFileLogic.FileSave(this.mclsStatistics, StorageTypesEnum.Безопасное, lclsFileChange.Name, iContentShortID, lclsDictionaryRoamingData, lclsDictionaryRoamingData.DeviceID, SerializationModesEnum.МассивБайт, iLocalFiles);
                            if (!blnFileSave.Value)
                            {
                                break;
                            }

                            lclsDictionaryRoamingData = null;
                            lclsFileChange = null;
                        }
                    }

                    // The flag is declared per round, so a failed save in one round does not stop
                    // cleanup in another round that saved fully.
                    if (blnFileSave.HasValue && blnFileSave.Value)
                    {
                        // Only groups of this round are trimmed, and each keeps its newest
                        // version.
                        foreach (List<SFileInfo> lclsFilesGroupElement in lclsFilesGroupLearnRound.Values)
                        {
                            lclsFilesGroupElement.Sort((SFileInfo iFirstValue, SFileInfo iSecondValue) => { return (-1) * iFirstValue.Version.CompareTo(iSecondValue.Version); });
                            lclsFilesGroupElement.RemoveAt(0);
                            foreach (SFileInfo lclsFile in lclsFilesGroupElement)
                            {
                                CFileLogic.FileDelete(StorageTypesEnum.Безопасное, lclsFile.Name, iLocalFiles);
                            }
                        }
                    }
                }

                // Save roaming exams data of the dictionary.
                foreach (SNewDictionaryExamRoamingUserData lclsDictionaryExamRoamingData in iDictionaryRoamingData.ExamRoamingUserDatas.Values)
                {
                    // Find latest file.
                    bool? blnFileSave = null;
                    List<SFileInfo> lclsFilesGroupLatest = null;
                    long? lngFileNumberMaximum = null;

                    Dictionary<string, List<SFileInfo>> lclsFilesGroupExam;
                    // Exams are grouped by DictionaryExamID, and each exam has its own sequence of
                    // file numbers.
                    if (!lclsFilesGroupExams.TryGetValue(lclsDictionaryExamRoamingData.DictionaryExamID, out lclsFilesGroupExam))
                    {
                        lclsFilesGroupExam = new Dictionary<string, List<SFileInfo>>();
                        lclsFilesGroupExams.Add(lclsDictionaryExamRoamingData.DictionaryExamID, lclsFilesGroupExam);
                    }

                    // Within one exam, the highest FileNumber picks the file that may be reopened.
                    foreach (KeyValuePair<string, List<SFileInfo>> lclsFilesGroupItem in lclsFilesGroupExam)
                    {
                        if (lngFileNumberMaximum.HasValue)
                        {
                            if (lngFileNumberMaximum.Value < lclsFilesGroupItem.Value[0].FileNumber)
                            {
                                lngFileNumberMaximum = lclsFilesGroupItem.Value[0].FileNumber;
                                lclsFilesGroupLatest = lclsFilesGroupItem.Value;
                            }
                        }
                        else
                        {
                            lngFileNumberMaximum = lclsFilesGroupItem.Value[0].FileNumber;
                            lclsFilesGroupLatest = lclsFilesGroupItem.Value;
                        }
                    }

                    // Read current file.
                    SNewDictionaryExamRoamingUserData lclsDictionaryRoamingData = null;
                    SFileInfo lclsFileChange = null;
                    // If this exam has no file yet, the number stays null. For example, 70 answers
                    // then go to file 0 at version 1 (50 answers) and file 1 at version 1 (20
                    // answers).
                    long? lngFileNumberNew = null;
                    long lngVersionNew = 1;
                    if (lclsFilesGroupLatest != null)
                    {
                        lclsFilesGroupLatest.Sort((SFileInfo iFirstValue, SFileInfo iSecondValue) => { return (-1) * iFirstValue.Version.CompareTo(iSecondValue.Version); });
                        lclsFileChange = lclsFilesGroupLatest[0];

                        // The exam record is read as SNewDictionaryExamRoamingUserData from the
                        // newest version of that file.
                        lclsDictionaryRoamingData = CFileLogic.FileLoad<SNewDictionaryExamRoamingUserData>(this.mclsStatistics, StorageTypesEnum.Безопасное, lclsFileChange.Name, iContentShortID, lclsFileChange.SerializationMode, iLocalFiles, false, iFileSystemExceptions);
                        if (lclsDictionaryRoamingData != null)
                        {
                            lock (this.mclsStatistics)
                            {
                                SFileStatistics lclsFileStatistics = this.mclsStatistics.LocalFiles[lclsFileChange.Name];
                                lclsFileStatistics.DeviceID = lclsDictionaryRoamingData.DeviceID;
                                lclsFileStatistics.Version = lclsDictionaryRoamingData.Version;
                            }

                            if (lclsDictionaryRoamingData.Answers.Count < FILE_ANSWERS_MAXCOUNT)
                            {
                                lclsDictionaryRoamingData.ContentShortID = iDictionaryRoamingData.ContentShortID;
                            }
                            else
                            {
                                lclsDictionaryRoamingData = null;
                            }
                        }

                        lngFileNumberNew = lclsFileChange.FileNumber;
                        lngVersionNew = lclsFileChange.Version + 1;
                    }

                    // Create new file.
                    if (lclsDictionaryRoamingData == null)
                    {
                        lclsFileChange = null;
                    }

                    // Exam answers are chunked like rounds. A new file is opened whenever the
                    // buffer is null, either at the start or after a chunk was saved.
                    for (int i = 0; i <= lclsDictionaryExamRoamingData.Answers.Count - 1; i++)
                    {
                        // A new exam file is opened at the start or after each saved chunk. A
                        // reopened file is used only for the first chunk.
                        if (lclsDictionaryRoamingData == null)
                        {
                            if (lngFileNumberNew.HasValue)
                            {
                                lngFileNumberMaximum = lngFileNumberNew;
                                lngFileNumberNew = (lngFileNumberMaximum.Value + 1);
                                lngVersionNew = 1;
                            }
                            else
                            {
                                lngFileNumberNew = 0;
                            }

                            lclsDictionaryRoamingData = new SNewDictionaryExamRoamingUserData();
                            lclsDictionaryRoamingData.DeviceID = lclsDictionaryExamRoamingData.DeviceID;
                            lclsDictionaryRoamingData.UserID = lclsDictionaryExamRoamingData.UserID;
                            lclsDictionaryRoamingData.ContentShortID = iDictionaryRoamingData.ContentShortID;
                            lclsDictionaryRoamingData.DictionaryShortID = lclsDictionaryExamRoamingData.DictionaryShortID;
                            // The exam ID is carried into the record and the name, which keeps
                            // each exam's files apart.
                            lclsDictionaryRoamingData.DictionaryExamID = lclsDictionaryExamRoamingData.DictionaryExamID;

                            string lstrFileNameWithoutVersionAndExtension=null;
                            // The name depends on whether the exam belongs to lesson content or
                            // dictionary content.
                            if (iContentType == ContentTypesEnum.Урок)
                            {
                                lstrFileNameWithoutVersionAndExtension = CFileNameLogic.RoamingLessonsContentDictionaryExamDataFileWithoutVersionAndExtensionGet(lclsDictionaryRoamingData.DeviceID, lclsDictionaryRoamingData.UserID, iDictionaryRoamingData.ContentShortID, lclsDictionaryRoamingData.DictionaryShortID, lclsDictionaryRoamingData.DictionaryExamID, lngFileNumberNew.Value);
                            }
                            else if (iContentType == ContentTypesEnum.Словарь)
                            {
                                lstrFileNameWithoutVersionAndExtension = CFileNameLogic.RoamingDictionaryContentDictionaryExamDataFileWithoutVersionAndExtensionGet(lclsDictionaryRoamingData.DeviceID, lclsDictionaryRoamingData.UserID, iDictionaryRoamingData.ContentShortID, lclsDictionaryRoamingData.DictionaryShortID, lclsDictionaryRoamingData.DictionaryExamID, lngFileNumberNew.Value);
                            }

                            string lstrFileNameWithVersion = CFileNameLogic.FileNameWithVersionAndExtensionGet(lstrFileNameWithoutVersionAndExtension, lngVersionNew);

                            lclsFileChange = new SFileInfo();
                            lclsFileChange.Name = lstrFileNameWithVersion;
                            lclsFileChange.FileNumber = lngFileNumberNew.Value;
                            lclsFileChange.SerializationMode = SerializationModesEnum.МассивБайт;
                            lclsFileChange.Version = lngVersionNew;
                            lclsFileChange.ContentShortID = iDictionaryRoamingData.ContentShortID;

                            List<SFileInfo> lclsGroup;
                            if (!lclsFilesGroupExam.TryGetValue(lstrFileNameWithoutVersionAndExtension, out lclsGroup))
                            {
                                lclsGroup = new List<SFileInfo>();
                                lclsFilesGroupExam.Add(lstrFileNameWithoutVersionAndExtension, lclsGroup);
                            }
                            lclsGroup.Add(lclsFileChange);
                        }
                        else if (i == 0)
                        {
                            string lstrFileNameWithVersion=null;
                            if (iContentType == ContentTypesEnum.Урок)
                            {
                                lstrFileNameWithVersion = CFileNameLogic.FileNameWithVersionAndExtensionGet(CFileNameLogic.RoamingLessonsContentDictionaryExamDataFileWithoutVersionAndExtensionGet(lclsDictionaryRoamingData.DeviceID, lclsDictionaryRoamingData.UserID, iDictionaryRoamingData.ContentShortID, lclsDictionaryRoamingData.DictionaryShortID, lclsDictionaryRoamingData.DictionaryExamID, lngFileNumberNew.Value), lngVersionNew);
                            }
                            else if (iContentType == ContentTypesEnum.Словарь)
                            {
                                lstrFileNameWithVersion = CFileNameLogic.FileNameWithVersionAndExtensionGet(CFileNameLogic.RoamingDictionaryContentDictionaryExamDataFileWithoutVersionAndExtensionGet(lclsDictionaryRoamingData.DeviceID, lclsDictionaryRoamingData.UserID, iDictionaryRoamingData.ContentShortID, lclsDictionaryRoamingData.DictionaryShortID, lclsDictionaryRoamingData.DictionaryExamID, lngFileNumberNew.Value), lngVersionNew);
                            }

                             lclsFileChange = new SFileInfo();
                            lclsFileChange.Name = lstrFileNameWithVersion;
                            lclsFileChange.Version = lngVersionNew;
                            lclsFileChange.ContentShortID = iDictionaryRoamingData.ContentShortID;
                            lclsFileChange.SerializationMode = SerializationModesEnum.МассивБайт;
                            lclsFilesGroupLatest.Add(lclsFileChange);
                            lclsFilesGroupLatest.Sort((SFileInfo iFirstValue, SFileInfo iSecondValue) => { return (-1) * iFirstValue.Version.CompareTo(iSecondValue.Version); });
                        }

                        SNewDictionaryUserAnswer lclsAnswer = lclsDictionaryExamRoamingData.Answers[i];
                        lclsDictionaryRoamingData.Answers.Add(lclsAnswer);

                        if (lclsDictionaryRoamingData.Answers.Count >= FILE_ANSWERS_MAXCOUNT || i == lclsDictionaryExamRoamingData.Answers.Count - 1)
                        {
                            lclsDictionaryRoamingData.Version = CApplication.Version;
                            lclsDictionaryRoamingData.FileVersion = lngVersionNew;
                            blnFileSave = CFileLogic.FileSave(this.mclsStatistics, StorageTypesEnum.Безопасное, lclsFileChange.Name, iContentShortID, lclsDictionaryRoamingData, lclsDictionaryRoamingData.DeviceID, SerializationModesEnum.МассивБайт, iLocalFiles);
                            if (!blnFileSave.Value)
                            {
                                break;
                            }

                            lclsDictionaryRoamingData = null;
                            lclsFileChange = null;
                        }
                    }

                    // Cleanup is limited to this exam's groups and needs the last save of this
                    // exam to have succeeded.
                    if (blnFileSave.HasValue && blnFileSave.Value)
                    {
                        foreach (List<SFileInfo> lclsFilesGroupElement in lclsFilesGroupExam.Values)
                        {
                            lclsFilesGroupElement.Sort((SFileInfo iFirstValue, SFileInfo iSecondValue) => { return (-1) * iFirstValue.Version.CompareTo(iSecondValue.Version); });
                            lclsFilesGroupElement.RemoveAt(0);
                            foreach (SFileInfo lclsFile in lclsFilesGroupElement)
                            {
                                CFileLogic.FileDelete(StorageTypesEnum.Безопасное, lclsFile.Name, iLocalFiles);
                            }
                        }
                    }
                }
            }
            catch (Exception lobjException)
            {
                lclsInternalException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, this, lclsInternalException, lclsTraceException, lclsMethodParameters, null);
        }

        /// <summary>
        /// All devices' learn, round and exam data for one dictionary are loaded and merged per
        /// device.
        /// </summary>
        public Dictionary<SGuid, SRoamingDictionaryData> RoamingUserDictionaryDataGet(Guid iUserID, string iContentShortID, string iDictionaryShortID, Dictionary<string, SFileInfo> iLocalFiles, List<SFileSystemException> iFileSystemExceptions)
        {
            Object[,] lclsMethodParameters = { { "iUserID", iUserID }, { "iContentShortID", iContentShortID }, { "iDictionaryShortID", iDictionaryShortID }, { "iLocalFiles", iLocalFiles }, { "iFileSystemExceptions", iFileSystemExceptions } }; Exception lclsInternalException = null; CException lclsTraceException = null;
            Dictionary<SGuid, SRoamingDictionaryData> lclsResult = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, this, typeof(CNewSettingsLogic), "RoamingUserDictionaryDataGet(System.Guid, System.String, System.String, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.List<ElvaNix.SFileSystemException>)", out lclsTraceException);

                // The map is keyed by SGuid of the DeviceID stored in each loaded record. Each
                // device appears once and gathers its learn, round and exam data.
                lclsResult = new Dictionary<SGuid, SRoamingDictionaryData>();

                // Groups

                // Learn
                Dictionary<string, List<SFileInfo>> lclsFilesGroupLearn = new Dictionary<string, List<SFileInfo>>();

                // LearnRounds
                Dictionary<Guid, Dictionary<string, List<SFileInfo>>> lclsFilesGroupLearnRound = new Dictionary<Guid, Dictionary<string, List<SFileInfo>>>();

                // Exams
                Dictionary<Guid, Dictionary<string, List<SFileInfo>>> lclsFilesGroupExams = new Dictionary<Guid, Dictionary<string, List<SFileInfo>>>();

                // Unlike the saver, this loader applies no device filter, so every device's files
                // of this user, content and dictionary are read.
                foreach (SFileInfo lclsFile in iLocalFiles.Values)
                {
                    // Learn files are matched by user, content and dictionary. Files from all
                    // devices are loaded.
                    if (lclsFile.FileLogicalType == FileLogicalTypesEnum.RoamingDictionaryContentDictionaryLearnData && lclsFile.UserID==iUserID && lclsFile.ContentShortID==iContentShortID && lclsFile.DictionaryShortID==iDictionaryShortID)
                    {
                        List<SFileInfo> lclsGroup;
                        if (!lclsFilesGroupLearn.TryGetValue(lclsFile.NameWithoutVersionAndExtension, out lclsGroup))
                        {
                            lclsGroup = new List<SFileInfo>();
                            lclsFilesGroupLearn.Add(lclsFile.NameWithoutVersionAndExtension, lclsGroup);
                        }
                        lclsGroup.Add(lclsFile);
                    }
                    else if ((lclsFile.FileLogicalType == FileLogicalTypesEnum.RoamingLessonsContentDictionaryLearnRoundData || lclsFile.FileLogicalType == FileLogicalTypesEnum.RoamingDictionaryContentDictionaryLearnRoundData) && lclsFile.UserID == iUserID && lclsFile.ContentShortID == iContentShortID && lclsFile.DictionaryShortID == iDictionaryShortID)
                    {
                        Dictionary<string, List<SFileInfo>> lclsGroupLearnRound;
                        // Round entries need DictionaryLearnRoundID.Value, and exam entries below
                        // need DictionaryExamID.Value.
                        if (!lclsFilesGroupLearnRound.TryGetValue(lclsFile.DictionaryLearnRoundID.Value, out lclsGroupLearnRound))
                        {
                            lclsGroupLearnRound = new Dictionary<string, List<SFileInfo>>();
                            lclsFilesGroupLearnRound.Add(lclsFile.DictionaryLearnRoundID.Value, lclsGroupLearnRound);
                        }

                        List<SFileInfo> lclsGroup;
                        if (!lclsGroupLearnRound.TryGetValue(lclsFile.NameWithoutVersionAndExtension, out lclsGroup))
                        {
                            lclsGroup = new List<SFileInfo>();
                            lclsGroupLearnRound.Add(lclsFile.NameWithoutVersionAndExtension, lclsGroup);
                        }
                        lclsGroup.Add(lclsFile);
                    }
                    else if ((lclsFile.FileLogicalType == FileLogicalTypesEnum.RoamingLessonsContentDictionaryExamData || lclsFile.FileLogicalType == FileLogicalTypesEnum.RoamingDictionaryContentDictionaryExamData) && lclsFile.UserID == iUserID && lclsFile.DictionaryShortID == iDictionaryShortID)
                    {
                        // The exam filter checks user and dictionary only. Unlike learn and round
                        // files, exam files are not compared on ContentShortID here.
                        Dictionary<string, List<SFileInfo>> lclsGroupExam;
                        if (!lclsFilesGroupExams.TryGetValue(lclsFile.DictionaryExamID.Value, out lclsGroupExam))
                        {
                            lclsGroupExam = new Dictionary<string, List<SFileInfo>>();
                            lclsFilesGroupExams.Add(lclsFile.DictionaryExamID.Value, lclsGroupExam);
                        }

                        List<SFileInfo> lclsGroup;
                        if (!lclsGroupExam.TryGetValue(lclsFile.NameWithoutVersionAndExtension, out lclsGroup))
                        {
                            lclsGroup = new List<SFileInfo>();
                            lclsGroupExam.Add(lclsFile.NameWithoutVersionAndExtension, lclsGroup);
                        }
                        lclsGroup.Add(lclsFile);
                    }
                }

                // Load dictionary data.
                foreach (List<SFileInfo> lclsFilesGroupElement in lclsFilesGroupLearn.Values)
                {
                    // Each learn group contributes its newest readable version, and older versions
                    // serve only as fallbacks.
                    lclsFilesGroupElement.Sort((SFileInfo iFirstValue, SFileInfo iSecondValue) => { return (-1) * iFirstValue.Version.CompareTo(iSecondValue.Version); });
                    foreach (SFileInfo lclsFile in lclsFilesGroupElement)
                    {
                        SNewDictionaryRoamingUserData lclsDictionaryRoamingData = CFileLogic.FileLoad<SNewDictionaryRoamingUserData>(this.mclsStatistics, StorageTypesEnum.Безопасное, lclsFile.Name, iContentShortID, lclsFile.SerializationMode, iLocalFiles, false, iFileSystemExceptions);
                        if (lclsDictionaryRoamingData != null)
                        {
                            lock (this.mclsStatistics)
                            {
                                SFileStatistics lclsFileStatistics = this.mclsStatistics.LocalFiles[lclsFile.Name];
                                lclsFileStatistics.DeviceID = lclsDictionaryRoamingData.DeviceID;
                                lclsFileStatistics.Version = lclsDictionaryRoamingData.Version;
                            }

                            SRoamingDictionaryData lclsDictionaryDataRoaming;
                            if (!lclsResult.TryGetValue(new SGuid(lclsDictionaryRoamingData.DeviceID), out lclsDictionaryDataRoaming))
                            {
                                lclsDictionaryDataRoaming = new SRoamingDictionaryData();
                                lclsDictionaryDataRoaming.DeviceID = lclsDictionaryRoamingData.DeviceID;
                                // The device record's ContentShortID and DictionaryShortID come
                                // from the first record loaded for that device, not from the
                                // arguments.
                                lclsDictionaryDataRoaming.ContentShortID = lclsDictionaryRoamingData.ContentShortID;
                                lclsDictionaryDataRoaming.DictionaryShortID = lclsDictionaryRoamingData.DictionaryShortID;
                                lclsDictionaryDataRoaming.UserID = lclsDictionaryRoamingData.UserID;
                                lclsResult.Add(new SGuid(lclsDictionaryDataRoaming.DeviceID), lclsDictionaryDataRoaming);
                            }

                            if (lclsDictionaryDataRoaming.LearnRoamingUserData == null)
                            {
                                lclsDictionaryDataRoaming.LearnRoamingUserData = new SNewDictionaryRoamingUserData();
                                lclsDictionaryDataRoaming.LearnRoamingUserData.DeviceID = lclsDictionaryRoamingData.DeviceID;
                                lclsDictionaryDataRoaming.LearnRoamingUserData.ContentShortID = lclsDictionaryRoamingData.ContentShortID;
                                lclsDictionaryDataRoaming.LearnRoamingUserData.DictionaryShortID = lclsDictionaryRoamingData.DictionaryShortID;
                                lclsDictionaryDataRoaming.LearnRoamingUserData.UserID = lclsDictionaryRoamingData.UserID;
                            }

                            // Learn answers from every numbered learn file of a device are
                            // concatenated in the order the groups are enumerated.
                            lclsDictionaryDataRoaming.LearnRoamingUserData.LearnAnswers.AddRange(lclsDictionaryRoamingData.LearnAnswers); 
                            
                            break;
                        }
                    }
                }

                // Load dictionary roam data.
                foreach (KeyValuePair<Guid,Dictionary<string, List<SFileInfo>>> lclsFilesGroupItem in lclsFilesGroupLearnRound)
                {
                    // Each round's groups are walked inside its round ID, so
                    // lclsFilesGroupItem.Key is the round the answers belong to.
                    foreach (List<SFileInfo> lclsFilesGroupElement in lclsFilesGroupItem.Value.Values)
                    {
                        lclsFilesGroupElement.Sort((SFileInfo iFirstValue, SFileInfo iSecondValue) => { return (-1) * iFirstValue.Version.CompareTo(iSecondValue.Version); });
                        foreach (SFileInfo lclsFile in lclsFilesGroupElement)
                        {
                            SNewDictionaryLearnRoundRoamingUserData lclsDictionaryRoamingData = CFileLogic.FileLoad<SNewDictionaryLearnRoundRoamingUserData>(this.mclsStatistics, StorageTypesEnum.Безопасное, lclsFile.Name, iContentShortID, lclsFile.SerializationMode, iLocalFiles, false, iFileSystemExceptions);
                            if (lclsDictionaryRoamingData != null)
                            {
                                lock (this.mclsStatistics)
                                {
                                    SFileStatistics lclsFileStatistics = this.mclsStatistics.LocalFiles[lclsFile.Name];
                                    lclsFileStatistics.DeviceID = lclsDictionaryRoamingData.DeviceID;
                                    lclsFileStatistics.Version = lclsDictionaryRoamingData.Version;
                                }

                                SRoamingDictionaryData lclsDictionaryDataRoaming;
                                // Round data alone can create the device record, so a device with
                                // rounds but no learn file still appears in the result.
                                if (!lclsResult.TryGetValue(new SGuid(lclsDictionaryRoamingData.DeviceID), out lclsDictionaryDataRoaming))
                                {
                                    lclsDictionaryDataRoaming = new SRoamingDictionaryData();
                                    lclsDictionaryDataRoaming.DeviceID = lclsDictionaryRoamingData.DeviceID;
                                    lclsDictionaryDataRoaming.ContentShortID = lclsDictionaryRoamingData.ContentShortID;
                                    lclsDictionaryDataRoaming.DictionaryShortID = lclsDictionaryRoamingData.DictionaryShortID;
                                    lclsDictionaryDataRoaming.UserID = lclsDictionaryRoamingData.UserID;
                                    lclsResult.Add(new SGuid(lclsDictionaryDataRoaming.DeviceID), lclsDictionaryDataRoaming);
                                }

                                SNewDictionaryLearnRoundRoamingUserData lclsDictionaryLearnRoundRoamingUserData;
                                // Rounds are keyed by round ID within each device. Several
                                // numbered files of one round add their answers to a single
                                // record.
                                if (!lclsDictionaryDataRoaming.LearnRoundRoamingUserDatas.TryGetValue(lclsFilesGroupItem.Key, out lclsDictionaryLearnRoundRoamingUserData))
                                {
                                    lclsDictionaryLearnRoundRoamingUserData = new SNewDictionaryLearnRoundRoamingUserData();
                                    // The round record takes its ID from the group key and its
                                    // identity fields from the device record.
                                    lclsDictionaryLearnRoundRoamingUserData.DictionaryLearnRoundID = lclsFilesGroupItem.Key;
                                    lclsDictionaryLearnRoundRoamingUserData.DeviceID = lclsDictionaryDataRoaming.DeviceID;
                                    lclsDictionaryLearnRoundRoamingUserData.ContentShortID = lclsDictionaryDataRoaming.ContentShortID;
                                    lclsDictionaryLearnRoundRoamingUserData.DictionaryShortID = lclsDictionaryDataRoaming.DictionaryShortID;
                                    lclsDictionaryLearnRoundRoamingUserData.UserID = lclsDictionaryDataRoaming.UserID;
                                    lclsDictionaryDataRoaming.LearnRoundRoamingUserDatas.Add(lclsDictionaryLearnRoundRoamingUserData.DictionaryLearnRoundID, lclsDictionaryLearnRoundRoamingUserData);
                                }

                                lclsDictionaryLearnRoundRoamingUserData.Answers.AddRange(lclsDictionaryRoamingData.Answers);

                                break;
                            }
                        }
                    }
                }

                // Load exam roam data.
                foreach (KeyValuePair<Guid, Dictionary<string, List<SFileInfo>>> lclsFilesGroupItem in lclsFilesGroupExams)
                {
                    foreach (List<SFileInfo> lclsFilesGroupElement in lclsFilesGroupItem.Value.Values)
                    {
                        lclsFilesGroupElement.Sort((SFileInfo iFirstValue, SFileInfo iSecondValue) => { return (-1) * iFirstValue.Version.CompareTo(iSecondValue.Version); });
                        foreach (SFileInfo lclsFile in lclsFilesGroupElement)
                        {
                            SNewDictionaryExamRoamingUserData lclsDictionaryRoamingData = CFileLogic.FileLoad<SNewDictionaryExamRoamingUserData>(this.mclsStatistics, StorageTypesEnum.Безопасное, lclsFile.Name, iContentShortID, lclsFile.SerializationMode, iLocalFiles, false, iFileSystemExceptions);
                            if (lclsDictionaryRoamingData != null)
                            {
                                lock (this.mclsStatistics)
                                {
                                    SFileStatistics lclsFileStatistics = this.mclsStatistics.LocalFiles[lclsFile.Name];
                                    lclsFileStatistics.DeviceID = lclsDictionaryRoamingData.DeviceID;
                                    lclsFileStatistics.Version = lclsDictionaryRoamingData.Version;
                                }

                                SRoamingDictionaryData lclsDictionaryDataRoaming;
                                // Exam data can likewise be the first data found for a device.
                                if (!lclsResult.TryGetValue(new SGuid(lclsDictionaryRoamingData.DeviceID), out lclsDictionaryDataRoaming))
                                {
                                    lclsDictionaryDataRoaming = new SRoamingDictionaryData();
                                    lclsDictionaryDataRoaming.DeviceID = lclsDictionaryRoamingData.DeviceID;
                                    lclsDictionaryDataRoaming.ContentShortID = lclsDictionaryRoamingData.ContentShortID;
                                    lclsDictionaryDataRoaming.DictionaryShortID = lclsDictionaryRoamingData.DictionaryShortID;
                                    lclsDictionaryDataRoaming.UserID = lclsDictionaryRoamingData.UserID;
                                    lclsResult.Add(new SGuid(lclsDictionaryDataRoaming.DeviceID), lclsDictionaryDataRoaming);
                                }

                                SNewDictionaryExamRoamingUserData lclsDictionaryExamRoamingUserData;
                                // Exams are merged the same way as rounds, one record per exam ID
                                // per device.
                                if (!lclsDictionaryDataRoaming.ExamRoamingUserDatas.TryGetValue(lclsFilesGroupItem.Key, out lclsDictionaryExamRoamingUserData))
                                {
                                    lclsDictionaryExamRoamingUserData = new SNewDictionaryExamRoamingUserData();
                                    // The exam ID comes from the group key, and the other fields
                                    // come from the device record.
                                    lclsDictionaryExamRoamingUserData.DictionaryExamID = lclsFilesGroupItem.Key;
                                    lclsDictionaryExamRoamingUserData.DeviceID = lclsDictionaryDataRoaming.DeviceID;
                                    lclsDictionaryExamRoamingUserData.ContentShortID = lclsDictionaryDataRoaming.ContentShortID;
                                    lclsDictionaryExamRoamingUserData.DictionaryShortID = lclsDictionaryDataRoaming.DictionaryShortID;
                                    lclsDictionaryExamRoamingUserData.UserID = lclsDictionaryDataRoaming.UserID;
                                    lclsDictionaryDataRoaming.ExamRoamingUserDatas.Add(lclsDictionaryExamRoamingUserData.DictionaryExamID, lclsDictionaryExamRoamingUserData);
                                }

                                // All numbered files of the same exam on one device add to one
                                // Answers list.
                                lclsDictionaryExamRoamingUserData.Answers.AddRange(lclsDictionaryRoamingData.Answers);

                                break;
                            }
                        }
                    }
                }

            }
            catch (Exception lobjException)
            {
                lclsInternalException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, this, lclsInternalException, lclsTraceException, lclsMethodParameters, null);
            return lclsResult;
        }

        /// <summary>
        /// Lesson exam answers are loaded and merged per device.
        /// </summary>
        public Dictionary<SGuid, SExamRoamingUserData> RoamingUserContentLessonsExamsDataGet(Guid? iUserID, string iContentShortID, Dictionary<string, SFileInfo> iLocalFiles, List<SFileSystemException> iFileSystemExceptions)
        {
            Object[,] lclsMethodParameters = { { "iUserID", iUserID }, { "iContentShortID", iContentShortID }, { "iLocalFiles", iLocalFiles }, { "iFileSystemExceptions", iFileSystemExceptions } }; Exception lclsInternalException = null; CException lclsTraceException = null;
            Dictionary<SGuid, SExamRoamingUserData> lclsResult = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, this, typeof(CNewSettingsLogic), "RoamingUserContentLessonsExamsDataGet(System.Nullable<System.Guid>, System.String, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.List<ElvaNix.SFileSystemException>)", out lclsTraceException);

                // The map stays empty when no exam file of this user and content can be read.
                lclsResult = new Dictionary<SGuid, SExamRoamingUserData>();

                // Groups
                Dictionary<string, List<SFileInfo>> lclsFilesGroup = new Dictionary<string, List<SFileInfo>>();
                // UserID == iUserID is a nullable comparison, so a null iUserID selects exam files
                // that carry no user ID.
                foreach (SFileInfo lclsFile in iLocalFiles.Values)
                {
                    // Lesson exam files from every device of the user and content are loaded.
                    if (lclsFile.FileLogicalType == FileLogicalTypesEnum.RoamingLessonsContentExamData && lclsFile.UserID == iUserID && lclsFile.ContentShortID == iContentShortID)
                    {
                        List<SFileInfo> lclsGroup;
                        if (!lclsFilesGroup.TryGetValue(lclsFile.NameWithoutVersionAndExtension, out lclsGroup))
                        {
                            lclsGroup = new List<SFileInfo>();
                            lclsFilesGroup.Add(lclsFile.NameWithoutVersionAndExtension, lclsGroup);
                        }
                        lclsGroup.Add(lclsFile);
                    }
                }

                foreach (KeyValuePair<string, List<SFileInfo>> lclsFilesGroupItem in lclsFilesGroup)
                {
                    // Each numbered exam file is sorted newest first, so a damaged newest version
                    // falls back to the previous one.
                    lclsFilesGroupItem.Value.Sort((SFileInfo iFirstValue, SFileInfo iSecondValue) => { return (-1) * iFirstValue.Version.CompareTo(iSecondValue.Version); });
                    foreach (SFileInfo lclsFile in lclsFilesGroupItem.Value)
                    {
                        // The file is loaded with iContentShortID from
                        // StorageTypesEnum.Безопасное, in the entry's stored mode.
                        SExamRoamingUserData lclsExamsRoamingData = CFileLogic.FileLoad<SExamRoamingUserData>(this.mclsStatistics, StorageTypesEnum.Безопасное, lclsFile.Name, iContentShortID, lclsFile.SerializationMode, iLocalFiles, false, iFileSystemExceptions);
                        if (lclsExamsRoamingData != null)
                        {
                            lock (this.mclsStatistics)
                            {
                                SFileStatistics lclsFileStatistics = this.mclsStatistics.LocalFiles[lclsFile.Name];
                                lclsFileStatistics.DeviceID = lclsExamsRoamingData.DeviceID;
                                lclsFileStatistics.Version = lclsExamsRoamingData.Version;
                            }

                            SExamRoamingUserData lclsExamsDataGet;
                            // Answers from each device's numbered exam files are merged into one
                            // record keyed by device ID.
                            if (!lclsResult.TryGetValue(new SGuid(lclsExamsRoamingData.DeviceID), out lclsExamsDataGet))
                            {
                                lclsExamsDataGet = new SExamRoamingUserData();
                                lclsExamsDataGet.DeviceID = lclsExamsRoamingData.DeviceID;
                                lclsExamsDataGet.UserID = lclsExamsRoamingData.UserID;
                                // ContentShortID comes from the argument, because the loaded
                                // records may carry a different value.
                                lclsExamsDataGet.ContentShortID = iContentShortID;
                                lclsResult.Add(new SGuid(lclsExamsDataGet.DeviceID), lclsExamsDataGet);
                            }

                            // Answers are appended per numbered file, so a device with exam files
                            // 0 and 1 returns both files' answers in one list.
                            lclsExamsDataGet.Answers.AddRange(lclsExamsRoamingData.Answers);

                            break;
                        }
                    }
                }
            }
            catch (Exception lobjException)
            {
                lclsInternalException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, this, lclsInternalException, lclsTraceException, lclsMethodParameters, null);
            return lclsResult;
        }

        /// <summary>
        /// The newest readable version of each file of the old user is copied to names built from
        /// the new user and device.
        /// </summary>
        public void UserIDForFilesChange(Guid iOldUserID, Guid iNewUserID, Guid? iOldDeviceID, Guid iNewDeviceID, Dictionary<string, SFileInfo> iLocalFiles, string iDefaultContentShortID, List<SFileSystemException> iFileSystemExceptions)
        {
            Object[,] lclsMethodParameters = { { "iOldUserID", iOldUserID }, { "iNewUserID", iNewUserID }, { "iOldDeviceID", iOldDeviceID }, { "iNewDeviceID", iNewDeviceID }, { "iLocalFiles", iLocalFiles }, { "iDefaultContentShortID", iDefaultContentShortID }, { "iFileSystemExceptions", iFileSystemExceptions } }; Exception lclsInternalException = null; CException lclsTraceException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, this, typeof(CNewSettingsLogic), "UserIDForFilesChange(System.Guid, System.Guid, System.Nullable<System.Guid>, System.Guid, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.String, System.Collections.Generic.List<ElvaNix.SFileSystemException>)", out lclsTraceException);

                // The map is keyed by base name, so each group holds all versions of one file of
                // the old user.
                Dictionary<string, List<SFileInfo>> lclsFilesGroup = new Dictionary<string, List<SFileInfo>>();
                foreach (SFileInfo lclsFile in iLocalFiles.Values)
                {
                    // Every file of the old user is moved, whatever its kind. When an old device
                    // is given, files from other devices are skipped.
                    if (lclsFile.UserID == iOldUserID)
                    {
                        // When iOldDeviceID is given, the comparison uses the nullable DeviceID,
                        // so an entry with no device ID is also skipped.
                        if (iOldDeviceID.HasValue)
                        {
                            if (lclsFile.DeviceID != iOldDeviceID.Value)
                            {
                                continue;
                            }
                        }

                        List<SFileInfo> lclsGroup;
                        if (!lclsFilesGroup.TryGetValue(lclsFile.NameWithoutVersionAndExtension, out lclsGroup))
                        {
                            lclsGroup = new List<SFileInfo>();
                            lclsFilesGroup.Add(lclsFile.NameWithoutVersionAndExtension, lclsGroup);
                        }
                        lclsGroup.Add(lclsFile);
                    }
                }

                foreach (KeyValuePair<string, List<SFileInfo>> lclsFilesGroupItem in lclsFilesGroup)
                {
                    // Groups are sorted newest first, so the first readable version is the one
                    // copied.
                    lclsFilesGroupItem.Value.Sort((SFileInfo iFirstValue, SFileInfo iSecondValue) => { return (-1) * iFirstValue.Version.CompareTo(iSecondValue.Version); });
                    foreach (SFileInfo lclsFile in lclsFilesGroupItem.Value)
                    {
                        // Raw bytes are copied without deserializing, which keeps the stored
                        // format. An empty or failed read falls through to the next older version.
                        Byte[] lbteOldFileSerializationBodyGet = CFileLogic.FileLoad(this.mclsStatistics, StorageTypesEnum.Безопасное, lclsFile.Name, iDefaultContentShortID, iLocalFiles, false);
                        if (lbteOldFileSerializationBodyGet != null && lbteOldFileSerializationBodyGet.Length > 0)
                        {
                            string lstrNewFileName=null;
                            // Each supported kind maps to a builder that takes the new device and
                            // user while keeping the entry's other parsed parts.
                            if (lclsFile.FileLogicalType == FileLogicalTypesEnum.UserRoamingData)
                            {
                                // The UserRoamingData and Statistics builders return a base name
                                // without version, which gets its version below like the others.
                                lstrNewFileName = CFileNameLogic.UserRoamingDataFileNameGet(iNewDeviceID, iNewUserID);
                            }
                            else if (lclsFile.FileLogicalType == FileLogicalTypesEnum.Statistics)
                            {
                                // Statistics entries must carry SessionID, as in the session
                                // loader.
                                lstrNewFileName = CFileNameLogic.UserSessionFileNameGet(iNewDeviceID, iNewUserID, lclsFile.SessionID.Value);
                            }
                            else if (lclsFile.FileLogicalType == FileLogicalTypesEnum.RoamingLessonDictionariesData)
                            {
                                // Lesson and dictionary files keep their content, position and
                                // file number. Only the device and user parts of the name change.
                                lstrNewFileName =CFileNameLogic.RoamingLessonsContentLessonDictionariesDataFileWithoutVersionAndExtensionGet(iNewDeviceID, iNewUserID, lclsFile.ContentShortID, lclsFile.LessonPosition.Value, lclsFile.FileNumber.Value);
                            }
                            else if (lclsFile.FileLogicalType == FileLogicalTypesEnum.RoamingLessonTasksData)
                            {
                                lstrNewFileName = CFileNameLogic.RoamingLessonsContentLessonTasksDataFileWithoutVersionAndExtensionGet(iNewDeviceID, iNewUserID, lclsFile.ContentShortID, lclsFile.LessonPosition.Value, lclsFile.FileNumber.Value);
                            }
                            else if (lclsFile.FileLogicalType == FileLogicalTypesEnum.RoamingDictionaryContentDictionaryLearnData)
                            {
                                // Dictionary learn, round and exam files are renamed with the
                                // lesson-content builders whatever their original kind.
                                lstrNewFileName = CFileNameLogic.RoamingLessonsContentDictionaryLearnDataFileWithoutVersionAndExtensionGet(iNewDeviceID, iNewUserID, lclsFile.ContentShortID, lclsFile.DictionaryShortID, lclsFile.FileNumber.Value);
                            }
                            else if (lclsFile.FileLogicalType == FileLogicalTypesEnum.RoamingDictionaryContentDictionaryLearnRoundData)
                            {
                                lstrNewFileName = CFileNameLogic.RoamingLessonsContentDictionaryLearnRoundDataFileWithoutVersionAndExtensionGet(iNewDeviceID, iNewUserID, lclsFile.ContentShortID, lclsFile.DictionaryShortID, lclsFile.DictionaryLearnRoundID.Value, lclsFile.FileNumber.Value);
                            }
                            else if (lclsFile.FileLogicalType == FileLogicalTypesEnum.RoamingDictionaryContentDictionaryExamData)
                            {
                                lstrNewFileName = CFileNameLogic.RoamingLessonsContentDictionaryExamDataFileWithoutVersionAndExtensionGet(iNewDeviceID, iNewUserID, lclsFile.ContentShortID, lclsFile.DictionaryShortID, lclsFile.DictionaryExamID.Value, lclsFile.FileNumber.Value);
                            }
                            else if (lclsFile.FileLogicalType == FileLogicalTypesEnum.RoamingLessonsContentExamData)
                            {
                                // Lesson exam files keep their content and file number, and only
                                // device and user change.
                                lstrNewFileName = CFileNameLogic.RoamingLessonsContentExamDataFileWithoutVersionAndExtensionGet(iNewDeviceID, iNewUserID, lclsFile.ContentShortID, lclsFile.FileNumber.Value);
                            }
                            else
                            {
                                // A kind with no new-name rule is not moved. The error and the
                                // file body are added to iFileSystemExceptions so the caller can
                                // see which file stayed behind.
                                CException lclsException = CExceptionService.SystemExceptionCreate("Тип файла не поддерживается");
                                lclsException.ParameterAdd("Тип файла", lclsFile.FileLogicalType);
                                SFileSystemException lobjFileSystemException = new SFileSystemException();
                                lobjFileSystemException.Date = DateTime.UtcNow;
                                // The body bytes already read travel with the error, so the data
                                // of the file that was not moved can still be inspected.
                                lobjFileSystemException.FileBody = lbteOldFileSerializationBodyGet;
                                lobjFileSystemException.FileExceptionObject = lclsException;
                                lobjFileSystemException.FilePath = lclsFile.Name;
                                lobjFileSystemException.StorageType = lclsFile.StorageType;
                                // iFileSystemExceptions must not be null here. Add on a null list
                                // throws and ends the method through the catch.
                                iFileSystemExceptions.Add(lobjFileSystemException);
                            }

                            // Null comes only from the unsupported branch. The group is abandoned
                            // rather than trying older versions that would fail the same way.
                            if (lstrNewFileName == null)
                            {
                                break;
                            }
                            // The copy takes the group's highest version number even when an older
                            // body was the one read. The old-user files are left in place.
                            lstrNewFileName = CFileNameLogic.FileNameWithVersionAndExtensionGet(lstrNewFileName, lclsFilesGroupItem.Value[0].Version);
                            // The new device ID is passed as owner, so the copy belongs to the new
                            // device as well as the new user.
                            CFileLogic.FileSave(this.mclsStatistics, StorageTypesEnum.Безопасное, lstrNewFileName, iDefaultContentShortID, lbteOldFileSerializationBodyGet, iNewDeviceID, iLocalFiles);

                            // Each group gets one copy. After the first readable version is
                            // written, older versions are not read.
                            break;
                        }
                    }
                }
            }
            catch (Exception lobjException)
            {
                lclsInternalException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, this, lclsInternalException, lclsTraceException, lclsMethodParameters, null);
        }

        /// <summary>
        /// Exam answers are appended to the latest numbered exam file, with new files started when
        /// it reaches FILE_ANSWERS_MAXCOUNT answers.
        /// </summary>
        public void RoamingUserContentLessonsExamsDataSave(SExamRoamingUserData iExams, string iContentShortID, Dictionary<string, SFileInfo> iLocalFiles, List<SFileSystemException> iFileSystemExceptions)
        {
            Object[,] lclsMethodParameters = { { "iExams", iExams }, { "iContentShortID", iContentShortID }, { "iLocalFiles", iLocalFiles }, { "iFileSystemExceptions", iFileSystemExceptions } }; Exception lclsInternalException = null; CException lclsTraceException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, this, typeof(CNewSettingsLogic), "RoamingUserContentLessonsExamsDataSave(PGUserDataDecl1.SExamRoamingUserData, System.String, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.List<ElvaNix.SFileSystemException>)", out lclsTraceException);

                // Groups
                Dictionary<string, List<SFileInfo>> lclsFilesGroup = new Dictionary<string, List<SFileInfo>>();
                foreach (SFileInfo lclsFile in iLocalFiles.Values)
                {
                    // The device is part of the filter, so each device appends only to its own
                    // exam files.
                    if (lclsFile.FileLogicalType == FileLogicalTypesEnum.RoamingLessonsContentExamData && lclsFile.DeviceID.Value == iExams.DeviceID && lclsFile.UserID==iExams.UserID && lclsFile.ContentShortID == iExams.ContentShortID)
                    {
                        List<SFileInfo> lclsGroup;
                        if (!lclsFilesGroup.TryGetValue(lclsFile.NameWithoutVersionAndExtension, out lclsGroup))
                        {
                            lclsGroup = new List<SFileInfo>();
                            lclsFilesGroup.Add(lclsFile.NameWithoutVersionAndExtension, lclsGroup);
                        }
                        lclsGroup.Add(lclsFile);
                    }
                }

                // Find latest file.
                List<SFileInfo> lclsFilesGroupLatest = null;
                long? lngFileNumberMaximum = null;

                // The highest FileNumber among this device's exam files picks the only file that
                // may be reopened.
                foreach (KeyValuePair<string, List<SFileInfo>> lclsFilesGroupItem in lclsFilesGroup)
                {
                    if (lngFileNumberMaximum.HasValue)
                    {
                        if (lngFileNumberMaximum.Value < lclsFilesGroupItem.Value[0].FileNumber)
                        {
                            lngFileNumberMaximum = lclsFilesGroupItem.Value[0].FileNumber;
                            lclsFilesGroupLatest = lclsFilesGroupItem.Value;
                        }
                    }
                    else
                    {
                        lngFileNumberMaximum = lclsFilesGroupItem.Value[0].FileNumber;
                        lclsFilesGroupLatest = lclsFilesGroupItem.Value;
                    }
                }

                // Read current file.
                SExamRoamingUserData lclsExamsRoamingData = null;
                SFileInfo lclsFileChange = null;
                long? lngFileNumberNew = null;
                long lngVersionNew = 1;
                // With no exam file yet, this block is skipped, lngFileNumberNew stays null, and
                // the first chunk becomes file 0 at version 1.
                if (lclsFilesGroupLatest != null)
                {
                    lclsFilesGroupLatest.Sort((SFileInfo iFirstValue, SFileInfo iSecondValue) => { return (-1) * iFirstValue.Version.CompareTo(iSecondValue.Version); });
                    lclsFileChange = lclsFilesGroupLatest[0];

                    lclsExamsRoamingData = CFileLogic.FileLoad<SExamRoamingUserData>(this.mclsStatistics, StorageTypesEnum.Безопасное, lclsFileChange.Name, iContentShortID, lclsFileChange.SerializationMode, iLocalFiles, false, iFileSystemExceptions);
                    if (lclsExamsRoamingData != null)
                    {
                        lock (this.mclsStatistics)
                        {
                            SFileStatistics lclsFileStatistics = this.mclsStatistics.LocalFiles[lclsFileChange.Name];
                            lclsFileStatistics.DeviceID = lclsExamsRoamingData.DeviceID;
                            lclsFileStatistics.Version = lclsExamsRoamingData.Version;
                        }

                        // A latest exam file that is not full is reopened. Its old answers are
                        // moved to TaskElementsProtoBuf before being saved again in byte-array
                        // form.
                        if (lclsExamsRoamingData.Answers.Count < FILE_ANSWERS_MAXCOUNT)
                        {
                            lclsExamsRoamingData.ContentShortID = iExams.ContentShortID;
                            // Convert data to new data model. Back Compability.
                            foreach (SExamUserAnswer lclsOldDictionaryAnswer in lclsExamsRoamingData.Answers)
                            {
                                if (lclsOldDictionaryAnswer.TaskElementsProtoBuf == null)
                                {
                                    lclsOldDictionaryAnswer.TaskElementsProtoBuf = new Dictionary<SGuid, PGUserDataDecl1.SUserAnswerTaskElement>();
                                }
                                if (lclsOldDictionaryAnswer.TaskElements != null)
                                {
                                    foreach (PGUserDataDecl1.SUserAnswerTaskElement lclsAnswer in lclsOldDictionaryAnswer.TaskElements.Values)
                                    {
                                        lclsOldDictionaryAnswer.TaskElementsProtoBuf.Add(new SGuid(lclsAnswer.TaskElementID), lclsAnswer);
                                    }
                                    lclsOldDictionaryAnswer.TaskElements = null;
                                }
                            }
                        }
                        else
                        {
                            // A full latest file is left as it is, and the next chunk starts at
                            // its number plus one.
                            lclsExamsRoamingData = null;
                        }
                    }

                    // Numbering advances past the latest file whether or not it could be read.
                    lngFileNumberNew = lclsFileChange.FileNumber;
                    lngVersionNew = lclsFileChange.Version + 1;
                }

                bool? blnFileSave=null;

                // Exam answers are chunked with FILE_ANSWERS_MAXCOUNT per file, using the same
                // numbering as the roaming lesson data.
                for (int i = 0; i <= iExams.Answers.Count - 1; i++)
                {
                    // For example, with no existing files and 120 answers, file 0 v1 gets answers
                    // 0 to 49, file 1 v1 gets 50 to 99 and file 2 v1 gets 100 to 119. The cleanup
                    // then finds no older versions to delete.
                    if (lclsExamsRoamingData == null)
                    {
                        if (lngFileNumberNew.HasValue)
                        {
                            lngFileNumberMaximum = lngFileNumberNew;
                            lngFileNumberNew = (lngFileNumberMaximum.Value + 1);
                            lngVersionNew = 1;
                        }
                        else
                        {
                            lngFileNumberNew = 0;
                        }

                        lclsExamsRoamingData = new SExamRoamingUserData();
                        lclsExamsRoamingData.DeviceID = iExams.DeviceID;
                        lclsExamsRoamingData.UserID = iExams.UserID;
                        lclsExamsRoamingData.ContentShortID = iExams.ContentShortID;

                        // The exam base name holds device, user, content and file number, and the
                        // version is added next.
                        string lstrFileNameWithoutVersionAndExtension = CFileNameLogic.RoamingLessonsContentExamDataFileWithoutVersionAndExtensionGet(lclsExamsRoamingData.DeviceID, iExams.UserID, iExams.ContentShortID, lngFileNumberNew.Value);
                        string lstrFileNameWithVersion = CFileNameLogic.FileNameWithVersionAndExtensionGet(lstrFileNameWithoutVersionAndExtension, lngVersionNew);

                        lclsFileChange = new SFileInfo();
                        lclsFileChange.Name = lstrFileNameWithVersion;
                        lclsFileChange.FileNumber = lngFileNumberNew.Value;
                        lclsFileChange.SerializationMode = SerializationModesEnum.МассивБайт;
                        lclsFileChange.Version = lngVersionNew;
                        lclsFileChange.ContentShortID = iExams.ContentShortID;

                        List<SFileInfo> lclsGroup;
                        if (!lclsFilesGroup.TryGetValue(lstrFileNameWithoutVersionAndExtension, out lclsGroup))
                        {
                            lclsGroup = new List<SFileInfo>();
                            lclsFilesGroup.Add(lstrFileNameWithoutVersionAndExtension, lclsGroup);
                        }
                        lclsGroup.Add(lclsFileChange);
                    }
                    else if (i == 0)
                    {
                        // On a reopened file, the first answer switches the target to the next
                        // version of the same number.
                        string lstrFileNameWithVersion = CFileNameLogic.FileNameWithVersionAndExtensionGet(CFileNameLogic.RoamingLessonsContentExamDataFileWithoutVersionAndExtensionGet(lclsExamsRoamingData.DeviceID, iExams.UserID, iExams.ContentShortID, lngFileNumberNew.Value), lngVersionNew);
                        lclsFileChange = new SFileInfo();
                        lclsFileChange.Name = lstrFileNameWithVersion;
                        lclsFileChange.Version = lngVersionNew;
                        lclsFileChange.ContentShortID = iExams.ContentShortID;
                        lclsFileChange.SerializationMode = SerializationModesEnum.МассивБайт;
                        // The new version joins the reopened group, so the cleanup deletes the
                        // version it supersedes.
                        lclsFilesGroupLatest.Add(lclsFileChange);
                        lclsFilesGroupLatest.Sort((SFileInfo iFirstValue, SFileInfo iSecondValue) => { return (-1) * iFirstValue.Version.CompareTo(iSecondValue.Version); });
                    }

                    SExamUserAnswer lclsAnswer = iExams.Answers[i];
                    lclsExamsRoamingData.Answers.Add(lclsAnswer);

                    if (lclsExamsRoamingData.Answers.Count >= FILE_ANSWERS_MAXCOUNT || i == iExams.Answers.Count - 1)
                    {
                        lclsExamsRoamingData.Version = CApplication.Version;
                        lclsExamsRoamingData.FileVersion = lngVersionNew;
                        // The owner passed to FileSave is the record's DeviceID. It is set from
                        // iExams for new chunks and comes from the stored file for a reopened one.
                        blnFileSave = CFileLogic.FileSave(this.mclsStatistics, StorageTypesEnum.Безопасное, lclsFileChange.Name, iContentShortID, lclsExamsRoamingData, lclsExamsRoamingData.DeviceID, SerializationModesEnum.МассивБайт, iLocalFiles);
                        if (!blnFileSave.Value)
                        {
                            break;
                        }

                        // Clearing both the buffer and its name makes the next answer open a new
                        // numbered file.
                        lclsExamsRoamingData = null;
                        lclsFileChange = null;
                    }
                }

                // Older versions of each exam file are deleted only after the final chunk saved.
                if (blnFileSave.HasValue && blnFileSave.Value)
                {
                    // Every group of this device's exam files is trimmed to its newest version.
                    foreach (List<SFileInfo> lclsFilesGroupElement in lclsFilesGroup.Values)
                    {
                        lclsFilesGroupElement.Sort((SFileInfo iFirstValue, SFileInfo iSecondValue) => { return (-1) * iFirstValue.Version.CompareTo(iSecondValue.Version); });
                        // Groups always hold at least one entry, because each was created when its
                        // first entry was added, so RemoveAt(0) always has an element to remove.
                        lclsFilesGroupElement.RemoveAt(0);
                        foreach (SFileInfo lclsFile in lclsFilesGroupElement)
                        {
                            CFileLogic.FileDelete(StorageTypesEnum.Безопасное, lclsFile.Name, iLocalFiles);
                        }
                    }
                }
            }
            catch (Exception lobjException)
            {
                lclsInternalException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, this, lclsInternalException, lclsTraceException, lclsMethodParameters, null);
        }
    }
}
