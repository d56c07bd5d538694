/*
 * Exposes background-task operations as static calls that all forward to one platform
 * implementation stored by Init. Init must run before TaskExecute, IsRunningGet or TaskStop,
 * because each of them forwards through the shared static field. Before Init runs, that field is
 * null, so the forwarding call raises a NullReferenceException, which is caught like any other
 * error. Each method wraps its single forwarding call in the same GalroRio pattern:
 * BeforeBodyProcess, then the body inside a try, then AfterBodyProcess with any caught exception
 * and a name/value table of the arguments.
 */
using GalroRio;
using System;

namespace AIPortableService2
{
    public static class CBackgroundTask
    {
        /// <summary>
        /// Process-wide implementation shared by all callers. Init overwrites it on every call, so
        /// the last call wins, and a null argument is stored as is.
        /// </summary>
        private static IPlatformSpecificBackgroundTask mclsPlatformSpecificLogic;

        public static void Init(IPlatformSpecificBackgroundTask iPlatformSpecificLogic)
        {
            IExceptionHandle lclsExceptionHandle = null;
            // Name/value pairs handed to AfterBodyProcess so that an error report can show the
            // arguments of this call.
            object[,] lobjMethodParameters = new object[,] { { "iPlatformSpecificLogic", iPlatformSpecificLogic } };
            Type lclsExceptionSourceType = typeof(CBackgroundTask);
            // Signature text passed as the source method of any error. Keep it in step with the
            // real parameter list whenever the signature changes.
            string lstrExceptionSourceMethod = "Init(AIPortableService2.IPlatformSpecificBackgroundTask)";
            Exception lclsMethodException = null;
            CException lclsPredefinedException = null;
            CException lclsException = null;
            try
            {
                // Инициализация метода
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ThrowException, lclsExceptionHandle, lclsExceptionSourceType, lstrExceptionSourceMethod, ref lclsPredefinedException);
                mclsPlatformSpecificLogic = iPlatformSpecificLogic;
                // Завершение метода
            }
            catch (Exception ex)
            {
                // The exception is not rethrown here. It is passed to AfterBodyProcess below,
                // which runs whether or not the body failed.
                lclsMethodException = ex;
            }
            // Стандартная завершающая секция метода
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ThrowException, lclsExceptionHandle, lclsMethodException, lclsPredefinedException, lobjMethodParameters, lclsException);
        }

        public static void TaskExecute(string iID, object iData, DateTime? iStart, TimeSpan? iTimeout, Action<string, object> iAction, Action<string, BackgroudTaskCompletedReasonsEnum, TimeSpan> iCompletedCallback, Action<string, CException> iExceptionCallback)
        {
            IExceptionHandle lclsExceptionHandle = null;
            object[,] lobjMethodParameters = new object[,] { { "iID", iID }, { "iData", iData }, { "iStart", iStart }, { "iTimeout", iTimeout }, { "iAction", iAction }, { "iCompletedCallback", iCompletedCallback }, { "iExceptionCallback", iExceptionCallback } };
            Type lclsExceptionSourceType = typeof(CBackgroundTask);
            string lstrExceptionSourceMethod = "TaskExecute(System.String, System.Object, System.Nullable<System.DateTime>, System.Nullable<System.TimeSpan>, System.Action<System.String, System.Object>, System.Action<System.String, AIPortableService2.BackgroudTaskCompletedReasonsEnum, System.TimeSpan>, System.Action<System.String, GalroRio.CException>)";
            Exception lclsMethodException = null;
            CException lclsPredefinedException = null;
            CException lclsException = null;
            try
            {
                // Инициализация метода
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ThrowException, lclsExceptionHandle, lclsExceptionSourceType, lstrExceptionSourceMethod, ref lclsPredefinedException);
                // The ID, start time, timeout and all three callbacks go to the platform
                // implementation unchanged. Scheduling, timeout handling and the callback calls
                // all happen there.
                mclsPlatformSpecificLogic.TaskExecute(iID, iData, iStart, iTimeout, iAction, iCompletedCallback, iExceptionCallback);
                // Завершение метода
            }
            catch (Exception ex)
            {
                lclsMethodException = ex;
            }
            // Стандартная завершающая секция метода
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ThrowException, lclsExceptionHandle, lclsMethodException, lclsPredefinedException, lobjMethodParameters, lclsException);
        }

        public static bool IsRunningGet(string iID)
        {
            IExceptionHandle lclsExceptionHandle = null;
            object[,] lobjMethodParameters = new object[,] { { "iID", iID } };
            Type lclsExceptionSourceType = typeof(CBackgroundTask);
            string lstrExceptionSourceMethod = "IsRunningGet(System.String)";
            bool lblnResult = default;
            Exception lclsMethodException = null;
            CException lclsPredefinedException = null;
            CException lclsException = null;
            try
            {
                // Инициализация метода
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ThrowException, lclsExceptionHandle, lclsExceptionSourceType, lstrExceptionSourceMethod, ref lclsPredefinedException);
                // If the forwarding call throws, lblnResult keeps its default of false, and that
                // is what is returned if AfterBodyProcess returns instead of throwing.
                lblnResult = mclsPlatformSpecificLogic.IsRunningGet(iID);
                // Завершение метода
            }
            catch (Exception ex)
            {
                lclsMethodException = ex;
            }
            // Стандартная завершающая секция метода
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ThrowException, lclsExceptionHandle, lclsMethodException, lclsPredefinedException, lobjMethodParameters, lclsException);
            return lblnResult;
        }

        public static void TaskStop(string iID)
        {
            IExceptionHandle lclsExceptionHandle = null;
            object[,] lobjMethodParameters = new object[,] { { "iID", iID} };
            Type lclsExceptionSourceType = typeof(CBackgroundTask);
            string lstrExceptionSourceMethod = "TaskStop(System.String)";
            Exception lclsMethodException = null;
            CException lclsPredefinedException = null;
            CException lclsException = null;
            try
            {
                // Инициализация метода
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ThrowException, lclsExceptionHandle, lclsExceptionSourceType, lstrExceptionSourceMethod, ref lclsPredefinedException);
                // The ID is passed through unchecked. What happens for an unknown or already
                // finished task is decided by the platform implementation.
                mclsPlatformSpecificLogic.TaskStop(iID);
                // Завершение метода
            }
            catch (Exception ex)
            {
                lclsMethodException = ex;
            }
            // Стандартная завершающая секция метода
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ThrowException, lclsExceptionHandle, lclsMethodException, lclsPredefinedException, lobjMethodParameters, lclsException);
        }
    }
}
