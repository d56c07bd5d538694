/*
 * Delegate signatures for page-load, script-callback and scroll notifications from renderers.
 */
namespace XAWebView2
{
	public delegate void OnPageLoadedDelegate(object iSender, string iUri);
	public delegate void OnJSCallbackDelegate(object iSender, string iJSONParameters);
	public delegate void OnScrollDelegate(object iSender, int iX, int iY);
}
