/*
 * Offers entry points that prepare content dictionary data, load the word translations for a
 * lesson or an exam, and save application data, and it builds the local and per-user snapshots
 * that get stored on the device. Each public method follows the same order: reset
 * mclsDisposeEvent, refresh the local files while collecting file-system errors in a new list,
 * check that the requested content is loaded, and then hand the shared file dictionaries
 * (mdicContentMainFile, mdicLocalFiles, mdicInstalledFiles, mdicFilesCache) to a static logic
 * class. In the finally block, collected file-system errors are sent unless disposal has begun,
 * and the event is set again. Every method reports its failures and its named arguments through
 * CExceptionService, wrapping the body in BeforeBodyProcess and an After call.
 */
#region Подключение используемых ресурсов

using System;
using System.Collections.Generic;
using System.Linq;

using GalroRio;
using AIPortableService2;

using PGContentDataDecl1;
using PGContentDecl1;
using PGMessageDecl1;
using PGNotificationDecl1;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using GarviViaLogicDecl1;
using ElvaNix;

using PGPurchaseDecl1;
using PGRatingDecl1;
using PGSpecialOfferDecl1;
using PGUserDataDecl1;

#endregion

#region Класс логики интеллектуального контейнера данных приложения

namespace PGSettingsLogic1
{
    public partial class CSettingsLogic : IDisposable, IExceptionHandle, IChildObjectsDisposeMethod
    {
        #region Методы интеллектуального контейнера данных приложения

        #region Открытые методы для работы со словарями слов

        #region Метод подготовки данных словаря контента

