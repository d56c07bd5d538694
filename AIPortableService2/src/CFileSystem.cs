/*
 * Routes file and folder operations for a chosen storage type to one IFileSystem implementation
 * stored by Init, so callers use static methods and never hold the implementation themselves. Each
 * operation runs the same sequence: it packs its arguments into a name/value array, calls
 * BeforeBodyProcess with its own signature text, forwards to the stored implementation, catches
 * any exception into a local, and then calls AfterBodyProcess with that exception and the
 * arguments. The static field is the only shared state, so Init must run before any other method.
 * Methods that return a value hand back their initial default when the forwarded call fails and
 * AfterBodyProcess returns normally.
 */
using System;
using System.Collections.Generic;

using GalroRio;

namespace AIPortableService2
  {
  /// <summary>
  /// Static facade over the IFileSystem registered through Init; every operation forwards to it
  /// inside the shared exception wrapper.
  /// </summary>
  public static class CFileSystem
    {
    /// <summary>
    /// Separator for the paths passed to these methods, independent of the host platform's own
    /// separator.
    /// </summary>
    public const char FOLDER_SEPARATOR = '/';

    /// <summary>
    /// The one implementation that every method forwards to; it is null until Init runs and is
    /// overwritten by each later Init.
    /// </summary>
    private static IFileSystem mclsFileSystem;

    // -------------------------------------------------------
    public static void Init(IFileSystem iFileSystem)
      {
      // Stored for logging; AfterBodyProcess receives the implementation object itself as the
      // parameter value.
      object[,] lclsParams = { { "iFileSystem", iFileSystem } };

      // The handle is null in every method of this class, and that null is passed to both
      // BeforeBodyProcess and AfterBodyProcess.
      IExceptionHandle lclsExceptionHandle = null;

      Exception lclsException = null;
      CException lclsThrowException = null;
      // BeforeBodyProcess may fill this through its ref parameter, and AfterBodyProcess then
      // receives it alongside any caught exception.
      CException mlclsException = null;
      try
        {
        // BeforeBodyProcess sits inside the try, so an exception it raises is caught the same way
        // as one from the body. The signature text names this exact overload and must be kept in
        // step with the parameter list if it changes.
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SystemExceptionThrow, lclsExceptionHandle, typeof(CFileSystem), "Init(AIPortableService2.IFileSystem)", ref mlclsException);
        // A later Init replaces the implementation for all callers. Calling any other method first
        // hits a null field inside the try, which is then reported through AfterBodyProcess.
        mclsFileSystem = iFileSystem;
        }
      catch(Exception e)
        {
        // The exception is not rethrown here; whether it reaches the caller depends on how
        // AfterBodyProcess handles SystemExceptionThrow.
        lclsException = e;
        }
      // Placed after the try/catch rather than in a finally block, so it runs on success with a
      // null exception and on failure with the caught one.
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SystemExceptionThrow, lclsExceptionHandle, lclsException, mlclsException, lclsParams, lclsThrowException);
      }

    // -------------------------------------------------------
    public static String FolderNameGet(StorageTypesEnum iStorageType, String iPath)
      {
      // Each row pairs a parameter name, written as text, with its value, giving an array of shape
      // [2,2] here and [3,2] for methods with three arguments.
      object[,] lclsParams = { { "iStorageType", iStorageType }, { "iPath", iPath } };

      IExceptionHandle lclsExceptionHandle = null;

      // Null is returned when the delegated call fails and AfterBodyProcess does not rethrow.
      String lclsResult = null;
      Exception lclsException = null;
      CException lclsThrowException = null;
      CException mlclsException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SystemExceptionThrow, lclsExceptionHandle, typeof(CFileSystem), "FolderNameGet(AIPortableService2.StorageTypesEnum, System.String)", ref mlclsException);
        // For example, before Init has run the field is null, so this call throws
        // NullReferenceException, which is caught below. lclsResult stays null, and the exception
        // is handed to AfterBodyProcess.
        lclsResult = mclsFileSystem.FolderNameGet(iStorageType, iPath);
        }
      catch(Exception e)
        {
        lclsException = e;
        }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SystemExceptionThrow, lclsExceptionHandle, lclsException, mlclsException, lclsParams, lclsThrowException);

      // This point is reached only after AfterBodyProcess returns, so a value returned here means
      // that no exception escaped.
      return lclsResult;
      }

    // -------------------------------------------------------
    public static Boolean FolderExist(StorageTypesEnum iStorageType, String iPath)
      {
      object[,] lclsParams = { { "iStorageType", iStorageType }, { "iPath", iPath } };

      IExceptionHandle lclsExceptionHandle = null;

      // Defaults to false, so a failed existence check cannot be told apart from a missing folder
      // unless the exception propagates.
      Boolean lclsResult = false;
      Exception lclsException = null;
      CException lclsThrowException = null;
      CException mlclsException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SystemExceptionThrow, lclsExceptionHandle, typeof(CFileSystem), "FolderExist(AIPortableService2.StorageTypesEnum, System.String)", ref mlclsException);
        // The result is assigned only if the implementation returns normally; an exception leaves
        // the earlier false in place.
        lclsResult = mclsFileSystem.FolderExist(iStorageType, iPath);
        }
      catch(Exception e)
        {
        lclsException = e;
        }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SystemExceptionThrow, lclsExceptionHandle, lclsException, mlclsException, lclsParams, lclsThrowException);

      // A caller that sees false cannot tell from the value alone whether the folder is missing or
      // whether the check failed and was absorbed.
      return lclsResult;
      }

    // -------------------------------------------------------
    public static void FolderCreate(StorageTypesEnum iStorageType, String iPath)
      {
      object[,] lclsParams = { { "iStorageType", iStorageType }, { "iPath", iPath } };

      IExceptionHandle lclsExceptionHandle = null;

      Exception lclsException = null;
      CException lclsThrowException = null;
      CException mlclsException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SystemExceptionThrow, lclsExceptionHandle, typeof(CFileSystem), "FolderCreate(AIPortableService2.StorageTypesEnum, System.String)", ref mlclsException);
        // Whether creating a folder that already exists counts as an error is decided by the
        // implementation, not here.
        mclsFileSystem.FolderCreate(iStorageType, iPath);
        }
      catch(Exception e)
        {
        lclsException = e;
        }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SystemExceptionThrow, lclsExceptionHandle, lclsException, mlclsException, lclsParams, lclsThrowException);
      }

    // -------------------------------------------------------
    public static List<String> FilesGet(StorageTypesEnum iStorageType)
      {
      // Lists the root of the storage.
      return FilesGet(iStorageType, null);
      }

    // -------------------------------------------------------
    public static List<String> FilesGet(StorageTypesEnum iStorageType, String iPath)
      {
      // iPath is null when the call comes through the single-argument overload, and that null is
      // logged as the value.
      object[,] lclsParams = { { "iStorageType", iStorageType }, { "iPath", iPath } };

      IExceptionHandle lclsExceptionHandle = null;

      // Stays null on failure, so callers that do not get an exception must still expect null
      // rather than an empty list.
      List<String> lclsResult = null;
      Exception lclsException = null;
      CException lclsThrowException = null;
      CException mlclsException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SystemExceptionThrow, lclsExceptionHandle, typeof(CFileSystem), "FilesGet(AIPortableService2.StorageTypesEnum, System.String)", ref mlclsException);
        // The list object from the implementation is returned as is; this method makes no copy of
        // it, so changes a caller makes go to that same object.
        lclsResult = mclsFileSystem.FilesGet(iStorageType, iPath);
        }
      catch(Exception e)
        {
        lclsException = e;
        }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SystemExceptionThrow, lclsExceptionHandle, lclsException, mlclsException, lclsParams, lclsThrowException);

      // Callers should check for null before iterating, because a failure that AfterBodyProcess
      // absorbs leaves the result unset.
      return lclsResult;
      }

    // -------------------------------------------------------
    public static void AppendAllText(StorageTypesEnum iStorageType, String iPath, String iText)
      {
      // The full text is placed in the parameter log, so a logged failure carries the whole
      // payload.
      object[,] lclsParams = {  { "iStorageType", iStorageType },
                                { "iPath", iPath },
                                { "iText", iText }
                             };

      IExceptionHandle lclsExceptionHandle = null;

      Exception lclsException = null;
      CException lclsThrowException = null;
      CException mlclsException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SystemExceptionThrow, lclsExceptionHandle, typeof(CFileSystem), "AppendAllText(AIPortableService2.StorageTypesEnum, System.String, System.String)", ref mlclsException);
        // Takes text rather than bytes, so how characters are encoded when written is left to the
        // implementation.
        mclsFileSystem.AppendAllText(iStorageType, iPath, iText);
        }
      catch(Exception e)
        {
        lclsException = e;
        }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SystemExceptionThrow, lclsExceptionHandle, lclsException, mlclsException, lclsParams, lclsThrowException);
      }

    // -------------------------------------------------------
    public static void FileDataAppend(StorageTypesEnum iStorageType, String iPath, Byte[] iData)
      {
      // The byte array reference goes into the log parameters; how it is rendered is up to
      // CExceptionService.
      object[,] lclsParams = {  { "iStorageType", iStorageType },
                                { "iPath", iPath },
                                { "iData", iData }
                             };

      IExceptionHandle lclsExceptionHandle = null;

      Exception lclsException = null;
      CException lclsThrowException = null;
      CException mlclsException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SystemExceptionThrow, lclsExceptionHandle, typeof(CFileSystem), "FileDataAppend(AIPortableService2.StorageTypesEnum, System.String, System.Byte[])", ref mlclsException);
        // Appends to existing data, while FileDataReplace overwrites; both leave file creation to
        // the platform implementation.
        mclsFileSystem.FileDataAppend(iStorageType, iPath, iData);
        }
      catch(Exception e)
        {
        // An append failure is caught here like any other. How much data was written before the
        // failure is not tracked by this method.
        lclsException = e;
        }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SystemExceptionThrow, lclsExceptionHandle, lclsException, mlclsException, lclsParams, lclsThrowException);
      }

    // -------------------------------------------------------
    public static void FileDelete(StorageTypesEnum iStorageType, String iPath)
      {
      object[,] lclsParams = { { "iStorageType", iStorageType }, { "iPath", iPath } };

      IExceptionHandle lclsExceptionHandle = null;

      Exception lclsException = null;
      CException lclsThrowException = null;
      CException mlclsException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SystemExceptionThrow, lclsExceptionHandle, typeof(CFileSystem), "FileDelete(AIPortableService2.StorageTypesEnum, System.String)", ref mlclsException);
        // Whether deleting a missing file throws depends on the implementation. Any exception
        // follows the same catch and AfterBodyProcess path.
        mclsFileSystem.FileDelete(iStorageType, iPath);
        }
      catch(Exception e)
        {
        lclsException = e;
        }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SystemExceptionThrow, lclsExceptionHandle, lclsException, mlclsException, lclsParams, lclsThrowException);
      }

    // -------------------------------------------------------
    public static void FileDataReplace(StorageTypesEnum iStorageType, String iPath, Byte[] iData)
      {
      // Logs the same parameter set as FileDataAppend, so log entries for the two methods differ
      // only by the signature text passed to BeforeBodyProcess.
      object[,] lclsParams = {  { "iStorageType", iStorageType },
                                { "iPath", iPath },
                                { "iData", iData }
                             };

      IExceptionHandle lclsExceptionHandle = null;

      Exception lclsException = null;
      CException lclsThrowException = null;
      CException mlclsException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SystemExceptionThrow, lclsExceptionHandle, typeof(CFileSystem), "FileDataReplace(AIPortableService2.StorageTypesEnum, System.String, System.Byte[])", ref mlclsException);
        // Whole-file replacement; any atomicity depends on the registered IFileSystem.
        mclsFileSystem.FileDataReplace(iStorageType, iPath, iData);
        }
      catch(Exception e)
        {
        // A failed replacement is reported here, and the file's state afterwards is whatever the
        // implementation left behind.
        lclsException = e;
        }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SystemExceptionThrow, lclsExceptionHandle, lclsException, mlclsException, lclsParams, lclsThrowException);
      }

    // -------------------------------------------------------
    public static Byte[] FileDataRead(StorageTypesEnum iStorageType, String iPath)
      {
      object[,] lclsParams = { { "iStorageType", iStorageType }, { "iPath", iPath } };

      IExceptionHandle lclsExceptionHandle = null;

      // Null on failure, which is distinct from an empty array read from an empty file.
      Byte[] lclsResult = null;
      Exception lclsException = null;
      CException lclsThrowException = null;
      CException mlclsException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SystemExceptionThrow, lclsExceptionHandle, typeof(CFileSystem), "FileDataRead(AIPortableService2.StorageTypesEnum, System.String)", ref mlclsException);
        // The array comes straight from the implementation, without a copy made here, so callers
        // share whatever array it returns.
        lclsResult = mclsFileSystem.FileDataRead(iStorageType, iPath);
        }
      catch(Exception e)
        {
        lclsException = e;
        }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SystemExceptionThrow, lclsExceptionHandle, lclsException, mlclsException, lclsParams, lclsThrowException);

      // Returned after AfterBodyProcess, so a null here means either a failed read that was
      // absorbed or a null returned by the implementation itself.
      return lclsResult;
      }
    }
  }
