/*
 * A Xamarin.Forms view that stores a rounded-rectangle settings object and passes it to whichever
 * platform renderer is currently attached. Most members share one pattern:
 * CExceptionService.BeforeBodyProcess, then the body inside try, with any caught exception stored
 * rather than rethrown, then AfterBodyProcess, which receives that exception, the method name and
 * the named arguments. SettingsApply validates gradient data, stores the settings and pushes them
 * to the renderer when one exists. RendererAttached swaps that renderer and moves the error
 * subscription with it. Errors from the renderer return through Handler_OnErrorOccurred.
 */
using GalroRio;
using AIPortableService2;
using SolneDex;
using System;
using System.Text;
using Xamarin.Forms;

namespace XARoundedRect1
{
   /// <summary>
/// Контрол скруглённого прямоугольника.
/// </summary>
public class UCRoundedRect : View, IRendererClient, IExceptionHandle, IDisposable, IChildObjectsDisposeMethod
{
    /// <summary>
    /// Read only by Dispose here, so Dispose does nothing until something sets it true through
    /// IsInitialized.
    /// </summary>
    private bool mblnIsInitialized;
    /// <summary>
    /// Last accepted settings; stays null until a SettingsApply call gets past validation.
    /// </summary>
    private SRoundedRectSettings mclsSettings;
    /// <summary>
    /// Set only by RendererAttached; while it is null, SettingsApply just stores the settings.
    /// </summary>
    private IRoundedRectRenderer mclsRenderer;
    /// <summary>
    /// Both flags are set once and never cleared, and only decide whether the diagnostic report in
    /// RendererAttached is sent.
    /// </summary>
    private bool mblnRendererWasAttached;
    private bool mblnRendererWasDetached;
    
    /// <summary>
    /// Инициализировался ли в принципе этот компонент.
    /// </summary>
    public bool IsInitialized { get { return mblnIsInitialized; } set { mblnIsInitialized = value; } }
    /// <summary>
    /// Raised through the explicit IExceptionHandle.OnErrorOccuredInvoke member with this control
    /// as sender.
    /// </summary>
    public event OnErrorOccurredDelegate OnErrorOccurred;
    /// <summary>
    /// The explicit IExceptionHandle members let code holding the interface raise, read, subscribe
    /// to and unsubscribe from OnErrorOccurred.
    /// </summary>
    void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
    {
        OnErrorOccurred.Invoke(this, iException);
    }
    OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet()
    {
        // Returns the current delegate, which is null while nothing is subscribed.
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
    /// Disposal is handed to CExceptionService.DisposeProcess with this control and a null second
    /// argument, and only when mblnIsInitialized is true.
    /// </summary>
    public void Dispose()
    {
        if (mblnIsInitialized)
        {
            CExceptionService.DisposeProcess(this, null);
        }
    }
    /// <summary>
    /// The finalizer also delegates, to DestructorProcess.
    /// </summary>
    ~UCRoundedRect()
    {
        CExceptionService.DestructorProcess(this);
    }

    /// <summary>
    /// Инициализирует новый экземпляр контрола.
    /// </summary>
    public UCRoundedRect()
    {
        // These locals feed AfterBodyProcess: the interface to report through, named arguments
        // (null because the constructor takes none), the type and the method signature as text.
        IExceptionHandle lclsErrorHandleInterface = this;
        object[,] llngErrorHandleInterfaceAdditionalParameters = null;
        Type lclsCallerType = typeof(UCRoundedRect);
        string lstrMethodName = "UCRoundedRect()";
        Exception lobjException = null;
        CException lclsMethodException = null;
        CException lclsErrorHandleInterfaceAdditionalsException = null;

        try
        {
            // BeforeBodyProcess may hand back a composite exception through the out argument,
            // which is then passed on to AfterBodyProcess.
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, lclsErrorHandleInterface, lclsCallerType, lstrMethodName, out lclsErrorHandleInterfaceAdditionalsException);
            
        }
        catch (Exception iException)
        {
            // Storing the exception instead of rethrowing means AfterBodyProcess runs after both
            // success and failure and decides what happens next.
            lobjException = iException;
        }

        // lclsMethodException is never assigned here, so it always reaches AfterBodyProcess as
        // null.
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, lclsErrorHandleInterface, lobjException, lclsErrorHandleInterfaceAdditionalsException, llngErrorHandleInterfaceAdditionalParameters, lclsMethodException);
    }
    /// <summary>
    /// Прозрачность элемента управления
    /// </summary>
    public new double Opacity
    {
	// The new modifier hides View.Opacity, so only callers holding a UCRoundedRect reference pass
	// through this wrapper; a View or VisualElement reference reaches the base property directly.
	get
	{
		IExceptionHandle lclsErrorHandleInterface = this;
		object[,] llngErrorHandleInterfaceAdditionalParameters = null;
		Type lclsCallerType = typeof(UCRoundedRect);
		string lstrMethodName = "get_Opacity()";
		// If reading fails, the default of 0 is what gets returned.
		double lret = 0;
		Exception lobjException = null;
		CException lclsMethodException = null;
		CException lclsErrorHandleInterfaceAdditionalsException = null;

		try
		{
			CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NonVirtualMethod, lclsErrorHandleInterface, lclsCallerType, lstrMethodName, out lclsErrorHandleInterfaceAdditionalsException);

				lret = base.Opacity;

		}
		catch (Exception iException)
		{
			lobjException = iException;
		}
		CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NonVirtualMethod, lclsErrorHandleInterface, lobjException, lclsErrorHandleInterfaceAdditionalsException, llngErrorHandleInterfaceAdditionalParameters, lclsMethodException);

