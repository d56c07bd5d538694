using System;
using System.Collections.Generic;
using System.Threading;

using GalroRio;


namespace AIAndroidGeneralService1
{
  /// <summary>
  /// Управление синхронизацией работы процессов записи и чтения разделяемых ресурсов.
  /// </summary>
  /// <remarks>
  /// По каждому имени ресурса, если оно не локальное, этот класс обеспечивает синхронизацию вызовов методов. Исключительность записи обеспечивается в контексте уровня приложения, а не уровня ОС.
  /// Несколько потоков может выключать блокировку записи, но только устанавливать.
  /// </remarks>
  public static class CReaderWriterLock
  {
    /// <summary>
    /// Структура ресурсов, к которым уже обращались по имени, с которыми связана информация синхронизации. С ключом - идентификатором ресурса.
    /// </summary>
    private static Dictionary<string, SResourceSynchronizationInfo> mdicResourceInfo;

    /// <summary>
    /// Объект синхронизации для работы с Dictionary.
    /// </summary>
    private static object mclsLock;




    /// <summary>
    /// Инициализация данных класса.
    /// </summary>
    static CReaderWriterLock()
    {
      var clsException = CExceptionService.MethodExceptionIntercept(); string strMethodName = "CReaderWriterLock()"; Exception exBodyException = null; CException clsBeforeException = null; CException clsFinalizerException = null; try { CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.StaticConstructor, clsException, typeof(CReaderWriterLock), strMethodName, ref clsBeforeException);
        mdicResourceInfo = new Dictionary<string, SResourceSynchronizationInfo>();
        mclsLock = new object();
        } catch (Exception __ex) { exBodyException = __ex; }CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.StaticConstructor, clsException, exBodyException, clsBeforeException, null, clsFinalizerException);
    }

    /// <summary>
    /// Поиск описателя ресурса в Dictionary под объектом синхронизации.
    /// </summary>
    private static bool ResourceInfoGet(string iID, out SResourceSynchronizationInfo oResInfo)
    {
      lock (mclsLock) { return mdicResourceInfo.TryGetValue(iID, out oResInfo); }
    }


    /// <summary>
    /// Инициализирует новый ресурс. До него доступ к ресурсу по этому методу невозможен. Пока не перенесено в инициализатор, можно добавлять новые объекты. Если ресурс с указанным именем уже есть, то установка не приводит ни к каким изменениям в описателе уже существующего ресурса.
    /// </summary>
    /// <param name="iID">Идентификатор ресурса. По нему происходит идентификация участников процесса синхронизации.</param>
    public static void ResourceSynchronizationInitialize(string iID)
    {
      var clsException = CExceptionService.MethodExceptionIntercept(); string strMethodName = "ResourceSynchronizationInitialize(System.String)"; object[,] strPair = new object[,] { { "iID", iID } }; Exception exBodyException = null; CException clsBeforeException = null; CException clsFinalizerException = null; try { CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.StaticProcedure, clsException, typeof(CReaderWriterLock), strMethodName, ref clsBeforeException);

        // Double-checked insert: the first lookup skips the insert when the ID is already
        // known, and the check under the lock stops two threads from both adding it, which would
        // make Add throw. Lookups in other methods read the dictionary under mclsLock.
        SResourceSynchronizationInfo clsExisting;
        if(!ResourceInfoGet(iID, out clsExisting))
        {
          { lock (mclsLock) {if(!mdicResourceInfo.ContainsKey(iID))
          {
            SResourceSynchronizationInfo clsResInfo = new SResourceSynchronizationInfo();
            // The write lock starts signalled and is AutoReset, so each successful WaitOne lets
            // exactly one thread through and clears the signal. That thread must call Set to pass
            // the lock on.
            clsResInfo.WriteLock = new CEventWaitHandle(iID + "_writer_lock", true, System.Threading.EventResetMode.AutoReset);
            // The semaphore starts full at int.MaxValue. Each active reader holds one slot, so the
            // free count equals int.MaxValue minus the number of readers.
            clsResInfo.ReaderCount = new CSemaphore(iID + "_reader_counter", int.MaxValue, int.MaxValue);
            clsResInfo.ID = iID;
            mdicResourceInfo.Add(iID, clsResInfo);      } } } }
        } catch (Exception __ex) { exBodyException = __ex; }CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.StaticProcedure, clsException, exBodyException, clsBeforeException, strPair, clsFinalizerException);
    }

    /// <summary>
    /// Производит вход в режим чтения ресурса в течение определённого времени.
    /// </summary>
    /// <param name="iID">Идентификатор ресурса. По нему нарабатывается и поддерживается информация о состоянии и произведённых действиях.</param>
    /// <param name="iWriterFinishTimeout">Время ожидания завершения режима записи. Если указана пустая ссылка, то выполняется ожидание до принудительного выхода в этот режим из другого потока.</param>
    /// <returns>
    /// Результат операции.
    /// </returns>
    /// <remarks>
    /// Этот метод работает по тому же принципу, что и WriteModeEnter, но ожидает только освобождения WriteLock, но не обеспечивает ожидания сброса всех Reader-ов. После входа в эту функцию Reader-ов может быть 1, и дальнейшее ожидание не обязательно.
    /// </remarks>
    public static ReadModeEnterResultsEnum ReadModeEnter(string iID, TimeSpan? iWriterFinishTimeout)
    {
      var clsException = CExceptionService.MethodExceptionIntercept(); string strMethodName = "ReadModeEnter(System.String, System.Nullable<System.TimeSpan>)"; object[,] strPair = new object[,] { { "iID", iID }, { "iWriterFinishTimeout", iWriterFinishTimeout } }; Exception exBodyException = null; Exception exFinalizerException = null; CException clsBeforeException = null; CException clsFinalizerException = null; ReadModeEnterResultsEnum enmOperationResult = ReadModeEnterResultsEnum.None; bool blnCurrentWriterLockSetByMe = false; SResourceSynchronizationInfo clsResInfo = null; try { CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.StaticProcedure, clsException, typeof(CReaderWriterLock), strMethodName, ref clsBeforeException);

        if(!ResourceInfoGet(iID, out clsResInfo))
        {
          CExceptionService.SystemExceptionThrow("Не найдена структура с данными об указанном ресурсе. Возможно, не вызван метод CReaderWriterLock.ResourceSynchronizationInitialize.", "iID", iID);
        }

        // A null timeout means waiting without limit, and in that case acquisition counts as
        // successful once WaitOne returns.
        if(iWriterFinishTimeout != null)
          blnCurrentWriterLockSetByMe = clsResInfo.WriteLock.WaitOne((TimeSpan) iWriterFinishTimeout);
        else
        {clsResInfo.WriteLock.WaitOne();
          blnCurrentWriterLockSetByMe = true;
          }

        if(blnCurrentWriterLockSetByMe)
        {
          // The reader takes its slot while holding the write lock, so a writer that already owns
          // the lock cannot see a new reader appear. The write lock is then released at once,
          // which lets other readers in at the same time.
          clsResInfo.ReaderCount.WaitOne();
          enmOperationResult = ReadModeEnterResultsEnum.OK;
          clsResInfo.WriteLock.Set();
          // Cleared right after Set so the finally block does not release the write lock a second
          // time if a later step fails.
          blnCurrentWriterLockSetByMe = false;
        }
        else enmOperationResult = ReadModeEnterResultsEnum.WriterFinishTImeout;
        } catch (Exception __ex) { exBodyException = CExceptionService.MethodExceptionCreate(clsException, __ex); } finally { try { clsFinalizerException = CExceptionService.CompositeExceptionOpen();
        // Releases the write lock only if this call acquired it and an exception stopped the
        // normal release; otherwise the resource would stay locked for writers.
        try { if((exBodyException != null) && (clsResInfo != null) && blnCurrentWriterLockSetByMe)
        {clsResInfo.WriteLock.Set(); } } catch (Exception __ex) { CExceptionService.CompositeExceptionElementAdd(clsFinalizerException, __ex); } } catch (Exception __ex) { exFinalizerException = __ex; }CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.StaticProcedure, clsException, exBodyException, clsFinalizerException, exFinalizerException, strPair); } return enmOperationResult;
    }

    /// <summary>
    /// Производит выход из режима чтения ресурса.
    /// </summary>
    /// <param name="iID">Идентификатор ресурса. По нему нарабатывается и поддерживается информация о состоянии и произведённых действиях.</param>
    public static void ReadModeExit(string iID)
    {
      var clsException = CExceptionService.MethodExceptionIntercept(); string strMethodName = "ReadModeExit(System.String)"; object[,] strPair = new object[,] { { "iID", iID } }; Exception exBodyException = null; CException clsBeforeException = null; CException clsFinalizerException = null; SResourceSynchronizationInfo clsResInfo = null; try { CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.StaticProcedure, clsException, typeof(CReaderWriterLock), strMethodName, ref clsBeforeException);

        if(!ResourceInfoGet(iID, out clsResInfo))
        {
          CExceptionService.SystemExceptionThrow("Не найдена структура с данными об указанном ресурсе. Возможно, не вызван метод CReaderWriterLock.ResourceSynchronizationInitialize.", "iID", iID);
        }

        // Gives back the slot taken in ReadModeEnter. Calling this without a matching successful
        // enter pushes the count above its maximum, and the semaphore may throw.
        clsResInfo.ReaderCount.Release(); } catch (Exception __ex) { exBodyException = __ex; }CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.StaticProcedure, clsException, exBodyException, clsBeforeException, strPair, clsFinalizerException);
    }




    /// <summary>
    /// Производит выход из режима записи в ресурс.
    /// </summary>
    /// <param name="iID">Идентификатор ресурса. По нему нарабатывается и поддерживается информация о состоянии и произведённых действиях.</param>
    public static void WriteModeExit(string iID)
    {
      var clsException = CExceptionService.MethodExceptionIntercept(); string strMethodName = "WriteModeExit(System.String)"; object[,] strPair = new object[,] { { "iID", iID } }; Exception exBodyException = null; CException clsBeforeException = null; CException clsFinalizerException = null; SResourceSynchronizationInfo clsResInfo = null; try { CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.StaticProcedure, clsException, typeof(CReaderWriterLock), strMethodName, ref clsBeforeException);

        if(!ResourceInfoGet(iID, out clsResInfo))
        {
          CExceptionService.SystemExceptionThrow("Не найдена структура с данными об указанном ресурсе. Возможно, не вызван метод CReaderWriterLock.ResourceSynchronizationInitialize.", "iID", iID);
        }

        // Releases the lock taken in WriteModeEnter and also lets readers in. Because the event is
        // AutoReset, calling this when the lock was not held leaves it signalled for the next
        // single waiter.
        clsResInfo.WriteLock.Set(); } catch (Exception __ex) { exBodyException = __ex; }CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.StaticProcedure, clsException, exBodyException, clsBeforeException, strPair, clsFinalizerException);
    }

    /// <summary>
    /// Производит вход в режим записи в течение определённого времени.
    /// </summary>
    /// <param name="iID">Идентификатор ресурса. По нему нарабатывается и поддерживается информация о состоянии и произведённых действиях.</param>
    /// <param name="iWriteLockTimeout">Период времени ожидания ввода в режим записи. Если не указана, то неопределённый.</param>
    /// <param name="iReadersFinishTimeout">Период времени ожидания сброса всех блокировок чтения. Не используется, если не указан. Если время ожидания истекло, то никаких попыток принудительного сброса блокировок чтения не выполняется.</param>
    /// <returns>
    /// Результат операции входа в режим.
    /// </returns>
    public static WriteModeEnterResultsEnum WriteModeEnter(string iID, TimeSpan? iWriteLockTimeout, TimeSpan? iReadersFinishTimeout)
    {
      var clsException = CExceptionService.MethodExceptionIntercept(); string strMethodName = "WriteModeEnter(System.String, System.Nullable<System.TimeSpan>, System.Nullable<System.TimeSpan>)"; object[,] strPair = new object[,] { { "iID", iID }, { "iWriteLockTimeout", iWriteLockTimeout }, { "iReadersFinishTimeout", iReadersFinishTimeout } }; Exception exBodyException = null; Exception exFinalizerException = null; CException clsBeforeException = null; CException clsFinalizerException = null; WriteModeEnterResultsEnum enmOperationResult = WriteModeEnterResultsEnum.None; bool blnCurrentWriterLockSetByMe = false; SResourceSynchronizationInfo clsResInfo = null; try { CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.StaticProcedure, clsException, typeof(CReaderWriterLock), strMethodName, ref clsBeforeException);

        if(!ResourceInfoGet(iID, out clsResInfo))
        {
          CExceptionService.SystemExceptionThrow("Не найдена структура с данными об указанном ресурсе. Возможно, не вызван метод CReaderWriterLock.ResourceSynchronizationInitialize.", "iID", iID);
        }

        if(iWriteLockTimeout != null)
          blnCurrentWriterLockSetByMe = clsResInfo.WriteLock.WaitOne((TimeSpan) iWriteLockTimeout);
        else
        {clsResInfo.WriteLock.WaitOne();
          blnCurrentWriterLockSetByMe = true;
          }

        if(blnCurrentWriterLockSetByMe)
        {
          System.Diagnostics.Stopwatch readersFinishTimeMeasurer = System.Diagnostics.Stopwatch.StartNew();
          // A busy poll with no sleep. The write lock is held the whole time, so no new readers
          // can enter and the reader count can only fall.
          while (true)
          {
            // Takes one slot and returns it straight away, which reads the free count. Release
            // returns the count from before it ran, so with no readers that is int.MaxValue - 1,
            // and the expression below equals 0.
            clsResInfo.ReaderCount.WaitOne();
            int intEntriesCount = clsResInfo.ReaderCount.Release();
            // Example: with two readers active, Release returns int.MaxValue - 3, the expression
            // equals 2, and the loop keeps polling.
            if((int.MaxValue - intEntriesCount - 1) == 0)  // Stay at 0 - only one locking was being, and it's our seamphore.
            {
              enmOperationResult = WriteModeEnterResultsEnum.OK;
              break;}
            // With a null readers timeout the loop runs until every reader has left. When the
            // timeout expires, the write lock is still held and the result is ReaderFinishTimeout,
            // so the caller must still call WriteModeExit.
            if(iReadersFinishTimeout != null)
              if(readersFinishTimeMeasurer.Elapsed > iReadersFinishTimeout)
              { enmOperationResult = WriteModeEnterResultsEnum.ReaderFinishTimeout; break; }
              }
          } else enmOperationResult = WriteModeEnterResultsEnum.WriteModeTimeout;

        } catch (Exception __ex) { exBodyException = CExceptionService.MethodExceptionCreate(clsException, __ex); } finally { try { clsFinalizerException = CExceptionService.CompositeExceptionOpen();
        // On success the write lock is deliberately kept: the writer owns it until WriteModeExit.
        // It is released here only when an exception ended the method after the lock was taken.
        try { if((exBodyException != null) && (clsResInfo != null) && blnCurrentWriterLockSetByMe)
        {clsResInfo.WriteLock.Set(); } } catch (Exception __ex) { CExceptionService.CompositeExceptionElementAdd(clsFinalizerException, __ex); } } catch (Exception __ex) { exFinalizerException = __ex; }CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.StaticProcedure, clsException, exBodyException, clsFinalizerException, exFinalizerException, strPair); } return enmOperationResult;
    }
  }
}
