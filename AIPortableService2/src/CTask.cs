/*
 * Wraps Task Parallel Library calls in three ways: tasks start on the thread pool under
 * CThreadingManager's shared cancellation token, a finished task comes back as a value plus a
 * CException, and continuations run caller callbacks on a chosen thread. Every method has the same
 * shell: it calls BeforeBodyProcess, runs its body inside try, stores any exception, and hands it
 * to AfterBodyProcess with a name/value table of the arguments. In the SCodeInfo-returning
 * TaskContinue, the continuation sorts the finished task into success or failure. Success goes
 * through ThreadingModeApply; failure goes through TaskFailureHandle, which dispatches the failure
 * callback the same way and sets FinishEvent. The static list collects exceptions that failure
 * callbacks throw, across all calls.
 */
#pragma warning disable 1634,1691,0179
namespace AIPortableService2
{
  using System;
  using System.Collections.Generic;
  using System.Threading.Tasks;
  using GalroRio;
  using AIThreadingManager1;
  
  
  public static class CTask
  {
    
    /// <summary>
    /// Shared by every TaskFailureHandle call for the life of the process. It is created once in
    /// the static constructor and is only ever passed to CThreadingManager.ExceptionHandle and
    /// QueueExecutionExceptionsThrow when a failure callback throws.
    /// </summary>
    private static List<SCodeInfo> mlstTasksExecutedWithExceptions;
    
