/*
 * Buffers log text in memory per target file path and hands it to a platform-specific writer.
 * Public calls format a message (optionally with a UTC timestamp and thread id) and append it to a
 * shared dictionary of buffers. In normal mode, the first append starts one thread-pool worker.
 * The worker repeatedly hands over buffers that are large enough or old enough, and exits after a
 * quiet second. In AutoFlush mode, no worker is started; each append writes every buffer at once
 * on the calling thread. Init must run before any logging, because every path calls the platform
 * logic it stores.
 */
using System;
using System.Text;
using System.Threading;
using System.Collections.Generic;

using GalroRio;
using AIThreadingManager1;

namespace AIPortableService2
{
    public enum SafeLogWriteModesEnum
    {
        WriteCurrent,
        WriteAll,
        Skip
    }

    public static class CSafeLog
    {
        #region КОНСТАНТЫ

        public const string NEW_LINE = "\r\n";

        public const int TIMEOUT_LOG_FILE_RELEASE_MILLISECONDS = 300;
        /// <summary>
        /// How long the worker sleeps after a pass that wrote nothing; also the longest delay
        /// before a new buffer is examined.
        /// </summary>
        public const int TIMEOUT_LOG_THREAD_CHECK_ITERATION_MILLISECONDS = 100;
        /// <summary>
        /// The worker exits only when the dictionary is empty and more than this long has passed
        /// since it last saw pending data.
        /// </summary>
        public const int TIMEOUT_LOG_THREAD_IDLE_MILLISECONDS = 1000;
        /// <summary>
        /// A buffer of at least this many characters is written on the worker's next pass, whatever
        /// its age.
        /// </summary>
        public const int BUFFER_FLUSH_LENGTH_THRESHOLD = 4000;
        /// <summary>
        /// A buffer that has not been appended to for at least this long is written on the worker's
        /// next pass, whatever its size.
        /// </summary>
        public const int TIMEOUT_BUFFER_UPDATE_MILLISECONDS = 1000;
        #endregion

        #region ПЕРЕМЕННЫЕ

        /// <summary>
        /// Guards only the lazy initialisation of mstrLogFilePath; the buffer dictionary is locked
        /// on itself.
        /// </summary>
        private static object mclsLock = new object();
        /// <summary>
        /// Null until the first InternalFilePathGet call, then cached for the life of the process.
        /// </summary>
        private static string mstrLogFilePath;


        /// <summary>
        /// Keyed by the path that LogFilePathPick returns. Locking this dictionary is also the lock
        /// for every buffer in it. An entry is removed when its buffer is handed to the writer, so
        /// the next append to that path starts a fresh buffer.
        /// </summary>
        private static Dictionary<string, SSafeLogBuffer> mdicLogFileBuffer = new Dictionary<string, SSafeLogBuffer>();
        /// <summary>
        /// An empty set means no worker is running. A token is added under the dictionary lock
        /// before the work item is queued, and the worker removes it under the same lock when it
        /// exits.
        /// </summary>
        private static HashSet<object> mhstLogTasks = new HashSet<object>();   // В коллекции лежат TaskToken, т.к. в случае добавления рабочих потоков способом до .NET 4, мы не можем сохранить ссылку на поток, а можем лишь передать userdata.
        private static bool mblnAutoFlush = false;
        /// <summary>
        /// Set by Init and used by almost every method here without a null check.
        /// </summary>
        private static IPlatformSpecificSafeLogLogic mclsPlatformSpecificLogic;
        #endregion

        #region ФУНКЦИИ

        /// <summary>
        /// Runs only when the runtime mode is Debug. It writes the execution profile report and the
        /// thread lock profiles as two UTF-8 XML records, without metadata, to files named from the
        /// prefix and the current time. Any exception is swallowed, so profiling never disturbs the
        /// caller.
        /// </summary>
        public static void ProfileLogsCreate(string iPrefix)
        {
            try
            {
                if (CApplication.RuntimeMode == RuntimeModesEnum.Debug)
                {
                    // Выправляем запись в лог для профилирования исполнения методов
                    var prRes = GalroRio.CExceptionService.ExecutionProfileReportGet(1000);      // !!! ВРЕМЯ !!! - жестко
                    if (prRes != null)
                    {
                        // Сериализуем отчет
                        byte[] data = CSerializer.ObjectSerialize(prRes, false);
                        string xml = System.Text.Encoding.UTF8.GetString(data, 0, data.Length);

                        RecordAppend(iPrefix + "_profiles_" + DateTime.Now.ToLogString(false) + ".xml", xml, false);

                        data = CSerializer.ObjectSerialize(CThreadingManager.ThreadLockProfiles, false);
                        xml = System.Text.Encoding.UTF8.GetString(data, 0, data.Length);

                        RecordAppend(iPrefix + "_threadlocks_" + DateTime.Now.ToLogString(false) + ".xml", xml, false);
                    }

                    // The profile is reset whether or not a report was returned.
                    GalroRio.CExceptionService.ExecutionProfileReset();
                }
            }
            catch { }
        }

