using System ;
using Android.App ;
using Android.Content ;
using Android.OS ;

using GalroRio;

using AIPortableService2 ;         // Пользовательский тип: BackgroudTaskCompletedReasonsEnum

using Debug = System.Diagnostics.Debug ;

namespace AIAndroidGeneralService1
{
/// <summary>
/// Runs one background job through a started and bound Android service; it allows only one run at a
/// time and reports the end reason and elapsed time.
/// </summary>
internal class CTask : IExceptionHandleMethod
{
    /// <summary>
    /// The id is passed to the service intent and to every callback so callers can tell tasks
    /// apart.
    /// </summary>
    private string mstrID;
    /// <summary>
    /// Set after the service start and bind calls and cleared in ServiceStopped; it guards against
    /// a second start and against stopping while idle.
    /// </summary>
    private bool mblnIsRunning;
    private CServiceConnection mclsServiceConnection;

    private Action<string, BackgroudTaskCompletedReasonsEnum, TimeSpan> mdlgCompletedCallback;
    private Action<string, CException> mdlgExceptionCallback;
    /// <summary>
    /// Stored in UTC so that duration = UtcNow − start is not skewed by the local offset.
    /// </summary>
    private DateTime mdtmStart;

    public event OnCompletedDelegate OnCompleted;
    /// <summary>
    /// The id is stored as given; a null id is not rejected here.
    /// </summary>
    public CTask(string iID)
    {
        ////Структура запроса: [CLS].[FN]
        ////[CLS] - Класс, в котором объявлена данная функция, тип: CTask.
                            ////Объявление:
                            //// internal class CTask
        ////[FN] - Функция, тип: CTask(...)-Конструктор класса.

        ////Параметры:
        ////string iID - Параметр, в котором передаётся идентификатор задачи.

        ////Описание:
        ////Конструктор класса с параметрами.

        ////В данной функции реализован полный алгоритм работы данной функции в зависимости от флага инициализации объекта и
        ////наличия обработчиков событий для обработки ошибок и и особенностей операционной системы.
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.AsOnlyHandleExceptionInConstructor, this,
                                            new object[,]
                                            {
                                                { "iID", iID }});

        mstrID = iID;
    }

    /// <summary>
    /// Starts the job once; a call made while already running raises an error instead of
    /// restarting.
    /// </summary>
    public void TaskExecute(Object iData, DateTime? iStart, TimeSpan? iTimeout, Action<string, Object> iAction, Action<string, BackgroudTaskCompletedReasonsEnum, TimeSpan> iCompletedCallback, Action<string, CException> iExceptionCallback)
    {
        ////Структура запроса: [CLS].[FN]
        ////[CLS] - Класс, в котором объявлена данная функция, тип: CTask.
                        ////Объявление:
                        //// internal class CTask
        ////[FN] - Функция, тип:TaskExecute(Object, DateTime?, TimeSpan?, Action<string,object>, Action<string,BackgroudTaskCompletedReasonsEnum,TimeSpan>, Action<string,CException>) public - выполняет обработку самой задачи.

        ////Параметры:
        ////Object iData - Данные необходимые для выполнения задачи.
        ////DateTime? iStart - Время начала задачи.
        ////TimeSpan? iTimeout - Таймаут задачи.
        ////Action<string,Object> iAction - Действия, которые должны выполняться над данными.
        ////Action<string,BackgroudTaskCompletedReasonsEnum,TimeSpan> iCompletedCallback - Действие при завершении задачи.
        ////Action<string,CException> iExceptionCallback - Действие при возникновении исключения.

        ////Описание:
        ////Функция, которая создаёт задачу и передаёт данные и обработчики событий в сервис подключения к фоновому сервису.

        ////В данной функции реализован полный алгоритм работы данной функции в зависимости от флага инициализации объекта и
        ////наличия обработчиков событий для обработки ошибок и и особенностей операционной системы.
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.AsHandleExceptionHandleResultReturnAndExit, this,
                                            new object[,]
                                            {
                                                { "iData", iData },
                                                { "iStart", iStart },
                                                { "iTimeout", iTimeout },
                                                { "iAction", iAction },
                                                { "iCompletedCallback", iCompletedCallback },
                                                { "iExceptionCallback", iExceptionCallback }});

