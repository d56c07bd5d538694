// Stand-in for Mono.Android's Android.Webkit as far as this app calls it. A WebView keeps its
// settings and clients; LoadUrl asks the WebViewClient for the resource (ShouldInterceptRequest,
// which serves the app's own pages) and then reports OnPageFinished on the main thread. There is no
// HTML or JavaScript engine: pages are not rendered, scripts do not run, "javascript:" URLs are
// recorded only (HeadlessAndroid.Web.Scripts). The one thing the app's pages do on a tap - a button's
// onclick writing a message to the console - is played by Click: the page's <button> with that text
// hands its console.log argument to the WebChromeClient, as the browser's console would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.Webkit
{
    public enum CacheModes
    {
        Default = -1,
        NoCache = 2,
    }

    public enum ClientError
    {
        Unknown = -1,
    }

    public enum HitTestResult
    {
        UnknownType = 0,
        SrcAnchorType = 7,
    }

    public class WebSettings : Java.Lang.Object
    {
        public bool UseWideViewPort { get; set; }
        public bool LoadWithOverviewMode { get; set; }
        public bool BuiltInZoomControls { get; set; }
        public bool DisplayZoomControls { get; set; } = true;
        public bool JavaScriptEnabled { get; set; }
        public CacheModes CacheMode { get; set; } = CacheModes.Default;
        public int TextZoom { get; set; } = 100;
        internal bool SupportZoom { get; private set; } = true;
        internal bool SupportMultipleWindows { get; private set; }
        internal RenderPriority Priority { get; private set; }

        public void SetSupportZoom(bool support) => SupportZoom = support;

        public void SetSupportMultipleWindows(bool support) => SupportMultipleWindows = support;

        [Obsolete]
        public void SetRenderPriority(RenderPriority priority) => Priority = priority;

        public sealed class RenderPriority : Java.Lang.Object
        {
            RenderPriority(string name)
            {
                Name = name;
            }

            public string Name { get; }

            public static RenderPriority High { get; } = new RenderPriority("HIGH");
        }
    }

    public class WebResourceResponse : Java.Lang.Object
    {
        public WebResourceResponse(string mimeType, string encoding, Stream data)
        {
            MimeType = mimeType;
            Encoding = encoding;
            Data = data;
        }

        public string MimeType { get; }
        public string Encoding { get; }
        public Stream Data { get; }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public WebViewClient()
        {
        }

        protected WebViewClient(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public virtual void OnPageFinished(WebView view, string url)
        {
        }

        [Obsolete]
        public virtual void OnReceivedError(WebView view, [Android.Runtime.GeneratedEnum] ClientError errorCode, string description, string failingUrl)
        {
        }

        [Obsolete]
        public virtual WebResourceResponse ShouldInterceptRequest(WebView view, string url) => null;
    }

    public class ConsoleMessage : Java.Lang.Object
    {
        readonly string mstrMessage, mstrSourceId;
        readonly int mintLine;
        readonly MessageLevel mclsLevel;

        public ConsoleMessage(string message, string sourceId, int lineNumber, MessageLevel msgLevel)
        {
            mstrMessage = message;
            mstrSourceId = sourceId;
            mintLine = lineNumber;
            mclsLevel = msgLevel;
        }

        public string Message() => mstrMessage;

        public string SourceId() => mstrSourceId;

        public int LineNumber() => mintLine;

        public MessageLevel InvokeMessageLevel() => mclsLevel;

        public sealed class MessageLevel : Java.Lang.Object
        {
            MessageLevel(string name)
            {
                Name = name;
            }

            public string Name { get; }

            public static MessageLevel Log { get; } = new MessageLevel("LOG");

            public override string ToString() => Name;
        }
    }

    public class WebChromeClient : Java.Lang.Object
    {
        public WebChromeClient()
        {
        }

        protected WebChromeClient(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public virtual bool OnConsoleMessage(ConsoleMessage consoleMessage) => false;

        public virtual bool OnCreateWindow(WebView view, bool isDialog, bool isUserGesture, Message resultMsg) => false;
    }

    public class WebView : ViewGroup
    {
        WebViewClient mclsClient = new WebViewClient();
        WebChromeClient mclsChrome = new WebChromeClient();

        public WebView(Context context) : base(context)
        {
        }

        public WebSettings Settings { get; } = new WebSettings();

        /// <summary>The URL of the page loaded last (null before the first load).</summary>
        public string Url { get; private set; }

        /// <summary>The HTML of the page loaded last, when it was a page (null otherwise).</summary>
        public string Html { get; private set; }

        /// <summary>The texts of the page's buttons.</summary>
        public List<string> ButtonsGet() => HeadlessAndroid.Web.ButtonsGet(Html).Select(b => b.Text).ToList();

        /// <summary>A tap on the page's button with this text: the argument its onclick gives
        /// console.log reaches the chrome client as a console message from this page. False when no
        /// button has the text or its onclick logs nothing.</summary>
        public bool Click(string text)
        {
            var button = HeadlessAndroid.Web.ButtonsGet(Html).FirstOrDefault(b => string.Equals(b.Text, text, StringComparison.OrdinalIgnoreCase));
            string message = HeadlessAndroid.Web.ConsoleLogArgumentGet(button.OnClick);
            if (message == null) return false;
            mclsChrome.OnConsoleMessage(new ConsoleMessage(message, Url, 1, ConsoleMessage.MessageLevel.Log));
            return true;
        }

        public void SetWebViewClient(WebViewClient client) => mclsClient = client ?? new WebViewClient();

        public void SetWebChromeClient(WebChromeClient client) => mclsChrome = client ?? new WebChromeClient();

        public void ClearCache(bool includeDiskFiles)
        {
        }

        /// <summary>No link is under a finger: nothing is rendered.</summary>
        public HitTestResult GetHitTestResult() => new HitTestResult(global::Android.Webkit.HitTestResult.UnknownType, null);

        public void LoadUrl(string url)
        {
            if (url == null) return;
            if (url.StartsWith("javascript:", StringComparison.OrdinalIgnoreCase))
            {
                lock (HeadlessAndroid.Web.Scripts) HeadlessAndroid.Web.Scripts.Add(url.Substring("javascript:".Length));
                return;
            }
            HeadlessAndroid.Host.Loop.Post(() =>
            {
                Url = url;
                var client = mclsClient;
                var response = client.ShouldInterceptRequest(this, url);
                Html = null;
                if (response?.Data != null && response.MimeType == "text/html")
                {
                    using (var reader = new StreamReader(response.Data, Encoding.UTF8)) Html = reader.ReadToEnd();
                }
                response?.Data?.Dispose();
                client.OnPageFinished(this, url);
            });
        }

        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl)
        {
            HeadlessAndroid.Host.Loop.Post(() =>
            {
                Url = baseUrl ?? "about:blank";
                Html = data;
                mclsClient.OnPageFinished(this, Url);
            });
        }

        public class HitTestResult : Java.Lang.Object
        {
            internal HitTestResult(global::Android.Webkit.HitTestResult type, string extra)
            {
                Type = type;
                Extra = extra;
            }

            public global::Android.Webkit.HitTestResult Type { get; }

            public string Extra { get; }
        }
    }
}

namespace HeadlessAndroid
{
    public static class Web
    {
        /// <summary>Scripts the app ran with LoadUrl("javascript:..."); they are not executed.</summary>
        public static List<string> Scripts { get; } = new List<string>();

        /// <summary>The page's &lt;button&gt; elements: their text (tags dropped, entities decoded) and onclick.</summary>
        internal static List<(string Text, string OnClick)> ButtonsGet(string html)
        {
            var result = new List<(string, string)>();
            if (html == null) return result;
            foreach (Match button in Regex.Matches(html, @"<button\b([^>]*)>(.*?)</button\s*>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                Match onclick = Regex.Match(button.Groups[1].Value, @"\bonclick\s*=\s*(?:""([^""]*)""|'([^']*)')", RegexOptions.IgnoreCase);
                string text = WebUtility.HtmlDecode(Regex.Replace(button.Groups[2].Value, "<[^>]*>", "")).Trim();
                result.Add((text, onclick.Success ? WebUtility.HtmlDecode(onclick.Groups[1].Success ? onclick.Groups[1].Value : onclick.Groups[2].Value) : null));
            }
            return result;
        }

        /// <summary>What console.log(...) in a handler logs, for the two forms a page writes: a string
        /// literal, or JSON.stringify of an object literal written as JSON (that JSON). Null otherwise.</summary>
        internal static string ConsoleLogArgumentGet(string script)
        {
            int start = script == null ? -1 : script.IndexOf("console.log(", StringComparison.Ordinal);
            if (start < 0) return null;
            start += "console.log(".Length;
            int depth = 1, end = start;
            for (char quote = '\0'; end < script.Length && depth > 0; end++)
            {
                char c = script[end];
                if (quote != '\0') { if (c == '\\') end++; else if (c == quote) quote = '\0'; }
                else if (c == '"' || c == '\'') quote = c;
                else if (c == '(') depth++;
                else if (c == ')') depth--;
            }
            if (depth != 0) return null;
            string argument = script.Substring(start, end - start - 1).Trim();
            if (argument.StartsWith("JSON.stringify(", StringComparison.Ordinal) && argument.EndsWith(")", StringComparison.Ordinal))
            {
                return argument.Substring("JSON.stringify(".Length, argument.Length - "JSON.stringify(".Length - 1).Trim();
            }
            if (argument.Length >= 2 && (argument[0] == '"' || argument[0] == '\'') && argument[argument.Length - 1] == argument[0])
            {
                return Regex.Replace(argument.Substring(1, argument.Length - 2), @"\\(.)", "$1");
            }
            return null;
        }
    }
}
