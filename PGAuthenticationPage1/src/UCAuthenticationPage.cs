/*
 * A sign-in page that shows one navigator button for each external authentication service the
 * application's authentication manager reports, starts the chosen service's authenticator, and
 * passes a successful result to the settings logic in one of three working modes: checking a
 * sign-in, adding a linked user, or linking to another user. SettingsApply has to run first,
 * because it builds the skin components that every other method uses; OnNavigatedTo then fills the
 * navigator, and Resize lays the page out. Results come back through an authenticator event and
 * then through server callbacks. Synchronization runs on a work thread and UI updates are posted
 * back to the main thread, and each of these steps is guarded by mblnIsActive, which
 * ChildObjectsDispose sets to false. The activity indicator is turned on while a step is pending
 * and is turned off when that step ends, fails or is cancelled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AIPortableApplicationService1;
using GalroRio;
using PGAuthenticationPageDecl1;
using PGCabinetPage1;
using AIPortableService2;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using PGLocalizationConstManager1;
using PGSettingsLogic1;
using PGUserDecl1;
using PGUserDataDecl1;
using AIThreadingManager1;

namespace PGAuthenticationPage1
{
    /// <summary>
    /// Page content that also implements IChildObjectsDisposeMethod, so its skin components and its
    /// authenticator subscription are released through ChildObjectsDispose rather than left to the
    /// base class.
    /// </summary>
    public class UCAuthenticationPage : APageContent, IChildObjectsDisposeMethod
    {
        /// <summary>
        /// Настройки.
        /// </summary>
        private SAuthenticationPageSettings mclsSettings;
        /// <summary>
        /// Менеджер внешнего вида.
        /// </summary>
        private ASkinManager mclsSkinManager;
        /// <summary>
        /// Фоновое изображение страницы.
        /// </summary>
        private ABackgroundSkin mclsBackground = null;
        /// <summary>
        /// Заголовок страницы.
        /// </summary>
        private APageCaptionSkin mclsPageCaption = null;
        /// <summary>
        /// Левая панель инструментов.
        /// </summary>
        private AToolbarSkin mclsLeftToolbar = null;
        /// <summary>
        /// Навигатор
        /// </summary>
        private ANavigatorSkin2 mclsNavigator = null;
        /// <summary>
        /// Индикатор активности.
        /// </summary>
        private AActivityIndicatorSkin mclsActivityIndicator = null;

        /// <summary>
        /// Флаг, указывающий, что содержимое страницы создано.
        /// </summary>
        private bool mblnControlsCreated = false;

        /// <summary>
        /// Аутентификатор.
        /// </summary>
        private AAuthenticator mclsAuthenticator = null;

        /// <summary>
        /// Размер элементов управления, заданный методом Resize().
        /// </summary>
        private SSize? mclsSize;

        /// <summary>
        /// Размеры навигатора.
        /// </summary>
        private SRect mclsNavigatorRect;

        /// <summary>
        /// Ленивое изменение размера навигатора после загрузки данных в него.
        /// Заставляет выполнять изменение размера меню при скроллинге.
        /// </summary>
        private bool mblnDelayedNavigatorResize = true;

        /// <summary>
        /// Stores the settings on every call but builds the child components only on the first
        /// successful call, guarded by mblnControlsCreated. A later call only replaces
        /// mclsSettings, so a new WorkingMode or ApplicationData takes effect from the next
        /// authentication result onward. A null argument is passed to SystemExceptionThrow, and an
        /// object of another type fails the cast and ends in the catch block.
        /// </summary>
        public override void SettingsApply(object iSettings)
        {
            {
                try
                {
                    if (iSettings == null)
                    {
                        CExceptionService.SystemExceptionThrow("Настройки не заданы.");
                    }

                    mclsSettings = (SAuthenticationPageSettings)iSettings;

                    if (mblnControlsCreated == false)
                    {
                        // The skin manager is created only if none is held yet. It later supplies
                        // the navigator, the activity indicator settings and the layout offsets
                        // that InternalResize reads.
                        if (mclsSkinManager == null)
                        {
                            mclsSkinManager = CSkinService.SkinManagerGet<ASkinManager>(ComponentSkinEnum.UCAuthenticationPageSkinManager, mclsSettings.SkinManagerSettings);
                        }
                        // The OnErrorOccurred event of every child component, and of the skin
                        // manager itself, is routed to Handler_OnErrorOccurred, so errors raised
                        // inside skins are handled in this page's context.
                        mclsSkinManager.OnErrorOccurred += Handler_OnErrorOccurred;

                        mclsBackground = CSkinService.ComponentGet<ABackgroundSkin>(ComponentSkinEnum.UCAuthenticationPageBackgroundSkin);
                        mclsBackground.OnErrorOccurred += Handler_OnErrorOccurred;
                        ChildAppend(mclsBackground);

                        mclsPageCaption = CSkinService.ComponentGet<APageCaptionSkin>(ComponentSkinEnum.UCAuthenticationPagePageCaptionSkin);
                        mclsPageCaption.OnErrorOccurred += Handler_OnErrorOccurred;
                        // The caption text is the localized constant converted to upper case with
                        // the current culture's rules.
                        mclsPageCaption.CaptionSet(CConstManager.AuthenticationPageConst.CAPTION.ToUpper());
                        ChildAppend(mclsPageCaption);

                        mclsLeftToolbar = CSkinService.ComponentGet<AToolbarSkin>(ComponentSkinEnum.UCAuthenticationPageLeftToolbarSkin);
                        mclsLeftToolbar.OnErrorOccurred += Handler_OnErrorOccurred;
                        // Clicks are handled by mclsToolbar_OnButtonClick, which acts only on the
                        // Cancel button type configured just below.
                        mclsLeftToolbar.OnButtonClick += mclsToolbar_OnButtonClick;
                        // The toolbar is given exactly one button, Cancel at position 0, through a
                        // fresh settings object; no other buttons are added here.
                        SPageCaptionToolbarSkinSettings clsToolbarSettings = new SPageCaptionToolbarSkinSettings();
                        SPageCaptionToolbarButtonSkinSettings clsStepBackButtonSettings = new SPageCaptionToolbarButtonSkinSettings()
                        {
                            Position = 0,
                            Type = PageCaptionToolbarButtonTypesEnum.Cancel
                        };
                        clsToolbarSettings.Buttons.Add(clsStepBackButtonSettings);
                        mclsLeftToolbar.SettingsApply(clsToolbarSettings);
                        ChildAppend(mclsLeftToolbar);

                        // Unlike the other components, the navigator comes from the skin manager
                        // rather than from CSkinService. Its OnClick handler is what starts an
                        // authentication attempt.
                        mclsNavigator = mclsSkinManager.NavigatorSkinGet();
                        ChildAppend(mclsNavigator);
                        mclsNavigator.OnErrorOccurred += Handler_OnErrorOccurred;
                        mclsNavigator.OnClick += mclsNavigator_OnClick;

                        // The indicator is built with settings taken from the skin manager. It
                        // starts inactive, so it only appears once NavigatorRefresh or a click
                        // turns it on.
                        var clsActivityIndicatorSkinSettings = mclsSkinManager.ActivityIndicatorSkinSettingsGet();
                        mclsActivityIndicator = CSkinService.ComponentGet<AActivityIndicatorSkin>(ComponentSkinEnum.UCAuthenticationPageActivityIndicatorSkin, clsActivityIndicatorSkinSettings);
                        mclsActivityIndicator.IsActiveSet(false);
                        mclsActivityIndicator.OnErrorOccurred += Handler_OnErrorOccurred;
                        ChildAppend(mclsActivityIndicator);
                        mclsActivityIndicator.InputTransparentSet(true);

                        // This flag is set only after every component above was created and added
                        // without an exception.
                        mblnControlsCreated = true;
                    }
                }
                catch (Exception generatedExceptionName)
                {
                    CExceptionService.MethodBodyExceptionProcess(this, generatedExceptionName);
                }
            }
        }

        /// <summary>
        /// Leaving the page hides the indicator and unsubscribes any pending authenticator, so a
        /// result it raises later never reaches mclsAuthenticator_OnAuthenticationComplete. Server
        /// requests already sent are not withdrawn here; their callbacks are filtered only by
        /// mblnIsActive.
        /// </summary>
        public override void OnNavigatedFrom(object iUserData)
        {
            {
                try
                {
                    mclsActivityIndicator.IsActiveSet(false);

                    if (mclsAuthenticator != null)
                    {
                        mclsAuthenticator.OnAuthenticationComplete -= mclsAuthenticator_OnAuthenticationComplete;
                        mclsAuthenticator = null;
                    }
                }
                catch (Exception generatedExceptionName)
                {
                    CExceptionService.MethodBodyExceptionProcess(this, generatedExceptionName);
                }
            }
        }

        /// <summary>
        /// Обработка изменения режима работы приложения.
        /// </summary>
        /// <param name="iNewMode">Новый режим работы приложения.</param>
        public override void ApplicationModeChanged(ApplicationModesEnum iNewMode)
        {
            {
                try
                {
                    // Only a switch to Foreground is handled. It turns the indicator off but
                    // leaves any authenticator subscription in place, so a result that still
                    // arrives is processed as usual.
                    if (iNewMode == ApplicationModesEnum.Foreground)
                    {
                        mclsActivityIndicator.IsActiveSet(false);
                    }
                }
                catch (Exception generatedExceptionName)
                {
                    CExceptionService.MethodBodyExceptionProcess(this, generatedExceptionName);
                }
            }
        }

        /// <summary>
        /// Обновление интерфейса страницы после перехода на неё.
        /// </summary>
        /// <param name="iUserData">
        /// Пользовательские данные, полученные от страницы, с которой осуществлен переход на текущую. Если данные не переданы, то null.
        /// </param>
        public override void OnNavigatedTo(object iUserData)
        {
            {
                try
                {
                    // The navigator contents are rebuilt on every arrival at the page, so the list
                    // of buttons follows the authentication services available at that moment.
                    ControlsDataRefresh();

                    // Clearing the cached size makes the next Resize call run InternalResize even
                    // if the dimensions equal the last ones. This means the layout is redone after
                    // every navigation to the page.
                    mclsSize = null;
                }
                catch (Exception generatedExceptionName)
                {
                    CExceptionService.MethodBodyExceptionProcess(this, generatedExceptionName);
                }
            }
        }

        /// <summary>
        /// Refreshes the data shown by the page's controls. At present that is only the navigator,
        /// through NavigatorRefresh.
        /// </summary>
        private void ControlsDataRefresh()
        {
            {
                try
                {
                    NavigatorRefresh();
                }
                catch (Exception generatedExceptionName)
                {
                    CExceptionService.MethodBodyExceptionProcess(this, generatedExceptionName);
                }
            }
        }

        /// <summary>
        /// Builds the navigator item list from the services the authentication manager reports,
        /// then hands it to the navigator. On the first load this is deferred, with the navigator
        /// disabled behind the activity indicator; on later loads it happens immediately.
        /// </summary>
        private void NavigatorRefresh()
        {
            {
                try
                {
                    // While the deferred first load is pending, the navigator is disabled and the
                    // indicator is shown. The scheduled main-thread step below hides the indicator
                    // and enables the navigator again.
                    if (mblnDelayedNavigatorResize)
                    {
                        mclsNavigator.Enabled = false;
                        mclsActivityIndicator.IsActiveSet(true);
                    }

                    SNavigatorSkinData2 clsNavigatorSkinData = new SNavigatorSkinData2();

                    SNavigatorSkinItemButtonData2 clsSkinItemData = null;
                    SNavigatorSkinItemData2 clsNavigatorSkinItemData;
                    var lstAuthenticationTypes = CApplicationService.Current.AuthenticationManager.AuthenticationServicesGet();

                    // Each item's Position is set to the item count just before the item is added,
                    // so positions run 0, 1, 2 with no gaps, in the order items are added. On iOS
                    // the first group goes in the order Apple, Facebook, Google; on other
                    // platforms it goes Google, Facebook, Apple. For example, on iOS with Apple,
                    // Google and Yandex available, the positions are Apple 0, Google 1, Yandex 2.
                    if (CExceptionService.RuntimeType == RuntimeTypesEnum.iOS)
                    {
                        if (lstAuthenticationTypes.Contains(AuthenticationServicesEnum.Apple))
                        {
                            clsNavigatorSkinItemData = new SNavigatorSkinItemData2();
                            clsNavigatorSkinItemData.Position = clsNavigatorSkinData.Items.Count;
                            clsNavigatorSkinItemData.ID = NavigatorItemTypesEnum.ExternalAuthenticationApple;
                            clsNavigatorSkinItemData.Type = NavigatorItemTypesEnum2.SkinButtonItem;
                            clsSkinItemData = new SNavigatorSkinItemButtonData2();
                            clsNavigatorSkinItemData.CustomSkinItemData = clsSkinItemData;
                            clsSkinItemData.Caption = CConstManager.AuthenticationPageConst.EXTERNAL_AUTHENTICATION_APPLE;
                            clsNavigatorSkinData.Items.Add(clsNavigatorSkinItemData);
                        }

                        if (lstAuthenticationTypes.Contains(AuthenticationServicesEnum.Facebook))
                        {
                            clsNavigatorSkinItemData = new SNavigatorSkinItemData2();
                            clsNavigatorSkinItemData.Position = clsNavigatorSkinData.Items.Count;
                            clsNavigatorSkinItemData.ID = NavigatorItemTypesEnum.ExternalAuthenticationFacebook;
                            clsNavigatorSkinItemData.Type = NavigatorItemTypesEnum2.SkinButtonItem;
                            clsSkinItemData = new SNavigatorSkinItemButtonData2();
                            clsNavigatorSkinItemData.CustomSkinItemData = clsSkinItemData;
                            clsSkinItemData.Caption = CConstManager.AuthenticationPageConst.EXTERNAL_AUTHENTICATION_FACEBOOK;
                            clsNavigatorSkinData.Items.Add(clsNavigatorSkinItemData);
                        }

                        if (lstAuthenticationTypes.Contains(AuthenticationServicesEnum.Google))
                        {
                            clsNavigatorSkinItemData = new SNavigatorSkinItemData2();
                            clsNavigatorSkinItemData.Position = clsNavigatorSkinData.Items.Count;
                            clsNavigatorSkinItemData.ID = NavigatorItemTypesEnum.ExternalAuthenticationGoogle;
                            clsNavigatorSkinItemData.Type = NavigatorItemTypesEnum2.SkinButtonItem;
                            clsSkinItemData = new SNavigatorSkinItemButtonData2();
                            clsNavigatorSkinItemData.CustomSkinItemData = clsSkinItemData;
                            clsSkinItemData.Caption = CConstManager.AuthenticationPageConst.EXTERNAL_AUTHENTICATION_GOOGLE;
                            clsNavigatorSkinData.Items.Add(clsNavigatorSkinItemData);
                        }
                    }
                    else
                    {
                        // On other platforms the same three checks appear in reverse order. For
                        // example, with Google and VK available, Google gets position 0 and VK
                        // gets position 1.
                        if (lstAuthenticationTypes.Contains(AuthenticationServicesEnum.Google))
                        {
                            clsNavigatorSkinItemData = new SNavigatorSkinItemData2();
                            clsNavigatorSkinItemData.Position = clsNavigatorSkinData.Items.Count;
                            clsNavigatorSkinItemData.ID = NavigatorItemTypesEnum.ExternalAuthenticationGoogle;
                            clsNavigatorSkinItemData.Type = NavigatorItemTypesEnum2.SkinButtonItem;
                            clsSkinItemData = new SNavigatorSkinItemButtonData2();
                            clsNavigatorSkinItemData.CustomSkinItemData = clsSkinItemData;
                            clsSkinItemData.Caption = CConstManager.AuthenticationPageConst.EXTERNAL_AUTHENTICATION_GOOGLE;
                            clsNavigatorSkinData.Items.Add(clsNavigatorSkinItemData);
                        }

                        if (lstAuthenticationTypes.Contains(AuthenticationServicesEnum.Facebook))
                        {
                            clsNavigatorSkinItemData = new SNavigatorSkinItemData2();
                            clsNavigatorSkinItemData.Position = clsNavigatorSkinData.Items.Count;
                            clsNavigatorSkinItemData.ID = NavigatorItemTypesEnum.ExternalAuthenticationFacebook;
                            clsNavigatorSkinItemData.Type = NavigatorItemTypesEnum2.SkinButtonItem;
                            clsSkinItemData = new SNavigatorSkinItemButtonData2();
                            clsNavigatorSkinItemData.CustomSkinItemData = clsSkinItemData;
                            clsSkinItemData.Caption = CConstManager.AuthenticationPageConst.EXTERNAL_AUTHENTICATION_FACEBOOK;
                            clsNavigatorSkinData.Items.Add(clsNavigatorSkinItemData);
                        }

                        if (lstAuthenticationTypes.Contains(AuthenticationServicesEnum.Apple))
                        {
                            clsNavigatorSkinItemData = new SNavigatorSkinItemData2();
                            clsNavigatorSkinItemData.Position = clsNavigatorSkinData.Items.Count;
                            clsNavigatorSkinItemData.ID = NavigatorItemTypesEnum.ExternalAuthenticationApple;
                            clsNavigatorSkinItemData.Type = NavigatorItemTypesEnum2.SkinButtonItem;
                            clsSkinItemData = new SNavigatorSkinItemButtonData2();
                            clsNavigatorSkinItemData.CustomSkinItemData = clsSkinItemData;
                            clsSkinItemData.Caption = CConstManager.AuthenticationPageConst.EXTERNAL_AUTHENTICATION_APPLE;
                            clsNavigatorSkinData.Items.Add(clsNavigatorSkinItemData);
                        }
                    }

                    // The remaining services are appended after the platform-dependent group, in
                    // the same order on every platform: Microsoft, VK, MailRu, Yandex, OK. A
                    // service missing from the list simply gets no button, and an empty list
                    // leaves the navigator with no items.
                    if (lstAuthenticationTypes.Contains(AuthenticationServicesEnum.Microsoft))
                    {
                        clsNavigatorSkinItemData = new SNavigatorSkinItemData2();
                        clsNavigatorSkinItemData.Position = clsNavigatorSkinData.Items.Count;
                        clsNavigatorSkinItemData.ID = NavigatorItemTypesEnum.ExternalAuthenticationMicrosoft;
                        clsNavigatorSkinItemData.Type = NavigatorItemTypesEnum2.SkinButtonItem;
                        clsSkinItemData = new SNavigatorSkinItemButtonData2();
                        clsNavigatorSkinItemData.CustomSkinItemData = clsSkinItemData;
                        clsSkinItemData.Caption = CConstManager.AuthenticationPageConst.EXTERNAL_AUTHENTICATION_MICROSOFT;
                        clsNavigatorSkinData.Items.Add(clsNavigatorSkinItemData);
                    }

                    if (lstAuthenticationTypes.Contains(AuthenticationServicesEnum.VK))
                    {
                        clsNavigatorSkinItemData = new SNavigatorSkinItemData2();
                        clsNavigatorSkinItemData.Position = clsNavigatorSkinData.Items.Count;
                        clsNavigatorSkinItemData.ID = NavigatorItemTypesEnum.ExternalAuthenticationVK;
                        clsNavigatorSkinItemData.Type = NavigatorItemTypesEnum2.SkinButtonItem;
                        clsSkinItemData = new SNavigatorSkinItemButtonData2();
                        clsNavigatorSkinItemData.CustomSkinItemData = clsSkinItemData;
                        clsSkinItemData.Caption = CConstManager.AuthenticationPageConst.EXTERNAL_AUTHENTICATION_VK;
                        clsNavigatorSkinData.Items.Add(clsNavigatorSkinItemData);
                    }

                    if (lstAuthenticationTypes.Contains(AuthenticationServicesEnum.MailRu))
                    {
                        clsNavigatorSkinItemData = new SNavigatorSkinItemData2();
                        clsNavigatorSkinItemData.Position = clsNavigatorSkinData.Items.Count;
                        clsNavigatorSkinItemData.ID = NavigatorItemTypesEnum.ExternalAuthenticationMailRu;
                        clsNavigatorSkinItemData.Type = NavigatorItemTypesEnum2.SkinButtonItem;
                        clsSkinItemData = new SNavigatorSkinItemButtonData2();
                        clsNavigatorSkinItemData.CustomSkinItemData = clsSkinItemData;
                        clsSkinItemData.Caption = CConstManager.AuthenticationPageConst.EXTERNAL_AUTHENTICATION_MAILRU;
                        clsNavigatorSkinData.Items.Add(clsNavigatorSkinItemData);
                    }

                    if (lstAuthenticationTypes.Contains(AuthenticationServicesEnum.Yandex))
                    {
                        clsNavigatorSkinItemData = new SNavigatorSkinItemData2();
                        clsNavigatorSkinItemData.Position = clsNavigatorSkinData.Items.Count;
                        clsNavigatorSkinItemData.ID = NavigatorItemTypesEnum.ExternalAuthenticationYandex;
                        clsNavigatorSkinItemData.Type = NavigatorItemTypesEnum2.SkinButtonItem;
                        clsSkinItemData = new SNavigatorSkinItemButtonData2();
                        clsNavigatorSkinItemData.CustomSkinItemData = clsSkinItemData;
                        clsSkinItemData.Caption = CConstManager.AuthenticationPageConst.EXTERNAL_AUTHENTICATION_YANDEX;
                        clsNavigatorSkinData.Items.Add(clsNavigatorSkinItemData);
                    }

                    if (lstAuthenticationTypes.Contains(AuthenticationServicesEnum.OK))
                    {
                        clsNavigatorSkinItemData = new SNavigatorSkinItemData2();
                        clsNavigatorSkinItemData.Position = clsNavigatorSkinData.Items.Count;
                        clsNavigatorSkinItemData.ID = NavigatorItemTypesEnum.ExternalAuthenticationOK;
                        clsNavigatorSkinItemData.Type = NavigatorItemTypesEnum2.SkinButtonItem;
                        clsSkinItemData = new SNavigatorSkinItemButtonData2();
                        clsNavigatorSkinItemData.CustomSkinItemData = clsSkinItemData;
                        clsSkinItemData.Caption = CConstManager.AuthenticationPageConst.EXTERNAL_AUTHENTICATION_OK;
                        clsNavigatorSkinData.Items.Add(clsNavigatorSkinItemData);
                    }

                    // In deferred mode the data is applied from a newly scheduled task that posts
                    // its work to the main thread. The lambda captures clsNavigatorSkinData as
                    // built above.
                    if (mblnDelayedNavigatorResize)
                    {
                        CTask.NewTaskSchedule(
                            () =>
                            {
                                CThreadingManager.AsyncMainThreadCodeExecute(this, true,
                                    () =>
                                    {
                                        mclsNavigator.DataRefresh(clsNavigatorSkinData);
                                        mclsNavigator.Visible = true;
                                        mclsActivityIndicator.IsActiveSet(false);
                                        mclsNavigator.Enabled = true;

                                        // A positive width and height show that InternalResize has
                                        // already computed a navigator rectangle. In that case
                                        // NavigatorResize(true) applies it, runs a layout update
                                        // and clears the flag. Otherwise only the flag is cleared,
                                        // so the next InternalResize call sizes the navigator
                                        // itself.
                                        if (mclsNavigatorRect.Width > 0 && mclsNavigatorRect.Height > 0)
                                        {
                                            NavigatorResize(true);
                                        }
                                        else
                                        {
                                            mblnDelayedNavigatorResize = false;
                                        }
                                    }
                                );
                            });
                    }
                    else
                    {
                        // Once the deferred first load has finished the flag stays false. Later
                        // refreshes therefore replace the data at once on the calling thread, and
                        // the navigator keeps the size InternalResize last gave it.
                        mclsNavigator.DataRefresh(clsNavigatorSkinData);
                    }
                }
                catch (Exception generatedExceptionName)
                {
                    CExceptionService.MethodBodyExceptionProcess(this, generatedExceptionName);
                }
            }
        }

        /// <summary>
        /// Runs the layout only when no size is cached or the new size differs from the cached one.
        /// For example, two calls with 800 by 600 run InternalResize once, unless OnNavigatedTo
        /// cleared the cache between them.
        /// </summary>
        public override void Resize(double iWidth, double iHeight)
        {
            {
                try
                {
                    SSize clsSize = new SSize(iWidth, iHeight);

                    if (mclsSize.HasValue == false || mclsSize.Value != clsSize)
                    {
                        InternalResize(clsSize);
                        mclsSize = clsSize;
                    }
                }
                catch (Exception generatedExceptionName)
                {
                    CExceptionService.MethodBodyExceptionProcess(this, generatedExceptionName);
                }
            }
        }

        private void mclsNavigator_OnClick(SNavigatorSkinItemData2 iItem)
        {
            {
                try
                {
                    SNavigatorSkinItemButtonData2 clsSkinItemData = (SNavigatorSkinItemButtonData2)iItem.CustomSkinItemData;

                    if (iItem.Type == NavigatorItemTypesEnum2.SkinButtonItem)
                    {
                        // The authenticator from any earlier click is unsubscribed first, so only
                        // the most recent attempt can report back to this page.
                        if (mclsAuthenticator != null)
                        {
                            mclsAuthenticator.OnAuthenticationComplete -= mclsAuthenticator_OnAuthenticationComplete;
                            mclsAuthenticator = null;
                        }

                        // The clicked item's ID is mapped back to the matching service value. An
                        // ID outside the eight handled cases is passed to SystemExceptionThrow
                        // instead of starting an authentication.
                        AuthenticationServicesEnum enmAuthenticationType = AuthenticationServicesEnum.Unknown;

                        switch (iItem.ID)
                        {
                            case NavigatorItemTypesEnum.ExternalAuthenticationApple:
                                {
                                    enmAuthenticationType = AuthenticationServicesEnum.Apple;
                                }
                                break;
                            case NavigatorItemTypesEnum.ExternalAuthenticationFacebook:
                                {
                                    enmAuthenticationType = AuthenticationServicesEnum.Facebook;
                                }
                                break;
                            case NavigatorItemTypesEnum.ExternalAuthenticationGoogle:
                                {
                                    enmAuthenticationType = AuthenticationServicesEnum.Google;
                                }
                                break;
                            case NavigatorItemTypesEnum.ExternalAuthenticationMailRu:
                                {
                                    enmAuthenticationType = AuthenticationServicesEnum.MailRu;
                                }
                                break;

                            case NavigatorItemTypesEnum.ExternalAuthenticationMicrosoft:
                                {
                                    enmAuthenticationType = AuthenticationServicesEnum.Microsoft;
                                }
                                break;
                            case NavigatorItemTypesEnum.ExternalAuthenticationOK:
                                {
                                    enmAuthenticationType = AuthenticationServicesEnum.OK;
                                }
                                break;
                            case NavigatorItemTypesEnum.ExternalAuthenticationVK:
                                {
                                    enmAuthenticationType = AuthenticationServicesEnum.VK;
                                }
                                break;
                            case NavigatorItemTypesEnum.ExternalAuthenticationYandex:
                                {
                                    enmAuthenticationType = AuthenticationServicesEnum.Yandex;
                                }
                                break;
                            default:
                                {
                                    CExceptionService.SystemExceptionThrow("Указано нераспознанное значение нумератора NavigatorItemTypesEnum.", "iItem.ID", iItem.ID);
                                }
                                break;
                        }

                        // The activity indicator is turned on before the attempt starts and stays
                        // on until the completion handler, or a server callback after it, turns it
                        // off. The handler is subscribed before Authenticate is called, so a
                        // result raised during that call is not missed.
                        mclsAuthenticator = CApplicationService.Current.AuthenticationManager.AuthenticatorGet(enmAuthenticationType);

                        mclsActivityIndicator.IsActiveSet(true);
                        mclsAuthenticator.OnAuthenticationComplete += mclsAuthenticator_OnAuthenticationComplete;
                        mclsAuthenticator.Authenticate(CConstManager.AuthenticationPageConst.AUTHENTICATION_CAPTION);
                    }
                    else
                    {
                        // Every item built by NavigatorRefresh has the SkinButtonItem type, so
                        // this branch is reached only for items of some other type.
                        CExceptionService.SystemExceptionThrow("Указано нераспознанное значение нумератора NavigatorItemTypesEnum2.", "iItem.Type", iItem.Type);
                    }
                }
                catch (Exception generatedExceptionName)
                {
                    CExceptionService.MethodBodyExceptionProcess(this, generatedExceptionName);
                }
            }
        }

        /// <summary>
        /// Обработка результата аутентификации в стороннем сервисе.
        /// </summary>
        private void mclsAuthenticator_OnAuthenticationComplete(SAuthenticationResult iResult)
        {
            {
                try
                {
                    // The subscription is dropped before the result is examined. As a result each
                    // authenticator delivers at most one result here, and mclsAuthenticator is
                    // already empty when the user clicks again.
                    mclsAuthenticator.OnAuthenticationComplete -= mclsAuthenticator_OnAuthenticationComplete;
                    mclsAuthenticator = null;

                    // A result counts as success only when it is neither cancelled nor carries an
                    // exception. A result that carries an exception takes the error branch even if
                    // it is also marked cancelled, and a plain cancel only hides the indicator.
                    if (iResult.Cancelled == false && iResult.Exception == null)
                    {
                        // Translates the service value into the user-data AuthenticationTypesEnum
                        // member of the same name. Any other service is passed to
                        // SystemExceptionThrow.
                        PGUserDataDecl1.AuthenticationTypesEnum? enmAuthenticationTypeTo = null;

                        if (iResult.AuthenticationService == AuthenticationServicesEnum.Apple)
                        {
                            enmAuthenticationTypeTo = PGUserDataDecl1.AuthenticationTypesEnum.Apple;
                        }
                        else if (iResult.AuthenticationService == AuthenticationServicesEnum.Facebook)
                        {
                            enmAuthenticationTypeTo = PGUserDataDecl1.AuthenticationTypesEnum.Facebook;
                        }
                        else if (iResult.AuthenticationService == AuthenticationServicesEnum.Google)
                        {
                            enmAuthenticationTypeTo = PGUserDataDecl1.AuthenticationTypesEnum.Google;
                        }
                        else if (iResult.AuthenticationService == AuthenticationServicesEnum.Microsoft)
                        {
                            enmAuthenticationTypeTo = PGUserDataDecl1.AuthenticationTypesEnum.Microsoft;
                        }
                        else if (iResult.AuthenticationService == AuthenticationServicesEnum.MailRu)
                        {
                            enmAuthenticationTypeTo = PGUserDataDecl1.AuthenticationTypesEnum.MailRu;
                        }
                        else if (iResult.AuthenticationService == AuthenticationServicesEnum.OK)
                        {
                            enmAuthenticationTypeTo = PGUserDataDecl1.AuthenticationTypesEnum.OK;
                        }
                        else if (iResult.AuthenticationService == AuthenticationServicesEnum.VK)
                        {
                            enmAuthenticationTypeTo = PGUserDataDecl1.AuthenticationTypesEnum.VK;
                        }
                        else if (iResult.AuthenticationService == AuthenticationServicesEnum.Yandex)
                        {
                            enmAuthenticationTypeTo = PGUserDataDecl1.AuthenticationTypesEnum.Yandex;
                        }
                        else
                        {
                            CExceptionService.SystemExceptionThrow("Тип аутентификации не поддерживается", "Тип аутентификации", iResult.AuthenticationService);
                        }

                        // The indicator stays on while the server request below is pending. Each
                        // of the three result callbacks turns it off when it finishes or fails.
                        mclsActivityIndicator.IsActiveSet(true);

                        // The record carries the external user ID and the name and e-mail from the
                        // result. PolyglotLogin is not set here, and that field is part of the
                        // match made later in AuthenticationCheckResultCallback.
                        SAuthentication clsAuthentication = new SAuthentication()
                        {
                            Type = enmAuthenticationTypeTo.Value,
                            OtherSystemUserID = iResult.UserID,
                            FirstName = iResult.UserFirstName,
                            LastName = iResult.UserLastName,
                            Email = iResult.UserEmail
                        };

                        // WorkingMode selects the server call. Authentication checks the sign-in
                        // and passes the result's Timestamp.Value, so a success result must carry
                        // a timestamp. LinkedUserAdd and LinkUserTo each pass their own fixed
                        // application ID constant. Each call reports back through its own callback
                        // below.
                        if (mclsSettings.WorkingMode == AuthenticationPageWorkingModesEnum.Authentication)
                        {
                            CSettingsLogic.Current.AuthenticationCheck(mclsSettings.ApplicationData, clsAuthentication, iResult.Timestamp.Value, true, AuthenticationCheckResultCallback);
                        }
                        else if (mclsSettings.WorkingMode == AuthenticationPageWorkingModesEnum.LinkedUserAdd)
                        {
                            CSettingsLogic.Current.LinkedUserAdd(mclsSettings.ApplicationData, clsAuthentication, CPolyglotCommomLogicConst.APPLICATION_ID_POLYGLOT32_RUSSIAN, LinkedUserAddResultCallback);
                        }
                        else if (mclsSettings.WorkingMode == AuthenticationPageWorkingModesEnum.LinkUserTo)
                        {
                            CSettingsLogic.Current.LinkUserTo(mclsSettings.ApplicationData, clsAuthentication, CPolyglotCommomLogicConst.APPLICATION_ID_POLYGLOT16_RUSSIAN, LinkUserToResultCallback);
                        }
                        else
                        {
                            CExceptionService.SystemExceptionThrow("Неизвестный режим работы приложения.");
                        }
                    }
                    else if (iResult.Exception != null)
                    {
                        // On an error the indicator is turned off, and the failure is reported as
                        // a CException. That exception holds the result as a parameter and the
                        // service's exception as a child, and it is wrapped with this method's
                        // context before ExceptionDataSend.
                        mclsActivityIndicator.IsActiveSet(false);

                        CException excError = CExceptionService.SystemExceptionCreate("Ошибка в процессе сторонней аутентификации.");
                        excError.ParameterAdd("iResult", iResult);
                        excError.ChildExceptionAdd(iResult.Exception);
                        excError = CExceptionService.MethodExceptionCreate(this, excError);

                        CApplicationService.Current.ExceptionDataSend(excError);

                        // After the report is sent, the user sees the generic
                        // external-authentication failure message.
                        FailureMessageBoxShow(CConstManager.AuthenticationPageConst.EXTERNAL_AUTHENTICATION_FAILED);
                    }
                    else
                    {
                        // A plain cancel with no exception only hides the indicator; the user can
                        // then pick a service again.
                        mclsActivityIndicator.IsActiveSet(false);
                    }
                }
                catch (Exception generatedExceptionName)
                {
                    CExceptionService.MethodBodyExceptionProcess(this, generatedExceptionName);
                }
            }
        }

        private void FailureMessageBoxShow(string iFailureDescription)
        {
            {
                try
                {
                    // Builds a one-button message box under the authentication caption. The Ok
                    // button serves as both default and cancel button, so any way of closing the
                    // box gives the same outcome.
                    SMessageBoxSettings clsMessageBoxSettings = new SMessageBoxSettings();
                    clsMessageBoxSettings.Caption = CConstManager.AuthenticationPageConst.AUTHENTICATION_CAPTION;
                    clsMessageBoxSettings.Message = iFailureDescription;
                    clsMessageBoxSettings.MessageBoxType = MessageBoxTypesEnum.Default;
                    SMessageBoxButtonSettings clsMessageBoxButtonSettings = new SMessageBoxButtonSettings() { ButtonType = MessageBoxButtonsEnum.Ok };
                    clsMessageBoxSettings.Buttons.Add(clsMessageBoxButtonSettings);
                    clsMessageBoxSettings.DefaultButton = clsMessageBoxButtonSettings;
                    clsMessageBoxSettings.CancelButton = clsMessageBoxButtonSettings;

                    Callbacks.MessageBoxShow(clsMessageBoxSettings, null);
                }
                catch (Exception generatedExceptionName)
                {
                    CExceptionService.MethodBodyExceptionProcess(this, generatedExceptionName);
                }
            }
        }

        private void AuthenticationCheckResultCallback(SAuthentication iAuthentication, Authenticate3AuthenticateResultsEnum iResult, Guid? iUserID)
        {
            {
                try
                {
                    // A result that arrives after ChildObjectsDispose has set mblnIsActive to
                    // false is ignored entirely.
                    if (mblnIsActive == true)
                    {
                        if (iResult == Authenticate3AuthenticateResultsEnum.Success)
                        {
                            // The server-side synchronization runs on a work thread. First the
                            // current local settings are fully synchronized with the server, and
                            // then purchases are synchronized.
                            CThreadingManager.WorkThreadCodeExecute(this, () =>
                            {
                                CSettingsLogic.Current.LocalSettingsWithServerFullSync(mclsSettings.ApplicationData);

                                CPurchaseLogic.Current.SyncPurchasesSync();

                                SUserData clsNewUserData = null;
                                List<SUserData> lstNewUserLinkeUsers = new List<SUserData>();

                                // On success iUserID must have a value, because .Value is read
                                // here. If the server returns a user other than the current one,
                                // that user's settings are loaded along with the settings of each
                                // of its linked users. They are then synchronized together, and
                                // purchases are synchronized for the new user and for every linked
                                // user. When the IDs match, clsNewUserData stays null and nothing
                                // more is loaded.
                                if (iUserID.Value != mclsSettings.ApplicationData.CurrentUser.ID)
                                {
                                    clsNewUserData = CSettingsLogic.Current.UserSettingsGet(mclsSettings.ApplicationData.DeviceID, iUserID.Value,
                                        CPolyglotConst.APPLICATION_ID, false);

                                    foreach (SLinkedUser clsLinkedUser in clsNewUserData.LinkedUsers.Values)
                                    {
                                        SUserData clsLinkedUserData = CSettingsLogic.Current.UserSettingsGet(mclsSettings.ApplicationData.DeviceID, clsLinkedUser.LinkedUserID,
                                            clsLinkedUser.LinkedUserApplicationID, true);

                                        lstNewUserLinkeUsers.Add(clsLinkedUserData);
                                    }

                                    CSettingsLogic.Current.LocalSettingsWithServerFullSync(mclsSettings.ApplicationData, clsNewUserData, lstNewUserLinkeUsers);

                                    CPurchaseLogic.Current.SyncPurchasesSync(clsNewUserData);
                                    foreach (SUserData clsLinkedUser in lstNewUserLinkeUsers)
                                    {
                                        CPurchaseLogic.Current.SyncPurchasesSync(clsLinkedUser);
                                    }
                                }

                                // The page may have been disposed while the work thread ran, so
                                // mblnIsActive is checked again before any UI or settings change
                                // is made on the main thread.
                                CThreadingManager.AsyncMainThreadCodeExecute(this, true, () =>
                                {
                                    if (mblnIsActive == true)
                                    {
                                        // For the same user, DefaultUserID is cleared and only the
                                        // session data is saved. For a different user, the
                                        // application data is saved first, and then CurrentUser
                                        // and LinkedUsers are replaced and the haptic feedback
                                        // setting is taken from the new current user.
                                        if (clsNewUserData == null)
                                        {
                                            mclsSettings.ApplicationData.DefaultUserID = null;
                                            CSettingsLogic.Current.SessionDataSave(mclsSettings.ApplicationData);
                                        }
                                        else
                                        {
                                            CSettingsLogic.Current.ApplicationDataSave(mclsSettings.ApplicationData);
                                        }

                                        if (clsNewUserData != null)
                                        {
                                            mclsSettings.ApplicationData.CurrentUser = clsNewUserData;
                                            mclsSettings.ApplicationData.LinkedUsers = lstNewUserLinkeUsers;

                                            CApplication.HapticFeedback = mclsSettings.ApplicationData.CurrentUser.HapticFeedback;
                                        }

                                        // Finds the stored entry matching this sign-in on type,
                                        // login and outside user ID; if several match, the last
                                        // one wins. The field is reset first, so an earlier
                                        // LastAuthentication does not stay if nothing matches.
                                        mclsSettings.ApplicationData.CurrentUser.LastAuthentication = null;
                                        foreach (SAuthentication clsAuthentication in mclsSettings.ApplicationData.CurrentUser.Authentications)
                                        {
                                            if (clsAuthentication.Type == iAuthentication.Type
                                                && clsAuthentication.PolyglotLogin == iAuthentication.PolyglotLogin
                                                && clsAuthentication.OtherSystemUserID == iAuthentication.OtherSystemUserID)
                                            {
                                                mclsSettings.ApplicationData.CurrentUser.LastAuthentication = clsAuthentication;
                                            }
                                        }

                                        // When no stored entry matched, this sign-in is appended
                                        // and becomes LastAuthentication. The list therefore grows
                                        // by one only for a combination of type, login and
                                        // external ID it has not seen before.
                                        if (mclsSettings.ApplicationData.CurrentUser.LastAuthentication == null)
                                        {
                                            mclsSettings.ApplicationData.CurrentUser.Authentications.Add(iAuthentication);
                                            mclsSettings.ApplicationData.CurrentUser.LastAuthentication = iAuthentication;
                                        }

                                        // Both dates come from one UtcNow reading. For example, on
                                        // a first sign-in CreateDate and LastAuthenticationDate
                                        // hold the same instant, while a later sign-in that
                                        // matches a stored entry updates only
                                        // LastAuthenticationDate and keeps the older CreateDate.
                                        mclsSettings.ApplicationData.CurrentUser.LastAuthentication.LastAuthenticationDate = DateTime.UtcNow;
                                        if (mclsSettings.ApplicationData.CurrentUser.LastAuthentication.CreateDate == null)
                                        {
                                            mclsSettings.ApplicationData.CurrentUser.LastAuthentication.CreateDate = mclsSettings.ApplicationData.CurrentUser.LastAuthentication.LastAuthenticationDate;
                                        }

                                        // The session is opened for the updated user, and the
                                        // application data is saved again so that
                                        // LastAuthentication and its dates persist. Only then is
                                        // the indicator hidden and the cabinet page opened.
                                        CSettingsLogic.Current.UserSessionOpen(mclsSettings.ApplicationData.DeviceID, mclsSettings.ApplicationData.CurrentUser);
                                        CSettingsLogic.Current.ApplicationDataSave(mclsSettings.ApplicationData);

                                        mclsActivityIndicator.IsActiveSet(false);

                                        CabinetPageShow();
                                    }
                                });
                            });
                        }
                        else if (iResult == Authenticate3AuthenticateResultsEnum.Failed
                            || iResult == Authenticate3AuthenticateResultsEnum.ClosedAccount
                            || iResult == Authenticate3AuthenticateResultsEnum.AccessDenied)
                        {
                            // Failed, ClosedAccount and AccessDenied all show the same generic
                            // failure message. Inactive gets its own message, and any other value
                            // is reported as an error after the indicator is hidden.
                            mclsActivityIndicator.IsActiveSet(false);

                            FailureMessageBoxShow(CConstManager.AuthenticationPageConst.EXTERNAL_AUTHENTICATION_FAILED);
                        }
                        else if (iResult == Authenticate3AuthenticateResultsEnum.Inactive)
                        {
                            mclsActivityIndicator.IsActiveSet(false);

                            FailureMessageBoxShow(CConstManager.AuthenticationPageConst.EXTERNAL_AUTHENTICATION_INACTIVE);
                        }
                        else
                        {
                            mclsActivityIndicator.IsActiveSet(false);

                            CExceptionService.SystemExceptionThrow("Неожиданный результат обработки результатов аутентификации.", "iResult", iResult);
                        }
                    }
                }
                catch (Exception generatedExceptionName)
                {
                    CExceptionService.MethodBodyExceptionProcess(this, generatedExceptionName);
                }
            }
        }

        /// <summary>
        /// Handles the server result of adding a linked user. On success it synchronizes settings
        /// and purchases and saves the application data on a work thread, then hides the indicator
        /// and returns to the previous page. Unlike a sign-in, it never replaces CurrentUser.
        /// </summary>
        private void LinkedUserAddResultCallback(SAuthentication iAuthentication, LinkedUserAdd1ResultsEnum iResult, Guid? iLinkedUserID)
        {
            {
                try
                {
                    if (mblnIsActive == true)
                    {
                        if (iResult == LinkedUserAdd1ResultsEnum.Success)
                        {
                            CThreadingManager.WorkThreadCodeExecute(this, () =>
                            {
                                CSettingsLogic.Current.LocalSettingsWithServerFullSync(mclsSettings.ApplicationData);

                                CPurchaseLogic.Current.SyncPurchasesSync();

                                CSettingsLogic.Current.ApplicationDataSave(mclsSettings.ApplicationData);

                                // This lambda runs on the main thread after the save, and only if
                                // the page is still active; navigating back is the last step.
                                CThreadingManager.AsyncMainThreadCodeExecute(this, true, () =>
                                {
                                    if (mblnIsActive == true)
                                    {
                                        mclsActivityIndicator.IsActiveSet(false);

                                        Callbacks.Back(null);
                                    }
                                });
                            });
                        }
                        else if (iResult == LinkedUserAdd1ResultsEnum.LinkedAlreadyExists || iResult == LinkedUserAdd1ResultsEnum.Inactive || iResult == LinkedUserAdd1ResultsEnum.OwnerUserCountLimited)
                        {
                            // LinkedAlreadyExists, Inactive and OwnerUserCountLimited all show the
                            // same generic failure text. Any other non-success value is reported
                            // as an error after the indicator is hidden.
                            mclsActivityIndicator.IsActiveSet(false);

                            FailureMessageBoxShow(CConstManager.AuthenticationPageConst.EXTERNAL_AUTHENTICATION_FAILED);
                        }
                        else
                        {
                            mclsActivityIndicator.IsActiveSet(false);

                            CExceptionService.SystemExceptionThrow("Неожиданный результат обработки результатов аутентификации.", "iResult", iResult);
                        }
                    }
                }
                catch (Exception generatedExceptionName)
                {
                    CExceptionService.MethodBodyExceptionProcess(this, generatedExceptionName);
                }
            }
        }

        /// <summary>
        /// Handles the server result of linking the current user to another one. Its flow matches
        /// LinkedUserAddResultCallback: on success it synchronizes, saves on a work thread, then
        /// returns to the previous page if the page is still active.
        /// </summary>
        private void LinkUserToResultCallback(SAuthentication iAuthentication, LinkUserTo1ResultsEnum iResult, Guid? iLinkedUserID)
        {
            {
                try
                {
                    if (mblnIsActive == true)
                    {
                        if (iResult == LinkUserTo1ResultsEnum.Success)
                        {
                            CThreadingManager.WorkThreadCodeExecute(this, () =>
                            {
                                CSettingsLogic.Current.LocalSettingsWithServerFullSync(mclsSettings.ApplicationData);

                                CPurchaseLogic.Current.SyncPurchasesSync();

                                CSettingsLogic.Current.ApplicationDataSave(mclsSettings.ApplicationData);

                                CThreadingManager.AsyncMainThreadCodeExecute(this, true, () =>
                                {
                                    if (mblnIsActive == true)
                                    {
                                        mclsActivityIndicator.IsActiveSet(false);

                                        Callbacks.Back(null);
                                    }
                                });
                            });
                        }
                        else if (iResult == LinkUserTo1ResultsEnum.LinkedToUsers || iResult == LinkUserTo1ResultsEnum.Inactive || iResult == LinkUserTo1ResultsEnum.AccessDenied)
                        {
                            // LinkedToUsers, Inactive and AccessDenied share the generic failure
                            // message. Any other non-success value is reported as an error after
                            // the indicator is hidden.
                            mclsActivityIndicator.IsActiveSet(false);

                            FailureMessageBoxShow(CConstManager.AuthenticationPageConst.EXTERNAL_AUTHENTICATION_FAILED);
                        }
                        else
                        {
                            mclsActivityIndicator.IsActiveSet(false);

                            CExceptionService.SystemExceptionThrow("Неожиданный результат обработки результатов аутентификации.", "iResult", iResult);
                        }
                    }
                }
                catch (Exception generatedExceptionName)
                {
                    CExceptionService.MethodBodyExceptionProcess(this, generatedExceptionName);
                }
            }
        }

        private void mclsToolbar_OnButtonClick(PageCaptionToolbarButtonTypesEnum iButton)
        {
            {
                try
                {
                    // Only Cancel, the single button configured in SettingsApply, is acted on; it
                    // returns to the previous page with no data.
                    if (iButton == PageCaptionToolbarButtonTypesEnum.Cancel)
                    {
                        Callbacks.Back(null);
                    }
                }
                catch (Exception generatedExceptionName)
                {
                    CExceptionService.MethodBodyExceptionProcess(this, generatedExceptionName);
                }
            }
        }

        /// <summary>
        /// Lays out the page for the given size. The page area is enlarged to the content's minimum
        /// size, and the navigator is centered inside a box capped by MaxContentWidth and
        /// MaxContentHeight. The navigator's rectangle is stored in mclsNavigatorRect and applied
        /// at once only after the deferred first load has finished.
        /// </summary>
        private void InternalResize(SSize iSize)
        {
            {
                try
                {
                    double dblContentPageTop = 0;
                    double dblContentPageLeft = 0;

                    SOffsets clsOffsets = mclsSkinManager.OffsetsGet();

                    // The page area is never smaller than the combined minimum size of its
                    // children. For example, a 300-wide window with a 360 minimum width is laid
                    // out as 360 wide.
                    double dblContentWidth = InternalMinWidthGet(clsOffsets);
                    double dblContentHeight = InternalMinHeightGet(iSize.Width, clsOffsets);
                    double dblContentPageWidth = Math.Max(iSize.Width, dblContentWidth);
                    double dblContentPageHeight = Math.Max(iSize.Height, dblContentHeight);

                    // The background spans the whole enlarged page area, adjusted by its own
                    // offsets.
                    SRect clsControlRect = CControlSizeLogic.ControlPositionGet(0, 0, dblContentPageWidth, dblContentPageHeight - dblContentPageTop, clsOffsets.BackgroundOffsets, mclsBackground);
                    mclsBackground.SizeAndPositionSet(clsControlRect);
                    mclsBackground.Resize(clsControlRect.Width, clsControlRect.Height);

                    // A null MaxContentWidth means the full width is used. For example, a page
                    // width of 1000 with MaxContentWidth 600 gives a content width of 600 and a
                    // left edge of Math.Floor(400 / 2), which is 200.
                    double dblContentPageContentWidth = Math.Min(dblContentPageWidth, clsOffsets.MaxContentWidth ?? dblContentPageWidth);
                    double dblContentPageContentLeft = Math.Floor((dblContentPageWidth - dblContentPageContentWidth) / 2);

                    SRect clsPageCaptionControlRect = new SRect();
                    // The caption and the left toolbar are both placed against the full page area,
                    // each with its own offsets, so they share the top band.
                    if (mclsPageCaption != null)
                    {
                        clsPageCaptionControlRect = CControlSizeLogic.ControlPositionGet(dblContentPageLeft, dblContentPageTop,
                            dblContentPageWidth, dblContentPageHeight - dblContentPageTop,
                            clsOffsets.PageCaptionOffsets, mclsPageCaption);
                        mclsPageCaption.SizeAndPositionSet(clsPageCaptionControlRect);
                        mclsPageCaption.Resize(clsPageCaptionControlRect.Width, clsPageCaptionControlRect.Height);
                    }

                    SRect clsLeftToolbarControlRect = CControlSizeLogic.ControlPositionGet(dblContentPageLeft, dblContentPageTop,
                        dblContentPageWidth, dblContentPageHeight - dblContentPageTop,
                        clsOffsets.LeftToolbarOffsets, mclsLeftToolbar);
                    mclsLeftToolbar.SizeAndPositionSet(clsLeftToolbarControlRect);
                    mclsLeftToolbar.Resize(clsLeftToolbarControlRect.Width, clsLeftToolbarControlRect.Height);

                    // The content starts below whichever of the caption and the toolbar reaches
                    // lower.
                    dblContentPageTop = Math.Max(clsPageCaptionControlRect.Bottom, clsLeftToolbarControlRect.Bottom);

                    // Example: with a page height of 800, a content top of 100 and
                    // MaxContentHeight 500, the available height is 700 and the content height is
                    // 500. The top then moves down by Math.Floor(200 / 2), which is 100, to 200.
                    double dblContentPageContentHeight = Math.Min(dblContentPageHeight - dblContentPageTop, clsOffsets.MaxContentHeight ?? (dblContentPageHeight - dblContentPageTop));
                    dblContentPageTop += Math.Floor((dblContentPageHeight - dblContentPageTop - dblContentPageContentHeight) / 2);

                    // The indicator covers the requested size starting at 0,0, not the possibly
                    // enlarged page area.
                    SRect clsActivityIndicatorControlRect = new SRect(0, 0, iSize.Width, iSize.Height);
                    mclsActivityIndicator.SizeAndPositionSet(clsActivityIndicatorControlRect);
                    mclsActivityIndicator.Resize(clsActivityIndicatorControlRect.Width, clsActivityIndicatorControlRect.Height);

                    // The rectangle is always stored, but it is applied here only once the
                    // deferred first load has cleared the flag. Before that, NavigatorRefresh
                    // applies it when the data arrives.
                    mclsNavigatorRect = CControlSizeLogic.ControlPositionGet(dblContentPageContentLeft, dblContentPageTop,
                        dblContentPageContentWidth, dblContentPageContentHeight, clsOffsets.NavigatorOffsets, mclsNavigator);
                    if (mblnDelayedNavigatorResize == false)
                    {
                        NavigatorResize(false);
                    }
                }
                catch (Exception generatedExceptionName)
                {
                    CExceptionService.MethodBodyExceptionProcess(this, generatedExceptionName);
                }
            }
        }

        /// <summary>
        /// Applies the stored navigator rectangle and clears the deferred flag, so later
        /// InternalResize calls size the navigator directly. Only the deferred path in
        /// NavigatorRefresh passes true to request the layout update.
        /// </summary>
        private void NavigatorResize(bool iLayoutUpdate)
        {
            {
                try
                {
                    mclsNavigator.SizeAndPositionSet(mclsNavigatorRect);
                    mclsNavigator.Resize(mclsNavigatorRect.Width, mclsNavigatorRect.Height);

                    if (iLayoutUpdate == true)
                    {
                        // Это необходимо чтобы при получении скролинга анимация не скакала.
                        LayoutUpdate();
                    }

                    mblnDelayedNavigatorResize = false;
                }
                catch (Exception generatedExceptionName)
                {
                    CExceptionService.MethodBodyExceptionProcess(this, generatedExceptionName);
                }
            }
        }

        /// <summary>
        /// The caption and the toolbar share the top band, so the larger of their minimum heights
        /// is added to the navigator's minimum height, and the background's minimum height acts as
        /// a floor. Example: 60 and 50 for the top band plus 300 for the navigator gives 360; with
        /// a background minimum of 200 the result stays 360. If an exception is caught, 0 is
        /// returned.
        /// </summary>
        private double InternalMinHeightGet(double iWidth, SOffsets iOffsets)
        {
            double dblResult = 0;

            {
                try
                {
                    double dblBackgroundHeight = mclsBackground.MinHeightGet(iWidth);
                    double dblLeftToolbarHeight = CControlSizeLogic.ControlMinHeightGet(mclsPageCaption.MinHeightGet(iWidth), iOffsets.PageCaptionOffsets);
                    double dblUpperToolbarHeight = CControlSizeLogic.ControlMinHeightGet(mclsLeftToolbar.MinHeightGet(iWidth), iOffsets.LeftToolbarOffsets);
                    double dblNavigatorHeight = CControlSizeLogic.ControlMinHeightGet(mclsNavigator.MinHeightGet(iWidth), iOffsets.NavigatorOffsets);

                    dblResult = Math.Max(dblLeftToolbarHeight, dblUpperToolbarHeight) + dblNavigatorHeight;
                    dblResult = Math.Max(dblResult, dblBackgroundHeight);
                }
                catch (Exception generatedExceptionName)
                {
                    CExceptionService.MethodBodyExceptionProcess(this, generatedExceptionName);
                }
            }

            return dblResult;
        }

        /// <summary>
        /// The minimum width is the largest minimum of the four children, each including its
        /// offsets, since they are laid out over the same width. If an exception is caught, the
        /// maximum reached so far is returned.
        /// </summary>
        private double InternalMinWidthGet(SOffsets iOffsets)
        {
            double dblResult = 0;

            {
                try
                {
                    double dblBackgroundWidth = mclsBackground.MinWidthGet();
                    double dblPageCaptionWidth = CControlSizeLogic.ControlMinWidthGet(mclsPageCaption.MinWidthGet(), iOffsets.PageCaptionOffsets);
                    double dblLeftToolbarWidth = CControlSizeLogic.ControlMinWidthGet(mclsLeftToolbar.MinWidthGet(), iOffsets.LeftToolbarOffsets);
                    double dblNavigatorWidth = CControlSizeLogic.ControlMinWidthGet(mclsNavigator.MinWidthGet(), iOffsets.NavigatorOffsets);

                    dblResult = Math.Max(dblResult, dblBackgroundWidth);
                    dblResult = Math.Max(dblResult, dblPageCaptionWidth);
                    dblResult = Math.Max(dblResult, dblLeftToolbarWidth);
                    dblResult = Math.Max(dblResult, dblNavigatorWidth);
                }
                catch (Exception generatedExceptionName)
                {
                    CExceptionService.MethodBodyExceptionProcess(this, generatedExceptionName);
                }
            }

            return dblResult;
        }

        private void CabinetPageShow()
        {
            {
                try
                {
                    // The cabinet page is created from an assembly name and a type name given as
                    // strings, and it receives the page's current ApplicationData through its
                    // settings.
                    SCabinetPageSettings settings = CabinetPageSettingsGet();
                    SDynamicReference clsDynamicReference = new SDynamicReference("PGCabinetPage1",
                        "PGCabinetPage1.UCCabinetPage", settings);

                    Callbacks.Navigate(clsDynamicReference, true);
                }
                catch (Exception generatedExceptionName)
                {
                    CExceptionService.MethodBodyExceptionProcess(this, generatedExceptionName);
                }
            }
        }

        private SCabinetPageSettings CabinetPageSettingsGet()
        {
            SCabinetPageSettings settingsResult = null;

            {
                try
                {
                    // Only ApplicationData is filled in; other cabinet settings keep their
                    // defaults.
                    settingsResult = new SCabinetPageSettings();

                    settingsResult.ApplicationData = mclsSettings.ApplicationData;
                }
                catch (Exception generatedExceptionName)
                {
                    CExceptionService.MethodBodyExceptionProcess(this, generatedExceptionName);
                }
            }

            return settingsResult;
        }

        /// <summary>
        /// Обработка событий (внутренних ошибок) дочерних объектов.
        /// </summary>
        /// <param name="iSender"><inheritdoc cref="OnErrorOccurredDelegate" path="/summary/*[not(self::see or self::seealso)]" /></param>
        /// <param name="iException"><inheritdoc cref="OnErrorOccurredDelegate" path="/summary/*[not(self::see or self::seealso)]" /></param>
        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            {
                try
                {
                    // Child component errors are passed on through
                    // OnErrorOccurredNotIsolationHandle with this page as the context.
                    CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
                }
                catch (Exception generatedExceptionName)
                {
                    CExceptionService.MethodBodyExceptionProcess(this, generatedExceptionName);
                }
            }
        }

        /// <summary>
        /// Метод освобождает внутренние объекты-свойства и дочерние объекты внутри родительского объекта.
        /// Итоговое предназначение метода - защита вызывающего метода GalroRio.CExceptionService.ObjectDispose()
        /// от любых исключений внутри метода, которые нельзя отлавливать без грубого игнорирования. Используется
        /// для освобождения внутренних объектов-свойств класса. В таком применении метод наиболее необходим.
        /// Также метод используется для освобождение родительского класса, для освобождения его дочерних объектов.
        /// При таком применении нужда в методе не так очевидна, так как вся работа сводится к одинаковым вызовам
        /// метода GalroRio.CExceptionService.ObjectDispose() которые лучше обычно лучше вынести выше
        /// по иерархии, в другой метод, а не текущий.
        /// Альтернативный вариант создания такого метода - каждый раз использовать в блоке finally метод
        /// GalroRio.CExceptionService.CompositeExceptionElementAdd(), однако такой вариант действует
        /// шире, чем необходимо, в ряде случаев применения сводится к отловке всех ошибок при работе, в том числе
        /// определённых ошибок и например при чистке объектов в блоке finally, что будет неправильно.
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            {
                try
                {
                    // Cleared first, so that server callbacks and main-thread lambdas still
                    // pending see an inactive page and skip their work.
                    mblnIsActive = false;

                    // The authenticator is detached in its own try block, so a failure there is
                    // recorded with CompositeExceptionElementAdd and the component disposal below
                    // still runs.
                    try
                    {
                        if (mclsAuthenticator != null)
                        {
                            mclsAuthenticator.OnAuthenticationComplete -= mclsAuthenticator_OnAuthenticationComplete;
                            mclsAuthenticator = null;
                        }
                    }
                    catch (Exception generatedExceptionName)
                    {
                        CExceptionService.CompositeExceptionElementAdd(this, generatedExceptionName);
                    }

                    // Each component is disposed and its field set to null, in order: indicator,
                    // background, caption, toolbar, navigator, and the skin manager last.
                    CExceptionService.ObjectDispose(mclsActivityIndicator, true);
                    mclsActivityIndicator = null;

                    CExceptionService.ObjectDispose(mclsBackground, true);
                    mclsBackground = null;

                    CExceptionService.ObjectDispose(mclsPageCaption, true);
                    mclsPageCaption = null;

                    CExceptionService.ObjectDispose(mclsLeftToolbar, true);
                    mclsLeftToolbar = null;

                    CExceptionService.ObjectDispose(mclsNavigator, true);
                    mclsNavigator = null;

                    CExceptionService.ObjectDispose(mclsSkinManager, true);
                    mclsSkinManager = null;
                }
                catch (Exception generatedExceptionName)
                {
                    CExceptionService.MethodBodyExceptionProcess(this, generatedExceptionName);
                }
            }
        }
    }
}
