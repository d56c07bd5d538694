// Stand-in for Mono.Android's Android.Content, Android.Content.PM and Android.Content.Res as far as
// this app calls them. A context reads the package identity, folders and assets that the device
// program set in HeadlessAndroid.Host; broadcasts, services and activities go through the Host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using HeadlessAndroid;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string ActivityService = "activity";
        public const string AlarmService = "alarm";
        public const string AudioService = "audio";
        public const string ConnectivityService = "connectivity";
        public const string NotificationService = "notification";
        public const string TelephonyService = "phone";
        public const string WindowService = "window";

        public virtual string PackageName => Host.PackageName;

        public virtual PackageManager PackageManager => PackageManager.Instance;

        /// <summary>
        /// Only PackageName is filled in this stub, and each read makes a new object; Android's
        /// ApplicationInfo carries many more fields.
        /// </summary>
        public virtual ApplicationInfo ApplicationInfo => new ApplicationInfo { PackageName = Host.PackageName };

        public virtual Context ApplicationContext => Host.ApplicationContext;

        public virtual Resources Resources => Resources.System;

        public virtual AssetManager Assets => AssetManager.Instance;

        public virtual Java.IO.File FilesDir => DirGet(Path.Combine(Host.DataDir, "files"));

        public virtual Java.IO.File CacheDir => DirGet(Path.Combine(Host.DataDir, "cache"));

        public virtual Java.IO.File GetDir(string name, FileCreationMode mode) => DirGet(Path.Combine(Host.DataDir, "app_" + name));

        static Java.IO.File DirGet(string path)
        {
            Directory.CreateDirectory(path);
            return new Java.IO.File(path);
        }

        public virtual Java.Lang.Object GetSystemService(string name) => SystemServices.Get(name);

        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            Host.ReceiverRegister(receiver, filter);
            // Always null in this stub; Android returns a matching sticky broadcast when one
            // exists.
            return null;
        }

        public virtual void UnregisterReceiver(BroadcastReceiver receiver) => Host.ReceiverUnregister(receiver);

        public virtual void SendBroadcast(Intent intent) => Host.SendBroadcast(intent);

        public virtual ComponentName StartService(Intent service) => Host.ServiceStart(service);

        public virtual bool BindService(Intent service, IServiceConnection conn, Bind flags) => Host.ServiceBind(service, conn, flags);

        public virtual void UnbindService(IServiceConnection conn) => Host.ServiceUnbind(conn);

        public virtual void StartActivity(Intent intent) => Host.ActivityStartRequest(intent, -1);
    }

    public class ContextWrapper : Context
    {
        Context mclsBase;

        public ContextWrapper(Context baseContext)
        {
            mclsBase = baseContext;
        }

        protected ContextWrapper()
        {
        }

        internal void AttachBaseContext(Context baseContext) => mclsBase = baseContext;

        /// <summary>
        /// Falls back to the application context when none is attached, where Android returns null.
        /// </summary>
        public Context BaseContext => mclsBase ?? Host.ApplicationContext;
    }

    [Flags]
    public enum ActivityFlags
    {
        NewTask = 0x10000000,
        NoHistory = 0x40000000,
        ReorderToFront = 0x20000,
    }

    [Flags]
    public enum Bind
    {
        AutoCreate = 1,
    }

    public enum FileCreationMode
    {
        Private = 0,
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";

        readonly List<string> mlstCategories = new List<string>();

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public Intent(Context packageContext, Type type)
        {
            ComponentType = type;
            Component = new ComponentName(packageContext?.PackageName ?? Host.PackageName, type.FullName);
        }

        public string Action { get; private set; }

        public Android.Net.Uri Data { get; internal set; }

        public string DataString => Data?.ToString();

        public ActivityFlags Flags { get; private set; }

        public ComponentName Component { get; private set; }

        public string Package { get; private set; }

        public IList<string> Categories => mlstCategories;

        /// <summary>Extras, or null when none were put (as on Android).</summary>
        public Bundle Extras { get; private set; }

        /// <summary>The class an explicit intent names.</summary>
        internal Type ComponentType { get; set; }

        /// <summary>Runs when another app's activity opens for this intent (a browser tab, the sign-in UI):
        /// gets the intent and the action that closes it.</summary>
        internal Action<Intent, Action> ExternalHandler { get; set; }

        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent SetPackage(string packageName)
        {
            Package = packageName;
            return this;
        }

        public Intent AddCategory(string category)
        {
            mlstCategories.Add(category);
            return this;
        }

        public Intent PutExtra(string name, string value) => ExtraPut(name, value);

        public Intent PutExtra(string name, int value) => ExtraPut(name, value);

        Intent ExtraPut(string name, object value)
        {
            (Extras ??= new Bundle()).Put(name, value);
            return this;
        }

        public string GetStringExtra(string name) => Extras?.Get(name) as string;

        public override string ToString() =>
            "Intent { " + (Action != null ? "act=" + Action + " " : "") + (Data != null ? "dat=" + Data + " " : "") +
            (Component != null ? "cmp=" + Component.ClassName + " " : "") + (Extras != null ? "(has extras) " : "") + "}";
    }

    public class IntentFilter : Java.Lang.Object
    {
        readonly List<string> mlstActions = new List<string>();

        public IntentFilter(string action)
        {
            mlstActions.Add(action);
        }

        /// <summary>
        /// Only the action counts here; Android also requires each category of the intent to be in
        /// the filter and checks data.
        /// </summary>
        internal bool Matches(string action) => action != null && mlstActions.Contains(action);
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        protected BroadcastReceiver()
        {
        }

        protected BroadcastReceiver(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public abstract void OnReceive(Context context, Intent intent);
    }

    public sealed class ComponentName : Java.Lang.Object
    {
        public ComponentName(string pkg, string cls)
        {
            PackageName = pkg;
            ClassName = cls;
        }

        public string PackageName { get; }

        public string ClassName { get; }

        public override string ToString() => "ComponentInfo{" + PackageName + "/" + ClassName + "}";
    }

    public interface IServiceConnection : Android.Runtime.IJavaObject
    {
        void OnServiceConnected(ComponentName name, IBinder service);

        void OnServiceDisconnected(ComponentName name);
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }

    [Flags]
    public enum PackageInfoFlags
    {
        MatchAll = 0x20000,
    }

    public enum LaunchMode
    {
        SingleTop = 1,
        SingleTask = 2,
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400,
    }

    public class ApplicationInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }

    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }

        public string VersionName { get; set; }

        public int VersionCode { get; set; }

        /// <summary>Milliseconds since 1970-01-01 UTC.</summary>
        public long FirstInstallTime { get; set; }
    }

    /// <summary>Knows one package: the app itself.</summary>
    public class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new PackageManager();

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            // Any package but the app's own throws here, while Android also finds other installed
            // packages.
            if (packageName != Host.PackageName) throw new NameNotFoundException(packageName);
            long installed = new DateTimeOffset(Host.FirstInstallTimeUtc).ToUnixTimeMilliseconds();
            return new PackageInfo
            {
                PackageName = Host.PackageName,
                VersionName = Host.VersionName,
                VersionCode = Host.VersionCode,
                FirstInstallTime = installed,
            };
        }

        /// <summary>
        /// A single-item list holding the app itself, unlike Android's list of installed packages.
        /// </summary>
        public IList<PackageInfo> GetInstalledPackages(PackageInfoFlags flags) =>
            new List<PackageInfo> { GetPackageInfo(Host.PackageName, flags) };

        public class NameNotFoundException : Java.Lang.Exception
        {
            public NameNotFoundException(string name) : base(name)
            {
            }
        }
    }
}

