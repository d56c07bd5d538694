// Stand-in for the services Xamarin.Forms' Android platform installs (see notes/headless-forms):
// Device.PlatformServices with one UI thread (HeadlessAndroid.Host.Loop), Device.Info for the
// configured screen, the system resources provider, a ticker and timers on the UI loop, Forms
// dialogs (HeadlessAndroid.Host.Dialogs), isolated storage in the app's files folder, sizes of native
// views from their renderer or estimated from their text. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace HeadlessAndroid
{
    internal static class FormsPlatform
    {
        static readonly object Subscriber = new object();

        internal static void Install()
        {
            Device.PlatformServices = new Services();
            Device.Info = new Info();
            // Always a phone in this stub; Forms on Android picks tablet for devices whose
            // smallest screen width is at least 600 dp.
            Device.SetIdiom(TargetIdiom.Phone);
            Device.SetFlowDirection(FlowDirection.LeftToRight);
            // A fixed accent in this stub, where Forms on Android reads the accent colour of the
            // activity's theme.
            Color.SetAccent(Color.FromHex("#FF4081"));
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            DependencyService.Register<IDeserializer, Deserializer>();
            MessagingCenter.Subscribe<Page, AlertArguments>(Subscriber, Page.AlertSignalName, (_, a) =>
                Host.Dialogs.Add(new FormsDialog(a.Title, a.Message, new[] { a.Accept, a.Cancel }.Where(b => b != null).ToArray(), b => a.SetResult(b != null && b == a.Accept))));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(Subscriber, Page.ActionSheetSignalName, (_, a) =>
                Host.Dialogs.Add(new FormsDialog(a.Title, null, a.Buttons.Append(a.Destruction).Append(a.Cancel).Where(b => b != null).ToArray(), a.SetResult)));
            MessagingCenter.Subscribe<Page, PromptArguments>(Subscriber, Page.PromptSignalName, (_, a) =>
                Host.Dialogs.Add(new FormsDialog(a.Title, a.Message, new[] { a.Accept, a.Cancel }, a.SetResult)));
        }

        internal static double FromPixels(int px) => px == int.MaxValue ? double.PositiveInfinity : px / (double)Host.Density;

        static int ToPixels(double dp) => double.IsInfinity(dp) || dp > int.MaxValue / 4 ? int.MaxValue : (int)Math.Ceiling(dp * Host.Density);

        internal static SizeRequest PixelsSizeRequest(SizeRequest dp) =>
            new SizeRequest(new Size(ToPixels(dp.Request.Width), ToPixels(dp.Request.Height)), new Size(ToPixels(dp.Minimum.Width), ToPixels(dp.Minimum.Height)));

        /// <summary>A text-based guess of a native view's size in dp (about Android's metrics).</summary>
        internal static SizeRequest EstimateSize(VisualElement v, double wc, double hc)
        {
            if (v == null) return new SizeRequest(new Size(0, 0));
            if (v is Image) return new SizeRequest(new Size(48, 48));
            var t = v.GetType();
            if (t.GetProperty("Text") is not PropertyInfo tp || tp.PropertyType != typeof(string)) return new SizeRequest(new Size(40, 40));
            var text = v is Label { FormattedText: { } f } ? f.ToString() : tp.GetValue(v) as string;
            if (string.IsNullOrEmpty(text)) text = t.GetProperty("Placeholder")?.GetValue(v) as string ?? "";
            double fs = t.GetProperty("FontSize")?.GetValue(v) is double d && d > 0 ? d : 14;
            fs *= Host.FontScale;
            double cw = fs * 0.55, lh = Math.Ceiling(fs * 1.2);
            double pad = v is Label ? 0 : 16, w = Math.Ceiling(text.Length * cw) + 2 * pad, lines = 1;
            if (w > wc)
            {
                lines = Math.Ceiling((w - 2 * pad) / Math.Max(cw, wc - 2 * pad));
                w = wc;
            }
            return new SizeRequest(new Size(w, lines * lh + (v is Label ? 0 : 28)), new Size(Math.Min(w, 2 * pad + cw), lh));
        }

        sealed class Services : IPlatformServices
        {
            public string RuntimePlatform => Device.Android;

            public bool IsInvokeRequired => Host.Loop.IsInvokeRequired;

            /// <summary>
            /// Always light here, while Forms on Android follows the system's night mode setting.
            /// </summary>
            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            public void BeginInvokeOnMainThread(Action action) => Host.Loop.Post(action);

            public Ticker CreateTicker() => new HeadlessTicker();

            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).ToArray();

            public string GetHash(string input) => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(input)));

            public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
            {
                NamedSize.Micro => 10,
                NamedSize.Small => 14,
                NamedSize.Medium => 17,
                NamedSize.Large => 22,
                NamedSize.Body => 16,
                NamedSize.Caption => 12,
                NamedSize.Header => 96,
                NamedSize.Title => 24,
                NamedSize.Subtitle => 16,
                _ => 14,
            };

            public Color GetNamedColor(string name) => Color.Default;

            public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
            {
                using var client = new HttpClient();
                var response = await client.GetAsync(uri, cancellationToken).ConfigureAwait(false);
                response.EnsureSuccessStatusCode();
                var data = await response.Content.ReadAsByteArrayAsync(cancellationToken).ConfigureAwait(false);
                return new MemoryStream(data);
            }

            public IIsolatedStorageFile GetUserStoreForApplication() => new Storage();

            public void OpenUriAction(Uri uri)
            {
                var intent = new Android.Content.Intent(Android.Content.Intent.ActionView, Android.Net.Uri.Parse(uri.AbsoluteUri));
                intent.SetFlags(Android.Content.ActivityFlags.NewTask);
                Android.App.Application.Context.StartActivity(intent);
            }

            public void QuitApplication() => Host.Activity?.Finish();

            public async void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                do await Task.Delay(interval).ConfigureAwait(false);
                while (await Device.InvokeOnMainThreadAsync(callback).ConfigureAwait(false));
            }

            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
            {
                var renderer = Host.Renderers.GetRenderer(view);
                // Without a renderer the size is a guess from the text, not a measurement of a
                // native view as Forms on Android makes.
                if (renderer == null) return EstimateSize(view, widthConstraint, heightConstraint);
                var px = renderer.GetDesiredSize(ToPixels(widthConstraint), ToPixels(heightConstraint));
                return new SizeRequest(new Size(px.Request.Width / Host.Density, px.Request.Height / Host.Density),
                    new Size(px.Minimum.Width / Host.Density, px.Minimum.Height / Host.Density));
            }
        }

        sealed class Storage : IIsolatedStorageFile
        {
            static string P(string p)
            {
                var root = Path.Combine(Host.DataDir, "files", ".config");
                Directory.CreateDirectory(root);
                return Path.Combine(root, p);
            }

            public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(P(path)));
            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(P(path)));
            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(P(path)));
            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult<DateTimeOffset>(File.GetLastWriteTimeUtc(P(path)));
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(new FileStream(P(path), mode, access, share));
        }

        sealed class HeadlessTicker : Ticker
        {
            int mintGeneration;

            protected override void EnableTimer()
            {
                int g = ++mintGeneration;
                Device.StartTimer(TimeSpan.FromMilliseconds(16), () =>
                {
                    if (g != mintGeneration) return false;
                    SendSignals();
                    return true;
                });
            }

            protected override void DisableTimer() => mintGeneration++;
        }

        sealed class Info : DeviceInfo
        {
            public Info()
            {
                // Set once from the configured screen size in this stub; on Android the
                // orientation follows rotation and later configuration changes.
                CurrentOrientation = Host.ScreenWidthPixels > Host.ScreenHeightPixels ? DeviceOrientation.Landscape : DeviceOrientation.Portrait;
            }

            public override Size PixelScreenSize => new Size(Host.ScreenWidthPixels, Host.ScreenHeightPixels);

            public override Size ScaledScreenSize => new Size(Host.ScreenWidthPixels / Host.Density, Host.ScreenHeightPixels / Host.Density);

            public override double ScalingFactor => Host.Density;
        }

        sealed class SystemResources : ISystemResourcesProvider
        {
            /// <summary>
            /// An empty dictionary in this stub, unlike Forms on Android, whose provider fills the
            /// Device.Styles entries such as the title, body and caption text styles.
            /// </summary>
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        /// <summary>Application.Properties, kept in the app's files folder.</summary>
        sealed class Deserializer : IDeserializer
        {
            static string FilePath => Path.Combine(Host.DataDir, "files", ".application-properties.json");

            public Task<IDictionary<string, object>> DeserializePropertiesAsync()
            {
                IDictionary<string, object> result = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                {
                    var stored = System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, System.Text.Json.JsonElement>>(File.ReadAllText(FilePath));
                    foreach (var kv in stored)
                    {
                        result[kv.Key] = kv.Value.ValueKind switch
                        {
                            System.Text.Json.JsonValueKind.String => kv.Value.GetString(),
                            System.Text.Json.JsonValueKind.Number => kv.Value.TryGetInt64(out var l) ? l : kv.Value.GetDouble(),
                            System.Text.Json.JsonValueKind.True => true,
                            System.Text.Json.JsonValueKind.False => false,
                            _ => null,
                        };
                    }
                }
                return Task.FromResult(result);
            }

            public Task SerializePropertiesAsync(IDictionary<string, object> properties)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                File.WriteAllText(FilePath, System.Text.Json.JsonSerializer.Serialize(properties));
                return Task.CompletedTask;
            }
        }
    }
}
