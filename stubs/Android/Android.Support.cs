// Stand-in for the Android Support libraries as far as this app calls them: V4 (ContextCompat,
// ActivityCompat, NotificationCompat), V8 RenderScript and CustomTabs.
// Permissions: granted only when the device program put them in HeadlessAndroid.Host.GrantedPermissions;
// a request answers through OnRequestPermissionsResult with that state (no prompt).
// RenderScript computes nothing: a blur keeps the bitmap as it is.
// Custom tabs: LaunchUrl opens the browser over the app (HeadlessAndroid.Host.StartedIntents); the
// sign-in it starts completes as HeadlessAndroid.SignIn says (see Xamarin.Auth.cs).
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using HeadlessAndroid;

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
        public static Permission CheckSelfPermission(Context context, string permission) =>
            Host.GrantedPermissions.Contains(permission) ? Permission.Granted : Permission.Denied;
    }
}

namespace Android.Support.V4.App
{
    public static class ActivityCompat
    {
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            var results = permissions.Select(p => Host.GrantedPermissions.Contains(p) ? Permission.Granted : Permission.Denied).ToArray();
            Host.Loop.Post(() => activity.PerformRequestPermissionsResult(requestCode, permissions, results));
        }
    }

    public static class NotificationCompat
    {
        public class Style : Java.Lang.Object
        {
            internal virtual void Apply(Notification n)
            {
            }
        }

        public class BigTextStyle : Style
        {
            string mstrText, mstrTitle;

            public BigTextStyle()
            {
            }

            public BigTextStyle BigText(Java.Lang.ICharSequence cs)
            {
                mstrText = cs?.ToString();
                return this;
            }

            public BigTextStyle SetBigContentTitle(string title)
            {
                mstrTitle = title;
                return this;
            }

            internal override void Apply(Notification n)
            {
                n.BigText = mstrText;
                n.BigContentTitle = mstrTitle;
            }
        }

        public class Builder : Java.Lang.Object
        {
            readonly Notification mclsNotification = new Notification();
            Style mclsStyle;

            public Builder(Context context)
            {
            }

            public Builder(Context context, string channelId)
            {
                mclsNotification.ChannelId = channelId;
            }

            public Builder SetChannelId(string channelId)
            {
                mclsNotification.ChannelId = channelId;
                return this;
            }

            public Builder SetStyle(Style style)
            {
                mclsStyle = style;
                return this;
            }

            public Builder SetCategory(string category)
            {
                mclsNotification.Category = category;
                return this;
            }

            public Builder SetSmallIcon(int icon)
            {
                mclsNotification.SmallIcon = icon;
                return this;
            }

            public Builder SetColor(int argb)
            {
                mclsNotification.Color = argb;
                return this;
            }

            public Builder SetContentTitle(string title)
            {
                mclsNotification.Title = title;
                return this;
            }

            public Builder SetContentText(Java.Lang.ICharSequence text)
            {
                mclsNotification.Text = text?.ToString();
                return this;
            }

            public Builder SetAutoCancel(bool autoCancel)
            {
                mclsNotification.AutoCancel = autoCancel;
                return this;
            }

            public Builder SetContentIntent(PendingIntent intent)
            {
                mclsNotification.ContentIntent = intent;
                return this;
            }

            public Builder SetLargeIcon(Bitmap icon)
            {
                mclsNotification.LargeIcon = icon;
                return this;
            }

            public Notification Build()
            {
                mclsStyle?.Apply(mclsNotification);
                var n = mclsNotification;
                return new Notification
                {
                    ChannelId = n.ChannelId, Category = n.Category, SmallIcon = n.SmallIcon, Color = n.Color, Title = n.Title,
                    Text = n.Text, BigText = n.BigText, BigContentTitle = n.BigContentTitle, AutoCancel = n.AutoCancel,
                    ContentIntent = n.ContentIntent, LargeIcon = n.LargeIcon,
                };
            }
        }
    }
}

namespace Android.Support.V8.Renderscript
{
    public class RSIllegalArgumentException : System.Exception
    {
        public RSIllegalArgumentException(string message) : base(message)
        {
        }
    }

