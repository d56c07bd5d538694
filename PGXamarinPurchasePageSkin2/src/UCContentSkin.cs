/*
 * Builds and lays out the content area of a purchase page: a product description label, a
 * discount-code input, a button that checks the code, a price label and a purchase button.
 * SettingsApply creates these child controls once, then refreshes their text and re-enables the
 * buttons each time new settings arrive. Resize places them top to bottom, using sizes, fonts and
 * device orientation from the UI providers. Entering a code or tapping the check button disables
 * both buttons and raises the discount-check event; tapping purchase raises the purchase event for
 * the first product in the stored settings. Every method runs inside the same CExceptionService
 * before/catch/after wrapper, and errors from child controls are re-raised through this object.
 */
using System ;
using System . Linq ;
using System . Text ;
using System . Threading . Tasks ;
using Xamarin . Forms ;
using GalroRio ;
using AIPortableService2 ;
using SolneDex ;
using PGLocalizationConstManager1 ;
using PGPortableUISettingsProvider2 ;
using PGPurchasePage1 ;
using XAButton1 ;
using XAInput1 ;
using XALabel1 ;

namespace PGXamarinPurchasePageSkin2
{
    /// <summary>
    /// Content skin for the purchase page. It owns five child controls created in SettingsApply and
    /// released in ChildObjectsDispose. The layout and size-query overrides report a flexible size:
    /// no fixed width or height, and zero minimums.
    /// </summary>
    public class UCContentSkin : AContentSkin, IChildObjectsDisposeMethod
    {
        #region Internal properties
        /// <summary>
        /// Set once the child controls exist, so that later SettingsApply calls only refresh text
        /// and state instead of creating and appending duplicate children.
        /// </summary>
        private bool mblnControlsCreated = false;
        /// <summary>
        /// Label showing the product name and description; created in SettingsApply and null again
        /// after ChildObjectsDispose.
        /// </summary>
        private UCLabel mclsDescription;
        /// <summary>
        /// Label showing the price. Resize centres it vertically between the check button and the
        /// purchase button.
        /// </summary>
        private UCLabel mclsPrice;
        /// <summary>
        /// Input where the user types a discount code; its Text is what DiscountCodeCheck sends
        /// out.
        /// </summary>
        private UCInput mclsDiscountCodeInput;
        /// <summary>
        /// Purchase button. DiscountCodeCheck disables it and SettingsApply re-enables it.
        /// </summary>
        private UCButton mclsPurchaseButton;
        /// <summary>
        /// Discount check button, disabled and re-enabled together with the purchase button.
        /// </summary>
        private UCButton mclsDiscountCheckButton;
        /// <summary>
        /// Last settings passed to SettingsApply; the purchase tap reads ProductsToPurchase[0] from
        /// here, so a tap before any SettingsApply finds it unset.
        /// </summary>
        private SContentSkinSettings mclsSettings;
        #endregion

