/*
 * Connects the ad manager (CAdManager) to the application. Init stores the shared application
 * data, subscribes once to the manager's error, reward, open and close events, and registers the
 * interstitial and reward-video ad units. When the reward-video unit opens, the current session is
 * credited with the reward price, reward video access is switched off and OnAdVideoRewardedEvent
 * is raised. Closing an ad raises OnAdClosedEvent, and manager errors are passed on through
 * OnErrorOccurred. Each method wraps its body in a BeforeBodyProcess/AfterBodyProcess pair, and
 * Init must run before an ad opens because the open handler reads mclsApplicationData.
 */
using System;

using GalroRio;
using AIPortableService2;
using GarviViaCommonLogicDecl1;
using GarviViaCommonLogic1;
using PGSettingsLogic1;

namespace PGAdManagerCommonLogic1
{
  public static class CAdManagerCommonLogic
  {
    /// <summary>
    /// Application data set by Init and read by the open handler to reach the current user and
    /// session. It is null until Init has run.
    /// </summary>
    private static SApplicationData mclsApplicationData;
    /// <summary>
    /// Makes the event subscriptions and ad unit registration happen only on the first successful
    /// Init, so handlers are not attached twice and a single ad open credits the reward only once.
    /// </summary>
    private static bool mblnIsInitialized;

    /// <summary>
    /// Raised with the sender and exception reported by the ad manager, after the exception's
    /// status has been set.
    /// </summary>
    public static event OnErrorOccurredDelegate OnErrorOccurred;

    public delegate void OnAdClosedDelegate(string iAdUnitID);
    public static event OnAdClosedDelegate OnAdClosedEvent;

    public delegate void OnAdVideoRewardedDelegate(string iAdUnitID);
    public static event OnAdVideoRewardedDelegate OnAdVideoRewardedEvent;

    public static void Init(SApplicationData iApplicationData)
    {
      CException iFatherErrorHandle = null;
      CException lclsErrorHandle = null;
      Exception lexcError = null;
      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.AllHandlesRiseErrorHandle,
          null, typeof(CAdManagerCommonLogic), nameof(Init)+"(GarviViaCommonLogicDecl1.SApplicationData)", ref iFatherErrorHandle);

