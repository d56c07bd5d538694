/*
 * Builds and runs a settings page. SettingsApply gets a skin manager, creates each child skin once
 * and wires its events to handlers here. ControlsRefresh pushes current user and purchase data
 * into the review link, the optional buy control and the navigator list, which NavigatorRefresh
 * rebuilds from platform, application type and purchase state. Navigator clicks either change a
 * user setting and rebuild the list, or start a purchase, restore, server sync, about box or
 * account-linking flow. Resize caches the last size, and InternalResize stacks the children
 * vertically; handlers that change data call ControlsRefresh, then reapply that cached size and
 * call LayoutUpdate.
 */
using System;
using System.Collections.Generic;
using GarviViaCommonLogicDecl1;
using GarviViaCommonLogic1;
using AIPortableApplicationService1;
using PGSettingsLogic1;
using PGLocalizationConstManager1;
using GalroRio;
using AIPortableService2;
using AIThreadingManager1;
using PGUserDataDecl1;
using AIPortableTextToSpeech1;
using PGPurchasePageDecl1;
using PGAuthenticationPageDecl1;

namespace PGSettingsPage1
{
	/// <summary>
	/// Page content that owns its child skins and releases them through IChildObjectsDisposeMethod.
	/// The children's z-indices put the background (0) behind the caption (1) and the toolbar (2);
	/// the navigator and the buy control share index 1.
	/// </summary>
	public class UCSettingsPage : APageContent, IChildObjectsDisposeMethod
	{
		//
		// Фоновые связанные константы
		//
		private const int BACKGROUND_ZINDEX		= 0;

		//
		// Графические элементы
		//
		private const int PAGECAPTION_ZINDEX		= 1;

		//
		// Панель инструментов
		//
		private const int TOOLBAR_ZINDEX		= 2;
		
		//
		// Константы навигации
		//
		private const int NAVIGATOR_ZINDEX		= 1;

		//
		// Buy control
		//
		private const int BUYCONTROL_ZINDEX		= 1;

		//
		// Идентификатор пакета Google TTS
		//
		private const string GOOGLE_TTS_ID		= "com.google.android.tts";

		//
		// Настройки экрана
		//
		private SSettingsPageSettings mclsSettings					= null;
		
		//
		// Менеджер скинов
		//
		private ASkinManager mclsSkinManager						= null;
		
		//
		// Фоновый скин
		//
		private ABackgroundSkin mclsBackground						= null;
		
		//
		// Скин заголовка страницы
		//
		private APageCaptionSkin mclsPageCaption					= null;
		
		//
		// Скин левой панели инструментов
		//
		private AToolbarSkin mclsLeftToolbar						= null;
		
		//
		// Скин если нравится
		//
		private AReviewSkin mclsReview								= null;
		
		//
		// Скин навигации
		//
		private ANavigatorSkin2 mclsNavigator						= null;

		//
		// Скин контрола покупок
		//
		private ABuyControlSkin mclsBuyControl						= null;

		//
		// Скин индикатора активности
		//
		private AActivityIndicatorSkin mclsActivityIndicator		= null;

		//
		// Последний размер, в котором мы отображались
		//
		private SSize? mclsSize										= null;

		//
		// Прямоугольник, в котором необходимо отобразиться навигатору
		//
		private SRect mclsNavigatorRect								= default( SRect );

		//
		// Необходимо отобразить навигатор с задержкой после вызова NaviagtorDataRefresh
		//
		private bool mblnDelayedNavigatorResize						= false;

		//
		// Методы IPageContent
		//
		public override void SettingsApply(
			object iSettings )
		{
			// Each child is created only while its field is still null, so a second call reuses
			// the existing children and only replaces mclsSettings. The skin manager's error event
			// is subscribed on every call, because that line sits outside the null guard.
			try
			{
				//
				// Проверяем входные параметры
				//
				if( iSettings == null )
				{
					// Any exception raised in this block, including from these checks, reaches the
					// catch below, which logs it with the settings argument; it does not propagate
					// to the caller.
					CExceptionService.SystemExceptionThrow( "Настройки не заданы." );
				}

				//
				// Запоминаем настройки 
				//
				mclsSettings		= ( SSettingsPageSettings ) iSettings;
				
				//
				// Работаем с менеджером скинов
				//
				if( mclsSkinManager == null )
				{
					//
					// Получаем менеджера скинов
					//
					mclsSkinManager		= CSkinService.SkinManagerGet< ASkinManager >(
							ComponentSkinEnum.SettingsPage,
							mclsSettings.SkinManagerSettings );
					// A skin manager is required, because every later child is obtained from it or
					// laid out with its offsets.
					if( mclsSkinManager == null )
					{
						CExceptionService.SystemExceptionThrow( "Менеджер скинов не задан." );
					}
				}

				//
				// Обрабатываем событие об ошибке
				//
				mclsSkinManager.OnErrorOccurred		+= Handler_OnErrorOccurred;
				
				//
				// Работаем с фоновой компонентой
				//
				if( mclsBackground == null )
				{
					//
					// Получаем компоненту
					//
					mclsBackground		= CSkinService.ComponentGet< ABackgroundSkin >(
						ComponentSkinEnum.Background );
					
					//
					// Работаем с фоновым скином
					//
					ChildAppend( mclsBackground );
					// Background gets index 0 so that every other child is drawn over it.
					mclsBackground.ZIndex					= BACKGROUND_ZINDEX;
					mclsBackground.OnErrorOccurred			+= Handler_OnErrorOccurred;
				}
				
				//
				// Работем со скином заголовка страницы
				//
				if( mclsPageCaption == null )
				{
					//
					// Получаем компоненту
					//
					mclsPageCaption		= CSkinService.ComponentGet< APageCaptionSkin >(
						ComponentSkinEnum.PageCaption );
					
					//
					// Работаем со скином заголовка страницы
					//
					ChildAppend( mclsPageCaption );
					// Caption sits one level above the background; its text is the localized
					// settings name in upper case.
					mclsPageCaption.ZIndex					= PAGECAPTION_ZINDEX;
					mclsPageCaption.OnErrorOccurred			+= Handler_OnErrorOccurred;

					//
					// Устанавливаем заголовок
					//
					mclsPageCaption.CaptionSet( CConstManager.SettingsPage.SETTINGS_NAME.ToUpper() );
				}

				//
				// Работаем с левой панелью инструментов
				//
				if( mclsLeftToolbar == null )
				{
					//
					// Получаем компоненту
					//
					mclsLeftToolbar		= CSkinService.ComponentGet< AToolbarSkin >( ComponentSkinEnum.Toolbar );
					
					//
					// Добавляем компоненту
					//
					ChildAppend( mclsLeftToolbar );
					// The toolbar has the highest index, so it stays above the caption it overlaps
					// in InternalResize.
					mclsLeftToolbar.ZIndex					= TOOLBAR_ZINDEX;
					mclsLeftToolbar.OnErrorOccurred			+= Handler_OnErrorOccurred;
					// Toolbar_OnButtonClick reacts only to the NavBack button: it saves the
					// settings and goes back.
					mclsLeftToolbar.OnButtonClick			+= Toolbar_OnButtonClick;
					
					//
					// Устанавливаем кнопки панели
					//
					SPageCaptionToolbarSkinSettings clsToolbarSettings				= new SPageCaptionToolbarSkinSettings();
					// The toolbar carries a single NavBack button at position 0.
					SPageCaptionToolbarButtonSkinSettings clsNavBackButtonSettings	= new SPageCaptionToolbarButtonSkinSettings();
					clsNavBackButtonSettings.Position								= 0;
					clsNavBackButtonSettings.Type									= PageCaptionToolbarButtonTypesEnum.NavBack;
					clsToolbarSettings.Buttons.Add( clsNavBackButtonSettings );

					// Settings are applied after the button list is complete, so the toolbar
					// receives the whole set in one call.
					mclsLeftToolbar.SettingsApply( clsToolbarSettings );
				}

				//
				// Работаем с ссылкой на магазин для отзыва о приложении
				//
				if( mclsReview == null )
				{
					//
					// Получаем компоненту
					//
					mclsReview		= mclsSkinManager.ReviewSkinGet();
					
					//
					// Настраиваем компоненту
					//
					mclsReview.OnErrorOccurred		+= Handler_OnErrorOccurred;
					// A click opens the store review page and sets the do-not-ask flag, which
					// ControlsRefresh then passes to the review skin.
					mclsReview.OnClick				+= Review_OnClick;

					//
					// Добавляем компоненту
					//
					ChildAppend( mclsReview );
				}

				//
				// Работаем с элементами навигации
				//
				if( mclsNavigator == null )
				{
					//
					// Получаем компоненту
					//
					mclsNavigator		= mclsSkinManager.NavigatorSkinGet();

					//
					// Настраиваем компоненту
					//
					ChildAppend( mclsNavigator );
					// Navigator item clicks are dispatched by the item ID in Navigator_OnClick.
					mclsNavigator.ZIndex				= NAVIGATOR_ZINDEX;
					mclsNavigator.OnErrorOccurred		+= Handler_OnErrorOccurred;
					mclsNavigator.OnClick				+= Navigator_OnClick;
				}
				
				//
				// Панель покупки
				//
				if( mclsBuyControl == null			&&
					mclsSettings.ContentShortID		!= null )
				{
					//
					// Проверяем возможность просмотра
					//
					SFunctionalityTypeCheckResult clsAllLessonsFunctionalityTypeCheckResult		=
						CPurchaseLogic.Current.FunctionalityTypeCheck(
							PurchaseFunctionalityTypesEnum.Content,
							mclsSettings.ContentShortID, null, false );

					// The buy control is created only when ContentShortID is set and at least one
					// of these holds: Debug runtime, content viewable only with ads, or content
					// not available. Example: a release build where the content is fully available
					// never creates it. Because of the null guard, a later SettingsApply can still
					// create it once the purchase state allows.
					if( CApplication.RuntimeMode			== RuntimeModesEnum.Debug	||
						clsAllLessonsFunctionalityTypeCheckResult.OnlyViewAdAvailable	||
						!clsAllLessonsFunctionalityTypeCheckResult.Available )
					{
						//
						// Получаем компоненту
						//
						mclsBuyControl		= mclsSkinManager.BuyControlSkinGet();
	
						//
						// Если отдали бесплатную то работаем
						//
						if( mclsBuyControl != null )
						{
							//
							// Обрабатываем событие и добавляем компоненту
							//
							ChildAppend( mclsBuyControl );
							// BuyControlSkinGet may return null. The field then stays null, and
							// every later use checks for null first.
							mclsBuyControl.ZIndex				= BUYCONTROL_ZINDEX;
							mclsBuyControl.OnErrorOccurred		+= Handler_OnErrorOccurred;
							mclsBuyControl.OnBuy				+= BuyControl_OnBuy;
						}
					}
				}

				//
				// Работаем с элементом индикатора активности
				//
				if( mclsActivityIndicator == null )
				{
					//
					// Получаем настройки
					//
					Object clsActivityIndicatorSkinSettings		= mclsSkinManager.ActivityIndicatorSkinSettingsGet();

					//
					// Получаем компоненту
					//
					mclsActivityIndicator							=
						CSkinService.ComponentGet< AActivityIndicatorSkin >(
							ComponentSkinEnum.ActivityIndicatorSkin,
							clsActivityIndicatorSkinSettings );

					//
					// Обрабатываем событие и настраиваем элемент
					//
					mclsActivityIndicator.OnErrorOccurred		+= Handler_OnErrorOccurred;
					// The indicator starts inactive and is made input-transparent after being
					// added, so it does not capture touches while hidden.
					mclsActivityIndicator.IsActiveSet( false );
					ChildAppend( mclsActivityIndicator );
					mclsActivityIndicator.InputTransparentSet( true );
				}
			}
			catch( Exception clsException )
			{
				// Errors are logged with the argument and not rethrown, so a partly built page can
				// remain. Children already created are kept, and a later call skips them.
				CExceptionService.MethodExceptionLogWrite( this, clsException,
						new object[, ]
						{
							{
								"iSettings", iSettings
							}
						} );
			}
		}

