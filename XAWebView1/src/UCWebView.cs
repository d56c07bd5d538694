/*
 * A container control that shows web content through a skin and a browser wrapper. SettingsApply
 * must be called first and only once. It loads the skin through the skin manager and appends it;
 * Resize and the page-loaded handler read the settings it stores. Navigate rebuilds the wrapper
 * whenever the content changes and attaches it to the skin hidden. The page-loaded handler shows
 * it again and raises OnNavigationCompleted. The wrapper's JS, function-call and scroll events are
 * re-raised as this control's own events. Errors from the skin manager, the skin and the wrapper
 * are all routed to this control's error handling.
 */
using System;
using System.Globalization;
using GalroRio;
using AIPortableApplicationService1;
using AIPortableService2;
using SolneDex;
using Xamarin.Forms;

namespace XAWebView1
{
	public class UCWebView : CContainer, IChildObjectsDisposeMethod
	{
		/// <summary>
		/// Set once by SettingsApply; a second call throws.
		/// </summary>
		private SWebViewSettings mclsSettings;
		private AWebViewSkinManager mclsSkinManager;
		private AWebViewSkin mclsSkin;
		/// <summary>
		/// Replaced with a new instance on each Navigate that changes the content.
		/// </summary>
		private UCWebViewWrapper mclsWebViewControl;
		/// <summary>
		/// Last content navigated to, compared with the next request to skip reloading.
		/// </summary>
		private SWebContent mclsContent;
		/// <summary>
		/// Last size given to Resize; it stays null until the first call and is reapplied to each
		/// new wrapper.
		/// </summary>
		private SSize? mclsSize;

		public delegate void OnNavigationCompletedDelegate(UCWebView iSender, Uri iUri);
		public event OnNavigationCompletedDelegate OnNavigationCompleted;

		public event OnJSEventDelegate OnJSEvent;

		public event OnFunctionCallDelegate OnFunctionCall;

		public event OnScrollDelegate OnScroll;

		public UCWebView() : base()
		{
		}

		public void SettingsApply(SWebViewSettings iSettings)
		{
			CExceptionService.BeforeBodyProcessEx(
				MethodErrorHandleTypesEnum.Method, 
				this, 
				new Object[,] { { "iSettings", iSettings } });

			// Settings can be applied only once, so a second call throws.
			if (mclsSettings != null)
			{
				throw CExceptionService.SystemExceptionCreate("Повторное применение настроек.");
			}

			mclsSettings = iSettings;

			// The skin manager is chosen from the settings, and its skin becomes this control's
			// only child.
			mclsSkinManager = CSkinService.SkinManagerGet<AWebViewSkinManager>(ComponentSkinEnum.XAWebView, mclsSettings.SkinManagerSettings);
			mclsSkinManager.OnErrorOccurred += new OnErrorOccurredDelegate(Handler_OnErrorOccurred);

			mclsSkin = mclsSkinManager.SkinGet();
			mclsSkin.OnErrorOccurred += new OnErrorOccurredDelegate(Handler_OnErrorOccurred);

			this.ChildAppend(mclsSkin);

			CExceptionService.AfterBodyProcess();
		}

		private void mclsWebViewControl_OnPageLoaded(Object iSender, String iUri)
		{
			CExceptionService.BeforeBodyProcessEx(
				MethodErrorHandleTypesEnum.Event,
				this,
				new Object[,] { { "iSender", iSender }, { "iUri", iUri } });

			// Sends the page the scale factor for one base unit in invariant culture with format
			// "F", so 1.5 goes as "1.50".
			if (mclsSettings.FontScaling)
			{
				Double lcScaleFactor = CUnitConverter.HeightBaseToLogPixelsConvert(1);

				mclsWebViewControl.JSFunctionCall("ScaleFactorSet", lcScaleFactor.ToString("F", CultureInfo.InvariantCulture));
			}

			// The wrapper was hidden in Navigate and is shown only once the page has loaded.
			mclsWebViewControl.IsVisible = true;
			OnNavigationCompletedInvoke(iUri);

			CExceptionService.AfterBodyProcess();
		}

		private void mclsWebViewControl_OnJSEvent(Object iSender, String iCaller, String iValue)
		{
			CExceptionService.BeforeBodyProcessEx(
				MethodErrorHandleTypesEnum.Event,
				this,
				new Object[,] { { "iSender", iSender }, { "iCaller", iCaller }, { "iValue", iValue } });

			OnJSEventInvoke(iCaller, iValue);

			CExceptionService.AfterBodyProcess();
		}

