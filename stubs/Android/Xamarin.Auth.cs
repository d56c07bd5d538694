// Stand-in for Xamarin.Auth (the customised fork this app calls: UIThemeResourceID, a five- and a
// seven-argument OAuth2Authenticator) and for the sign-in that the custom tabs start. No provider is
// contacted and no token is made: the sign-in UI completes with the account a run or test gave
// HeadlessAndroid.SignIn.Account, or reports a cancel when there is none. OAuth2Request sends its
// request over HTTP (through SignIn.HttpHandler when a test sets one). AccountStore keeps its
// accounts in a file in the app's data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Android.Content;
using HeadlessAndroid;

namespace Xamarin.Auth
{
    public class Account
    {
        public Account(string username, IDictionary<string, string> properties)
        {
            Username = username;
            Properties = properties == null ? new Dictionary<string, string>() : new Dictionary<string, string>(properties);
        }

        public string Username { get; set; }

        public Dictionary<string, string> Properties { get; }
    }

    public class AuthenticatorCompletedEventArgs : EventArgs
    {
        public AuthenticatorCompletedEventArgs(Account account)
        {
            Account = account;
        }

        public bool IsAuthenticated => Account != null;

        public Account Account { get; }
    }

    public class AuthenticatorErrorEventArgs : EventArgs
    {
        public AuthenticatorErrorEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; }

        public Exception Exception { get; }
    }

    public class OAuth2Authenticator
    {
        /// <summary>Implicit flow: the token comes back with the redirect.</summary>
        public OAuth2Authenticator(string clientId, string scope, Uri authorizeUrl, Uri redirectUrl, Uri endUrl)
        {
            ClientId = clientId;
            Scope = scope;
            AuthorizeUrl = authorizeUrl;
            RedirectUrl = redirectUrl;
            EndUrl = endUrl;
        }

        /// <summary>Code flow: the returned code is exchanged at accessTokenUrl.</summary>
        public OAuth2Authenticator(string clientId, string clientSecret, string scope, Uri authorizeUrl, Uri redirectUrl, Uri endUrl, Uri accessTokenUrl)
            : this(clientId, scope, authorizeUrl, redirectUrl, endUrl)
        {
            ClientSecret = clientSecret;
            AccessTokenUrl = accessTokenUrl;
        }

        public string ClientId { get; }
        public string ClientSecret { get; }
        public string Scope { get; }
        public Uri AuthorizeUrl { get; }
        public Uri RedirectUrl { get; }
        public Uri EndUrl { get; }
        public Uri AccessTokenUrl { get; }

        public bool AllowCancel { get; set; } = true;
        public bool ShowUIErrors { get; set; } = true;
        public string Title { get; set; }
        public int UIThemeResourceID { get; set; }

        public event EventHandler<AuthenticatorCompletedEventArgs> Completed;
        /// <summary>Not raised here: the sign-in either completes or is cancelled.</summary>
        public event EventHandler<AuthenticatorErrorEventArgs> Error;

        /// <summary>The intent of the sign-in activity; starting it runs the sign-in.</summary>
        public Intent GetUI(Context context)
        {
            var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(AuthorizeUrl?.AbsoluteUri ?? "about:blank"));
            intent.ExternalHandler = (i, close) => SignIn.AuthenticatorRun(this, close);
            return intent;
        }

        internal void OnCompleted(Account account) => Completed?.Invoke(this, new AuthenticatorCompletedEventArgs(account));
    }

    public class Response : IDisposable
    {
        readonly string mstrText;

        internal Response(Uri uri, System.Net.HttpStatusCode status, string text)
        {
            ResponseUri = uri;
            StatusCode = status;
            mstrText = text;
        }

        public Uri ResponseUri { get; }

        public System.Net.HttpStatusCode StatusCode { get; }

        public string GetResponseText() => mstrText;

        public void Dispose()
        {
        }
    }

    public class OAuth2Request
    {
        readonly string mstrMethod;
        readonly Uri mclsUrl;
        readonly IDictionary<string, string> mdicParameters;

        public OAuth2Request(string method, Uri url, IDictionary<string, string> parameters, Account account)
        {
            mstrMethod = method;
            mclsUrl = url;
            mdicParameters = parameters ?? new Dictionary<string, string>();
            Account = account;
        }

        public Account Account { get; }

        /// <summary>Sends the request with the account's access token added, as Xamarin.Auth does.</summary>
        public async Task<Response> GetResponseAsync()
        {
            var query = new List<KeyValuePair<string, string>>(mdicParameters);
            if (Account != null && Account.Properties.TryGetValue("access_token", out var token)) query.Add(new KeyValuePair<string, string>("access_token", token));
            var builder = new UriBuilder(mclsUrl);
            HttpRequestMessage request;
            if (string.Equals(mstrMethod, "GET", StringComparison.OrdinalIgnoreCase))
            {
                var q = string.Join("&", query.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value ?? "")));
                var existing = builder.Query.TrimStart('?');
                builder.Query = existing.Length == 0 ? q : q.Length == 0 ? existing : existing + "&" + q;
                request = new HttpRequestMessage(HttpMethod.Get, builder.Uri);
            }
            else
            {
                request = new HttpRequestMessage(new HttpMethod(mstrMethod), mclsUrl) { Content = new FormUrlEncodedContent(query) };
            }
            using var client = SignIn.HttpHandler != null ? new HttpClient(SignIn.HttpHandler, false) : new HttpClient();
            using var response = await client.SendAsync(request).ConfigureAwait(false);
            var text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            return new Response(response.RequestMessage?.RequestUri ?? request.RequestUri, response.StatusCode, text);
        }
    }

    /// <summary>Accounts saved per service, in a file of the app's data folder.</summary>
    public class AccountStore
    {
        static readonly object Lock = new object();

        AccountStore()
        {
        }

        public static AccountStore Create(Context context) => new AccountStore();

        static string FilePath => Path.Combine(Host.DataDir, "files", ".xamarin-auth-accounts.json");

        sealed class Stored
        {
            public string Username { get; set; }
            public Dictionary<string, string> Properties { get; set; }
        }

        static Dictionary<string, List<Stored>> Read()
        {
            if (!File.Exists(FilePath)) return new Dictionary<string, List<Stored>>();
            return JsonSerializer.Deserialize<Dictionary<string, List<Stored>>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, List<Stored>>();
        }

        static void Write(Dictionary<string, List<Stored>> all)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(all));
        }

        public IEnumerable<Account> FindAccountsForService(string serviceId)
        {
            lock (Lock)
            {
                return Read().TryGetValue(serviceId, out var list)
                    ? list.Select(s => new Account(s.Username, s.Properties)).ToList()
                    : new List<Account>();
            }
        }

        public void Save(Account account, string serviceId)
        {
            lock (Lock)
            {
                var all = Read();
                if (!all.TryGetValue(serviceId, out var list)) all[serviceId] = list = new List<Stored>();
                list.RemoveAll(s => s.Username == account.Username);
                list.Add(new Stored { Username = account.Username, Properties = new Dictionary<string, string>(account.Properties) });
                Write(all);
            }
        }
    }
}

