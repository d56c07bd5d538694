using System;
using System.Runtime.CompilerServices;

namespace GalroRio
{
    /// <summary>
    /// Runs a method body of an object in its frame: new CExceptionHandle(this).Parameters(new
    /// { ... }).Do(() => { ... }). Without a kind the body error goes to the object's
    /// OnErrorOccurred handling.
    /// </summary>
    public class CExceptionHandle
    {
        private object mobjObject;

        private object[,] maobjMethodParams;

        /// <param name="iObject">Объект-владелец метода.</param>
        public CExceptionHandle(object iObject)
        {
            mobjObject = iObject;
        }

        /// <summary>
        /// Параметры метода: свойства анонимного объекта.
        /// </summary>
        public CExceptionHandle Parameters(object iParameters)
        {
            maobjMethodParams = CExceptionService.AnonymousParametersTableGet(iParameters);
            return this;
        }

        /// <summary>
        /// Выполняет тело метода.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Do(Action iCode)
        {
            CExceptionService.InternalCodeExecute(null, mobjObject, iCode, maobjMethodParams, 1);
        }
    }
}
