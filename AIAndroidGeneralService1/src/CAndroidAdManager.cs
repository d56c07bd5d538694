/*
 * Implements the portable IAdManager contract on Android with the Google Mobile Ads SDK. It keeps
 * one interstitial or rewarded-video entry per ad unit ID. Init builds the manager, whose
 * constructor calls MobileAds.Initialize, and registers it with CAdManager. Callers then add a
 * unit, load it, ask whether it is loaded and show it. Each SDK callback arrives on a per-unit
 * CAndroidAdListener, is mapped back to its unit through the two-key dictionary, is logged through
 * CAdManagerStateLogic and is re-raised on the main thread as the matching IAdManager event.
 * Lookups and changes to the dictionary take a lock on it.
 */
using System;
using GalroRio;
using AIPortableService2;
using AIThreadingManager1;
using AIPortableApplicationService1;
using Android.Content;
using Android.Gms.Ads;
using Android.Gms.Ads.Reward;

namespace AIAndroidGeneralService1
	{
	/// <summary>
	/// Implements IExceptionHandle so CExceptionService can raise and manage OnErrorOccurred on
	/// this object, and IChildObjectsDisposeMethod so the shared disposal process can release the
	/// ad entries through ChildObjectsDispose.
	/// </summary>
	public class CAndroidAdManager :IAdManager, IExceptionHandle, IChildObjectsDisposeMethod
		{
		/// <summary>
		/// Backing flag for IsInitialized. Within this class it changes only through the public
		/// setter.
		/// </summary>
		private bool mblnIsInitialized;
		/// <summary>
		/// Gates Dispose: the shared disposal process runs only while this is true.
		/// </summary>
		public bool IsInitialized
			{
			get
				{
				return mblnIsInitialized;
				}
			set
				{
				mblnIsInitialized = value;
				}
			}

		#region Exception


		/// <summary>
		/// Error channel that CExceptionService reaches through the explicit IExceptionHandle
		/// members below rather than through this class directly.
		/// </summary>
		public event OnErrorOccurredDelegate OnErrorOccurred;

		/// <summary>
		/// Raises OnErrorOccurred with this manager as sender, on behalf of CExceptionService.
		/// </summary>
		void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
			{
			OnErrorOccurred(this, iException);
			}

		/// <summary>
		/// Hands the current delegate chain to CExceptionService, for example so it can tell
		/// whether anyone is subscribed.
		/// </summary>
		OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet()
			{
			return OnErrorOccurred;
			}

		void IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
			{
			OnErrorOccurred += iOnErrorOccurredHandler;
			}

		void IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
			{
			OnErrorOccurred -= iOnErrorOccurredHandler;
			}

		/// <summary>
		/// Does nothing unless IsInitialized is true. Otherwise it defers to
		/// CExceptionService.DisposeProcess, which is handed this object and can call
		/// ChildObjectsDispose through IChildObjectsDisposeMethod.
		/// </summary>
		public void Dispose()
			{
			if (mblnIsInitialized)
				{
				CExceptionService.DisposeProcess(this, null);
				}
			}

		/// <summary>
		/// The finalizer only hands this object to CExceptionService.DestructorProcess. The SDK
		/// objects are released here only through ChildObjectsDispose or Destroy.
		/// </summary>
		~CAndroidAdManager()
			{
			CExceptionService.DestructorProcess(this);

			}
		#endregion


		/// <summary>
		/// Settings passed to the constructor. This class reads only their ApplicationID, and only
		/// during construction.
		/// </summary>
		private SAndroidAdManagerSettings mclsSettings;
		/// <summary>
		/// Registry of ad units, reachable both by ad unit ID, as the IAdManager methods use it,
		/// and by listener, as the SDK callback handlers use it to find the unit that fired. The
		/// same object also serves as the lock for every lookup and change.
		/// </summary>
		private AIPortableService2.CDoubleKeyDictionary<string, CAndroidAdListener, SAndroidAdInfo> mdicAds;
		/// <summary>
		/// True only after MobileAds.Initialize returned without throwing. It stays false when
		/// iSettings is null or initialization failed, and IsAdManagerInitialized reports it.
		/// </summary>
		private bool mblnAdInitialized;

		/// <summary>
		/// The dictionary is created before the settings check, so later methods can lock and query
		/// it even when iSettings is null and no SDK initialization took place.
		/// </summary>
		public CAndroidAdManager(SAndroidAdManagerSettings iSettings)
			{
			// The same frame recurs in most methods. BeforeBodyProcess registers the call, the
			// body runs inside try, any exception is captured instead of propagating, and
			// AfterBodyProcess receives it together with the parameter table for reporting.
			const MethodErrorHandleTypesEnum ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.ConstructorCalling;
			IExceptionHandle clsExceptionHandleSender = this;
			object[,] objParameters =
				{
				{"iSettings", iSettings}
				};

			Exception excInternalException = null;
			CException excCompositeException = null;
			try
				{
				CExceptionService.BeforeBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, typeof(CAndroidAdManager), "CAndroidAdManager(AIAndroidGeneralService1.SAndroidAdManagerSettings)", ref excCompositeException);
				mdicAds = new CDoubleKeyDictionary<string, CAndroidAdListener, SAndroidAdInfo>();
				mclsSettings = iSettings;

				if (mclsSettings != null)
					{
					try
						{
						// An SDK initialization failure is wrapped, reported to the application
						// service and swallowed here. Construction still completes, but
						// mblnAdInitialized stays false, which callers can detect through
						// IsAdManagerInitialized.
						MobileAds.Initialize(CAndroidApplication.MainActivity.BaseContext, mclsSettings.ApplicationID);
						mblnAdInitialized = true;
						}
					catch(Exception excException)
						{
						CException excApplicationException = CExceptionService.SystemExceptionCreate("Произошла ошибка при работе с провайдером рекламы (MobileAds.Initialize(CAndroidApplication.MainActivity.BaseContext))");
						excApplicationException.ChildExceptionAdd(excException);
						CApplicationService.Current.ExceptionDataSend(excApplicationException);
						}
					}
				}
			catch (Exception excException)
				{
				excInternalException = excException;
				}
			CExceptionService.AfterBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, excInternalException, excCompositeException, objParameters, null);
			}

		/// <summary>
		/// Static entry point: it constructs a manager from iSettings and registers it with
		/// CAdManager as the IAdManager. No instance exists yet, so the error sender passed to the
		/// frame is null.
		/// </summary>
		public static void Init(SAndroidAdManagerSettings iSettings)
			{
			const MethodErrorHandleTypesEnum ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.ObjectMethodCalling;
			IExceptionHandle clsExceptionHandleSender = null;
			object[,] objParameters =
				{
				{"iSettings", iSettings}
				};

			Exception excInternalException = null;
			CException excCompositeException = null;
			try
				{
				CExceptionService.BeforeBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, typeof(CAndroidAdManager), "Init(AIAndroidGeneralService1.SAndroidAdManagerSettings)", ref excCompositeException);
				CAdManager.Init((AIPortableService2.IAdManager)(new CAndroidAdManager(iSettings)));
				}
			catch (Exception excException)
				{
				excInternalException = excException;
				}
			CExceptionService.AfterBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, excInternalException, excCompositeException, objParameters, null);
			}

		#region Implementation

		#region Event handlers

		#region Fields

		/// <summary>
		/// Backing delegates for the explicit IAdManager events. The add and remove accessors below
		/// combine handlers into these fields, and each Invoke method reads one of them.
		/// </summary>
		private OnPlatformFullScreenAdOpenedDelegate mdlgOnFullScreenAdOpenedDelegate;
		private OnPlatformFullScreenAdClosedDelegate mdlgOnFullScreenAdClosedDelegate;
		private OnPlatformFullScreenAdLeftApplicationDelegate mdlgOnFullScreenAdLeftApplicationDelegate;
		private OnPlatformFullScreenAdLoadedDelegate mdlgOnFullScreenAdLoadedDelegate;
		private OnPlatformFullScreenAdFailedToLoadDelegate mdlgOnFullScreenAdFailedToLoadDelegate;
		private OnPlatformAdVideoStartedDelegate mdlgOnAdVideoStartedDelegate;
		private OnPlatformAdVideoRewardedDelegate mdlgOnAdVideoRewardedDelegate;

		#endregion Fields

		#region Events

		/// <summary>
		/// These events are implemented explicitly, so subscribers reach them only through an
		/// IAdManager reference. Each accessor just adds to or removes from its backing field.
		/// </summary>
		event OnPlatformFullScreenAdClosedDelegate IAdManager.OnFullScreenAdClosed
			{
			add
				{
				mdlgOnFullScreenAdClosedDelegate += value;
				}
			remove
				{
				mdlgOnFullScreenAdClosedDelegate -= value;
				}
			}

		event OnPlatformFullScreenAdOpenedDelegate IAdManager.OnFullScreenAdOpened
			{
			add
				{
				mdlgOnFullScreenAdOpenedDelegate += value;
				}
			remove
				{
				mdlgOnFullScreenAdOpenedDelegate -= value;
				}
			}

		event OnPlatformFullScreenAdLeftApplicationDelegate IAdManager.OnFullScreenAdLeftApplication
			{
			add
				{
				mdlgOnFullScreenAdLeftApplicationDelegate += value;
				}
			remove
				{
				mdlgOnFullScreenAdLeftApplicationDelegate -= value;
				}
			}

		event OnPlatformAdVideoStartedDelegate IAdManager.OnAdVideoStarted
			{
			add
				{
				mdlgOnAdVideoStartedDelegate += value;
				}
			remove
				{
				mdlgOnAdVideoStartedDelegate -= value;
				}
			}

		event OnPlatformAdVideoRewardedDelegate IAdManager.OnAdVideoRewarded
			{
			add
				{
				mdlgOnAdVideoRewardedDelegate += value;
				}
			remove
				{
				mdlgOnAdVideoRewardedDelegate -= value;
				}
			}

		event AIPortableService2.OnPlatformFullScreenAdLoadedDelegate AIPortableService2.IAdManager.OnFullScreenAdLoaded
			{
			add
				{
				mdlgOnFullScreenAdLoadedDelegate += value;
				}
			remove
				{
				mdlgOnFullScreenAdLoadedDelegate -= value;
				}
			}

		event OnPlatformFullScreenAdFailedToLoadDelegate AIPortableService2.IAdManager.OnFullScreenAdFailedToLoad
			{
			add
				{
				mdlgOnFullScreenAdFailedToLoadDelegate += value;
				}
			remove
				{
				mdlgOnFullScreenAdFailedToLoadDelegate -= value;
				}
			}

		#endregion Events

		#region Invokers

		/// <summary>
		/// Raises OnFullScreenAdLoaded with this manager as sender. Subscribers run through
		/// CodeInCompositeErrorExecute, and with no subscribers the call does nothing. The listener
		/// handlers queue this method onto the main thread.
		/// </summary>
		private void OnFullScreenAdLoadedInvoke(string iAdUnitID)
			{
			const MethodErrorHandleTypesEnum ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.FunctionCalling;
			IExceptionHandle clsExceptionHandleSender = this;
			object[,] objParameters =
				{
				{"iAdUnitID", iAdUnitID}
				};

			Exception excInternalException = null;
			CException excCompositeException = null;
			try
				{
				CExceptionService.BeforeBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, typeof(CAndroidAdManager), "OnFullScreenAdLoadedInvoke(System.String)", ref excCompositeException);
				// The field is null while no handler is subscribed, so this check keeps the raise
				// from failing in that case. The same check guards every invoker below.
				if (mdlgOnFullScreenAdLoadedDelegate != null)
					{
					CExceptionService.CodeInCompositeErrorExecute(() => mdlgOnFullScreenAdLoadedDelegate(this, iAdUnitID));
					}
				}
			catch (Exception excException)
				{
				excInternalException = excException;
				}
			CExceptionService.AfterBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, excInternalException, excCompositeException, objParameters, null);
			}

		/// <summary>
		/// Raises OnFullScreenAdFailedToLoad and passes the SDK error code through unchanged, so
		/// subscribers receive the provider's own numeric code rather than a translated one.
		/// </summary>
		private void OnFullScreenAdFailedToLoadInvoke(string iAdUnitID, int iErrorCode)
			{
			const MethodErrorHandleTypesEnum ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.FunctionCalling;
			IExceptionHandle clsExceptionHandleSender = this;
			object[,] objParameters =
				{
				{"iAdUnitID", iAdUnitID}, 
				{"iErrorCode", iErrorCode}
				};

			Exception excInternalException = null;
			CException excCompositeException = null;
			try
				{
				CExceptionService.BeforeBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, typeof(CAndroidAdManager), "OnFullScreenAdFailedToLoadInvoke(System.String, System.Int32)", ref excCompositeException);
				if (mdlgOnFullScreenAdFailedToLoadDelegate != null)
					{
					CExceptionService.CodeInCompositeErrorExecute(() => mdlgOnFullScreenAdFailedToLoadDelegate(this, iAdUnitID, iErrorCode));
					}
				}
			catch (Exception excException)
				{
				excInternalException = excException;
				}
			CExceptionService.AfterBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, excInternalException, excCompositeException, objParameters, null);
			}

		/// <summary>
		/// Raises OnFullScreenAdOpened for the unit whose ad has just opened, in the same way as
		/// the other invokers.
		/// </summary>
		private void OnFullScreenAdOpenedInvoke(string iAdUnitID)
			{
			const MethodErrorHandleTypesEnum ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.FunctionCalling;
			IExceptionHandle clsExceptionHandleSender = this;
			object[,] objParameters =
				{
				{"iAdUnitID", iAdUnitID}
				};

			Exception excInternalException = null;
			CException excCompositeException = null;
			try
				{
				CExceptionService.BeforeBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, typeof(CAndroidAdManager), "OnFullScreenAdOpenedInvoke(System.String)", ref excCompositeException);
				if (mdlgOnFullScreenAdOpenedDelegate != null)
					{
					CExceptionService.CodeInCompositeErrorExecute(() => mdlgOnFullScreenAdOpenedDelegate(this, iAdUnitID));
					}
				}
			catch (Exception excException)
				{
				excInternalException = excException;
				}
			CExceptionService.AfterBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, excInternalException, excCompositeException, objParameters, null);
			}

		/// <summary>
		/// Raises OnFullScreenAdClosed for the unit whose ad has just been closed.
		/// </summary>
		private void OnFullScreenAdClosedInvoke(string iAdUnitID)
			{
			const MethodErrorHandleTypesEnum ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.FunctionCalling;
			IExceptionHandle clsExceptionHandleSender = this;
			object[,] objParameters =
				{
				{"iAdUnitID", iAdUnitID}
				};

			Exception excInternalException = null;
			CException excCompositeException = null;
			try
				{
				CExceptionService.BeforeBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, typeof(CAndroidAdManager), "OnFullScreenAdClosedInvoke(System.String)", ref excCompositeException);
				if (mdlgOnFullScreenAdClosedDelegate != null)
					{
					CExceptionService.CodeInCompositeErrorExecute(() => mdlgOnFullScreenAdClosedDelegate(this, iAdUnitID));
					}
				}
			catch (Exception excException)
				{
				excInternalException = excException;
				}
			CExceptionService.AfterBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, excInternalException, excCompositeException, objParameters, null);
			}

		/// <summary>
		/// Raises OnFullScreenAdLeftApplication for the unit whose ad took the user out of the
		/// application.
		/// </summary>
		private void OnFullScreenAdLeftApplicationInvoke(string iAdUnitID)
			{
			const MethodErrorHandleTypesEnum ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.FunctionCalling;
			IExceptionHandle clsExceptionHandleSender = this;
			object[,] objParameters =
				{
				{"iAdUnitID", iAdUnitID}
				};

			Exception excInternalException = null;
			CException excCompositeException = null;
			try
				{
				CExceptionService.BeforeBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, typeof(CAndroidAdManager), "OnFullScreenAdLeftApplicationInvoke(System.String)", ref excCompositeException);
				if (mdlgOnFullScreenAdLeftApplicationDelegate != null)
					{
					CExceptionService.CodeInCompositeErrorExecute(() => mdlgOnFullScreenAdLeftApplicationDelegate(this, iAdUnitID));
					}
				}
			catch (Exception excException)
				{
				excInternalException = excException;
				}
			CExceptionService.AfterBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, excInternalException, excCompositeException, objParameters, null);
			}

		/// <summary>
		/// Raises OnAdVideoStarted for a unit whose ad video began playing.
		/// </summary>
		private void OnAdVideoStartedInvoke(string iAdUnitID)
			{
			const MethodErrorHandleTypesEnum ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.FunctionCalling;
			IExceptionHandle clsExceptionHandleSender = this;
			object[,] objParameters =
				{
				{"iAdUnitID", iAdUnitID}
				};

			Exception excInternalException = null;
			CException excCompositeException = null;
			try
				{
				CExceptionService.BeforeBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, typeof(CAndroidAdManager), "OnAdVideoStartedInvoke(System.String)", ref excCompositeException);
				if (mdlgOnAdVideoStartedDelegate != null)
					{
					CExceptionService.CodeInCompositeErrorExecute(() => mdlgOnAdVideoStartedDelegate(this, iAdUnitID));
					}
				}
			catch (Exception excException)
				{
				excInternalException = excException;
				}
			CExceptionService.AfterBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, excInternalException, excCompositeException, objParameters, null);
			}

		/// <summary>
		/// Raises OnAdVideoRewarded with the reward amount and type exactly as the SDK listener
		/// reported them. No reward is applied here.
		/// </summary>
		private void OnAdVideoRewardedInvoke(string iAdUnitID, int iAmount, string iType)
			{
			const MethodErrorHandleTypesEnum ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.FunctionCalling;
			IExceptionHandle clsExceptionHandleSender = this;
			object[,] objParameters =
				{
				{"iAdUnitID", iAdUnitID}, 
				{"iAmount", iAmount}, 
				{"iType", iType}
				};

			Exception excInternalException = null;
			CException excCompositeException = null;
			try
				{
				CExceptionService.BeforeBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, typeof(CAndroidAdManager), "OnAdVideoRewardedInvoke(System.String, System.Int32, System.String)", ref excCompositeException);
				if (mdlgOnAdVideoRewardedDelegate != null)
					{
					CExceptionService.CodeInCompositeErrorExecute(() => mdlgOnAdVideoRewardedDelegate(this, iAdUnitID, iAmount, iType));
					}
				}
			catch (Exception excException)
				{
				excInternalException = excException;
				}
			CExceptionService.AfterBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, excInternalException, excCompositeException, objParameters, null);
			}
		#endregion Invokers

		#endregion Event handlers

		#region Selfmade

		/// <summary>
		/// Registers a unit. It builds a listener, wires all eight listener events to this manager,
		/// creates the SDK ad object and a request builder, and stores the entry under both the
		/// unit ID and the listener. Nothing is loaded yet; FullScreenAdLoad must follow before
		/// FullScreenAdShow has anything to show.
		/// </summary>
		void IAdManager.FullScreenAdAdd(string iAdUnitID, bool iIsRewardedVideo)
			{
			const MethodErrorHandleTypesEnum ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.ObjectMethodCalling;
			IExceptionHandle clsExceptionHandleSender = this;
			object[,] objParameters =
				{
				{"iAdUnitID", iAdUnitID}, 
				{"iIsRewardedVideo", iIsRewardedVideo}
				};

			// Declared outside try so the finally block can see and dispose an entry that was only
			// partly built when an error occurred.
			SAndroidAdInfo clsAdInfo = null;
			CException excInternalException = null;
			CException excCompositeException = null;
			try
				{
				CExceptionService.BeforeBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, typeof(CAndroidAdManager), "IAdManager.FullScreenAdAdd(System.String, System.Boolean)", ref excCompositeException);
				// Logs the registration attempt before any checks, so rejected duplicates also
				// appear in the state log.
				CAdManagerStateLogic.StateAdd(iAdUnitID, "CAndroidAdManager.FullScreenAdAdd", "iIsRewardedVideo = " + iIsRewardedVideo.ToString());
				lock (mdicAds)
					{
					// A duplicate unit ID is rejected before anything is built. clsAdInfo is still
					// null at that point, so the finally block disposes nothing and the already
					// registered entry stays intact.
					if (mdicAds.ContainsKey(iAdUnitID))
						CExceptionService.SystemExceptionThrow("Рекламная кампания уже добавлена", "Идентификатор рекламной кампании", iAdUnitID);

					clsAdInfo = new SAndroidAdInfo();
					clsAdInfo.AdUnitID = iAdUnitID;
					clsAdInfo.IsRewardVideoBanner = iIsRewardedVideo;

					clsAdInfo.AdListener = new CAndroidAdListener();
					// The listener's own errors go to Handler_OnErrorOccurred, which forwards them
					// to the application service.
					clsAdInfo.AdListener.OnErrorOccurred += Handler_OnErrorOccurred;
					clsAdInfo.AdListener.OnAdOpenedEvent += Listener_OnAdOpenedEvent;
					clsAdInfo.AdListener.OnAdClosedEvent += Listener_OnAdClosedEvent;
					clsAdInfo.AdListener.OnAdLeftApplicationEvent += Listener_OnAdLeftApplicationEvent;
						
					clsAdInfo.AdListener.OnAdVideoStartedEvent += Listener_OnAdVideoStartedEvent;
					clsAdInfo.AdListener.OnAdVideoRewardedEvent += Listener_OnAdVideoRewardedEvent;

					clsAdInfo.AdListener.OnAdLoadedEvent += Listener_OnAdLoadedEvent;
					clsAdInfo.AdListener.OnAdFailedToLoadEvent += Listener_OnAdFailedToLoadEvent;

					// Rewarded units take the rewarded video instance from MobileAds and attach
					// this listener to it. Interstitial units get their own InterstitialAd, bound
					// to the unit ID here.
					if(iIsRewardedVideo)
						{
						clsAdInfo.AdRewardedVideoObject = MobileAds.GetRewardedVideoAdInstance(CAndroidApplication.MainActivity.BaseContext);
						clsAdInfo.AdRewardedVideoObject.RewardedVideoAdListener = clsAdInfo.AdListener;
						}
					else
						{
						clsAdInfo.AdInterstitialObject = new InterstitialAd(CAndroidApplication.MainActivity.BaseContext);
						clsAdInfo.AdInterstitialObject.AdUnitId = iAdUnitID;
						// The same listener is attached both as the ad listener and as the
						// rewarded listener, so every callback for this interstitial reaches the
						// handlers wired above.
						clsAdInfo.AdInterstitialObject.AdListener = clsAdInfo.AdListener;
						clsAdInfo.AdInterstitialObject.SetRewardedVideoAdListener(clsAdInfo.AdListener);
						}
					// The builder is kept on the entry and built anew on each load, so every load
					// sends a fresh AdRequest carrying the four test device IDs added below.
					clsAdInfo.AdRequestBuilder = new AdRequest.Builder();
					clsAdInfo.AdRequestBuilder.AddTestDevice("TEST_DEVICE_ID_1");
					clsAdInfo.AdRequestBuilder.AddTestDevice("TEST_DEVICE_ID_2");
					clsAdInfo.AdRequestBuilder.AddTestDevice("TEST_DEVICE_ID_3");
					clsAdInfo.AdRequestBuilder.AddTestDevice("TEST_DEVICE_ID_4");

					// The entry is added last, after all SDK objects exist. A failure earlier in
					// this block therefore leaves nothing registered under either key.
					mdicAds.Add(clsAdInfo.AdUnitID, clsAdInfo.AdListener, clsAdInfo);
					}
				}
			catch (Exception excException)
				{
				// Unlike most methods, this one wraps the error with MethodExceptionCreate and
				// hands it to AfterFinalizerProcess in the finally block. The return statement
				// does not skip the finally block.
				excInternalException = CExceptionService.MethodExceptionCreate(clsExceptionHandleSender, excException);
				return;
				}
			finally
				{
				CException excFinalizationException = null;
				Exception excFinalizationHandleException = null;
				try
					{
					// When the body failed after an entry had been partly built, its SDK objects
					// are disposed. A disposal error is added to the finalization composite
					// instead of replacing the original error.
					excFinalizationException = CExceptionService.CompositeExceptionOpen();
					if (excInternalException != null)
						{
						try
							{
							if (clsAdInfo != null)
								AdObjectDispose(clsAdInfo);
							}
						catch (Exception excException)
							{
							CExceptionService.CompositeExceptionElementAdd(excFinalizationException, excException);
							}
						}
					}
				catch (Exception excException)
					{
					excFinalizationHandleException = excException;
					}
				CExceptionService.AfterFinalizerProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, excInternalException, excFinalizationException, excFinalizationHandleException, objParameters);
				}
			}

		/// <summary>
		/// Starts an SDK load for a registered unit. The outcome arrives later through
		/// Listener_OnAdLoadedEvent or Listener_OnAdFailedToLoadEvent, not through this method's
		/// return.
		/// </summary>
		void IAdManager.FullScreenAdLoad(string iAdUnitID)
			{
			const MethodErrorHandleTypesEnum ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.ObjectMethodCalling;
			IExceptionHandle clsExceptionHandleSender = this;
			object[,] objParameters =
				{
				{"iAdUnitID", iAdUnitID}
				};

			Exception excInternalException = null;
			CException excCompositeException = null;
			try
				{
				CExceptionService.BeforeBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, typeof(CAndroidAdManager), "IAdManager.FullScreenAdLoad(System.String)", ref excCompositeException);
				CAdManagerStateLogic.StateAdd(iAdUnitID, "CAndroidAdManager.FullScreenAdLoad", null);
				SAndroidAdInfo clsAdInfo = null;
				// Only the lookup is locked; the SDK load call runs after the lock is released. An
				// unknown unit ID is reported through SystemExceptionThrow.
				lock (mdicAds)
					{
					if (!mdicAds.TryGetValue(iAdUnitID, out clsAdInfo))
						CExceptionService.SystemExceptionThrow("Рекламная кампания не добавлена", "Идентификатор рекламной кампании", iAdUnitID);
					}

				try
					{
					// Rewarded loads pass the unit ID on every call because the rewarded instance
					// is not tied to one unit. Interstitials were bound to their ID in
					// FullScreenAdAdd, so they need only the request.
					if (clsAdInfo.IsRewardVideoBanner)
						{
						// The rewarded video instance is shared, so its listener is pointed at the
						// unit being loaded right before the load.
						clsAdInfo.AdRewardedVideoObject.RewardedVideoAdListener = clsAdInfo.AdListener;
						clsAdInfo.AdRewardedVideoObject.LoadAd(clsAdInfo.AdUnitID, clsAdInfo.AdRequestBuilder.Build());
						}
					else
						{
						clsAdInfo.AdInterstitialObject.LoadAd(clsAdInfo.AdRequestBuilder.Build());
						}
					}
				catch (Exception excException)
					{
					// The SDK error is reported to the application service and then thrown again,
					// so the outer catch also captures it and AfterBodyProcess receives it.
					CException excApplicationException = CExceptionService.SystemExceptionCreate("Произошла ошибка при работе с провайдером рекламы (iAdInfo.AdObject.LoadAd(iAdInfo.AdRequestBuilder.Build())))");

					excApplicationException.ChildExceptionAdd(excException);
					CApplicationService.Current.ExceptionDataSend(excApplicationException);
					throw excException;
					}
				}
			catch (Exception excException)
				{
				excInternalException = excException;
				}
			CExceptionService.AfterBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, excInternalException, excCompositeException, objParameters, null);
			}

		/// <summary>
		/// Maps the failing unit's listener back to its entry through the listener key, logs the
		/// SDK error code, and queues OnFullScreenAdFailedToLoadInvoke with the unit ID and the
		/// same code.
		/// </summary>
		private void Listener_OnAdFailedToLoadEvent(CAndroidAdListener iSender, int iErrorCode)
			{
			const MethodErrorHandleTypesEnum ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.EventHandling;
			IExceptionHandle clsExceptionHandleSender = this;
			object[,] objParameters =
				{
				{"iSender", iSender}, 
				{"iErrorCode", iErrorCode}
				};

			Exception excInternalException = null;
			CException excCompositeException = null;
			try
				{
				CExceptionService.BeforeBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, typeof(CAndroidAdManager), "Listener_OnAdFailedToLoadEvent(AIAndroidGeneralService1.CAndroidAdListener, System.Int32)", ref excCompositeException);
				SAndroidAdInfo clsAdInfo = null;
				lock (mdicAds)
					{
					clsAdInfo = mdicAds[iSender];
					}
				CAdManagerStateLogic.StateAdd(clsAdInfo.AdUnitID, "CAndroidAdManager.Listener_OnAdFailedToLoadEvent", "iErrorCode = " + iErrorCode.ToString());
				// The event is not raised on the callback's own thread. It is handed to
				// AsyncMainThreadCodeExecute for the main thread, and this handler returns without
				// waiting for subscribers.
				CThreadingManager.AsyncMainThreadCodeExecute(this, true, () => OnFullScreenAdFailedToLoadInvoke(clsAdInfo.AdUnitID, iErrorCode));

				}
			catch (Exception excException)
				{
				excInternalException = excException;
				}
			CExceptionService.AfterBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, excInternalException, excCompositeException, objParameters, null);
			}

		/// <summary>
		/// Handles a successful load: it finds the entry by listener, logs it, and queues
		/// OnFullScreenAdLoadedInvoke, after which IsFullScreenAdLoaded for that unit reads the SDK
		/// object's flag.
		/// </summary>
		private void Listener_OnAdLoadedEvent(CAndroidAdListener iSender)
			{
			const MethodErrorHandleTypesEnum ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.EventHandling;
			IExceptionHandle clsExceptionHandleSender = this;
			object[,] objParameters =
				{
				{"iSender", iSender}
				};

			Exception excInternalException = null;
			CException excCompositeException = null;
			try
				{
				CExceptionService.BeforeBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, typeof(CAndroidAdManager), "Listener_OnAdLoadedEvent(AIAndroidGeneralService1.CAndroidAdListener)", ref excCompositeException);
				SAndroidAdInfo clsAdInfo;
				lock (mdicAds)
					{
					clsAdInfo = mdicAds[iSender];
					}
				CAdManagerStateLogic.StateAdd(clsAdInfo.AdUnitID, "CAndroidAdManager.Listener_OnAdLoadedEvent", null);
				CThreadingManager.AsyncMainThreadCodeExecute(this, true, () => OnFullScreenAdLoadedInvoke(clsAdInfo.AdUnitID));

				}
			catch (Exception excException)
				{
				excInternalException = excException;
				}
			CExceptionService.AfterBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, excInternalException, excCompositeException, objParameters, null);
			}

		/// <summary>
		/// Handles the SDK's opened callback by finding the unit by its listener and queueing
		/// OnFullScreenAdOpenedInvoke on the main thread.
		/// </summary>
		private void Listener_OnAdOpenedEvent(CAndroidAdListener iSender)
			{
			const MethodErrorHandleTypesEnum ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.EventHandling;
			IExceptionHandle clsExceptionHandleSender = this;
			object[,] objParameters =
				{
				{"iSender", iSender}
				};

			Exception excInternalException = null;
			CException excCompositeException = null;
			try
				{
				CExceptionService.BeforeBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, typeof(CAndroidAdManager), "Listener_OnAdOpenedEvent(AIAndroidGeneralService1.CAndroidAdListener)", ref excCompositeException);
				SAndroidAdInfo clsAdInfo;
				lock (mdicAds)
					{
					clsAdInfo = mdicAds[iSender];
					}
				CAdManagerStateLogic.StateAdd(clsAdInfo.AdUnitID, "CAndroidAdManager.Listener_OnAdOpenedEvent", null);
				CThreadingManager.AsyncMainThreadCodeExecute(this, true, () => OnFullScreenAdOpenedInvoke(clsAdInfo.AdUnitID));

				}
			catch (Exception excException)
				{
				excInternalException = excException;
				}
			CExceptionService.AfterBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, excInternalException, excCompositeException, objParameters, null);
			}

		/// <summary>
		/// Handles the SDK's closed callback by finding the unit by its listener and queueing
		/// OnFullScreenAdClosedInvoke on the main thread.
		/// </summary>
		private void Listener_OnAdClosedEvent(CAndroidAdListener iSender)
			{
			const MethodErrorHandleTypesEnum ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.EventHandling;
			IExceptionHandle clsExceptionHandleSender = this;
			object[,] objParameters =
				{
				{"iSender", iSender}
				};

			Exception excInternalException = null;
			CException excCompositeException = null;
			try
				{
				CExceptionService.BeforeBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, typeof(CAndroidAdManager), "Listener_OnAdClosedEvent(AIAndroidGeneralService1.CAndroidAdListener)", ref excCompositeException);
				SAndroidAdInfo clsAdInfo;
				lock (mdicAds)
					{
					clsAdInfo = mdicAds[iSender];
					}
				CAdManagerStateLogic.StateAdd(clsAdInfo.AdUnitID, "CAndroidAdManager.Listener_OnAdClosedEvent", null);
				CThreadingManager.AsyncMainThreadCodeExecute(this, true, () => OnFullScreenAdClosedInvoke(clsAdInfo.AdUnitID));

				}
			catch (Exception excException)
				{
				excInternalException = excException;
				}
			CExceptionService.AfterBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, excInternalException, excCompositeException, objParameters, null);
			}

		/// <summary>
		/// Handles the SDK's left-application callback by finding the unit by its listener and
		/// queueing OnFullScreenAdLeftApplicationInvoke on the main thread.
		/// </summary>
		private void Listener_OnAdLeftApplicationEvent(CAndroidAdListener iSender)
			{
			const MethodErrorHandleTypesEnum ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.EventHandling;
			IExceptionHandle clsExceptionHandleSender = this;
			object[,] objParameters =
				{
				{"iSender", iSender}
				};

			Exception excInternalException = null;
			CException excCompositeException = null;
			try
				{
				CExceptionService.BeforeBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, typeof(CAndroidAdManager), "Listener_OnAdLeftApplicationEvent(AIAndroidGeneralService1.CAndroidAdListener)", ref excCompositeException);
				SAndroidAdInfo clsAdInfo;
				lock (mdicAds)
					{
					clsAdInfo = mdicAds[iSender];
					}
				CAdManagerStateLogic.StateAdd(clsAdInfo.AdUnitID, "CAndroidAdManager.Listener_OnAdLeftApplicationEvent", null);

				CThreadingManager.AsyncMainThreadCodeExecute(this, true, () => OnFullScreenAdLeftApplicationInvoke(clsAdInfo.AdUnitID));
				}
			catch (Exception excException)
				{
				excInternalException = excException;
				}
			CExceptionService.AfterBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, excInternalException, excCompositeException, objParameters, null);
			}

		/// <summary>
		/// Handles a granted reward. The listener supplies the amount and type, which are logged
		/// and then forwarded unchanged to OnAdVideoRewardedInvoke on the main thread.
		/// </summary>
		private void Listener_OnAdVideoRewardedEvent(CAndroidAdListener iSender, int iAmount, string iType)
			{
			const MethodErrorHandleTypesEnum ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.EventHandling;
			IExceptionHandle clsExceptionHandleSender = this;
			object[,] objParameters =
				{
				{"iSender", iSender}, 
				{"iAmount", iAmount}, 
				{"iType", iType}
				};

			Exception excInternalException = null;
			CException excCompositeException = null;
			try
				{
				CExceptionService.BeforeBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, typeof(CAndroidAdManager), "Listener_OnAdVideoRewardedEvent(AIAndroidGeneralService1.CAndroidAdListener, System.Int32, System.String)", ref excCompositeException);
				SAndroidAdInfo clsAdInfo;
				lock (mdicAds)
					{
					clsAdInfo = mdicAds[iSender];
					}
				CAdManagerStateLogic.StateAdd(clsAdInfo.AdUnitID, "CAndroidAdManager.Listener_OnAdVideoRewardedEvent", "iAmount = " + iAmount.ToString() + "; iType = " + iType);

				CThreadingManager.AsyncMainThreadCodeExecute(this, true, () => OnAdVideoRewardedInvoke(clsAdInfo.AdUnitID, iAmount, iType));
				}
			catch (Exception excException)
				{
				excInternalException = excException;
				}
			CExceptionService.AfterBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, excInternalException, excCompositeException, objParameters, null);
			}

		/// <summary>
		/// Handles the start of an ad video by finding the unit by its listener and queueing
		/// OnAdVideoStartedInvoke on the main thread.
		/// </summary>
		private void Listener_OnAdVideoStartedEvent(CAndroidAdListener iSender)
			{
			const MethodErrorHandleTypesEnum ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.EventHandling;
			IExceptionHandle clsExceptionHandleSender = this;
			object[,] objParameters =
				{
				{"iSender", iSender}
				};

			Exception excInternalException = null;
			CException excCompositeException = null;
			try
				{
				CExceptionService.BeforeBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, typeof(CAndroidAdManager), "Listener_OnAdVideoStartedEvent(AIAndroidGeneralService1.CAndroidAdListener)", ref excCompositeException);
				SAndroidAdInfo clsAdInfo;
				lock (mdicAds)
					{
					clsAdInfo = mdicAds[iSender];
					}
				CAdManagerStateLogic.StateAdd(clsAdInfo.AdUnitID, "CAndroidAdManager.Listener_OnAdVideoStartedEvent", null);
				CThreadingManager.AsyncMainThreadCodeExecute(this, true, () => OnAdVideoStartedInvoke(clsAdInfo.AdUnitID));

				}
			catch (Exception excException)
				{
				excInternalException = excException;
				}
			CExceptionService.AfterBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, excInternalException, excCompositeException, objParameters, null);
			}

		/// <summary>
		/// Returns the SDK object's IsLoaded flag for the unit, read under the lock. An unknown
		/// unit ID is not an error: the result keeps its initial false. The same holds when the
		/// body throws, so after Destroy every earlier ID answers false.
		/// </summary>
		bool IAdManager.IsFullScreenAdLoaded(string iAdUnitID)
			{
			const MethodErrorHandleTypesEnum ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.ObjectMethodCalling;
			IExceptionHandle clsExceptionHandleSender = this;
			object[,] objParameters =
				{
				{"iAdUnitID", iAdUnitID}
				};

			bool IAdManager_IsFullScreenAdLoaded = false;
			Exception excInternalException = null;
			CException excCompositeException = null;
			try
				{
				CExceptionService.BeforeBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, typeof(CAndroidAdManager), "IAdManager.IsFullScreenAdLoaded(System.String)", ref excCompositeException);
				CAdManagerStateLogic.StateAdd(iAdUnitID, "CAndroidAdManager.IsFullScreenAdLoaded", null);
				lock (mdicAds)
					{
					SAndroidAdInfo clsAdInfo;
					if (mdicAds.TryGetValue(iAdUnitID, out clsAdInfo))
						{
						// The flag comes from whichever SDK object FullScreenAdAdd created for
						// this entry: the rewarded instance for rewarded units, the InterstitialAd
						// otherwise.
						if (clsAdInfo.IsRewardVideoBanner)
							{
							IAdManager_IsFullScreenAdLoaded = clsAdInfo.AdRewardedVideoObject.IsLoaded;
							}
						else
							{
							IAdManager_IsFullScreenAdLoaded = clsAdInfo.AdInterstitialObject.IsLoaded;
							}
						}
					}
				}
			catch (Exception excException)
				{
				excInternalException = excException;
				}
			CExceptionService.AfterBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, excInternalException, excCompositeException, objParameters, null);
			return IAdManager_IsFullScreenAdLoaded;
			}

		/// <summary>
		/// Reports whether MobileAds.Initialize succeeded in the constructor. It does not check
		/// whether any unit has been added or loaded.
		/// </summary>
		bool IAdManager.IsAdManagerInitialized()
			{
			const MethodErrorHandleTypesEnum ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.ObjectMethodCalling;
			IExceptionHandle clsExceptionHandleSender = this;
			object[,] objParameters = null;

			bool IAdManager_IsAdManagerInitialized = false;
			Exception excInternalException = null;
			CException excCompositeException = null;
			try
				{
				CExceptionService.BeforeBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, typeof(CAndroidAdManager), "IAdManager.IsAdManagerInitialized()", ref excCompositeException);
				IAdManager_IsAdManagerInitialized = mblnAdInitialized;
				}
			catch (Exception excException)
				{
				excInternalException = excException;
				}
			CExceptionService.AfterBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, excInternalException, excCompositeException, objParameters, null);
			return IAdManager_IsAdManagerInitialized;
			}

		/// <summary>
		/// Shows the unit's ad. The Show call runs inside the lock, and an unknown unit ID is
		/// reported through SystemExceptionThrow.
		/// </summary>
		void IAdManager.FullScreenAdShow(string iAdUnitID)
			{
			const MethodErrorHandleTypesEnum ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.ObjectMethodCalling;
			IExceptionHandle clsExceptionHandleSender = this;
			object[,] objParameters =
				{
				{"iAdUnitID", iAdUnitID}
				};

			Exception excInternalException = null;
			CException excCompositeException = null;
			try
				{
				CExceptionService.BeforeBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, typeof(CAndroidAdManager), "IAdManager.FullScreenAdShow(System.String)", ref excCompositeException);
				CAdManagerStateLogic.StateAdd(iAdUnitID, "CAndroidAdManager.FullScreenAdShow", null);
				lock (mdicAds)
					{
					SAndroidAdInfo clsAdInfo;
					if (!mdicAds.TryGetValue(iAdUnitID, out clsAdInfo))
						CExceptionService.SystemExceptionThrow("Рекламная кампания не найдена", "Идентификатор рекламной кампании", iAdUnitID);

					try
						{
						if (clsAdInfo.IsRewardVideoBanner)
							{
							clsAdInfo.AdRewardedVideoObject.Show();
							}
						else
							{
							clsAdInfo.AdInterstitialObject.Show();
							}
						}
					catch (Exception excException)
						{
						// Show errors are reported to the application service and then swallowed,
						// unlike in FullScreenAdLoad, so they never reach AfterBodyProcess and the
						// caller sees no failure.
						CException excApplicationException = CExceptionService.SystemExceptionCreate("Произошла ошибка при работе с провайдером рекламы (clsAdInfo.AdObject.Show())");

						excApplicationException.ChildExceptionAdd(excException);
						CApplicationService.Current.ExceptionDataSend(excApplicationException);
						}
					}
				}
			catch (Exception excException)
				{
				excInternalException = excException;
				}
			CExceptionService.AfterBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, excInternalException, excCompositeException, objParameters, null);
			}

		/// <summary>
		/// Checks registration only, by unit ID. It says nothing about whether the ad is loaded
		/// and, unlike the other IAdManager calls, writes no state log entry.
		/// </summary>
		bool IAdManager.FullScreenAdExist(string iAdUnitID)
			{
			const MethodErrorHandleTypesEnum ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.ObjectMethodCalling;
			IExceptionHandle clsExceptionHandleSender = this;
			object[,] objParameters =
				{
				{"iAdUnitID", iAdUnitID}
				};

			bool IAdManager_FullScreenAdExist = false;
			Exception excInternalException = null;
			CException excCompositeException = null;
			try
				{
				CExceptionService.BeforeBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, typeof(CAndroidAdManager), "IAdManager.FullScreenAdExist(System.String)", ref excCompositeException);
				lock (mdicAds)
					{
					IAdManager_FullScreenAdExist = mdicAds.ContainsKey(iAdUnitID);
					}
				}
			catch (Exception excException)
				{
				excInternalException = excException;
				}
			CExceptionService.AfterBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, excInternalException, excCompositeException, objParameters, null);
			return IAdManager_FullScreenAdExist;
			}
		/// <summary>
		/// Pauses only rewarded-video entries that have an SDK object, each with the main
		/// activity's context. Interstitial entries are skipped, and Resume below mirrors this
		/// selection.
		/// </summary>
		void IAdManager.Pause()
			{
			const MethodErrorHandleTypesEnum ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.EventHandling;
			IExceptionHandle clsExceptionHandleSender = this;
			object[,] objParameters = null;

			Exception excInternalException = null;
			CException excCompositeException = null;
			try
				{
				CExceptionService.BeforeBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, typeof(CAndroidAdManager), "IAdManager.Pause()", ref excCompositeException);
				CAdManagerStateLogic.StateAdd(null, "CAndroidAdManager.Pause", null);
				lock (mdicAds)
					{
					foreach(SAndroidAdInfo clsAdInfo in mdicAds.Values)
						{
						if (clsAdInfo.IsRewardVideoBanner && clsAdInfo.AdRewardedVideoObject != null)
							{
							clsAdInfo.AdRewardedVideoObject.Pause(CAndroidApplication.MainActivity.BaseContext);									
							}
						}
					}
				}
			catch (Exception excException)
				{
				excInternalException = excException;
				}
			CExceptionService.AfterBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, excInternalException, excCompositeException, objParameters, null);			
			}

		/// <summary>
		/// Resumes the same set of entries that Pause handles: rewarded-video entries that have an
		/// SDK object, each with the main activity's context.
		/// </summary>
		void IAdManager.Resume()
			{
			const MethodErrorHandleTypesEnum ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.EventHandling;
			IExceptionHandle clsExceptionHandleSender = this;
			object[,] objParameters = null;

			Exception excInternalException = null;
			CException excCompositeException = null;
			try
				{
				CExceptionService.BeforeBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, typeof(CAndroidAdManager), "IAdManager.Resume()", ref excCompositeException);
				CAdManagerStateLogic.StateAdd(null, "CAndroidAdManager.Resume", null);
				lock (mdicAds)
					{
					foreach (SAndroidAdInfo clsAdInfo in mdicAds.Values)
						{
						if (clsAdInfo.IsRewardVideoBanner && clsAdInfo.AdRewardedVideoObject != null)
							{
							clsAdInfo.AdRewardedVideoObject.Resume(CAndroidApplication.MainActivity.BaseContext);
							}
						}
					}
				}
			catch (Exception excException)
				{
				excInternalException = excException;
				}
			CExceptionService.AfterBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, excInternalException, excCompositeException, objParameters, null);
			}

		/// <summary>
		/// Disposes every entry's SDK objects and empties the registry. Later Load or Show calls
		/// for earlier IDs are then reported as not added, and FullScreenAdAdd may register the
		/// same IDs again.
		/// </summary>
		void IAdManager.Destroy()
			{
			const MethodErrorHandleTypesEnum ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.EventHandling;
			IExceptionHandle clsExceptionHandleSender = this;
			object[,] objParameters = null;

			Exception excInternalException = null;
			CException excCompositeException = null;
			try
				{
				CExceptionService.BeforeBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, typeof(CAndroidAdManager), "IAdManager.Destroy()", ref excCompositeException);
				CAdManagerStateLogic.StateAdd(null, "CAndroidAdManager.Destroy", null);
				InternalObjectsDispose();
				}
			catch (Exception excException)
				{
				excInternalException = excException;
				}
			CExceptionService.AfterBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, excInternalException, excCompositeException, objParameters, null);
			}

		/// <summary>
		/// Receives errors raised by any unit's listener. It wraps each one as the child of a new
		/// system exception and sends that to the application service; the error is not forwarded
		/// to OnErrorOccurred.
		/// </summary>
		private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
			{
			const MethodErrorHandleTypesEnum ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.EventHandling;
			IExceptionHandle clsExceptionHandleSender = this;
			object[,] objParameters =
				{
				{"iSender", iSender}, 
				{"iException", iException}
				};

			Exception excInternalException = null;
			CException excCompositeException = null;
			try
				{
				CExceptionService.BeforeBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, typeof(CAndroidAdManager), "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)", ref excCompositeException);

				CException excApplicationException = CExceptionService.SystemExceptionCreate("Ошибка OnErrorOccurred при воспроизведении рекламы.");

				excApplicationException.ChildExceptionAdd(iException);
				CApplicationService.Current.ExceptionDataSend(excApplicationException);
				}
			catch (Exception excException)
				{
				excInternalException = excException;
				}
			CExceptionService.AfterBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, excInternalException, excCompositeException, objParameters, null);
			}
		#endregion Selfmade

		/// <summary>
		/// Entry point for the shared disposal process. An error from InternalObjectsDispose is
		/// added to this call's composite exception rather than ending the call.
		/// </summary>
		void IChildObjectsDisposeMethod.ChildObjectsDispose()
			{
			const MethodErrorHandleTypesEnum ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.InterfaceMethodCalling;
			IExceptionHandle clsExceptionHandleSender = this;
			object[,] objParameters = null;

			Exception excInternalException = null;
			CException excCompositeException = null;
			try
				{
				CExceptionService.BeforeBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, typeof(CAndroidAdManager), "IChildObjectsDisposeMethod.ChildObjectsDispose()", ref excCompositeException);
				try
					{
					InternalObjectsDispose();
					}
				catch (Exception excException)
					{
					CExceptionService.CompositeExceptionElementAdd(excCompositeException, excException);
					}
				}
			catch (Exception excException)
				{
				excInternalException = excException;
				}
			CExceptionService.AfterBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, excInternalException, excCompositeException, objParameters, null);
			}

		/// <summary>
		/// Releases every registered entry and then clears the registry. Both Destroy and
		/// ChildObjectsDispose call it, so it may run more than once; on an empty registry it
		/// disposes nothing.
		/// </summary>
		private void InternalObjectsDispose()
			{
			const MethodErrorHandleTypesEnum ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.FunctionCalling;
			IExceptionHandle clsExceptionHandleSender = this;
			object[,] objParameters = null;
			
			Exception excInternalException = null;
			CException excCompositeException = null;
			try
				{
				CExceptionService.BeforeBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, typeof(CAndroidAdManager), "InternalObjectsDispose()", ref excCompositeException);
				if (mdicAds != null)
					{
					lock (mdicAds)
						{
						// A composite exception is opened before the loop, so one failing entry
						// does not stop the rest. For example, if the second of three entries
						// throws, the third is still disposed and one error is collected.
						excCompositeException = CExceptionService.CompositeExceptionOpen();
						try
							{
							foreach(SAndroidAdInfo clsAdInfo in mdicAds.Values)
								{
								try
									{
									AdObjectDispose(clsAdInfo);
									}
								catch (Exception excException)
									{
									CExceptionService.CompositeExceptionElementAdd(excCompositeException, excException);
									}
								}
							}
						catch(Exception excException)
							{
							// A failure of the enumeration itself, as opposed to one entry's
							// disposal, is wrapped with InvalidCompositeHandleExceptionCreate
							// before it is added.
							CExceptionService.CompositeExceptionElementAdd(excCompositeException, CExceptionService.InvalidCompositeHandleExceptionCreate(excException));
							}
						CExceptionService.CompositeExceptionClose(ref excCompositeException);
						}
					// The clear runs after the lock block and after disposal has been attempted
					// for every entry, whatever failed, so the registry always ends empty when
					// this line is reached.
					mdicAds.Clear();
					}
				}
			catch (Exception excException)
				{
				excInternalException = excException;
				}
			CExceptionService.AfterBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, excInternalException, excCompositeException, objParameters, null);
			}

		/// <summary>
		/// Releases one entry's SDK objects in a fixed order: listener, request builder and
		/// interstitial first, then the rewarded instance, which is destroyed with the main
		/// activity's context before it is disposed.
		/// </summary>
		private void AdObjectDispose(SAndroidAdInfo iAdInfo)
			{
			const MethodErrorHandleTypesEnum ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.FunctionCalling;
			IExceptionHandle clsExceptionHandleSender = this;
			object[,] objParameters =
				{
				{"iAdInfo", iAdInfo}
				};

			Exception excInternalException = null;
			CException excCompositeException = null;
			try
				{
				CExceptionService.BeforeBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, typeof(CAndroidAdManager), "AdObjectDispose(AIAndroidGeneralService1.SAndroidAdInfo)", ref excCompositeException);
				excCompositeException = CExceptionService.CompositeExceptionOpen();
				try
					{
					CExceptionService.ObjectDispose(iAdInfo.AdListener);
					CExceptionService.ObjectDispose(iAdInfo.AdRequestBuilder);
					CExceptionService.ObjectDispose(iAdInfo.AdInterstitialObject);
					try
						{
						// Destroy runs before ObjectDispose so that it is called on an object not
						// yet disposed. Interstitial entries have no rewarded object and skip this
						// step.
						if (iAdInfo.AdRewardedVideoObject != null)
							iAdInfo.AdRewardedVideoObject.Destroy(CAndroidApplication.MainActivity.BaseContext);									
						}
					catch (Exception excException)
						{
						// A Destroy failure is collected here so that the rewarded object is still
						// passed to ObjectDispose on the next step.
						CExceptionService.CompositeExceptionElementAdd(excCompositeException, excException);		
						}

					CExceptionService.ObjectDispose(iAdInfo.AdRewardedVideoObject);
					}
				catch (Exception excException)
					{
					// Any other failure in this sequence is wrapped with
					// InvalidCompositeHandleExceptionCreate before it is added, and the composite
					// is then closed with all the errors it gathered.
					CExceptionService.CompositeExceptionElementAdd(excCompositeException, CExceptionService.InvalidCompositeHandleExceptionCreate(excException));
					}
				CExceptionService.CompositeExceptionClose(ref excCompositeException);
				}
			catch (Exception excException)
				{
				excInternalException = excException;
				}
			CExceptionService.AfterBodyProcess(ERROR_HANDLE_TYPE, clsExceptionHandleSender, excInternalException, excCompositeException, objParameters, null);
			}
		#endregion Implementation
		}
	}
