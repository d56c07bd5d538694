/*
 * Connects the application's license model to Google Play billing on Android. It checks that
 * Google Play Services are available, fetches product and purchase data asynchronously through
 * CGooglePlayStoreAsyncWrapper2, and maps purchases into per-product entries of the shared
 * mclsLicenseInfo. It keeps a Base64 license cache in a Xamarin.Auth account store, keyed by the
 * package name. InternalSettingsApply first loads that cache and then runs on a worker thread;
 * InternalLicenseInfoGetRetry, which PurchasesRecover also calls, runs StoreConnectionInit on a
 * worker thread, and that step either posts the Play Services error dialog or starts the store
 * query whose task LicenseInfoGetWait blocks on. Each method wraps its body between
 * CExceptionService.BeforeBodyProcess and AfterBodyProcess and catches any body exception to pass
 * to the latter.
 */
using System;
using System.Collections.Generic;


using Android.App;
using Android.Content;
using Android.Gms.Common;

using Xamarin.Auth;

using Plugin.InAppBilling;

using AIPortableApplicationService1;
using AIPortableService2;

using GalroRio;
using AIThreadingManager1;
using AIAndroidGeneralService1;

namespace AIAndroidApplicationService1
{
	/// <summary>
	/// Магазин инфраструктуры Google Play.
	/// </summary>
	public class CGooglePlayStore2 : APlatformSpecificStore, IChildObjectsDisposeMethod
	{
		/// <summary>
		/// Set on the main thread from the return value of ShowErrorDialogFragment and cleared in
		/// OnActivityResult when request code 101 returns. While it is true, StoreConnectionInit
		/// does not post another error dialog.
		/// </summary>
		private bool mblnGPSDialogShowed = false;
		/// <summary>
		/// Request codes that OnActivityResult uses to route results: 101 marks the Play Services
		/// error dialog, and every other code, including 100 from StorePageShow, goes to the
		/// billing plugin.
		/// </summary>
		private const Int32 ACTIVITY_REQUEST_CODE_SHOW_STORE_PAGE = 100;
		private const Int32 ACTIVITY_REQUEST_CODE_SHOW_ERROR_DIALOG = 101;

		/// <summary>
		/// Отображение страницы приложения в магазине инфраструктуры Google.
		/// </summary>
		/// <param name="iAppID">Идентификатор приложения.</param>
		/// <param name="iMode">Режим отображения.</param>
		/// <returns>Возвращает признак выполнения.</returns>
		public override Boolean StorePageShow(String iAppID, StorePageModesEnum iMode)
		{
			// The source object and the name/value parameter array are passed to AfterBodyProcess,
			// so a captured exception is reported together with this call's arguments. The methods
			// below repeat the same pattern.
			IExceptionHandle lclsSource = this;
			Object[,] larrParameters = { { nameof(iAppID), iAppID },
				{ nameof(iMode), iMode }
			};

			// Stays false when BeforeBodyProcess or the intent setup throws, because only the end
			// of the inner try sets it.
			var lbolResult = false;
			Exception lclsBodyException = null;
			CException lclsExceprtion = null;

			try
			{
				#region Функция тела метода обработки исключения.

				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassMethod, lclsSource,
					typeof(CGooglePlayStore2), "StorePageShow(System.String, AIPortableApplicationService1.StorePageModesEnum)",
					ref lclsExceprtion);

				Android.Net.Uri lclsURI = null;

				try
				{
					lclsURI = Android.Net.Uri.Parse("market://details?id=" + iAppID);
					Intent lclsIntent = new Intent(Intent.ActionView, lclsURI);

					Activity ltmpActivity = CAndroidApplication.MainActivity;
					// Started for a result with code 100. If the activity passes its results on to
					// OnActivityResult, that method forwards this code to the billing plugin and
					// logs it.
					ltmpActivity.StartActivityForResult(lclsIntent, ACTIVITY_REQUEST_CODE_SHOW_STORE_PAGE);

					// True means only that the intent was dispatched without an exception. A
					// failure to parse or start it is written through StoreMessageAppend, and the
					// method returns false without rethrowing.
					lbolResult = true;
				}
				catch (Exception fe)
				{
					StoreMessageAppend(mclsLicenseInfo, "TryStorePageShow URL: " + lclsURI.ToString(), fe);
				}

				#endregion
			}
			catch (Exception exp)
			{
				lclsBodyException = exp;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ClassMethod, lclsSource, lclsBodyException,
				lclsExceprtion, larrParameters, null);

			return lbolResult;
		}

		/// <summary>
		/// Получение информации о лицензиях.
		/// </summary>
		/// <param name="iTimeout">Таймаут.</param>
		/// <returns>Возвращает признак выполнения.</returns>
		public override Boolean LicenseInfoGetWait(TimeSpan iTimeout)
		{
			IExceptionHandle lclsSource = this;
			Object[,] larrParameters = { { nameof(iTimeout), iTimeout } };

			var lbolResult = false;
			Exception lclsBodyException = null;
			CException lclsExceprtion = null;

			try
			{
				#region Функция тела метода обработки исключения.

				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassMethod, lclsSource,
					typeof(CGooglePlayStore2), "LicenseInfoGetWait(System.TimeSpan)", ref lclsExceprtion);

				// All the waiting logic lives in InternalLicenseInfoGetWait. This wrapper adds
				// only the exception bracketing, so it returns false if that call throws.
				lbolResult = InternalLicenseInfoGetWait(iTimeout);

				#endregion
			}
			catch (Exception exp)
			{
				lclsBodyException = exp;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ClassMethod, lclsSource, lclsBodyException,
				lclsExceprtion, larrParameters, null);

