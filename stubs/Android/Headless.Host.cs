// Stand-in for the Android system's own part (no app code runs here): the process's main thread
// (a queue that the device program pumps), the activity manager for this one app (launch, pause,
// stop, resume, back, new intents, activities of other apps such as the browser or the store),
// the package's identity and folders, broadcasts, services and alarms. A device program sets it up
// with Host.Setup, runs Host.Loop, starts the app with Host.Launch and drives it from there.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;

namespace HeadlessAndroid
{
    public static class Host
    {
        static readonly System.Diagnostics.Stopwatch Clock = System.Diagnostics.Stopwatch.StartNew();
        static Android.App.Application mclsApplication;

        // ---- set-up (the device program reads these from the app's manifest and its run folder) ----

        public static string PackageName { get; private set; } = "app.headless";
        public static string VersionName { get; private set; } = "1.0";
        public static int VersionCode { get; private set; } = 1;
        /// <summary>The app's private data folder (/data/data/package): app_* folders, files, cache.</summary>
        public static string DataDir { get; private set; } = Path.Combine(AppContext.BaseDirectory, "headless-data");
        /// <summary>The folder the app's Assets come from.</summary>
        public static string AssetsDir { get; private set; } = Path.Combine(AppContext.BaseDirectory, "Assets");
        /// <summary>The shared external storage folder (/sdcard); by default next to the data folder.</summary>
        public static string ExternalStorageDir
        {
            get => mstrExternalStorageDir ?? DataDir.TrimEnd('/', '\\') + "-sdcard";
            set => mstrExternalStorageDir = value;
        }

        static string mstrExternalStorageDir;

        /// <summary>When the package was installed: written to the data folder the first time, so it stays
        /// fixed across runs (as an installed app's does).</summary>
        public static DateTime FirstInstallTimeUtc
        {
            get
            {
                Directory.CreateDirectory(DataDir);
                var install = Path.Combine(DataDir, ".first-install-time");
                if (!File.Exists(install)) File.WriteAllText(install, DateTime.UtcNow.ToString("o"));
                return DateTime.Parse(File.ReadAllText(install).Trim(), null, System.Globalization.DateTimeStyles.RoundtripKind).ToUniversalTime();
            }
        }

        public static int ScreenWidthPixels { get; set; } = 1080;
        public static int ScreenHeightPixels { get; set; } = 1920;
        /// <summary>Physical pixels per density-independent pixel (3 = xxhdpi).</summary>
        public static float Density { get; set; } = 3f;
        public static float Xdpi { get; set; } = 480f;
        public static float Ydpi { get; set; } = 480f;
        public static float FontScale { get; set; } = 1f;

        /// <summary>Where Android.Util.Log writes (logcat); null discards.</summary>
        public static TextWriter Log { get; set; }

        /// <summary>The main thread.</summary>
        public static UiLoop Loop { get; } = new UiLoop();

        /// <summary>The elements on screen and their renderers.</summary>
        public static RendererRegistry Renderers { get; } = new RendererRegistry();

        /// <summary>Runtime permissions the user has granted (dangerous permissions start denied).</summary>
        public static HashSet<string> GrantedPermissions { get; } = new HashSet<string>();

        /// <summary>Every intent that opened an activity of another app (browser, store, sign-in UI), in order.</summary>
        public static List<Intent> StartedIntents { get; } = new List<Intent>();

        /// <summary>Forms dialogs (DisplayAlert, DisplayActionSheet, DisplayPromptAsync) waiting for an answer.</summary>
        public static List<FormsDialog> Dialogs { get; } = new List<FormsDialog>();

        public static void Setup(string packageName, string versionName, int versionCode, string dataDir, string assetsDir)
        {
            PackageName = packageName;
            VersionName = versionName;
            VersionCode = versionCode;
            DataDir = Path.GetFullPath(dataDir);
            AssetsDir = Path.GetFullPath(assetsDir);
            Directory.CreateDirectory(DataDir);
            _ = FirstInstallTimeUtc;
            mclsApplication = null;
            // A start after Quit: the killed process's activities are gone.
            mlstActivities.Clear();
            mlstExternal.Clear();
        }

        internal static Android.App.Application ApplicationContext => mclsApplication ??= new Android.App.Application();

        internal static long ElapsedRealtime => Clock.ElapsedMilliseconds;

        // ---- activities ----

        static readonly List<Activity> mlstActivities = new List<Activity>();
        static readonly List<ExternalRecord> mlstExternal = new List<ExternalRecord>();

        /// <summary>The app's activity on top (null before Launch and after the last one finished).</summary>
        public static Activity Activity => mlstActivities.LastOrDefault();

