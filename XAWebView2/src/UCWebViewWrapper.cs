/*
 * Hosts web content in a Xamarin.Forms WebView by handing all page work to a platform renderer
 * that attaches and detaches through IRendererClient.RendererAttached. Content and background
 * color set before a renderer exists are cached and replayed on attach, and each content push
 * clears the loaded flag and the last reported height. When the renderer reports a page load, the
 * stored scale factor is sent and the document height is requested by script. Replies come back as
 * JSON through the script callback and become element-press and height-change events. Every member
 * wraps its body in CExceptionService.BeforeBodyProcess and AfterBodyProcess, handing any caught
 * exception to the latter.
 */
namespace XAWebView2
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using GalroRio;
	using AIPortableApplicationService1;
	using AIPortableService2;
	using SolneDex;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;
	using Xamarin.Forms;

	public class UCWebViewWrapper : WebView, IRendererClient, IExceptionHandle, IDisposable, IChildObjectsDisposeMethod

	{
		#region Constants

		/// <summary>
		/// Value of callback JSON property "0" that routes a message to the event branch of
		/// Renderer_OnJSCallback.
		/// </summary>
		private const string EVENT_METHOD = "OnEventMethod";
		/// <summary>
		/// Value of property "0" that routes a message to the function-call branch, where the
		/// DocumentHeightGet reply is handled.
		/// </summary>
		private const string FUNCTION_CALL_METHOD = "OnFunctionCallMethod";

		/// <summary>
		/// Smallest change ScaleFactorSet acts on: going from 1.0 to 1.005 is ignored and 1.0 is
		/// kept, while 1.0 to 1.02 is stored and sent.
		/// </summary>
		private const double SCALE_FACTOR_MIN_DIFFERENCE = 0.01d;
		/// <summary>
		/// Smallest change in converted content height that raises OnContentHeightChanged; a height
		/// of 1001 followed by 1001.8 raises nothing.
		/// </summary>
		private const double CONTENT_HEIGHT_MIN_DIFFERENCE = 1d;

		#endregion

		// Mandatory - For Exception-Handling
		#region Fields

		private bool mblnIsInitialized;

		#endregion
		#region Public Methods

		/// <summary>
		/// Gate for Dispose; nothing in this class sets it to true, so it must be set through this
		/// property before Dispose does any work.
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

		#endregion
		// Mandatory - For Exception-Handling
		#region Events

		public event OnErrorOccurredDelegate OnErrorOccurred;

		void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
		{
			this.OnErrorOccurred.Invoke(this, iException);
		}

		OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet()
		{
			return this.OnErrorOccurred;
		}

		void IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
		{
			this.OnErrorOccurred += iOnErrorOccurredHandler;
		}

		void IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
		{
			this.OnErrorOccurred -= iOnErrorOccurredHandler;
		}

		#endregion
		// Mandatory - For Exception-Handling
		#region Public Methods

		public void Dispose()
		{
			// Dispose does nothing unless IsInitialized was set to true.
			if (this.mblnIsInitialized)
			{
				CExceptionService.DisposeProcess(this, null);
			} // if (this.mblnIsInitialized)
		}

		#endregion
		// Mandatory - For Exception-Handling
		#region Destructor

		~UCWebViewWrapper()
		{
			CExceptionService.DestructorProcess(this);
		}

		#endregion

		/// <summary>
		/// This nested delegate hides the namespace-level OnScrollDelegate inside the class, so the
		/// public OnScroll event passes the wrapper itself as sender, while the renderer's OnScroll
		/// uses the object-typed namespace delegate.
		/// </summary>
		public delegate void OnScrollDelegate(UCWebViewWrapper iSender, int iX, int iY);
		public event OnPageLoadedDelegate OnPageLoaded;
		public event OnScrollDelegate OnScroll;

		/// <summary>
		/// Raised with the element identifier carried by an OnElementClick event message.
		/// </summary>
		public delegate void OnContentElementPressedDelegate(UCWebViewWrapper iSender, string iElementID);
		public event OnContentElementPressedDelegate OnContentElementPressed;

		/// <summary>
		/// The height passed here is the value converted in Renderer_OnJSCallback, not the raw
		/// number sent by the page.
		/// </summary>
		public delegate void OnContentHeightChangedDelegate(UCWebViewWrapper iSender, double iContentHeight);
		public event OnContentHeightChangedDelegate OnContentHeightChanged;

		/// <summary>
		/// Attached renderer, or null before the first attach and after a detach; several
		/// operations are skipped or deferred while it is null.
		/// </summary>
		private IWebViewRenderer mclsRenderer;

		/// <summary>
		/// Last content passed to Navigate, kept so it can be pushed again when a renderer attaches
		/// later.
		/// </summary>
		private SWebContent mclsContent;

		/// <summary>
		/// Background color captured while no renderer is attached; null means no change was seen
		/// then, so nothing is replayed on attach.
		/// </summary>
		private Color? mclsBackgroundColor;

		/// <summary>
		/// True from the renderer's page-loaded notification until the next content push;
		/// ScaleFactorSet and ContentHeightGet send script only while it is true.
		/// </summary>
		private bool mblnContentLoaded;

		/// <summary>
		/// Desired scale factor, starting at 1, sent to the page on each page load and on each
		/// accepted change after a load.
		/// </summary>
		private double mdblScaleFactor;

		/// <summary>
		/// Last converted height reported for the current page; null makes the next height reply be
		/// reported whatever its value.
		/// </summary>
		private double? mdblContentHeight;

		/// <summary>
		/// Starts with scale 1, nothing loaded and no known height; the renderer and content arrive
		/// later through RendererAttached and Navigate.
		/// </summary>
		public UCWebViewWrapper()
		{
			IExceptionHandle lclsThis	= this;
			const string lcstrMethodName = "UCWebViewWrapper()";
			Exception lclsBaseException = null;
			CException lclsBodyException	= null;
			CException lclsConstructorException	= null;
			object[,] larrInitializeParameters = null;

			try
			{
				// All members follow this shape: BeforeBodyProcess first, then the body in a try,
				// with any exception captured and passed to AfterBodyProcess along with the method
				// exception and the recorded parameters.
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ConstructorInitialLogic, lclsThis, typeof(UCWebViewWrapper), lcstrMethodName, out lclsConstructorException);
				this.mdblScaleFactor = 1d;
				this.mblnContentLoaded = false;
				this.mdblContentHeight = null;

			} 				
			catch (Exception lclsException)
			{
				lclsBaseException = lclsException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ConstructorInitialLogic, lclsThis, lclsBaseException, lclsConstructorException, larrInitializeParameters, lclsBodyException);
		}

		internal Uri Uri
		{
			get
			{
				IExceptionHandle lclsThis	= this;
				const string lcstrMethodName = "get_Uri()";
				Uri lclsResult		  = null;
				Exception lclsBaseException = null;
				CException lclsBodyException	= null;
				CException lclsMethodException	= null;
				object[,] larrInitializeParameters = null;

				try
				{
					CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MethodExitLogic, lclsThis, typeof(UCWebViewWrapper), lcstrMethodName, out lclsMethodException);
					// Reads through to the renderer; if this throws, for instance with no renderer
					// attached, lclsResult stays null and the exception goes to AfterBodyProcess.
					lclsResult	  = this.mclsRenderer.Uri;
				} 
				catch (Exception lclsException)
				{
					lclsBaseException = lclsException;
				}
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MethodExitLogic, lclsThis, lclsBaseException, lclsMethodException, larrInitializeParameters, lclsBodyException);
				return lclsResult;
			}
		}

		/// <summary>
		/// Content is stored even without a renderer, so that RendererAttached can push it later.
		/// </summary>
		internal void Navigate(SWebContent iContent)
		{
			IExceptionHandle lclsThis	= this;
			const string lcstrMethodName = "Navigate(AIPortableApplicationService1.SWebContent)";
			Exception lclsBaseException = null;
			CException lclsBodyException	= null;
			CException lclsMethodException	= null;
			object[,] larrInitializeParameters = new Object[,] { {"iContent", iContent}};

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MethodExitLogic, lclsThis, typeof(UCWebViewWrapper), lcstrMethodName, out lclsMethodException);
				this.mclsContent = iContent;

				if (this.mclsRenderer != null)
				{
					// Clearing the loaded flag keeps scale and height scripts from targeting the
					// previous page, and clearing the height ensures the new page's first height
					// reply is reported.
					this.mblnContentLoaded = false;
					this.mdblContentHeight = null;
					this.mclsRenderer.ContentChanged(this.mclsContent);
				} // if (this.mclsRenderer != null)
				
			} 
			catch (Exception lclsException)
			{
				lclsBaseException = lclsException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MethodExitLogic, lclsThis, lclsBaseException, lclsMethodException, larrInitializeParameters, lclsBodyException);
		}

		protected override void OnPropertyChanged(string iPropertyName)
		{
			IExceptionHandle lclsThis	= this;
			const string lcstrMethodName = "OnPropertyChanged(System.String)";
			Exception lclsBaseException = null;
			CException lclsBodyException	= null;
			CException lclsMethodException	= null;
			object[,] larrInitializeParameters = new Object[,] { {"iPropertyName", iPropertyName}};

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PropertyGetterInitialLogic, lclsThis, typeof(UCWebViewWrapper), lcstrMethodName, out lclsMethodException);
				// The base call runs first so normal bindable-property notification is kept; the
				// step below only records BackgroundColor.
				base.OnPropertyChanged(iPropertyName);

				// The color is cached only while detached; RendererAttached replays it through
				// BackgroundColorSet.
				if (this.mclsRenderer == null)
				{
					if (iPropertyName == BackgroundColorProperty.PropertyName)
					{
						this.mclsBackgroundColor	= this.BackgroundColor;
					} // if (iPropertyName == BackgroundColorProperty.PropertyName)	
				} // if (this.mclsRenderer == null)
				
			} 
			catch (Exception lclsException)
			{
				lclsBaseException = lclsException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PropertyGetterInitialLogic, lclsThis, lclsBaseException, lclsMethodException, larrInitializeParameters, lclsBodyException);
		}

		/// <summary>
		/// A non-null iRenderer attaches and null detaches; an attached object must also implement
		/// IWebViewRenderer or the cast throws.
		/// </summary>
		void IRendererClient.RendererAttached(IExceptionHandle iRenderer)
		{
			IExceptionHandle lclsThis	= this;
			const string lcstrMethodName = "IRendererClient.RendererAttached(GalroRio.IExceptionHandle)";
			Exception lclsBaseException	= null;
			CException lclsBodyException	= null;
			CException lclsMethodException	 = null;
			object[,] larrInitializeParameters = new Object[,] { {"iRenderer", iRenderer}};

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MethodExitLogic, lclsThis, typeof(UCWebViewWrapper), lcstrMethodName, out lclsMethodException);
				if (iRenderer != null)
				{
					// The error handler is subscribed first, before the handlers and the replay
					// below.
					iRenderer.OnErrorOccurredSubscribe(this.Handler_OnErrorOccurred);
					this.mclsRenderer	= (IWebViewRenderer)iRenderer;
					// Handlers are attached before content is pushed, so a page-loaded
					// notification raised from ContentChanged reaches Renderer_OnPageLoaded.
					this.mclsRenderer.OnPageLoaded	+= this.Renderer_OnPageLoaded;
					this.mclsRenderer.OnJSCallback += this.Renderer_OnJSCallback;
					this.mclsRenderer.OnScroll += this.Renderer_OnScroll;

					// A background color cached while detached is replayed before the content.
					if (this.mclsBackgroundColor != null)
					{
						this.mclsRenderer.BackgroundColorSet(this.mclsBackgroundColor.Value);
					} // if (this.mclsBackgroundColor != null)

					// Content stored by an earlier Navigate is replayed, with the same flag resets
					// Navigate performs.
					if (this.mclsContent != null)
					{
						this.mblnContentLoaded	= false;
						this.mdblContentHeight	= null;
						this.mclsRenderer.ContentChanged(this.mclsContent);
					} // if (this.mclsContent != null)
				}
				else
				{
					// Detach mirrors attach: the three renderer handlers and the error handler are
					// removed before the reference is dropped.
					this.mclsRenderer.OnPageLoaded	-= this.Renderer_OnPageLoaded;
					this.mclsRenderer.OnJSCallback -= this.Renderer_OnJSCallback;
					this.mclsRenderer.OnScroll -= this.Renderer_OnScroll;
					((IExceptionHandle)this.mclsRenderer).OnErrorOccurredUnSubscribe(this.Handler_OnErrorOccurred);
					this.mclsRenderer	= null;
				}
			} 
			catch (Exception lclsException)
			{
				lclsBaseException = lclsException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MethodExitLogic, lclsThis, lclsBaseException, lclsMethodException, larrInitializeParameters, lclsBodyException);
		}

		/// <summary>
		/// Marks content as loaded, sends the stored scale factor and requests the height, then
		/// notifies subscribers; calls to ScaleFactorSet or ContentHeightGet made by those
		/// subscribers therefore already pass the loaded check.
		/// </summary>
		private void Renderer_OnPageLoaded(Object iSender, String iUri)
		{
			IExceptionHandle lclsThis	= this;
			const string lcstrMethodName = "Renderer_OnPageLoaded(System.Object, System.String)";
			Exception lclsBaseException = null;
			CException lclsBodyException	= null;
			CException lclsMethodException	= null;
			object[,] larrInitializeParameters = new Object[,] { {"iSender", iSender}, {"iUri", iUri}};

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandlerAssignmentLogic, lclsThis, typeof(UCWebViewWrapper), lcstrMethodName, out lclsMethodException);
				this.mblnContentLoaded = true;

				InternalScaleFactorSet(this.mclsRenderer, this.mdblScaleFactor);
				InternalContentHeightGet(this.mclsRenderer);

				// Subscribers receive the renderer's absolute URI, not the iUri argument.
				this.OnPageLoadedInvoke(this.mclsRenderer.Uri.AbsoluteUri);
			} 
			catch (Exception lclsException)
			{
				lclsBaseException = lclsException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandlerAssignmentLogic, lclsThis, lclsBaseException, lclsMethodException, larrInitializeParameters, lclsBodyException);
		}

		/// <summary>
		/// Decodes a script message that is an object with exactly two properties, named "0" then
		/// "1": "0" holds the method name and "1" holds an object of parameters read by position,
		/// not by name. Messages of any other shape are ignored.
		/// </summary>
		private void Renderer_OnJSCallback(Object iSender, String iJSONParameters)
		{
			IExceptionHandle lclsThis	= this;
			const string lcstrMethodName = "Renderer_OnJSCallback(System.Object, System.String)";
			Exception lclsBaseException = null;
			CException lclsBodyException	= null;
			CException lclsMethodException	= null;
			object[,] larrInitializeParameters = new Object[,] { {"iSender", iSender}, {"iJSONParameters", iJSONParameters}};

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandlerAssignmentLogic, lclsThis, typeof(UCWebViewWrapper), lcstrMethodName, out lclsMethodException);
				// JObject keeps document order, so the names must appear as "0" then "1"; a
				// top-level value that is not an object makes the cast yield null and the call
				// throw into the catch.
				List<JProperty> larrProperties	= (JsonConvert.DeserializeObject(iJSONParameters) as JObject).Properties().ToList();

				if (larrProperties.Count == 2)
				{
					if (larrProperties[0].Name == "0" && larrProperties[1].Name == "1")
					{
						String lstrMethod	= ((JToken)larrProperties[0].Value).Value<String>();

						if (lstrMethod == EVENT_METHOD)
						{
							// Children of a JProperty is its single value token, so this count is
							// one; that value must be an object for Value<JObject> to succeed.
							List<JToken> larrTokens = ((JToken)larrProperties[1]).Children().ToList();

							if (larrTokens.Count == 1)
							{
								List<JProperty> larrParameterProperties	= larrTokens[0].Value<JObject>().Properties().ToList();

								// Example:
								// {"0":"OnEventMethod","1":{"n":"OnElementClick","v":"item7"}}
								// raises OnContentElementPressed with "item7"; other event names
								// are ignored.
								if (larrParameterProperties.Count == 2)
								{
									String lstrEventName	= ((JToken)larrParameterProperties[0].Value).Value<String>();
									String lstrEventValue	= ((JToken)larrParameterProperties[1].Value).Value<String>();

									if (lstrEventName == "OnElementClick")
									{
										this.OnContentElementPressedInvoke(lstrEventValue);
									}
								}
							}
						}
						else if (lstrMethod == FUNCTION_CALL_METHOD)
						{

							List<JToken> larrTokens = ((JToken)larrProperties[1]).Children().ToList();

							if (larrTokens.Count == 1)
							{

								List<JProperty> larrParameterProperties	= larrTokens[0].Value<JObject>().Properties().ToList();


								String lstrFunctionName = null;
								String lstrFunctionParameter = null;

								// Missing parameters stay null rather than failing the index; a
								// message with only a name leaves lstrFunctionParameter null.
								if (larrParameterProperties.Count > 0)
								{
									lstrFunctionName = larrParameterProperties[0].Value.Value<String>();
								} // if (larrParameterProperties.Count > 0)

								if (larrParameterProperties.Count > 1)
								{
									lstrFunctionParameter = larrParameterProperties[1].Value.Value<String>();
								} // if (larrParameterProperties.Count > 1)

								if (lstrFunctionName == "DocumentHeightGet")
								{
									SDeviceInformation lstrDeviceInformation = CDeviceInformation.DeviceInformation;

									// The height arrives as invariant-culture text and is
									// multiplied by RawPixelsPerViewPixel: "500.5" with a ratio of
									// 2 gives 1001.
									Double ldblNewContentHeight = Double.Parse(lstrFunctionParameter, CultureInfo.InvariantCulture) * lstrDeviceInformation.RawPixelsPerViewPixel;

									// Only the first height after a content push, or a change
									// greater than CONTENT_HEIGHT_MIN_DIFFERENCE, is reported:
									// 1001 then 1001.8 is suppressed, while 1001 then 1003 is
									// stored and reported.
									if (this.mdblContentHeight == null || Math.Abs(ldblNewContentHeight - this.mdblContentHeight.Value) > CONTENT_HEIGHT_MIN_DIFFERENCE)
									{
										this.mdblContentHeight = ldblNewContentHeight;
										this.OnContentHeightChangedInvoke(this.mdblContentHeight.Value);
									} // if (this.mdblContentHeight == null || Math.Abs(ldblNewContentHeight - this.mdblContentHeight.Value) > CONTENT_HEIGHT_MIN_DIFFERENCE)
								} // if (lstrFunctionName == "DocumentHeightGet")
							}                                                         
						}                                                             
					} // if (larrProperties[0].Name == "0" && larrProperties[1].Name == "1")
				}
			} 
			catch (Exception lclsException)
			{
				lclsBaseException = lclsException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandlerAssignmentLogic, lclsThis, lclsBaseException, lclsMethodException, larrInitializeParameters, lclsBodyException);
		}


		/// <summary>
		/// Forwards renderer scrolling to the wrapper's own OnScroll event, with the wrapper as
		/// sender.
		/// </summary>
		private void Renderer_OnScroll(Object iSender, int iX, int iY)
		{
			IExceptionHandle lclsThis = this;
			const string lcstrMethodName = "Renderer_OnScroll(System.Object, System.Int32, System.Int32)";
			Exception lclsBaseException = null;
			CException lclsBodyException = null;
			CException lclsMethodException = null;
			object[,] larrInitializeParameters = new Object[,] { { nameof(iSender), iSender }, { nameof(iX), iX }, { nameof(iY), iY } };

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandlerAssignmentLogic, lclsThis, typeof(UCWebViewWrapper), lcstrMethodName, out lclsMethodException);

				this.OnScrollInvoke(iX, iY);

			}
			catch (Exception lclsException)
			{
				lclsBaseException = lclsException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandlerAssignmentLogic, lclsThis, lclsBaseException, lclsMethodException, larrInitializeParameters, lclsBodyException);
		}

		/// <summary>
		/// Ignored while no renderer is attached; the position is not kept for a later attach.
		/// </summary>
		public void ScrollPositionSet(int iX, int iY)
		{
			IExceptionHandle lclsThis = this;
			const string lcstrMethodName = "ScrollPositionSet(System.Int32, System.Int32)";
			Exception lclsBaseException = null;
			CException lclsBodyException = null;
			CException lclsMethodException = null;
			object[,] larrInitializeParameters = new Object[,] { { nameof(iX), iX }, { nameof(iY), iY } };

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MethodExitLogic, lclsThis, typeof(UCWebViewWrapper), lcstrMethodName, out lclsMethodException);

				if (this.mclsRenderer != null)
				{
					this.mclsRenderer.ScrollPositionSet(iX, iY);
				} // if (this.mclsRenderer != null)

			}
			catch (Exception lclsException)
			{
				lclsBaseException = lclsException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MethodExitLogic, lclsThis, lclsBaseException, lclsMethodException, larrInitializeParameters, lclsBodyException);

		}

		/// <summary>
		/// Returns default(SPoint) when no renderer is attached or the renderer call throws.
		/// </summary>
		public SPoint ScrollPositionGet()
		{
			IExceptionHandle lclsThis = this;
			const string lcstrMethodName = nameof(ScrollPositionGet) + "()";
			SPoint lclsReturn = default(SPoint);
			Exception lclsBaseException = null;
			CException lclsBodyException = null;
			CException lclsMethodException = null;
			object[,] larrInitializeParameters = null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MethodExitLogic, lclsThis, typeof(UCWebViewWrapper), lcstrMethodName, out lclsMethodException);

				if (this.mclsRenderer != null)
				{
					lclsReturn = this.mclsRenderer.ScrollPositionGet();
				} // if (this.mclsRenderer != null)

			}
			catch (Exception lclsException)
			{
				lclsBaseException = lclsException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MethodExitLogic, lclsThis, lclsBaseException, lclsMethodException, larrInitializeParameters, lclsBodyException);

			return lclsReturn;
			}

		/// <summary>
		/// Stores the factor only when it differs from the current one by more than
		/// SCALE_FACTOR_MIN_DIFFERENCE, and sends it at once only if a page is loaded; otherwise
		/// Renderer_OnPageLoaded sends it later.
		/// </summary>
		public void ScaleFactorSet(Double iScaleFactor)
		{
			IExceptionHandle lclsThis = this;
			const string lcstrMethodName = "ScaleFactorSet(System.Double)";
			Exception lclsBaseException = null;
			CException lclsBodyException = null;
			CException lclsMethodException = null;
			object[,] larrInitializeParameters = new Object[,] { { nameof(iScaleFactor), iScaleFactor } };

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandlerAssignmentLogic, lclsThis, typeof(UCWebViewWrapper), lcstrMethodName, out lclsMethodException);

				if (Math.Abs(this.mdblScaleFactor - iScaleFactor) > SCALE_FACTOR_MIN_DIFFERENCE)
				{
					this.mdblScaleFactor = iScaleFactor;

					if (this.mblnContentLoaded == true)
					{
						InternalScaleFactorSet(this.mclsRenderer, this.mdblScaleFactor);
					} // if (this.mblnContentLoaded == true)
				} // if (Math.Abs(this.mdblScaleFactor - iScaleFactor) > SCALE_FACTOR_MIN_DIFFERENCE)
			}
			catch (Exception lclsException)
			{
				lclsBaseException = lclsException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandlerAssignmentLogic, lclsThis, lclsBaseException, lclsMethodException, larrInitializeParameters, lclsBodyException);
		}

		/// <summary>
		/// Static, so the renderer is passed in and a null handle is given to the exception
		/// service.
		/// </summary>
		private static void InternalScaleFactorSet(IWebViewRenderer iRenderer, Double iScaleFactor)
		{
			IExceptionHandle lclsThis = null;
			const string lcstrMethodName = "InternalScaleFactorSet(XAWebView2.IWebViewRenderer, System.Double)";
			Exception lclsBaseException = null;
			CException lclsBodyException = null;
			CException lclsMethodException = null;
			object[,] larrInitializeParameters = new Object[,] { { nameof(iRenderer), iRenderer }, { nameof(iScaleFactor), iScaleFactor } };

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PropertyGetterInitialLogic, lclsThis, typeof(UCWebViewWrapper), lcstrMethodName, out lclsMethodException);

				// Format "F" with the invariant culture gives two decimals and a dot, so 1.5
				// yields the script OnFunctionCallInvoke(ScaleFactorSet,1.50);.
				String lstrScaleFactor = iScaleFactor.ToString("F", CultureInfo.InvariantCulture);
				iRenderer.JavascriptExecute("OnFunctionCallInvoke(ScaleFactorSet," + lstrScaleFactor + ");");
			}
			catch (Exception lclsException)
			{
				lclsBaseException = lclsException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PropertyGetterInitialLogic, lclsThis, lclsBaseException, lclsMethodException, larrInitializeParameters, lclsBodyException);
		}

		/// <summary>
		/// Asks the loaded page for its height; the answer arrives later through
		/// Renderer_OnJSCallback and raises OnContentHeightChanged only if it changed enough.
		/// </summary>
		public void ContentHeightGet()
		{
			IExceptionHandle lclsThis = this;
			const string lcstrMethodName = nameof(ContentHeightGet) + "()";
			Exception lclsBaseException = null;
			CException lclsBodyException = null;
			CException lclsMethodException = null;
			object[,] larrInitializeParameters = null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MethodExitLogic, lclsThis, typeof(UCWebViewWrapper), lcstrMethodName, out lclsMethodException);

				if (this.mblnContentLoaded == true)
				{
					InternalContentHeightGet(this.mclsRenderer);
				} // if (this.mblnContentLoaded == true)
			}
			catch (Exception lclsException)
			{
				lclsBaseException = lclsException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MethodExitLogic, lclsThis, lclsBaseException, lclsMethodException, larrInitializeParameters, lclsBodyException);
		}

		private static void InternalContentHeightGet(IWebViewRenderer iRenderer)
		{
			IExceptionHandle lclsThis = null;
			const string lcstrMethodName = "InternalContentHeightGet(XAWebView2.IWebViewRenderer)";
			Exception lclsBaseException = null;
			CException lclsBodyException = null;
			CException lclsMethodException = null;
			object[,] larrInitializeParameters = new Object[,] { { nameof(iRenderer), iRenderer } };

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PropertyGetterInitialLogic, lclsThis, typeof(UCWebViewWrapper), lcstrMethodName, out lclsMethodException);

				// The page answers through the script callback with a DocumentHeightGet
				// function-call message.
				iRenderer.JavascriptExecute("OnFunctionCallInvoke(DocumentHeightGet);");
			}
			catch (Exception lclsException)
			{
				lclsBaseException = lclsException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PropertyGetterInitialLogic, lclsThis, lclsBaseException, lclsMethodException, larrInitializeParameters, lclsBodyException);
		}

		/// <summary>
		/// Each event invoker checks for subscribers, then runs the invocation through
		/// CodeInCompositeErrorExecute instead of calling it directly.
		/// </summary>
		private void OnPageLoadedInvoke(string iUri)
		{

			IExceptionHandle lclsThis = this;
			const string lcstrMethodName = "OnPageLoadedInvoke(System.String)";
			Exception lclsBaseException = null;
			CException lclsBodyException = null;
			CException lclsMethodException = null;
			object[,] larrInitializeParameters = new Object[,] { { nameof(iUri), iUri } };

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PropertyGetterInitialLogic, lclsThis, typeof(UCWebViewWrapper), lcstrMethodName, out lclsMethodException);

				if (this.OnPageLoaded != null)
				{
					CExceptionService.CodeInCompositeErrorExecute(() => this.OnPageLoaded.Invoke(this, iUri));
				} // if (this.OnPageLoaded != null)
			}

			catch (Exception lclsException)
			{
				lclsBaseException = lclsException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PropertyGetterInitialLogic, lclsThis, lclsBaseException, lclsMethodException, larrInitializeParameters, lclsBodyException);
		}

		private void OnContentElementPressedInvoke(string iElementID)
		{
			IExceptionHandle lclsThis = this;
			const string lcstrMethodName = "OnContentElementPressedInvoke(System.String)";
			Exception lclsBaseException = null;
			CException lclsBodyException = null;
			CException lclsMethodException = null;
			object[,] larrInitializeParameters = new Object[,] { { nameof(iElementID), iElementID } };

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PropertyGetterInitialLogic, lclsThis, typeof(UCWebViewWrapper), lcstrMethodName, out lclsMethodException);

				if (this.OnContentElementPressed != null)
				{
					CExceptionService.CodeInCompositeErrorExecute(() => this.OnContentElementPressed.Invoke(this, iElementID));
				} // if (this.OnContentElementPressed != null)
			}

			catch (Exception lclsException)
			{
				lclsBaseException = lclsException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PropertyGetterInitialLogic, lclsThis, lclsBaseException, lclsMethodException, larrInitializeParameters, lclsBodyException);
		}

		private void OnContentHeightChangedInvoke(Double iContentHeight)
		{
			IExceptionHandle lclsThis = this;
			const string lcstrMethodName = "OnContentHeightChangedInvoke(System.Double)";
			Exception lclsBaseException = null;
			CException lclsBodyException = null;
			CException lclsMethodException = null;
			object[,] larrInitializeParameters = new Object[,] { { nameof(iContentHeight), iContentHeight } };

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PropertyGetterInitialLogic, lclsThis, typeof(UCWebViewWrapper), lcstrMethodName, out lclsMethodException);

				if (this.OnContentHeightChanged != null)
				{
					CExceptionService.CodeInCompositeErrorExecute(() => this.OnContentHeightChanged.Invoke(this, iContentHeight));
				} // if (this.OnContentHeightChanged != null)
			}
			catch (Exception lclsException)
			{
				lclsBaseException = lclsException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PropertyGetterInitialLogic, lclsThis, lclsBaseException, lclsMethodException, larrInitializeParameters, lclsBodyException);

		}

		private void OnScrollInvoke(int iX, int iY)
		{
			IExceptionHandle lclsThis = this;
			const string lcstrMethodName = "OnScrollInvoke(System.Int32, System.Int32)";
			Exception lclsBaseException = null;
			CException lclsBodyException = null;
			CException lclsMethodException = null;
			object[,] larrInitializeParameters = new Object[,] { { nameof(iX), iX }, { nameof(iY), iY } };

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PropertyGetterInitialLogic, lclsThis, typeof(UCWebViewWrapper), lcstrMethodName, out lclsMethodException);

				if (this.OnScroll != null)
				{
					CExceptionService.CodeInCompositeErrorExecute(() => this.OnScroll.Invoke(this, iX, iY));
				} // if (this.OnScroll != null)
			}
			catch (Exception lclsException)
			{
				lclsBaseException = lclsException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PropertyGetterInitialLogic, lclsThis, lclsBaseException, lclsMethodException, larrInitializeParameters, lclsBodyException);
		}

		/// <summary>
		/// Errors raised by the renderer are passed to OnErrorOccurredNotIsolationHandle with this
		/// wrapper as the handle.
		/// </summary>
		private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
		{
			IExceptionHandle lclsThis = this;
			const string lcstrMethodName = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";
			Exception lclsBaseException = null;
			CException lclsBodyException = null;
			CException lclsMethodException = null;
			object[,] larrInitializeParameters = new Object[,] { { nameof(iSender), iSender }, { nameof(iException), iException } };

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandlerAssignmentLogic, lclsThis, typeof(UCWebViewWrapper), lcstrMethodName, out lclsMethodException);

				CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
			}
			catch (Exception lclsException)
			{
				lclsBaseException = lclsException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandlerAssignmentLogic, lclsThis, lclsBaseException, lclsMethodException, larrInitializeParameters, lclsBodyException);
		}

		/// <summary>
		/// Removes the control from its parent; the inner try adds a failure to the method's
		/// composite exception instead of making it the base exception.
		/// </summary>
		void IChildObjectsDisposeMethod.ChildObjectsDispose()
		{
			IExceptionHandle lclsThis = this;
			const string lcstrMethodName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
			Exception lclsBaseException = null;
			CException lclsBodyException = null;
			CException lclsMethodException = null;
			object[,] larrInitializeParameters = null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DisposeLogic, lclsThis, typeof(UCWebViewWrapper), lcstrMethodName, out lclsMethodException);
				try
				{
					CXamarinUserControlLogic.FromParentRemove(this);

				} 
				catch (Exception lclsException)
				{
					CExceptionService.CompositeExceptionElementAdd(lclsMethodException, lclsException);
				}
			} 
			catch (Exception lclsException)
			{
				lclsBaseException = lclsException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DisposeLogic, lclsThis, lclsBaseException, lclsMethodException, larrInitializeParameters, lclsBodyException);
		}
	}
}
