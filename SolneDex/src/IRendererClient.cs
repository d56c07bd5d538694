using System;
using GalroRio;

namespace SolneDex
{
    /// <summary>
    /// Renderer-side client; disposal is part of the contract.
    /// </summary>
    public interface IRendererClient: IExceptionHandle, IDisposable
    {
        /// <summary>
        /// Событие подключения рендерера к элементу управления
        /// </summary>
        /// <param name="iRenderer">Рендерер, который подключается</param>
        void RendererAttached(IExceptionHandle iRenderer);
    }
}