        #region External methods
        /// <summary>
        /// Stores the settings, creates the child controls on the first call only, then fills the
        /// description and price from a product license record, syncs the discount code and enables
        /// both buttons. The owner calls this again after a discount check, which is how the
        /// buttons become usable after DiscountCodeCheck disables them.
        /// </summary>
        public override void SettingsApply ( SContentSkinSettings iSettings )
        {
            // Name/value pairs handed to AfterBodyProcess so the arguments can be logged with any
            // exception.
            Object [ , ] tmvarObjectsForLog = { { "iSettings" , iSettings } } ;
            Exception tmvarException = null ;
            CException tmvarInternalException = null ;
            CException tmvarHandledException = null ;

            try
            {
                // Opens the shared wrapper. Any exception in the body is caught into
                // tmvarException, and AfterBodyProcess receives it together with the
                // handled-exception value that this call can fill.
                CExceptionService
                .BeforeBodyProcess ( MethodErrorHandleTypesEnum . ExternalTryCatch
                , this , typeof ( UCContentSkin ) , "SettingsApply(PGPurchasePage1.SContentSkinSettings)" , ref tmvarHandledException ) ;

                // Stored before any step that can throw, so the purchase button always acts on the
                // most recently supplied settings.
                mclsSettings = iSettings ;

                // Creation branch. Colours are applied only here, so a later colour change in the
                // provider does not reach controls that already exist.
                if ( mblnControlsCreated == false )
                {
                    // One colour set for the whole page, read once and shared by the labels and
                    // the input.
                    SPurchasePageColors tmvarPurchasePageColors = PGPortableUISettingsProvider2
                    . CColorProvider . PurchasePageColorsGet ( ) ;

                    #region Инициализация мток и кнопок покупки
                    #region Инициализируем поле для отображения информации о продукте
                    mclsDescription = CUserInterface . TextBlockCreate ( ) as UCLabel ;
                    // Child errors are routed to Handler_OnErrorOccurred, which raises them again
                    // from this skin. The same subscription is made for every child.
                    mclsDescription . OnErrorOccurred += Handler_OnErrorOccurred ;
                    CColorManager . ColorSettingsApply ( mclsDescription , tmvarPurchasePageColors . CaptionColors ) ;
                    ChildAppend ( mclsDescription ) ;
                    #endregion

                    #region Настраиваем поле для ввода кода скидки
                    // Plain visible text with no auto-suggestion and centred text. Fonts are left
                    // out here because Resize adds them later.
                    SInputSettings tmvarInputSettings = new SInputSettings ( ) ;
                    tmvarInputSettings . AutoSuggestion = false ;
                    tmvarInputSettings . IsPassword = false ;
                    tmvarInputSettings . Keyboard = Keyboard . Default ;
                    tmvarInputSettings . Placeholder =
                        CConstManager . PurchasePageConst . INPUT_DISCOUNT_CODE_PLACEHOLDER ;
                    tmvarInputSettings . ColorSettings = tmvarPurchasePageColors . InputColors ;
                    tmvarInputSettings . PlaceholderForegroundColor = tmvarPurchasePageColors . InputPlaceholderColor ;
                    tmvarInputSettings . HorizontalTextAlignment = TextAlignment . Center ;
                    tmvarInputSettings . VerticalTextAlignment = TextAlignment . Center ;

                    mclsDiscountCodeInput = new UCInput ( ) ;
                    mclsDiscountCodeInput . OnErrorOccurred += Handler_OnErrorOccurred ;
                    // The input is appended as a child before its settings are applied, and the
                    // buttons follow the same order.
                    ChildAppend ( mclsDiscountCodeInput ) ;
                    mclsDiscountCodeInput . SettingsApply ( tmvarInputSettings ) ;
                    // Completing entry, for example with the keyboard's done key, runs the same
                    // check as tapping the check button.
                    mclsDiscountCodeInput . OnCompleted += MclsDiscountCodeInput_OnCompleted ;
                    #endregion

                    #region Настроиваем кнопку проверки скидочного кода
                    SButtonSettings tmvarButtonSettings = new SButtonSettings ( ) ;
                    tmvarButtonSettings . ButtonType = ButtonTypesEnum . PositiveButton ;
                    tmvarButtonSettings . IsEnabled = true ;
                    // The button skin is named by assembly and type name, plus a constant from the
                    // purchase-page constants that tells this button apart from the purchase
                    // button.
                    tmvarButtonSettings . SkinManager = new SDynamicReference
                    ( "PGXamarinPurchasePageSkin2" , "PGXamarinPurchasePageSkin2.CButtonSkinManager"
                    , CConstManager . PurchasePageConst . BUTTON_DISCOUNT_CODE_CHECK ) ;

                    mclsDiscountCheckButton = new UCButton ( ) ;
                    mclsDiscountCheckButton . OnErrorOccurred += Handler_OnErrorOccurred ;
                    // A tap starts the discount check; see DiscountCodeCheck.
                    mclsDiscountCheckButton . OnButtonTap += MclsDiscountCheckButton_OnButtonTap ;
                    ChildAppend ( mclsDiscountCheckButton ) ;
                    mclsDiscountCheckButton . SettingsApply ( tmvarButtonSettings ) ;
                    #endregion

                    #region Инициализируем поле для отображения цены продукта
                    mclsPrice = CUserInterface . TextBlockCreate ( ) as UCLabel ;
                    mclsPrice . OnErrorOccurred += Handler_OnErrorOccurred ;
                    // The price label uses its own colour set, separate from the caption colours
                    // used by the description.
                    CColorManager . ColorSettingsApply ( mclsPrice , tmvarPurchasePageColors . PriceColors ) ;
                    ChildAppend ( mclsPrice ) ;
                    #endregion

                    #region Настроиваем кнопку купить сейчас
                    // A new settings object is built for the purchase button rather than editing
                    // the one already applied to the check button.
                    tmvarButtonSettings = new SButtonSettings ( ) ;
                    tmvarButtonSettings . ButtonType = ButtonTypesEnum . PositiveButton ;
                    tmvarButtonSettings . IsEnabled = true ;
                    tmvarButtonSettings . SkinManager = new SDynamicReference ( "PGXamarinPurchasePageSkin2" ,
                    "PGXamarinPurchasePageSkin2.CButtonSkinManager" ,
                    CConstManager . PurchasePageConst . BUTTON_PURCHASE ) ;

                    mclsPurchaseButton = new UCButton ( ) ;
                    mclsPurchaseButton . OnErrorOccurred += Handler_OnErrorOccurred ;
                    // A tap raises the purchase event; see MclsPurchaseButton_OnButtonTap.
                    mclsPurchaseButton . OnButtonTap += MclsPurchaseButton_OnButtonTap ;
                    ChildAppend ( mclsPurchaseButton ) ;
                    mclsPurchaseButton . SettingsApply ( tmvarButtonSettings ) ;
                    #endregion
                    #endregion

                    // Only set after every child is created and appended. If creation throws
                    // partway, the flag stays false and the next call runs creation again.
                    mblnControlsCreated = true ;
                } // if ( mblnControlsCreated == false )

                SProductLicenseInfo tmvarLicenseInfo = null ;

                #region Заполняем данные по покупке

                // With a debugger attached, the record comes from the first entry of
                // LicenseInfo.Products instead of the product being bought, so the page can be
                // shown without a configured purchase.
                if ( System . Diagnostics . Debugger . IsAttached == true )
                {
                    // The loop takes the first value in enumeration order and stops; an empty
                    // collection leaves the record null.
                    foreach ( var tmpLicenseInfo in iSettings . LicenseInfo . Products . Values )
                    {
                        tmvarLicenseInfo = tmpLicenseInfo ;
                        break ;
                    }

                    if ( tmvarLicenseInfo == null )
                    {
                        // With no products at all, a record is built from fixed values with
                        // today's date, so the text-building code below always has something to
                        // read.
                        tmvarLicenseInfo = new SProductLicenseInfo ( ) ;
                        tmvarLicenseInfo . IsActive = true ;
                        tmvarLicenseInfo . PurchaseDate = DateTime . Today ;
                        tmvarLicenseInfo . PurchaseName = "Тестовое приложение" ;
                        tmvarLicenseInfo . PurchasePrice = "333 руб." ;
                        tmvarLicenseInfo . TransactionID = "{3F20008C-FC15-4921-BEBE-07C8FDF1BB0C}" ;
                    }
                }
                else
                {
                    // Normal path: the record is looked up by the ProductID of the first product
                    // to purchase. An empty ProductsToPurchase throws, and the catch below passes
                    // that exception on to AfterBodyProcess.
                    tmvarLicenseInfo = iSettings . LicenseInfo . Products [ iSettings .
                    ProductsToPurchase [ 0 ] . ProductID ] ;
                }

                String tmvarPurchaseTitle ;

                // A null, empty or whitespace-only title falls back to the localized full-version
                // caption.
                if ( String . IsNullOrWhiteSpace ( tmvarLicenseInfo . PurchaseTitle ) == true )
                {
                    tmvarPurchaseTitle = CConstManager . PurchasePageConst . FULL_VERSION_CAPTION ;
                }
                else
                {
                    tmvarPurchaseTitle = tmvarLicenseInfo . PurchaseTitle ;
                }

                String tmvarPurchaseDescription ;
                // The description follows the same rule, falling back to the localized
                // full-version description.
                if ( String . IsNullOrWhiteSpace ( tmvarLicenseInfo . PurchaseDescription ) == true )
                {
                    tmvarPurchaseDescription = CConstManager . PurchasePageConst . FULL_VERSION_DESCRIPTION ;
                }
                else
                {
                    tmvarPurchaseDescription = tmvarLicenseInfo . PurchaseDescription ;
                }

                // The result has four lines: name caption with a colon, title, description caption
                // with a colon, description. For example: "Product name:", "Full version",
                // "Description:", "All features".
                mclsDescription . Text = CConstManager . PurchasePageConst . PRODUCT_NAME_CAPTION + ": "
                + Environment . NewLine + tmvarPurchaseTitle + Environment . NewLine
                + CConstManager . PurchasePageConst . PRODUCT_DESCRIPTION_CAPTION + ": " + Environment . NewLine
                + tmvarPurchaseDescription ;

                // The price is shown as the record's PurchasePrice string exactly as given, after
                // a localized caption and ": ".
                mclsPrice . Text = CConstManager . PurchasePageConst . DESCRIPTION_PRICE + ": "
                + tmvarLicenseInfo . PurchasePrice ;
                #endregion

                #region Обновляем код скидки
                // The input is overwritten only when the settings carry a non-blank checked code
                // that differs from what is shown. A blank checked code leaves the user's typing
                // as it is.
                if ( String . IsNullOrWhiteSpace ( iSettings . CheckedDiscountCode ) == false
                && mclsDiscountCodeInput . Text != iSettings . CheckedDiscountCode )
                {
                    mclsDiscountCodeInput . Text = iSettings . CheckedDiscountCode ;
                }
                #endregion

                #region Включаем кнопки
                // Both buttons are enabled on every call. This undoes the disabling done in
                // DiscountCodeCheck once the owner sends back the result.
                mclsPurchaseButton . IsEnabledSet ( true ) ;
                mclsDiscountCheckButton . IsEnabledSet ( true ) ;
                #endregion
            } // try
            catch ( Exception tmvarCatchedException )
            {
                // The exception is kept, not rethrown; handling is left to AfterBodyProcess.
                tmvarException = tmvarCatchedException ;
            } // catch ( Exception tmvarCatchedException )

            // Runs whether or not the body threw, and closes the wrapper opened by
            // BeforeBodyProcess.
            CExceptionService
            . AfterBodyProcess ( MethodErrorHandleTypesEnum . ExternalTryCatch
            , this , tmvarException , tmvarHandledException
            , tmvarObjectsForLog , tmvarInternalException ) ;
        } // public override void SettingsApply ( SContentSkinSettings iSettings )
        #endregion

