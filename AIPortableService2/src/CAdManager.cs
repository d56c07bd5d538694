/*
 * Wraps one platform IAdManager, handed over in Init, behind static methods and re-raises its
 * callbacks through this class's own static events without the sender. A dictionary keyed by ad
 * unit ID holds an SAdInfo for each registered unit, and its timing fields drive reloading.
 * Closing or leaving an ad starts the next load at once, and a failed load sets a retry time 60
 * seconds ahead. IsFullScreenAdLoaded restarts loads whose retry time has passed or that have
 * waited past the 120-second timeout. Init must run first; until then the other public methods
 * return false or null, or do nothing.
 */
using GalroRio;
using AIThreadingManager1;
using System;
using System.Collections.Generic;

namespace AIPortableService2
{
  /// <summary>
  /// Предоставляет доступ к управлению рекламными сервисами.
  /// </summary>
  public static class CAdManager
  {
    #region События

    /// <summary>
    /// Событие. Возникает, когда из-за возникновения ошибки происходит откат из-за ошибки.
    /// </summary>
    public static event OnErrorOccurredDelegate OnErrorOccurred;

    /// <summary>
    /// Событие. Возникает только в том случае, когда полноэкранный баннер размещается перед выводом содержимого.
    /// </summary>
    public static event OnFullScreenAdOpenedDelegate OnFullScreenAdOpened;

    /// <summary>
    /// Событие. Возникает, когда полноэкранный баннер закрывается на экране.
    /// </summary>
    public static event OnFullScreenAdClosedDelegate OnFullScreenAdClosed;

    /// <summary>
    /// Событие. Возникает, когда пользователь покидает приложение (например, нажимает на определение).
    /// </summary>
    public static event OnFullScreenAdLeftApplicationDelegate OnFullScreenAdLeftApplication;
    
    /// <summary>
    /// Событие. Возникает, когда полноэкранный контент был успешно загружен и готов к отображению.
    /// </summary>
    public static event OnFullScreenAdLoadedDelegate OnFullScreenAdLoadedEvent;

    /// <summary>
    /// Событие. Возникает, когда загрузка полноэкранного контента не завершена по какой-либо причине. 
    /// Свойство «Код ошибки» указывает причину.
    /// </summary>
    public static event OnFullScreenAdFailedToLoadDelegate OnFullScreenAdFailedToLoadEvent;

    /// <summary>
    /// Событие. Возбуждается, когда видео RewardedVideo начинает воспроизводиться.
    /// </summary>
    public static event OnAdVideoStartedDelegate OnAdVideoStartedEvent;

    /// <summary>
    /// Событие. Возбуждается, когда пользователь успешно завершает просмотр видео,
    /// и это вознаграждает тип и количество вознаграждаемого объекта. 
    /// </summary>
    public static event OnAdVideoRewardedDelegate OnAdVideoRewardedEvent;

    #endregion

    #region Публичные функции

    /// <summary>
    /// Возвращает состояние менеджера
    /// </summary>
    /// <returns> Состояние менеджера</returns>
    public static SAdManagerState StateGet()
    {

      // Every method here opens with the same scaffold: lclsThis stays null because the class is
      // static and has no instance, and lparrParams is a name/value table of the arguments, null
      // when there are none, handed to AfterBodyProcess.
      IExceptionHandle lclsThis = null;
      Object[,] lparrParams = null;
      SAdManagerState lfrrResult = null;
      // lfrrErrorInfo collects any exception thrown inside the try, so it reaches AfterBodyProcess
      // instead of leaving the method from the catch.
      System.Exception lfrrErrorInfo = null;
      CException lfrrErrorInServiceChach = null;
      CException lclsCloseErrorInfo = null;

      try
      {

        // The method kind, the owning type and a signature written as text are registered before
        // the body runs; the text is not derived from the method, so it has to be edited by hand
        // whenever the signature changes.
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethodWithOutObjectCreate, lclsThis,
                             typeof(CAdManager), "StateGet()", ref lclsCloseErrorInfo);

        // Before Init the state logic holds no state object, so this returns null.
        lfrrResult = CAdManagerStateLogic.StateGet();

      }
      catch (System.Exception lclsException)
      {
        // The exception is kept, not rethrown here; what happens to it next is left to
        // AfterBodyProcess.
        lfrrErrorInfo = lclsException;
      }

      // Placed after the try/catch so it runs on both the success and the failure path, receiving
      // lclsCloseErrorInfo as filled in by BeforeBodyProcess.
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethodWithOutObjectCreate, lclsThis, lfrrErrorInfo,
                              lclsCloseErrorInfo, lparrParams, lfrrErrorInServiceChach);

