/*
 * Shows a Google Mobile Ads banner for a Xamarin.Forms view on Android. When a Forms element is
 * attached, the renderer registers itself with that element through IRendererClient, reads the
 * banner settings and the current device orientation, and builds a new AdView. Later settings
 * changes rebuild the banner, and so do width or height changes that come with an orientation
 * change. Pause, Resume and the detach cleanup all work on the same AdView, listener and request
 * builder fields. Each non-trivial method runs inside the same CExceptionService wrapper, which
 * gets the method kind, its name, any logged arguments and any exception caught in the body.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Gms.Ads;

using AIAndroidGeneralService1;

using GalroRio;

using AIPortableService2;

using Xamarin.Forms.Platform.Android;

using XAAdView1;

using SolneDex;

namespace VelviDex
{
    /// <summary>
    /// Показ промо баннера на Android устройствах.
    /// </summary>
    public class CAdRenderer : ViewRenderer, IAdViewRenderer, IExceptionHandle, IDisposable, IChildObjectsDisposeMethod, IExceptionParametersProvider
    {
        /// <summary>
        /// Для синхронизации потоков.
        /// </summary>
        private object mclsObject = new object();
        /// <summary>
        /// Создаётся ли обработчик.
        /// </summary>
        private bool mblnIsInitialized = false;
        /// <summary>
        /// Признак того, что обработчик создаётся.
        /// </summary>
        public bool IsInitialized
        {
            get
            {
                return mblnIsInitialized;
            }
            // The three dispose paths (Dispose, Dispose(bool) and the finalizer) call into base
            // disposal only while this flag is true, so it must be set before disposal is expected
            // to release the native view.
            set
            {
                mblnIsInitialized = value;
            }
        }
        /// <summary>
        /// Для взаимодействия отрисовок.
        /// </summary>
        private IRendererClient mclsClient;
        /// <summary>
        /// Настройки баннера.
        /// </summary>
        private SAdViewSettings mclsSettings;
        /// <summary>
        /// Баннер.
        /// </summary>
        private AdView mclsAd;
        /// <summary>
        /// Обработчик событий.
        /// </summary>
        private CAndroidAdListener mclsListener;
        /// <summary>
        /// Билдер запроса.
        /// </summary>
        private AdRequest.Builder mclsRequestBuilder;
        /// <summary>
        /// Текущая ориентация.
        /// </summary>
        private DisplayOrientationEnum menmOrientation;
        /// <summary>
        /// Событие ошибки.
        /// </summary>
        public event OnErrorOccurredDelegate OnErrorOccurred;
        /// <summary>
        /// These explicit IExceptionHandle members let code that holds only the interface raise,
        /// read, subscribe to and unsubscribe from the OnErrorOccurred event.
        /// </summary>
        void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
        {
            OnErrorOccurred.Invoke(this, iException);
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
        /// <summary>
        /// Освобождает ресурсы.
        /// </summary>
        public new void Dispose()
        {
            // Base disposal is not called directly here. A delegate to the base parameterless
            // Dispose is handed to CExceptionService.DisposeProcess instead, and when the flag is
            // false no dispose work is requested at all.
            if (mblnIsInitialized == true)
            {
                CExceptionService.DisposeProcess(this, new BaseDisposeDelegate(BaseDispose));
            }
        }
        /// <summary>
        /// Освобождает ресурсы.
        /// </summary>
        private void BaseDispose()
        {
            base.Dispose();
        }
        /// <summary>
        /// Освобождает ресурсы.
        /// </summary>
        ~CAdRenderer()
        {
            // In the finalizer the base is disposed with false, the usual argument for
            // finalizer-time release where managed objects should not be touched.
            // DestructorProcess is called whether or not the flag is set.
            if (mblnIsInitialized == true)
            {
                CExceptionService.DisposeProcess(this, new BaseDisposeDelegate(() => { base.Dispose(false); }));
            }
            CExceptionService.DestructorProcess(this);
        }
        /// <summary>
        /// Освобождает ресурсы.
        /// </summary>
        /// <param name="iDisposing">Признак того, что надо освобождать управляемые ресурсы, иначе только неуправляемые.</param>
        protected override void Dispose(bool iDisposing)
        {
            if (mblnIsInitialized == true)
            {
                // Passes iDisposing unchanged to the base renderer through the same DisposeProcess
                // route as the public Dispose.
                CExceptionService.DisposeProcess(this, new BaseDisposeDelegate(() => { base.Dispose(iDisposing); }));
            }
        }
        /// <summary>
        /// Конструктор обработчика.
        /// </summary>
        /// <param name="iContext">Контекст.</param>
        public CAdRenderer(Android.Content.Context iContext) : base(iContext)
        {
            // The constructor does no work of its own beyond the shared wrapper. BeforeBodyProcess
            // is run with the Constructor kind, and anything it throws is captured and passed to
            // AfterBodyProcess together with the logged context.
            IExceptionHandle clsThis = this;
            Object[,] lstrLogValues = new Object[,] { { nameof(iContext), iContext } };
            Type clsType = typeof(CAdRenderer);
            String lstrMethod = "CAdRenderer(Android.Content.Context)";
            Exception lclsTotalException = null;
            CException lclsBodyChainException = null;
            CException lclsMainException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, clsThis, clsType, lstrMethod, out lclsMainException);
            }
            catch (Exception lclsException)
            {
                lclsTotalException = lclsException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, clsThis, lclsTotalException, lclsMainException, lstrLogValues, lclsBodyChainException);
        }
        /// <summary>
        /// Конструктор обработчика.
        /// </summary>
        /// <param name="iJavaReference">Ссылка на Java-объект.</param>
        /// <param name="iContext">Контекст приложения</param>
        public CAdRenderer(IntPtr iJavaReference, Android.Runtime.JniHandleOwnership iTransfer, Android.Content.Context iContext) : this(iContext)
        {
            // The JNI reference and ownership values are only logged; the base receives just the
            // context, through the chained constructor. The wrapper sequence therefore runs twice:
            // first for the context constructor, then again here.
            IExceptionHandle clsThis = this;
            Object[,] lstrLogValues = new Object[,] { {nameof(iJavaReference), iJavaReference }, { nameof(iTransfer), iTransfer }, { nameof(iContext), iContext } };
            Type clsType = typeof(CAdRenderer);
            String lstrMethod = "CAdRenderer(System.IntPtr, Android.Runtime.JniHandleOwnership, Android.Content.Context)";
            Exception lclsTotalException = null;
            CException lclsBodyChainException = null;
            CException lclsMainException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, clsThis, clsType, lstrMethod, out lclsMainException);
            }
            catch (Exception lclsException)
            {
                lclsTotalException = lclsException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, clsThis, lclsTotalException, lclsMainException, lstrLogValues, lclsBodyChainException);
        }
        /// <summary>
        /// Обработка изменения класса.
        /// </summary>
        /// <param name="iArgs">Аргументы события.</param>
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.View> iArgs)
        {
            IExceptionHandle clsThis = this;
            Object[,] lstrLogValues = new Object[,] { { nameof(iArgs), iArgs } };
            Type clsType = typeof(CAdRenderer);
            String lstrMethod = "OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.View>)";
            Exception lclsTotalException = null;
            CException lclsBodyChainException = null;
            CException lclsMainException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BodyType, clsThis, clsType, lstrMethod, out lclsMainException);
                // The base handler runs first so that Element already refers to the new Forms view
                // when it is cast below.
                base.OnElementChanged(iArgs);
                // A null NewElement means the view is being detached, so the client link,
                // listener, builder, banner and settings are released.
                if (iArgs.NewElement == null)
                {
                    InternalDispose();
                }
                else
                {
                    if (iArgs.NewElement is IRendererClient)
                    {
                        // The element gets a reference back to this renderer; InternalDispose
                        // later clears it by calling RendererAttached(null).
                        mclsClient = (IRendererClient)iArgs.NewElement;
                        mclsClient.RendererAttached(this);
                    }
                    else
                    {
                        // If this call throws, the catch below records the exception, and the
                        // settings read and banner creation that follow are skipped.
                        CExceptionService.SystemExceptionThrow("Класс не реализует интерфейс IRendererClient.", "iArgs.NewElement", iArgs.NewElement);
                    }
                    // This is a direct cast, so an element of any other type throws
                    // InvalidCastException, which is caught and reported through AfterBodyProcess.
                    UCAdView lclsAdView = (UCAdView)Element;
                    mclsSettings = lclsAdView.SettingsGet();
                    // The starting orientation is stored so that OnElementPropertyChanged can tell
                    // a rotation apart from an ordinary resize.
                    menmOrientation = CDeviceInformation.DeviceInformation.CurrentOrientation;
                    // The rebuild only does anything because both the settings and the client were
                    // set just above.
                    AdViewReCreate();
                }
            }
            catch (Exception lclsException)
            {
                lclsTotalException = lclsException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BodyType, clsThis, lclsTotalException, lclsMainException, lstrLogValues, lclsBodyChainException);
        }
        /// <summary>
        /// Метод должен вернуть манипулятор компоновки, который определяет желаемую границу представления
        /// </summary>
        /// <param name="iWidthConstraint">Запрашиваемая ширина.</param>
        /// <param name="iHeightConstraint">Запрашиваемая высота.</param>
        /// <returns>Манипулятор компоновки, который определяет желаемую границу представления.</returns>
        public override Xamarin.Forms.SizeRequest GetDesiredSize(int iWidthConstraint, int iHeightConstraint)
        {
            IExceptionHandle clsThis = this;
            Object[,] lstrLogValues = new Object[,] { { nameof(iWidthConstraint), iWidthConstraint }, { nameof(iHeightConstraint), iHeightConstraint } };
            Type clsType = typeof(CAdRenderer);
            String lstrMethod = "GetDesiredSize(System.Int32, System.Int32)";
            // This default is what is returned if BeforeBodyProcess throws before the assignment
            // in the try block.
            var clsSize = new Xamarin.Forms.SizeRequest();
            Exception lclsTotalException = null;
            CException lclsBodyChainException = null;
            CException lclsMainException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Procedure, clsThis, clsType, lstrMethod, out lclsMainException);
                // The desired size reported to Forms layout is always 0 by 0, whatever constraints
                // are passed in.
                clsSize = new Xamarin.Forms.SizeRequest(new Xamarin.Forms.Size(0d, 0d));
            }
            catch (Exception lclsException)
            {
                lclsTotalException = lclsException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Procedure, clsThis, lclsTotalException, lclsMainException, lstrLogValues, lclsBodyChainException);
            return clsSize;
        }
        /// <summary>
        /// Пересоздаёт баннер.
        /// </summary>
        private void AdViewReCreate()
        {
            IExceptionHandle clsThis = this;
            Object[,] lstrLogValues = null;
            Type clsType = typeof(CAdRenderer);
            String lstrMethod = "AdViewReCreate()";
            Exception lclsTotalException = null;
            CException lclsBodyChainException = null;
            CException lclsMainException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BodyType, clsThis, clsType, lstrMethod, out lclsMainException);
                // Both settings and client must be present. For example, if SettingsChanged
                // arrives before an element is attached, only the settings are stored and no
                // banner is built until OnElementChanged.
                if (mclsSettings != null && mclsClient != null)
                {
                    if (mclsAd != null)
                    {
                        // The previous banner is destroyed before it is replaced, so the renderer
                        // holds at most one live AdView.
                        mclsAd.Destroy();
                    }
                    // The banner is created with the application context, not the context given to
                    // the constructor.
                    mclsAd = new AdView(Application.Context);
                    // The new AdView becomes the native control before it is configured. The
                    // Mobile Ads SDK requires the size and the unit ID to be set before LoadAd is
                    // called.
                    SetNativeControl(mclsAd);
                    mclsAd.AdSize = AdSize.SmartBanner;
                    mclsAd.AdUnitId = mclsSettings.AdUnitID;
                    // The listener and the request builder are created once and reused across
                    // rebuilds; only InternalDispose clears them, after which the next rebuild
                    // creates new ones.
                    if (mclsListener == null)
                    {
                        mclsListener = new CAndroidAdListener();
                    }
                    mclsAd.AdListener = mclsListener;
                    if (mclsRequestBuilder == null)
                    {
                        mclsRequestBuilder = new AdRequest.Builder();
                    }
                    // Each rebuild builds a fresh AdRequest from the shared builder and starts
                    // loading it right away.
                    mclsAd.LoadAd(mclsRequestBuilder.Build());
                    // Asks for a redraw so that the replaced native control is shown.
                    this.Invalidate();
                }

            }
            catch (Exception lclsException)
            {
                lclsTotalException = lclsException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BodyType, clsThis, lclsTotalException, lclsMainException, lstrLogValues, lclsBodyChainException);
        }
        /// <summary>
        /// Вызывается, когда свойства класса изменяются.
        /// </summary>
        /// <param name="sender">Вызывающий класс.</param>
        /// <param name="e">Данные события.</param>
        protected override void OnElementPropertyChanged(Object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            IExceptionHandle clsThis = this;
            Object[,] lstrLogValues = new Object[,] { { nameof(sender), sender }, { nameof(e), e } };
            Type clsType = typeof(CAdRenderer);
            String lstrMethod = "OnElementPropertyChanged(System.Object, System.ComponentModel.PropertyChangedEventArgs)";
            Exception lclsTotalException = null;
            CException lclsBodyChainException = null;
            CException lclsMainException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.VoidRoutine, clsThis, clsType, lstrMethod, out lclsMainException);
                base.OnElementPropertyChanged(sender, e);
                // Only Width and Height notifications are checked. A rebuild happens only if the
                // orientation differs from the stored one. For example, portrait to landscape
                // rebuilds the banner, while a width change within portrait does not.
                if (e.PropertyName == "Width" || e.PropertyName == "Height")
                {
                    if (CDeviceInformation.DeviceInformation.CurrentOrientation != menmOrientation)
                    {
                        AdViewReCreate();
                    }
                    // The stored orientation is updated on every width or height change, whether
                    // or not a rebuild happened.
                    menmOrientation = CDeviceInformation.DeviceInformation.CurrentOrientation;
                }
            }
            catch (Exception lclsException)
            {
                lclsTotalException = lclsException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.VoidRoutine, clsThis, lclsTotalException, lclsMainException, lstrLogValues, lclsBodyChainException);
        }
        /// <summary>
        /// Используется для создания хэш-кода.
        /// </summary>
        public override Int32 GetHashCode()
        {
            // The hash comes from the per-instance lock object, which matches the Equals overloads
            // that compare that same object.
            return mclsObject.GetHashCode();
        }
        /// <summary>
        /// Используется для сравнения по значению.
        /// </summary>
        /// <param name="iObject">Объект.</param>
        /// <returns>Признак равенства.</returns>
        public override Boolean Equals(Java.Lang.Object iObject)
        {
            if (iObject == null)
            {
                return false;
            }
            CAdRenderer lclsObject = iObject as CAdRenderer;
            if (lclsObject == null)
            {
                return false;
            }
            // Each renderer creates its own mclsObject, and object.Equals compares references by
            // default. So this is true only when both sides share the same lock object, which in
            // this class means the same renderer.
            return mclsObject.Equals(lclsObject.mclsObject);
        }
        /// <summary>
        /// Используется для сравнения по значению.
        /// </summary>
        /// <param name="iObject">Объект.</param>
        /// <returns>Признак равенства.</returns>
        public override Boolean Equals(Object iObject)
        {
            if (iObject == null)
            {
                return false;
            }
            CAdRenderer lclsObject = iObject as CAdRenderer;
            if (lclsObject == null)
            {
                return false;
            }
            return mclsObject.Equals(lclsObject.mclsObject);
        }
        /// <summary>
        /// Используется для сравнения по значению.
        /// </summary>
        /// <param name="iObject">Объект.</param>
        /// <returns>Признак равенства.</returns>
        public Boolean Equals(CAdRenderer iObject)
        {
            if (iObject == null)
            {
                return false;
            }
            return mclsObject.Equals(iObject.mclsObject);
        }
        /// <summary>
        /// Операция равенства.
        /// </summary>
        /// <param name="iObject1">Первый параметр.</param>
        /// <param name="iObject2">Второй параметр.</param>
        /// <returns>Результат операции.</returns>
        public static Boolean operator ==(CAdRenderer iObject1, CAdRenderer iObject2)
        {
            // This also returns true when both arguments are null.
            if (Object.ReferenceEquals(iObject1, iObject2))
            {
                return true;
            }
            // Casting to object makes the null checks use reference comparison, so they do not
            // call this operator again.
            if (((object)iObject1 == null) || ((object)iObject2 == null))
            {
                return false;
            }
            // Comparing object-typed fields with == is a reference comparison, so this gives the
            // same result as the Equals overloads.
            return iObject1.mclsObject == iObject2.mclsObject;
        }
        /// <summary>
        /// Операция неравенства.
        /// </summary>
        /// <param name="iObject1">Первый параметр.</param>
        /// <param name="iObject2">Второй параметр.</param>
        /// <returns>Результат операции.</returns>
        public static Boolean operator !=(CAdRenderer iObject1, CAdRenderer iObject2)
        {
            return !(iObject1 == iObject2);
        }
        /// <summary>
        /// Вывод наименования класса.
        /// </summary>
        /// <returns>Текст с характеристикой объекта.</returns>
        public override String ToString()
        {
            // Returns a fixed type name, with no per-instance state.
            return "VelviDex.CAdRenderer";
        }
        /// <summary>
        /// Изменение настроек и одновления баннера
        /// </summary>
        /// <param name="iSettings">Настройки баннера.</param>
        void IAdViewRenderer.SettingsChanged(SAdViewSettings iSettings)
        {
            IExceptionHandle clsThis = this;
            Object[,] lstrLogValues = new Object[,] { { nameof(iSettings), iSettings } };
            Type clsType = typeof(CAdRenderer);
            String lstrMethod = "IAdViewRenderer.SettingsChanged(XAAdView1.SAdViewSettings)";
            Exception lclsTotalException = null;
            CException lclsBodyChainException = null;
            CException lclsMainException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Procedure, clsThis, clsType, lstrMethod, out lclsMainException);
                // The new settings are stored first so that the rebuild reads them. If no client
                // is attached yet, they are simply kept for later.
                mclsSettings = iSettings;
                AdViewReCreate();
            }
            catch (Exception lclsException)
            {
                lclsTotalException = lclsException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Procedure, clsThis, lclsTotalException, lclsMainException, lstrLogValues, lclsBodyChainException);
        }
        /// <summary>
        /// Пауза баннера при паузе страницы.
        /// </summary>
        void IAdViewRenderer.Pause()
        {
            IExceptionHandle clsThis = this;
            Object[,] lstrLogValues = null;
            Type clsType = typeof(CAdRenderer);
            String lstrMethod = "IAdViewRenderer.Pause()";
            Exception lclsTotalException = null;
            CException lclsBodyChainException = null;
            CException lclsMainException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Procedure, clsThis, clsType, lstrMethod, out lclsMainException);
                // Does nothing when no banner exists, for example before an element is attached or
                // after InternalDispose.
                if (mclsAd != null)
                {
                    mclsAd.Pause();
                }
            }
            catch (Exception lclsException)
            {
                lclsTotalException = lclsException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Procedure, clsThis, lclsTotalException, lclsMainException, lstrLogValues, lclsBodyChainException);
        }
        /// <summary>
        /// Восстанавливает показ баннера при возобновления страницы после паузы.
        /// </summary>
        void IAdViewRenderer.Resume()
        {
            IExceptionHandle clsThis = this;
            Object[,] lstrLogValues = null;
            Type clsType = typeof(CAdRenderer);
            String lstrMethod = "IAdViewRenderer.Resume()";
            Exception lclsTotalException = null;
            CException lclsBodyChainException = null;
            CException lclsMainException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Procedure, clsThis, clsType, lstrMethod, out lclsMainException);
                if (mclsAd != null)
                {
                    // Like Pause, this does nothing when no banner exists.
                    mclsAd.Resume();
                }
            }
            catch (Exception lclsException)
            {
                lclsTotalException = lclsException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Procedure, clsThis, lclsTotalException, lclsMainException, lstrLogValues, lclsBodyChainException);
        }
        /// <summary>
        /// Осовобождение управляемых ресурсов владеемых объектом.
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            IExceptionHandle clsThis = this;
            Object[,] lstrLogValues = null;
            Type clsType = typeof(CAdRenderer);
            String lstrMethod = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
            Exception lclsTotalException = null;
            CException lclsBodyChainException = null;
            CException lclsMainException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CompositeProcedure, clsThis, clsType, lstrMethod, out lclsMainException);
                // Because of this inner catch, a failure in InternalDispose is added to the
                // composite main exception rather than becoming the method's total exception.
                try
                {
                    InternalDispose();
                }
                catch (Exception lclsException)
                {
                    CExceptionService.CompositeExceptionElementAdd(lclsMainException, lclsException);
                }
            }
            catch (Exception lclsException)
            {
                lclsTotalException = lclsException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CompositeProcedure, clsThis, lclsTotalException, lclsMainException, lstrLogValues, lclsBodyChainException);
        }
        /// <summary>
        /// Осовобождение управляемых ресурсов владеемых объектом.
        /// </summary>
        private void InternalDispose()
        {
            IExceptionHandle clsThis = this;
            Object[,] lstrLogValues = null;
            Type clsType = typeof(CAdRenderer);
            String lstrMethod = "InternalDispose()";
            Exception lclsTotalException = null;
            CException lclsBodyChainException = null;
            CException lclsMainException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BodyType, clsThis, clsType, lstrMethod, out lclsMainException);
                // Opens a composite exception so that failures in the separate cleanup steps are
                // gathered into one object instead of stopping at the first error.
                lclsMainException = CExceptionService.CompositeExceptionOpen();
                try
                {
                    try
                    {
                        // The element is told to drop its renderer reference before the field is
                        // cleared. A failure here is added to the composite, and the remaining
                        // cleanup still runs.
                        if (mclsClient != null)
                        {
                            mclsClient.RendererAttached(null);
                            mclsClient = null;
                        }
                    }
                    catch (Exception lclsException)
                    {
                        CExceptionService.CompositeExceptionElementAdd(lclsMainException, lclsException);
                    }
                    // The listener and builder are disposed through ObjectDispose, and the fields
                    // are nulled so that a later AdViewReCreate creates new instances.
                    CExceptionService.ObjectDispose(mclsListener, true);
                    mclsListener = null;
                    CExceptionService.ObjectDispose(mclsRequestBuilder, true);
                    mclsRequestBuilder = null;
                    // The AdView is destroyed here; the saved orientation is not released.
                    if (mclsAd != null)
                    {
                        mclsAd.Destroy();
                        mclsAd = null;
                    }
                    // With the settings cleared, AdViewReCreate does nothing until new settings
                    // arrive through OnElementChanged or SettingsChanged.
                    mclsSettings = null;
                }
                catch (Exception lclsException)
                {
                    // A failure in the listener, builder or banner cleanup is wrapped as an
                    // invalid-composite-handle exception before being added, and any cleanup steps
                    // after the failing one are skipped.
                    CExceptionService.CompositeExceptionElementAdd(lclsMainException, CExceptionService.InvalidCompositeHandleExceptionCreate(lclsException));
                }
                // Closes the composite; it is passed by ref because CompositeExceptionClose can
                // replace the reference that goes to AfterBodyProcess.
                CExceptionService.CompositeExceptionClose(ref lclsMainException);
            }
            catch (Exception lclsException)
            {
                lclsTotalException = lclsException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BodyType, clsThis, lclsTotalException, lclsMainException, lstrLogValues, lclsBodyChainException);
        }
        /// <summary>
        /// Перечень параметров класса для вывода при ошибках, заложенных в базовые конструкторы обработки исключений.
        /// </summary>
        /// <returns>Список параметров для вывода при обработке исключений.</returns>
        List<SExceptionParameter> IExceptionParametersProvider.ParametersGet()
        {
            // Returns an empty list, so no extra renderer fields are added to exception reports.
            return new List<SExceptionParameter>();
        }
    }
}