        #region Internal methods
        /// <summary>
        /// Tap handler for the check button; it only forwards to DiscountCodeCheck inside the
        /// element-handler wrapper.
        /// </summary>
        private void MclsDiscountCheckButton_OnButtonTap ( UCButton iSender )
        {
            Object [ , ] tmvarObjectsForLog = { { "iSender" , iSender } } ;
            Exception tmvarException = null ;
            CException tmvarInternalException = null ;
            CException tmvarHandledException = null ;

            try
            {
                CExceptionService
                .BeforeBodyProcess ( MethodErrorHandleTypesEnum . ElementHandle
                , this , typeof ( UCContentSkin )
                , "MclsDiscountCheckButton_OnButtonTap(XAButton1.UCButton)" , ref tmvarHandledException ) ;

                DiscountCodeCheck ( ) ;
            } // try
            catch ( Exception tmvarCatchedException )
            {
                tmvarException = tmvarCatchedException ;
            } // catch ( Exception tmvarCatchedException )

            CExceptionService
            . AfterBodyProcess ( MethodErrorHandleTypesEnum . ElementHandle
            , this , tmvarException , tmvarHandledException
            , tmvarObjectsForLog , tmvarInternalException ) ;
        } // private void MclsDiscountCheckButton_OnButtonTap ( UCButton iSender )