		//
		// Нажата ссылка на отзыв о приложении
		//
		private void Review_OnClick(
			AReviewSkin iSource )
		{
			// Order matters: the flag is set before ControlsRefresh, so the review skin is
			// refreshed with the new do-not-ask value. The layout is then redone because the
			// review height can change.
			try
			{
				//
				// Открываем страницу приложения в магазине
				//
				CApplicationService.Current.Store.StorePageShow(
					CApplicationService.Current.Application.StoreAppIDGet(),
					StorePageModesEnum.ApplicationReview );

				//
				// Больше не предлагаем оставить отзыв
				//
				mclsSettings.ApplicationData.CurrentUser.WriteReviewDoNotAskMe		= true;

				//
				// Перерисовываем страницу
				//
				ControlsRefresh();
				// mclsSize is null until Resize runs after the last navigation. In that case only
				// the data is refreshed, and the next Resize lays the page out.
				if( mclsSize != null )
				{
					InternalResize( mclsSize.Value );
					LayoutUpdate();
				}
			}
			catch( Exception clsException )
			{
				CExceptionService.MethodExceptionLogWrite( this, clsException,
						new object[, ]
						{
							{
								"iSource", iSource
							}
						} );
			}
		}

		/// <summary>
		/// Subscribes to purchase changes while the page is shown; OnNavigatedFrom removes the
		/// subscription.
		/// </summary>
		public override void OnNavigatedTo( object iUserData )
		{
			// Clearing mclsSize after the refresh makes the next Resize run InternalResize even if
			// the dimensions equal the ones used before navigation.
			try
			{
				//
				// Обрабатываем событие изменения покупок
				//
				CPurchaseLogic.Current.OnPurchasesChange		+= PurchaseLogic_OnPurchasesChange;
				
				//
				// Обновляем данные на экране
				//
				ControlsRefresh();

				//
				// Сбрасываем сохраненный размер
				//
				mclsSize										= null;
			}
			catch( Exception clsException )
			{
				CExceptionService.MethodExceptionLogWrite( this, clsException, new object[, ]
					{
						{
							"iUserData", iUserData
						}
					} );
			}
		}

		/// <summary>
		/// Turns the activity indicator off and unsubscribes, so purchase changes no longer refresh
		/// this page while it is hidden.
		/// </summary>
		public override void OnNavigatedFrom(
			object iUserData )
		{
			try
			{
				//
				// Скрываем индикатор активности
				//
				mclsActivityIndicator.IsActiveSet( false );
				
				//
				// Отписываемся от обработчика событий
				//
				CPurchaseLogic.Current.OnPurchasesChange		-= PurchaseLogic_OnPurchasesChange;
			}
			catch( Exception clsException )
			{
				CExceptionService.MethodExceptionLogWrite( this, clsException, new object[, ]
					{
						{
							"iUserData", iUserData
						}
					} );
			}
		}

		/// <summary>
		/// Decides what to do from the type of the user data attached to the dialog. In both known
		/// dialogs the Left button is the confirming one; any other button, or any other data type,
		/// does nothing.
		/// </summary>
		public override void OnMessageBoxClosed(
			SMessageBoxButtonSettings iButton,
			object iUserData )
		{
			try
			{
				//
				// Определяем как был закрыт диалог
				//
				if( iUserData is STTSInstallMessageBoxInfo )
				{
					//
					// Проверяем нажата ли кнопка "Установка"
					//
					if( iButton.ButtonType == MessageBoxButtonsEnum.Left )
					{
						//
						// Открываем страницу в библиотеке с кодом на установку
						//
						CApplicationService.Current.Store.StorePageShow( GOOGLE_TTS_ID, StorePageModesEnum.TextToSpeechSoftwareDetail );

					}
				}
				else if( iUserData is SLinkUserToEn16MessageBoxInfo )
				{
					//
					// Проверяем нажата ли кнопка
					//
					if( iButton.ButtonType == MessageBoxButtonsEnum.Left )
					{
						//
						// Перходим к привязке пользователя к сайту Английский за 16 уроков
						//
						LinkUserToEn16();
					}
				}
			}
			catch( Exception clsException )
			{
				CExceptionService.MethodExceptionLogWrite( this, clsException, new object[, ]
					{
						{
							"iButton", iButton
						},
						{
							"iUserData", iUserData
						}
					} );
			}
		}

		/// <summary>
		/// Pressing any content element inside a message box simply closes it; the element ID is
		/// only logged on error.
		/// </summary>
		public override void OnMessageBoxContentElementPressed(
			string iElementID,
			object iUserData )
		{
			try
			{
				//
				// Закрываем диалоговое окно
				//
				CApplicationService.Current.MessageBoxClose();
			}
			catch( Exception clsException )
			{
				CExceptionService.MethodExceptionLogWrite( this, clsException,
						new object[, ]
						{
							{
								"iElementID", iElementID
							},
							{
								"iUserData", iUserData
							}
						} );
			}
		}


		//
		// Внутренние методы
		//

		//
		// Рабочая функция потока синхронизации с сервером
		//
		private void WithServerSyncWorkThreadFunction()
		{
			//
			// Объявляем переменные
			//
			List< CException > lstSettingsSyncExceptions			= null;
			// Both lists are filled on this work thread before anything is posted to the main
			// thread, so the lambda below captures the final results.
			List< CException > lstPurchaseSyncExceptions			= null;
			// Set only when this method itself fails; the finally block uses it to decide whether
			// the indicator must be switched off.
			CException clsMethodException							= null;
			try
			{
				//
				// Получаем ошибки синхронизации
				//
				lstSettingsSyncExceptions				= CSettingsLogic.Current.LocalSettingsWithServerFullSync( mclsSettings.ApplicationData );
				// Settings sync runs first, then purchase sync, both synchronously on the calling
				// work thread.
				lstPurchaseSyncExceptions				= CPurchaseLogic.Current.SyncPurchasesSync();

				//
				// Производим основыне действия в главном потоке
				//
				CThreadingManager.AsyncMainThreadCodeExecute(
					this,
					true,
					() =>
					{
						//
						// Проверяем, активна ли страница
						//
						if( !mblnIsActive )
						{
							// If the page is no longer active, nothing on screen is touched and no
							// settings are saved.
							return;
						}

						//
						// В зависимости от наличия ошибок
						//
						if( lstSettingsSyncExceptions.Count + lstPurchaseSyncExceptions.Count > 0 )
						{
							//
							// Скрываем индикатор активности
							//
							mclsActivityIndicator.IsActiveSet( false );
							
							//
							// Отображаем сообщение об ошибке
							//
							CMessageBoxProvider.ServerSyncFailedMessageShow( null );
						}
						else
						{
							//
							// Производим сохранение настроек
							//
							CSettingsLogic.Current.SettingsUpdate( mclsSettings.ApplicationData );
							
							//
							// Перерисовываем страницу
							//
							ControlsRefresh();
							// Success path: settings are saved, the data is refreshed, and the
							// layout is redone with the cached size when one exists. Either branch
							// ends by hiding the indicator below.
							if( mclsSize != null )
							{
								InternalResize( mclsSize.Value );
								LayoutUpdate();
							}
						}

						//
						// Скрываем индикатор активности
						//
						mclsActivityIndicator.IsActiveSet( false );
					} );
			}
			catch( Exception clsException )
			{
				//
				// Обрабатываем ошибку
				//
				clsMethodException		= CExceptionService.MethodExceptionCreate( this, clsException );
			}
			finally
			{
				//
				// Получаем и фиксируем составную ошибку
				//
				Exception clsCompositeException		= null;
				// Cleanup runs inside a composite exception, so a failure while hiding the
				// indicator is recorded together with the method's own exception instead of
				// replacing it.
				CException clsSystemException		= null;
				try
				{
					//
					// Открываем составную ошибку внутри ошибки метода
					//
					clsSystemException		= CExceptionService.CompositeExceptionOpen();
					
					//
					// Скрываем индикатор активности
					//
					if( clsMethodException != null &&
						mclsActivityIndicator != null && mclsActivityIndicator.IsInitialized )
					{
						// The indicator is hidden here only when the method failed and the
						// indicator still exists and is initialized. On success the main-thread
						// lambda hides it.
						mclsActivityIndicator.IsActiveSet( false );
					}
				}
				catch( Exception clsException2 )
				{
					//
					// Запоминаем перехваченное исключение
					//
					clsCompositeException		= clsException2;
				}

				//
				// Добавляем составную под-ошибку в ошибку метода
				//
				CExceptionService.AfterFinalizerProcess(
					MethodErrorHandleTypesEnum.PrivateMethod,
					this,
					clsMethodException,
					clsSystemException,
					clsCompositeException,
					null );
			}
		}

