/*
 * Handles per-content data: it checks whether a content's main file is available, downloads
 * missing content in the background, reports download progress, and prepares dictionary and lesson
 * data on SApplicationData. ContentLoad hands InternalContentLoad to a work thread, which syncs
 * the content's main file from the server, saves it, and queues one download request per file not
 * yet in mdicLocalFiles. Progress lives in an SContentLoadInfo stored in mdicDataLoaders under the
 * content ID. ContentLoadCallback saves each downloaded batch, adds its bytes, and removes the
 * entry when called with a null request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PGDataLoader3;
using PGFileDecl1;
using GarviViaCommonLogicDecl1;
using GalroRio;
using PGContentDataDecl1;
using AIPortableService2;
using PGContentDecl1;
using AIThreadingManager1;
using CALTARIOClientLibraryDecl1;

namespace PGSettingsLogic1
{
  public partial class CSettingsLogic
  {
    /// <summary>
    /// Starts a background load only when the content is neither available nor already registered
    /// in mdicDataLoaders; otherwise it does nothing. It does not wait: ContentLoadProgressGet
    /// shows progress once InternalContentLoad registers the entry.
    /// </summary>
    public void ContentLoad(SApplicationData iApplicationData, string iContentShortID)
    {
      using (CMethodInCallStackRegistrator lclsMethodInCallStackRegistrator = new CMethodInCallStackRegistrator(
        this,
        typeof(CSettingsLogic),
        nameof(ContentLoad),
        MethodErrorHandleTypesEnum.FullSupportWithException,
        new object[,]
        {
          {nameof(iApplicationData), iApplicationData},
          {nameof(iContentShortID), iContentShortID}
        }))
      {
        if ((!InternalContentExist(iContentShortID)) && (!mdicDataLoaders.ContainsKey(iContentShortID)))
        {
          CThreadingManager.WorkThreadCodeExecute(this, false, true,
              () => InternalContentLoad(iApplicationData, iContentShortID));
        }
      }
    }

    /// <summary>
    /// Runs on the work thread. The sync request covers a single content with ClientContentVersion
    /// null. MinContentVersion is read from the ApplicationVersionData entry whose ContentShortID
    /// matches, so such an entry is expected to exist.
    /// </summary>
    private void InternalContentLoad(SApplicationData iApplicationData, string iContentShortID)
    {
      using (CMethodInCallStackRegistrator lclsMethodInCallStackRegistrator = new CMethodInCallStackRegistrator(
        this,
        typeof(CSettingsLogic),
        nameof(InternalContentLoad),
        MethodErrorHandleTypesEnum.FullSupportWithGlobalLogError,
        new object[,]
        {
          {nameof(iApplicationData), iApplicationData},
          {nameof(iContentShortID), iContentShortID}
        }))
      {
        SContentSync1Params lclsContentSyncParams = new SContentSync1Params();
        lclsContentSyncParams.RequestInfo = CCommon.ClientRequestInfoGet(iApplicationData.DeviceID,
          iApplicationData.CurrentUser.ID);
        lclsContentSyncParams.ClientContentVersions = new List<SContentSync1ContentInfo>();
        SContentSync1ContentInfo lclsContentSyncInfo = new SContentSync1ContentInfo();
        lclsContentSyncInfo.ContentShortID = iContentShortID;
        lclsContentSyncInfo.ClientContentVersion = null;

        SClientApplicationVersionContentData lclsContentVersionData =
          iApplicationData.ApplicationVersionData.Contents.FirstOrDefault(clsContentData =>
            clsContentData.ContentShortID == iContentShortID);

        lclsContentSyncInfo.MinContentVersion = lclsContentVersionData.MinContentVersion;

        // Inactive content is requested only in Debug runtime.
        if (CApplication.RuntimeMode == RuntimeModesEnum.Debug)
        {
          lclsContentSyncInfo.WithInactive = true;
        }
        else
        {
          lclsContentSyncInfo.WithInactive = false;
        }

        lclsContentSyncParams.ClientContentVersions.Add(lclsContentSyncInfo);

        // The request names the server assembly and class to run. mclsDisposeEvent and
        // mblnDisposeBeginning are passed along with it.
        SContentSync1Result lclsContentSyncResult = CCommon.UniqueRequestExecute<SContentSync1Result>(
          "PGContentManager1",
          "PGContentManager1.CContentSync1UniqueRequest",
          lclsContentSyncParams, mclsDisposeEvent, null, ref mblnDisposeBeginning);

        // Work continues only when a result arrived and it carries exactly one main file.
        // Otherwise nothing is saved and no loader is registered, so a later ContentLoad call can
        // try again.
        if (lclsContentSyncResult != null && lclsContentSyncResult.ContentMainFiles.Count == 1)
        {
          // The serialization mode for the main file body is taken from its file name through
          // CFileNameLogic.FileInfoGet.
          SFilesGroupData lclsContentFilesGroupData =
            CSerializer.SerializedObjectGet<SFilesGroupData>(lclsContentSyncResult.ContentMainFiles[0].FileBody,
              GarviViaCommonLogic1.CFileNameLogic.FileInfoGet(lclsContentSyncResult.ContentMainFiles[0].FileName, null).SerializationMode);

          // The main files are saved into local storage, with mdicLocalFiles passed along, before
          // any part downloads start.
          CCommon.ContentMainFilesSave(mclsStatistics, mdicLocalFiles,
            lclsContentSyncResult.ContentMainFiles, null);

          long llngDownloadSize = 0;
          List<SUniqueRequest> lclsContentFileDownloadRequests = new List<SUniqueRequest>();

          // Only files whose names are missing from mdicLocalFiles get a request, and each request
          // holds exactly one file. Example: three missing files of 100, 250 and 50 bytes give
          // three requests and llngDownloadSize 400. If all are present, the list is empty and the
          // total is 0.
          foreach (PGContentDataDecl1.SFileData lclsFileData in lclsContentFilesGroupData.Files.Values)
          {
            if (!mdicLocalFiles.TryGetValue(lclsFileData.Name, out _))
            {
              SContentFileDownload1Params lclsContentFileDownload1Params = new
                SContentFileDownload1Params();
              // The request info here takes device and user IDs from mclsLastApplicationData, not
              // from iApplicationData.
              lclsContentFileDownload1Params.RequestInfo =
                CCommon.ClientRequestInfoGet(mclsLastApplicationData.DeviceID,
                  mclsLastApplicationData.CurrentUser.ID);
              SContentFileDownload1ParamsContentFiles lclsContentFileDownload1ParamsContentFiles = new
                SContentFileDownload1ParamsContentFiles();
              lclsContentFileDownload1ParamsContentFiles.ContentShortID = iContentShortID;
              lclsContentFileDownload1ParamsContentFiles.ContentVersion = lclsContentFilesGroupData.Version;
              lclsContentFileDownload1ParamsContentFiles.Files.Add(lclsFileData.Name);
              lclsContentFileDownload1Params.Contents.Add(lclsContentFileDownload1ParamsContentFiles);
              llngDownloadSize += lclsFileData.Size;

              // Each per-file request gets its own new RequestID and targets the server's file
              // download class.
              SUniqueRequest lclsContentFileDownloadRequest = new SUniqueRequest
              {
                Params = lclsContentFileDownload1Params,
                RequestID = Guid.NewGuid(),
                ServerUniqueLogicAssemblyName = "PGContentManager1",
                ServerUniqueLogicClassName = "PGContentManager1.CContentFilesDownload1UniqueRequest"
              };

              lclsContentFileDownloadRequests.Add(lclsContentFileDownloadRequest);
            }
          }

          // TotalBytes is the sum of sizes listed in the group file; ContentLoadProgressGet
          // reports it as the progress total.
          SContentLoadInfo lclsContentLoadInfo = new SContentLoadInfo();
          lclsContentLoadInfo.ContentShortID = iContentShortID;
          lclsContentLoadInfo.TotalBytes = llngDownloadSize;

          // The entry is registered under lock before DataLoader is assigned, so
          // ContentLoadCallback can match it only after the assignment below.
          lock (mdicDataLoaders)
            mdicDataLoaders.Add(lclsContentLoadInfo.ContentShortID, lclsContentLoadInfo);

          lclsContentLoadInfo.DataLoader = new CDataLoader();

          // ContentLoadCallback is given to this loader as its per-response handler, with the
          // total size computed above.
          lclsContentLoadInfo.DataLoader.AsyncDownloadExecute(lclsContentFileDownloadRequests, llngDownloadSize,
            ContentLoadCallback);
        }
      }
    }

    /// <summary>
    /// Called by CDataLoader for each response. The load entry is found by reference comparison of
    /// its DataLoader with iDataLoader. A null iRequest removes the entry and returns false;
    /// otherwise every file in the response is saved and true is returned.
    /// </summary>
    private bool ContentLoadCallback(CDataLoader iDataLoader, SUniqueRequest iRequest, SUniqueResponse iResponse)
    {
      using (CMethodInCallStackRegistrator lclsMethodInCallStackRegistrator = new CMethodInCallStackRegistrator(
        this,
        typeof(CSettingsLogic),
        nameof(ContentLoadCallback),
        MethodErrorHandleTypesEnum.FullSupportWithLocalLogError,
        new object[,]
        {
          {nameof(iDataLoader), iDataLoader},
          {nameof(iRequest), iRequest},
          {nameof(iResponse), iResponse}
        }))
      {
        bool lblnResult = false;
        SContentLoadInfo lclsContentLoadInfo = null;

        lock (mdicDataLoaders)
        {
          foreach (KeyValuePair<string, SContentLoadInfo> lkvaContentInfo in mdicDataLoaders)
          {
            if (lkvaContentInfo.Value.DataLoader == iDataLoader)
            {
              lclsContentLoadInfo = lkvaContentInfo.Value;
              break;
            }
          }
        }

        // Once the entry is removed, ContentLoadProgressGet returns default for this content, and
        // ContentLoad can start again if the content is still not available.
        if (iRequest == null)
        {
          lock (mdicDataLoaders)
          {
            if (lclsContentLoadInfo != null)
              mdicDataLoaders.Remove(lclsContentLoadInfo.ContentShortID);
          }

          return lblnResult;
        }

        lblnResult = true;

        // iResponse.Result is cast directly to SContentFileDownload1Result. Each file body is
        // saved to local file storage through CFileLogic.FileSave, with mdicLocalFiles passed
        // along.
        foreach (SContentFileDownload1ResultFileData lclsContentFiles in ((SContentFileDownload1Result)
          iResponse.Result).Files)
        {
          CFileLogic.FileSave(
            mclsStatistics, StorageTypesEnum.ILocalFileStorageService, lclsContentFiles.Name,
            null, lclsContentFiles.Body, null, mdicLocalFiles);

          // DownloadBytes grows by each body's length. In the 400-byte example it reaches 400 when
          // the bodies match their listed sizes.
          if (lclsContentLoadInfo != null)
            lclsContentLoadInfo.DownloadBytes += lclsContentFiles.Body.Length;
        }

        return lblnResult;
      }
    }

    /// <summary>
    /// Public entry that returns InternalContentExist's answer under this method's own handling
    /// mode.
    /// </summary>
    public bool ContentExist(string iContentShortID)
    {
      using (CMethodInCallStackRegistrator lclsMethodInCallStackRegistrator = new CMethodInCallStackRegistrator(
        this,
        typeof(CSettingsLogic),
        nameof(ContentExist),
        MethodErrorHandleTypesEnum.FullSupportWithException,
        new object[,]
        {
          {nameof(iContentShortID), iContentShortID}
        }))
      {
        return InternalContentExist(iContentShortID);
      }
    }

    /// <summary>
    /// Returns true at once for content already cached. Otherwise it loads the main data from local
    /// or installed files and caches it only when found. A null load is not cached, so every later
    /// call tries the load again.
    /// </summary>
    private bool InternalContentExist(string iContentShortID)
    {
      bool lblnResult = default;

      using (CMethodInCallStackRegistrator lclsMethodInCallStackRegistrator = new CMethodInCallStackRegistrator(
        this,
        typeof(CSettingsLogic),
        nameof(InternalContentExist),
        MethodErrorHandleTypesEnum.FullSupportWithGlobalLogError,
        new object[,]
        {
          {nameof(iContentShortID), iContentShortID}
        }))
      {
        if (mdicContentMainFile.ContainsKey(iContentShortID))
        {
          lblnResult = true;
        }
        else
        {
          SFilesGroupData lclsContentMainData = CContentDataLogic.ContentMainDataLoad(
            mclsStatistics, iContentShortID, mdicLocalFiles, mdicInstalledFiles);

          if (lclsContentMainData == null)
          {
            lblnResult = false;
          }
          else
          {
            mdicContentMainFile.Add(iContentShortID, lclsContentMainData);
            lblnResult = true;
          }
        }
      }

      return lblnResult;
    }

    /// <summary>
    /// Returns Total and Value in bytes while a load entry exists for the content. Before
    /// InternalContentLoad registers the entry, or after the callback removes it, the result stays
    /// default.
    /// </summary>
    public SProgress ContentLoadProgressGet(string iContentShortID)
    {
      SProgress lclsResult = default;

      using (CMethodInCallStackRegistrator lclsMethodInCallStackRegistrator = new CMethodInCallStackRegistrator(
        this,
        typeof(CSettingsLogic),
        nameof(ContentLoadProgressGet),
        MethodErrorHandleTypesEnum.FullSupportWithException,
        new object[,]
        {
          {nameof(iContentShortID), iContentShortID}
        }))
      {
        if (mdicDataLoaders.TryGetValue(iContentShortID, out SContentLoadInfo lclsContentLoadInfo))
        {
          lclsResult = new SProgress();
          lclsResult.Total = lclsContentLoadInfo.TotalBytes;
          lclsResult.Value = lclsContentLoadInfo.DownloadBytes;
        }
      }

      return lclsResult;
    }

    /// <summary>
    /// Builds dictionary data at most once per content ID in iApplicationData.ContentDictionary.
    /// </summary>
    public void ContentDictionaryPrepare(SApplicationData iApplicationData, string iContentShortID)
    {
      using (CMethodInCallStackRegistrator lclsMethodInCallStackRegistrator = new CMethodInCallStackRegistrator(
        this,
        typeof(CSettingsLogic),
        nameof(ContentDictionaryPrepare),
        MethodErrorHandleTypesEnum.FullSupportWithException,
        new object[,]
        {
          {nameof(iApplicationData), iApplicationData},
          {nameof(iContentShortID), iContentShortID}
        }))
      {
        if (!iApplicationData.ContentDictionary.ContainsKey(iContentShortID))
        {
          InternalContentDictionaryPrepare(iApplicationData, iContentShortID);
        }
      }
    }

    /// <summary>
    /// Reads mdicContentMainFile by content ID, so InternalContentExist must have cached the main
    /// data first. Only DictionaryMainData and InternalCurrencyVersion are copied into the new
    /// entry, which is keyed by the content ID.
    /// </summary>
    private void InternalContentDictionaryPrepare(SApplicationData iApplicationData, string iContentShortID)
    {
      using (CMethodInCallStackRegistrator lclsMethodInCallStackRegistrator = new CMethodInCallStackRegistrator(
        this,
        typeof(CSettingsLogic),
        nameof(InternalContentDictionaryPrepare),
        MethodErrorHandleTypesEnum.FullSupportWithGlobalLogError,
        new object[,]
        {
          {nameof(iApplicationData), iApplicationData},
          {nameof(iContentShortID), iContentShortID}
        }))
      {
        SApplicationContentDictionaryData lclsContentDictionary = new SApplicationContentDictionaryData();
        lclsContentDictionary.ContentMainData = new SContentDictionaryData();
        lclsContentDictionary.ContentMainData.ContentShortID = iContentShortID;

        // mdicFilesCache is passed in along with the local and installed file maps.
        SContentDictionaryData lclsContentCommonData = CContentDataLogic.DictionaryContentCommonDataLoad(mclsStatistics,
          mdicContentMainFile[iContentShortID], mdicLocalFiles, mdicInstalledFiles, mdicFilesCache);

        lclsContentDictionary.ContentMainData.DictionaryMainData = lclsContentCommonData.DictionaryMainData;
        lclsContentDictionary.ContentMainData.InternalCurrencyVersion = lclsContentCommonData.InternalCurrencyVersion;

        iApplicationData.ContentDictionary.Add(lclsContentDictionary.ContentMainData.ContentShortID,
          lclsContentDictionary);
      }
    }

    /// <summary>
    /// Prepares lesson data at most once per content ID: InternalContentLessonsPrepare is called
    /// only when iApplicationData.ContentLessons has no entry for it.
    /// </summary>
    public void ContentLessonsPrepare(SApplicationData iApplicationData, string iContentShortID)
    {
      using (CMethodInCallStackRegistrator lclsMethodInCallStackRegistrator = new CMethodInCallStackRegistrator(
        this,
        typeof(CSettingsLogic),
        nameof(ContentLessonsPrepare),
        MethodErrorHandleTypesEnum.FullSupportWithException,
        new object[,]
        {
          {nameof(iApplicationData), iApplicationData},
          {nameof(iContentShortID), iContentShortID}
        }))
      {
        if (!iApplicationData.ContentLessons.ContainsKey(iContentShortID))
        {
          InternalContentLessonsPrepare(iApplicationData, iContentShortID);
        }
      }
    }
  }
}
