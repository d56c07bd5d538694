/*
 * Runs a purchase page: it builds its skinned child controls through a skin manager, lays them
 * out, and reports the user's purchase choice back through the page callbacks. SettingsApply must
 * run first, because it creates the skin manager and the background, caption, toolbar and content
 * skins that every other method uses. A discount-code check goes to the server on a work thread
 * and comes back on the main thread, where the accepted promo code rewrites the purchase options
 * shown by the content skin. The checked code and its promo data are kept in fields, so a later
 * purchase of a product the code covers carries that code and its ID. Layout first works out the
 * minimum size the skins need, then places caption and toolbar in a top band and centres the
 * content below them.
 */
using GalroRio;
using AIPortableApplicationService1;
using AIPortableService2;
using AIThreadingManager1;
using PGContentDataDecl1;
using PGLocalizationConstManager1;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using PGPurchasePageDecl1;
using PGPromoCodeDecl1;
using System;

namespace PGPurchasePage1
{
    /// <summary>
    /// A page whose skins come from a skin manager named in the settings; it implements
    /// IChildObjectsDisposeMethod so those skins can be released in ChildObjectsDispose.
    /// </summary>
    public class UCPurchasePage : APageContent, IChildObjectsDisposeMethod
    {
        /// <summary>
        /// Set once the skins are created, so later SettingsApply calls only refresh the content
        /// and do not create or subscribe the skins a second time.
        /// </summary>
        private bool mblnControlsCreated;

        /// <summary>
        /// Settings from the last SettingsApply; the layout, request and purchase code read the
        /// license info, products and application data from here.
        /// </summary>
        private SPurchasePageSettings mclsSettings;
        /// <summary>
        /// Hands out every skin used by the page, plus the offsets, caption texts and message box
        /// skin; it is disposed last in ChildObjectsDispose.
        /// </summary>
        private ASkinManager mclsSkinManager;

        private ABackgroundSkin mclsBackground;
        private APageCaptionSkin mclsPageCaption;
        /// <summary>
        /// Optional caption shown instead of mclsPageCaption while the promo action is active; it
        /// stays null when the skin manager provides none, so every use is null-checked.
        /// </summary>
        private APageCaptionSkin mclsPagePromoActionCaption;
        private AToolbarSkin mclsToolbar;
        private AContentSkin mclsContent;
        /// <summary>
        /// Last size given to Resize; it stays null until the first Resize, which is how the first
        /// call always lays out the page.
        /// </summary>
        private SSize? mclsSize;
        /// <summary>
        /// Discount code the server last accepted; it is set and cleared together with
        /// mclsPromoCodeData, and null means no code is applied.
        /// </summary>
        private string mstrCheckedDiscountCode;
        private SPromoCodeCheckResult3PromoCodeData mclsPromoCodeData;

        /// <summary>
        /// Chooses which of the two captions is visible and laid out, and is passed to the content
        /// skin with the promo fields below it.
        /// </summary>
        private bool mblnIsPromoActionActive;
        private DateTime mdtPromoActionStart;
        private DateTime mdtPromoActionEnd;
        private string mstrPromoActionCaption;
        private string mstrPromoActionDescription;
        private double mdblPromoActionDiscount;

