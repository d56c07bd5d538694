/*
 * Checks, with a stub handle, that CExceptionService rejects a Public-kind call on an object not
 * yet initialized. The same call passes once a Constructor-kind before/after pair has run on that
 * object.
 */
using System;
using GalroRio;
using Xunit;

namespace Tests
{
    /// <summary>The method kinds of the exception framework that every part's methods run through.</summary>
    public class GalroRioTests
    {
        /// <summary>
        /// Only IsInitialized holds state. Every other member does nothing or returns null.
        /// </summary>
        sealed class Handle : IExceptionHandle
        {
            public bool IsInitialized { get; set; }
            public void OnErrorOccuredInvoke(CException iException) { }
            public OnErrorOccurredDelegate OnErrorOccurredDelegateGet() => null;
            public void OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler) { }
            public void OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler) { }
            public void Dispose() { }
        }

        [Fact]
        public void PublicMethodRefusesAnObjectThatNoConstructorInitialized()
        {
            var handle = new Handle();
            CException composite = null;
            // A Public-kind call on a fresh handle throws CException.
            Assert.Throws<CException>(() => CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, handle, ref composite));
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, handle, ref composite);
            // After this Constructor-kind pair, the handle reports itself initialized.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, handle, null, composite, null, null);
            Assert.True(handle.IsInitialized);
            // The same Public-kind steps now run without throwing.
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, handle, ref composite);
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, handle, null, composite, null, null);
        }
    }
}