		private void mclsWebViewControl_OnFunctionCall(Object iSender, String iFunctionName, String iValue)
		{
			CExceptionService.BeforeBodyProcessEx(
				MethodErrorHandleTypesEnum.Event,
				this,
				new Object[,] { { "iSender", iSender }, { "iFunctionName", iFunctionName }, { "iValue", iValue } });

			OnFunctionCallInvoke(iFunctionName, iValue);

			CExceptionService.AfterBodyProcess();
		}

		private void mclsWebViewControl_OnScroll(Object iSender, Int32 iX, Int32 iY)
		{
			CExceptionService.BeforeBodyProcessEx(
				MethodErrorHandleTypesEnum.Event,
				this,
				new Object[,] { { "iSender", iSender }, { "iX", iX }, { "iY", iY } });

			OnScrollInvoke(iX, iY);

			CExceptionService.AfterBodyProcess();
		}

		public override void Resize(Double iWidth, Double iHeight)
		{
			CExceptionService.BeforeBodyProcessEx(
				MethodErrorHandleTypesEnum.Method,
				this,
				new Object[,] { { "iWidth", iWidth }, { "iHeight", iHeight } });

			// Stored so that Navigate can size a wrapper created later.
			mclsSize = new SSize(iWidth, iHeight);

			mclsSkin.SizeAndPositionSet(0, 0, iWidth, iHeight);
			mclsSkin.Resize(iWidth, iHeight);

			if (mclsWebViewControl != null)
			{
				mclsWebViewControl.SizeAndPositionSet(0, 0, iWidth, iHeight);
			}

			// When FontScaling is off, the page still receives "1.00", which resets any earlier
			// scale.
			Double lcScaleFactor = 1;

			if (mclsSettings.FontScaling)
			{
				lcScaleFactor = CUnitConverter.HeightBaseToLogPixelsConvert(1);
			}

			if (mclsWebViewControl != null)
			{
				mclsWebViewControl.JSFunctionCall("ScaleFactorSet", lcScaleFactor.ToString("F", CultureInfo.InvariantCulture));
			}

			CExceptionService.AfterBodyProcess();
		}

		public void Navigate(SWebContent iContent)
		{
			CExceptionService.BeforeBodyProcessEx(
				MethodErrorHandleTypesEnum.Method,
				this,
				new Object[,] { { "iContent", iContent } });

			// Equal content is not reloaded; listeners still get OnNavigationCompleted with the
			// current wrapper's Uri.
			if (CContentEqualityComparer.Equals(mclsContent, iContent))
			{
				OnNavigationCompletedInvoke(mclsWebViewControl.Uri.ToString());
			}
			else
			{
				mclsContent = iContent;

				// The old wrapper is disposed, and the skin is then cleared by passing null.
				CExceptionService.ObjectDispose(mclsWebViewControl, false);
				mclsWebViewControl = null;

				mclsSkin.WebControlSet(mclsWebViewControl);

				mclsWebViewControl = new UCWebViewWrapper();
				mclsWebViewControl.OnErrorOccurred += new OnErrorOccurredDelegate(Handler_OnErrorOccurred);
				mclsWebViewControl.OnPageLoaded += mclsWebViewControl_OnPageLoaded;
				mclsWebViewControl.OnJSEvent += mclsWebViewControl_OnJSEvent;
				mclsWebViewControl.OnFunctionCall += mclsWebViewControl_OnFunctionCall;
				mclsWebViewControl.OnScroll += mclsWebViewControl_OnScroll;

				mclsSkin.WebControlSet(mclsWebViewControl);
				// Hidden until OnPageLoaded so the page is not shown while it loads.
				mclsWebViewControl.IsVisible = false;

				mclsWebViewControl.Navigate(mclsContent);

				// Resize sizes the new wrapper and sends it the scale factor, because the wrapper
				// is created after any earlier Resize.
				if (mclsSize != null)
				{
					Resize(mclsSize.Value.Width, mclsSize.Value.Height);
				}
			}

			CExceptionService.AfterBodyProcess();
		}

		public void ScrollPositionSet(SPoint iPoint)
		{
			CExceptionService.BeforeBodyProcessEx(
				MethodErrorHandleTypesEnum.Method,
				this,
				new Object[,] { { "iPoint", iPoint } });

			// Coordinates are cast to Int32, which drops any fraction, so 12.7 becomes 12.
			mclsWebViewControl.ScrollPositionSet((Int32)iPoint.X, (Int32)iPoint.Y);

			CExceptionService.AfterBodyProcess();
		}