namespace HeadlessAndroid
{
    /// <summary>How a sign-in ends on this device.</summary>
    public static class SignIn
    {
        /// <summary>The account the user signs in with (its Properties are what the provider returns:
        /// access_token, user_id, email, code ...). Null: the user cancels the sign-in.</summary>
        public static Xamarin.Auth.Account Account { get; set; }

        /// <summary>Answers OAuth2Request's HTTP requests when set (a test's own handler).</summary>
        public static HttpMessageHandler HttpHandler { get; set; }

        /// <summary>The sign-in pages that were opened (Xamarin.Auth UI and browser tabs), in order.</summary>
        public static List<string> OpenedUrls { get; } = new List<string>();

        /// <summary>Xamarin.Auth's sign-in activity: completes with the account (or cancels), then closes.</summary>
        internal static void AuthenticatorRun(Xamarin.Auth.OAuth2Authenticator authenticator, Action close)
        {
            lock (OpenedUrls) OpenedUrls.Add(authenticator.AuthorizeUrl?.AbsoluteUri);
            var account = Account;
            Host.Loop.Post(() =>
            {
                authenticator.OnCompleted(account == null ? null : new Xamarin.Auth.Account(account.Username, account.Properties));
                close();
            });
        }

        /// <summary>A browser tab: with an account, the provider redirects to the redirect_uri of the
        /// opened URL (or the account's "redirect_uri" property) with the state it was given and the
        /// account's properties as query parameters, and the tab closes; without one the user closes the tab.</summary>
        internal static void BrowserHandle(Intent intent, Action close)
        {
            var url = intent.DataString;
            lock (OpenedUrls) OpenedUrls.Add(url);
            var account = Account;
            string redirect = null, state = null;
            try
            {
                var query = new Uri(url).Query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries)
                    .Select(p => p.Split('=', 2)).ToDictionary(p => Uri.UnescapeDataString(p[0]), p => p.Length > 1 ? Uri.UnescapeDataString(p[1]) : "");
                query.TryGetValue("redirect_uri", out redirect);
                query.TryGetValue("state", out state);
            }
            catch (UriFormatException)
            {
            }
            if (account != null && account.Properties.TryGetValue("redirect_uri", out var own)) redirect = own;
            if (account == null || string.IsNullOrEmpty(redirect))
            {
                Host.Loop.Post(close);
                return;
            }
            var parts = new List<string>();
            if (state != null) parts.Add("state=" + Uri.EscapeDataString(state));
            parts.AddRange(account.Properties.Where(p => p.Key != "redirect_uri").Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value ?? "")));
            var target = redirect + (redirect.Contains('?') ? "&" : "?") + string.Join("&", parts);
            Host.ExternalRedirect(new Intent(Intent.ActionView, Android.Net.Uri.Parse(target)));
        }
    }
}