		//
		// Освежает данные на экране
		//
		private void ControlsRefresh()
		{
			// Order matters for layout: BuyControlRefresh sets the buy control's Visible flag,
			// which InternalMinHeightGet, InternalMinWidthGet and InternalResize read afterwards.
			try
			{
				//
				// Данные для панели навигации
				//
				mclsReview.DataRefresh(
					mclsSettings.ApplicationData.CurrentUser.WriteReviewDoNotAskMe,
					CConstManager.SettingsPageSkin.SETTINGS_LEAVE_REVIEW_CAPTION );
				
				//
				// Данные для контрола преемиум уроков
				//
				if( mclsBuyControl != null )
				{
					//
					// Проверяем возможность просмотра
					//
					SFunctionalityTypeCheckResult clsAllLessonsFunctionalityTypeCheckResult		= 
						CPurchaseLogic.Current.FunctionalityTypeCheck(
							PurchaseFunctionalityTypesEnum.Content, 
							mclsSettings.ContentShortID, null, false );

					//
					// Освежаем данные
					//
					BuyControlRefresh( clsAllLessonsFunctionalityTypeCheckResult );
				}
				
				//
				// Данные для навигации
				//
				NavigatorRefresh();
			}
			catch( Exception clsException )
			{
				// Errors are only logged, so a failure in one step skips the steps after it in
				// this refresh.
				CExceptionService.MethodExceptionLogWrite( this, clsException );
			}
		}

		//
		// Перерисовка контрола покупок
		//
		private void BuyControlRefresh(
			SFunctionalityTypeCheckResult iAllLessonsFunctionalityTypeCheckResult )
		{
			// The buy control is shown only when ContentShortID is set and the content is either
			// unavailable or viewable only with ads. In every other case it is hidden.
			try
			{
				//
				// Проверяем доступность покупки
				//
				if( mclsSettings.ContentShortID != null )
				{
					// Example: with Available = true and OnlyViewAdAvailable = false, the else
					// branch hides the control.
					if( !iAllLessonsFunctionalityTypeCheckResult.Available			||
						 iAllLessonsFunctionalityTypeCheckResult.OnlyViewAdAvailable )
					{
						//
						// Получаем специальное предложение
						//
						SSpecialOfferInfo clsSpecialOfferInfo		= CPolyglotCommonLogic.SpecialOfferGet( mclsSettings.ApplicationData, mclsSettings.ContentShortID );

						//
						// Основная часть
						//
						if(	clsSpecialOfferInfo		== null					||
							!clsSpecialOfferInfo.SpecialOfferData.IsActive )
						{
							// With no special offer, or an inactive one, the caption comes from
							// the store product list.
							mclsBuyControl.CaptionSet( mclsSettings.StoreProductList.OtherPageBuyButtonCaption );
						}
						else
						{
							// An active special offer supplies its own caption for the buy button.
							mclsBuyControl.CaptionSet( clsSpecialOfferInfo.SpecialOfferData.OtherPageBuyButtonCaption );
						}

						//
						// Видимый
						//
						mclsBuyControl.Visible			= true;
					}
					else
					{
						// Content is fully available, so there is nothing to buy.
						mclsBuyControl.Visible		= false;
					}
				}
				else
				{
					// Without a content ID there is no purchase check at all, and the control
					// stays hidden.
					mclsBuyControl.Visible			= false;
				}
			}
			catch( Exception clsException )
			{
				CExceptionService.MethodExceptionLogWrite( this, clsException, new object[, ]
					{
						{
							"iAllLessonsFunctionalityTypeCheckResult", iAllLessonsFunctionalityTypeCheckResult
						}
					} );
			}
		}
		
