/*
 * Declares the callback signatures that the web view wrapper and its renderer use for page loads,
 * script events, raw JSON callbacks, named function calls and scroll offsets.
 */
namespace XAWebView1
{
    #region delegate declarations
    public delegate void OnPageLoadedDelegate(object iSender, string iUri);
    public delegate void OnJSEventDelegate(object iSender, string iCaller, string iValue);
    public delegate void OnJSCallbackDelegate(object iSender, string iJSONParameters);
    public delegate void OnFunctionCallDelegate(object iSender, string iFunctionName, string iValue);
    public delegate void OnScrollDelegate(object iSender, int iX, int iY);
    #endregion
}