        // Callbacks and the connection are replaced only when idle, so a running job keeps its
        // original handlers.
        if (!mblnIsRunning)
        {
            mdlgCompletedCallback = iCompletedCallback;
            mdlgExceptionCallback = iExceptionCallback;
            mclsServiceConnection = new CServiceConnection(mstrID, iAction, iData, iTimeout);
            // Subscribed before binding so a disconnect arriving during bind is not missed.
            mclsServiceConnection.OnDisconnected += ServiceConnection_OnDisconnected;

            // Local start times are converted to UTC; Utc or Unspecified values are kept as they
            // are; a null start means now. Example: 12:00 local at UTC+3 becomes 09:00 UTC.
            mdtmStart = (iStart.HasValue && iStart.Value.Kind == DateTimeKind.Local ? iStart.Value.ToUniversalTime() : iStart) ?? DateTime.UtcNow;

            var clsContext = Application.Context;
            var clsStartServiceIntent = new Intent(clsContext, typeof(CService));
            clsStartServiceIntent.PutExtra("ID", mstrID);
            // Started and then bound, so the service outlives the binding; AutoCreate creates it
            // if it is not running.
            clsContext.StartService(clsStartServiceIntent);
            clsContext.BindService(clsStartServiceIntent, mclsServiceConnection, Bind.AutoCreate);
            // Set only after both calls return, so a throw in start or bind leaves the task not
            // running.
            mblnIsRunning = true;
        }
        else CExceptionService.SystemExceptionThrow("Фоновое задание уже запущено.");
    }

    public bool IsRunning
    { get
        { ////Структура запроса: [CLS].[FN]
            ////[CLS] - Класс, в котором объявлена данная функция, тип: CTask.
                                ////Объявление:
                                //// internal class CTask
            ////[FN] - Параметр, тип: IsRunning.

            ////Описание:
            ////Параметр, определяющий, выполняется ли в данный момент задача.

            ////В данной функции реализован полный алгоритм работы данной функции в зависимости от флага инициализации объекта и
            ////наличия обработчиков событий для обработки ошибок и и особенностей операционной системы.
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.AsHandleExceptionHandleResultReturnAndExit, this);

            // Reads the flag alone, with no service query.
            return mblnIsRunning; } }

    public void Stop()
    {
        ////Структура запроса: [CLS].[FN]
        ////[CLS] - Класс, в котором объявлена данная функция, тип: CTask.
                            ////Объявление:
                            //// internal class CTask
        ////[FN] - Функция, тип: Stop().

        ////Описание:
        ////В данной функции происходит проверка на наличие запущенной задачи и вызов функции разрыва соединения с фоновым сервисом.

        ////В данной функции реализован полный алгоритм работы данной функции в зависимости от флага инициализации объекта и
        ////наличия обработчиков событий для обработки ошибок и и особенностей операционной системы.
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.AsHandleExceptionHandleResultReturnAndExit, this);

        // Stop only asks the service to stop; cleanup and callbacks happen later, through the
        // disconnect path.
        if (mblnIsRunning) mclsServiceConnection.ServiceStop();
        else CExceptionService.SystemExceptionThrow("Фоновое задание не запущено.");
    }
    /// <summary>
    /// Every service end, normal or by Stop, comes through here.
    /// </summary>
    private void ServiceConnection_OnDisconnected(BackgroudTaskCompletedReasonsEnum iCompletedReason)
    {
        ////Структура запроса: [CLS].[FN]
        ////[CLS] - Класс, в котором объявлена данная функция, тип: CTask.
                            ////Объявление:
                            //// internal class CTask
        ////[FN] - Обработка, тип: ServiceConnection_OnDisconnected #Обработка события ServiceConnection.OnDisconnected.

        ////Параметры:
        ////BackgroudTaskCompletedReasonsEnum iCompletedReason - Параметр, в котором задаётся причина отключения от фонового сервиса.

        ////Описание:
        ////Функция является обработчиком события отключения соединения с фоновым сервисом. Внутри это функции вызывается
        ////метод остановки фонового сервиса.

        ////В данной функции реализован полный алгоритм работы данной функции в зависимости от флага инициализации объекта и
        ////наличия обработчиков событий для обработки ошибок и и особенностей операционной системы.
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.AsOnlyHandleException, this,
                                            new object[,]
                                            {
                                                { "iCompletedReason", iCompletedReason }});

        // The reason is passed on unchanged.
        ServiceStopped(iCompletedReason);
    }
    /// <summary>
    /// Cleanup order: dispose the connection, clear the flag, then notify, so handlers see the task
    /// as not running and can start it again.
    /// </summary>
    private void ServiceStopped(BackgroudTaskCompletedReasonsEnum iCompletedReason)
    {
        ////Структура запроса: [CLS].[FN]
        ////[CLS] - Класс, в котором объявлена данная функция, тип: CTask.
                            ////Объявление:
                            //// internal class CTask
        ////[FN] - Функция, тип: ServiceStopped(BackgroudTaskCompletedReasonsEnum).

        ////Параметры:
        ////BackgroudTaskCompletedReasonsEnum iCompletedReason - Параметр, в котором задаётся причина отключения от фонового сервиса.

        ////Описание:
        ////Функция освобождения ресурсов и завершения выполнения задачи в фоновом сервисе.

        ////В данной функции реализован полный алгоритм работы данной функции в зависимости от флага инициализации объекта и
        ////наличия обработчиков событий для обработки ошибок и и особенностей операционной системы.
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.AsHandleExceptionHandleResult, this,
                                            new object[,]
                                            { { "iCompletedReason", iCompletedReason } });

        CExceptionService.ObjectDispose(mclsServiceConnection, false);
        mclsServiceConnection = null;
        mblnIsRunning = false;
        CompletedCallbackInvoke(iCompletedReason);

        // The event fires after the completion callback.
        OnCompletedEventInvoke();
    }
    private void OnCompletedEventInvoke()
    {
        ////Структура запроса: [CLS].[FN]
        ////[CLS] - Класс, в котором объявлена данная функция, тип: CTask.
                            ////Объявление:
                            //// internal class CTask
        ////[FN] - Функция, тип: OnCompletedEventInvoke().

        ////Описание:
        ////Функция вызова события окончания задачи.

        ////В данной функции реализован полный алгоритм работы данной функции в зависимости от флага инициализации объекта и
        ////наличия обработчиков событий для обработки ошибок и и особенностей операционной системы.
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.AsHandleExceptionHandleResult, this);

        CExceptionService.CodeInCompositeErrorExecute(() =>
        {
            // Null check inside the error scope; handler exceptions are collected there.
            if (OnCompleted != null) OnCompleted(this);
        });
    }
    private void CompletedCallbackInvoke(BackgroudTaskCompletedReasonsEnum iCompletedReason)
    {
        ////Структура запроса: [CLS].[FN]
        ////[CLS] - Класс, в котором объявлена данная функция, тип: CTask.
                            ////Объявление:
                            //// internal class CTask
        ////[FN] - Функция, тип: CompletedCallbackInvoke(BackgroudTaskCompletedReasonsEnum).

        ////Параметры:
        ////BackgroudTaskCompletedReasonsEnum iCompletedReason #Тип AIPortableService2.BackgroudTaskCompletedReasonsEnum - Параметр, в котором задаётся причина отключения от фонового сервиса.

        ////Описание:
        ////Функция вызова callBack`a метода остановки работы фонового сервиса.

        ////В данной функции реализован полный алгоритм работы данной функции в зависимости от флага инициализации объекта и
        ////наличия обработчиков событий для обработки ошибок и и особенностей операционной системы.
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.AsHandleExceptionHandleResult, this,
                                            new object[,]
                                            { { "iCompletedReason", iCompletedReason } });

        // Captured before the callback runs so the handler's own time is not counted.
        TimeSpan clsDuration = DateTime.UtcNow.Subtract(mdtmStart);
        CExceptionService.CodeInCompositeErrorExecute(() =>
        {
            if (mdlgCompletedCallback != null) mdlgCompletedCallback(mstrID, iCompletedReason, clsDuration);
        });
    }
    /// <summary>
    /// Hands the error to the caller's callback, or rethrows it to be recorded when there is none;
    /// in both cases it then forces a stop with reason OnException.
    /// </summary>
    private void ExceptionCallbackInvoke(CException iException)
    {
        ////Структура запроса: [CLS].[FN]
        ////[CLS] - Класс, в котором объявлена данная функция, тип: CTask.
                            ////Объявление:
                            //// internal class CTask
        ////[FN] - Функция, тип: ExceptionCallbackInvoke(CException).

        ////Описание:
        ////Функция вызова callBack`a метода обработки исключения.

        ////В данной функции реализован полный алгоритм работы данной функции в зависимости от флага инициализации объекта и
        ////наличия обработчиков событий для обработки ошибок и и особенностей операционной системы.
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.AsHandleExceptionHandleResult, this,
                                            new object[,]
                                            {
                                                { "iException", iException }});

        try
        {
            if (mdlgExceptionCallback != null) CExceptionService.CodeInCompositeErrorExecute(() => { mdlgExceptionCallback(mstrID, iException); });
            else throw iException;
        }
        catch (Exception clsException)
        { CExceptionService.MethodExceptionCreate(this, clsException); ; }
        finally
        {   // Работа по освобождению памяти.
            // A stop failure is added to a composite exception so it is not lost behind the
            // original error.
            var clsOpenedCompositeException = CExceptionService.CompositeExceptionOpen();
            try { ServiceStopped(BackgroudTaskCompletedReasonsEnum.OnException); }
            catch (Exception clsStopException) { CExceptionService.CompositeExceptionElementAdd(clsOpenedCompositeException, clsStopException); }
            CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.AsHandleExceptionHandleResult, this,
                                                    clsOpenedCompositeException,
                                                    new object[,]
                                                    {
                                                        { "iException", iException }});
        }
    }

    /// <summary>
    /// The exception service routes this object's method errors here; AsOnlyExit ensures this
    /// handler does not process itself again.
    /// </summary>
    void IExceptionHandleMethod.ExceptionHandle(CException iException)
    {
        ////Структура запроса: [CLS].[FN]
        ////[CLS] - Класс, в котором объявлена данная функция, тип: CTask.
                            ////Объявление:
                            //// internal class CTask
        ////[FN] - Обработка, тип: IExceptionHandleMethod.ExceptionHandle #Обработка исключения.

        ////Описание:
        ////Функция, реализующая интерфейс IExceptionHandleMehod.

        ////В данной функции реализован полный алгоритм работы данной функции в зависимости от флага инициализации объекта и
        ////наличия обработчиков событий для обработки ошибок и и особенностей операционной системы.
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.AsOnlyExit, this,
                                            new object[,]
                                            { { "iException", iException } });

        ExceptionCallbackInvoke(iException);
    }
}
}
