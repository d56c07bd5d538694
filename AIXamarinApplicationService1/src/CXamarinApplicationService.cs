/*
 * Connects the application service layer to Xamarin.Forms by turning navigation requests into
 * changes on one ContentPage whose content is a root container of page views. Init creates the
 * service and a CApplicationServiceIsolationLevel that receives it. UserInterfacePrepare must then
 * build the page, the containers, the page stack, the page set and the animation, because
 * navigation, PageContentSet and the size handler all dereference them. Each navigation pushes an
 * SPageStackItem onto a list-based stack, tells the isolation level which page it left and which
 * it reached, and shows the new content at once. Back navigation pops down to the nearest item
 * kept in history. ApplicationRestartPrepare and ChildObjectsDispose tear the objects down again.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalroRio;
using AIPortableApplicationService1;
using AIPortableService2;
using AIPortableTextToSpeech1;
using AIThreadingManager1;
using SolneDex;
using XAMessageBox1;
using Xamarin.Forms;

namespace AIXamarinApplicationService1
{
    /// <summary>
    /// Instance fields stay null until UserInterfacePrepare returns true and are set back to null
    /// by ApplicationRestartPrepare or ChildObjectsDispose, so any member that reads the stack, the
    /// page set or the root container needs UserInterfacePrepare to have run since the last
    /// teardown.
    /// </summary>
    public class CXamarinApplicationService : APlatformSpecificApplicationService, IChildObjectsDisposeMethod
    {
        private const double PAGE_TRANSITION_TIME = 200; 

        //статические объекты
        private static CApplicationServiceIsolationLevel                __mclsApplicationServiceIsolationLevel     = null;
        /// <summary>
        /// Navigation, size-change and message-box handlers send their events through this
        /// property, so it must be set before any of them run.
        /// </summary>
        public  static CApplicationServiceIsolationLevel ApplicationServiceIsolationLevel
        {
            get {return __mclsApplicationServiceIsolationLevel;}
        }


        //объекты
        private ContentPage                                 mclsNavigationPage                         = null;
        /// <summary>
        /// Children are appended in this order: the white background, then each distinct page
        /// content and each message box when first needed.
        /// </summary>
        private CContainer                                  mclsRootContainer                          = null;
        /// <summary>
        /// Resized to the current page rect on every usable size change, together with the top
        /// page.
        /// </summary>
        private CContainer                                  mclsPageBackground                         = null;
        /// <summary>
        /// Records which contents are already children of the root container, so PageContentSet
        /// appends a content at most once even when several stack items share it.
        /// </summary>
        private HashSet<APageContent>                       mhstPages                                  = null;
        /// <summary>
        /// Physical-pixel page rect from the last size change with a nonzero width and height; null
        /// until then, so forward navigation sizes a page only once this has a value.
        /// </summary>
        private SRect?                                      mclsPageRect                               = null;
        /// <summary>
        /// Navigation history with the current page as the last element; PageStackPush replaces the
        /// whole list rather than editing it.
        /// </summary>
        private List<SPageStackItem>                        mlstPageStack                              = null;
        /// <summary>
        /// Kept by TextToSpeechServiceSet and applied, together with the settings below, only when
        /// UserInterfacePrepare builds the interface.
        /// </summary>
        private IPlatformSpecificTextToSpeech               mclsTextToSpeechService                    = null;
        private STextToSpeechSettings                       mclsTextToSpeechServiceSettings            = null;
        /// <summary>
        /// Created on first use by MessageBoxPrepare and reused for every later plain message.
        /// </summary>
        private UCMessageBox                                mclsMessagebox                             = null;
        /// <summary>
        /// Created on first use by RichMessageBoxPrepare for messages whose settings carry a
        /// RichMessage.
        /// </summary>
        private XAMessageBox2.UCMessageBox                  mclsRichMessagebox                         = null;
        /// <summary>
        /// Its process and finish events run the cross-fade handlers that work on the old and new
        /// page pair below.
        /// </summary>
        private CAnimation                                  mclsAnimation                              = null;
        /// <summary>
        /// The page left by the latest transition; InternalAnimationStop hides it and then clears
        /// this field.
        /// </summary>
        private SPageStackItem                              mclsOldPage                                = null;
        /// <summary>
        /// The page reached by the latest transition; InternalAnimationStop makes it enabled,
        /// opaque and visible, and it stays set for later calls.
        /// </summary>
        private SPageStackItem                              mclsNewPage                                = null;

        
        #region ...Constructors...

        //****************************************************************
        //Method: CXamarinApplicationService::CXamarinApplicationService
        public CXamarinApplicationService() : base()
        {
        }
        #endregion

        
        #region ...Access methods...

        //****************************************************************
        ///<summary>Метод очищает данные класса CApplicationService</summary>
        public override void ApplicationRestartPrepare()
        {
            // Exceptions from each teardown step are added to this composite and handed to
            // CompositeExceptionClose at the end, so one failing step does not skip the steps
            // after it.
            CException lclsCompositeException = null;
            
            lclsCompositeException = CExceptionService.CompositeExceptionOpen();
            

            // Both message boxes are set to null after disposal, so the next MessageBoxPrepare or
            // RichMessageBoxPrepare builds new ones.
            CExceptionService.ObjectDispose(mclsMessagebox, true);
            mclsMessagebox = null;

            CExceptionService.ObjectDispose(mclsRichMessagebox, true);
            mclsRichMessagebox = null;


            try
            {
                // Once the set is null, PageContentSet cannot run again until UserInterfacePrepare
                // builds a new set.
                if (mhstPages != null)
                {
                    mhstPages.Clear();
                    mhstPages = null;
                }
            }
            catch (Exception lclsException)
            {
                CExceptionService.CompositeExceptionElementAdd(lclsCompositeException, lclsException);
            }


            try
            {
                // The stack is emptied and dropped; CanGoBack and back navigation need a new one
                // from UserInterfacePrepare.
                if (mlstPageStack != null)
                {
                    mlstPageStack.Clear();
                    mlstPageStack = null;
                }
            }
            catch (Exception lclsException)
            {
                CExceptionService.CompositeExceptionElementAdd(lclsCompositeException, lclsException);
            }


            try
            {
                // The handler is detached before the page is disposed below, so a late size change
                // on this page no longer reaches code that reads the cleared stack and containers.
                if (mclsNavigationPage != null)
                {
                    mclsNavigationPage.SizeChanged -= mclsNavigationPage_SizeChanged;
                }
            }
            catch (Exception lclsException)
            {
                CExceptionService.CompositeExceptionElementAdd(lclsCompositeException, lclsException);
            }


            try
            {
                // Detaches the shared speech entry point that UserInterfacePrepare pointed at
                // mclsTextToSpeechService, before that service is disposed a few steps later.
                CTextToSpeech.Init(null);
            }
            catch (Exception lclsException)
            {
                CExceptionService.CompositeExceptionElementAdd(lclsCompositeException, lclsException);
            }


            try
            {
                // The animation is stopped first so that it is no longer running when it is
                // disposed just below.
                if (mclsAnimation != null)
                {
                    mclsAnimation.Stop();
                }
            }
            catch (Exception lclsException)
            {
                CExceptionService.CompositeExceptionElementAdd(lclsCompositeException, lclsException);
            }
            

            CExceptionService.ObjectDispose(mclsAnimation, true);
            mclsAnimation = null;

            
            // Disposal goes from the inside out: the speech service, then the background, then the
            // root container that holds it, then the page whose Content is that container's
            // control.
            CExceptionService.ObjectDispose(mclsTextToSpeechService, true);
            mclsTextToSpeechService = null;
                
            CExceptionService.ObjectDispose(mclsPageBackground, true);
            mclsPageBackground = null;

            CExceptionService.ObjectDispose(mclsRootContainer, true);
            mclsRootContainer = null;

            CExceptionService.ObjectDispose(mclsNavigationPage, true);
            mclsNavigationPage = null;


            
            try
            {
                  // MainPage is swapped through the main-thread helper because Xamarin.Forms page
                  // properties are set on the UI thread; the empty ContentPage separates the
                  // application from the navigation page disposed above.
                  CThreadingManager.AsyncMainThreadCodeExecute(null, true, () =>
                  {
                      if (global::Xamarin.Forms.Application.Current.MainPage != null)
                      {
                          global::Xamarin.Forms.Application.Current.MainPage = new ContentPage();
                      }
                  });
            }
            catch (Exception lclsException)
            {
                CExceptionService.CompositeExceptionElementAdd(lclsCompositeException, lclsException);
            }


            // Every error collected above is handed over here as one composite.
            CExceptionService.CompositeExceptionClose(ref lclsCompositeException);
        }

        //****************************************************************
        ///<summary>Метод освобождения экземпляра приложения</summary>
        public static void ApplicationInstanceDispose()
        {
            // Tears down the UI objects through the isolation level and drops the static
            // reference, so Init has to run again before the service is used.
            __mclsApplicationServiceIsolationLevel.ApplicationRestartPrepare();
            __mclsApplicationServiceIsolationLevel = null;
        }

        //****************************************************************
        ///<summary>Native-метод вызова Init</summary>
        ///<param name="iApplication" cat="ClientParameter">Приложение</param>
        ///<param name="iApplicationServerURL">URL сервера приложения</param>
        ///<param name="iTextToSpeechService">Сервис синтеза речи</param>
        ///<param name="iTextToSpeechSettings">Настройки сервиса синтеза речи</param>
        ///<param name="iAuthenticationManager">Менеджер аутентификации пользователя</param>
        public static void Init( IApplication                       iApplication, 
                                 string                             iApplicationServerURL,
                                 IPlatformSpecificTextToSpeech      iTextToSpeechService,
                                 STextToSpeechSettings              iTextToSpeechSettings,
                                 APlatformSpecificAuthenticatorManager iAuthenticationManager)
        { 
           // Order matters: the service object exists before the isolation level receives it, and
           // the speech service is assigned last. A failure at any step is undone in the catch
           // block below.
           CXamarinApplicationService lclsXamarinApplicationService = null;

           try
           {
               // Calls the empty constructor; no UI is built until UserInterfacePrepare is called.
               lclsXamarinApplicationService = new CXamarinApplicationService();

               //созданив объекта внутреннего монитора
               __mclsApplicationServiceIsolationLevel = new CApplicationServiceIsolationLevel();

               //Инициализация объекта
               __mclsApplicationServiceIsolationLevel.Init(iApplication, lclsXamarinApplicationService, iApplicationServerURL, iAuthenticationManager);

               //Назначение сервиса синтеза речи
               lclsXamarinApplicationService.TextToSpeechServiceSet(iTextToSpeechService, iTextToSpeechSettings);
           }
           catch
           {
               //Освобождение созданных объектов при ошибке
               CExceptionService.ObjectDispose(__mclsApplicationServiceIsolationLevel, true);
               // The static reference is cleared, so a failed Init leaves no half-built isolation
               // level reachable through ApplicationServiceIsolationLevel.
               __mclsApplicationServiceIsolationLevel = null;

               CExceptionService.ObjectDispose(lclsXamarinApplicationService, true);
               lclsXamarinApplicationService = null;

               // The authentication manager passed in by the caller is disposed here too, so on
               // failure the caller must not go on using it.
               CExceptionService.ObjectDispose(iAuthenticationManager, true);

               // Rethrows the original exception with its stack trace intact, after the cleanup
               // above.
               throw;
           }
        }

        //****************************************************************
        ///<summary>Метод назначения сервиса синтеза речи</summary>
        ///<param name="iTextToSpeechService">Сервис синтеза речи</param>
        ///<param name="iTextToSpeechSettings">Настройки сервиса синтеза речи</param>
        private void TextToSpeechServiceSet(IPlatformSpecificTextToSpeech iTextToSpeechService, STextToSpeechSettings iTextToSpeechSettings)
        {
            // The service and settings are only stored here. SettingsApply and the CTextToSpeech
            // registration wait for UserInterfacePrepare. A null service throws on the next line,
            // which makes Init clean up and rethrow.
            mclsTextToSpeechService = iTextToSpeechService;
            mclsTextToSpeechServiceSettings = iTextToSpeechSettings;
            // Errors raised by the speech service are routed to Handler_OnErrorOccurred, like
            // those of the UI objects.
            mclsTextToSpeechService.OnErrorOccurredSubscribe(Handler_OnErrorOccurred);
        }

        //****************************************************************
        ///<summary>Метод проверки возможности отмены свайпа</summary>
        ///<returns>True - свайп может быть отменен; False - свайп не может быть отменен</returns>
        private bool InternalCanGoBack()
        {
            // Walks the stack from the top. The top item's BackStepForbiddenGet result decides the
            // outcome: if it forbids going back, the next item breaks the loop and the answer is
            // false; otherwise the first lower item included in history gives true. For [A
            // included, B excluded, C on top allowing back], C sets false, B is skipped and A
            // returns true. An empty stack or a single item gives false. The top item's Content
            // must be non-null.
            bool? lclsIsBackIncludeGlobalDisabled = null;
            
            for (int i = mlstPageStack.Count - 1; i >= 0; i--)
            {
                SPageStackItem lclsItem = mlstPageStack[i];
                
                if (!lclsIsBackIncludeGlobalDisabled.HasValue)
                {
                    lclsIsBackIncludeGlobalDisabled = lclsItem.Content.BackStepForbiddenGet();
                }
                else
                {
                    if (lclsIsBackIncludeGlobalDisabled.Value)
                    {
                        break;
                    }
                    else
                    {
                        if (lclsItem.IncludeIntoNavigationHistory)
                        {
                            return true;
                        }
                    }
                }
            }
            
            return false;
        }
        ///<summary>Метод получения элемента стека страниц</summary>
        private SPageStackItem PageStackPeek()
        {
            // The top of the stack is the last element; on an empty stack the indexer throws
            // ArgumentOutOfRangeException.
            return mlstPageStack[mlstPageStack.Count - 1];
        }
        ///<summary>Метод получения и удаления элемента стека страниц</summary>
        private SPageStackItem PageStackPop()
        {
            // Removes and returns the current page; the caller decides which item becomes current.
            SPageStackItem lclsItem = mlstPageStack[mlstPageStack.Count - 1];
            mlstPageStack.RemoveAt(mlstPageStack.Count - 1);
            return lclsItem;
        }
        //****************************************************************
        ///<summary>Метод выполнения свайпа</summary>
        ///<returns>Данные новой страницы</returns>
        private SPageStackItem StackBackStepExecute()
        {
            // Discards items kept out of history until an included item is on top; that item stays
            // in the stack and becomes current. With [A included, B excluded] left after popping
            // C, B is dropped and A is returned. The loop ends only because InternalCanGoBack has
            // already found such an item below.
            SPageStackItem lclsItem = PageStackPeek();

            while(!lclsItem.IncludeIntoNavigationHistory)
            {
                PageStackPop();
                lclsItem = PageStackPeek();
            }
            return lclsItem;
        }
        //****************************************************************
        ///<summary>Метод добавляет элемент в стек страниц</summary>
        ///<param name="iItem">Добавляемый элемент</param>
        private void PageStackPush(SPageStackItem iItem)
        {
            // A new list is built: items are copied from the bottom until one has the new item's
            // history ID, then that item and everything above it are dropped and the new item is
            // appended. For [Main, List, Detail], pushing List gives [Main, List], where List is
            // the new item.
            List<SPageStackItem> lclsTempStack = null;

            lclsTempStack = new List<SPageStackItem>();

            if (iItem.NavigationHistoryID == null)
            {
                // Default ID is the assembly name, a dot and the class name, so two default-ID
                // navigations to the same page class collapse the history back to that page.
                iItem.NavigationHistoryID = iItem.Metadata.AssemblyName + "." + iItem.Metadata.ClassName;
            }

            foreach (SPageStackItem lclsStackItem in mlstPageStack)
            {
                // Every stored item was given a non-null ID when it was pushed, so Equals is
                // always called on a real value here.
                if (lclsStackItem.NavigationHistoryID.Equals(iItem.NavigationHistoryID))
                {
                    break;
                }
            
                lclsTempStack.Add(lclsStackItem);
            }

            lclsTempStack.Add(iItem);

            // The old list is replaced rather than trimmed in place.
            mlstPageStack = lclsTempStack;
        }

        //****************************************************************
        ///<summary>Метод - обработчик окончания анимации перемещения страниц</summary>
        ///<param name="iSender">Объект анимации</param>
        ///<param name="iOwner">Параметр анимации</param>
        private void mclsAnimation_OnAnimationFinish(CAnimation iSender, global::Xamarin.Forms.IAnimatable iOwner)
        {
            // The end of a fade applies the same final state as a stopped one.
            InternalAnimationStop();
        }
        private void InternalAnimationStop()
        {
            // Final state after a transition: the new page is interactive, fully opaque and
            // visible.
            if (mclsNewPage != null)
            {
                mclsNewPage.Content.Enabled = true;
                mclsNewPage.Content.Opacity = 1;
                mclsNewPage.Content.Visible = true;

            }
            // The old page is hidden only when it holds a different content object than the new
            // page, because hiding a shared content would hide the page just shown. Its opacity
            // goes back to 1 so that it is not faded when shown again.
            if (mclsOldPage != null && mclsOldPage.Content != null && mclsOldPage.Content != mclsNewPage.Content)
            {
                mclsOldPage.Content.Opacity = 1;
                mclsOldPage.Content.Visible = false;
                
                mclsOldPage = null;
            }

        }
        //****************************************************************
        ///<summary>Метод - обработчик вывода информации о ходе анимации перемещения страниц</summary>
        ///<param name="iSender">Объект анимации</param>
        ///<param name="iOwner">Параметр анимации</param>
        ///<param name="iPercentValue">Процентное положение анимации</param>
        ///<param name="iElapsedTime">Отмеренное время с начала анимации</param>
        ///<param name="iIsReverse">True - идет процесс реверса анимации; False - идет прямой процесс анимации (не реверс)</param>
        ///<param name="iCurrentRepeatCount">Текущее количество повторов анимации</param>
        private void mclsAnimation_OnAnimationProcess(CAnimation iSender, IAnimatable iOwner, double iPercentValue, TimeSpan iElapsedTime, bool iIsReverse, long iCurrentRepeatCount)
        {
            // Cross-fade: the progress value becomes the new page's opacity and its complement the
            // old page's. At 0.25 the new page is at 0.25 and the old page is at 0.75.
            mclsNewPage.Content.Opacity = iPercentValue;

            if (mclsOldPage != null && mclsOldPage.Content != null)
            {
                mclsOldPage.Content.Opacity = 1 - iPercentValue;
            }
        }

    

        ///<summary>Метод добавляет на страницу обработчика её содержимое</summary>
        ///<param name="iPage">Страница</param>
        ///<param name="iContent">Содержимое страницы</param>
        public override void PageContentSet(object iPage, APageContent iContent)
        {
            // Content is attached to the item now on top of the stack, so this must run after the
            // navigation that pushed that item. The content starts hidden until InternalNavigate
            // shows it.
            PageStackPeek().Content = iContent;
            iContent.Visible = false;

            
            // Appending only unseen contents keeps each content a single child of the root
            // container, however many stack items refer to it.
            if (!mhstPages.Contains(iContent))
            {
                //Добавление объекта на содержимое контейнера
                mclsRootContainer.ChildAppend(iContent);
                mhstPages.Add(iContent);

            }

        }

        //****************************************************************
        ///<summary>Метод активизации пользовательского интерфейса</summary>
        public override void UserInterfaceActivate()
        {
            // MainPage is assigned only when it differs, so repeated activation does not set the
            // same page again.
            if (global::Xamarin.Forms.Application.Current.MainPage != mclsNavigationPage)
            {
                global::Xamarin.Forms.Application.Current.MainPage = mclsNavigationPage;
            }
        }

        //****************************************************************
        ///<summary>Метод подготовки пользовательского интерфейса</summary>
        ///<returns>Успешность выполнения операции</returns>
        public override bool UserInterfacePrepare(int iNavigationCacheSize)
        {
            // Builds the interface once and returns true; later calls return false until
            // ApplicationRestartPrepare or ChildObjectsDispose sets the navigation page back to
            // null.
            if (mclsNavigationPage == null)
            {
                //Назначение сервиса синтеза речи
                if (mclsTextToSpeechService != null)
                {
                    // Settings are applied before the service is registered with CTextToSpeech, so
                    // the shared entry point gets a configured service.
                    mclsTextToSpeechService.SettingsApply(mclsTextToSpeechServiceSettings);
                    CTextToSpeech.Init(mclsTextToSpeechService);
                }

                //Создание главной страницы
                mclsNavigationPage = new ContentPage();
                mclsNavigationPage.BackgroundColor = Color.White;
                // This subscription is removed again in ApplicationRestartPrepare.
                mclsNavigationPage.SizeChanged +=mclsNavigationPage_SizeChanged;
                mclsRootContainer = new CContainer();
                mclsRootContainer.Background = global::Xamarin.Forms.Color.White.ToUint();
                ((AUIElement)mclsRootContainer).OnErrorOccurred += Handler_OnErrorOccurred;
                
                mclsRootContainer.Background = global::Xamarin.Forms.Color.Black.ToUint();
                // The page's Content is the root container's native control, so that control has
                // to be a Xamarin.Forms View for this cast to succeed.
                mclsNavigationPage.Content = (View)mclsRootContainer.Control;

                mclsPageBackground = new CContainer();
                mclsPageBackground.Background = global::Xamarin.Forms.Color.White.ToUint();
                ((AUIElement)mclsPageBackground).OnErrorOccurred += Handler_OnErrorOccurred;
                // The background is the first child, appended before any page content or message
                // box.
                mclsRootContainer.ChildAppend(mclsPageBackground);

                //Создание стека страниц
                mlstPageStack = new List<SPageStackItem>();

                //Создание набора страниц
                mhstPages = new HashSet<APageContent>();

                //Создание объекта анимации
                mclsAnimation = new CAnimation();
                // Errors, progress and finish events of the animation are wired here, once, for
                // the lifetime of this UI.
                mclsAnimation.OnErrorOccurred += Handler_OnErrorOccurred;
                mclsAnimation.OnAnimationProcess += mclsAnimation_OnAnimationProcess;
                mclsAnimation.OnAnimationFinish  += mclsAnimation_OnAnimationFinish;

                return true;
            }

            return false;
        }
        //****************************************************************
        ///<summary>Метод - обработчик изменения размера главного контейнера</summary>
        ///<param name="iSender">Объект - инициатор события</param>
        ///<param name="iArgs">Параметры события</param>
        private void mclsNavigationPage_SizeChanged(object iSender, EventArgs iArgs)
        {
            // Layout updates are skipped while an exception is being shown.
            if (!CExceptionHandler.IsExceptionShown)
            {
                CDeviceInformation.DeviceInformationRefresh();

                // A zero width or height means the page has not been measured yet; such a change
                // is ignored and mclsPageRect keeps its previous value.
                if (CDeviceInformation.DeviceInformation.PageRectLogicalPixels.Width != 0 && CDeviceInformation.DeviceInformation.PageRectLogicalPixels.Height != 0)
                {
                    //Фактические размеры контейнера приложения в физических пикселах
                    mclsPageRect = CUnitConverter.LogToPhysicalPixelsConvert(CDeviceInformation.DeviceInformation.PageRectLogicalPixels);
                    // A separate copy of the stored rect is passed to the page, the background and
                    // the isolation level.
                    SRect lclsRect = new SRect(mclsPageRect.Value.Left, mclsPageRect.Value.Top, mclsPageRect.Value.Width, mclsPageRect.Value.Height);

                    // Only the top page is resized here; other pages get the stored rect when
                    // navigation makes them current again.
                    SPageStackItem lclsPeek = PageStackPeek();

                    if (lclsPeek.Content != null)
                    {
                        lclsPeek.Content.SizeAndPositionSet(lclsRect);
                    }

                    mclsPageBackground.SizeAndPositionSet(lclsRect);
                    // The isolation level is told the new rect in physical pixels after the top
                    // page and the background are resized.
                    ApplicationServiceIsolationLevel.PageRectChanged(lclsRect);

                    //Обновление всех страниц
                    CLayout.LayoutUpdate((VisualElement)mclsRootContainer.Control);
                }
            }
        }
        #endregion
        //****************************************************************
        //****************************************************************
        //****************************************************************
        //****************************************************************
        //****************************************************************
        //****************************************************************
        //****************************************************************
        #region Navigation
        public override bool CanGoBack()
        {
            // Answers from the stack alone, with the same walk that back navigation uses.
            return InternalCanGoBack();
        }

        //****************************************************************
        ///<summary>Метод - обработчик нажатия кнопки вернуться назад на устройстве</summary>
        ///<returns>True - переход выполнен; False - переход не выполнен</returns>
        public override bool BackButtonPressed()
        {
            // Returns true only when a back step was taken, since InternalNavigate returns true in
            // no other branch.
            return InternalNavigate(null, false, null, NavigationModesEnum.Back);
        }

        //****************************************************************
        ///<summary>Метод - обработчик использования устройства в ориентации, отличной от стандартной</summary>
        public override void ConfigurationChanged()
        {
            //Обновление сведений об устройстве
            CDeviceInformation.DeviceInformationRefresh();
        }


        //****************************************************************
        ///<summary>Метод - обработчик применение к экрану панели быстрого доступа</summary>
        ///<param name="iPage">Объект, представляющий страницу</param>
        ///<param name="iBottomAppBar">Объект, представляющий панель быстрого доступа нижнего приложения</param>
        public override void BottomAppBarApply(object iPage, object iBottomAppBar)
        {
            
        }
        //****************************************************************
        public override void ExceptionShow(CException iException)
        {
            // Both the display and the IsExceptionShown flag below belong to CExceptionHandler,
            // which the size handler also checks.
            CExceptionHandler.ExceptionShow(iException);
        }
        //****************************************************************
        public override bool IsExceptionShown
        {
            get
            {
                return CExceptionHandler.IsExceptionShown;
            }
        }

        //****************************************************************
        ///<summary>Метод подготовки окна</summary>
        ///<param name="iCurrentPageContent">Текущее отображенное на экране содержимое</param>
        ///<param name="iSettings">Настройки окна отображения</param>
        public override AUIElement MessageBoxPrepare(APageContent iCurrentPageContent, SMessageBoxSettings iSettings)
        {
            // A rich message (a page) is shown by XAMessageBox2.
            if (iSettings.RichMessage != null)
            {
                return RichMessageBoxPrepare(iCurrentPageContent, iSettings);
            }

            //Создание окна сообщения, если не создано
            if (mclsMessagebox == null)
            {
                // First use builds the box hidden and disabled and appends it after every child
                // already in the root container.
                mclsMessagebox                                  = new UCMessageBox();
                mclsMessagebox.OnErrorOccurred                  += Handler_OnErrorOccurred;
                mclsMessagebox.OnButtonPressed                  += clsMessageBox_OnButtonPressed;
                mclsMessagebox.Visible                          = false;
                mclsMessagebox.Enabled                          = false;


                mclsRootContainer.ChildAppend(mclsMessagebox);

            }
            else if (CExceptionService.RuntimeType == RuntimeTypesEnum.Android || CExceptionService.RuntimeType == RuntimeTypesEnum.iOS)
            {
                //iOS и Android имеют стек
                mclsRootContainer.ChildRemove(mclsMessagebox);
                // On Android and iOS the existing box is removed and appended again, so it becomes
                // the last child, after page contents added since it was first created.
                mclsRootContainer.ChildAppend(mclsMessagebox);
            }

            //Блокировка основного приложения
            iCurrentPageContent.Enabled                         = false;

            // The current page stays disabled until MessageBoxClosed enables it again.
            mclsMessagebox.SettingsApply(iSettings);
            
            return mclsMessagebox;
        }

        //****************************************************************
        ///<summary>Метод подготовки окна с расширенным контентом</summary>
        ///<param name="iCurrentPageContent">Текущее отображенное на экране содержимое</param>
        ///<param name="iSettings">Настройки окна отображения</param>
        private AUIElement RichMessageBoxPrepare(APageContent iCurrentPageContent, SMessageBoxSettings iSettings)
        {
            //Создание окна сообщения, если не создано
            if (mclsRichMessagebox == null)
            {
                // Same pattern as the plain box, with an extra subscription for presses inside the
                // rich content.
                mclsRichMessagebox                              = new XAMessageBox2.UCMessageBox();
                mclsRichMessagebox.OnErrorOccurred              += Handler_OnErrorOccurred;
                mclsRichMessagebox.OnButtonPressed              += clsRichMessageBox_OnButtonPressed;
                mclsRichMessagebox.OnContentElementPressed      += clsRichMessageBox_OnContentElementPressed;
                mclsRichMessagebox.Visible                      = false;
                mclsRichMessagebox.Enabled                      = false;


                mclsRootContainer.ChildAppend(mclsRichMessagebox);

            }
            else if (CExceptionService.RuntimeType == RuntimeTypesEnum.Android || CExceptionService.RuntimeType == RuntimeTypesEnum.iOS)
            {
                //iOS и Android имеют стек
                mclsRootContainer.ChildRemove(mclsRichMessagebox);
                // Moved to the end of the child list on Android and iOS, as for the plain box.
                mclsRootContainer.ChildAppend(mclsRichMessagebox);
            }

            //Блокировка основного приложения
            iCurrentPageContent.Enabled                         = false;

            // The current page stays disabled here too; MessageBoxClosed enables it again.
            mclsRichMessagebox.SettingsApply(iSettings);

            return mclsRichMessagebox;
        }

        //****************************************************************
        ///<summary>Метод осуществления перехода на другую страницу</summary>
        ///<param name="iNavigationInfo">Информация о странице</param>
        ///<param name="iNavigationHistoryID">ID истории навигации</param>
        public override void Navigate(SDynamicReference iNavigationInfo, object iNavigationHistoryID)
        {
            // A null ID makes the item part of back history and leaves it to PageStackPush's
            // default ID. A given ID keeps the item out of back history but still truncates the
            // stack at any item with that ID.
            bool lclsSetCommonHistory = iNavigationHistoryID == null;

            InternalNavigate(iNavigationInfo, lclsSetCommonHistory, iNavigationHistoryID, NavigationModesEnum.Navigation);
        }
        ///<summary>Метод осуществления перехода на другую страницу</summary>
        ///<param name="iNavigationInfo">Информация о странице</param>
        ///<param name="iIncludeIntoNavigationHistory">True - переход будет учтен в истории навигации; False - переход будет проигнорирован</param>
        public override void Navigate(SDynamicReference iNavigationInfo, bool iIncludeIntoNavigationHistory)
        {
            // The history ID is left null, so PageStackPush uses the page's assembly and class
            // name.
            InternalNavigate(iNavigationInfo, iIncludeIntoNavigationHistory, null, NavigationModesEnum.Navigation);
        }
        
        ///<summary>Метод "ложного" перехода на другую страницу</summary>
        ///<param name="iNavigationInfo">Информация о странице</param>
        public override void FictitiousNavigate(SDynamicReference iNavigationInfo)
        {
            // Fake navigation always joins history with the default ID.
            InternalNavigate(iNavigationInfo, true, null, NavigationModesEnum.Fake);
        }

        //****************************************************************
        ///<summary>Метод осуществления перехода на другую страницу</summary>
        ///<param name="iNavigationInfo">Информация о странице</param>
        ///<param name="iIncludeIntoNavigationHistory">True - переход будет учтен в истории навигации; False - переход будет проигнорирован</param>
        ///<param name="iMode">Режим перехода</param>
        private bool InternalNavigate(SDynamicReference iNavigationInfo, bool iIncludeIntoNavigationHistory, object iNavigationHistoryID, NavigationModesEnum iMode)
        {
            //Режим перехода "Возврат назад"
            if (iMode == NavigationModesEnum.Back)
            {
                // A running fade is stopped and its final state applied before the stack changes.
                if (mclsAnimation.IsStarted)
                {
                    mclsAnimation.Stop();
                    InternalAnimationStop();
                }


                //Извлечение из стека текущего состояния страницы и увеличение необходимого элемента в начало стека, при этом всевышестоящие элемнет уничтожаются
                if (InternalCanGoBack())
                {
                    // The current item is removed first; StackBackStepExecute then skips excluded
                    // items and leaves the target on top.
                    SPageStackItem lclsOldItem = PageStackPop();

                    SPageStackItem lclsNewItem = StackBackStepExecute();

                    if (lclsOldItem.Content != null)
                    {
                        lclsOldItem.Content.Enabled = false;
                    }
                    // The isolation level is told about the page being left before the target is
                    // activated.
                    ApplicationServiceIsolationLevel.OnNavigatedFrom(lclsOldItem.Content, lclsOldItem.Metadata);

                    mclsOldPage = lclsOldItem;
                    mclsNewPage = lclsNewItem;
                    
                    ApplicationServiceIsolationLevel.OnNavigatedTo(mclsNavigationPage, lclsNewItem.Metadata, NavigationModesEnum.Back);
                    // Reads mclsPageRect.Value, so a size change with a nonzero width and height
                    // must have happened before going back.
                    lclsNewItem.Content.SizeAndPositionSet(mclsPageRect.Value.Left, mclsPageRect.Value.Top, mclsPageRect.Value.Width, mclsPageRect.Value.Height);
                    CLayout.LayoutUpdate((VisualElement)((CContainer)mclsNewPage.Content).Control, true);
                    // Applies the final state straight away: the target is enabled and shown, and
                    // the left page is hidden with no fade.
                    InternalAnimationStop();

                    return true;
                }
                else
                {
                    // When going back is refused, the old and new pair is cleared so a later
                    // InternalAnimationStop changes nothing.
                    mclsNewPage = null;
                    mclsOldPage = null;
                }
            }
            //Режим перехода "Фиктивный переход"
            else if (iMode == NavigationModesEnum.Fake)
            {
                //Добавление новой страницы в стек переходов
                SPageStackItem lclsNewItem = new SPageStackItem();
                lclsNewItem.Metadata = iNavigationInfo;
                lclsNewItem.IncludeIntoNavigationHistory = iIncludeIntoNavigationHistory;
                lclsNewItem.NavigationHistoryID = null;
                // Fake navigation only changes the stack and sends the from and to callbacks. The
                // old page is not disabled, nothing is shown or hidden, and the pair below is only
                // recorded.
                SPageStackItem lclsOldItem = null;

                if (mlstPageStack.Count > 0)
                {
                    //Фактически активизация текущего содержимого этой страницы
                    lclsOldItem = PageStackPeek();
                    
                    ApplicationServiceIsolationLevel.OnNavigatedFrom(lclsOldItem.Content, lclsOldItem.Metadata);
                }

                // May truncate the stack when the default ID matches an item already in it.
                PageStackPush(lclsNewItem);

                //Фактически активизация следующего содержимого этой страницы
                ApplicationServiceIsolationLevel.OnNavigatedTo(mclsNavigationPage, iNavigationInfo, iMode);
                mclsOldPage = lclsOldItem;
                mclsNewPage = lclsNewItem;

            }
            //режим перехода - "Переход на другую страницу"
            else
            {
                //Добавление новой страницы в стек переходов
                SPageStackItem lclsNewItem = new SPageStackItem();
                lclsNewItem.Metadata = iNavigationInfo;
                lclsNewItem.IncludeIntoNavigationHistory = iIncludeIntoNavigationHistory;
                lclsNewItem.NavigationHistoryID = iNavigationHistoryID;
                SPageStackItem lclsOldItem = null;

                if (mlstPageStack.Count > 0)
                {
                    //Фактически активизация текущего содержимого этой страницы
                    lclsOldItem = PageStackPeek();
                    // The page being left is disabled before the isolation level is told about it.
                    lclsOldItem.Content.Enabled = false;
                    
                    ApplicationServiceIsolationLevel.OnNavigatedFrom(lclsOldItem.Content, lclsOldItem.Metadata);
                }

                // Pushing can drop the old item and everything above an item with the same ID;
                // lclsOldItem still refers to the page that was on top.
                PageStackPush(lclsNewItem);
                
                //Фактически активизация следующего содержимого этой страницы
                ApplicationServiceIsolationLevel.OnNavigatedTo(mclsNavigationPage, iNavigationInfo, iMode);
                if (lclsOldItem != null && mclsPageRect != null)
                {
                    // lclsNewItem.Content is read right after OnNavigatedTo, so the content must
                    // be attached by then, as PageContentSet does for the top item. The first page
                    // is not resized here; the size handler sizes it.
                    lclsNewItem.Content.SizeAndPositionSet(mclsPageRect.Value.Left, mclsPageRect.Value.Top, mclsPageRect.Value.Width, mclsPageRect.Value.Height);
                }

                //Хардварно отменяется текущая анимация
                if (mclsAnimation.IsStarted)
                {
                    // A running fade is finished for the previous pair before mclsOldPage and
                    // mclsNewPage are overwritten.
                    mclsAnimation.Stop();
                    InternalAnimationStop();
                }

                mclsOldPage                 = lclsOldItem;
                mclsNewPage                 = lclsNewItem;

                //Новая страница отображается сразу
                mclsNewPage.Content.Visible = true;
                // The new page is laid out and then given its final state directly, so forward
                // navigation switches pages with no fade.
                CLayout.LayoutUpdate((VisualElement)((CContainer)mclsNewPage.Content).Control, true);
                InternalAnimationStop();
            }

            // Forward and fake navigation, and refused back steps, all return false.
            return false;
        }
        #endregion


        //****************************************************************
        //****************************************************************
        //****************************************************************
        //****************************************************************
        //****************************************************************
        //****************************************************************
        //****************************************************************
        #region Event handleres


        //****************************************************************
        ///<summary>Метод - обработчик нажатия оператором элемента окна</summary>
        ///<param name="iSender">Объект - инициатор события</param>
        ///<param name="iButton">Данные кнопки, выбранной оператором</param>
        private void clsMessageBox_OnButtonPressed(UCMessageBox iSender, SMessageBoxButtonSettings iButton)
        {
            //Блокировка отправителя
            iSender.Enabled = false;

            //Передача управления системе
            ApplicationServiceIsolationLevel.MessageBoxButtonPressed(iSender, iButton);
        }

        //****************************************************************
        ///<summary>Метод - обработчик нажатия оператором кнопки окна с расширенным контентом</summary>
        ///<param name="iSender">Объект - инициатор события</param>
        ///<param name="iButton">Данные кнопки, выбранной оператором</param>
        private void clsRichMessageBox_OnButtonPressed(XAMessageBox2.UCMessageBox iSender, SMessageBoxButtonSettings iButton)
        {
            //Блокировка отправителя
            iSender.Enabled = false;

            //Передача управления системе
            ApplicationServiceIsolationLevel.MessageBoxButtonPressed(iSender, iButton);
        }

        //****************************************************************
        ///<summary>Метод - обработчик нажатия оператором элемента содержимого окна</summary>
        ///<param name="iSender">Объект - инициатор события</param>
        ///<param name="iElementID">Идентификатор элемента, выбранного оператором</param>
        private void clsRichMessageBox_OnContentElementPressed(XAMessageBox2.UCMessageBox iSender, string iElementID)
        {
            //Передача управления системе (окно остаётся открытым)
            ApplicationServiceIsolationLevel.MessageBoxContentElementPressed(iSender, iElementID);
        }
        #endregion


        //****************************************************************
        //****************************************************************
        //****************************************************************
        //****************************************************************
        //****************************************************************
        //****************************************************************
        //****************************************************************
        #region Interfaces
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            // Disposes the same UI objects as ApplicationRestartPrepare, in the same inside-out
            // order. It also passes the stack and the page set to ObjectDispose, but does not stop
            // the animation, detach SizeChanged or touch the message boxes.
            CExceptionService.ObjectDispose(mclsTextToSpeechService    , true      );
            mclsTextToSpeechService = null;
            
            CExceptionService.ObjectDispose(mclsPageBackground         , true      );
            mclsPageBackground = null;

            CExceptionService.ObjectDispose(mclsRootContainer          , true      );
            mclsRootContainer = null;

            CExceptionService.ObjectDispose(mclsNavigationPage         , true      );
            mclsNavigationPage = null;


            CExceptionService.ObjectDispose(mlstPageStack              , true      );
            mlstPageStack = null;

            CExceptionService.ObjectDispose(mhstPages                  , true      );
            mhstPages = null;
        }
        #endregion


        //****************************************************************
        //****************************************************************
        //****************************************************************
        //****************************************************************
        #region handlers
        public override void MessageBoxClosed(SMessageBoxButtonSettings iButton, object iUserData, APageContent iCurrentPageContent)
        {
            //Разблокировка основного приложения
            iCurrentPageContent.Enabled = true;
        }

        //****************************************************************
        // A press in the rich box's page (clsRichMessageBox_OnContentElementPressed) leaves the box
        // open and the page enabled; the page itself takes the press after this.
        public override void MessageBoxContentElementPressed(string iElementID, object iUserData, APageContent iCurrentPageContent)
        {

        }

        //****************************************************************
        public override void ApplicationModeChanged(ApplicationModesEnum iNewMode)
        {

        }

        //****************************************************************
        public override void ExceptionDataSend(CException iException, System.Action<Exception> iCompleteDelegate)
        {
            // Sending exception data is handed to CExceptionHandler, which also shows exceptions
            // for this class.
            CExceptionHandler.ExceptionDataSend(iException, iCompleteDelegate);
        }

        //****************************************************************
        ///<summary>Метод - обработчик ошибки внутри текущего обхекта </summary>
        ///<param name="iSender">Вызвавший ошибку объект</param>
        ///<param name="iException">Данные ошибки</param>
        private void Handler_OnErrorOccurred(GalroRio.IExceptionHandle iSender, CException iException)
        {
            // Errors from the containers, message boxes, animation and speech service are reported
            // with this service as the source.
            CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
        }


        /// <summary>
        /// Clears Xamarin.Forms application properties and saves the empty store. It does nothing
        /// when no application is current, and it swallows any exception.
        /// </summary>
        public static async Task XamarinFormsPropertiesDelete()
        {
            try
            {
                if (global::Xamarin.Forms.Application.Current != null)
                {
                    if (CApplication.RuntimeMode == RuntimeModesEnum.Production)
                    {
                        List<string> lclsFiles = CFileSystem.FilesGet(StorageTypesEnum.Private, null);

                        string lclsFileName = null;
                        foreach (string File in lclsFiles)
                        {
                            if (File.Equals("PropertyStore.forms", StringComparison.CurrentCultureIgnoreCase))
                            {
                                lclsFileName = File;
                                break;
                            }
                        }

                        if (lclsFileName != null)
                        {
                            byte[] lclsData = CFileSystem.FileDataRead(StorageTypesEnum.Private, lclsFileName);
                            string lclsString = System.Text.Encoding.UTF8.GetString(lclsData, 0, lclsData.Length);
                        }
                    }



                    // The properties are cleared and then saved, so the empty dictionary is also
                    // written to storage and not only dropped from memory.
                    global::Xamarin.Forms.Application.Current.Properties.Clear();
                    
                    await global::Xamarin.Forms.Application.Current.SavePropertiesAsync();
                }
            }
            catch
            {
            }
        }
        #endregion
    }
}