		//
		// Перерисовывает навигацию
		//
		private void NavigatorRefresh()
		{
			//
			// Объявляем переменные
			//
			SNavigatorSkinData2 clsNavigatorSkinData;
			
			// Rebuilds the whole item list from scratch on each call, in a fixed order. Each
			// item's Position is the list count at the moment it is added, so positions stay
			// consecutive whichever optional items are included. Example: Android with
			// English16Lessons gives AutoGoToNextTask 0, SayAnswerAndScroll 1, SayAnswerTwice 2,
			// UseContraction 3, HapticFeedback 4, WithServerSync 5, About 6.
			try
			{
				//
				// Предварительные действия
				//
				if( mblnDelayedNavigatorResize )
				{
					//
					// Отключаем элемент на время рассчетов
					//
					mclsNavigator.Enabled		= false;

					//
					// Включаем индикатор активности
					//
					mclsActivityIndicator.IsActiveSet( true );
				}
				
				//
				// Добавляем данные
				//
				clsNavigatorSkinData		= new SNavigatorSkinData2();

				//
				// Элемент: Автоматический переход к следующему заданию
				//
				SNavigatorSkinItemData2 clsAutoGoToNextTaskItemData			= new SNavigatorSkinItemData2();
				// The first item, so its Position is 0.
				clsAutoGoToNextTaskItemData.Position						= clsNavigatorSkinData.Items.Count;
				clsAutoGoToNextTaskItemData.ID								= NavigatorItemTypesEnum.AutoGoToNextTask;
				clsAutoGoToNextTaskItemData.Type							= NavigatorItemTypesEnum2.Switch;

				// Switch items carry their on/off state in a SNavigatorSkinItemSwitchData set as
				// CustomSkinItemData. Navigator_OnClick casts it back to read the new state.
				SNavigatorSkinItemSwitchData clsAutoGoToNextTaskItemMoreData	= new SNavigatorSkinItemSwitchData();
				clsAutoGoToNextTaskItemData.CustomSkinItemData				= clsAutoGoToNextTaskItemMoreData;
				// Mirrors the stored user setting directly.
				clsAutoGoToNextTaskItemMoreData.SwitchState					= mclsSettings.UserData.AutoGoToNextTask;
				
				//
				// Добавляем элемент
				//
				clsNavigatorSkinData.Items.Add( clsAutoGoToNextTaskItemData );

				//
				// Элемент: Прогругивание заданий
				//
				SNavigatorSkinItemData2 clsSayAnswerAndScrollItemData			= new SNavigatorSkinItemData2();
				// Position 1, because exactly one item has been added so far.
				clsSayAnswerAndScrollItemData.Position							= clsNavigatorSkinData.Items.Count;
				clsSayAnswerAndScrollItemData.ID								= NavigatorItemTypesEnum.SayAnswerAndScroll;
				clsSayAnswerAndScrollItemData.Type								= NavigatorItemTypesEnum2.Switch;

				// The state of this switch is computed below instead of copied from user data.
				SNavigatorSkinItemSwitchData clsSayAnswerAndScrollItemMoreData	= new SNavigatorSkinItemSwitchData();
				clsSayAnswerAndScrollItemData.CustomSkinItemData				= clsSayAnswerAndScrollItemMoreData;

				//
				// Проверяем, включено ли произнесение ответа
				//
				if( mclsSettings.UserData.SayAnswerMode == SayAnswerModesEnum.OnlyCorrectOneTime ||
					mclsSettings.UserData.SayAnswerMode == SayAnswerModesEnum.OnlyCorrectTwoTimes )
				{
					// The switch is shown on only when the stored mode is one of the two speaking
					// modes and the text-to-speech engine reports both ready and a voice
					// available. Otherwise it is shown off, even if the stored mode says to speak.
					CTextToSpeech.SettingsApply();
					clsSayAnswerAndScrollItemMoreData.SwitchState				= CTextToSpeech.IsReady  &&  CTextToSpeech.IsVoiceAvailable;
				}
				else
				{
					// DoNotSay, or any other mode, shows the switch off without touching the
					// speech engine.
					clsSayAnswerAndScrollItemMoreData.SwitchState				= false;
				}

				//
				// Добавляем элемент
				//
				clsNavigatorSkinData.Items.Add( clsSayAnswerAndScrollItemData );

				//
				// Элемент: Повторное произнесение правильного ответа
				// 
				SNavigatorSkinItemData2 clsSayAnswerTwiceItemData				= new SNavigatorSkinItemData2();
				// Position 2 in every configuration, since the three items before it are always
				// added.
				clsSayAnswerTwiceItemData.Position								= clsNavigatorSkinData.Items.Count;
				clsSayAnswerTwiceItemData.ID									= NavigatorItemTypesEnum.SayAnswerTwice;
				clsSayAnswerTwiceItemData.Type									= NavigatorItemTypesEnum2.Switch;

				SNavigatorSkinItemSwitchData clsSayAnswerTwiceItemMoreData	= new SNavigatorSkinItemSwitchData();
				clsSayAnswerTwiceItemData.CustomSkinItemData					= clsSayAnswerTwiceItemMoreData;
				// The value comes from the stored setting. Whether it can be changed depends on
				// the say-answer switch, set below.
				clsSayAnswerTwiceItemMoreData.SwitchState						= mclsSettings.UserData.SayAnswerTwice;
				// Reads the switch state computed above, so the repeat option can be used only
				// while answers are spoken.
				clsSayAnswerTwiceItemData.Enabled								=
					( ( SNavigatorSkinItemSwitchData ) clsSayAnswerAndScrollItemData.CustomSkinItemData )
					.SwitchState;
		
				//
				// Добавляем элемент
				//
				clsNavigatorSkinData.Items.Add( clsSayAnswerTwiceItemData );

				//
				// Элемент: Использовать сжатие
				//
				if( ( CApplicationInfo.ApplicationType		== ApplicationTypesEnum.English16Lessons	||
					  CApplicationInfo.ApplicationType		== ApplicationTypesEnum.English16Lessons6	||
					  CApplicationInfo.ApplicationType		== ApplicationTypesEnum.English16Lessons3	||
					  CApplicationInfo.ApplicationType		== ApplicationTypesEnum.Tenses )							)
				{
					//
					// Элемент: Использовать сжатие
					//
					SNavigatorSkinItemData2 clsUseContractItemData			= new SNavigatorSkinItemData2();
					// Contraction is offered only for the four application types listed in this
					// condition.
					clsUseContractItemData.Position							= clsNavigatorSkinData.Items.Count;
					clsUseContractItemData.ID								= NavigatorItemTypesEnum.UseContraction;
					clsUseContractItemData.Type								= NavigatorItemTypesEnum2.Switch;

					SNavigatorSkinItemSwitchData clsUseContractItemMoreData	= new SNavigatorSkinItemSwitchData();
					// State mirrors the stored UseContraction setting.
					clsUseContractItemMoreData.SwitchState					= mclsSettings.UserData.UseContraction;
					clsUseContractItemData.CustomSkinItemData				= clsUseContractItemMoreData;
		
					//
					// Добавляем элемент
					//
					clsNavigatorSkinData.Items.Add( clsUseContractItemData );
				}

				//
				// Элемент: Тактильная отдача
				//
				if( CExceptionService.RuntimeType == RuntimeTypesEnum.Android )
				{
					//
					// Элемент: Тактильная отдача
					//
					SNavigatorSkinItemData2 clsHapticFeedbackItemData			= new SNavigatorSkinItemData2();
					// Haptic feedback is listed only on Android.
					clsHapticFeedbackItemData.Position							= clsNavigatorSkinData.Items.Count;
					clsHapticFeedbackItemData.ID								= NavigatorItemTypesEnum.HapticFeedback;
					clsHapticFeedbackItemData.Type								= NavigatorItemTypesEnum2.Switch;

					SNavigatorSkinItemSwitchData clsHapticFeedbackItemMoreData	= new SNavigatorSkinItemSwitchData();
					// State mirrors the stored HapticFeedback setting; Navigator_OnClick also
					// pushes it to CApplication.
					clsHapticFeedbackItemMoreData.SwitchState					= mclsSettings.UserData.HapticFeedback;
					clsHapticFeedbackItemData.CustomSkinItemData				= clsHapticFeedbackItemMoreData;
		
					//
					// Добавляем элемент
					//
					clsNavigatorSkinData.Items.Add( clsHapticFeedbackItemData );
				}
				
				//
				// Элемент: Покупка периодического обновения уроков
				//
				if( CApplicationInfo.ApplicationType	== ApplicationTypesEnum.English16Lessons7	&&
					CExceptionService.RuntimeType		== RuntimeTypesEnum.Android					&&
					mclsSettings.ContentShortID			!= null										)
				{
					//
					// Проверяем возможность просмотра
					//
					SFunctionalityTypeCheckResult clsAllLessonsFunctionalityTypeCheckResult		= 
						CPurchaseLogic.Current.FunctionalityTypeCheck(
							PurchaseFunctionalityTypesEnum.Content,
							mclsSettings.ContentShortID, null, false );

					// A second check, for the permanent content update purchase on the same
					// content ID.
					SFunctionalityTypeCheckResult clsPermanentContentUpdateFunctionalityTypeCheckResult		= 
						CPurchaseLogic.Current.FunctionalityTypeCheck(
							PurchaseFunctionalityTypesEnum.PermanentContentUpdate,
							mclsSettings.ContentShortID, null, false );

					// && binds tighter than ||, so this reads Debug || content only-ad || (update
					// only-ad && content not available). Example: content available with ads only
					// shows the button, even if the update check says otherwise.
					if( CApplication.RuntimeMode == RuntimeModesEnum.Debug									||
						clsAllLessonsFunctionalityTypeCheckResult.OnlyViewAdAvailable						||
						clsPermanentContentUpdateFunctionalityTypeCheckResult.OnlyViewAdAvailable		&&
							!clsAllLessonsFunctionalityTypeCheckResult.Available                            )
					{
						//
						// Элемент: Покупка периодического обновления уроков
						//
						SNavigatorSkinItemData2 clsPermanentContentUpdateBuyItemData	= new SNavigatorSkinItemData2();
						// A plain button with no custom data; a click leads to
						// StoreCheckAndPurchasePageShow.
						clsPermanentContentUpdateBuyItemData.Position					= clsNavigatorSkinData.Items.Count;
						clsPermanentContentUpdateBuyItemData.ID							=
							NavigatorItemTypesEnum.ExtraButtonBuyPermanentContentUpdate;
						clsPermanentContentUpdateBuyItemData.Type						=
							NavigatorItemTypesEnum2.Button;

						//
						// Добавляем элемент
						//
						clsNavigatorSkinData.Items.Add( clsPermanentContentUpdateBuyItemData );
					}
				}
				
				//
				// Элемент: Восстановить покупки
				//
				if( CExceptionService.RuntimeType == RuntimeTypesEnum.IOS )
				{
					//
					// Элемент: Восстановить покупки
					//
					if( CApplicationInfo.ApplicationType == ApplicationTypesEnum.English16Lessons	||
						CApplicationInfo.ApplicationType == ApplicationTypesEnum.English16Lessons6	||
						CApplicationInfo.ApplicationType == ApplicationTypesEnum.English16Lessons3	||
						CApplicationInfo.ApplicationType == ApplicationTypesEnum.Tenses				||
						CApplicationInfo.ApplicationType == ApplicationTypesEnum.English16Lessons7	   )
					{
						//
						// Описание элемнета
						//
						SNavigatorSkinItemData2 clsPurchasesRecoverItemData		= new SNavigatorSkinItemData2();
						// Restore purchases is offered only on iOS, and only for the five
						// application types listed.
						clsPurchasesRecoverItemData.Position					= clsNavigatorSkinData.Items.Count;
						clsPurchasesRecoverItemData.ID							= NavigatorItemTypesEnum.PurchasesRecover;
						clsPurchasesRecoverItemData.Type						= NavigatorItemTypesEnum2.Button;
							
						//
						// Добавляем элемент
						//
						clsNavigatorSkinData.Items.Add( clsPurchasesRecoverItemData );
					}
				}
				
				//
				// Элемент: Синхронизировать с сервером
				//
				SNavigatorSkinItemData2 clsWithServerSyncItemData		= new SNavigatorSkinItemData2();
				// The sync button is always present, after every platform- and purchase-dependent
				// item.
				clsWithServerSyncItemData.Position						= clsNavigatorSkinData.Items.Count;
				clsWithServerSyncItemData.ID							= NavigatorItemTypesEnum.WithServerSync;
				clsWithServerSyncItemData.Type							= NavigatorItemTypesEnum2.Button;

				//
				// Добавляем элемент
				//
				clsNavigatorSkinData.Items.Add( clsWithServerSyncItemData );
				
				//
				// Альфа-тестинг
				//
				if( CApplication.RuntimeMode == RuntimeModesEnum.Debug		&&
					CApplicationInfo.ApplicationType == ApplicationTypesEnum.English16Lessons6	)
				{
					//
					// Ссылка на сайт
					//
					SNavigatorSkinItemData2 clsLinkUserToEn16Url					= new SNavigatorSkinItemData2();
					// Added only in Debug runtime for English16Lessons6.
					clsLinkUserToEn16Url.Position									= clsNavigatorSkinData.Items.Count;
					clsLinkUserToEn16Url.ID											= NavigatorItemTypesEnum.LinkUserToEn16;
					clsLinkUserToEn16Url.Type										= NavigatorItemTypesEnum2.Button;
					
					// Unlike the other buttons, this one carries an explicit caption through
					// SNavigatorSkinItemButtonData2.
					SNavigatorSkinItemButtonData2 clsLinkUserToEn16UrlExtraButtonData	= new SNavigatorSkinItemButtonData2();
					clsLinkUserToEn16UrlExtraButtonData.Caption				= CConstManager.NavigatorSkin.NAVIGATOR_ITEM_LINK_USER_TO_EN16;
					clsLinkUserToEn16Url.CustomSkinItemData					= clsLinkUserToEn16UrlExtraButtonData;
					clsNavigatorSkinData.Items.Add( clsLinkUserToEn16Url );
				}
				
				//
				// Элемент: Информация
				//
				SNavigatorSkinItemData2 clsAboutItemData		= new SNavigatorSkinItemData2();
				// About is always the last item.
				clsAboutItemData.Position						= clsNavigatorSkinData.Items.Count;
				clsAboutItemData.ID								= NavigatorItemTypesEnum.About;
				clsAboutItemData.Type							= NavigatorItemTypesEnum2.Button;

				//
				// Добавляем элемент
				//
				clsNavigatorSkinData.Items.Add( clsAboutItemData );
				
				//
				// Настраиваем и отрисовываем навигацию
				//
				if( mblnDelayedNavigatorResize )
				{
					//
					// Планируем задачу
					//
					CTask.NewTaskSchedule(() =>
						{
							//
							// Выполняем следующее после рассчетов на потоке UI
							//
							CThreadingManager.AsyncMainThreadCodeExecute(
								this,
								true,
								() =>
								{
									//
									// Настраиваем и отображаем панель
									//
									mclsNavigator.DataRefresh( clsNavigatorSkinData );
									// When the delayed flag is set, the list is applied on the
									// main thread after a scheduled task, and the navigator stays
									// disabled behind the indicator until then.
									mclsNavigator.Visible			= true;

									//
									// Скрываем индикатор активности
									//
									mclsActivityIndicator.IsActiveSet( false );

									//
									// Включаем элемент
									//
									mclsNavigator.Enabled		= true;

									//
									// Применяем размер. если оптимизация по данным выполнилась раньше чем отработал другой код
									//
									if( mclsNavigatorRect.Width > 0		&&
										mclsNavigatorRect.Height > 0	)
									{
										// mclsNavigatorRect is filled by InternalResize. If it
										// already has a positive size, the navigator is sized now
										// and the layout updated; NavigatorResize then clears the
										// delayed flag.
										NavigatorResize( true );
									}
								} );
						} );
				}
				else
				{
					// Immediate path: only the data changes here. Size and position come from
					// InternalResize through NavigatorResize.
					mclsNavigator.DataRefresh( clsNavigatorSkinData );
				}
			}
			catch( Exception clsException )
			{
				CExceptionService.MethodExceptionLogWrite( this, clsException );
			}
		}