        /// <summary>
        /// Takes SPurchasePageSettings, sets the promo action fields, creates the skins on the
        /// first call only, then clears any checked discount code and pushes fresh content
        /// settings.
        /// </summary>
        public override void SettingsApply(object iSettings)
        {
            using (CExceptionService.BodyProcess(MethodErrorHandleTypesEnum.Create, this, this.GetType(), "SettingsApply(System.Object)", new object[,] { { "iSettings", iSettings } }))
            {
                // A direct cast, so passing any other settings type throws InvalidCastException
                // before anything is changed.
                this.mclsSettings = (SPurchasePageSettings)iSettings;

                // The promo action is set inactive here, so after every SettingsApply the normal
                // caption is the one shown.
                this.mblnIsPromoActionActive = false;
                this.mstrPromoActionCaption = "Суперакция!";
                this.mstrPromoActionDescription = "Это такая крутая акция, что вы все будете с ночи занимать очередь, чтобы купить наш офигенный продукт!";
                this.mdblPromoActionDiscount = 30;
                // The window runs from about 3.14 days before now (Math.PI days, roughly 3 days 3
                // hours 24 minutes) to about 6.28 days after now, and is worked out again on each
                // call.
                this.mdtPromoActionStart = DateTime.Now - TimeSpan.FromDays(System.Math.PI);
                this.mdtPromoActionEnd = DateTime.Now + TimeSpan.FromDays(2 * System.Math.PI);

                if (!this.mblnControlsCreated)
                {
                    // The skin manager's class is loaded by assembly and class name from the
                    // settings, and it receives its own settings before any skin is requested from
                    // it.
                    this.mclsSkinManager = CActivator.ObjectCreate<ASkinManager>(this.mclsSettings.SkinManager.AssemblyName, this.mclsSettings.SkinManager.ClassName, null);
                    this.mclsSkinManager.OnErrorOccurred += this.Handler_OnErrorOccurred;
                    this.mclsSkinManager.SettingsApply(this.mclsSettings.SkinManager.Settings);

                    this.mclsBackground = this.mclsSkinManager.BackgroundSkinGet();
                    this.mclsBackground.OnErrorOccurred += this.Handler_OnErrorOccurred;
                    this.ChildAppend(this.mclsBackground);

                    // The caption text comes from the skin manager, not from the page settings.
                    this.mclsPageCaption = this.mclsSkinManager.PageCaptionSkinGet();
                    this.mclsPageCaption.OnErrorOccurred += this.Handler_OnErrorOccurred;
                    this.ChildAppend(this.mclsPageCaption);
                    this.mclsPageCaption.CaptionSet(this.mclsSkinManager.CaptionGet());

                    // Unlike the other skins, this one may be absent, so its subscription,
                    // appending and caption are all guarded.
                    this.mclsPagePromoActionCaption = this.mclsSkinManager.PageCaptionPromoActionSkinGet();
                    if (this.mclsPagePromoActionCaption != null)
                    {
                        this.mclsPagePromoActionCaption.OnErrorOccurred += this.Handler_OnErrorOccurred;
                        this.ChildAppend(this.mclsPagePromoActionCaption);
                        this.mclsPagePromoActionCaption.CaptionSet(this.mclsSkinManager.PromoActionCaptionGet());
                    }

                    this.mclsToolbar = this.mclsSkinManager.ToolbarSkinGet();
                    this.mclsToolbar.OnErrorOccurred += this.Handler_OnErrorOccurred;
                    this.ChildAppend(this.mclsToolbar);

                    this.mclsToolbar.OnButtonClick += this.Toolbar_OnButtonClick;
                    // The toolbar gets a single Back button at position 0; Toolbar_OnButtonClick
                    // acts on that button type only.
                    SPageCaptionToolbarSkinSettings clsToolbarSkinSettings = new SPageCaptionToolbarSkinSettings();

                    SPageCaptionToolbarButtonSkinSettings clsToolbarButtonSkinSettings = new SPageCaptionToolbarButtonSkinSettings();
                    clsToolbarButtonSkinSettings.Position = 0;
                    clsToolbarButtonSkinSettings.Type = PageCaptionToolbarButtonTypesEnum.Back;
                    clsToolbarSkinSettings.Buttons.Add(clsToolbarButtonSkinSettings);
                    this.mclsToolbar.SettingsApply(clsToolbarSkinSettings);

                    this.mclsContent = this.mclsSkinManager.ContentSkinGet();
                    this.mclsContent.OnErrorOccurred += this.Handler_OnErrorOccurred;
                    // The content skin raises the page's three user actions: purchase,
                    // discount-code check and end of the promo action.
                    this.mclsContent.OnPurchase += this.Content_OnPurchase;
                    this.mclsContent.OnDiscountCodeCheck += this.Content_OnDiscountCodeCheck;
                    this.mclsContent.OnPromoActionEnded += this.Content_OnPromoActionEnded;
                    this.ChildAppend(this.mclsContent);

                    this.mblnControlsCreated = true;
                }

                // Any earlier accepted code is dropped on every SettingsApply, so the content is
                // shown without a discount and a purchase carries no code until a new check
                // succeeds.
                this.mstrCheckedDiscountCode = null;
                this.mclsPromoCodeData = null;
                SContentSkinSettings clsContentSkinSettings = this.ContentSettingsGet();
                this.mclsContent.SettingsApply(clsContentSkinSettings);

                // The two captions are kept mutually exclusive: exactly the one that matches
                // mblnIsPromoActionActive is visible when it exists.
                if (this.mclsPageCaption != null)
                    this.mclsPageCaption.Visible = !this.mblnIsPromoActionActive;
                if (this.mclsPagePromoActionCaption != null)
                    this.mclsPagePromoActionCaption.Visible = this.mblnIsPromoActionActive;
            }
        }

