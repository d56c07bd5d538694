// Stand-in for Xamarin.Auth (the customised fork this app calls: UIThemeResourceID, a five- and a
// seven-argument OAuth2Authenticator) and for the sign-in that the custom tabs start. No provider is
// contacted and no real token is made: the provider's sign-in is a screen of the device
// (HeadlessAndroid.SignIn) where the user types an account name and signs in or cancels; the account
// (user id and e-mail made from the name) is what the provider returns, and OAuth2Request's
// user-info request is answered from it, in the fields the app reads for that provider; a sign-in page
// that asks for the account in a form (the app server's Apple page) is submitted with it. AccountStore
// keeps its accounts in a file in the app's data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Text.RegularExpressions;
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
            intent.ExternalHandler = (i, close) => SignIn.ScreenOpen(i, account =>
            {
                Completed?.Invoke(this, new AuthenticatorCompletedEventArgs(account));
                close();
            });
            return intent;
        }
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
        readonly Uri mclsUrl;

        public OAuth2Request(string method, Uri url, IDictionary<string, string> parameters, Account account)
        {
            mclsUrl = url;
            Account = account;
        }

        public Account Account { get; }

        /// <summary>The provider's answer to the request, which the sign-in stand-in gives from the
        /// account (a provider it does not play answers Not Found).</summary>
        public Task<Response> GetResponseAsync()
        {
            var text = SignIn.UserInfoGet(mclsUrl, Account);
            return Task.FromResult(new Response(mclsUrl, text == null ? System.Net.HttpStatusCode.NotFound : System.Net.HttpStatusCode.OK, text ?? ""));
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
    /// <summary>The provider's sign-in (the Xamarin.Auth UI or a browser tab), which the device shows
    /// as its own screen while it is on top: the user types an account name, then signs in or cancels.</summary>
    public static class SignIn
    {
        sealed class Screen
        {
            public Intent Intent;
            public string Name = "";
            public Action<Xamarin.Auth.Account> Finish;
        }

        static Screen mclsScreen;

        /// <summary>The provider of the sign-in screen on top (its page's host), or null when none is.</summary>
        public static string Provider => mclsScreen != null && Host.ExternalActivity == mclsScreen.Intent ? mclsScreen.Intent.Data?.Host ?? "" : null;

        /// <summary>The account name typed on the sign-in screen.</summary>
        public static string Name
        {
            get => Provider == null ? null : mclsScreen.Name;
            set { if (Provider != null) mclsScreen.Name = value ?? ""; }
        }

        internal static void ScreenOpen(Intent intent, Action<Xamarin.Auth.Account> finish) => mclsScreen = new Screen { Intent = intent, Finish = finish };

        /// <summary>The sign-in or cancel button: the provider returns the account of the typed name
        /// (false while no name is typed), or the user cancels.</summary>
        public static bool Answer(bool iSignIn)
        {
            var screen = mclsScreen;
            if (Provider == null || (iSignIn && string.IsNullOrWhiteSpace(screen.Name))) return false;
            mclsScreen = null;
            var name = screen.Name.Trim();
            var id = string.Join(".", name.ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries));
            var account = !iSignIn ? null : new Xamarin.Auth.Account(name, new Dictionary<string, string>
            {
                { "access_token", "not-a-token-" + id }, { "session_secret_key", "not-a-secret" },
                { "user_id", id }, { "x_mailru_vid", id }, { "email", id + "@example.com" },
            });
            Host.Loop.Post(() => screen.Finish(account));
            return true;
        }

        /// <summary>A provider's user-info answer for the account, with the fields the app reads from
        /// it for that provider; null for a page no provider here serves.</summary>
        internal static string UserInfoGet(Uri url, Xamarin.Auth.Account account)
        {
            var names = account.Username.Split(' ', 2);
            var user = new Dictionary<string, object> { { "first_name", names[0] }, { "last_name", names.Length > 1 ? names[1] : "" } };
            account.Properties.TryGetValue("user_id", out var id);
            account.Properties.TryGetValue("email", out var email);
            object answer = user;
            switch (url.Host)
            {
                case "api.vk.com": user["id"] = id; answer = new { response = new[] { user } }; break;
                case "graph.facebook.com": user["id"] = id; user["email"] = email; break;
                case "apis.live.net": user["id"] = id; user["emails"] = new { account = email }; break;
                case "login.yandex.ru": user["id"] = id; user["default_email"] = email; break;
                case "www.appsmail.ru": user["uid"] = id; user["email"] = email; answer = new[] { user }; break;
                case "api.ok.ru": user["uid"] = id; user["has_email"] = true; user["email"] = email; break;
                default: return null;
            }
            return JsonSerializer.Serialize(answer);
        }

        /// <summary>A browser tab: once the user signs in, the provider redirects to the redirect_uri
        /// of the opened URL with the state it was given and a code; a page without one (the app
        /// server's Apple sign-in) has its form submitted with the account, and where the answer
        /// sends the browser goes back to the app. A cancel, or a page that sends nowhere, closes the tab.</summary>
        internal static void BrowserHandle(Intent intent, Action close) => ScreenOpen(intent, account =>
        {
            string redirect = null, state = null;
            try
            {
                var query = new Uri(intent.DataString).Query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries)
                    .Select(p => p.Split('=', 2)).ToDictionary(p => Uri.UnescapeDataString(p[0]), p => p.Length > 1 ? Uri.UnescapeDataString(p[1]) : "");
                query.TryGetValue("redirect_uri", out redirect);
                query.TryGetValue("state", out state);
            }
            catch (UriFormatException)
            {
            }
            if (account != null && string.IsNullOrEmpty(redirect))
            {
                FormSubmit(intent.DataString, account).ContinueWith(t => Host.Loop.Post(() =>
                {
                    if (t.Status == TaskStatus.RanToCompletion && t.Result != null) Host.ExternalRedirect(new Intent(Intent.ActionView, Android.Net.Uri.Parse(t.Result)));
                    else close();
                }));
                return;
            }
            if (account == null)
            {
                close();
                return;
            }
            var target = redirect + (redirect.Contains('?') ? "&" : "?") + (state == null ? "" : "state=" + Uri.EscapeDataString(state) + "&") + "code=not-a-code-" + Uri.EscapeDataString(account.Properties["user_id"]);
            Host.ExternalRedirect(new Intent(Intent.ActionView, Android.Net.Uri.Parse(target)));
        });

        /// <summary>Fills the page's form (hidden fields as given, the e-mail field with the account's
        /// e-mail, the text field with its name), submits it (the server's page asks by GET) and
        /// returns where the answer redirects, or null.</summary>
        static async Task<string> FormSubmit(string url, Xamarin.Auth.Account account)
        {
            static string Attribute(string tag, string name)
            {
                var m = Regex.Match(tag, "\\b" + name + "\\s*=\\s*\"([^\"]*)\"", RegexOptions.IgnoreCase);
                return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
            }
            using var http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
            var form = Regex.Match(await http.GetStringAsync(url), "(<form\\b[^>]*>)(.*?)</form>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (!form.Success) return null;
            var fields = new List<string>();
            foreach (Match input in Regex.Matches(form.Groups[2].Value, "<input\\b[^>]*>", RegexOptions.IgnoreCase))
            {
                var name = Attribute(input.Value, "name");
                if (name == null) continue;
                var value = (Attribute(input.Value, "type") ?? "text").ToLowerInvariant() switch
                {
                    "email" => account.Properties["email"],
                    "text" => account.Username,
                    _ => Attribute(input.Value, "value") ?? "",
                };
                fields.Add(Uri.EscapeDataString(name) + "=" + Uri.EscapeDataString(value));
            }
            var action = new Uri(new Uri(url), Attribute(form.Groups[1].Value, "action") ?? "");
            using var answer = await http.GetAsync(new UriBuilder(action) { Query = string.Join("&", fields) }.Uri);
            return answer.Headers.Location?.IsAbsoluteUri == true ? answer.Headers.Location.OriginalString : null;
        }
    }
}