        /// <summary>
        /// Runs when the user finishes entering text in the discount input.
        /// </summary>
        private void MclsDiscountCodeInput_OnCompleted ( UCInput iSender )
        {
            Object [ , ] tmvarObjectsForLog = { { "iSender" , iSender } } ;
            Exception tmvarException = null ;
            CException tmvarInternalException = null ;
            CException tmvarHandledException = null ;

            try
            {
                CExceptionService
                .BeforeBodyProcess ( MethodErrorHandleTypesEnum . ElementHandle
                , this , typeof ( UCContentSkin )
                , "MclsDiscountCodeInput_OnCompleted(XAInput1.UCInput)" , ref tmvarHandledException ) ;

                #region Убираем фокус с поля
                // Focus is removed before the check, so the field does not stay in edit mode while
                // the buttons are disabled.
                mclsDiscountCodeInput . FocusUnset ( ) ;
                #endregion

                DiscountCodeCheck ( ) ;
            } // try
            catch ( Exception tmvarCatchedException )
            {
                tmvarException = tmvarCatchedException ;
            } // catch ( Exception tmvarCatchedException )

            CExceptionService
            . AfterBodyProcess ( MethodErrorHandleTypesEnum . ElementHandle
            , this , tmvarException , tmvarHandledException
            , tmvarObjectsForLog , tmvarInternalException ) ;
        } // private void MclsDiscountCodeInput_OnCompleted ( UCInput iSender )

        /// <summary>
        /// Shared by the button tap and input completion. A non-blank code disables both buttons
        /// and raises the discount-check event with the raw input text.
        /// </summary>
        private void DiscountCodeCheck ( )
        {
            Object [ , ] tmvarObjectsForLog = null ;
            Exception tmvarException = null ;
            CException tmvarInternalException = null ;
            CException tmvarHandledException = null ;

            try
            {
                CExceptionService
                .BeforeBodyProcess ( MethodErrorHandleTypesEnum . SimpleMethod
                , this , typeof ( UCContentSkin )
                , "DiscountCodeCheck()" , ref tmvarHandledException ) ;

                #region Если код скидки не пустой - выполняем проверку
                // A blank or whitespace-only code does nothing: no event is raised and the buttons
                // stay enabled.
                if ( String . IsNullOrWhiteSpace ( mclsDiscountCodeInput . Text ) == false )
                {
                    #region Отключаем кнопки
                    // Disabling both buttons first stops a purchase or a second check while the
                    // first check is pending. The only code in this class that enables them again
                    // is SettingsApply.
                    mclsPurchaseButton . IsEnabledSet ( false ) ;
                    mclsDiscountCheckButton . IsEnabledSet ( false ) ;
                    #endregion

                    // The text is passed as typed, without trimming, so surrounding spaces reach
                    // the handler.
                    OnDiscountCodeCheckInvoke ( mclsDiscountCodeInput . Text ) ;
                } // if ( String . IsNullOrWhiteSpace ( mclsDiscountCodeInput . Text ) == false )
                #endregion
            } // try
            catch ( Exception tmvarCatchedException )
            {
                tmvarException = tmvarCatchedException ;
            } // catch ( Exception tmvarCatchedException )

            CExceptionService
            . AfterBodyProcess ( MethodErrorHandleTypesEnum . SimpleMethod
            , this , tmvarException , tmvarHandledException
            , tmvarObjectsForLog , tmvarInternalException ) ;
        } // private void DiscountCodeCheck( )

        /// <summary>
        /// Tap handler for the purchase button.
        /// </summary>
        private void MclsPurchaseButton_OnButtonTap ( UCButton iSender )
        {
            Object [ , ] tmvarObjectsForLog = { { "iSender" , iSender } } ;
            Exception tmvarException = null ;
            CException tmvarInternalException = null ;
            CException tmvarHandledException = null ;

            try
            {
                CExceptionService
                .BeforeBodyProcess ( MethodErrorHandleTypesEnum . ElementHandle
                , this , typeof ( UCContentSkin )
                , "MclsPurchaseButton_OnButtonTap(XAButton1.UCButton)" , ref tmvarHandledException ) ;

                // Always buys the first product in the stored settings. Unset settings or an empty
                // list throw, and the exception goes to AfterBodyProcess.
                OnPurchaseInvoke ( mclsSettings . ProductsToPurchase [ 0 ] ) ;
            } // try
            catch ( Exception tmvarCatchedException )
            {
                tmvarException = tmvarCatchedException ;
            } // catch ( Exception tmvarCatchedException )

            CExceptionService
            . AfterBodyProcess ( MethodErrorHandleTypesEnum . ElementHandle
            , this , tmvarException , tmvarHandledException
            , tmvarObjectsForLog , tmvarInternalException ) ;
        } // private void MclsPurchaseButton_OnButtonTap ( UCButton iSender )
        #endregion