		/// <summary>
		/// Starts a purchase only when returning from the purchase page with a result whose
		/// Purchase flag is true. Any other return data, including null, is ignored.
		/// </summary>
		public override void AfterNavigatedTo(
			object iUserData )
		{
			// The purchase uses the chosen option's product ID and the promo code ID taken from
			// the result.
			try
			{
				//
				// Проверяем, что вернулись со страницы "Покупка"
				//
				SPurchasePageResult clsPurchasePageResult		= iUserData as SPurchasePageResult;
				if( clsPurchasePageResult != null   &&
					clsPurchasePageResult.Purchase  )
				{
					//
					// Запускаем покупку
					//
					CPurchaseLogic.Current.PurchaseExecute( clsPurchasePageResult.PurchaseOption.ProductID, clsPurchasePageResult.PromoCodeID );
				}
			}
			catch( Exception clsException )
			{
				CExceptionService.MethodExceptionLogWrite( this, clsException,
						new object[, ]
						{
							{
								"iUserData", iUserData
							}
						} );
			}
		}
		
		//
		// Данные от логики покупок изменились
		//
		private void PurchaseLogic_OnPurchasesChange(
			CPurchaseLogic iSender,
			PurchaseStatesEnum? iPurchaseState )
		{
			// Purchase changes can alter the buy control and the navigator's purchase items, so
			// data and layout are both redone. The layout is redone only when a size was recorded.
			try
			{
				//
				// Перерисовываем страницу
				//
				ControlsRefresh();
				if( mclsSize != null )
				{
					InternalResize( mclsSize.Value );
					LayoutUpdate();
				}
			}
			catch( Exception clsException )
			{
				CExceptionService.MethodExceptionLogWrite( this, clsException, new object[, ]
					{
						{
							"iSender", iSender
						},
						{
							"iPurchaseState", iPurchaseState
						}
					} );
			}
		}

		//
		// Отображение страницы приобретения уроков
		//
		private void PurchasePageShow()
		{
			// Settings are saved first, so the purchase page works with the latest user data.
			try
			{
				//
				// Сохраняем все данные
				//
				CSettingsLogic.Current.SettingsUpdate( mclsSettings.ApplicationData );

				//
				// Создаем параметры для вызова страницы с данными по покупке уроков
				//
				SPurchasePageSettings clsPurchasePageSettings		= CPolyglotCommonLogic.PurchasePageSettingsGet(
					mclsSettings.ApplicationData,
					mclsSettings.ContentShortID,
					mclsSettings.StoreProductList );

				//
				// Получаем менеджера скинов
				//
				clsPurchasePageSettings.SkinManagerSettings			= clsPurchasePageSettings.ProductsToPurchase.Count;
				// The purchase page's skin manager is chosen by the number of products on offer
				// and is requested only if the settings do not already carry one.
				if( clsPurchasePageSettings.SkinManager == null )
				{
					clsPurchasePageSettings.SkinManager		= mclsSkinManager.PurchasePageSkinGet(
						clsPurchasePageSettings.ProductsToPurchase.Count );
					if( clsPurchasePageSettings.SkinManager == null )
					{
						CExceptionService.SystemExceptionThrow( "Менеджер скинов не задан." );
					}
				}

				//
				// Открываем страницу из параметров
				//
				SDynamicReference clsPurchasePageDynamicRef		= new SDynamicReference(
					"PGPurchasePage1",
					"PGPurchasePage1.UCPurchasePage",
					clsPurchasePageSettings );
				// The purchase page is opened by assembly and type name with the prepared
				// settings. Its result comes back through AfterNavigatedTo.
				Callbacks.Navigate( clsPurchasePageDynamicRef, true );
			}
			catch( Exception clsException )
			{
				CExceptionService.MethodExceptionLogWrite( this, clsException );
			}
		}

