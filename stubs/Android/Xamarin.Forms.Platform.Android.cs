// Stand-in for Xamarin.Forms.Platform.Android (the Android platform of Xamarin.Forms 5) as far as this
// app calls it. Forms.Init installs headless platform services (HeadlessAndroid.FormsPlatform: one
// UI thread = HeadlessAndroid.Host.Loop, device info, system resources, ticker and timers, dialogs);
// FormsApplicationActivity.LoadApplication makes the app current and shows its MainPage through
// HeadlessAndroid.Host.Renderers, which creates the renderers the app exports with
// [assembly: ExportRenderer] for the elements on screen. The renderer base classes follow Forms:
// SetElement -> OnElementChanged(old, new), element PropertyChanged -> OnElementPropertyChanged.
// Nothing is drawn.
using System;
using System.ComponentModel;
using Android.Content;
using Android.OS;
using HeadlessAndroid;
using AActivity = global::Android.App.Activity;
using AColor = global::Android.Graphics.Color;
using AView = global::Android.Views.View;
using AViewGroup = global::Android.Views.ViewGroup;
using AWebView = global::Android.Webkit.WebView;
using ATextView = global::Android.Widget.TextView;
using AEditText = global::Android.Widget.EditText;

namespace Xamarin.Forms
{
    public static class Forms
    {
        [Obsolete("Context is obsolete as of version 2.5. Please use a local context instead.")]
        public static Context Context { get; private set; }

        public static bool IsInitialized { get; private set; }

        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity;
            if (IsInitialized) return;
            FormsPlatform.Install();
            IsInitialized = true;
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
            ElementType = handler;
            RendererType = target;
        }

        public ExportRendererAttribute(Type handler, Type target, Type[] supportedVisuals) : base(handler, target, supportedVisuals)
        {
            ElementType = handler;
            RendererType = target;
        }

        internal Type ElementType { get; }