			return lbolResult;
		}

		/// <summary>
		/// Запрос на потребление покупки.
		/// </summary>
		/// <param name="iProductID">Идентификатор продукта.</param>
		public override void ProductConsumptionRequest(String iProductID)
		{
			IExceptionHandle lclsSource = this;
			Object[,] larrParameters = { { nameof(iProductID), iProductID } };

			Exception lclsBodyException = null;
			CException lclsExceprtion = null;

			try
			{
				#region Функция тела метода обработки исключения.

				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassMethod, lclsSource,
					typeof(CGooglePlayStore2), "ProductConsumptionRequest(System.String)", ref lclsExceprtion);

				// Each request passes a new GUID in "N" form, which is 32 hex digits with no
				// hyphens, so no two requests share that value.
				var lclsTask = CGooglePlayStoreAsyncWrapper2.ConsumePurchaseAsync(iProductID, Guid.NewGuid().ToString("N"));

				// The callback handles the outcome. A null purchase still raises the license
				// event, with a null state. A Purchased result is parsed into the license info,
				// and the cache is rewritten when the parse reports success. Any other state is
				// logged with its description.
				TaskCompletionSetup("Потребление", lclsTask, mclsLicenseInfo, delegate (SApplicationLicenseInfo clsLicenseInfo,
					Plugin.InAppBilling.Abstractions.InAppBillingPurchase iPurchase)
				{
					PurchaseStatesEnum? lenmPurchaseState = null;

					if (iPurchase != null)
					{
						if (iPurchase.State == Plugin.InAppBilling.Abstractions.PurchaseState.Purchased)
						{
							// The cache is rewritten only here, so a failed or pending consumption
							// leaves the stored cache unchanged.
							if (PurchaseInformationParse(mdicProducts, iPurchase, mclsLicenseInfo)) LicenseCacheCreate(mclsLicenseInfo);
						}
						else StoreMessageAppend(mclsLicenseInfo, "SKU: " + iProductID + " " + BillingResponseCodeDescriptionGet(iPurchase.State));

						// Every non-null result is converted, including Purchased, so listeners
						// receive the concrete outcome and not just a success flag.
						lenmPurchaseState = PurchaseStateConvert(iPurchase.State);
					}

					// Raised on every completion of the callback, so a subscriber can stop waiting
					// even when the plugin returned no purchase.
					OnLicenseAquiredInvoke(lenmPurchaseState);
				});

				#endregion
			}
			catch (Exception exp)
			{
				lclsBodyException = exp;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ClassMethod, lclsSource,
				lclsBodyException, lclsExceprtion, larrParameters, null);
		}

		/// <summary>
		/// Запрос на покупку продукта.
		/// </summary>
		/// <param name="iProductID">Идентификатор продукта.</param>
		public override void ProductPurchaseRequest(String iProductID)
		{
			IExceptionHandle lclsSource = this;
			Object[,] larrParameters = { { nameof(iProductID), iProductID } };

			Exception lclsBodyException = null;
			CException lclsExceprtion = null;

			try
			{
				#region Функция тела метода обработки исключения.

				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassMethod, lclsSource,
					typeof(CGooglePlayStore2), "ProductPurchaseRequest(System.String)", ref lclsExceprtion);

				// Only ids already present in mclsLicenseInfo.Products can be bought.
				// StoreInformationParse and earlier purchase parsing fill that set. An unknown id
				// starts no request and raises no event.
				if (mclsLicenseInfo.Products.TryGetValue(iProductID, out SProductLicenseInfo clsProductLicenseInfo))
				{
					Plugin.InAppBilling.Abstractions.ItemType lenmItemType;

					// The stored subscription flag decides the plugin item type. A wrong flag
					// would send the request under the wrong billing type.
					if (clsProductLicenseInfo.IsSubscription) lenmItemType = Plugin.InAppBilling.Abstractions.ItemType.Subscription;
					else lenmItemType = Plugin.InAppBilling.Abstractions.ItemType.InAppPurchase;

					var lclsTask = CGooglePlayStoreAsyncWrapper2.ProductPurchaseAsync(iProductID,
						Guid.NewGuid().ToString("N"), lenmItemType);

					TaskCompletionSetup("Покупка", lclsTask, mclsLicenseInfo, delegate (SApplicationLicenseInfo clsLicenseInfo,
						Plugin.InAppBilling.Abstractions.InAppBillingPurchase iPurchase)
					{
						PurchaseStatesEnum? lenmPurchaseState = null;

						if (iPurchase != null)
						{
							if (iPurchase.State == Plugin.InAppBilling.Abstractions.PurchaseState.Purchased)
							{
								if (PurchaseInformationParse(mdicProducts, iPurchase, mclsLicenseInfo)) LicenseCacheCreate(mclsLicenseInfo);
							}
							else StoreMessageAppend(mclsLicenseInfo, "SKU: " + iProductID + " " + BillingResponseCodeDescriptionGet(iPurchase.State));

							lenmPurchaseState = PurchaseStateConvert(iPurchase.State);
						}

						OnLicenseAquiredInvoke(lenmPurchaseState);
					});
				}

				#endregion
			}
			catch (Exception exp)
			{
				lclsBodyException = exp;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ClassMethod, lclsSource,
				lclsBodyException, lclsExceprtion, larrParameters, null);
		}

		/// <summary>
		/// Восстановить покупки.
		/// </summary>
		public override void PurchasesRecover()
		{
			IExceptionHandle lclsSource = this;
			Object[,] larrParameters = null;

			Exception lclsBodyException = null;
			CException lclsExceprtion = null;

			try
			{
				#region Функция тела метода обработки исключения.

				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassMethod, lclsSource,
					typeof(CGooglePlayStore2), "PurchasesRecover()", ref lclsExceprtion);

				// Recovery runs the full connection check and store refresh again with the current
				// product dictionary. Results come back later through the task callback in
				// LicenseDataUpdateInitiate, not through this method.
				InternalLicenseInfoGetRetry(mdicProducts);

				#endregion
			}
			catch (Exception exp)
			{
				lclsBodyException = exp;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ClassMethod, lclsSource,
				lclsBodyException, lclsExceprtion, larrParameters, null);
		}

		/// <summary>
		/// Maps each of the ten named plugin states one-to-one onto PurchaseStatesEnum. It is
		/// static, so no source object is reported. An unmapped value goes to SystemExceptionThrow,
		/// and if that throws, the caught exception is passed on and lenmResult keeps
		/// default(PurchaseStatesEnum).
		/// </summary>
		private static PurchaseStatesEnum PurchaseStateConvert(Plugin.InAppBilling.Abstractions.PurchaseState iState)
		{
			IExceptionHandle lclsSource = null;
			Object[,] larrParameters = { { nameof(iState), iState } };

			var lenmResult = default(PurchaseStatesEnum);
			Exception lclsBodyException = null;
			CException lclsExceprtion = null;

			try
			{
				#region Функция тела метода обработки исключения.

				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DelegateFunction, lclsSource,
					typeof(CGooglePlayStore2), "PurchaseStateConvert(Plugin.InAppBilling.Abstractions.PurchaseState)",
					ref lclsExceprtion);

				// Worked case: PurchaseState.Refunded yields PurchaseStatesEnum.Возращена, and
				// PurchaseState.Unknown yields PurchaseStatesEnum.РаспознанОшибка.
				switch (iState)
				{
					case Plugin.InAppBilling.Abstractions.PurchaseState.Canceled:
						lenmResult = PurchaseStatesEnum.Завершена;
						break;
					case Plugin.InAppBilling.Abstractions.PurchaseState.Deferred:
						lenmResult = PurchaseStatesEnum.Отложена;
						break;
					case Plugin.InAppBilling.Abstractions.PurchaseState.Failed:
						lenmResult = PurchaseStatesEnum.Отклонена;
						break;
					case Plugin.InAppBilling.Abstractions.PurchaseState.FreeTrial:
						lenmResult = PurchaseStatesEnum.ПробныйПериод;
						break;
					case Plugin.InAppBilling.Abstractions.PurchaseState.PaymentPending:
						lenmResult = PurchaseStatesEnum.Ожидание;
						break;
					case Plugin.InAppBilling.Abstractions.PurchaseState.Purchased:
						lenmResult = PurchaseStatesEnum.Куплена;
						break;
					case Plugin.InAppBilling.Abstractions.PurchaseState.Purchasing:
						lenmResult = PurchaseStatesEnum.НаВыполнении;
						break;
					case Plugin.InAppBilling.Abstractions.PurchaseState.Refunded:
						lenmResult = PurchaseStatesEnum.Возращена;
						break;
					case Plugin.InAppBilling.Abstractions.PurchaseState.Restored:
						lenmResult = PurchaseStatesEnum.Востановлена;
						break;
					case Plugin.InAppBilling.Abstractions.PurchaseState.Unknown:
						lenmResult = PurchaseStatesEnum.РаспознанОшибка;
						break;
					default:
						CExceptionService.SystemExceptionThrow("Указано нераспознанное значение нумератора PurchaseState.",
							nameof(iState), iState);
						break;
				}

				#endregion
			}
			catch (Exception exp)
			{
				lclsBodyException = exp;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DelegateFunction, lclsSource, lclsBodyException,
				lclsExceprtion, larrParameters, null);

			return lenmResult;
		}

		/// <summary>
		/// Builds the text used in store log messages: an English label followed by the enum's own
		/// ToString in parentheses.
		/// </summary>
		private static String BillingResponseCodeDescriptionGet(Plugin.InAppBilling.Abstractions.PurchaseState iPurchaseState)
		{
			IExceptionHandle lclsSource = null;
			Object[,] larrParameters = { { nameof(iPurchaseState), iPurchaseState } };

			String lstrResult = null;
			Exception lclsBodyException = null;
			CException lclsExceprtion = null;

			try
			{
				#region Функция тела метода обработки исключения.

				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DelegateFunction, lclsSource,
					typeof(CGooglePlayStore2), "BillingResponseCodeDescriptionGet(Plugin.InAppBilling.Abstractions.PurchaseState)",
					ref lclsExceprtion);

				// Named states and unnamed values both get a label. A value outside the enum, such
				// as a cast 42, falls to default and becomes "Unknown".
				switch (iPurchaseState)
				{
					case Plugin.InAppBilling.Abstractions.PurchaseState.Canceled:
						lstrResult = "Canceled";
						break;
					case Plugin.InAppBilling.Abstractions.PurchaseState.Deferred:
						lstrResult = "Deferred";
						break;
					case Plugin.InAppBilling.Abstractions.PurchaseState.Failed:
						lstrResult = "Failed";
						break;
					case Plugin.InAppBilling.Abstractions.PurchaseState.FreeTrial:
						lstrResult = "FreeTrial";
						break;
					case Plugin.InAppBilling.Abstractions.PurchaseState.PaymentPending:
						lstrResult = "PaymentPending";
						break;
					case Plugin.InAppBilling.Abstractions.PurchaseState.Purchased:
						lstrResult = "Purchased";
						break;
					case Plugin.InAppBilling.Abstractions.PurchaseState.Purchasing:
						lstrResult = "Purchasing";
						break;
					case Plugin.InAppBilling.Abstractions.PurchaseState.Refunded:
						lstrResult = "Refunded";
						break;
					case Plugin.InAppBilling.Abstractions.PurchaseState.Restored:
						lstrResult = "Restored";
						break;
					case Plugin.InAppBilling.Abstractions.PurchaseState.Unknown:
						lstrResult = "Unknown";
						break;
					default:
						lstrResult = "Unknown";
						break;
				}

				// Examples: Failed gives "Failed (Failed)", and an unnamed value 42 gives "Unknown
				// (42)".
				lstrResult = lstrResult + " (" + iPurchaseState.ToString() + ")";

				#endregion
			}
			catch (Exception exp)
			{
				lclsBodyException = exp;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DelegateFunction, lclsSource,
				lclsBodyException, lclsExceprtion, larrParameters, null);

			return lstrResult;
		}

		#region Вызов активностей Платформы.

		/// <summary>
		/// Метод обратного вызова отработанной в платформе Android активности.
		/// </summary>
		/// <param name="iRequestCode">Код запроса.</param>
		/// <param name="iResultCode">Код на который активность перешла, был переведён.</param>
		/// <param name="iData">Интент.</param>
		public void OnActivityResult(Int32 iRequestCode, Result iResultCode, Intent iData)
		{
			IExceptionHandle lclsSource = this;
			Object[,] larrParameters = { { nameof(iRequestCode), iRequestCode },
				{ nameof(iResultCode), iResultCode },
				{ nameof(iData), iData }
			};

			Exception lclsBodyException = null;
			CException lclsExceprtion = null;

			try
			{
				#region Функция тела метода обработки исключения.

				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ActivityResultHandle, lclsSource,
					typeof(CGooglePlayStore2), "OnActivityResult(System.Int32, Android.App.Result, Android.Content.Intent)",
					ref lclsExceprtion);

				// Code 101 means the Play Services error dialog has closed. The flag is cleared
				// and availability is checked again with iShowErrorDialog false, so a check that
				// still fails logs its diagnostics but cannot reopen the dialog in a loop.
				if (iRequestCode == ACTIVITY_REQUEST_CODE_SHOW_ERROR_DIALOG)
				{
					mblnGPSDialogShowed = false;

					StoreConnectionInit(false);
				}
				else
				{
					// Any other request code is handed to the billing plugin, so the plugin can
					// finish an activity flow it started. An exception from the plugin goes to
					// CodeInCompositeErrorExecute and does not skip the logging below.
					CExceptionService.CodeInCompositeErrorExecute(delegate ()
					{
						Plugin.InAppBilling.InAppBillingImplementation.HandleActivityResult(iRequestCode, iResultCode, iData);
					});
				}

				// Logged for every result. Example: "OnActivityResult iRequestCode: 101
				// iResultCode: Ok iData.DataString <null>".
				String lstrMessage = "OnActivityResult iRequestCode: " + iRequestCode.ToString() + " iResultCode: " + iResultCode.ToString();

				// The iData null check comes before DataString is read, because a result can
				// arrive without an intent.
				if (iData != null && !String.IsNullOrWhiteSpace(iData.DataString))
					lstrMessage = lstrMessage + " iData.DataString " + iData.DataString;
				else lstrMessage = lstrMessage + " iData.DataString <null>";

				StoreMessageAppend(mclsLicenseInfo, lstrMessage);

				#endregion
			}
			catch (Exception exp)
			{
				lclsBodyException = exp;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ActivityResultHandle, lclsSource,
				lclsBodyException, lclsExceprtion, larrParameters, null);
		}

		#endregion

		/// <summary>
		/// Blocks on the pending store information task for at most iTimeout. A null field means no
		/// refresh is pending, so the result is true at once. On true the field is cleared, and
		/// later calls return true immediately until LicenseDataUpdateInitiate stores a new task.
		/// </summary>
		private Boolean InternalLicenseInfoGetWait(TimeSpan iTimeout)
		{
			IExceptionHandle lclsSource = this;
			Object[,] larrParameters = { { nameof(iTimeout), iTimeout } };

			var lbolResult = false;
			Exception lclsBodyException = null;
			CException lclsExceprtion = null;

			try
			{
				#region Функция тела метода обработки исключения.

				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DelegateFunction, lclsSource,
					typeof(CGooglePlayStore2), "InternalLicenseInfoGetWait(System.TimeSpan)", ref lclsExceprtion);

				if (mclsStoreInformationTask == null) lbolResult = true;
				else
				{
					// ShouldWait decides from the task status whether waiting makes sense. A task
					// that has already ended counts as done without calling Wait.
					if (AIPortableService2.CTask.ShouldWait(mclsStoreInformationTask.Status))
					{
						try
						{
							// Wait returns false if the timeout passes first. Example: with a 5
							// second timeout and a task that needs 10 more seconds, the result is
							// false and the field is kept, so the next call waits on the same task
							// again.
							lbolResult = mclsStoreInformationTask.Wait(iTimeout);
						}
						catch
						{
							// An exception from Wait, such as one from a faulted or cancelled
							// task, is treated as completion, so callers are not blocked by a
							// refresh that will never succeed.
							lbolResult = true;
						}
					}
					else lbolResult = true;

					if (lbolResult) mclsStoreInformationTask = null;
				}

				#endregion
			}
			catch (Exception exp)
			{
				lclsBodyException = exp;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DelegateFunction, lclsSource,
				lclsBodyException, lclsExceprtion, larrParameters, null);

			return lbolResult;
		}

		/// <summary>
		/// Перезапрос о состоянии лицензии с заданным списком продуктов.
		/// </summary>
		/// <param name="iProducts">Словарь продуктов.</param>
		protected override void InternalLicenseInfoGetRetry(Dictionary<String, SProductInfo> iProducts)
		{
			IExceptionHandle lclsSource = this;
			Object[,] larrParameters = { { nameof(iProducts), iProducts } };

			Exception lclsBodyException = null;
			CException lclsExceprtion = null;

			try
			{
				#region Функция тела метода обработки исключения.

				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DelegateFunction, lclsSource,
					typeof(CGooglePlayStore2),
					"InternalLicenseInfoGetRetry(System.Collections.Generic.Dictionary<System.String, AIPortableApplicationService1.SProductInfo>)",
					ref lclsExceprtion);

				// The method returns before the check runs. StoreConnectionInit executes on a
				// worker thread with the error dialog allowed, and its outcome reaches callers
				// only through the events and the stored task.
				CThreadingManager.WorkThreadCodeExecute(this, delegate ()
				{
					StoreConnectionInit(true);
				});

				#endregion
			}
			catch (Exception exp)
			{
				lclsBodyException = exp;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DelegateFunction, lclsSource,
				lclsBodyException, lclsExceprtion, larrParameters, null);
		}

		/// <summary>
		/// Создание кэша лицензии.
		/// </summary>
		/// <param name="iLicenseInfo">Информация о лицензии.</param>
		protected override void LicenseCacheCreate(SApplicationLicenseInfo iLicenseInfo)
		{
			IExceptionHandle lclsSource = this;
			Object[,] larrParameters = { { nameof(iLicenseInfo), iLicenseInfo } };

			Exception lclsBodyException = null;
			CException lclsExceprtion = null;

			try
			{
				#region Функция тела метода обработки исключения.

				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DelegateFunction, lclsSource,
					typeof(CGooglePlayStore2), "LicenseCacheCreate(AIPortableService2.SApplicationLicenseInfo)",
					ref lclsExceprtion);

				// Locks the same object that StoreInformationParse and PurchaseInformationParse
				// lock, so the cache bytes are not taken while a store update is half applied.
				lock (iLicenseInfo)
				{
					// The package name serves both as the account store's service id and as the
					// account username. CachedLicenseStateGet looks up the cache by the same pair.
					String lpstrPackageName = CApplication.Version.PackageName;

					AccountStore lclsAccountStore = AccountStoreGet(iLicenseInfo);

					// A null store means AccountStoreGet failed and has already logged the
					// failure. In that case nothing is saved and no error is raised.
					if (lclsAccountStore != null)
					{
						var lenmAccounts = lclsAccountStore.FindAccountsForService(lpstrPackageName);

						Account lclsAccount = null;

						// Only the first account whose username equals the package name is used.
						// Others returned for the same service are ignored.
						foreach (var lclsAccountItem in lenmAccounts)
						{
							if (lclsAccountItem.Username == lpstrPackageName)
							{
								lclsAccount = lclsAccountItem;

								break;
							}
						}

						// On the first save no account exists yet, so one is created with an empty
						// property dictionary.
						if (lclsAccount == null)
						{
							var lclsProperties = new Dictionary<String, String>();
							lclsAccount = new Account(lpstrPackageName, lclsProperties);
						}

						// The serialized license from ApplicationLicenseCacheGet is stored as
						// Base64 because account properties hold strings. CachedLicenseStateGet
						// reverses this with FromBase64String.
						String lstrLicenseCache = Convert.ToBase64String(ApplicationLicenseCacheGet(iLicenseInfo));
						// This property key must stay identical to the one read in
						// CachedLicenseStateGet, or a saved cache would never be found again.
						lclsAccount.Properties["C89B2DA1-FF7A-43C0-8913-5B48A5E645F7.cache"] = lstrLicenseCache;

						try
						{
							// A save failure is not rethrown. It is reported through
							// ExceptionDataSend together with the license info, the encoded cache
							// and the package name, so the in-memory license stays usable.
							lclsAccountStore.Save(lclsAccount, lpstrPackageName);
						}
						catch (Exception fe)
						{
							CException lclsException = CExceptionService.SystemExceptionCreate(
								"Ошибка при попытке сохранения кэша лицензии.");
							lclsException.ChildExceptionAdd(fe);

							lclsException.ParameterAdd("iApplicationLicenseInfo", iLicenseInfo);
							lclsException.ParameterAdd("strLicenseCache", lstrLicenseCache);
							lclsException.ParameterAdd("strApplicationName", lpstrPackageName);

							CApplicationService.Current.ExceptionDataSend(lclsException);
						}
					}
				}

				#endregion
			}
			catch (Exception exp)
			{
				lclsBodyException = exp;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DelegateFunction, lclsSource,
				lclsBodyException, lclsExceprtion, larrParameters, null);
		}

		/// <summary>
		/// Применение внутренних настроек на экземпляре магазина.
		/// </summary>
		protected override void InternalSettingsApply()
		{
			IExceptionHandle lclsSource = this;
			Object[,] larrParameters = null;

			Exception lclsBodyException = null;
			CException lclsExceprtion = null;

			try
			{
				#region Функция тела метода обработки исключения.

				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DelegateFunction, lclsSource,
					typeof(CGooglePlayStore2), "InternalSettingsApply()", ref lclsExceprtion);

				// Runs on a worker thread. It loads the cached license into mclsLicenseInfo first,
				// so the acquirement date compared below is the persisted one and not an empty
				// default.
				CThreadingManager.WorkThreadCodeExecute(this, delegate ()
				{
					CachedLicenseStateGet(mclsLicenseInfo);

					DateTime ldatFirstInstallTime;
					using (Android.Content.PM.PackageInfo lclsPackageInfo = Android.App.Application.Context.PackageManager.GetPackageInfo(
						Android.App.Application.Context.PackageName, 0))
					{
						// Android reports FirstInstallTime as milliseconds since the Unix epoch.
						// CConverter.EpochTimeConvert turns it into the DateTime compared below.
						ldatFirstInstallTime = CConverter.EpochTimeConvert(lclsPackageInfo.FirstInstallTime);
					}

					// Keeps the earlier of the cached acquirement date and the install time.
					// Example: with no cached date, or a cached date one day after installation,
					// the date becomes the install time and the cache is rewritten. If the cached
					// date is already earlier or equal, nothing is written.
					if (!mclsLicenseInfo.AcquirementDate.HasValue || ldatFirstInstallTime < mclsLicenseInfo.AcquirementDate.Value)
					{
						mclsLicenseInfo.AcquirementDate = ldatFirstInstallTime;
						LicenseCacheCreate(mclsLicenseInfo);
					}
				});

				#endregion
			}
			catch (Exception exp)
			{
				lclsBodyException = exp;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DelegateFunction, lclsSource,
				lclsBodyException, lclsExceprtion, larrParameters, null);
		}

		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="iPublicKeyElements">Элементы открытого ключа.</param>
		/// <param name="iPublicKeyElementsOrder">Элементы порядка открытого ключа.</param>
		/// <param name="iPublicKeyObfuscationPairs">Значения используемые для дезориентации ключа.</param>
		public CGooglePlayStore2(String[] iPublicKeyElements, Int32[] iPublicKeyElementsOrder,
			List<SHashPair> iPublicKeyObfuscationPairs)
		{
			IExceptionHandle lclsSource = this;
			Object[,] larrParameters = { { nameof(iPublicKeyElements), iPublicKeyElements },
				{ nameof(iPublicKeyElementsOrder), iPublicKeyElementsOrder},
				{ nameof(iPublicKeyObfuscationPairs), iPublicKeyObfuscationPairs }
			};

			Exception lclsBodyException = null;
			CException lclsExceprtion = null;

			try
			{
				#region Функция тела метода обработки исключения.

				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, lclsSource,
					typeof(CGooglePlayStore2),
					"CGooglePlayStore2(System.String[], System.Int32[], System.Collections.Generic.List<AIAndroidApplicationService1.SHashPair>)",
					ref lclsExceprtion);

				#endregion
			}
			catch (Exception exp)
			{
				lclsBodyException = exp;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, lclsSource,
				lclsBodyException, lclsExceprtion, larrParameters, null);
		}

		/// <summary>
		/// Сброс объектов.
		/// </summary>
		void IChildObjectsDisposeMethod.ChildObjectsDispose()
		{
			IExceptionHandle lclsSource = this;
			Object[,] larrParameters = null;

			Exception lclsBodyException = null;
			CException lclsExceprtion = null;

			try
			{
				#region Функция тела метода обработки исключения.

				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InterfaceMethod, lclsSource,
					typeof(CGooglePlayStore2), "IChildObjectsDisposeMethod.ChildObjectsDispose()",
					ref lclsExceprtion);

				#endregion
			}
			catch (Exception exp)
			{
				lclsBodyException = exp;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InterfaceMethod, lclsSource,
				lclsBodyException, lclsExceprtion, larrParameters, null);
		}

		private void StoreConnectionInit(Boolean iShowErrorDialog)
		{
			IExceptionHandle lclsSource = this;
			Object[,] larrParameters = { { nameof(iShowErrorDialog), iShowErrorDialog } };

			Exception lclsBodyException = null;
			CException lclsExceprtion = null;

			try
			{
				#region Функция тела метода обработки исключения.

				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DelegateFunction, lclsSource,
					typeof(CGooglePlayStore2), "StoreConnectionInit(System.Boolean)", ref lclsExceprtion);

				// The status is checked against the main activity. Any value other than
				// ConnectionResult.Success takes the diagnostic branch, and no store query is made
				// on that path.
				Int32 intGPSAvailable = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(CAndroidApplication.MainActivity);

				Boolean lbolCrossInAppBillingSupproted = !Plugin.InAppBilling.CrossInAppBilling.IsSupported;

				if (intGPSAvailable != ConnectionResult.Success)
				{
					var lclsConnectionResult = new ConnectionResult(intGPSAvailable);
					String lstrActivityRequired = null;

					try
					{
						// When the error is ServiceMissing, there is no Play Services package to
						// query, so the version lookup is skipped.
						if (lclsConnectionResult.ErrorCode != Android.Gms.Common.ConnectionResult.ServiceMissing)
						{
							// A lookup failure is swallowed. lstrActivityRequired then stays null,
							// and a null string adds nothing to the concatenated message below.
							using (var lclsPackageInfo = Application.Context.PackageManager.GetPackageInfo("com.google.android.gms", 0))
							{
								lstrActivityRequired = "VersionName: " + lclsPackageInfo?.VersionName + Environment.NewLine +
									"VersionCode: " + lclsPackageInfo?.VersionCode + Environment.NewLine;
							}
						}
					}
					catch
					{//nop
					}

					Boolean lbolDialogInitiated = false;

					// A dialog is posted only when none is already shown, the caller allows it,
					// and the main activity is not finishing.
					if (!mblnGPSDialogShowed && iShowErrorDialog && !CAndroidApplication.MainActivity.IsFinishing)
					{
						Boolean lbolShowDialog = true;

						// Activity.IsDestroyed exists only from API 17 (JellyBeanMr1), so older
						// devices skip that check and rely on IsFinishing alone.
						if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.JellyBeanMr1)
						{
							if (CAndroidApplication.MainActivity.IsDestroyed) lbolShowDialog = false;
						}

						if (lbolShowDialog)
						{
							// The flag records only that the dialog was posted. Whether it
							// actually appeared is known later, when ShowErrorDialogFragment
							// returns on the main thread.
							lbolDialogInitiated = true;

							CThreadingManager.AsyncMainThreadCodeExecute(this, true, delegate ()
							{
								try
								{
									// Must run on the main thread because it shows UI. A false
									// return leaves mblnGPSDialogShowed false, so a later check
									// may try again. The dialog's result comes back to
									// OnActivityResult under code 101.
									mblnGPSDialogShowed = GoogleApiAvailability.Instance.ShowErrorDialogFragment(CAndroidApplication.MainActivity,
										intGPSAvailable, ACTIVITY_REQUEST_CODE_SHOW_ERROR_DIALOG);
								}
								catch (Exception fe)
								{
									StoreMessageAppend(mclsLicenseInfo, "Ошибка при попытке отображения диалога на обновление Google Play Services.", fe);
								}
							});
						}
					}

					// Every failed check writes this multi-line diagnostic block, whether or not a
					// dialog was posted, so an unavailable store can be traced from the license
					// messages.
					StoreMessageAppend(mclsLicenseInfo, "Службы Google Play Services не доступны" + Environment.NewLine +
						"ErrorCode: " + lclsConnectionResult.ErrorCode + Environment.NewLine +
						"ErrorMessage: " + lclsConnectionResult.ErrorMessage + Environment.NewLine +
						"HasResolution: " + lclsConnectionResult.HasResolution + Environment.NewLine +
						"Error: " + lclsConnectionResult + Environment.NewLine +
						"CrossInAppBillingSupproted: " + lbolCrossInAppBillingSupproted + Environment.NewLine +
						lstrActivityRequired +
						"GooglePlayServicesVersionCode: " + GoogleApiAvailability.GooglePlayServicesVersionCode + Environment.NewLine +
						"DialogInitiated: " + lbolDialogInitiated);
				}
				else LicenseDataUpdateInitiate();

				#endregion
			}
			catch (Exception exp)
			{
				lclsBodyException = exp;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DelegateFunction, lclsSource,
				lclsBodyException, lclsExceprtion, larrParameters, null);
		}

		private void LicenseDataUpdateInitiate()
		{
			IExceptionHandle lclsSource = this;
			Object[,] larrParameters = null;

			Exception lclsBodyException = null;
			CException lclsExceprtion = null;

			try
			{
				#region Функция тела метода обработки исключения.

				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DelegateFunction, lclsSource,
					typeof(CGooglePlayStore2), "LicenseDataUpdateInitiate()", ref lclsExceprtion);

				// Asks the wrapper for product details and purchases of every product in
				// mdicProducts in one asynchronous call.
				var lclsTask = CGooglePlayStoreAsyncWrapper2.StoreInformationGetAsync(mdicProducts);

				// The task returned by TaskCompletionSetup is stored so that LicenseInfoGetWait
				// can wait on it. A second call replaces the stored task with the newer one.
				mclsStoreInformationTask = TaskCompletionSetup("получение состояния лицензии", lclsTask,
					mclsLicenseInfo, delegate (SApplicationLicenseInfo clsLicenseInfo, SGooglePlayStoreStoreInfo2 iTaskResult)
					{
						// Parsing comes before the cache write and the event, so restore listeners
						// see products and purchases already applied and saved.
						StoreInformationParse(mdicProducts, iTaskResult, clsLicenseInfo);
						LicenseCacheCreate(clsLicenseInfo);

						OnLicenseRestoreFinishedInvoke();
					});

				#endregion
			}
			catch (Exception exp)
			{
				lclsBodyException = exp;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DelegateFunction, lclsSource,
				lclsBodyException, lclsExceprtion, larrParameters, null);
		}

		private void StoreInformationParse(Dictionary<String, SProductInfo> iProducts,
			SGooglePlayStoreStoreInfo2 iStoreInformation, SApplicationLicenseInfo iApplicationLicenseInfo)
		{
			IExceptionHandle lclsSource = this;
			Object[,] larrParameters = { { nameof(iProducts), iProducts },
				{ nameof(iStoreInformation), iStoreInformation },
				{ nameof(iApplicationLicenseInfo), iApplicationLicenseInfo }
			};

			Exception lclsBodyException = null;
			CException lclsExceprtion = null;

			try
			{
				#region Функция тела метода обработки исключения.

				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DelegateFunction, lclsSource,
					typeof(CGooglePlayStore2),
					"StoreInformationParse(System.Collections.Generic.Dictionary<System.String, AIPortableApplicationService1.SProductInfo>, AIAndroidApplicationService1.SGooglePlayStoreStoreInfo2, AIPortableService2.SApplicationLicenseInfo)",
					ref lclsExceprtion);

				// Products is cleared first, so products missing from this store reply disappear
				// from the license info, together with any purchase state they held.
				lock (iApplicationLicenseInfo)
				{
					iApplicationLicenseInfo.Products.Clear();

					if (iStoreInformation.Products != null)
						foreach (var lclsProduct in iStoreInformation.Products)
					{
						SProductLicenseInfo clsProductLicenseInfo;

						// After the clear this lookup finds an entry only when the reply lists the
						// same product id twice. In that case the later listing overwrites the
						// earlier fields.
						if (!iApplicationLicenseInfo.Products.TryGetValue(lclsProduct.ProductId, out clsProductLicenseInfo))
						{
							clsProductLicenseInfo = new SProductLicenseInfo();
							clsProductLicenseInfo.ID = lclsProduct.ProductId;

							iApplicationLicenseInfo.Products.Add(lclsProduct.ProductId, clsProductLicenseInfo);
						}

						clsProductLicenseInfo.PurchaseTitle = lclsProduct.Name;
						clsProductLicenseInfo.PurchaseDescription = lclsProduct.Description;
						// The display name joins title and description with a newline. Example:
						// "Pro" and "No ads" give "Pro", a line break, then "No ads".
						clsProductLicenseInfo.PurchaseName = lclsProduct.Name + Environment.NewLine + lclsProduct.Description;
						clsProductLicenseInfo.PurchasePrice = lclsProduct.LocalizedPrice;
					}

					// Purchases are applied after products, so their state lands on the entries
					// that already carry store prices. A purchase for an id not listed among the
					// products gets a new entry without price or title.
					if (iStoreInformation.Purchases != null) foreach (var lclsPurchase in iStoreInformation.Purchases)
							PurchaseInformationParse(iProducts, lclsPurchase, iApplicationLicenseInfo);
				}

				#endregion
			}
			catch (Exception exp)
			{
				lclsBodyException = exp;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DelegateFunction, lclsSource,
				lclsBodyException, lclsExceprtion, larrParameters, null);
		}

		private Boolean PurchaseInformationParse(Dictionary<String, SProductInfo> iProducts,
			Plugin.InAppBilling.Abstractions.InAppBillingPurchase iPurchase, SApplicationLicenseInfo iApplicationLicenseInfo)
		{
			IExceptionHandle lclsSource = this;
			Object[,] larrParameters = { { nameof(iProducts), iProducts },
				{ nameof(iPurchase), iPurchase },
				{ nameof(iApplicationLicenseInfo), iApplicationLicenseInfo }
			};

			var lbolResult = false;
			Exception lclsBodyException = null;
			CException lclsExceprtion = null;

			try
			{
				#region Функция тела метода обработки исключения.

				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DelegateFunction, lclsSource,
					typeof(CGooglePlayStore2),
					"PurchaseInformationParse(System.Collections.Generic.Dictionary<System.String, AIPortableApplicationService1.SProductInfo>, Plugin.InAppBilling.Abstractions.InAppBillingPurchase, AIPortableService2.SApplicationLicenseInfo)",
					ref lclsExceprtion);

				lbolResult = true;

				// Locking the same object again when called from StoreInformationParse is allowed,
				// because C# lock is reentrant for the thread that already holds it.
				lock (iApplicationLicenseInfo)
				{
					SProductLicenseInfo clsProductLicenseInfo;

					// A purchase for an id not yet known creates a new entry, so a purchase can be
					// recorded before any product listing has arrived.
					if (!iApplicationLicenseInfo.Products.TryGetValue(iPurchase.ProductId, out clsProductLicenseInfo))
					{
						clsProductLicenseInfo = new SProductLicenseInfo();
						clsProductLicenseInfo.ID = iPurchase.ProductId;

						iApplicationLicenseInfo.Products.Add(iPurchase.ProductId, clsProductLicenseInfo);
					}

					clsProductLicenseInfo.PurchaseDate = iPurchase.TransactionDateUtc;

					// Only Purchased, Restored and FreeTrial mark the product active. Every other
					// named state stores its matching state and sets IsActive to false.
					switch (iPurchase.State)
					{
						case Plugin.InAppBilling.Abstractions.PurchaseState.Purchased:
							clsProductLicenseInfo.PurchaseState = ProductPurchaseStatesEnum.Куплен;
							clsProductLicenseInfo.IsActive = true;
							break;
						case Plugin.InAppBilling.Abstractions.PurchaseState.Restored:
							clsProductLicenseInfo.PurchaseState = ProductPurchaseStatesEnum.Востановлен;
							clsProductLicenseInfo.IsActive = true;
							break;
						case Plugin.InAppBilling.Abstractions.PurchaseState.FreeTrial:
							clsProductLicenseInfo.PurchaseState = ProductPurchaseStatesEnum.ПробныйПериод;
							clsProductLicenseInfo.IsActive = true;
							break;
						case Plugin.InAppBilling.Abstractions.PurchaseState.Canceled:
							clsProductLicenseInfo.PurchaseState = ProductPurchaseStatesEnum.Завершён;
							clsProductLicenseInfo.IsActive = false;
							break;
						case Plugin.InAppBilling.Abstractions.PurchaseState.Deferred:
							clsProductLicenseInfo.PurchaseState = ProductPurchaseStatesEnum.Отложен;
							clsProductLicenseInfo.IsActive = false;
							break;
						case Plugin.InAppBilling.Abstractions.PurchaseState.Failed:
							clsProductLicenseInfo.PurchaseState = ProductPurchaseStatesEnum.Отклонён;
							clsProductLicenseInfo.IsActive = false;
							break;
						case Plugin.InAppBilling.Abstractions.PurchaseState.PaymentPending:
							clsProductLicenseInfo.PurchaseState = ProductPurchaseStatesEnum.ОжиданиеПлатежа;
							clsProductLicenseInfo.IsActive = false;
							break;
						case Plugin.InAppBilling.Abstractions.PurchaseState.Unknown:
							clsProductLicenseInfo.PurchaseState = ProductPurchaseStatesEnum.Неизвестно;
							clsProductLicenseInfo.IsActive = false;
							break;
						case Plugin.InAppBilling.Abstractions.PurchaseState.Refunded:
							clsProductLicenseInfo.PurchaseState = ProductPurchaseStatesEnum.Возвращён;
							clsProductLicenseInfo.IsActive = false;
							break;
						case Plugin.InAppBilling.Abstractions.PurchaseState.Purchasing:
							clsProductLicenseInfo.PurchaseState = ProductPurchaseStatesEnum.Покупаемый;
							clsProductLicenseInfo.IsActive = false;
							break;
						default:
							{
								// For an unrecognised state the failure is reported, not thrown.
								// PurchaseState and IsActive keep their previous values, while the
								// date and the fields below are still updated.
								CException lclsApplicationException = CExceptionService.SystemExceptionCreate(
									"Указано нераспознанное значение нумератора PurchaseState.");

								lclsApplicationException.ParameterAdd("iPurchase.State", iPurchase.State);

								CApplicationService.Current.ExceptionDataSend(lclsApplicationException);
							}
							break;
					}

					// The plugin's purchase token is kept as TransactionID and its Id as OrderID,
					// overwriting values from any earlier purchase of the same product.
					clsProductLicenseInfo.TransactionID = iPurchase.PurchaseToken;
					clsProductLicenseInfo.OrderID = iPurchase.Id;
					clsProductLicenseInfo.DeveloperPayload = iPurchase.Payload;
				}

				#endregion
			}
			catch (Exception exp)
			{
				lclsBodyException = exp;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DelegateFunction, lclsSource,
				lclsBodyException, lclsExceprtion, larrParameters, null);

			return lbolResult;
		}

		/// <summary>
		/// Loads the license cache saved by LicenseCacheCreate into iTarget. The result is true
		/// only when CachedApplicationLicenseGet accepts the decoded bytes. A missing store, a
		/// missing matching account, a missing property or invalid Base64 each leave the result
		/// false.
		/// </summary>
		private Boolean CachedLicenseStateGet(SApplicationLicenseInfo iTarget)
		{
			IExceptionHandle lclsSource = this;
			Object[,] larrParameters = { { nameof(iTarget), iTarget } };

			var lbolResult = false;
			Exception lclsBodyException = null;
			CException lclsExceprtion = null;

			try
			{
				#region Функция тела метода обработки исключения.

				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DelegateFunction, lclsSource,
					typeof(CGooglePlayStore2), "CachedLicenseStateGet(AIPortableService2.SApplicationLicenseInfo)",
					ref lclsExceprtion);

				String lpstrPackageName = CApplication.Version.PackageName;

				AccountStore lclsAccountStore = AccountStoreGet(iTarget);

				if (lclsAccountStore != null)
				{
					var lenmAccounts = lclsAccountStore.FindAccountsForService(lpstrPackageName);

					// Null results from FindAccountsForService are guarded here; without this
					// check the foreach would throw and the failure would go to AfterBodyProcess.
					if (lenmAccounts != null)
					{
						foreach (var lclsAccountItem in lenmAccounts)
						{
							if (lclsAccountItem.Username == lpstrPackageName)
							{
								String lstrLicenseCache;
								// Only the first account with the package-name username is
								// examined. If it has no cache property, the search stops without
								// trying other accounts.
								if (!lclsAccountItem.Properties.TryGetValue("C89B2DA1-FF7A-43C0-8913-5B48A5E645F7.cache", out lstrLicenseCache)) break;

								Byte[] lpbteLicenseCache = null;

								try
								{
									// Invalid Base64 raises FormatException. It is swallowed, so a
									// damaged cache reads as absent and is not treated as an
									// error.
									lpbteLicenseCache = Convert.FromBase64String(lstrLicenseCache);
								}
								catch
								{
								}

								if (lpbteLicenseCache == null) break;

								// The result of CachedApplicationLicenseGet decides the return
								// value. On failure the caller continues with whatever state
								// iTarget held before.
								lbolResult = CachedApplicationLicenseGet(lpbteLicenseCache, iTarget);
								break;
							}
						}
					}
				}

				#endregion
			}
			catch (Exception exp)
			{
				lclsBodyException = exp;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DelegateFunction, lclsSource,
				lclsBodyException, lclsExceprtion, larrParameters, null);

			return lbolResult;
		}

		/// <summary>
		/// Static helper that creates a new store on each call. On failure it writes the exception
		/// text into the given license info's messages and returns null, which both callers check
		/// before any account access.
		/// </summary>
		private static AccountStore AccountStoreGet(SApplicationLicenseInfo iApplicationLicenseInfo)
		{
			IExceptionHandle lclsSource = null;
			Object[,] larrParameters = { { nameof(iApplicationLicenseInfo), iApplicationLicenseInfo } };

			AccountStore lclsResult = null;
			Exception lclsBodyException = null;
			CException lclsExceprtion = null;

			try
			{
				#region Функция тела метода обработки исключения.

				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DelegateFunction, lclsSource,
					typeof(CGooglePlayStore2), "AccountStoreGet(AIPortableService2.SApplicationLicenseInfo)",
					ref lclsExceprtion);

				/*
				Хранилище учётных записей создаётся для Context простого приложения Android (не ActivityContext),
				этот способ обеспечивает длительное хранение учётных записей,
				хранимых на устройстве приложением, которое их создавало.
				*/
				try
				{
					lclsResult = AccountStore.Create(Application.Context);
				}
				catch (Exception fe)
				{
					StoreMessageAppend(iApplicationLicenseInfo, fe.ToString());
				}

				#endregion
			}
			catch (Exception exp)
			{
				lclsBodyException = exp;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DelegateFunction, lclsSource,
				lclsBodyException, lclsExceprtion, larrParameters, null);

			return lclsResult;
		}
	}
}