		//
		// Нажата кнопка элемента навигации
		//
		private void Navigator_OnClick(
			SNavigatorSkinItemData2 iItem )
		{
			// Switch items store their new state in user data and set blnDataRefresh so the list
			// is rebuilt. Button items start a flow and leave the list as it is.
			try
			{
				//
				// Определяем какой элемент нажат
				//
				bool blnDataRefresh				= false;
				// Restoring purchases is left to the store service. Any resulting purchase change
				// reaches PurchaseLogic_OnPurchasesChange while the page is shown.
				if( iItem.ID == NavigatorItemTypesEnum.PurchasesRecover )
				{
					//
					// Восстанавливаем покупки
					//
					CApplicationService.Current.Store.PurchasesRecover();
				}
				else if( iItem.ID == NavigatorItemTypesEnum.ExtraButtonBuyPermanentContentUpdate )
				{
					//
					// Перейти на страницу покупки с проверкой доступности магазина
					//
					StoreCheckAndPurchasePageShow();
				}
				else if( iItem.ID == NavigatorItemTypesEnum.About )
				{
					//
					// Сохранить данные сессии
					//
					CSettingsLogic.Current.SessionDataSave( mclsSettings.ApplicationData );

					//
					// Формируем данные
					//
					String strBuildInfo		=
						DateTime.Now.ToString()								+ Environment.NewLine + Environment.NewLine +
						CConstManager.SettingsPage.INFOITEM_VERSION				+ Environment.NewLine +
						CApplication.Version.ShortVersionStringViewGet()		+ Environment.NewLine +
						CConstManager.SettingsPage.INFOITEM_CURRENTIP			+ Environment.NewLine +
						CNetworkStatusMonitor.PublicIP							+ Environment.NewLine +
						CConstManager.SettingsPage.INFOITEM_USERID				+ Environment.NewLine +
						mclsSettings.ApplicationData.CurrentUser.ID.ToString();
					// The about text lists the current time, then the version, current public IP
					// and user ID, each after its localized label, one value per line.
					CMessageBoxProvider.OneButtonMessageBoxShow(
						CConstManager.SettingsPage.MESSAGE_ABOUT_CAPTION,
						strBuildInfo,
						MessageBoxTypesEnum.Information,
						null );
				}
				else if( iItem.ID == NavigatorItemTypesEnum.AutoGoToNextTask )
				{
					//
					// Приводим данные
					//
					SNavigatorSkinItemSwitchData clsAutoGoToNextTaskData	=
						(SNavigatorSkinItemSwitchData) iItem.CustomSkinItemData;

					//
					// Запоминаем
					//
					mclsSettings.UserData.AutoGoToNextTask					= clsAutoGoToNextTaskData.SwitchState;
					
					//
					// Требуется перерисовка
					//
					blnDataRefresh		= true;
				}
				else if( iItem.ID == NavigatorItemTypesEnum.SayAnswerAndScroll )
				{
					//
					// Приводим данные
					//
					SNavigatorSkinItemSwitchData clsSayAnswerData		=
						(SNavigatorSkinItemSwitchData) iItem.CustomSkinItemData;
					// Turning speech on first initializes the engine. It then falls back to
					// DoNotSay if the engine is not ready or has no voice, and otherwise picks one
					// or two repetitions from the current user's SayAnswerTwice.
					if( clsSayAnswerData.SwitchState )
					{
						//
						// Работаем с синтезатором речи
						//
						CTextToSpeech.SettingsApply();
	
						//
						// Проверяем, что синтезатор речи запустился
						//
						if( !CTextToSpeech.IsReady )
						{
							// On Android the user is offered the engine install. Its Left button
							// opens the store page in OnMessageBoxClosed.
							if( CExceptionService.RuntimeType == RuntimeTypesEnum.Android )
							{
								// The info object's type is what OnMessageBoxClosed uses to
								// recognise this dialog.
								CMessageBoxProvider.TTSInstallMessageShow( new STTSInstallMessageBoxInfo() );
							}
							else if( CExceptionService.RuntimeType == RuntimeTypesEnum.IOS )
							{
								// iOS and other platforms only get an explanatory message, with no
								// follow-up action.
								CMessageBoxProvider.TextToSpeechNotWorkIOSMessageShow( null );
							}
							else
							{
								//
								// Отображаем сообщение
								//
								CMessageBoxProvider.TextToSpeechNotWorkMessageShow( null );
							}
							
							//
							// Выключаем заодно и повторное чтение
							//
							clsSayAnswerData.SwitchState		= false;
							// The switch is forced back off and speaking is disabled. The rebuild
							// at the end then shows it off and disables the repeat item.
							mclsSettings.UserData.SayAnswerMode		= SayAnswerModesEnum.DoNotSay;
						}
						else if( !CTextToSpeech.IsVoiceAvailable )
						{
							//
							// Выключаем переключатель чтения с выводом сообщения
							//
							clsSayAnswerData.SwitchState				= false;
							// The engine started but has no voice, so speaking is disabled with a
							// separate message.
							CMessageBoxProvider.TextToSpeechUnavailableMessageShow( null );
							mclsSettings.UserData.SayAnswerMode			= SayAnswerModesEnum.DoNotSay;
						}
						else if( mclsSettings.ApplicationData.CurrentUser.SayAnswerTwice )
						{
							//
							// Запоминаем
							//
							mclsSettings.UserData.SayAnswerMode			= SayAnswerModesEnum.OnlyCorrectTwoTimes;
						}
						else
						{
							//
							// Запоминаем
							//
							mclsSettings.UserData.SayAnswerMode			= SayAnswerModesEnum.OnlyCorrectOneTime;
						}
					}
					else
					{
						//
						// Запоминаем
						//
						mclsSettings.UserData.SayAnswerMode				= SayAnswerModesEnum.DoNotSay;
					}

					//
					// Требуется перерисовка
					//
					blnDataRefresh		= true;
				}
				else if( iItem.ID == NavigatorItemTypesEnum.SayAnswerTwice )
				{
					//
					// Приводим данные
					//
					SNavigatorSkinItemSwitchData clsSayAnswerAndScrollData		=
						(SNavigatorSkinItemSwitchData) iItem.CustomSkinItemData;
					// This item is enabled only while speech is on, so both branches keep a
					// speaking mode and only choose between one and two repetitions.
					if( clsSayAnswerAndScrollData.SwitchState )
					{
						//
						// Запоминаем
						//
						mclsSettings.UserData.SayAnswerMode				= SayAnswerModesEnum.OnlyCorrectTwoTimes;
						// The mode and the stored SayAnswerTwice flag are kept in step, so turning
						// speech off and on again restores the repeat choice.
						mclsSettings.UserData.SayAnswerTwice			= true;
					}
					else
					{
						//
						// Запоминаем
						//
						mclsSettings.UserData.SayAnswerMode				= SayAnswerModesEnum.OnlyCorrectOneTime;
						// One repetition; the flag is cleared to match.
						mclsSettings.UserData.SayAnswerTwice			= false;
					}

					//
					// Требуется перерисовка
					//
					blnDataRefresh		= true;
				}
				else if( iItem.ID == NavigatorItemTypesEnum.UseContraction )
				{
					//
					// Приводим данные
					//
					SNavigatorSkinItemSwitchData clsUseContractData	=
						( SNavigatorSkinItemSwitchData ) iItem.CustomSkinItemData;

					//
					// Запоминаем
					//
					mclsSettings.UserData.UseContraction			= clsUseContractData.SwitchState;
					
					//
					// Требуется перерисовка
					//
					blnDataRefresh									= true;
				}
				else if( iItem.ID == NavigatorItemTypesEnum.HapticFeedback )
				{
					//
					// Приводим данные
					//
					SNavigatorSkinItemSwitchData clsHapticFeedbackData	=
						( SNavigatorSkinItemSwitchData ) iItem.CustomSkinItemData;

					//
					// Запоминаем
					//
					mclsSettings.UserData.HapticFeedback				= clsHapticFeedbackData.SwitchState;
					// Also applied to the running application, so the change takes effect at once
					// and not only after saving.
					CApplication.HapticFeedback							= mclsSettings.UserData.HapticFeedback;
					
					//
					// Требуется перерисовка
					//
					blnDataRefresh										= true;
				}
				else if( iItem.ID == NavigatorItemTypesEnum.WithServerSync )
				{
					//
					// Включаем индикатор активности
					//
					mclsActivityIndicator.IsActiveSet( true );
						  
					//
					// Запускаем синхронизацию на потоке
					//
					CThreadingManager.WorkThreadCodeExecute(  this, () =>
						{
							//
							// Синхронизируем с сервером
							//
							WithServerSyncWorkThreadFunction();
						} );
				}
				else if( iItem.ID == NavigatorItemTypesEnum.LinkUserToEn16 )
				{
					//
					// Информируем пользователя об опасностях
					//
					CMessageBoxProvider.LinkUserToEn16MessageBoxShow();
				}
				
				//
				// Перерисовываем элементы навигации
				//
				if( blnDataRefresh )
				{
					// Rebuilding after a switch change keeps dependent items consistent. Example:
					// turning speech off disables the SayAnswerTwice item.
					NavigatorRefresh();
				}
			}
			catch( Exception clsException )
			{
				// Errors are logged with the clicked item; a failure in one branch skips the
				// rebuild.
				CExceptionService.MethodExceptionLogWrite( this, clsException, new object[, ]
					{
						{
							"iItem", iItem
						}
					} );
			}
		}
		
		//
		// Переходит к привязке пользователя к сайту Английский за 16 уроков
		//
		private void LinkUserToEn16()
		{
			// Opens the authentication page in linking mode. It is reached only after the user
			// confirms the LinkUserToEn16 message box.
			try
			{
				//
				// Получаем настройки 
				//
				SAuthenticationPageSettings clsAuthenticationPageSettings		=
					AuthentcationPageSettingsGet();
				
				//
				// Открываем страницу аутентификации
				//
				SDynamicReference clsAuthenticationPageDynamicRef		= new SDynamicReference(
					"PGAuthenticationPage1",
					"PGAuthenticationPage1.UCAuthenticationPage",
					clsAuthenticationPageSettings );

				// If the settings helper failed it returns null, and that null is passed to the
				// page reference as is.
				Callbacks.Navigate( clsAuthenticationPageDynamicRef, true );
			}
			catch( Exception clsException )
			{
				CExceptionService.MethodExceptionLogWrite( this, clsException );
			}
		}
		
		//
		// Возвращает настройки страницы авторизации
		//
		private SAuthenticationPageSettings AuthentcationPageSettingsGet()
		{
			//
			// Объявляем переменные
			//
			SAuthenticationPageSettings clsResult		= null;
			// Returns null if building the settings throws; the exception is logged here.
			try
			{
				//
				// Создаем экземпляр результата
				//
				clsResult									= new SAuthenticationPageSettings();
				clsResult.ApplicationData										= mclsSettings.ApplicationData;
				// The working mode tells the authentication page to link the current application
				// data's user.
				clsResult.WorkingMode											= AuthenticationPageWorkingModesEnum.LinkUserToEn16;
			}
			catch( Exception clsException )
			{
				CExceptionService.MethodExceptionLogWrite( this, clsException );
			}

			//
			// Возвращаем результат
			//
			return clsResult;
		}
		
		//
		// Перейти на страницу покупки с проверкой доступности магазина
		//
		private void StoreCheckAndPurchasePageShow()
		{
			// Used by both the buy control and the navigator purchase button.
			try
			{
				//
				// Проверяем готов ли магазин платежей
				//
				SApplicationLicenseInfo clsApplicationLicenseInfo	= CApplicationService.Current.Store.LicenseInfoGet();
				// The store counts as ready only when its information has been received and it
				// lists at least one product. Otherwise a new product fetch is started and the
				// user is told the pay service is unavailable.
				if( CPurchaseLogic.Current.IsStoreInformationReceivedGet( clsApplicationLicenseInfo )		&&
					clsApplicationLicenseInfo.Products.Count > 0 )
				{
					//
					// Показываем страницу из параметров
					//
					PurchasePageShow();
				}
				else
				{
					//
					// Пользователю сообщением выводим предложение перезагрузить приложение
					//
					CPurchaseLogic.Current.StoreProductsInfoRetry();
					// The retry runs before the message, so the product information may be there
					// by the next attempt.
					CMessageBoxProvider.PayServiceUnavailableMessageShow( null );
				}
			}
			catch( Exception clsException )
			{
				CExceptionService.MethodExceptionLogWrite( this, clsException );
			}
		}

