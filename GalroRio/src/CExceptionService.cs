using System;
using System.Xml;
using System.Text;
using System.Linq;
using System.Threading;
using System.Reflection;
using System.Collections;
using System.Linq.Expressions;
using System.Resources;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace GalroRio
{
    /// <summary>
    /// Реализует функции службы исключений.
    /// </summary>
    public partial class CExceptionService
    {
        /// <summary>
        /// ИД параметра исключения, содержащего сведения о причине исключения.
        /// </summary>
        public const string UNHANDLED_EXCEPTION_PARAMETER_ID = "A1744674-3A26-4020-B928-15FF0E09DED1";

        /// <summary>
        /// Сообщение, выводимое при вызове метода непроинициализированного объекта.
        /// </summary>
        private const string ERROR_INITIALIZEEXCEPTION = "Вызван метод непроинициализированного объекта";

        /// <summary>
        /// Сообщение, выводимое при некорректном добавлении элементов в композитную ошибку.
        /// </summary>
        private const string ERROR_INVALIDCOMPOSITEHANDLEEXCEPTION = "Некорректно оформлен блок композитной ошибки. Код внутри композитной ошибки не обернут в регионы BEFORE COMPOSITE ERROR ELEMENT/AFTER COMPOSITE ERROR ELEMENT.";

        /// <summary>
        /// Сообщение, выводимое при нарушении правильной структуры блоков композитных ошибок.
        /// </summary>
        private const string ERROR_NOLASTCOMPOSITEEXCEPTION = "Передана не последняя композитная ошибка. Возможно забыли вызвать CompositeErrorClose.";

        /// <summary>
        /// Сообщение, выводимое при нарушении правильной структуры блоков композитных ошибок.
        /// </summary>
        private const string ERROR_NOEXISTCOMPOSITEEXCEPTION = "Передана не существующая композитная ошибка.";

        /// <summary>
        /// Сообщение, выводимое при попытке создания объекта без выгрузки ранее созданных объектов.
        /// </summary>
        private const string ERROR_NOTDISPOSEDOBJECTEXCEPTION = "Объект не подготовлен к уничтожению";

        /// <summary>
        /// Название метода выгрузки дочерних объектов,
        /// используемое при поиске реализации в реализациях класса.
        /// </summary>
        private const string CHILDOBJECTSDISPOSE_METHODNAME = "ChildObjectsDispose";

        /// <summary>
        /// Название метода выгрузки неуправляемых ресурсов,
        /// используемое при поиске реализации в реализациях класса.
        /// </summary>
        private const string UNMANAGEDRESOURCEFREE_METHODNAME = "UnmanagedResourceFree";

        /// <summary>
        /// Порядковый индекс метода обработки ошибок (точки входа в службу) в стеке вызовов.
        /// </summary>
        private const int EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT = 1;

        /// <summary>
        /// ИД параметра исключения, содержащего сериализованный объект с данными ошибки или
        /// с данными об объекте, вызвавшем ошибку.
        /// </summary>
        public const string SERIALIZATION_DATA_PARAMETER_ID = "12FA8737-84A8-42C4-AB65-3065637E6CEE";

        /// <summary>
        /// Максимальная длина сериализации параметров исключения.
        /// </summary>
        private const long EXCEPTION_PARAMETERS_SERIALIZED_LENGTH_MAX = 1048576;

        /// <summary>
        /// Источник ошибки в службе.
        /// </summary>
        private const string EXCEPTIONSERVICE_SOURCE = "GalroRio";

        /// <summary>
        /// Элементы, определяющие композитные ошибки. Словарь, ключ - поток, значение - стек ошибок.
        /// </summary>
        private static Dictionary<Thread, List<CException>> mdicCompositeExceptions;

        /// <summary>
        /// Сообщения, помогающие организовать вызов OnErrorOccured. Словарь, ключ - поток,
        /// значение - список сообщений, относящихся к потоку ключа.
        /// </summary>
        private static Dictionary<Thread, List<SOnErrorOccurredMessage>> mdicOnErrorOccurredMessages;

        /// <summary>
        /// Хранит ссылку на метод обработки неперехваченного исключения приложения.
        /// </summary>
        private static UnhandledExceptionCallbackDelegate mclsUnhandledExceptionCallback;

        /// <summary>
        /// Хранит ссылку на метод получения информации о методе-листе цепочки вызовов.
        /// </summary>
        private static ExceptionLeafMethodInfoGetDelegate mclsExceptionLeafMethodInfoGetCallback;

        /// <summary>
        /// Хранит ссылку на метод получения информации о методе из стека вызовов.
        /// </summary>
        private static CurrentStackMethodInfoGetDelegate mclsCurrentStackMethodInfoGetCallback;

        /// <summary>
        /// Хранит ссылку на метод получения строкового представления стека вызовов.
        /// </summary>
        private static CurrentStackStringViewGetDelegate mclsCurrentStackStringViewGetCallback;

        /// <summary>
        /// Хранит ссылку на метод увеличения стека вызовов.
        /// </summary>
        private static CallStackItemAppendDelegate mclsCallStackItemAppendCallback;

        /// <summary>
        /// Хранит ссылку на метод уменьшения стека вызовов.
        /// </summary>
        private static CallStackItemRemoveDelegate mclsCallStackItemRemoveCallback;

        /// <summary>
        /// Хранит ссылку на сериализатор.
        /// </summary>
        private static ISerializer mclsSerializer;

        /// <summary>
        /// Хранит признак среды выполнения.
        /// </summary>
        private static RuntimeTypesEnum menmRuntimeType;

        /// <summary>
        /// Хранит признак использования службы в режиме отладки.
        /// </summary>
        private static bool mblnDebug;

        /// <summary>
        /// Хранит признак необходимости протоколирования работы службы исключений.
        /// </summary>
        private static bool mblnWriteLog;

        /// <summary>
        /// Хранит список фильтров, сообщения которые разрешено
        /// помещать в лог.
        /// </summary>
        private static List<string> mlstLogIncludeFilters;

        /// <summary>
        /// Хранит список фильтров, сообщения которые запрещено
        /// помещать в лог.
        /// </summary>
        private static List<string> mlstLogExcludeFilters;

        /// <summary>
        /// Хранит метод добавления сообщения в лог.
        /// </summary>
        private static MessageToLogAddDelegate mclsMessageToLogAddCallback;

        /// <summary>
        /// Хранит общие данные профиля выполнения службы.
        /// </summary>
        private static SExecutionProfile mclsExecutionProfile;

        /// <summary>
        /// Хранит данные профиля выполнения службы для каждого потока.
        /// </summary>
        [ThreadStatic()]
        private static SThreadExecutionProfile mclsThreadProfile;

        /// <summary>
        /// Список ссылок на объекты.
        /// </summary>
        private static List<SWeakReference> mlstReferences;

        #pragma warning disable 618
        /// <summary>
        /// Статический конструктор.
        /// </summary>
        static CExceptionService()
        {
            // The per-thread dictionaries are shared across threads and guarded by locking on the
            // dictionary itself. Every access in this class takes that lock.
            mdicCompositeExceptions = new Dictionary<Thread, List<CException>>();
            mdicOnErrorOccurredMessages = new Dictionary<Thread, List<SOnErrorOccurredMessage>>();
            mlstReferences = new List<SWeakReference>();
        }
        #pragma warning restore 618

        /// <summary>
        /// Устанавливает метод, который будет вызыватьвся службой исключений
        /// для увеличения своего методного стека.
        /// </summary>
        /// <param name="iCallback">Устанавливаемый метод.</param>
        public static void CallStackItemAppendCallbackSet(CallStackItemAppendDelegate iCallback)
        {
            mclsCallStackItemAppendCallback = iCallback;
        }

        /// <summary>
        /// Устанавливает метод, который будет вызыватьвся службой исключений
        /// для уменьшения своего методного стека.
        /// </summary>
        /// <param name="iCallback">Устанавливаемый метод.</param>
        public static void CallStackItemRemoveCallbackSet(CallStackItemRemoveDelegate iCallback)
        {
            mclsCallStackItemRemoveCallback = iCallback;
        }

        /// <summary>
        /// Устанавливает метод шедулера, реализованный в модуле службы потоков CThreadService.
        /// </summary>
        /// <param name="iCallback">Устанавливаемый метод.</param>
        public static void ExceptionLeafMethodInfoGetCallbackSet(ExceptionLeafMethodInfoGetDelegate iCallback)
        {
            mclsExceptionLeafMethodInfoGetCallback = iCallback;
        }

        /// <summary>
        /// Устанавливает метод, который будет вызыватьвся службой исключений
        /// для установки свойсва MethodInfo.
        /// </summary>
        /// <param name="iCallback">Устанавливаемый метод.</param>
        public static void CurrentStackMethodInfoGetCallbackSet(CurrentStackMethodInfoGetDelegate iCallback)
        {
            mclsCurrentStackMethodInfoGetCallback = iCallback;
        }

        /// <summary>
        /// Устанавливает метод, который будет получения строкового представления стека вызовов.
        /// </summary>
        /// <param name="iCallback">Устанавливаемый метод.</param>
        public static void CurrentStackStringViewGetCallbackSet(CurrentStackStringViewGetDelegate iCallback)
        {
            mclsCurrentStackStringViewGetCallback = iCallback;
        }

        /// <summary>
        /// Устанавливает метод, который будет вызыватьвся службой исключений
        /// для добавления сообщения в лог.
        /// </summary>
        /// <param name="iCallback">Устанавливаемый метод.</param>
        public static void MessageToLogAddCallbackSet(MessageToLogAddDelegate iCallback)
        {
            mclsMessageToLogAddCallback = iCallback;
        }

        /// <summary>
        /// Устанавливает сериализатор.
        /// </summary>
        /// <param name="iSerializer">Сериализатор-реализация интерфейса ISerializer.</param>
        public static void SerializerSet(ISerializer iSerializer)
        {
            mclsSerializer = iSerializer;
        }

        /// <summary>
        /// Устанавливает признак среды выполнения.
        /// </summary>
        /// <param name="iRuntimeType">Признак среды выполнения.</param>
        public static void RuntimeTypeSet(RuntimeTypesEnum iRuntimeType)
        {
            menmRuntimeType = iRuntimeType;
        }

        /// <summary>
        /// Вовзращает признак среды выполнения.
        /// </summary>
        public static RuntimeTypesEnum RuntimeType
        {
            get
            {
                return menmRuntimeType;
            }
        }

        /// <summary>
        /// Управляет параметрами протоколирования выполнения службы.
        /// </summary>
        /// <param name="iDebug">Признак использования службы в режиме отладки.</param>
        /// <param name="iWriteLog">Признак необходимости ведения протокола работы службы.</param>
        /// <param name="iLogIncludeFilters">
        /// Список фильтров, сообщения которые разрешено помещать в лог.
        /// Если фильтров нет,то разрешено поемщать в лог все сообщения,
        /// проходящие через фильтр запрета.
        /// </param>
        /// <param name="iLogExcludeFilters">
        /// Список фильтров, сообщения которые запрещено
        /// помещать в лог. Фильтры с модификацией
        /// регистра отключены.
        /// </param>
        public static void DebugSet(bool iDebug, bool iWriteLog,
            List<string> iLogIncludeFilters, List<string> iLogExcludeFilters)
        {
            // DebugSet replaces the shared profile with a new object. Per-thread profiles then see
            // a generation mismatch only if the new object's Generation differs from their stored
            // one. Since the new object starts again at its default Generation, threads may keep
            // adding into profiles that are no longer registered anywhere.
            mblnDebug = iDebug;
            mblnWriteLog = iWriteLog;
            mlstLogIncludeFilters = iLogIncludeFilters;
            mlstLogExcludeFilters = iLogExcludeFilters;
            mclsExecutionProfile = new SExecutionProfile();
        }

        /// <summary>
        /// Сбрасывает собранные данные о выполнении.
        /// </summary>
        public static void ExecutionProfileReset()
        {
            // The profile object exists only after DebugSet. The mblnDebug guard keeps this method
            // and the report method from locking a null object.
            if(mblnDebug)
            {
                lock (mclsExecutionProfile)
                {
                    mclsExecutionProfile.ThreadProfiles.Clear();
                    // Bumping Generation makes every thread discard its ThreadStatic profile on
                    // its next call and register a new one under this generation.
                    mclsExecutionProfile.Generation++;
                }
            }
        }

        /// <summary>
        /// Возвращает данные о выполнении (результаты профилирования) службы на момент вызова.
        /// </summary>
        /// <param name="iMaxCount">Кол-во методов в отчете (отсортированных).</param>
        /// <returns>Профиль выполнения для службы исключений.</returns>
        public static SExecutionProfileReport ExecutionProfileReportGet(int iMaxCount)
        {
            SExecutionProfileReport reportRes = null;
            if(mblnDebug)
            {
                lock (mclsExecutionProfile)
                {
                    reportRes = new SExecutionProfileReport();
                    SThreadExecutionProfile aggregatedThreadProfile = new SThreadExecutionProfile();
                    foreach (var threadProfile in mclsExecutionProfile.ThreadProfiles)
                    {
                        SThreadExecutionProfileReport threadProfileReport = new SThreadExecutionProfileReport();
                        foreach (var methodProfile in threadProfile.Value.MethodProfiles)
                        {
                            // Method names are resolved lazily here and in DebugProcess.
                            // Reflection-based name building is kept off the timing path unless
                            // logging needs the name.
                            if(string.IsNullOrWhiteSpace(methodProfile.Value.MethodName))
                            {
                                methodProfile.Value.MethodName = SourceGet(methodProfile.Key);
                            }
                            SMethodExecutionProfile aggregatedThreadMethodProfile;
                            if(!aggregatedThreadProfile.MethodProfiles.TryGetValue(methodProfile.Key, out aggregatedThreadMethodProfile))
                            {
                                aggregatedThreadMethodProfile = new SMethodExecutionProfile();
                                aggregatedThreadMethodProfile.ID = methodProfile.Key;
                                aggregatedThreadMethodProfile.MethodName = methodProfile.Value.MethodName;
                                aggregatedThreadProfile.MethodProfiles.Add(aggregatedThreadMethodProfile.ID, aggregatedThreadMethodProfile);
                            }
                            // Each method profile is merged at three levels: per method across
                            // threads, per thread, and into one whole-report total. The
                            // whole-report total supplies FirstEnter and LastExit for the report.
                            MethodProfileAggregate(methodProfile.Value, aggregatedThreadMethodProfile);
                            MethodProfileAggregate(methodProfile.Value, threadProfileReport.MethodsAggregated);
                            MethodProfileAggregate(methodProfile.Value, reportRes.AggregatedReport.MethodsAggregated);
                        }
                        ThreadMethodProfileReportFill(threadProfileReport, threadProfile.Value, iMaxCount);
                        reportRes.ThreadReports.Add(threadProfileReport);
                    }
                    ThreadMethodProfileReportFill(reportRes.AggregatedReport, aggregatedThreadProfile, iMaxCount);
                    reportRes.FirstEnter = reportRes.AggregatedReport.MethodsAggregated.FirstEnter;
                    reportRes.LastExit = reportRes.AggregatedReport.MethodsAggregated.LastExit;
                    if(reportRes.FirstEnter.HasValue && reportRes.LastExit.HasValue)
                    {
                        // TotalDuration is the wall time from the earliest enter to the latest
                        // exit over all threads. It is not a sum. For example, two threads each
                        // busy from 0 to 5 s give 5 s here.
                        reportRes.TotalDuration = reportRes.LastExit.Value.Subtract(reportRes.FirstEnter.Value);
                    }
                }
            }
            return reportRes;
        }

        /// <summary>
        /// Агрегирует вызовы методов.
        /// </summary>
        /// <param name="iSource">Источник.</param>
        /// <param name="iAggregate">Агрегат.</param>
        private static void MethodProfileAggregate(SMethodExecutionProfile iSource, SMethodExecutionProfile iAggregate)
        {
            iAggregate.FinishedCount += iSource.FinishedCount;
            if(iSource.InclusiveDurationMax > iAggregate.InclusiveDurationMax)
            {
                iAggregate.InclusiveDurationMax = iSource.InclusiveDurationMax;
            }
            if(iSource.ExclusiveDurationMax > iAggregate.ExclusiveDurationMax)
            {
                iAggregate.ExclusiveDurationMax = iSource.ExclusiveDurationMax;
            }
            iAggregate.InclusiveDurationTotal += iSource.InclusiveDurationTotal;
            iAggregate.ExclusiveDurationTotal += iSource.ExclusiveDurationTotal;
            // Comparing a DateTime? to null yields false in C#. A source with no FirstEnter
            // therefore never replaces a value that is already set.
            if(!iAggregate.FirstEnter.HasValue || iAggregate.FirstEnter > iSource.FirstEnter)
            {
                iAggregate.FirstEnter = iSource.FirstEnter;
            }
            if(!iAggregate.LastExit.HasValue || iAggregate.LastExit < iSource.LastExit)
            {
                iAggregate.LastExit = iSource.LastExit;
            }
        }

        /// <summary>
        /// Отчет о профилировании заполняет отсортированными сведениями.
        /// </summary>
        /// <param name="iReport">Отчет о профилировании для потока.</param>
        /// <param name="iData">Данные профилирования для потока.</param>
        /// <param name="iMaxCount">Кол-во методов в отчете (отсортированных).</param>
        private static void ThreadMethodProfileReportFill(SThreadExecutionProfileReport iReport, SThreadExecutionProfile iData, int iMaxCount)
        {
            if(iData.Thread != null)
            {
                iReport.ThreadID = iData.Thread.ManagedThreadId;
            }
            iReport.MethodsByCount = new List<SMethodExecutionProfile>(iData.MethodProfiles.Values);
            iReport.MethodsByDurationTotal = new List<SMethodExecutionProfile>(iData.MethodProfiles.Values);
            // Both lists are sorted descending, so after trimming they hold the top iMaxCount
            // entries: by exclusive time in one list and by finished-call count in the other.
            iReport.MethodsByDurationTotal.Sort((iX, iY) => iY.ExclusiveDurationTotal.CompareTo(iX.ExclusiveDurationTotal));
            iReport.MethodsByCount.Sort((iX, iY) => iY.FinishedCount.CompareTo(iX.FinishedCount));
            MethodListTrim(iReport.MethodsByDurationTotal, iMaxCount);
            MethodListTrim(iReport.MethodsByCount, iMaxCount);
        }

        /// <summary>
        /// Удаляет из списка лишние методы.
        /// </summary>
        /// <param name="iList">Список.</param>
        /// <param name="iMaxCount">Макс. кол-во методов.</param>
        private static void MethodListTrim(List<SMethodExecutionProfile> iList, int iMaxCount)
        {
            // With iMaxCount equal to 0, both lists end up empty. A negative iMaxCount makes
            // RemoveRange throw, because the count exceeds the list size.
            if(iList.Count > iMaxCount)
            {
                iList.RemoveRange(iMaxCount, iList.Count - iMaxCount);
            }
            iList.TrimExcess();
        }

        /// <summary>
        /// Возвращает строковое представление стека вызовов.
        /// </summary>
        /// <returns>Строка представления стека.</returns>
        public static string CurrentStackStringViewGet()
        {
            // There is no null check. Calling this before CurrentStackStringViewGetCallbackSet
            // throws NullReferenceException.
            return mclsCurrentStackStringViewGetCallback();
        }

        /// <summary>
        /// Устанавливает метод обработки неперехватываемого исключения.
        /// </summary>
        /// <param name="iCallback">Устанавливаемый метод.</param>
        public static void UnhandledExceptionCallbackSet(UnhandledExceptionCallbackDelegate iCallback)
        {
            mclsUnhandledExceptionCallback = iCallback;
        }

        /// <summary>
        /// Получает метод шедулера.
        /// </summary>
        internal static ExceptionLeafMethodInfoGetDelegate ExceptionLeafMethodInfoGetCallback
        {
            get
            {
                return mclsExceptionLeafMethodInfoGetCallback;
            }
        }

        /// <summary>
        /// Получает сериализатор.
        /// </summary>
        internal static ISerializer Serializer
        {
            get
            {
                return mclsSerializer;
            }
        }

        /// <summary>
        /// Сверяет регистрацию ошибки в службе для данного потока.
        /// </summary>
        /// <param name="iThread">Поток для проверки.</param>
        public static void ExceptionServiceDataCheck(Thread iThread)
        {
            InternalExceptionServiceDataCheck(iThread);
        }

        /// <summary>
        /// Сверяет регистрацию ошибки в службе для текущего потока.
        /// </summary>
        public static void ExceptionServiceDataCheck()
        {
            InternalExceptionServiceDataCheck(Thread.CurrentThread);
        }

        /// <summary>
        /// Возвращает признак инициализированного объекта.
        /// При невозможности получить значение признака, возвращает Null.
        /// </summary>
        /// <param name="iTarget">Объект.</param>
        /// <returns>
        /// Признак проинициализированности объекта,
        /// Null - при невозможности получить значение признака.
        /// </returns>
        public static bool? IsInitializedGet(object iTarget)
        {
            bool? blnRes = null;
            if(iTarget != null)
            {
                if(iTarget is IExceptionHandle)
                {
                    IExceptionHandle objIEH = (IExceptionHandle)iTarget;
                    blnRes = objIEH.IsInitialized;
                }
            }
            return blnRes;
        }

        /// <summary>
        /// Регистрация ошибки в службе для данного потока.
        /// </summary>
        /// <param name="iThread">Поток для проверки.</param>
        private static void InternalExceptionServiceDataCheck(Thread iThread)
        {
            CException clsRes = new CException("Для потока остались ошибки в службе.");
            clsRes.Type = ExceptionTypesEnum.etComposite;
            clsRes.Source = EXCEPTIONSERVICE_SOURCE;
            clsRes.ParameterAdd("Поток", iThread);

            // проверка наличия незакрытых композитных ошибок.
            lock (mdicCompositeExceptions)
            {
                // Composites still open for the thread and messages still queued for it are
                // reported together in one thrown error. Both are removed first, so a second check
                // on the same thread passes.
                if (mdicCompositeExceptions.ContainsKey(iThread))
                {
                    CException clsException = new CException("Существуют незакрытые композитные ошибки.");
                    clsException.Type = ExceptionTypesEnum.etSystem;
                    clsException.Source = EXCEPTIONSERVICE_SOURCE;
                    clsRes.ChildExceptionAdd(clsException);
                    // Добавить в ошибку информацию по непоздавыегшимся процедурам.
                    foreach (CException clsCE in mdicCompositeExceptions[iThread])
                    {
                        try
                        {
                            if (clsCE.MethodInfo != null)
                            {
                                clsException.ParameterAdd("Название процедуры", clsCE.MethodInfo.Method.Name);
                            }
                        }
                        catch
                        {
                        }
                    }
                    // The entry is removed even though the error is thrown only after the message
                    // check. The thread's stack is reset whether or not the caller catches the
                    // error.
                    mdicCompositeExceptions.Remove(iThread);
                }
            }

            // Проверка наличия не обработанных ошибок.
            lock (mdicOnErrorOccurredMessages)
            {
                if (mdicOnErrorOccurredMessages.ContainsKey(iThread))
                {
                    // формируем информацию в ошибке.
                    CException clsException = new CException("В службе остались подписки на событие OnErrorOccurred.");
                    clsException.Type = ExceptionTypesEnum.etSystem;
                    clsException.Source = EXCEPTIONSERVICE_SOURCE;
                    clsRes.ChildExceptionAdd(clsException);
                    foreach (SOnErrorOccurredMessage clsMsg in mdicOnErrorOccurredMessages[iThread])
                    {
                        try
                        {
                            if (clsMsg.TerminatedObject != null)
                            {
                                clsException.ParameterAdd("Объект-источник ошибки",
                                                          clsMsg.TerminatedObject);
                                clsException.ParameterAdd("Ошибка-источник",
                                                          clsMsg.OccurredException);
                            }
                        }
                        catch
                        {
                        }
                    }
                    mdicOnErrorOccurredMessages.Remove(iThread);
                }
                // The check is made while still holding the message lock. The result error always
                // carries the thread as a parameter, but it is thrown only when there are
                // children.
                if (clsRes.ChildExceptions.Count > 0)
                {
                    throw clsRes;
                }
            }
        }

        /// <summary>
        /// Перенос состояния службы с одного потока на другой.
        /// Может быть полезно, если после создания задачи может быть изменен
        /// поток её выполнения, например при использовании 4.0 PartialTrusted.
        /// </summary>
        /// <param name="iFrom">Поток-источник.</param>
        /// <param name="iTo">Поток-получатель.</param>
        public static void ExceptionServiceDataTransfer(Thread iFrom, Thread iTo)
        {
            // проверка наличия незакрытых композитных ошибок.
            lock (mdicCompositeExceptions)
            {
                // A thread with open composites cannot be moved. The error is thrown and nothing
                // is transferred, not even the pending messages.
                if (mdicCompositeExceptions.ContainsKey(iFrom))
                {
                    CException clsException = new CException("Существуют незакрытые композитные ошибки.");
                    clsException.Type = ExceptionTypesEnum.etSystem;
                    clsException.Source = EXCEPTIONSERVICE_SOURCE;
                    // Добавить в ошибку информацию по непоздавыегшимся процедурам.
                    foreach (CException clsCE in mdicCompositeExceptions[iFrom])
                    {
                        try
                        {
                            if (clsCE.MethodInfo != null)
                            {
                                clsException.ParameterAdd("Название процедуры", clsCE.MethodInfo.Method.Name);
                            }
                        }
                        catch
                        {
                        }
                    }
                    throw clsException;
                }
            }

            // Перенос сообщений о необработанных ошибках.
            lock (mdicOnErrorOccurredMessages)
            {
                List<SOnErrorOccurredMessage> colMsgs = null;
                if (mdicOnErrorOccurredMessages.ContainsKey(iFrom))
                {
                    colMsgs = mdicOnErrorOccurredMessages[iFrom];
                    mdicOnErrorOccurredMessages.Remove(iFrom);
                    // When the target thread already has messages, the source's messages are
                    // appended after them.
                    if (mdicOnErrorOccurredMessages.ContainsKey(iTo))
                    {
                        List<SOnErrorOccurredMessage> colMgsTo = mdicOnErrorOccurredMessages[iTo];
                        foreach (SOnErrorOccurredMessage clsMsg in colMsgs)
                        {
                            colMgsTo.Add(clsMsg);
                        }
                    }
                    else
                    {
                        mdicOnErrorOccurredMessages.Add(iTo, colMsgs);
                    }
                }
            }
        }

        /// <summary>
        /// Добавляет композитную ошибку в стек ошибок для
        /// текущего потока.
        /// </summary>
        /// <param name="iException">Композитная ошибка.</param>
        private static void CompositeExceptionStackPush(CException iException)
        {
            lock (mdicCompositeExceptions)
            {
                Thread thrCurrent = Thread.CurrentThread;
                List<CException> stkExceptions;
                if (mdicCompositeExceptions.ContainsKey(thrCurrent))
                {
                    stkExceptions = mdicCompositeExceptions[thrCurrent];
                }
                else
                {
                    stkExceptions = new List<CException>();
                    mdicCompositeExceptions.Add(thrCurrent, stkExceptions);
                }
                stkExceptions.Add(iException);
            }
        }

        /// <summary>
        /// Возвращает данные из вершины стека композитных ошибок для
        /// текущего потока.
        /// </summary>
        /// <returns>Композитная ошибка.</returns>
        private static CException CompositeExceptionStackPeek()
        {
            lock (mdicCompositeExceptions)
            {
                CException clsRes = null;
                Thread thrCurrent = Thread.CurrentThread;
                if (mdicCompositeExceptions.ContainsKey(thrCurrent))
                {
                    List<CException> stkExceptions = mdicCompositeExceptions[thrCurrent];
                    // Lists in the dictionary are never empty, because Pop removes the key when
                    // the last item goes. Indexing Count - 1 is safe whenever the key exists.
                    clsRes = stkExceptions[stkExceptions.Count - 1];
                }
                return clsRes;
            }
        }

        /// <summary>
        /// Извлекает данные из вершины стека композитных ошибок для
        /// текущего потока.
        /// </summary>
        /// <returns>Композитная ошибка.</returns>
        private static CException CompositeExceptionStackPop()
        {
            lock (mdicCompositeExceptions)
            {
                CException clsRes = null;
                Thread thrCurrent = Thread.CurrentThread;
                if (mdicCompositeExceptions.ContainsKey(thrCurrent))
                {
                    List<CException> stkExceptions = mdicCompositeExceptions[thrCurrent];
                    int iStkCount = stkExceptions.Count - 1;
                    clsRes = stkExceptions[iStkCount];
                    stkExceptions.RemoveAt(iStkCount);
                    if (stkExceptions.Count == 0)
                    {
                        // Removing the key when the stack empties is what makes ContainsKey mean
                        // that a composite is open. InternalCompositeExceptionsExist relies on
                        // this.
                        mdicCompositeExceptions.Remove(thrCurrent);
                    }
                }
                return clsRes;
            }
        }

        /// <summary>
        /// Определяет наличие переданной композитной ошибки в
        /// стеке композитных ошибок для текущего потока.
        /// </summary>
        /// <param name="iException">Композитная ошибка.</param>
        /// <returns>Признак наличия композитной ошибки в стеке.</returns>
        private static bool CompositeExceptionExist(CException iException)
        {
            lock (mdicCompositeExceptions)
            {
                bool blnRes = false;
                Thread thrCurrent = Thread.CurrentThread;
                if (mdicCompositeExceptions.ContainsKey(thrCurrent))
                {
                    blnRes = mdicCompositeExceptions[thrCurrent].Contains(iException);
                }
                return blnRes;
            }
        }

        /// <summary>
        /// Определяет наличие композитной ошибки в стеке композитных ошибок для текущего потока.
        /// </summary>
        private static bool InternalCompositeExceptionsExist()
        {
            lock (mdicCompositeExceptions)
            {
                Thread thrCurrent = Thread.CurrentThread;
                return mdicCompositeExceptions.ContainsKey(thrCurrent);
            }
        }

        ///<summary>
        /// Открывает композитную ошибку. Должа использоваться в обработке ошибок
        /// по умолчанию.
        /// В качестве родитетля, для которого запоминается композитна€ ошибка
        /// используется вызывающая процедура.
        ///</summary>
        public static CException CompositeExceptionOpen()
        {
            return InternalCompositeExceptionOpen(EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT);
        }

        /// <summary>
        /// Открывает композитную ошибку. Должа использоваться в обработке ошибок
        /// по умолчанию.
        /// В качестве родитетля, для которого запоминается композитна€ ошибка
        /// используется метод, вызывающий базовую композитную ошибку.
        /// </summary>
        /// <param name="iExceptionMethodStackIndex">Порядковый номер метода
        /// в стеке вызовов для которого формируется ошибка.</param>
        private static CException InternalCompositeExceptionOpen(int iExceptionMethodStackIndex)
        {
            // Each internal layer adds 1 because it sits one frame deeper than the caller that
            // chose the index. For example, CompositeExceptionOpen passes 1, and the lookup here
            // uses 2, which is the method that called the public entry point. That arithmetic only
            // holds while these methods are not inlined.
            int iMethodStackIndex = iExceptionMethodStackIndex + 1;
            CException clsRes = new CException("Композитная ошибка");
            clsRes.Type = ExceptionTypesEnum.etComposite;
            if (mclsCurrentStackMethodInfoGetCallback != null)
            {
                clsRes.MethodInfo = mclsCurrentStackMethodInfoGetCallback(iMethodStackIndex);
            }
            CompositeExceptionStackPush(clsRes);
            return clsRes;
        }

        ///<summary>
        /// Добавляет ошибку в композитную ошибку.
        ///</summary>
        ///<param name="iCompositeException">Композитная ошибка.</param>
        ///<param name="iCompositeElementException">Элемент композитной ошибки.</param>
        public static void CompositeExceptionElementAdd(CException iCompositeException, Exception iCompositeElementException)
        {
            InternalCompositeExceptionElementAdd(iCompositeException, iCompositeElementException);
        }

        /// <summary>
        /// Добавляет ошибку в композитную ошибку.
        /// </summary>
        /// <param name="iCompositeException">Композитная ошибка.</param>
        /// <param name="iCompositeElementException">Элемент композитной ошибки.</param>
        private static void InternalCompositeExceptionElementAdd(CException iCompositeException, Exception iCompositeElementException)
        {
            CompositeExceptionCheck(iCompositeException);
            iCompositeException.ChildExceptionAdd(iCompositeElementException);
        }

        /// <summary>
        /// Добавляет несколько ошибок в композитную ошибку.
        /// </summary>
        /// <param name="iCompositeException">Композитная ошибка.</param>
        /// <param name="iCompositeElementExceptions">Элемент композитной ошибки.</param>
        public static void CompositeExceptionElementsAdd(CException iCompositeException,
            List<Exception> iCompositeElementExceptions)
        {
            CompositeExceptionCheck(iCompositeException);
            foreach (Exception clsEx in iCompositeElementExceptions)
            { 
                iCompositeException.ChildExceptionAdd(clsEx);
            }
        }

        /// <summary>
        /// Проверяет переданную композитную ошибку на то что она последняя.
        /// Корректноси вставки её в стек композитных ошибок.
        /// </summary>
        /// <param name="iCompositeException">Проверяемая композитная ошибка.</param>
        private static void CompositeExceptionCheck(CException iCompositeException)
        {
            // The composite passed in must be the top of the calling thread's stack. This check
            // repairs the stack rather than throwing, and it records the repair as a child error
            // carrying a stack trace.
            CException clsException = CompositeExceptionStackPeek();
            if (clsException != iCompositeException)
            {
                string strExceptionMessage = null;
                if (CompositeExceptionExist(iCompositeException))
                {
                    strExceptionMessage = ERROR_NOLASTCOMPOSITEEXCEPTION;
                    // The composite is deeper in the stack, so the ones above it were never
                    // closed. They are popped and folded into their parents until this composite
                    // is the top again.
                    NoLastCompositeExceptionHandle(clsException, iCompositeException);
                }
                else
                {
                    strExceptionMessage = ERROR_NOEXISTCOMPOSITEEXCEPTION;
                    // The composite is unknown to this thread, for example because it was opened
                    // on another thread. It is pushed here so that the following close pops the
                    // same object.
                    CompositeExceptionStackPush(iCompositeException);
                }
                CException clsNewException = new CException(strExceptionMessage);
                clsNewException.Type = ExceptionTypesEnum.etSystem;
                clsNewException.Source = EXCEPTIONSERVICE_SOURCE;
                // This calls the string-view callback without a null check. It is only reached
                // when the stack is out of order.
                clsNewException.ParameterAdd("StackTrace", mclsCurrentStackStringViewGetCallback());
                iCompositeException.ChildExceptionAdd(clsNewException);
            }
        }

        /// <summary>
        /// Обрабатывает ошибки в случае когда отчеты композитных ошибок
        /// закрыты неправильно (-CompositeErrorClose-).
        /// </summary>
        /// <param name="iLastCompositeException">Последняя композитна тошибка.</param>
        /// <param name="iCompositeException">Композитная ошибка.</param>
        private static void NoLastCompositeExceptionHandle(CException iLastCompositeException, CException iCompositeException)
        {
            CException clsException = iLastCompositeException;
            // The loop stops when the top is the requested composite. Composites above it that
            // have children are attached to the one below them, so no recorded error is lost.
            // Empty ones are dropped.
            while (iCompositeException != clsException)
            {
                CompositeExceptionStackPop();
                CException clsParentCE = CompositeExceptionStackPeek();
                if (clsException.ChildExceptions.Count > 0)
                {
                    clsParentCE.ChildExceptionAdd(clsException);
                }
                clsException = clsParentCE;
            }
        }

        /// <summary>
        /// Закрывает композитную ошибку.
        /// </summary>
        /// <param name="ioCompositeException">Композитная ошибка.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] // This is a temporary fix because
        //   the inliner is putting the StackTrace demand inline
        public static void CompositeExceptionClose(ref CException ioCompositeException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            CompositeExceptionCheck(ioCompositeException);
            InternalCompositeExceptionClose(ref ioCompositeException, iMethodStackIndex);
        }

        /// <summary>
        /// Закрывает композитную ошибку.
        /// Использует методный стек вызовов, указанный в iExceptionMethodStackIndex.
        /// </summary>
        /// <param name="ioCompositeException">Композитная ошибка.</param>
        /// <param name="iExceptionMethodStackIndex">Порядковый номер метода
        /// в стеке вызовов для которого формируется ошибка.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] // This is a temporary fix because
        //   the inliner is putting the StackTrace demand inline
        private static void InternalCompositeExceptionClose(ref CException ioCompositeException,
            int iExceptionMethodStackIndex)
        {
            // The close always pops the top of the thread's stack, whichever object that is. That
            // is why CompositeExceptionClose runs CompositeExceptionCheck first, to bring the
            // passed composite to the top.
            int iMethodStackIndex = iExceptionMethodStackIndex + 1;
            CException clsException = ioCompositeException;
            // The caller's variable is cleared before any throw. After this call the reference no
            // longer points at the closed composite, and it cannot be closed twice.
            ioCompositeException = null;
            CompositeExceptionStackPop();
            // A composite that collected no children closes silently. Only a non-empty one is
            // thrown, with its source set to the frame that closes it.
            if (clsException.ChildExceptions.Count != 0)
            {
                if (mclsCurrentStackMethodInfoGetCallback != null)
                {
                    clsException.MethodInfo = mclsCurrentStackMethodInfoGetCallback(iMethodStackIndex);
                    clsException.Source = SourceGet(clsException.MethodInfo);
                }
                throw clsException;
            }
        }

        /// <summary>
        /// Создает ошибку в методе по умолчанию.
        /// Использует методный стек вызовов, указанный в iExceptionMethodStackIndex.
        /// </summary>
        /// <param name="iObject">Вызывающий объект.</param>
        /// <param name="iChildException">Ошибка для добавления.</param>
        /// <param name="iExceptionMethodStackIndex">Порядковый номер метода
        /// в стеке вызовов для которого формируется ошибка.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static CException InternalMethodExceptionCreate(object iObject, Exception iChildException, int iExceptionMethodStackIndex)
        {
            // Index arithmetic example: MethodExceptionCreate passes 1, this method makes it 2,
            // and MethodExceptionBuild makes it 3. Each step is one real frame, which is why the
            // NoInlining attributes must stay.
            int iMethodStackIndex = iExceptionMethodStackIndex + 1;
            CException clsRes = MethodExceptionBuild(iObject, iMethodStackIndex);
            clsRes.ChildExceptionAdd(iChildException);
            return clsRes;
        }

        /// <summary>
        /// Определяет источник ошибки по методу.
        /// </summary>
        /// <param name="iMethodInfo">Информация о методе.</param>
        /// <returns>Строковое представление источника.</returns>
        private static string SourceGet(MethodBase iMethodInfo)
        {
            string strRes = null;
            if(iMethodInfo != null)
            {
                SMethodInfo sMethodInfo = new SMethodInfo();
                sMethodInfo.Method = iMethodInfo;
                // ReflectedType can be null on some platforms, so the declaring type is used
                // instead.
                if (iMethodInfo.ReflectedType != null)
                {
                    sMethodInfo.ReflectedType = iMethodInfo.ReflectedType;
                }
                else
                {
                    sMethodInfo.ReflectedType = iMethodInfo.DeclaringType;
                }
                strRes = SourceGet(sMethodInfo);
            }
            return strRes;
        }

        /// <summary>
        /// Определяет источник ошибки по методу.
        /// </summary>
        /// <param name="iMethodInfo">Информация о методе.</param>
        /// <returns>Строковое представление источника.</returns>
        private static string SourceGet(SMethodInfo iMethodInfo)
        {
            string strRes = null;
            if(iMethodInfo != null)
            {
                // Without a type, the source is the method text alone, with no leading dot.
                if(iMethodInfo.ReflectedType != null)
                {
                    strRes = TypeNameGet(iMethodInfo.ReflectedType);
                }
                if(strRes != null)
                {
                    strRes += ".";
                }
                strRes += MethodNameGet(iMethodInfo);
            }
            return strRes;
        }

        /// <summary>
        /// Создает ошибку в методе по умолчанию.
        /// Использует методный стек вызовов, указанный в iExceptionMethodStackIndex.
        /// </summary>
        /// <param name="iObject">Вызывающий объект.</param>
        /// <param name="iExceptionMethodStackIndex">Порядковый номер метода
        /// в стеке вызовов для которого формируется ошибка.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] // This is a temporary fix because
        //   the inliner is putting the StackTrace demand inline
        private static CException MethodExceptionBuild(
            object iObject, int iExceptionMethodStackIndex)
        {
            // The frame located here names the source of the error. With a null stack callback,
            // the message reads "Ошибка в методе " followed by nothing, and Source stays null.
            int iMethodStackIndex = iExceptionMethodStackIndex + 1;
            string strSource = null;
            SMethodInfo sMethodInfo = null;
            if (mclsCurrentStackMethodInfoGetCallback != null)
            {
                sMethodInfo = mclsCurrentStackMethodInfoGetCallback(iMethodStackIndex);
                strSource = SourceGet(sMethodInfo);
            }
            CException clsException = new CException("Ошибка в методе " + strSource);
            clsException.Type = ExceptionTypesEnum.etSystem;
            clsException.MethodInfo = sMethodInfo;
            clsException.Source = strSource;
            if (iObject != null)
            {
                ClassFieldsToExceptionAdd(iObject, clsException);
            }
            return clsException;
        }

        /// <summary>
        /// Возвращает название типа, включая его параметры типа.
        /// </summary>
        /// <param name="iType">Тип.</param>
        /// <returns>Название типа.</returns>
        public static string TypeNameGet(Type iType)
        {
            string strRes = null;
            // Generic types are written as "Definition<Arg1, Arg2>". For example, List<int> gives
            // "System.Collections.Generic.List`1<System.Int32>". The arity suffix stays because
            // FullName is used.
            if (iType.IsGenericType)
            {
                StringBuilder strBldr = new StringBuilder();
                Type genericType = iType.GetGenericTypeDefinition();
                foreach (Type genericArg in iType.GetGenericArguments())
                {
                    if (strBldr.Length > 0)
                    {
                        strBldr.Append(", ");
                    }
                    string strTypeName = TypeNameGet(genericArg);
                    strBldr.Append(strTypeName);
                }
                strRes = genericType.FullName + "<" + strBldr.ToString() + ">";
            } else {
                strRes = iType.FullName;
            }
            return strRes;
        }

        /// <summary>
        /// Возвращает название метода, включая его параметры.
        /// </summary>
        /// <param name="iMethodInfo">Информация о методе.</param>
        /// <returns>Название метода.</returns>
        public static string MethodNameGet(SMethodInfo iMethodInfo)
        {
            string strRes = null;
            if (iMethodInfo.Method.IsGenericMethod)
            {
                StringBuilder strBldr = new StringBuilder();
                foreach (Type genericArg in iMethodInfo.Method.GetGenericArguments())
                {
                    if (strBldr.Length > 0)
                    {
                        strBldr.Append(", ");
                    }
                    string strTypeName = TypeNameGet(genericArg);
                    strBldr.Append(strTypeName);
                }
                strRes = iMethodInfo.Method.Name + "<" + strBldr.ToString() + ">";
            } else {
                strRes = iMethodInfo.Method.Name;
            }
            ParameterInfo[] aprmInfo = iMethodInfo.Method.GetParameters();
            if (aprmInfo.Length == 0)
            {
                strRes += "()";
            } else {
                StringBuilder strBldr = new StringBuilder();
                foreach (ParameterInfo prmInfo in aprmInfo)
                {
                    if (strBldr.Length > 0)
                    {
                        strBldr.Append(", ");
                    }
                    string strTypeName = TypeNameGet(prmInfo.ParameterType);
                    // Out parameters are also by-ref, so they are tested first. Optional
                    // parameters are wrapped in brackets, for example "Foo(System.Int32, [ref
                    // System.String])".
                    if (prmInfo.IsOut)
                    {
                        strTypeName = "out " + strTypeName;
                    }
                    else if (prmInfo.ParameterType.IsByRef)
                    {
                        strTypeName = "ref " + strTypeName;
                    }
                    if (prmInfo.IsOptional)
                    {
                        strTypeName = "[" + strTypeName + "]";
                    }
                    strBldr.Append(strTypeName);
                }
                strRes = strRes + "(" + strBldr.ToString() + ")";
            }
            return strRes;
        }

        /// <summary>
        /// Создает ошибку в методе по умолчанию.
        /// </summary>
        /// <param name="iObject">Вызывающий объект.</param>
        /// <param name="iChildExceptions">Ошибки для добавления.</param>
        /// <param name="iExceptionMethodStackIndex">Порядковый номер метода
        /// в стеке вызовов для которого формируется ошибка.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] // This is a temporary fix because
        //   the inliner is putting the StackTrace demand inline
        private static CException InternalMethodExceptionCreate(object iObject,
            List<CException> iChildExceptions, int iExceptionMethodStackIndex)
        {
            int iMethodStackIndex = iExceptionMethodStackIndex + 1;
            CException clsRes = MethodExceptionBuild(iObject, iMethodStackIndex);
            clsRes.ChildExceptionsAdd(iChildExceptions);
            return clsRes;
        }

        /// <summary>
        /// Формирует ошибка, относящуюся к пользовательской по умолчанию.
        /// </summary>
        /// <param name="iDescription">Описание причины ошибки.</param>
        /// <returns>Пользовательская ошибка.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)] // This is a temporary fix because
        //   the inliner is putting the StackTrace demand inline
        public static CException UserExceptionCreate(string iDescription)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            CException clsRes = new CException(iDescription);
            clsRes.Type = ExceptionTypesEnum.etUser;
            if (mclsCurrentStackMethodInfoGetCallback != null)
            {
                clsRes.MethodInfo = mclsCurrentStackMethodInfoGetCallback(iMethodStackIndex);
                clsRes.Source = SourceGet(clsRes.MethodInfo);
            }
            return clsRes;
        }

        /// <summary>
        /// Выбрасывает пользовательскую ошибку.
        /// </summary>
        /// <param name="iDescription">Описание причины ошибки.</param>
        /// <param name="iParameterName">Название параметра описывающего ошибку.</param>
        /// <param name="iParameterValue">Значение параметра описывающего ошибку.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] // This is a temporary fix because
        //   the inliner is putting the StackTrace demand inline
        public static void UserExceptionThrow(string iDescription, string iParameterName, object iParameterValue)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            CException clsException = new CException(iDescription);
            clsException.Type = ExceptionTypesEnum.etUser;
            if (mclsCurrentStackMethodInfoGetCallback != null)
            {
                clsException.MethodInfo = mclsCurrentStackMethodInfoGetCallback(iMethodStackIndex);
                clsException.Source = SourceGet(clsException.MethodInfo);
            }
            clsException.ParameterAdd(iParameterName, iParameterValue);
            throw clsException;
        }

        /// <summary>
        /// Выбрасывает пользовательскую ошибку.
        /// </summary>
        /// <param name="iDescription">Описание причины ошибки.</param>
        /// <param name="iParameterName1">Название параметра №1 описывающего ошибку.</param>
        /// <param name="iParameterValue1">Значение параметра №1 описывающего ошибку.</param>
        /// <param name="iParameterName2">Название параметра №2 описывающего ошибку.</param>
        /// <param name="iParameterValue2">Значение параметра №2 описывающего ошибку.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] // This is a temporary fix because
        //   the inliner is putting the StackTrace demand inline
        public static void UserExceptionThrow(string iDescription,
            string iParameterName1, object iParameterValue1, string iParameterName2, object iParameterValue2)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            CException clsException = new CException(iDescription);
            clsException.Type = ExceptionTypesEnum.etUser;
            if (mclsCurrentStackMethodInfoGetCallback != null)
            {
                clsException.MethodInfo = mclsCurrentStackMethodInfoGetCallback(iMethodStackIndex);
                clsException.Source = SourceGet(clsException.MethodInfo);
            }
            clsException.ParameterAdd(iParameterName1, iParameterValue1);
            clsException.ParameterAdd(iParameterName2, iParameterValue2);
            throw clsException;
        }

        /// <summary>
        /// Выбрасывает пользовательскую ошибку.
        /// </summary>
        /// <param name="iDescription">Описание причины ошибки.</param>
        /// <param name="iParameters">Параметры, описывающие ошибку.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] // This is a temporary fix because
        //   the inliner is putting the StackTrace demand inline
        public static void UserExceptionThrow(string iDescription, params SExceptionParameter[] iParameters)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            CException clsException = new CException(iDescription);
            clsException.Type = ExceptionTypesEnum.etUser;
            if (mclsCurrentStackMethodInfoGetCallback != null)
            {
                clsException.MethodInfo = mclsCurrentStackMethodInfoGetCallback(iMethodStackIndex);
                clsException.Source = SourceGet(clsException.MethodInfo);
            }
            // A null params array from an explicit null throws here. The system overload below
            // guards against that case.
            foreach (SExceptionParameter uprmCurrent in iParameters)
            {
                clsException.ParameterAdd(uprmCurrent.Name, uprmCurrent.Value);
            }
            throw clsException;
        }

        /// <summary>
        /// Формирует ошибка, относящуюся к системной по умолчанию.
        /// </summary>
        /// <param name="iDescription">Описание причины ошибки.</param>
        /// <returns>Системная ошибка.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)] // This is a temporary fix because
        //   the inliner is putting the StackTrace demand inline
        public static CException SystemExceptionCreate(string iDescription)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            CException clsRes = new CException(iDescription);
            clsRes.Type = ExceptionTypesEnum.etSystem;
            if (mclsCurrentStackMethodInfoGetCallback != null)
            {
                clsRes.MethodInfo = mclsCurrentStackMethodInfoGetCallback(iMethodStackIndex);
                clsRes.Source = SourceGet(clsRes.MethodInfo);
            }
            return clsRes;
        }

        /// <summary>
        /// Выбрасывает системную ошибку.
        /// </summary>
        /// <param name="iDescription">Описание причины ошибки.</param>
        /// <param name="iParameterName">Название параметра описывающего ошибку.</param>
        /// <param name="iParameterValue">Значение параметра описывающего ошибку.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] // This is a temporary fix because
        //   the inliner is putting the StackTrace demand inline
        public static void SystemExceptionThrow(string iDescription, string iParameterName, object iParameterValue)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            CException clsException = new CException(iDescription);
            clsException.Type = ExceptionTypesEnum.etSystem;
            if (mclsCurrentStackMethodInfoGetCallback != null)
            {
                clsException.MethodInfo = mclsCurrentStackMethodInfoGetCallback(iMethodStackIndex);
                clsException.Source = SourceGet(clsException.MethodInfo);
            }
            clsException.ParameterAdd(iParameterName, iParameterValue);
            throw clsException;
        }

        /// <summary>
        /// Выбрасывает системную ошибку.
        /// </summary>
        /// <param name="iDescription">Описание причины ошибки.</param>
        /// <param name="iParameterName1">Название параметра №1 описывающего ошибку.</param>
        /// <param name="iParameterValue1">Значение параметра №1 описывающего ошибку.</param>
        /// <param name="iParameterName2">Название параметра №2 описывающего ошибку.</param>
        /// <param name="iParameterValue2">Значение параметра №2 описывающего ошибку.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] // This is a temporary fix because
        //   the inliner is putting the StackTrace demand inline
        public static void SystemExceptionThrow(string iDescription,
            string iParameterName1, object iParameterValue1, string iParameterName2, object iParameterValue2)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            CException clsException = new CException(iDescription);
            clsException.Type = ExceptionTypesEnum.etSystem;
            if (mclsCurrentStackMethodInfoGetCallback != null)
            {
                clsException.MethodInfo = mclsCurrentStackMethodInfoGetCallback(iMethodStackIndex);
                clsException.Source = SourceGet(clsException.MethodInfo);
            }
            clsException.ParameterAdd(iParameterName1, iParameterValue1);
            clsException.ParameterAdd(iParameterName2, iParameterValue2);
            throw clsException;
        }

        /// <summary>
        /// Выбрасывает системную ошибку.
        /// </summary>
        /// <param name="iDescription">Описание причины ошибки.</param>
        /// <param name="iParameters">Параметры, описывающие ошибку.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] // This is a temporary fix because
        //   the inliner is putting the StackTrace demand inline
        public static void SystemExceptionThrow(string iDescription, params SExceptionParameter[] iParameters)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            CException clsException = new CException(iDescription);
            clsException.Type = ExceptionTypesEnum.etSystem;
            if (mclsCurrentStackMethodInfoGetCallback != null)
            {
                clsException.MethodInfo = mclsCurrentStackMethodInfoGetCallback(iMethodStackIndex);
                clsException.Source = SourceGet(clsException.MethodInfo);
            }
            // Parameters are added after the method info, so their order in the error follows the
            // argument order.
            if (iParameters != null)
            {
                foreach (SExceptionParameter uprmCurrent in iParameters)
                {
                    clsException.ParameterAdd(uprmCurrent.Name, uprmCurrent.Value);
                }
            }
            throw clsException;
        }

        /// <summary>
        /// Формирует ошибка, описывающую некорректное добавление блоков в композитную ошибку.
        /// </summary>
        /// <param name="iException">Исходная ошибка.</param>
        /// <returns>Системная ошибка.</returns>
        public static CException InvalidCompositeHandleExceptionCreate(Exception iException)
        {
            return InternalInvalidCompositeHandleExceptionCreate(iException);
        }

        /// <summary>
        /// Формирует ошибка, описывающую некорректное добавление блоков в композитную ошибку.
        /// </summary>
        /// <param name="iException">Исходная ошибка.</param>
        /// <returns>Системная ошибка.</returns>
        private static CException InternalInvalidCompositeHandleExceptionCreate(Exception iException)
        {
            CException clsResult = new CException(ERROR_INVALIDCOMPOSITEHANDLEEXCEPTION);
            clsResult.Type = ExceptionTypesEnum.etSystem;
            clsResult.Source = EXCEPTIONSERVICE_SOURCE;
            clsResult.ChildExceptionAdd(iException);
            return clsResult;
        }

        /// <summary>
        /// Формирует ошибка, описывающую неперехваченную ошибку при
        /// отсутствии методов её обработки.
        /// </summary>
        /// <param name="iException">Исходная ошибка.</param>
        /// <returns>Системная ошибка.</returns>
        private static CException NoOnErrorOccurredHandlerExceptionCreate(Exception iException)
        {
            CException clsResult = new CException("На событие OnErrorOccurred никто не подписан и интерфейс IExceptionHandleMethod не реализован.");
            clsResult.Type = ExceptionTypesEnum.etSystem;
            clsResult.Source = EXCEPTIONSERVICE_SOURCE;
            clsResult.ChildExceptionAdd(iException);
            return clsResult;
        }

        /// <summary>
        /// Формирует в генерирует ошибка, описывающую попытку удаления объекта без
        /// освобождения всех ресурсов.
        /// </summary>
        /// <param name="iObject">Неудаленный объект.</param>
        /// <param name="iExceptionMethodStackIndex">Порядковый номер метода
        /// в стеке вызовов для которого формируется ошибка.</param>
        /// <returns>Системная ошибка.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)] // This is a temporary fix because
        //   the inliner is putting the StackTrace demand inline
        private static CException NotDisposedObjectExceptionCreate(IExceptionHandle iObject, int iExceptionMethodStackIndex)
        {
            int iMethodStackIndex = iExceptionMethodStackIndex + 1;
            string strFullTypeName = iObject.GetType().FullName;
            CException clsResult = new CException(ERROR_NOTDISPOSEDOBJECTEXCEPTION);
            clsResult.Type = ExceptionTypesEnum.etSystem;
            // On Windows Store runtimes the stack lookup is skipped. The source then falls back to
            // "~TypeName()".
            if (!CExtensions.IsWindowsStore(menmRuntimeType) && mclsCurrentStackMethodInfoGetCallback != null)
            {
                clsResult.MethodInfo = mclsCurrentStackMethodInfoGetCallback(iMethodStackIndex);
            }
            if (clsResult.MethodInfo == null)
            {
                clsResult.Source = "~" + strFullTypeName + "()";
            }
            else
            {
                clsResult.Source = SourceGet(clsResult.MethodInfo);
            }
            clsResult.ParameterAdd("Не выгруженный объект", iObject);
            clsResult.ParameterAdd("Название класса", strFullTypeName);
            if (clsResult.MethodInfo != null)
            {
                // The declaring class is reported only when it differs from the object's type,
                // which shows that the finalizer frame belongs to a base class.
                string strDeclaringClassName = clsResult.MethodInfo.Method.DeclaringType.FullName;
                if (strFullTypeName != strDeclaringClassName)
                {
                    clsResult.ParameterAdd("Название декларирующего класса", strDeclaringClassName);
                }
            }
            ClassFieldsToExceptionAdd(iObject, clsResult);
            return clsResult;
        }

        /// <summary>
        /// Добавляет ошибку в цепочку ошибок,
        /// которые не имеют обработчика.
        /// </summary>
        /// <param name="iException">Ошибка для добавления.</param>
        public static void UnboundExceptionAdd(CException iException)
        {
            InternalUnboundExceptionAdd(iException);
        }

        /// <summary>
        /// Добавляет ошибку в цепочку ошибок,
        /// которые не имеют обработчика.
        /// </summary>
        /// <param name="iException">Ошибка для добавления.</param>
        private static void InternalUnboundExceptionAdd(CException iException)
        {
            // With no handler registered, the leaf messages are joined with "; " into a plain
            // Exception that is thrown. The full tree text is kept in Data under a key that
            // includes UNHANDLED_EXCEPTION_PARAMETER_ID. If ToString itself fails, that failure's
            // message is stored instead.
            if (mclsUnhandledExceptionCallback == null)
            {
                List<CException> colErrors = iException.LeafExceptionsGet();
                string strMessage = String.Empty;
                foreach (CException clsErrorCurrent in colErrors)
                {
                    if (strMessage.Length > 0)
                    {
                        strMessage += "; ";
                    }
                    strMessage += clsErrorCurrent.Message;
                }
                // The plain Exception is used so that a report of the error can reach a host with
                // no handler installed.
                Exception clsNewException = new Exception(strMessage);
                // This property is used to store keyword-value pairs.
                string bufData = null;
                try
                {
                    bufData = iException.ToString();
                    clsNewException.Data.Add("Исходная ошибка " + UNHANDLED_EXCEPTION_PARAMETER_ID, bufData);
                }
                catch (Exception exc)
                {
                    clsNewException.Data.Add("Ошибка при получении строкового представления исходной ошибки", exc.Message);
                }
                throw clsNewException;
            }
            mclsUnhandledExceptionCallback(iException);
        }

        /// <summary>
        /// Выполняет особую обработку для метода уничтожения ресурсов объекта.
        /// </summary>
        /// <param name="iObject">Объект-владелец метода.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] // This is a temporary fix because
        //   the inliner is putting the StackTrace demand inline
        public static void DestructorProcess(IExceptionHandle iObject)
        {
            if (iObject != null)
            {
                // A finalizer on an object whose IsInitialized is still true means Dispose was
                // never called. The error is built and reported even though the unmanaged release
                // is still attempted.
                if (iObject.IsInitialized)
                {
                    // A hard-coded 1 is used so the stack lookup lands on the finalizer that
                    // called this method.
                    int iMethodStackIndex = 1;
                    CException clsDisposeException = NotDisposedObjectExceptionCreate(iObject,
                        iMethodStackIndex);
                    try
                    {
                        if (iObject is IUnmanagedResourceFreeMethod)
                        {
                            ((IUnmanagedResourceFreeMethod)iObject).UnmanagedResourceFree();
                        }
                    }
                    catch (Exception exc)
                    {
                        clsDisposeException.ChildExceptionAdd(exc);
                    }
                    // Добавляем ошибку если в деструкторе не выполнилась выгрузка данных.
                    InternalUnboundExceptionAdd(clsDisposeException);
                }
            }
        }

        /// <summary>
        /// Выполняет выгрузку ресурсов и очистку в методе Dispose.
        /// </summary>
        /// <param name="iObject">Объект-владелец метода.</param>
        /// <param name="iBaseDispose">Процедура выполнения базового Dispose.</param>
        public static void DisposeProcess(IExceptionHandle iObject, BaseDisposeDelegate iBaseDispose)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            CException clsException = null;
            // The enter and exit profiling calls bracket the whole disposal. The exit runs before
            // the message cleanup below, so the cleanup is not counted in this method's time.
            DebugProcess(iMethodStackIndex, true);
            try
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    // The weak-reference registry is used only while a debugger is attached.
                    // Constructors add the object and Dispose removes it, so live entries are
                    // objects that were constructed but not yet disposed.
                    ReferencesCheck(mlstReferences, iObject, true);
                }
                // Suppressing finalization here means DestructorProcess never runs for an object
                // that went through Dispose.
                GC.SuppressFinalize(iObject);
            }
            catch (Exception suppresExc)
            {
                if (clsException == null)
                {
                    clsException = InternalCompositeExceptionOpen(iMethodStackIndex);
                }
                InternalCompositeExceptionElementAdd(clsException, suppresExc);
            }
            // Выгружаем неуправляемые ресурсы
            try
            {
                // The release order is unmanaged resources first, then child objects, then the
                // base Dispose. Each step runs even if an earlier one failed, and every failure
                // goes into one composite.
                if (iObject is IUnmanagedResourceFreeMethod)
                {
                    ((IUnmanagedResourceFreeMethod)iObject).UnmanagedResourceFree();
                }
            }
            catch (Exception unmanagedExc)
            {
                if (clsException == null)
                {
                    clsException = InternalCompositeExceptionOpen(iMethodStackIndex);
                }
                InternalCompositeExceptionElementAdd(clsException, unmanagedExc);
            }
            // Выгружаем дочерние объекты
            try
            {
                if (iObject is IChildObjectsDisposeMethod)
                {
                    ((IChildObjectsDisposeMethod)iObject).ChildObjectsDispose();
                }
            }
            catch (Exception childExc)
            {
                if (clsException == null)
                {
                    clsException = InternalCompositeExceptionOpen(iMethodStackIndex);
                }
                InternalCompositeExceptionElementAdd(clsException, childExc);
            }
            // Выпоняем базовый метод удаления
            try
            {
                if (iBaseDispose != null)
                {
                    iBaseDispose();
                }
            }
            catch (Exception baseExc)
            {
                if (clsException == null)
                {
                    clsException = InternalCompositeExceptionOpen(iMethodStackIndex);
                }
                InternalCompositeExceptionElementAdd(clsException, baseExc);
            }
            // The flag is cleared even when a step failed. After this, public methods on the
            // object throw the not-initialized error, and DestructorProcess no longer reports it.
            iObject.IsInitialized = false;
            DebugProcess(iMethodStackIndex, false);
            lock (mdicOnErrorOccurredMessages)
            {
                try
                {
                    Thread thrCurrent = Thread.CurrentThread;
                    List<SOnErrorOccurredMessage> colObjectMessage = null;
                    if (mdicOnErrorOccurredMessages.ContainsKey(thrCurrent))
                    {
                        colObjectMessage = mdicOnErrorOccurredMessages[thrCurrent];
                    }
                    if (colObjectMessage != null)
                    {
                        SOnErrorOccurredMessage[] collMessages = new SOnErrorOccurredMessage[colObjectMessage.Count];
                        colObjectMessage.CopyTo(collMessages);
                        foreach (SOnErrorOccurredMessage clsMessage in collMessages)
                        {
                            // Once IsInitialized is false, pending OnErrorOccurred messages raised
                            // by that object are dropped, including this object's own. The list is
                            // copied first so items can be removed while looping.
                            if (clsMessage.TerminatedObject.IsInitialized == false)
                            {
                                colObjectMessage.Remove(clsMessage);
                            }
                        }
                        if (colObjectMessage.Count == 0)
                        {
                            mdicOnErrorOccurredMessages.Remove(thrCurrent);
                        }
                    }
                }
                catch (Exception exc)
                {
                    if (clsException == null)
                    {
                        clsException = InternalCompositeExceptionOpen(iMethodStackIndex);
                    }
                    InternalCompositeExceptionElementAdd(clsException, exc);
                }
            }
            if (clsException != null)
            {
                // The index 0 makes the close resolve to this method's own caller frame, because
                // the close adds 1 itself. The composite is opened lazily on the first failure, so
                // a clean dispose never touches the composite stack.
                InternalCompositeExceptionClose(ref clsException, 0);
            }
        }

        /// <summary>
        /// Выполняет обработку ошибок перед выполнением тела процедуры (метода, конструктора...).
        /// </summary>
        /// <param name="iMethodErrorHandleType">Вид метода описывающего процедуру.</param>
        /// <param name="iObject">Вызывающий объект.</param>
        /// <param name="ioCompositeException">Композитная ошибка.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] // This is a temporary fix because
        //   the inliner is putting the StackTrace demand inline
        public static void BeforeBodyProcess(MethodErrorHandleTypesEnum iMethodErrorHandleType,
            IExceptionHandle iObject, ref CException ioCompositeException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalBeforeBodyProcess(iMethodErrorHandleType, iObject, iObject, null, null,
                                      ref ioCompositeException, iMethodStackIndex);
        }

        /// <summary>
        /// Выполняет обработку ошибок перед выполнением тела процедуры (метода, конструктора...).
        /// </summary>
        /// <param name="iMethodErrorHandleType">Вид метода описывающего процедуру.</param>
        /// <param name="iObject">Вызывающий объект.</param>
        /// <param name="iCallingMethodDeclaringType">Поле описывающее класс -
        /// источник метода обработки ошибок.</param>
        /// <param name="iCallingMethodID">ИД метода обработки ошибок.</param>
        /// <param name="ioCompositeException">Композитная ошибка.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] // This is a temporary fix because
        //   the inliner is putting the StackTrace demand inline
        public static void BeforeBodyProcess(MethodErrorHandleTypesEnum iMethodErrorHandleType,
            IExceptionHandle iObject, Type iCallingMethodDeclaringType, string iCallingMethodID,
            ref CException ioCompositeException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalBeforeBodyProcess(iMethodErrorHandleType, iObject, iObject, iCallingMethodDeclaringType,
                                      iCallingMethodID, ref ioCompositeException, iMethodStackIndex);
        }

         ///<summary>
         ///Выполняет обработку ошибок перед выполнением тела процедуры (метода, конструктора...).
         ///</summary>
         ///<param name="iMethodErrorHandleType">Вид метода описывающего процедуру.</param>
         ///<param name="iObject">Вызывающий объект.</param>
         ///<param name="ioCompositeException">Композитная ошибка.</param>
         [MethodImpl(MethodImplOptions.NoInlining)] // This is a temporary fix because
         //   the inliner is putting the StackTrace demand inline
        public static void BeforeBodyProcess(MethodErrorHandleTypesEnum iMethodErrorHandleType,
            IExceptionHandleMethod iObject, ref CException ioCompositeException)
         {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalBeforeBodyProcess(iMethodErrorHandleType, iObject, null, null, null,
                ref ioCompositeException, iMethodStackIndex);
        }

        ///<summary>
        ///Выполняет обработку ошибок перед выполнением тела процедуры (метода, конструктора...).
        ///</summary>
        ///<param name="iMethodErrorHandleType">Вид метода описывающего процедуру.</param>
        ///<param name="iObject">Вызывающий объект.</param>
        /// <param name="iCallingMethodDeclaringType">Поле описывающее класс -
        /// источник метода обработки ошибок.</param>
        /// <param name="iCallingMethodID">ИД метода обработки ошибок.</param>
        ///<param name="ioCompositeException">Композитная ошибка.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] // This is a temporary fix because
        //   the inliner is putting the StackTrace demand inline
        public static void BeforeBodyProcess(MethodErrorHandleTypesEnum iMethodErrorHandleType,
            IExceptionHandleMethod iObject, Type iCallingMethodDeclaringType, string iCallingMethodID,
            ref CException ioCompositeException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalBeforeBodyProcess(iMethodErrorHandleType, iObject, null, iCallingMethodDeclaringType,
                                      iCallingMethodID, ref ioCompositeException, iMethodStackIndex);
        }

        /// <summary>
        /// Осуществляет контроль ссылок на объекты.
        /// </summary>
        /// <param name="iReferences">Список ссылок.</param>
        /// <param name="iTarget">Искомый объект.</param>
        /// <param name="iRemove">Флаг удаления ссылки.</param>
        private static void ReferencesCheck(List<SWeakReference> iReferences, object iTarget, bool iRemove)
        {
            bool blnTargetFound;
            lock (iReferences)
            {
                blnTargetFound = false;
                // Entries whose target was collected are pruned on every call, so the list does
                // not grow with dead references.
                iReferences.RemoveAll(iCheckedReference =>
                {
                    bool blnRes = false;
                    if (!iCheckedReference.Reference.IsAlive)
                    {
                        blnRes = true;
                    }
                    else
                    {
                        if (iCheckedReference.Reference.Target == iTarget)
                        {
                            blnTargetFound = true;
                            if (iRemove)
                            {
                                blnRes = true;
                            }
                        }
                    }
                    return blnRes;
                });
                // A registration adds the target only once. A removal that finds no entry does
                // nothing.
                if (!iRemove && !blnTargetFound)
                {
                    SWeakReference clsWeackReference = new SWeakReference(iTarget);
                    iReferences.Add(clsWeackReference);
                }
            }
        }

        /// <summary>
        /// Выполняет обработку ошибок перед выполнением тела процедуры (метода, конструктора...).
        /// </summary>
        /// <param name="iMethodErrorHandleType">Вид метода описывающего процедуру.</param>
        /// <param name="iCallingInstance">Объект для которого вызван метод==некст объект== он будет иметь плюс один в стеке вызовов.</param>
        /// <param name="iCallerExceptionHandle">Вызывающий объект.</param>
        /// <param name="iCallingMethodDeclaringType">Поле описывающее класс -
        /// источник метода обработки ошибок.</param>
        /// <param name="iCallingMethodID">ИД метода обработки ошибок.</param>
        /// <param name="ioCompositeException">Композитная ошибка.</param>
        /// <param name="iExceptionMethodStackIndex">Порядковый номер метода
        /// в стеке вызовов для которого формируется ошибка.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] // This is a temporary fix because
        //   the inliner is putting the StackTrace demand inline
        private static void InternalBeforeBodyProcess(MethodErrorHandleTypesEnum iMethodErrorHandleType,
            object iCallingInstance, IExceptionHandle iCallerExceptionHandle, Type iCallingMethodDeclaringType, string iCallingMethodID,
            ref CException ioCompositeException, int iExceptionMethodStackIndex)
        {
            // Before-body and after-body processing must be called in pairs. The append callback
            // here is matched by the remove callback in the finally blocks of
            // InternalAfterBodyProcess and InternalAfterFinalizerProcess. A missing after-call
            // leaves the external call stack one item too deep.
            int iMethodStackIndex = iExceptionMethodStackIndex + 1;
            if (mclsCallStackItemAppendCallback != null)
            {
                mclsCallStackItemAppendCallback(iCallingInstance, iCallingMethodDeclaringType, iCallingMethodID);
            }
            // The enter timestamp pushed here is popped by DebugProcess(..., false) in the
            // after-body methods. Unmatched calls shift every later duration onto the wrong
            // method.
            DebugProcess(iMethodStackIndex, true);
            switch (iMethodErrorHandleType)
            {
                // в конструкторе устанвливаем признак инициализации
                case MethodErrorHandleTypesEnum.Constructor:
                    {
                        // Constructors mark the object as initialized before the body runs. A
                        // constructor body that fails is then disposed in the after-body step
                        // while the flag is still true.
                        if (iCallerExceptionHandle != null)
                        {
                            iCallerExceptionHandle.IsInitialized = true;
                            if (Debugger.IsAttached)
                            {
                                ReferencesCheck(mlstReferences, iCallerExceptionHandle, false);
                            }
                        }
                        break;
                    }
                case MethodErrorHandleTypesEnum.ChildObjectsDispose:
                case MethodErrorHandleTypesEnum.UnmanagedResourceFree:
                    {
                        // For these two dispose kinds, the composite is opened here and handed
                        // back through the ref parameter. InternalAfterBodyProcess must later
                        // receive that same object so it can add the base-method errors and close
                        // it.
                        ioCompositeException = InternalCompositeExceptionOpen(iMethodStackIndex);
                        break;
                    }
                // в общедоступных методах обработка ошибок, проверка инициализированности
                case MethodErrorHandleTypesEnum.Public:
                case MethodErrorHandleTypesEnum.NoErrorRaise:
                case MethodErrorHandleTypesEnum.IsolationLevel:
                    {
                        if (iCallerExceptionHandle != null)
                        {
                            // Public, NoErrorRaise and IsolationLevel calls on an object whose
                            // IsInitialized is false are rejected before the body runs. This
                            // covers objects that were never constructed through this service and
                            // objects already disposed by DisposeProcess.
                            if (iCallerExceptionHandle.IsInitialized == false)
                            {
                                CException clsException = new CException(ERROR_INITIALIZEEXCEPTION);
                                clsException.Type = ExceptionTypesEnum.etSystem;
                                if (mclsCurrentStackMethodInfoGetCallback != null)
                                {
                                    clsException.MethodInfo = mclsCurrentStackMethodInfoGetCallback(iMethodStackIndex);
                                    clsException.Source = SourceGet(clsException.MethodInfo);
                                }
                                clsException.ParameterAdd("Объект", iCallerExceptionHandle);
                                throw clsException;
                            }
                        }
                        break;
                    }
                // в закрытых методах обработка композитной и базовой ошибки, без проверки инициализированности
                // "наследуем" признак инициализированности вызывающего объекта
                case MethodErrorHandleTypesEnum.Private:
                case MethodErrorHandleTypesEnum.ExceptionHandle:
                    {
                        break;
                    }
            }
        }

        ///<summary>
        ///Выполняет обработку ошибок после выполнения тела процедуры 
        ///и сборки мусора.
        ///</summary>
        ///<param name="iMethodErrorHandleType">Вид метода описывающего процедуру.</param>
        ///<param name="iObject">Вызывающий объект.</param>
        ///<param name="iMethodException">Ошибка тела процедуры.</param>
        ///<param name="iCompositeException">Композитная ошибка.</param>
        ///<param name="iFinalizerException">Ошибка сборки мусора</param>
        ///<param name="iMethodParams">Параметры метода описывающего процедуру.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] // This is a temporary fix because
        //   the inliner is putting the StackTrace demand inline
        public static void AfterFinalizerProcess(MethodErrorHandleTypesEnum iMethodErrorHandleType, IExceptionHandle iObject,
             CException iMethodException, CException iCompositeException,
             Exception iFinalizerException, object[,] iMethodParams)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalAfterFinalizerProcess(iMethodErrorHandleType, iObject, iObject as IExceptionHandleMethod,
                iMethodException, iCompositeException, iFinalizerException,
                iMethodParams,
                iMethodStackIndex);
         }
        ///<summary>
        ///Выполняет обработку ошибок после выполнения тела процедуры 
        ///и сборки мусора.
        ///</summary>
        ///<param name="iMethodErrorHandleType">Вид метода описывающего процедуру.</param>
        ///<param name="iObject">Вызывающий объект.</param>
        ///<param name="iMethodException">Ошибка тела процедуры.</param>
        ///<param name="iCompositeException">Композитная ошибка.</param>
        ///<param name="iFinalizerException">Ошибка сборки мусора</param>
        ///<param name="iMethodParams">Параметры метода описывающего процедуру.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] // This is a temporary fix because
        //   the inliner is putting the StackTrace demand inline
        public static void AfterFinalizerProcess(MethodErrorHandleTypesEnum iMethodErrorHandleType, IExceptionHandleMethod iObject,
             CException iMethodException, CException iCompositeException,
             Exception iFinalizerException, object[,] iMethodParams)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalAfterFinalizerProcess(iMethodErrorHandleType, iObject as IExceptionHandle, iObject,
                iMethodException, iCompositeException, iFinalizerException,
                iMethodParams,
                iMethodStackIndex);
         }

        /// <summary>
        /// Выполняет обработку ошибок после выполнения тела процедуры 
        /// и сборки мусора.
        /// Использует методный стек вызовов, указанный в iExceptionMethodStackIndex.
        /// </summary>
        /// <param name="iMethodErrorHandleType">Вид метода описывающего процедуру.</param>
        /// <param name="iExceptionHandleObject">Вызывающий объект.</param>
        /// <param name="iExceptionHandleMethodObject">Вызывающий объект.</param>
        /// <param name="iMethodException">Ошибка тела процедуры.</param>
        /// <param name="iCompositeException">Композитная ошибка.</param>
        /// <param name="iFinalizerException">Ошибка сборки мусора</param>
        /// <param name="iMethodParams">Параметры метода описывающего процедуру.</param>
        /// <param name="iExceptionMethodStackIndex">Порядковый номер метода
        /// в стеке вызовов для которого формируется ошибка.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] // This is a temporary fix because
        //   the inliner is putting the StackTrace demand inline
        private static void InternalAfterFinalizerProcess(MethodErrorHandleTypesEnum iMethodErrorHandleType,
             IExceptionHandle iExceptionHandleObject, IExceptionHandleMethod iExceptionHandleMethodObject, CException iMethodException, 
             CException iCompositeException, Exception iFinalizerException, 
            object[,] iMethodParams, int iExceptionMethodStackIndex)
        {
            int iMethodStackIndex = iExceptionMethodStackIndex + 1;
            try
            {
                // The exit is profiled first, so the body's time excludes the close and handling
                // that follow.
                DebugProcess(iMethodStackIndex, false);
                CException clsMethodException = iMethodException;
                if (iFinalizerException != null)
                {
                    // An error from the finalizer part means the cleanup code itself failed inside
                    // the composite region, so it is wrapped as a malformed-composite error.
                    CException clsFinalizerException = InternalInvalidCompositeHandleExceptionCreate(iFinalizerException);
                    InternalCompositeExceptionElementAdd(iCompositeException, clsFinalizerException);
                }
                try
                {
                    // Closing throws when the composite gathered any child. That error is then
                    // merged into the method error, or it becomes the method error.
                    InternalCompositeExceptionClose(ref iCompositeException, iMethodStackIndex);
                }
                catch (Exception exc)
                {
                    if (clsMethodException == null)
                    {
                        clsMethodException = InternalMethodExceptionCreate(iExceptionHandleObject, exc, iMethodStackIndex);
                    }
                    else
                    {
                        clsMethodException.ChildExceptionAdd(exc);
                    }
                }
                if (clsMethodException != null)
                {
                    if (iMethodParams != null)
                    {
                        ExceptionParametersAdd(clsMethodException, iMethodParams);
                    }
                    switch (iMethodErrorHandleType)
                    {
                        case MethodErrorHandleTypesEnum.Constructor:
                            {
                                // A failed constructor disposes the partly built object before
                                // rethrowing. Dispose errors become children of the constructor
                                // error.
                                try
                                {
                                    SimpleObjectDispose(iExceptionHandleObject);
                                }
                                catch (Exception exc)
                                {
                                    clsMethodException.ChildExceptionAdd(exc);
                                }
                                throw clsMethodException;
                            }
                        case MethodErrorHandleTypesEnum.ExceptionHandle:
                            {
                                // ExceptionHandle methods never rethrow. The error goes to the
                                // unhandled callback, or to a plain exception if no callback is
                                // set.
                                ExceptionHandleMethodExceptionHandle(clsMethodException);
                                break;
                            }
                        case MethodErrorHandleTypesEnum.IsolationLevel:
                            {
                                IsolationLevelMethodExceptionHandle(iExceptionHandleObject, iExceptionHandleMethodObject, clsMethodException, iMethodStackIndex);
                                break;
                            }
                        case MethodErrorHandleTypesEnum.NoErrorRaise:
                            {
                                NoErrorRaiseMethodExceptionHandle(iExceptionHandleObject, iExceptionHandleMethodObject, clsMethodException, iMethodStackIndex);
                                break;
                            }
                        case MethodErrorHandleTypesEnum.Private:
                            {
                                PrivateMethodExceptionHandle(clsMethodException);
                                break;
                            }
                        case MethodErrorHandleTypesEnum.Public:
                            {
                                PublicMethodExceptionHandle(iExceptionHandleObject, clsMethodException);
                                break;
                            }
                    }
                }
            }
            catch (Exception exc)
            {
                // Rethrowing with "throw exc" replaces the exception's stack trace with this
                // frame. The finally block still removes the call-stack item.
                throw exc;
            }
            finally
            {
                if (mclsCallStackItemRemoveCallback != null)
                {
                    mclsCallStackItemRemoveCallback();
                }
            }
        }

        /// <summary>
        /// Добавляет в ошибку параметры.
        /// </summary>
        /// <param name="iException">Ошибка.</param>
        /// <param name="iParams">Параметры.</param>
        public static void ExceptionParametersAdd(CException iException, object[,] iParams)
        {
            // The params array holds rows of two entries: a name in column 0, which must be a
            // string, and a value in column 1.
            for (int iIndex = 0; iIndex <= iParams.GetLength(0) - 1; iIndex++)
            {
                iException.ParameterAdd((string)iParams[iIndex, 0], iParams[iIndex, 1]);
            }
        }

        /// <summary>
        /// Обрабатывает ошибку тела процедуры для стадии обработки
        /// "ExceptionHandle".
        /// </summary>
        /// <param name="iMethodException">Ошибка тела процедуры.</param>
        private static void ExceptionHandleMethodExceptionHandle(CException iMethodException)
        {
            InternalUnboundExceptionAdd(iMethodException);
        }

        /// <summary>
        /// Обрабатывает ошибку тела процедуры для стадии обработки 
        /// "Private".
        /// </summary>
        /// <param name="iMethodException">Ошибка тела процедуры.</param>
        private static void PrivateMethodExceptionHandle(CException iMethodException)
        {
            throw iMethodException;
        }

        /// <summary>
        /// Обрабатывает ошибку тела процедуры для стадии обработки
        /// "Public".
        /// </summary>
        /// <param name="iObject">Объект для которого обрабатывается ошибка.</param>
        /// <param name="iMethodException">Ошибка тела процедуры.</param>
        private static void PublicMethodExceptionHandle(IExceptionHandle iObject, CException iMethodException)
        {
            // The message is queued before the throw, so subscribers can still be notified after
            // the error unwinds.
            OnErrorOccurredMessageAdd(iObject, iMethodException);
            throw iMethodException;
        }

        /// <summary>
        /// Обрабатывает ошибку тела процедуры для стадии обработки
        /// "EntryPoint".
        /// </summary>
        /// <param name="iExceptionHandleObject">Объект для которого обрабатывается ошибка.</param>
        /// <param name="iMethodException">Ошибка тела процедуры.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] // This is a temporary fix because
        //   the inliner is putting the StackTrace demand inline
        public static void EntryPointMethodExceptionHandle(object iExceptionHandleObject, CException iMethodException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            NoErrorRaiseMethodExceptionHandle (iExceptionHandleObject as IExceptionHandle, iExceptionHandleObject as IExceptionHandleMethod, iMethodException, iMethodStackIndex);
        }

        /// <summary>
        /// Обрабатывает исключение тела процедуры для стадии обработки
        /// "NoErrorRaise".
        /// </summary>
        /// <param name="iExceptionHandleObject">Объект для которого обрабатывается ошибка событие OnErrorOccured всегда вызывается
        /// для него.</param>
        /// <param name="iExceptionHandleMethodObject">Объект реализует интерфейс обработки ошибок.</param>
        /// /// <param name="iMethodException">Ошибка тела процедуры.</param>
        /// <param name="iExceptionMethodStackIndex">Порядковый номер метода
        /// в стеке вызовов для которого формируется ошибка.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] // This is a temporary fix because
        //   the inliner is putting the StackTrace demand inline
        private static void NoErrorRaiseMethodExceptionHandle(IExceptionHandle iExceptionHandleObject, IExceptionHandleMethod iExceptionHandleMethodObject, CException iMethodException, int iExceptionMethodStackIndex)
        {
            int iMethodStackIndex = iExceptionMethodStackIndex + 1;
            // With no composite open on this thread, the error is delivered at once. It goes to
            // the object's own OnErrorOccurred delegate if one exists, otherwise to the root
            // handling. With a composite open, it is queued as a message and attached to the
            // innermost composite, and delivery waits until the outermost handling.
            if (InternalCompositeExceptionsExist() == false)
            {
                if ((iExceptionHandleObject != null) && (iExceptionHandleObject.OnErrorOccurredDelegateGet() != null))
                {
                    iExceptionHandleObject.OnErrorOccuredInvoke(iMethodException);
                }
                else
                {
                    try
                    {
                        // Root handling here is asked to dispose the object when the error stays
                        // unhandled. The IsolationLevel path passes false and keeps the object
                        // alive.
                        RootObjectExceptionHandle(iExceptionHandleObject, iMethodException, true, iMethodStackIndex);
                    }
                    catch (CException exc)
                    {
                        // The root handling rethrows what remains unhandled. That goes to the
                        // object's own ExceptionHandle if it has one, otherwise it is wrapped and
                        // passed to the unhandled callback.
                        if (iExceptionHandleMethodObject == null)
                        {
                            InternalUnboundExceptionAdd(NoOnErrorOccurredHandlerExceptionCreate(exc));
                        }
                        else
                        {
                            iExceptionHandleMethodObject.ExceptionHandle(exc);
                        }
                    }
                }
            }
            else
            {
                OnErrorOccurredMessageAdd(iExceptionHandleObject, iMethodException);
                // The innermost composite gets the error as a child and reports it when it closes.
                CExceptionService.CompositeExceptionStackPeek().ChildExceptionAdd(iMethodException);
            }
        }

        /// <summary>
        /// Обрабатывает исключение тела процедуры для стадии обработки
        /// "IsolationLevel".
        /// </summary>
        /// <param name="iExceptionHandleObject">Объект для которого обрабатывается ошибка событие OnErrorOccured может быть вызвано
        /// для него.</param>
        /// <param name="iExceptionHandleMethodObject">Объект реализует интерфейс обработки ошибок.</param>
        /// <param name="iMethodException">Ошибка тела процедуры.</param>
        /// <param name="iExceptionMethodStackIndex">Порядковый номер метода
        /// в стеке вызовов для которого формируется ошибка.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] // This is a temporary fix because
        //   the inliner is putting the StackTrace demand inline
        private static void IsolationLevelMethodExceptionHandle(IExceptionHandle iExceptionHandleObject, IExceptionHandleMethod iExceptionHandleMethodObject, CException iMethodException, int iExceptionMethodStackIndex)
        {
            int iMethodStackIndex = iExceptionMethodStackIndex + 1;
            try
            {
                // Isolation-level handling notifies subscribers but never disposes the object.
                RootObjectExceptionHandle(iExceptionHandleObject, iMethodException, false, iMethodStackIndex);
            }
            catch (CException exc)
            {
                if (iExceptionHandleMethodObject == null)
                {
                    InternalUnboundExceptionAdd(NoOnErrorOccurredHandlerExceptionCreate(exc));
                }
                else
                {
                    iExceptionHandleMethodObject.ExceptionHandle(exc);
                }
            }
        }

        /// <summary>
        /// Выполняет обработку ошибок после выполнения тела процедуры (метода, конструктора...)
        /// и сборки мусора.
        /// Использует методный стек вызовов, указанный в iExceptionMethodStackIndex.
        /// </summary>
        /// <param name="iMethodErrorHandleType">Вид метода описывающего процедуру.</param>
        /// <param name="iObject">Вызывающий объект.</param>
        /// <param name="iBodyException">Ошибка, возникшая при выполнении тела процедуры.</param>
        /// <param name="iCompositeException">Композитная ошибка.</param>
        /// <param name="iMethodParams">Параметры метода описывающего процедуру.</param>
        /// <param name="iNullMethodException">Ошибка с методом процедуры.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] // This is a temporary fix because
        //   the inliner is putting the StackTrace demand inline
        public static void AfterBodyProcess(MethodErrorHandleTypesEnum iMethodErrorHandleType, IExceptionHandle iObject,
            Exception iBodyException, CException iCompositeException,
            object[,] iMethodParams, CException iNullMethodException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalAfterBodyProcess(iMethodErrorHandleType, iObject, iObject as IExceptionHandleMethod,
                               iBodyException, iCompositeException, iMethodParams, iMethodStackIndex);
        }

        /// <summary>
        /// Выполняет обработку ошибок после выполнения тела процедуры (метода, конструктора...)
        /// и сборки мусора.
        /// Использует методный стек вызовов, указанный в iExceptionMethodStackIndex.
        /// </summary>
        /// <param name="iMethodErrorHandleType">Вид метода описывающего процедуру.</param>
        /// <param name="iObject">Вызывающий объект.</param>
        /// <param name="iBodyException">Ошибка, возникшая при выполнении тела процедуры.</param>
        /// <param name="iCompositeException">Композитная ошибка.</param>
        /// <param name="iMethodParams">Параметры метода описывающего процедуру.</param>
        /// <param name="iNullMethodException">Ошибка с методом процедуры.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] // This is a temporary fix because
        //   the inliner is putting the StackTrace demand inline
        public static void AfterBodyProcess(MethodErrorHandleTypesEnum iMethodErrorHandleType, IExceptionHandleMethod iObject,
            Exception iBodyException, CException iCompositeException,
            object[,] iMethodParams, CException iNullMethodException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalAfterBodyProcess(iMethodErrorHandleType, iObject as IExceptionHandle, iObject,
                               iBodyException, iCompositeException, iMethodParams, iMethodStackIndex);
        }

        private static void DebugProcess(int iExceptionMethodStackIndex, bool iEnter)
        {
            int iMethodStackIndex = iExceptionMethodStackIndex + 1;
            if(mblnDebug && mclsCurrentStackMethodInfoGetCallback != null)
            {
                // The profile is kept per thread through ThreadStatic, so the hot path needs no
                // lock. A generation mismatch after ExecutionProfileReset makes the thread start a
                // fresh profile and register it again. Stale per-thread data is never merged into
                // a new report.
                if(mclsThreadProfile == null || mclsThreadProfile.Generaion != mclsExecutionProfile.Generation)
                {
                    mclsThreadProfile = new SThreadExecutionProfile();
                    mclsThreadProfile.Thread = System.Threading.Thread.CurrentThread;
                    lock (mclsExecutionProfile)
                    {
                        mclsThreadProfile.Generaion = mclsExecutionProfile.Generation;
                        // Dictionary.Add throws if this thread is already registered in the
                        // current generation. That can only happen if the ThreadStatic profile was
                        // lost while the shared entry survived.
                        mclsExecutionProfile.ThreadProfiles.Add(mclsThreadProfile.Thread, mclsThreadProfile);
                    }
                }

                SMethodExecutionProfile methodProfile = null;
                DateTime dtTimestamp = DateTime.UtcNow;
                if(iEnter)
                {
                    SMethodInfo smiMehodInfo = mclsCurrentStackMethodInfoGetCallback(iMethodStackIndex);
                    if(!mclsThreadProfile.MethodProfiles.TryGetValue(smiMehodInfo.Method, out methodProfile))
                    {
                        methodProfile = new SMethodExecutionProfile();
                        methodProfile.ID = smiMehodInfo.Method;
                        lock (mclsExecutionProfile)
                        {
                            mclsThreadProfile.MethodProfiles.Add(smiMehodInfo.Method, methodProfile);
                        }
                    }
                    if(!methodProfile.FirstEnter.HasValue)
                    {
                        methodProfile.FirstEnter = dtTimestamp;
                    }
                    SMethodCallInstance smciInstance = new SMethodCallInstance();
                    smciInstance.Method = methodProfile;
                    smciInstance.Timestamp = dtTimestamp;
                    mclsThreadProfile.CallStack.Push(smciInstance);
                }
                else
                {
                    // An exit without a matching enter, for example after a profile reset in the
                    // middle of a call, is ignored rather than popping an empty stack. In that
                    // case methodProfile stays null and the log path looks up the name again.
                    if(mclsThreadProfile.CallStack.Count > 0)
                    {
                        SMethodCallInstance smciInstance = mclsThreadProfile.CallStack.Pop();
                        methodProfile = smciInstance.Method;
                        methodProfile.LastExit = dtTimestamp;
                        // Inclusive time runs from enter to exit. Exclusive time subtracts the
                        // inclusive time of finished nested calls. For example, an outer call of
                        // 10 ms containing a 4 ms inner call records 10 ms inclusive and 6 ms
                        // exclusive.
                        TimeSpan tsInclusive = dtTimestamp.Subtract(smciInstance.Timestamp);
                        TimeSpan tsExclusive = tsInclusive - smciInstance.InternalCallsDuration;
                        
                        methodProfile.InclusiveDurationTotal += tsInclusive;
                        methodProfile.ExclusiveDurationTotal += tsExclusive;
                        ++methodProfile.FinishedCount;

                        if(tsInclusive > methodProfile.InclusiveDurationMax)
                        {
                            methodProfile.InclusiveDurationMax = tsInclusive;
                        }
                        if(tsExclusive > methodProfile.ExclusiveDurationMax)
                        {
                            methodProfile.ExclusiveDurationMax = tsExclusive;
                        }
                        if(mclsThreadProfile.CallStack.Count > 0)
                        {
                            // The child's inclusive time is charged to the parent that is still
                            // open, so the parent's exclusive time later excludes it.
                            mclsThreadProfile.CallStack.Peek().InternalCallsDuration += tsInclusive;
                        }
                    }
                }

                if(mblnWriteLog)
                {
                    bool blnLogEnable = false;
                    if(methodProfile == null)
                    {
                        blnLogEnable = true;
                    }
                    else
                    {
                        if(string.IsNullOrWhiteSpace(methodProfile.MethodName))
                        {
                            methodProfile.MethodName = SourceGet(methodProfile.ID);
                        }
                        // Logging is decided by two filters. With no include filters every method
                        // passes the first step. The exclude filters then remove any method whose
                        // name contains one of their substrings. The matching is ordinal and
                        // case-sensitive.
                        if(mlstLogIncludeFilters == null || mlstLogIncludeFilters.Count == 0)
                        {
                            blnLogEnable = true;
                        }
                        else
                        {
                            foreach(string sIncludeFilter in mlstLogIncludeFilters)
                            {
                                if(methodProfile.MethodName.Contains(sIncludeFilter))
                                {
                                    blnLogEnable = true;
                                    break;
                                }
                            }
                        }

                        if(blnLogEnable)
                        {
                            if(mlstLogExcludeFilters == null || mlstLogExcludeFilters.Count == 0)
                            {
                                blnLogEnable = true;
                            }
                            else
                            {
                                foreach(string sExcludeFilter in mlstLogExcludeFilters)
                                {
                                    if(methodProfile.MethodName.Contains(sExcludeFilter))
                                    {
                                        blnLogEnable = false;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    if(blnLogEnable)
                    {
                        string sPrefix;
                        if(iEnter)
                        {
                            sPrefix = "Enter ";
                        }
                        else
                        {
                            sPrefix = "Exit  ";
                        }
                        string sMethodName;
                        if(methodProfile == null)
                        {
                            // This path is taken for an exit that had no recorded enter. The name
                            // is read again from the current stack frame.
                            sMethodName = SourceGet(mclsCurrentStackMethodInfoGetCallback(iMethodStackIndex).Method);
                        }
                        else
                        {
                            sMethodName = methodProfile.MethodName;
                        }
                        string sLogMessage = sPrefix + sMethodName;
                        // The log callback is called without a null check. Enabling iWriteLog
                        // therefore requires MessageToLogAddCallbackSet to have been called first.
                        mclsMessageToLogAddCallback(sLogMessage);
                    }
                }
            }
        }

        /// <summary>
        /// Выполняет обработку ошибок после выполнения тела процедуры (метода, конструктора...)
        /// и сборки мусора.
        /// Использует методный стек вызовов, указанный в iExceptionMethodStackIndex.
        /// </summary>
        /// <param name="iMethodErrorHandleType">Вид метода описывающего процедуру.</param>
        /// <param name="iExceptionHandleObject">Вызывающий объект.</param>
        /// <param name="iBodyException">Ошибка, возникшая при выполнении тела процедуры.</param>
        /// <param name="iCompositeException">Композитная ошибка.</param>
        /// <param name="iMethodParams">Параметры метода описывающего процедуру.</param>
        /// <param name="iExceptionHandleMethodObject">Объект реализует интерфейс обработки ошибок.</param>
        /// <param name="iExceptionMethodStackIndex">Порядковый номер метода
        /// в стеке вызовов для которого формируется ошибка.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] // This is a temporary fix because
        //   the inliner is putting the StackTrace demand inline
        private static void InternalAfterBodyProcess(MethodErrorHandleTypesEnum iMethodErrorHandleType, IExceptionHandle iExceptionHandleObject, IExceptionHandleMethod iExceptionHandleMethodObject,
            Exception iBodyException, CException iCompositeException,
            object[,] iMethodParams, int iExceptionMethodStackIndex)
        {
            int iMethodStackIndex = iExceptionMethodStackIndex + 1;
            try
            {
                DebugProcess(iMethodStackIndex, false);
                switch (iMethodErrorHandleType)
                {
                    case MethodErrorHandleTypesEnum.Constructor:
                        {
                            if (iBodyException != null)
                            {
                                CException clsException = InternalMethodExceptionCreate(iExceptionHandleObject, iBodyException, iMethodStackIndex);
                                if (iMethodParams != null)
                                {
                                    ExceptionParametersAdd(clsException, iMethodParams);
                                }
                                try
                                {
                                    SimpleObjectDispose(iExceptionHandleObject);
                                }
                                catch (Exception exc)
                                {
                                    clsException.ChildExceptionAdd(exc);
                                }
                                throw clsException;
                            }
                            break;
                        }
                    case MethodErrorHandleTypesEnum.ChildObjectsDispose:
                    case MethodErrorHandleTypesEnum.UnmanagedResourceFree:
                        {
                            try
                            {
                                // The base type's ChildObjectsDispose or UnmanagedResourceFree
                                // runs after the derived body. Its failure goes into the same
                                // composite that was opened in before-body processing.
                                BaseMethodInvoke(iExceptionHandleObject, iMethodErrorHandleType, iMethodStackIndex);
                            }
                            catch (Exception exc)
                            {
                                InternalCompositeExceptionElementAdd(iCompositeException, exc);
                            }
                            // An exception escaping the body means code ran outside the
                            // composite-element regions, so it is wrapped as a malformed-composite
                            // error.
                            if (iBodyException != null)
                            {
                                CException clsBodyException = InternalInvalidCompositeHandleExceptionCreate(iBodyException);
                                InternalCompositeExceptionElementAdd(iCompositeException, clsBodyException);
                            }
                            try
                            {
                                InternalCompositeExceptionClose(ref iCompositeException, iMethodStackIndex);
                            }
                            catch (Exception exc)
                            {
                                // A composite close that throws is rewrapped as a method error for
                                // the disposing method. For these kinds it is always thrown, never
                                // routed to handlers.
                                CException clsMethodException = InternalMethodExceptionCreate(iExceptionHandleObject, exc, iMethodStackIndex);
                                if (iMethodParams != null)
                                {
                                    ExceptionParametersAdd(clsMethodException, iMethodParams);
                                }
                                throw clsMethodException;
                            }
                            break;
                        }
                    default:
                        {
                            if (iBodyException != null)
                            {
                                CException clsException = InternalMethodExceptionCreate(iExceptionHandleObject, iBodyException, iMethodStackIndex);
                                if (iMethodParams != null)
                                {
                                    ExceptionParametersAdd(clsException, iMethodParams);
                                }
                                // Constructor and the two dispose kinds are handled above. Any
                                // other value without a branch here drops the body error silently.
                                if (iMethodErrorHandleType == MethodErrorHandleTypesEnum.Public)
                                {
                                    PublicMethodExceptionHandle(iExceptionHandleObject, clsException);
                                }
                                else if (iMethodErrorHandleType == MethodErrorHandleTypesEnum.Private)
                                {
                                    PrivateMethodExceptionHandle(clsException);
                                }
                                else if (iMethodErrorHandleType == MethodErrorHandleTypesEnum.NoErrorRaise)
                                {
                                    NoErrorRaiseMethodExceptionHandle(iExceptionHandleObject, iExceptionHandleMethodObject,
                                        clsException, iMethodStackIndex);
                                }
                                else if (iMethodErrorHandleType == MethodErrorHandleTypesEnum.ExceptionHandle)
                                {
                                    ExceptionHandleMethodExceptionHandle(clsException);
                                }
                                else if (iMethodErrorHandleType == MethodErrorHandleTypesEnum.IsolationLevel)
                                {
                                    IsolationLevelMethodExceptionHandle(iExceptionHandleObject, iExceptionHandleMethodObject,
                                        clsException, iMethodStackIndex);
                                }
                            }
                            break;
                        }
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                if (mclsCallStackItemRemoveCallback != null)
                {
                    mclsCallStackItemRemoveCallback();
                }
            }
		}

        /// <summary>
        /// Выполняет выгрузку объектов из списков, коллекций...
        /// </summary>
        /// <param name="iObject">Выгружаемый объект.</param>
        /// <param name="iErrorAddInLastCompositeException">Признак добавления ошибки
        /// в последнюю созданную композитную ошибку.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] // This is a temporary fix because
        //   the inliner is putting the StackTrace demand inline
        public static void ObjectDispose(object iObject, bool iErrorAddInLastCompositeException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            try
            {
                InternalObjectDispose(iObject, iMethodStackIndex);
            }
            catch (Exception exc)
            {
                // With this flag, the dispose error goes into the innermost open composite instead
                // of being thrown. The caller must therefore have a composite open, as
                // ExceptionInfoGet and ParameterCollectionXMLParse do just before calling.
                if (iErrorAddInLastCompositeException)
                {
                    CompositeExceptionStackPeek().ChildExceptionAdd(exc);
                } 
                else
                {
                    throw exc;
                }
            }
        }

        /// <summary>
        /// Выполняет выгрузку объектов из списков, коллекций...
        /// </summary>
        /// <param name="iObject">Выгружаемый объект.</param>
        /// <param name="iExceptionMethodStackIndex">Порядковый номер метода
        /// в стеке вызовов для которого формируется ошибка.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] // This is a temporary fix because
        //   the inliner is putting the StackTrace demand inline
        private static void InternalObjectDispose(object iObject, int iExceptionMethodStackIndex)
        {
            int iMethodStackIndex = iExceptionMethodStackIndex + 1;
            // Null disposes nothing and opens no composite.
            if (iObject != null)
            {
                // Every level of the recursion opens its own composite. Failures of items are
                // collected rather than stopping the walk, and each level throws at most one
                // combined error on close.
                CException clsException = InternalCompositeExceptionOpen(iMethodStackIndex);
                try
                {
                    IDictionary clsDictionary;
                    if (iObject as IDictionary != null)
                    {
                        clsDictionary = (IDictionary)iObject;
                        // Both keys and values are disposed, and then the dictionary is cleared.
                        // Because an IDictionary is also IEnumerable, the enumerable step below
                        // then walks an empty collection.
                        foreach (DictionaryEntry kvpCurrent in clsDictionary)
                        {
                            try
                            {
                                InternalObjectDispose(kvpCurrent.Key, iMethodStackIndex);
                            }
                            catch (Exception exc)
                            {
                                clsException.ChildExceptionAdd(exc);
                            }
                            try
                            {
                                InternalObjectDispose(kvpCurrent.Value, iMethodStackIndex);
                            }
                            catch (Exception exc)
                            {
                                clsException.ChildExceptionAdd(exc);
                            }
                        }
                        clsDictionary.Clear();
                    }
                    IEnumerable colEnumerable = iObject as IEnumerable;
                    if (colEnumerable != null)
                    {
                        try
                        {
                            foreach (object objCurrent in colEnumerable)
                            {
                                try
                                {
                                    InternalObjectDispose(objCurrent, iMethodStackIndex);
                                }
                                catch (Exception exc)
                                {
                                    clsException.ChildExceptionAdd(exc);
                                }
                            }
                        }
                        catch
                        {
                            // Если в цикле foreach объект изменился то могут быть ошибки перебора.
                        }
                    }
                    try
                    {
                        // The container itself is disposed last, after its contents.
                        SimpleObjectDispose(iObject);
                    }
                    catch (Exception exc)
                    {
                        clsException.ChildExceptionAdd(exc);
                    }
                }
                catch (Exception exc)
                {
                    clsException.ChildExceptionAdd(exc);
                }
                InternalCompositeExceptionClose(ref clsException, iMethodStackIndex);
            }
        }

        /// <summary>
        /// Выполняет базовый вызов метода по методному стеку.
        /// Использует методный стек вызовов, указанный в iExceptionMethodStackIndex.
        /// </summary>
        /// <param name="iObject">Объект.</param>
        /// <param name="iMethodType">Тип метода.</param>
        /// <param name="iExceptionMethodStackIndex">Порядковый номер метода
        /// в стеке вызовов для которого формируется ошибка.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] // This is a temporary fix because
        //   the inliner is putting the StackTrace demand inline
        private static void BaseMethodInvoke(object iObject, MethodErrorHandleTypesEnum iMethodType,
            int iExceptionMethodStackIndex)
		{
            int iMethodStackIndex = iExceptionMethodStackIndex + 1;
			string strMethodName = null;
			if (iMethodType == MethodErrorHandleTypesEnum.ChildObjectsDispose)
			{
				strMethodName = CHILDOBJECTSDISPOSE_METHODNAME;
			} else if (iMethodType == MethodErrorHandleTypesEnum.UnmanagedResourceFree) {
				strMethodName = UNMANAGEDRESOURCEFREE_METHODNAME;
			}
			Type otypDerived = iObject.GetType();
			Type otypBase = otypDerived.BaseType;
			// There is no null check on the stack callback here. The ChildObjectsDispose and
			// UnmanagedResourceFree paths expect it to be set.
			SMethodInfo smiCallerMethodInfo = mclsCurrentStackMethodInfoGetCallback(iMethodStackIndex);
			bool blnDerivedStartFound = false;
			// The walk starts below the class that declared the calling override. For example, if
			// the object's type is C : B : A and the override that called in is declared on B,
			// only A is searched. If the object's own type declared the caller, the search starts
			// at its direct base type.
			if (otypDerived == smiCallerMethodInfo.ReflectedType)
			{
				blnDerivedStartFound = true;
			}
			while (otypBase != null)
			{
				if (blnDerivedStartFound)
				{
					MethodInfo metInfMethod = null;
					foreach (MethodInfo metMethod in otypBase.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					{
						// The name match uses EndsWith, so the search also finds explicit
						// interface implementations, whose names carry an interface prefix. The
						// first public instance method declared on the type that matches wins.
						// Only after that are the exact public name and then the non-public
						// declared methods tried.
						if (metMethod.Name.EndsWith(strMethodName))
						{
							metInfMethod = metMethod;
							break;
						}
					}
					if (metInfMethod == null)
					{
						metInfMethod = otypBase.GetMethod(strMethodName);
					}
					if (metInfMethod == null)
					{
						foreach (MethodInfo metMethod in otypBase.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						{
							if (metMethod.Name.EndsWith(strMethodName))
							{
								metInfMethod = metMethod;
								break;
							}
						}
					}
					if (metInfMethod != null)
					{
						// Only the nearest base implementation is invoked, and the loop then
						// stops. Each level is expected to call further down itself through the
						// same path.
						metInfMethod.Invoke(iObject, null);
						break;
					}
				}
				// The flag is set after this level has been checked. So the type that declared the
				// caller is never searched, and the search begins at its base.
				if (blnDerivedStartFound == false && otypBase == smiCallerMethodInfo.ReflectedType)
				{
					blnDerivedStartFound = true;
				}
				otypBase = otypBase.BaseType;
			}
        }

		/// <summary>
		/// Only IDisposable objects are acted on. Anything else is a no-op.
		/// </summary>
		private static void SimpleObjectDispose(object iObject)
		{
			IDisposable iIDispose = iObject as IDisposable;
			if(iIDispose != null) {
				iIDispose.Dispose();
            }
		}

        /// <summary>
        /// Добавляет в исключение значения полей объекта.
        /// </summary>
        /// <param name="iObject">Объект для анализа.</param>
        /// <param name="iException">Исключение-приемник.</param>
        private static void ClassFieldsToExceptionAdd(object iObject, CException iException)
        {
            Type typCurrent = iObject.GetType();
            if (iObject is IExceptionParametersProvider)
            {
                try
                {
                    // Parameters supplied by the object come before its field values. A failure
                    // while reading them is recorded as a parameter, and the field dump still
                    // runs.
                    foreach (SExceptionParameter sParam in ((IExceptionParametersProvider)iObject).ParametersGet())
                    {
                        iException.ParameterAdd(sParam.Name, sParam.Value);
                    }
                }
                catch (Exception exc)
                {
                    iException.ParameterAdd("Ошибка получения дополнительных параметров", exc);
                }
            }
            while (typCurrent != null)
            {
                if (typCurrent.IsClass)
                {
                    // The field walk stops at the first framework base class. This keeps platform
                    // internals out of error parameters and limits the dump to application-defined
                    // classes in the hierarchy.
                    if (!typCurrent.FullName.StartsWith("Xamarin.") && !typCurrent.FullName.StartsWith("System.")
                        && !typCurrent.FullName.StartsWith("Microsoft.") && !typCurrent.FullName.StartsWith("ASP."))
                    {
                        FieldInfo[] aFields = typCurrent.GetFields(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                        foreach (FieldInfo fldCurrent in aFields)
                        {
                            // Names starting with an underscore and constants are skipped. Static
                            // fields are included, so every error for that class repeats them.
                            if (fldCurrent.Name.Substring(0, 1).CompareTo("_") != 0 && !fldCurrent.IsLiteral)
                            {
                                bool blnNeedValueGet = true;
                                object objValue = null;
                                try
                                {
                                    // On Silverlight, reflection cannot read non-public fields.
                                    // Those fields are left out instead of raising
                                    // MemberAccessException.
                                    if (menmRuntimeType == RuntimeTypesEnum.Silverlight)
                                    {
                                        if (fldCurrent.IsPublic)
                                        {
                                            objValue = fldCurrent.GetValue(iObject);
                                        }
                                        else
                                        {
                                            blnNeedValueGet = false;
                                        }
                                    }
                                    else
                                    {
                                        objValue = fldCurrent.GetValue(iObject);
                                    }
                                }
                                catch(MemberAccessException)
                                {
                                    blnNeedValueGet = false;
                                }
                                if(blnNeedValueGet)
                                {
                                    if(objValue == null)
                                    {
                                        // The text "is null" replaces null values so the parameter
                                        // is still recorded.
                                        objValue = "is null";
                                    }
                                    // Parameter names are qualified by the declaring level's type
                                    // name, so same-named fields in base and derived classes do
                                    // not collide.
                                    iException.ParameterAdd(typCurrent.FullName + "." + fldCurrent.Name, objValue);
                                }
                            }
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                typCurrent = typCurrent.BaseType;
            }
        }

        #region OnErrorOccurred
        /// <summary>
        /// Добавляет сообщения об ошибке в словарь потоковых сообщений. Потребность в
        /// разделении на словари по потокам возникает из-за того, что разработчики обрабатывают
        /// события OnErrorOccurred не понимая потоковой логики.
        /// </summary>
        /// <param name="iObject">Объект породивший исключение.</param>
        /// <param name="iMethodException">Ошибка полученная из процедуры.</param>
        private static void OnErrorOccurredMessageAdd(IExceptionHandle iObject, CException iMethodException)
        {
            // Добавляем сообщения которые представляют ошибки.
            if (iMethodException.StatusGet() == ExceptionTreeStatusesEnum.etsSystemUnHandled)
            {
                // Messages are queued only for system-unhandled trees from objects that have
                // subscribers. Otherwise nobody could receive the message, and
                // InternalExceptionServiceDataCheck would report it as left over.
                if (iObject != null)
                {
                    if (iObject.OnErrorOccurredDelegateGet() != null)
                    {
                        lock (mdicOnErrorOccurredMessages)
                        {
                            Thread thrCurrent = Thread.CurrentThread;
                            List<SOnErrorOccurredMessage> colObjectMessages;
                            if (mdicOnErrorOccurredMessages.ContainsKey(thrCurrent))
                            {
                                colObjectMessages = mdicOnErrorOccurredMessages[thrCurrent];
                            }
                            else
                            {
                                colObjectMessages = new List<SOnErrorOccurredMessage>();
                                mdicOnErrorOccurredMessages.Add(thrCurrent, colObjectMessages);
                            }

                            SOnErrorOccurredMessage sMessage = new SOnErrorOccurredMessage();
                            sMessage.OccurredException = iMethodException;
                            sMessage.TerminatedObject = iObject;
                            colObjectMessages.Add(sMessage);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Выполняет обработку ошибки дошедшей до корневого объекта - которым владеет поток.
        /// </summary>
        /// <param name="iObject">Объект породивший исключение.</param>
        /// <param name="iException">Ошибка полученная из процедуры.</param>
        /// <param name="iObjectDispose">Признак необходимости автоматического удаления
        /// объекта при необработанной ошибке.</param>
        /// <param name="iExceptionMethodStackIndex">Порядковый номер метода
        /// в стеке вызовов для которого формируется ошибка.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] // This is a temporary fix because
        //   the inliner is putting the StackTrace demand inline
        private static void RootObjectExceptionHandle(IExceptionHandle iObject, CException iException,
            bool iObjectDispose, int iExceptionMethodStackIndex)
        {
            int iMethodStackIndex = iExceptionMethodStackIndex + 1;
            // The root composite gathers the original error together with failures from
            // subscribers. The object is disposed only if the status of the combined tree is still
            // system-unhandled after every subscriber ran.
            CException clsRoot = InternalCompositeExceptionOpen(iMethodStackIndex);
            clsRoot.ChildExceptionAdd(iException);
            try
            {
                OnErrorOccurredsInvoke(iMethodStackIndex);
            }
            catch (Exception exc)
            {
                clsRoot.ChildExceptionAdd(exc);
            }
            if (iObjectDispose == true)
            {
                if (clsRoot.StatusGet() == ExceptionTreeStatusesEnum.etsSystemUnHandled)
                {
                    try
                    {
                        SimpleObjectDispose(iObject);
                    }
                    catch (Exception clsExc)
                    {
                        clsRoot.ChildExceptionAdd(clsExc);
                    }
                }
            }
            InternalCompositeExceptionClose(ref clsRoot, iMethodStackIndex);
        }

        /// <summary>
        /// Сообщает всем подписчикам о том что произошли ошибки при работе объекта.
        /// </summary>
        /// <param name="iExceptionMethodStackIndex">Порядковый номер метода
        /// в стеке вызовов для которого формируется ошибка.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] // This is a temporary fix because
        //   the inliner is putting the StackTrace demand inline
        private static void OnErrorOccurredsInvoke(int iExceptionMethodStackIndex)
        {
            int iMethodStackIndex = iExceptionMethodStackIndex + 1;
            Thread thrCurrent = Thread.CurrentThread;
            List<SOnErrorOccurredMessage> colObjectMessages = null;
            lock (mdicOnErrorOccurredMessages)
            {
                if (mdicOnErrorOccurredMessages.ContainsKey(thrCurrent))
                {
                    colObjectMessages = mdicOnErrorOccurredMessages[thrCurrent];
                }
            }
            if (colObjectMessages != null)
            {
                // A separate composite collects subscriber failures. It is closed at the end, so
                // they surface as one thrown error into RootObjectExceptionHandle's catch.
                CException clsComposite = InternalCompositeExceptionOpen(iMethodStackIndex);
                try
                {
                    // The list is read outside the lock and emptied one message at a time.
                    // Messages that a handler adds during the loop for this thread are delivered
                    // in the same pass.
                    while (colObjectMessages.Count > 0)
                    {
                        SOnErrorOccurredMessage sMessage = colObjectMessages[0];
                            Delegate[] aDelegates = sMessage.TerminatedObject.OnErrorOccurredDelegateGet().GetInvocationList();
                            foreach (Delegate dlgInvokeCurrent in aDelegates)
                            {
                                IExceptionHandle iehObject = dlgInvokeCurrent.Target as IExceptionHandle;
                                IExceptionHandleMethod iehMobject = dlgInvokeCurrent.Target as IExceptionHandleMethod;
                                // A subscriber target that implements neither interface gets no
                                // call. It is recorded as an error instead.
                                if ((iehObject == null) && (iehMobject == null))
                                {
                                    CException clsException = new CException("Подписчик на событие OnErrorOccurred не реализует интерфейс IExceptionHandle и не реализует интерфейс IExceptionHandleMethod");
                                    clsException.Type = ExceptionTypesEnum.etSystem;
                                    clsException.Source = EXCEPTIONSERVICE_SOURCE;
                                    clsException.ParameterAdd("Подписчик", dlgInvokeCurrent.Target);
                                    clsComposite.ChildExceptionAdd(clsException);
                                }
                                else if (iehObject == null
                                    || iehObject.IsInitialized == true)
                                {
                                    // Доп. условие для обработки потеки-утечки ошибки из интерфейса
                                    // BusinessObjects
                                    if (sMessage.OccurredException.StatusGet()
                                        == ExceptionTreeStatusesEnum.etsSystemUnHandled)
                                    {
                                        OnErrorOccurredDelegate dlgOnErrorOccurredDelegate =
                                            (OnErrorOccurredDelegate)dlgInvokeCurrent;
                                        try
                                        {
                                            dlgOnErrorOccurredDelegate(sMessage.TerminatedObject,
                                                                       sMessage.OccurredException);
                                        }
                                        catch (Exception exc)
                                        {
                                            clsComposite.ChildExceptionAdd(exc);
                                        }
                                    }
                                }
                            }
                            // The message is removed even if every delegate failed. Together with
                            // the count check in the loop, this ensures the loop ends.
                            colObjectMessages.Remove(sMessage);
                    }
                    lock (mdicOnErrorOccurredMessages)
                    {
                        mdicOnErrorOccurredMessages.Remove(thrCurrent);
                    }
                }
                catch (Exception exc)
                {
                    clsComposite.ChildExceptionAdd(exc);
                }
                InternalCompositeExceptionClose(ref clsComposite, iMethodStackIndex);
            }
        }
        #endregion
        /// <summary>
        /// Определяет наличие композитных ошибок.
        /// </summary>
        /// <returns>Технический признак.</returns>
        public static bool CompositeExceptionsExist()
        {
            return InternalCompositeExceptionsExist();
        }

        /// <summary>
        /// Отмечает статус обработки ошибки.
        /// </summary>
        /// <param name="iException">Ошибка.</param>
        public static void HandleStatusSet(CException iException)
        {
            InternalHandleStatusSet(iException);
        }

        /// <summary>
        /// Отмечает статус обработки ошибки.
        /// </summary>
        /// <param name="iException">Ошибка.</param>
        private static void InternalHandleStatusSet(CException iException)
        {
            // Устанавливаем признак обработанной ошибки в службе.
            List<CException> colCEs = iException.LeafExceptionsGet();
            // Only non-user leaves are marked handled. User errors keep their type, so a tree of
            // user errors keeps the user status.
            foreach (CException clsCE in colCEs)
            {
                if(clsCE.Type != ExceptionTypesEnum.etUser)
                {
                    clsCE.IsHandled = true;
                }
            }
            lock (mdicOnErrorOccurredMessages)
            {
                Thread thrCurrent = Thread.CurrentThread;
                List<SOnErrorOccurredMessage> colObjectMessages = null;
                if (mdicOnErrorOccurredMessages.ContainsKey(thrCurrent))
                {
                    colObjectMessages = mdicOnErrorOccurredMessages[thrCurrent];
                }
                if (colObjectMessages != null)
                {
                    SOnErrorOccurredMessage[] colMessages = new SOnErrorOccurredMessage[colObjectMessages.Count];
                    colObjectMessages.CopyTo(colMessages);
                    // Доп. условие для обработки потеки-утечки ошибки из интерфейса
                    // BusinessObjects
                    foreach (SOnErrorOccurredMessage clsMessage in colMessages)
                    {
                        // After marking, every queued message whose tree is no longer
                        // system-unhandled is dropped. This includes messages for other errors
                        // that share no leaves with this one.
                        if (clsMessage.OccurredException.StatusGet()
                            != ExceptionTreeStatusesEnum.etsSystemUnHandled)
                        {
                            colObjectMessages.Remove(clsMessage);
                        }
                    }
                    if (colObjectMessages.Count == 0)
                    {
                        mdicOnErrorOccurredMessages.Remove(thrCurrent);
                    }
                }
            }
        }

        /// <summary>
        /// Обрабатывает событие OccurredException не обложенных в Isolation обработкой ошибок.
        /// </summary>
        /// <param name="iObject">Объект</param>
        /// <param name="iException">Ошибка для обработки</param>
        public static void OnErrorOccurredNotIsolationHandle(object iObject, CException iException)
        {
            // Outside any composite, the error is rethrown immediately. Inside one, it is queued
            // so the outermost handling can deliver it.
            if (InternalCompositeExceptionsExist() == false)
            {
                throw iException;
            }
            OnErrorOccurredMessageAdd(iObject as IExceptionHandle, iException);
        }

        /// <summary>
        /// Обрабатывает событие OccurredException обложенных в Isolation обработкой ошибок.
        /// </summary>
        /// <param name="iObject">Объект</param>
        /// <param name="iException">Ошибка для обработки</param>
        /// <param name="iIsolationException">Ошибка для обработки</param>
        [MethodImpl(MethodImplOptions.NoInlining)] // This is a temporary fix because
        //   the inliner is putting the StackTrace demand inline
        public static void OnErrorOccurredIsolationHandle(object iObject,
            CException iException, CException iIsolationException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            bool blnCompExist = InternalCompositeExceptionsExist();
            // A null isolation error means the handler succeeded. The tree is marked handled and
            // is only rethrown when no outer composite would pick it up.
            if (iIsolationException == null)
            {
                // Устанавливаем признак обработанной ошибки в службе.
                InternalHandleStatusSet(iException);
                if (blnCompExist == false)
                {
                    throw iException;
                }
            }
            else
            {
                // The original error and the isolation handler's error are combined. If an outer
                // composite exists, the isolation error and a queued message stand in for the
                // rethrow.
                CException clsComposite = InternalCompositeExceptionOpen(iMethodStackIndex);
                clsComposite.ChildExceptionAdd(iException);
                clsComposite.ChildExceptionAdd(iIsolationException);
                try
                {
                    InternalCompositeExceptionClose(ref clsComposite, iMethodStackIndex);
                }
                catch (CException clsCEAfterIsolation)
                {
                    if (blnCompExist)
                    {
                        CompositeExceptionStackPeek().ChildExceptionAdd(iIsolationException);
                        OnErrorOccurredMessageAdd(iObject as IExceptionHandle, clsCEAfterIsolation);
                    }
                    else
                    {
                        throw clsCEAfterIsolation;
                    }
                }
            }
        }

        /// <summary>
        /// Создает ошибку в методе по умолчанию.
        /// В качестве объекта, по которому будет производиться анализ ошибки
        /// используется вызывающий объект.
        /// </summary>
        /// <param name="iObject">Вызывающий объект.</param>
        /// <param name="iChildException">Ошибка для добавления.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] // This is a temporary fix because
        //   the inliner is putting the StackTrace demand inline
        public static CException MethodExceptionCreate(object iObject, Exception iChildException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            return InternalMethodExceptionCreate(iObject, iChildException, iMethodStackIndex);
        }

        /// <summary>
        /// Создает ошибку в методе по умолчанию.
        /// В качестве объекта, по которому будет производиться анализ ошибки
        /// используется вызывающий объект.
        /// Перегрузка для объекта IExceptionHandle.
        /// </summary>
        /// <param name="iObject">Вызывающий объект.</param>
        /// <param name="iChildException">Ошибка для добавления.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] // This is a temporary fix because
        //   the inliner is putting the StackTrace demand inline
        public static CException MethodExceptionCreate(IExceptionHandle iObject, Exception iChildException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            return InternalMethodExceptionCreate(iObject, iChildException, iMethodStackIndex);
        }

        /// <summary>
        /// Создает ошибку в методе по умолчанию.
        /// В качестве объекта, по которому будет производиться анализ ошибки
        /// используется вызывающий объект.
        /// Перегрузка для объекта IExceptionHandleMethod.
        /// </summary>
        /// <param name="iObject">Вызывающий объект.</param>
        /// <param name="iChildException">Ошибка для добавления.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] // This is a temporary fix because
        //   the inliner is putting the StackTrace demand inline
        public static CException MethodExceptionCreate(IExceptionHandleMethod iObject, Exception iChildException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            return InternalMethodExceptionCreate(iObject, iChildException, iMethodStackIndex);
        }

        ///<summary>
        ///Объединяет исключения в композитную ошибку (CException)
        ///</summary>
        ///<param name="iExceptions">Исключения,из которых надо создать композитную ошибку</param>
        ///<returns>Композитную ошибку.Если входящие исключения были нуллами
        ///возвращает null</returns>
        public static CException ExceptionsUnite(params Exception[] iExceptions)
        {
            IExceptionHandleMethod objIEHM = null;
            object[,] aobjMethodParams = new object[,] {{"iExceptions", iExceptions}};
            Type otypCurrent = typeof(CExceptionService);
            string strMethodID = "ExceptionsUnite(" + "System.Exception[]" + ")";
            CException objRes = null;
            Exception objE = null;
            CException objBuff = null;
            CException objNull = null;
            try
            {
                BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, objIEHM,
                                  otypCurrent, strMethodID, ref objBuff);
                objRes = InternalExceptionsUnite(iExceptions);
            }
            catch (Exception exc)
            {
                objE = exc;
            }
            AfterBodyProcess(MethodErrorHandleTypesEnum.Public, objIEHM, objE, objBuff,
                             aobjMethodParams, objNull);
            return objRes;
        }

        ///<summary>
        ///Объединяет исключения в композитную ошибку (CException)
        ///</summary>
        ///<param name="iExceptions">Исключения,из которых надо создать композитную ошибку</param>
        ///<returns>Композитную ошибку.Если входящие исключения были нуллами
        ///возвращает null</returns>
        public static CException ExceptionsUnite(IEnumerable<Exception> iExceptions)
        {
            IExceptionHandleMethod objIEHM = null;
            object[,] aobjMethodParams = new object[,] {{"iExceptions", iExceptions}};
            Type otypCurrent = typeof(CExceptionService);
            string strMethodID = "ExceptionsUnite(" + "System.Collections.Generic.IEnumerable<System.Exception>" + ")";
            CException objRes = null;
            Exception objE = null;
            CException objBuff = null;
            CException objNull = null;
            try
            {
                BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, objIEHM,
                                  otypCurrent, strMethodID, ref objBuff);
                objRes = InternalExceptionsUnite(iExceptions);
            }
            catch (Exception exc)
            {
                objE = exc;
            }
            AfterBodyProcess(MethodErrorHandleTypesEnum.Public, objIEHM, objE, objBuff,
                             aobjMethodParams, objNull);
            return objRes;
        }

        ///<summary>
        ///Объединяет исключения в композитную ошибку (CException)
        ///</summary>
        ///<param name="iExceptions">Исключения,из которых надо создать композитную ошибку</param>
        ///<returns>Композитную ошибку.Если входящие исключения были нуллами
        ///возвращает null</returns>
        private static CException InternalExceptionsUnite(IEnumerable<Exception> iExceptions)
        {
            IExceptionHandleMethod objIEHM = null;
            object[,] aobjMethodParams = new object[,] {{"iExceptions", iExceptions}};
            Type otypCurrent = typeof(CExceptionService);
            string strMethodID = "InternalExceptionsUnite(" + "System.Collections.Generic.IEnumerable<System.Exception>" + ")";
            CException objRes = null;
            Exception objE = null;
            CException objBuff = null;
            CException objNull = null;
            try
            {
                BeforeBodyProcess(MethodErrorHandleTypesEnum.Private, objIEHM,
                                  otypCurrent, strMethodID, ref objBuff);
                try
                {
                    objBuff = CompositeExceptionOpen();
                    try
                    {
                        if (iExceptions != null)
                        {
                            foreach (Exception exception in iExceptions)
                            {
                                // Null entries are skipped. If all entries are null, or the list
                                // is null, the composite closes empty, nothing is thrown, and null
                                // is returned.
                                if (exception != null)
                                {
                                    try
                                    {
                                        // Each entry is thrown and caught so that it reaches the
                                        // composite as a caught exception, the same way elements
                                        // inside a composite region arrive. The original stack
                                        // trace is kept.
                                        ExceptionDispatchInfo.Capture(exception).Throw();
                                    }
                                    catch (Exception exc)
                                    {
                                        CompositeExceptionElementAdd(objBuff, exc);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        // An error raised by the enumeration itself is wrapped as a
                        // malformed-composite error rather than lost.
                        CompositeExceptionElementAdd(objBuff, InvalidCompositeHandleExceptionCreate(exception));
                    }
                    // A non-empty composite throws on close. Catching it right here turns that
                    // throw into the return value.
                    CompositeExceptionClose(ref objBuff);
                }
                catch (CException clsCE)
                {
                    objRes = clsCE;
                }
            }
            catch (Exception exc)
            {
                objE = exc;
            }
            AfterBodyProcess(MethodErrorHandleTypesEnum.Private, objIEHM, objE, objBuff,
                             aobjMethodParams, objNull);
            return objRes;
        }

        /// <summary>
        /// Выполняет блок кода в обработчике ошибок.
        /// </summary>
        /// <param name="iCode">Блок кода для выполнения.</param>
        public static void CodeWithExceptionHandlingExecute(MethodWithoutParamsDelegate iCode)
        {
            IExceptionHandleMethod objIEHM = null;
            object[,] aobjMethodParams = new object[,] {{"iCode", iCode}};
            Type otypCurrent = typeof(CExceptionService);
            string strMethodID = "CodeWithExceptionHandlingExecute(" + typeof(MethodWithoutParamsDelegate).ToString() + ")"; ;
            Exception objE = null;
            CException objNull = null;
            CException objBuff = null;
            try
            {
                BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, objIEHM, otypCurrent, strMethodID,
                    ref objBuff);
                iCode();
            }
            catch (Exception exc)
            {
                objE = exc;
            }
            AfterBodyProcess(MethodErrorHandleTypesEnum.Public, objIEHM, objE, objBuff,
                aobjMethodParams, objNull);
        }

        /// <summary>
        /// Выполняет блок кода в композитной ошибке.
        /// </summary>
        /// <param name="iCode">Блок кода для выполнения.</param>
        public static void CodeInCompositeErrorExecute(MethodWithoutParamsDelegate iCode)
        {
            IExceptionHandleMethod objIEHM = null;
            object[,] aobjMethodParams = new object[,] {{"iCode", iCode}};
            Type otypCurrent = typeof(CExceptionService);
            string strMethodID = "CodeInCompositeErrorExecute(" + typeof(MethodWithoutParamsDelegate).ToString() + ")"; ;
            Exception objE = null;
            CException objNull = null;
            CException objBuff = null;
            try
            {
                BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, objIEHM, otypCurrent, strMethodID,
                    ref objBuff);
                // The code runs inside its own composite. Its error is collected and rethrown on
                // close, and then goes through public after-body handling.
                objBuff = CompositeExceptionOpen();
                try
                {
                    try
                    {
                        iCode();
                    }
                    catch (Exception exc)
                    {
                        CompositeExceptionElementAdd(objBuff, exc);
                    }
                }
                catch (Exception exc)
                {
                    CompositeExceptionElementAdd(objBuff, InvalidCompositeHandleExceptionCreate(exc));
                }
                CompositeExceptionClose(ref objBuff);
            }
            catch (Exception exc)
            {
                objE = exc;
            }
            AfterBodyProcess(MethodErrorHandleTypesEnum.Public, objIEHM, objE, objBuff,
                aobjMethodParams, objNull);
        }

        /// <summary>
        /// Создает ошибку по её описанию.
        /// </summary>
        /// <param name="iExceptionInfo">Описание ошибки.</param>
        /// <returns>Объект с ошибкой.</returns>
        public static CException ExceptionFromInfoCreate(SExceptionInfo iExceptionInfo)
        {
            IExceptionHandleMethod objIEHM = null;
            object[,] aobjMethodParams = new object[,] { { "iExceptionInfo", iExceptionInfo } };
            Type otypCurrent = typeof(CExceptionService);
            string strMethodID = "ExceptionFromInfoCreate(" + typeof(SExceptionInfo).ToString() + ")";
            Exception objE = null;
            CException clsRes = null;
            CException objNull = null;
            CException objBuff = null;
            try
            {
                BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, objIEHM,
                                  otypCurrent, strMethodID, ref objBuff);
                clsRes = CExceptionSerializer.ExceptionFromInfoCreate(iExceptionInfo);
            }
            catch (Exception exc)
            {
                objE = exc;
            }
            AfterBodyProcess(MethodErrorHandleTypesEnum.Public, objIEHM, objE, objBuff,
                             aobjMethodParams, objNull);
            return clsRes;
        }

        /// <summary>
        /// Получение короткого названия для сборки.
        /// </summary>
        /// <param name="iAssembly">Сборка для получения имени.</param>
        /// <returns>Название.</returns>
        public static string AssemblyNameGet(Assembly iAssembly)
        {
            IExceptionHandleMethod objIEHM = null;
            object[,] aobjMethodParams = new object[,] {{"iAssembly", iAssembly}};
            Type otypCurrent = typeof(CExceptionService);
            string strMethodID = "AssemblyNameGet(System.Reflection.Assembly)";
            string strRes = null;
            Exception objE = null;
            CException objNull = null;
            CException objBuff = null;
            try
            {
                BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, objIEHM, otypCurrent, strMethodID,
                                  ref objBuff);
                // The short name is the text before the first comma of the full assembly name. For
                // example, "Lib, Version=…" gives "Lib". Without a comma, the manifest module name
                // is used.
                int blnCommaPos = iAssembly.FullName.IndexOf(',');

                if (blnCommaPos >= 0)
                {
                    strRes = iAssembly.FullName.Substring(0, blnCommaPos);
                }
                else
                {
                    strRes = iAssembly.ManifestModule.Name;
                }
            }
            catch (Exception exc)
            {
                objE = exc;
            }
            AfterBodyProcess(MethodErrorHandleTypesEnum.Public, objIEHM, objE, objBuff,
                aobjMethodParams, objNull);
            return strRes;
        }

        /// <summary>
        /// Получает все листовы ошибки, опеределяющие ошибки в
        /// процедурах.
        /// </summary>
        /// <param name="iExceptionInfo">Описание ошибки.</param>
        /// <returns>Список ошибок.</returns>
        public static List<SExceptionInfo> LeafExceptionsGet(SExceptionInfo iExceptionInfo)
        {
            IExceptionHandleMethod objIEHM = null;
            object[,] aobjMethodParams = new object[,] { { "iExceptionInfo", iExceptionInfo } };
            Type otypCurrent = typeof(CExceptionService);
            string strMethodID = "LeafExceptionsGet(" + typeof(SExceptionInfo).ToString() + ")";
            List<SExceptionInfo> clsRes = null;
            Exception objE = null;
            CException objNull = null;
            CException objBuff = null;
            try
            {
                BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, objIEHM,
                                  otypCurrent, strMethodID, ref objBuff);
                clsRes = new List<SExceptionInfo>();
                LeafExceptionsGet(iExceptionInfo, clsRes);
            }
            catch (Exception exc)
            {
                objE = exc;
            }
            AfterBodyProcess(MethodErrorHandleTypesEnum.Public, objIEHM, objE, objBuff,
                             aobjMethodParams, objNull);
            return clsRes;
        }

        /// <summary>
        /// Добавляет все листовы ошибки, опеределяющие ошибки в
        /// процедурах.
        /// </summary>
        /// <param name="iExceptionInfo">Описание ошибки.</param>
        /// <param name="iList">Список, в который добавляются ошибки.</param>
        private static void LeafExceptionsGet(SExceptionInfo iExceptionInfo, List<SExceptionInfo> iList)
        {
            IExceptionHandleMethod objIEHM = null;
            object[,] aobjMethodParams = new object[,]
                { { "iExceptionInfo", iExceptionInfo }, { "iList", iList } };
                Type otypCurrent = typeof(CExceptionService);
            string strMethodID = "LeafExceptionsGet(" + typeof(SExceptionInfo).ToString() +
                ", System.Collections.Generic.List<" + typeof(SExceptionInfo).ToString() + ">)";
            Exception objE = null;
            CException objNull = null;
            CException objBuff = null;
            try
            {
                BeforeBodyProcess(MethodErrorHandleTypesEnum.Private, objIEHM,
                                  otypCurrent, strMethodID, ref objBuff);
                // A node with no children is a leaf. The walk is depth-first and keeps the order
                // of the children.
                if(iExceptionInfo.ChildExceptions.Count == 0)
                {
                    iList.Add(iExceptionInfo);
                }
                else
                {
                    foreach(SExceptionInfo sInfo in iExceptionInfo.ChildExceptions)
                    {
                        LeafExceptionsGet(sInfo, iList);
                    }
                }
            }
            catch (Exception exc)
            {
                objE = exc;
            }
            AfterBodyProcess(MethodErrorHandleTypesEnum.Private, objIEHM, objE, objBuff,
                             aobjMethodParams, objNull);
        }

        /// <summary>
        /// Возвращает статус дерева ошибок.
        /// </summary>
        /// <param name="iExceptionInfo">Дерево ошибок.</param>
        /// <returns>Статус дерева ошибок.</returns>
        public static ExceptionTreeStatusesEnum ExceptionStatusGet(SExceptionInfo iExceptionInfo)
        {
            IExceptionHandleMethod objIEHM = null;
            object[,] aobjMethodParams = new object[,]
                { { "iExceptionInfo", iExceptionInfo } };
                Type otypCurrent = typeof(CExceptionService);
            string strMethodID = "ExceptionStatusGet(" + typeof(SExceptionInfo).ToString() + ")";
            ExceptionTreeStatusesEnum clsRes = ExceptionTreeStatusesEnum.etsNone;
            Exception objE = null;
            CException objNull = null;
            CException objBuff = null;
            try
            {
                BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, objIEHM,
                                  otypCurrent, strMethodID, ref objBuff);
                clsRes = InternalExceptionStatusGet(iExceptionInfo);
            }
            catch(Exception exc)
            {
                objE = exc;
            }
            AfterBodyProcess(MethodErrorHandleTypesEnum.Public, objIEHM, objE, objBuff,
                aobjMethodParams, objNull);
            return clsRes;
        }

        /// <summary>
        /// Возвращает статус дерева ошибок.
        /// </summary>
        /// <param name="iExceptionInfo">Дерево ошибок.</param>
        /// <returns>Статус дерева ошибок.</returns>
        private static ExceptionTreeStatusesEnum InternalExceptionStatusGet(SExceptionInfo iExceptionInfo)
        {
            IExceptionHandleMethod objIEHM = null;
            object[,] aobjMethodParams = new object[,]
                { { "iExceptionInfo", iExceptionInfo } };
            Type otypCurrent = typeof(CExceptionService);
            string strMethodID = "InternalExceptionStatusGet(" + typeof(SExceptionInfo).ToString() + ")";
            ExceptionTreeStatusesEnum clsRes = ExceptionTreeStatusesEnum.etsNone;
            Exception objE = null;
            CException objNull = null;
            CException objBuff = null;
            try
            {
                BeforeBodyProcess(MethodErrorHandleTypesEnum.Private, objIEHM,
                                  otypCurrent, strMethodID, ref objBuff);
                if(iExceptionInfo.ChildExceptions.Count == 0)
                {
                    // A leaf whose ExceptionType is 2 maps to the user status. Any other leaf is
                    // system-handled or system-unhandled depending on IsHandled.
                    if(iExceptionInfo.ExceptionType == 2)
                    {
                        clsRes = ExceptionTreeStatusesEnum.etsUser;
                    }
                    else
                    {
                        if(iExceptionInfo.IsHandled == true)
                        {
                            clsRes = ExceptionTreeStatusesEnum.etsSystemHandled;
                        }
                        else
                        {
                            clsRes = ExceptionTreeStatusesEnum.etsSystemUnHandled;
                        }
                    }
                }
                else
                {
                    foreach(SExceptionInfo sInfo in iExceptionInfo.ChildExceptions)
                    {
                        ExceptionTreeStatusesEnum etsChild = InternalExceptionStatusGet(sInfo);
                        // Comparing to 0 means the result still holds the enum's zero value. The
                        // first child then sets it.
                        if(clsRes == 0)
                        {
                            clsRes = etsChild;
                        }
                        else if(etsChild == ExceptionTreeStatusesEnum.etsSystemHandled &&
                            clsRes == ExceptionTreeStatusesEnum.etsUser)
                        {
                            clsRes = ExceptionTreeStatusesEnum.etsSystemHandled;
                        }
                        else if(etsChild == ExceptionTreeStatusesEnum.etsSystemUnHandled)
                        {
                            clsRes = ExceptionTreeStatusesEnum.etsSystemUnHandled;
                            break;
                        }
                    }
                }
            }
            catch(Exception exc)
            {
                objE = exc;
            }
            AfterBodyProcess(MethodErrorHandleTypesEnum.Private, objIEHM, objE, objBuff,
                aobjMethodParams, objNull);
            return clsRes;
        }

        /// <summary>
        /// Получает дополнительные сведения об ошибке и ее источнике.
        /// </summary>
        /// <param name="iException">Исходная ошибка.</param>
        /// <returns>Дополнительные сведения.</returns>
        public static SExceptionInfo ExceptionInfoGet(CException iException)
        {
            IExceptionHandleMethod objIEHM = null;
            object[,] aobjMethodParams = new object[,] { { "iException", iException } };
            Type otypCurrent = typeof(CExceptionService);
            string strMethodID = "ExceptionInfoGet(" + typeof(CException).ToString() + ")";
            SExceptionInfo clsRes = null;
            MemoryStream clsStream = null;
            Exception objE = null;
            CException clsMethodException = null;
            CException objBuff = null;
            try
            {
                BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, objIEHM,
                                  otypCurrent, strMethodID, ref objBuff);
                Dictionary<CException, SExceptionInfo> dicExceptions = new Dictionary<CException, SExceptionInfo>();
                Dictionary<object, SStructureInfo> dicDatas = new Dictionary<object, SStructureInfo>();
                Dictionary<string, object> dicSerializableParameters = new Dictionary<string, object>(); 
                // When the tree has a single leaf that is a user error, the serializer is called
                // with its last flag set to false.
                bool menJustUserExceptionsOnInfoGetFlag = false;
                List<CException> lstExceptions = iException.LeafExceptionsGet();
                if ((lstExceptions.Count == 1) && (lstExceptions[0].Type == ExceptionTypesEnum.etUser))
                {
                    menJustUserExceptionsOnInfoGetFlag = true;
                }
                clsRes = CExceptionSerializer.ExceptionInfoGet(iException, dicExceptions, dicDatas, 
                    dicSerializableParameters, !menJustUserExceptionsOnInfoGetFlag);

                if (dicSerializableParameters.Count > 0)
                {
                    byte[] dataSerialized = ParametersSerialize(dicSerializableParameters);
                    // Serialized parameters at or over 1048576 bytes are shrunk. The largest
                    // serialized values are replaced by a placeholder text until the removed
                    // length covers the excess. For example, 1,200,000 bytes gives an excess of
                    // 151,424, so values are dropped from the largest down until their total
                    // length reaches 151,424.
                    if (dataSerialized.Length < EXCEPTION_PARAMETERS_SERIALIZED_LENGTH_MAX)
                    {
                        clsRes.SerializableParametersData = dataSerialized;
                    }
                    else
                    {
                        Dictionary<string, string> dicSerializedParameterData = new Dictionary<string, string>();
                        ParameterCollectionXMLParse(dataSerialized, dicSerializedParameterData);
                        List<string> lstKeys = new List<string>(dicSerializedParameterData.Keys);
                        // Keys are sorted ascending by value length, so the loop takes from the
                        // end and drops the largest first.
                        lstKeys.Sort((iKey1, iKey2) =>
                        {
                            string sValue1 = dicSerializedParameterData[iKey1];
                            string sValue2 = dicSerializedParameterData[iKey2];
                            return sValue1.Length.CompareTo(sValue2.Length);
                        });

                        long lngCurrentLength = dataSerialized.Length - EXCEPTION_PARAMETERS_SERIALIZED_LENGTH_MAX;
                        while (lngCurrentLength > 0 && lstKeys.Count > 0)
                        {
                            string sKeyCurrent = lstKeys[lstKeys.Count - 1];
                            string sValueCurrent = dicSerializedParameterData[sKeyCurrent];
                            lstKeys.RemoveAt(lstKeys.Count - 1);
                            dicSerializableParameters[sKeyCurrent] = "<Данные структуры удалены из-за большой длины>";
                            // The excess is reduced by the string length of the removed XML value.
                            // That length is only an estimate of the bytes saved, and the
                            // placeholder text adds its own length back.
                            lngCurrentLength -= sValueCurrent.Length;
                        }
                        clsRes.SerializableParametersData = ParametersSerialize(dicSerializableParameters);
                    }
                }
            }
            catch (Exception exc)
            {
                // Errors are routed through MethodExceptionCreate, so the finalizer section below
                // is what decides whether the error is thrown.
                clsMethodException = MethodExceptionCreate(objIEHM, exc);
            }
            finally
            {
                try
                {
                    // Освобождаем поток.
                    objBuff = CompositeExceptionOpen();
                    // The composite opened just before gives ObjectDispose's error-collecting mode
                    // a target. AfterFinalizerProcess closes it.
                    ObjectDispose(clsStream, true);
                }
                catch (Exception exc)
                {
                    objE = exc;
                }
                AfterFinalizerProcess(MethodErrorHandleTypesEnum.Public, objIEHM, clsMethodException, objBuff,
                                      objE, aobjMethodParams);
            }
            return clsRes;
        }

        /// <summary>
        /// Сериализует коллекцию, содержащую сериализуемые параметры исключения.
        /// </summary>
        /// <param name="iCollection">Коллекция для сериализации.</param>
        private static byte[] ParametersSerialize(Dictionary<string, object> iCollection)
        {
            IExceptionHandleMethod objIEHM = null;
            object[,] aobjMethodParams = new object[,] { { "iCollection", iCollection } };
            Type otypCurrent = typeof(CExceptionService);
            string strMethodID = "ParametersSerialize(System.Collections.Generic.Dictionary<System.String,System.Object>)";
            byte[] bytRes = null;
            HashSet<Type> hshKnownValueTypes = null;
            Exception objE = null;
            CException objNull = null;
            CException objBuff = null;
            try
            {
                BeforeBodyProcess(MethodErrorHandleTypesEnum.Private, objIEHM,
                                  otypCurrent, strMethodID, ref objBuff);
                hshKnownValueTypes = new HashSet<Type>();
                foreach(KeyValuePair<string, object> kvpCurrent in iCollection)
                {
                    // A null parameter value makes GetType throw. Each value's runtime type is
                    // collected for the serializer's known-type list.
                    Type typValueCurrent = kvpCurrent.Value.GetType();
                    hshKnownValueTypes.Add(typValueCurrent);
                }
                bytRes = Serializer.ObjectSerialize(iCollection, true, hshKnownValueTypes);
            }
            catch (Exception exc)
            {
                objE = exc;
            }
            AfterBodyProcess(MethodErrorHandleTypesEnum.Private, objIEHM, objE, objBuff,
                             aobjMethodParams, objNull);
            return bytRes;
        }

        /// <summary>
        /// Определяет состав сериализованных параметров в ошибке.
        /// </summary>
        /// <param name="iSerializedData">Сериализованные параметры.</param>
        /// <param name="iTargetCollection">Целевая коллекция.</param>
        public static void ParameterCollectionXMLParse(byte[] iSerializedData,
            Dictionary<string, string> iTargetCollection)
        {
            IExceptionHandleMethod objIEHM = null;
            object[,] aobjMethodParams = new object[,]
                { { "iSerializedData", iSerializedData }, { "iTargetCollection", iTargetCollection } };
            Type otypCurrent = typeof(CExceptionService);
            string strMethodID = "ParameterCollectionXMLParse(" + typeof(System.Byte[]).ToString() +
                ", System.Collections.Generic.Dictionary<System.String,System.String>)";
            MemoryStream clsStream = null;
            XmlReader resXmlReader = null;
            Exception objE = null;
            CException clsMethodException = null;
            CException objBuff = null;
            try
            {
                BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, objIEHM,
                                  otypCurrent, strMethodID, ref objBuff);
                XmlReaderSettings xrsReaderSettings = new XmlReaderSettings();
                xrsReaderSettings.Reset();
                clsStream = new MemoryStream(iSerializedData);
                resXmlReader = XmlReader.Create(clsStream, xrsReaderSettings);
                // Each element at this level is expected to hold a Key child followed directly by
                // a Value sibling. The Value's outer XML is stored as text, so its length can be
                // compared during trimming.
                while(resXmlReader.ReadState != ReadState.EndOfFile)
                {
                    if(resXmlReader.NodeType == XmlNodeType.Element)
                    {
                        string strKey;
                        string strValue = null;
                        // Key
                        if(resXmlReader.ReadToDescendant("Key") == false)
                        {
                            SystemExceptionThrow("Не найден элемент типа 'Key'.");
                        }
                        strKey = resXmlReader.ReadElementContentAsString();
                        // Value
                        if(resXmlReader.NodeType != XmlNodeType.Element ||
                            resXmlReader.Name != "Value")
                        {
                            SystemExceptionThrow("Не найден элемент типа 'Value'.");
                        }
                        strValue = resXmlReader.ReadOuterXml();
                        // Dictionary.Add throws on a duplicate key.
                        iTargetCollection.Add(strKey, strValue);
                    }
                    else
                    {
                        resXmlReader.Read();
                    }
                }
            }
            catch (Exception exc)
            {
                clsMethodException = MethodExceptionCreate(objIEHM, exc);
            }
            finally
            {
                try
                {
                    // Освобождаем поток.
                    objBuff = CompositeExceptionOpen();
                    ObjectDispose(clsStream, true);
                    ObjectDispose(resXmlReader, true);
                }
                catch (Exception exc)
                {
                    objE = exc;
                }
                AfterFinalizerProcess(MethodErrorHandleTypesEnum.Public, objIEHM, clsMethodException, objBuff,
                                      objE, aobjMethodParams);
            }
        }
    }
}