        #region Event handlers
        /// <summary>
        /// Lays the controls out from top to bottom in a width of iWidth and a height of iHeight.
        /// All widths and heights come from the size provider, and each control is centred
        /// horizontally. It uses the child fields, so it expects SettingsApply to have created
        /// them; before that they are null and the body throws into the wrapper.
        /// </summary>
        public override void Resize ( Double iWidth , Double iHeight )
        {
            Object [ , ] tmvarObjectsForLog = { { "iWidth" , iWidth } , { "iHeight" , iHeight } } ;
            Exception tmvarException = null ;
            CException tmvarInternalException = null ;
            CException tmvarHandledException = null ;

            try
            {
                CExceptionService
                .BeforeBodyProcess ( MethodErrorHandleTypesEnum . ExternalTryCatch
                , this , typeof ( UCContentSkin ) , "Resize(System.Double, System.Double)"
                , ref tmvarHandledException ) ;

                // Running top edge for the next control, advanced after each section.
                Double tmvarYPosition = 0 ;

                // Sizes and fonts are read on every resize, so a change in the providers takes
                // effect at the next layout.
                SPurchasePageSizes tmvarPurchasePageSizes = CSizeProvider
                    . PurchasePageSkinSizesGet ( ) ;

                SPurchasePageFonts tmvarPurchasePageFonts = CFontProvider
                    . PurchasePageFontsGet ( ) ;

                // Fonts are applied here rather than in SettingsApply, because the text
                // measurements below depend on them.
                CFontManager . FontSettingsApply ( mclsDescription , tmvarPurchasePageFonts . CaptionFonts ) ;

                CFontManager . FontSettingsApply ( mclsPrice , tmvarPurchasePageFonts . PriceFonts ) ;

                #region Применяем размеры поля для ввода кода скидки
                // The current input settings are read, changed and written back, so the
                // placeholder, colours and alignment set in SettingsApply are kept while only the
                // font changes.
                SInputSettings tmvarInputSettings = mclsDiscountCodeInput . SettingsGet ( ) ;
                tmvarInputSettings . FontSettings = tmvarPurchasePageFonts . InputFonts ;
                mclsDiscountCodeInput . SettingsApply ( tmvarInputSettings ) ;
                #endregion

                Double tmvarCurrentHeight = 0 ;

                SDeviceInformation tmvarInformation = CDeviceInformation . DeviceInformation ;

                // When the device lies face up or face down, or the page is taller than it is
                // wide, the caption shrinks to its measured text height. Otherwise it takes the
                // full box height.
                if ( tmvarInformation . CurrentOrientation == DisplayOrientationEnum . FaceDown
                || tmvarInformation . CurrentOrientation == DisplayOrientationEnum . FaceUp
                || tmvarInformation . PageRectLogicalPixels . Width
                < tmvarInformation . PageRectLogicalPixels . Height )
                {
                    // Measured at the caption box width, then capped at the box height so long
                    // text cannot grow past its slot.
                    tmvarCurrentHeight = mclsDescription
                        . TextHeightGet ( tmvarPurchasePageSizes . ContentCaptionSize . Width ) ;

                    tmvarCurrentHeight = Math . Min ( tmvarCurrentHeight
                        , tmvarPurchasePageSizes . ContentCaptionSize . Height ) ;
                } // if ( tmvarInformation . CurrentOrientation == DisplayOrientationEnum . FaceDown...
                else
                {
                    tmvarCurrentHeight = tmvarPurchasePageSizes . ContentCaptionSize . Height ;
                } // else if ( tmvarInformation . CurrentOrientation == DisplayOrientationEnum . FaceDown...

                // The caption is centred vertically inside its box. Example: iWidth 400, box
                // 300×120, text height 80, top margin 10 gives x = floor(100/2) = 50, y =
                // floor(40/2) + 10 = 30, and a 300×80 rectangle. A missing margin counts as 0.
                SRect tmvarCaptionRect = new SRect ( Math . Floor ( ( iWidth
                    - tmvarPurchasePageSizes . ContentCaptionSize . Width ) / 2 )
                    , Math . Floor ( ( tmvarPurchasePageSizes . ContentCaptionSize . Height
                    - tmvarCurrentHeight ) / 2 )
                    + tmvarPurchasePageSizes . ContentCaptionMargins . Top . GetValueOrDefault ( )
                    , tmvarPurchasePageSizes . ContentCaptionSize . Width , tmvarCurrentHeight ) ;

                mclsDescription . SizeAndPositionSet ( tmvarCaptionRect ) ;

                // The next section starts below the full box height, not below the possibly
                // shorter caption. With the example above and a bottom margin of 5, the position
                // becomes 10 + 120 + 5 = 135.
                tmvarYPosition += tmvarPurchasePageSizes . ContentCaptionMargins . Top . GetValueOrDefault ( )
                + tmvarPurchasePageSizes . ContentCaptionSize . Height
                + tmvarPurchasePageSizes . ContentCaptionMargins . Bottom . GetValueOrDefault ( ) ;

                #region Resize discount code input
                // The input sits at the running position plus its own top margin, at the fixed
                // size from the provider.
                SRect tmvarDiscountCodeInputRect = new SRect ( Math . Floor ( ( iWidth
                - tmvarPurchasePageSizes . ContentDiscountCodeSize . Width ) / 2 )
                , tmvarYPosition + tmvarPurchasePageSizes . ContentDiscountCodeMargins . Top
                . GetValueOrDefault ( )
                , tmvarPurchasePageSizes . ContentDiscountCodeSize . Width
                , tmvarPurchasePageSizes . ContentDiscountCodeSize . Height ) ;

                mclsDiscountCodeInput . SizeAndPositionSet ( tmvarDiscountCodeInputRect ) ;

                // After the input is positioned it is told its new size, so it can lay out its own
                // contents. The check button follows the same pattern.
                mclsDiscountCodeInput . Resize ( tmvarDiscountCodeInputRect . Width
                , tmvarDiscountCodeInputRect . Height ) ;

                // The next control starts below the input's bottom edge plus its bottom margin.
                tmvarYPosition = tmvarDiscountCodeInputRect . Bottom
                + tmvarPurchasePageSizes . ContentDiscountCodeMargins . Bottom . GetValueOrDefault ( ) ;
                #endregion

                #region Resize discount code check button
                // The check button stacks directly under the input in the same way.
                SRect tmvarDiscountCheckPriceButtonRect = new SRect ( Math . Floor ( ( iWidth
                - tmvarPurchasePageSizes . ContentCheckButtonSize . Width ) / 2 )
                , tmvarYPosition + tmvarPurchasePageSizes . ContentCheckButtonMargins . Top
                . GetValueOrDefault ( )
                , tmvarPurchasePageSizes . ContentCheckButtonSize . Width
                , tmvarPurchasePageSizes . ContentCheckButtonSize . Height ) ;

                mclsDiscountCheckButton . SizeAndPositionSet ( tmvarDiscountCheckPriceButtonRect ) ;

                mclsDiscountCheckButton . Resize ( tmvarDiscountCheckPriceButtonRect . Width
                , tmvarDiscountCheckPriceButtonRect . Height ) ;

                tmvarYPosition = tmvarDiscountCheckPriceButtonRect . Bottom
                + tmvarPurchasePageSizes . ContentCheckButtonMargins . Bottom . GetValueOrDefault ( ) ;
                #endregion

                #region Resize purchase button
                SRect tmvarPurchaseButtonRect = default ( SRect ) ;

                // A purchase-button top margin means the button stacks under the check button.
                // With no top margin, the button is pinned to the bottom of the content area
                // instead.
                if ( tmvarPurchasePageSizes . ContentPurchaseButtonMargins . Top != null )
                {
                    tmvarPurchaseButtonRect = new SRect ( Math . Floor ( ( iWidth
                    - tmvarPurchasePageSizes . ContentPurchaseButtonSize . Width ) / 2 )
                    , tmvarYPosition + tmvarPurchasePageSizes . ContentPurchaseButtonMargins
                    . Top . Value
                    , tmvarPurchasePageSizes . ContentPurchaseButtonSize . Width
                    , tmvarPurchasePageSizes . ContentPurchaseButtonSize . Height ) ;
                }
                else
                {
                    // Bottom-anchored placement: y = iHeight − bottom margin − button height. For
                    // example, 600 − 20 − 50 = 530.
                    tmvarPurchaseButtonRect = new SRect ( Math . Floor ( ( iWidth
                    - tmvarPurchasePageSizes . ContentPurchaseButtonSize . Width ) / 2 )
                    , iHeight - tmvarPurchasePageSizes . ContentPurchaseButtonMargins
                    . Bottom . GetValueOrDefault ( ) - tmvarPurchasePageSizes . ContentPurchaseButtonSize . Height
                    , tmvarPurchasePageSizes . ContentPurchaseButtonSize . Width
                    , tmvarPurchasePageSizes . ContentPurchaseButtonSize . Height ) ;
                } // else if ( tmvarPurchasePageSizes . ContentPurchaseButtonMargins . Top != null )

                mclsPurchaseButton . SizeAndPositionSet ( tmvarPurchaseButtonRect ) ;

                mclsPurchaseButton . Resize ( tmvarPurchaseButtonRect . Width
                , tmvarPurchaseButtonRect . Height ) ;
                #endregion

                #region Resize price
                // The price rectangle is sized to its text: width from the text's own width, then
                // height measured at that width.
                Double tmvarPriceTextLength = mclsPrice . TextWidthGet ( ) ;

                Double tmvarPriceTextHeight = mclsPrice . TextHeightGet ( tmvarPriceTextLength ) ;

                // The price is centred in the gap between the check button's bottom and the
                // purchase button's top. Example: check bottom 300, purchase top 530, text height
                // 30 gives y = floor((530 + 300 − 30) / 2) = 400, so the text spans 400–430 around
                // the gap's midpoint of 415. This needs the purchase button to be placed first.
                SRect tmvarPriceRect = new SRect ( Math . Floor ( ( iWidth - tmvarPriceTextLength ) / 2 )
                , Math . Floor ( ( tmvarPurchaseButtonRect . Top + tmvarDiscountCheckPriceButtonRect . Bottom
                - tmvarPriceTextHeight ) / 2 )
                , tmvarPriceTextLength
                , tmvarPriceTextHeight ) ;

                mclsPrice . SizeAndPositionSet ( tmvarPriceRect ) ;
                #endregion
            } // try
            catch ( Exception tmvarCatchedException )
            {
                tmvarException = tmvarCatchedException ;
            } // catch ( Exception tmvarCatchedException )

            CExceptionService
            . AfterBodyProcess ( MethodErrorHandleTypesEnum . ExternalTryCatch
            , this , tmvarException , tmvarHandledException
            , tmvarObjectsForLog , tmvarInternalException ) ;
        } // public override void Resize ( Double iWidth , Double iHeight )