		return lret;
	}

		set
	{
		IExceptionHandle lclsErrorHandleInterface = this;
		// The incoming value is recorded as a named argument for AfterBodyProcess.
		object[,] llngErrorHandleInterfaceAdditionalParameters = new object[,] { { "value", value } };
		Type lclsCallerType = typeof(UCRoundedRect);
		string lstrMethodName = "set_Opacity(System.Double)";
		Exception lobjException = null;
		CException lclsMethodException = null;
		CException lclsErrorHandleInterfaceAdditionalsException = null;

		try
		{
			CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NonVirtualMethod, lclsErrorHandleInterface, lclsCallerType, lstrMethodName, out lclsErrorHandleInterfaceAdditionalsException);

				// Assigns only when the value differs, so repeating the same opacity skips the
				// base setter.
				if (base.Opacity != value)
				{
					base.Opacity = value;
				}

		}
		catch (Exception iException)
		{
			lobjException = iException;
		}
		CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NonVirtualMethod, lclsErrorHandleInterface, lobjException, lclsErrorHandleInterfaceAdditionalsException, llngErrorHandleInterfaceAdditionalParameters, lclsMethodException);
	}

    }

    /// <summary>
    /// Видимость элемента управления.
    /// </summary>
    public new bool IsVisible
    {
	get
	{
		IExceptionHandle lclsErrorHandleInterface = this;
		object[,] llngErrorHandleInterfaceAdditionalParameters = null;
		Type lclsCallerType = typeof(UCRoundedRect);
		string lstrMethodName = "get_IsVisible()";
		// If reading fails, false is returned.
		bool lret = false;
		Exception lobjException = null;
		CException lclsMethodException = null;
		CException lclsErrorHandleInterfaceAdditionalsException = null;

		try
		{
			CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NonVirtualMethod, lclsErrorHandleInterface, lclsCallerType, lstrMethodName, out lclsErrorHandleInterfaceAdditionalsException);

				lret = base.IsVisible;

		}
		catch (Exception iException)
		{
			lobjException = iException;
		}
		CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NonVirtualMethod, lclsErrorHandleInterface, lobjException, lclsErrorHandleInterfaceAdditionalsException, llngErrorHandleInterfaceAdditionalParameters, lclsMethodException);

		return lret;
	}

		set
	{
		IExceptionHandle lclsErrorHandleInterface = this;
		object[,] llngErrorHandleInterfaceAdditionalParameters = new object[,] { { "value", value } };
		Type lclsCallerType = typeof(UCRoundedRect);
		string lstrMethodName = "set_IsVisible(System.Boolean)";
		Exception lobjException = null;
		CException lclsMethodException = null;
		CException lclsErrorHandleInterfaceAdditionalsException = null;

		try
		{
			CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NonVirtualMethod, lclsErrorHandleInterface, lclsCallerType, lstrMethodName, out lclsErrorHandleInterfaceAdditionalsException);

				// The same compare-before-assign as Opacity.
				if (base.IsVisible != value)
				{
					base.IsVisible = value;
				}

		}
		catch (Exception iException)
		{
			lobjException = iException;
		}
		CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NonVirtualMethod, lclsErrorHandleInterface, lobjException, lclsErrorHandleInterfaceAdditionalsException, llngErrorHandleInterfaceAdditionalParameters, lclsMethodException);
	}

    }

    /// <summary>
    /// Данный метод перезаписывает настройки прямоугольника.
    /// </summary>
    public void SettingsApply(SRoundedRectSettings iSettings)
    {
        IExceptionHandle lclsErrorHandleInterface = this;
        // The settings object is recorded as the only named argument.
        object[,] llngErrorHandleInterfaceAdditionalParameters = new object[,] { { "iSettings", iSettings} };
        Type lclsCallerType = typeof(UCRoundedRect);
        string lstrMethodName = "SettingsApply(XARoundedRect1.SRoundedRectSettings)";
        Exception lobjException = null;
        CException lclsMethodException = null;
        CException lclsErrorHandleInterfaceAdditionalsException = null;

        try
        {
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NonVirtualMethod, lclsErrorHandleInterface, lclsCallerType, lstrMethodName, out lclsErrorHandleInterfaceAdditionalsException);
            // A null iSettings throws here; it is caught and reported, and both the stored
            // settings and the renderer stay unchanged. When HasGradient is false, the gradient
            // lists are not checked at all.
            if (iSettings.HasGradient)
            {
	            // Either list missing triggers SystemExceptionThrow with a message only.
	            if (iSettings.GradientColors == null || iSettings.GradientStops == null)
	            {
		            CExceptionService.SystemExceptionThrow("Указан флаг градиента, но не указаны параметры градиента.");
	            }
	            else
	            {
		            // Example: 3 colors and 2 stops reach SystemExceptionThrow with both counts as
		            // name-value pairs; 3 and 3 pass on.
		            if (iSettings.GradientColors.Count != iSettings.GradientStops.Count)
		            {
			            CExceptionService.SystemExceptionThrow("Списки цветов и точек градиента имеют разную длину.", "iSettings.GradientColors.Count", iSettings.GradientColors.Count, "iSettings.GradientStops.Count", iSettings.GradientStops.Count);
		            }
	            }
            }
            // The reference is stored as it is, so the renderer and later SettingsGet callers see
            // the caller's own object.
            mclsSettings = iSettings;
            // Nothing in this control resends the settings to a renderer attached later.
            if (mclsRenderer != null)
            {
        	    mclsRenderer.SettingsChanged(mclsSettings);
            }

        }
        catch (Exception iException)
        {
            lobjException = iException;
        }
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NonVirtualMethod, lclsErrorHandleInterface, lobjException, lclsErrorHandleInterfaceAdditionalsException, llngErrorHandleInterfaceAdditionalParameters, lclsMethodException);
    }
    /// <summary>
    /// Возвращает текущие настройки.
    /// </summary>
    public SRoundedRectSettings SettingsGet()
    {
        IExceptionHandle lclsErrorHandleInterface = this;
        object[,] llngErrorHandleInterfaceAdditionalParameters = null;
        Type lclsCallerType = typeof(UCRoundedRect);
        string lstrMethodName = "SettingsGet()";
        SRoundedRectSettings lret = null;
        Exception lobjException = null;
        CException lclsMethodException = null;
        CException lclsErrorHandleInterfaceAdditionalsException = null;

        try
        {
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NonVirtualMethod, lclsErrorHandleInterface, lclsCallerType, lstrMethodName, out lclsErrorHandleInterfaceAdditionalsException);
            // Returns the stored reference, or null before any successful SettingsApply.
            lret = mclsSettings;

        }
        catch (Exception iException)
        {
            lobjException = iException;
        }
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NonVirtualMethod, lclsErrorHandleInterface, lobjException, lclsErrorHandleInterfaceAdditionalsException, llngErrorHandleInterfaceAdditionalParameters, lclsMethodException);
        return lret;
    }
    /// <summary>
    /// Receives the new renderer on attach and null on detach. A non-null argument must also
    /// implement IRoundedRectRenderer, or the final cast throws and the exception is reported
    /// through AfterBodyProcess.
    /// </summary>
    void IRendererClient.RendererAttached(IExceptionHandle iRenderer)
    {
        IExceptionHandle lclsErrorHandleInterface = this;
        object[,] llngErrorHandleInterfaceAdditionalParameters = new object[,] { { "iRenderer", iRenderer} };
        Type lclsCallerType = typeof(UCRoundedRect);
        string lstrMethodName = "IRendererClient.RendererAttached(GalroRio.IExceptionHandle)";
        Exception lobjException = null;
        CException lclsMethodException = null;
        CException lclsErrorHandleInterfaceAdditionalsException = null;

        try
        {
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NonVirtualMethod, lclsErrorHandleInterface, lclsCallerType, lstrMethodName, out lclsErrorHandleInterfaceAdditionalsException);
            
			// The diagnostic report needs a mobile runtime, an earlier attach and the application
			// parameter RoundedRectLog equal to 1.
			if (CExceptionService.RuntimeType == RuntimeTypesEnum.Mobile && mblnRendererWasAttached && CApplication.ApplicationParameterTryGet<long>("RoundedRectLog") == 1L)
			{
				var lclsState = CAdManager.StateGet();
				// It also needs more full-screen show timestamps than close timestamps, or a
				// detach that has already happened.
				if (lclsState.FullScreenShowTimestamps.Count > lclsState.FullScreenCloseTimestamps.Count || mblnRendererWasDetached)
				{
					// The text holds a UTC timestamp, the incoming renderer's IsInitialized (null
					// when detaching) and the current stack as text.
					string lstrString = DateTime.UtcNow.ToLogString(false) + Environment.NewLine + "iRenderer: " + (iRenderer == null ? (bool?)null : iRenderer.IsInitialized) + Environment.NewLine + CExceptionService.CurrentStackStringViewGet();
					// Line breaks are normalized to CRLF before encoding.
					lstrString = lstrString.Replace(Environment.NewLine, "\r\n");
					// The text is UTF-8 encoded, compressed with CZip and sent through an
					// asynchronous HTTP request with a null third argument; nothing waits for the
					// result here.
					byte[] lbytData = Encoding.UTF8.GetBytes(lstrString);
					lbytData = CZip.DataCompress(lbytData, false);
					CRequestManager.AsyncHTTPRequestExecute("http://log-host.example/Polyglot/log.vax", lbytData, null);
				}
			}
            // The handler is subscribed on the new renderer before that renderer is stored.
            if (iRenderer != null)
            {
	            mblnRendererWasAttached = true;
	            iRenderer.OnErrorOccurredSubscribe(Handler_OnErrorOccurred);
            }
            else
            {
	            // On detach, the handler is removed from the previously stored renderer, and the
	            // stored renderer then becomes null.
	            mblnRendererWasDetached = true;
	            ((IExceptionHandle)mclsRenderer).OnErrorOccurredUnSubscribe(Handler_OnErrorOccurred);
            }
            // Storing the renderer last keeps the old one available for unsubscribing in the
            // detach branch.
            mclsRenderer = (IRoundedRectRenderer)iRenderer;

        }
        catch (Exception iException)
        {
            lobjException = iException;
        }
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NonVirtualMethod, lclsErrorHandleInterface, lobjException, lclsErrorHandleInterfaceAdditionalsException, llngErrorHandleInterfaceAdditionalParameters, lclsMethodException);
    }
	/// <summary>
	/// Обрабатывает кастомное исключение в рендерере.
	/// </summary>
	private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
	{
		// Renderer errors are forwarded to OnErrorOccurredNotIsolationHandle with this control as
		// owner; the sender is only recorded as an argument.
		IExceptionHandle lclsErrorHandleInterface = this;
		object[,] llngErrorHandleInterfaceAdditionalParameters = new object[,] { { "iSender", iSender}, { "iException", iException} };
		Type lclsCallerType = typeof(UCRoundedRect);
		string lstrMethodName = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";
		Exception lobjException = null;
		CException lclsMethodException = null;
		CException lclsErrorHandleInterfaceAdditionalsException = null;

		try
		{
			// This handler is registered under the OnErrorOccurredHandleMethod kind rather than as
			// an ordinary method.
			CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.OnErrorOccurredHandleMethod, lclsErrorHandleInterface, lclsCallerType, lstrMethodName, out lclsErrorHandleInterfaceAdditionalsException);
			
					CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);

		}
		catch (Exception lobjCaughtException)
		{
			lobjException = lobjCaughtException;
		}
		CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.OnErrorOccurredHandleMethod, lclsErrorHandleInterface, lobjException, lclsErrorHandleInterfaceAdditionalsException, llngErrorHandleInterfaceAdditionalParameters, lclsMethodException);
	}

		/// <summary>
		/// Removes the control from its parent through CXamarinUserControlLogic.
		/// </summary>
		void IChildObjectsDisposeMethod.ChildObjectsDispose()
	{
		IExceptionHandle lclsErrorHandleInterface = this;
		object[,] llngErrorHandleInterfaceAdditionalParameters = null;
		Type lclsCallerType = typeof(UCRoundedRect);
		string lstrMethodName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
		Exception lobjException = null;
		CException lclsMethodException = null;
		CException lclsErrorHandleInterfaceAdditionalsException = null;

		try
		{
			CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ChildObjectsDisposeMethod, lclsErrorHandleInterface, lclsCallerType, lstrMethodName, out lclsErrorHandleInterfaceAdditionalsException);

				// The inner try keeps a failed removal from aborting the method: the error is
				// added to the composite exception from BeforeBodyProcess, which AfterBodyProcess
				// then receives.
				try
				{
					CXamarinUserControlLogic.FromParentRemove(this);
				}
				catch (Exception iInnerException)
				{
					CExceptionService.CompositeExceptionElementAdd(lclsErrorHandleInterfaceAdditionalsException, iInnerException);
				}

		}
		catch (Exception iException)
		{
			lobjException = iException;
		}
		// Reports under the ChildObjectsDisposeMethod kind, together with any collected inner
		// failure.
		CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ChildObjectsDisposeMethod, lclsErrorHandleInterface, lobjException, lclsErrorHandleInterfaceAdditionalsException, llngErrorHandleInterfaceAdditionalParameters, lclsMethodException);
	}

    }
}
