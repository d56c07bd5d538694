using System;
using GalroRio;

namespace SolneDex
{
    /// <summary>
    /// Ошибки методов для элементов Xamarin.
    /// </summary>
    public static class CXamarinExceptionService
    {
        /// <summary>
        /// Создает ошибку в методе объекта (CExceptionService.MethodExceptionCreate).
        /// </summary>
        /// <param name="iObject">Вызывающий объект.</param>
        /// <param name="iChildException">Ошибка для добавления.</param>
        public static CException MethodExceptionCreate(object iObject, Exception iChildException)
        {
            return CExceptionService.MethodExceptionCreate(iObject, iChildException);
        }
    }
}