		//
		// Нажата кнопка на панели инструментов
		//
		private void Toolbar_OnButtonClick(
			PageCaptionToolbarButtonTypesEnum iButton )
		{
			// Only NavBack is handled. Settings are saved before going back, so changes made on
			// this page are kept.
			try
			{
				//
				// Определяем какая кнопка нажата
				//
				if( iButton ==  PageCaptionToolbarButtonTypesEnum.NavBack )
				{
					//
					// Сохраняем все данные
					//
					CSettingsLogic.Current.SettingsUpdate( mclsSettings.ApplicationData );

					//
					// Вызываем возврат назад
					//
					Callbacks.Back( null );
				}
			}
			catch( Exception clsException )
			{
				CExceptionService.MethodExceptionLogWrite( this, clsException,
						new object[, ]
						{
							{
								"iButton", iButton
							}
						} );
			}
		}
		
		//
		// Нажата кнопка покупки
		//
		private void BuyControl_OnBuy()
		{
			// Same path as the navigator's permanent update button: check the store, then open the
			// purchase page.
			try
			{
				//
				// Перейти на страницу покупки с проверкой доступности магазина
				//
				StoreCheckAndPurchasePageShow();
			}
			catch( Exception clsException )
			{
				CExceptionService.MethodExceptionLogWrite( this, clsException );
			}
		}

		//
		// Возвращает минимальную вычисленную высоту элемента для заданной ширины используя специальные алгоритмы компоновки
		//
		private double InternalMinHeightGet(
			double iWidth,
			SOffsets iOffsets )
		{
			//
			// Объявляем переменные
			//
			double dblResult			= 0;
			// The height is a vertical stack: the taller of caption and toolbar, which overlap at
			// the top, plus review, navigator and visible buy control, each with its offsets. The
			// stack is never less than the background's own minimum. Example: caption 60, toolbar
			// 50, review 40, navigator 300, buy 80 give 60+40+300+80 = 480.
			try
			{
				//
				// Бэкграунд
				//
				double dblBackgroundHeight		= mclsBackground.MinHeightGet( iWidth );

				// Элемент заголовка страницы
				//
				double dblPageCaptionHeight		= CControlSizeLogic.ControlMinHeightGet(
					mclsPageCaption.MinHeightGet( iWidth ),
					iOffsets.PageCaptionOffsets );

				//
				// Левая панель инструментов
				//
				double dblLeftToolbarHeight		= CControlSizeLogic.ControlMinHeightGet(
					mclsLeftToolbar.MinHeightGet( iWidth ),
					iOffsets.LeftToolbarOffsets );

				//
				// Навигация
				//
				double dblNavigatorHeight		= CControlSizeLogic.ControlMinHeightGet(
					mclsNavigator.MinHeightGet( iWidth ),
					iOffsets.NavigatorOffsets );

				//
				// Отзыв
				//
				double dblReviewHeight			= CControlSizeLogic.ControlMinHeightGet(
					mclsReview.MinHeightGet( iWidth ),
					iOffsets.ReviewOffsets );
				
				//
				// Панель покупки
				//
				double dblBuyControlHeight		= 0;
				// A hidden or absent buy control adds no height.
				if( mclsBuyControl != null  &&
					mclsBuyControl.Visible  )
				{
					dblBuyControlHeight			= CControlSizeLogic.ControlMinHeightGet(
						mclsBuyControl.MinHeightGet( iWidth ),
						iOffsets.BuyControlOffsets );
				}

				//
				// Рассчитываем
				//
				dblResult							= Math.Max( dblPageCaptionHeight, dblLeftToolbarHeight ) +
					dblReviewHeight + dblNavigatorHeight + dblBuyControlHeight;
				// Example: a stack of 480 with a background minimum of 600 gives 600.
				dblResult							= Math.Max( dblResult, dblBackgroundHeight );
			}
			catch( Exception clsException )
			{
				CExceptionService.MethodExceptionLogWrite( this, clsException,
						new object[, ]
						{
							{
								"iWidth", iWidth
							},
							{
								"iOffsets", iOffsets
							}
						} );
			}

			//
			// Возвращаем результат
			//
			return dblResult;
		}

		//
		// Возвращает минимальную вычисленную ширину элемента используя специальные алгоритмы компоновки
		//
		private double InternalMinWidthGet(
			SOffsets iOffsets )
		{
			//
			// Объявляем переменные
			//
			double dblResult		= 0;
			// The minimum width is the largest single child minimum, including the background,
			// since the children share one column rather than sitting side by side.
			try
			{
				//
				// Бэкграунд
				//
				double dblBackgroundWidth		= mclsBackground.MinWidthGet();

				//
				// Элемент заголовка страницы
				//
				double dblPageCaptionWidth		= CControlSizeLogic.ControlMinWidthGet(
					mclsPageCaption.MinWidthGet(), iOffsets.PageCaptionOffsets );

				//
				// Левая панель инструментов
				//
				double dblLeftToolbarWidth		= CControlSizeLogic.ControlMinWidthGet(
					mclsLeftToolbar.MinWidthGet(), iOffsets.LeftToolbarOffsets );

				//
				// Отзыв
				//
				double dblReviewWidth			= CControlSizeLogic.ControlMinWidthGet(
					mclsReview.MinWidthGet(), iOffsets.ReviewOffsets );

				//
				// Навигация
				//
				double dblNavigatorWidth		= CControlSizeLogic.ControlMinWidthGet(
					mclsNavigator.MinWidthGet(), iOffsets.NavigatorOffsets );

				//
				// Панель покупки
				//
				double dblBuyControlWidth		= 0;
				if( mclsBuyControl != null  &&
					mclsBuyControl.Visible  )
				{
					dblBuyControlWidth			= CControlSizeLogic.ControlMinWidthGet(
						mclsBuyControl.MinWidthGet(), iOffsets.BuyControlOffsets );
				}

				//
				// Рассчитываем
				//
				dblResult			= Math.Max( dblResult, dblBackgroundWidth );
				// Each Math.Max keeps the widest so far. Example: widths 320, 280 and 400 give
				// 400.
				dblResult			= Math.Max( dblResult, dblPageCaptionWidth );
				dblResult			= Math.Max( dblResult, dblLeftToolbarWidth );
				dblResult			= Math.Max( dblResult, dblReviewWidth );
				dblResult			= Math.Max( dblResult, dblNavigatorWidth );
				// A hidden buy control contributes 0, which never raises the result.
				dblResult			= Math.Max( dblResult, dblBuyControlWidth );
			}
			catch( Exception clsException )
			{
				CExceptionService.MethodExceptionLogWrite( this, clsException,
						new object[, ]
						{
							{
								"iOffsets", iOffsets
							}
						} );
			}

			//
			// Возвращаем результат
			//
			return dblResult;
		}

