// Stand-in for Mono.Android's Java.Lang, Java.Util and Java.IO as far as this app calls them.
// There is no Java VM behind these types: a Java object is a plain .NET object.
using System;
using System.Globalization;
using Android.Runtime;

namespace Java.Lang
{
    public class Object : IJavaObject, IDisposable
    {
        public Object()
        {
        }

        /// <summary>
        /// The ownership argument is ignored and no JNI reference is taken, whereas Mono.Android
        /// acts on it.
        /// </summary>
        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; private set; }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Empty, because there is no Java peer to release; Mono.Android drops the JNI reference
        /// here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Reference equality only, whereas Mono.Android calls the Java object's equals().
        /// </summary>
        public virtual bool Equals(Object obj) => ReferenceEquals(this, obj);

        public override bool Equals(object obj) => obj is Object o ? Equals(o) : false;

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => GetType().FullName;
    }

    public interface ICharSequence : IJavaObject
    {
    }

    public class Exception : System.Exception
    {
        public Exception()
        {
        }

        public Exception(string message) : base(message)
        {
        }
    }

    public class Runtime : Object
    {
        static readonly Runtime Current = new Runtime();

        public static Runtime GetRuntime() => Current;

        /// <summary>
        /// These figures come from the .NET garbage collector, not from a Java heap.
        /// </summary>
        public long TotalMemory() => GC.GetGCMemoryInfo().HeapSizeBytes;

        public long FreeMemory() => Math.Max(0, GC.GetGCMemoryInfo().HeapSizeBytes - GC.GetTotalMemory(false));

        public long MaxMemory() => GC.GetGCMemoryInfo().TotalAvailableMemoryBytes;
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public override string ToString() => Path;
    }

    public class FileNotFoundException : Java.Lang.Exception
    {
        public FileNotFoundException(string message) : base(message)
        {
        }
    }
}

namespace Java.Util
{
    public class Locale : Java.Lang.Object
    {
        public Locale(string language) : this(language, "", "")
        {
        }

        public Locale(string language, string country) : this(language, country, "")
        {
        }

        public Locale(string language, string country, string variant)
        {
            Language = (language ?? "").ToLowerInvariant();
            Country = (country ?? "").ToUpperInvariant();
            Variant = variant ?? "";
        }

        /// <summary>The default locale follows the process culture.</summary>
        public static Locale Default
        {
            get
            {
                var c = CultureInfo.CurrentCulture;
                string country = "";
                try
                {
                    if (!c.IsNeutralCulture && c.Name.Length > 0) country = new RegionInfo(c.Name).TwoLetterISORegionName;
                }
                catch (ArgumentException)
                {
                }
                return new Locale(c.Name.Length == 0 ? "en" : c.TwoLetterISOLanguageName, country);
            }
        }

        public string Language { get; }

        public string Country { get; }

        public string Variant { get; }

        CultureInfo Culture
        {
            get
            {
                try
                {
                    return CultureInfo.GetCultureInfo(Country.Length > 0 ? Language + "-" + Country : Language);
                }
                catch (CultureNotFoundException)
                {
                    return CultureInfo.InvariantCulture;
                }
            }
        }

        /// <summary>A three-letter code is its own ISO3 form, as Java's Locale has it.</summary>
        public string ISO3Language => Language.Length == 0 ? "" : Language.Length == 3 ? Language : Culture.ThreeLetterISOLanguageName;

        public string ISO3Country
        {
            get
            {
                if (Country.Length == 0 || Country.Length == 3) return Country;
                try
                {
                    return new RegionInfo(Country).ThreeLetterISORegionName;
                }
                catch (ArgumentException)
                {
                    // An unknown region gives an empty string here, whereas Java throws
                    // MissingResourceException.
                    return "";
                }
            }
        }

        public string DisplayLanguage => Language.Length == 0 ? "" : CultureInfo.GetCultureInfo(Language).EnglishName;

        public string DisplayName => Culture.EnglishName;

        public override bool Equals(Java.Lang.Object obj) =>
            obj is Locale l && l.Language == Language && l.Country == Country && l.Variant == Variant;

        public override int GetHashCode() => (Language, Country, Variant).GetHashCode();

        public override string ToString() =>
            Language + (Country.Length > 0 || Variant.Length > 0 ? "_" + Country : "") + (Variant.Length > 0 ? "_" + Variant : "");
    }
}
