/*
 * Abstract factory that supplies a navigator's layout offsets, background skin and per-item skins;
 * subclasses fill in the four abstract members. It joins the exception service through an explicit
 * IExceptionHandle implementation that forwards errors to the OnErrorOccurred event. The
 * constructor only brackets itself with BeforeBodyProcess and AfterBodyProcess in constructor
 * mode, catching any exception so that it reaches AfterBodyProcess. Dispose passes the object to
 * DisposeProcess only once IsInitialized is set, while the finalizer calls DestructorProcess in
 * every case.
 */
using System;
using GalroRio;
using GarviViaCommonLogic1;
using AIPortableService2;

namespace XANavigator1
{
    public abstract class ANavigatorSkinManager : IExceptionHandle, IDisposable
    {
        #region Events and Delegates

        public event OnErrorOccurredDelegate OnErrorOccurred;

     
        /// <summary>
        /// Raises the event with this manager as the sender.
        /// </summary>
        void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
        {
            OnErrorOccurred(this, iException);
        }

        /// <summary>
        /// Returns the event's current delegate, which is null when nothing is subscribed.
        /// </summary>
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
     
        #endregion

        #region Property Variables

        private bool mblnIsInitialized;

        #endregion

        #region Properties

        /// <summary>
        /// This is set from outside the class, and Dispose does its work only while it is true.
        /// </summary>
        public bool IsInitialized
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

        #endregion

        #region Methods

        public void Dispose()
        {
            if (mblnIsInitialized)
            {
                CExceptionService.DisposeProcess(this, null);
            }
        }

        ~ANavigatorSkinManager()
        {
            CExceptionService.DestructorProcess(this);
        }

        #endregion

        #region Constructors

        public ANavigatorSkinManager()
        { 
            var mexThis = (IExceptionHandle)this;
            object[,] marrParameters = null;
            var mtypDataType = typeof(ANavigatorSkinManager);
            var mstrMethodName = "ANavigatorSkinManager()";

            Exception mprcInnerException = null;
            CException mexInnerException = null;
            CException mexCurrentException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ConstructorErrorHandle, mexThis, mtypDataType, mstrMethodName, ref mexCurrentException);
            }
            catch (Exception prcException)
            {
                mprcInnerException = prcException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ConstructorErrorHandle, mexThis, mprcInnerException, mexCurrentException, marrParameters, mexInnerException);         
        }

        #endregion

        #region Methods

        public abstract void SettingsApply(object iSettings);

        /// <summary>
        /// Receives the column count and returns the border, spacing and item size for that layout.
        /// </summary>
        public abstract SNavigatorOffsets OffsetsGet(long iColumnCount);

        public abstract ABackgroundSkin BackgroundSkinGet();

        /// <summary>
        /// Takes one item's skin settings, which are of the same type as
        /// SNavigatorItem.ItemSkinSettings.
        /// </summary>
        public abstract ANavigatorItemSkin ItemSkinGet(SDynamicReference iSettings);

        #endregion

    }
}