        internal Type RendererType { get; }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }

        public TElement NewElement { get; }
    }

    public static class ColorExtensions
    {
        public static AColor ToAndroid(this Color self) =>
            new AColor(unchecked((byte)(byte.MaxValue * self.R)), unchecked((byte)(byte.MaxValue * self.G)), unchecked((byte)(byte.MaxValue * self.B)), unchecked((byte)(byte.MaxValue * self.A)));

        public static AColor ToAndroid(this Color self, Color defaultColor) => self.IsDefault ? defaultColor.ToAndroid() : self.ToAndroid();
    }

    public interface IVisualElementRenderer : IDisposable
    {
        VisualElement Element { get; }

        AView View { get; }

        void SetElement(VisualElement element);

        SizeRequest GetDesiredSize(int widthConstraint, int heightConstraint);
    }

    public class FormsApplicationActivity : AActivity
    {
        enum LifecycleState
        {
            Uninitialized,
            OnCreate,
            OnStart,
            OnResume,
            OnPause,
            OnStop,
            OnRestart,
            OnDestroy,
        }

        Application mclsApplication;
        LifecycleState menmPrevious, menmCurrent;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            StateSet(LifecycleState.OnCreate);
        }

        protected override void OnStart()
        {
            base.OnStart();
            StateSet(LifecycleState.OnStart);
        }

        protected override void OnResume()
        {
            base.OnResume();
            StateSet(LifecycleState.OnResume);
        }

        protected override void OnPause()
        {
            base.OnPause();
            StateSet(LifecycleState.OnPause);
        }

        protected override void OnStop()
        {
            base.OnStop();
            StateSet(LifecycleState.OnStop);
        }

        protected override void OnRestart()
        {
            base.OnRestart();
            StateSet(LifecycleState.OnRestart);
        }

        protected override void OnDestroy()
        {
            if (mclsApplication != null) mclsApplication.PropertyChanged -= AppOnPropertyChanged;
            Host.Renderers.Detach(this);
            base.OnDestroy();
            StateSet(LifecycleState.OnDestroy);
        }

        /// <summary>Forms' mapping of the activity lifecycle onto the application's.</summary>
        void StateSet(LifecycleState state)
        {
            menmPrevious = menmCurrent;
            menmCurrent = state;
            if (mclsApplication == null) return;
            if (menmPrevious == LifecycleState.OnCreate && menmCurrent == LifecycleState.OnStart) mclsApplication.SendStart();
            else if (menmPrevious == LifecycleState.OnStop && menmCurrent == LifecycleState.OnRestart) mclsApplication.SendResume();
            else if (menmPrevious == LifecycleState.OnPause && menmCurrent == LifecycleState.OnStop) mclsApplication.SendSleep();
        }

        protected void LoadApplication(Application application)
        {
            if (application == null) throw new ArgumentNullException(nameof(application));
            mclsApplication = application;
            Application.SetCurrentApplication(application);
            application.PropertyChanged += AppOnPropertyChanged;
            Host.Renderers.Attach(application, this);
        }

        void AppOnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "MainPage") Host.Renderers.WalkSchedule();
        }

        public override void OnBackPressed()
        {
            if (mclsApplication?.MainPage?.SendBackButtonPressed() ?? false) return;
            base.OnBackPressed();
        }
    }

    /// <summary>Forms' view group for renderers.</summary>
    public class FormsViewGroup : AViewGroup
    {
        public FormsViewGroup(Context context) : base(context)
        {
        }
    }

    public abstract class VisualElementRenderer<TElement> : FormsViewGroup, IVisualElementRenderer where TElement : VisualElement
    {
        readonly PropertyChangedEventHandler mdlgPropertyChangeHandler;
        bool mblnDisposed;

        protected VisualElementRenderer(Context context) : base(context)
        {
            mdlgPropertyChangeHandler = OnElementPropertyChanged;
        }

        public TElement Element { get; private set; }

        VisualElement IVisualElementRenderer.Element => Element;

        AView IVisualElementRenderer.View => this;

        public event EventHandler<ElementChangedEventArgs<TElement>> ElementChanged;

        void IVisualElementRenderer.SetElement(VisualElement element)
        {
            if (!(element is TElement))
                throw new ArgumentException("element is not of type " + typeof(TElement), nameof(element));
            SetElement((TElement)element);
        }

        public void SetElement(TElement element)
        {
            if (element == null) throw new ArgumentNullException(nameof(element));
            TElement oldElement = Element;
            Element = element;
            if (oldElement != null) oldElement.PropertyChanged -= mdlgPropertyChangeHandler;
            element.PropertyChanged += mdlgPropertyChangeHandler;
            OnElementChanged(new ElementChangedEventArgs<TElement>(oldElement, element));
            Enabled = element.IsEnabled;
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e) => ElementChanged?.Invoke(this, e);

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == VisualElement.IsEnabledProperty.PropertyName && Element != null) Enabled = Element.IsEnabled;
        }

        /// <summary>The element's size from its content, in pixels (text is estimated).</summary>
        public virtual SizeRequest GetDesiredSize(int widthConstraint, int heightConstraint) =>
            FormsPlatform.PixelsSizeRequest(FormsPlatform.EstimateSize(Element, FormsPlatform.FromPixels(widthConstraint), FormsPlatform.FromPixels(heightConstraint)));

        protected override void Dispose(bool disposing)
        {
            if (mblnDisposed) return;
            mblnDisposed = true;
            if (disposing && Element != null)
            {
                Element.PropertyChanged -= mdlgPropertyChangeHandler;
                Element = null;
            }
            base.Dispose(disposing);
        }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : AView
    {
        protected ViewRenderer(Context context) : base(context)
        {
        }

        public TNativeView Control { get; private set; }

        protected virtual void SetNativeControl(TNativeView control)
        {
            if (Control != null) RemoveView(Control);
            Control = control;
            AddView(control);
            control.Layout(0, 0, Width, Height);
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b) => Control?.Layout(0, 0, r - l, b - t);

        protected override void Dispose(bool disposing)
        {
            if (disposing && Control != null)
            {
                RemoveView(Control);
                Control.Dispose();
                Control = null;
            }
            base.Dispose(disposing);
        }
    }

    public abstract class ViewRenderer : ViewRenderer<View, AView>
    {
        protected ViewRenderer(Context context) : base(context)
        {
        }
    }

    public class FormsTextView : ATextView
    {
        public FormsTextView(Context context) : base(context)
        {
        }
    }

    public class FormsEditText : AEditText
    {
        public FormsEditText(Context context) : base(context)
        {
        }
    }

    public class LabelRenderer : ViewRenderer<Label, ATextView>
    {
        public LabelRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);
            if (Control == null) SetNativeControl(new FormsTextView(Context));
            if (e.NewElement != null) TextUpdate();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            // Only Text and FormattedText reach the native view here; Forms' label renderer also
            // applies text colour, font, alignment, line breaks and other label properties when
            // they change, and this stub ignores those changes.
            if (e.PropertyName == Label.TextProperty.PropertyName || e.PropertyName == Label.FormattedTextProperty.PropertyName) TextUpdate();
        }

        /// <summary>
        /// A formatted text is shown as its spans' texts run together, without their colours or
        /// fonts, where Forms builds a styled text from the spans.
        /// </summary>
        void TextUpdate() => Control.Text = Element.FormattedText?.ToString() ?? Element.Text;
    }

    /// <summary>Text typed into the native field reaches Entry.Text, and the element's text the field.</summary>
    public class EntryRenderer : ViewRenderer<Entry, FormsEditText>
    {
        public EntryRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);
            if (Control == null)
            {
                var field = new FormsEditText(Context);
                SetNativeControl(field);
                field.TextChanged += (s, a) =>
                {
                    if (Element != null && Element.Text != field.Text) ((IElementController)Element).SetValueFromRenderer(Entry.TextProperty, field.Text);
                };
            }
            if (e.NewElement != null) Control.Text = e.NewElement.Text;
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            // Only Text is mirrored between the element and the field; Forms' entry renderer also
            // applies placeholder, password, keyboard, colours and other entry properties, which
            // this stub does not.
            if (e.PropertyName == Entry.TextProperty.PropertyName && Control.Text != Element.Text) Control.Text = Element.Text;
        }
    }

    public class WebViewRenderer : ViewRenderer<WebView, AWebView>
    {
        public WebViewRenderer(Context context) : base(context)
        {
        }

        /// <summary>
        /// Unlike Forms' renderer, this one does not subscribe to the element's script, reload,
        /// back and forward requests, so those requests do nothing here.
        /// </summary>
        protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
        {
            base.OnElementChanged(e);
            if (Control == null)
            {
                var webView = new AWebView(Context);
                SetNativeControl(webView);
            }
            if (e.NewElement != null) SourceLoad();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == WebView.SourceProperty.PropertyName) SourceLoad();
        }

        void SourceLoad()
        {
            switch (Element?.Source)
            {
                case UrlWebViewSource url:
                    LoadUrl(url.Url);
                    break;
                case HtmlWebViewSource html:
                    Control.LoadDataWithBaseURL(html.BaseUrl ?? "file:///android_asset/", html.Html, "text/html", "UTF-8", null);
                    break;
            }
        }

        /// <summary>
        /// The URL goes straight to the native view; Forms' renderer first raises the element's
        /// Navigating event, which can cancel the load, and later Navigated, while this stub raises
        /// neither.
        /// </summary>
        public void LoadUrl(string url) => Control.LoadUrl(url);
    }
}
