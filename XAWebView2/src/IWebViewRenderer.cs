/*
 * Contract a platform renderer fulfils so the wrapper can push content, scripts, scroll position
 * and background color, and receive load, script-callback and scroll notifications.
 */
namespace XAWebView2
{
	using System;
	using AIPortableApplicationService1;
	using AIPortableService2;
	using Xamarin.Forms;

	public interface IWebViewRenderer
	{
		// Events
		event OnPageLoadedDelegate OnPageLoaded;
		event OnJSCallbackDelegate OnJSCallback;
		event OnScrollDelegate OnScroll;

		// Methods
		void ContentChanged(SWebContent iContent);
		void ScrollPositionSet(int iX, int iY);
		SPoint ScrollPositionGet();

		void JavascriptExecute(String iScript);
		void BackgroundColorSet(Color iColor);

		// Properties
		System.Uri Uri
		{
			get;
		}
	}
}
