/*
 * Base for skin managers that supply the skin objects and layout offsets of an exam page. Errors
 * are reported through an event that IExceptionHandle exposes so the exception service can
 * subscribe, read and raise it. The constructor, Dispose and the finalizer all route through
 * CExceptionService. Dispose acts only once IsInitialized has been set true.
 */
using System;
using GalroRio;
using AIPortableService2;
using PGContentDataDecl1;
using PGLocalizationConstManager1;
using GarviViaCommonLogic1;
using PGSettingsPage1;

namespace PGExamPage1
{
    public abstract class ASkinManager : IExceptionHandle, IDisposable
    {
        private Boolean mblnIsInitialized;

        public event OnErrorOccurredDelegate OnErrorOccurred;
        void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
        {
            OnErrorOccurred(this, iException);
        }
        OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet()
        {
            return OnErrorOccurred;
        }
        void IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
        {
            OnErrorOccurred += iOnErrorOccurredHandler;
        }
        void IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
        {
            OnErrorOccurred -= iOnErrorOccurredHandler;
        }

        public void Dispose()
        {
            // An uninitialized manager does nothing on Dispose, so the exception service is never
            // asked to dispose one.
            if (mblnIsInitialized)
            {
                CExceptionService.DisposeProcess(this, (BaseDisposeDelegate)null);
            }
        }

        ~ASkinManager()
        {
            // Unlike Dispose, this runs whatever the IsInitialized flag holds.
            CExceptionService.DestructorProcess(this);
        }

        /// <summary>
        /// Nothing in this class sets the flag, so it stays false until a caller or subclass sets
        /// it, and that gates Dispose.
        /// </summary>
        public Boolean IsInitialized
        {
            get
            {
                return mblnIsInitialized;
            }
            set
            {
                mblnIsInitialized = value;
            }
        }

        public ASkinManager()
        {
            // Stays null because the constructor has no parameters to report.
            Object[,] lParameters = null;
            Exception lCaughtException = null;
            CException lOuterException = null;
            CException lException = null;
            // Anything BeforeBodyProcess throws is caught here and handed, along with lException,
            // to AfterBodyProcess, which runs whether or not the call threw.
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, this, typeof(ASkinManager), "ASkinManager()", ref lException);
            }
            catch (Exception ex)
            {
                lCaughtException = ex;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, this, lCaughtException, lException, lParameters, lOuterException);
        }

        /// <summary>
        /// Settings arrive as a plain object, and the subclass decides what type to expect.
        /// </summary>
        public abstract void SettingsApply(Object iSettings);
        public abstract ABackgroundSkin BackgroundSkinGet();
        public abstract APageCaptionSkin PageCaptionSkinGet();
        public abstract AToolbarSkin ToolbarSkinGet();
        public abstract AExamDescriptionSkin ExamDescriptionSkinGet();
        public abstract ANavigatorSkin NavigatorSkinGet();
        public abstract AStatisticsIndicatorSkin StatisticsIndicatorSkinGet();
        /// <summary>
        /// Whole-page skins come back as SDynamicReference values rather than typed skin classes.
        /// </summary>
        public abstract SDynamicReference QuestionPageSkinGet();
        public abstract SDynamicReference MessageBoxSkinGet();
        public abstract SDynamicReference SettingsPageSkinGet();
        public abstract SDynamicReference CabinetPageSkinGet();
        public abstract SDynamicReference LessonListPageSkinGet();
        public abstract SDynamicReference StatisticsPageSkinGet();
        public abstract SOffsets OffsetsGet();
    }
}
