/*
 * Shows a message box's message in a web view and turns page events into presses of page elements.
 * SettingsApply with a string wraps the HTML-encoded text in a one-paragraph page kept in memory.
 * It hands that page to SettingsApply with web content, which builds a fresh web view, wires its
 * events, sizes it with the last stored size and navigates. When navigation completes, the content
 * height becomes the room the box leaves its message and the height change is raised. Until then
 * ContentHeightGet returns null. Every method runs its body between
 * CExceptionService.BeforeBodyProcess and AfterBodyProcess, and any exception caught in the body
 * goes to AfterBodyProcess.
 */
using System;
using AIPortableApplicationService1;
using AIPortableService2;
using XAWebView1;

namespace PGXamarinMessageBoxSkin4
{
	/// <summary>
	/// The message: a web view on the rich content (the message page, its parameters already in it), as
	/// the web skins show their content. A press on an element of the page (the page's
	/// {"0":"OnEventMethod","1":{"c":&lt;element&gt;,"v":&lt;value&gt;}} message) is raised as a press on
	/// that element. The message takes the room PGXamarinMessageBoxSkin2's box leaves it (its height less
	/// the caption and the buttons); a longer page scrolls in it.
	/// </summary>
	public class UCMessageSkin : XAMessageBox2.AMessageSkin, GalroRio.IChildObjectsDisposeMethod
	{
		/// <summary>
		/// Web view of the current message. SettingsApply with web content replaces it for each
		/// message, and ChildObjectsDispose disposes it and sets it to null.
		/// </summary>
		private UCWebView mclsWebView;
		/// <summary>
		/// Set to null at the start of each SettingsApply with web content and filled by
		/// WebView_OnNavigationCompleted from MessageHeightGet. It holds the box's message room,
		/// not a height measured from the page.
		/// </summary>
		private double? mdblContentHeight;
		/// <summary>
		/// Last size given to Resize, or null while Resize has never run. SettingsApply gives this
		/// size to each new web view before it navigates.
		/// </summary>
		private SSize? mclsSize;

		/// <summary>
		/// Shows the message page.
		/// </summary>
		public override void SettingsApply(AIPortableApplicationService1.SWebContent iContentSettings)
		{
			// The parameter table, type and method name go to CExceptionService's
			// BeforeBodyProcess and AfterBodyProcess, together with any exception the catch block
			// stores.
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = new object[,] { { "iContentSettings", iContentSettings } };
			Type lclsCurrentType = typeof(UCMessageSkin);
			string lstrMethodName = "SettingsApply(AIPortableApplicationService1.SWebContent)";
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.MethodWithoutReturnValue, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// Each message gets a new web view: a page equal to the one shown (the view compares no page
				// text) would not load again, and the box waits for the message's load to show itself.
				if (this.mclsWebView != null)
				{
					// The first message finds no view here. Every later message takes the previous
					// view out of the skin's children and disposes it before the next view is
					// built.
					this.ChildRemove(this.mclsWebView);
					GalroRio.CExceptionService.ObjectDispose(this.mclsWebView, true);
				}
				// Cleared before the new view exists, so a height kept from an earlier message is
				// not returned while this page loads.
				this.mdblContentHeight = null;
				this.mclsWebView = new UCWebView();
				// Errors of the web view go to Handler_OnErrorOccurred, which passes them on with
				// this skin as the handler.
				this.mclsWebView.OnErrorOccurred += Handler_OnErrorOccurred;
				this.ChildAppend(this.mclsWebView);
				// The view gets default settings once it is a child of this skin and before its
				// events are hooked and it is sized.
				this.mclsWebView.SettingsApply(new SWebViewSettings());
				// Both events are hooked before Navigate, so the completion of this page's load
				// reaches WebView_OnNavigationCompleted.
				this.mclsWebView.OnNavigationCompleted += WebView_OnNavigationCompleted;
				this.mclsWebView.OnJSEvent += WebView_OnJSEvent;
				// If Resize has not run yet (a first message shown before any layout), the new
				// view keeps its starting size until Resize is called.
				if (this.mclsSize != null)
				{
					// This goes through this skin's Resize, which stores the same size again and
					// sets both the view's frame and its size.
					this.Resize(this.mclsSize.Value.Width, this.mclsSize.Value.Height);
				}
				// Navigate comes last, once the view is a child, configured, wired and sized.
				this.mclsWebView.Navigate(iContentSettings);
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.MethodWithoutReturnValue, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);
		}

