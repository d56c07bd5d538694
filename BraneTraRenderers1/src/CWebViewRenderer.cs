using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;

using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Webkit;
using Android.Widget;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using XAWebView1;
using AIPortableService2;
using GalroRio;
using AIPortableApplicationService1;
using AIAndroidGeneralService1;
using SolneDex;
using AIThreadingManager1;

namespace BraneTraRenderers1
{
	// Переопределение стандартного Renderer-а для того, чтобы внутри работала базовая функциональность.

    /// <summary>
    /// Рендерер WebView-а.
    /// </summary>
    public class CWebViewRenderer : Xamarin.Forms.Platform.Android.WebViewRenderer, IWebViewRenderer, IExceptionHandle, IDisposable,
                                    IChildObjectsDisposeMethod, IExceptionParametersProvider
	{
        // -- Поля 

        // Объект для синхронизации потоков
        private object mclsObject = new object();
        /// <summary>
        /// Gates all three disposal paths; it changes only through the IsInitialized setter, so
        /// base disposal runs only after some caller has set it to true.
        /// </summary>
        private bool mblnIsInitialized;     // Признак: Класс инициализирован

        /// <summary>
        /// Element this renderer is attached to; a non-null value means attached, and
        /// OnElementChanged refuses a second element until InternalDispose clears this field.
        /// </summary>
        private IRendererClient mclsClient;                 // Рендереруемый объект
        /// <summary>
        /// Created on each attach and disposed in InternalDispose; ContentChanged uses its presence
        /// to tell whether the native control is ready to load.
        /// </summary>
        private CWebViewClient mclsWebViewClient;           // Обработчик данных от Webkit-а
        /// <summary>
        /// Created and disposed together with mclsWebViewClient; its OnJSCallback event feeds
        /// WebChromeClient_OnJSCallback.
        /// </summary>
        private CWebChromeClient mclsWebChromeClient;       // Обработчик данных от JavaScript-а

        // Обработчики событий
        private OnPageLoadedDelegate mclsOnPageLoadedHandler;    // При загрузке очередной страницы
        /// <summary>
        /// These delegate fields back the explicit IWebViewRenderer events; each Invoke method
        /// calls its field only when it is non-null.
        /// </summary>
        private OnJSCallbackDelegate mclsOnJSCallbackHandler;    // При получении содержимого DIV, куда приходят сообщения для C#-а
        private OnScrollDelegate mclsOnScrollHandler;            // При покрутке контента

        /// <summary>
        /// Last content passed to ContentChanged; it can be set before attachment and is then
        /// loaded by OnElementChanged.
        /// </summary>
        private SWebContent mclsContent;    // Загружаемый в Web-контрол контент

        /// <summary>
        /// Last scroll offset reported by the control; it is replaced by a new default SPoint on
        /// attach and on each page load.
        /// </summary>
        private SPoint mclsScrollPosition;  // Текущая прокрутка контента

        /// <summary>
        /// Pending error from the native clients, written by Handler_OnErrorOccurred;
        /// ExceptionCheck and the scheduled main-thread task both read and then clear it, so
        /// whichever runs first takes it and the other finds null.
        /// </summary>
        private CException mclsException;   // Последняя произошедшая ошибка в рендерере

        // -- Реализация IExceptionHandle

        /// <summary>
        /// Признак: Класс инициализирован.
        /// </summary>
        public bool IsInitialized
        {
            get { return mblnIsInitialized; }
            set { mblnIsInitialized = value; }
        }

        // OnErrorOccurred.
        public event OnErrorOccurredDelegate OnErrorOccurred;

        void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
        {
            OnErrorOccurred(this, iException);
        }

        /// <summary>
        /// Hands out the current invocation list, which is null when no handler is subscribed.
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
        /// Finalize-метод.
        /// </summary>
        ~CWebViewRenderer()
        {
            // Finalizer path: base disposal with disposing set to false runs only when
            // initialized, while DestructorProcess is called in either case.
            if (this.mblnIsInitialized)
            {
                CExceptionService.DisposeProcess(this, delegate() { base.Dispose(false); });
            }

            CExceptionService.DestructorProcess(this);
        }

        /// <summary>
        /// Освобождение ресурсов.
        /// </summary>
        public void Dispose()
        {
            if (this.mblnIsInitialized)
            {
                // base.Dispose() is wrapped in BaseDispose and passed to DisposeProcess, the same
                // way the other two paths pass delegates that call base.Dispose(bool).
                CExceptionService.DisposeProcess(this, this.BaseDispose);
            }
        }

        private void BaseDispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Освобождение ресурсов.
        /// </summary>
        /// <param name="iDisposing">Признак: Запущен процесс удаления объекта.</param>
        protected override void Dispose(bool iDisposing)
        {
            // When mblnIsInitialized is false, nothing runs here, not even base.Dispose(bool).
            if (this.mblnIsInitialized)
            {
                CExceptionService.DisposeProcess(this, delegate() { base.Dispose(iDisposing); });
            }
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="iContext">Контекст</param>
        public CWebViewRenderer(Context iContext) : base(iContext)
        {
            // The context is only recorded for CExceptionService; the native control is configured
            // later, in OnElementChanged.
            CExceptionService.BeforeBodyProcess(this, new object[,] { {"iContext",iContext} });
            CExceptionService.AfterBodyProcess(this, null);
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="iJavaReference">Обработка ссылки на Java</param>
        /// <param name="iTransfer">Тип обработки</param>
        /// <param name="iContext"></param>
        public CWebViewRenderer(IntPtr iJavaReference, JniHandleOwnership iTransfer, Context iContext) : this(iContext)
        {
            // Chains to the Context constructor, so the Before/After pair runs once there and once
            // here; the JNI handle and ownership are only recorded and are not passed to the base
            // class.
            CExceptionService.BeforeBodyProcess(this, new object[,] { { "iJavaReference", iJavaReference }, { "iTransfer", iTransfer }, { "iContext", iContext } });
            CExceptionService.AfterBodyProcess(this, null);
        }

        // -- Переопределенные методы

        /// <summary>
        /// Обработчик события изменения объекта, который использует эта реализация.
        /// </summary>
        /// <param name="iArgs"></param>
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.WebView> iArgs)
        {
            CExceptionService.BeforeBodyProcess(this, new object[,] { { "iArgs", iArgs } });

            // base.OnElementChanged runs first so that Control is in place before the settings
            // below use it.
            try
            {
                // Базовый метод
                base.OnElementChanged(iArgs);

                // Новый класс не задан
                if (iArgs.NewElement == null)
                {
                    // Element removed: the renderer detaches and releases its native clients, and
                    // nothing else in this branch runs.
                    InternalDispose();
                }
                else
                {
                    // Уже подключен
                    if (mclsClient != null)
                    {
                        // A renderer serves one element at a time; only InternalDispose clears
                        // mclsClient, so reattaching needs a prior null NewElement or
                        // ChildObjectsDispose.
                        CExceptionService.SystemExceptionThrow("Рендерер уже подключен.",
                                                               "iArgs.NewElement", iArgs.NewElement,
                                                               "mclsClient", mclsClient);
                    }

                    // If SystemExceptionThrow raises for an element without IRendererClient, the
                    // outer catch handles it and the rest of the setup is skipped.
                    if (iArgs.NewElement is IRendererClient)
                    {
                        // Рендерер назначен
                        mclsClient = (IRendererClient)iArgs.NewElement;
                        // Gives the element a back reference so it can call IWebViewRenderer
                        // members; InternalDispose undoes this with RendererAttached(null).
                        mclsClient.RendererAttached(this);
                    }
                    else
                    {
                        CExceptionService.SystemExceptionThrow("Класс не реализует интерфейс IRendererClient.",
                                                               "iArgs.NewElement", iArgs.NewElement);
                    }

                    // Чтобы масштабировался контент
                    Control.Settings.UseWideViewPort = true;
                    // Wide viewport plus overview mode fit the page to the screen width; pinch
                    // zoom stays enabled while the on-screen zoom buttons are hidden.
                    Control.Settings.LoadWithOverviewMode = true;
                    Control.Settings.SetSupportZoom(true);
                    Control.Settings.BuiltInZoomControls = true;
                    Control.Settings.DisplayZoomControls = false;

                    // The cache is cleared and then disabled, so each load fetches content again
                    // instead of reusing cached responses.
                    Control.ClearCache(true);
                    Control.Settings.CacheMode = CacheModes.NoCache;

                    // Поддержка окон
                    Control.Settings.SetSupportMultipleWindows(true);

                    // Только по необходимости
                    Control.OverScrollMode = OverScrollMode.IfContentScrolls;
                    // JavaScript must be on for the javascript: URLs sent by
                    // InternalJavascriptExecute and for messages reaching
                    // WebChromeClient_OnJSCallback.
                    Control.Settings.JavaScriptEnabled = true;
                    Control.Settings.SetRenderPriority(WebSettings.RenderPriority.High);
                    // Text zoom is fixed at 100 percent so the system font-size setting does not
                    // rescale page text.
                    Control.Settings.TextZoom = 100;

                    try
                    {
                        Control.ScrollChange += Control_ScrollChange;
                    }
                    catch
                    {

                    }

                    // Both native clients are rebuilt on every attach; their errors go to
                    // Handler_OnErrorOccurred and their payload events go to the private handlers
                    // below.
                    this.mclsWebViewClient = new CWebViewClient();
                    this.mclsWebViewClient.OnErrorOccurred += this.Handler_OnErrorOccurred;
                    this.mclsWebViewClient.OnPageLoaded += this.WebViewClient_OnPageLoaded;
                    // The client is installed on the control only after its events are wired, so
                    // its first callbacks already have handlers.
                    Control.SetWebViewClient(this.mclsWebViewClient);

                    this.mclsWebChromeClient = new CWebChromeClient();
                    this.mclsWebChromeClient.OnErrorOccurred += this.Handler_OnErrorOccurred;
                    this.mclsWebChromeClient.OnJSCallback += this.WebChromeClient_OnJSCallback;
                    Control.SetWebChromeClient(this.mclsWebChromeClient);

                    // Scroll state restarts with each attach.
                    this.mclsScrollPosition = new SPoint();

                    // The content reaches the client before the load below starts; null content is
                    // passed as well.
                    this.mclsWebViewClient.ContentSet(this.mclsContent);

                    // Контент задан?
                    if (mclsContent != null)
                    {
                        // Делаем инициализацию сайта
                        Uri clsMainUri = UrlCreate();
                        // Content stored by an earlier ContentChanged call, made before the
                        // control existed, is loaded at this point.
                        base.LoadUrl(clsMainUri.AbsoluteUri);
                    }
                }
            }
            catch (System.Exception objException)
            {
                // Any failure above, including a rejected element, is passed to AfterBodyProcess,
                // and the method returns without the success call.
                CExceptionService.AfterBodyProcess(this, objException);
                return;
            }

            CExceptionService.AfterBodyProcess(this, null);
        }

        /// <summary>
        /// Покрутка контента пользователем.
        /// </summary>
        private void Control_ScrollChange(object iSender, Android.Views.View.ScrollChangeEventArgs iArgs)
        {
            CExceptionService.BeforeBodyProcess(this, new object[,] { { "iSender", iSender }, { "iArgs", iArgs } });

            try
            {
                // Клиент задан
                if (mclsClient != null && mclsClient.IsInitialized)
                {
                    // Runs only while an initialized element is attached; a pending native error
                    // is taken first, and only then is the position stored and forwarded.
                    ExceptionCheck();

                    // Запоминаем текущую прокрутку контента
                    mclsScrollPosition = new SPoint(iArgs.ScrollX, iArgs.ScrollY);

                    // Вызываем событие для нижнего уровня
                    OnScrollInvoke(iArgs.ScrollX, iArgs.ScrollY);
                }
            }
            catch (System.Exception objException)
            {
                CExceptionService.AfterBodyProcess(this, objException);
                return;
            }

            CExceptionService.AfterBodyProcess(this, null);

        }

        /// <summary>
        /// Смена свойств объекта Element, который использует эта реализация.
        /// </summary>
        /// <param name="iSender"></param>
        /// <param name="iArgs"></param>
        protected override void OnElementPropertyChanged(object iSender, PropertyChangedEventArgs iArgs)
        {
            CExceptionService.BeforeBodyProcess(this, new object[,] { { "iSender", iSender }, { "iArgs", iArgs } });

            try
            {
                // The base handles the standard WebView properties; BackgroundColor is then also
                // applied to the native control from Element.
                base.OnElementPropertyChanged(iSender, iArgs);

                // Проверим задан ли цвет
                if (iArgs.PropertyName == "BackgroundColor")
                {
                    // Делаем сброс фона
                    Control.SetBackgroundColor(Element.BackgroundColor.ToAndroid());
                }
            }
            catch (System.Exception objException)
            {
                CExceptionService.AfterBodyProcess(this, objException);
                return;
            }

            CExceptionService.AfterBodyProcess(this, null);
        }

        /// <summary>
        /// Изменение размера контрола.
        /// </summary>
        /// <param name="iWidth"></param>
        /// <param name="iHeight"></param>
        /// <param name="iOldWidth"></param>
        /// <param name="iOldHeight"></param>
        protected override void OnSizeChanged(int iWidth, int iHeight, int iOldWidth, int iOldHeight)
        {
            CExceptionService.BeforeBodyProcess(this, new object[,] {   {"iWidth",iWidth},
                                                                        {"iHeight",iHeight},
                                                                        {"iOldWidth",iOldWidth},
                                                                        {"iOldHeight",iOldHeight}});

            try
            {
                base.OnSizeChanged(iWidth, iHeight, iOldWidth, iOldHeight);

                this.ScaleFactorSet();
            }
            catch (System.Exception objException)
            {
                CExceptionService.AfterBodyProcess(this, objException);
                return;
            }

            CExceptionService.AfterBodyProcess(this, null);
        }

        /// <summary>
        /// Обработка события загрузки очередной страницы.
        /// </summary>
        private void WebViewClient_OnPageLoaded(object iSender, string iUri)
        {
            CExceptionService.BeforeBodyProcess(this, new object[,] { { "iSender", iSender }, { "iUri", iUri } });

            try
            {
                // Клиент задан
                if (mclsClient != null && mclsClient.IsInitialized)
                {
                    // Ignored unless an initialized element is attached; a pending native error is
                    // taken before the handlers hear about the page.
                    ExceptionCheck();

                    this.ScaleFactorSet();

                    // Each new page starts from a fresh scroll position, because the stored offset
                    // belonged to the previous document.
                    mclsScrollPosition = new SPoint();

                    // Вызываем событие
                    this.OnPageLoadedInvoke(iUri);
                }
            }
            catch (System.Exception objException)
            {
                CExceptionService.AfterBodyProcess(this, objException);
                return;
            }

            CExceptionService.AfterBodyProcess(this, null);
        }

        /// <summary>
        /// Приход сообщения от JavaScript-а.
        /// </summary>
        private void WebChromeClient_OnJSCallback(object iSender, string iJSONParameters)
        {
            CExceptionService.BeforeBodyProcess(this, new object[,] { { "iSender", iSender }, { "iJSONParameters", iJSONParameters } });

            try
            {
                // Клиент задан
                if (mclsClient != null && mclsClient.IsInitialized)
                {
                    // With no element attached, or with an uninitialized one, the JSON message is
                    // dropped.
                    ExceptionCheck();

                    // The JSON string is forwarded as received; subscribers decode it.
                    OnJSCallbackInvoke(iJSONParameters);
                }
            }
            catch (System.Exception objException)
            {
                CExceptionService.AfterBodyProcess(this, objException);
                return;
            }

            CExceptionService.AfterBodyProcess(this, null);
        }

        private void ScaleFactorSet()
        {
            CExceptionService.BeforeBodyProcess(this);

            CExceptionService.AfterBodyProcess(this, null);
        }

        /// <summary>
        /// Выделение кода для javascript-а для прозрачности.
        /// </summary>
        /// <param name="iScript">Скрипт</param>
        private void InternalJavascriptExecute(string iScript)
        {
            CExceptionService.BeforeBodyProcess(this, new object[,] { { "iScript", iScript } });

            try
            {
                // The script runs by loading a javascript: URL on the main thread through
                // CThreadingManager, since Android WebView methods must be called on the UI
                // thread; for example, "foo(1)" becomes "javascript:foo(1)".
                CThreadingManager.SyncMainThreadCodeExecute(() => { Control.LoadUrl("javascript:" + iScript); });
            }
            catch (System.Exception objException)
            {
                CExceptionService.AfterBodyProcess(this, objException);
                return;
            }

            CExceptionService.AfterBodyProcess(this, null);
        }

        /// <summary>
        /// Создание Url-а по умолчанию.
        /// </summary>
        /// <returns>Url-а по умолчанию</returns>
        private Uri UrlCreate()
        {
            // Builds the start URL for mclsContent; callers check that mclsContent is non-null
            // first.
            CExceptionService.BeforeBodyProcess(this);

            // Результат выполнения
            Uri clsResultUri = null;

            try
            {
                // Получаем инициирующий Uri
                Uri clsMainUri = new Uri(@"myscheme://localhost/" + this.mclsContent.StartPage, UriKind.Absolute);

                UriBuilder clsUriBuilder = new UriBuilder(@"myscheme", Guid.NewGuid().ToString());
                clsUriBuilder.Path = clsMainUri.AbsolutePath;

                clsUriBuilder.Query = clsMainUri.Query;

                // Якорь задан
                if (mclsContent.Anchor != null)
                {
                    // An explicit Anchor wins over any fragment written into StartPage itself.
                    clsUriBuilder.Fragment = mclsContent.Anchor;
                }
                else
                {
                    clsUriBuilder.Fragment = clsMainUri.Fragment;
                }

                // Делаем результат выполнения
                clsResultUri = clsUriBuilder.Uri;

                byte[] arrbytContent = null;

                // Находим исходный код
                if (mclsContent.DynamicRelatedFiles.TryGetValue(mclsContent.StartPage, out arrbytContent))
                {
                    string clsContent = Encoding.UTF8.GetString(arrbytContent);
                }
            }
            catch (System.Exception objException)
            {
                // On failure, whatever was built so far is returned; this is null when the
                // exception came before clsResultUri was assigned.
                CExceptionService.AfterBodyProcess(this, objException);
                return clsResultUri;
            }

            CExceptionService.AfterBodyProcess(this, null);

            // Делаем результат выполнения
            return clsResultUri;
        }

        /// <summary>
        /// Вызов события OnPageLoaded.
        /// </summary>
        /// <param name="iUri"></param>
        private void OnPageLoadedInvoke(string iUri)
        {
            CExceptionService.BeforeBodyProcess(this, new object[,] { { "iUri", iUri } });

            try
            {
                // Событие задано
                if (mclsOnPageLoadedHandler != null)
                {
                    // Subscribers are invoked through CodeInCompositeErrorExecute, with this
                    // renderer as the sender and the loaded address as given by the WebView
                    // client.
                    CExceptionService.CodeInCompositeErrorExecute(delegate() { mclsOnPageLoadedHandler(this, iUri); });
                }
            }
            catch (System.Exception objException)
            {
                CExceptionService.AfterBodyProcess(this, objException);
                return;
            }

            CExceptionService.AfterBodyProcess(this, null);
        }

        /// <summary>
        /// Вызов события OnJSCallback.
        /// </summary>
        /// <param name="iParameters"></param>
        private void OnJSCallbackInvoke(string iParameters)
        {
            CExceptionService.BeforeBodyProcess(this, new object[,] { { "iParameters", iParameters } });

            try
            {
                // Событие задано
                if (mclsOnJSCallbackHandler != null)
                {
                    // Same pattern as OnPageLoadedInvoke, carrying the raw JSON parameters.
                    CExceptionService.CodeInCompositeErrorExecute(delegate() { mclsOnJSCallbackHandler(this, iParameters); });
                }
            }
            catch (System.Exception objException)
            {
                CExceptionService.AfterBodyProcess(this, objException);
                return;
            }

            CExceptionService.AfterBodyProcess(this, null);
        }

        /// <summary>
        /// Вызов события OnScroll.
        /// </summary>
        /// <param name="iX"></param>
        /// <param name="iY"></param>
        private void OnScrollInvoke(int iX, int iY)
        {
            CExceptionService.BeforeBodyProcess(this, new object[,] { { "iX", iX }, { "iY", iY } });

            try
            {
                // Событие задано
                if (mclsOnScrollHandler != null)
                {
                    // Same pattern again, carrying the scroll offsets from Control_ScrollChange.
                    CExceptionService.CodeInCompositeErrorExecute(delegate() { mclsOnScrollHandler(this, iX, iY); });
                }
            }
            catch (System.Exception objException)
            {
                CExceptionService.AfterBodyProcess(this, objException);
                return;
            }

            CExceptionService.AfterBodyProcess(this, null);
        }

        // -- Реализация IWebViewRenderer

        /// <summary>
        /// Смена контента формы.
        /// </summary>
        /// <param name="iContent">Фактический контент</param>
        void IWebViewRenderer.ContentChanged(SWebContent iContent)
        {
            CExceptionService.BeforeBodyProcess(this, new object[,] { { "iContent", iContent } });

            try
            {
                // The content is stored first, so that a later attach can load it even though no
                // native client exists yet.
                this.mclsContent = iContent;

                // Without a WebView client the renderer is not attached, and loading waits for
                // OnElementChanged.
                if (this.mclsWebViewClient != null)
                {
                    this.mclsWebViewClient.ContentSet(this.mclsContent);

                    // Исходные данные заданы
                    if (this.mclsContent != null)
                    {
                        // Делаем инициализацию сайта
                        Uri clsSiteMainUri = this.UrlCreate();
                        base.LoadUrl(clsSiteMainUri.AbsoluteUri);
                    }
                    else
                    {
                        // Null content clears the view by loading about:blank instead of leaving
                        // the previous page on screen.
                        base.LoadUrl("about:blank");
                    }
                }
            }
            catch (System.Exception objException)
            {
                CExceptionService.AfterBodyProcess(this, objException);
                return;
            }

            CExceptionService.AfterBodyProcess(this, null);
        }

        /// <summary>
        /// Выполнение JavaScript-а.
        /// </summary>
        /// <param name="iScript">Текст скрипта</param>
        void IWebViewRenderer.JavascriptExecute(string iScript)
        {
            CExceptionService.BeforeBodyProcess(this, new object[,] { { "iScript", iScript } });

            try
            {
                InternalJavascriptExecute(iScript);

                // Режим события OnJSCallback не вызываем,
                // иначе вечная рекурсия
            }
            catch (System.Exception objException)
            {
                CExceptionService.AfterBodyProcess(this, objException);
                return;
            }

            CExceptionService.AfterBodyProcess(this, null);
        }

        /// <summary>
        /// Установка позиции прокручивания.
        /// </summary>
        /// <param name="iX"></param>
        /// <param name="iY"></param>
        void IWebViewRenderer.ScrollPositionSet(int iX, int iY)
        {
            // ScrollTo moves the native control; mclsScrollPosition changes only when the control
            // reports the move through Control_ScrollChange.
            CExceptionService.BeforeBodyProcess(this, new object[,] { { "iX", iX }, { "iY", iY } });

            try
            {
                // Делаем прокрутку контента
                Control.ScrollTo(iX, iY);
            }
            catch (System.Exception objException)
            {
                CExceptionService.AfterBodyProcess(this, objException);
                return;
            }

            CExceptionService.AfterBodyProcess(this, null);
        }

        /// <summary>
        /// Url формы.
        /// </summary>
        Uri IWebViewRenderer.Uri
        {
            get
            {
                CExceptionService.BeforeBodyProcess(this);

                Uri clsResult = null;

                try
                {
                    // Control.Url is parsed as an absolute URI; when it is null or not absolute,
                    // the constructor throws, and the getter reports this and returns null.
                    clsResult = new Uri(Control.Url);
                }
                catch (System.Exception objException)
                {
                    CExceptionService.AfterBodyProcess(this, objException);
                    return null;
                }

                CExceptionService.AfterBodyProcess(this, null);

                return clsResult;
            }
        }

        /// <summary>
        /// Изменение цвета фона.
        /// </summary>
        /// <param name="iColor">Цвет фона</param>
        void IWebViewRenderer.BackgroundColorSet(Color iColor)
        {
            CExceptionService.BeforeBodyProcess(this, new object[,] { { "iColor", iColor } });

            try
            {
                // Делаем сброс фона
                Control.SetBackgroundColor(iColor.ToAndroid());
            }
            catch (System.Exception objException)
            {
                CExceptionService.AfterBodyProcess(this, objException);
                return;
            }

            CExceptionService.AfterBodyProcess(this, null);
        }

        /// <summary>
        /// Позиция прокрутки контента.
        /// </summary>
        /// <returns>Позиция прокрутки контента</returns>
        SPoint IWebViewRenderer.ScrollPositionGet()
        {
            CExceptionService.BeforeBodyProcess(this);

            // Результат выполнения
            SPoint clsResult = new SPoint();

            try
            {
                // Returns the offset last recorded by Control_ScrollChange, or the default set on
                // attach and on each page load; the control itself is not queried.
                clsResult = this.mclsScrollPosition;
            }
            catch (System.Exception objException)
            {
                CExceptionService.AfterBodyProcess(this, objException);
                return new SPoint();
            }

            CExceptionService.AfterBodyProcess(this, null);

            // Делаем результат выполнения
            return clsResult;
        }

        /// <summary>
        /// Событие возникает при загрузе очередной страницы
        /// </summary>
        event OnPageLoadedDelegate IWebViewRenderer.OnPageLoaded
        {
            // The explicit accessors store subscribers in private delegate fields, so these events
            // can be reached only through the IWebViewRenderer interface.
            add { mclsOnPageLoadedHandler += value; }
            remove { mclsOnPageLoadedHandler -= value; }
        }

        /// <summary>
        /// Событие возникает при получении сообщения от JavaScript-а.
        /// </summary>
        event OnJSCallbackDelegate IWebViewRenderer.OnJSCallback
        {
            add { mclsOnJSCallbackHandler += value; }
            remove { mclsOnJSCallbackHandler -= value; }
        }

        /// <summary>
        /// Событие возникает при покрутке контента.
        /// </summary>
        event OnScrollDelegate IWebViewRenderer.OnScroll
        {
            add { mclsOnScrollHandler += value; }
            remove { mclsOnScrollHandler -= value; }
        }

        /// <summary>
        /// Takes the pending native error: the field is cleared before the throw so the same error
        /// is not taken twice, and the throw is caught below and handed to AfterBodyProcess.
        /// </summary>
        private void ExceptionCheck()
        {
            CExceptionService.BeforeBodyProcess(this);

            try
            {
                if (mclsException != null)
                {
                    CException clsException = mclsException;
                    mclsException = null;

                    throw clsException;
                }
            }
            catch (System.Exception objException)
            {
                CExceptionService.AfterBodyProcess(this, objException);
                return;
            }

            CExceptionService.AfterBodyProcess(this, null);
        }

        /// <summary>
        /// Текстовое представление экземпляра объекта.
        /// </summary>
        /// <returns>Текстовое представление</returns>
        public override string ToString()
        {
            return "BraneTraRenderers1.CWebViewRenderer";
        }

        // -- Region IJavaObject implementation

        /// <summary>
        /// Вычисляет хэш.
        /// </summary>
        /// <returns>Хэш</returns>
        public override int GetHashCode()
        {
            // The hash comes from the per-instance token mclsObject, matching the Equals overloads
            // that compare the same token.
            return this.mclsObject.GetHashCode();
        }

        /// <summary>
        /// Сравнивает 2 объекта.
        /// </summary>
        /// <param name="iObject"></param>
        /// <returns></returns>
        public override bool Equals(Java.Lang.Object iObject)
        {
            // Java-side comparison: null, or any Java object that is not a renderer, is unequal.
            if ((Object)iObject == null)
            {
                return false;
            }

            CWebViewRenderer clsObject = iObject as CWebViewRenderer;
            if ((Object)clsObject == null)
            {
                return false;
            }

            // Each renderer holds its own token object, which is never reassigned, so two
            // renderers compare equal only when they are the same instance.
            return this.mclsObject.Equals(clsObject.mclsObject);
        }

        /// <summary>
        /// Сравнивает 2 объекта.
        /// </summary>
        /// <param name="iObject"></param>
        /// <returns></returns>
        public override bool Equals(Object iObject)
        {
            if (iObject == null)
            {
                return false;
            }

            CWebViewRenderer clsObject = iObject as CWebViewRenderer;
            if ((Object)clsObject == null)
            {
                return false;
            }

            return this.mclsObject.Equals(clsObject.mclsObject);
        }

        /// <summary>
        /// Сравнивает 2 объекта.
        /// </summary>
        /// <param name="iObject"></param>
        /// <returns></returns>
        public bool Equals(CWebViewRenderer iObject)
        {
            if ((Object)iObject == null)
            {
                return false;
            }

            return this.mclsObject.Equals(iObject.mclsObject);
        }

        /// <summary>
        /// Опрератор проверки 2 объектов.
        /// </summary>
        /// <param name="iObject1"></param>
        /// <param name="iObject2"></param>
        /// <returns></returns>
        public static bool operator ==(CWebViewRenderer iObject1, CWebViewRenderer iObject2)
        {
            // If both are null, or both are same instance, return true.
            if (System.Object.ReferenceEquals(iObject1, iObject2))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if (((Object)iObject1 == null) || ((Object)iObject2 == null))
            {
                return false;
            }

            // The tokens are compared by reference, which is the same rule the Equals overloads
            // follow.
            return iObject1.mclsObject == iObject2.mclsObject;
        }

        /// <summary>
        /// Опрератор проверки 2 объектов.
        /// </summary>
        /// <param name="iObject1"></param>
        /// <param name="iObject2"></param>
        /// <returns></returns>
        public static bool operator !=(CWebViewRenderer iObject1, CWebViewRenderer iObject2)
        {
            return !(iObject1 == iObject2);
        }

        // -- Region private method for handle

        /// <summary>
        /// Ненаправленный обработчик события OnErrorOccurred.
        /// </summary>
        /// <param name="iSender">Источник события</param>
        /// <param name="iException">Исключение</param>
        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            CExceptionService.BeforeBodyProcess(this, new object[,] { { "iSender", iSender }, { "iException", iException } });

            try
            {
                // The error is parked before the task is scheduled, so the next guarded callback's
                // ExceptionCheck can take it if that callback runs first.
                mclsException = iException;

                // The error's handle status is set right away, on the calling thread, before any
                // main-thread reporting.
                CExceptionService.HandleStatusSet(iException);

                // Обеспечиваем выполнение кода в другом потоке, но, в главном потоке
                CThreadingManager.AsyncMainThreadCodeExecute(this, true, () => {
                    // Исключение задано
                    if (mclsException != null)
                    {
                        // The task reads the field again: if ExceptionCheck has already taken the
                        // error, it finds null and reports nothing.
                        CException clsException = mclsException;
                        mclsException = null;

                        // The taken error is reported with this renderer as its source, from the
                        // main thread.
                        CExceptionService.OnErrorOccurredNotIsolationHandle(this, clsException);
                    }
                });
            }
            catch (System.Exception objException)
            {
                CExceptionService.AfterBodyProcess(this, objException);
                return;
            }

            CExceptionService.AfterBodyProcess(this, null);
        }

        // -- Реализация IChildObjectsDisposeMethod

        /// <summary>
        /// Удаление дочерних объектов.
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            CExceptionService.BeforeBodyProcess(this);

            try
            {
                // Uses the same teardown as the null-element branch of OnElementChanged.
                InternalDispose();
            }
            catch (System.Exception objException)
            {
                CExceptionService.AfterBodyProcess(this, objException);
                return;
            }

            CExceptionService.AfterBodyProcess(this, null);
        }

