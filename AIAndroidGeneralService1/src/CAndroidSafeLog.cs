/*
 * Supplies the Android side of CSafeLog through IPlatformSpecificSafeLogLogic: it builds a default
 * log file path under external storage, resolves a caller-supplied path against that default, and
 * appends text to the chosen file. Init creates an instance and hands it to CSafeLog, so it has to
 * run before anything is logged. Appends happen only in the OnPlatform runtime mode, and only when
 * storage permission is granted. The permission is checked once and the result is kept in a static
 * field. Showing exceptions, logging exception messages and verbose logging do nothing on this
 * platform.
 */
using System;
using System.IO;

using AIPortableService2;
using GalroRio;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace AIAndroidGeneralService1
{
    public class CAndroidSafeLog : IPlatformSpecificSafeLogLogic
    {

        #region Static methods and members

        public const int EXTERNAL_STORAGE_PERMISSION_REQUEST_CODE = 100;

        /// <summary>
        /// Stays null until the first on-platform append asks for permission. After that the cached
        /// answer is reused and permission is never asked again in this process.
        /// </summary>
        static bool? mblnIsPermissionGranted = null;

        private const string LOG_FILE_PATH = @"Log";
        private const string LOG_FILE_EXTENSION = @".log";

        public static void Init(bool iAutoFlush)
        {
            var clsPlatformLogic = new CAndroidSafeLog();
            CSafeLog.Init(iAutoFlush, clsPlatformLogic);
        }

        #endregion

        void IPlatformSpecificSafeLogLogic.ExceptionShow(Exception iException)
        {
        }

        string IPlatformSpecificSafeLogLogic.LogFileNameSuffixGet()
        {
            return InternalLogFileNameSuffixGet();
        }

        /// <summary>
        /// Produces "&lt;external root&gt;/Log/&lt;package&gt;__yyyy_MM_dd__HH_mm_ss.log". The
        /// timestamp is taken on every call, so two calls made a second apart return two different
        /// files.
        /// </summary>
        string IPlatformSpecificSafeLogLogic.LogFilePathGet()
        {
            // Получаем корень к Android системе
            string strRoot = Android.OS.Environment.ExternalStorageDirectory.Path;
            // Получаем суффикс файла
            string strFileNameSuffix = InternalLogFileNameSuffixGet();

            // Формируем название к файлу
            strFileNameSuffix += LOG_FILE_EXTENSION;

            // Возвращаем путь к логу
            return Path.Combine(strRoot, LOG_FILE_PATH, strFileNameSuffix);
        }

        /// <summary>
        /// Example with default "/root/Log/p__t.log": a blank client path returns the default,
        /// "/x/a.log" is returned unchanged, and "sub/a.log" becomes "/root/Log/sub/a.log" in the
        /// default's folder.
        /// </summary>
        string IPlatformSpecificSafeLogLogic.LogFilePathPick(string iClientPath, string iDefaultPath)
        {
            string strResult = null;

            // Переданный мобильным приложением путь пуст...
            if (string.IsNullOrWhiteSpace(iClientPath))
            {
                strResult = iDefaultPath;
            }
            // Мобильное приложение передало полный путь к файлу...
            else if (Path.IsPathRooted(iClientPath))
            {
                strResult = iClientPath;
            }
            // Путь к файлу задан частично...
            else
            {
                string strPath = iClientPath.TrimStart(new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar });
                strResult = Path.Combine(Path.GetDirectoryName(iDefaultPath), strPath);
            }

            return strResult;
        }

        void IPlatformSpecificSafeLogLogic.RecordAppend(string iPath, string iData)
        {
            // Serialises appends made through the same instance, so concurrent writers cannot
            // interleave their text inside the file.
            lock (this)
            {
                // Вычисляем, нужно ли выполнять запись по требованиям платформы / операционного режима.
                //
                // На устройстве записывать охотнее, чем в отладочном режиме.
                //
                var clsRuntimeMode = CApplication.RuntimeMode;
                // In any other runtime mode the data is dropped without an error.
                if (clsRuntimeMode == RuntimeModesEnum.OnPlatform)
                {
                    // Проверяем доступ к файловой системе...
                    var strDirectoryName = Path.GetDirectoryName(iPath);

                    if (!mblnIsPermissionGranted.HasValue)
                    {
                        mblnIsPermissionGranted = CAndroidFileSystem.IsStoragePermissionGranted(EXTERNAL_STORAGE_PERMISSION_REQUEST_CODE);
                    }

                    bool blnIsPermissionGranted = mblnIsPermissionGranted.Value;

                    // Есть доступ к файловой системе...
                    if (blnIsPermissionGranted)
                    {
                        // Создаём указанную папку, если нужно.
                        if (!Directory.Exists(strDirectoryName))
                        {
                            // CreateDirectory also creates any missing parent folders, such as the
                            // Log folder on a first run.
                            Directory.CreateDirectory(strDirectoryName);
                        }

                        // Записываем данные в файл сообщений.
                        File.AppendAllText(iPath, iData);
                    }
                }
            }
        }

        void IPlatformSpecificSafeLogLogic.RecordAppendExceptionMessageLog(string iMessage)
        {
        }

        /// <summary>
        /// Uses the local clock at one-second resolution, so two suffixes taken in the same second
        /// are equal.
        /// </summary>
        private static string InternalLogFileNameSuffixGet()
        {
            // Получаем имя проекта и дату команды запуска отладчика
            return Android.App.Application.Context.ApplicationInfo.PackageName + "__" + System.DateTime.Now.ToString("yyyy_MM_dd__HH_mm_ss");
        }

        bool IPlatformSpecificSafeLogLogic.VerboseLogRequiredGet(string iContext, string iLogFilePath)
        {
            return false;
        }
    }
}