        /// <summary>
        /// Builds the content skin settings from the page settings and the current checked code and
        /// promo fields; SettingsApply and Content_OnPromoActionEnded both use it, so the content
        /// always gets the same full set of values.
        /// </summary>
        private SContentSkinSettings ContentSettingsGet()
        {
            using (CExceptionService.BodyProcess(MethodErrorHandleTypesEnum.Get, this, this.GetType(), "ContentSettingsGet()"))
            {
                SContentSkinSettings clsResult = new SContentSkinSettings();
                clsResult.LicenseInfo = this.mclsSettings.LicenseInfo;
                clsResult.CheckedDiscountCode = this.mstrCheckedDiscountCode;
                clsResult.ProductsToPurchase = this.mclsSettings.ProductsToPurchase;
                clsResult.IsPromoActionActive = this.mblnIsPromoActionActive;
                clsResult.PromoActionCaption = this.mstrPromoActionCaption;
                clsResult.PromoActionDescription = this.mstrPromoActionDescription;
                clsResult.PromoActionDiscount = this.mdblPromoActionDiscount;
                clsResult.PromoActionStart = this.mdtPromoActionStart;
                clsResult.PromoActionEnd = this.mdtPromoActionEnd;

                return clsResult;
            }
        }

        /// <summary>
        /// Maps the runtime platform to the store kind sent with the promo code request: Android to
        /// Google Play, iOS to the App Store, and Windows Phone 8 or Windows 8.1 to Microsoft.
        /// </summary>
        private PromoCodeCheck3StoreTypesEnum SourceTypeConvert(RuntimeTypesEnum iSourceType)
        {
            using (CExceptionService.BodyProcess(MethodErrorHandleTypesEnum.Get, this, this.GetType(), "SourceTypeConvert(GalroRio.RuntimeTypesEnum)", new object[,] { { "iSourceType", iSourceType } }))
            {
                PromoCodeCheck3StoreTypesEnum enmResult = PromoCodeCheck3StoreTypesEnum.Unknown;

                switch (iSourceType)
                {
                    case RuntimeTypesEnum.Android_ARM:
                        enmResult = PromoCodeCheck3StoreTypesEnum.GooglePlay;
                        break;
                    case RuntimeTypesEnum.iOS_ARM:
                        enmResult = PromoCodeCheck3StoreTypesEnum.AppStore;
                        break;
                    case RuntimeTypesEnum.WindowsPhone8_x86:
                    case RuntimeTypesEnum.Windows81_x86:
                        enmResult = PromoCodeCheck3StoreTypesEnum.Microsoft;
                        break;
                    // Any other runtime goes to SystemExceptionThrow; Unknown is returned only if
                    // that call returns.
                    default:
                        CExceptionService.SystemExceptionThrow("Тип магазина не поддерживается", "Тип магазина", iSourceType);
                        break;
                }

                return enmResult;
            }
        }