        /// <summary>
        /// Prepares the data of one dictionary within one loaded content. The content check must
        /// run before the delegate call, because the delegate indexes mdicContentMainFile with
        /// iContentShortID. The delegate receives both the old and the new settings logic together
        /// with the statistics and all four file dictionaries. The method returns nothing, so
        /// callers learn of a failure only through the exception service.
        /// </summary>
        public void ContentDictionaryDataPrepare(SApplicationData iApplicationData, string iContentShortID, Guid iDictionaryID)
        {
            //Подготовка параметров метода
            IExceptionHandle iclsParent = this;

            // These name/value pairs are passed to AfterFinalizerProcess, so a reported failure
            // carries the arguments of the call that produced it.
            object[,] lstrMethodParameters
                = new object[,] { { nameof(iApplicationData), iApplicationData }, { nameof(iContentShortID), iContentShortID },
                                    { nameof(iDictionaryID), iDictionaryID } };

            //Получаем список ошибок работы с файловой системой
            List<SFileSystemException> lstFileSystemExceptions = null;

            // This holds any exception that escapes the finalizer block itself, kept apart from
            // the body's exception and the composite.
            Exception clsFinalizerInnerException = null;
            // This is set only when the body throws, and it holds the exception after
            // MethodExceptionCreate has wrapped it.
            CException clsException = null;
            // BeforeBodyProcess receives this by reference, and the finally block later assigns it
            // the composite from CompositeExceptionOpen.
            CException clsFinalizerException = null;

            //Тело метода
            try
            {
                //Отметка начала выполнения метода
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithFileSystemErrorHandling, iclsParent,
                            typeof(CSettingsLogic),
                            "ContentDictionaryDataPrepare(GarviViaCommonLogicDecl1.SApplicationData, System.String, System.Guid)",
                            ref clsFinalizerException);

                // This Reset pairs with the Set in the finally block, so the event stays
                // unsignalled only while this call does its work.
                mclsDisposeEvent.Reset();
                // The list is created inside the try block. If BeforeBodyProcess throws first, the
                // list stays null, and the null check in the finally block skips sending.
                lstFileSystemExceptions = new List<SFileSystemException>();
                // The refresh runs before the delegate call so that the delegate sees the current
                // local file state, and it receives the list so file-system errors can be gathered
                // for the finally block.
                LocalFilesRefresh(lstFileSystemExceptions);
                // This is called only for its check, and the returned dictionary data is
                // discarded. A content ID that is missing from iApplicationData.ContentDictionary
                // leads to SystemExceptionThrow inside the helper.
                ContentDictionaryCheck(iApplicationData, iContentShortID);

                // The main-file entry is looked up by the same short ID that was checked above, so
                // the content needs an entry both in the application data and in
                // mdicContentMainFile.
                CContentDictionaryLogic.ContentDictionaryDataPrepare(mclsOldSettingsLogic, mclsNewSettingsLogic, mclsStatistics,
                                        mdicContentMainFile[iContentShortID], mdicFilesCache, iApplicationData, iContentShortID,
                                        mdicLocalFiles, mdicInstalledFiles, lstFileSystemExceptions, iDictionaryID);
            }
            catch (Exception clsMethodException)
            {
                //Запоминаем новое исключение
                clsException = CExceptionService.MethodExceptionCreate(iclsParent, clsMethodException);
            }
            finally
            {
                // The outer try catches anything thrown while the composite is opened or used, so
                // the AfterFinalizerProcess call below still runs.
                try
                {
                    //Подготовка отсылки ошибок работы с файловой системой
                    clsFinalizerException = CExceptionService.CompositeExceptionOpen();

                    // Sending is skipped in three cases: disposal has begun, the list was never
                    // created, or the list is empty. For example, two collected errors while not
                    // disposing are sent, and zero errors send nothing. mblnDisposeBeginning is
                    // passed by ref, so the sender can change it.
                    try
                    {
                        //Если работа приложения не завершается и не было выполнено отсылки информации о других ошибках
                        if (mblnDisposeBeginning == false && lstFileSystemExceptions != null && lstFileSystemExceptions.Count > 0)
                            CCommon.FileSystemExceptionsSend(this, mclsStatistics, lstFileSystemExceptions,
                                mclsDisposeEvent, ref mblnDisposeBeginning);
                    }
                    catch (Exception clsException2)
                    {
                        // A failed send goes into the composite instead of propagating, so the Set
                        // step below still runs.
                        CExceptionService.CompositeExceptionElementAdd(clsFinalizerException, clsException2);
                    }

                    // This has its own try block, so the event is set again even after a failed
                    // send. Otherwise the event would stay reset once this method returns.
                    try
                    {
                        //Даем возможность закрыть Singleton
                        mclsDisposeEvent.Set();
                    }
                    catch (Exception clsException2)
                    {
                        // A failure of Set also goes into the composite, which
                        // AfterFinalizerProcess receives.
                        CExceptionService.CompositeExceptionElementAdd(clsFinalizerException, clsException2);
                    }
                }
                catch (Exception clsFinalizerMethodException)
                {
                    //Запоминаем исключение финализатора
                    clsFinalizerInnerException = clsFinalizerMethodException;
                }

                //Отметка окончания выполнения метода
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.WithFileSystemErrorHandling, iclsParent,
                        clsException, clsFinalizerException, clsFinalizerInnerException, lstrMethodParameters);
            }
        }

        #endregion

        #region Локальные методы

        #region Метод проверки наличия данных контента приложения

        /// <summary>
        /// Looks up iContentShortID in iApplicationData.ContentDictionary and returns the found
        /// data. When the key is missing, TryGetValue leaves the out value null and
        /// SystemExceptionThrow is called. Any exception is caught locally and handed to
        /// AfterBodyProcess, which runs after the try/catch on both paths. There is no finally
        /// block and no dispose-event handling, unlike the public methods.
        /// </summary>
        private SApplicationContentDictionaryData ContentDictionaryCheck(SApplicationData iApplicationData, string iContentShortID)
        {
            //Подготовка параметров метода
            IExceptionHandle iclsParent = this;

            object[,] lstrMethodParameters;

            // These are the arguments reported to AfterBodyProcess if the lookup fails.
            lstrMethodParameters = new object[,] { { nameof(iApplicationData), iApplicationData }, { nameof(iContentShortID), iContentShortID } };

            //Тело метода
            SApplicationContentDictionaryData clsContentDictionaryData = null;

            // The raw exception is stored here without MethodExceptionCreate, unlike the public
            // methods.
            Exception clsBodyException = null;
            // This is never assigned in this method, so it reaches AfterBodyProcess as null.
            CException clsInnerException = null;
            // BeforeBodyProcess fills this by reference, and it is then passed to
            // AfterBodyProcess.
            CException clsException = null;

            // A null iApplicationData or a null ContentDictionary throws inside this block and is
            // caught the same way as a missing key.
            try
            {
                //Отметка начала выполнения метода
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SystemException, iclsParent,
                            typeof(CSettingsLogic),
                            "ContentDictionaryCheck(GarviViaCommonLogicDecl1.SApplicationData, System.String)",
                            ref clsException);

                //Выбрасываем исключение, если требуемый контент не загружен
                if (iApplicationData.ContentDictionary.TryGetValue(iContentShortID, out clsContentDictionaryData) == false)
                    CExceptionService.SystemExceptionThrow(
                        "Заданный контент еще не загружен", "Краткий идентификатор контента", iContentShortID);
            }
            catch (Exception clsMethodException)
            {
                //Запоминаем новое исключение
                clsBodyException = clsMethodException;
            }

            //Отметка окончания выполнения метода
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SystemException, iclsParent,
                        clsBodyException, clsException, lstrMethodParameters, clsInnerException);

            //Возвращаем результат выполнения метода
            return clsContentDictionaryData;
        }

        #endregion

        #region Метод проверки наличия данных контента приложения

        /// <summary>
        /// Does the same check as ContentDictionaryCheck, but against
        /// iApplicationData.ContentLessons. The lesson and exam translation loaders rely on it
        /// before they index mdicContentMainFile. It returns the lessons data, or null when the
        /// short ID is not present.
        /// </summary>
        private SApplicationContentLessonsData ContentLessonsCheck(SApplicationData iApplicationData, string iContentShortID)
        {
            //Подготовка параметров метода
            IExceptionHandle iclsParent = this;

            object[,] lstrMethodParameters;

            // These are the arguments reported to AfterBodyProcess when the content is not in
            // ContentLessons.
            lstrMethodParameters = new object[,] { { nameof(iApplicationData), iApplicationData }, { nameof(iContentShortID), iContentShortID } };

            //Тело метода
            SApplicationContentLessonsData clsContentLessonsData = null;

            // This holds the caught exception unwrapped and passes it on after the try/catch.
            Exception clsBodyException = null;
            // This is never assigned here, so AfterBodyProcess receives null for it.
            CException clsInnerException = null;
            // BeforeBodyProcess fills this through its ref parameter.
            CException clsException = null;

            // The out variable keeps its null default whenever TryGetValue finds no entry, so the
            // method's result is null in that case.
            try
            {
                //Отметка начала выполнения метода
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SystemException, iclsParent,
                            typeof(CSettingsLogic),
                            "ContentLessonsCheck(GarviViaCommonLogicDecl1.SApplicationData, System.String)",
                            ref clsException);

                //Выбрасываем исключение, если требуемый контент не загружен
                if (iApplicationData.ContentLessons.TryGetValue(iContentShortID, out clsContentLessonsData) == false)
                    CExceptionService.SystemExceptionThrow(
                        "Заданный контент еще не загружен", "Краткий идентификатор контента", iContentShortID);
            }
            catch (Exception clsMethodException)
            {
                //Запоминаем новое исключение
                clsBodyException = clsMethodException;
            }

            //Отметка окончания выполнения метода
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SystemException, iclsParent,
                        clsBodyException, clsException, lstrMethodParameters, clsInnerException);

            //Возвращаем результат выполнения метода
            return clsContentLessonsData;
        }

        #endregion

        #endregion

        #endregion

        #region Открытые методы для работы с заданиями на слова

        #region Метод определения переводов слов задания

        /// <summary>
        /// Loads the translations of the words in one lesson. It uses the same guarded order as the
        /// dictionary preparation, but checks ContentLessons rather than ContentDictionary. The
        /// result stays null if anything throws before the delegate call assigns it. The result is
        /// returned after the finally block, so the composite-error handling and the Set run first.
        /// </summary>
        public SLessonTranslations LessonTranslationsDataLoad(SApplicationData iApplicationData, string iContentShortID, Guid iLessonID)
        {
            //Подготовка параметров метода
            IExceptionHandle iclsParent = this;

            // The lesson ID is among the reported arguments, so a failed lookup can be traced to
            // the lesson that was asked for.
            object[,] lstrMethodParameters
                = new object[,] { { nameof(iApplicationData), iApplicationData }, { nameof(iContentShortID), iContentShortID },
                                  { nameof(iLessonID), iLessonID } };

            //Тело метода
            SLessonTranslations clsLessonTranslations = null;

            //Получаем список ошибок работы с файловой системой
            List<SFileSystemException> lstFileSystemExceptions = null;

            // This holds an exception raised by the finally logic itself, not by the lesson load.
            Exception clsFinalizerInnerException = null;
            // This is filled only from the catch block, wrapped by MethodExceptionCreate.
            CException clsException = null;
            // This starts as BeforeBodyProcess's ref target and is replaced by a new composite in
            // the finally block.
            CException clsFinalizerException = null;

            // A failure anywhere in this block leaves clsLessonTranslations null, and null is what
            // the method returns.
            try
            {
                //Отметка начала выполнения метода
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithFileSystemErrorHandling, iclsParent,
                            typeof(CSettingsLogic),
                            "LessonTranslationsDataLoad(GarviViaCommonLogicDecl1.SApplicationData, System.String, System.Guid)",
                            ref clsFinalizerException);

                //Расчеты результата
                mclsDisposeEvent.Reset();
                // The list must exist before LocalFilesRefresh so that refresh errors can be
                // recorded and sent later.
                lstFileSystemExceptions = new List<SFileSystemException>();
                // The refresh happens before the translation load, so the load reads the refreshed
                // file state.
                LocalFilesRefresh(lstFileSystemExceptions);
                // The check is done for its exception only, and its returned lessons data is not
                // used.
                ContentLessonsCheck(iApplicationData, iContentShortID);

                // CContentDataLogic receives the statistics, the content's main file, the lesson
                // ID and the three file dictionaries. This call is the only place a non-null
                // result can come from.
                clsLessonTranslations = CContentDataLogic.LessonTranslationsDataLoad(mclsStatistics,
                                            mdicContentMainFile[iContentShortID], iLessonID, mdicLocalFiles,
                                            mdicInstalledFiles, mdicFilesCache);
            }
            catch (Exception clsMethodException)
            {
                //Запоминаем новое исключение
                clsException = CExceptionService.MethodExceptionCreate(iclsParent, clsMethodException);
            }
            finally
            {
                // The outer catch keeps a failure while opening or filling the composite from
                // stopping AfterFinalizerProcess.
                try
                {
                    //Подготовка отсылки ошибок работы с файловой системой
                    clsFinalizerException = CExceptionService.CompositeExceptionOpen();

                    // Errors are sent only when disposal has not begun and the list holds at least
                    // one entry. A null list means the body stopped before it was created.
                    try
                    {
                        //Если работа приложения не завершается и не было выполнено отсылки информации о других ошибках
                        if (mblnDisposeBeginning == false && lstFileSystemExceptions != null && lstFileSystemExceptions.Count > 0)
                            CCommon.FileSystemExceptionsSend(this, mclsStatistics, lstFileSystemExceptions,
                                mclsDisposeEvent, ref mblnDisposeBeginning);
                    }
                    catch (Exception clsException2)
                    {
                        // A failed send becomes part of the composite instead of escaping the
                        // finally block.
                        CExceptionService.CompositeExceptionElementAdd(clsFinalizerException, clsException2);
                    }

                    // This has its own try block, so Set still runs after a failed send and the
                    // Reset from the body never outlives the call.
                    try
                    {
                        //Даем возможность закрыть Singleton
                        mclsDisposeEvent.Set();
                    }
                    catch (Exception clsException2)
                    {
                        // Any Set failure is added to the same composite.
                        CExceptionService.CompositeExceptionElementAdd(clsFinalizerException, clsException2);
                    }
                }
                catch (Exception clsFinalizerMethodException)
                {
                    //Запоминаем исключение финализатора
                    clsFinalizerInnerException = clsFinalizerMethodException;
                }

                //Отметка окончания выполнения метода
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.WithFileSystemErrorHandling, iclsParent,
                        clsException, clsFinalizerException, clsFinalizerInnerException, lstrMethodParameters);
            }

            //Возвращаем результат выполнения метода
            return clsLessonTranslations;
        }

        #endregion

        #region Метод определения переводов слов экзамена

        /// <summary>
        /// Loads the word translations for a content's exam. It differs from the lesson loader only
        /// in taking no lesson ID and calling the exam variant of CContentDataLogic. The content
        /// must be present in ContentLessons. The result is null on failure.
        /// </summary>
        public SLessonTranslations ExamTranslationsDataLoad(SApplicationData iApplicationData, string iContentShortID)
        {
            //Подготовка параметров метода
            IExceptionHandle iclsParent = this;

            // Only the application data and the short ID are reported, because there is no lesson
            // ID.
            object[,] lstrMethodParameters
                = new object[,] { { nameof(iApplicationData), iApplicationData }, { nameof(iContentShortID), iContentShortID } };

            //Тело метода
            SLessonTranslations clsExamTranslations = null;

            //Получаем список ошибок работы с файловой системой
            List<SFileSystemException> lstFileSystemExceptions = null;

            // This holds any exception thrown by the finalizer logic around the composite.
            Exception clsFinalizerInnerException = null;
            // This holds the wrapped body exception and is null when the load succeeds.
            CException clsException = null;
            // This is first used as BeforeBodyProcess's ref target and then reassigned to a new
            // composite.
            CException clsFinalizerException = null;

            // Any failure in this block leaves clsExamTranslations null.
            try
            {
                //Отметка начала выполнения метода
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithFileSystemErrorHandling, iclsParent,
                            typeof(CSettingsLogic),
                            "ExamTranslationsDataLoad(GarviViaCommonLogicDecl1.SApplicationData, System.String)",
                            ref clsFinalizerException);

                //Расчеты результата
                mclsDisposeEvent.Reset();
                // The list is created before the refresh so the refresh has somewhere to record
                // file-system errors.
                lstFileSystemExceptions = new List<SFileSystemException>();
                // The refresh comes before the exam load, so the load sees the current local
                // files.
                LocalFilesRefresh(lstFileSystemExceptions);
                // The check runs against ContentLessons, the same collection the lesson loader
                // checks, and its return value is ignored.
                ContentLessonsCheck(iApplicationData, iContentShortID);

                // Unlike the lesson call, no item ID is passed, so the delegate gets only the
                // statistics, the main file and the file dictionaries.
                clsExamTranslations = CContentDataLogic.ExamTranslationsDataLoad(mclsStatistics,
                                            mdicContentMainFile[iContentShortID], mdicLocalFiles,
                                            mdicInstalledFiles, mdicFilesCache);
            }
            catch (Exception clsMethodException)
            {
                //Запоминаем новое исключение
                clsException = CExceptionService.MethodExceptionCreate(iclsParent, clsMethodException);
            }
            finally
            {
                // The outer catch stores finalizer failures, so the closing AfterFinalizerProcess
                // call is always reached.
                try
                {
                    //Подготовка отсылки ошибок работы с файловой системой
                    clsFinalizerException = CExceptionService.CompositeExceptionOpen();

                    // Sending needs three things: disposal has not begun, the list exists, and the
                    // list has at least one error.
                    try
                    {
                        //Если работа приложения не завершается и не было выполнено отсылки информации о других ошибках
                        if (mblnDisposeBeginning == false && lstFileSystemExceptions != null && lstFileSystemExceptions.Count > 0)
                            CCommon.FileSystemExceptionsSend(this, mclsStatistics, lstFileSystemExceptions,
                                mclsDisposeEvent, ref mblnDisposeBeginning);
                    }
                    catch (Exception clsException2)
                    {
                        // A send failure is recorded in the composite, and the remaining finalizer
                        // steps continue.
                        CExceptionService.CompositeExceptionElementAdd(clsFinalizerException, clsException2);
                    }

                    // Set is isolated so that the event is signalled again even when sending
                    // failed.
                    try
                    {
                        //Даем возможность закрыть Singleton
                        mclsDisposeEvent.Set();
                    }
                    catch (Exception clsException2)
                    {
                        // A Set failure also joins the composite passed to AfterFinalizerProcess.
                        CExceptionService.CompositeExceptionElementAdd(clsFinalizerException, clsException2);
                    }
                }
                catch (Exception clsFinalizerMethodException)
                {
                    //Запоминаем исключение финализатора
                    clsFinalizerInnerException = clsFinalizerMethodException;
                }

                //Отметка окончания выполнения метода
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.WithFileSystemErrorHandling, iclsParent,
                        clsException, clsFinalizerException, clsFinalizerInnerException, lstrMethodParameters);
            }

            //Возвращаем результат выполнения метода
            return clsExamTranslations;
        }

        #endregion

        #endregion

        #region Открытые методы для работы с данными приложения

        #region Внутренние методы

        #region Метод сохранения данных приложения на локальном устройстве

        /// <summary>
        /// Builds a new SLocalApplicationData2 from the current application data and saves it
        /// through mclsNewSettingsLogic. The previously stored copy is read first, only to carry
        /// over the notification show records, which are not taken from iApplicationData. If
        /// nothing is stored yet, those show fields keep whatever the new object starts with.
        /// </summary>
        private void LocalApplicationDataSave(SApplicationData iApplicationData, Dictionary<string, SFileInfo> iLocalFiles,
                                    List<SFileSystemException> iFileSystemExceptions)
        {
            //Подготовка параметров метода
            IExceptionHandle iclsParent = this;

            // These are the arguments reported to AfterBodyProcess if reading or saving fails.
            object[,] lstrMethodParameters
                = new object[,] { { nameof(iApplicationData), iApplicationData }, { nameof(iLocalFiles), iLocalFiles },
                                    { nameof(iFileSystemExceptions), iFileSystemExceptions } };

            // The caught exception is kept unwrapped and reported after the try/catch on both
            // paths.
            Exception clsBodyException = null;
            // This is never assigned in this method and is passed as null.
            CException clsInnerException = null;
            // BeforeBodyProcess fills this through its ref parameter.
            CException clsException = null;

            //Тело метода
            try
            {
                //Отметка начала выполнения метода
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SystemException, iclsParent,
                            typeof(CSettingsLogic),
                            "LocalApplicationDataSave(GarviViaCommonLogicDecl1.SApplicationData, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.List<ElvaNix.SFileSystemException>)",
                            ref clsException);

                //Получение данных пользовательской конфигурации данных приложения
                SLocalApplicationData2 clsLocalApplicationData
                    = mclsNewSettingsLogic.LocalApplicationData2Get(iLocalFiles, iFileSystemExceptions);

                //Бизнес-логика
                SLocalApplicationData2 clsNewLocalApplicationData = new SLocalApplicationData2();

                // The application ID comes from a constant, not from iApplicationData.
                clsNewLocalApplicationData.ApplicationID = CPolyglotConst.APPLICATION_ID;
                // This dereferences iApplicationData.CurrentUser, so a null current user throws
                // here and is caught below.
                clsNewLocalApplicationData.CurrentUserID = iApplicationData.CurrentUser.ID;
                clsNewLocalApplicationData.DefaultUserID = iApplicationData.DefaultUserID;
                clsNewLocalApplicationData.DeviceID = iApplicationData.DeviceID;
                clsNewLocalApplicationData.InstallDate = iApplicationData.InstallDate;
                // The edit date is stamped with the current UTC time on every save.
                clsNewLocalApplicationData.LastEditDate = DateTime.UtcNow;
                // The server file list comes from the instance field mdicServerFiles rather than
                // from iApplicationData.
                clsNewLocalApplicationData.ServerFiles = mdicServerFiles;
                clsNewLocalApplicationData.Authentications = iApplicationData.Authentications;
                // The last, oldest and critical version fields are all copied from the application
                // data.
                clsNewLocalApplicationData.LastApplicationVersion = iApplicationData.LastApplicationVersion;
                clsNewLocalApplicationData.OldestApplicationVersion = iApplicationData.OldestApplicationVersion;
                clsNewLocalApplicationData.CriticalApplicationVersions = iApplicationData.CriticalApplicationVersions;
                // The server-minus-client date offset is stored as held in the application data.
                clsNewLocalApplicationData.ServerDateMinusClientDate = iApplicationData.ServerDateMinusClientDate;
                clsNewLocalApplicationData.SpecialOffers = iApplicationData.SpecialOffers;

                // The notification definitions come from the application data, while their show
                // records come from the stored copy below.
                clsNewLocalApplicationData.SimpleNotifications = iApplicationData.SimpleNotifications;
                clsNewLocalApplicationData.SpecialOfferNotifications = iApplicationData.SpecialOfferNotifications;

                // The stored copy is null when nothing has been saved before, and in that case
                // there are no show records to keep.
                if (clsLocalApplicationData != null)
                {
                    // Both show collections are taken from the stored copy, so saving does not
                    // lose shows that are not held in iApplicationData.
                    clsNewLocalApplicationData.SimpleNotificationShows = clsLocalApplicationData.SimpleNotificationShows;
                    clsNewLocalApplicationData.SpecialOfferNotificationShows = clsLocalApplicationData.SpecialOfferNotificationShows;
                }

                // Ratings are taken from the application data after the show records have been
                // carried over.
                clsNewLocalApplicationData.Ratings = iApplicationData.Ratings;

                //Сохранение данных пользовательской конфигурации данных приложения
                mclsNewSettingsLogic.LocalApplicationData2Save(clsNewLocalApplicationData, iLocalFiles);
            }
            catch (Exception clsMethodException)
            {
                //Запоминаем новое исключение
                clsBodyException = clsMethodException;
            }

            //Отметка окончания выполнения метода
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SystemException, iclsParent,
                        clsBodyException, clsException, lstrMethodParameters, clsInnerException);
        }

        #endregion

        #region Метод сохранения данных пользователя на мобильном устройстве

        /// <summary>
        /// Static method that converts an SUserData into an SUserRoamingData and saves it through
        /// iNewSettingsLogic. It has no instance, so the exception service gets a null parent. Only
        /// sessions of iCurrentDeviceID are included, and the running session takes its activity
        /// from CActivityTrackingManager. Messages, ratings, purchases and sessions are copied item
        /// by item into the roaming types, and system message shows are merged by key.
        /// </summary>
        private static void UserRoamingDataSave(SApplicationStatistics iStatistics, CNewSettingsLogic iNewSettingsLogic,
                                           Guid iCurrentDeviceID, SUserData iUserData, Dictionary<string, SFileInfo> iLocalFiles)
        {
            //Подготовка параметров метода
            IExceptionHandle iclsParent = null;

            // Every argument is reported to AfterBodyProcess, including the statistics and the
            // settings logic.
            object[,] lstrMethodParameters = new object[,] { { nameof(iStatistics), iStatistics },
                                                                { nameof(iNewSettingsLogic), iNewSettingsLogic },
                                                                { nameof(iCurrentDeviceID), iCurrentDeviceID },
                                                                { nameof(iUserData), iUserData },
                                                                { nameof(iLocalFiles), iLocalFiles } };

            // The raw exception is kept and reported after the try/catch.
            Exception clsBodyException = null;
            // This stays null throughout and is passed that way to AfterBodyProcess.
            CException clsInnerException = null;
            // BeforeBodyProcess fills this by reference.
            CException clsException = null;

            //Тело метода
            try
            {
                //Отметка начала выполнения метода
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SystemException, iclsParent,
                            typeof(CSettingsLogic),
                            "UserRoamingDataSave(GarviViaCommonLogicDecl1.SApplicationStatistics, PGSettingsLogic1.CNewSettingsLogic, System.Guid, GarviViaCommonLogicDecl1.SUserData, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>)",
                            ref clsException);

                //Настройки пользователя
                SUserRoamingData clsUserRoamingData = new SUserRoamingData();

                // The user ID comes from the user data, but the device ID below comes from the
                // caller's iCurrentDeviceID.
                clsUserRoamingData.UserID = iUserData.ID;
                clsUserRoamingData.DeviceID = iCurrentDeviceID;
                clsUserRoamingData.AutoGoToNextTask = iUserData.AutoGoToNextTask;
                clsUserRoamingData.SayAnswerMode = iUserData.SayAnswerMode;
                clsUserRoamingData.SayAnswerTwice = iUserData.SayAnswerTwice;
                // The roaming edit date is set to the current UTC time at each save.
                clsUserRoamingData.LastEditDate = DateTime.UtcNow;

                // These four fields hold the user's answers to the version and review prompts.
                clsUserRoamingData.LastApplicationVersionDoNotAskMe = iUserData.LastApplicationVersionDoNotAskMe;
                clsUserRoamingData.LastApplicationVersionAskMe = iUserData.LastApplicationVersionAskMe;
                clsUserRoamingData.WriteReviewDoNotAskMe = iUserData.WriteReviewDoNotAskMe;
                clsUserRoamingData.WriteReviewMessageLastShowDate = iUserData.WriteReviewMessageLastShowDate;

                // Game time is copied as a single value. Each purchase also carries its own
                // GameTime further down.
                clsUserRoamingData.GameTime = iUserData.GameTime;

                // This records the content the user worked on last.
                clsUserRoamingData.LastWorkContentShortID = iUserData.LastWorkContentShortID;

                clsUserRoamingData.UseContraction = iUserData.UseContraction;

                clsUserRoamingData.HapticFeedback = iUserData.HapticFeedback;

                // The user's authentications are copied in the same way as the other settings.
                clsUserRoamingData.Authentications = iUserData.Authentications;

                clsUserRoamingData.CreateDate = iUserData.CreateDate;

                // The work-mode value is copied unchanged.
                clsUserRoamingData.Polyglot1ApplicationWorkMode = iUserData.Polyglot1ApplicationWorkMode;

                clsUserRoamingData.LastAuthentication = iUserData.LastAuthentication;

                // The LinkedUsers dictionary is flattened to a list of its values, so its keys are
                // not kept and the order follows dictionary enumeration.
                clsUserRoamingData.LinkedUserIDs = iUserData.LinkedUsers.Values.ToList();

                // LinkUserTo is flattened the same way, keeping values only.
                clsUserRoamingData.LinkUserToIDs = iUserData.LinkUserTo.Values.ToList();

                // The per-content lessons data is built by CContentLessonsLogic from the whole
                // user data.
                clsUserRoamingData.ContentLessons = CContentLessonsLogic.ContentLessonsRoamingDataGet(iUserData);

                // The per-content dictionary data is built by CContentDictionaryLogic in the same
                // way.
                clsUserRoamingData.ContentDictionary = CContentDictionaryLogic.ContentDictionaryRoamingDataGet(iUserData);

                // Each device Guid is wrapped in an SGuid before it is added.
                foreach (Guid clsSID in iUserData.Polyglot1DeviceIDs)
                    clsUserRoamingData.Polyglot1DeviceIDs.Add(new SGuid(clsSID));

                //Сообщения
                foreach (SUserMessageData clsMessage in iUserData.Messages.Values)
                {
                    //Данные сообщения
                    SUserMessage clsUserMessage = new SUserMessage();

                    // Every message is copied field by field into a new SUserMessage, whatever its
                    // dates or send state.
                    clsUserMessage.BeginDate = clsMessage.BeginDate;
                    clsUserMessage.Caption = clsMessage.Caption;
                    clsUserMessage.EndDate = clsMessage.EndDate;
                    // This ID is also wrapped in an SGuid and used as the key when the message is
                    // added below.
                    clsUserMessage.ID = clsMessage.ID;
                    clsUserMessage.IsSendToServer = clsMessage.IsSendToServer;
                    clsUserMessage.ReceiveServerDate = clsMessage.ReceiveServerDate;
                    // The nullable repeat frequency maps null to 0. For example, null gives 0 and
                    // 7 gives 7.
                    clsUserMessage.RepeatFrequency = 0;

                    if (clsMessage.RepeatFrequency.HasValue == true)
                        clsUserMessage.RepeatFrequency = clsMessage.RepeatFrequency.Value;

                    // The repeat type is copied even when the frequency fell back to 0.
                    clsUserMessage.RepeatType = clsMessage.RepeatType;
                    clsUserMessage.Text = clsMessage.Text;
                    // The do-not-ask and enforced-show flags are copied unchanged.
                    clsUserMessage.DoNotAskMe = clsMessage.DoNotAskMe;
                    clsUserMessage.EnforcedShow = clsMessage.EnforcedShow;

                    //Показы сообщения
                    foreach (SUserMessageShowData clsMessageShow in clsMessage.Shows)
                    {
                        //Данные показа сообщения
                        SUserMessageShow clsUserMessageShow = new SUserMessageShow();

                        // Each show keeps only its date and its sent-to-server flag.
                        clsUserMessageShow.Date = clsMessageShow.Date;
                        clsUserMessageShow.IsSendToServer = clsMessageShow.IsSendToServer;

                        //Добавление показа сообщения
                        clsUserMessage.Shows.Add(clsUserMessageShow);
                    }

                    //Добавление сообщения
                    clsUserRoamingData.Messages.Add(new SGuid(clsUserMessage.ID), clsUserMessage);
                }

                //Рейтинги
                foreach (SClientUserRatingData clsClientUserRatingData in iUserData.Ratings)
                {
                    //Рейтинг
                    SUserRating clsUserRating = new SUserRating();

                    // Each client rating becomes an SUserRating, and its items are copied into
                    // RatingItems by the inner loop.
                    clsUserRating.AllUserRatingsCount = clsClientUserRatingData.AllUserRatingsCount;
                    clsUserRating.ContentItemID = clsClientUserRatingData.ContentItemID;
                    clsUserRating.RatingCurrentValue = clsClientUserRatingData.RatingCurrentValue;
                    clsUserRating.RatingID = clsClientUserRatingData.RatingID;
                    // This copies the count of user ratings that are below the current value, as
                    // held on the client.
                    clsUserRating.UserRatingsLessCurrentValue = clsClientUserRatingData.UserRatingsLessCurrentValue;

                    //Добавление рейтинга
                    clsUserRoamingData.Ratings.Add(clsUserRating);

                    //Перебираем детализацию рейтингов
                    foreach (SClientUserRatingItemData clsClientUserRatingItemData in clsClientUserRatingData.RatingItems)
                    {
                        //Детализация рейтинга
                        SUserRatingItem clsUserRatingItem = new SUserRatingItem();

                        // Each rating item is copied in turn, with its ID, its begin and end
                        // dates, and its send flag.
                        clsUserRatingItem.BeginDate = clsClientUserRatingItemData.BeginDate;
                        // The source field Value is stored under the name CurrentValue.
                        clsUserRatingItem.CurrentValue = clsClientUserRatingItemData.Value;
                        clsUserRatingItem.EndDate = clsClientUserRatingItemData.EndDate;
                        clsUserRatingItem.ID = clsClientUserRatingItemData.ID;
                        clsUserRatingItem.IsSendToServer = clsClientUserRatingItemData.IsSendToServer;

                        //Добавление детализации рейтинга
                        clsUserRating.RatingItems.Add(clsUserRatingItem);
                    }
                }

                //Показ системных сообщений
                foreach (SClientUserSystemMessageShow clsClientUserSystemMessageShow in iUserData.SystemMessageShows)
                {
                    // Shows that match on MessageType, ContentShortID and ContentItemID collapse
                    // into a single roaming entry. The search is linear over the entries added so
                    // far.
                    SUserSystemMessageShow clsUserSystemMessageShow
                        = clsUserRoamingData.SystemMessageShows.Where(clsMessage =>
                            clsMessage.MessageType == clsClientUserSystemMessageShow.MessageType &&
                            clsMessage.ContentShortID == clsClientUserSystemMessageShow.ContentShortID &&
                            clsMessage.ContentItemID == clsClientUserSystemMessageShow.ContentItemID).FirstOrDefault();

                    // The first occurrence of a key creates the entry. A later duplicate only
                    // moves the date forward when it is later in UTC. For example, an existing
                    // 10:00 UTC with an incoming 12:00 UTC becomes 12:00, while an incoming 09:00
                    // leaves 10:00. The stored value is the unconverted Date.
                    if (clsUserSystemMessageShow == null)
                    {
                        // A new entry starts with the key fields and the date of this first
                        // occurrence.
                        clsUserSystemMessageShow = new SUserSystemMessageShow();

                        clsUserSystemMessageShow.MessageType = clsClientUserSystemMessageShow.MessageType;
                        clsUserSystemMessageShow.ContentShortID = clsClientUserSystemMessageShow.ContentShortID;
                        clsUserSystemMessageShow.ContentItemID = clsClientUserSystemMessageShow.ContentItemID;
                        clsUserSystemMessageShow.Date = clsClientUserSystemMessageShow.Date;

                        // The entry is added right away, so later duplicates in the same loop find
                        // it.
                        clsUserRoamingData.SystemMessageShows.Add(clsUserSystemMessageShow);
                    }
                    else if (clsUserSystemMessageShow.Date.ToUniversalTime() < clsClientUserSystemMessageShow.Date.ToUniversalTime())
                        clsUserSystemMessageShow.Date = clsClientUserSystemMessageShow.Date;
                }

                //Покупки
                foreach (SUserPurchaseData clsClientUserPurchaseData in iUserData.Purchases.Values)
                {
                    //Данные покупки
                    SUserPurchase clsUserPurchase = new SUserPurchase();

                    // Each purchase is copied field by field. The source ContentShortID goes into
                    // ShortContentID.
                    clsUserPurchase.ClientLastUpdateDate = clsClientUserPurchaseData.ClientLastUpdateDate;
                    clsUserPurchase.SendToServer = clsClientUserPurchaseData.SendToServer;
                    clsUserPurchase.DeviceID = clsClientUserPurchaseData.DeviceID;
                    clsUserPurchase.FunctionalityType = clsClientUserPurchaseData.FunctionalityType;
                    clsUserPurchase.ShortContentID = clsClientUserPurchaseData.ContentShortID;
                    clsUserPurchase.ContentItemID = clsClientUserPurchaseData.ContentItemID;
                    // The internal-currency sum and its version are copied as a pair.
                    clsUserPurchase.InternalCurrencySum = clsClientUserPurchaseData.InternalCurrencySum;
                    clsUserPurchase.InternalCurrencyVersion = clsClientUserPurchaseData.InternalCurrencyVersion;
                    clsUserPurchase.GameTime = clsClientUserPurchaseData.GameTime;
                    clsUserPurchase.ID = clsClientUserPurchaseData.ID;
                    // The active and consumed flags are copied unchanged.
                    clsUserPurchase.IsActive = clsClientUserPurchaseData.IsActive;
                    clsUserPurchase.IsConsumed = clsClientUserPurchaseData.IsConsumed;
                    clsUserPurchase.PromoCodeID = clsClientUserPurchaseData.PromoCodeID;
                    clsUserPurchase.PurchaseDate = clsClientUserPurchaseData.PurchaseDate;
                    clsUserPurchase.EndDate = clsClientUserPurchaseData.EndDate;
                    // Both the client and the server update dates are kept.
                    clsUserPurchase.ServerLastUpdateDate = clsClientUserPurchaseData.ServerLastUpdateDate;
                    clsUserPurchase.SourceType = clsClientUserPurchaseData.SourceType;
                    clsUserPurchase.StoreProductID = clsClientUserPurchaseData.StoreProductID;
                    clsUserPurchase.StorePurchaseID = clsClientUserPurchaseData.StorePurchaseID;
                    // The purchase sum is the last field copied before the purchase is added by
                    // its ID.
                    clsUserPurchase.Sum = clsClientUserPurchaseData.Sum;

                    //Добавление покупки
                    clsUserRoamingData.Purchases.Add(new SGuid(clsUserPurchase.ID), clsUserPurchase);
                }

                //Сессии
                foreach (SUserSessionData clsUserSessionData in iUserData.Sessions.Values)
                {
                    //Выполняем сбор данных только для сессий указанного устройства
                    if (clsUserSessionData.DeviceID == iCurrentDeviceID)
                    {
                        //Данные сессии
                        SUserSession clsUserSession = new SUserSession();

                        // Sessions from other devices are skipped, so the roaming data holds only
                        // this device's sessions.
                        clsUserSession.AccountedActivityDuration = clsUserSessionData.AccountedActivityDuration;

                        //Выполняем пересчет активности для текущей сессии
                        if (iStatistics.SessionID == clsUserSessionData.ID)
                        {
                            // For the running session, the activity duration comes from live
                            // tracking data, and the update date is set to the current UTC time.
                            SActivityTrackingData clsActivityTrackingData = CActivityTrackingManager.TrackingDataGet();

                            clsUserSession.ActivityDuration = clsActivityTrackingData.TotalActiveDuration;
                            clsUserSession.LastUpdateDate = DateTime.UtcNow;
                        }
                        else
                        {
                            // Other sessions keep the activity duration and update date they
                            // already stored.
                            clsUserSession.ActivityDuration = clsUserSessionData.ActivityDuration;
                            clsUserSession.LastUpdateDate = clsUserSessionData.LastUpdateDate;
                        }

                        // The begin date, ID, send date and currency version are copied for every
                        // included session.
                        clsUserSession.BeginDate = clsUserSessionData.BeginDate;
                        clsUserSession.ID = clsUserSessionData.ID;
                        clsUserSession.SendToServerDate = clsUserSessionData.SendToServerDate;
                        clsUserSession.InternalCurrencyVersion = clsUserSessionData.InternalCurrencyVersion;

                        //Перебираем все справочники
                        foreach (KeyValuePair<string, Dictionary<Guid, long>> clsAnswersReward in clsUserSessionData.AnswersReward)
                        {
                            //Заполняем справочник
                            foreach (KeyValuePair<Guid, long> clsContentItemReward in clsAnswersReward.Value)
                            {
                                //Создаем объект учета вознаграждения
                                SUserSessionAnswersReward clsUserSessionAnswersReward = new SUserSessionAnswersReward();

                                // The nested map is flattened into one row per content item. For
                                // example, {"A": {g1: 5, g2: 3}} gives the rows (A, g1, 5) and (A,
                                // g2, 3).
                                clsUserSessionAnswersReward.ContentShortID = clsAnswersReward.Key;
                                clsUserSessionAnswersReward.ContentItemID = clsContentItemReward.Key;
                                clsUserSessionAnswersReward.Reward = clsContentItemReward.Value;

                                //Добавляем объект учета вознаграждения в коллекцию
                                clsUserSession.AnswersReward.Add(clsUserSessionAnswersReward);
                            }
                        }

                        //Перебираем вознаграждения за просмотр видеорекламы
                        foreach (SUserSessionRewardVideoData clsRewardVideo in clsUserSessionData.RewardVideos)
                        {
                            //Создаем объект учета вознаграждения за просмотр видеорекламы
                            SUserSessionRewardVideo clsUserSessionRewardVideo = new SUserSessionRewardVideo();

                            // Each reward video keeps only its date and its reward.
                            clsUserSessionRewardVideo.Date = clsRewardVideo.Date;
                            clsUserSessionRewardVideo.Reward = clsRewardVideo.Reward;

                            //Добавляем объект учета вознаграждения за просмотр видеорекламы в коллекцию
                            clsUserSession.RewardVideos.Add(clsUserSessionRewardVideo);
                        }

                        //Добавление данных сессии
                        clsUserRoamingData.Sessions.Add(new SGuid(clsUserSession.ID), clsUserSession);
                    }
                }

                //Сохранение данных пользователя на мобильном устройстве
                iNewSettingsLogic.UserRoamingDataSave(iLocalFiles, clsUserRoamingData);
            }
            catch (Exception clsMethodException)
            {
                //Запоминаем новое исключение
                clsBodyException = clsMethodException;
            }

            //Отметка окончания выполнения метода
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SystemException, iclsParent,
                        clsBodyException, clsException, lstrMethodParameters, clsInnerException);
        }

        #endregion

        #endregion

        #region Метод обновления данных данных приложения

        /// <summary>
        /// Saves the application data to the device. It runs the same prologue and finally block as
        /// the loaders, but skips any content check and calls InternalApplicationDataSave with
        /// mdicLocalFiles and the error list. It returns nothing, so failures surface only through
        /// the exception service.
        /// </summary>
        public void ApplicationDataSave(SApplicationData iApplicationData)
        {
            //Подготовка параметров метода
            IExceptionHandle iclsParent = this;

            // The application data is the only argument reported.
            object[,] lstrMethodParameters
                = new object[,] { { nameof(iApplicationData), iApplicationData } };

            //Получаем список ошибок работы с файловой системой
            List<SFileSystemException> lstFileSystemExceptions = null;

            // This holds an exception thrown by the finalizer logic itself.
            Exception clsFinalizerInnerException = null;
            // This holds the wrapped exception when the save body fails.
            CException clsException = null;
            // This is BeforeBodyProcess's ref target, and the finally block replaces it with a
            // composite.
            CException clsFinalizerException = null;

            //Тело метода
            try
            {
                //Отметка начала выполнения метода
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithFileSystemErrorHandling, iclsParent,
                            typeof(CSettingsLogic), "ApplicationDataSave(GarviViaCommonLogicDecl1.SApplicationData)",
                            ref clsFinalizerException);

                //Расчеты результата
                mclsDisposeEvent.Reset();
                // The list must exist before the refresh and the save, because both receive it.
                lstFileSystemExceptions = new List<SFileSystemException>();
                // The refresh runs before the save, so the save works from the current local file
                // state.
                LocalFilesRefresh(lstFileSystemExceptions);
                // Errors found during the save are added to the same list and sent in the finally
                // block.
                InternalApplicationDataSave(iApplicationData, mdicLocalFiles, lstFileSystemExceptions);
            }
            catch (Exception clsMethodException)
            {
                //Запоминаем новое исключение
                clsException = CExceptionService.MethodExceptionCreate(iclsParent, clsMethodException);
            }
            finally
            {
                // Failures while handling the composite are caught here, so AfterFinalizerProcess
                // is still called.
                try
                {
                    //Подготовка отсылки ошибок работы с файловой системой
                    clsFinalizerException = CExceptionService.CompositeExceptionOpen();

                    // Collected errors are sent only when disposal has not begun and at least one
                    // error exists.
                    try
                    {
                        //Если работа приложения не завершается и не было выполнено отсылки информации о других ошибках
                        if (mblnDisposeBeginning == false && lstFileSystemExceptions != null && lstFileSystemExceptions.Count > 0)
                            CCommon.FileSystemExceptionsSend(this, mclsStatistics, lstFileSystemExceptions,
                                mclsDisposeEvent, ref mblnDisposeBeginning);
                    }
                    catch (Exception clsException2)
                    {
                        // A failed send becomes a composite element instead of escaping.
                        CExceptionService.CompositeExceptionElementAdd(clsFinalizerException, clsException2);
                    }

                    // Set runs in its own try block, so the event is always signalled again after
                    // the save.
                    try
                    {
                        //Даем возможность закрыть Singleton
                        mclsDisposeEvent.Set();
                    }
                    catch (Exception clsException2)
                    {
                        // A Set failure is added to the composite as well.
                        CExceptionService.CompositeExceptionElementAdd(clsFinalizerException, clsException2);
                    }
                }
                catch (Exception clsFinalizerMethodException)
                {
                    //Запоминаем исключение финализатора
                    clsFinalizerInnerException = clsFinalizerMethodException;
                }

                //Отметка окончания выполнения метода
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.WithFileSystemErrorHandling, iclsParent,
                        clsException, clsFinalizerException, clsFinalizerInnerException, lstrMethodParameters);
            }
        }

        #endregion

        #endregion

        #endregion
    }
}

#endregion
