using System;
using System.Runtime.CompilerServices;

namespace GalroRio
{
    /// <summary>
    /// The frame of one method call: the before-body step when it begins, the after-body step
    /// when it ends (Dispose, for the using form). A using block cannot see the error of its body,
    /// so that error leaves the method as it is; the frame itself is always closed.
    /// </summary>
    public class CMethodHandle : IDisposable
    {
        /// <summary>
        /// Порядковый индекс точки входа в стеке вызовов.
        /// </summary>
        protected const int EXCEPTIONMETHODSTACKINDEX_INPUTPOINT = 1;

        /// <summary>
        /// Вид метода для шага перед телом.
        /// </summary>
        private MethodErrorHandleTypesEnum menmMethodErrorHandleType;

        /// <summary>
        /// Вид метода для шага после тела (обработка ошибки).
        /// </summary>
        private MethodErrorHandleTypesEnum menmExceptionHandleType;

        private object mobjObject;

        private Type mtypCallingMethodDeclaringType;

        private string mstrCallingMethodID;

        private object[,] maobjMethodParams;

        /// <summary>
        /// Композитная ошибка, открытая шагом перед телом (методы выгрузки).
        /// </summary>
        private CException mclsCompositeException;

        private bool mblnIsBegun;

        /// <summary>
        /// Для наследников, задающих рамку своим конструктором.
        /// </summary>
        protected CMethodHandle()
        {
        }

        /// <summary>
        /// Рамка, ещё не начатая.
        /// </summary>
        internal CMethodHandle(MethodErrorHandleTypesEnum iMethodErrorHandleType, MethodErrorHandleTypesEnum iExceptionHandleType,
            object iObject, Type iCallingMethodDeclaringType, string iCallingMethodID, object[,] iMethodParams)
        {
            Initialize(iMethodErrorHandleType, iExceptionHandleType, iObject, iCallingMethodDeclaringType, iCallingMethodID, iMethodParams);
        }

        /// <summary>
        /// Opens the frame of the object's method without a kind: its error goes to the object's
        /// OnErrorOccurred handling.
        /// </summary>
        /// <param name="iObject">Объект-владелец метода.</param>
        /// <param name="iMethodParams">Параметры метода.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CMethodHandle(object iObject, object[,] iMethodParams)
        {
            Initialize(MethodErrorHandleTypesEnum.None, MethodErrorHandleTypesEnum.NoErrorRaise, iObject, null, null, iMethodParams);
            Begin(EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        /// <summary>
        /// Opens the frame of the object's method without a kind and without parameters.
        /// </summary>
        /// <param name="iObject">Объект-владелец метода.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CMethodHandle(object iObject)
        {
            Initialize(MethodErrorHandleTypesEnum.None, MethodErrorHandleTypesEnum.NoErrorRaise, iObject, null, null, null);
            Begin(EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        /// <summary>
        /// Объект-владелец метода.
        /// </summary>
        internal object Object
        {
            get { return mobjObject; }
        }

        protected void Initialize(MethodErrorHandleTypesEnum iMethodErrorHandleType, MethodErrorHandleTypesEnum iExceptionHandleType,
            object iObject, Type iCallingMethodDeclaringType, string iCallingMethodID, object[,] iMethodParams)
        {
            menmMethodErrorHandleType = iMethodErrorHandleType;
            menmExceptionHandleType = iExceptionHandleType;
            mobjObject = iObject;
            mtypCallingMethodDeclaringType = iCallingMethodDeclaringType;
            mstrCallingMethodID = iCallingMethodID;
            maobjMethodParams = iMethodParams;
        }

        /// <summary>
        /// Before-body step; iExceptionMethodStackIndex is the index of the caller's own frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal void Begin(int iExceptionMethodStackIndex)
        {
            int iMethodStackIndex = iExceptionMethodStackIndex + 1;
            CExceptionService.MethodHandleBegin(menmMethodErrorHandleType, mobjObject, mtypCallingMethodDeclaringType,
                mstrCallingMethodID, ref mclsCompositeException, iMethodStackIndex);
            mblnIsBegun = true;
        }

        /// <summary>
        /// After-body step with the body error (if the caller has it).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void End(Exception iBodyException, int iExceptionMethodStackIndex)
        {
            int iMethodStackIndex = iExceptionMethodStackIndex + 1;
            if (mblnIsBegun)
            {
                mblnIsBegun = false;
                CException clsCompositeException = mclsCompositeException;
                mclsCompositeException = null;
                CExceptionService.MethodHandleEnd(menmExceptionHandleType, mobjObject, iBodyException,
                    clsCompositeException, maobjMethodParams, iMethodStackIndex);
            }
        }

        /// <summary>
        /// Закрывает рамку метода.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            End(null, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        /// <summary>
        /// Begins the protected part of the method (the block form); the call describes the method
        /// when the block was created without it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ExceptionCatch(SMethodInfo iMethodCall)
        {
            if (mtypCallingMethodDeclaringType == null && iMethodCall != null && iMethodCall.Method != null)
            {
                mtypCallingMethodDeclaringType = iMethodCall.Method.DeclaringType;
                mstrCallingMethodID = iMethodCall.Method.ToString();
            }
            Begin(EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        /// <summary>
        /// Ends the protected part of the method (the block form).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ExceptionCatch()
        {
            End(null, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        /// <summary>
        /// Releases the block; a part still open is ended.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Free()
        {
            End(null, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }
    }
}
