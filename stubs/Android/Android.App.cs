// Stand-in for Mono.Android's Android.App as far as this app calls it: the application context,
// activities and services with the lifecycle the system drives (HeadlessAndroid.Host calls the
// callbacks), notifications (recorded, see HeadlessAndroid.Notifications), pending intents, alarms,
// memory figures of this process, and the manifest attributes.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using HeadlessAndroid;

namespace Android.App
{
    public class Application : ContextWrapper
    {
        public Application()
        {
        }

        /// <summary>The application context (one per process).</summary>
        public static Context Context => Host.ApplicationContext;
    }

    public enum Result
    {
        Canceled = 0,
        Ok = -1,
    }

    public class Activity : ContextWrapper
    {
        internal ActivityState State = ActivityState.Initialized;
        Android.Views.Window mclsWindow;

        public Activity()
        {
        }

        internal void Attach(Context baseContext, Intent intent)
        {
            AttachBaseContext(baseContext);
            Intent = intent;
        }

        /// <summary>The intent that started the activity.</summary>
        public Intent Intent { get; set; }

        public bool IsFinishing { get; private set; }

        public bool IsDestroyed => State == ActivityState.Destroyed;

        public Android.Views.Window Window => mclsWindow ??= new Android.Views.Window(this);

        public Android.Media.Stream VolumeControlStream { get; set; } = Android.Media.Stream.NotificationDefault;

        /// <summary>
        /// Always the shared Resources.System in this stub, while an Android activity returns its
        /// own app resources.
        /// </summary>
        public override Android.Content.Res.Resources Resources => Android.Content.Res.Resources.System;

        public void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            Host.ActivityFinish(this);
        }

        public void StartActivityForResult(Intent intent, int requestCode) => Host.ActivityStartRequest(intent, requestCode);

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnRestart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        protected virtual void OnNewIntent(Intent intent)
        {
        }

