/*
 * Implements the platform background-task contract by keeping a lock-guarded dictionary from task
 * ID to CTask. TaskExecute creates and starts a task per ID, TaskStop stops and removes a running
 * one, IsRunningGet reports its state, and each task's completion event removes its own entry.
 * Init must be called to hand a new instance to AIPortableService2.CBackgroundTask. Each method
 * wraps its body in the same GalroRio pattern: BeforeBodyProcess, then the body in a try whose
 * catch only stores the exception, then AfterBodyProcess with that exception, the composite
 * exception, a handling mode and a name/value table of the arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AIAndroidGeneralService1
{
    public class CAndroidBackgroundTask
        : AIPortableService2.IPlatformSpecificBackgroundTask
        , GalroRio.IExceptionHandleMethod
    {
        #region Конструкторы

        /// <summary>
        /// Each call builds a new instance with its own empty task dictionary and passes it to
        /// CBackgroundTask.Init; tasks registered with an earlier instance are not carried over.
        /// </summary>
        public static void Init()
        {
            Exception lclsExceptionException = null;
            GalroRio.CException lclsCompositeException = null;
            try
            {
                GalroRio.CExceptionService.BeforeBodyProcess(
                    GalroRio.MethodErrorHandleTypesEnum.OwnerErrorHandle
                    , null
                    , typeof(CAndroidBackgroundTask)
                    , "Init()"
                    , ref lclsCompositeException);
                AIPortableService2.CBackgroundTask.Init(new CAndroidBackgroundTask());
            }
            catch (Exception lclsException)
            {
                // The exception is stored rather than rethrown, so AfterBodyProcess runs on both
                // the success and failure paths and receives it.
                lclsExceptionException = lclsException;
            }
            GalroRio.CExceptionService.AfterBodyProcess(
                GalroRio.MethodErrorHandleTypesEnum.OwnerErrorHandle
                , null
                , lclsExceptionException
                , lclsCompositeException
                , null
                , null);
        }

        public CAndroidBackgroundTask()
        {
            Exception lclsExceptionException = null;
            GalroRio.CException lclsCompositeException = null;
            try
            {
                // Unlike the other members, the constructor uses the IgnoreException mode.
                GalroRio.CExceptionService.BeforeBodyProcess(
                    GalroRio.MethodErrorHandleTypesEnum.IgnoreException
                    , this
                    , typeof(CAndroidBackgroundTask)
                    , "CAndroidBackgroundTask()"
                    , ref lclsCompositeException);
                mdicTasks = new Dictionary<string, CTask>();
            }
            catch (Exception lclsException)
            {
                lclsExceptionException = lclsException;
            }
            GalroRio.CExceptionService.AfterBodyProcess(
                GalroRio.MethodErrorHandleTypesEnum.IgnoreException
                , this
                , lclsExceptionException
                , lclsCompositeException
                , null
                , null);
        }

        #endregion Конструкторы

        #region Закрытые методы интерфейса AIPortableService2.IPlatformSpecificBackgroundTask

        void AIPortableService2.IPlatformSpecificBackgroundTask.TaskExecute(
            string iID
            , object iData
            , DateTime? iStart
            , TimeSpan? iTimeout
            , Action<string, object> iAction
            , Action<string, AIPortableService2.BackgroudTaskCompletedReasonsEnum, TimeSpan> iCompletedCallback
            , Action<string, GalroRio.CException> iExceptionCallback)
        {
            Exception lclsExceptionException = null;
            GalroRio.CException lclsCompositeException = null;
            try
            {
                GalroRio.CExceptionService.BeforeBodyProcess(
                    GalroRio.MethodErrorHandleTypesEnum.OwnerErrorHandle
                    , this
                    , typeof(CAndroidBackgroundTask)
                    , "IPlatformSpecificBackgroundTask.TaskExecute(System.String, System.Object, System.Nullable<System.DateTime>, System.Nullable<System.TimeSpan>, System.Action<System.String, System.Object>, System.Action<System.String, AIPortableService2.BackgroudTaskCompletedReasonsEnum, System.TimeSpan>, System.Action<System.String, GalroRio.CException>)"
                    , ref lclsCompositeException);
                // The lock spans the whole check, remove, add and start sequence, so two calls
                // with the same ID cannot both pass the running check before either one adds its
                // task.
                lock (mdicTasks)
                {
                    // A running task with this ID raises an error; an idle one is dropped and
                    // replaced by the new task.
                    if (mdicTasks.ContainsKey(iID) && mdicTasks[iID].IsRunning)
                    {
                        GalroRio.CExceptionService.SystemExceptionThrow(
                            "Фоновая задача с указанным ID уже активна.");
                    }
                    else
                    {
                        // Remove returns false for a missing key, so this line serves both a first
                        // use of the ID and the replacement of an idle task. Because it runs
                        // before Add, Add never meets a duplicate key.
                        mdicTasks.Remove(iID);
                        CTask lclsTask = new CTask(iID);
                        // The handler is attached before the task is stored and started, so a
                        // completion raised during TaskExecute is not missed.
                        lclsTask.OnCompleted += Task_OnCompleted;
                        mdicTasks.Add(iID, lclsTask);
                        lclsTask.TaskExecute(
                            iData
                            , iStart
                            , iTimeout
                            , iAction
                            , iCompletedCallback
                            , iExceptionCallback);
                    }
                }
            }
            catch (Exception lclsException)
            {
                lclsExceptionException = lclsException;
            }
            // The two-column array pairs each parameter name with its value and is passed along
            // with any captured exception.
            GalroRio.CExceptionService.AfterBodyProcess(
                GalroRio.MethodErrorHandleTypesEnum.OwnerErrorHandle
                , this
                , lclsExceptionException
                , lclsCompositeException
                , new object[,]
                {
                    { "iID", iID },
                    { "iData", iData },
                    { "iStart", iStart },
                    { "iTimeout", iTimeout },
                    { "iAction", iAction },
                    { "iCompletedCallback", iCompletedCallback },
                    { "iExceptionCallback", iExceptionCallback }
                }
                , null);
        }

        void AIPortableService2.IPlatformSpecificBackgroundTask.TaskStop(string iID)
        {
            Exception lclsExceptionException = null;
            GalroRio.CException lclsCompositeException = null;
            try
            {
                GalroRio.CExceptionService.BeforeBodyProcess(
                    GalroRio.MethodErrorHandleTypesEnum.OwnerErrorHandle
                    , this
                    , typeof(CAndroidBackgroundTask)
                    , "IPlatformSpecificBackgroundTask.TaskStop(System.String)"
                    , ref lclsCompositeException);
                lock (mdicTasks)
                {
                    // Only a running task can be stopped; an unknown ID and an idle entry both
                    // lead to the error branch. The idle entry is then left in the dictionary,
                    // where TaskExecute will later replace it.
                    if (mdicTasks.ContainsKey(iID) && mdicTasks[iID].IsRunning)
                    {
                        mdicTasks[iID].Stop();
                        // The entry is removed right after Stop. If the stopped task still raises
                        // OnCompleted, Task_OnCompleted no longer finds it and takes its not-found
                        // branch.
                        mdicTasks.Remove(iID);
                    }
                    else
                    {
                        GalroRio.CExceptionService.SystemExceptionThrow(
                            "Фоновая задача с указанным ID не активна.");
                    }
                }
            }
            catch (Exception lclsException)
            {
                lclsExceptionException = lclsException;
            }
            GalroRio.CExceptionService.AfterBodyProcess(
                GalroRio.MethodErrorHandleTypesEnum.OwnerErrorHandle
                , this
                , lclsExceptionException
                , lclsCompositeException
                , new object[,]
                {
                    { "iID", iID }
                }
                , null);
        }

        bool AIPortableService2.IPlatformSpecificBackgroundTask.IsRunningGet(string iID)
        {
            Exception lclsExceptionException = null;
            GalroRio.CException lclsCompositeException = null;
            // The result starts as false, so an unknown ID, an idle task or an exception in the
            // body all return false.
            bool lblnResult = false;
            try
            {
                GalroRio.CExceptionService.BeforeBodyProcess(
                    GalroRio.MethodErrorHandleTypesEnum.OwnerErrorHandle
                    , this
                    , typeof(CAndroidBackgroundTask)
                    , "IPlatformSpecificBackgroundTask.IsRunningGet(System.String)"
                    , ref lclsCompositeException);
                lock (mdicTasks)
                {
                    // ContainsKey is checked first, so the indexer is read only for an existing
                    // key.
                    lblnResult = mdicTasks.ContainsKey(iID) && mdicTasks[iID].IsRunning;
                }
            }
            catch (Exception lclsException)
            {
                lclsExceptionException = lclsException;
            }
            GalroRio.CExceptionService.AfterBodyProcess(
                GalroRio.MethodErrorHandleTypesEnum.OwnerErrorHandle
                , this
                , lclsExceptionException
                , lclsCompositeException
                , new object[,]
                {
                    { "iID", iID }
                }
                , null);
            return lblnResult;
        }

        #endregion Закрытые методы интерфейса AIPortableService2.IPlatformSpecificBackgroundTask

        #region Закрытые методы

        private void Task_OnCompleted(CTask iSender)
        {
            Exception lclsExceptionException = null;
            GalroRio.CException lclsCompositeException = null;
            try
            {
                // Completion uses the WorkThreadCatchErrorHandle mode, unlike the public members.
                GalroRio.CExceptionService.BeforeBodyProcess(
                    GalroRio.MethodErrorHandleTypesEnum.WorkThreadCatchErrorHandle
                    , this
                    , typeof(CAndroidBackgroundTask)
                    , "Task_OnCompleted(AIAndroidGeneralService1.CTask)"
                    , ref lclsCompositeException);
                lock (mdicTasks)
                {
                    // The match is made by task instance, not by ID. If a task was replaced under
                    // the same ID, or stopped and removed, its late completion cannot remove the
                    // newer entry.
                    if (mdicTasks.ContainsValue(iSender))
                    {
                        // ContainsValue and this query are both linear scans over the entries.
                        // First cannot fail here, because ContainsValue has just confirmed a match
                        // under the same lock.
                        string lstrID = mdicTasks
                            .Where(iItem => iItem.Value == iSender)
                            .Select(iItem => iItem.Key)
                            .First();
                        mdicTasks.Remove(lstrID);
                    }
                    else
                    {
                        GalroRio.CExceptionService.SystemExceptionThrow(
                            "Фоновая задача с указанным ID не найдена.");
                    }
                }
            }
            catch (Exception lclsException)
            {
                lclsExceptionException = lclsException;
            }
            GalroRio.CExceptionService.AfterBodyProcess(
                GalroRio.MethodErrorHandleTypesEnum.WorkThreadCatchErrorHandle
                , this
                , lclsExceptionException
                , lclsCompositeException
                , new object[,]
                {
                    { "iSender", iSender }
                }
                , null);
        }

        #endregion Закрытые методы

        #region Закрытые методы интерфейса GalroRio.IExceptionHandleMethod

        void GalroRio.IExceptionHandleMethod.ExceptionHandle(GalroRio.CException iException)
        {
            Exception lclsExceptionException = null;
            GalroRio.CException lclsCompositeException = null;
            try
            {
                GalroRio.CExceptionService.BeforeBodyProcess(
                    GalroRio.MethodErrorHandleTypesEnum.ExceptionHandleMethod
                    , this
                    , typeof(CAndroidBackgroundTask)
                    , "IExceptionHandleMethod.ExceptionHandle(GalroRio.CException)"
                    , ref lclsCompositeException);
                // The received exception is thrown inside the try, so the catch stores it and
                // AfterBodyProcess processes it in the ExceptionHandleMethod mode.
                throw iException;
            }
            catch (Exception lclsException)
            {
                lclsExceptionException = lclsException;
            }
            GalroRio.CExceptionService.AfterBodyProcess(
                GalroRio.MethodErrorHandleTypesEnum.ExceptionHandleMethod
                , this
                , lclsExceptionException
                , lclsCompositeException
                , new object[,]
                {
                    { "iException", iException }
                }
                , null);
        }

        #endregion Закрытые методы интерфейса GalroRio.IExceptionHandleMethod

        #region Закрытые поля

        /// <summary>
        /// Maps a task ID to its current CTask, with at most one task per ID. Every read and write
        /// locks on this dictionary.
        /// </summary>
        private Dictionary<string, CTask> mdicTasks;

        #endregion Закрытые поля
    }
}