        /// <summary>The other app's activity shown over the app (browser, store page), or null.</summary>
        public static Intent ExternalActivity => mlstExternal.LastOrDefault()?.Intent;

        /// <summary>True once the app's last activity has finished (the user left the app).</summary>
        public static bool IsFinished { get; private set; }

        public static event Action<Activity> ActivityFinished;

        /// <summary>Starts the activity marked MainLauncher (or the given type) as the launcher does:
        /// OnCreate, OnStart, OnResume. Call on the loop thread.</summary>
        public static Activity Launch(Type activityType = null)
        {
            activityType ??= MainLauncherFind() ?? throw new InvalidOperationException("No activity has [Activity(MainLauncher = true)].");
            var intent = new Intent(Intent.ActionMain);
            intent.AddCategory(Intent.CategoryLauncher);
            intent.ComponentType = activityType;
            return ActivityStart(intent);
        }

        static Type MainLauncherFind() =>
            AppAssemblies().SelectMany(TypesGet)
                .FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);

        /// <summary>The app's code: the loaded assemblies and those the device program references (the installed package).</summary>
        internal static IEnumerable<Assembly> AppAssemblies()
        {
            var entry = Assembly.GetEntryAssembly();
            if (entry != null)
            {
                foreach (var name in entry.GetReferencedAssemblies())
                {
                    try
                    {
                        Assembly.Load(name);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic);
        }

        internal static IEnumerable<Type> TypesGet(Assembly a)
        {
            try
            {
                return a.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }

        static Activity ActivityStart(Intent intent)
        {
            var top = Activity;
            if (top != null && top.State == ActivityState.Resumed) top.PerformPause();
            var activity = (Activity)System.Activator.CreateInstance(intent.ComponentType);
            activity.Attach(ApplicationContext, intent);
            mlstActivities.Add(activity);
            IsFinished = false;
            activity.PerformCreate(null);
            activity.PerformStart();
            activity.PerformResume();
            if (top != null && top.State == ActivityState.Paused) top.PerformStop();
            return activity;
        }

        /// <summary>The user leaves the activity partly (a dialog of another app on top): OnPause.</summary>
        public static void Pause() => Loop.Invoke(() =>
        {
            if (Activity?.State == ActivityState.Resumed) Activity.PerformPause();
        });

        /// <summary>The activity is no longer visible (home button, another app): OnPause, OnStop.</summary>
        public static void Stop() => Loop.Invoke(() =>
        {
            var a = Activity;
            if (a == null) return;
            if (a.State == ActivityState.Resumed) a.PerformPause();
            if (a.State == ActivityState.Paused) a.PerformStop();
        });

        /// <summary>The user comes back: OnRestart, OnStart (after a stop), OnResume.</summary>
        public static void Resume() => Loop.Invoke(() => ActivityResume(Activity));

        static void ActivityResume(Activity a, int? requestCode = null)
        {
            if (a == null) return;
            if (a.State == ActivityState.Stopped)
            {
                a.PerformRestart();
                a.PerformStart();
            }
            if (requestCode.HasValue) a.PerformActivityResult(requestCode.Value, Result.Canceled, null);
            if (a.State == ActivityState.Paused || a.State == ActivityState.Started) a.PerformResume();
        }

        /// <summary>The back key: closes another app's activity on top, else goes to the app's activity.</summary>
        public static void Back() => Loop.Invoke(() =>
        {
            if (mlstExternal.Count > 0)
            {
                ExternalClose(mlstExternal[mlstExternal.Count - 1], true);
                return;
            }
            Activity?.OnBackPressed();
        });

        /// <summary>Delivers an intent to the running app as the system does for a singleTop activity
        /// (a link back into the app, a notification tap): OnNewIntent, then the activity comes to the front.</summary>
        public static void NewIntent(Intent intent) => Loop.Invoke(() => IntentDeliver(intent));

        static void IntentDeliver(Intent intent)
        {
            var a = (intent.ComponentType != null ? mlstActivities.LastOrDefault(x => x.GetType() == intent.ComponentType) : null) ?? Activity;
            if (a == null)
            {
                if (intent.ComponentType != null) ActivityStart(intent);
                return;
            }
            while (mlstExternal.Count > 0) ExternalClose(mlstExternal[mlstExternal.Count - 1], false);
            if (a.State == ActivityState.Resumed) a.PerformPause();
            a.PerformNewIntent(intent);
            ActivityResume(a);
        }

        /// <summary>A configuration change the activity handles itself (rotation, font scale).</summary>
        public static void ConfigurationChange() => Loop.Invoke(() => Activity?.OnConfigurationChanged(Android.Content.Res.Resources.System.Configuration));

        /// <summary>Activity.Finish: OnPause, OnStop, OnDestroy; the activity below comes back.</summary>
        internal static void ActivityFinish(Activity activity) => Loop.Post(() =>
        {
            if (!mlstActivities.Contains(activity)) return;
            if (activity.State == ActivityState.Resumed) activity.PerformPause();
            if (activity.State == ActivityState.Paused || activity.State == ActivityState.Started) activity.PerformStop();
            activity.PerformDestroy();
            mlstActivities.Remove(activity);
            if (mlstActivities.Count == 0)
            {
                IsFinished = true;
                ActivityFinished?.Invoke(activity);
            }
            else if (mlstExternal.Count == 0) ActivityResume(Activity);
        });

        /// <summary>Context.StartActivity: an activity of this app starts on top; anything else opens
        /// another app's activity over the app (which pauses and stops until that one closes).</summary>
        internal static void ActivityStartRequest(Intent intent, int requestCode) => Loop.Post(() =>
        {
            if (intent.ComponentType != null && typeof(Activity).IsAssignableFrom(intent.ComponentType))
            {
                var existing = mlstActivities.LastOrDefault(x => x.GetType() == intent.ComponentType);
                if (existing != null && (intent.Flags & ActivityFlags.ReorderToFront) != 0)
                    IntentDeliver(intent);
                else
                    ActivityStart(intent);
                return;
            }
            StartedIntents.Add(intent);
            var a = Activity;
            if (a != null && a.State == ActivityState.Resumed) a.PerformPause();
            if (a != null && a.State == ActivityState.Paused) a.PerformStop();
            var external = new ExternalRecord { Intent = intent, RequestCode = requestCode, Caller = a };
            mlstExternal.Add(external);
            intent.ExternalHandler?.Invoke(intent, () => ExternalClose(external, true));
        });

        /// <summary>Closes another app's activity; with iResume the app's activity comes back.</summary>
        static void ExternalClose(ExternalRecord external, bool iResume)
        {
            if (!mlstExternal.Remove(external)) return;
            if (iResume && mlstExternal.Count == 0) ActivityResume(Activity, external.RequestCode >= 0 && external.Caller == Activity ? external.RequestCode : (int?)null);
        }

        /// <summary>Hands a redirect to the app while another app's activity is on top (a browser
        /// that reached the app's own scheme): that activity closes and the intent is delivered.</summary>
        internal static void ExternalRedirect(Intent redirect) => Loop.Post(() => IntentDeliver(redirect));

        sealed class ExternalRecord
        {
            public Intent Intent;
            public int RequestCode;
            public Activity Caller;
        }

        // ---- broadcasts ----

        static readonly List<(BroadcastReceiver Receiver, IntentFilter Filter)> mlstReceivers = new List<(BroadcastReceiver, IntentFilter)>();

        internal static void ReceiverRegister(BroadcastReceiver receiver, IntentFilter filter)
        {
            lock (mlstReceivers) mlstReceivers.Add((receiver, filter));
        }

        internal static void ReceiverUnregister(BroadcastReceiver receiver)
        {
            lock (mlstReceivers)
            {
                if (mlstReceivers.RemoveAll(r => r.Receiver == receiver) == 0)
                    throw new ArgumentException("Receiver not registered: " + receiver);
            }
        }

        /// <summary>Context.SendBroadcast: registered receivers whose filter has the action, and the
        /// app's manifest receivers ([BroadcastReceiver] + [IntentFilter]) get OnReceive on the main thread.</summary>
        public static void SendBroadcast(Intent intent)
        {
            List<BroadcastReceiver> targets;
            lock (mlstReceivers) targets = mlstReceivers.Where(r => r.Filter.Matches(intent.Action)).Select(r => r.Receiver).ToList();
            foreach (var t in ManifestReceivers())
            {
                if (t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(intent.Action)))
                    targets.Add((BroadcastReceiver)System.Activator.CreateInstance(t));
            }
            foreach (var r in targets) Loop.Post(() => r.OnReceive(ApplicationContext, intent));
        }

        static readonly Dictionary<Assembly, List<Type>> mdicManifestReceivers = new Dictionary<Assembly, List<Type>>();

        static IEnumerable<Type> ManifestReceivers()
        {
            var result = new List<Type>();
            lock (mdicManifestReceivers)
            {
                foreach (var a in AppAssemblies())
                {
                    if (!mdicManifestReceivers.TryGetValue(a, out var types))
                        mdicManifestReceivers[a] = types = TypesGet(a).Where(t => typeof(BroadcastReceiver).IsAssignableFrom(t) && !t.IsAbstract && t.GetCustomAttribute<BroadcastReceiverAttribute>() != null).ToList();
                    result.AddRange(types);
                }
            }
            return result;
        }

        // ---- services ----

        sealed class ServiceRecord
        {
            public Service Service;
            public bool Started;
            public int StartId;
            public IBinder Binder;
            public readonly List<IServiceConnection> Connections = new List<IServiceConnection>();
        }

        static readonly Dictionary<Type, ServiceRecord> mdicServices = new Dictionary<Type, ServiceRecord>();

        static ServiceRecord ServiceGet(Type type, bool create)
        {
            if (mdicServices.TryGetValue(type, out var r)) return r;
            if (!create) return null;
            var service = (Service)System.Activator.CreateInstance(type, true);
            service.Attach(ApplicationContext);
            r = new ServiceRecord { Service = service };
            mdicServices[type] = r;
            service.OnCreate();
            return r;
        }

        internal static ComponentName ServiceStart(Intent intent)
        {
            var type = intent.ComponentType ?? throw new ArgumentException("Only explicit service intents are supported: " + intent);
            Loop.Post(() =>
            {
                var r = ServiceGet(type, true);
                r.Started = true;
                r.Service.OnStartCommand(intent, 0, ++r.StartId);
            });
            return new ComponentName(PackageName, type.FullName);
        }

        internal static bool ServiceBind(Intent intent, IServiceConnection connection, Bind flags)
        {
            var type = intent.ComponentType ?? throw new ArgumentException("Only explicit service intents are supported: " + intent);
            Loop.Post(() =>
            {
                var r = ServiceGet(type, (flags & Bind.AutoCreate) != 0);
                if (r == null) return;
                r.Binder ??= r.Service.OnBind(intent);
                r.Connections.Add(connection);
                if (r.Binder != null) connection.OnServiceConnected(new ComponentName(PackageName, type.FullName), r.Binder);
            });
            return true;
        }

        internal static void ServiceUnbind(IServiceConnection connection)
        {
            Loop.Post(() =>
            {
                foreach (var (type, r) in mdicServices.ToList())
                {
                    if (!r.Connections.Remove(connection)) continue;
                    if (r.Connections.Count == 0) r.Service.OnUnbind(null);
                    ServiceDestroyCheck(type, r);
                }
            });
        }

        internal static void ServiceStopSelf(Service service)
        {
            Loop.Post(() =>
            {
                var type = service.GetType();
                if (mdicServices.TryGetValue(type, out var r) && r.Service == service)
                {
                    r.Started = false;
                    ServiceDestroyCheck(type, r);
                }
            });
        }

        static void ServiceDestroyCheck(Type type, ServiceRecord r)
        {
            if (r.Started || r.Connections.Count > 0) return;
            mdicServices.Remove(type);
            r.Service.OnDestroy();
        }

        // ---- alarms ----

        internal static void AlarmSet(long triggerAtElapsedMillis, PendingIntent operation)
        {
            long delay = Math.Max(0, triggerAtElapsedMillis - ElapsedRealtime);
            Task.Delay(TimeSpan.FromMilliseconds(delay)).ContinueWith(_ => Loop.Post(operation.Send), TaskScheduler.Default);
        }

        // ---- Forms dialogs ----

        /// <summary>Answers the oldest open Forms dialog with one of its buttons (for a prompt: the typed
        /// text, or null to cancel).</summary>
        public static void AnswerDialog(string button) => Loop.Invoke(() =>
        {
            var d = Dialogs[0];
            Dialogs.RemoveAt(0);
            d.Answer(button);
        });

        internal static void LogWrite(string priority, string tag, string message)
        {
            var w = Log;
            if (w == null) return;
            lock (w) w.WriteLine(priority + "/" + tag + ": " + message);
        }
    }

    /// <summary>A Forms dialog on screen.</summary>
    public sealed class FormsDialog
    {
        internal FormsDialog(string title, string message, string[] buttons, Action<string> answer)
        {
            Title = title;
            Message = message;
            Buttons = buttons;
            Answer = answer;
        }

        public string Title { get; }
        public string Message { get; }
        public string[] Buttons { get; }
        internal Action<string> Answer { get; }
    }

    internal enum ActivityState
    {
        Initialized,
        Created,
        Started,
        Resumed,
        Paused,
        Stopped,
        Destroyed,
    }

    /// <summary>The main thread's looper: a queue that whoever calls Run pumps (the device program's
    /// main thread). Work posted from other threads runs here in order. An exception that escapes a
    /// callback is offered to AndroidEnvironment.UnhandledExceptionRaiser; unhandled, it ends Run (the app crashes).</summary>
    public sealed class UiLoop : SynchronizationContext
    {
        BlockingCollection<(SendOrPostCallback Callback, object State)> mclsQueue = new BlockingCollection<(SendOrPostCallback, object)>();
        Thread mclsThread;
        Exception mclsCrash;

        public bool IsInvokeRequired => Thread.CurrentThread != mclsThread;

        public bool IsRunning => mclsThread != null && !mclsQueue.IsAddingCompleted;

        public override void Post(SendOrPostCallback d, object state)
        {
            try
            {
                mclsQueue.Add((d, state));
            }
            catch (InvalidOperationException)
            {
                // the loop has ended: like a message sent to a dead looper, it is dropped
            }
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (!IsInvokeRequired)
            {
                d(state);
                return;
            }
            using var done = new ManualResetEventSlim();
            Exception error = null;
            Post(_ =>
            {
                try
                {
                    d(state);
                }
                catch (Exception e)
                {
                    error = e;
                }
                finally
                {
                    done.Set();
                }
            }, null);
            done.Wait();
            if (error != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
        }

        public override SynchronizationContext CreateCopy() => this;

        public void Post(Action action) => Post(_ => action(), null);

        /// <summary>Runs the action on the loop thread: at once when called there, else waits for it.</summary>
        public void Invoke(Action action)
        {
            if (mclsThread == null || !IsInvokeRequired) action();
            else Send(_ => action(), null);
        }

        public void Quit() => mclsQueue.CompleteAdding();

        /// <summary>Completes when the queue has nothing left to run (await it on the loop).</summary>
        public async Task Idle()
        {
            do await Task.Yield();
            while (mclsQueue.Count > 0);
        }

        /// <summary>Makes the calling thread the main thread, runs iStart on it, then pumps until Quit.</summary>
        public void Run(Action iStart)
        {
            // The app starts again in this process after Quit (the process was killed): a new queue.
            if (mclsQueue.IsAddingCompleted)
            {
                mclsQueue = new BlockingCollection<(SendOrPostCallback, object)>();
                mclsCrash = null;
            }
            mclsThread = Thread.CurrentThread;
            SetSynchronizationContext(this);
            Post(iStart);
            foreach (var (d, s) in mclsQueue.GetConsumingEnumerable())
            {
                Execute(d, s);
                if (mclsCrash != null) break;
            }
            if (mclsCrash != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(mclsCrash).Throw();
        }

        /// <summary>For tests without a long-running main: makes the calling thread the main thread and
        /// runs queued work until nothing is left or iTimeout passes, waiting for work from other threads.</summary>
        public void Pump(TimeSpan iTimeout, Func<bool> iUntil = null)
        {
            mclsThread = Thread.CurrentThread;
            SetSynchronizationContext(this);
            var end = DateTime.UtcNow + iTimeout;
            while (DateTime.UtcNow < end && !(iUntil?.Invoke() ?? false))
            {
                var wait = end - DateTime.UtcNow;
                if (!mclsQueue.TryTake(out var item, iUntil == null ? TimeSpan.FromMilliseconds(Math.Min(50, Math.Max(0, wait.TotalMilliseconds))) : TimeSpan.FromMilliseconds(10)))
                {
                    if (iUntil == null) return;
                    continue;
                }
                Execute(item.Callback, item.State);
                if (mclsCrash != null)
                {
                    var e = mclsCrash;
                    mclsCrash = null;
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e).Throw();
                }
            }
        }

        void Execute(SendOrPostCallback d, object s)
        {
            try
            {
                d(s);
            }
            catch (Exception e)
            {
                if (!Android.Runtime.AndroidEnvironment.Raise(e)) mclsCrash = e;
            }
        }
    }
}

namespace HeadlessAndroid
{
    /// <summary>Context.GetSystemService: the system services this app asks for.</summary>
    internal static class SystemServices
    {
        internal static Java.Lang.Object Get(string name) => name switch
        {
            Android.Content.Context.ActivityService => Android.App.ActivityManager.Instance,
            Android.Content.Context.AlarmService => Android.App.AlarmManager.Instance,
            Android.Content.Context.AudioService => Android.Media.AudioManager.Instance,
            Android.Content.Context.ConnectivityService => Android.Net.ConnectivityManager.Instance,
            Android.Content.Context.NotificationService => Android.App.NotificationManager.Instance,
            Android.Content.Context.TelephonyService => Android.Telephony.TelephonyManager.Instance,
            Android.Content.Context.WindowService => Android.Views.WindowManager.Instance,
            _ => null,
        };
    }
}