    public class RenderScript : Java.Lang.Object
    {
        RenderScript()
        {
        }

        public static RenderScript Create(Context ctx) => new RenderScript();

        public void Destroy()
        {
        }
    }

    public class Element : Java.Lang.Object
    {
        Element()
        {
        }

        public static Element U8_4(RenderScript rs) => new Element();
    }

    public class Type : Java.Lang.Object
    {
        internal Type(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X { get; }

        public int Y { get; }
    }

    public class Allocation : Java.Lang.Object
    {
        public const int UsageScript = 1;

        Allocation(Type type)
        {
            Type = type;
        }

        public Type Type { get; }

        public static Allocation CreateFromBitmap(RenderScript rs, Bitmap b, MipmapControl mips, int usage) => new Allocation(new Type(b.Width, b.Height));

        public static Allocation CreateTyped(RenderScript rs, Type type) => new Allocation(type);

        public void Destroy()
        {
        }

        public void CopyTo(Bitmap b)
        {
            // Only the size check is kept. No pixels are written, so the bitmap keeps what it
            // held, while Android copies the allocation's data into it.
            if (b.Width != Type.X || b.Height != Type.Y) throw new RSIllegalArgumentException("Cannot update allocation from bitmap, sizes mismatch");
        }

        public sealed class MipmapControl : Java.Lang.Object
        {
            MipmapControl(string name)
            {
                Name = name;
            }

            public string Name { get; }

            public static MipmapControl MipmapNone { get; } = new MipmapControl("MIPMAP_NONE");
            public static MipmapControl MipmapFull { get; } = new MipmapControl("MIPMAP_FULL");
        }
    }

    public class ScriptIntrinsicBlur : Java.Lang.Object
    {
        ScriptIntrinsicBlur()
        {
        }

        public static ScriptIntrinsicBlur Create(RenderScript rs, Element e) => new ScriptIntrinsicBlur();

        public void SetInput(Allocation ain)
        {
        }

        /// <summary>As on Android, only radii in (0, 25] are allowed.</summary>
        public void SetRadius(float radius)
        {
            if (radius <= 0 || radius > 25) throw new RSIllegalArgumentException("Radius out of range (0 < r <= 25).");
        }

        public void ForEach(Allocation aout)
        {
        }

        public void Destroy()
        {
        }
    }
}

namespace Android.Support.CustomTabs
{
    public class CustomTabsIntent : Java.Lang.Object
    {
        internal CustomTabsIntent()
        {
            Intent = new Intent(Intent.ActionView);
        }

        public Intent Intent { get; }

        public class Builder : Java.Lang.Object
        {
            public Builder()
            {
            }

            /// <summary>
            /// Both options ignore their argument and add nothing to the intent that Build makes,
            /// which is a plain ACTION_VIEW intent; the support library puts them into the intent
            /// as extras.
            /// </summary>
            public Builder EnableUrlBarHiding() => this;

            public Builder SetShowTitle(bool showTitle) => this;

            public CustomTabsIntent Build() => new CustomTabsIntent();
        }
    }

    public class CustomTabsActivityManager : Java.Lang.Object
    {
        readonly Activity mclsActivity;

        public CustomTabsActivityManager(Activity parentActivity)
        {
            mclsActivity = parentActivity;
        }

        /// <summary>The headless device has a browser with custom-tab support.</summary>
        public bool BindService(string packageName = null) => true;

        /// <summary>
        /// Always true with nothing started, while the real manager asks the browser to warm up.
        /// </summary>
        public bool Warmup(long flags) => true;

        /// <summary>Opens the URL in the browser over the app.</summary>
        public void LaunchUrl(string url, CustomTabsIntent customTabsIntent)
        {
            var intent = customTabsIntent.Intent;
            intent.Data = Android.Net.Uri.Parse(url);
            intent.ExternalHandler = SignIn.BrowserHandle;
            (mclsActivity ?? (Context)Host.ApplicationContext).StartActivity(intent);
        }
    }
}