namespace Android.Content.Res
{
    public class Configuration : Java.Lang.Object
    {
        public int ScreenWidthDp => (int)(Host.ScreenWidthPixels / Host.Density);

        public int ScreenHeightDp => (int)(Host.ScreenHeightPixels / Host.Density);

        public float FontScale => Host.FontScale;
    }

    public class Resources : Java.Lang.Object
    {
        public static Resources System { get; } = new Resources();

        public Configuration Configuration { get; } = new Configuration();

        public Android.Util.DisplayMetrics DisplayMetrics => Android.Util.DisplayMetrics.Current();
    }

    /// <summary>Reads the files of HeadlessAndroid.Host.AssetsDir.</summary>
    public sealed class AssetManager : Java.Lang.Object
    {
        internal static readonly AssetManager Instance = new AssetManager();

        internal static string PathGet(string fileName) => Path.Combine(Host.AssetsDir, (fileName ?? "").Replace('\\', '/').TrimStart('/'));

        public Stream Open(string fileName)
        {
            var p = PathGet(fileName);
            if (!File.Exists(p)) throw new Java.IO.FileNotFoundException(fileName);
            return File.OpenRead(p);
        }

        public AssetFileDescriptor OpenFd(string fileName)
        {
            var p = PathGet(fileName);
            if (!File.Exists(p)) throw new Java.IO.FileNotFoundException(fileName);
            return new AssetFileDescriptor(new FileInfo(p).Length);
        }

        /// <summary>The names (not paths) of the files and folders in an assets folder; empty when missing.</summary>
        public string[] List(string path)
        {
            var p = PathGet(path);
            if (!Directory.Exists(p)) return new string[0];
            return Directory.GetFileSystemEntries(p).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).ToArray();
        }
    }

    public class AssetFileDescriptor : Java.Lang.Object
    {
        internal AssetFileDescriptor(long length)
        {
            Length = length;
        }

        public long Length { get; }
    }

    public class ColorStateList : Java.Lang.Object
    {
        public ColorStateList(int[][] states, int[] colors)
        {
            States = states;
            Colors = colors;
        }

        internal int[][] States { get; }

        internal int[] Colors { get; }

        /// <summary>
        /// Takes the last color whatever its state set. Android uses the color whose state set is
        /// empty, and otherwise the first color; both agree when the list ends with the empty state
        /// set.
        /// </summary>
        public int DefaultColor => Colors.Length > 0 ? Colors[Colors.Length - 1] : 0;
    }
}
