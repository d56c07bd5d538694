/*
 * Builds and fills the content area of a purchase screen. It holds a caption banner with star
 * icons, price labels inside a border, a discount-code field with its check button, a product
 * description, a purchase button, and a promotion flag, percentage label and countdown.
 * SettingsApply creates the child controls once, guarded by mblnControlsCreated, then on every
 * call refreshes texts, colours and promotion visibility from the given settings. Button taps,
 * input completion and the countdown's end become the base class's purchase, discount-check and
 * promotion-ended notifications, and child errors go through Handler_OnErrorOccurred. Every method
 * wraps its body in CExceptionService.BeforeBodyProcess and AfterBodyProcess and passes any caught
 * exception on without rethrowing it here.
 */
using GalroRio;
using AIPortableService2;
using SolneDex;
using PGLocalizationConstManager1;
using GarviViaCommonLogic1;
using PGPortableUISettingsProvider2;
using PGPurchasePage1;
using PGPurchasePageDecl1;
using System;
using Xamarin.Forms;
using XAButton1;
using XAInput1;
using XALabel1;
using XARoundedRect1;
using XASvgView1;

namespace PGXamarinPurchasePageSkin4
{   //!-Complete
	/// <summary>
	/// Skin окна оплаты.
	/// </summary>
	public partial class UCContentSkin : PGPurchasePage1.AContentSkin, IChildObjectsDisposeMethod
	{   //!-Complete
		/// <summary>
		/// Контролы созданы.
		/// </summary>
		private bool mblnControlsCreated;

		/// <summary>
		/// Размер области содержимого.
		/// </summary>
		private SSize mclsSize;

		/// <summary>
		/// Фон баннера.
		/// </summary>
		private UCRoundedRect mclsCaptionBackground;

		/// <summary>
		/// Звездочки слева.
		/// </summary>
		private UCSvgView mclsStarsLeft;

		/// <summary>
		/// Звездочки справа.
		/// </summary>
		private UCSvgView mclsStarsRight;

		/// <summary>
		/// Название.
		/// </summary>
		private UCLabel mclsCaption;

		/// <summary>
		/// Рамка цены.
		/// </summary>
		private UCRoundedRect mclsPriceBorder;

		/// <summary>
		/// Цена.
		/// </summary>
		private UCLabel mclsPrice;

		/// <summary>
		/// Цена без скидки.
		/// </summary>
		private UCLabel mclsNoDiscountPrice;

		/// <summary>
		/// Зачеркивание цены.
		/// </summary>
		private UCRoundedRect mclsStrikethrough;

		/// <summary>
		/// Ввод кода скидки.
		/// </summary>
		private UCInput mclsDiscountCodeInput;

		/// <summary>
		/// Кнопка покупки.
		/// </summary>
		private UCButton mclsPurchaseButton;

		/// <summary>
		/// Кнопка проверки кода скидки.
		/// </summary>
		private UCButton mclsDiscountCheckButton;

		/// <summary>
		/// Описание приложения.
		/// </summary>
		private UCLabel mclsProductDescription;

        /// <summary>
        /// Флажок акции.
        /// </summary>
        private UCSvgView mclsPromoActionFlag;

        /// <summary>
        /// Таймер.
        /// </summary>
        private UCCounter mclsCounter;

        /// <summary>
        /// Скидка по акции.
        /// </summary>
        private UCLabel mclsPromoActionDiscount;

        /// <summary>
        /// Настройки.
        /// </summary>
        private SContentSkinSettings mclsSettings;

        /// <summary>
        /// Вариант покупки.
        /// </summary>
        private SPurchaseOption mclsPurchaseOption;

