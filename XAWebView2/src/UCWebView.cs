/*
 * A container that hosts one UCWebViewWrapper and turns its callbacks into this control's own
 * events. SettingsApply creates the wrapper, subscribes to its page-loaded, element-pressed,
 * content-height, scroll and error notifications, and adds it as a child. Each notification is
 * relayed through a private ...Invoke method, and the content height is cached with a small margin
 * added. Navigate, Resize and InternalResize share the remembered content, size and cached height,
 * so a repeated navigation to equal content raises page-loaded and height events from this state
 * without loading again. Navigate, ScrollPositionSet and ScrollPositionGet use the wrapper
 * directly, so SettingsApply must run first.
 */
#region NuGet and Using directives

using GalroRio;
using AIPortableApplicationService1;
using AIPortableService2;
using SolneDex;
using System;
using Xamarin.Forms;
using static GalroRio.CExceptionService;
using Color = Xamarin.Forms.Color;

#endregion

namespace XAWebView2
{
  /// <summary>
  /// Control for viewing Web document
  /// </summary>
  public class UCWebView : CContainer, IChildObjectsDisposeMethod
  {
    #region Constants
    #region Fields

    /// <summary>
    /// Because after resize of WebView content detected slightly smaller content height, this value adds to all computed content heights. Content heights values (from <see cref="OnContentHeightChangedInvoke(double)"/>) with this value extended will not quite accurate but sufficient for processing content.
    /// </summary>
    const double CONTENT_HEIGHT_ACCURACY = 2;

    #endregion
    #endregion

    #region Variables

    #region Components

    /// <summary>
    /// Settings for the WebView control.
    /// </summary>
    SWebViewSettings mclsSettings;

    /// <summary>
    /// Control for viewing Web document.
    /// </summary>
    UCWebViewWrapper mclsWebViewControl;

    #endregion

    #region Others

    /// <summary>
    /// Content for display.
    /// </summary>
    SWebContent mclsContent;

    /// <summary>
    /// Size of WebView control, if it is defined. In DIP.
    /// </summary>
    SSize? mclsSize;

    /// <summary>
    /// Actual content height, if it is already calculated. In DIP.
    /// </summary>
    double? mdblContentHeight;

    #endregion
    #endregion

    #region Construction, initializacion and destruction
    #region Construction and destruction

    /// <summary>
    /// Creates the control.
    /// </summary>
    public UCWebView() : base()
    {
      #region Variables

      #endregion
    }

    #endregion
    #endregion

    #region Methods

    /// <summary>
    /// Stores the settings and, on the first call only, builds and wires the wrapper. Later calls
    /// just replace mclsSettings. That still changes FontScaling as InternalResize reads it, but
    /// the background colour stays the one set at creation.
    /// </summary>
    public void SettingsApply(SWebViewSettings iSettings)
    {
      #region Variables

      const string METHOD_NAME = nameof(SettingsApply) + "(" + nameof(XAWebView2) + "." + nameof(SWebViewSettings) + ")";
      object[,] PARAMS = { { nameof(iSettings), iSettings } };
      CException BEFORE_ERROR = null;
      CException AFTER_ERROR = null;
      Exception ERROR = null;

      #endregion

      #region Body

      #region Entering

      try
      {
        BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, this, typeof(UCWebView), METHOD_NAME, ref BEFORE_ERROR);

        #endregion
        #region Exiting

        // Kept because InternalResize reads FontScaling from it on every resize.
        mclsSettings = iSettings;

        // Guards against subscribing the handlers and appending a second child when settings are
        // applied again. After ChildObjectsDispose clears the field, the next call builds a fresh
        // wrapper.
        if (mclsWebViewControl == null)
        {
          mclsWebViewControl = new UCWebViewWrapper();
          mclsWebViewControl.OnErrorOccurred += Handler_OnErrorOccurred;
          mclsWebViewControl.OnPageLoaded += WebViewControl_OnPageLoaded;
          mclsWebViewControl.OnContentElementPressed += WebViewControl_OnContentElementPressed;
          mclsWebViewControl.OnContentHeightChanged += WebViewControl_OnContentHeightChanged;
          mclsWebViewControl.OnScroll += WebViewControl_OnScroll;
          // The uint is read by Color.FromUint as a packed ARGB value. It is applied only here, at
          // creation.
          mclsWebViewControl.BackgroundColor = Color.FromUint(mclsSettings.BackgroundColor);
          ChildAppend(mclsWebViewControl);
        }
      }
      catch (Exception EXCEPTION)
      {
        ERROR = EXCEPTION;
      }

      AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, this, ERROR, BEFORE_ERROR, PARAMS, AFTER_ERROR);

      #endregion

      #endregion
    }

    /// <summary>
    /// Invokes after Web page is fully loaded.
    /// </summary>
    private void WebViewControl_OnPageLoaded(object iSender, string iUri)
    {
      #region Variables

      const string METHOD_NAME = nameof(WebViewControl_OnPageLoaded) + "(" + nameof(System) + "." + nameof(System.Object) + ", " + nameof(System) + "." + nameof(String) + ")";
      object[,] PARAMS = { { nameof(iSender), iSender }, { nameof(iUri), iUri } };
      CException BEFORE_ERROR = null;
      CException AFTER_ERROR = null;
      Exception ERROR = null;

      #endregion

      #region Body

      #region Entering

      try
      {
        BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, this, typeof(UCWebView), METHOD_NAME, ref BEFORE_ERROR);

        #endregion
        #region Exiting

        // The wrapper's URI is not passed on; subscribers of OnPageLoaded receive only this
        // control as sender.
        OnPageLoadedInvoke();
      }
      catch (Exception EXCEPTION)
      {
        ERROR = EXCEPTION;
      }

      AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, this, ERROR, BEFORE_ERROR, PARAMS, AFTER_ERROR);

      #endregion

      #endregion
    }

    /// <summary>
    /// Call event <see cref="OnPageLoaded"/>.
    /// </summary>
    private void OnPageLoadedInvoke()
    {
      #region Variables

      const string METHOD_NAME = nameof(OnPageLoadedInvoke) + "()";
      object[,] PARAMS = null;
      CException BEFORE_ERROR = null;
      CException AFTER_ERROR = null;
      Exception ERROR = null;

      #endregion

      #region Body

      #region Entering

      try
      {
        BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, this, typeof(UCWebView), METHOD_NAME, ref BEFORE_ERROR);

        #endregion
        #region Exiting

        // With no subscribers the event delegate is null, and invoking it would throw, so the call
        // is skipped.
        if (OnPageLoaded != null)
        {
          // The subscriber call goes through CodeInCompositeErrorExecute instead of being invoked
          // directly from this method.
          CodeInCompositeErrorExecute(() => OnPageLoaded(this));
        }
      }
      catch (Exception EXCEPTION)
      {
        ERROR = EXCEPTION;
      }

      AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, this, ERROR, BEFORE_ERROR, PARAMS, AFTER_ERROR);

      #endregion

      #endregion
    }

    /// <summary>
    /// Invokes after content element of Web page is pressed.
    /// </summary>
    /// <param name="iElementID"> ID of the pressed Web element. </param>
    private void WebViewControl_OnContentElementPressed(UCWebViewWrapper iSender, string iElementID)
    {
      #region Variables

      const string METHOD_NAME = nameof(WebViewControl_OnContentElementPressed) + "(" + nameof(XAWebView2) + "." + nameof(UCWebViewWrapper) + ", " + nameof(System) + "." + nameof(String) + ")";
      object[,] PARAMS = { { nameof(iSender), iSender }, { nameof(iElementID), iElementID } };
      CException BEFORE_ERROR = null;
      CException AFTER_ERROR = null;
      Exception ERROR = null;

      #endregion

      #region Body

      #region Entering

      try
      {
        BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, this, typeof(UCWebView), METHOD_NAME, ref BEFORE_ERROR);

        #endregion
        #region Exiting

        // The element ID from the page is forwarded unchanged to OnContentElementPressed
        // subscribers.
        OnContentElementPressedInvoke(iElementID);
      }
      catch (Exception EXCEPTION)
      {
        ERROR = EXCEPTION;
      }

      AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, this, ERROR, BEFORE_ERROR, PARAMS, AFTER_ERROR);

      #endregion

      #endregion
    }

    /// <summary>
    /// Invokes after content height of Web page is changed.
    /// </summary>
    private void WebViewControl_OnContentHeightChanged(UCWebViewWrapper iSender, double iContentHeight)
    {
      #region Variables

      const string METHOD_NAME = nameof(WebViewControl_OnContentHeightChanged) + "(" + nameof(XAWebView2) + "." + nameof(UCWebViewWrapper) + ", " + nameof(System) + "." + nameof(Double) + ")";
      object[,] PARAMS = { { nameof(iSender), iSender }, { nameof(iContentHeight), iContentHeight } };
      CException BEFORE_ERROR = null;
      CException AFTER_ERROR = null;
      Exception ERROR = null;

      #endregion

      #region Body

      #region Entering

      try
      {
        BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, this, typeof(UCWebView), METHOD_NAME, ref BEFORE_ERROR);

        #endregion
        #region Exiting

        // Example: a reported height of 480 is stored as 482, since CONTENT_HEIGHT_ACCURACY is 2.
        // The stored value is also what ContentHeightGet returns and what Navigate replays for
        // equal content.
        mdblContentHeight = iContentHeight + CONTENT_HEIGHT_ACCURACY;
        // Subscribers receive the padded height, not the raw value from the wrapper.
        OnContentHeightChangedInvoke(mdblContentHeight.Value);
      }
      catch (Exception EXCEPTION)
      {
        ERROR = EXCEPTION;
      }

      AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, this, ERROR, BEFORE_ERROR, PARAMS, AFTER_ERROR);

      #endregion

      #endregion
    }

    /// <summary>
    /// Processing scroll event of WebView.
    /// </summary>
    /// <param name="iX"> Horizontal position of a scroll. </param>
    /// <param name="iY"> Vertical position of a scroll. </param>
    private void WebViewControl_OnScroll(UCWebViewWrapper iSender, int iX, int iY)
    {
      #region Variables

      const string METHOD_NAME = nameof(WebViewControl_OnScroll) + "(" + nameof(XAWebView2) + "." + nameof(UCWebViewWrapper) + ", " + nameof(System) + "." + nameof(Int32) + ", " + nameof(System) + "." + nameof(Int32) + ")";
      object[,] PARAMS = { { nameof(iSender), iSender }, { nameof(iX), iX }, { nameof(iY), iY } };
      CException BEFORE_ERROR = null;
      CException AFTER_ERROR = null;
      Exception ERROR = null;

      #endregion

      #region Body

      #region Entering

      try
      {
        BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, this, typeof(UCWebView), METHOD_NAME, ref BEFORE_ERROR);

        #endregion
        #region Exiting

        // Scroll coordinates are passed on unchanged, with this control as sender instead of the
        // wrapper.
        OnScrollInvoke(iX, iY);
      }
      catch (Exception EXCEPTION)
      {
        ERROR = EXCEPTION;
      }

      AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, this, ERROR, BEFORE_ERROR, PARAMS, AFTER_ERROR);

      #endregion

      #endregion
    }

    /// <summary>
    /// Change size and position of the control and WebView. The size is kept for later navigations.
    /// </summary>
    /// <param name="iWidth"> In DIP (Device Independent Pixel). </param>
    /// <param name="iHeight"> In DIP (Device Independent Pixel). </param>
    public override void Resize(double iWidth, double iHeight)
    {
      #region Variables

      const string METHOD_NAME = nameof(Resize) + "(" + nameof(System) + "." + nameof(Double) + ", " + nameof(System) + "." + nameof(Double) + ")";
      object[,] PARAMS = { { nameof(iWidth), iWidth }, { nameof(iHeight), iHeight } };
      CException BEFORE_ERROR = null;
      CException AFTER_ERROR = null;
      Exception ERROR = null;

      #endregion

      #region Body

      #region Entering

      try
      {
        BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, this, typeof(UCWebView), METHOD_NAME, ref BEFORE_ERROR);

        #endregion
        #region Exiting

        // Remembered so that Navigate can reapply the same size to the wrapper after loading new
        // content.
        mclsSize = new SSize(iWidth, iHeight);
        InternalResize(iWidth, iHeight);
      }
      catch (Exception EXCEPTION)
      {
        ERROR = EXCEPTION;
      }

      AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, this, ERROR, BEFORE_ERROR, PARAMS, AFTER_ERROR);

      #endregion

      #endregion
    }

    /// <summary>
    /// Navigate to specified Web content.
    /// </summary>
    public void Navigate(SWebContent iContent)
    {
      #region Variables

      const string METHOD_NAME = nameof(Navigate) + "(" + nameof(AIPortableApplicationService1) + "." + nameof(SWebContent) + ")";
      object[,] PARAMS = { { nameof(iContent), iContent } };
      CException BEFORE_ERROR = null;
      CException AFTER_ERROR = null;
      Exception ERROR = null;

      #endregion

      #region Body

      #region Entering

      try
      {
        BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, this, typeof(UCWebView), METHOD_NAME, ref BEFORE_ERROR);

        #endregion
        #region Exiting

        // Equality comes from CContentEqualityComparer, which tolerates some differences in static
        // files. When the content counts as the same, nothing is reloaded and the notifications
        // are raised from cached state instead.
        if (CContentEqualityComparer.Equals(mclsContent, iContent))
        {
          // Raised even though no load happened, so callers waiting for page-loaded after Navigate
          // still get it.
          OnPageLoadedInvoke();

          // The height is replayed only if the wrapper has already reported one; otherwise callers
          // receive only page-loaded here.
          if (mdblContentHeight.HasValue)
          {
            OnContentHeightChangedInvoke(mdblContentHeight.Value);
          }
        }
        else
        {
          // The cached mdblContentHeight is not cleared, so ContentHeightGet keeps returning the
          // previous page's height until the wrapper reports a new one.
          mclsContent = iContent;
          mclsWebViewControl.Navigate(mclsContent);

          // Without an earlier Resize call no size is known, and no resize is done here.
          if (mclsSize.HasValue)
          {
            // Reapplies the stored size, which also repeats the scale factor and the
            // content-height request in InternalResize.
            InternalResize(mclsSize.Value.Width, mclsSize.Value.Height);
          }
        }
      }
      catch (Exception EXCEPTION)
      {
        ERROR = EXCEPTION;
      }

      AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, this, ERROR, BEFORE_ERROR, PARAMS, AFTER_ERROR);

      #endregion

      #endregion
    }

    /// <summary>
    /// Returns actual content height.
    /// </summary>
    /// <returns> Null, if the content height is not calculated yet. </returns>
    public double? ContentHeightGet()
    {
      #region Variables

      const string METHOD_NAME = nameof(ContentHeightGet) + "()";
      object[,] PARAMS = null;
      CException BEFORE_ERROR = null;
      CException AFTER_ERROR = null;
      Exception ERROR = null;
      double? RESULT = default;

      #endregion

      #region Body

      #region Entering

      try
      {
        BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, this, typeof(UCWebView), METHOD_NAME, ref BEFORE_ERROR);

        #endregion
        #region Exiting

        // Returns the padded value from the last height notification, or null if none has arrived
        // yet.
        RESULT = mdblContentHeight;
      }
      catch (Exception EXCEPTION)
      {
        ERROR = EXCEPTION;
      }

      AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, this, ERROR, BEFORE_ERROR, PARAMS, AFTER_ERROR);

      #endregion

      return RESULT;

      #endregion
    }

    /// <summary>
    /// Change size and position of the control and WebView.
    /// </summary>
    /// <param name="iWidth"> In DIP (Device Independent Pixel). </param>
    /// <param name="iHeight"> In DIP (Device Independent Pixel). </param>
    private void InternalResize(double iWidth, double iHeight)
    {
      #region Variables

      const string METHOD_NAME = nameof(InternalResize) + "(" + nameof(System) + "." + nameof(Double) + ", " + nameof(System) + "." + nameof(Double) + ")";
      object[,] PARAMS = { { nameof(iWidth), iWidth }, { nameof(iHeight), iHeight } };
      CException BEFORE_ERROR = null;
      CException AFTER_ERROR = null;
      Exception ERROR = null;

      #endregion

      #region Body

      #region Entering

      try
      {
        BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, this, typeof(UCWebView), METHOD_NAME, ref BEFORE_ERROR);

        #endregion
        #region Exiting

        // Resize may run before SettingsApply or after disposal, when there is no wrapper; the
        // call then does nothing apart from Resize storing the size.
        if (mclsWebViewControl != null)
        {
          // The wrapper always fills the container from its top-left corner at the full given
          // size.
          mclsWebViewControl.SizeAndPositionSet(0, 0, iWidth, iHeight);

          // mclsSettings is not null whenever the wrapper exists, because SettingsApply assigns it
          // before creating the wrapper.
          if (mclsSettings.FontScaling)
          {
            // The scale factor is the converted value of one height unit from CUnitConverter.
            // Without FontScaling no scale factor is set here.
            double SCALE_FACTOR = CUnitConverter.HeightBaseToLogPixelsConvert(1);
            mclsWebViewControl.ScaleFactorSet(SCALE_FACTOR);
          }

          // The return value is not used. The cached height changes only through the wrapper's
          // OnContentHeightChanged notification.
          mclsWebViewControl.ContentHeightGet();
        }
      }
      catch (Exception EXCEPTION)
      {
        ERROR = EXCEPTION;
      }

      AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, this, ERROR, BEFORE_ERROR, PARAMS, AFTER_ERROR);

      #endregion

      #endregion
    }

    /// <summary>
    /// Sets scroll position.
    /// </summary>
    public void ScrollPositionSet(int iX, int iY)
    {
      #region Variables

      const string METHOD_NAME = nameof(ScrollPositionSet) + "(" + nameof(System) + "." + nameof(Int32) + ", " + nameof(System) + "." + nameof(Int32) + ")";
      object[,] PARAMS = { { nameof(iX), iX }, { nameof(iY), iY } };
      CException BEFORE_ERROR = null;
      CException AFTER_ERROR = null;
      Exception ERROR = null;

      #endregion

      #region Body

      #region Entering

      try
      {
        BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, this, typeof(UCWebView), METHOD_NAME, ref BEFORE_ERROR);

        #endregion
        #region Exiting

        // Uses the wrapper directly with no null check, so it needs a wrapper created by
        // SettingsApply and not yet disposed.
        mclsWebViewControl.ScrollPositionSet(iX, iY);
      }
      catch (Exception EXCEPTION)
      {
        ERROR = EXCEPTION;
      }

      AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, this, ERROR, BEFORE_ERROR, PARAMS, AFTER_ERROR);

      #endregion

      #endregion
    }

    /// <summary>
    /// Returns scroll position.
    /// </summary>
    public SPoint ScrollPositionGet()
    {
      #region Variables

      const string METHOD_NAME = nameof(ScrollPositionGet) + "()";
      object[,] PARAMS = null;
      CException BEFORE_ERROR = null;
      CException AFTER_ERROR = null;
      Exception ERROR = null;
      SPoint RESULT = default;

      #endregion

      #region Body

      #region Entering

      try
      {
        BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, this, typeof(UCWebView), METHOD_NAME, ref BEFORE_ERROR);

        #endregion
        #region Exiting

        // If the wrapper call throws, the exception is caught and RESULT stays default(SPoint).
        RESULT = mclsWebViewControl.ScrollPositionGet();
      }
      catch (Exception EXCEPTION)
      {
        ERROR = EXCEPTION;
      }

      AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, this, ERROR, BEFORE_ERROR, PARAMS, AFTER_ERROR);

      #endregion

      return RESULT;

      #endregion
    }

    /// <summary>
    /// Call event <see cref="OnContentHeightChanged"/>.
    /// </summary>
    private void OnContentHeightChangedInvoke(double iContentHeight)
    {
      #region Variables

      const string METHOD_NAME = nameof(OnContentHeightChangedInvoke) + "(" + nameof(System) + "." + nameof(Double) + ")";
      object[,] PARAMS = { { nameof(iContentHeight), iContentHeight } };
      CException BEFORE_ERROR = null;
      CException AFTER_ERROR = null;
      Exception ERROR = null;

      #endregion

      #region Body

      #region Entering

      try
      {
        BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, this, typeof(UCWebView), METHOD_NAME, ref BEFORE_ERROR);

        #endregion
        #region Exiting

        if (OnContentHeightChanged != null)
        {
          // Subscribers receive this control as sender, not the wrapper that raised the original
          // notification.
          CodeInCompositeErrorExecute(() => OnContentHeightChanged(this, iContentHeight));
        }
      }
      catch (Exception EXCEPTION)
      {
        ERROR = EXCEPTION;
      }

      AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, this, ERROR, BEFORE_ERROR, PARAMS, AFTER_ERROR);

      #endregion

      #endregion
    }

    /// <summary>
    /// Call event <see cref="OnContentElementPressed"/>.
    /// </summary>
    private void OnContentElementPressedInvoke(string iElementID)
    {
      #region Variables

      const string METHOD_NAME = nameof(OnContentElementPressedInvoke) + "(" + nameof(System) + "." + nameof(String) + ")";
      object[,] PARAMS = { { nameof(iElementID), iElementID } };
      CException BEFORE_ERROR = null;
      CException AFTER_ERROR = null;
      Exception ERROR = null;

      #endregion

      #region Body

      #region Entering

      try
      {
        BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, this, typeof(UCWebView), METHOD_NAME, ref BEFORE_ERROR);

        #endregion
        #region Exiting

        if (OnContentElementPressed != null)
        {
          // The null test just above covers the case of no subscribers; the call itself goes
          // through CodeInCompositeErrorExecute.
          CodeInCompositeErrorExecute(() => OnContentElementPressed(this, iElementID));
        }
      }
      catch (Exception EXCEPTION)
      {
        ERROR = EXCEPTION;
      }

      AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, this, ERROR, BEFORE_ERROR, PARAMS, AFTER_ERROR);

      #endregion

      #endregion
    }

    /// <summary>
    /// Processing scroll event of WebView.
    /// </summary>
    /// <param name="iX"> Horizontal position of a scroll. </param>
    /// <param name="iY"> Vertical position of a scroll. </param>
    private void OnScrollInvoke(int iX, int iY)
    {
      #region Variables

      const string METHOD_NAME = nameof(OnScrollInvoke) + "(" + nameof(System) + "." + nameof(Int32) + ", " + nameof(System) + "." + nameof(Int32) + ")";
      object[,] PARAMS = { { nameof(iX), iX }, { nameof(iY), iY } };
      CException BEFORE_ERROR = null;
      CException AFTER_ERROR = null;
      Exception ERROR = null;

      #endregion

      #region Body

      #region Entering

      try
      {
        BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, this, typeof(UCWebView), METHOD_NAME, ref BEFORE_ERROR);

        #endregion
        #region Exiting

        if (OnScroll != null)
        {
          // Raised only when OnScroll has subscribers; the coordinates are the ones the wrapper
          // reported.
          CodeInCompositeErrorExecute(() => OnScroll(this, iX, iY));
        }
      }
      catch (Exception EXCEPTION)
      {
        ERROR = EXCEPTION;
      }

      AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, this, ERROR, BEFORE_ERROR, PARAMS, AFTER_ERROR);

      #endregion

      #endregion
    }

    /// <summary>
    /// Handler of possible error.
    /// </summary>
    /// <param name="iException"> Exception, that has occurred. </param>
    private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
    {
      #region Variables

      const string METHOD_NAME = nameof(Handler_OnErrorOccurred) + "(" + nameof(GalroRio) + "." + nameof(IExceptionHandle) + ", " + nameof(GalroRio) + "." + nameof(CException) + ")";
      object[,] PARAMS = { { nameof(iSender), iSender }, { nameof(iException), iException } };
      CException BEFORE_ERROR = null;
      CException AFTER_ERROR = null;
      Exception ERROR = null;

      #endregion

      #region Body

      #region Entering

      try
      {
        BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, this, typeof(UCWebView), METHOD_NAME, ref BEFORE_ERROR);

        #endregion
        #region Exiting

        // Passes the wrapper's error on to OnErrorOccurredNotIsolationHandle with this control as
        // sender, so the error is reported as coming from UCWebView.
        OnErrorOccurredNotIsolationHandle(this, iException);
      }
      catch (Exception EXCEPTION)
      {
        ERROR = EXCEPTION;
      }

      AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, this, ERROR, BEFORE_ERROR, PARAMS, AFTER_ERROR);

      #endregion

      #endregion
    }

    /// <summary>
    /// Releases the wrapper created by SettingsApply.
    /// </summary>
    void IChildObjectsDisposeMethod.ChildObjectsDispose()
    {
      #region Variables

      const string METHOD_NAME = nameof(IChildObjectsDisposeMethod) + "." + nameof(IChildObjectsDisposeMethod.ChildObjectsDispose) + "()";
      object[,] PARAMS = null;
      CException BEFORE_ERROR = null;
      CException AFTER_ERROR = null;
      Exception ERROR = null;

      #endregion

      #region Body

      #region Entering

      try
      {
        BeforeBodyProcess(MethodErrorHandleTypesEnum.ChildObjectsDisposeHandler, this, typeof(UCWebView), METHOD_NAME, ref BEFORE_ERROR);

        #endregion
        #region Exiting

        // The second argument is true here; its meaning is defined by ObjectDispose.
        ObjectDispose(mclsWebViewControl, true);
        // Clearing the field makes InternalResize skip its work, and lets a later SettingsApply
        // build and wire a new wrapper.
        mclsWebViewControl = null;
      }
      catch (Exception EXCEPTION)
      {
        ERROR = EXCEPTION;
      }

      AfterBodyProcess(MethodErrorHandleTypesEnum.ChildObjectsDisposeHandler, this, ERROR, BEFORE_ERROR, PARAMS, AFTER_ERROR);

      #endregion

      #endregion
    }

    #endregion

    #region Events

    /// <summary>
    /// Delegate for event <see cref="OnPageLoaded"/>.
    /// </summary>
    public delegate void OnPageLoadedDelegate(UCWebView iSender);

    /// <summary>
    /// Invokes after Web page is fully loaded.
    /// </summary>
    public event OnPageLoadedDelegate OnPageLoaded;

    /// <summary>
    /// Delegate for event <see cref="OnContentElementPressed"/>.
    /// </summary>
    /// <param name="iElementID"> ID of Web element. It is necaessary to define ID to element, to specify element in this event. </param>
    public delegate void OnContentElementPressedDelegate(UCWebView iSender, string iElementID);

    /// <summary>
    /// Invokes after content element of Web page is pressed.
    /// </summary>
    public event OnContentElementPressedDelegate OnContentElementPressed;

    /// <summary>
    /// Delegate for the event <see cref="OnContentHeightChanged"/>.
    /// </summary>
    public delegate void OnContentHeightChangedDelegate(UCWebView iSender, double iContentHeight);

    /// <summary>
    /// Invokes after content height of Web page is changed.
    /// </summary>
    public event OnContentHeightChangedDelegate OnContentHeightChanged;

    /// <summary>
    /// Delegate for the event <see cref="OnScroll"/>.
    /// </summary>
    /// <param name="iX"> Horizontal position of a scroll. </param>
    /// <param name="iY"> Vertical position of a scroll. </param>
    public delegate void OnScrollDelegate(UCWebView iSender, int iX, int iY);

    /// <summary>
    /// Invokes after WebView is scrolled.
    /// </summary>
    public event OnScrollDelegate OnScroll;

    #endregion
  }
}