        /// <summary>
        /// Выполняет внутреннее освобождение ресурсов.
        /// </summary>
        private void InternalDispose()
        {
            CExceptionService.BeforeBodyProcess(this);

            try
            {
                // A composite exception collects failures from the two steps below, so detaching
                // is still attempted when the pending-error check fails.
                CException clsLastException = CExceptionService.CompositeExceptionOpen();

                // Запоминаем последнее состояние
                try
                {
                    ExceptionCheck();
                }
                catch (System.Exception objException)
                {
                    CExceptionService.CompositeExceptionElementAdd(clsLastException, objException);
                }

                // Ссылка на контрол задана
                try
                {
                    if (mclsClient != null && mclsClient.IsInitialized)
                    {
                        // The element's back reference is cleared only while the element is
                        // initialized; otherwise it is left as it is.
                        mclsClient.RendererAttached(null);
                    }
                }
                catch (System.Exception objException)
                {
                    CExceptionService.CompositeExceptionElementAdd(clsLastException, objException);
                }

                // Closed before the native clients are disposed; it is passed by ref, so the
                // service may reassign the local.
                CExceptionService.CompositeExceptionClose(ref clsLastException);

                // Each native client is disposed and its field cleared; afterwards ContentChanged
                // only stores content until the next attach.
                CExceptionService.ObjectDispose(this.mclsWebViewClient, true);
                this.mclsWebViewClient = null;

                CExceptionService.ObjectDispose(this.mclsWebChromeClient, true);
                this.mclsWebChromeClient = null;

                // Cleared last; once mclsClient is null, OnElementChanged accepts a new element.
                mclsClient = null;
            }
            catch (System.Exception objException)
            {
                CExceptionService.AfterBodyProcess(this, objException);
                return;
            }

            CExceptionService.AfterBodyProcess(this, null);
        }

        // -- Реализация IExceptionParametersProvider

        /// <summary>
        /// Параметры исключения.
        /// </summary>
        /// <returns>Параметры исключения</returns>
        List<SExceptionParameter> IExceptionParametersProvider.ParametersGet()
        {
            // Contributes no extra parameters to exception reports; a new empty list is returned
            // on each call.
            return new List<SExceptionParameter>();
        }
    }
}
