using System;
using System.Runtime.CompilerServices;

namespace GalroRio
{
    /// <summary>
    /// The frame of a method, registered in the call stack for the life of a using block.
    /// </summary>
    public class CMethodInCallStackRegistrator : CMethodHandle
    {
        /// <summary>
        /// Открывает рамку метода без параметров.
        /// </summary>
        /// <param name="iObject">Объект-владелец метода.</param>
        /// <param name="iCallingMethodDeclaringType">Класс - источник метода.</param>
        /// <param name="iCallingMethodID">ИД метода.</param>
        /// <param name="iMethodErrorHandleType">Вид метода описывающего процедуру.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CMethodInCallStackRegistrator(object iObject, Type iCallingMethodDeclaringType, string iCallingMethodID,
            MethodErrorHandleTypesEnum iMethodErrorHandleType)
        {
            Initialize(iMethodErrorHandleType, iMethodErrorHandleType, iObject, iCallingMethodDeclaringType, iCallingMethodID, null);
            Begin(EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        /// <summary>
        /// Открывает рамку метода.
        /// </summary>
        /// <param name="iObject">Объект-владелец метода.</param>
        /// <param name="iCallingMethodDeclaringType">Класс - источник метода.</param>
        /// <param name="iCallingMethodID">ИД метода.</param>
        /// <param name="iMethodErrorHandleType">Вид метода описывающего процедуру.</param>
        /// <param name="iMethodParams">Параметры метода.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CMethodInCallStackRegistrator(object iObject, Type iCallingMethodDeclaringType, string iCallingMethodID,
            MethodErrorHandleTypesEnum iMethodErrorHandleType, object[,] iMethodParams)
        {
            Initialize(iMethodErrorHandleType, iMethodErrorHandleType, iObject, iCallingMethodDeclaringType, iCallingMethodID, iMethodParams);
            Begin(EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }
    }
}
