/*
 * Sets the contract a platform renderer fulfils for the wrapper: it raises page-load, JSON
 * callback and scroll events, and it accepts content, scroll position, script and background color
 * commands.
 */
using System;
using AIPortableApplicationService1;
using AIPortableService2;
using Xamarin.Forms;

namespace XAWebView1
{
    public interface IWebViewRenderer
    {
        event OnPageLoadedDelegate OnPageLoaded;
        event OnJSCallbackDelegate OnJSCallback;
        event OnScrollDelegate OnScroll;
        void ContentChanged(SWebContent iContent);
        void ScrollPositionSet(int iX, int iY);
        SPoint ScrollPositionGet();
        void JavascriptExecute(string iScript);
        void BackgroundColorSet(Color iColor);
        Uri Uri { get; }
    }
}