		/// <summary>
		/// Задает настройки.
		/// </summary>
		/// <param name="iSettings">Настройки.</param>
		public override void SettingsApply(SContentSkinSettings iSettings)
		{   //!-Complete
			// The skin itself is the exception-handling parent given to CExceptionService on entry
			// to and exit from the method; the same prologue of parent, parameter table, type,
			// signature text and error slots repeats in every method of this class.
			IExceptionHandle lclsParent = (IExceptionHandle)this;

			// Name and value pairs handed to AfterBodyProcess, so a reported failure carries the
			// settings this call received.
			object[,] larrMethodParameters = new object[,]
			{
				{"iSettings", iSettings}
			};

			// The type and the signature string identify this method to BeforeBodyProcess for
			// error reporting; lclsNestedError is passed by reference and may be set there, while
			// lclsError stays null in this method.
			Type lclsME = typeof(UCContentSkin);
			string lstrMethodName = "SettingsApply(PGPurchasePage1.SContentSkinSettings)";
			Exception lclsException = null;
			CException lclsError = null;
			CException lclsNestedError = null;

			// Everything from the entry check to the last colour assignment runs inside this try.
			// Any exception, including the one raised for missing purchase options, is caught
			// below and handed to AfterBodyProcess instead of leaving the method.
			try
			{   //!-Complete
				//!Если обработа метода некорректна.
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SETTINGS_APPLY, lclsParent, lclsME, lstrMethodName, ref lclsNestedError);
				
				//!Сохраняет настройки.
				mclsSettings = iSettings;

				//!Если нет параметров покупки.
				if (iSettings.ProductsToPurchase == null || iSettings.ProductsToPurchase.Count == 0)
				{   //!-Complete
					//!Вызывает исключение.
					CExceptionService.SystemExceptionThrow("Не указаны данные варианта покупки.");
				}

				// Only the first purchase option is used, and further entries in
				// ProductsToPurchase are ignored. The check above raises an exception for a null
				// or empty list. The option's Title and Description win over the license entry's
				// PurchaseTitle and PurchaseDescription, which in turn win over the FULL_VERSION
				// constants. For example, a whitespace-only Title and a set PurchaseTitle show
				// PurchaseTitle. The license entry is looked up by this option's ProductID.
				mclsPurchaseOption = iSettings.ProductsToPurchase[0];

				//!Получает цвета.
				SPurchasePageColors lstruColors = CColorProvider.PurchasePageColorsGet4();

				//!Получает размеры.
				SPurchasePageSizes2 lstruSizes = CSizeProvider.PurchasePageSkinSizesGet4();

				//!Если контролы не созданны.
				if (! mblnControlsCreated)
				{   //!-Complete
					//!Создает основные контролы.

					//!Создает фон заголовка.
					SRoundedRectSettings lstruBannerSettings = new SRoundedRectSettings();
					// Created with default settings; the caption background's fill colour is
					// applied later on every call, so a changed banner colour takes effect without
					// recreating the control.
					mclsCaptionBackground = new UCRoundedRect();
					// Each child's OnErrorOccurred is routed to Handler_OnErrorOccurred, so
					// failures inside children surface through this skin.
					mclsCaptionBackground.OnErrorOccurred += this.Handler_OnErrorOccurred;					
					mclsCaptionBackground.SettingsApply(lstruBannerSettings);
					this.ChildAppend(mclsCaptionBackground);

					//!Создает заголовок.
					mclsCaption = (UCLabel)CUserInterface.TextBlockCreate();
					mclsCaption.OnErrorOccurred += this.Handler_OnErrorOccurred;
					// Caption text is centred here once; its colours are applied on every call
					// further down.
					mclsCaption.HorizontalTextAlignment = TextAlignment.Center;					
					this.ChildAppend(mclsCaption);

					//!Создает левые звездочки. 
					SSvgViewSettings lstruStarsRatingLeftSettings = new SSvgViewSettings();
					// The icon resource name comes from CGraphicProvider by icon type, with
					// separate entries for the left and right stars; settings are applied after
					// the view has been appended.
					lstruStarsRatingLeftSettings.Name = CGraphicProvider.SvgSettingsGet(IconTypesEnum.BUY_PAGE_STARS_RATING_LEFT).ResourceName;
					mclsStarsLeft = new UCSvgView();
					mclsStarsLeft.OnErrorOccurred += this.Handler_OnErrorOccurred;					  
					this.ChildAppend(mclsStarsLeft);
					mclsStarsLeft.SettingsApply(lstruStarsRatingLeftSettings);

					//!Создает правые звездочки. 
					SSvgViewSettings lstruStarsRatingRightSettings = new SSvgViewSettings();
					lstruStarsRatingRightSettings.Name = CGraphicProvider.SvgSettingsGet(IconTypesEnum.BUY_PAGE_STARS_RATING_RIGHT).ResourceName;
					mclsStarsRight = new UCSvgView();
					mclsStarsRight.OnErrorOccurred += this.Handler_OnErrorOccurred;					  
					this.ChildAppend(mclsStarsRight);
					mclsStarsRight.SettingsApply(lstruStarsRatingRightSettings);

					//!Рамка цены.
					SRoundedRectSettings lstruPriceBorderSettings = new SRoundedRectSettings();
					// Border colour and width come from the colour and size providers only at
					// creation; later SettingsApply calls do not touch this control again.
					lstruPriceBorderSettings.BorderColor = Color.FromUint(lstruColors.PriceColors.Border.Value);
					lstruPriceBorderSettings.BorderWidth = lstruSizes.BorderHeight;
					mclsPriceBorder = new UCRoundedRect();
					mclsPriceBorder.OnErrorOccurred += this.Handler_OnErrorOccurred;
					mclsPriceBorder.SettingsApply(lstruPriceBorderSettings);
					this.ChildAppend(mclsPriceBorder);

					//!Создает цену.
					mclsPrice = (UCLabel)CUserInterface.TextBlockCreate();
					mclsPrice.OnErrorOccurred += this.Handler_OnErrorOccurred;
					mclsPrice.HorizontalTextAlignment = TextAlignment.Center;
					this.ChildAppend(mclsPrice);
					
					//!Создает цену без скидки.
					mclsNoDiscountPrice = (UCLabel)CUserInterface.TextBlockCreate();
                    mclsNoDiscountPrice.OnErrorOccurred += this.Handler_OnErrorOccurred;
                    mclsNoDiscountPrice.HorizontalTextAlignment = TextAlignment.Center;
					this.ChildAppend(mclsNoDiscountPrice);
										
					//!Создает зачеркивание.
					SRoundedRectSettings lstruStrikethroughSettings = new SRoundedRectSettings();
					// The strikethrough is filled with the foreground colour of the undiscounted
					// price, so the line matches that label's text; like the price border, it is
					// configured only at creation.
					lstruStrikethroughSettings.FillColor = Color.FromUint(lstruColors.NoDiscountPriceColors.Foreground.Value);
					lstruStrikethroughSettings.BorderWidth = lstruSizes.StrikethroughWidth;
					mclsStrikethrough = new UCRoundedRect();
					mclsStrikethrough.OnErrorOccurred += this.Handler_OnErrorOccurred;
					mclsStrikethrough.SettingsApply(lstruStrikethroughSettings);
					this.ChildAppend(mclsStrikethrough);

					//!Получает шрифты.
					SPurchasePageFonts lstruFonts = CFontProvider.PurchasePageFontsGet4();

					//!Создает ввод кода скидки.
					SInputSettings lstruDiscountCodeInputSettings = new SInputSettings();
					// Plain-text entry: no suggestions, no password masking, default keyboard,
					// centred both ways. Placeholder, colours, placeholder colour, border width
					// and fonts are read from the providers once, at creation.
					lstruDiscountCodeInputSettings.AutoSuggestion = false;					
					lstruDiscountCodeInputSettings.IsPassword = false;
					lstruDiscountCodeInputSettings.Keyboard = Keyboard.Default;
					lstruDiscountCodeInputSettings.HorizontalTextAlignment = TextAlignment.Center;
					lstruDiscountCodeInputSettings.VerticalTextAlignment = TextAlignment.Center;
					lstruDiscountCodeInputSettings.Placeholder = CConstManager.PurchasePageConst.INPUT_DISCOUNT_CODE_PLACEHOLDER_2;
					lstruDiscountCodeInputSettings.ColorSettings = lstruColors.InputColors;
					lstruDiscountCodeInputSettings.PlaceholderForegroundColor = lstruColors.InputPlaceholderColor;
					lstruDiscountCodeInputSettings.BorderWidth = lstruSizes.BorderHeight;
					lstruDiscountCodeInputSettings.FontSettings = lstruFonts.InputFonts;
					mclsDiscountCodeInput = new UCInput();
					mclsDiscountCodeInput.OnErrorOccurred += this.Handler_OnErrorOccurred;
					this.ChildAppend(mclsDiscountCodeInput);
					mclsDiscountCodeInput.SettingsApply(lstruDiscountCodeInputSettings);
					// Subscribed after SettingsApply. Finishing input calls
					// DiscountCodeInput_OnCompleted, which clears focus and runs the same check as
					// the button.
					mclsDiscountCodeInput.OnCompleted += this.DiscountCodeInput_OnCompleted;

					//!Создает кнопку проверки кода скидки.
					SButtonSkinSettings lstruDiscountButtonSkinSettings = new SButtonSkinSettings();
					lstruDiscountButtonSkinSettings.Caption = CConstManager.PurchasePageConst.BUTTON_DISCOUNT_CODE_CHECK4;
					lstruDiscountButtonSkinSettings.Colors = lstruColors.PromoButtonColors;
										
					SButtonSettings lstruDiscountButtonSettings = new SButtonSettings();
					lstruDiscountButtonSettings.ButtonType = ButtonTypesEnum.TEXT;
					lstruDiscountButtonSettings.IsEnabled = true;
					// The look of both buttons comes from the same CButtonSkinManager, named by
					// assembly and type strings in an SDynamicReference and given this caption and
					// colour set as its settings.
					lstruDiscountButtonSettings.SkinManager = new SDynamicReference("PGXamarinPurchasePageSkin4", "PGXamarinPurchasePageSkin4.CButtonSkinManager", lstruDiscountButtonSkinSettings);
					mclsDiscountCheckButton = new UCButton();				
					mclsDiscountCheckButton.OnErrorOccurred += this.Handler_OnErrorOccurred;
					// A tap runs DiscountCheckButton_OnButtonTap, which delegates to
					// DiscountCodeCheck.
					mclsDiscountCheckButton.OnButtonTap += this.DiscountCheckButton_OnButtonTap;
					this.ChildAppend(mclsDiscountCheckButton);
					mclsDiscountCheckButton.SettingsApply(lstruDiscountButtonSettings);

					//!Создает описание продукта.
					mclsProductDescription = (UCLabel)CUserInterface.TextBlockCreate();
					mclsProductDescription.OnErrorOccurred += this.Handler_OnErrorOccurred;
					this.ChildAppend(mclsProductDescription);

					//!Создает кнопку покупки.
					SButtonSkinSettings lstruButtonSkinSettings = new SButtonSkinSettings();
					lstruButtonSkinSettings.Caption = CConstManager.PurchasePageConst.BUTTON_PURCHASE4;
					lstruButtonSkinSettings.Colors = lstruColors.ButtonColors;
										
					SButtonSettings lstruButtonSettings = new SButtonSettings();
					lstruButtonSettings.ButtonType = ButtonTypesEnum.TEXT;
					lstruButtonSettings.IsEnabled = true;
					lstruButtonSettings.SkinManager = new SDynamicReference("PGXamarinPurchasePageSkin4", "PGXamarinPurchasePageSkin4.CButtonSkinManager", lstruButtonSkinSettings);
					mclsPurchaseButton = new UCButton();				
					mclsPurchaseButton.OnErrorOccurred += this.Handler_OnErrorOccurred;
					// A tap raises the purchase notification with the option stored in
					// mclsPurchaseOption.
					mclsPurchaseButton.OnButtonTap += this.MclsPurchaseButton_OnButtonTap;
					this.ChildAppend(mclsPurchaseButton);
					mclsPurchaseButton.SettingsApply(lstruButtonSettings);

                    //!Получает размеры контролов покупки.
                    SBuyControlSizes lstruBuyControlSizes = CSizeProvider.BuyControlSizesGet();

                    //!Создает флажок.
                    SSvgViewSettings lstruPromoActionFlagSettings = new SSvgViewSettings();
                    // The flag icon is chosen by the FlagIcon value of the buy-control sizes, not
                    // by a fixed icon type like the stars.
                    lstruPromoActionFlagSettings.Name = CGraphicProvider.SvgSettingsGet(lstruBuyControlSizes.FlagIcon).ResourceName;
                    mclsPromoActionFlag = new UCSvgView();
                    mclsPromoActionFlag.OnErrorOccurred += this.Handler_OnErrorOccurred;
                    this.ChildAppend(mclsPromoActionFlag);
                    mclsPromoActionFlag.SettingsApply(lstruPromoActionFlagSettings);

                    //!Создает скидку по акции.
                    mclsPromoActionDiscount = (UCLabel)CUserInterface.TextBlockCreate();
					mclsPromoActionDiscount.OnErrorOccurred += this.Handler_OnErrorOccurred;
					this.ChildAppend(mclsPromoActionDiscount);

					mclsPromoActionDiscount.HorizontalTextAlignment = TextAlignment.Center;
					mclsPromoActionDiscount.VerticalTextAlignment = TextAlignment.Center;
					// Input transparency is set so the percentage label does not take touches
					// itself.
					mclsPromoActionDiscount.InputTransparentSet(true);

					//!Создает таймер.
					mclsCounter = new UCCounter();
					mclsCounter.OnErrorOccurred += this.Handler_OnErrorOccurred;
					// When the countdown ends, Counter_OnCounterEnded raises the promotion-ended
					// notification.
					mclsCounter.OnCounterEnded += this.Counter_OnCounterEnded;					
					this.ChildAppend(mclsCounter);

					// Set last, inside the try. If any creation step throws, the flag stays false
					// and the next SettingsApply starts creating every control again from the
					// first one.
					mblnControlsCreated = true;
				}
				
				//!Получает настроенные данные о лицензии.
				SProductLicenseInfo lclsProductInfo = iSettings.LicenseInfo.Products[mclsPurchaseOption.ProductID];

				//!Устанавливает заголовок.
				//!Если настроен заголовок покупки.
				if (! String.IsNullOrWhiteSpace(mclsPurchaseOption.Title))
				{   //!-Complete
					//!Устанавливает указанный заголовок.
					mclsCaption.Text = mclsPurchaseOption.Title;
				}
				//!Если задан заголовок продукта.
				else if (! String.IsNullOrWhiteSpace(lclsProductInfo.PurchaseTitle))
				{   //!-Complete
					//!Устанавливает  заголовок продукта.
					mclsCaption.Text = lclsProductInfo.PurchaseTitle;
				}
				else
				{   //!-Complete
					//!Устанавливает заголовок по умолчанию.
					mclsCaption.Text = CConstManager.PurchasePageConst.FULL_VERSION_CAPTION;
				}

				//!Если код скидки изменился.
				if (mclsDiscountCodeInput.Text != mclsSettings.CheckedDiscountCode)
				{   //!-Complete                                   
					// The checked code from the settings is copied into the field only when the
					// two differ. Any other text typed into the field is replaced by the settings
					// value on each call.
					mclsDiscountCodeInput.Text = mclsSettings.CheckedDiscountCode;
				}

				//!Устанавливает цену.
				mclsPrice.Text = lclsProductInfo.PurchasePrice;
				
				//!Устанавливает описание.
				//!Если настроено описание покупки.
				if (! String.IsNullOrWhiteSpace(mclsPurchaseOption.Description))
				{   //!-Complete
					//!Устанавливает указанное описание.
					mclsProductDescription.Text = mclsPurchaseOption.Description;
				}
				//!Если задано описание продукта.
				else if (! String.IsNullOrWhiteSpace(lclsProductInfo.PurchaseDescription))
				{   //!-Complete
					//!Устанавливает описание продукта.
					mclsProductDescription.Text = lclsProductInfo.PurchaseDescription;
				}
				else
				{   //!-Complete
					//!Устанавливает описание по умолчанию.
						mclsProductDescription.Text = CConstManager.PurchasePageConst.FULL_VERSION_DESCRIPTION;
				}
				
				//!Разрешает использовать элементы управления сломающие поток если не задан выполняемый в данный момент
				mclsPurchaseButton.IsEnabledSet(true);
				// Both buttons are enabled again on every call. DiscountCodeCheck disables them
				// while a code is being checked, so a following SettingsApply is what makes them
				// usable again.
				mclsDiscountCheckButton.IsEnabledSet(true);

				//!Устанавливает скидку по акции.
				mclsPromoActionDiscount.Text = "-" + mclsSettings.PromoActionDiscount.ToString("F0") + "%";

                //!Устанавливает видимость контролов.
                mclsPromoActionFlag.IsVisible = mclsSettings.IsPromoActionActive;
                // The percentage text set just above is a minus sign, the value with no decimals,
                // and a percent sign: 30 gives "-30%", and 12.7 gives "-13%" because F0 rounds.
                // The text is filled even when the promotion is inactive; flag, percentage and
                // countdown then share one hidden state.
                mclsPromoActionDiscount.IsVisible = mclsSettings.IsPromoActionActive;
                // The counter uses its Visible member rather than IsVisible; its start and end
                // times are applied only in the active-promotion branch below.
                mclsCounter.Visible = mclsSettings.IsPromoActionActive;

				//!Создает настройки.
				SRoundedRectSettings lclsCaptionBackgroundSettings = new SRoundedRectSettings();
				// A fresh settings object carrying only the fill colour is applied to the caption
				// background on each call, so the banner colour follows the colour values fetched
				// in this call.
				lclsCaptionBackgroundSettings.FillColor = Color.FromUint(lstruColors.BannerColors.Background.Value);

				//!Устанавливает цвет.
				mclsCaptionBackground.SettingsApply(lclsCaptionBackgroundSettings);

				//!Устанавливает цвет.
				CColorManager.ColorSettingsApply(mclsCaption, lstruColors.CaptionColors);
								
                //!Если акция активна.
				if (mclsSettings.IsPromoActionActive)
				{   //!-Complete					
					//!Устанавливает цвет цены акции.
					CColorManager.ColorSettingsApply(mclsPrice, lstruColors.PromoActionPriceColors);

					//!Устанавливает время таймера.
					mclsCounter.SettingsApply(mclsSettings.PromoActionStart, mclsSettings.PromoActionEnd);
				}
				else
				{   //!-Complete
					//!Устанавливает цвет цены.
					CColorManager.ColorSettingsApply(mclsPrice, lstruColors.PriceColors);
				}

				//!Устанавливает цвет.
				CColorManager.ColorSettingsApply(mclsNoDiscountPrice, lstruColors.NoDiscountPriceColors);
				// The description uses the PriceColors set in both promotion states, while the
				// price switches between PromoActionPriceColors and PriceColors, and the
				// undiscounted price keeps its own set.
				CColorManager.ColorSettingsApply(mclsProductDescription, lstruColors.PriceColors);				

				//!Получает цвета контролов покупки.
				SBuyControlColors lstruBuyControlColors = CColorProvider.BuyControlColorsGet();
				// The promotion percentage takes its colours from the buy-control colour set, not
				// from the purchase-page colours used above.
				CColorManager.ColorSettingsApply(mclsPromoActionDiscount, lstruBuyControlColors.DiscountColors);
			} //!-Complete
			catch (Exception lclsEx)
			{   //!-Complete
				// The exception is kept, not rethrown; AfterBodyProcess in finally receives it
				// together with the parameter table and handles its reporting.
				lclsException = lclsEx;
			} //!-Complete
			finally
			{   //!-Complete
				// Runs on success and failure alike; on success lclsException is null.
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SETTINGS_APPLY, lclsParent, lclsException, lclsNestedError, larrMethodParameters, lclsError);
			} //!-Complete
		} //!-Complete

		/// <summary>
		/// Вызывается при остановке таймера.
		/// </summary>
		/// <param name="iSender">Объект вызвавший событие.</param>
		private void Counter_OnCounterEnded(UCCounter iSender)
		{   //!-Complete
			// Handled as a CALLBACK kind. The body only raises the base class's promotion-ended
			// notification, leaving any reaction to its subscribers.
			IExceptionHandle lclsParent = (IExceptionHandle)this;

			object[,] larrMethodParameters = new object[,]
			{
				{"iSender", iSender}
			};

			Type lclsME = typeof(UCContentSkin);
			string lstrMethodName = "Counter_OnCounterEnded(PGXamarinPurchasePageSkin4.UCCounter)";
			Exception lclsException = null;
			CException lclsError = null;
			CException lclsNestedError = null;

			try
			{   //!-Complete
				//!Если обработа метода некорректна.
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CALLBACK, lclsParent, lclsME, lstrMethodName, ref lclsNestedError);

                //!Оповещает о завершении акции.
                this.OnPromoActionEndedInvoke();
			} //!-Complete
			catch (Exception lclsEx)
			{   //!-Complete
				lclsException = lclsEx;
			} //!-Complete
			finally
			{   //!-Complete
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CALLBACK, lclsParent, lclsException, lclsNestedError, larrMethodParameters, lclsError);
			} //!-Complete
		} //!-Complete

		/// <summary>
		/// Нажата кнопка проверки кода скидки.
		/// </summary>
		/// <param name="iSender">Источник события.</param>
		private void DiscountCheckButton_OnButtonTap(UCButton iSender)
		{   //!-Complete
			IExceptionHandle lclsParent = (IExceptionHandle)this;

			object[,] larrMethodParameters = new object[,]
			{
				{"iSender", iSender}
			};

			Type lclsME = typeof(UCContentSkin);
			string lstrMethodName = "DiscountCheckButton_OnButtonTap(XAButton1.UCButton)";
			Exception lclsException = null;
			CException lclsError = null;
			CException lclsNestedError = null;

			try
			{   //!-Complete
				//!Если обработа метода некорректна.
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CALLBACK, lclsParent, lclsME, lstrMethodName, ref lclsNestedError);

				// The same check runs when input completes, but this path does not remove focus
				// from the field first.
				this.DiscountCodeCheck();
			} //!-Complete
			catch (Exception lclsEx)
			{   //!-Complete
				lclsException = lclsEx;
			} //!-Complete
			finally
			{   //!-Complete
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CALLBACK, lclsParent, lclsException, lclsNestedError, larrMethodParameters, lclsError);
			} //!-Complete
		} //!-Complete

		/// <summary>
		/// Ввод кода скидки окончен.
		/// </summary>
		/// <param name="iSender">Объект вызвавший событие.</param>
		private void DiscountCodeInput_OnCompleted(UCInput iSender)
		{   //!-Complete
			// CALLBACK handling as for the other event handlers; the body removes focus from the
			// field and then runs DiscountCodeCheck.
			IExceptionHandle lclsParent = (IExceptionHandle)this;

			object[,] larrMethodParameters = new object[,]
			{
				{"iSender", iSender}
			};

			Type lclsME = typeof(UCContentSkin);
			string lstrMethodName = "DiscountCodeInput_OnCompleted(XAInput1.UCInput)";
			Exception lclsException = null;
			CException lclsError = null;
			CException lclsNestedError = null;

			try
			{   //!-Complete
				//!Если обработа метода некорректна.
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CALLBACK, lclsParent, lclsME, lstrMethodName, ref lclsNestedError);

				//!Убирает фокус.
				mclsDiscountCodeInput.FocusUnset();

				// Focus is removed first. The check itself proceeds only when the field holds text
				// other than whitespace.
				this.DiscountCodeCheck();
			} //!-Complete
			catch (Exception lclsEx)
			{   //!-Complete
				lclsException = lclsEx;
			} //!-Complete
			finally
			{   //!-Complete
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CALLBACK, lclsParent, lclsException, lclsNestedError, larrMethodParameters, lclsError);
			} //!-Complete
		} //!-Complete

		/// <summary>
		/// Проверяет код скидки.
		/// </summary>
		private void DiscountCodeCheck()
		{   //!-Complete
			// Uses the METHOD handling kind, unlike the CALLBACK kind of the event handlers that
			// call it.
			IExceptionHandle lclsParent = (IExceptionHandle)this;

			// There are no parameters to report, so null goes to AfterBodyProcess.
			object[,] larrMethodParameters = null;

			Type lclsME = typeof(UCContentSkin);
			string lstrMethodName = "DiscountCodeCheck()";
			Exception lclsException = null;
			CException lclsError = null;
			CException lclsNestedError = null;

			try
			{   //!-Complete
				//!Если обработа метода некорректна.
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.METHOD, lclsParent, lclsME, lstrMethodName, ref lclsNestedError);

				//!Если код скидки указан.
				if (! String.IsNullOrWhiteSpace(mclsDiscountCodeInput.Text))
				{   //!-Complete
					// Null, empty or whitespace-only text does nothing: no button changes and no
					// notification is raised. With text such as "ABC", both buttons are disabled
					// before the check notification is raised with that text, and they stay
					// disabled until SettingsApply enables them again.
					mclsPurchaseButton.IsEnabledSet(false);
					mclsDiscountCheckButton.IsEnabledSet(false);

                    //!Оповещает о проверке кода краетной скидки.
                    this.OnDiscountCodeCheckInvoke(mclsDiscountCodeInput.Text);
				}
			} //!-Complete
			catch (Exception lclsEx)
			{   //!-Complete
				lclsException = lclsEx;
			} //!-Complete
			finally
			{   //!-Complete
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.METHOD, lclsParent, lclsException, lclsNestedError, larrMethodParameters, lclsError);
			} //!-Complete
		} //!-Complete

		/// <summary>
		/// Нажата кнопка покупки.
		/// </summary>
		/// <param name="iSender">Объект вызвавший событие.</param>
        private void MclsPurchaseButton_OnButtonTap(UCButton iSender)
		{   //!-Complete
			// The notification carries mclsPurchaseOption, the first entry of ProductsToPurchase
			// saved by the latest SettingsApply.
			IExceptionHandle lclsParent = (IExceptionHandle)this;

			object[,] larrMethodParameters = new object[,]
			{
				{"iSender", iSender}
			};

			Type lclsME = typeof(UCContentSkin);
			string lstrMethodName = "MclsPurchaseButton_OnButtonTap(XAButton1.UCButton)";
			Exception lclsException = null;
			CException lclsError = null;
			CException lclsNestedError = null;

			try
			{   //!-Complete
				//!Если обработа метода некорректна.
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CALLBACK, lclsParent, lclsME, lstrMethodName, ref lclsNestedError);

                //!Оповещает о покупке.
                this.OnPurchaseInvoke(mclsPurchaseOption);
			} //!-Complete
			catch (Exception lclsEx)
			{   //!-Complete
				lclsException = lclsEx;
			} //!-Complete
			finally
			{   //!-Complete
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CALLBACK, lclsParent, lclsException, lclsNestedError, larrMethodParameters, lclsError);
			} //!-Complete
		} //!-Complete

		/// <summary>
		/// Задает размер области содержимого.
		/// </summary>
		/// <param name="iWidth">Ширина.</param>
		/// <param name="iHeight">Высота.</param>
		public override void Resize(double iWidth, double iHeight)
		{   //!-Complete
			// Uses the SETTINGS_APPLY handling kind, as do the size query methods below.
			IExceptionHandle lclsParent = (IExceptionHandle)this;

			object[,] larrMethodParameters = new object[,]
			{
				{"iWidth", iWidth}, 
				{"iHeight", iHeight}
			};

			Type lclsME = typeof(UCContentSkin);
			string lstrMethodName = "Resize(System.Double, System.Double)";
			Exception lclsException = null;
			CException lclsError = null;
			CException lclsNestedError = null;

			try
			{   //!-Complete
				//!Если обработа метода некорректна.
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SETTINGS_APPLY, lclsParent, lclsME, lstrMethodName, ref lclsNestedError);

				//!Устанавливает новый размер.
				mclsSize = new SSize(iWidth, iHeight);
				// The size is stored in mclsSize before InternalResize is called, so the stored
				// value is already the new width and height when that call runs.
				this.InternalResize();				
			} //!-Complete
			catch (Exception lclsEx)
			{   //!-Complete
				lclsException = lclsEx;
			} //!-Complete
			finally
			{   //!-Complete
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SETTINGS_APPLY, lclsParent, lclsException, lclsNestedError, larrMethodParameters, lclsError);
			} //!-Complete
		} //!-Complete

		/// <summary>
		/// Указывает, что ширина контрола постоянна.
		/// </summary>
		/// <returns>Признак постоянства ширины контрола.</returns>
		public override bool IsFixedWidth()
		{   //!-Complete
			// Reports the width as not fixed; the constant result is assigned inside the try.
			IExceptionHandle lclsParent = (IExceptionHandle)this;

			object[,] larrMethodParameters = null;

			Type lclsME = typeof(UCContentSkin);
			string lstrMethodName = "IsFixedWidth()";
			bool lblnResult = false;
			Exception lclsException = null;
			CException lclsError = null;
			CException lclsNestedError = null;

			try
			{   //!-Complete
				//!Если обработа метода некорректна.
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SETTINGS_APPLY, lclsParent, lclsME, lstrMethodName, ref lclsNestedError);

				// Always false, so this skin reports no fixed width; FixedWidthGet returns 0 to
				// match.
				lblnResult = false;			
			} //!-Complete
			catch (Exception lclsEx)
			{   //!-Complete
				lclsException = lclsEx;
			} //!-Complete
			finally
			{   //!-Complete
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SETTINGS_APPLY, lclsParent, lclsException, lclsNestedError, larrMethodParameters, lclsError);

			} //!-Complete

			// Returned after finally; if the body failed and AfterBodyProcess returns normally,
			// the initial false is returned.
			return
				lblnResult;
		} //!-Complete
		
		/// <summary>
		/// Указывает, что высота контрола постоянна.
		/// </summary>
		/// <returns>Признак постоянства высоты контрола.</returns>
		public override bool IsFixedHeight()
		{   //!-Complete
			IExceptionHandle lclsParent = (IExceptionHandle)this;

			object[,] larrMethodParameters = null;

			Type lclsME = typeof(UCContentSkin);
			string lstrMethodName = "IsFixedHeight()";
			bool lblnResult = false;
			Exception lclsException = null;
			CException lclsError = null;
			CException lclsNestedError = null;

			try
			{   //!-Complete
				//!Если обработа метода некорректна.
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SETTINGS_APPLY, lclsParent, lclsME, lstrMethodName, ref lclsNestedError);

				// Always false for height as well; FixedHeightGet and MinHeightGet also ignore the
				// width they are given.
				lblnResult = false;				
			} //!-Complete
			catch (Exception lclsEx)
			{   //!-Complete
				lclsException = lclsEx;
			} //!-Complete
			finally
			{   //!-Complete
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SETTINGS_APPLY, lclsParent, lclsException, lclsNestedError, larrMethodParameters, lclsError);

			} //!-Complete

			return 
				lblnResult;
		} //!-Complete
		
		/// <summary>
		/// Возвращает постоянную ширину контрола.
		/// </summary>
		/// <returns>Постоянная ширина контрола.</returns>
		public override double FixedWidthGet()
		{   //!-Complete
			IExceptionHandle lclsParent = (IExceptionHandle)this;

			object[,] larrMethodParameters = null;

			Type lclsME = typeof(UCContentSkin);
			string lstrMethodName = "FixedWidthGet()";
			double ldublResult = 0;
			Exception lclsException = null;
			CException lclsError = null;
			CException lclsNestedError = null;

			try
			{   //!-Complete
				//!Если обработа метода некорректна.
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SETTINGS_APPLY, lclsParent, lclsME, lstrMethodName, ref lclsNestedError);

				// Always 0, matching IsFixedWidth returning false.
				ldublResult = 0;
			} //!-Complete
			catch (Exception lclsEx)
			{   //!-Complete
				lclsException = lclsEx;
			} //!-Complete
			finally
			{   //!-Complete
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SETTINGS_APPLY, lclsParent, lclsException, lclsNestedError, larrMethodParameters, lclsError);

			} //!-Complete

			return 
				ldublResult;
		} //!-Complete
		
		/// <summary>
		/// Возвращает постоянную высоту контрола.
		/// </summary>
		/// <param name="iWidth">Ширина.</param>
		/// <returns>Постоянная высота контрола.</returns>
		public override double FixedHeightGet(double iWidth)
		{   //!-Complete
			IExceptionHandle lclsParent = (IExceptionHandle)this;

			object[,] larrMethodParameters = new object[,]
			{
				{"iWidth", iWidth}
			};

			Type lclsME = typeof(UCContentSkin);
			string lstrMethodName = "FixedHeightGet(System.Double)";
			double ldublResult = 0;
			Exception lclsException = null;
			CException lclsError = null;
			CException lclsNestedError = null;

			try
			{   //!-Complete
				//!Если обработа метода некорректна.
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SETTINGS_APPLY, lclsParent, lclsME, lstrMethodName, ref lclsNestedError);

				// Always 0, whatever iWidth is.
				ldublResult = 0;
			} //!-Complete
			catch (Exception lclsEx)
			{   //!-Complete
				lclsException = lclsEx;
			} //!-Complete
			finally
			{   //!-Complete
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SETTINGS_APPLY, lclsParent, lclsException, lclsNestedError, larrMethodParameters, lclsError);

			} //!-Complete

			return 
				ldublResult;
		} //!-Complete
		
		/// <summary>
		/// Возвращает минимальную ширину.
		/// </summary>
		/// <returns>Минимальная ширина.</returns>
		public override double MinWidthGet()
		{   //!-Complete
			IExceptionHandle lclsParent = (IExceptionHandle)this;

			object[,] larrMethodParameters = null;

			Type lclsME = typeof(UCContentSkin);
			string lstrMethodName = "MinWidthGet()";
			// The result is never assigned in the body, so the initial 0 is what is returned.
			double ldublResult = 0;
			Exception lclsException = null;
			CException lclsError = null;
			CException lclsNestedError = null;

			try
			{   //!-Complete
				//!Если обработа метода некорректна.
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SETTINGS_APPLY, lclsParent, lclsME, lstrMethodName, ref lclsNestedError);
			} //!-Complete
			catch (Exception lclsEx)
			{   //!-Complete
				lclsException = lclsEx;
			} //!-Complete
			finally
			{   //!-Complete
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SETTINGS_APPLY, lclsParent, lclsException, lclsNestedError, larrMethodParameters, lclsError);

			} //!-Complete

			return 
				ldublResult;
		} //!-Complete
		
		/// <summary>
		/// Возвращает минимальную высоту.
		/// </summary>
		/// <param name="iWidth">Ширина.</param>
		/// <returns>Минимальная высота.</returns>
		public override double MinHeightGet(double iWidth)
		{   //!-Complete
			IExceptionHandle lclsParent = (IExceptionHandle)this;

			object[,] larrMethodParameters = new object[,]
			{
				{"iWidth", iWidth}
			};

			Type lclsME = typeof(UCContentSkin);
			string lstrMethodName = "MinHeightGet(System.Double)";
			// Never assigned below, so the minimum height is 0 for any iWidth.
			double ldublResult = 0;
			Exception lclsException = null;
			CException lclsError = null;
			CException lclsNestedError = null;

			try
			{   //!-Complete
				//!Если обработа метода некорректна.
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SETTINGS_APPLY, lclsParent, lclsME, lstrMethodName, ref lclsNestedError);
			} //!-Complete
			catch (Exception lclsEx)
			{   //!-Complete
				lclsException = lclsEx;
			} //!-Complete
			finally
			{   //!-Complete
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SETTINGS_APPLY, lclsParent, lclsException, lclsNestedError, larrMethodParameters, lclsError);

			} //!-Complete

			return 
				ldublResult;
		} //!-Complete

		/// <summary>
		/// Уведомление об ошибке.
		/// </summary>
		/// <param name="iSender">Объект вызвавший событие.</param>
		/// <param name="iException">Информация об ошибке.</param>
		private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
		{   //!-Complete
			// Receives errors raised by every child control subscribed during creation in
			// SettingsApply.
			IExceptionHandle lclsParent = (IExceptionHandle)this;

			object[,] larrMethodParameters = new object[,]
			{
				{"iSender", iSender}, 
				{"iException", iException}
			};

			Type lclsME = typeof(UCContentSkin);
			string lstrMethodName = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";
			Exception lclsException = null;
			CException lclsError = null;
			CException lclsNestedError = null;

			try
			{   //!-Complete
				//!Если обработа метода некорректна.
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CALLBACK, lclsParent, lclsME, lstrMethodName, ref lclsNestedError);

				// The child's CException is passed on with this skin as the source; iSender is
				// only recorded in the parameter table for reporting.
				CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
			} //!-Complete
			catch (Exception lclsEx)
			{   //!-Complete
				lclsException = lclsEx;
			} //!-Complete
			finally
			{   //!-Complete
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CALLBACK, lclsParent, lclsException, lclsNestedError, larrMethodParameters, lclsError);
			} //!-Complete
		} //!-Complete

		/// <summary>		
		/// Уничтожает дочерние объекты.
		/// </summary>
		void IChildObjectsDisposeMethod.ChildObjectsDispose()
		{   //!-Complete			
			// Uses the DISPOSE handling kind for the whole sequence of child disposals below.
			IExceptionHandle lclsParent = (IExceptionHandle)this;

			object[,] larrMethodParameters = null;

			Type lclsME = typeof(UCContentSkin);
			string lstrMethodName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
			Exception lclsException = null;
			CException lclsError = null;
			CException lclsNestedError = null;

			try
			{   //!-Complete
				//!Если обработа метода некорректна.
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DISPOSE, lclsParent, lclsME, lstrMethodName, ref lclsNestedError);

				//!Уничтожает контролы.
				CExceptionService.ObjectDispose(mclsPurchaseButton);
				// Each control is disposed through CExceptionService.ObjectDispose, and its field
				// is cleared right after, so the skin keeps no reference to a disposed child.
				mclsPurchaseButton = null;

				CExceptionService.ObjectDispose(mclsProductDescription);
				mclsProductDescription = null;

				CExceptionService.ObjectDispose(mclsDiscountCodeInput);
				mclsDiscountCodeInput = null;

				CExceptionService.ObjectDispose(mclsDiscountCheckButton);
				mclsDiscountCheckButton = null;
				
				CExceptionService.ObjectDispose(mclsPrice);
				mclsPrice = null;

				CExceptionService.ObjectDispose(mclsNoDiscountPrice);
				mclsNoDiscountPrice = null;

				CExceptionService.ObjectDispose(mclsStrikethrough);
				mclsStrikethrough = null;

				CExceptionService.ObjectDispose(mclsPriceBorder);
				mclsPriceBorder = null;

				CExceptionService.ObjectDispose(mclsStarsLeft);
				mclsStarsLeft = null;

				CExceptionService.ObjectDispose(mclsStarsRight);
				mclsStarsRight = null;

                CExceptionService.ObjectDispose(mclsPromoActionFlag);
                mclsPromoActionFlag = null;

                CExceptionService.ObjectDispose(mclsPromoActionDiscount);
				mclsPromoActionDiscount = null;

                CExceptionService.ObjectDispose(mclsCounter);
                // The counter's field is cleared like the others after disposal.
                mclsCounter = null;

                CExceptionService.ObjectDispose(mclsCaption);
				mclsCaption = null;
				
				// The caption and its background go last, the reverse of their creation order at
				// the top of the creation block in SettingsApply.
				CExceptionService.ObjectDispose(mclsCaptionBackground);
				mclsCaptionBackground = null;				
			} //!-Complete
			catch (Exception lclsEx)
			{   //!-Complete
				lclsException = lclsEx;
			} //!-Complete
			finally
			{   //!-Complete
				// Receives any exception caught during disposal, or null when every control was
				// disposed.
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DISPOSE, lclsParent, lclsException, lclsNestedError, larrMethodParameters, lclsError);
			} //!-Complete
		} //!-Complete
	} //!-Complete
} //!-Complete
