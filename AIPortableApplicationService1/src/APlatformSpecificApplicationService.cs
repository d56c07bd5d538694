using System;
using GalroRio;
using AIPortableService2;

namespace AIPortableApplicationService1 {
  /// <summary>
  /// Service API for the different platform specific userinterface services
  /// </summary>
  public abstract class APlatformSpecificApplicationService : IExceptionHandle, IDisposable {
    /// <summary>
    /// Constructor to initialize new service instance
    /// </summary>
    public APlatformSpecificApplicationService() {
      // The constructor body is empty; it only runs the Before/AfterBodyProcess pair with this
      // instance as the sender.
      IExceptionHandle lSender = this;
      Object[,] lMethodParams = null;
      Type lType = typeof(APlatformSpecificApplicationService);
      String lMethodName = "APlatformSpecificApplicationService()";
      Exception lMethodException = null;
      CException lMethodHandledException = null;
      CException lMethodOriginatedException = null;

      // Exceptions from BeforeBodyProcess are caught here too and handed to AfterBodyProcess, so
      // the constructor does not throw them directly.
      try {
        //BeforeBodyProcess                                                
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SYNCHRONIZED_PROPERTY, lSender, lType, lMethodName, ref lMethodOriginatedException);

        //MethodBody
      } catch (Exception e) {
        //AttachExceptionProcessing
        lMethodException = e;
      }
      //AfterBodyProcess
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SYNCHRONIZED_PROPERTY, lSender, lMethodException, lMethodOriginatedException, lMethodParams, lMethodHandledException);
    }

    #region Initialized property

    /// <summary>
    /// Dispose checks this flag and only calls DisposeProcess when it is true; nothing in this
    /// class sets it.
    /// </summary>
    private Boolean mblnIsInitialized = false;

    public Boolean IsInitialized {
      get { return mblnIsInitialized; }
      set { mblnIsInitialized = value; }
    }
    #endregion

    #region IExceptionHandle implementation

    public event OnErrorOccurredDelegate OnErrorOccurred;

    void IExceptionHandle.OnErrorOccuredInvoke(CException iException) {
      // Raises the event with no null check, so it throws if no handler is subscribed.
      OnErrorOccurred(this, iException);
    }

    /// <summary>
    /// Returns the current handler chain, or null when nobody has subscribed.
    /// </summary>
    OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet() {
      return OnErrorOccurred;
    }

    void IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler) {

      OnErrorOccurred += iOnErrorOccurredHandler;
    }

    void IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler) {
      OnErrorOccurred -= iOnErrorOccurredHandler;
    }
    #endregion

    #region Service API
    /// <summary>
    /// Method for prepare a messagebox to be shown
    /// </summary>
    /// <param name="iCurrentPageContent">Page on which a messagebox is shown</param>
    /// <param name="iSettings">Messagebox settings</param>
    /// <returns>Messagebox as prepared platform specific UI element</returns>
    public abstract AUIElement MessageBoxPrepare(APageContent iCurrentPageContent, SMessageBoxSettings iSettings);

    /// <summary>
    /// Method to forward messagebox content element pressed events to the application service
    /// </summary>
    /// <param name="iElementID">ID of the pressed element</param>
    /// <param name="iUserData">User data attached to the element</param>
    /// <param name="iCurrentPageContent">Page on which a messagebox is shown</param>
    public abstract void MessageBoxContentElementPressed(String iElementID, Object iUserData, APageContent iCurrentPageContent);

    /// <summary>
    /// Method to forward messagebox closed event to the application service
    /// </summary>
    /// <param name="iButton">Pressed button, could be null to close messagebox by keyboard</param>
    /// <param name="iUserData">User data attached to the button</param>
    /// <param name="iCurrentPageContent">Page on which a messagebox is shown</param>
    public abstract void MessageBoxClosed(SMessageBoxButtonSettings iButton, Object iUserData, APageContent iCurrentPageContent);

    /// <summary>
    /// Possibility to check if current service is already used to show an exception (i.g. ui thread exception shown already)
    /// </summary>
    public abstract Boolean IsExceptionShown { get; }

    /// <summary>
    /// Show an exception with user interface
    /// </summary>
    /// <param name="iException">Exception to display</param>
    public abstract void ExceptionShow(CException iException);

    /// <summary>
    /// Method for handling back button pressed event on the platform
    /// </summary>
    /// <returns>Flag indicating whether the method could handle it all on his own, or if further 
    /// platform specific action needed</returns>
    public abstract Boolean BackButtonPressed();

    /// <summary>
    /// Method for handling platform specific configuration change
    /// </summary>
    public abstract void ConfigurationChanged();

    /// <summary>
    /// Method to change runtime mode from synchronized to paused vice versa
    /// </summary>
    /// <param name="iNewMode">New mode of application</param>
    public abstract void ApplicationModeChanged(ApplicationModesEnum iNewMode);

    /// <summary>
    /// Method to check whether application can go back in history
    /// </summary>
    /// <returns>Flag indicating whether back navigation can be executed</returns>
    public abstract Boolean CanGoBack();

    /// <summary>
    /// Method for prparing user interface (i.g. exceptionhandler and so on), but before application navigates somewhere
    /// It means, that elements prepared now can be changed during set of further application steps. 
    /// NOTE: After all the application navigation activities, platform specific userinterface will be activated
    ///       By calling the UserInterfaceActivate method.
    /// </summary>
    /// <param name="iNavigationCacheSize">Size of the navigation cache for current appliation</param>
    public abstract Boolean UserInterfacePrepare(Int32 iNavigationCacheSize);

    /// <summary>
    /// Method for actual actvation of the platform specific userinterface for the application
    /// </summary>
    public abstract void UserInterfaceActivate();

    /// <summary>
    /// Method for prepare whole application for application restrart 
    /// </summary>
    public abstract void ApplicationRestartPrepare();

    /// <summary>
    /// Default implementation has an empty body and only passes the reason and duration to the
    /// exception service; platforms override it to react when suspending finishes.
    /// </summary>
    public virtual void SuspendingComplete(BackgroudTaskCompletedReasonsEnum iReason, TimeSpan iDuration) {
      IExceptionHandle lSender = this;
      Object[,] lMethodParams = { { nameof(iReason), iReason }, { nameof(iDuration), iDuration } };
      Type lType = typeof(APlatformSpecificApplicationService);
      String lMethodName = "SuspendingComplete(AIPortableService2.BackgroudTaskCompletedReasonsEnum, System.TimeSpan)";
      Exception lMethodException = null;
      CException lMethodHandledException = null;
      CException lMethodOriginatedException = null;

      // A failure inside BeforeBodyProcess is caught and reported through AfterBodyProcess rather
      // than thrown to the caller.
      try {
        //BeforeBodyProcess                                  
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SYSTEM, lSender, lType, lMethodName, ref lMethodOriginatedException);

        //MethodBody
      } catch (Exception e) {
        //AttachExceptionProcessing
        lMethodException = e;
      }
      //AfterBodyProcess
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SYSTEM, lSender, lMethodException, lMethodOriginatedException, lMethodParams, lMethodHandledException);
    }

    /// <summary>
    /// Method to navigate somewhere in the application using the respective platform (UI thread start) (WP jumptable create) and so on...
    /// </summary>
    /// <param name="iNavigationInfo">Page to navigate to</param>
    /// <param name="iIncludeIntoNavigationHistory">Flag indicating whether the navigation have to be stored in the navigation history</param>
    public abstract void Navigate(SDynamicReference iNavigationInfo, Boolean iIncludeIntoNavigationHistory);

    /// <summary>
    /// Method to navigate somewhere in the application using the respective platform (UI thread start) (WP jumptable create) and so on...
    /// </summary>
    /// <param name="iNavigationInfo">Page to navigate to</param>
    /// <param name="iNavigationHistoryID">ID to be used for navigation history storage, if val null - then the navigation should not be stored</param>
    public abstract void Navigate(SDynamicReference iNavigationInfo, Object iNavigationHistoryID);

    /// <summary>
    /// Method to navigate somewhere in the application using the respective platform (UI thread start) (WP jumptable create) and so on...
    /// This method does not change the navigation history at all
    /// </summary>
    /// <param name="iNavigationInfo">Page to navigate to</param>
    public abstract void FictitiousNavigate(SDynamicReference iNavigationInfo);

    /// <summary>
    /// Method to apply bottom application bar imlementation to the particular application page 
    /// (i.g. universal app add command buttons to page and so on)
    /// </summary>
    /// <param name="iPage">Platform specific page for the bar</param>
    /// <param name="iBottomAppBar">Platform specific bottom application bar instance</param>
    public abstract void BottomAppBarApply(Object iPage, Object iBottomAppBar);

    /// <summary>
    /// Method to set page content iPage on each navigation
    /// </summary>
    /// <param name="iPage">Platform specific page</param>
    /// <param name="iContent">Content for the page</param>
    public abstract void PageContentSet(Object iPage, APageContent iContent);

    /// <summary>
    /// Sends the exception data; the given delegate receives an Exception argument when the send
    /// completes.
    /// </summary>
    public abstract void ExceptionDataSend(CException iException, Action<Exception> iCompleteDelegate);

    #endregion
    #region Destructor

    /// <summary>
    /// Dispose does not call GC.SuppressFinalize, so the finalizer still runs DestructorProcess
    /// after Dispose.
    /// </summary>
    public void Dispose() {
      if (mblnIsInitialized) {
        CExceptionService.DisposeProcess(this);
      }
    }

    /// <summary>
    /// Runs on the finalizer thread regardless of IsInitialized, unlike Dispose.
    /// </summary>
    ~APlatformSpecificApplicationService() {
      CExceptionService.DestructorProcess(this);
    }
    #endregion
  }
}