    /// <summary>
    /// Runs once, before CTask is first used, so the list exists before any failure handling can
    /// hand it on. If creating it throws, the exception goes to AfterBodyProcess and the field
    /// stays null.
    /// </summary>
    static CTask()
    {
      {
        GalroRio.CException __exception = null;
        GalroRio.CException __resultException = null;
        System.Exception __exceptionT = null;
        // A static constructor has no arguments, so the parameter table handed to AfterBodyProcess
        // is null here.
        object[,] __params = null;
        try
        {
          GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.StaticConstructor, null, typeof(AIPortableService2.CTask), "CTask()", ref __exception);
          CTask.mlstTasksExecutedWithExceptions = new List<SCodeInfo>();
        }
        catch (Exception __ex)
        {
          __exceptionT = __ex;
        }
        GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.StaticConstructor, null, __exceptionT, __exception, __params, __resultException);
      }
    }
    
    /// <summary>
    /// Tells whether a task in the given status has not reached a final state yet. The five listed
    /// statuses are every non-final TaskStatus. RanToCompletion, Faulted and Canceled fall to
    /// default and return false, so TaskResultOrExceptionGet never blocks on a task that has
    /// already ended.
    /// </summary>
    public static bool ShouldWait(System.Threading.Tasks.TaskStatus iTaskStatus)
    {
      {
        GalroRio.CException __exception = null;
        GalroRio.CException __resultException = null;
        System.Exception __exceptionT = null;
        bool __result = false;
        // Name/value rows handed to AfterBodyProcess so that a reported failure can carry the
        // argument. Every method here builds the same two-column table from its own inputs.
        object[,] __params = new object[,] {
                {
                    "iTaskStatus",
                    iTaskStatus}};
        try
        {
          GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Default, null, typeof(AIPortableService2.CTask), "ShouldWait(System.Threading.Tasks.TaskStatus)", ref __exception);
          switch (iTaskStatus)
          {
            case System.Threading.Tasks.TaskStatus.Running:
            case System.Threading.Tasks.TaskStatus.Created:
            case System.Threading.Tasks.TaskStatus.WaitingForActivation:
            case System.Threading.Tasks.TaskStatus.WaitingToRun:
            case System.Threading.Tasks.TaskStatus.WaitingForChildrenToComplete:
            {
              __result = true;
              break;
            }
            default:
            {
              __result = false;
              break;
            }
          }
        }
        catch (Exception __ex)
        {
          __exceptionT = __ex;
        }
        // If the body threw, __result is still false at this point, so a caught failure returns
        // "don't wait" whenever AfterBodyProcess returns normally.
        GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Default, null, __exceptionT, __exception, __params, __resultException);
        return __result;
      }
    }
    
    /// <summary>
    /// Starts iDelegate on the thread pool at once. Passing TaskScheduler.Default explicitly keeps
    /// StartNew from using TaskScheduler.Current when this is called from inside a task on another
    /// scheduler. If the shared token is already cancelled before the delegate starts, the returned
    /// task ends Canceled and the delegate never runs. PreferFairness asks the pool to run tasks in
    /// roughly the order they were submitted.
    /// </summary>
    public static System.Threading.Tasks.Task NewTaskSchedule(System.Action iDelegate)
    {
      {
        GalroRio.CException __exception = null;
        GalroRio.CException __resultException = null;
        System.Exception __exceptionT = null;
        System.Threading.Tasks.Task __result = null;
        object[,] __params = new object[,] {
                {
                    "iDelegate",
                    iDelegate}};
        try
        {
          GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Default, null, typeof(AIPortableService2.CTask), "NewTaskSchedule(System.Action)", ref __exception);
          __result = System.Threading.Tasks.Task.Factory.StartNew(iDelegate, CThreadingManager.CancellationTokenGet(), System.Threading.Tasks.TaskCreationOptions.PreferFairness, System.Threading.Tasks.TaskScheduler.Default);
        }
        catch (Exception __ex)
        {
          __exceptionT = __ex;
        }
        GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Default, null, __exceptionT, __exception, __params, __resultException);
        // Stays null if BeforeBodyProcess or StartNew threw; for example, a null iDelegate makes
        // StartNew throw ArgumentNullException.
        return __result;
      }
    }
    
    /// <summary>
    /// Same scheduling rules as the Action overload, for a delegate that produces a value; the
    /// returned Task&lt;T&gt; carries that value once the delegate has run.
    /// </summary>
    public static System.Threading.Tasks.Task<T> NewTaskSchedule<T>(System.Func<T> iDelegate)
    {
      {
        GalroRio.CException __exception = null;
        GalroRio.CException __resultException = null;
        System.Exception __exceptionT = null;
        System.Threading.Tasks.Task<T> __result = null;
        object[,] __params = new object[,] {
                {
                    "iDelegate",
                    iDelegate}};
        try
        {
          GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Default, null, typeof(AIPortableService2.CTask), "NewTaskSchedule(System.Func<T>)", ref __exception);
          __result = System.Threading.Tasks.Task<T>.Factory.StartNew(iDelegate, CThreadingManager.CancellationTokenGet(), System.Threading.Tasks.TaskCreationOptions.PreferFairness, System.Threading.Tasks.TaskScheduler.Default);
        }
        catch (Exception __ex)
        {
          __exceptionT = __ex;
        }
        GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Default, null, __exceptionT, __exception, __params, __resultException);
        return __result;
      }
    }
    
    /// <summary>
    /// Chains iSuccessAction onto iTask and returns a Task&lt;TResult&gt; for the chained value, so
    /// calls can be composed. The continuation runs whatever iTask's outcome. It unpacks iTask with
    /// TaskResultOrExceptionGet and throws the resulting CException when iTask faulted or was
    /// cancelled, so iSuccessAction only ever receives a real result.
    /// </summary>
    public static System.Threading.Tasks.Task<TResult> TaskContinue<TInput, TResult>(System.Threading.Tasks.Task<TInput> iTask, System.Func<TInput, TResult> iSuccessAction)
    {
      {
        GalroRio.CException __exception = null;
        GalroRio.CException __resultException = null;
        System.Exception __exceptionT = null;
        System.Threading.Tasks.Task<TResult> __result = null;
        object[,] __params = new object[,] {
                {
                    "iTask",
                    iTask},
                {
                    "iSuccessAction",
                    iSuccessAction}};
        try
        {
          GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Default, null, typeof(AIPortableService2.CTask), "TaskContinue(System.Threading.Tasks.Task<TInput>, System.Func<TInput, TResult>)", ref __exception);
          __result = iTask.ContinueWith(iInitialTask =>
                      {
                          // Stays default(TResult) unless iSuccessAction returns, so the chained
                          // task yields the default value whenever the wrapped code did not finish
                          // normally and no exception escaped CodeWithExceptionHandlingExecute.
                          TResult clsContinuationResult = default(TResult);
                          GalroRio.CExceptionService.CodeWithExceptionHandlingExecute(() =>
                          {
                              CException clsResultException;
                              // No timeout is passed. A continuation only starts after iTask has
                              // reached a final state, so ShouldWait is false and no wait happens.
                              var clsTaskResult = CTask.TaskResultOrExceptionGet(iInitialTask, null, out clsResultException);
                              if (clsResultException != null)
                              {
                                  throw clsResultException;
                              }
                              // A throw from iSuccessAction is wrapped: the original becomes a
                              // child exception, and the input value that triggered it is attached
                              // as clsTaskResult.
                              try
                              {
                                  clsContinuationResult = iSuccessAction(clsTaskResult);
                              }
                              catch (Exception exception)
                              {
                                  clsResultException = GalroRio.CExceptionService.SystemExceptionCreate("Ошибка при выполнении действия, указанного в продолжение асинхронного задания.");
                                  clsResultException.ChildExceptionAdd(exception);
                                  clsResultException.ParameterAdd("clsTaskResult", clsTaskResult);
                                  throw clsResultException;
                              }
                          });
                          return clsContinuationResult;
                      }, CThreadingManager.CancellationTokenGet(), System.Threading.Tasks.TaskContinuationOptions.PreferFairness, System.Threading.Tasks.TaskScheduler.Default);
        }
        catch (Exception __ex)
        {
          __exceptionT = __ex;
        }
        GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Default, null, __exceptionT, __exception, __params, __resultException);
        return __result;
      }
    }
    
    /// <summary>
    /// Turns a task into a value plus a CException instead of letting task exceptions escape to the
    /// caller. It waits only while ShouldWait reports a non-final status: at most iTimeout when one
    /// is given, and without limit otherwise. It then checks faulted, cancelled and not completed
    /// in that order and builds an exception for the first that holds; otherwise it reads Result.
    /// oException is null only when no branch built an exception.
    /// </summary>
    public static T TaskResultOrExceptionGet<T>(System.Threading.Tasks.Task<T> iTask, System.Nullable<System.TimeSpan> iTimeout, out GalroRio.CException oException)
    {
      {
        GalroRio.CException __exception = null;
        GalroRio.CException __resultException = null;
        System.Exception __exceptionT = null;
        object[,] __params = new object[,] {
                {
                    "iTask",
                    iTask},
                {
                    "iTimeout",
                    iTimeout}};
        T clsResult = default(T);
        GalroRio.CException clsResultException = null;
        try
        {
          GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Default, null, typeof(AIPortableService2.CTask), "TaskResultOrExceptionGet(System.Threading.Tasks.Task<T>, System.Nullable<System.TimeSpan>, GalroRio.CException)", ref __exception);
          // A task that has already finished is never waited on, so unpacking a completed task
          // costs no blocking.
          if (CTask.ShouldWait(iTask.Status))
          {
            if (iTimeout.HasValue)
            {
              // Example: with a 2 s timeout on a task that runs for 5 s, Wait returns false after
              // 2 s and the timeout exception is built here. Task.Wait throws AggregateException
              // when the task ends faulted or cancelled within the wait. In that case control
              // jumps to the catch below with clsResultException still null, instead of reaching
              // the IsFaulted branch.
              if (!iTask.Wait(iTimeout.Value))
              {
                clsResultException = GalroRio.CExceptionService.SystemExceptionCreate("Не удалось дождаться завершения выполнения задания.");
                clsResultException.ParameterAdd("iTimeout", iTimeout);
              }
            }
            else
            {
              // The unbounded Wait behaves the same way: a task that faults or is cancelled while
              // being waited on throws here, so oException stays null and the exception reaches
              // AfterBodyProcess instead.
              iTask.Wait();
            }
          }
          // A fault takes precedence over a timeout. If the task failed after the timed wait gave
          // up, the timeout exception built above is replaced by one wrapping iTask.Exception,
          // which is an AggregateException.
          if (iTask.IsFaulted)
          {
            clsResultException = GalroRio.CExceptionService.SystemExceptionCreate("Ошибка при выполнении асинхронного задания.");
            clsResultException.ChildExceptionAdd(iTask.Exception);
          }
          else
          {
            if (iTask.IsCanceled)
            {
              clsResultException = GalroRio.CExceptionService.SystemExceptionCreate("Асинхронное задание отменено.");
            }
            else
            {
              // Reached only when a timed wait gave up while the task was still unfinished. The
              // null check keeps the timeout exception that was already built.
              if (!iTask.IsCompleted)
              {
                if (clsResultException == null)
                {
                  clsResultException = GalroRio.CExceptionService.SystemExceptionCreate("Асинхронное задание не выполнено по нераспознанной причине.");
                }
              }
              else
              {
                // If the task completed between the timed-out wait and these checks, Result is
                // read here, yet oException still carries the timeout exception built earlier.
                clsResult = iTask.Result;
              }
            }
          }
          // Every exception built above also carries the task itself as a parameter.
          if (clsResultException != null)
          {
            clsResultException.ParameterAdd("iTask", iTask);
          }
        }
        catch (Exception __ex)
        {
          __exceptionT = __ex;
        }
        GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Default, null, __exceptionT, __exception, __params, __resultException);
        // Assigned after AfterBodyProcess, so the out parameter is set even when the body threw.
        // It then holds whatever exception had been built before the throw, which is often null.
        oException = clsResultException;
        return clsResult;
      }
    }
    
    /// <summary>
    /// Schedules iSuccessAction or iFailureAction after iTask and returns right away. The returned
    /// SCodeInfo records the calling thread id, and its FinishEvent is set after a successful
    /// continuation, or on failure paths through TaskFailureHandle.
    /// </summary>
    public static SCodeInfo TaskContinue<T>(object iOwner, TaskThreadingTypesEnum iThreadingModel, System.Threading.Tasks.Task<T> iTask, System.Action<object, T> iSuccessAction, System.Action<object, System.Threading.Tasks.Task<T>, GalroRio.CException> iFailureAction)
    {
      {
        GalroRio.CException __exception = null;
        GalroRio.CException __resultException = null;
        System.Exception __exceptionT = null;
        object[,] __params = new object[,] {
                {
                    "iOwner",
                    iOwner},
                {
                    "iThreadingModel",
                    iThreadingModel},
                {
                    "iTask",
                    iTask},
                {
                    "iSuccessAction",
                    iSuccessAction},
                {
                    "iFailureAction",
                    iFailureAction}};
        // Stays null if BeforeBodyProcess throws before the SCodeInfo is built.
        SCodeInfo clsResult = null;
        try
        {
          GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Default, null, typeof(AIPortableService2.CTask), "TaskContinue(System.Object, AIPortableService2.TaskThreadingTypesEnum, System.Threading.Tasks.Task<T>, System.Action<System.Object, T>, System.Action<System.Object, System.Threading.Tasks.Task<T>, GalroRio.CException>)", ref __exception);
          // Built before scheduling, on the caller's thread. The continuation and
          // TaskFailureHandle both capture this same instance, so a caller waiting on its
          // FinishEvent is released by whichever path ends the handling.
          clsResult = new SCodeInfo(iOwner, null, false, false, System.Threading.Thread.CurrentThread.ManagedThreadId);
          // The continuation runs for every outcome of iTask, so it must sort success from failure
          // itself. If the shared cancellation token is cancelled before the continuation starts,
          // the continuation is cancelled: no callback runs and nothing here sets FinishEvent.
          iTask.ContinueWith(clsInitialTask =>
                  {
                      CExceptionService.CodeWithExceptionHandlingExecute(() =>
                                      {
                                          // Collects faulted, cancelled and unrecognised outcomes
                                          // for a single TaskFailureHandle call at the end.
                                          // Failures on the success path call TaskFailureHandle
                                          // directly and never set this flag.
                                          var blnExceptionOccurred = false;
                                          CException clsTaskException = null;
                                          if (clsInitialTask.IsFaulted)
                                          {
                                              clsTaskException = GalroRio.CExceptionService.SystemExceptionCreate("Ошибка при выполнении асинхронного задания.");
                                              clsTaskException.ChildExceptionAdd(clsInitialTask.Exception);
                                              blnExceptionOccurred = true;
                                          }
                                          else
                                          {
                                              // A cancelled task leaves clsTaskException null. The
                                              // failure action then receives a null exception, and
                                              // TaskFailureHandle skips the wrapping step.
                                              if (clsInitialTask.IsCanceled)
                                              {
                                                  blnExceptionOccurred = true;
                                              }
                                              else
                                              {
                                                  if (clsInitialTask.IsCompleted)
                                                  {
                                                      if (iSuccessAction != null)
                                                      {
                                                          // With AnyThread the lambda runs inline on this
                                                          // continuation thread. With MainThread or
                                                          // WorkerThread it is handed to CThreadingManager,
                                                          // which decides when it runs.
                                                          ThreadingModeApply(iThreadingModel, iOwner, (() =>
                                                                          {
                                                                              var clsTaskResult = default(T);
                                                                              try
                                                                              {
                                                                                  // Reading Result inside the try means an error here
                                                                                  // and an error from iSuccessAction both end in
                                                                                  // TaskFailureHandle. The read value, or default(T)
                                                                                  // if the read failed, is attached as clsTaskResult.
                                                                                  clsTaskResult = iTask.Result;
                                                                                  CExceptionService.CodeInCompositeErrorExecute(() =>
                                                                                              {
                                                                                                  iSuccessAction(iOwner, clsTaskResult);
                                                                                              }
                                                                                  );
                                                                                  // Set only after iSuccessAction has returned, so a
                                                                                  // waiter is released only once the success handling
                                                                                  // has finished.
                                                                                  clsResult.FinishEvent.Set();
                                                                              }
                                                                              catch (Exception exception)
                                                                              {
                                                                                  clsTaskException = GalroRio.CExceptionService.SystemExceptionCreate("При выполнении задания, продолжающего выполнение исходного задания, произошла ошибка.");
                                                                                  clsTaskException.ChildExceptionAdd(exception);
                                                                                  clsTaskException.ParameterAdd("clsTaskResult", clsTaskResult);
                                                                                  TaskFailureHandle((iOwner), (iThreadingModel), (iTask), (clsResult), (clsTaskException), (iFailureAction));
                                                                              }
                                                                          })
                                                          );
                                                      }
                                                      else
                                                      {
                                                          // Without a success action, the handling is finished
                                                          // as soon as the task is known to have completed.
                                                          clsResult.FinishEvent.Set();
                                                      }
                                                  }
                                                  else
                                                  {
                                                      clsTaskException = GalroRio.CExceptionService.SystemExceptionCreate("Состояние задания не распознано.");
                                                      blnExceptionOccurred = true;
                                                  }
                                              }
                                          }
                                          // Faulted and cancelled outcomes end here. The threading
                                          // model chosen for the success action is reused for the
                                          // failure action.
                                          if (blnExceptionOccurred)
                                          {
                                              TaskFailureHandle((iOwner), (iThreadingModel), (iTask), (clsResult), (clsTaskException), (iFailureAction));
                                          }
                                      }
                      );
                  }
          , CThreadingManager.CancellationTokenGet(), System.Threading.Tasks.TaskContinuationOptions.PreferFairness, System.Threading.Tasks.TaskScheduler.Default);
        }
        catch (Exception __ex)
        {
          __exceptionT = __ex;
        }
        GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Default, null, __exceptionT, __exception, __params, __resultException);
        return clsResult;
      }
    }
    
    /// <summary>
    /// Ends a failed continuation. With no iFailureAction, it only sets FinishEvent. Otherwise it
    /// wraps iTaskException as an exception of iOwner, dispatches iFailureAction through
    /// ThreadingModeApply, and sets FinishEvent after that action, whether it returned or threw.
    /// </summary>
    private static void TaskFailureHandle<T>(object iOwner, TaskThreadingTypesEnum iThreadingModel, System.Threading.Tasks.Task<T> iTask, SCodeInfo iContinuationTask, GalroRio.CException iTaskException, System.Action<object, System.Threading.Tasks.Task<T>, GalroRio.CException> iFailureAction)
    {
      {
        GalroRio.CException __exception = null;
        GalroRio.CException __resultException = null;
        System.Exception __exceptionT = null;
        // Also captured by the failure lambda, which adds these same rows to any exception the
        // failure action throws.
        object[,] aobjParams = new object[,] {
                {
                    "iOwner",
                    iOwner},
                {
                    "iThreadingModel",
                    iThreadingModel},
                {
                    "iTask",
                    iTask},
                {
                    "iContinuationTask",
                    iContinuationTask},
                {
                    "iTaskException",
                    iTaskException},
                {
                    "iFailureAction",
                    iFailureAction}};
        try
        {
          GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Raw, null, typeof(AIPortableService2.CTask), "TaskFailureHandle(System.Object, AIPortableService2.TaskThreadingTypesEnum, System.Threading.Tasks.Task<T>, AIThreadingManager1.SCodeInfo, GalroRio.CException, System.Action<System.Object, System.Threading.Tasks.Task<T>, GalroRio.CException>)", ref __exception);
          if (iFailureAction != null)
          {
            var clsTaskException = default(CException);
            if (iTaskException != null)
            {
              // iTask.Status is read at handling time. It records RanToCompletion when the error
              // came from the success path, and Faulted when the task itself failed.
              clsTaskException = GalroRio.CExceptionService.MethodExceptionCreate(iOwner, iTaskException);
              clsTaskException.ParameterAdd("iTask.Status", iTask.Status);
              GalroRio.CExceptionService.ExceptionParametersAdd(clsTaskException, aobjParams);
            }
            // Uses the same dispatch as the success path, so the failure action runs on the thread
            // kind the caller chose in iThreadingModel.
            ThreadingModeApply(iThreadingModel, iOwner, () =>
                                  {
                                      try
                                      {
                                          CExceptionService.CodeInCompositeErrorExecute(() =>
                                                                                  {
                                                                                      iFailureAction(iOwner, iTask, clsTaskException);
                                                                                  }
                                          );
                                      }
                                      catch (Exception exception)
                                      {
                                          // A throw from the failure action is wrapped, tagged
                                          // with iOwner and all arguments, and passed with
                                          // iContinuationTask into the shared list through
                                          // ExceptionHandle. QueueExecutionExceptionsThrow is then
                                          // called on that same list.
                                          CException clsOtherException = GalroRio.CExceptionService.SystemExceptionCreate("В процессе выполнения продолжения задания произошла ошибка.");
                                          clsOtherException.ChildExceptionAdd(exception);
                                          clsOtherException = GalroRio.CExceptionService.MethodExceptionCreate(iOwner, clsOtherException);
                                          GalroRio.CExceptionService.ExceptionParametersAdd(clsOtherException, aobjParams);
                                          CThreadingManager.ExceptionHandle(CTask.mlstTasksExecutedWithExceptions, iContinuationTask, clsOtherException);
                                          CThreadingManager.QueueExecutionExceptionsThrow(CTask.mlstTasksExecutedWithExceptions);
                                      }
                                      finally
                                      {
                                          // Placed in finally so that FinishEvent is set even when
                                          // the failure action or the exception forwarding above
                                          // throws.
                                          iContinuationTask.FinishEvent.Set();
                                      }
                                  }
            );
          }
          else
          {
            // Without a failure action, the failure is not wrapped or forwarded here; only waiters
            // on FinishEvent are released.
            iContinuationTask.FinishEvent.Set();
          }
        }
        catch (Exception __ex)
        {
          __exceptionT = __ex;
        }
        GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Raw, null, __exceptionT, __exception, aobjParams, __resultException);
      }
    }
    
    /// <summary>
    /// Runs iAction according to iThreadingModel. For AnyThread it runs inline and synchronously;
    /// for MainThread and WorkerThread it goes through CThreadingManager's matching entry point,
    /// which is given iOwner. Any other enum value is reported through SystemExceptionThrow with
    /// the parameter name and value, and iAction is not run.
    /// </summary>
    public static void ThreadingModeApply(TaskThreadingTypesEnum iThreadingModel, object iOwner, System.Action iAction)
    {
      {
        GalroRio.CException __exception = null;
        GalroRio.CException __resultException = null;
        System.Exception __exceptionT = null;
        object[,] __params = new object[,] {
                {
                    "iThreadingModel",
                    iThreadingModel},
                {
                    "iOwner",
                    iOwner},
                {
                    "iAction",
                    iAction}};
        try
        {
          GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Default, null, typeof(AIPortableService2.CTask), "ThreadingModeApply(AIPortableService2.TaskThreadingTypesEnum, System.Object, System.Action)", ref __exception);
          switch (iThreadingModel)
          {
            case TaskThreadingTypesEnum.AnyThread:
            {
              // An exception from an inline iAction reaches this method's catch and then
              // AfterBodyProcess, which is why the callers wrap their own callback code in try
              // first.
              iAction();
              break;
            }
            case TaskThreadingTypesEnum.MainThread:
            {
              CThreadingManager.AsyncMainThreadCodeExecute(iOwner, true, iAction);
              break;
            }
            case TaskThreadingTypesEnum.WorkerThread:
            {
              CThreadingManager.WorkThreadCodeExecute(iOwner, iAction);
              break;
            }
            default:
            {
              GalroRio.CExceptionService.SystemExceptionThrow("Указано нераспознанное значение нумератора TaskThreadingTypesEnum.", "iThreadingModel", iThreadingModel);
              break;
            }
          }
        }
        catch (Exception __ex)
        {
          __exceptionT = __ex;
        }
        GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Default, null, __exceptionT, __exception, __params, __resultException);
      }
    }
  }
}