        /// <summary>
        /// Shared error handler for all five child controls. It passes the child's exception on
        /// through this skin's own error path.
        /// </summary>
        private void Handler_OnErrorOccurred ( IExceptionHandle iSender , CException iException )
        {
            Object [ , ] tmvarObjectsForLog = { { "iSender" , iSender } , { "iException" , iException } } ;
            Exception tmvarException = null ;
            CException tmvarInternalException = null ;
            CException tmvarHandledException = null ;

            try
            {
                CExceptionService
                .BeforeBodyProcess ( MethodErrorHandleTypesEnum . ElementHandle
                , this , typeof ( UCContentSkin ) ,
                "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)"
                , ref tmvarHandledException ) ;

                #region Re-Raise exception
                // Raises the child's exception as coming from this skin, so whoever listens to
                // this skin's errors also sees errors from its children.
                CExceptionService . OnErrorOccurredNotIsolationHandle ( this , iException ) ;
                #endregion
            } // try
            catch ( Exception tmvarCatchedException )
            {
                tmvarException = tmvarCatchedException ;
            } // catch ( Exception tmvarCatchedException )

            CExceptionService
            . AfterBodyProcess ( MethodErrorHandleTypesEnum . ElementHandle
            , this , tmvarException , tmvarHandledException
            , tmvarObjectsForLog , tmvarInternalException ) ;
        } // private void Handler_OnErrorOccurred ( IExceptionHandle iSender , CException iException )
        #endregion

