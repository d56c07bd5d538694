/*
 * Captures the Play Store install referrer broadcast, stores each one as a numbered SReferrerTrack
 * log file in application storage, and later uploads the latest unsent record to a server.
 * OnReceive parses the referrer into key/value pairs and writes a new file. AdvertisingIDGetAsync
 * fetches the advertising ID on a scheduled task and stamps it into the cached and stored record.
 * DataSendAsync posts the cached record and, on an accepted response, rewrites its file with a
 * delivery time. All of these share static state under one lock, because the fields must outlive
 * the receiver instance handling a single broadcast.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Gms.Ads.Identifier;
using Android.OS;
using AIPortableApplicationService1;
using GalroRio;
using AIPortableService2;
using SolneDex;
using AIAndroidGeneralService1;

namespace AIAndroidApplicationService1
{
    /// <summary>
    /// Exported so the store app, running in another process, can deliver the INSTALL_REFERRER
    /// broadcast to this receiver.
    /// </summary>
    [BroadcastReceiver(Exported=true, Name="com.galmevan.CAndroidReferrerReceiver")]
    [IntentFilter(new[] { "com.android.vending.INSTALL_REFERRER" } )]
    public class CAndroidReferrerReceiver : BroadcastReceiver
    {
        #region Private Constant
        
        // Extra key holding the escaped referrer query string; ConversionTrack unescapes it before
        // splitting.
        private static string KEY_REFERRER = "referrer";
        
        private static string FILE_NAME_PREFIX_REFERRER_TRACK = "ReferrerTrack_";
        
        private static string FILE_NAME_EXTENSION = ".log";
        
        #endregion
        
        #region Private Variables
        
        // Single lock for the static fields below and for reading or writing track files. The
        // receiver, the advertising ID task and the upload continuation all share it.
        private static object mclsLock = new object();
        
        // Null until AdvertisingIDGetAsync finishes, so records created before that carry no ID
        // until TrackDataUpdate stamps them.
        private static string mstrAdvertisingID;
        
        private static bool mblnAdvertisingIDLimitEnabled;

        // Latest record written or reloaded. DataSendAsync sends this exact object and sets its
        // DeliveryTimestamp in place, which stops later sends.
        private static SReferrerTrack mclsTrackData;

        private static bool mblnInitialized;

        #endregion

        #region Public Service Methods

        // Reloads the newest track file, stamps the current advertising ID values into it, writes
        // it back and caches it. Returns null when there is no track file or any step throws; the
        // empty catch leaves the cache unchanged in that case. It is called while the lock is
        // already held, which works because Monitor locks are reentrant.
        private static SReferrerTrack TrackDataUpdate()
        {
            SReferrerTrack clsResult;
            String strFileNameTrackLatest;
            
            clsResult = null;
            try
            {
                lock (mclsLock)
                {
                    int? intTrackLatestIndex;

                    strFileNameTrackLatest = CReferrerTrackLogic.RecentReferrerFileNameGet(out intTrackLatestIndex);
                    if (!string.IsNullOrWhiteSpace(strFileNameTrackLatest))
                    {
                        clsResult = CFileSystem.FileDataRead(StorageTypesEnum.ApplicationStorage, strFileNameTrackLatest).SerializedObjectGet<SReferrerTrack>();
                        clsResult.AdvertisingID = mstrAdvertisingID;
                        clsResult.LimitAdvertisingIDUsage = mblnAdvertisingIDLimitEnabled;

                        CFileSystem.FileDataReplace(StorageTypesEnum.ApplicationStorage, strFileNameTrackLatest, clsResult.ObjectSerialize());

                        mclsTrackData = clsResult;
                    }
                }
            }
            catch { }

            return clsResult;
        }

        public override void OnReceive(
            Context iContext, 
            Intent iIntent)
        {
            // Init runs first so exception handling and logging are ready before the referrer is
            // parsed.
            Init();
            ConversionTrack(iContext, iIntent.Extras);
        }

        // Lets startup code that has already initialised the services mark them done, so Init
        // skips them.
        public static void InitializedSet()
        {
            mblnInitialized = true;
        }

        private static void Init()
        {
            if (!mblnInitialized)
            {
                try
                {
                    lock (mclsLock)
                    {
                        // Checked again inside the lock so concurrent broadcasts initialise only
                        // once.
                        if (!mblnInitialized)
                        {
                            CAndroidExceptionService.Init();
                            CAndroidSafeLog.Init(false);

                            mblnInitialized = true;
                        }
                    }
                }
                catch { }
            }
        }

        // Returns the scheduled task. GetAdvertisingIdInfo blocks on Play services, so it runs off
        // the calling thread and outside the lock.
        public static Task AdvertisingIDGetAsync(Context iContext)
        {
            return AIPortableService2.CTask.NewTaskSchedule(new Action(() => 
                {
                    AdvertisingIdClient.Info clsIDInfo;

                    clsIDInfo = AdvertisingIdClient.GetAdvertisingIdInfo(iContext);
                    lock (mclsLock)
                    {
                        mstrAdvertisingID = clsIDInfo.Id;
                        mblnAdvertisingIDLimitEnabled = clsIDInfo.IsLimitAdTrackingEnabled;
                        // Updates the cached object directly. TrackDataUpdate then replaces it
                        // with a fresh copy read from the newest file.
                        if (mclsTrackData != null)
                        {
                            mclsTrackData.AdvertisingID = mstrAdvertisingID;
                            mclsTrackData.LimitAdvertisingIDUsage = mblnAdvertisingIDLimitEnabled;
                        }
                        TrackDataUpdate();
                    }
                }));
        }

        // Returns null, not a completed task, when nothing is cached or the cached record is
        // already delivered, so callers must check for null. The returned task is the
        // continuation, so it finishes only after the file rewrite and client disposal.
        public static Task DataSendAsync(String iApplicationServerURL)
        {
            HttpClient clsClient;
            Task objResult;
            SReferrerTrack clsTrack;
            Byte[] abytContentData;
            Uri urlRequest;

            objResult = null;
            clsTrack = null;
            abytContentData = null;
            urlRequest = null;

            if ((mclsTrackData != null) && (!mclsTrackData.DeliveryTimestamp.HasValue))
            {
                lock (mclsLock)
                {
                    // Rechecked under the lock so two callers cannot post the same record.
                    if ((mclsTrackData != null) && (!mclsTrackData.DeliveryTimestamp.HasValue))
                    {
                        clsTrack = mclsTrackData;
                        // Newer ID values replace the record's own only when an ID has been
                        // fetched, so a stored ID is never blanked.
                        if (!string.IsNullOrWhiteSpace(mstrAdvertisingID))
                        {
                            clsTrack.AdvertisingID = mstrAdvertisingID;
                            clsTrack.LimitAdvertisingIDUsage = mblnAdvertisingIDLimitEnabled;
                        }

                        // The query string carries the type, package, version, ID and limit flag;
                        // the full record travels in the body.
                        urlRequest = CURLLogic.URLBuild(
                            iApplicationServerURL,
                            new SURLParameter("type", "androidInstallTrack"),
                            new SURLParameter("package", clsTrack.AppVersion.PackageName),
                            new SURLParameter("version", clsTrack.AppVersion.ShortVersionStringViewGet()),
                            new SURLParameter("id", clsTrack.AdvertisingID),
                            new SURLParameter("limit", clsTrack.LimitAdvertisingIDUsage.ToString()));

                        abytContentData = clsTrack.ObjectSerialize();

                        {
                            ByteArrayContent clsContent;

                            // The body is the serialized record, compressed.
                            clsContent = new ByteArrayContent(CZip.DataCompress(abytContentData, true));
                            clsClient = new HttpClient();
                            objResult = clsClient.PostAsync(urlRequest, clsContent).ContinueWith((iCompleted) =>
                                {
                                    try
                                    {
                                        // On a fault, cancel or other status, nothing is written
                                        // and DeliveryTimestamp stays null, so the next
                                        // DataSendAsync resends.
                                        if ((!iCompleted.IsFaulted) && (!iCompleted.IsCanceled))
                                        {
                                            using (HttpResponseMessage clsResponse = iCompleted.Result)
                                            {
                                                // Both 200 and 302 count as delivered.
                                                if ((clsResponse.StatusCode == System.Net.HttpStatusCode.OK) || (clsResponse.StatusCode == System.Net.HttpStatusCode.Redirect))
                                                {
                                                    lock (mclsLock)
                                                    {
                                                        clsTrack.DeliveryTimestamp = DateTime.UtcNow;
                                                        abytContentData = clsTrack.ObjectSerialize();

                                                        {
                                                            String strFileName;

                                                            // Rewrites the file this record came from, chosen by
                                                            // its TrackIndex, even if newer files exist.
                                                            strFileName = FileNameGet(clsTrack.TrackIndex);
                                                            CFileSystem.FileDataReplace(StorageTypesEnum.ApplicationStorage, strFileName, abytContentData);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        // The client is released whatever the outcome, since the
                                        // continuation is its last user.
                                        clsClient.Dispose();
                                        clsClient = null;
                                    }
                                }, 
                                TaskScheduler.Default);
                        }
                    }
                }
            }

            return objResult;
        }

        // Builds a record from the broadcast extras and writes it to the next numbered file. Any
        // exception outside the version block is swallowed and no file is written.
        private static void ConversionTrack(Context iContext, Bundle iTrackData)
        {
            try
            {
                CException clsExceptionInformation;
                SReferrerTrack clsTrack;

                clsExceptionInformation = null;
                clsTrack = new SReferrerTrack();
                clsTrack.CreationTimestamp = DateTime.UtcNow;
                clsTrack.AdvertisingID = mstrAdvertisingID;
                clsTrack.LimitAdvertisingIDUsage = mblnAdvertisingIDLimitEnabled;

                if (iTrackData.ContainsKey(KEY_REFERRER))
                {
                    clsTrack.ReferrerData = iTrackData.GetString(KEY_REFERRER);

                    if (!string.IsNullOrWhiteSpace(clsTrack.ReferrerData))
                    {
                        List<String> clsParams;

                        // The whole string is unescaped before splitting, so an encoded '&' inside
                        // a value also splits it. For example
                        // "utm_source%3Dads%26utm_medium%3Dcpc" yields "utm_source=ads" and
                        // "utm_medium=cpc".
                        clsParams = new List<String>(Uri.UnescapeDataString(clsTrack.ReferrerData).Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries));
                        foreach (String strParam in clsParams)
                        {
                            String[] astrParam;
                            String strParamValue;
                            String strOldValue;

                            // Only the first two non-empty pieces count: "a=b=c" gives key "a",
                            // value "b", and "a" alone gives value null.
                            astrParam = strParam.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                            strParamValue = null;
                            if (astrParam.Length > 1)
                            {
                                strParamValue = astrParam[1];
                            }
                            // Repeated keys merge: "s=x&s=y" stores "x&y". If the stored value is
                            // blank, the new one replaces it. If the new value is null, the old
                            // value is kept, because concatenating null adds nothing.
                            if (clsTrack.Params.TryGetValue(astrParam[0], out strOldValue))
                            {
                                if (!string.IsNullOrWhiteSpace(strOldValue))
                                {
                                    if (!string.IsNullOrWhiteSpace(strParamValue))
                                    {
                                        strOldValue += "&";
                                    }
                                    strParamValue = strOldValue + strParamValue;
                                }
                                clsTrack.Params[astrParam[0]] = strParamValue;
                            }
                            else
                            {
                                clsTrack.Params.Add(astrParam[0], strParamValue);
                            }
                        }
                    }
                }

                try
                {
                    // The version is read once from the package manager and cached in CApplication
                    // for later records.
                    if (CApplication.Version == null)
                    {
                        using (Android.Content.PM.PackageInfo clsAppInfo = Android.App.Application.Context.PackageManager.GetPackageInfo(Android.App.Application.Context.PackageName, 0))
                        {
                            CApplication.Version = new SVersion(clsAppInfo.VersionName);
                            CApplication.Version.PackageName = Android.App.Application.Context.PackageName;
                        }
                    }
                    clsTrack.AppVersion = CApplication.Version;
                }
                catch (Exception clsException)
                {
                    // A version lookup failure is recorded into ExceptionData instead of aborting,
                    // so the record is still saved without AppVersion.
                    clsExceptionInformation = CExceptionService.ExceptionsUnite(clsExceptionInformation, clsException);
                }
                if (clsExceptionInformation != null)
                {
                    clsTrack.ExceptionData = CExceptionService.ExceptionInfoGet(clsExceptionInformation);
                }

                lock (mclsLock)
                {
                    int? intTrackLatestIndex;
                    int intIndex;
                    String strFileName;

                    CReferrerTrackLogic.RecentReferrerFileNameGet(out intTrackLatestIndex);

                    // Numbering continues from the newest existing file, starting at 1 when none
                    // exists. For example, latest index 4 gives 5.
                    intIndex = (intTrackLatestIndex ?? 0) + 1;
                    strFileName = FileNameGet(intIndex);
                    clsTrack.TrackIndex = intIndex;
                    CFileSystem.FileDataReplace(StorageTypesEnum.ApplicationStorage, strFileName, clsTrack.ObjectSerialize());

                    // Caching the new record makes it the one DataSendAsync sends next.
                    mclsTrackData = clsTrack;
                }
            }
            catch { }
        }

        private static String FileNameGet(int iIndex)
        {
            // The index is padded to at least two digits: 5 gives "ReferrerTrack_05.log", and 123
            // gives "ReferrerTrack_123.log".
            return FILE_NAME_PREFIX_REFERRER_TRACK + iIndex.ToString("00") + FILE_NAME_EXTENSION;
        }

        #endregion
    }
}
