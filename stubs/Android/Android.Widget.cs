// Stand-in for Mono.Android's Android.Widget as far as the renderers call it: text views keep their
// text, typeface, colours and gravity; typing into an EditText raises its text change.
using System;
using Android.Content;
using Android.Graphics;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        string mstrText = "";

        public TextView(Context context) : base(context)
        {
        }

        public string Text
        {
            get => mstrText;
            set
            {
                var old = mstrText;
                mstrText = value ?? "";
                if (old != mstrText) TextChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Raised after the text changed (Android's TextWatcher.AfterTextChanged).</summary>
        public event EventHandler TextChanged;

        public Typeface Typeface { get; private set; } = Typeface.Default;

        public TypefaceStyle TypefaceStyle { get; private set; }

        public GravityFlags Gravity { get; set; } = GravityFlags.Top | GravityFlags.Left;

        public Android.Text.InputTypes InputType { get; set; } = Android.Text.InputTypes.ClassText;

        public Android.Content.Res.ColorStateList TextColors { get; private set; }

        public void SetTypeface(Typeface tf, TypefaceStyle style)
        {
            Typeface = tf;
            TypefaceStyle = style;
        }

        public void SetTextColor(Android.Content.Res.ColorStateList colors) => TextColors = colors;

    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }
    }
}

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        ClassText = 1,
        TextFlagNoSuggestions = 0x80000,
    }

    public enum FromHtmlOptions
    {
        ModeLegacy = 0,
        ModeCompact = 63,
    }

    public interface ISpanned : Java.Lang.ICharSequence
    {
    }

    public static class Html
    {
        /// <summary>The text with its markup removed (&lt;br&gt; becomes a line break, entities are decoded).</summary>
        public static ISpanned FromHtml(string source) => new Spanned(source);

        /// <summary>
        /// The flags are ignored in this stub and both overloads give the same text, unlike
        /// Android, where they choose how block elements such as paragraphs are separated by line
        /// breaks.
        /// </summary>
        public static ISpanned FromHtml(string source, FromHtmlOptions flags) => new Spanned(source);

        sealed class Spanned : Java.Lang.Object, ISpanned
        {
            readonly string mstrText;

            public Spanned(string html)
            {
                var s = System.Text.RegularExpressions.Regex.Replace(html ?? "", @"<\s*br\s*/?\s*>", "\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                // Every tag other than br is dropped without a line break and no styling spans are
                // kept, whereas Android's Html turns paragraphs into line breaks and bold, italic
                // or link markup into spans.
                s = System.Text.RegularExpressions.Regex.Replace(s, "<[^>]*>", "");
                mstrText = System.Net.WebUtility.HtmlDecode(s);
            }

            public override string ToString() => mstrText;
        }
    }
}

namespace Android.Util
{
    public enum LogPriority
    {
        Debug = 3,
    }

    /// <summary>Logcat: lines go to HeadlessAndroid.Host.Log.</summary>
    public static class Log
    {
        public static int Debug(string tag, string msg) => WriteLine(LogPriority.Debug, tag, msg);

        public static int WriteLine(LogPriority priority, string tag, string msg)
        {
            HeadlessAndroid.Host.LogWrite(priority.ToString().Substring(0, 1), tag, msg);
            return msg?.Length ?? 0;
        }
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
        public float Density { get; set; }
        public float ScaledDensity { get; set; }
        public float Xdpi { get; set; }
        public float Ydpi { get; set; }

        internal static DisplayMetrics Current() => new DisplayMetrics
        {
            WidthPixels = HeadlessAndroid.Host.ScreenWidthPixels,
            HeightPixels = HeadlessAndroid.Host.ScreenHeightPixels,
            Density = HeadlessAndroid.Host.Density,
            ScaledDensity = HeadlessAndroid.Host.Density * HeadlessAndroid.Host.FontScale,
            Xdpi = HeadlessAndroid.Host.Xdpi,
            Ydpi = HeadlessAndroid.Host.Ydpi,
        };

        internal void SetTo(DisplayMetrics o)
        {
            WidthPixels = o.WidthPixels;
            HeightPixels = o.HeightPixels;
            Density = o.Density;
            ScaledDensity = o.ScaledDensity;
            Xdpi = o.Xdpi;
            Ydpi = o.Ydpi;
        }
    }
}

namespace Android.Telephony
{
    /// <summary>A device without a SIM card: no network operator.</summary>
    public class TelephonyManager : Java.Lang.Object
    {
        internal static readonly TelephonyManager Instance = new TelephonyManager();

        public string NetworkOperator => "";

        public string NetworkOperatorName => "";
    }
}

namespace Android.Provider
{
    /// <summary>Present so that the namespace exists (the parts import it); no provider is stood in for.</summary>
    public sealed class Settings : Java.Lang.Object
    {
        Settings()
        {
        }
    }
}

namespace Android
{
    public sealed class Manifest
    {
        public sealed class Permission
        {
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }

    public sealed class Resource
    {
        public sealed class Attribute
        {
            public const int StateEnabled = 16842910;
            public const int StateFocused = 16842908;
        }
    }
}