        /// <summary>
        /// Checks a discount code with the server and, if the code is accepted, swaps in the store
        /// products it unlocks; blank or whitespace codes are ignored without any request.
        /// </summary>
        private void Content_OnDiscountCodeCheck(AContentSkin iSender, string iDiscountCode)
        {
            using (CExceptionService.BodyProcess(MethodErrorHandleTypesEnum.Handle, this, this.GetType(), "Content_OnDiscountCodeCheck(PGPurchasePage1.AContentSkin, System.String)", new object[,] { { "iSender", iSender }, { "iDiscountCode", iDiscountCode } }))
            {
                if (!string.IsNullOrWhiteSpace(iDiscountCode))
                {
                    SPromoCodeCheck3Params clsRequestParams = new SPromoCodeCheck3Params();
                    clsRequestParams.UserID = this.mclsSettings.ApplicationData.CurrentUser.ID;
                    clsRequestParams.DeviceID = this.mclsSettings.ApplicationData.DeviceID;
                    clsRequestParams.PromoCode = iDiscountCode;
                    // The store type is worked out here, on the calling thread, so an unsupported
                    // runtime fails before any work thread starts.
                    clsRequestParams.StoreType = this.SourceTypeConvert(CExceptionService.RuntimeType);
                    SPromoCodeCheck3Result clsRequestResult = null;

                    // The request runs on a work thread; clsRequestResult is captured by both
                    // lambdas and stays null if the request throws.
                    CThreadingManager.WorkThreadCodeExecute(this, () =>
                        {
                            try
                            {
                                clsRequestResult = (SPromoCodeCheck3Result)CRequestManager.UniqueRequestExecute(CPolyglotConst.SERVERLOGIC_URL, CPolyglotConst.SERVERREQUEST_TIMEOUT, "PGPromoCodeManager1", "PGPromoCodeManager1.CPromoCodeCheck3UniqueRequest", null, clsRequestParams, SerializationModesEnum.ProtoBuf2, true);
                            }
                            catch (Exception excError)
                            {
                                // A failed request is reported with its parameters and swallowed,
                                // so the main-thread step below still runs and shows the
                                // server-not-available message.
                                CException clsException = CExceptionService.SystemExceptionCreate("Ошибка при проверке кода на скидку.");
                                clsException.ChildExceptionAdd(excError);
                                clsException.ParameterAdd("clsRequestParams", clsRequestParams);

                                CApplicationService.Current.ExceptionDataSend(clsException, null);
                            }

                            // Page fields and the content skin are only changed on the main
                            // thread, inside this second lambda.
                            CThreadingManager.AsyncMainThreadCodeExecute(this, true, () =>
                                {
                                    // A fresh content settings object is built here with the
                                    // license info and the product list; the checked code is
                                    // filled in after the promo data has been applied.
                                    SContentSkinSettings clsSettings = new SContentSkinSettings();
                                    clsSettings.LicenseInfo = this.mclsSettings.LicenseInfo;
                                    clsSettings.ProductsToPurchase = this.mclsSettings.ProductsToPurchase;

                                    // The code is accepted only if the request returned OK, is a
                                    // product-discount code, lists at least one store product, and
                                    // has no owner or an owner other than the current user; any
                                    // other result clears the stored code.
                                    if (clsRequestResult != null && clsRequestResult.ResultType == PromoCodeCheck3ResultTypesEnum.OK && clsRequestResult.PromoCodeData.Type == PromoCodeCheck3PromoCodeTypesEnum.ByeProductsDiscount && clsRequestResult.PromoCodeData.StoreProducts.Count > 0 && (clsRequestResult.PromoCodeData.OwnerID == null || clsRequestResult.PromoCodeData.OwnerID.ObjectID != clsRequestParams.UserID))
                                    {
                                        this.mstrCheckedDiscountCode = iDiscountCode;
                                        this.mclsPromoCodeData = clsRequestResult.PromoCodeData;

                                        // Each discounted product replaces the option whose
                                        // ProductID equals its OldStoreProductID. For example,
                                        // with OldStoreProductID "A" and NewStoreProductID "B",
                                        // the "A" option becomes "B" with B's captions. When there
                                        // is no old ID or no match, a new option is appended at
                                        // the given Position.
                                        foreach (SPromoCodeCheck3ResultStoreProductData clsStoreProductData in clsRequestResult.PromoCodeData.StoreProducts)
                                        {
                                            SPurchaseOption clsSettingsStoreProductData = null;
                                            if (clsStoreProductData.OldStoreProductID != null)
                                            {
                                                foreach (SPurchaseOption clsSettingsProductsToPurchase in clsSettings.ProductsToPurchase)
                                                {
                                                    if (clsSettingsProductsToPurchase.ProductID == clsStoreProductData.OldStoreProductID)
                                                    {
                                                        clsSettingsStoreProductData = clsSettingsProductsToPurchase;
                                                        break;
                                                    }
                                                }
                                            }

                                            // Products whose new ID is missing from the
                                            // application's store product table are skipped, so no
                                            // option is created or changed for them.
                                            if (this.mclsSettings.ApplicationData.ApplicationVersionData.StoreProducts.ContainsKey(clsStoreProductData.NewStoreProductID))
                                            {
                                                SPurchaseOption clsPurchaseOption;

                                                if (clsSettingsStoreProductData == null)
                                                {
                                                    clsPurchaseOption = new SPurchaseOption();
                                                    clsPurchaseOption.OrderIndex = clsStoreProductData.Position;
                                                    clsSettings.ProductsToPurchase.Add(clsPurchaseOption);
                                                }
                                                else
                                                {
                                                    clsPurchaseOption = clsSettingsStoreProductData;
                                                }

                                                clsPurchaseOption.ProductID = clsStoreProductData.NewStoreProductID;

                                                // Captions, title and description are taken from the
                                                // local store product data, not from the server
                                                // response.
                                                SClientStoreProductData clsClientStoreProductData = this.mclsSettings.ApplicationData.ApplicationVersionData.StoreProducts[clsStoreProductData.NewStoreProductID];

                                                clsPurchaseOption.ShortCaption = clsClientStoreProductData.Caption;
                                                clsPurchaseOption.Title = clsClientStoreProductData.StoreProductTitle;
                                                clsPurchaseOption.Description = clsClientStoreProductData.StoreProductDescription;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        this.mstrCheckedDiscountCode = null;
                                        this.mclsPromoCodeData = null;
                                    }

                                    // The content skin is updated even when the check fails, so a
                                    // rejected code also removes any discount shown earlier.
                                    clsSettings.CheckedDiscountCode = this.mstrCheckedDiscountCode;
                                    this.mclsContent.SettingsApply(clsSettings);

                                    // Exactly one message is picked for each failure; an accepted
                                    // code leaves it null, so no message box appears on success.
                                    string strErrorMessage = null;

                                    if (clsRequestResult == null)
                                        strErrorMessage = CConstManager.Common.MESSAGEBOX_DESCRIPTION_SERVER_NOT_AVAILABLE;
                                    else if (clsRequestResult.ResultType == PromoCodeCheck3ResultTypesEnum.LateDateBegin)
                                        strErrorMessage = CConstManager.PurchasePageConst.MESSAGEBOX_DESCRIPTION_PROMOCODE_GREAT_ENDDATE;
                                    else if (clsRequestResult.ResultType == PromoCodeCheck3ResultTypesEnum.NotStartDateBegin)
                                        strErrorMessage = CConstManager.PurchasePageConst.MESSAGEBOX_DESCRIPTION_PROMOCODE_LESS_BEGINDATE;
                                    else if (clsRequestResult.ResultType == PromoCodeCheck3ResultTypesEnum.NotFound)
                                        strErrorMessage = CConstManager.PurchasePageConst.MESSAGEBOX_DESCRIPTION_PROMOCODE_NOTFOUND;
                                    else if (clsRequestResult.ResultType == PromoCodeCheck3ResultTypesEnum.Paused)
                                        strErrorMessage = CConstManager.PurchasePageConst.MESSAGEBOX_DESCRIPTION_PROMOCODE_PAUSE;
                                    else if (clsRequestResult.ResultType == PromoCodeCheck3ResultTypesEnum.ReachConsumersMaxCount)
                                        strErrorMessage = CConstManager.PurchasePageConst.MESSAGEBOX_DESCRIPTION_PROMOCODE_REACH_CONSUMERS_MAXCOUNT;
                                    else if (clsRequestResult.ResultType == PromoCodeCheck3ResultTypesEnum.OK)
                                        if (clsRequestResult.PromoCodeData.OwnerID != null && clsRequestResult.PromoCodeData.OwnerID.ObjectID == clsRequestParams.UserID)
                                            strErrorMessage = CConstManager.PurchasePageConst.MESSAGEBOX_DESCRIPTION_PROMOCODE_YOU_ARE_OWNER;
                                        else if (clsRequestResult.PromoCodeData.Type != PromoCodeCheck3PromoCodeTypesEnum.ByeProductsDiscount || clsRequestResult.PromoCodeData.StoreProducts.Count == 0)
                                            strErrorMessage = CConstManager.PurchasePageConst.MESSAGEBOX_DESCRIPTION_PROMOCODE_NOTSUPPORT;

                                    if (strErrorMessage != null)
                                        CPolyglotCommonLogic.OneButtonMessageBoxShow(this.mclsSkinManager.MessageBoxSkinGet(), CConstManager.Common.MESSAGEBOX_CAPTION_ATTENTION, strErrorMessage, MessageBoxTypesEnum.Information_OK);
                                });
                        });
                }
            }
        }

        /// <summary>
        /// Ends the page with a purchase result for the chosen option, adding the checked discount
        /// code and promo code ID only when that option's product is one the promo code covers.
        /// </summary>
        private void Content_OnPurchase(AContentSkin iSender, SPurchaseOption iPurchaseOption)
        {
            using (CExceptionService.BodyProcess(MethodErrorHandleTypesEnum.Handle, this, this.GetType(), "Content_OnPurchase(PGPurchasePage1.AContentSkin, PGPurchasePage1.SPurchaseOption)", new object[,] { { "iSender", iSender }, { "iPurchaseOption", iPurchaseOption } }))
            {
                SPurchasePageResult clsResult = new SPurchasePageResult();
                clsResult.Purchase = true;
                clsResult.PurchaseOption = iPurchaseOption;

                if (this.mclsPromoCodeData != null)
                    foreach (SPromoCodeCheck3ResultStoreProductData clsStoreProductData in this.mclsPromoCodeData.StoreProducts)
                        if (clsStoreProductData.NewStoreProductID == iPurchaseOption.ProductID)
                        {
                            clsResult.DiscountCode = this.mstrCheckedDiscountCode;
                            clsResult.PromoCodeID = this.mclsPromoCodeData.ID;
                            break;
                        }

                // Passing a result to Back is how the page hands the purchase to its caller; the
                // Back button passes null instead.
                this.Callbacks.Back(clsResult);
            }
        }

        /// <summary>
        /// Switches the page out of promo mode once the content skin reports that the promo action
        /// has ended, then re-applies the content settings and lays the page out again.
        /// </summary>
        private void Content_OnPromoActionEnded(AContentSkin iSender)
        {
            using (CExceptionService.BodyProcess(MethodErrorHandleTypesEnum.Handle, this, this.GetType(), "Content_OnPromoActionEnded(PGPurchasePage1.AContentSkin)", new object[,] { { "iSender", iSender } }))
            {
                this.mblnIsPromoActionActive = false;

                if (this.mclsPageCaption != null)
                    this.mclsPageCaption.Visible = !this.mblnIsPromoActionActive;
                if (this.mclsPagePromoActionCaption != null)
                    this.mclsPagePromoActionCaption.Visible = this.mblnIsPromoActionActive;

                // ContentSettingsGet carries the current mstrCheckedDiscountCode, so an accepted
                // discount code stays applied after the promo ends.
                SContentSkinSettings clsContentSkinSettings = this.ContentSettingsGet();
                this.mclsContent.SettingsApply(clsContentSkinSettings);

                // The captions differ in minimum size, so the page is laid out again. This reads
                // mclsSize.Value, so Resize must have run at least once or the call throws
                // InvalidOperationException.
                this.InternalResize(this.mclsSize.Value);
            }
        }

        private void Toolbar_OnButtonClick(PageCaptionToolbarButtonTypesEnum iButton)
        {
            using (CExceptionService.BodyProcess(MethodErrorHandleTypesEnum.Handle, this, this.GetType(), "Toolbar_OnButtonClick(GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum)", new object[,] { { "iButton", iButton } }))
            {
                if (iButton == PageCaptionToolbarButtonTypesEnum.Back)
                    this.Callbacks.Back(null);
            }
        }

        /// <summary>
        /// Stores the new size and lays the page out only when it differs from the last one, so
        /// repeated calls with the same width and height do nothing.
        /// </summary>
        public override void Resize(double iWidth, double iHeight)
        {
            using (CExceptionService.BodyProcess(MethodErrorHandleTypesEnum.Create, this, this.GetType(), "Resize(System.Double, System.Double)", new object[,] { { "iWidth", iWidth }, { "iHeight", iHeight } }))
            {
                SSize clsSize = new SSize(iWidth, iHeight);
                if (!this.mclsSize.HasValue || this.mclsSize.Value != clsSize)
                {
                    this.mclsSize = clsSize;
                    this.InternalResize(this.mclsSize.Value);
                }
            }
        }

        /// <summary>
        /// Lays out the background, caption, toolbar and content for the given size, never going
        /// below the minimum size the skins report.
        /// </summary>
        private void InternalResize(SSize iSize)
        {
            using (CExceptionService.BodyProcess(MethodErrorHandleTypesEnum.Get, this, this.GetType(), "InternalResize(AIPortableService2.SSize)", new object[,] { { "iSize", iSize } }))
            {
                Double dblTop = 0;
                Double dblBottom = 0;
                Double dblLeft = 0;
                SOffsets clsOffsets = this.mclsSkinManager.OffsetsGet();

                // The minimum height is measured at the requested width rather than at the
                // enlarged width, since heights depend on the width the skins are given.
                Double dblWidth = this.InternalMinWidthGet(clsOffsets);
                Double dblHeight = this.InternalMinHeightGet(iSize.Width, clsOffsets);

                dblWidth = Math.Max(iSize.Width, dblWidth);
                dblHeight = Math.Max(iSize.Height, dblHeight);
                dblBottom = dblHeight;

                // The background always covers the full page size, whatever the ad mode.
                SRect clsRect = CPolyglotCommonLogic.ControlPositionGet(0, 0, dblWidth, dblBottom - dblTop, clsOffsets.BackgroundOffsets, this.mclsBackground);
                this.mclsBackground.SizeAndPositionSet(clsRect);
                this.mclsBackground.Resize(clsRect.Width, clsRect.Height);

                // A missing MaxContentWidth means no limit. For example, a width of 1000 with a
                // maximum of 700 gives a content width of 700 and a side offset of floor(300 / 2)
                // = 150.
                Double dblContentWidth = Math.Min(dblWidth, clsOffsets.MaxContentWidth ?? dblWidth);
                Double dblOffsets = Math.Floor((dblWidth - dblContentWidth) / 2);

                // The narrowed, centred column is used only in Advertising mode; otherwise
                // caption, toolbar and content span the full width from left 0.
                if (CPolyglotCommonLogic.AdModeGet() == AdModesEnum.Advertising)
                {
                    dblWidth = dblContentWidth;
                    dblLeft = dblOffsets;
                }

                // The caption rectangle stays default-constructed when the matching caption skin
                // is absent, and its Bottom still takes part in placing the content below.
                SRect clsPageCaptionRect = new SRect();

                if (this.mblnIsPromoActionActive)
                {
                    if (this.mclsPagePromoActionCaption != null)
                    {
                        clsPageCaptionRect = CPolyglotCommonLogic.ControlPositionGet(dblLeft, dblTop, dblWidth, dblBottom - dblTop, clsOffsets.PageCaptionOffsets, this.mclsPagePromoActionCaption);
                        this.mclsPagePromoActionCaption.SizeAndPositionSet(clsPageCaptionRect);
                        this.mclsPagePromoActionCaption.Resize(clsPageCaptionRect.Width, clsPageCaptionRect.Height);
                    }
                }
                else
                {
                    if (this.mclsPageCaption != null)
                    {
                        clsPageCaptionRect = CPolyglotCommonLogic.ControlPositionGet(dblLeft, dblTop, dblWidth, dblBottom - dblTop, clsOffsets.PageCaptionOffsets, this.mclsPageCaption);
                        this.mclsPageCaption.SizeAndPositionSet(clsPageCaptionRect);
                        this.mclsPageCaption.Resize(clsPageCaptionRect.Width, clsPageCaptionRect.Height);
                    }
                }

                // The toolbar is placed over the same top area as the caption, using the
                // left-toolbar offsets, so the two share the top band.
                SRect clsCloseButtonRect = CPolyglotCommonLogic.ControlPositionGet(dblLeft, dblTop, dblWidth, dblBottom - dblTop, clsOffsets.LeftToolbarOffsets, this.mclsToolbar);
                this.mclsToolbar.SizeAndPositionSet(clsCloseButtonRect);
                this.mclsToolbar.Resize(clsCloseButtonRect.Width, clsCloseButtonRect.Height);

                // Content starts below whichever of the caption and toolbar reaches lower, then is
                // centred in the space left. For example, a height of 800, a top of 100 and a
                // MaxContentHeight of 500 give a content height of 500 and a top of 100 +
                // floor(200 / 2) = 200.
                dblTop = Math.Max(clsPageCaptionRect.Bottom, clsCloseButtonRect.Bottom);
                Double dblContentHeight = Math.Min(dblHeight - dblTop, clsOffsets.MaxContentHeight ?? (dblHeight - dblTop));
                dblTop += Math.Floor((dblHeight - dblTop - dblContentHeight) / 2);
                SRect clsContentRect = CPolyglotCommonLogic.ControlPositionGet(dblLeft, dblTop, dblWidth, dblContentHeight, clsOffsets.ContentOffsets, this.mclsContent);
                this.mclsContent.SizeAndPositionSet(clsContentRect);
                this.mclsContent.Resize(clsContentRect.Width, clsContentRect.Height);
                dblTop = clsContentRect.Bottom;
            }
        }

        /// <summary>
        /// Caption and toolbar share the top band, so the larger of their heights is added to the
        /// content height, and the background minimum acts as a floor. For example, a caption of
        /// 60, a toolbar of 50 and content of 400 give 460, which stays 460 against a background
        /// minimum of 300.
        /// </summary>
        private Double InternalMinHeightGet(double iWidth, SOffsets iOffsets)
        {
            using (CExceptionService.BodyProcess(MethodErrorHandleTypesEnum.Get, this, this.GetType(), "InternalMinHeightGet(System.Double, PGPurchasePage1.SOffsets)", new object[,] { { "iWidth", iWidth }, { "iOffsets", iOffsets } }))
            {
                Double dblResult = 0;

                Double dblBackgroundMinHeight = this.mclsBackground.MinHeightGet(iWidth);

                Double dblPageCaptionMinHeight = 0;
                // Only the caption that is currently visible is measured, matching the caption
                // that InternalResize lays out.
                if (this.mblnIsPromoActionActive)
                {
                    if (this.mclsPagePromoActionCaption != null)
                        dblPageCaptionMinHeight = CPolyglotCommonLogic.ControlMinHeightGet(this.mclsPagePromoActionCaption.MinHeightGet(iWidth), iOffsets.PageCaptionOffsets);
                }
                else
                {
                    if (this.mclsPageCaption != null)
                        dblPageCaptionMinHeight = CPolyglotCommonLogic.ControlMinHeightGet(this.mclsPageCaption.MinHeightGet(iWidth), iOffsets.PageCaptionOffsets);
                }

                Double dblToolbarMinHeight = CPolyglotCommonLogic.ControlMinHeightGet(this.mclsToolbar.MinHeightGet(iWidth), iOffsets.LeftToolbarOffsets);

                Double dblContentMinHeight = CPolyglotCommonLogic.ControlMinHeightGet(this.mclsContent.MinHeightGet(iWidth), iOffsets.ContentOffsets);

                dblResult = Math.Max(dblPageCaptionMinHeight, dblToolbarMinHeight) + dblContentMinHeight;
                dblResult = Math.Max(dblResult, dblBackgroundMinHeight);

                return dblResult;
            }
        }

        /// <summary>
        /// The page is as narrow as its widest part: the result is the largest of the background,
        /// visible caption, toolbar and content minimum widths, each with its offsets, starting
        /// from 0.
        /// </summary>
        private Double InternalMinWidthGet(SOffsets iOffsets)
        {
            using (CExceptionService.BodyProcess(MethodErrorHandleTypesEnum.Get, this, this.GetType(), "InternalMinWidthGet(PGPurchasePage1.SOffsets)", new object[,] { { "iOffsets", iOffsets } }))
            {
                Double dblResult = 0;

                Double dblBackgroundMinWidth = this.mclsBackground.MinWidthGet();

                Double dblPageCaptionMinWidth = 0;
                if (this.mblnIsPromoActionActive)
                {
                    if (this.mclsPagePromoActionCaption != null)
                        dblPageCaptionMinWidth = CPolyglotCommonLogic.ControlMinWidthGet(this.mclsPagePromoActionCaption.MinWidthGet(), iOffsets.PageCaptionOffsets);
                }
                else
                {
                    if (this.mclsPageCaption != null)
                        dblPageCaptionMinWidth = CPolyglotCommonLogic.ControlMinWidthGet(this.mclsPageCaption.MinWidthGet(), iOffsets.PageCaptionOffsets);
                }

                Double dblToolbarMinWidth = CPolyglotCommonLogic.ControlMinWidthGet(this.mclsToolbar.MinWidthGet(), iOffsets.LeftToolbarOffsets);

                Double dblContentMinWidth = CPolyglotCommonLogic.ControlMinWidthGet(this.mclsContent.MinWidthGet(), iOffsets.ContentOffsets);

                dblResult = Math.Max(dblResult, dblBackgroundMinWidth);
                dblResult = Math.Max(dblResult, dblPageCaptionMinWidth);
                dblResult = Math.Max(dblResult, dblToolbarMinWidth);
                dblResult = Math.Max(dblResult, dblContentMinWidth);

                return dblResult;
            }
        }

        /// <summary>
        /// Every skin subscribes to this handler in SettingsApply, so an error raised by a child
        /// skin is handed on through CExceptionService with this page as the sender.
        /// </summary>
        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            using (CExceptionService.BodyProcess(MethodErrorHandleTypesEnum.Handle, this, this.GetType(), "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)", new object[,] { { "iSender", iSender }, { "iException", iException } }))
            {
                CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
            }
        }

        /// <summary>
        /// Disposes each skin and clears its field; the skin manager goes last, after the skins it
        /// handed out.
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            using (CExceptionService.BodyProcess(MethodErrorHandleTypesEnum.Dispose, this, this.GetType(), "IChildObjectsDisposeMethod.ChildObjectsDispose()"))
            {
                CExceptionService.ObjectDispose(this.mclsBackground, true);
                this.mclsBackground = null;

                CExceptionService.ObjectDispose(this.mclsPageCaption, true);
                this.mclsPageCaption = null;

                CExceptionService.ObjectDispose(this.mclsPagePromoActionCaption, true);
                this.mclsPagePromoActionCaption = null;

                CExceptionService.ObjectDispose(this.mclsToolbar, true);
                this.mclsToolbar = null;

                CExceptionService.ObjectDispose(this.mclsContent, true);
                this.mclsContent = null;

                CExceptionService.ObjectDispose(this.mclsSkinManager, true);
                this.mclsSkinManager = null;
            }
        }
    }
}