		//
		// Внутренняя функция Resize
		//
		private void InternalResize(
			SSize iSize )
		{
			// Lays children out from top to bottom. The page is at least its computed minimum
			// size; the background fills it, and caption and toolbar span the full width at the
			// top. Buy control, review and navigator follow in a column centred horizontally and
			// vertically, limited by the skin's maximum content width and height.
			try
			{
				//
				// Рассчитываем позиции элементов и положение
				//
				double dblTop						= 0;
				// dblBottom stays at the actual height for the whole method, so each child is
				// offered the space from the current top to the page bottom.
				double dblBottom					= 0;
				// dblLeft becomes the horizontal offset of the centred content column.
				double dblLeft						= 0;
				// Stays 0: caption and toolbar are positioned from the page's left edge.
				double dblActualLeft				= 0;
				SOffsets clsOffsets					= mclsSkinManager.OffsetsGet();

				//
				// Преобразовываем размеры
				//
				double dblMinWidth					= InternalMinWidthGet( clsOffsets );
				double dblMinHeight					= InternalMinHeightGet( iSize.Width, clsOffsets );
				// When the offered size is below the minimum, the children are laid out for the
				// larger size. Example: width 300 with a minimum of 400 gives 400.
				double dblActualWidth				= Math.Max( iSize.Width, dblMinWidth );
				double dblActualHeight				= Math.Max( iSize.Height, dblMinHeight );
				
				//
				// Фоновый элемент
				//
				dblBottom							= dblActualHeight;
				// The background receives the whole actual area, from (0,0).
				SRect clsBackgroundPositionOptimize	=
					CControlSizeLogic.ControlPositionGet(
						0,
						0,
						dblActualWidth,
						dblBottom - dblTop,
						clsOffsets.BackgroundOffsets,
						mclsBackground );
				mclsBackground.SizeAndPositionSet( clsBackgroundPositionOptimize );
				mclsBackground.Resize(
					clsBackgroundPositionOptimize.Width,
					clsBackgroundPositionOptimize.Height );

				//
				// Получаем максимальную ширину отображаемого контента
				//
				double dblMaxContentWidth			= Math.Min( dblActualWidth, clsOffsets.MaxContentWidth.GetValueOrDefault( dblActualWidth ) );

				//
				// Центрируем контент
				//
				dblLeft = Math.Floor( ( dblActualWidth - dblMaxContentWidth ) / 2 );

				//
				// Элемент заголовка страницы
				//
				SRect clsPageCaptionPositionOptimize		= default( SRect );
				// Caption and toolbar use left 0 and the full actual width, not the centred
				// column. Example of the column: actual width 1000, MaxContentWidth 600, so
				// dblLeft = Floor((1000-600)/2) = 200. With no maximum set, the column is the full
				// width and dblLeft is 0.
				clsPageCaptionPositionOptimize				=
					CControlSizeLogic.ControlPositionGet(
						dblActualLeft,
						dblTop,
						dblActualWidth,
						dblBottom - dblTop,
						clsOffsets.PageCaptionOffsets,
						mclsPageCaption );
				mclsPageCaption.SizeAndPositionSet( clsPageCaptionPositionOptimize );
				mclsPageCaption.Resize(
					clsPageCaptionPositionOptimize.Width,
					clsPageCaptionPositionOptimize.Height );
				
				//
				// Левая панель инструментов
				//
				SRect clsLeftToolbarPositionOptimize		=
					CControlSizeLogic.ControlPositionGet(
						dblActualLeft,
						dblTop,
						dblActualWidth,
						dblBottom - dblTop,
						clsOffsets.LeftToolbarOffsets,
						mclsLeftToolbar );
				// Toolbar gets the same area as the caption; its offsets decide where it sits
				// within it.
				mclsLeftToolbar.SizeAndPositionSet( clsLeftToolbarPositionOptimize );
				mclsLeftToolbar.Resize(
					clsLeftToolbarPositionOptimize.Width,
					clsLeftToolbarPositionOptimize.Height );

				//
				// Рассчитываем позицию нижнего предельного элементов
				//
				dblTop				= Math.Max(
					clsPageCaptionPositionOptimize.Bottom,
					clsLeftToolbarPositionOptimize.Bottom );
				// Content begins below whichever of caption or toolbar ends lower. Its height is
				// limited by MaxContentHeight when set.
				double dblMaxContentHeight			=
					Math.Min( dblActualHeight - dblTop, clsOffsets.MaxContentHeight.GetValueOrDefault( dblActualHeight - dblTop ) );
				// Example: height 800, top 100, max 500 moves the top to 100 +
				// Floor((800-100-500)/2) = 200. Without a maximum the offset is 0.
				dblTop				+= Math.Floor( ( dblActualHeight - dblTop - dblMaxContentHeight ) / 2 );

				//
				// Панель покупки
				//
				if( mclsBuyControl != null  &&
					mclsBuyControl.Visible  )
				{
					//
					// Определяем оформление
					//
					SRect clsBuyControlPositionOptimize		=
						CControlSizeLogic.ControlPositionGet(
							dblLeft,
							dblTop,
							dblMaxContentWidth,
							dblBottom - dblTop,
							clsOffsets.BuyControlOffsets,
							mclsBuyControl );
					// When visible, the buy control is placed first in the column and the review
					// goes below it.
					mclsBuyControl.SizeAndPositionSet( clsBuyControlPositionOptimize );
					mclsBuyControl.Resize(
						clsBuyControlPositionOptimize.Width,
						clsBuyControlPositionOptimize.Height );
					// The purchase button on the skin manager is shown or hidden together with the
					// buy control.
					dblTop							= clsBuyControlPositionOptimize.Bottom;

					//
					// Показываем кнопку покупки
					//
					mclsSkinManager.PurchaseButtonVisibilitySet( true );
				}
				else
				{
					//
					// Скрываем кнопку покупки
					//
					mclsSkinManager.PurchaseButtonVisibilitySet( false );
				}

				//
				// Отзыв
				//
				SRect clsReviewPositionOptimize							=
					CControlSizeLogic.ControlPositionGet(
						dblLeft,
						dblTop,
						dblMaxContentWidth,
						dblBottom - dblTop,
						clsOffsets.ReviewOffsets,
						mclsReview );
				// The review goes directly below the buy control, or below the header when there
				// is none.
				mclsReview.SizeAndPositionSet( clsReviewPositionOptimize );
				mclsReview.Resize(
					clsReviewPositionOptimize.Width,
					clsReviewPositionOptimize.Height );
				// The navigator takes the remaining space from here down to dblBottom.
				dblTop									= clsReviewPositionOptimize.Bottom;

				//
				// Навигация
				//
				mclsNavigatorRect								=
					CControlSizeLogic.ControlPositionGet(
						dblLeft,
						dblTop,
						dblMaxContentWidth,
						dblBottom - dblTop,
						clsOffsets.NavigatorOffsets,
						mclsNavigator );
				// Only the rectangle is stored and widened by the scrollbar width; it is applied
				// in NavigatorResize, which may run later on the delayed path.
				mclsNavigatorRect.Width							+= clsOffsets.ScrollbarWidth;
				
				//
				// Индикатор активности
				//
				SRect clsActivityIndicatorPositionOptimize		= new SRect(
					0, 0,
					iSize.Width, iSize.Height );
				// The indicator covers the requested size, not the possibly larger actual size
				// used for the other children.
				mclsActivityIndicator.SizeAndPositionSet( clsActivityIndicatorPositionOptimize );
				mclsActivityIndicator.Resize(
					clsActivityIndicatorPositionOptimize.Width,
					clsActivityIndicatorPositionOptimize.Height );
				
				//
				// Проводим резайз навигации
				//
				if( !mblnDelayedNavigatorResize )
				{
					// On the delayed path the stored rectangle is applied later, by the scheduled
					// refresh in NavigatorRefresh.
					NavigatorResize( false );
				}
			}
			catch( Exception clsException )
			{
				CExceptionService.MethodExceptionLogWrite( this, clsException,
						new object[, ]
						{
							{
								"iSize", iSize
							}
						} );
			}
		}
		
		//
		// Внутренняя функция расчета позиции навигации
		//
		private void NavigatorResize(
			bool iLayoutUpdate )
		{
			// Applies mclsNavigatorRect computed by InternalResize, so it must run after that
			// method. It also syncs the purchase button with the buy control and clears the
			// delayed-resize flag.
			try
			{
				//
				// Изменяем кнопку активации контрола покупки
				//
				if( mclsBuyControl != null  &&
					mclsBuyControl.Visible  )
				{
					//
					// Показываем кнопку покупки
					//
					mclsSkinManager.PurchaseButtonVisibilitySet( true );
				}
				else
				{
					//
					// Скрываем кнопку покупки
					//
					mclsSkinManager.PurchaseButtonVisibilitySet( false );
				}

				//
				// Оптимизируем позицию
				//
				mclsNavigator.SizeAndPositionSet( mclsNavigatorRect );
				
				//
				// Резайзим элемент
				//
				mclsNavigator.Resize(
					mclsNavigatorRect.Width,
					mclsNavigatorRect.Height );
				
				//
				// Проводим перерисовку
				//
				if( iLayoutUpdate )
				{
					// LayoutUpdate is requested only by the delayed path. InternalResize passes
					// false and leaves any layout update to its caller.
					LayoutUpdate();
				}

				//
				// Отложенный резайз выполнен
				//
				mblnDelayedNavigatorResize		= false;
			}
			catch( Exception clsException )
			{
				CExceptionService.MethodExceptionLogWrite( this, clsException,
						new object[, ]
						{
							{
								"iLayoutUpdate", iLayoutUpdate
							}
						} );
			}
		}

		//
		// Выбор размера элемена
		//
		public override void Resize(
			double iWidth,
			double iHeight )
		{
			// Lays the page out again only when the size differs from the last one. Example: two
			// calls with 800×600 run InternalResize once; a call with 800×601 runs it again.
			try
			{
				//
				// Проверяем, что изменили размер
				//
				SSize clsSize						= new SSize( iWidth, iHeight );
				// mclsSize is a nullable SSize, so the comparison with a value is lifted; the
				// explicit null test only makes the first-call case clear.
				if( mclsSize == null  ||  mclsSize != clsSize )
				{
					//
					// Пересчитываем размеры
					//
					InternalResize( clsSize );
					
					//
					// Сохраняем последний размер, в котором отобразились
					//
					mclsSize						= clsSize;
				}
			}
			catch( Exception clsException )
			{
				CExceptionService.MethodExceptionLogWrite( this, clsException,
						new object[, ]
						{
							{
								"iWidth", iWidth
							},
							{
								"iHeight", iHeight
							}
						} );
			}
		}

		//
		// Ошибка в подчиненном компоненте
		//
		private void Handler_OnErrorOccurred(
			IExceptionHandle iSender,
			CException iException )
		{
			// Errors raised by any child skin or by the skin manager are passed on as this page's
			// own errors.
			try
			{
				//
				// Передаем ошибку дальше
				//
				CExceptionService.OnErrorOccurredNotIsolationHandle( this, iException );
			}
			catch( Exception clsException )
			{
				CExceptionService.MethodExceptionLogWrite( this, clsException,
						new object[, ]
						{
							{
								"iSender", iSender
							},
							{
								"iException", iException
							}
						} );
			}
		}
		
		//
		// Методы интерфейса IChildObjectsDisposeMethod
		//
		void IChildObjectsDisposeMethod.ChildObjectsDispose()
		{
			// Disposes the children first and the skin manager last, since several children were
			// obtained from it. Each field is set to null, so the null-guarded creation in
			// SettingsApply would build new children.
			try
			{
				//
				// Дочерние объекты
				//
				CExceptionService.ObjectDispose( mclsActivityIndicator, true );
				mclsActivityIndicator					= null;
				CExceptionService.ObjectDispose( mclsBackground, true );
				mclsBackground							= null;
				CExceptionService.ObjectDispose( mclsPageCaption, true );
				mclsPageCaption							= null;
				CExceptionService.ObjectDispose( mclsLeftToolbar, true );
				mclsLeftToolbar							= null;
				CExceptionService.ObjectDispose( mclsReview, true );
				mclsReview								= null;
				CExceptionService.ObjectDispose( mclsNavigator, true );
				mclsNavigator							= null;
				CExceptionService.ObjectDispose( mclsBuyControl, true );
				mclsBuyControl							= null;
				CExceptionService.ObjectDispose( mclsSkinManager, true );
				mclsSkinManager							= null;
			}
			catch( Exception clsException )
			{
				//
				// Перехватываем ошибку метода
				//
				CExceptionService.MethodExceptionLogWrite( this, clsException );
			}
		}
	}
}
