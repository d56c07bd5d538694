using System;
using System.Collections.Generic;
using System.Threading;

using GalroRio;


namespace AIAndroidGeneralService1
{
  /// <summary>
  /// Манипуляторы ожидания сигналов событий.
  /// </summary>
  public class CEventWaitHandle : IExceptionHandleMethod
  {
    /// <summary>
    /// Имя объекта системного уровня. По этому имени он видим во всех процессах системы и выдел разными элементами. Это позволяет организовать синхронизацию работы нескольких процессов.
    /// </summary>
    private string mstrSystemObjectName;

    /// <summary>
    /// Объект Windows для ожидания сигналов.
    /// </summary>
    private System.Threading.EventWaitHandle mclsEventWaitHandle;




    /// <summary>
    /// Возвращает объект Win, применяемый для ожидания. Объект предназначен для вызова функции WaitingAll из этого класса. При этом объект может быть скрыт в будущих версиях.
    /// </summary>
    internal System.Threading.EventWaitHandle SystemWaitHandle
    {
      get
      {
        // Used by WaitHandlesGet as the dictionary key, so each wrapper must return the same
        // handle instance every time.
        var clsException = this.ExceptionIntercept(); string strMethodName = "get_SystemWaitHandle()"; Exception exBodyException = null; CException clsBeforeException = null; CException clsFinalizerException = null; EventWaitHandle SystemWaitHandle = default(EventWaitHandle); try { CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithoutParameters, clsException, typeof(CEventWaitHandle), strMethodName, ref clsBeforeException);
        SystemWaitHandle = mclsEventWaitHandle; } catch (Exception __ex) { exBodyException = __ex; }CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithoutParameters, clsException, exBodyException, clsBeforeException, null, clsFinalizerException); return SystemWaitHandle;
      }
    }

    /// <summary>
    /// Производит установку параметров объекта.
    /// </summary>
    /// <param name="iName">Имя объекта. Не может быть пустым, но пробелы удаляются. Ограничение - не более 260 символов. Если контролировать это не позволяют материалы MicroSoft, то сообщить о необходимости соблюдения ограничения можно в ошибке метода. Если объект не именован, то в качестве имени указывается пустая строка.</param>
    /// <param name="iInitialState">True - начальное состояние сигнала - взведён; false - сигнал сброшен.</param>
    /// <param name="iEventResetMode">Когда сигнал сброшен, его режимы.</param>
    public CEventWaitHandle(string iName, bool iInitialState, EventResetMode iEventResetMode)
    {
      var clsException = this.ExceptionIntercept(); string strMethodName = "CEventWaitHandle(System.String, System.Boolean, System.Threading.EventResetMode)"; object[,] strPair = new object[,] { { "iName", iName }, { "iInitialState", iInitialState }, { "iEventResetMode", iEventResetMode } }; Exception exBodyException = null; CException clsBeforeException = null; CException clsFinalizerException = null; try { CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, clsException, typeof(CEventWaitHandle), strMethodName, ref clsBeforeException);
        Init(iName, iInitialState, iEventResetMode); } catch (Exception __ex) { exBodyException = __ex; }CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, clsException, exBodyException, clsBeforeException, strPair, clsFinalizerException);
    }

    /// <summary>
    /// Устанавливает значения параметров объекта.
    /// </summary>
    /// <param name="iName">Имя объекта. Не может быть пустым, но пробелы удаляются. Ограничение - не более 260 символов. Если контролировать это не позволяют материалы MicroSoft, то сообщить о необходимости соблюдения ограничения можно в ошибке метода. Если объект не именован, то в качестве имени указывается пустая строка.</param>
    /// <param name="iInitialState">True - начальное состояние сигнала - взведён; false - сигнал сброшен.</param>
    /// <param name="iEventResetMode">Когда сигнал сброшен, его режимы.</param>
    private void Init(string iName, bool iInitialState, EventResetMode iEventResetMode)
    {
      var clsException = this.ExceptionIntercept(); string strMethodName = "Init(System.String, System.Boolean, System.Threading.EventResetMode)"; object[,] strPair = new object[,] { { "iName", iName }, { "iInitialState", iInitialState }, { "iEventResetMode", iEventResetMode } }; Exception exBodyException = null; CException clsBeforeException = null; CException clsFinalizerException = null; try { CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InnerProcedure, clsException, typeof(CEventWaitHandle), strMethodName, ref clsBeforeException);
        // A null name becomes an empty string before the handle is built, so the stored name is
        // never null.
        mstrSystemObjectName = iName == null ? "" : iName;
        // The out flag from the named-event constructor is not read, so opening an existing event
        // of the same name and creating a new one look the same to callers; the state and reset
        // mode passed here take effect only when the event is newly created.
        bool bUnnamedObjectAssignError; mclsEventWaitHandle = new System.Threading.EventWaitHandle(iInitialState, iEventResetMode, mstrSystemObjectName, out bUnnamedObjectAssignError);
        } catch (Exception __ex) { exBodyException = __ex; }CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InnerProcedure, clsException, exBodyException, clsBeforeException, strPair, clsFinalizerException);
    }




    /// <summary>
    /// Производит ожидание сигнала событий. Без ограничения по времени.
    /// </summary>
    public void WaitOne()
    {
      var clsException = this.ExceptionIntercept(); string strMethodName = "WaitOne()"; Exception exBodyException = null; CException clsBeforeException = null; CException clsFinalizerException = null; try { CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithoutParameters, clsException, typeof(CEventWaitHandle), strMethodName, ref clsBeforeException);
        // The parameterless WaitOne blocks with no time limit; the false branch is a guard that
        // turns an unexpected result into a CException.
        if(!mclsEventWaitHandle.WaitOne())
        { CExceptionService.SystemExceptionThrow("Метод mclsEventWaitHandle.WaitOne вернул результат, указывающий на то, что операция не выполнена."); }
        } catch (Exception __ex) { exBodyException = __ex; }CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithoutParameters, clsException, exBodyException, clsBeforeException, null, clsFinalizerException);
    }

    /// <summary>
    /// Производит ожидание сигнала событий в течение указанного интервала времени.
    /// </summary>
    /// <param name="iTimeout">Интервал ожидания.</param>
    /// <returns>
    /// True - сигнал получен до истечения интервала времени.
    /// </returns>
    public bool WaitOne(TimeSpan iTimeout)
    {
      var clsException = this.ExceptionIntercept(); string strMethodName = "WaitOne(System.TimeSpan)"; object[,] strPair = new object[,] { { "iTimeout", iTimeout } }; Exception exBodyException = null; CException clsBeforeException = null; CException clsFinalizerException = null; bool blnWaitingResult = default(bool); try { CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithoutParameters, clsException, typeof(CEventWaitHandle), strMethodName, ref clsBeforeException);
        // Returns false on timeout instead of throwing, so the caller decides what a timeout
        // means.
        blnWaitingResult = mclsEventWaitHandle.WaitOne(iTimeout); } catch (Exception __ex) { exBodyException = __ex; }CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithoutParameters, clsException, exBodyException, clsBeforeException, strPair, clsFinalizerException); return blnWaitingResult;
    }

    /// <summary>
    /// Производит взведение сигнала события.
    /// </summary>
    public void Set()
    {
      var clsException = this.ExceptionIntercept(); string strMethodName = "Set()"; Exception exBodyException = null; CException clsBeforeException = null; CException clsFinalizerException = null; try { CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithoutParameters, clsException, typeof(CEventWaitHandle), strMethodName, ref clsBeforeException);
        if (!mclsEventWaitHandle.Set())
        { CExceptionService.SystemExceptionThrow("Метод mclsEventWaitHandle.Set вернул результат, указывающий на то, что операция не выполнена."); }
        } catch (Exception __ex) { exBodyException = __ex; }CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithoutParameters, clsException, exBodyException, clsBeforeException, null, clsFinalizerException);
    }

    /// <summary>
    /// Производит сброс сигнала события.
    /// </summary>
    public void Reset()
    {
      var clsException = this.ExceptionIntercept(); string strMethodName = "Reset()"; Exception exBodyException = null; CException clsBeforeException = null; CException clsFinalizerException = null; try { CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WithoutParameters, clsException, typeof(CEventWaitHandle), strMethodName, ref clsBeforeException);
        if(!mclsEventWaitHandle.Reset())
        { CExceptionService.SystemExceptionThrow("Метод mclsEventWaitHandle.Reset вернул результат, указывающий на то, что операция не выполнена."); }
        } catch (Exception __ex) { exBodyException = __ex; }CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WithoutParameters, clsException, exBodyException, clsBeforeException, null, clsFinalizerException);
    }



    /// <summary>
    /// Обработка исключения, возникшего во время выполнения методов этого класса.
    /// </summary>
    /// <param name="iException">Исключение.</param>
    void IExceptionHandleMethod.ExceptionHandle(CException iException)
    {
      var clsException = this.ExceptionIntercept(); string strMethodName = "IExceptionHandleMethod.ExceptionHandle(GalroRio.CException)"; object[,] strPair = new object[,] { { "iException", iException } }; Exception exBodyException = null; CException clsBeforeException = null; CException clsFinalizerException = null; try { CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Unintercept, clsException, typeof(CEventWaitHandle), strMethodName, ref clsBeforeException);
        // Rethrows the CException it was given, so errors from this class reach the caller
        // unchanged and are not handled here.
        throw iException; } catch (Exception __ex) { exBodyException = __ex; }CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Unintercept, clsException, exBodyException, clsBeforeException, strPair, clsFinalizerException);
    }

    /// <summary>
    /// Производит ожидание сигнала от любого из списка манипуляторов событий.
    /// </summary>
    /// <param name="iWaitHandles">Список манипуляторов, которые анализируются на предмет ожидания события.</param>
    public static void WaitAny(IEnumerable<CEventWaitHandle> iWaitHandles)
    {
      var clsException = CExceptionService.MethodExceptionIntercept(); string strMethodName = "WaitAny(System.Collections.Generic.IEnumerable<AIAndroidGeneralService1.CEventWaitHandle>)"; object[,] strPair = new object[,] { { "iWaitHandles", iWaitHandles } }; Exception exBodyException = null; CException clsBeforeException = null; CException clsFinalizerException = null; try { CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.StaticProcedure, clsException, typeof(CEventWaitHandle), strMethodName, ref clsBeforeException);
        Dictionary<WaitHandle, CEventWaitHandle> dicWaitHandles = WaitHandlesGet(iWaitHandles);

        WaitHandle[] WaitHandles = new WaitHandle[dicWaitHandles.Count];
        dicWaitHandles.Keys.CopyTo(WaitHandles, 0);

        // The index returned here is discarded. This overload waits with no timeout and only
        // reports that some handle fired, not which one.
        WaitHandle.WaitAny(WaitHandles); } catch (Exception __ex) { exBodyException = __ex; }CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.StaticProcedure, clsException, exBodyException, clsBeforeException, strPair, clsFinalizerException);
    }

    /// <summary>
    /// Производит ожидание сигнала от любого из списка манипуляторов событий.
    /// </summary>
    /// <param name="iWaitHandles">Список манипуляторов, которые анализируются на предмет ожидания события.</param>
    /// <param name="iTimeout">Время ожидания.</param>
    /// <returns>
    /// Результат ожидания.
    /// </returns>
    public static SWaitAnyResult WaitAny(IEnumerable<CEventWaitHandle> iWaitHandles, TimeSpan iTimeout)
    {
      var clsException = CExceptionService.MethodExceptionIntercept(); string strMethodName = "WaitAny(System.Collections.Generic.IEnumerable<AIAndroidGeneralService1.CEventWaitHandle>, System.TimeSpan)"; object[,] strPair = new object[,] { { "iWaitHandles", iWaitHandles }, { "iTimeout", iTimeout } }; Exception exBodyException = null; CException clsBeforeException = null; CException clsFinalizerException = null; SWaitAnyResult clsOperationResult = default(SWaitAnyResult); try { CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.StaticProcedure, clsException, typeof(CEventWaitHandle), strMethodName, ref clsBeforeException);
        Dictionary<WaitHandle, CEventWaitHandle> dicWaitHandles = WaitHandlesGet(iWaitHandles);

        WaitHandle[] WaitHandles = new WaitHandle[dicWaitHandles.Count];
        dicWaitHandles.Keys.CopyTo(WaitHandles, 0);

        // The timeout is cast to whole milliseconds: 1.9 ms becomes 1. The value must fit in an
        // int, and -1 means an infinite wait.
        int intArrayIndex = WaitHandle.WaitAny(WaitHandles, (int) iTimeout.TotalMilliseconds);

        clsOperationResult = new SWaitAnyResult();

        // WaitHandle.WaitTimeout is the index WaitAny returns when no handle was signalled in
        // time. In that case TriggeredWaitHandle stays at its default value.
        if(intArrayIndex == WaitHandle.WaitTimeout)
        {clsOperationResult.WaitSuccessful = false; }
        else
        {
          clsOperationResult.WaitSuccessful = true;
          // WaitAny returns an index into the WaitHandles array, and that array holds the
          // dictionary keys in the order CopyTo gave them, so the index is mapped back through the
          // dictionary to reach the owning wrapper. Both must come from the same dicWaitHandles.
          clsOperationResult.TriggeredWaitHandle = dicWaitHandles[WaitHandles[intArrayIndex]];
        } } catch (Exception __ex) { exBodyException = __ex; }CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.StaticProcedure, clsException, exBodyException, clsBeforeException, strPair, clsFinalizerException); return clsOperationResult;
    }

    /// <summary>
    /// Обрабатывает входящий набор WaitHandles и получает набор пар: манипулятор - система событий.
    /// </summary>
    /// <param name="iWaitHandles">Набор CEventWaitHandles.</param>
    /// <returns>
    /// Набор пар.
    /// </returns>
    private static Dictionary<WaitHandle, CEventWaitHandle> WaitHandlesGet(IEnumerable<CEventWaitHandle> iWaitHandles)
    {
      var clsException = CExceptionService.MethodExceptionIntercept(); string strMethodName = "WaitHandlesGet(System.Collections.Generic.IEnumerable<AIAndroidGeneralService1.CEventWaitHandle>)"; object[,] strPair = new object[,] { { "iWaitHandles", iWaitHandles } }; Exception exBodyException = null; CException clsBeforeException = null; CException clsFinalizerException = null; Dictionary<WaitHandle, CEventWaitHandle> dicWaitHandles = default(Dictionary<WaitHandle, CEventWaitHandle>); try { CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SupportFunction, clsException, typeof(CEventWaitHandle), strMethodName, ref clsBeforeException);
        if(iWaitHandles == null)
        {CExceptionService.SystemExceptionThrow("Не указана ссылка на набор манипуляторов ожидания."); }

        dicWaitHandles = new Dictionary<WaitHandle, CEventWaitHandle>();

		    // Dictionary.Add throws on a duplicate key, so passing the same wrapper twice, or two
		    // wrappers over one system handle, fails the whole call.
		    foreach (CEventWaitHandle clsEventWaitHandle in iWaitHandles)
          dicWaitHandles.Add(clsEventWaitHandle.SystemWaitHandle, clsEventWaitHandle);

        // The emptiness check runs after the loop because the input is a plain IEnumerable whose
        // count is known only once it has been enumerated.
        if(dicWaitHandles.Count == 0)
        {CExceptionService.SystemExceptionThrow("Указанный набор манипуляторов ожидания пуст."); }
        } catch (Exception __ex) { exBodyException = __ex; }CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SupportFunction, clsException, exBodyException, clsBeforeException, strPair, clsFinalizerException); return dicWaitHandles;
    }




    /// <summary>
    /// Устанавливает взведённое состояние сигнала события без создания долгоживущего объекта. Если события с таким именем нет, то оно создаётся.
    /// </summary>
    /// <param name="iName">Имя объекта.  Не может быть пустым, но пробелы удаляются. Ограничение - не более 260 символов. Если контролировать это не позволяют материалы MicroSoft, то сообщить о необходимости соблюдения ограничения можно в ошибке метода. Если объект не именован, то в качестве имени указывается пустая строка.</param>
    /// <param name="iInitialState">True - начальное состояние сигнала - взведён.</param>
    /// <param name="iEventResetMode">Когда сигнал сброшен, его режим.</param>
    /// <remarks>
    /// Нельзя создавать объект одного и того же типа с одинаковым именем, если не все известные системе объекты с этим именем не разрушены.
    /// В частности, это относиться и к объектам мьютекса, семафора и событий, а также файлов ввода/вывода.
    /// Это означает, что работать с долгоживущими объектами нужно так, чтобы по возможности быстро их разрушать.
    /// Управление поведением следует перенести на остающиеся в памяти более короткоживущие объекты, например, без имени.
    /// </remarks>
    public static void Set(string iName, bool iInitialState, System.Threading.EventResetMode iEventResetMode)
    {
      var clsException = CExceptionService.MethodExceptionIntercept(); string strMethodName = "Set(System.String, System.Boolean, System.Threading.EventResetMode)"; object[,] strPair = new object[,] { { "iName", iName }, { "iInitialState", iInitialState }, { "iEventResetMode", iEventResetMode } }; Exception exBodyException = null; CException clsFinalizerException = null; CException clsBeforeException = null; try { CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.StaticProcedure, clsException, ref clsBeforeException);
        InternalSet(iName, iInitialState, iEventResetMode); } catch (Exception __ex) { exBodyException = __ex; }CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.StaticProcedure, clsException, exBodyException, clsBeforeException, strPair, clsFinalizerException);
    }


    /// <summary>
    /// Производит внутреннюю установку состояния сигнала события. Методы для внешнего доступа делают обработку перехваченных исключений и отдачу их в виде CException.
    /// </summary>
    /// <param name="iName">Имя объекта. Не может быть пустым, но пробелы удаляются. Ограничение - не более 260 символов. Если контролировать это не позволяют материалы MicroSoft, то сообщить о необходимости соблюдения ограничения можно в ошибке метода. Если объект не именован, то в качестве имени указывается пустая строка.</param>
    /// <param name="iInitialState">True - начальное состояние сигнала - взведён; false - сигнал сброшен.</param>
    /// <param name="iEventResetMode">Когда сигнал сброшен, его режимы.</param>
    private static void InternalSet(string iName, bool iInitialState, EventResetMode iEventResetMode)
    {
      var clsException = CExceptionService.MethodExceptionIntercept(); string strMethodName = "InternalSet(System.String, System.Boolean, System.Threading.EventResetMode)"; object[,] strPair = new object[,] { { "iName", iName }, { "iInitialState", iInitialState }, { "iEventResetMode", iEventResetMode } }; Exception exBodyException = null; Exception exFinalizerException = null; CException clsBeforeException = null; CException clsFinalizerException = null; CEventWaitHandle cls = null; try { CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SupportFunction, clsException, typeof(CEventWaitHandle), strMethodName, ref clsBeforeException);

      // If no event with this name exists, one is created with iInitialState and iEventResetMode.
      // If it exists, these arguments have no effect.
      cls = new CEventWaitHandle(iName, iInitialState, iEventResetMode);

      // The short-lived wrapper opens the named event, signals it, and is always disposed in
      // finally, even if Set throws. Waiters that hold their own handle to the same name still see
      // the signal.
      cls.Set(); } catch (Exception __ex) { exBodyException = CExceptionService.MethodExceptionCreate(clsException, __ex); } finally { try { clsFinalizerException = CExceptionService.CompositeExceptionOpen();
      CExceptionService.ObjectDispose(cls, true);       } catch (Exception __ex) { exFinalizerException = __ex; }CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.SupportFunction, clsException, exBodyException, clsFinalizerException, exFinalizerException, strPair); }
    }

    /// <summary>
    /// Устанавливает состояние сигнала события «сброшен» без создания долгоживущего объекта. Если события с таким именем нет, то оно создаётся.
    /// </summary>
    /// <param name="iName">Имя объекта.  Не может быть пустым, но пробелы удаляются. Ограничение - не более 260 символов. Если контролировать это не позволяют материалы MicroSoft, то сообщить о необходимости соблюдения ограничения можно в ошибке метода. Если объект не именован, то в качестве имени указывается пустая строка.</param>
    /// <param name="iInitialState">True - начальное состояние сигнала - взведён.</param>
    /// <remarks>
    /// Нельзя создавать объект одного и того же типа с одинаковым именем, если не все известные системе объекты с этим именем не разрушены.
    /// В частности, это относиться и к объектам мьютекса, семафора и событий, а также файлов ввода/вывода.
    /// Это означает, что работать с долгоживущими объектами нужно так, чтобы по возможности быстро их разрушать.
    /// Управление поведением следует перенести на остающиеся в памяти более короткоживущие объекты, например, без имени.
    /// </remarks>
    public static void Reset(string iName, bool iInitialState)
    {
      var clsException = CExceptionService.MethodExceptionIntercept(); string strMethodName = "Reset(System.String, System.Boolean)"; object[,] strPair = new object[,] { { "iName", iName }, { "iInitialState", iInitialState } }; Exception exBodyException = null; CException clsFinalizerException = null; CException clsBeforeException = null; try { CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.StaticProcedure, clsException, ref clsBeforeException);
        InternalReset(iName, iInitialState); } catch (Exception __ex) { exBodyException = __ex; }CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.StaticProcedure, clsException, exBodyException, clsBeforeException, strPair, clsFinalizerException);
    }

    /// <summary>
    /// Производит внутреннюю установку состояния сигнала события «сброшен». Методы для внешнего доступа делают обработку перехваченных исключений и отдачу их в виде CException.
    /// </summary>
    /// <param name="iName">Имя объекта. Не может быть пустым, но пробелы удаляются. Ограничение - не более 260 символов. Если контролировать это не позволяют материалы MicroSoft, то сообщить о необходимости соблюдения ограничения можно в ошибке метода. Если объект не именован, то в качестве имени указывается пустая строка.</param>
    /// <param name="iInitialState">True - начальное состояние сигнала - взведён.</param>
    private static void InternalReset(string iName, bool iInitialState)
    {
      var clsException = CExceptionService.MethodExceptionIntercept(); string strMethodName = "InternalReset(System.String, System.Boolean)"; object[,] strPair = new object[,] { { "iName", iName }, { "iInitialState", iInitialState } }; Exception exBodyException = null; Exception exFinalizerException = null; CException clsBeforeException = null; CException clsFinalizerException = null; CEventWaitHandle cls = null; try { CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SupportFunction, clsException, typeof(CEventWaitHandle), strMethodName, ref clsBeforeException);

      // Reset mode is fixed to ManualReset here and is used only when the event does not yet
      // exist.
      cls = new CEventWaitHandle(iName, iInitialState, EventResetMode.ManualReset);

      // As in InternalSet, the wrapper is disposed in finally whether or not Reset succeeds.
      cls.Reset(); } catch (Exception __ex) { exBodyException = CExceptionService.MethodExceptionCreate(clsException, __ex); } finally { try { clsFinalizerException = CExceptionService.CompositeExceptionOpen();
      CExceptionService.ObjectDispose(cls, true);       } catch (Exception __ex) { exFinalizerException = __ex; }CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.SupportFunction, clsException, exBodyException, clsFinalizerException, exFinalizerException, strPair); }
    }
  }
}
