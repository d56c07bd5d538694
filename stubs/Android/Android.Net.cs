// Stand-in for Mono.Android's Android.Net as far as this app calls it: Uri parses as Android's does;
// ConnectivityManager reports the network state a test or device program sets through
// HeadlessAndroid.Network, which also sends the CONNECTIVITY_CHANGE broadcast.
using System;
using System.Linq;

namespace Android.Net
{
    public abstract class Uri : Java.Lang.Object
    {
        public static Uri Parse(string uriString) => new StringUri(uriString);

        public abstract string Scheme { get; }
        public abstract string Host { get; }
        public abstract string Path { get; }
        public abstract string Query { get; }
        public abstract string LastPathSegment { get; }

        sealed class StringUri : Uri
        {
            readonly string mstrText;
            readonly string mstrScheme, mstrAuthority, mstrPath, mstrQuery;

            public StringUri(string s)
            {
                mstrText = s ?? throw new ArgumentNullException("uriString");
                // scheme:[//authority]path[?query][#fragment], as android.net.Uri splits it
                string rest = s;
                int hash = rest.IndexOf('#');
                if (hash >= 0) rest = rest.Substring(0, hash);
                int colon = rest.IndexOf(':');
                int firstSep = rest.IndexOfAny(new[] { '/', '?', '#' });
                if (colon > 0 && (firstSep < 0 || colon < firstSep))
                {
                    mstrScheme = rest.Substring(0, colon);
                    rest = rest.Substring(colon + 1);
                }
                int q = rest.IndexOf('?');
                if (q >= 0)
                {
                    mstrQuery = System.Uri.UnescapeDataString(rest.Substring(q + 1));
                    rest = rest.Substring(0, q);
                }
                if (rest.StartsWith("//"))
                {
                    rest = rest.Substring(2);
                    int slash = rest.IndexOf('/');
                    mstrAuthority = slash >= 0 ? rest.Substring(0, slash) : rest;
                    rest = slash >= 0 ? rest.Substring(slash) : "";
                }
                // For an opaque URI such as mailto:someone, the text after the scheme becomes Path
                // here, whereas Android gives null as the path of an opaque URI.
                mstrPath = rest.Length == 0 ? null : System.Uri.UnescapeDataString(rest);
            }

            public override string Scheme => mstrScheme;

            public override string Host
            {
                get
                {
                    if (mstrAuthority == null) return null;
                    var h = mstrAuthority;
                    int at = h.LastIndexOf('@');
                    if (at >= 0) h = h.Substring(at + 1);
                    int port = h.LastIndexOf(':');
                    if (port >= 0 && !h.EndsWith("]")) h = h.Substring(0, port);
                    return h;
                }
            }

            public override string Path => mstrPath;

            public override string Query => mstrQuery;

            public override string LastPathSegment => mstrPath?.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).LastOrDefault();

            public override string ToString() => mstrText;
        }
    }

    public enum ConnectivityType
    {
        Mobile = 0,
        Wifi = 1,
    }

    public class NetworkInfo : Java.Lang.Object
    {
        internal NetworkInfo(ConnectivityType type)
        {
            Type = type;
        }

        public ConnectivityType Type { get; }

        /// <summary>
        /// Always true here, because ActiveNetworkInfo only makes an instance while
        /// HeadlessAndroid.Network is connected; Android reports the network's actual state.
        /// </summary>
        public bool IsConnectedOrConnecting => true;
    }

    public class ConnectivityManager : Java.Lang.Object
    {
        public const string ConnectivityAction = "android.net.conn.CONNECTIVITY_CHANGE";

        internal static readonly ConnectivityManager Instance = new ConnectivityManager();

        /// <summary>The connected network, or null when there is none.</summary>
        public NetworkInfo ActiveNetworkInfo => HeadlessAndroid.Network.Connected ? new NetworkInfo(HeadlessAndroid.Network.Type) : null;
    }
}

namespace HeadlessAndroid
{
    /// <summary>The device's network, as ConnectivityManager reports it (default: connected by Wi-Fi).</summary>
    public static class Network
    {
        public static bool Connected { get; private set; } = true;

        public static Android.Net.ConnectivityType Type { get; private set; } = Android.Net.ConnectivityType.Wifi;

        /// <summary>Changes the network state and sends the CONNECTIVITY_CHANGE broadcast, as Android does.</summary>
        public static void Set(bool connected, Android.Net.ConnectivityType type = Android.Net.ConnectivityType.Wifi)
        {
            Connected = connected;
            Type = type;
            Host.SendBroadcast(new Android.Content.Intent(Android.Net.ConnectivityManager.ConnectivityAction));
        }
    }
}
