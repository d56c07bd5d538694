/*
 * Connects the app's licensing layer to Google Play in-app billing on Android. It opens a billing
 * service connection, asks the store for products and purchases, turns them into per-product
 * license entries, and keeps a Base64 copy of the license state in the platform account store.
 * StoreConnectionInit always tears down any earlier connection first, then checks Google Play
 * Services. If they are unavailable it may show a resolution dialog whose result comes back
 * through OnActivityResult; otherwise it assembles the public key and connects. When the
 * connection reports connected, the billing handlers are attached, a store-information task starts
 * and the connected event is set; LicenseInfoGetWait reads that event and task. Purchase,
 * consumption and error callbacks update the shared license info under a lock on that object and
 * append diagnostic messages.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Common;
using Android.OS;
using AIAndroidGeneralService1;
using GalroRio;
using AIPortableApplicationService1;
using AIPortableService2;
using AIPortableTextToSpeech1;
using AIThreadingManager1;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xamarin.Auth;
using Xamarin.InAppBilling;

namespace AIAndroidApplicationService1
{
    /// <summary>
    /// Управление магазином приложений на платформах основанных на Android.
    /// </summary>
	public class CGooglePlayStore : APlatformSpecificStore, IChildObjectsDisposeMethod
	{

        #region Поля, константы

        /// <summary>
        /// Код запроса перехода на страницу с приложением.
        /// </summary>
        private const int ACTIVITY_REQUEST_CODE_SHOW_STORE_PAGE = 100;

        /// <summary>
        /// Код запроса отображения диалога ошибки.
        /// </summary>
        private const int ACTIVITY_REQUEST_CODE_SHOW_ERROR_DIALOG = 101;

        /// <summary>
        /// Соединение с сервисом "In App Billing".
        /// </summary>
        private CInAppBillingServiceConnection mclsConnection;

        /// <summary>
        /// Событие установления соединения с сервисом "In App Billing".
        /// </summary>
		private ManualResetEvent mclsConnectionEstablishedEvent;

        /// <summary>
        /// Массив элементов исходного ключа.
        /// </summary>
        private string[] mastrPublicKeyElements;

        /// <summary>
        /// Порядок элементов ключа.
        /// </summary>
        private int[] maintPublicKeyElementsOrder;

        /// <summary>
        /// Пары обфускационных строк и их значения.
        /// </summary>
        private List<SHashPair> mlstPublicKeyObfuscationPairs;

        /// <summary>
        /// Признак того, что диалог на отображение доступности служб Google Play был отображен.
        /// </summary>
        private bool mblnGPSDialogShowed;

        #endregion

        #region Методы

        /// <summary>
        /// Перейти на страницу для указанного приложения.
        /// </summary>
        /// <param name="iAppID">Идентификатор приложения.</param>
        /// <param name="iMode">Режим перехода.</param>
        /// <returns>Признак того, что попытка перехода была предпринята.</returns>
        public override bool StorePageShow(string iAppID, StorePageModesEnum iMode)
		{
            #region Заглушка

            // These locals are the bookkeeping that every method in this class repeats. The
            // handle, parameter table, owner type and signature string go to CExceptionService
            // before and after the body. Any exception thrown by the body, including one from
            // BeforeBodyProcess, lands in localBodyException instead of escaping, so control still
            // reaches AfterBodyProcess and then returns localReturnedValue.
            IExceptionHandle localData = this;
            var localParametersArray = new object[,]{{"iAppID", iAppID}, {"iMode", iMode}};
            var localMethodOwner = typeof(CGooglePlayStore);
            // The signature string is written by hand. If the method's name or parameter list
            // changes, this text must be edited too or it stops matching.
            var localMethodName = "StorePageShow(System.String, AIPortableApplicationService1.StorePageModesEnum)";
            var localReturnedValue = false;
            Exception localBodyException = null;
            CException localMethodObjectsProcessing = null;

            #endregion

            try
            {
                // Public overrides in this class use the Library category, private and protected
                // helpers use PrivateMethod, billing and connection callbacks use EventHandler,
                // the constructor uses Constructor, and the explicit interface member uses
                // InterfaceImplementation.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Library, localData, localMethodOwner, localMethodName, ref localMethodObjectsProcessing);

                // Declared outside the inner try so that its catch block can put the attempted URI
                // into the diagnostic message.
                Android.Net.Uri localApplicationUri = null;

                try
                {
                    // The application ID is appended to the market scheme without escaping. A null
                    // ID makes string.Concat produce the prefix alone, and the intent is still
                    // attempted.
                    localApplicationUri = Android.Net.Uri.Parse(string.Concat("market://details?id=", iAppID));

                    var localIntent = new Android.Content.Intent(Android.Content.Intent.ActionView, localApplicationUri);
                    // Started for a result with request code 100. OnActivityResult treats only
                    // code 101 specially, so the return from the store page is forwarded to the
                    // billing handler like any other result.
                    CAndroidApplication.MainActivity.StartActivityForResult(localIntent, ACTIVITY_REQUEST_CODE_SHOW_STORE_PAGE);

                    // Set only after StartActivityForResult returns. A throw from Parse, the
                    // Intent constructor or the activity start leaves the result false.
                    localReturnedValue = true;
                }
                catch (Exception localException)
                {
                    // The failure is recorded in the license info messages and not rethrown. The
                    // outer catch never sees it, and the method returns false.
                    APlatformSpecificStore.StoreMessageAppend(mclsLicenseInfo, "TryStorePageShow URL: " + localApplicationUri.ToString(), localException);
                }
            }
            catch (Exception localException)
            {
                // An exception here means the bookkeeping call itself failed; it is handed to
                // AfterBodyProcess below instead of propagating directly.
                localBodyException = localException;
            }

            #region Заглушка

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Library, localData, localBodyException, localMethodObjectsProcessing, localParametersArray, null);

            return localReturnedValue;

            #endregion
		}

        /// <summary>
        /// Определить наличие кэша состояния лицензии.
        /// </summary>
        /// <param name="iTarget">Целевое состояние лицензии.</param>
        /// <returns>Признак успешного получения кэша.</returns>
        private bool CachedLicenseStateGet(SApplicationLicenseInfo iTarget)
        {
            #region Заглушка

            IExceptionHandle localData = this;
            var localParametersArray = new object[,]{{"iTarget", iTarget}};
            var localMethodOwner = typeof(CGooglePlayStore);
            var localMethodName = "CachedLicenseStateGet(AIPortableService2.SApplicationLicenseInfo)";
            var localReturnedValue = false;
            Exception localBodyException = null;
            CException localMethodObjectsProcessing = null;

            #endregion

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, localData, localMethodOwner, localMethodName, ref localMethodObjectsProcessing);

                // The package name is both the service key for the account lookup and the Username
                // an account must have. The license cache therefore lives on one account per
                // package, and LicenseCacheCreate writes it under the same two values.
                var localStrApplicationName = CApplication.Version.PackageName;
                // AccountStoreGet returns null when the store can't be created, after logging the
                // failure into iTarget. In that case nothing is read and the method returns false.
                var localAccountStore = AccountStoreGet(iTarget);

                if(localAccountStore != null)
                {
                    var localAccounts = localAccountStore.FindAccountsForService(localStrApplicationName);

                    if(localAccounts != null)
                    {
                        // Only the first account whose Username equals the package name is
                        // examined. Every path through that account's block ends in break, so
                        // later matching accounts are never tried.
                        foreach(var localItem in localAccounts)
                        {
                            if(localItem.Username == localStrApplicationName)
                            {
                        
                                String localStrCache;

                                // The property key must match the one LicenseCacheCreate writes. A
                                // missing key ends the search with false, which is the normal
                                // state on first run before any cache has been saved.
                                if(!localItem.Properties.TryGetValue("C89B2DA1-FF7A-43C0-8913-5B48A5E645F7.cache", out localStrCache))
                                {
                                    break;
                                }

                                byte[] localarrLicenseCache = null;

                                // Malformed Base64 throws FormatException, which is swallowed
                                // here. The array then stays null and the following check turns it
                                // into a false result.
                                try
                                {
                                    localarrLicenseCache = Convert.FromBase64String(localStrCache);
                                }
                                catch
                                {
                                }

                                if(localarrLicenseCache == null)
                                {
                                    break;
                                }

                                // The result is whatever the base class reports after decoding the
                                // cached bytes into iTarget. InternalSettingsApply ignores it and
                                // only relies on iTarget being filled when decoding worked.
                                localReturnedValue = APlatformSpecificStore.CachedApplicationLicenseGet(localarrLicenseCache, iTarget);

                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception localException)
            {
                localBodyException = localException;
            }

            #region Заглушка

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, localData, localBodyException, localMethodObjectsProcessing, localParametersArray, null);

            return localReturnedValue;

            #endregion
        }

        /// <summary>
        /// Создать хранилище учетных записей.
        /// </summary>
        /// <param name="iApplicationLicenseInfo">Целевое состояние лицензии.</param>
        /// <returns>Хранилище учетных записей.</returns>
        private static AccountStore AccountStoreGet(SApplicationLicenseInfo iApplicationLicenseInfo)
        {
            #region Заглушка

            // The method is static, so there is no instance to pass and the error-handling handle
            // is null.
            IExceptionHandle localData = null;
            var localParametersArray = new object[,]{{"iApplicationLicenseInfo", iApplicationLicenseInfo}};
            var localMethodOwner = typeof(CGooglePlayStore);
            var localMethodName = "AccountStoreGet(AIPortableService2.SApplicationLicenseInfo)";
            AccountStore localReturnedValue = null;
            Exception localBodyException = null;
            CException localMethodObjectsProcessing = null;

            #endregion

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, localData, localMethodOwner, localMethodName, ref localMethodObjectsProcessing);

                try
                {
                    // AccountStore.Create comes from Xamarin.Auth and is given the application
                    // context. On failure the exception text goes into the license info messages
                    // and null is returned; both callers check for null before using the store.
                    localReturnedValue = AccountStore.Create(Application.Context);
                }
                catch (Exception localException)
                {
                    APlatformSpecificStore.StoreMessageAppend(iApplicationLicenseInfo, localException.ToString());
                }
            }
            catch (Exception localException)
            {
                localBodyException = localException;
            }

            #region Заглушка

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, localData, localBodyException, localMethodObjectsProcessing, localParametersArray, null);

            return localReturnedValue;

            #endregion
        }

        /// <summary>
        /// Создать кэш лицензии.
        /// </summary>
        /// <param name="iApplicationLicenseInfo">Целевое состояние лицензии.</param>
        protected override void LicenseCacheCreate(SApplicationLicenseInfo iApplicationLicenseInfo)
		{
            #region Заглушка

            IExceptionHandle localData = this;
            var localParametersArray = new object[,]{{"iApplicationLicenseInfo", iApplicationLicenseInfo}};
            var localMethodOwner = typeof(CGooglePlayStore);
            var localMethodName = "LicenseCacheCreate(AIPortableService2.SApplicationLicenseInfo)";
            Exception localBodyException = null;
            CException localMethodObjectsProcessing = null;

            #endregion

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, localData, localMethodOwner, localMethodName, ref localMethodObjectsProcessing);
 
                // Locks the license info object. StoreInformationParse, PurchaseInformationParse
                // and the consumption handlers lock the same object, so the cache snapshot below
                // can't be taken halfway through a rewrite of Products. Monitor locks are
                // re-entrant, so calling this while a caller already holds the lock does not
                // deadlock.
                lock(iApplicationLicenseInfo)
                {
                    var localStrApplicationName = CApplication.Version.PackageName;
                    var localAccountStore = AccountStoreGet(iApplicationLicenseInfo);

                    if(localAccountStore != null)
                    {
                        var localAccounts = localAccountStore.FindAccountsForService(localStrApplicationName);
                        Account localAccount = null;

                        // Looks for an existing account for the package so its other properties
                        // survive and only the cache value is replaced.
                        foreach(var localItem in localAccounts)
                        {
                            if(localItem.Username == localStrApplicationName)
                            {
                                localAccount = localItem;

                                break;
                            }
                        }

                        // If no account exists yet, one is created with an empty property
                        // dictionary. The first save of the cache therefore also creates the
                        // account.
                        if(localAccount == null)
                        {
                            var localclsProperties = new Dictionary<string, string>();
                            localAccount = new Account(localStrApplicationName, localclsProperties);
                        }
                
                        // The base class serialises the license state to bytes, and Base64 turns
                        // those bytes into text that can be stored as a string property.
                        var localStrCache = Convert.ToBase64String(APlatformSpecificStore.ApplicationLicenseCacheGet(iApplicationLicenseInfo));

                        // Overwrites the value under the same key that CachedLicenseStateGet reads
                        // back. Changing either key string without the other makes the cache
                        // unreadable.
                        localAccount.Properties["C89B2DA1-FF7A-43C0-8913-5B48A5E645F7.cache"] = localStrCache;

                        try
                        {
                            // A save failure is reported through ExceptionDataSend with the
                            // license info, the cache text and the package name attached, but it
                            // is not rethrown. The in-memory license info stays updated even
                            // though the stored cache is not.
                            localAccountStore.Save(localAccount, localStrApplicationName);
                        }
                        catch (Exception localException)
                        {
                            var localclsError = CExceptionService.SystemExceptionCreate("Ошибка при попытке сохранения кэша лицензии.");
                            localclsError.ChildExceptionAdd(localException);
                            localclsError.ParameterAdd("iApplicationLicenseInfo", iApplicationLicenseInfo);
                            localclsError.ParameterAdd("strLicenseCache", localStrCache);
                            localclsError.ParameterAdd("strApplicationName", localStrApplicationName);

                            CApplicationService.Current.ExceptionDataSend(localclsError, null);
                        }
                    }
                }
            }
            catch (Exception localException)
            {
                localBodyException = localException;
            }

            #region Заглушка

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, localData, localBodyException, localMethodObjectsProcessing, localParametersArray, null);

            #endregion
        }
        
        /// <summary>Метод-обработчик,
        /// вызывается, когда из запущенного сервиса приходит результат.</summary>
        /// <param name="iRequestCode">Код, с которым был отправлен запрос.</param>
        /// <param name="iResultCode">Код, с которым вернулся результат.</param>
        /// <param name="iData">Данные результата запроса.</param>
        public void OnActivityResult(int iRequestCode, Result iResultCode, Intent iData)
		{
            #region Заглушка

            IExceptionHandle localData = this;
            var localParametersArray = new object[,]{{"iRequestCode", iRequestCode}, {"iResultCode", iResultCode}, {"iData", iData}};
            var localMethodOwner = typeof(CGooglePlayStore);
            var localMethodName = "OnActivityResult(System.Int32, Android.App.Result, Android.Content.Intent)";
            Exception localBodyException = null;
            CException localMethodObjectsProcessing = null;

            #endregion

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PlatformDependent, localData, localMethodOwner, localMethodName, ref localMethodObjectsProcessing);

                // Code 101 is the Google Play Services error dialog started by
                // StoreConnectionInit. The flag is cleared so a later StoreConnectionInit(true)
                // may show the dialog again. The retry passes false, so it never opens another
                // dialog even if services are still unavailable.
                if(iRequestCode == ACTIVITY_REQUEST_CODE_SHOW_ERROR_DIALOG)
                {
                    mblnGPSDialogShowed = false;

                    StoreConnectionInit(false);
                }
                else
                {
                    // Every other request code, including 100 from StorePageShow, is passed to the
                    // billing handler when a connection and handler exist. The handler is given
                    // the chance to finish a purchase flow started by BuyProduct. The call runs
                    // inside CodeInCompositeErrorExecute.
                    CExceptionService.CodeInCompositeErrorExecute(delegate()
                        {
                            if(mclsConnection != null && mclsConnection.BillingHandler != null)
                            {
                                mclsConnection.BillingHandler.HandleActivityResult(iRequestCode, iResultCode, iData);
                            }
                        });
                }

                // A diagnostic line is written for every result. For example, code 100 with
                // Result.Ok and no data yields "OnActivityResult iRequestCode: 100 iResultCode: Ok
                // iData.DataString <null>".
                var localException = "OnActivityResult iRequestCode: " + iRequestCode.ToString() + " iResultCode: " + iResultCode.ToString();

                // Data that is absent, or whose DataString is null or whitespace, is logged as
                // <null>.
                if(iData != null && !string.IsNullOrWhiteSpace(iData.DataString))
                {
                    localException = localException + " iData.DataString " + iData.DataString;
                }
                else
                {
                    localException = localException + " iData.DataString <null>";
                }

                APlatformSpecificStore.StoreMessageAppend(mclsLicenseInfo, localException);
            }
            catch (Exception localException)
            {
                localBodyException = localException;
            }

            #region Заглушка

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PlatformDependent, localData, localBodyException, localMethodObjectsProcessing, localParametersArray, null);

            #endregion
        }

        /// <summary>
        /// Дождаться завершения операции получения данных о лицензии для используемого магазина приложений.
        /// </summary>
        /// <param name="iTimeout">Ожидание таймаута.</param>
        /// <returns>Признак завершенности операции.</returns>
        private bool InternalLicenseInfoGetWait(TimeSpan iTimeout)
		{
			#region Заглушка

            IExceptionHandle localData = this;
            var localParametersArray = new object[,]{{"iTimeout", iTimeout}};
            var localMethodOwner = typeof(CGooglePlayStore);
            var localMethodName = "InternalLicenseInfoGetWait(System.TimeSpan)";
            var localReturnedValue = false;
            Exception localBodyException = null;
            CException localMethodObjectsProcessing = null;

            #endregion

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, localData, localMethodOwner, localMethodName, ref localMethodObjectsProcessing);

                // No connection object means there is nothing to wait for, so the wait counts as
                // finished.
                if(mclsConnection == null)
                {
                    localReturnedValue = true;
                }
                else if (!mclsConnectionEstablishedEvent.WaitOne(TimeSpan.Zero))
                {
                    localReturnedValue = false;
                }
                else if (mclsStoreInformationTask == null)
                {
                    localReturnedValue = true;
                }
                else
                {
                    // Waiting happens only when CTask.ShouldWait reports that the task status
                    // still needs it; any other status is treated as already done.
                    if (CTask.ShouldWait(mclsStoreInformationTask.Status))
                    {
                        try
                        {
                            // Returns false when iTimeout runs out first. Task.Wait throws when
                            // the task faulted or was cancelled, and that case is treated as
                            // finished because the task will not progress further.
                            localReturnedValue = mclsStoreInformationTask.Wait(iTimeout);
                        }
                        catch
                        {
                            localReturnedValue = true;
                        }
                    }
                    else
                    {
                        localReturnedValue = true;
                    }

                    //Очищаем задачу только если работа над ней завершена.
                    if (localReturnedValue)
                    {
                        // Once cleared, later calls take the null-task branch and return true
                        // immediately until LicenseDataUpdateInitiate assigns a new task.
                        mclsStoreInformationTask = null;
                    }
                }
            }
            catch (Exception localException)
            {
                localBodyException = localException;
            }

            #region Заглушка
			
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, localData, localBodyException, localMethodObjectsProcessing, localParametersArray, null);
			
            return localReturnedValue;
			
            #endregion
		}

        /// <summary>
        /// Разобрать информацию о магазине.
        /// </summary>
        /// <param name="iProducts">Продукты для которых происходит обновление информации о магазине.</param>
        /// <param name="iStoreInformation">Информация о магазине.</param>
        /// <param name="iApplicationLicenseInfo">Целевое состояние лицензии.</param>
        private void StoreInformationParse(Dictionary<string, SProductInfo> iProducts, SGooglePlayStoreStoreInfo iStoreInformation, SApplicationLicenseInfo iApplicationLicenseInfo)
		{
            #region Заглушка

            IExceptionHandle localData = this;
            var localParametersArray = new object[,]{{"iProducts", iProducts}, {"iStoreInformation", iStoreInformation}, {"iApplicationLicenseInfo", iApplicationLicenseInfo}};
            var localMethodOwner = typeof(CGooglePlayStore);
            var localMethodName = "StoreInformationParse(System.Collections.Generic.Dictionary<System.String, AIPortableApplicationService1.SProductInfo>, AIAndroidApplicationService1.SGooglePlayStoreStoreInfo, AIPortableService2.SApplicationLicenseInfo)";
            Exception localBodyException = null;
            CException localMethodObjectsProcessing = null;

            #endregion

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, localData, localMethodOwner, localMethodName, ref localMethodObjectsProcessing);

                // Holds the license info lock while Products is cleared and rebuilt, so
                // LicenseCacheCreate and the consumption handlers never see a partly filled
                // dictionary.
                lock (iApplicationLicenseInfo)
                {
                    // Products is rebuilt from this response alone. Entries for products and
                    // purchases the store no longer returns disappear, and a ProductId that
                    // appears twice in one response reuses the entry created for its first
                    // occurrence.
                    iApplicationLicenseInfo.Products.Clear();

                    if (iStoreInformation.Products != null)
                    {
                        foreach (var localItem in iStoreInformation.Products)
                        {
                            SProductLicenseInfo localclsProductLicenseInfo;

                            if (!iApplicationLicenseInfo.Products.TryGetValue(localItem.ProductId, out localclsProductLicenseInfo))
                            {
                                localclsProductLicenseInfo = new SProductLicenseInfo();
                                localclsProductLicenseInfo.ID = localItem.ProductId;

                                iApplicationLicenseInfo.Products.Add(localItem.ProductId, localclsProductLicenseInfo);
                            }

                            // Title, description and price are copied from the store listing.
                            // PurchaseName joins the first two with Environment.NewLine, so title
                            // "Pro" and description "No ads" give "Pro" and "No ads" on two lines.
                            localclsProductLicenseInfo.PurchaseTitle = localItem.Title;
                            localclsProductLicenseInfo.PurchaseDescription = localItem.Description;
                            localclsProductLicenseInfo.PurchaseName = localItem.Title + Environment.NewLine + localItem.Description;
                            localclsProductLicenseInfo.PurchasePrice = localItem.Price;
                        }
                    }

                    // Purchases are merged after the product listings, so a purchase fills in the
                    // entry that already holds the store title and price. A purchase for a product
                    // missing from the listing gets a fresh entry without those fields.
                    if (iStoreInformation.Purchases != null)
                    {
                        foreach (var localItem in iStoreInformation.Purchases)
                        {
                            // The return value is not used here; the cache is written by the
                            // caller of this method after parsing.
                            PurchaseInformationParse(iProducts, localItem, iApplicationLicenseInfo);
                        }
                    }
                }
            }
            catch (Exception localException)
            {
                localBodyException = localException;
            }

            #region Заглушка

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, localData, localBodyException, localMethodObjectsProcessing, localParametersArray, null);

            #endregion
        }

        /// <summary>
        /// Разобрать информацию о покупке.
        /// </summary>
        /// <param name="iProducts">Продукты для которых происходит обновление информации о покупке.</param>
        /// <param name="iPurchase">Информация о покупке.</param>
        /// <param name="iApplicationLicenseInfo">Целевое состояние лицензии.</param>
        private bool PurchaseInformationParse(Dictionary<string, SProductInfo> iProducts, Purchase iPurchase, SApplicationLicenseInfo iApplicationLicenseInfo)
        {
            #region Заглушка

            IExceptionHandle localData = this;
            var localParametersArray = new object[,]{{"iProducts", iProducts}, {"iPurchase", iPurchase}, {"iApplicationLicenseInfo", iApplicationLicenseInfo}};
            var localMethodOwner = typeof(CGooglePlayStore);
            var localMethodName = "PurchaseInformationParse(System.Collections.Generic.Dictionary<System.String, AIPortableApplicationService1.SProductInfo>, Xamarin.InAppBilling.Purchase, AIPortableService2.SApplicationLicenseInfo)";
            var localReturnedValue = false;
            Exception localBodyException = null;
            CException localMethodObjectsProcessing = null;

            #endregion

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, localData, localMethodOwner, localMethodName, ref localMethodObjectsProcessing);

                // The result becomes true as soon as the body starts. OnProductPurchased uses it
                // to decide whether to rewrite the license cache.
                localReturnedValue = true;

                // Same lock as StoreInformationParse. Monitor is re-entrant, so calling this from
                // inside that method's lock is allowed.
                lock (iApplicationLicenseInfo)
                {
                    SProductLicenseInfo localclsProductLicenseInfo;

                    // A purchase for a product not yet in Products creates a new entry keyed by
                    // ProductId, so purchases arriving outside a full store query are still
                    // recorded.
                    if (!iApplicationLicenseInfo.Products.TryGetValue(iPurchase.ProductId, out localclsProductLicenseInfo))
                    {
                        localclsProductLicenseInfo = new SProductLicenseInfo();
                        localclsProductLicenseInfo.ID = iPurchase.ProductId;

                        iApplicationLicenseInfo.Products.Add(iPurchase.ProductId, localclsProductLicenseInfo);
                    }

                    // PurchaseTime is converted by CConverter.EpochTimeConvert, the same helper
                    // InternalSettingsApply uses for the install time.
                    localclsProductLicenseInfo.PurchaseDate = CConverter.EpochTimeConvert(iPurchase.PurchaseTime);

                    // In Google Play purchase data, state 0 is the purchased state. Any other
                    // value marks the entry inactive but keeps it in Products.
                    if (iPurchase.PurchaseState == 0)
                    {
                        localclsProductLicenseInfo.IsActive = true;
                    }
                    else
                    {
                        localclsProductLicenseInfo.IsActive = false;
                    }

                    // The purchase token is stored as TransactionID. Both consumption handlers
                    // find the product by comparing their token with this field, so changing what
                    // is stored here breaks that lookup.
                    localclsProductLicenseInfo.TransactionID = iPurchase.PurchaseToken;
                    localclsProductLicenseInfo.OrderID = iPurchase.OrderId;
                    localclsProductLicenseInfo.DeveloperPayload = iPurchase.DeveloperPayload;
                }
            }
            catch (Exception localException)
            {
                localBodyException = localException;
            }

            #region Заглушка

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, localData, localBodyException, localMethodObjectsProcessing, localParametersArray, null);

            return localReturnedValue;

            #endregion
        }

        /// <summary>
        /// Деинициализировать подключение к магазину приложений.
        /// </summary>
        private void StoreConnectionDispose()
		{
            #region Заглушка

            IExceptionHandle localData = this;
            object[,] localParametersArray = null;
            var localMethodOwner = typeof(CGooglePlayStore);
            var localMethodName = "StoreConnectionDispose()";
            Exception localBodyException = null;
            CException localMethodObjectsProcessing = null;

            #endregion

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, localData, localMethodOwner, localMethodName, ref localMethodObjectsProcessing);

                // Replaces the collector obtained from BeforeBodyProcess with a composite
                // exception. Each teardown step below runs in its own try, so a failure in one
                // step is added to the composite and the remaining steps still run.
                localMethodObjectsProcessing = CExceptionService.CompositeExceptionOpen();

                try
                {
                    //Сообщение должно быть записано до разрыва соединения
                    try
                    {
                        // The message is written only when a connection exists, so disposing when
                        // there is no connection leaves no log entry.
                        if (mclsConnection != null)
                        {
                            APlatformSpecificStore.StoreMessageAppend(mclsLicenseInfo, "StoreConnectionDispose");
                        }
                    }
					catch (Exception localException)
                    {
                        CExceptionService.CompositeExceptionElementAdd(localMethodObjectsProcessing, localException);
					}
					
                    try
                    {
                        if(mclsConnectionEstablishedEvent != null)
                        {
                            // Resetting makes InternalLicenseInfoGetWait return false for any new
                            // connection until its OnConnected sets the event again.
                            mclsConnectionEstablishedEvent.Reset();
                        }
                    }
					catch (Exception localException)
                    {
                        CExceptionService.CompositeExceptionElementAdd(localMethodObjectsProcessing, localException);
					}

                    try
                    {
                        // Removes exactly the eleven handlers that mclsConnection_OnConnected
                        // adds. Any handler added there must also be removed here, or the old
                        // billing handler keeps a delegate that still refers to this store.
                        if (mclsConnection != null && mclsConnection.BillingHandler != null)
                        {
                            var localBillingHandler = mclsConnection.BillingHandler;
                            localBillingHandler.BuyProductError -= BillingHandler_BuyProductError;
                            localBillingHandler.InAppBillingProcesingError -= BillingHandler_InAppBillingProcesingError;
                            localBillingHandler.OnGetProductsError -= BillingHandler_OnGetProductsError;
                            localBillingHandler.OnInvalidOwnedItemsBundleReturned -= BillingHandler_OnInvalidOwnedItemsBundleReturned;
                            localBillingHandler.OnProductPurchased -= BillingHandler_OnProductPurchased;
                            localBillingHandler.OnProductPurchasedError -= BillingHandler_OnProductPurchasedError;
                            localBillingHandler.OnPurchaseFailedValidation -= BillingHandler_OnPurchaseFailedValidation;
                            localBillingHandler.OnUserCanceled -= BillingHandler_OnUserCanceled;
                            localBillingHandler.QueryInventoryError -= BillingHandler_QueryInventoryError;
							localBillingHandler.OnPurchaseConsumed -= BillingHandler_OnPurchaseConsumed;
							localBillingHandler.OnPurchaseConsumedError -= BillingHandler_OnPurchaseConsumedError;
                        }
                    }
					catch (Exception localException)
                    {
                        CExceptionService.CompositeExceptionElementAdd(localMethodObjectsProcessing, localException);
					}
					
					try
                    {
                        if (mclsConnection != null)
                        {
                            // Removes the three connection events attached in StoreConnectionInit,
                            // so a connection being torn down can no longer call back into this
                            // instance.
                            mclsConnection.OnConnected -= mclsConnection_OnConnected;
                            mclsConnection.OnDisconnected -= mclsConnection_OnDisconnected;
                            mclsConnection.OnInAppBillingError -= mclsConnection_OnInAppBillingError;
                        }
                    }
					catch (Exception localException)
                    {
                        CExceptionService.CompositeExceptionElementAdd(localMethodObjectsProcessing, localException);
					}
					
					try
                    {
                        try
                        {
                            // Disconnect is attempted only while connected, and any error from it
                            // is swallowed. That way the dispose call and the nulling below always
                            // run.
                            if (mclsConnection != null && mclsConnection.Connected)
                            {
                                mclsConnection.Disconnect();
                            }
                        }
                        catch
                        {
                        }

                        CExceptionService.ObjectDispose(mclsConnection, true);
                        // Other methods test this field for null to decide whether a connection
                        // exists, so clearing it returns the store to the not-connected state.
                        mclsConnection = null;
                    }
					catch (Exception localException)
                    {
                        CExceptionService.CompositeExceptionElementAdd(localMethodObjectsProcessing, localException);
					}
                }
                catch (Exception localException)
                {
                    // An exception escaping the step blocks themselves is wrapped by
                    // InvalidCompositeHandleExceptionCreate before it joins the composite.
                    CExceptionService.CompositeExceptionElementAdd(localMethodObjectsProcessing, CExceptionService.InvalidCompositeHandleExceptionCreate(localException));
                }

                // Closing the composite collects everything added above into
                // localMethodObjectsProcessing, which AfterBodyProcess then receives.
                CExceptionService.CompositeExceptionClose(ref localMethodObjectsProcessing);
            }
            catch (Exception localException)
            {
                localBodyException = localException;
            }

            #region Заглушка

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, localData, localBodyException, localMethodObjectsProcessing, localParametersArray, null);

            #endregion
        }

        /// <summary>
        /// Инициализировать подключение к магазину приложений.
        /// </summary>
        /// <param name="iShowErrorDialog">Признак того что надо выдать диалоговое окно, когда пользователь может что-то сделать.</param>
        private void StoreConnectionInit(bool iShowErrorDialog)
        {
            #region Заглушка

            IExceptionHandle localData = this;
            var localParametersArray = new object[,] { { "iShowErrorDialog", iShowErrorDialog } };
            var localMethodOwner = typeof(CGooglePlayStore);
            var localMethodName = "StoreConnectionInit(System.Boolean)";
            Exception localBodyException = null;
            CException localMethodObjectsProcessing = null;

            #endregion

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, localData, localMethodOwner, localMethodName, ref localMethodObjectsProcessing);

                // Disposes first, so repeated calls never leave two connections alive or attach
                // the connection events twice.
                StoreConnectionDispose();

                // Availability is checked against the main activity. Any code other than
                // ConnectionResult.Success takes the diagnostic path and no billing connection is
                // attempted.
                int localintGPSAvailable = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(CAndroidApplication.MainActivity);

                if (localintGPSAvailable != ConnectionResult.Success)
                {
                    var localConnectionResult = new ConnectionResult(localintGPSAvailable);
                    string localGooglePlayServicesInfo = null;

                    try
                    {
                        // Version details are only looked up when the error is something other
                        // than ServiceMissing, since with that code the services package isn't
                        // installed. Any lookup failure is ignored, and the info string then stays
                        // null.
                        if (localConnectionResult.ErrorCode != ConnectionResult.ServiceMissing)
                        {
                            using (var localPackageInfo = Application.Context.PackageManager.GetPackageInfo("com.google.android.gms", 0))
                            {
                                localGooglePlayServicesInfo = "VersionName: " + localPackageInfo?.VersionName + Environment.NewLine + "VersionCode: " + localPackageInfo?.VersionCode + Environment.NewLine;
                            }
                        }
                    }
                    catch
                    {
                        //ignore
                    }

                    bool localDialogInitiated = false;

                    // A resolution dialog is offered only when none is already showing, the caller
                    // allowed one, and the main activity isn't finishing. OnActivityResult retries
                    // with false, so the retry never re-enters this branch.
                    if (!mblnGPSDialogShowed && iShowErrorDialog && !CAndroidApplication.MainActivity.IsFinishing)
                    {
                        bool localAllowed = true;

#pragma warning disable 618
                        // Activity.IsDestroyed is available only from API level 17. On older
                        // devices the check is skipped and only IsFinishing guards the dialog.
                        if ((int)Build.VERSION.SdkInt >= 17 && CAndroidApplication.MainActivity.IsDestroyed)
                        {
                            localAllowed = false;
                        }
#pragma warning restore 618

                        if (localAllowed)
                        {
                            localDialogInitiated = true;

                            // The dialog is queued onto the main thread, so DialogInitiated in the
                            // log only means it was queued. Whether it actually appeared is
                            // recorded later in mblnGPSDialogShowed.
                            CThreadingManager.AsyncMainThreadCodeExecute(this, true, delegate ()
                            {
                                try
                                {
                                    // The flag takes ShowErrorDialogFragment's return value, which
                                    // is true only when a dialog was shown. Request code 101
                                    // routes its dismissal back to OnActivityResult, which clears
                                    // the flag and retries the connection.
                                    mblnGPSDialogShowed = GoogleApiAvailability.Instance.ShowErrorDialogFragment(CAndroidApplication.MainActivity, localintGPSAvailable, ACTIVITY_REQUEST_CODE_SHOW_ERROR_DIALOG);
                                }
                                catch (Exception localException)
                                {
                                    APlatformSpecificStore.StoreMessageAppend(mclsLicenseInfo, "Ошибка при попытке отображения диалога на обновление Google Play Services.", localException);
                                }
                            });
                        }
                    }

                    // A null version string concatenates as empty, so the log simply omits the
                    // version lines when the lookup failed or was skipped.
                    APlatformSpecificStore.StoreMessageAppend(mclsLicenseInfo, "Службы Google Play Services не доступны" + Environment.NewLine + "ErrorCode: " + localConnectionResult.ErrorCode.ToString() + Environment.NewLine + "ErrorMessage: " + localConnectionResult.ErrorMessage + Environment.NewLine + "HasResolution: " + localConnectionResult.HasResolution.ToString() + Environment.NewLine + "Error: " + localConnectionResult.ToString() + Environment.NewLine + localGooglePlayServicesInfo + "GooglePlayServicesVersionCode: " + GoogleApiAvailability.GooglePlayServicesVersionCode + Environment.NewLine + "DialogInitiated: " + localDialogInitiated.ToString());
                }
                else
                {
                    // The key stays null when any of the three constructor inputs is null, and the
                    // connection is then created with a null key.
                    string localPublicKey = null;

                    if (mlstPublicKeyObfuscationPairs != null && mastrPublicKeyElements != null && maintPublicKeyElementsOrder != null)
                    {
                        // The pairs are flattened into one alternating array of key and value. Two
                        // pairs (A, a) and (B, b) give length 4 and the order A, a, B, b.
                        var localarrObfuscationInremoval = new string[mlstPublicKeyObfuscationPairs.Count * 2];
                        int localIndex = 0;

                        foreach (var localItem in mlstPublicKeyObfuscationPairs)
                        {
                            localarrObfuscationInremoval[localIndex * 2] = localItem.Key;
                            localarrObfuscationInremoval[localIndex * 2 + 1] = localItem.Value;

                            localIndex = localIndex + 1;
                        }

                        // Xamarin.InAppBilling.Utilities.Security.Unify assembles the key string
                        // from the stored elements, their order array and the flattened pair
                        // array.
                        localPublicKey = Xamarin.InAppBilling.Utilities.Security.Unify(mastrPublicKeyElements, maintPublicKeyElementsOrder, localarrObfuscationInremoval);
                    }

                    try
                    {
                        // The three connection events are attached before Connect, so a connected
                        // notification can't arrive while no handler is listening.
                        mclsConnection = new CInAppBillingServiceConnection(CAndroidApplication.MainActivity, localPublicKey);
                        mclsConnection.OnConnected += new InAppBillingServiceConnection.OnConnectedDelegate(mclsConnection_OnConnected);
                        mclsConnection.OnDisconnected += new InAppBillingServiceConnection.OnDisconnectedDelegate(mclsConnection_OnDisconnected);
                        mclsConnection.OnInAppBillingError += new InAppBillingServiceConnection.OnInAppBillingErrorDelegate(mclsConnection_OnInAppBillingError);
                        // Billing handlers and the license query are set up in
                        // mclsConnection_OnConnected, not here.
                        mclsConnection.Connect();
                    }
                    catch (Exception localException)
                    {
                        // A failure in the constructor or in Connect is wrapped, reported through
                        // ExceptionDataSend and not rethrown.
                        var localclsError = CExceptionService.SystemExceptionCreate("При попытке открыть соединение с магазином произошла ошибка.");
                        localclsError.ChildExceptionAdd(localException);
                        localclsError = CExceptionService.MethodExceptionCreate(this, localclsError);

                        CApplicationService.Current.ExceptionDataSend(localclsError, null);
                    }
                }
            }
            catch (Exception localException)
            {
                localBodyException = localException;
            }

            #region Заглушка

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, localData, localBodyException, localMethodObjectsProcessing, localParametersArray, null);

            #endregion
        }

        #region Реализация абстрактных методов

        /// <summary>
        /// Принудительно обновить информацию о состоянии лицензии.
        /// </summary>
        /// <param name="iProducts">Продукты для которых необходимо произвести обновление.</param>
        protected override void InternalLicenseInfoGetRetry(Dictionary<string, SProductInfo> iProducts)
        {
            #region Заглушка

            IExceptionHandle localData = this;
            var localParametersArray = new object[,]{{"iProducts", iProducts}};
            var localMethodOwner = typeof(CGooglePlayStore);
            var localMethodName = "InternalLicenseInfoGetRetry(System.Collections.Generic.Dictionary<System.String, AIPortableApplicationService1.SProductInfo>)";
            Exception localBodyException = null;
            CException localMethodObjectsProcessing = null;

            #endregion

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, localData, localMethodOwner, localMethodName, ref localMethodObjectsProcessing);

                // Runs on a worker thread. Without a live connection it performs a full init that
                // may show the Play Services dialog; with one it only restarts the store query on
                // the existing connection.
                CThreadingManager.WorkThreadCodeExecute(this, delegate ()
               {
                   if (mclsConnection == null || !mclsConnection.Connected)
                   {
                       StoreConnectionInit(true);
                   }
                   else
                   {
                       LicenseDataUpdateInitiate();
                   }
               });
            }
            catch (Exception localException)
            {
                localBodyException = localException;
            }

            #region Заглушка

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, localData, localBodyException, localMethodObjectsProcessing, localParametersArray, null);

            #endregion
        }

		#endregion

        #endregion

        #region Конструкторы

        /// <summary>
        /// Создает экземпляр типа.
        /// </summary>
        /// <param name="iPublicKeyElements">Массив элементов исходного ключа.</param>
        /// <param name="iPublicKeyElementsOrder">Порядок элементов ключа.</param>
        /// <param name="iPublicKeyObfuscationPairs">Пары обфускационных строк и их значения.</param>
        public CGooglePlayStore(string[] iPublicKeyElements, int[] iPublicKeyElementsOrder, List<SHashPair> iPublicKeyObfuscationPairs)
		{
            #region Заглушка

            IExceptionHandle localData = this;
            var localParametersArray = new object[,]{{"iPublicKeyElements", iPublicKeyElements}, {"iPublicKeyElementsOrder", iPublicKeyElementsOrder}, {"iPublicKeyObfuscationPairs", iPublicKeyObfuscationPairs}};
            var localMethodOwner = typeof(CGooglePlayStore);
            var localMethodName = "CGooglePlayStore(System.String[], System.Int32[], System.Collections.Generic.List<AIAndroidApplicationService1.SHashPair>)";
            Exception localBodyException = null;
            CException localMethodObjectsProcessing = null;

            #endregion

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, localData, localMethodOwner, localMethodName, ref localMethodObjectsProcessing);

                // The arrays and list are kept by reference. Changes the caller makes to them
                // before StoreConnectionInit runs will show up in the assembled key.
                mastrPublicKeyElements = iPublicKeyElements;
		        maintPublicKeyElementsOrder = iPublicKeyElementsOrder;
		        mlstPublicKeyObfuscationPairs = iPublicKeyObfuscationPairs;

                // Created unsignalled, so LicenseInfoGetWait reports not finished for a connection
                // until its OnConnected callback sets the event.
                mclsConnectionEstablishedEvent = new ManualResetEvent(false);
            }
            catch (Exception localException)
            {
                localBodyException = localException;
            }

			#region Заглушка
			
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, localData, localBodyException, localMethodObjectsProcessing, localParametersArray, null);
			
			#endregion
		}

		#endregion

        #region Методы

        /// <summary>Дождаться магазину приложений.</summary>
		/// <param name="iTimeout">Ожидание времени таймаута.</param>
        /// <returns>Признак завершенности операции.</returns>
        public override bool LicenseInfoGetWait(TimeSpan iTimeout)
		{
            #region Заглушка

            IExceptionHandle localData = this;
            var localParametersArray = new object[,]{{"iTimeout", iTimeout}};
            var localMethodOwner = typeof(CGooglePlayStore);
            var localMethodName = "LicenseInfoGetWait(System.TimeSpan)";
            var localReturnedValue = false;
            Exception localBodyException = null;
            CException localMethodObjectsProcessing = null;

            #endregion

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Library, localData, localMethodOwner, localMethodName, ref localMethodObjectsProcessing);

                // All the waiting logic lives in InternalLicenseInfoGetWait; this override only
                // adds the Library error-handling category.
                localReturnedValue = InternalLicenseInfoGetWait(iTimeout);
            }
            catch (Exception localException)
            {
                localBodyException = localException;
            }

            #region Заглушка
			
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Library, localData, localBodyException, localMethodObjectsProcessing, localParametersArray, null);
			
            return localReturnedValue;
			
            #endregion
		}

        /// <summary>Выполнить запрос на инициацию покупки.</summary>
		/// <param name="iProductID">Идентификатор информации о продукте.</param>
        public override void ProductPurchaseRequest(string iProductID)
        {
            #region Заглушка

            IExceptionHandle localData = this;
            var localParametersArray = new object[,]{{"iProductID", iProductID}};
            var localMethodOwner = typeof(CGooglePlayStore);
            var localMethodName = "ProductPurchaseRequest(System.String)";
            Exception localBodyException = null;
            CException localMethodObjectsProcessing = null;

            #endregion

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Library, localData, localMethodOwner, localMethodName, ref localMethodObjectsProcessing);

                // Runs on a worker thread and needs a connected connection with a billing handler.
                // The "inapp" item type with a null payload is passed to BuyProduct. The outcome
                // arrives later through OnProductPurchased or one of the error handlers. Otherwise
                // only a message is recorded and nothing is retried.
                CThreadingManager.WorkThreadCodeExecute(this, delegate ()
                {
                    if(mclsConnection != null && mclsConnection.Connected && mclsConnection.BillingHandler != null)
                    {
                        mclsConnection.BillingHandler.BuyProduct(iProductID, "inapp", null);
                    }
                    else
                    {
                        APlatformSpecificStore.StoreMessageAppend(mclsLicenseInfo, "Запрос на инициацию покупки не обработан.");
                    }
                });
            }
            catch (Exception localException)
            {
                localBodyException = localException;
            }

            #region Заглушка

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Library, localData, localBodyException, localMethodObjectsProcessing, localParametersArray, null);

            #endregion
        }
        
        /// <summary>Применить настройки.</summary>
        protected override void InternalSettingsApply()
        {
            #region Заглушка

            IExceptionHandle localData = this;
            object[,] localParametersArray = null;
            var localMethodOwner = typeof(CGooglePlayStore);
            var localMethodName = "InternalSettingsApply()";
            Exception localBodyException = null;
            CException localMethodObjectsProcessing = null;

            #endregion

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, localData, localMethodOwner, localMethodName, ref localMethodObjectsProcessing);
                
                CThreadingManager.WorkThreadCodeExecute(this, delegate ()
                {
                    // The cache is loaded first so the AcquirementDate test below compares against
                    // the cached value rather than an empty state. The boolean result is ignored.
                    CachedLicenseStateGet(mclsLicenseInfo);

                    DateTime localdatFirstInstallTime;

                    // Android reports FirstInstallTime in milliseconds since the Unix epoch, and
                    // CConverter.EpochTimeConvert turns it into a DateTime.
                    using (var localPackageInfo = Application.Context.PackageManager.GetPackageInfo(Application.Context.PackageName, 0))
                    {
                        localdatFirstInstallTime = CConverter.EpochTimeConvert(localPackageInfo.FirstInstallTime);
                    }

                    // AcquirementDate can only move earlier. If it is unset, or later than the
                    // first install time, it becomes the install time and the cache is rewritten;
                    // an earlier cached date is kept and nothing is saved.
                    if (!mclsLicenseInfo.AcquirementDate.HasValue || localdatFirstInstallTime < mclsLicenseInfo.AcquirementDate.Value)
                    {
                        mclsLicenseInfo.AcquirementDate = localdatFirstInstallTime;

                        LicenseCacheCreate(mclsLicenseInfo);
                    }
                });
            }
            catch (Exception localException)
            {
                localBodyException = localException;
            }

            #region Заглушка

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, localData, localBodyException, localMethodObjectsProcessing, localParametersArray, null);

            #endregion
        }

        /// <summary>
        /// Обработчик ошибки.
        /// </summary>
        /// <param name="iError">Текущий код ошибки.</param>
        /// <param name="iMessage">Ошибка.</param>
        private void mclsConnection_OnInAppBillingError(InAppBillingErrorType iError, string iMessage)
        {
            #region Заглушка

            IExceptionHandle localData = this;
            var localParametersArray = new object[,]{{"iError", iError}, {"iMessage", iMessage}};
            var localMethodOwner = typeof(CGooglePlayStore);
            var localMethodName = "mclsConnection_OnInAppBillingError(Xamarin.InAppBilling.InAppBillingErrorType, System.String)";
            Exception localBodyException = null;
            CException localMethodObjectsProcessing = null;

            #endregion

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, localData, localMethodOwner, localMethodName, ref localMethodObjectsProcessing);

                // The message is the error type's name followed by a space and the library's
                // message text.
                APlatformSpecificStore.StoreMessageAppend(mclsLicenseInfo, iError.ToString() + " " + iMessage);
            }
            catch (Exception localException)
            {
                localBodyException = localException;
            }

            #region Заглушка

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, localData, localBodyException, localMethodObjectsProcessing, localParametersArray, null);

            #endregion
        }

        /// <summary>
        /// Соединение отключено.
        /// </summary>
        private void mclsConnection_OnDisconnected()
        {
            #region Заглушка

            IExceptionHandle localData = this;
            object[,] localParametersArray = null;
            var localMethodOwner = typeof(CGooglePlayStore);
            var localMethodName = "mclsConnection_OnDisconnected()";
            Exception localBodyException = null;
            CException localMethodObjectsProcessing = null;

            #endregion

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, localData, localMethodOwner, localMethodName, ref localMethodObjectsProcessing);

                // Only the event is reset; mclsConnection is kept. InternalLicenseInfoGetRetry
                // checks its Connected flag to decide whether to rebuild the connection.
                mclsConnectionEstablishedEvent.Reset();
            }
            catch (Exception localException)
            {
                localBodyException = localException;
            }

            #region Заглушка

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, localData, localBodyException, localMethodObjectsProcessing, localParametersArray, null);

            #endregion
        }

        /// <summary>
        /// Соединение установлено.
        /// </summary>
        private void mclsConnection_OnConnected()
        {
            #region Заглушка

            IExceptionHandle localData = this;
            object[,] localParametersArray = null;
            var localMethodOwner = typeof(CGooglePlayStore);
            var localMethodName = "mclsConnection_OnConnected()";
            Exception localBodyException = null;
            CException localMethodObjectsProcessing = null;

            #endregion

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, localData, localMethodOwner, localMethodName, ref localMethodObjectsProcessing);

                // Attaches the eleven billing handlers to the handler of the connection that just
                // reported connected. StoreConnectionDispose removes the same eleven.
                var localBillingHandler = mclsConnection.BillingHandler;
                localBillingHandler.BuyProductError += BillingHandler_BuyProductError;
                localBillingHandler.InAppBillingProcesingError += BillingHandler_InAppBillingProcesingError;
                localBillingHandler.OnGetProductsError += BillingHandler_OnGetProductsError;
                localBillingHandler.OnInvalidOwnedItemsBundleReturned += BillingHandler_OnInvalidOwnedItemsBundleReturned;
                localBillingHandler.OnProductPurchased += BillingHandler_OnProductPurchased;
                localBillingHandler.OnProductPurchasedError += BillingHandler_OnProductPurchasedError;
                localBillingHandler.OnPurchaseFailedValidation += BillingHandler_OnPurchaseFailedValidation;
                localBillingHandler.OnUserCanceled += BillingHandler_OnUserCanceled;
                localBillingHandler.QueryInventoryError += BillingHandler_QueryInventoryError;
				localBillingHandler.OnPurchaseConsumed += BillingHandler_OnPurchaseConsumed;
				localBillingHandler.OnPurchaseConsumedError += BillingHandler_OnPurchaseConsumedError;

                // The query starts before the event is set, so once a waiter sees the event,
                // mclsStoreInformationTask is already assigned and the wait covers the query. In
                // the reverse order a waiter could find no task and report finished too early.
                LicenseDataUpdateInitiate();

                mclsConnectionEstablishedEvent.Set();
            }
            catch (Exception localException)
            {
                localBodyException = localException;
            }

            #region Заглушка

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, localData, localBodyException, localMethodObjectsProcessing, localParametersArray, null);

            #endregion
        }
        
        /// <summary>
        /// Инициировать обновление информация о состоянии лицензии для магазина.
        /// </summary>
        private void LicenseDataUpdateInitiate()
       {
            #region Заглушка

            IExceptionHandle localData = this;
            object[,] localParametersArray = null;
            var localMethodOwner = typeof(CGooglePlayStore);
            var localMethodName = "LicenseDataUpdateInitiate()";
            Exception localBodyException = null;
            CException localMethodObjectsProcessing = null;

            #endregion

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, localData, localMethodOwner, localMethodName, ref localMethodObjectsProcessing);

                // Starts the store query on the current connection for the products in
                // mdicProducts.
                var localTask = CGooglePlayStoreAsyncWrapper.StoreInformationGetAsync(mclsConnection, mdicProducts);
                // The task is stored for InternalLicenseInfoGetWait. On completion the delegate
                // parses the result, then saves the cache, then raises the restore-finished event.
                // Listeners therefore see the updated products, and the stored cache already
                // matches them.
                mclsStoreInformationTask = TaskCompletionSetup("получение состояния лицензии", localTask, mclsLicenseInfo, delegate (SApplicationLicenseInfo localLicenseInfo, SGooglePlayStoreStoreInfo localTaskResult)
                {
                    StoreInformationParse(mdicProducts, localTaskResult, localLicenseInfo);
                    LicenseCacheCreate(localLicenseInfo);
                    OnLicenseRestoreFinishedInvoke();
                });
            }
            catch (Exception localException)
            {
                localBodyException = localException;
            }

            #region Заглушка

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, localData, localBodyException, localMethodObjectsProcessing, localParametersArray, null);

            #endregion
        }

        #region BillingHandler_XXX

        /// <summary>
        /// Ошибка при потреблении покупки.
        /// </summary>
		/// <param name="iResponseCode">Код ответа.</param>
		/// <param name="iToken">Ключ покупки.</param>
		private void BillingHandler_OnPurchaseConsumedError(int iResponseCode, string iToken)
		{
            #region Заглушка

            IExceptionHandle localData = this;
            var localParametersArray = new object[,]{{"iResponseCode", iResponseCode}, {"iToken", iToken}};
            var localMethodOwner = typeof(CGooglePlayStore);
            var localMethodName = "BillingHandler_OnPurchaseConsumedError(System.Int32, System.String)";
            Exception localBodyException = null;
            CException localMethodObjectsProcessing = null;

            #endregion

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, localData, localMethodOwner, localMethodName, ref localMethodObjectsProcessing);

                // The error is logged with the code's name and number, for example "Ошибка при
                // потреблении: ServiceUnavailable (2)".
                APlatformSpecificStore.StoreMessageAppend(mclsLicenseInfo, "Ошибка при потреблении: " + BillingResponseCodeDescriptionGet(iResponseCode));
                
				ProductConsumptionResultsEnum localConsumptionResult;

                // Codes 4 and 8 (item unavailable, item not owned) map to Canceled. Codes 1, 2, 3,
                // 5, 6, 7 and unknown codes map to Monitoring, and 0 maps to Successed. The names
                // match BillingResponseCodeDescriptionGet.
                switch (iResponseCode)
                {
                    case 0:
												localConsumptionResult = ProductConsumptionResultsEnum.Successed;
                        break;
                    case 1:
                    case 2:
                    case 3:
                    case 5:
                    case 6:
                    case 7:
												localConsumptionResult = ProductConsumptionResultsEnum.Monitoring;
                        break;
                    case 4:
                    case 8:
												localConsumptionResult = ProductConsumptionResultsEnum.Canceled;
                        break;
                    default:
                        localConsumptionResult = ProductConsumptionResultsEnum.Monitoring;
                        break;
                }

                string localProductID = null;

                // The product is found by its purchase token. Its entry is removed only for
                // Successed or Canceled, so code 8 removes it while code 2 keeps it for a later
                // attempt.
                lock (mclsLicenseInfo)
                {
                    foreach (var localProduct in mclsLicenseInfo.Products.Values)
                    {
                        if (localProduct.TransactionID == iToken)
                        {
                            localProductID = localProduct.ID;

                            break;
                        }
                    }

					if(localConsumptionResult != ProductConsumptionResultsEnum.Monitoring && localProductID != null)
                    {
                        mclsLicenseInfo.Products.Remove(localProductID);
                    }
                }

                // The event is raised even when no product matched the token, and then the product
                // ID is null.
                OnProductConsumptionFinishedInvoke(localProductID, iToken, localConsumptionResult);
            }
            catch (Exception localException)
            {
                localBodyException = localException;
            }

            #region Заглушка

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, localData, localBodyException, localMethodObjectsProcessing, localParametersArray, null);

            #endregion
		}

        /// <summary>
        /// Покупка потреблена.
        /// </summary>
		/// <param name="iToken">Ключ покупки.</param>
		private void BillingHandler_OnPurchaseConsumed(string iToken)
		{
            #region Заглушка

            IExceptionHandle localData = this;
            var localParametersArray = new object[,]{{"iToken", iToken}};
            var localMethodOwner = typeof(CGooglePlayStore);
            var localMethodName = "BillingHandler_OnPurchaseConsumed(System.String)";
            Exception localBodyException = null;
            CException localMethodObjectsProcessing = null;

            #endregion

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, localData, localMethodOwner, localMethodName, ref localMethodObjectsProcessing);
                
				string localProductID = null;

                // Removes the entry whose stored token matches the consumed purchase. The stored
                // license cache is not rewritten here; it changes on the next LicenseCacheCreate
                // call.
                lock (mclsLicenseInfo)
                {
                    foreach (var localProduct in mclsLicenseInfo.Products.Values)
                    {
                        if (localProduct.TransactionID == iToken)
                        {
                            localProductID = localProduct.ID;

                            break;
                        }
                    }

                    if (localProductID != null)
                    {
                        mclsLicenseInfo.Products.Remove(localProductID);
                    }
				}

				// Always reports Successed, with a null product ID when no entry held the token.
				OnProductConsumptionFinishedInvoke(localProductID, iToken, ProductConsumptionResultsEnum.Successed);
			}
            catch (Exception localException)
            {
                localBodyException = localException;
            }

            #region Заглушка

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, localData, localBodyException, localMethodObjectsProcessing, localParametersArray, null);

            #endregion
		}

        /// <summary>
        /// Ошибка при запросе инвентаря.
        /// </summary>
		/// <param name="iResponseCode">Код ответа.</param>
		/// <param name="iSKUDetails">SKU details.</param>
		private void BillingHandler_QueryInventoryError(int iResponseCode, Android.OS.Bundle iSKUDetails)
		{
            #region Заглушка

            IExceptionHandle localData = this;
            var localParametersArray = new object[,]{{"iResponseCode", iResponseCode}, {"iSKUDetails", iSKUDetails}};
            var localMethodOwner = typeof(CGooglePlayStore);
            var localMethodName = "BillingHandler_QueryInventoryError(System.Int32, Android.OS.Bundle)";
            Exception localBodyException = null;
            CException localMethodObjectsProcessing = null;

            #endregion

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, localData, localMethodOwner, localMethodName, ref localMethodObjectsProcessing);

                // Calls this class's Bundle overload, which adds each entry of the SKU details
                // under the response description.
                StoreMessageAppend(mclsLicenseInfo, BillingResponseCodeDescriptionGet(iResponseCode), iSKUDetails);
            }
            catch (Exception localException)
            {
                localBodyException = localException;
            }

            #region Заглушка

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, localData, localBodyException, localMethodObjectsProcessing, localParametersArray, null);

            #endregion
		}

        /// <summary>
		/// Добавить информацию о состояния магазина.
		/// </summary>
		/// <param name="iTargetLicenseInfo">Целевое состояние лицензии.</param>
		/// <param name="iMessage">Сообщение.</param>
		/// <param name="iParameters">Дополнительные параметры.</param>
		private static void StoreMessageAppend(SApplicationLicenseInfo iTargetLicenseInfo, string iMessage, Bundle iParameters)
        {
            #region Заглушка

            // The method is static, so there is no instance to pass and the error-handling handle
            // is null.
            IExceptionHandle localData = null;
            var localParametersArray = new object[,]{{"iTargetLicenseInfo", iTargetLicenseInfo}, {"iMessage", iMessage}, {"iParameters", iParameters}};
            var localMethodOwner = typeof(CGooglePlayStore);
            var localMethodName = "StoreMessageAppend(AIPortableService2.SApplicationLicenseInfo, System.String, Android.OS.Bundle)";
            Exception localBodyException = null;
            CException localMethodObjectsProcessing = null;

            #endregion

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, localData, localMethodOwner, localMethodName, ref localMethodObjectsProcessing);

				var localMessage = iMessage;

				// A null bundle leaves the message unchanged. Otherwise each entry is added as
				// "key: [class] value". For example, message "Error (6)" and a bundle holding key
				// count with Integer 6 gives "Error (6)", then "count: [java.lang.Integer] 6" on
				// the next line.
				if (iParameters != null)
				{
				    foreach (var key in iParameters.KeySet())
                    {
					    var localValueObject = iParameters.Get(key);
                        string localValue;

                        // A null value is shown as <null> instead of its class and text.
                        if (localValueObject != null)
					    {
						    localValue = "[" + localValueObject.Class.Name + "] " + localValueObject;
                        }
					    else
					    {
						    localValue = "<null>";
                        }

						// A line break is inserted only when the accumulated text isn't blank, so
						// a null or empty message doesn't make the result start with an empty
						// line.
						if (!string.IsNullOrWhiteSpace(localMessage))
						{
                            localMessage = localMessage + Environment.NewLine;
                        }

						localMessage = localMessage + key + ": " + localValue;
					}
				}

				// The combined text is passed to the base class's two-argument overload, which all
				// the other handlers in this class call directly.
				APlatformSpecificStore.StoreMessageAppend(iTargetLicenseInfo, localMessage);
            }
            catch (Exception localException)
            {
                localBodyException = localException;
            }

            #region Заглушка

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, localData, localBodyException, localMethodObjectsProcessing, localParametersArray, null);

            #endregion
        }

        /// <summary>
		/// Получить описание кода ответа сервиса платежей.
		/// </summary>
		/// <returns>The response code description.</returns>
		/// <param name="iResponseCode">Код ответа.</param>
		private static string BillingResponseCodeDescriptionGet(int iResponseCode)
        {
            #region Заглушка

            IExceptionHandle localData = null;
            var localParametersArray = new object[,]{{"iResponseCode", iResponseCode}};
            var localMethodOwner = typeof(CGooglePlayStore);
            var localMethodName = "BillingResponseCodeDescriptionGet(System.Int32)";
            string localReturnedValue = null;
            Exception localBodyException = null;
            CException localMethodObjectsProcessing = null;

            #endregion

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, localData, localMethodOwner, localMethodName, ref localMethodObjectsProcessing);

                // Codes 0 to 8 map to fixed names, and any other value becomes "Unknown". The same
                // codes drive the consumption result mapping in
                // BillingHandler_OnPurchaseConsumedError.
                switch (iResponseCode)
                {
                    case 3:	//BillingResponseResultBillingUnavailable:
						localReturnedValue = "BillingUnavailable";

                        break;

                    case 5:	//BillingResponseResultDeveloperError:
						localReturnedValue = "DeveloperError";

                        break;

                    case 6:	// BILLING_RESPONSE_RESULT_ERROR:
						localReturnedValue = "Error";

                        break;

                    case 7:	// BILLING_RESPONSE_RESULT_ITEM_ALREADY_OWNED:
						localReturnedValue = "ItemAlreadyOwned";

                        break;

                    case 8:	//BillingResponseResultItemNotOwned:
						localReturnedValue = "ItemNotOwned";

                        break;

                    case 4:	//BillingResponseResultItemUnavailable:
						localReturnedValue = "ItemUnavailable";

                        break;

                    case 0:	//BillingResponseResultOk:
						localReturnedValue = "OK";

                        break;

                    case 2:	//BillingResponseResultServiceUnavailable:
						localReturnedValue = "ServiceUnavailable";

                        break;

                    case 1:	//BillingResponseResultUserCanceled:
						localReturnedValue = "UserCancelled";

                        break;

                    default:
						localReturnedValue = "Unknown";

                        break;
                }

				// The numeric code is always appended, so 7 gives "ItemAlreadyOwned (7)" and 42
				// gives "Unknown (42)".
				localReturnedValue = localReturnedValue + " (" + iResponseCode.ToString() + ")";
            }
            catch (Exception localException)
            {
                localBodyException = localException;
            }

            #region Заглушка

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, localData, localBodyException, localMethodObjectsProcessing, localParametersArray, null);

            return localReturnedValue;

            #endregion
        }

        /// <summary>
        /// Выполнение пользователем операции по платежу было прервано.
        /// </summary>
	    private void BillingHandler_OnUserCanceled()
		{
            #region Заглушка

            IExceptionHandle localData = this;
            object[,] localParametersArray = null;
            var localMethodOwner = typeof(CGooglePlayStore);
            var localMethodName = "BillingHandler_OnUserCanceled()";
            Exception localBodyException = null;
            CException localMethodObjectsProcessing = null;

            #endregion

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, localData, localMethodOwner, localMethodName, ref localMethodObjectsProcessing);

                // Passes a null message and leaves license state unchanged.
                APlatformSpecificStore.StoreMessageAppend(mclsLicenseInfo, null);
            }
            catch (Exception localException)
            {
                localBodyException = localException;
            }

            #region Заглушка

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, localData, localBodyException, localMethodObjectsProcessing, localParametersArray, null);

            #endregion
        }

        /// <summary>
        /// Получено уведомление что валидация не была выполнена.
        /// </summary>
        /// <param name="iPurchase">Покупка.</param>
		/// <param name="iPurchaseData">Информация о покупке.</param>
		/// <param name="iPurchaseSignature">Подпись покупки.</param>
		private void BillingHandler_OnPurchaseFailedValidation(Purchase iPurchase, string iPurchaseData, string iPurchaseSignature)
		{
            #region Заглушка

            IExceptionHandle localData = this;
            var localParametersArray = new object[,]{{"iPurchase", iPurchase}, {"iPurchaseData", iPurchaseData}, {"iPurchaseSignature", iPurchaseSignature}};
            var localMethodOwner = typeof(CGooglePlayStore);
            var localMethodName = "BillingHandler_OnPurchaseFailedValidation(Xamarin.InAppBilling.Purchase, System.String, System.String)";
            Exception localBodyException = null;
            CException localMethodObjectsProcessing = null;

            #endregion

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, localData, localMethodOwner, localMethodName, ref localMethodObjectsProcessing);

                // The raw purchase data and signature are logged, but license info isn't updated
                // and no event is raised for this purchase.
                APlatformSpecificStore.StoreMessageAppend(mclsLicenseInfo, "PurchaseData: " + iPurchaseData + " PurchaseSignature: " + iPurchaseSignature);
            }
            catch(Exception localException)
            {
                localBodyException = localException;
            }

            #region Заглушка

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, localData, localBodyException, localMethodObjectsProcessing, localParametersArray, null);

            #endregion
		}

        /// <summary>
        /// Получено уведомление об ошибке покупки.
        /// </summary>
        /// <param name="iResponseCode">Код ошибки.</param>
		/// <param name="iSKU">SKU.</param>
		private void BillingHandler_OnProductPurchasedError(int iResponseCode, string iSKU)
		{
            #region Заглушка

            IExceptionHandle localData = this;
            var localParametersArray = new object[,]{{"iResponseCode", iResponseCode}, {"iSKU", iSKU}};
            var localMethodOwner = typeof(CGooglePlayStore);
            var localMethodName = "BillingHandler_OnProductPurchasedError(System.Int32, System.String)";
            Exception localBodyException = null;
            CException localMethodObjectsProcessing = null;

            #endregion

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, localData, localMethodOwner, localMethodName, ref localMethodObjectsProcessing);

                // For example, code 7 logs as "SKU: <sku> ItemAlreadyOwned (7)".
                APlatformSpecificStore.StoreMessageAppend(mclsLicenseInfo, "SKU: " + iSKU + " " + BillingResponseCodeDescriptionGet(iResponseCode));
            }
            catch (Exception localException)
            {
                localBodyException = localException;
            }

            #region Заглушка

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, localData, localBodyException, localMethodObjectsProcessing, localParametersArray, null);

            #endregion
		}

        /// <summary>
        /// Получено уведомление о том что покупка произведена.
        /// </summary>
        /// <param name="iResponse">Код ответа.</param>
		/// <param name="iPurchase">Покупка.</param>
		/// <param name="iPurchaseData">Данные покупки.</param>
		/// <param name="iPurchaseSignature">Подпись покупки.</param>
		private void BillingHandler_OnProductPurchased(int iResponse, Purchase iPurchase, string iPurchaseData, string iPurchaseSignature)
		{
            #region Заглушка

            IExceptionHandle localData = this;
            var localParametersArray = new object[,]{{"iResponse", iResponse}, {"iPurchase", iPurchase}, {"iPurchaseData", iPurchaseData}, {"iPurchaseSignature", iPurchaseSignature}};
            var localMethodOwner = typeof(CGooglePlayStore);
            var localMethodName = "BillingHandler_OnProductPurchased(System.Int32, Xamarin.InAppBilling.Purchase, System.String, System.String)";
            Exception localBodyException = null;
            CException localMethodObjectsProcessing = null;

            #endregion

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, localData, localMethodOwner, localMethodName, ref localMethodObjectsProcessing);

                // The purchase is merged into the shared license info and the cache is rewritten
                // before listeners are told, so they see the saved state.
                if (PurchaseInformationParse(mdicProducts, iPurchase, mclsLicenseInfo))
                {
                    LicenseCacheCreate(mclsLicenseInfo);
                }

                // Raised with Owned whatever the purchase state or iResponse value;
                // PurchaseInformationParse may still have marked the entry inactive.
                OnLicenseAquiredInvoke(PurchaseStatesEnum.Owned);
            }
            catch (Exception localException)
            {
                localBodyException = localException;
            }

            #region Заглушка

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, localData, localBodyException, localMethodObjectsProcessing, localParametersArray, null);

            #endregion
		}

        /// <summary>
        /// Получен неверный список произведенных клиентом покупок.
        /// </summary>
        /// <param name="iOwnedItems">Список произведенных клиентом покупок.</param>
		private void BillingHandler_OnInvalidOwnedItemsBundleReturned(Bundle iOwnedItems)
		{
            #region Заглушка

            IExceptionHandle localData = this;
            var localParametersArray = new object[,]{{"iOwnedItems", iOwnedItems}};
            var localMethodOwner = typeof(CGooglePlayStore);
            var localMethodName = "BillingHandler_OnInvalidOwnedItemsBundleReturned(Android.OS.Bundle)";
            Exception localBodyException = null;
            CException localMethodObjectsProcessing = null;

            #endregion

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, localData, localMethodOwner, localMethodName, ref localMethodObjectsProcessing);

                // Uses the handler name as the message text and adds every entry of the returned
                // bundle on its own line.
                StoreMessageAppend(mclsLicenseInfo, "BillingHandler_OnInvalidOwnedItemsBundleReturned", iOwnedItems);
            }
            catch (Exception localException)
            {
                localBodyException = localException;
            }

            #region Заглушка

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, localData, localBodyException, localMethodObjectsProcessing, localParametersArray, null);

            #endregion
        }

        /// <summary>
        /// Получен код ошибки при попытке получить секцию с информацией о покупках
        /// </summary>
        /// <param name="iResponseCode">Код ошибки.</param>
		/// <param name="iOwnedItems">Информация.</param>
		private void BillingHandler_OnGetProductsError(int iResponseCode, Bundle iOwnedItems)
		{
            #region Заглушка

            IExceptionHandle localData = this;
            var localParametersArray = new object[,]{{"iResponseCode", iResponseCode}, {"iOwnedItems", iOwnedItems}};
            var localMethodOwner = typeof(CGooglePlayStore);
            var localMethodName = "BillingHandler_OnGetProductsError(System.Int32, Android.OS.Bundle)";
            Exception localBodyException = null;
            CException localMethodObjectsProcessing = null;

            #endregion

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, localData, localMethodOwner, localMethodName, ref localMethodObjectsProcessing);

                // Logs the response description followed by the bundle's entries.
                StoreMessageAppend(mclsLicenseInfo, BillingResponseCodeDescriptionGet(iResponseCode), iOwnedItems);
            }
            catch (Exception localException)
            {
                localBodyException = localException;
            }

            #region Заглушка

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, localData, localBodyException, localMethodObjectsProcessing, localParametersArray, null);

            #endregion
        }

        /// <summary>
        /// Ошибка при обработке покупки.
        /// </summary>
		/// <param name="iMessage">Текст ошибки.</param>
		private void BillingHandler_InAppBillingProcesingError(string iMessage)
		{
            #region Заглушка

            IExceptionHandle localData = this;
            var localParametersArray = new object[,]{{"iMessage", iMessage}};
            var localMethodOwner = typeof(CGooglePlayStore);
            var localMethodName = "BillingHandler_InAppBillingProcesingError(System.String)";
            Exception localBodyException = null;
            CException localMethodObjectsProcessing = null;

            #endregion

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, localData, localMethodOwner, localMethodName, ref localMethodObjectsProcessing);

                // The library's message text is recorded unchanged.
                APlatformSpecificStore.StoreMessageAppend(mclsLicenseInfo, iMessage);
            }
            catch (Exception localException)
            {
                localBodyException = localException;
            }

            #region Заглушка

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, localData, localBodyException, localMethodObjectsProcessing, localParametersArray, null);

            #endregion
        }

        /// <summary>
        /// Ошибка при запросе продукта.
        /// </summary>
        /// <param name="iResponseCode">Код ошибки.</param>
		/// <param name="iSKU">SKU.</param>
		private void BillingHandler_BuyProductError(int iResponseCode, string iSKU)
		{
            #region Заглушка

            IExceptionHandle localData = this;
            var localParametersArray = new object[,]{{"iResponseCode", iResponseCode}, {"iSKU", iSKU}};
            var localMethodOwner = typeof(CGooglePlayStore);
            var localMethodName = "BillingHandler_BuyProductError(System.Int32, System.String)";
            Exception localBodyException = null;
            CException localMethodObjectsProcessing = null;

            #endregion

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, localData, localMethodOwner, localMethodName, ref localMethodObjectsProcessing);

                // Formatted like BillingHandler_OnProductPurchasedError: the SKU, then the
                // response name and code.
                APlatformSpecificStore.StoreMessageAppend(mclsLicenseInfo, "SKU: " + iSKU + " " + BillingResponseCodeDescriptionGet(iResponseCode));
            }
            catch (Exception localException)
            {
                localBodyException = localException;
            }

            #region Заглушка

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, localData, localBodyException, localMethodObjectsProcessing, localParametersArray, null);

            #endregion
        }

		#endregion
		#region IChildObjectsDisposeMethod
        
		void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            #region Заглушка

            IExceptionHandle localData = this;
            object[,] localParametersArray = null;
            var localMethodOwner = typeof(CGooglePlayStore);
            var localMethodName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
            Exception localBodyException = null;
            CException localMethodObjectsProcessing = null;

            #endregion

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InterfaceImplementation, localData, localMethodOwner, localMethodName, ref localMethodObjectsProcessing);

                try
                {
                    // The connection is torn down before the event is disposed, because
                    // StoreConnectionDispose calls Reset on the event. Reversing the order would
                    // have it call Reset on a disposed handle.
                    StoreConnectionDispose();
                }
                catch (Exception localException)
                {
                    // A failure here joins the collector from BeforeBodyProcess, and the event is
                    // still disposed afterwards.
                    CExceptionService.CompositeExceptionElementAdd(localMethodObjectsProcessing, localException);
                }

                CExceptionService.ObjectDispose(mclsConnectionEstablishedEvent, true);
                // After this the connection field is already null, so LicenseInfoGetWait takes its
                // no-connection branch and never touches the disposed event.
                mclsConnectionEstablishedEvent = null;
            }
            catch (Exception localException)
            {
                localBodyException = localException;
            }

            #region Заглушка

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InterfaceImplementation, localData, localBodyException, localMethodObjectsProcessing, localParametersArray, null);

            #endregion
        }
        #endregion
        #endregion
        #region Методы

        /// <summary>
        /// Восстановить покупки.
        /// </summary>
        public override void PurchasesRecover()
        {
            #region Заглушка

            IExceptionHandle localData = this;
            object[,] localParametersArray = null;
            var localMethodOwner = typeof(CGooglePlayStore);
            var localMethodName = "PurchasesRecover()";
            Exception localBodyException = null;
            CException localMethodObjectsProcessing = null;

            #endregion

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Library, localData, localMethodOwner, localMethodName, ref localMethodObjectsProcessing);

                // Recovery reuses InternalLicenseInfoGetRetry, which either reconnects or
                // re-queries. Restored purchases arrive through the completion set up in
                // LicenseDataUpdateInitiate.
                CThreadingManager.WorkThreadCodeExecute(this, delegate ()
                {
                    InternalLicenseInfoGetRetry(mdicProducts);
                });
            }
            catch (Exception localException)
            {
                localBodyException = localException;
            }

            #region Заглушка

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Library, localData, localBodyException, localMethodObjectsProcessing, localParametersArray, null);

            #endregion
        }

        /// <summary>Выполнить запрос на инициацию потребления покупки.</summary>
        /// <param name="iProductID">Идентификатор продукта.</param>
        public override void ProductConsumptionRequest(string iProductID)
		{
            #region Заглушка

            IExceptionHandle localData = this;
            var localParametersArray = new object[,]{{"iProductID", iProductID}};
            var localMethodOwner = typeof(CGooglePlayStore);
            var localMethodName = "ProductConsumptionRequest(System.String)";
            Exception localBodyException = null;
            CException localMethodObjectsProcessing = null;

            #endregion

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Library, localData, localMethodOwner, localMethodName, ref localMethodObjectsProcessing);

                // Runs on a worker thread, lists owned "inapp" purchases and consumes every one
                // whose ProductId matches, so several purchases of one product are all consumed.
                // Each outcome comes back through OnPurchaseConsumed or OnPurchaseConsumedError.
                // Without a connection nothing happens and no message is logged.
                CThreadingManager.WorkThreadCodeExecute(this, delegate ()
                {
                    if (mclsConnection != null)
                    {
                        var localarrPurchase = mclsConnection.BillingHandler.GetPurchases("inapp");

                        foreach (var localPurchase in localarrPurchase)
                        {
                            if (localPurchase.ProductId == iProductID)
                            {
                                mclsConnection.BillingHandler.ConsumePurchase(localPurchase);
                            }
                        }
                    }
                });
			}
            catch (Exception localException)
            {
                localBodyException = localException;
            }

            #region Заглушка

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Library, localData, localBodyException, localMethodObjectsProcessing, localParametersArray, null);

            #endregion
        }

        #endregion
    }
}