        protected virtual void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data)
        {
        }

        public virtual void OnBackPressed() => Finish();

        public virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Permission[] grantResults)
        {
        }

        // the system's calls (ActivityThread)
        internal void PerformCreate(Bundle b)
        {
            OnCreate(b);
            State = ActivityState.Created;
        }

        internal void PerformStart()
        {
            OnStart();
            State = ActivityState.Started;
        }

        internal void PerformRestart() => OnRestart();

        internal void PerformResume()
        {
            OnResume();
            State = ActivityState.Resumed;
        }

        internal void PerformPause()
        {
            OnPause();
            State = ActivityState.Paused;
        }

        internal void PerformStop()
        {
            OnStop();
            State = ActivityState.Stopped;
        }

        internal void PerformDestroy()
        {
            OnDestroy();
            State = ActivityState.Destroyed;
        }

        internal void PerformNewIntent(Intent intent)
        {
            Intent = intent;
            OnNewIntent(intent);
        }

        internal void PerformActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

        internal void PerformRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) =>
            OnRequestPermissionsResult(requestCode, permissions, grantResults);
    }

    public enum StartCommandResult
    {
        Sticky = 1,
    }

    [Flags]
    public enum StartCommandFlags
    {
        Redelivery = 1,
    }

    public abstract class Service : ContextWrapper
    {
        protected Service()
        {
        }

        /// <summary>
        /// Both arguments are ignored in this stub; in Xamarin.Android they wrap an existing Java
        /// object.
        /// </summary>
        protected Service(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
        {
        }

        internal void Attach(Context baseContext) => AttachBaseContext(baseContext);

        public virtual void OnCreate()
        {
        }

        public abstract IBinder OnBind(Intent intent);

        public virtual bool OnUnbind(Intent intent) => false;

        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId) => StartCommandResult.Sticky;

        public virtual void OnTaskRemoved(Intent rootIntent)
        {
        }

        public virtual void OnDestroy()
        {
        }

        public void StopSelf() => Host.ServiceStopSelf(this);
    }

    public class Dialog : Java.Lang.Object
    {
        internal Dialog(string text)
        {
            Text = text;
        }

        internal string Text { get; }

        public void Show()
        {
            // Only writes the text to the log in this stub; Android shows the dialog on screen.
            Host.LogWrite("I", "Dialog", Text);
        }
    }

    public enum NotificationImportance
    {
        Default = 3,
    }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
            Importance = importance;
        }

        public string Id { get; }

        public string Name { get; }

        public NotificationImportance Importance { get; }
    }

    /// <summary>A built notification (see HeadlessAndroid.Notifications).</summary>
    public class Notification : Java.Lang.Object
    {
        public const string CategoryPromo = "promo";
        public const string CategoryReminder = "reminder";

        public string ChannelId { get; internal set; }
        public string Category { get; internal set; }
        public int SmallIcon { get; internal set; }
        public int Color { get; internal set; }
        public string Title { get; internal set; }
        /// <summary>The content text as shown (markup removed).</summary>
        public string Text { get; internal set; }
        public string BigText { get; internal set; }
        public string BigContentTitle { get; internal set; }
        public bool AutoCancel { get; internal set; }
        public PendingIntent ContentIntent { get; internal set; }
        public Android.Graphics.Bitmap LargeIcon { get; internal set; }
    }

    public class NotificationManager : Java.Lang.Object
    {
        internal static readonly NotificationManager Instance = new NotificationManager();

        public void CreateNotificationChannel(NotificationChannel channel)
        {
            lock (Notifications.Channels) Notifications.Channels[channel.Id] = channel;
        }

        public void Notify(int id, Notification notification) => Notifications.Post(id, notification);

        public void Cancel(int id) => Notifications.Cancel(id);

        public void CancelAll() => Notifications.CancelAll();
    }

    [Flags]
    public enum PendingIntentFlags
    {
        OneShot = 0x40000000,
        UpdateCurrent = 0x8000000,
        Immutable = 0x4000000,
    }

    public sealed class PendingIntent : Java.Lang.Object
    {
        enum Kinds
        {
            Activity,
            Service,
        }

        readonly Kinds menmKind;
        bool mblnUsed;

        PendingIntent(Kinds kind, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            menmKind = kind;
            RequestCode = requestCode;
            Intent = intent;
            Flags = flags;
        }

        public int RequestCode { get; }

        internal Intent Intent { get; }

        internal PendingIntentFlags Flags { get; }

        /// <summary>
        /// Builds a new object on every call and ignores the context. Android instead returns one
        /// pending intent for intents that are equal apart from extras and share a request code,
        /// and UpdateCurrent refreshes its extras.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) =>
            new PendingIntent(Kinds.Activity, requestCode, intent, flags);

        public static PendingIntent GetService(Context context, int requestCode, Intent intent, PendingIntentFlags flags) =>
            new PendingIntent(Kinds.Service, requestCode, intent, flags);

        /// <summary>Performs the operation, as a tap on a notification or a due alarm does.</summary>
        public void Send()
        {
            // A one-shot intent sent again returns silently in this stub, where Android throws
            // PendingIntent.CanceledException.
            if (mblnUsed && (Flags & PendingIntentFlags.OneShot) != 0) return;
            mblnUsed = true;
            switch (menmKind)
            {
                case Kinds.Activity:
                    Host.NewIntent(Intent);
                    break;
                default:
                    Host.ServiceStart(Intent);
                    break;
            }
        }
    }

    public enum AlarmType
    {
        ElapsedRealtime = 3,
    }

    public class AlarmManager : Java.Lang.Object
    {
        internal static readonly AlarmManager Instance = new AlarmManager();

        /// <summary>Sends the operation when SystemClock.ElapsedRealtime reaches the trigger time.</summary>
        public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation) => Host.AlarmSet(triggerAtMillis, operation);
    }

    public class ActivityManager : Java.Lang.Object
    {
        internal static readonly ActivityManager Instance = new ActivityManager();

        public void GetMemoryInfo(MemoryInfo outInfo)
        {
            // Figures come from the .NET GC's view of this process, not from the device-wide
            // memory Android reports. Threshold is a tenth of the total or zero rather than a
            // system value.
            var gc = GC.GetGCMemoryInfo();
            outInfo.TotalMem = gc.TotalAvailableMemoryBytes;
            outInfo.AvailMem = Math.Max(0, gc.TotalAvailableMemoryBytes - gc.MemoryLoadBytes);
            outInfo.Threshold = gc.HighMemoryLoadThresholdBytes > gc.MemoryLoadBytes ? gc.TotalAvailableMemoryBytes / 10 : 0;
            outInfo.LowMemory = outInfo.AvailMem <= outInfo.Threshold;
        }

        public class MemoryInfo : Java.Lang.Object
        {
            public long AvailMem { get; set; }
            public bool LowMemory { get; set; }
            public long Threshold { get; set; }
            public long TotalMem { get; set; }
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public bool MainLauncher { get; set; }
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public string Name { get; set; }
        public bool Exported { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public string Name { get; set; }
        public bool Exported { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
        public string[] DataSchemes { get; set; }
    }
}

namespace HeadlessAndroid
{
    /// <summary>What NotificationManager was asked to show (for tests and the device program).</summary>
    public static class Notifications
    {
        /// <summary>Every Notify call in order: the id and the notification.</summary>
        public static List<(int Id, Android.App.Notification Notification)> Posted { get; } = new List<(int, Android.App.Notification)>();

        /// <summary>The notifications now in the status bar (not cancelled).</summary>
        public static Dictionary<int, Android.App.Notification> Active { get; } = new Dictionary<int, Android.App.Notification>();

        public static Dictionary<string, Android.App.NotificationChannel> Channels { get; } = new Dictionary<string, Android.App.NotificationChannel>();

        internal static void Post(int id, Android.App.Notification n)
        {
            lock (Posted)
            {
                Posted.Add((id, n));
                Active[id] = n;
            }
        }

        internal static void Cancel(int id)
        {
            lock (Posted) Active.Remove(id);
        }

        internal static void CancelAll()
        {
            lock (Posted) Active.Clear();
        }

        /// <summary>The user taps a notification: its content intent is sent; auto-cancel removes it.</summary>
        public static void Tap(int id)
        {
            Android.App.Notification n;
            lock (Posted)
            {
                if (!Active.TryGetValue(id, out n)) throw new InvalidOperationException("No notification " + id + " is shown.");
                if (n.AutoCancel) Active.Remove(id);
            }
            n.ContentIntent?.Send();
        }
    }
}