        // Replaced on every call, even after initialization, so a later Init points reward
        // crediting at the new data without subscribing again.
        mclsApplicationData = iApplicationData;
        if (!mblnIsInitialized)
        {
          CAdManager.OnErrorOccurred += Handler_OnErrorOccurred;
          CAdManager.OnAdVideoRewardedEvent += AdManager_OnAdVideoRewardedEvent;
          CAdManager.OnFullScreenAdClosed += AdManager_OnFullScreenAdClosed;
          CAdManager.OnFullScreenAdOpened += AdManager_OnFullScreenAdOpened;

          // Runs only on the first Init. If CAdManager is not initialized at that point, this
          // class registers no ad units.
          AdUnitsAdd();
        }
        mblnIsInitialized = true;
      }
      catch (Exception exc)
      {
        lexcError = exc;
      }
      // Sits outside the try block so it runs both on success, when lexcError is null, and on
      // failure. It receives the arguments as name/value pairs.
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.AllHandlesRiseErrorHandle,
        null, lexcError, iFatherErrorHandle, new object[,] { { "iApplicationData", iApplicationData } }, lclsErrorHandle);
    }

    private static void AdManager_OnFullScreenAdOpened(string iAdUnitID)
    {
      CException iFatherErrorHandle = null;
      CException lclsErrorHandle = null;
      Exception lexcError = null;
      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.RiseErrorHandle,
          null, typeof(CAdManagerCommonLogic), nameof(AdManager_OnFullScreenAdOpened)+"(System.String)", ref iFatherErrorHandle);

        // The reward is credited when the reward-video ad opens, not in the rewarded callback.
        // Opening any other unit, such as the interstitial, does nothing here.
        if (iAdUnitID == CPolyglotConst.REWARD_VIDEO_ADUNITID)
        {
          // Looks up the session by the current session ID from settings. If the user or session
          // lookup throws, the exception is caught below before anything is added, so nothing is
          // credited.
          SUserSessionData lclsSessionData = mclsApplicationData.CurrentUser.Sessions[new SGuid(CSettingsLogic.Current.CurrentSessionIDGet())];

          SUserSessionRewardVideoData lclsRewardData = new SUserSessionRewardVideoData();
          lclsRewardData.Date = DateTime.UtcNow;
          lclsRewardData.Reward = CPolyglotCommonLogic.RewardVideoPriceGet(mclsApplicationData);
          lclsSessionData.RewardVideos.Add(lclsRewardData);

          // Keeps a running total on the session. For example, with 30 already earned and a price
          // of 5, the total becomes 35.
          lclsSessionData.RewardVideoInternalCurrency = lclsSessionData.RewardVideoInternalCurrency + lclsRewardData.Reward;

          lclsSessionData.LastUpdateDate = DateTime.UtcNow;

          //disable reward video access
          mclsApplicationData.CurrentUser.IsRewardedVideoAllowed = false;

          // The null check skips raising the event when there are no subscribers. Subscriber code
          // runs inside CodeInCompositeErrorExecute rather than directly in this try block.
          if (OnAdVideoRewardedEvent != null)
            CExceptionService.CodeInCompositeErrorExecute(delegate () { OnAdVideoRewardedEvent(iAdUnitID); });
        }
      }
      catch (Exception exc)
      {
        lexcError = exc;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.RiseErrorHandle,
        null, lexcError, iFatherErrorHandle, new object[,] { { "iAdUnitID", iAdUnitID } }, lclsErrorHandle);
    }

    private static void AdUnitsAdd()
    {
      CException iFatherErrorHandle = null;
      CException lclsErrorHandle = null;
      Exception lexcError = null;
      try
      {
        // Uses UnHandleErrorHandle, a different handle type from the RiseErrorHandle used by the
        // event handlers.
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.UnHandleErrorHandle,
          null, typeof(CAdManagerCommonLogic), nameof(AdUnitsAdd)+"()", ref iFatherErrorHandle);

        if (CAdManager.IsInitialized())
        {
          // The existence checks keep registration repeatable without adding duplicates. The
          // second argument is true only for the reward-video unit.
          if (!CAdManager.FullScreenAdExist(CPolyglotConst.INTERSTITIAL_ADUNITID))
            CAdManager.FullScreenAdAdd(CPolyglotConst.INTERSTITIAL_ADUNITID, false);

          if (!CAdManager.FullScreenAdExist(CPolyglotConst.REWARD_VIDEO_ADUNITID))
            CAdManager.FullScreenAdAdd(CPolyglotConst.REWARD_VIDEO_ADUNITID, true);
        }
      }
      catch (Exception exc)
      {
        lexcError = exc;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.UnHandleErrorHandle,
        null, lexcError, iFatherErrorHandle, null, lclsErrorHandle);
    }

    /// <summary>
    /// Subscribed in Init, but the body does only error-handling bookkeeping. The amount and type
    /// reach AfterBodyProcess only as reported arguments, and crediting happens in
    /// AdManager_OnFullScreenAdOpened.
    /// </summary>
    private static void AdManager_OnAdVideoRewardedEvent(string iAdUnitID, int iAmount, string iType)
    {
      CException iFatherErrorHandle = null;
      CException lclsErrorHandle = null;
      Exception lexcError = null;
      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.RiseErrorHandle,
          null, typeof(CAdManagerCommonLogic), nameof(AdManager_OnAdVideoRewardedEvent)+"(System.String, System.Int32, System.String)", ref iFatherErrorHandle);
      }
      catch (Exception exc)
      {
        lexcError = exc;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.RiseErrorHandle,
        null, lexcError, iFatherErrorHandle, new object[,] { { "iAdUnitID", iAdUnitID }, { "iAmount", iAmount }, { "iType", iType } }, lclsErrorHandle);
    }

    /// <summary>
    /// Passes the closed unit ID straight on to OnAdClosedEvent subscribers, with no state change.
    /// </summary>
    private static void AdManager_OnFullScreenAdClosed(string iAdUnitID)
    {
      CException iFatherErrorHandle = null;
      CException lclsErrorHandle = null;
      Exception lexcError = null;
      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.RiseErrorHandle,
          null, typeof(CAdManagerCommonLogic), nameof(AdManager_OnFullScreenAdClosed)+"(System.String)", ref iFatherErrorHandle);

        if (OnAdClosedEvent != null)
          CExceptionService.CodeInCompositeErrorExecute(delegate () { OnAdClosedEvent(iAdUnitID); });
      }
      catch (Exception exc)
      {
        lexcError = exc;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.RiseErrorHandle,
        null, lexcError, iFatherErrorHandle, new object[,] { { "iAdUnitID", iAdUnitID } }, lclsErrorHandle);
    }

    private static void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
    {
      CException iFatherErrorHandle = null;
      CException lclsErrorHandle = null;
      Exception lexcError = null;
      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.RiseErrorHandle,
          null, typeof(CAdManagerCommonLogic), nameof(Handler_OnErrorOccurred)+"(GalroRio.IExceptionHandle, GalroRio.CException)", ref iFatherErrorHandle);

        // Sets the exception's handle status before listeners see it.
        CExceptionService.HandleStatusSet(iException);
        OnErrorOccurredInvoke(iSender, iException);
      }
      catch (Exception exc)
      {
        lexcError = exc;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.RiseErrorHandle,
        null, lexcError, iFatherErrorHandle, new object[,] { { "iSender", iSender }, { "iException", iException } }, lclsErrorHandle);
    }

    /// <summary>
    /// Kept separate so that invoking OnErrorOccurred gets its own error-handling wrapper and null
    /// check.
    /// </summary>
    static void OnErrorOccurredInvoke(IExceptionHandle iSender, CException iException)
    {
      CException iFatherErrorHandle = null;
      CException lclsErrorHandle = null;
      Exception lexcError = null;
      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.UnHandleErrorHandle,
          null, typeof(CAdManagerCommonLogic), nameof(OnErrorOccurredInvoke)+"(GalroRio.IExceptionHandle, GalroRio.CException)", ref iFatherErrorHandle);

        if (OnErrorOccurred != null)
          CExceptionService.CodeInCompositeErrorExecute(delegate () { OnErrorOccurred(iSender, iException); });
      }
      catch (Exception exc)
      {
        lexcError = exc;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.UnHandleErrorHandle,
        null, lexcError, iFatherErrorHandle, new object[,] { { "iSender", iSender }, { "iException", iException } }, lclsErrorHandle);
    }
  }
}
