// Stand-in for Mono.Android's Android.OS as far as this app calls it: a bundle is a dictionary,
// Build describes the headless device, the clocks and memory figures are this process's own.
using System;
using System.Collections.Generic;
using HeadlessAndroid;

namespace Android.OS
{
    public sealed class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> mdicValues = new Dictionary<string, object>();

        public Bundle()
        {
        }

        public void PutString(string key, string value) => Put(key, value);

        public string GetString(string key) => Get(key) as string;

        public bool ContainsKey(string key) => mdicValues.ContainsKey(key);

        internal void Put(string key, object value) => mdicValues[key] = value;

        internal object Get(string key) => mdicValues.TryGetValue(key, out var v) ? v : null;
    }

    public enum BuildVersionCodes
    {
        Jellybean = 16,
        JellyBeanMr1 = 17,
        N = 24,
        O = 26,
        P = 28,
    }

    public static class Build
    {
        public static string Device => "headless";
        public static string Display => "headless-1";
        public static string Hardware => "headless";
        public static string Host => "localhost";
        public static string Manufacturer => "headless";
        public static string Model => "Headless Android";
        public static string Product => "headless";
        public static string Radio => "unknown";
        public static string Serial => "unknown";

        /// <summary>
        /// Always Android 9 (API 28), whatever the host runs; Android reports the device's own
        /// release and SDK level.
        /// </summary>
        public static class VERSION
        {
            public static string Release => "9";
            public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
        }
    }

    public interface IBinder : Android.Runtime.IJavaObject
    {
    }

    public class Binder : Java.Lang.Object, IBinder
    {
        public Binder()
        {
        }
    }

    public sealed class Message : Java.Lang.Object
    {
    }

    public static class SystemClock
    {
        /// <summary>Milliseconds since the device (here: the host) started.</summary>
        public static long ElapsedRealtime() => HeadlessAndroid.Host.ElapsedRealtime;
    }

    public static class Environment
    {
        public static Java.IO.File ExternalStorageDirectory
        {
            get
            {
                // Creates the host directory on each read so that the returned path exists, while
                // Android's getter creates nothing.
                System.IO.Directory.CreateDirectory(HeadlessAndroid.Host.ExternalStorageDir);
                return new Java.IO.File(System.IO.Path.GetFullPath(HeadlessAndroid.Host.ExternalStorageDir));
            }
        }
    }

    public static class Process
    {
        /// <summary>CPU time of this process in milliseconds.</summary>
        public static long ElapsedCpuTime => (long)System.Diagnostics.Process.GetCurrentProcess().TotalProcessorTime.TotalMilliseconds;
    }

    public static class Debug
    {
        /// <summary>Bytes the runtime has reserved (the managed heap stands in for the native heap).</summary>
        public static long NativeHeapSize => GC.GetGCMemoryInfo().HeapSizeBytes;

        public static long NativeHeapFreeSize => Math.Max(0, GC.GetGCMemoryInfo().HeapSizeBytes - GC.GetTotalMemory(false));

        /// <summary>Fills the figures in kilobytes from this process's working set and managed heap.</summary>
        public static void GetMemoryInfo(MemoryInfo memoryInfoOut)
        {
            using var p = System.Diagnostics.Process.GetCurrentProcess();
            int managed = (int)(GC.GetTotalMemory(false) / 1024);
            int priv = (int)(p.PrivateMemorySize64 / 1024);
            int total = (int)(p.WorkingSet64 / 1024);
            memoryInfoOut.DalvikPss = managed;
            memoryInfoOut.DalvikPrivateDirty = managed;
            memoryInfoOut.DalvikSharedDirty = 0;
            // Native figures are private bytes minus the managed heap, and the other and shared
            // figures are working set minus private bytes. For example, a working set of 300000
            // KB, 200000 KB private and 50000 KB managed give NativePss 150000 and OtherPss
            // 100000. Android measures each heap itself.
            memoryInfoOut.NativePss = Math.Max(0, priv - managed);
            memoryInfoOut.NativePrivateDirty = Math.Max(0, priv - managed);
            memoryInfoOut.NativeSharedDirty = 0;
            memoryInfoOut.OtherPss = Math.Max(0, total - priv);
            memoryInfoOut.OtherPrivateDirty = 0;
            memoryInfoOut.OtherSharedDirty = Math.Max(0, total - priv);
            memoryInfoOut.TotalPss = total;
            memoryInfoOut.TotalPrivateDirty = priv;
            memoryInfoOut.TotalSharedDirty = Math.Max(0, total - priv);
        }

        public class MemoryInfo : Java.Lang.Object
        {
            public int DalvikPrivateDirty { get; set; }
            public int DalvikPss { get; set; }
            public int DalvikSharedDirty { get; set; }
            public int NativePrivateDirty { get; set; }
            public int NativePss { get; set; }
            public int NativeSharedDirty { get; set; }
            public int OtherPrivateDirty { get; set; }
            public int OtherPss { get; set; }
            public int OtherSharedDirty { get; set; }
            public int TotalPrivateDirty { get; set; }
            public int TotalPss { get; set; }
            public int TotalSharedDirty { get; set; }
        }
    }
}