		/// <summary>
		/// A plain message is shown as a page of one paragraph.
		/// </summary>
		public override void SettingsApply(string iMessage)
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = new object[,] { { "iMessage", iMessage } };
			Type lclsCurrentType = typeof(UCMessageSkin);
			string lstrMethodName = "SettingsApply(System.String)";
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.MethodWithoutReturnValue, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				AIPortableApplicationService1.SWebContent lclsContent = new AIPortableApplicationService1.SWebContent();
				// The start page name is also the key under which the page's bytes are put into
				// DynamicRelatedFiles.
				lclsContent.StartPage = "message.html";
				// HtmlEncode keeps the message literal: "a < b & c" becomes <p>a &lt; b &amp;
				// c</p>, and the result is stored as UTF-8 bytes.
				lclsContent.DynamicRelatedFiles.Add(lclsContent.StartPage, System.Text.Encoding.UTF8.GetBytes("<p>" + System.Net.WebUtility.HtmlEncode(iMessage) + "</p>"));
				// The content overload does all the rest, so a plain message also gets a new web
				// view and raises the height change once it has loaded.
				this.SettingsApply(lclsContent);
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.MethodWithoutReturnValue, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);
		}

		/// <summary>
		/// Null until the page has loaded.
		/// </summary>
		public override double? ContentHeightGet()
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = null;
			Type lclsCurrentType = typeof(UCMessageSkin);
			string lstrMethodName = "ContentHeightGet()";
			double? lclsResult = null;
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// Nothing is computed here: the value is the box's message room, taken when the
				// current view's navigation completed, not the page's own height.
				lclsResult = this.mdblContentHeight;
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);

			return lclsResult;
		}

		/// <summary>
		/// The web view fills the message; the size is kept for the web view of the next message.
		/// </summary>
		public override void Resize(double iWidth, double iHeight)
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = new object[,] { { "iWidth", iWidth }, { "iHeight", iHeight } };
			Type lclsCurrentType = typeof(UCMessageSkin);
			string lstrMethodName = "Resize(System.Double, System.Double)";
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.MethodWithoutReturnValue, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// The size is stored before the view is touched. A web view created by a later
				// SettingsApply gets it even if sizing the present view fails.
				this.mclsSize = new SSize(iWidth, iHeight);
				// The view is placed at the skin's origin, and its frame and its own Resize get
				// the same width and height, so it fills the message.
				this.mclsWebView.SizeAndPositionSet(0, 0, iWidth, iHeight);
				this.mclsWebView.Resize(iWidth, iHeight);
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.MethodWithoutReturnValue, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);
		}

		#region size logic

		/// <summary>
		/// The message stretches to the room it is given, at least the room of the box's message.
		/// </summary>
		public override bool IsFixedWidth()
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = null;
			Type lclsCurrentType = typeof(UCMessageSkin);
			string lstrMethodName = "IsFixedWidth()";
			bool lclsResult = false;
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// The width stretches, so FixedWidthGet returns 0 to match.
				lclsResult = false;
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);

			return lclsResult;
		}

		/// <summary>
		/// Height is not fixed either. The lowest height comes from MinHeightGet, and
		/// FixedHeightGet returns 0.
		/// </summary>
		public override bool IsFixedHeight()
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = null;
			Type lclsCurrentType = typeof(UCMessageSkin);
			string lstrMethodName = "IsFixedHeight()";
			bool lclsResult = false;
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				lclsResult = false;
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);

			return lclsResult;
		}

		public override double FixedWidthGet()
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = null;
			Type lclsCurrentType = typeof(UCMessageSkin);
			string lstrMethodName = "FixedWidthGet()";
			double lclsResult = 0;
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// 0, because IsFixedWidth is false.
				lclsResult = 0;
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);

			return lclsResult;
		}

		public override double FixedHeightGet(double iWidth)
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = new object[,] { { "iWidth", iWidth } };
			Type lclsCurrentType = typeof(UCMessageSkin);
			string lstrMethodName = "FixedHeightGet(System.Double)";
			double lclsResult = 0;
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// 0 for any iWidth, because IsFixedHeight is false.
				lclsResult = 0;
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);

			return lclsResult;
		}

		public override double MinWidthGet()
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = null;
			Type lclsCurrentType = typeof(UCMessageSkin);
			string lstrMethodName = "MinWidthGet()";
			double lclsResult = 0;
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// No minimum width: the message accepts any width it is given.
				lclsResult = 0;
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);

			return lclsResult;
		}

		public override double MinHeightGet(double iWidth)
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = new object[,] { { "iWidth", iWidth } };
			Type lclsCurrentType = typeof(UCMessageSkin);
			string lstrMethodName = "MinHeightGet(System.Double)";
			double lclsResult = 0;
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// The minimum does not depend on iWidth or on the page. It is the same box message
				// room the content height takes after loading, read again from the sizes on each
				// call.
				lclsResult = MessageHeightGet();
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);

			return lclsResult;
		}

		/// <summary>
		/// The room PGXamarinMessageBoxSkin2's box leaves its message: the box height less the caption
		/// and the buttons (the separators and the gap under the caption are the message's offsets).
		/// </summary>
		private static double MessageHeightGet()
		{
			// Sizes are read on every call, so a change in the provided sizes shows on the next
			// call.
			PGPortableUISettingsProvider2.SMessageBoxSkinSizes lclsMessageBoxSkinSizes = PGPortableUISettingsProvider2.CSizeProvider.MessageBoxSkinSizesGet();
			// Example: a box height of 300, a caption of 40 and buttons of 50 leave 210. Nothing
			// clamps the result, so a caption and buttons taller than the box give a negative
			// number.
			return (lclsMessageBoxSkinSizes.MessageBoxHeight - lclsMessageBoxSkinSizes.CaptionHeight - lclsMessageBoxSkinSizes.ButtonHeight);
		}

		#endregion

		#region event handlers

		/// <summary>
		/// iSender and iUri are not read: any completion sets the height to the message room and
		/// raises the change with that value.
		/// </summary>
		private void WebView_OnNavigationCompleted(UCWebView iSender, Uri iUri)
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = new object[,] { { "iSender", iSender }, { "iUri", iUri } };
			Type lclsCurrentType = typeof(UCMessageSkin);
			string lstrMethodName = "WebView_OnNavigationCompleted(XAWebView1.UCWebView, System.Uri)";
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.EventHandler, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// The page is in: the box shows itself with the message's room.
				this.mdblContentHeight = MessageHeightGet();
				// The field was just set, so Value holds the same number MinHeightGet returns.
				OnContentHeightChangedInvoke(this.mdblContentHeight.Value);
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.EventHandler, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);
		}

		/// <summary>
		/// iSender and iValue are not passed on; only iCaller reaches the press.
		/// </summary>
		private void WebView_OnJSEvent(object iSender, string iCaller, string iValue)
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = new object[,] { { "iSender", iSender }, { "iCaller", iCaller }, { "iValue", iValue } };
			Type lclsCurrentType = typeof(UCMessageSkin);
			string lstrMethodName = "WebView_OnJSEvent(System.Object, System.String, System.String)";
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.EventHandler, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// The element that raised the event names the press.
				OnContentElementPressedInvoke(iCaller);
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.EventHandler, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);
		}

		/// <summary>
		/// Receives errors of the web view hooked in SettingsApply and hands them to
		/// OnErrorOccurredNotIsolationHandle with this skin as the handler.
		/// </summary>
		private void Handler_OnErrorOccurred(GalroRio.IExceptionHandle iSender, GalroRio.CException iException)
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = new object[,] { { "iSender", iSender }, { "iException", iException } };
			Type lclsCurrentType = typeof(UCMessageSkin);
			string lstrMethodName = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.OnErrorOccurredEventHandler, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				GalroRio.CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.OnErrorOccurredEventHandler, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);
		}

		#endregion

		/// <summary>
		/// Disposes the current web view and clears the field. A SettingsApply after this finds no
		/// view to remove and builds a new one.
		/// </summary>
		void GalroRio.IChildObjectsDisposeMethod.ChildObjectsDispose()
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = null;
			Type lclsCurrentType = typeof(UCMessageSkin);
			string lstrMethodName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.DisposeObjectsMethod, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				GalroRio.CExceptionService.ObjectDispose(this.mclsWebView, true);
				this.mclsWebView = null;
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.DisposeObjectsMethod, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);
		}
	}
}