        #region Internal IChildObjectsDisposeMethod
        /// <summary>
        /// Releases the five child controls and clears their fields. After this, Resize and the
        /// event handlers find null fields.
        /// </summary>
        void IChildObjectsDisposeMethod . ChildObjectsDispose ( )
        {
            Object [ , ] tmvarObjectsForLog = null ;
            Exception tmvarException = null ;
            CException tmvarInternalException = null ;
            CException tmvarHandledException = null ;

            try
            {
                CExceptionService
                .BeforeBodyProcess ( MethodErrorHandleTypesEnum . DisposeResources
                , this , typeof ( UCContentSkin )
                , "IChildObjectsDisposeMethod.ChildObjectsDispose()" , ref tmvarHandledException ) ;

                #region Чистим кнопку перехода к покупкам
                // Each child is disposed through the exception service and then set to null, so
                // nothing here still refers to a released control.
                CExceptionService . ObjectDispose ( mclsPurchaseButton , true ) ;
                mclsPurchaseButton = null ;
                #endregion
                #region Чистим поле ввода скидочного кода
                CExceptionService . ObjectDispose ( mclsDiscountCodeInput , true ) ;
                mclsDiscountCodeInput = null ;
                #endregion
                #region Чистим кнопку проверки скидочных кодов
                CExceptionService . ObjectDispose ( mclsDiscountCheckButton , true ) ;
                mclsDiscountCheckButton = null ;
                #endregion
                #region Чистим поле отображения цены продукта
                CExceptionService . ObjectDispose ( mclsPrice , true ) ;
                mclsPrice = null ;
                #endregion
                #region Чистим поле отображения информации по продукту
                CExceptionService . ObjectDispose ( mclsDescription , true ) ;
                mclsDescription = null ;
                #endregion
            } // try
            catch ( Exception tmvarCatchedException )
            {
                tmvarException = tmvarCatchedException ;
            } // catch ( Exception tmvarCatchedException )

            CExceptionService
            . AfterBodyProcess ( MethodErrorHandleTypesEnum . DisposeResources
            , this , tmvarException , tmvarHandledException
            , tmvarObjectsForLog , tmvarInternalException ) ;
        } // void IChildObjectsDisposeMethod . ChildObjectsDispose ( )
        #endregion

        #region Abstract methods implementation
        /// <summary>
        /// Reports that the width is not fixed. The wrapper only logs; the result is always false.
        /// </summary>
        public override Boolean IsFixedWidth ( )
        {
            Object [ , ] tmvarObjectsForLog = null ;
            Exception tmvarException = null ;
            CException tmvarInternalException = null ;
            CException tmvarHandledException = null ;

            try
            {
                CExceptionService
                .BeforeBodyProcess ( MethodErrorHandleTypesEnum . ExternalTryCatch
                , this , typeof ( UCContentSkin ) , "IsFixedWidth()" , ref tmvarHandledException ) ;
            } // try
            catch ( Exception tmvarCatchedException )
            {
                tmvarException = tmvarCatchedException ;
            } // catch ( Exception tmvarCatchedException )

            CExceptionService
            . AfterBodyProcess ( MethodErrorHandleTypesEnum . ExternalTryCatch
            , this , tmvarException , tmvarHandledException
            , tmvarObjectsForLog , tmvarInternalException ) ;

            return false ;
        } // public override Boolean IsFixedWidth ( )