		public void ScrollPositionSet(Int32 iX, Int32 iY)
		{
			CExceptionService.BeforeBodyProcessEx(
				MethodErrorHandleTypesEnum.Method,
				this,
				new Object[,] { { "iX", iX }, { "iY", iY } });

			mclsWebViewControl.ScrollPositionSet(iX, iY);

			CExceptionService.AfterBodyProcess();
		}

		public SPoint ScrollPositionGet()
		{
			CExceptionService.BeforeBodyProcessEx(
				MethodErrorHandleTypesEnum.Method,
				this);

			SPoint lcResult = mclsWebViewControl.ScrollPositionGet();

			CExceptionService.AfterBodyProcess();

			return lcResult;
		}

		public void JSFunctionCall(String iFunctionName)
		{
			CExceptionService.BeforeBodyProcessEx(
				MethodErrorHandleTypesEnum.Method,
				this,
				new Object[,] { { "iFunctionName", iFunctionName } });

			mclsWebViewControl.JSFunctionCall(iFunctionName);

			CExceptionService.AfterBodyProcess();
		}

		/// <summary>
		/// Each invoker raises its event only when handlers exist, and runs them inside
		/// CodeInCompositeErrorExecute.
		/// </summary>
		private void OnNavigationCompletedInvoke(String iUri)
		{
			CExceptionService.BeforeBodyProcessEx(
				MethodErrorHandleTypesEnum.EventInvoke, 
				this, 
				new Object[,] {{ "iUri", iUri }});

			if (OnNavigationCompleted != null)
			{
				CExceptionService.CodeInCompositeErrorExecute(delegate
				{
					// The string is turned into a Uri inside the error-handled block.
					OnNavigationCompleted(this, new Uri(iUri));
				});
			}

			CExceptionService.AfterBodyProcess();
		}

		private void OnJSEventInvoke(String iCaller, String iValue)
		{
			CExceptionService.BeforeBodyProcessEx(
				MethodErrorHandleTypesEnum.EventInvoke,
				this,
				new Object[,] { { "iCaller", iCaller }, { "iValue", iValue } });

			if (OnJSEvent != null)
			{
				CExceptionService.CodeInCompositeErrorExecute(delegate
				{
					OnJSEvent(this, iCaller, iValue);
				});
			}

			CExceptionService.AfterBodyProcess();
		}

		private void OnFunctionCallInvoke(String iFunctionName, String iValue)
		{
			CExceptionService.BeforeBodyProcessEx(
				MethodErrorHandleTypesEnum.EventInvoke,
				this,
				new Object[,] { { "iFunctionName", iFunctionName }, { "iValue", iValue } });

			if (OnFunctionCall != null)
			{
				CExceptionService.CodeInCompositeErrorExecute(delegate
				{
					OnFunctionCall(this, iFunctionName, iValue);
				});
			}

			CExceptionService.AfterBodyProcess();
		}

		private void OnScrollInvoke(Int32 iX, Int32 iY)
		{
			CExceptionService.BeforeBodyProcessEx(
				MethodErrorHandleTypesEnum.EventInvoke,
				this,
				new Object[,] { { "iX", iX }, { "iY", iY } });

			if (OnScroll != null)
			{
				CExceptionService.CodeInCompositeErrorExecute(delegate
				{
					OnScroll(this, iX, iY);
				});
			}

			CExceptionService.AfterBodyProcess();
		}

		/// <summary>
		/// Passes errors raised by the skin manager, the skin or the wrapper on to this control's
		/// error handling.
		/// </summary>
		private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
		{
			CExceptionService.BeforeBodyProcessEx(
				MethodErrorHandleTypesEnum.Event,
				this,
				new Object[,] { { "iSender", iSender }, { "iException", iException } });

			CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);

			CExceptionService.AfterBodyProcess();
		}

		/// <summary>
		/// Disposes the wrapper, the skin manager and the skin in that order and clears each field.
		/// </summary>
		void IChildObjectsDisposeMethod.ChildObjectsDispose()
		{
			CExceptionService.BeforeBodyProcessEx(MethodErrorHandleTypesEnum.DisposeMethodExec, this);

			CExceptionService.ObjectDispose(mclsWebViewControl, true);
			mclsWebViewControl = null;

			CExceptionService.ObjectDispose(mclsSkinManager, true);
			mclsSkinManager = null;

			CExceptionService.ObjectDispose(mclsSkin, true);
			mclsSkin = null;

			CExceptionService.AfterBodyProcess();
		}
	}
}
