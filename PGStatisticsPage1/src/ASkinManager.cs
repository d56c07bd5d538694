/*
 * Abstract base for skin managers that supply a statistics page with its background, page caption,
 * toolbar and statistics skins and its layout offsets, and that take settings through
 * SettingsApply. Errors are reported through the OnErrorOccurred event, which is exposed to the
 * exception service only through the explicit IExceptionHandle members. The constructor and
 * finalizer hand the instance to CExceptionService. Dispose reaches the service only after a
 * caller has set IsInitialized to true.
 */
using System;
using GalroRio;
using GarviViaCommonLogic1;
using System.Runtime.CompilerServices;
#pragma warning disable 169, 108

namespace PGStatisticsPage1
{
    // Skin manager.
    public abstract class ASkinManager : GalroRio.IExceptionHandle, System.IDisposable
    {
        public event OnErrorOccurredDelegate OnErrorOccurred;
        /// <summary>
        /// Raises the event with this manager as the sender.
        /// </summary>
        void IExceptionHandle.OnErrorOccuredInvoke(CException iException) { OnErrorOccurred(this, iException); }
        OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet() { return OnErrorOccurred; }
        void IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler) { OnErrorOccurred += iOnErrorOccurredHandler; }
        void IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler) { OnErrorOccurred -= iOnErrorOccurredHandler; }

        // IsInitialized.
        private bool mblnIsInitialized = false;
        /// <summary>
        /// The setter is public, so callers set this flag; Dispose reads it.
        /// </summary>
        public bool IsInitialized { get { return mblnIsInitialized; } set { mblnIsInitialized = value; } }

        // Update settings.
        public abstract void SettingsApply(Object iSettings);

        // Background skin getter.
        public abstract ABackgroundSkin BackgroundSkinGet();

        // Page caption skin getter.
        public abstract APageCaptionSkin PageCaptionSkinGet();

        // Toolbar skin getter.
        public abstract AToolbarSkin ToolbarSkinGet();

        // Statistics skin getter.
        public abstract AStatisticsSkin StatisticsSkinGet();

        // Offsets getter.
        public abstract SOffsets OffsetsGet();

        // Constructor.
        public ASkinManager()
        {
            IExceptionHandle lObject = this;
            Object[,] lParams = null;
            Type lType = typeof(ASkinManager);
            String lMethodName = "ASkinManager()";
            Exception lException = null;
            CException lReturnException = null;
            CException lOccurredException = null;
            // An exception from BeforeBodyProcess is captured here rather than rethrown, so the
            // next call still runs.
            try { CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassInstanceConstructor, lObject, lType, lMethodName, ref lOccurredException); }
            catch (Exception e) { lException = e; }
            // Runs whether or not BeforeBodyProcess threw, receiving the captured exception, the
            // occurred exception it reported and null parameters.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ClassInstanceConstructor, lObject, lException, lOccurredException, lParams, lReturnException);
        }

        // Destructor.
        ~ASkinManager()
        {
            CExceptionService.DestructorProcess(this);
        }

        public void Dispose()
        {
            // Until IsInitialized is true this is a no-op; the flag is not cleared here, so each
            // call made while it is true reaches DisposeProcess.
            if (!mblnIsInitialized) return;
            CExceptionService.DisposeProcess(this, null);
        }
    }
}