        /// <summary>
        /// Reports that the height is not fixed, so the owner chooses the height passed to Resize.
        /// </summary>
        public override Boolean IsFixedHeight ( )
        {
            Object [ , ] tmvarObjectsForLog = null ;
            Exception tmvarException = null ;
            CException tmvarInternalException = null ;
            CException tmvarHandledException = null ;

            try
            {
                CExceptionService
                .BeforeBodyProcess ( MethodErrorHandleTypesEnum . ExternalTryCatch
                , this , typeof ( UCContentSkin ) , "IsFixedHeight()" , ref tmvarHandledException ) ;
            } // try
            catch ( Exception tmvarCatchedException )
            {
                tmvarException = tmvarCatchedException ;
            } // catch ( Exception tmvarCatchedException )

            CExceptionService
            . AfterBodyProcess ( MethodErrorHandleTypesEnum . ExternalTryCatch
            , this , tmvarException , tmvarHandledException
            , tmvarObjectsForLog , tmvarInternalException ) ;

            return false ;
        } // public override Boolean IsFixedHeight ( )

        /// <summary>
        /// Fixed width is not used, because IsFixedWidth returns false; the value is always 0.
        /// </summary>
        public override Double FixedWidthGet ( )
        {
            Object [ , ] tmvarObjectsForLog = null ;
            Exception tmvarException = null ;
            CException tmvarInternalException = null ;
            CException tmvarHandledException = null ;

            try
            {
                CExceptionService
                .BeforeBodyProcess ( MethodErrorHandleTypesEnum . ExternalTryCatch
                , this , typeof ( UCContentSkin ) , "FixedWidthGet()" , ref tmvarHandledException ) ;
            } // try
            catch ( Exception tmvarCatchedException )
            {
                tmvarException = tmvarCatchedException ;
            } // catch ( Exception tmvarCatchedException )

            CExceptionService
            . AfterBodyProcess ( MethodErrorHandleTypesEnum . ExternalTryCatch
            , this , tmvarException , tmvarHandledException
            , tmvarObjectsForLog , tmvarInternalException ) ;

            return 0 ;
        } // public override Double FixedWidthGet ( )

        /// <summary>
        /// Always 0 whatever iWidth is, matching IsFixedHeight returning false.
        /// </summary>
        public override Double FixedHeightGet ( Double iWidth )
        {
            Object [ , ] tmvarObjectsForLog = { { "iWidth" , iWidth } } ;
            Exception tmvarException = null ;
            CException tmvarInternalException = null ;
            CException tmvarHandledException = null ;

            try
            {
                CExceptionService
                .BeforeBodyProcess ( MethodErrorHandleTypesEnum . ExternalTryCatch
                , this , typeof ( UCContentSkin ) , "FixedHeightGet(System.Double)" , ref tmvarHandledException ) ;
            } // try
            catch ( Exception tmvarCatchedException )
            {
                tmvarException = tmvarCatchedException ;
            } // catch ( Exception tmvarCatchedException )

            CExceptionService
            . AfterBodyProcess ( MethodErrorHandleTypesEnum . ExternalTryCatch
            , this , tmvarException , tmvarHandledException
            , tmvarObjectsForLog , tmvarInternalException ) ;

            return 0 ;
        } // public override Double FixedHeightGet ( Double iWidth )

        /// <summary>
        /// No minimum width is enforced; always 0.
        /// </summary>
        public override Double MinWidthGet ( )
        {
            Object [ , ] tmvarObjectsForLog = null ;
            Exception tmvarException = null ;
            CException tmvarInternalException = null ;
            CException tmvarHandledException = null ;

            try
            {
                CExceptionService
                .BeforeBodyProcess ( MethodErrorHandleTypesEnum . ExternalTryCatch
                , this , typeof ( UCContentSkin ) , "MinWidthGet()" , ref tmvarHandledException ) ;
            } // try
            catch ( Exception tmvarCatchedException )
            {
                tmvarException = tmvarCatchedException ;
            } // catch ( Exception tmvarCatchedException )

            CExceptionService
            . AfterBodyProcess ( MethodErrorHandleTypesEnum . ExternalTryCatch
            , this , tmvarException , tmvarHandledException
            , tmvarObjectsForLog , tmvarInternalException ) ;

            return 0 ;
        } // public override Double MinWidthGet ( )

        /// <summary>
        /// No minimum height is enforced for any width; always 0. Too small a height can therefore
        /// make the bottom-anchored purchase button overlap the controls above it.
        /// </summary>
        public override Double MinHeightGet ( Double iWidth )
        {
            Object [ , ] tmvarObjectsForLog = { { "iWidth" , iWidth } } ;
            Exception tmvarException = null ;
            CException tmvarInternalException = null ;
            CException tmvarHandledException = null ;

            try
            {
                CExceptionService
                .BeforeBodyProcess ( MethodErrorHandleTypesEnum . ExternalTryCatch
                , this , typeof ( UCContentSkin ) , "MinHeightGet(System.Double)" , ref tmvarHandledException ) ;
            } // try
            catch ( Exception tmvarCatchedException )
            {
                tmvarException = tmvarCatchedException ;
            } // catch ( Exception tmvarCatchedException )

            CExceptionService
            . AfterBodyProcess ( MethodErrorHandleTypesEnum . ExternalTryCatch
            , this , tmvarException , tmvarHandledException
            , tmvarObjectsForLog , tmvarInternalException ) ;

            return 0 ;
        } // public override Double MinHeightGet ( Double iWidth )
        #endregion
    } // public class UCContentSkin : AContentSkin, IChildObjectsDisposeMethod
} // namespace PGXamarinPurchasePageSkin2
