/*
 * An Android service that returns a binder wrapping itself when bound and asks to be recreated
 * after being killed. When the app's task is removed, it schedules a one-shot alarm that starts
 * the service again about one second later. The ID extra read on bind is used only in the failure
 * log line.
 */
using Android.App;
using Android.Runtime;

namespace AIAndroidGeneralService1
{
    [Service]
    internal class CService
        : Android.App.Service
    {
        public CService()
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();
        }

        public override Android.OS.IBinder OnBind(Android.Content.Intent iIntent)
        {
            // Every bind overwrites the stored ID and creates a new binder. GetStringExtra yields
            // null when the intent has no ID extra.
            mstrID = iIntent.GetStringExtra("ID");
            mclsBinder = new CServiceBinder(this);
            return mclsBinder;
        }

        public override StartCommandResult OnStartCommand(Android.Content.Intent iIntent, StartCommandFlags iFlags, int iStartId)
        {
            // Sticky asks the system to recreate the service after it kills it. The incoming
            // intent and flags are not used.
            return StartCommandResult.Sticky;
        }

        public override void OnTaskRemoved(Android.Content.Intent iRootIntent)
        {
            try
            {
                Android.Content.Intent lclsRestartServiceIntent = new Android.Content.Intent(
                    Android.App.Application.Context,
                    GetType());
                lclsRestartServiceIntent.SetPackage(Android.App.Application.Context.PackageName);

                // The pending intent uses request code 1 and the OneShot and Immutable flags, so
                // it can fire only once and cannot be modified by the alarm sender.
                Android.App.PendingIntent lclsRestartServicePendingIntent = Android.App.PendingIntent.GetService(
                    Android.App.Application.Context,
                    1,
                    lclsRestartServiceIntent,
                    Android.App.PendingIntentFlags.OneShot | Android.App.PendingIntentFlags.Immutable);

                (Android.App.Application.Context.GetSystemService(
                    Android.Content.Context.AlarmService)
                        as Android.App.AlarmManager)
                    .Set(
                        Android.App.AlarmType.ElapsedRealtime,
                        Android.OS.SystemClock.ElapsedRealtime() + 1000,
                        lclsRestartServicePendingIntent);
                base.OnTaskRemoved(iRootIntent);
            }
            catch
            {
                // Any failure, including a null result from the AlarmManager cast, is only logged.
                // In that case base.OnTaskRemoved is not called.
                Android.Util.Log.WriteLine(Android.Util.LogPriority.Debug, "apptest_debug", "CService.OnTaskRemoved.catch " + mstrID);
            }
        }

        internal string mstrID;
        private Android.OS.IBinder mclsBinder;
    }
}