      // If the body threw before the assignment, the initial null is returned, provided
      // AfterBodyProcess itself returns normally.
      return lfrrResult;
    }

    /// <summary>
    /// Инициализирует рекламный класс.
    /// </summary>
    /// <param name="iAdManager">Экземпляр интерфейса, реализующий менеджер рекламы платформы.</param>
    public static void Init(IAdManager iAdManager)
    {
      IExceptionHandle lclsThis = null;
      // The supplied manager is recorded in the parameter table so it appears alongside any error
      // reported for this call.
      Object[,] lparrParams = new object[,] { { "iAdManager", iAdManager } };
      System.Exception lfrrErrorInfo = null;
      CException lfrrErrorInServiceChach = null;
      CException lclsCloseErrorInfo = null;

      try
      {

        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethodWithOutObjectCreate, lclsThis,
                             typeof(CAdManager), "Init(AIPortableService2.IAdManager)", ref lclsCloseErrorInfo);

        // The state log is recreated before anything else, so a repeated Init also starts a new
        // log.
        CAdManagerStateLogic.Init();
        // A fresh dictionary drops every unit registered earlier; units must be added again
        // through FullScreenAdAdd or IsFullScreenAdLoaded. It is created before mclsAdManager is
        // set, so the null checks on mclsAdManager elsewhere also guarantee that mdicAds exists.
        mdicAds = new Dictionary<string, SAdInfo>();

        // Any previous manager (null on the first call) goes to ObjectDispose before being
        // replaced.
        CExceptionService.ObjectDispose(mclsAdManager);
        mclsAdManager = iAdManager;
        // If iAdManager is null this call throws, the exception is recorded in the catch,
        // mclsAdManager is left null, and the class behaves as uninitialised.
        mclsAdManager.OnErrorOccurredSubscribe(Handler_OnErrorOccurred);
        // Each platform event is routed to a private handler below; the handler updates the
        // matching SAdInfo where needed and then raises the corresponding public event.
        mclsAdManager.OnFullScreenAdOpened += AdManager_OnFullScreenAdOpened;
        mclsAdManager.OnFullScreenAdClosed += AdManager_OnFullScreenAdClosed;
        mclsAdManager.OnFullScreenAdLeftApplication += AdManager_OnFullScreenAdLeftApplication;
        mclsAdManager.OnAdVideoStarted += AdManager_OnAdVideoStartedEvent;
        mclsAdManager.OnAdVideoRewarded += AdManager_OnAdVideoRewardedEvent;
        mclsAdManager.OnFullScreenAdFailedToLoad += AdManager_OnFullScreenAdFailedToLoad;
        mclsAdManager.OnFullScreenAdLoaded += AdManager_OnFullScreenAdLoaded;
      }
      catch (System.Exception lclsException)
      {
        lfrrErrorInfo = lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethodWithOutObjectCreate, lclsThis, lfrrErrorInfo,
                              lclsCloseErrorInfo, lparrParams, lfrrErrorInServiceChach);

    }

    /// <summary>
    /// Обработчик, вызываемый при загрузке рекламы.
    /// </summary>
    /// <param name="iSender">Платформенный менеджер-рекламщик.</param>
    /// <param name="iAdUnitID">ID рекламного блока.</param>
    private static void AdManager_OnFullScreenAdLoaded(IAdManager iSender, string iAdUnitID)
    {
      IExceptionHandle lclsThis = null;
      // Both callback arguments are logged, although only iAdUnitID is passed on to subscribers.
      Object[,] lparrParams = new object[,] { { "iSender", iSender }, { "iAdUnitID", iAdUnitID } };
      System.Exception lfrrErrorInfo = null;
      CException lfrrErrorInServiceChach = null;
      CException lclsCloseErrorInfo = null;

      try
      {

        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethodWithOutObjectCreate, lclsThis,
            typeof(CAdManager), "AdManager_OnFullScreenAdLoaded(AIPortableService2.IAdManager, System.String)", ref lclsCloseErrorInfo);


        // The null test skips the call when nobody is subscribed; subscriber code runs inside
        // CodeInCompositeErrorExecute rather than directly in this try. No SAdInfo field changes
        // here, because IsFullScreenAdLoaded asks the platform for readiness.
        if (OnFullScreenAdLoadedEvent != null)
          CExceptionService.CodeInCompositeErrorExecute(() =>
          {
            OnFullScreenAdLoadedEvent(iAdUnitID);
          });

      }
      catch (System.Exception lclsException)
      {
        lfrrErrorInfo = lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethodWithOutObjectCreate, lclsThis, lfrrErrorInfo,
           lclsCloseErrorInfo, lparrParams, lfrrErrorInServiceChach);
    }

    /// <summary>
    /// Обработчик, вызываемый в случае, когда невозможно загрузить рекламу.
    /// </summary>
    /// <param name="iSender">Платформенный менеджер-рекламщик.</param>
    /// <param name="iAdUnitID">ID рекламного блока.</param>
    /// <param name="iErrorCode">Код ошибки.</param>
    private static void AdManager_OnFullScreenAdFailedToLoad(IAdManager iSender, string iAdUnitID, int iErrorCode)
    {
      IExceptionHandle lclsThis = null;
      Object[,] lparrParams = new object[,] { { "iSender", iSender }, { "iAdUnitID", iAdUnitID }, { "iErrorCode", iErrorCode } };
      System.Exception lfrrErrorInfo = null;
      CException lfrrErrorInServiceChach = null;
      CException lclsCloseErrorInfo = null;

      try
      {

        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethodWithOutObjectCreate, lclsThis,
            typeof(CAdManager), "AdManager_OnFullScreenAdFailedToLoad(AIPortableService2.IAdManager, System.String, System.Int32)", ref lclsCloseErrorInfo);

        SAdInfo lclsAdInfo;

        // Reads of mdicAds take the same lock that InternalFullScreenAdAdd and
        // IsFullScreenAdLoaded hold while using the dictionary. A callback for an ID that was
        // never registered throws KeyNotFoundException here, which the catch records, and the
        // public event is then not raised.
        lock (mdicAds)
        {
          lclsAdInfo = mdicAds[iAdUnitID];
        }

        // The unit gets a retry time 60 seconds ahead, half of the 120-second load timeout: a
        // failure at time T sets T+60 s, and IsFullScreenAdLoaded starts a new load on its first
        // poll after that.
        lclsAdInfo.DelayedAdLoadDate = DateTime.Now.AddSeconds(FAILED_DELAYED_AD_LOAD_INTERVAL);

        if (OnFullScreenAdFailedToLoadEvent != null)
          CExceptionService.CodeInCompositeErrorExecute(() =>
          {
            OnFullScreenAdFailedToLoadEvent(iAdUnitID, iErrorCode);
          });

      }
      catch (System.Exception lclsException)
      {
        lfrrErrorInfo = lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethodWithOutObjectCreate, lclsThis, lfrrErrorInfo,
           lclsCloseErrorInfo, lparrParams, lfrrErrorInServiceChach);
    }

    /// <summary>
    /// Обработчик, вызываемый по окончанию просмотра видео RewardedVideo.
    /// </summary>
    /// <param name="iSender">Платформенный менеджер-рекламщик.</param>
    /// <param name="iAdUnitID">ID рекламного блока.</param>
    /// <param name="iAmount">Сумма вознаграждения.</param>
    /// <param name="iType">Тип объекта вознаграждения.</param>
    private static void AdManager_OnAdVideoRewardedEvent(IAdManager iSender, string iAdUnitID, int iAmount, string iType)
    {
      IExceptionHandle lclsThis = null;
      Object[,] lparrParams = new object[,] { { "iSender", iSender }, { "iAdUnitID", iAdUnitID }, { "iAmount", iAmount }, { "iType", iType } };
      System.Exception lfrrErrorInfo = null;
      CException lfrrErrorInServiceChach = null;
      CException lclsCloseErrorInfo = null;

      try
      {

        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethodWithOutObjectCreate, lclsThis,
            typeof(CAdManager), "AdManager_OnAdVideoRewardedEvent(AIPortableService2.IAdManager, System.String, System.Int32, System.String)", ref lclsCloseErrorInfo);

        // A reward changes no SAdInfo field; the unit ID, amount and reward type are forwarded
        // exactly as received.
        if (OnAdVideoRewardedEvent != null)
          CExceptionService.CodeInCompositeErrorExecute(() =>
          {
            OnAdVideoRewardedEvent(iAdUnitID, iAmount, iType);
          });

      }
      catch (System.Exception lclsException)
      {
        lfrrErrorInfo = lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethodWithOutObjectCreate, lclsThis, lfrrErrorInfo,
           lclsCloseErrorInfo, lparrParams, lfrrErrorInServiceChach);
    }

    /// <summary>
    /// Обработчик, вызываемый при запуске видео RewardedVideo.
    /// </summary>
    /// <param name="iSender">Платформенный менеджер-рекламщик.</param>
    /// <param name="iAdUnitID">ID рекламного блока.</param>
    private static void AdManager_OnAdVideoStartedEvent(IAdManager iSender, string iAdUnitID)
    {
      IExceptionHandle lclsThis = null;
      Object[,] lparrParams = new object[,] { { "iSender", iSender }, { "iAdUnitID", iAdUnitID } };
      System.Exception lfrrErrorInfo = null;
      CException lfrrErrorInServiceChach = null;
      CException lclsCloseErrorInfo = null;

      try
      {

        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethodWithOutObjectCreate, lclsThis,
            typeof(CAdManager), "AdManager_OnAdVideoStartedEvent(AIPortableService2.IAdManager, System.String)", ref lclsCloseErrorInfo);

        SAdInfo lclsAdInfo;

        lock (mdicAds)
        {
          lclsAdInfo = mdicAds[iAdUnitID];
        }

        // A video start is treated like an opened full-screen ad, and the unit is marked as
        // showing from this moment.
        lclsAdInfo.ShowBeginDate = DateTime.Now;

        if (OnAdVideoStartedEvent != null)
          CExceptionService.CodeInCompositeErrorExecute(() =>
          {
            OnAdVideoStartedEvent(iAdUnitID);
          });

      }
      catch (System.Exception lclsException)
      {
        lfrrErrorInfo = lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethodWithOutObjectCreate, lclsThis, lfrrErrorInfo,
           lclsCloseErrorInfo, lparrParams, lfrrErrorInServiceChach);
    }

    /// <summary>
    /// Обработчик, вызываемый в случае, когда рекламный контент приводит к действиям,
    /// выводящим пользователя из приложения с или без ошибки.
    /// </summary>
    /// <param name="iSender">Платформенный менеджер-рекламщик.</param>
    /// <param name="iAdUnitID">ID рекламного блока.</param>
    private static void AdManager_OnFullScreenAdLeftApplication(IAdManager iSender, string iAdUnitID)
    {
      IExceptionHandle lclsThis = null;
      Object[,] lparrParams = new object[,] { { "iSender", iSender }, { "iAdUnitID", iAdUnitID } };
      System.Exception lfrrErrorInfo = null;
      CException lfrrErrorInServiceChach = null;
      CException lclsCloseErrorInfo = null;

      try
      {

        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethodWithOutObjectCreate, lclsThis,
            typeof(CAdManager), "AdManager_OnFullScreenAdLeftApplication(AIPortableService2.IAdManager, System.String)", ref lclsCloseErrorInfo);

        SAdInfo lclsAdInfo;

        lock (mdicAds)
        {
          lclsAdInfo = mdicAds[iAdUnitID];
        }

        // Leaving the application ends the show the same way closing does: the show mark is
        // cleared and the next load starts immediately, without waiting for a poll.
        lclsAdInfo.ShowBeginDate = null;

        // AdLoad also clears any pending retry time before queuing the load.
        AdLoad(lclsAdInfo);

        if (OnFullScreenAdLeftApplication != null)
          CExceptionService.CodeInCompositeErrorExecute(() =>
          {
            OnFullScreenAdLeftApplication(iAdUnitID);
          });

      }
      catch (System.Exception lclsException)
      {
        lfrrErrorInfo = lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethodWithOutObjectCreate, lclsThis, lfrrErrorInfo,
           lclsCloseErrorInfo, lparrParams, lfrrErrorInServiceChach);
    }

    /// <summary>
    /// Обработчик, только когда полноэкранный контент появляется перед пользователем.
    /// </summary>
    /// <param name="iSender">Платформенный менеджер-рекламщик.</param>
    /// <param name="iAdUnitID">ID рекламного блока.</param>
    private static void AdManager_OnFullScreenAdOpened(IAdManager iSender, string iAdUnitID)
    {
      IExceptionHandle lclsThis = null;
      Object[,] lparrParams = new object[,] { { "iSender", iSender }, { "iAdUnitID", iAdUnitID } };
      System.Exception lfrrErrorInfo = null;
      CException lfrrErrorInServiceChach = null;
      CException lclsCloseErrorInfo = null;

      try
      {

        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethodWithOutObjectCreate, lclsThis,
            typeof(CAdManager), "AdManager_OnFullScreenAdOpened(AIPortableService2.IAdManager, System.String)", ref lclsCloseErrorInfo);

        SAdInfo lclsAdInfo;

        lock (mdicAds)
        {
          lclsAdInfo = mdicAds[iAdUnitID];
        }

        // The unit is marked as showing from this moment; the closed and left-application handlers
        // clear the mark again.
        lclsAdInfo.ShowBeginDate = DateTime.Now;

        if (OnFullScreenAdOpened != null)
          CExceptionService.CodeInCompositeErrorExecute(() =>
          {
            OnFullScreenAdOpened(iAdUnitID);
          });

      }
      catch (System.Exception lclsException)
      {
        lfrrErrorInfo = lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethodWithOutObjectCreate, lclsThis, lfrrErrorInfo,
           lclsCloseErrorInfo, lparrParams, lfrrErrorInServiceChach);
    }

    /// <summary>
    /// Обработчик, вызываемый при закрытии полноэкранного рекламного блока.
    /// </summary>
    /// <param name="iSender">Платформенный менеджер-рекламщик.</param>
    /// <param name="iAdUnitID">ID рекламного блока.</param>
    private static void AdManager_OnFullScreenAdClosed(IAdManager iSender, string iAdUnitID)
    {
      IExceptionHandle lclsThis = null;
      Object[,] lparrParams = new object[,] { { "iSender", iSender }, { "iAdUnitID", iAdUnitID } };
      System.Exception lfrrErrorInfo = null;
      CException lfrrErrorInServiceChach = null;
      CException lclsCloseErrorInfo = null;

      try
      {

        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethodWithOutObjectCreate, lclsThis,
            typeof(CAdManager), "AdManager_OnFullScreenAdClosed(AIPortableService2.IAdManager, System.String)", ref lclsCloseErrorInfo);

        SAdInfo lclsAdInfo;

        lock (mdicAds)
        {
          lclsAdInfo = mdicAds[iAdUnitID];
        }

        // The show is over, so the mark set by the opened or video-started handler is cleared.
        lclsAdInfo.ShowBeginDate = null;

        // The next load starts right after closing, so a later IsFullScreenAdLoaded call can turn
        // true once the platform finishes loading.
        AdLoad(lclsAdInfo);

        if (OnFullScreenAdClosed != null)
          CExceptionService.CodeInCompositeErrorExecute(() =>
          {
            OnFullScreenAdClosed(iAdUnitID);
          });

      }
      catch (System.Exception lclsException)
      {
        lfrrErrorInfo = lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethodWithOutObjectCreate, lclsThis, lfrrErrorInfo,
           lclsCloseErrorInfo, lparrParams, lfrrErrorInServiceChach);
    }

    /// <summary>
    /// Возвращает значение, указывающее, что менеджер инициализирован.
    /// </summary>
    /// <returns>Возвращает значение, указывающее, что менеджер инициализирован.</returns>
    public static bool IsInitialized()
    {
      IExceptionHandle lclsThis = null;
      Object[,] lparrParams = null;
      System.Exception lfrrErrorInfo = null;
      CException lfrrErrorInServiceChach = null;
      CException lclsCloseErrorInfo = null;
      Boolean lfrrResult = false;

      try
      {

        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethodWithOutObjectCreate, lclsThis,
             typeof(CAdManager), "IsInitialized()", ref lclsCloseErrorInfo);

        // Before Init this stays false; afterwards the answer comes from the platform manager, not
        // from this class's own dictionary.
        if (mclsAdManager != null)
          lfrrResult = mclsAdManager.IsAdManagerInitialized();

      }
      catch (System.Exception lclsException)
      {
        lfrrErrorInfo = lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethodWithOutObjectCreate, lclsThis, lfrrErrorInfo,
                              lclsCloseErrorInfo, lparrParams, lfrrErrorInServiceChach);

      return lfrrResult;
    }
    
    #endregion

    #region Закрытые функции

    /// <summary>
    /// Обработчик возникновения ошибки.
    /// </summary>
    /// <param name="iSender">Источник события.</param>
    /// <param name="iException">Информация об ошибке.</param>
    private static void Handler_OnErrorOccurred(Object iSender, CException iException)
    {

      IExceptionHandle lclsThis = null;
      Object[,] lparrParams = new object[,] { { "iSender", iSender }, { "iException", iException } };
      System.Exception lfrrErrorInfo = null;
      CException lfrrErrorInServiceChach = null;
      CException lclsCloseErrorInfo = null;

      try
      {

        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethodWithOutObjectCreate, lclsThis,
            typeof(CAdManager), "Handler_OnErrorOccurred(System.Object, GalroRio.CException)", ref lclsCloseErrorInfo);

        // The error's handling status is set through CExceptionService before subscribers see it.
        CExceptionService.HandleStatusSet(iException);

        // The stored platform manager is passed as sender in place of the iSender received from
        // the platform callback.
        OnErrorOccurredInvoke(mclsAdManager, iException);

      }
      catch (System.Exception lclsException)
      {
        lfrrErrorInfo = lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethodWithOutObjectCreate, lclsThis, lfrrErrorInfo,
          lclsCloseErrorInfo, lparrParams, lfrrErrorInServiceChach);

    }

    /// <summary>
    /// Добавляет полноэкранный рекламный блок на сцену.
    /// </summary>
    /// <param name="iAdUnitID">Идентификатор, генерируемый Mobile Ads UI, который служит для точной идентификации рекламных форматов.</param>
    /// <param name="iIsRewardedVideo">
    /// Boolean указатель для проигрывания видеорекламы. True, если видеорекламу,
    /// false, если добавляется прерванный доходный рекламный блок.
    /// </param>
    public static void FullScreenAdAdd(String iAdUnitID, Boolean iIsRewardedVideo)
    {
      IExceptionHandle lclsThis = null;
      Object[,] lparrParams = new object[,] { { "iAdUnitID", iAdUnitID },
        { "iIsRewardedVideo", iIsRewardedVideo } };
      System.Exception lfrrErrorInfo = null;
      CException lfrrErrorInServiceChach = null;
      CException lclsCloseErrorInfo = null;

      try
      {

        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethodWithOutObjectCreate, lclsThis,
                             typeof(CAdManager), "FullScreenAdAdd(System.String, System.Boolean)", ref lclsCloseErrorInfo);

        // Before Init the call is silently ignored and no unit is recorded.
        if (mclsAdManager != null)
          InternalFullScreenAdAdd(iAdUnitID, iIsRewardedVideo);

      }
      catch (System.Exception lclsException)
      {
        lfrrErrorInfo = lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethodWithOutObjectCreate, lclsThis, lfrrErrorInfo,
                              lclsCloseErrorInfo, lparrParams, lfrrErrorInServiceChach);
    }

    /// <summary>
    /// Добавляет полноэкранный рекламный блок во внутренний пулл и загружает его.
    /// </summary>
    /// <param name="iAdUnitID">Идентификатор, генерируемый Mobile Ads UI, который служит для точной идентификации рекламных форматов.</param>
    /// <param name="iIsRewardedVideo">
    /// Boolean указатель для проигрывания видеорекламы. True, если видеорекламу,
    /// false, если добавляется прерванный доходный рекламный блок.
    /// </param>
    private static void InternalFullScreenAdAdd(String iAdUnitID, Boolean iIsRewardedVideo)
    {
      IExceptionHandle lclsThis = null;
      Object[,] lparrParams = new object[,] { { "iAdUnitID", iAdUnitID }, { "iIsRewardedVideo", iIsRewardedVideo } };
      System.Exception lfrrErrorInfo = null;
      CException lfrrErrorInServiceChach = null;
      CException lclsCloseErrorInfo = null;

      try
      {

        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, lclsThis,
                             typeof(CAdManager), "InternalFullScreenAdAdd(System.String, System.Boolean)", ref lclsCloseErrorInfo);

        SAdInfo lclsAdInfo = null;

        lock (mdicAds)
        {
          // A duplicate ID is ignored: lclsAdInfo stays null, no second platform registration or
          // load happens, and the iIsRewardedVideo of the later call has no effect.
          if (!mdicAds.ContainsKey(iAdUnitID))
          {
            lclsAdInfo = new SAdInfo();
            lclsAdInfo.AdUnitID = iAdUnitID;
            lclsAdInfo.IsRewardVideoBanner = iIsRewardedVideo;
            // The platform registration runs before the dictionary insert, so if it throws the ID
            // is not recorded and a later call tries again. Because it runs inside the lock, two
            // threads cannot both register the same ID.
            mclsAdManager.FullScreenAdAdd(iAdUnitID, iIsRewardedVideo);
            mdicAds.Add(lclsAdInfo.AdUnitID, lclsAdInfo);
          }
        }

        // The first load starts after the lock is released, and only for a unit created by this
        // call.
        if (lclsAdInfo != null)
          AdLoad(lclsAdInfo);

      }
      catch (System.Exception lclsException)
      {
        lfrrErrorInfo = lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, lclsThis, lfrrErrorInfo,
                              lclsCloseErrorInfo, lparrParams, lfrrErrorInServiceChach);
    }

    /// <summary>
    /// Загружает рекламу
    /// </summary>
    /// <param name="iAdInfo">Информация об рекламном блоке.</param>
    private static void AdLoad(SAdInfo iAdInfo)
    {
      IExceptionHandle lclsThis = null;
      Object[,] lparrParams = new object[,] { { "iAdInfo", iAdInfo } };
      System.Exception lfrrErrorInfo = null;
      CException lfrrErrorInServiceChach = null;
      CException lclsCloseErrorInfo = null;

      try
      {

        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, lclsThis,
                             typeof(CAdManager), "AdLoad(AIPortableService2.SAdInfo)", ref lclsCloseErrorInfo);

        // With the retry time cleared, IsFullScreenAdLoaded judges this unit by LoadBeginDate
        // until a new failure sets a retry time again.
        iAdInfo.DelayedAdLoadDate = null;

        ////загружает рекламу
        CThreadingManager.WorkThreadCodeExecute(null, () =>
        {
          // The load is handed to a worker thread, which posts it to the main thread without
          // waiting. AdLoad therefore returns before FullScreenAdLoad has run, and the outer try
          // never sees errors from it.
          CThreadingManager.AsyncMainThreadCodeExecute(null, () =>
          {
            // This inner try is the only handler for exceptions from the platform call, because
            // the lambda runs after the surrounding method has already finished.
            try
            {
              mclsAdManager.FullScreenAdLoad(iAdInfo.AdUnitID);
              // LoadBeginDate is stamped only after the platform call returns, and the 120-second
              // timeout in IsFullScreenAdLoaded counts from this point.
              iAdInfo.LoadBeginDate = DateTime.Now;
            }
            catch (System.Exception)
            {
              // A throwing load call gets the same 60-second retry time as a failed-to-load
              // callback; LoadBeginDate keeps its earlier value, or null.
              iAdInfo.DelayedAdLoadDate = DateTime.Now.AddSeconds(FAILED_DELAYED_AD_LOAD_INTERVAL);
            }
          });
        });
      }
      catch (System.Exception lclsException)
      {
        lfrrErrorInfo = lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, lclsThis,
                            lfrrErrorInfo, lclsCloseErrorInfo, lparrParams, lfrrErrorInServiceChach);
    }
    
    /// <summary>
    /// Возвращает значение, указывающее, был ли добавлен полноэкранный баннер.
    /// </summary>
    /// <param name="iAdUnitID">Идентификатор, генерируемый Mobile Ads UI, который служит для точной идентификации рекламных форматов.</param>
    /// <returns>Значение true, если полноэкранный баннер добавлен. В противном слагае false.</returns>
    public static Boolean FullScreenAdExist(String iAdUnitID)
    {
      IExceptionHandle lclsThis = null;
      Object[,] lparrParams = new object[,] { { "iAdUnitID", iAdUnitID } };
      System.Exception lfrrErrorInfo = null;
      CException lfrrErrorInServiceChach = null;
      CException lclsCloseErrorInfo = null;
      Boolean lfrrResult = false;

      try
      {

        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethodWithOutObjectCreate, lclsThis,
                             typeof(CAdManager), "FullScreenAdExist(System.String)", ref lclsCloseErrorInfo);

        // The result reflects only registration in this class's dictionary, not whether the
        // platform has loaded anything; Destroy empties the dictionary, and the result stays false
        // before Init.
        if (mclsAdManager != null)
          lfrrResult = mdicAds.ContainsKey(iAdUnitID);

      }
      catch (System.Exception lclsException)
      {
        lfrrErrorInfo = lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethodWithOutObjectCreate, lclsThis, lfrrErrorInfo,
                              lclsCloseErrorInfo, lparrParams, lfrrErrorInServiceChach);

      return lfrrResult;
    }

    /// <summary>
    /// Возвращает значение, указывающее, что полноэкранный контент загружен и готов к отображению.
    /// </summary>
    /// <param name="iAdUnitID">Идентификатор, генерируемый Mobile Ads UI, который служит для точной идентификации рекламных форматов.</param>
    /// <param name="iIsRewardVideo">
    /// Признак видеорекламы с вознаграждением, используемый при добавлении еще не добавленного блока.
    /// </param>
    /// <returns>Значение true, если полноэкранный контент загружен и готов к отображению. Если нет false.</returns>
    public static Boolean IsFullScreenAdLoaded(String iAdUnitID, Boolean iIsRewardVideo)
    {
      IExceptionHandle lclsThis = null;
      Object[,] lparrParams = new object[,] { { "iAdUnitID", iAdUnitID }, { "iIsRewardVideo", iIsRewardVideo } };
      System.Exception lfrrErrorInfo = null;
      CException lfrrErrorInServiceChach = null;
      CException lclsCloseErrorInfo = null;
      Boolean lfrrResult = false;

      try
      {

        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethodWithOutObjectCreate, lclsThis,
                             typeof(CAdManager), "IsFullScreenAdLoaded(System.String, System.Boolean)", ref lclsCloseErrorInfo);

        // Before Init the result stays false and nothing is registered.
        if (mclsAdManager != null)
        {
          SAdInfo lclsAdInfo = null;

          lock (mdicAds)
          {
            // The whole check, including any AdLoad call, runs while holding the dictionary lock;
            // AdLoad only queues work, so the lock is not held during the platform load itself.
            if (mdicAds.TryGetValue(iAdUnitID, out lclsAdInfo))
            {
              // Readiness is always taken from the platform; the timing fields only decide whether
              // to start another load when the answer is false.
              lfrrResult = mclsAdManager.IsFullScreenAdLoaded(iAdUnitID);

              if (lfrrResult == false)
              {
                // Trace: a load started at T fails at T+5, which sets a retry time of T+65. A poll
                // at T+30 fails the first test and, since T+120 is still ahead, the second as
                // well, so nothing reloads. A poll at T+70 passes the first test and reloads. With
                // no retry time, a load started at T is restarted by the first poll after T+120. A
                // unit whose LoadBeginDate is still null is reloaded on every poll that finds it
                // not ready.
                if (lclsAdInfo.DelayedAdLoadDate != null &&
                  lclsAdInfo.DelayedAdLoadDate < DateTime.Now)
                  AdLoad(lclsAdInfo);
                else if (lclsAdInfo.LoadBeginDate == null ||
                    lclsAdInfo.LoadBeginDate.Value.AddSeconds(AD_LOAD_TIMEOUT) < DateTime.Now)
                  AdLoad(lclsAdInfo);
              }
            }
          }

          // An ID not yet in the dictionary is registered and its first load started here, so the
          // first call for a new unit returns false; iIsRewardVideo is used only in this case.
          if (lclsAdInfo == null)
            InternalFullScreenAdAdd(iAdUnitID, iIsRewardVideo);
        }
      }
      catch (System.Exception lclsException)
      {
        lfrrErrorInfo = lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethodWithOutObjectCreate, lclsThis, lfrrErrorInfo,
                              lclsCloseErrorInfo, lparrParams, lfrrErrorInServiceChach);

      return lfrrResult;
    }

    /// <summary>
    /// Показ полноэкранного баннера.
    /// </summary>
    /// <param name="iAdUnitID">Идентификатор, генерируемый Mobile Ads UI, который служит для точной идентификации рекламных форматов.</param>
    public static void FullScreenAdShow(String iAdUnitID)
    {
      IExceptionHandle lclsThis = null;
      Object[,] lparrParams = new object[,] { { "iAdUnitID", iAdUnitID } };
      System.Exception lfrrErrorInfo = null;
      CException lfrrErrorInServiceChach = null;
      CException lclsCloseErrorInfo = null;

      try
      {

        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethodWithOutObjectCreate, lclsThis,
                             typeof(CAdManager), "FullScreenAdShow(System.String)", ref lclsCloseErrorInfo);

        if (mclsAdManager != null)
        {
          // Showing an unregistered ID is reported through SystemExceptionThrow with the ID
          // attached, before any platform call.
          if (!mdicAds.ContainsKey(iAdUnitID))
            CExceptionService.SystemExceptionThrow("Рекламный баннер еще не добавлен", "Идентификатор рекламного баннера", iAdUnitID);

          // Readiness is not checked here; IsFullScreenAdLoaded is the method that reports it.
          mclsAdManager.FullScreenAdShow(iAdUnitID);
        }

      }
      catch (System.Exception lclsException)
      {
        lfrrErrorInfo = lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethodWithOutObjectCreate, lclsThis, lfrrErrorInfo,
                              lclsCloseErrorInfo, lparrParams, lfrrErrorInServiceChach);
    }

    /// <summary>
    /// Обработка события паузы для платформенного менеджера баннерной рекламы.
    /// </summary>
    public static void Pause()
    {
      IExceptionHandle lclsThis = null;
      Object[,] lparrParams = null;
      System.Exception lfrrErrorInfo = null;
      CException lfrrErrorInServiceChach = null;
      CException lclsCloseErrorInfo = null;

      try
      {

        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethodWithOutObjectCreate, lclsThis,
                             typeof(CAdManager), "Pause()", ref lclsCloseErrorInfo);

        // The call is forwarded to the platform only after Init; no SAdInfo time is changed, so
        // load timeouts and retry times keep counting during a pause.
        if (mclsAdManager != null)
          mclsAdManager.Pause();

      }
      catch (System.Exception lclsException)
      {
        lfrrErrorInfo = lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethodWithOutObjectCreate, lclsThis,
        lfrrErrorInfo, lclsCloseErrorInfo, lparrParams, lfrrErrorInServiceChach);

    }

    /// <summary>
    /// Обработка события возобновления для платформенного менеджера баннерной рекламы.
    /// </summary>
    public static void Resume()
    {
      IExceptionHandle lclsThis = null;
      Object[,] lparrParams = null;
      System.Exception lfrrErrorInfo = null;
      CException lfrrErrorInServiceChach = null;
      CException lclsCloseErrorInfo = null;

      try
      {

        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethodWithOutObjectCreate, lclsThis,
                             typeof(CAdManager), "Resume()", ref lclsCloseErrorInfo);

        // The call is forwarded only after Init; load and retry times are not shifted, so the
        // first poll after a long pause can restart loads at once.
        if (mclsAdManager != null)
          mclsAdManager.Resume();

      }
      catch (System.Exception lclsException)
      {
        lfrrErrorInfo = lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethodWithOutObjectCreate, lclsThis,
        lfrrErrorInfo, lclsCloseErrorInfo, lparrParams, lfrrErrorInServiceChach);
    }

    /// <summary>
    /// Очистка ресурсов для платформенного менеджера баннерной рекламы.
    /// </summary>
    public static void Destroy()
    {
      IExceptionHandle lclsThis = null;
      Object[,] lparrParams = null;
      System.Exception lfrrErrorInfo = null;
      CException lfrrErrorInServiceChach = null;
      CException lclsCloseErrorInfo = null;

      try
      {

        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethodWithOutObjectCreate, lclsThis,
                             typeof(CAdManager), "Destroy()", ref lclsCloseErrorInfo);

        if (mclsAdManager != null)
        {
          // The platform manager is destroyed first; if that throws, the dictionary is left as it
          // is.
          mclsAdManager.Destroy();
          // Registered units are forgotten but mclsAdManager is kept. IsInitialized still asks the
          // platform, and later adds register their units with the same manager.
          mdicAds.Clear();
        }
      }
      catch (System.Exception lclsException)
      {
        lfrrErrorInfo = lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethodWithOutObjectCreate, lclsThis,
       lfrrErrorInfo, lclsCloseErrorInfo, lparrParams, lfrrErrorInServiceChach);
    }

    #endregion

    #region Закрытые события

    /// <summary>
    /// Вызывает событие OnErrorOccurred.
    /// </summary>
    /// <param name="iSender">Источник события.</param>
    /// <param name="iException">Информация об исключении.</param>
    private static void OnErrorOccurredInvoke(IAdManager iSender, CException iException)
    {

      IExceptionHandle lclsThis = null;
      Object[,] lparrParams = new object[,] { { "iSender", iSender }, { "iException", iException } };
      System.Exception lfrrErrorInfo = null;
      CException lfrrErrorInServiceChach = null;
      CException lclsCloseErrorInfo = null;

      try
      {

        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, lclsThis,
                             typeof(CAdManager), "OnErrorOccurredInvoke(AIPortableService2.IAdManager, GalroRio.CException)", ref lclsCloseErrorInfo);

        if (OnErrorOccurred != null)
          CExceptionService.CodeInCompositeErrorExecute(() =>
          {
            // The sender passed on is the mclsAdManager field, and the iSender parameter appears
            // only in the logged parameters; from the one caller here, both are the same object.
            OnErrorOccurred(mclsAdManager, iException);
          });

      }
      catch (System.Exception lclsException)
      {
        lfrrErrorInfo = lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, lclsThis, lfrrErrorInfo,
                              lclsCloseErrorInfo, lparrParams, lfrrErrorInServiceChach);
    }

    #endregion

    #region Закрытые поля
    
    /// <summary>
    /// Менеджер рекламного блока.
    /// </summary>
    static IAdManager mclsAdManager;

    /// <summary>
    /// Интервал в секундах, через который повторяется загрузка рекламы после ошибки.
    /// </summary>
    const Int32 FAILED_DELAYED_AD_LOAD_INTERVAL = CAdManager.AD_LOAD_TIMEOUT / 2;

    /// <summary>
    /// Таймаут в секундах на загрузку рекламы.
    /// </summary>
    const Int32 AD_LOAD_TIMEOUT = 2 * 60;

    /// <summary>
    /// Информация о рекламных баннерах.
    /// </summary>
    static Dictionary<String, SAdInfo> mdicAds;

    #endregion
  }

}