        /// <summary>
        /// A null, empty or whitespace path falls back to the common log path, so the platform
        /// logic always receives a path.
        /// </summary>
        public static bool VerboseLogRequiredGet(string iContext, string iLogFilePath = null)
        {
            string strLogFilePath;
            if (string.IsNullOrWhiteSpace(iLogFilePath))
                strLogFilePath = InternalFilePathGet();
            else
                strLogFilePath = iLogFilePath;

            return mclsPlatformSpecificLogic.VerboseLogRequiredGet(iContext, strLogFilePath);
        }

        // Метод может выбрасывать исключения, если есть критические ошибки - например, если невозможно отправлять записи журнала (не можем запустит систмный поток).

        private static bool LogDataWrite(Dictionary<string, SSafeLogBuffer> iLogData, int iBufferSizeThreshold, int iBufferAgeThreshold, bool iFlush)
        {
            // Returns true only when at least one buffer was handed to the platform writer. The
            // worker uses this to decide whether to sleep.
            bool result = false;

            if (iLogData.Count > 0)
            {
                Queue<SSafeLogBuffer> qBuffersToSave = new Queue<SSafeLogBuffer>();

                // Сначала пробегаем словарь, захватывая блокировку, и выбираем содержимое всех буферов для записи

                lock (iLogData)
                {
                    string[] aKeys = new string[iLogData.Count];
                    // The keys are copied so that Remove inside the loop does not invalidate the
                    // dictionary's enumerator.
                    iLogData.Keys.CopyTo(aKeys, 0);     // Для того? чтобы была возможность менять содержимое словаря для ключей, обрабатываемых в цикле

                    foreach (string strKey in aKeys)
                    {
                        // Получаем текущий буфер для записи
                        SSafeLogBuffer clsBuffer = iLogData[strKey];

                        // Определяем, требуется ли записывать буфер

                        TimeSpan tsBufferAge = DateTime.UtcNow.Subtract(clsBuffer.LastUpdateTimestamp);
                        // Worked example with thresholds 4000 and 1000 ms: a 4500-character buffer
                        // updated 200 ms ago is written; a 100-character buffer idle for 1200 ms
                        // is written; a 100-character buffer idle for 300 ms stays. Flush and
                        // AutoFlush pass 0, 0 and true, so every buffer qualifies.
                        if ((clsBuffer.Buffer.Length >= iBufferSizeThreshold || tsBufferAge.TotalMilliseconds >= iBufferAgeThreshold) || iFlush)
                        {
                            // Отправим буфер для записи
                            qBuffersToSave.Enqueue(clsBuffer);

                            // Удаляем обработанный файл из общего списка
                            iLogData.Remove(strKey);
                        }
                    }
                }

                // Теперь осталось перекинуть выбранные данные для записи на диск
                if (qBuffersToSave.Count > 0)
                {
                    // Writing happens after the lock is released, so appenders on other threads
                    // are not held up by file I/O.
                    while (qBuffersToSave.Count > 0)
                    {
                        SSafeLogBuffer buffer = qBuffersToSave.Dequeue();
                        mclsPlatformSpecificLogic.RecordAppend(buffer.Path, buffer.Buffer.ToString());
                    }

                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// The worker loop: it writes due buffers, sleeps when nothing was written, and exits when
        /// idle. iTaskToken is the object this worker registered in mhstLogTasks.
        /// </summary>
        private static void LogThreadFunction(object iTaskToken)
        {
            DateTime tmLastDataWrite;
            try
            {
                // The idle clock starts when the worker starts, so a new worker runs at least
                // TIMEOUT_LOG_THREAD_IDLE_MILLISECONDS before it can exit.
                tmLastDataWrite = DateTime.UtcNow;
                while (true)
                {
                    DateTime tmCurrent = DateTime.UtcNow;
                    TimeSpan ts = tmCurrent.Subtract(tmLastDataWrite);
                    if (mdicLogFileBuffer.Count == 0 && ts.TotalMilliseconds > TIMEOUT_LOG_THREAD_IDLE_MILLISECONDS)
                    {
                        // Попробуем завершить поток
                        lock (mdicLogFileBuffer)
                        {
                            // Rechecked under the lock that appenders hold while adding text and
                            // testing mhstLogTasks. Either this check sees the new buffer and the
                            // worker keeps running, or the appender sees the token gone and starts
                            // a new worker.
                            if (mdicLogFileBuffer.Count == 0)
                            {
                                mhstLogTasks.Remove(iTaskToken);
                                break;
                            }
                        }
                    }

                    bool blnWritten = false;

                    if (mdicLogFileBuffer.Count > 0)
                    {
                        // The clock is refreshed whenever data is pending, even if nothing is due
                        // yet, so the idle period counts from the last time the dictionary was
                        // non-empty.
                        tmLastDataWrite = DateTime.UtcNow;      // Обновляем время последней попытки записи данных

                        // Пробегаем словарь, где хранятся буферы, и отправляем только те записи, которые необходимо отправлять.
                        blnWritten = LogDataWrite(mdicLogFileBuffer, BUFFER_FLUSH_LENGTH_THRESHOLD, TIMEOUT_BUFFER_UPDATE_MILLISECONDS, mblnAutoFlush);
                    }

                    // Ждем, если фоновые записи не делались
                    if (!blnWritten)
                        CThreadingManager.Sleep(TIMEOUT_LOG_THREAD_CHECK_ITERATION_MILLISECONDS);        // !!! 100 - ТАЙМАУТ - жестко
                }
            }
            catch (Exception ex)
            {
                // Оповещаем об ошибке

                // Дебильный падлюка компилятор закладывается совершенно непонятно почему, думая, что мы используем mdicLogFileBuffer без захвата. Кроме того, код ниже должен вызываться только при выходе в поток из try.
                Dictionary<string, SSafeLogBuffer> dcq = mdicLogFileBuffer;

                bool blnLockTaken = false;
                try
                {
                    // Monitor.Enter with the ref flag means Monitor.Exit runs only if the lock was
                    // actually taken.
                    Monitor.Enter(dcq, ref blnLockTaken);

                    // Removing the token and clearing every pending buffer lets the next append
                    // start a fresh worker. Text still pending at that moment is discarded.
                    mhstLogTasks.Remove(iTaskToken);
                    mdicLogFileBuffer.Clear();      // Если словарь остается не пуст, то могут возникнуть проблемы с перезапуском потока логирование при последующей записи в лог.
                }
                finally
                {
                    if (blnLockTaken)
                        Monitor.Exit(dcq);
                }

                // The failure is reported after the lock is released, through the platform's own
                // error log rather than the buffered path.
                RecordAppendExceptionHandle("Ошибка в методе AIPortableService2.CSafeLog.LogThreadFunction.", ex);
            }
        }

        // Метод передачи в CSafeLog платформенно-независимых элементов.

        public static void Init(bool iAutoFlush, IPlatformSpecificSafeLogLogic iPlatformSpecificLogic)
        {
            // Must be called before any other member is used. iAutoFlush also decides whether
            // appends start a worker or write synchronously.
            mblnAutoFlush = iAutoFlush;
            mclsPlatformSpecificLogic = iPlatformSpecificLogic;
        }

        /// <summary>
        /// Overloads without a file name pass null, leaving LogFilePathPick to choose between it
        /// and the common path. Overloads without iAppendMetadata prepend metadata.
        /// </summary>
        public static void RecordAppend(string iMessage, bool iAppendMetadata)
        {
            InternalRecordAppend(null, iMessage, iAppendMetadata);
        }

        public static void RecordAppend(string iMessage)
        {
            InternalRecordAppend(null, iMessage, true);
        }

        public static void RecordAppend(string iFileName, string iMessage, bool iAppendMetadata)
        {
            InternalRecordAppend(iFileName, iMessage, iAppendMetadata);
        }

        public static void RecordAppend(string iFileName, string iMessage)
        {
            InternalRecordAppend(iFileName, iMessage, true);
        }

        /// <summary>
        /// Any exception from the platform display is swallowed, so showing an error never throws
        /// into the caller.
        /// </summary>
        public static void ExceptionShow(Exception iException)
        {
            try
            {
                mclsPlatformSpecificLogic.ExceptionShow(iException);
            }
            catch { }
        }

        /// <summary>
        /// These overloads differ only in passing null for the file name and/or the handling
        /// exception; all of them end in InternalExceptionRecordAppend.
        /// </summary>
        public static void ExceptionRecordAppend(Exception iException)
        {
            InternalExceptionRecordAppend(null, iException, null);
        }

        public static void ExceptionRecordAppend(string iFileName, Exception iException)
        {
            InternalExceptionRecordAppend(iFileName, iException, null);
        }
        public static void ExceptionRecordAppend(string iFileName, Exception iInitialException, Exception iHandlingException)
        {
            InternalExceptionRecordAppend(iFileName, iInitialException, iHandlingException);
        }

        public static void ExceptionRecordAppend(Exception iInitialException, Exception iHandlingException)
        {
            InternalExceptionRecordAppend(null, iInitialException, iHandlingException);
        }

        public static string FilePathGet()
        {
            return InternalFilePathGet();
        }

        public static string LogFileNameSuffixGet()
        {
            return mclsPlatformSpecificLogic.LogFileNameSuffixGet();
        }

        private static string InternalFilePathGet()
        {
            // Double-checked lazy initialisation: the unlocked test avoids the lock once the path
            // is cached, and the locked test stops two threads from both asking the platform. If
            // the platform returns null, the next call asks again.
            if (mstrLogFilePath == null)
            {
                lock (mclsLock)
                {
                    if (mstrLogFilePath == null)
                    {
                        mstrLogFilePath = mclsPlatformSpecificLogic.LogFilePathGet();
                    }
                }
            }

            return mstrLogFilePath;
        }

        // Метод получения простого описания ошибки для выдачи, если не удалось получить основное описание объекта ошибки.
        // !!! В отличии от функции CError. ErrorDescriptionGet, не обязательно возвращает полное описание ошибки, а лишь самое простое (для случая, если основное можно получить).

        private static string SafeExceptionDescriptionGet(Exception iException)
        {
            // Used only as a fallback when Exception.ToString fails. It returns a description
            // whatever happens, never throwing.
            string result = null;

            try
            {
                // For a CException, each leaf yields its message followed by one "key: value" line
                // per parameter, and leaves are separated by NEW_LINE. A parameter whose value
                // throws from ToString, or is null, gets that exception's message in place of the
                // value.
                if (iException is CException)
                {
                    // Если ошибка исключения, то выдаем ошибку каждого листа со всеми её параметрами и значениями
                    CException exToRecord = (CException)iException;
                    StringBuilder sbDescription = new StringBuilder();
                    foreach (CException err in exToRecord.LeafExceptionsGet())
                    {
                        if (sbDescription.Length > 0)
                            sbDescription.Append(NEW_LINE);
                        sbDescription.Append(err.Message);
                        foreach (KeyValuePair<string, object> prm in err.Parameters)
                        {
                            sbDescription.Append(NEW_LINE);
                            sbDescription.Append(prm.Key + ": ");
                            try
                            {
                                sbDescription.Append(prm.Value.ToString());         // Обернули в дополнительный try, т.к. данная функция вызывается уже в рамках обработки ошибки.                        
                            }
                            catch (Exception ex)
                            {
                                sbDescription.Append(ex.Message);
                            }
                        }
                    }
                    result = sbDescription.ToString();
                }
                else
                {
                    // Если не ошибка исключения, то выдаем просто сообщение
                    result = iException.Message;
                }
            }
            catch (Exception ex)
            {
                // Also reached when iException is null: the is test fails and reading Message
                // throws, so the fallback text is returned.
                result = "Простое описание ошибки получить не удалось." + NEW_LINE + ex.Message + NEW_LINE + ex.StackTrace;
            }

            return result;
        }

        // Метод записи ошибки.


        private static void InternalExceptionRecordAppend(string iFilePath, Exception iInitialException, Exception iHandlingException)
        {
            try
            {
                // The record is built as: a blank line, the initial exception body, an optional
                // blank line and the handling exception body, then a separator bar. Each ToString
                // is guarded, and a failure falls back to the simple description.
                string strMessage = string.Empty;

                strMessage += CSafeLog.NEW_LINE;

                try
                {
                    strMessage += "Тело основной ошибки:";
                    strMessage += CSafeLog.NEW_LINE;
                    // With a null initial exception, ToString throws here and the fallback branch
                    // below records the resulting error.
                    strMessage += iInitialException.ToString();
                    strMessage += CSafeLog.NEW_LINE;
                }
                catch (Exception exOriginal)
                {
                    try
                    {
                        strMessage += "Ошибка в процессе получения тела основной ошибки:";
                        strMessage += CSafeLog.NEW_LINE;
                        strMessage += exOriginal.ToString();
                        strMessage += CSafeLog.NEW_LINE;
                    }
                    catch { }

                    strMessage += "Простое описание ошибки:\r\n" + SafeExceptionDescriptionGet(iInitialException) + CSafeLog.NEW_LINE;
                }

                // !!! Необходимо записать вторую ошибку, если она есть !!!

                if (iHandlingException != null)
                {
                    strMessage += CSafeLog.NEW_LINE;      // Вставили пустую строку между логгированными ошибками.
                    try
                    {
                        strMessage += "Тело ошибки, связанной с обработкой основной ошибки:";
                        strMessage += CSafeLog.NEW_LINE;
                        strMessage += iHandlingException.ToString();
                        strMessage += CSafeLog.NEW_LINE;
                    }
                    catch (Exception exHandling)
                    {
                        try
                        {
                            strMessage += "Ошибка в процессе получения тела ошибки, связанной с обработкой основной ошибки:";
                            strMessage += CSafeLog.NEW_LINE;
                            strMessage += exHandling.ToString();
                            strMessage += CSafeLog.NEW_LINE;
                        }
                        catch { }

                        strMessage += "Простое описание ошибки:\r\n" + SafeExceptionDescriptionGet(iHandlingException) + CSafeLog.NEW_LINE;
                    }
                }

                strMessage += "=================================================";

                // Metadata is always prepended, so every exception record carries a UTC timestamp
                // and thread id.
                InternalRecordAppend(iFilePath, strMessage, true);
            }
            catch (Exception ex)
            {                
                // Reached only if building the text itself throws. InternalRecordAppend reports
                // its own failures and does not rethrow.
                RecordAppendExceptionHandle("Ошибка при формировании текста записи для журнала.", ex);
            }
        }

        public static bool Flush(TimeSpan? iTimeout)
        {
            // Writes every buffer synchronously on the calling thread, whatever its size or age,
            // by passing zero thresholds and flush true. The method always returns true.
            LogDataWrite(mdicLogFileBuffer, 0, 0, true);

            return true;
        }

        // !!! Для того, чтобы данный метод вернул true (т.е. все думающие потоки завершились), необходимо правильно выполнить вызов flush всех журналов перед вызовом данного метода !!!

        public static bool WorkerThreadsFinishWait(TimeSpan? iTimeout)
        {
            // Polls every 10 seconds until no worker token remains or the timeout passes; a null
            // timeout waits with no limit. With a 5-second timeout, the loop still sleeps once for
            // 10 seconds before it checks again, so the wait can overrun the timeout by up to 10
            // seconds.
            bool result = false;

            if (!mblnAutoFlush)
                CExceptionService.SystemExceptionThrow("Дожидаться завершения рабочих потоков можно только с установленным режимом AutoFlush.");

            DateTime tmStart = DateTime.UtcNow;
            while ((!iTimeout.HasValue || DateTime.UtcNow.Subtract(tmStart) < iTimeout.Value) && mhstLogTasks.Count > 0)
            {
                CThreadingManager.Sleep(10000);
            }

            // The result reflects only the final state of the token set: true when no worker
            // remains, whether or not the timeout elapsed.
            if (mhstLogTasks.Count == 0)
                result = true;

            return result;
        }

        /// <summary>
        /// Resolves the target path, formats the message, appends it to that path's buffer under
        /// the dictionary lock, and then either makes sure a worker runs or writes at once. Every
        /// failure is caught and reported through RecordAppendExceptionHandle, so callers never see
        /// an exception.
        /// </summary>
        private static void InternalRecordAppend(string iFilePath, string iMessage, bool iAppendMetadata)
        {
            string strLogFilePath = null;
            try
            {
                // Получаем путь, по которому будет идти запись
                string strCommonLogFilePath = InternalFilePathGet();
                strLogFilePath = mclsPlatformSpecificLogic.LogFilePathPick(iFilePath, strCommonLogFilePath);

                string strLogMessage = iMessage;
                if (iAppendMetadata)
                {
                    DateTime timeNow = DateTime.UtcNow;
                    // Metadata is the UTC time as year-month-day, two spaces, then
                    // hours:minutes:seconds with six fractional digits, then " ThreadID: " and the
                    // managed thread id, a line break, the message and two trailing line breaks.
                    strLogMessage = timeNow.ToString("yyyy-MM-dd  HH:mm:ss.ffffff") + " ThreadID: " + Thread.CurrentThread.ManagedThreadId.ToString() + NEW_LINE + strLogMessage + "\r\n\r\n";
                }

                // Помещаем запись в файл, соответствующий уровню этой записи
                lock (mdicLogFileBuffer)
                {
                    SSafeLogBuffer outBuffer;
                    // Appends to the same path share one buffer until the writer removes it; a
                    // missing entry is created with its path stored for the writer.
                    if (!mdicLogFileBuffer.TryGetValue(strLogFilePath, out outBuffer))
                    {
                        // Словарь не содержит нужный буфер - создаем его
                        outBuffer = new SSafeLogBuffer();
                        outBuffer.Path = strLogFilePath;
                        mdicLogFileBuffer.Add(strLogFilePath, outBuffer);
                    }

                    // The timestamp is refreshed on every append, so the age threshold counts from
                    // the last append. A path appended more often than every 1000 ms is written
                    // only once it reaches 4000 characters.
                    outBuffer.LastUpdateTimestamp = DateTime.UtcNow;
                    outBuffer.Buffer.Append(strLogMessage);

                    // Если потока записи лога нет, запускаем его
                    if (mhstLogTasks.Count == 0 && !mblnAutoFlush)
                    {
                        // !!! КОСТЫЛЬ !!! - чтобы не забыать проблемы со старыми инструментариями - с параметрами потоков без int
                        object objTaskToken = new object();

                        // The token is registered before queuing, so appenders that take the lock
                        // next see a non-empty set and do not queue a second worker.
                        mhstLogTasks.Add(objTaskToken);
                        bool blnResult = ThreadPool.QueueUserWorkItem((object iUserData) =>
                        {
                            LogThreadFunction(iUserData);
                        }, objTaskToken);
                        if (!blnResult)
                            throw new Exception("Не удалось добавить задание на добавление записи журнала в очередь для обработки.");
                    }
                }

                // Если режим autoflush, то после добавления в словарь... - надо сразу помещать записи в журнал!!!
                if (mblnAutoFlush)
                    LogDataWrite(mdicLogFileBuffer, 0, 0, true);
            }
            catch (Exception ex)
            {
                // The path is null if the failure happened before LogFilePathPick returned; the
                // placeholder keeps the report readable.
                if (strLogFilePath == null)
                    strLogFilePath = "<null>";
                RecordAppendExceptionHandle("Ошибка при попытке записи в файл: " + NEW_LINE + strLogFilePath + NEW_LINE + "Строка для записи: " + NEW_LINE + iMessage, ex);
            }
        }
        #endregion

        #region СВОЙСТВА

        /// <summary>
        /// Switching this at run time does not stop a running worker; while it is true, that worker
        /// writes every buffer on each pass.
        /// </summary>
        public static bool AutoFlush
        {
            get 
            {
                return mblnAutoFlush; 
            }
            set
            {
                mblnAutoFlush = value;
            }
        }
        #endregion

        #region СЕРВИСНЫЕ ФУНКЦИИ

        // Обработка ошибок записи лога - лучше дебилзащищенно! Обернули в try, т.к. данная функция вызывается уже в рамках обработки ошибки.

        private static void RecordAppendExceptionHandle(string iMessage, Exception iAppendException)
        {
            try
            {
                // ToString on a null iAppendException throws; the catch below swallows it along
                // with any platform failure, so this method never throws.
                string strAppendExceptionDescription = iMessage + CSafeLog.NEW_LINE + CSafeLog.NEW_LINE + "Ошибка, произошедшая при записи:" + CSafeLog.NEW_LINE + iAppendException.ToString();
                mclsPlatformSpecificLogic.RecordAppendExceptionMessageLog(strAppendExceptionDescription);
            }
            catch { }
        }
        #endregion
    }

    /// <summary>
    /// Pending text for one file path. It is mutated only under the dictionary lock until
    /// LogDataWrite removes it; afterwards only the writer reads it.
    /// </summary>
    class SSafeLogBuffer
    {
        public string Path;
        public StringBuilder Buffer;
        public DateTime LastUpdateTimestamp;

        public SSafeLogBuffer()
        {
            this.Buffer = new StringBuilder();
        }
    }
}
