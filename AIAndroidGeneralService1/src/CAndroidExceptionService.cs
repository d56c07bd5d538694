/*
 * Connects the shared diagnostics and file services to Android. CAndroidExceptionService.Init
 * registers callbacks with CExceptionService. These callbacks find methods from an exception or
 * from the live call stack, render the stack as text, and append messages to a log file. The log
 * file name is built from the start time and the process id padded to ten digits (process 1234
 * gives 0000001234); the name field stays null until Init runs. CAndroidFileSystem.Init registers
 * an instance with CFileSystem, whose IFileSystem members map each storage type to a folder
 * through StorageFolderPathGet or to the package assets. Every member hands its exceptions and
 * parameters to CExceptionService.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Diagnostics;
using System.IO;

using GalroRio;
using AIPortableService2;

namespace AIAndroidGeneralService1
  {
  // Сервис обработки исключительных ситуаций
  public static class CAndroidExceptionService
    {
    #region Поля и свойства

    // Имя текстового файла сообщений
    private static string mstrLogFileName;

    #endregion

    #region Инициализация работы с файлами

    // Инициализация параметров сообщений
    public static void Init ()
      {
      // Установка типа среды выполнения
      CExceptionService.RuntimeTypeSet (RuntimeTypesEnum.Android);
      // Установка делегата, предоставляющего информацию о листовом методе исключения
      CExceptionService.ExceptionLeafMethodInfoGetCallbackSet (ExceptionLeafMethodInfoGet);
      // Установка делегата, предоставляющего информацию о методе с учаcтвующим в текущем вызывающем стеке
      CExceptionService.CurrentStackMethodInfoGetCallbackSet (CurrentStackMethodInfoGet);
      // Установка делегата, предоставляющего представление вызывающего стека в виде строки
      CExceptionService.CurrentStackStringViewGetCallbackSet (CurrentStackStringViewGet);
      // Установка обработчика для сохранения текстового сообщения
      CExceptionService.MessageToLogAddCallbackSet (MessageToLogAdd);
      // Установка сериализатора для системы диагностики
      CExceptionService.SerializerSet (new CSerializer ());
      // Формирование имени файла лога
      mstrLogFileName = "AIAndroidGeneralService1__" + DateTime.Now.ToLogString (false) + "__" + Process.GetCurrentProcess ().Id.ToString ("0000000000") + ".log";
      }

    // Запротоколировать сообщение
    private static void MessageToLogAdd (string iMessage)
      {
      // В Android очень непонятно где искать этот лог-файл, дополнительно также дублируем в Debug-поток
      CSafeLog.RecordAppend (mstrLogFileName, iMessage, true);
      }

    // Получить информацию о листовом методе исключения
    private static SMethodInfo ExceptionLeafMethodInfoGet (Exception iException)
      {
      // Stays null when there is neither a TargetSite nor a non-blank stack trace, so callers get
      // null rather than a descriptor without a method.
      SMethodInfo lResult = null;

      MethodBase lMethod = null;
      // Если информация о методе бросившим исключение есть
      if (iException.TargetSite != null)
        {
        // TargetSite is preferred; the exception's stack trace is only parsed when TargetSite is
        // absent.
        lMethod = iException.TargetSite;
        }
      // Если есть трассировка стека
      else if (!string.IsNullOrWhiteSpace (iException.StackTrace))
        {
        // Получение списка вызванных методов из трассировки
        var lStackTrace = new StackTrace (iException);
        // Если трассировка не пуста и нужный метод найден
        if (lStackTrace.FrameCount > 0)
          {
          // Frames are indexed from zero, so with FrameCount 3 this reads frame 2, the last frame
          // recorded for the exception.
          lMethod = lStackTrace.GetFrame (lStackTrace.FrameCount - 1).GetMethod ();
          }
        }
      // Если удалось получить информацию
      if (lMethod != null)
        {
        // Создание описателя метода
        lResult = new SMethodInfo ();
        lResult.Method = lMethod;
        // ReflectedType is the type through which the method was obtained, which can differ from
        // its declaring type for inherited methods.
        lResult.ReflectedType = lMethod.ReflectedType;
        }

      return lResult;
      }

    // Получить информацию о методе с учаcтвующим в текущем вызывающем стеке
    private static SMethodInfo CurrentStackMethodInfoGet (int iStackIndex)
      {
      // Adding one skips the frame of this callback itself, so index 0 means the code that called
      // it; for example, iStackIndex 2 reads StackFrame(3).
      var lFrame = new StackFrame (iStackIndex + 1);
      var lResult = new SMethodInfo () { Method = lFrame.GetMethod () };
      // The method is read from the frame once and its reflected type is taken from that same
      // method, so both fields describe one frame.
      lResult.ReflectedType = lResult.Method.ReflectedType;
      return lResult;
      }

    // Получить представление вызывающего стека в виде строки
    private static string CurrentStackStringViewGet ()
      {
      // Each platform line break is replaced with CR LF, so the text uses the same separator
      // whatever Environment.NewLine is on the device.
      return new StackTrace ().ToString ().Replace (Environment.NewLine, "\r\n");
      }

    #endregion
    }

  // Сервис ввода-вывода
  public class CAndroidFileSystem : IFileSystem, IExceptionHandleMethod
    {
    #region Константы

    // Имя папки хранения пользовательских данных для регулярного доступа
    private const string USERDATA_LOCALFOLDER = "UserDataLocal";
    // Имя папки хранения пользовательских данных для переносимого доступа
    private const string USERDATA_ROAMINGFOLDER = "UserDataRoaming";

    #endregion

    #region Методы общего назначения

    // Инициализация
    public static void Init ()
      {
      // Init is static, so there is no instance to report errors to and a null handle goes to both
      // diagnostics calls.
      IExceptionHandle lHandle = null;
      Exception lException = null;
      CException lMethodException = null;
      try
        {
        // The signature text is written out by hand, so it needs editing whenever the parameter
        // list changes.
        CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.PublicMethod, lHandle, typeof (CAndroidFileSystem), "Init()", ref lMethodException);
        // Установка системного объекта
        CFileSystem.Init (new CAndroidFileSystem ());
        }
      catch (Exception lCaughtException)
        {
        lException = lCaughtException;
        }
      // Called outside the try so it runs on success and on failure; an exception caught above is
      // handed over here instead of leaving the method directly.
      CExceptionService.AfterBodyProcess (MethodErrorHandleTypesEnum.PublicMethod, lHandle, lException, lMethodException, null, null);
      }

    // Проверка предоставления доступа к внешней памяти
    public static bool IsStoragePermissionGranted (int? iRequestCode)
      {
      IExceptionHandle lHandle = null;
      // Parameters are kept as name/value pairs for the diagnostics report passed to
      // AfterBodyProcess.
      var lParameters = new object[,] { { "iRequestCode", iRequestCode } };
      Exception lException = null;
      CException lMethodException = null;
      var lResult = false;
      try
        {
        CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.PublicMethod, lHandle, typeof (CAndroidFileSystem), "IsStoragePermissionGranted(System.Nullable<System.Int32>)", ref lMethodException);
        // API level 23 introduced runtime permissions; on older versions storage permission is
        // granted at install, which is why the else branch returns true.
        if ((int) Android.OS.Build.VERSION.SdkInt >= 23)
          {
          if (Android.Support.V4.Content.ContextCompat.CheckSelfPermission (CAndroidApplication.MainActivity, Android.Manifest.Permission.WriteExternalStorage) == Android.Content.PM.Permission.Granted)
            {
            lResult = true;
            }
          else
            {
            // A null request code means check only: no permission dialog is requested and the
            // method returns false.
            if (iRequestCode != null)
              {
              // The request is asynchronous; the user's answer arrives later in the main
              // activity's permission result callback with this request code, so this call still
              // returns false.
              Android.Support.V4.App.ActivityCompat.RequestPermissions (CAndroidApplication.MainActivity, new string[] { Android.Manifest.Permission.WriteExternalStorage }, (int) iRequestCode);
              }
            lResult = false;
            }
          }
        else
          {
          lResult = true;
          }
        }
      catch (Exception lCaughtException)
        {
        lException = lCaughtException;
        }
      CExceptionService.AfterBodyProcess (MethodErrorHandleTypesEnum.PublicMethod, lHandle, lException, lMethodException, lParameters, null);
      // Returns false when an exception was caught before the result was set.
      return lResult;
      }

    #endregion

    #region Реализация интерфейса IFileSystem

    // Получить полное имя папки
    string IFileSystem.FolderNameGet (StorageTypesEnum iStorageType, string iPath)
      {
      var lParameters = new object[,] { { "iStorageType", iStorageType }, { "iPath", iPath } };
      Exception lException = null;
      CException lMethodException = null;
      string lResult = null;
      try
        {
        CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.PublicMethod, this, typeof (CAndroidFileSystem), "IFileSystem.FolderNameGet(AIPortableService2.StorageTypesEnum, System.String)", ref lMethodException);
        // Path.Combine returns iPath unchanged when it is rooted and throws for a null iPath; that
        // exception goes to AfterBodyProcess and null is returned.
        lResult = Path.Combine (StorageFolderPathGet (iStorageType), iPath);
        }
      catch (Exception lCaughtException)
        {
        lException = lCaughtException;
        }
      CExceptionService.AfterBodyProcess (MethodErrorHandleTypesEnum.PublicMethod, this, lException, lMethodException, lParameters, null);
      return lResult;
      }

    // Добавить текст в файл
    void IFileSystem.AppendAllText (StorageTypesEnum iStorageType, string iPath, string iText)
      {
      var lParameters = new object[,] { { "iStorageType", iStorageType }, { "iPath", iPath }, { "iText", iText } };
      Exception lException = null;
      CException lMethodException = null;
      try
        {
        CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.PublicMethod, this, typeof (CAndroidFileSystem), "IFileSystem.AppendAllText(AIPortableService2.StorageTypesEnum, System.String, System.String)", ref lMethodException);
        // File.AppendAllText creates a missing file but not a missing folder, so the folder in
        // iPath has to exist already (FolderCreate makes it).
        File.AppendAllText (Path.Combine (StorageFolderPathGet (iStorageType), iPath), iText);
        }
      catch (Exception lCaughtException)
        {
        lException = lCaughtException;
        }
      CExceptionService.AfterBodyProcess (MethodErrorHandleTypesEnum.PublicMethod, this, lException, lMethodException, lParameters, null);
      }

    // Получить полное имя папки соответствующей заданному типу хранилища
    private string StorageFolderPathGet (StorageTypesEnum iStorageType)
      {
      var lParameters = new object[,] { { "iStorageType", iStorageType } };
      Exception lException = null;
      CException lMethodException = null;
      string lResult = null;
      try
        {
        CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.PrivateMethod, this, typeof (CAndroidFileSystem), "StorageFolderPathGet(AIPortableService2.StorageTypesEnum)", ref lMethodException);
        // Application storage is not a folder; FileDataRead and FilesGet serve it from assets
        // before reaching here, and any other caller falls into the unsupported branch.
        if (iStorageType == StorageTypesEnum.Regular)
          {
          // GetDir creates the folder when needed, and Private mode limits it to this application;
          // Regular and Roaming use separate folders.
          lResult = Android.App.Application.Context.GetDir (USERDATA_LOCALFOLDER, Android.Content.FileCreationMode.Private).Path;
          }
        else if (iStorageType == StorageTypesEnum.Roaming)
          {
          lResult = Android.App.Application.Context.GetDir (USERDATA_ROAMINGFOLDER, Android.Content.FileCreationMode.Private).Path;
          }
        else if (iStorageType == StorageTypesEnum.Temporary)
          {
          // The system may clear the cache folder when storage runs low, so only data that can be
          // lost belongs in Temporary.
          lResult = Android.App.Application.Context.CacheDir.Path;
          }
        else
          {
          // The exception raised here is caught by this method's own catch and leaves lResult
          // null.
          CExceptionService.SystemExceptionThrow ("Тип хранилища не поддерживается", "Тип хранилища", iStorageType);
          }
        }
      catch (Exception lCaughtException)
        {
        lException = lCaughtException;
        }
      CExceptionService.AfterBodyProcess (MethodErrorHandleTypesEnum.PrivateMethod, this, lException, lMethodException, lParameters, null);
      return lResult;
      }

    // Добавить данные в файл. Если файл не существует, то создать.
    void IFileSystem.FileDataAppend (StorageTypesEnum iStorageType, string iPath, byte[] iData)
      {
      var lParameters = new object[,] { { "iStorageType", iStorageType }, { "iPath", iPath }, { "iData", iData } };
      Exception lFinalizationException = null;
      CException lMethodException = null;
      CException lCompositeException = null;
      FileStream lFile = null;
      try
        {
        // Append mode creates a missing file and writes at its end, and it allows write access
        // only; a null iData throws at iData.Length before anything is written.
        CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.PublicMethod, this, typeof (CAndroidFileSystem), "IFileSystem.FileDataAppend(AIPortableService2.StorageTypesEnum, System.String, System.Byte[])", ref lCompositeException);
        // Открытие файла
        lFile = File.Open (Path.Combine (StorageFolderPathGet (iStorageType), iPath), FileMode.Append, FileAccess.Write);
        // Запись содержимого
        lFile.Write (iData, 0, iData.Length);
        lFile.Flush ();
        // Закрытие файла
        lFile.Close ();
        }
      catch (Exception lException)
        {
        // Unlike the plain members, the caught exception is wrapped with MethodExceptionCreate
        // here and reported only after cleanup.
        lMethodException = CExceptionService.MethodExceptionCreate (this, lException);
        }
      finally
        {
        try
          {
          lCompositeException = CExceptionService.CompositeExceptionOpen ();
          // This runs on every path, including when Write failed before Close; lFile is still null
          // when File.Open itself threw.
          CExceptionService.ObjectDispose (lFile, true);
          }
        catch (Exception lException)
          {
          // A cleanup failure is kept apart from the body failure so that both reach
          // AfterFinalizerProcess.
          lFinalizationException = lException;
          }
        // Runs last on every path, receiving the body exception, the composite exception opened
        // for cleanup, and any cleanup failure together with the parameters.
        CExceptionService.AfterFinalizerProcess (MethodErrorHandleTypesEnum.PublicMethod, this, lMethodException, lCompositeException, lFinalizationException, lParameters);
        }
      }

    // Прочитать содержимое файла (если файла не существует или произошла ошибка, то вернуть Null)
    byte[] IFileSystem.FileDataRead (StorageTypesEnum iStorageType, string iPath)
      {
      var lParameters = new object[,] { { "iStorageType", iStorageType }, { "iPath", iPath } };
      Exception lFinalizationException = null;
      CException lMethodException = null;
      CException lCompositeException = null;
      byte[] lResult = null;
      Stream lFile = null;
      Android.Content.Res.AssetFileDescriptor lAsset = null;
      try
        {
        CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.PublicMethod, this, typeof (CAndroidFileSystem), "IFileSystem.FileDataRead(AIPortableService2.StorageTypesEnum, System.String)", ref lCompositeException);
        // Application storage means files bundled in the package assets, read through AssetManager
        // instead of the file system.
        if (iStorageType == StorageTypesEnum.Application)
          {
          // Определение размера потока в байтах
          lAsset = Android.App.Application.Context.Assets.OpenFd (iPath);
          // The asset length is a long; Convert.ToInt32 throws OverflowException above
          // 2,147,483,647 bytes, which lands in the catch with the result still null.
          var lSize = Convert.ToInt32 (lAsset.Length);
          // The descriptor is only needed for the size, so it is disposed before the asset is
          // opened as a stream.
          lAsset.Dispose ();

          // Чтение данных
          lFile = Android.App.Application.Context.Assets.Open (iPath);
          lResult = CStream.DataRead (lFile, lSize, false);
          }
        else
          {
          // File.ReadAllBytes throws for a missing file or folder; the catch takes it and the
          // method returns null.
          lResult = File.ReadAllBytes (Path.Combine (StorageFolderPathGet (iStorageType), iPath));
          }
        }
      catch (Exception lException)
        {
        lMethodException = CExceptionService.MethodExceptionCreate (this, lException);
        }
      finally
        {
        try
          {
          lCompositeException = CExceptionService.CompositeExceptionOpen ();
          // Both resources are passed to ObjectDispose here; either can be null depending on where
          // the body stopped.
          CExceptionService.ObjectDispose (lAsset, true);
          CExceptionService.ObjectDispose (lFile, true);
          }
        catch (Exception lException)
          {
          lFinalizationException = lException;
          }
        CExceptionService.AfterFinalizerProcess (MethodErrorHandleTypesEnum.PublicMethod, this, lMethodException, lCompositeException, lFinalizationException, lParameters);
        }
      // lResult is assigned only when a whole read succeeds, so any failure in the body returns
      // null.
      return lResult;
      }

    // Перезаписать файл данными (если файла нет, то создается новый)
    void IFileSystem.FileDataReplace (StorageTypesEnum iStorageType, string iPath, byte[] iData)
      {
      var lParameters = new object[,] { { "iStorageType", iStorageType }, { "iPath", iPath }, { "iData", iData } };
      Exception lFinalizationException = null;
      CException lMethodException = null;
      CException lCompositeException = null;
      FileStream lFile = null;
      try
        {
        // FileMode.Create truncates an existing file or creates a new one, so old content is fully
        // replaced; the folder has to exist already.
        CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.PublicMethod, this, typeof (CAndroidFileSystem), "IFileSystem.FileDataReplace(AIPortableService2.StorageTypesEnum, System.String, System.Byte[])", ref lCompositeException);
        // Открытие файла
        lFile = File.Open (Path.Combine (StorageFolderPathGet (iStorageType), iPath), FileMode.Create, FileAccess.ReadWrite);
        // Запись содержимого
        lFile.Write (iData, 0, iData.Length);
        lFile.Flush ();
        // Закрытие файла
        lFile.Close ();
        }
      catch (Exception lException)
        {
        lMethodException = CExceptionService.MethodExceptionCreate (this, lException);
        }
      finally
        {
        try
          {
          lCompositeException = CExceptionService.CompositeExceptionOpen ();
          // Runs on every path, in the same cleanup order as FileDataAppend.
          CExceptionService.ObjectDispose (lFile, true);
          }
        catch (Exception lException)
          {
          lFinalizationException = lException;
          }
        CExceptionService.AfterFinalizerProcess (MethodErrorHandleTypesEnum.PublicMethod, this, lMethodException, lCompositeException, lFinalizationException, lParameters);
        }
      }

    // Удалить файл
    void IFileSystem.FileDelete (StorageTypesEnum iStorageType, string iPath)
      {
      var lParameters = new object[,] { { "iStorageType", iStorageType }, { "iPath", iPath } };
      Exception lException = null;
      CException lMethodException = null;
      try
        {
        CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.PublicMethod, this, typeof (CAndroidFileSystem), "IFileSystem.FileDelete(AIPortableService2.StorageTypesEnum, System.String)", ref lMethodException);
        // File.Delete does nothing when the file is absent, so deleting twice is not an error, but
        // a missing folder throws DirectoryNotFoundException.
        File.Delete (Path.Combine (StorageFolderPathGet (iStorageType), iPath));
        }
      catch (Exception lCaughtException)
        {
        lException = lCaughtException;
        }
      CExceptionService.AfterBodyProcess (MethodErrorHandleTypesEnum.PublicMethod, this, lException, lMethodException, lParameters, null);
      }

    // Получить список файлов в папке, вернуть Null при ошибке
    List<string> IFileSystem.FilesGet (StorageTypesEnum iStorageType, string iPath)
      {
      var lParameters = new object[,] { { "iStorageType", iStorageType }, { "iPath", iPath } };
      Exception lException = null;
      CException lMethodException = null;
      List<string> lResult = null;
      try
        {
        CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.PublicMethod, this, typeof (CAndroidFileSystem), "IFileSystem.FilesGet(AIPortableService2.StorageTypesEnum, System.String)", ref lMethodException);
        // Создание списка файлов
        lResult = new List<string> ();
        // Если хранится в Assets, заполнение из Assets
        if (iStorageType == StorageTypesEnum.Application)
          {
          // A null path lists the asset root; AssetManager.List returns the names of both files
          // and subfolders at that level.
          var lFiles = Android.App.Application.Context.Assets.List (iPath ?? "");
          foreach (var lItem in lFiles)
            {
            // Empty names are skipped in both branches.
            if (!string.IsNullOrEmpty (lItem))
              {
              lResult.Add (lItem);
              }
            }
          }
        // Если хранится во внутренней памяти, заполнение из папки
        else
          {
          // For file storage the folder iPath under the storage root is listed (a null path lists
          // the root); nested subfolders are not included.
          foreach (var lPath in Directory.GetFiles (Path.Combine (StorageFolderPathGet (iStorageType), iPath ?? "")))
            {
            // Directory.GetFiles returns full paths, so only the name is kept; a path ending in
            // logs/a.txt adds a.txt.
            var lItem = Path.GetFileName (lPath);
            if (!string.IsNullOrEmpty (lItem))
              {
              lResult.Add (lItem);
              }
            }
          }
        }
      catch (Exception lCaughtException)
        {
        // lResult was created before listing, so an exception part way through leaves it non-null,
        // holding the names added so far.
        lException = lCaughtException;
        }
      CExceptionService.AfterBodyProcess (MethodErrorHandleTypesEnum.PublicMethod, this, lException, lMethodException, lParameters, null);
      return lResult;
      }

    // Создать папку
    void IFileSystem.FolderCreate (StorageTypesEnum iStorageType, string iPath)
      {
      var lParameters = new object[,] { { "iStorageType", iStorageType }, { "iPath", iPath } };
      Exception lException = null;
      CException lMethodException = null;
      try
        {
        CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.PublicMethod, this, typeof (CAndroidFileSystem), "IFileSystem.FolderCreate(AIPortableService2.StorageTypesEnum, System.String)", ref lMethodException);
        // Directory.CreateDirectory creates every missing folder along iPath and does nothing when
        // the folder already exists.
        Directory.CreateDirectory (Path.Combine (StorageFolderPathGet (iStorageType), iPath));
        }
      catch (Exception lCaughtException)
        {
        lException = lCaughtException;
        }
      CExceptionService.AfterBodyProcess (MethodErrorHandleTypesEnum.PublicMethod, this, lException, lMethodException, lParameters, null);
      }

    // Есть ли подпапка
    bool IFileSystem.FolderExist (StorageTypesEnum iStorageType, string iPath)
      {
      var lParameters = new object[,] { { "iStorageType", iStorageType }, { "iPath", iPath } };
      Exception lException = null;
      CException lMethodException = null;
      var lResult = false;
      try
        {
        CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.PublicMethod, this, typeof (CAndroidFileSystem), "IFileSystem.FolderExist(AIPortableService2.StorageTypesEnum, System.String)", ref lMethodException);
        // Directory.Exists returns false rather than throwing for an invalid or inaccessible path,
        // and also when the name belongs to a file.
        lResult = Directory.Exists (Path.Combine (StorageFolderPathGet (iStorageType), iPath));
        }
      catch (Exception lCaughtException)
        {
        lException = lCaughtException;
        }
      CExceptionService.AfterBodyProcess (MethodErrorHandleTypesEnum.PublicMethod, this, lException, lMethodException, lParameters, null);
      return lResult;
      }

    // Обработать исключение
    void IExceptionHandleMethod.ExceptionHandle (CException iException)
      {
      var lParameters = new object[,] { { "iException", iException } };
      Exception lException = null;
      CException lMethodException = null;
      try
        {
        // Forwards the received exception by throwing it inside its own try, so it passes through
        // AfterBodyProcess under the ExceptionHandleMethod type.
        CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.ExceptionHandleMethod, this, typeof (CAndroidFileSystem), "IExceptionHandleMethod.ExceptionHandle(GalroRio.CException)", ref lMethodException);
        // Передача в вышестоящий метод
        throw iException;
        }
      catch (Exception lCaughtException)
        {
        lException = lCaughtException;
        }
      CExceptionService.AfterBodyProcess (MethodErrorHandleTypesEnum.ExceptionHandleMethod, this, lException, lMethodException, lParameters, null);
      }

    #endregion
    }
  }
