/*
 * Builds a memory-usage snapshot from two sources, each in its own try block. System-wide figures
 * come from ActivityManager through the stored main activity; process figures come from Debug, the
 * .NET GC and the Java runtime. Each block stores only its exception's message in the result, so a
 * failure in one source still leaves the other's values filled in. If both fail, the second
 * message overwrites the first.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using GalroRio;
using AIPortableService2;

namespace AIAndroidGeneralService1
{
  public static class CMemoryInfo
  {
    #region Открытые методы

    public static SAndroidMemoryUsageInfo MemoryUsageInfoGet()
    {
      SAndroidMemoryUsageInfo lclsResult = new SAndroidMemoryUsageInfo();
      try
      {
        // When no main activity has been set, the system-wide fields keep their defaults and no
        // error is recorded.
        if (CAndroidApplication.MainActivity != null)
        {
          ActivityManager lclsActivityManager = CAndroidApplication.MainActivity
            .GetSystemService(Context.ActivityService) as ActivityManager;
          if (lclsActivityManager != null)
          {
            ActivityManager.MemoryInfo lclsMemoryInfo = new ActivityManager.MemoryInfo();
            lclsActivityManager.GetMemoryInfo(lclsMemoryInfo);
            lclsResult.AvailMem = lclsMemoryInfo.AvailMem;
            lclsResult.LowMemory = lclsMemoryInfo.LowMemory;
            lclsResult.Threshold = lclsMemoryInfo.Threshold;
            lclsResult.TotalMem = lclsMemoryInfo.TotalMem;
          }
        }
      }
      catch (System.Exception lclsException)
      {
        lclsResult.Exception = lclsException.Message;
      }
      try
      {
        Debug.MemoryInfo lclsMemoryInfo = new Debug.MemoryInfo();
        Debug.GetMemoryInfo(lclsMemoryInfo);
        lclsResult.DalvikPrivateDirty = lclsMemoryInfo.DalvikPrivateDirty;
        lclsResult.DalvikPss = lclsMemoryInfo.DalvikPss;
        lclsResult.DalvikSharedDirty = lclsMemoryInfo.DalvikSharedDirty;
        lclsResult.NativePrivateDirty = lclsMemoryInfo.NativePrivateDirty;
        lclsResult.NativePss = lclsMemoryInfo.NativePss;
        lclsResult.NativeSharedDirty = lclsMemoryInfo.NativeSharedDirty;
        lclsResult.OtherPrivateDirty = lclsMemoryInfo.OtherPrivateDirty;
        lclsResult.OtherPss = lclsMemoryInfo.OtherPss;
        lclsResult.OtherSharedDirty = lclsMemoryInfo.OtherSharedDirty;
        lclsResult.TotalPrivateDirty = lclsMemoryInfo.TotalPrivateDirty;
        lclsResult.TotalPss = lclsMemoryInfo.TotalPss;
        lclsResult.TotalSharedDirty = lclsMemoryInfo.TotalSharedDirty;

        lclsResult.ElapsedCpuTime = Process.ElapsedCpuTime;
        // Dividing by 1048576 (1024 × 1024) converts bytes to whole megabytes with truncation,
        // e.g. 3,500,000 bytes gives 3. Passing false reads the GC total without forcing a
        // collection.
        lclsResult.GCTotal = global::System.GC.GetTotalMemory(false) / 1048576L;
        lclsResult.UsedNativeMemInMB = (Debug.NativeHeapSize - Debug.NativeHeapFreeSize) / 1048576L;
        Java.Lang.Runtime lclsRuntime = Java.Lang.Runtime.GetRuntime();
        lclsResult.UsedMemInMB = (lclsRuntime.TotalMemory() - lclsRuntime.FreeMemory()) / 1048576L;
        lclsResult.MaxHeapSizeInMB = lclsRuntime.MaxMemory() / 1048576L;
        // This value is derived from the two truncated megabyte figures above, e.g. a 256 MB
        // maximum and 40 MB used give 216.
        lclsResult.AvailHeapSizeInMB = lclsResult.MaxHeapSizeInMB - lclsResult.UsedMemInMB;
      }
      catch (System.Exception lclsException)
      {
        lclsResult.Exception = lclsException.Message;
      }
      return lclsResult;
    }
    #endregion Открытые методы
    }
}
