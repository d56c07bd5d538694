using System;
using System.Runtime.CompilerServices;

namespace GalroRio
{
    /// <summary>
    /// The frame of a method, profiled (DebugSet) for the life of a using block. The kind is given
    /// by its number.
    /// </summary>
    public class CMethodProfiler : CMethodHandle
    {
        /// <summary>
        /// Открывает рамку метода.
        /// </summary>
        /// <param name="iMethodErrorHandleType">Номер вида метода (MethodErrorHandleTypesEnum).</param>
        /// <param name="iObject">Объект-владелец метода.</param>
        /// <param name="iMethodParams">Параметры метода.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CMethodProfiler(int iMethodErrorHandleType, object iObject, object[,] iMethodParams)
        {
            Initialize((MethodErrorHandleTypesEnum)iMethodErrorHandleType, (MethodErrorHandleTypesEnum)iMethodErrorHandleType,
                iObject, null, null, iMethodParams);
            Begin(EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }
    }
}
