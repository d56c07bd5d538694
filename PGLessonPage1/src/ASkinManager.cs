/*
 * Abstract source of the skins a lesson page uses: concrete managers return control skins, page
 * skin references and layout offsets, and take settings through SettingsApply. Construction,
 * disposal and finalization each go through CExceptionService, and errors reach subscribers
 * through the OnErrorOccurred event behind the explicit IExceptionHandle members. Dispose does
 * work only after outside code has set IsInitialized to true.
 */
namespace PGLessonPage1
{
    using GalroRio;
    using AIPortableService2;
    using PGContentDataDecl1;
    using GarviViaCommonLogic1;
    using GarviViaCommonLogicDecl1;
    using PGUserDataDecl1;
    using System;

    public abstract class ASkinManager : IExceptionHandle, IDisposable
    {
        /// <summary>
        /// Nothing in this class sets this to true, so Dispose does nothing until a caller marks
        /// the manager initialized.
        /// </summary>
        private bool mblnIsInitialized;

        public event OnErrorOccurredDelegate OnErrorOccurred;
        
        public abstract AActivityIndicatorSkin ActivityIndicatorSkinGet();
        public abstract ABackgroundSkin BackgroundSkinGet();
        public void Dispose()
        {
            if (this.mblnIsInitialized)
            {
                CExceptionService.DisposeProcess(this, null);
            }
        }

        public bool IsInitialized
        {
            get
            {
                return this.mblnIsInitialized;
            }
            set
            {
                this.mblnIsInitialized = value;
            }
        }
        public abstract SOffsets OffsetsGet();
        /// <summary>
        /// Raises OnErrorOccurred with this manager as sender.
        /// </summary>
        void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
        {
            this.OnErrorOccurred(this, iException);
        }

        /// <summary>
        /// Returns the current delegate chain so callers can inspect or invoke it.
        /// </summary>
        OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet()
        {
            return this.OnErrorOccurred;
        }

        void IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
        {
            this.OnErrorOccurred += iOnErrorOccurredHandler;
        }

        void IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
        {
            this.OnErrorOccurred -= iOnErrorOccurredHandler;
        }
        /// <summary>
        /// Page skins come back as SDynamicReference values, while the control skins above and
        /// below are typed.
        /// </summary>
        public abstract SDynamicReference QuestionPageSkinGet();
        public abstract SDynamicReference LessonListPageSkinGet();
        public abstract SDynamicReference LessonVideoListPageSkinGet();
        public abstract ALessonDescriptionSkin LessonDescriptionSkinGet();
        public abstract ANavigatorSkin NavigatorSkinGet();
        public abstract AStatisticsIndicatorSkin StatisticsIndicatorSkinGet();

        public abstract void SettingsApply(object iSettings);

        public abstract SDynamicReference StatisticsPageSkinGet();
        public abstract APageCaptionSkin PageCaptionSkinGet();
        public abstract AToolbarSkin ToolbarSkinGet();
        /// <summary>
        /// Runs whether or not IsInitialized is set, unlike Dispose.
        /// </summary>
        ~ASkinManager()
        {
            CExceptionService.DestructorProcess(this);
        }
        public ASkinManager()
        {
            IExceptionHandle handle = this;
            object[,] parameters = null;
            Type ownerType = typeof(ASkinManager);
            string methodName = "ASkinManager()";
            Exception caughtException = null;
            CException resultException = null;
            CException contextException = null;
            try
            {
                // contextException is passed by ref so the service can fill it for the after-step.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, handle, ownerType, methodName, ref contextException);
            }
            catch (Exception exception)
            {
                // The exception is not rethrown here; it is handed to AfterBodyProcess, which runs
                // whether or not the before-step threw.
                caughtException = exception;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, handle, caughtException, contextException, parameters, resultException);
        }
        public abstract SDynamicReference SynopsisPageSkinGet();
        public abstract SDynamicReference CabinetPageSkinGet();
        public abstract SDynamicReference DictionaryPageSkinGet();
        public abstract SDynamicReference DictionaryPage3SkinGet();
        public abstract SDynamicReference MessageBoxSkinGet();
        public abstract SDynamicReference AuthenticationPageSkinGet();
        public abstract SDynamicReference SettingsPageSkinGet();
    }
}
