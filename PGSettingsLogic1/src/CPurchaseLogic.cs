/*
 * Decides whether the current user may use a paid feature, and keeps the user's purchase records
 * in step with the platform store's license data and with a purchase server. Store license entries
 * are first folded into the current user's purchases by PurchasesWithStoreSync.
 * InternalPurchasesSync then sends a user's unsent purchases and this device's sessions to the
 * server and merges the reply back. Access checks run the same store fold before scanning the
 * active purchases of the current and linked users. ApplicationDataSet must run before most
 * methods, since they read mclsApplicationData, and disposal waits on a shared event that the work
 * methods reset and pass to Call.
 */
namespace PGSettingsLogic1
{
	using GalroRio;
	using AIPortableApplicationService1;
	using AIPortableService2;
	using AIThreadingManager1;
	using PGApplicationDecl1;
	using PGContentDataDecl1;
	using PGLocalizationConstManager1;
	using GarviViaCommonLogic1;
	using GarviViaCommonLogicDecl1;
	using GarviViaLogicDecl1;
	using PGPurchaseDecl1;
	using PGUserDataDecl1;
	using System;
	using System.Collections.Generic;
	using System.Threading;
 
	/// <summary>
	/// Besides the purchase logic, the class exposes an error event, a Dispose path that is gated
	/// by IsInitialized, and a child-dispose step that stops background work and detaches from the
	/// store.
	/// </summary>
	public class CPurchaseLogic :
		IExceptionHandle,
		IDisposable,
		IChildObjectsDisposeMethod
	{
		#region Константы

		/// <summary>
		/// Fixed UTC cutoff used by Polyglot16FreeAccessCheck. A license whose purchase or
		/// acquirement date is strictly earlier than this value grants free access, and a date
		/// exactly equal to it does not.
		/// </summary>
		private static DateTime POLYGLOT16_FREE_ACCESS_MAXDATE					= new DateTime(2015, 4, 30, 0, 0, 0, DateTimeKind.Utc);

		/// <summary>
		/// Upper bound on how long FunctionalityTypeCheck blocks while the store answers a retried
		/// license request, before it evaluates access a second time.
		/// </summary>
		private static TimeSpan STORE_REQUEST_TIMEOUT							= TimeSpan.FromSeconds(5);

		#endregion

		#region Делегаты

		/// <summary>
		/// Handler signature for OnPurchasesChange. The state is the one that arrived with the
		/// store's license event, and it may be null.
		/// </summary>
		public delegate void OnPurchasesChangeDelegate(CPurchaseLogic iSender, PurchaseStatesEnum? iPurchaseState);

		#endregion

		#region Свойства

		/// <summary>
		/// Dispose runs the disposal process only while this flag is true. The class never sets the
		/// flag itself, so the owner has to set it.
		/// </summary>
		public bool							IsInitialized
		{
			get { return mblnIsInitialized; }
			set { mblnIsInitialized = value; }
		}

		/// <summary>
		/// Shared instance kept in a static field. Both the getter and the setter go through
		/// CExceptionService.Call, and the value is assigned by outside code.
		/// </summary>
		public static CPurchaseLogic		Current
		{
			get
			{
				return CExceptionService.Call(() =>
				{
					return mclsPurchaseLogic;
				});
			}
			set
			{
				CExceptionService.Call(() =>
				{
					mclsPurchaseLogic = value;
				});
			}
		}

		#endregion
		private						bool							mblnIsInitialized;

		#region IExceptionHandle
		/// <summary>
		/// Error event used by the exception plumbing. OnErrorOccuredInvoke raises it with this
		/// object as sender.
		/// </summary>
		public event						OnErrorOccurredDelegate			OnErrorOccurred;

		void								IExceptionHandle.OnErrorOccuredInvoke(CException iException)
		{
			OnErrorOccurred(this, iException);
		}

		OnErrorOccurredDelegate				IExceptionHandle.OnErrorOccurredDelegateGet()
		{
			return OnErrorOccurred;
		}

		void								IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
		{
			OnErrorOccurred += iOnErrorOccurredHandler;
		}

		void								IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
		{
			OnErrorOccurred -= iOnErrorOccurredHandler;
		}
		#endregion

		#region IDisposable
		public void									Dispose()
		{
			// When IsInitialized is false, Dispose does nothing at all. In that case
			// ChildObjectsDispose is reached only through whatever DestructorProcess does.
			if (mblnIsInitialized)
			{
				CExceptionService.DisposeProcess(this);
			}
		}

		/// <summary>
		/// The finalizer passes the object to DestructorProcess instead of releasing anything
		/// directly.
		/// </summary>
		~CPurchaseLogic()
		{
			CExceptionService.DestructorProcess(this);
		}

		/// <summary>
		/// Raised on the main thread by AsyncLicenseAquired, and only when a store license event
		/// actually changed the stored purchases.
		/// </summary>
		public event						OnPurchasesChangeDelegate		OnPurchasesChange;
		#endregion

		#region Поля

		/// <summary>
		/// Backing store for the static Current property.
		/// </summary>
		private static CPurchaseLogic								mclsPurchaseLogic;

		/// <summary>
		/// Data set by ApplicationDataSet: current and linked users, device ID, version data with
		/// store products, lesson content, and the server-minus-client clock offset. Only
		/// Store_OnLicenseAquired checks it for null, so the other methods need it to be set first.
		/// </summary>
		private SApplicationData									mclsApplicationData;

		/// <summary>
		/// Set to true at the start of ChildObjectsDispose. It is passed by reference to
		/// UniqueRequestExecute and re-checked between steps, so work that finishes after disposal
		/// began applies nothing.
		/// </summary>
		private bool												mblnDisposeBeginning;
		/// <summary>
		/// Shared with every work method. Each method resets it and passes it to Call, and
		/// ChildObjectsDispose waits on it for at most ServerRequestTimeout.
		/// </summary>
		private ManualResetEvent									mclsDisposeEvent;

		#endregion

		#region Конструкторы

		public CPurchaseLogic()
		{
			this.Call(() =>
			{
				// The event starts signaled, so a disposal that happens before any call returns
				// from its wait at once.
				mclsDisposeEvent = new ManualResetEvent(true);

				// Subscribes to the store's license event. ChildObjectsDispose removes this
				// handler again, which stops the store from calling into a disposed object.
				CApplicationService.Current.Store.OnLicenseAquired += Store_OnLicenseAquired;
			}, MethodErrorHandleTypesEnum.CONSTRUCTOR);
		}
		#endregion

		#region Обработка событий

		#region Consumables
		/// <summary>
		/// Fire-and-forget form: it asks the store to refetch license data and returns without
		/// waiting.
		/// </summary>
		public void	StoreProductsInfoRetry()
		{
			this.Call(() =>
			{
				InternalStoreProductsInfoRetry(null);
			});
		}
		/// <summary>
		/// Blocking form: after the request it waits for the store's answer, up to the given
		/// timeout.
		/// </summary>
		public void	StoreProductsInfoRetry(TimeSpan iWaitTimeout)
		{
			this.Call(() =>
			{
				InternalStoreProductsInfoRetry(iWaitTimeout);
			});
		}

		/// <summary>
		/// Builds a map of every store product listed in the version data, keyed by StoreProductID
		/// and carrying its consumable flag. It then asks the store to refetch license data for
		/// those products. If the version data lists no products, nothing is requested and nothing
		/// is awaited. Two products sharing one StoreProductID would make Dictionary.Add throw.
		/// </summary>
		private void InternalStoreProductsInfoRetry(TimeSpan? iWaitTimeout)
		{
			this.Call(() =>
			{
				mclsDisposeEvent.Reset();

				Dictionary<string, SProductInfo> mclsConsumablesProducts = new Dictionary<string, SProductInfo>();
				foreach (SClientStoreProductData iclsStoreProduct in mclsApplicationData.ApplicationVersionData.StoreProducts.Values)
				{
					SProductInfo mclsProductInfo = new SProductInfo();
					mclsProductInfo.ID = iclsStoreProduct.StoreProductID;
					mclsProductInfo.IsConsumable = iclsStoreProduct.IsConsumable;
					mclsConsumablesProducts.Add(mclsProductInfo.ID, mclsProductInfo);
				}

				if (mclsConsumablesProducts.Count > 0)
				{
					CApplicationService.Current.Store.LicenseInfoGetRetry(mclsConsumablesProducts);

					// The wait happens only in the timeout overload, and only after the request
					// was actually sent.
					if (iWaitTimeout != null)
					{
						CApplicationService.Current.Store.LicenseInfoGetWait(iWaitTimeout.Value);
					}
				}
			}, mclsDisposeEvent);
		}
		#endregion

		/// <summary>
		/// Replaces the data reference used by every other method. It must be called before them.
		/// </summary>
		public void ApplicationDataSet(SApplicationData iApplicationData)
		{
			this.Call(() =>
			{
				mclsApplicationData = iApplicationData;
			});
		}

		//
		// Методы работы с ценами и датами
		//
		public TimeSpan GameTimeGet()
		{
			// Starts from the game time last received from the server. It then subtracts the
			// activity this device has logged but the server has not yet accounted for. Example:
			// GameTime 60 min and one local session with ActivityDuration 25 and
			// AccountedActivityDuration 10 give 60 - 15 = 45 min.
			return this.Call(() =>
			{
				mclsDisposeEvent.Reset();

				TimeSpan mclsResult = TimeSpan.Zero;

				mclsResult = mclsApplicationData.CurrentUser.GameTime;
				// Sessions from other devices are skipped, because their activity reaches the
				// server through those devices. The result can become negative if unaccounted
				// activity exceeds GameTime.
				foreach (SUserSessionData mclsSessionData in mclsApplicationData.CurrentUser.Sessions.Values)
				{
					if (mclsSessionData.DeviceID == mclsApplicationData.DeviceID)
					{
						mclsResult = mclsResult - (mclsSessionData.ActivityDuration - mclsSessionData.AccountedActivityDuration);
					}
				}
				return mclsResult;
			}, mclsDisposeEvent);
		}

		//
		// Методы проверки доступа к функциям
		//
		public bool StoreProductsExist()
		{
			// Returns true as soon as the version data lists at least one store product, whether
			// or not the store has answered for it.
			return this.Call(() =>
			{
				mclsDisposeEvent.Reset();

				bool mclsResult = false;

				if (mclsApplicationData.ApplicationVersionData.StoreProducts.Count > 0)
				{
					mclsResult = true;
				}

				return mclsResult;
			}, mclsDisposeEvent);
		}

		public SFunctionalityTypeCheckResult FunctionalityTypeCheck(PurchaseFunctionalityTypesEnum iFunctionalityType, string iContentShortID, Guid? iContentItemID, bool iStoreInformationRequired)
		{
			// Evaluates access against the store's cached license data. Only when access is
			// denied, the caller demands store data, and that data is incomplete does it retry
			// once: it asks the store again, blocks for up to STORE_REQUEST_TIMEOUT, then re-reads
			// the license and evaluates again. There is no further retry after that.
			return this.Call(() =>
			{
				mclsDisposeEvent.Reset();


				SApplicationLicenseInfo mclsLicenseInfo = CApplicationService.Current.Store.LicenseInfoGet();
				SFunctionalityTypeCheckResult mclsResult = new SFunctionalityTypeCheckResult();
				mclsResult.StoreInformationReceived = InternalIsStoreInformationReceivedGet(mclsLicenseInfo);
				// The out arguments write straight into the fields of the result struct.
				FunctionalityTypeAccessByLicenseInfoCheck(mclsLicenseInfo, iFunctionalityType, iContentShortID, iContentItemID, out mclsResult.Available, out mclsResult.OnlyViewAdAvailable);

				if (!mclsResult.Available && iStoreInformationRequired && !mclsResult.StoreInformationReceived)
				{
					// This parameterless retry sends no product map, unlike
					// InternalStoreProductsInfoRetry.
					CApplicationService.Current.Store.LicenseInfoGetRetry();
					CApplicationService.Current.Store.LicenseInfoGetWait(STORE_REQUEST_TIMEOUT);
					mclsLicenseInfo = CApplicationService.Current.Store.LicenseInfoGet();
					mclsResult.StoreInformationReceived = InternalIsStoreInformationReceivedGet(mclsLicenseInfo);
					FunctionalityTypeAccessByLicenseInfoCheck(mclsLicenseInfo, iFunctionalityType, iContentShortID, iContentItemID, out mclsResult.Available, out mclsResult.OnlyViewAdAvailable);
				}

				return mclsResult;
			}, mclsDisposeEvent);
		}

		/// <summary>
		/// The form the pages call when they do not ask for store information.
		/// </summary>
		public SFunctionalityTypeCheckResult FunctionalityTypeCheck(PurchaseFunctionalityTypesEnum iFunctionalityType, string iContentShortID, Guid? iContentItemID)
		{
			// Passing false means this form never blocks on the store.
			return FunctionalityTypeCheck(iFunctionalityType, iContentShortID, iContentItemID, false);
		}

		/// <summary>
		/// Folds the license data into the current user's purchases first, which can add or edit
		/// records as a side effect. It then sets Available and OnlyViewAdAvailable from lesson
		/// flags and from the active purchases of the current and linked users. Exceptions inside
		/// Call leave both outputs at their most recent values.
		/// </summary>
		private void FunctionalityTypeAccessByLicenseInfoCheck(SApplicationLicenseInfo iLicenseInfo, PurchaseFunctionalityTypesEnum iFunctionalityType, string iContentShortID, Guid? iContentItemID, out bool oAvailable, out bool oOnlyViewAdAvailable)
		{
			bool mclsAvailable = false;
			bool mclsOnlyViewAdAvailable = false;
			this.Call(() =>
				{
					HashSet<string> mclsProductsForConsumption;
					bool blnChangePurchases;
					// The consumption set and the change flag are discarded here. Store
					// consumption and change events happen only on the sync paths.
					PurchasesWithStoreSync(iLicenseInfo, out mclsProductsForConsumption, out blnChangePurchases);

					mclsAvailable = false;
					// OnlyViewAdAvailable starts true. It turns false only when a matching
					// purchase whose source is neither REVIEWER nor INTERNAL_CURRENCY grants
					// access, so trial or free lessons alone leave it true.
					mclsOnlyViewAdAvailable = true;

					if (iFunctionalityType == PurchaseFunctionalityTypesEnum.LESSON)
					{
						// For LESSON checks, iContentItemID must be non-null, or Value throws. The
						// content and the lesson must both exist, or the dictionary indexers
						// throw.
						SLessonMainPageData mclsLesson = mclsApplicationData.ContentLessons[iContentShortID].ContentMainData.LessonMainPageData[new SGuid(iContentItemID.Value)];
						if (mclsLesson.IsTrial.HasValue && mclsLesson.IsTrial.Value)
						{
							mclsAvailable = true;
						}
						else if (mclsLesson.InternalCurrencyPrice.HasValue && mclsLesson.InternalCurrencyPrice.Value == 0)
						{
							mclsAvailable = true;
						}
					}

					// Purchases of linked users count toward the current user's access. Only the
					// current user's own list is refreshed from the store above.
					List<SUserPurchaseData> mclsPurchases = new List<SUserPurchaseData>();
					mclsPurchases.AddRange(mclsApplicationData.CurrentUser.Purchases.Values);
					foreach (SUserData iclsLinkedUser in mclsApplicationData.LinkedUsers)
					{
						mclsPurchases.AddRange(iclsLinkedUser.Purchases.Values);
					}
					foreach (SUserPurchaseData iclsPurchaseData in mclsPurchases)
					{
						if (iclsPurchaseData.IsActive)
						{
							// Only dated purchases or purchases of the four listed sources
							// qualify. A record made by PurchaseExecute has no date until the
							// store or server supplies one, so it grants nothing until then.
							if (iclsPurchaseData.PurchaseDate != null ||
								iclsPurchaseData.SourceType == PurchaseSourceTypesEnum.FIRST_16LESSON_CHECK ||
								iclsPurchaseData.SourceType == PurchaseSourceTypesEnum.SCHOOL_VERSION ||
								iclsPurchaseData.SourceType == PurchaseSourceTypesEnum.REVIEWER ||
								iclsPurchaseData.SourceType == PurchaseSourceTypesEnum.PROMO)
							{
								if (CheckPurchaseFunctionality(iLicenseInfo, iclsPurchaseData, iFunctionalityType, iContentShortID, iContentItemID))
								{
									if (iclsPurchaseData.EndDate != null)
									{
										// Expiry is judged on the server's clock. Example: the
										// client reads 10:00 and the server is 5 minutes ahead, so
										// the compared time is 10:05, and a purchase ending at
										// 10:03 is skipped as expired.
										if (DateTime.UtcNow.Add(mclsApplicationData.ServerDateMinusClientDate) <= iclsPurchaseData.EndDate.Value.ToUniversalTime())
										{
											mclsAvailable = true;

											// Reviewer and internal-currency purchases grant
											// access but keep the scan going. A later purchase of
											// another source can then clear the view-ad flag.
											if (iclsPurchaseData.SourceType == PurchaseSourceTypesEnum.REVIEWER ||
												iclsPurchaseData.SourceType == PurchaseSourceTypesEnum.INTERNAL_CURRENCY)
											{
												continue;
											}
											else
											{
												// Any other source settles both outputs, so the scan
												// stops here.
												mclsOnlyViewAdAvailable = false;
												break;
											}

										}
									}
									else
									{
										// A purchase without an EndDate never expires.
										mclsAvailable = true;

										if (iclsPurchaseData.SourceType == PurchaseSourceTypesEnum.REVIEWER ||
											iclsPurchaseData.SourceType == PurchaseSourceTypesEnum.INTERNAL_CURRENCY)
										{
											continue;
										}
										else
										{
											mclsOnlyViewAdAvailable = false;
											break;
										}
									}
								}
							}
						}
					}
				});
			oAvailable = mclsAvailable;
			oOnlyViewAdAvailable = mclsOnlyViewAdAvailable;
		}

		/// <summary>
		/// Decides whether one purchase covers the requested functionality type. Bundle purchases
		/// (16ALL, 32ALL) count only when their ContentShortID names the matching content, and
		/// single-course purchases count for their own course. A requested type that matches no
		/// branch yields false. The early returns leave only the lambda, and mclsResult is read
		/// afterwards.
		/// </summary>
		private bool CheckPurchaseFunctionality(SApplicationLicenseInfo iLicenseInfo, SUserPurchaseData iPurchaseData, PurchaseFunctionalityTypesEnum iFunctionalityType, string iContentShortID, Guid? iContentItemID)
		{
			bool mclsResult = false;

			this.Call(() =>
			{
				// Example: a POLYGLOT16 request with a 16ALL purchase for Ukrainian content
				// returns true through the first check.
				if (iFunctionalityType == PurchaseFunctionalityTypesEnum.POLYGLOT16)
				{
					if (iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.POLYGLOT16_16ALL)
					{
						if (iPurchaseData.ContentShortID == CPolyglotCommomLogicConst.CONTENT_SHORTID_POLYGLOT16_RUSSIAN ||
							iPurchaseData.ContentShortID == CPolyglotCommomLogicConst.CONTENT_SHORTID_POLYGLOT16_UKRAINIAN)
						{
							mclsResult = true;
							return;
						}
					}
					if (iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.POLYGLOT16)
					{
						mclsResult = true;
					}
					else if (Polyglot16FreeAccessCheck(iLicenseInfo))
					{
						// The free-access license makes any purchase that reached this check count
						// for POLYGLOT16, whatever the purchase's own type.
						mclsResult = true;
					}
				}
				else if (iFunctionalityType == PurchaseFunctionalityTypesEnum.POLYGLOT16_32)
				{
					// POLYGLOT16_32 is covered by either bundle for the Polyglot16 Russian or
					// Ukrainian content, by POLYGLOT16 or POLYGLOT16_32 purchases, or by the
					// free-access license.
					if (iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.POLYGLOT16_16ALL ||
						iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.POLYGLOT16_32ALL)
					{
						if (iPurchaseData.ContentShortID == CPolyglotCommomLogicConst.CONTENT_SHORTID_POLYGLOT16_RUSSIAN ||
							iPurchaseData.ContentShortID == CPolyglotCommomLogicConst.CONTENT_SHORTID_POLYGLOT16_UKRAINIAN)
						{
							mclsResult = true;
							return;
						}
					}
					if (iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.POLYGLOT16 ||
						iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.POLYGLOT16_32)
					{
						mclsResult = true;
					}
					else if (Polyglot16FreeAccessCheck(iLicenseInfo))
					{
						mclsResult = true;
					}
				}
				else if (iFunctionalityType == PurchaseFunctionalityTypesEnum.POLYGLOT32)
				{
					// POLYGLOT32 has no free-access fallback. Only a 16ALL bundle for the
					// Polyglot32 Russian content or a POLYGLOT32 purchase qualifies.
					if (iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.POLYGLOT16_16ALL &&
						iPurchaseData.ContentShortID == CPolyglotCommomLogicConst.CONTENT_SHORTID_POLYGLOT32_RUSSIAN)
					{
						mclsResult = true;
					}
					else if (iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.POLYGLOT32)
					{
						mclsResult = true;
					}
				}
				else if (iFunctionalityType == PurchaseFunctionalityTypesEnum.POLYGLOT32_ALL)
				{
					// The _ALL request also accepts the 32ALL bundle, and the plain POLYGLOT32
					// purchase as well as POLYGLOT32_ALL.
					if (iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.POLYGLOT16_32ALL ||
						iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.POLYGLOT16_16ALL)
					{
						if (iPurchaseData.ContentShortID == CPolyglotCommomLogicConst.CONTENT_SHORTID_POLYGLOT32_RUSSIAN)
						{
							mclsResult = true;
							return;
						}
					}
					if (iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.POLYGLOT32 ||
						iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.POLYGLOT32_ALL)
					{
						mclsResult = true;
					}
				}
				else if (iFunctionalityType == PurchaseFunctionalityTypesEnum.RUGRAMMA)
				{
					// Same shape as POLYGLOT32, keyed on the RUGRAMMA content ID.
					if (iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.POLYGLOT16_16ALL &&
						iPurchaseData.ContentShortID == CPolyglotCommomLogicConst.CONTENT_SHORTID_RUGRAMMA)
					{
						mclsResult = true;
					}
					else if (iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.RUGRAMMA)
					{
						mclsResult = true;
					}
				}
				else if (iFunctionalityType == PurchaseFunctionalityTypesEnum.RUGRAMMA_ALL)
				{
					// Either bundle for the RUGRAMMA content, or a RUGRAMMA or RUGRAMMA_ALL
					// purchase, qualifies.
					if (iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.POLYGLOT16_32ALL ||
						iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.POLYGLOT16_16ALL)
					{
						if (iPurchaseData.ContentShortID == CPolyglotCommomLogicConst.CONTENT_SHORTID_RUGRAMMA)
						{
							mclsResult = true;
							return;
						}
					}
					if (iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.RUGRAMMA ||
						iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.RUGRAMMA_ALL)
					{
						mclsResult = true;
					}
				}
				else if (iFunctionalityType == PurchaseFunctionalityTypesEnum.RUSSIAN_AS_FOREIGN)
				{
					// Same shape again, keyed on the Russian-as-foreign content ID.
					if (iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.POLYGLOT16_16ALL &&
						iPurchaseData.ContentShortID == CPolyglotCommomLogicConst.CONTENT_SHORTID_RUSSIAN_AS_FOREIGN)
					{
						mclsResult = true;
					}
					else if (iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.RUSSIAN_AS_FOREIGN)
					{
						mclsResult = true;
					}
				}
				else if (iFunctionalityType == PurchaseFunctionalityTypesEnum.RUSSIAN_AS_FOREIGN_ALL)
				{
					// Either bundle for that content, or either Russian-as-foreign purchase type,
					// qualifies.
					if (iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.POLYGLOT16_32ALL ||
						iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.POLYGLOT16_16ALL)
					{
						if (iPurchaseData.ContentShortID == CPolyglotCommomLogicConst.CONTENT_SHORTID_RUSSIAN_AS_FOREIGN)
						{
							mclsResult = true;
							return;
						}
					}
					if (iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.RUSSIAN_AS_FOREIGN ||
						iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.RUSSIAN_AS_FOREIGN_ALL)
					{
						mclsResult = true;
					}
				}
				else if (iFunctionalityType == PurchaseFunctionalityTypesEnum.POLYGLOT16_16ALL)
				{
					// The requested content ID matters here. A 16ALL bundle must be for that same
					// content; otherwise a single-course purchase must match the content. The
					// Polyglot16 Spanish content is not in that course list, unlike in the 32ALL
					// and LESSON branches.
					if (iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.POLYGLOT16_16ALL &&
						iPurchaseData.ContentShortID == iContentShortID)
					{
						mclsResult = true;
					}
					else
					{
						if ((iContentShortID == CPolyglotCommomLogicConst.CONTENT_SHORTID_POLYGLOT16_RUSSIAN ||
							 iContentShortID == CPolyglotCommomLogicConst.CONTENT_SHORTID_POLYGLOT16_UKRAINIAN) &&
							iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.POLYGLOT16)
						{
							mclsResult = true;
						}
						else if (iContentShortID == CPolyglotCommomLogicConst.CONTENT_SHORTID_POLYGLOT32_RUSSIAN &&
								 iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.POLYGLOT32)
						{
							mclsResult = true;
						}
						else if (iContentShortID == CPolyglotCommomLogicConst.CONTENT_SHORTID_RUGRAMMA &&
								 iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.RUGRAMMA)
						{
							mclsResult = true;
						}
						else if (iContentShortID == CPolyglotCommomLogicConst.CONTENT_SHORTID_RUSSIAN_AS_FOREIGN &&
								 iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.RUSSIAN_AS_FOREIGN)
						{
							mclsResult = true;
						}
					}
				}
				else if (iFunctionalityType == PurchaseFunctionalityTypesEnum.POLYGLOT16_32ALL)
				{
					// A bundle of either kind for the same content qualifies first. The later
					// checks accept the course purchase or its _ALL variant for the requested
					// content, and here the Spanish content is included among the Polyglot16
					// contents.
					if (iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.POLYGLOT16_16ALL ||
						iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.POLYGLOT16_32ALL)
					{
						if (iPurchaseData.ContentShortID == iContentShortID)
						{
							mclsResult = true;
							return;
						}
					}
					if (iContentShortID == CPolyglotCommomLogicConst.CONTENT_SHORTID_POLYGLOT16_RUSSIAN ||
						iContentShortID == CPolyglotCommomLogicConst.CONTENT_SHORTID_POLYGLOT16_UKRAINIAN ||
						iContentShortID == CPolyglotCommomLogicConst.CONTENT_SHORTID_POLYGLOT16_SPANISH)
					{
						if (iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.POLYGLOT16 ||
							iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.POLYGLOT16_32)
						{
							mclsResult = true;
							return;
						}
					}
					if (iContentShortID == CPolyglotCommomLogicConst.CONTENT_SHORTID_POLYGLOT32_RUSSIAN)
					{
						if (iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.POLYGLOT32 ||
							iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.POLYGLOT32_ALL)
						{
							mclsResult = true;
							return;
						}
					}
					if (iContentShortID == CPolyglotCommomLogicConst.CONTENT_SHORTID_RUGRAMMA)
					{
						if (iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.RUGRAMMA ||
							iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.RUGRAMMA_ALL)
						{
							mclsResult = true;
							return;
						}
					}
					if (iContentShortID == CPolyglotCommomLogicConst.CONTENT_SHORTID_RUSSIAN_AS_FOREIGN)
					{
						if (iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.RUSSIAN_AS_FOREIGN ||
							iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.RUSSIAN_AS_FOREIGN_ALL)
						{
							mclsResult = true;
						}
					}
				}
				else if (iFunctionalityType == PurchaseFunctionalityTypesEnum.LESSON)
				{
					// Checked in order: the exact lesson purchase, a 16ALL bundle for the lesson's
					// content, then the course purchase matching the content. Example: a Spanish
					// Polyglot16 lesson with a POLYGLOT16 purchase passes at the Spanish check.
					if (iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.LESSON &&
						iPurchaseData.ContentShortID == iContentShortID &&
						iPurchaseData.ContentItemID == iContentItemID)
					{
						mclsResult = true;
						return;
					}
					if (iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.POLYGLOT16_16ALL &&
						iPurchaseData.ContentShortID == iContentShortID)
					{
						mclsResult = true;
					}
					else if (iContentShortID == CPolyglotCommomLogicConst.CONTENT_SHORTID_POLYGLOT16_RUSSIAN &&
							 iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.POLYGLOT16)
					{
						mclsResult = true;
					}
					else if (iContentShortID == CPolyglotCommomLogicConst.CONTENT_SHORTID_POLYGLOT16_SPANISH &&
							 iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.POLYGLOT16)
					{
						mclsResult = true;
					}
					else if (iContentShortID == CPolyglotCommomLogicConst.CONTENT_SHORTID_POLYGLOT16_UKRAINIAN &&
							 iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.POLYGLOT16)
					{
						mclsResult = true;
					}
					else if (iContentShortID == CPolyglotCommomLogicConst.CONTENT_SHORTID_POLYGLOT32_RUSSIAN &&
							 iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.POLYGLOT32)
					{
						mclsResult = true;
					}
					else if (iContentShortID == CPolyglotCommomLogicConst.CONTENT_SHORTID_RUGRAMMA &&
							 iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.RUGRAMMA)
					{
						mclsResult = true;
					}
					else if (iContentShortID == CPolyglotCommomLogicConst.CONTENT_SHORTID_RUSSIAN_AS_FOREIGN &&
							 iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.RUSSIAN_AS_FOREIGN)
					{
						mclsResult = true;
					}
					else if (iContentShortID == CPolyglotCommomLogicConst.CONTENT_SHORTID_POLYGLOT16_RUSSIAN &&
							 Polyglot16FreeAccessCheck(iLicenseInfo))
					{
						// The free-access fallback applies to lessons of the Polyglot16 Russian
						// content only.
						mclsResult = true;
					}
				}
				else if (iFunctionalityType == PurchaseFunctionalityTypesEnum.EDUCATION_CENTER)
				{
					// Education-center and dictionary access need a purchase of exactly that type
					// for exactly that content. No bundle covers them.
					if (iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.EDUCATION_CENTER &&
						iPurchaseData.ContentShortID == iContentShortID)
					{
						mclsResult = true;
					}
				}
				else if (iFunctionalityType == PurchaseFunctionalityTypesEnum.ContentDictionary_All)
				{
					if (iPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.ContentDictionary_All &&
						iPurchaseData.ContentShortID == iContentShortID)
					{
						mclsResult = true;
					}
				}
			});

			return mclsResult;
		}

		public bool IsStoreInformationReceivedGet(SApplicationLicenseInfo iLicenseInfo)
		{
			return this.Call(() =>
			{
				// Public wrapper so that callers can test a license snapshot they already hold.
				return InternalIsStoreInformationReceivedGet(iLicenseInfo);
			});
		}

		private bool InternalIsStoreInformationReceivedGet(SApplicationLicenseInfo iLicenseInfo)
		{
			// Returns true only if every store product in the version data has a license entry
			// with a non-blank PurchaseName. The first gap stops the loop. With no store products
			// listed, it returns true.
			return this.Call(() =>
			{
				bool mclsResult = true;
				foreach (SClientStoreProductData iclsStoreProduct in mclsApplicationData.ApplicationVersionData.StoreProducts.Values)
				{
					SProductLicenseInfo mclsProductInfo;
					if (!iLicenseInfo.Products.TryGetValue(iclsStoreProduct.StoreProductID, out mclsProductInfo) ||
						String.IsNullOrWhiteSpace(mclsProductInfo.PurchaseName))
					{
						mclsResult = false;
						break;
					}
				}
				return mclsResult;
			});
		}

		#region Free Access for Polyglot 16 by old license special card
		private bool Polyglot16FreeAccessCheck(SApplicationLicenseInfo iLicenseInfo)
		{
			bool mclsResult = false;

			this.Call(() =>
			{
				// Applies only to the POLYGLOT16 application type running on the Windows Store
				// runtime. Everywhere else it returns false.
				if (CApplicationInfo.ApplicationType == ApplicationTypesEnum.POLYGLOT16 && CExceptionService.RuntimeType.IsWindowsStore())
				{
					// Checked in order: a promoted license, then the application license purchase
					// date, then the acquirement date, each compared in UTC against the cutoff.
					if (iLicenseInfo.Promoted)
					{
						mclsResult = true;
					}
					if (!mclsResult && iLicenseInfo.ApplicationLicense != null && iLicenseInfo.ApplicationLicense.PurchaseDate != null)
					{
						if (iLicenseInfo.ApplicationLicense.PurchaseDate.Value.ToUniversalTime() < POLYGLOT16_FREE_ACCESS_MAXDATE)
						{
							mclsResult = true;
						}
					}
					if (!mclsResult && iLicenseInfo.AcquirementDate != null)
					{
						if (iLicenseInfo.AcquirementDate.Value.ToUniversalTime() < POLYGLOT16_FREE_ACCESS_MAXDATE)
						{
							mclsResult = true;
						}
					}
				}
			});

			return mclsResult;
		}
		#endregion

		#region Общие методы по работе с покупками
		private void OnPurchasesChangeInvoke(PurchaseStatesEnum? iPurchaseState)
		{
			this.Call(() =>
			{
				// Skips raising when there are no subscribers. Handlers run inside
				// CodeInCompositeErrorExecute.
				if (OnPurchasesChange != null)
				{
					CExceptionService.CodeInCompositeErrorExecute(() =>
					{
						OnPurchasesChange(this, iPurchaseState);
					});
				}
			});
		}

		/// <summary>
		/// Метод, вызываемый первичным потоком приложения
		/// </summary>
		public void PurchaseExecute(string iStoreProductID, Guid? iPromoCodeID)
		{
			this.Call(() =>
			{
				// The local record is replaced while the purchase list is locked. The store
				// request is made after the lock is released, so the license event it triggers
				// finds a record with no StorePurchaseID to fill in instead of creating a second
				// one.
				mclsDisposeEvent.Reset();

				lock (mclsApplicationData.CurrentUser.Purchases)
				{
					NotConfirmedPurchaseDelete(iStoreProductID);

					// The source type comes from the runtime, which is the same source type
					// PurchasesWithStoreSync looks for when it matches store data to records.
					PurchaseSourceTypesEnum mclsSourceType = CEnumConvert.SourceTypeConvert(CExceptionService.RuntimeType);
					UserPurchaseCreate(iStoreProductID, iPromoCodeID, null, null, null, mclsSourceType);
				}

				CApplicationService.Current.Store.ProductPurchaseRequest(iStoreProductID);
			}, mclsDisposeEvent);
		}

		/// <summary>
		/// Удаление неподтвержденных покупок
		/// </summary>
		private void NotConfirmedPurchaseDelete(string iStoreProductID)
		{
			this.Call(() =>
			{
				// Loops over a copy of the values, because removing from the dictionary while
				// enumerating it would throw.
				foreach (SUserPurchaseData mclsUserPurchaseData in new List<SUserPurchaseData>(mclsApplicationData.CurrentUser.Purchases.Values))
				{
					// A record without StorePurchaseID was never confirmed by the store. Earlier
					// attempts at the same product are dropped so that only the newest one waits
					// for the store.
					if (mclsUserPurchaseData.StorePurchaseID == null && mclsUserPurchaseData.StoreProductID == iStoreProductID)
					{
						mclsApplicationData.CurrentUser.Purchases.Remove(new SGuid(mclsUserPurchaseData.ID));
					}
				}
			});
		}

		/// <summary>
		/// Создание покупки для пользователя
		/// </summary>
		private void UserPurchaseCreate(string iStoreProductID, Guid? iPromoCodeID, DateTime? iPurchaseDate, DateTime? iEndDate, string iStorePurchaseID, PurchaseSourceTypesEnum iSourceType)
		{
			// Callers hold the lock on the current user's purchases. PurchasesWithStoreSync passes
			// only product IDs found in StoreProducts, while PurchaseExecute relies on its caller,
			// and an unknown ID makes the indexer throw.
			this.Call(() =>
			{
				SClientStoreProductData mclsStoreProductData = mclsApplicationData.ApplicationVersionData.StoreProducts[iStoreProductID];

				SUserPurchaseData mclsUserPurchaseData = new SUserPurchaseData();
				mclsUserPurchaseData.ID							= Guid.NewGuid();
				mclsUserPurchaseData.ClientLastUpdateDate		= DateTime.UtcNow;
				// False makes the next InternalPurchasesSync upload the whole record instead of
				// just its ID.
				mclsUserPurchaseData.SendToServer				= false;
				mclsUserPurchaseData.DeviceID					= mclsApplicationData.DeviceID;
				// The functionality type and content come from the store product definition, not
				// from the store's license data.
				mclsUserPurchaseData.FunctionalityType			= CEnumConvert.FunctionalityTypeConvert(mclsStoreProductData.FunctionalityType);
				mclsUserPurchaseData.ContentShortID				= mclsStoreProductData.ContentShortID;
				mclsUserPurchaseData.GameTime					= null;
				mclsUserPurchaseData.IsConsumed					= false;
				mclsUserPurchaseData.IsActive					= true;
				mclsUserPurchaseData.PromoCodeID				= iPromoCodeID;
				mclsUserPurchaseData.PurchaseDate				= iPurchaseDate;
				mclsUserPurchaseData.EndDate					= iEndDate;
				mclsUserPurchaseData.ServerLastUpdateDate		= null;
				mclsUserPurchaseData.SourceType					= iSourceType;
				mclsUserPurchaseData.StoreProductID				= iStoreProductID;
				mclsUserPurchaseData.StorePurchaseID			= iStorePurchaseID;
				mclsUserPurchaseData.Sum						= null;
				mclsApplicationData.CurrentUser.Purchases.Add(new SGuid(mclsUserPurchaseData.ID), mclsUserPurchaseData);
			});
		}

		/// <summary>
		/// Метод асинхронный, то есть он может быть вызван из вторичного потока и он формирует события в первичном потоке
		/// </summary>
		private void Store_OnLicenseAquired(PurchaseStatesEnum? iPurchaseState)
		{
			// May be raised on any thread. Events that arrive before ApplicationDataSet are
			// ignored, and the rest are moved to a worker thread so the store's thread is not
			// held.
			this.Call(() =>
			{
				mclsDisposeEvent.Reset();

				if (mclsApplicationData != null)
				{
					CThreadingManager.WorkThreadCodeExecute(this, false, true, () =>
					{
						AsyncLicenseAquired(iPurchaseState);
					});
				}
			}, mclsDisposeEvent);
		}

		/// <summary>
		/// Метод асинхронный, то есть он может быть вызван из вторичного потока
		/// </summary>
		private void AsyncLicenseAquired(PurchaseStatesEnum? iPurchaseState)
		{
			// Syncs only the current user, with no exception list. It then posts back to the main
			// thread and raises OnPurchasesChange only if purchases changed. The disposal flag is
			// checked before the sync, after it, and on the main thread before raising.
			this.Call(() =>
			{
				mclsDisposeEvent.Reset();

				if (!mblnDisposeBeginning)
				{
					bool mclsChangePurchases;
					InternalPurchasesSync(mclsApplicationData.CurrentUser, null, out mclsChangePurchases);

					if (!mblnDisposeBeginning)
					{
						CThreadingManager.AsyncMainThreadCodeExecute(this, true, () =>
						{
							if (!mblnDisposeBeginning && mclsChangePurchases)
							{
								OnPurchasesChangeInvoke(iPurchaseState);
							}
						});
					}
				}
			}, mclsDisposeEvent);
		}
		#endregion
		#region Синхронизация множества пользователей между сервером и клиентом
		public List<CException> SyncPurchasesSync()
		{
			// Syncs the current user, then each linked user, collecting server exceptions into one
			// list that is empty when all calls succeed. The change flag is overwritten on each
			// call and not used.
			return this.Call(() =>
			{
				mclsDisposeEvent.Reset();

				List<CException> mclsServerExceptions = new List<CException>();

				bool mclsChangePurchases;
				InternalPurchasesSync(mclsApplicationData.CurrentUser, mclsServerExceptions, out mclsChangePurchases);
				foreach (SUserData mclsLinkedUser in mclsApplicationData.LinkedUsers)
				{
					InternalPurchasesSync(mclsLinkedUser, mclsServerExceptions, out mclsChangePurchases);
				}

				return mclsServerExceptions;
			}, mclsDisposeEvent);
		}
		#endregion
		#region Синхронизация одного пользователя между сервером и клиентом
		public List<CException> SyncPurchasesSync(SUserData iUserData)
		{
			// Same as the all-users form, but for one given user. Linked users are not touched.
			return this.Call(() =>
			{
				mclsDisposeEvent.Reset();

				List<CException> mclsServerExceptions = new List<CException>();

				bool mclsChangePurchases;
				InternalPurchasesSync(iUserData, mclsServerExceptions, out mclsChangePurchases);

				return mclsServerExceptions;
			}, mclsDisposeEvent);
		}
		#endregion
		#region Создание покупки за внутреннюю валюту
		public void SyncPurchaseByInternalCurrencyCreate(string iContentShortID, Guid iContentItemID, long iInternalCurencyPrice, long iInternalCurrencyVersion, PurchaseFunctionalityTypesEnum iFunctionalityType,
														out bool oCreated, out string oErrorMessage, out long? oNotEnoughInternalCurrency, out List<CException> oServerExceptions)
		{
			bool mclsCreated = false;
			List<CException> mclsServerExceptions = null;
			string mclsErrorMessage = null;
			long? mclsNotEnoughInternalCurrency = null;

			this.Call(() =>
			{
				mclsDisposeEvent.Reset();

				mclsServerExceptions = new List<CException>();

				SPurchaseCreate3Params mclsParams = new SPurchaseCreate3Params();
				mclsParams.RequestInfo = CCommon.ClientRequestInfoGet(mclsApplicationData.DeviceID, mclsApplicationData.CurrentUser.ID);
				mclsParams.ContentShortID = iContentShortID;
				mclsParams.ContentItemID = iContentItemID;
				mclsParams.InternalCurrencyPrice = iInternalCurencyPrice;
				mclsParams.InternalCurrencyVersion = iInternalCurrencyVersion;
				mclsParams.FunctionalityType = CEnumConvert.FunctionalityTypeConvert2(iFunctionalityType);
				SPurchaseCreate3Result mclsResult = CCommon.UniqueRequestExecute<SPurchaseCreate3Result>("PGPurchaseManager1", "PGPurchaseManager1.CPurchaseCreate3UniqueRequest", mclsParams, mclsDisposeEvent, mclsServerExceptions, ref mblnDisposeBeginning);
				if (!mblnDisposeBeginning)
				{
					if (mclsResult != null && mclsServerExceptions.Count == 0)
					{
						if (mclsResult.Result == PurchaseCreate3Result.SUCCESS)
						{
							SUserPurchaseData mclsData = new SUserPurchaseData();
							mclsData.ClientLastUpdateDate = mclsResult.PurchaseData.ClientLastUpdateDate;
							mclsData.ContentItemID = mclsResult.PurchaseData.ContentItemID;
							mclsData.ContentShortID = mclsResult.PurchaseData.ContentShortID;
							mclsData.DeviceID = mclsResult.PurchaseData.DeviceID;
							mclsData.EndDate = mclsResult.PurchaseData.EndDate;
							mclsData.FunctionalityType = iFunctionalityType;
							mclsData.ID = mclsResult.PurchaseData.ID;
							// Value throws if the server left InternalCurrencySum null on a
							// successful purchase.
							mclsData.InternalCurrencySum = mclsResult.PurchaseData.InternalCurrencySum.Value;
							mclsData.InternalCurrencyVersion = mclsResult.PurchaseData.InternalCurrencyVersion;
							mclsData.IsActive = mclsResult.PurchaseData.IsActive;
							mclsData.PurchaseDate = mclsResult.PurchaseData.PurchaseDate;
							// True because the record already exists on the server. A later sync
							// then sends only its ID and server date.
							mclsData.SendToServer = true;
							mclsData.ServerLastUpdateDate = mclsResult.PurchaseData.ServerLastUpdateDate;
							mclsData.SourceType = PurchaseSourceTypesEnum.INTERNAL_CURRENCY;
							// Dictionary.Add throws if a sync has already brought in a record with
							// this ID.
							mclsApplicationData.CurrentUser.Purchases.Add(new SGuid(mclsData.ID), mclsData);

							mclsCreated = true;
						}
						else if (mclsResult.Result == PurchaseCreate3Result.NOT_ENOUGH_INTERNAL_CURRENCY)
						{
							mclsCreated = false;
							mclsNotEnoughInternalCurrency = mclsResult.NotEnoughInternalCurrency;
							// The pages tell this answer by the message (they offer the purchase then).
							mclsErrorMessage = CConstManager.Common.MESSAGEBOX_DESCRIPTION_INTERNAL_CURRENCY_NOT_ENOUGH;
						}

						else if (mclsResult.Result == PurchaseCreate3Result.LESSON_TRIAL_NOT_AVAILABLE ||
								 mclsResult.Result == PurchaseCreate3Result.ALREADY_CREATED)
						{
							mclsCreated = true;
						}
							
						else
						{
							CExceptionService.SystemExceptionThrow(String.Format("Неизвестный результат работы запроса на создание покупки"), "Результат", mclsResult.Result);
						}
					}
					else if (mclsServerExceptions.Count > 0)
					{
						mclsErrorMessage = CConstManager.Common.MESSAGEBOX_DESCRIPTION_SERVER_NOT_AVAILABLE;
					}
					else
					{
						CExceptionService.SystemExceptionThrow(String.Format("Не получен результат работы запроса на создание покупки, Результат = null"));
					}
				}
			}, mclsDisposeEvent);

			oCreated = mclsCreated;
			oErrorMessage = mclsErrorMessage;
			oNotEnoughInternalCurrency = mclsNotEnoughInternalCurrency;
			oServerExceptions = mclsServerExceptions;
		}
		#endregion
		#region Синхронизация множества пользователей асинхронно
		/// <summary>
		/// Метод асинхронный, то есть он может быть вызван из первичного потока приложения, но он выполняется во вторичном потоке
		/// </summary>
		public void AsyncPurchasesSync()
		{
			// Returns at once. The syncing runs on a worker thread.
			this.Call(() =>
			{
				mclsDisposeEvent.Reset();

				CThreadingManager.WorkThreadCodeExecute(this, false, true, AsyncInternalPurchasesSync);
			}, mclsDisposeEvent);
		}

		/// <summary>
		/// Метод асинхронный, то есть он может быть вызван из первичного потока приложения, но он выполняется во вторичном потоке
		/// </summary>
		private void AsyncInternalPurchasesSync()
		{
			// Syncs the current user and every linked user without collecting exceptions, and
			// never raises OnPurchasesChange, even if purchases changed.
			this.Call(() =>
			{
				mclsDisposeEvent.Reset();

				if (!mblnDisposeBeginning)
				{
					bool mclsChangePurchases;	//	Игнорируется
					InternalPurchasesSync(mclsApplicationData.CurrentUser, null, out mclsChangePurchases);
					foreach (SUserData mclsLinkedUser in mclsApplicationData.LinkedUsers)
					{
						InternalPurchasesSync(mclsLinkedUser, null, out mclsChangePurchases);
					}
				}
			}, mclsDisposeEvent);
		}
		#endregion

		/// <summary>
		/// Объединение покупок двух пользователей
		/// </summary>
		private static void PurchasesAdd(SUserData iSourceUser, SUserData iDestinationUser)
		{
			CExceptionService.Call(() =>
			{
			});
		}

		private void InternalPurchasesSync(SUserData iUserData, List<CException> iServerExceptions, out bool oChangePurchases)
		{
			// It validates the services, folds store data into the current user's purchases, sends
			// this user's purchase and session state to the server, and merges the reply. The
			// store fold always targets the current user, even while a linked user is being
			// synced.
			bool mclsChangePurchases = false;

			this.Call(() =>
			{
				if (CApplicationService.Current == null)
				{
					CExceptionService.SystemExceptionThrow(String.Format("CApplicationService.Current == null"));
				}
				if (CApplicationService.Current.Store == null)
				{
					CExceptionService.SystemExceptionThrow(String.Format("CApplicationService.Current.Store == null"));
				}

				SApplicationLicenseInfo mclsApplicationLicenseInfo = CApplicationService.Current.Store.LicenseInfoGet();

				HashSet<string> mclsProductsForConsumption;
				PurchasesWithStoreSync(mclsApplicationLicenseInfo, out mclsProductsForConsumption, out mclsChangePurchases);

				SPurchaseSync8Params mclsParams = new SPurchaseSync8Params();
				mclsParams.RequestInfo = CCommon.ClientRequestInfoGet(mclsApplicationData.DeviceID, iUserData.ID);

				// Purchases and sessions go into the request only under this condition. Otherwise
				// the request carries empty lists, and the server's purchases are still merged
				// back.
				if (!CSettingsLogicConst.DEBUD_USERID.HasValue || CApplication.RuntimeMode != RuntimeModesEnum.NORMAL)
				{
					#region Purchases
					lock (iUserData.Purchases)
					{
						foreach (SUserPurchaseData iclsPurchaseData in iUserData.Purchases.Values)
						{
							// Records already sent carry only their ID and server date. Their
							// ClientLastUpdateDate stays null, which the reply loop below relies
							// on.
							if (iclsPurchaseData.SendToServer)
							{
								SPurchaseSync8PurchaseData mclsPurchaseData = new SPurchaseSync8PurchaseData();
								mclsPurchaseData.ID = iclsPurchaseData.ID;
								mclsPurchaseData.ServerLastUpdateDate = iclsPurchaseData.ServerLastUpdateDate;
								mclsParams.Purchases.Add(mclsPurchaseData);
							}
							else
							{
								SPurchaseSync8PurchaseData mclsPurchaseData = new SPurchaseSync8PurchaseData();
								mclsPurchaseData.ClientLastUpdateDate = iclsPurchaseData.ClientLastUpdateDate;
								mclsPurchaseData.ServerLastUpdateDate = iclsPurchaseData.ServerLastUpdateDate;
								mclsPurchaseData.GameTime = iclsPurchaseData.GameTime;
								mclsPurchaseData.IsConsumed = iclsPurchaseData.IsConsumed;
								mclsPurchaseData.PromoCodeID = iclsPurchaseData.PromoCodeID;
								mclsPurchaseData.PurchaseDate = iclsPurchaseData.PurchaseDate;
								mclsPurchaseData.EndDate = iclsPurchaseData.EndDate;
								mclsPurchaseData.ID = iclsPurchaseData.ID;
								mclsPurchaseData.SourceType = CEnumConvert.SourceTypeConvert(iclsPurchaseData.SourceType);
								mclsPurchaseData.StoreProductID = iclsPurchaseData.StoreProductID;
								mclsPurchaseData.StorePurchaseID = iclsPurchaseData.StorePurchaseID;
								mclsPurchaseData.Sum = iclsPurchaseData.Sum;
								mclsPurchaseData.DeviceID = iclsPurchaseData.DeviceID;
								mclsPurchaseData.FunctionalityType = CEnumConvert.FunctionalityTypeConvert(iclsPurchaseData.FunctionalityType);
								mclsPurchaseData.ContentShortID = iclsPurchaseData.ContentShortID;
								mclsPurchaseData.ContentItemID = iclsPurchaseData.ContentItemID;
								mclsPurchaseData.InternalCurrencySum = iclsPurchaseData.InternalCurrencySum;
								mclsPurchaseData.InternalCurrencyVersion = iclsPurchaseData.InternalCurrencyVersion;
								mclsPurchaseData.IsActive = iclsPurchaseData.IsActive;
								mclsPurchaseData.IsDeleted = false;
								mclsParams.Purchases.Add(mclsPurchaseData);
							}
						}
					}
					foreach (SUserSessionData iclsSessionData in iUserData.Sessions.Values)
					{
						if (iclsSessionData.DeviceID == mclsApplicationData.DeviceID)
						{
							// Skips sessions sent at or after their last update. Example: sent at
							// 12:00 with a last update at 11:50 is skipped, while a last update at
							// 12:10 is sent again.
							if (iclsSessionData.SendToServerDate != null &&
								iclsSessionData.SendToServerDate.Value.ToUniversalTime() >= iclsSessionData.LastUpdateDate.ToUniversalTime())
							{
								continue;
							}

							SPurchaseSync8ParamsSessionData mclsSession = new SPurchaseSync8ParamsSessionData();
							mclsSession.ActivityDuration = iclsSessionData.ActivityDuration;
							mclsSession.BeginDate = iclsSessionData.BeginDate;
							mclsSession.ID = iclsSessionData.ID;
							mclsSession.LastUpdateDate = iclsSessionData.LastUpdateDate;
							mclsParams.Sessions.Add(mclsSession);
						}
					}
					#endregion
				}

				// The exception list may be null. The dispose flag is passed by reference so that
				// the request helper can see disposal start.
				SPurchaseSync8Result mclsResult = CCommon.UniqueRequestExecute<SPurchaseSync8Result>("PGPurchaseManager1", "PGPurchaseManager1.CPurchaseSync8UniqueRequest", mclsParams, mclsDisposeEvent, iServerExceptions, ref mblnDisposeBeginning);
				if (!mblnDisposeBeginning)
				{
					// The reply is applied only if the user's ID still equals the one sent. This
					// keeps a reply from landing on a user that changed meanwhile.
					if (mclsResult != null && iUserData.ID == mclsParams.RequestInfo.UserID)
					{
						iUserData.GameTime = mclsResult.UserGameTime;

						#region Purchases
						lock (iUserData.Purchases)
						{
							foreach (SPurchaseSync8PurchaseData iclsPurchaseData in mclsParams.Purchases)
							{
								// Full uploads are the ones with ClientLastUpdateDate set. Marking
								// them sent makes the next sync send only their IDs.
								if (iclsPurchaseData.ClientLastUpdateDate != null)
								{
									SGuid mclsPurchaseID = new SGuid(iclsPurchaseData.ID);
									if (iUserData.Purchases.ContainsKey(mclsPurchaseID))
									{
										iUserData.Purchases[mclsPurchaseID].SendToServer = true;
									}
								}
							}
							foreach (SPurchaseSync8PurchaseData iclsPurchaseData in mclsResult.Purchases)
							{
								if (iclsPurchaseData.IsDeleted)
								{
									// A server deletion removes the local record outright,
									// including any unsent local edits.
									iUserData.Purchases.Remove(new SGuid(iclsPurchaseData.ID));
									mclsChangePurchases = true;
									continue;
								}

								PurchaseSourceTypesEnum mclsSourceType = CEnumConvert.SourceTypeConvert(iclsPurchaseData.SourceType);

								SUserPurchaseData mclsPurchaseData = null;
								// For a server record unknown by ID, it looks for a local
								// unconsumed record of the same store product and source. These
								// are split by whether they carry a store transaction ID, and the
								// last match of each kind wins.
								if (!iUserData.Purchases.TryGetValue(new SGuid(iclsPurchaseData.ID), out mclsPurchaseData))
								{
									SUserPurchaseData mclsPurchaseNotSendWithoutServerID = null;
									SUserPurchaseData mclsPurchaseNotSendWithServerID = null;
									foreach (SUserPurchaseData iclsCheckPurchaseData in iUserData.Purchases.Values)
									{
										if (iclsPurchaseData.StoreProductID != null &&
											iclsCheckPurchaseData.StoreProductID == iclsPurchaseData.StoreProductID &&
											iclsCheckPurchaseData.SourceType == mclsSourceType &&
											!iclsCheckPurchaseData.IsConsumed)
										{
											if (iclsCheckPurchaseData.StorePurchaseID == null)
											{
												mclsPurchaseNotSendWithoutServerID = iclsCheckPurchaseData;
											}
											else
											{
												mclsPurchaseNotSendWithServerID = iclsCheckPurchaseData;
											}
										}
									}

									Boolean mclsAdd = true;
									// When neither side has a transaction ID, the later
									// ClientLastUpdateDate wins. Example: local 10:00 and server
									// 10:05 replace the local record. A null server date makes the
									// comparison false, so the server record is skipped.
									if (iclsPurchaseData.StorePurchaseID == null && mclsPurchaseNotSendWithoutServerID != null)
									{
										if (mclsPurchaseNotSendWithoutServerID.ClientLastUpdateDate < iclsPurchaseData.ClientLastUpdateDate)
										{
											iUserData.Purchases.Remove(new SGuid(mclsPurchaseNotSendWithoutServerID.ID));
										}
										else
										{
											mclsAdd = false;
										}
									}

									// An unconsumed server record with a transaction ID is not
									// added while a local unconsumed record with a transaction ID
									// exists. This avoids holding the same store purchase twice.
									if (iclsPurchaseData.StorePurchaseID != null && !iclsPurchaseData.IsConsumed && mclsPurchaseNotSendWithServerID != null)
									{
										mclsAdd = false;
									}

									if (mclsAdd)
									{
										// The new record holds only its ID and the sent flag here.
										// Every other field is filled by the copy below.
										mclsPurchaseData = new SUserPurchaseData();
										mclsPurchaseData.ID = iclsPurchaseData.ID;
										mclsPurchaseData.SendToServer = true;
										iUserData.Purchases.Add(new SGuid(mclsPurchaseData.ID), mclsPurchaseData);

										mclsChangePurchases = true;
									}
								}

								if (mclsPurchaseData != null)
								{
									PurchaseFunctionalityTypesEnum mclsFunctionalityType = CEnumConvert.FunctionalityTypeConvert(iclsPurchaseData.FunctionalityType);

									// Changes are detected before the fields are overwritten.
									// DeviceID, Sum and ServerLastUpdateDate are copied but are
									// not compared.
									if (mclsPurchaseData.FunctionalityType != mclsFunctionalityType ||
										mclsPurchaseData.ContentShortID != iclsPurchaseData.ContentShortID ||
										mclsPurchaseData.ContentItemID != iclsPurchaseData.ContentItemID ||
										mclsPurchaseData.InternalCurrencySum != iclsPurchaseData.InternalCurrencySum ||
										mclsPurchaseData.InternalCurrencyVersion != iclsPurchaseData.InternalCurrencyVersion ||
										mclsPurchaseData.GameTime != iclsPurchaseData.GameTime ||
										mclsPurchaseData.IsActive != iclsPurchaseData.IsActive ||
										mclsPurchaseData.IsConsumed != iclsPurchaseData.IsConsumed ||
										mclsPurchaseData.PromoCodeID != iclsPurchaseData.PromoCodeID ||
										mclsPurchaseData.PurchaseDate != iclsPurchaseData.PurchaseDate ||
										mclsPurchaseData.EndDate != iclsPurchaseData.EndDate ||
										mclsPurchaseData.SourceType != mclsSourceType ||
										mclsPurchaseData.StoreProductID != iclsPurchaseData.StoreProductID ||
										mclsPurchaseData.StorePurchaseID != iclsPurchaseData.StorePurchaseID)
									{
										mclsChangePurchases = true;
									}

									mclsPurchaseData.DeviceID = iclsPurchaseData.DeviceID;
									mclsPurchaseData.FunctionalityType = mclsFunctionalityType;
									mclsPurchaseData.ContentShortID = iclsPurchaseData.ContentShortID;
									mclsPurchaseData.ContentItemID = iclsPurchaseData.ContentItemID;
									// A null sum from the server is stored as 0.
									if (iclsPurchaseData.InternalCurrencySum != null)
									{
										mclsPurchaseData.InternalCurrencySum = iclsPurchaseData.InternalCurrencySum.Value;
									}
									else
									{
										mclsPurchaseData.InternalCurrencySum = 0;
									}
									mclsPurchaseData.InternalCurrencyVersion = iclsPurchaseData.InternalCurrencyVersion;
									mclsPurchaseData.GameTime = iclsPurchaseData.GameTime;
									mclsPurchaseData.IsActive = iclsPurchaseData.IsActive;
									// IsConsumed only moves from false to true, so a record
									// consumed locally stays consumed whatever the server says.
									if (!mclsPurchaseData.IsConsumed)
									{
										mclsPurchaseData.IsConsumed = iclsPurchaseData.IsConsumed;
									}
									mclsPurchaseData.PromoCodeID = iclsPurchaseData.PromoCodeID;
									// A null purchase date from the server leaves a known local
									// date in place.
									if (iclsPurchaseData.PurchaseDate != null)
									{
										mclsPurchaseData.PurchaseDate = iclsPurchaseData.PurchaseDate;
									}
									mclsPurchaseData.EndDate = iclsPurchaseData.EndDate;
									mclsPurchaseData.ServerLastUpdateDate = iclsPurchaseData.ServerLastUpdateDate;
									mclsPurchaseData.SourceType = mclsSourceType;
									mclsPurchaseData.StoreProductID = iclsPurchaseData.StoreProductID;
									// A null transaction ID from the server never clears a known
									// local one.
									if (iclsPurchaseData.StorePurchaseID != null)
									{
										mclsPurchaseData.StorePurchaseID = iclsPurchaseData.StorePurchaseID;
									}
									mclsPurchaseData.Sum = iclsPurchaseData.Sum;
								}
							}
						}
						#endregion
						#region Sessions
						// Only sessions already known locally are updated. These accounted
						// durations are what GameTimeGet subtracts from.
						foreach (SPurchaseSync8ResultSessionData iclsSessionData in mclsResult.AccountedSessions)
						{
							SGuid mclsSessionID = new SGuid(iclsSessionData.ID);
							if (iUserData.Sessions.ContainsKey(mclsSessionID))
							{
								iUserData.Sessions[mclsSessionID].AccountedActivityDuration = iclsSessionData.AccountedActivityDuration;
							}
						}
						#endregion
						#region Store
						// Store consumption is requested only after a reply was applied. A null
						// result, a changed user ID, or disposal skips it, and the products stay
						// unconsumed until a later sync.
						foreach (string iclsProductID in mclsProductsForConsumption)
						{
							CApplicationService.Current.Store.ProductConsumptionRequest(iclsProductID);
						}
						#endregion
					}
				}
			});

			oChangePurchases = mclsChangePurchases;
		}

		private void PurchasesWithStoreSync(SApplicationLicenseInfo iLicenseInfo, out HashSet<string> oProductsForConsumption, out bool oChangePurchases)
		{
			// Merges every active store license entry for a product listed in the version data
			// into the current user's purchases, under the lock on that list. It creates, fills
			// in, consumes or reactivates records, and marks each edited record unsent. Inactive
			// entries change nothing, so a record is never deactivated here. It also returns
			// consumable products that have transactions for consumption.
			HashSet<string> mclsProductsForConsumption = null;
			Boolean mclsChangePurchases = false;

			this.Call(() =>
			{
				mclsProductsForConsumption = new HashSet<string>();

				#region Перенос покупок из полученной информации в покупки пользователя
				lock (mclsApplicationData.CurrentUser.Purchases)
				{
					PurchaseSourceTypesEnum mclsSourceType = CEnumConvert.SourceTypeConvert(CExceptionService.RuntimeType);

					foreach (SProductLicenseInfo iclsProductInfo in iLicenseInfo.Products.Values)
					{
						SClientStoreProductData mclsStoreProduct;
						if (mclsApplicationData.ApplicationVersionData.StoreProducts.TryGetValue(iclsProductInfo.ID, out mclsStoreProduct))
						{
							if (mclsStoreProduct.IsConsumable)
							{
								#region Consumables
								if (iclsProductInfo.IsActive.HasValue && iclsProductInfo.IsActive.Value)
								{
									// Consumables that have a transaction are queued for
									// consumption. The queue is acted on only in
									// InternalPurchasesSync.
									if (!String.IsNullOrWhiteSpace(iclsProductInfo.TransactionID))
									{
										mclsProductsForConsumption.Add(iclsProductInfo.ID);
									}

									SUserPurchaseData mclsPurchaseNotSendWithServerID = null;
									SUserPurchaseData mclsPurchaseNotSendWithoutServerID = null;
									// The last matching record of each kind wins, and records from
									// other sources or already consumed ones are ignored.
									foreach (SUserPurchaseData iclsUserPurchaseData in mclsApplicationData.CurrentUser.Purchases.Values)
									{
										if (iclsUserPurchaseData.SourceType == mclsSourceType &&
											iclsUserPurchaseData.StoreProductID == iclsProductInfo.ID && !iclsUserPurchaseData.IsConsumed)
										{
											if (iclsUserPurchaseData.StorePurchaseID == null)
											{
												mclsPurchaseNotSendWithoutServerID = iclsUserPurchaseData;
											}
											else
											{
												mclsPurchaseNotSendWithServerID = iclsUserPurchaseData;
											}
										}
									}

									#region Вставка покупки, которую необходимо потребить
									// A local record tied to a different transaction has been
									// superseded by a new store transaction. It is marked consumed
									// and queued for upload.
									if (mclsPurchaseNotSendWithServerID != null && mclsPurchaseNotSendWithServerID.StorePurchaseID != iclsProductInfo.TransactionID)
									{
										mclsPurchaseNotSendWithServerID.IsConsumed = true;
										mclsPurchaseNotSendWithServerID.ClientLastUpdateDate = DateTime.UtcNow;
										mclsPurchaseNotSendWithServerID.SendToServer = false;

										mclsChangePurchases = true;
									}
									#endregion

									#region Вставка новой покупки
									// When no local record carries this transaction, the pending
									// record from PurchaseExecute gets the store's date and
									// transaction, or a new record is created. Example: pending
									// record P, then transaction T arrives, so P takes T, and the
									// next pass changes nothing.
									if (mclsPurchaseNotSendWithServerID == null || mclsPurchaseNotSendWithServerID.StorePurchaseID != iclsProductInfo.TransactionID)
									{
										if (mclsPurchaseNotSendWithoutServerID != null)
										{
											if (iclsProductInfo.PurchaseDate != null)
											{
												if (mclsPurchaseNotSendWithoutServerID.PurchaseDate != iclsProductInfo.PurchaseDate)
												{
													mclsPurchaseNotSendWithoutServerID.PurchaseDate = iclsProductInfo.PurchaseDate;
													mclsPurchaseNotSendWithoutServerID.ClientLastUpdateDate = DateTime.UtcNow;
													mclsPurchaseNotSendWithoutServerID.SendToServer = false;

													mclsChangePurchases = true;
												}
											}

											if (mclsPurchaseNotSendWithoutServerID.StorePurchaseID != iclsProductInfo.TransactionID)
											{
												mclsPurchaseNotSendWithoutServerID.StorePurchaseID = iclsProductInfo.TransactionID;
												mclsPurchaseNotSendWithoutServerID.ClientLastUpdateDate = DateTime.UtcNow;
												mclsPurchaseNotSendWithoutServerID.SendToServer = false;

												mclsChangePurchases = true;
											}
										}
										else
										{
											UserPurchaseCreate(iclsProductInfo.ID, null, iclsProductInfo.PurchaseDate, null, iclsProductInfo.TransactionID, mclsSourceType);

											mclsChangePurchases = true;
										}
									}
									#endregion
								}
								#endregion
							}
							else
							{
								#region Not Consumables
								if (iclsProductInfo.IsActive.HasValue && iclsProductInfo.IsActive.Value)
								{
									SUserPurchaseData mclsUserPurchaseData = null;
									// For non-consumables, a record with the exact transaction
									// wins at once. Otherwise the first record without a
									// transaction is used.
									foreach (SUserPurchaseData iclsUserPurchaseData in mclsApplicationData.CurrentUser.Purchases.Values)
									{
										if (iclsUserPurchaseData.StoreProductID == mclsStoreProduct.StoreProductID && iclsUserPurchaseData.SourceType == mclsSourceType)
										{
											if (iclsUserPurchaseData.StorePurchaseID == null)
											{
												if (mclsUserPurchaseData == null)
												{
													mclsUserPurchaseData = iclsUserPurchaseData;
												}
											}
											else if (iclsUserPurchaseData.StorePurchaseID == iclsProductInfo.TransactionID)
											{
												mclsUserPurchaseData = iclsUserPurchaseData;
												break;
											}
										}
									}
									if (mclsUserPurchaseData == null)
									{
										UserPurchaseCreate(iclsProductInfo.ID, null, iclsProductInfo.PurchaseDate, null, iclsProductInfo.TransactionID, mclsSourceType);

										mclsChangePurchases = true;
									}
									else
									{
										// Not Consumables при синхронизации во всех случаях неразличимы, поэтому заменяем покупку без StorePurchaseID на покупку с ID пришедшим от сервера
										// Теоретически они могут разойтись, если в покупке пришли только некоторые данные, тогда необходимо сделать синхронизацию передав идентификаторы
										if (iclsProductInfo.PurchaseDate != null)
										{
											if (mclsUserPurchaseData.PurchaseDate != iclsProductInfo.PurchaseDate)
											{
												mclsUserPurchaseData.PurchaseDate = iclsProductInfo.PurchaseDate;
												mclsUserPurchaseData.ClientLastUpdateDate = DateTime.UtcNow;
												mclsUserPurchaseData.SendToServer = false;

												mclsChangePurchases = true;
											}
										}

										if (mclsUserPurchaseData.StorePurchaseID == null && iclsProductInfo.TransactionID != null)
										{
											mclsUserPurchaseData.StorePurchaseID = iclsProductInfo.TransactionID;
											mclsUserPurchaseData.ClientLastUpdateDate = DateTime.UtcNow;
											mclsUserPurchaseData.SendToServer = false;

											mclsChangePurchases = true;
										}

										// An active store license reactivates a local record that
										// had been switched off.
										if (!mclsUserPurchaseData.IsActive)
										{
											mclsUserPurchaseData.IsActive = true;
											mclsUserPurchaseData.ClientLastUpdateDate = DateTime.UtcNow;
											mclsUserPurchaseData.SendToServer = false;

											mclsChangePurchases = true;
										}
									}
								}
								#endregion
							}
						}
					}
					// The free-access license ensures that one POLYGLOT16 record with source
					// FIRST_16LESSON_CHECK exists, adding it if absent. Nothing here removes that
					// record if free access is later lost.
					if (Polyglot16FreeAccessCheck(iLicenseInfo))
					{
						#region Проверка для пользователей версии Polyglot 16 по старым карточкам, на бесплатный доступ к первому уроку
						SUserPurchaseData mclsUserPurchaseData = null;
						foreach (SUserPurchaseData iclsUserPurchaseData in mclsApplicationData.CurrentUser.Purchases.Values)
						{
							if (iclsUserPurchaseData.FunctionalityType == PurchaseFunctionalityTypesEnum.POLYGLOT16 &&
								iclsUserPurchaseData.SourceType == PurchaseSourceTypesEnum.FIRST_16LESSON_CHECK)
							{
								mclsUserPurchaseData = iclsUserPurchaseData;
								break;
							}
						}
						if (mclsUserPurchaseData == null)
						{
							mclsUserPurchaseData = new SUserPurchaseData();
							mclsUserPurchaseData.ID = Guid.NewGuid();
							mclsUserPurchaseData.ClientLastUpdateDate = DateTime.UtcNow;
							mclsUserPurchaseData.SendToServer = false;
							mclsUserPurchaseData.DeviceID = mclsApplicationData.DeviceID;
							mclsUserPurchaseData.FunctionalityType = PurchaseFunctionalityTypesEnum.POLYGLOT16;
							mclsUserPurchaseData.GameTime = null;
							mclsUserPurchaseData.IsConsumed = false;
							mclsUserPurchaseData.IsActive = true;
							mclsUserPurchaseData.PromoCodeID = null;
							mclsUserPurchaseData.PurchaseDate = null;
							mclsUserPurchaseData.EndDate = null;
							mclsUserPurchaseData.ServerLastUpdateDate = null;
							mclsUserPurchaseData.SourceType = PurchaseSourceTypesEnum.FIRST_16LESSON_CHECK;
							mclsUserPurchaseData.StoreProductID = null;
							mclsUserPurchaseData.StorePurchaseID = null;
							mclsUserPurchaseData.Sum = null;
							mclsApplicationData.CurrentUser.Purchases.Add(new SGuid(mclsUserPurchaseData.ID), mclsUserPurchaseData);

							mclsChangePurchases = true;
						}
						#endregion
					}
				}
				#endregion
			});

			oProductsForConsumption = mclsProductsForConsumption;
			oChangePurchases = mclsChangePurchases;
		}
		#endregion

		#region IChildObjectsDisposeMethod
		void							IChildObjectsDisposeMethod.ChildObjectsDispose()
		{
			// The dispose flag is set first so that running syncs stop applying results. Then it
			// waits up to ServerRequestTimeout for the event and unsubscribes from the store. Each
			// step reports its exception to the composite list instead of throwing, so a failed
			// wait still lets the unsubscribe run.
			this.Call(() =>
			{
				try
				{
					mblnDisposeBeginning = true;
					mclsDisposeEvent.WaitOne(CPolyglotConst.ServerRequestTimeout);
				}
				catch (Exception exc)
				{
					CExceptionService.CompositeExceptionElementAdd(null, exc);
				}
				try
				{
					if (CApplicationService.Current != null && CApplicationService.Current.Store != null)
					{
						CApplicationService.Current.Store.OnLicenseAquired -= Store_OnLicenseAquired;
					}
				}
				catch (Exception exc)
				{
					CExceptionService.CompositeExceptionElementAdd(null, exc);
				}
			});
		}
		#endregion
	}
}
