/*
 * Renders a Xamarin.Forms Entry on Android as a native text field styled from an XAInput1 settings
 * object. When an element is attached, OnElementChanged links it as the renderer client and reads
 * its settings. After the base renderer has run, it applies input suggestions, text gravity,
 * typeface and state-dependent colors to Control; SettingsApply re-runs the same apply path with
 * new settings. The state colors are held in drawables and a color state list owned by this
 * instance. They are disposed and rebuilt on every apply, and InternalDispose releases them
 * together with the client link when the element is removed or child objects are disposed.
 * Equality and hashing rest on a private per-instance object, and the dispose paths reach the base
 * renderer only when IsInitialized is set.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;
using GalroRio;
using SolneDex;

namespace VelviDex
{
    public class CInputRenderer : EntryRenderer, XAInput1.IEntryRenderer, GalroRio.IExceptionHandle, IDisposable, GalroRio.IChildObjectsDisposeMethod, GalroRio.IExceptionParametersProvider
    {
        /// <summary>
        /// Gates both Dispose methods and the finalizer's base cleanup; while false, those calls
        /// leave the base renderer untouched.
        /// </summary>
        private bool mblnIsInitialized;
        /// <summary>
        /// The attached element viewed as a renderer client; set in OnElementChanged and cleared in
        /// InternalDispose. Attaching while it is non-null is reported as an error.
        /// </summary>
        SolneDex.IRendererClient mclsClient;

        /// <summary>
        /// Current settings; null means no styling is applied, because both apply paths check it
        /// before calling InternalSettingsApply.
        /// </summary>
        XAInput1.SInputRendererSettings mclsSettings;
        /// <summary>
        /// Background drawables for the normal, focused and disabled states, plus the state list
        /// that combines them; they are kept here so they can be disposed when replaced or
        /// released.
        /// </summary>
        Android.Graphics.Drawables.Drawable mclsNormalDrawable;
        Android.Graphics.Drawables.Drawable mclsFocusedDrawable;
        Android.Graphics.Drawables.Drawable mclsDisabledDrawable;
        Android.Graphics.Drawables.StateListDrawable mclsStateDrawable;
        /// <summary>
        /// Text colors in the same state order as the background state list; rebuilt together with
        /// the drawables.
        /// </summary>
        Android.Content.Res.ColorStateList mclsForeground;
        /// <summary>
        /// Kept for its Assets, from which FontSettingsApply loads typefaces.
        /// </summary>
        Android.Content.Context mclsContext;

 #region  EXCEPTION
       /// <summary>
       /// Holds a pending exception that ExceptionCheck throws once and then clears.
       /// </summary>
       GalroRio.CException mclsException;
        public bool IsInitialized { get { return mblnIsInitialized; } set { mblnIsInitialized = value; } }


        public event OnErrorOccurredDelegate OnErrorOccurred;

        void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
        {
            OnErrorOccurred(this, iException);
        }

        /// <summary>
        /// Returns the combined delegate of all current subscribers, or null when there are none.
        /// </summary>
        OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet()
        {
            return OnErrorOccurred;
        }

        void IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
        {
            OnErrorOccurred += iOnErrorOccurredHandler;
        }

        void IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
        {
            OnErrorOccurred -= iOnErrorOccurredHandler;
        }
#endregion EXCEPTION

        #region DISPOSE
        /// <summary>
        /// Wraps base.Dispose() as a method so Dispose can hand it to DisposeProcess.
        /// </summary>
        void BaseDispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// When initialized, the finalizer releases base resources with Dispose(false), the
        /// dispose-pattern flag for a finalizer-time call, and then calls DestructorProcess whether
        /// or not IsInitialized is set.
        /// </summary>
        ~CInputRenderer()
        {
            if (mblnIsInitialized){ GalroRio.CExceptionService.DisposeProcess(this, () => base.Dispose(false));}
            GalroRio.CExceptionService.DestructorProcess(this);
        }

        /// <summary>
        /// Routes the parameterless base Dispose through DisposeProcess; when IsInitialized is
        /// false, the call has no effect.
        /// </summary>
        public void Dispose()
        {
            if (mblnIsInitialized){ GalroRio.CExceptionService.DisposeProcess(this, BaseDispose);}
        }

        /// <summary>
        /// Forwards the disposing flag unchanged to base.Dispose inside DisposeProcess, again only
        /// when initialized.
        /// </summary>
        protected override void Dispose(bool iDisposing)
        {
            if (mblnIsInitialized) { GalroRio.CExceptionService.DisposeProcess(this, () => { base.Dispose(iDisposing); }); }
        }
        #endregion DISPOSE

        /// <summary>
        /// Identity token for equality and hashing: each instance creates its own object and never
        /// reassigns it, so two distinct renderers never compare equal.
        /// </summary>
        private object mclsObject = new object();

        /// <summary>
        /// Stores the context for later asset lookups.
        /// </summary>
        public CInputRenderer(Android.Content.Context iContext) : base (iContext)
        {
            new { iContext }.MethodExecutingTrace(this, GetType(),  MethodBase.GetCurrentMethod(), MethodErrorHandleTypesEnum.RunTimeException);
            mclsContext = iContext;
        }


        /// <summary>
        /// The handle and ownership arguments are only traced; construction itself is delegated to
        /// the context constructor.
        /// </summary>
        public CInputRenderer(IntPtr iJavaReference,  Android.Runtime.JniHandleOwnership iTransfer, Android.Content.Context iContext) : this(iContext)
        {
            new { iJavaReference, iTransfer, iContext }.MethodExecutingTrace(this, GetType(), MethodBase.GetCurrentMethod(), MethodErrorHandleTypesEnum.RunTimeException);
        }

        /// <summary>
        /// Attaching (non-null NewElement) requires that no client is linked yet and that the
        /// element implements IRendererClient; otherwise SystemExceptionThrow is called. The
        /// element is told about this renderer, and its settings are read through a cast to
        /// XAInput1.UCInputWrapper, which throws InvalidCastException for any other client type. A
        /// null NewElement releases resources and the client link.
        /// </summary>
        protected override void OnElementChanged(ElementChangedEventArgs<Entry> iArgs)
        {
            new { iArgs }.MethodExecutingTrace(this, GetType(), MethodBase.GetCurrentMethod(), MethodErrorHandleTypesEnum.OnElementChanged);
            if (iArgs.NewElement == null)
            {
                InternalDispose();
            }
            else
            {
                if (mclsClient != null) {CExceptionService.SystemExceptionThrow("Рендерер уже подключен.", "NewElement", iArgs.NewElement, "mclsClient", mclsClient);}

                if (iArgs.NewElement is SolneDex.IRendererClient)
                {
                    mclsClient = (SolneDex.IRendererClient)iArgs.NewElement;
                    mclsClient.RendererAttached(this);
                }
                else
                {
                    GalroRio.CExceptionService.SystemExceptionThrow("Класс не реализует интерфейс IRendererClient.", "NewElement", iArgs.NewElement);
                }
                mclsSettings = ((XAInput1.UCInputWrapper)mclsClient).SettingsGet();
            }
            // Settings are applied after the base call because the base EntryRenderer creates the
            // native Control there; before that, Control is null and InternalSettingsApply would
            // do nothing.
            base.OnElementChanged(iArgs);
            if (mclsSettings != null) { InternalSettingsApply(); }
        }

        /// <summary>
        /// Replaces the settings and re-applies them at once; passing null keeps the current look
        /// because nothing is re-applied.
        /// </summary>
        void XAInput1.IEntryRenderer.SettingsApply(XAInput1.SInputRendererSettings iSettings)
        {
            new {iSettings }.MethodExecutingTrace(this, GetType(), MethodBase.GetCurrentMethod(), MethodErrorHandleTypesEnum.OnInterfaceMethodExecuting);
            mclsSettings = iSettings;
            if (mclsSettings != null){InternalSettingsApply();}
        }

        /// <summary>
        /// Only traces the size; no layout is changed.
        /// </summary>
        void XAInput1.IEntryRenderer.SizeSet(AIPortableService2.SSize iSize)
        {
            new { iSize }.MethodExecutingTrace(this, GetType(), MethodBase.GetCurrentMethod(), MethodErrorHandleTypesEnum.OnInterfaceMethodExecuting);
        }

        /// <summary>
        /// Reports false without touching focus.
        /// </summary>
        bool XAInput1.IEntryRenderer.Unfocus()
        {
            new { }.MethodExecutingTrace(this, GetType(), MethodBase.GetCurrentMethod(), MethodErrorHandleTypesEnum.OnInterfaceMethodExecuting);
            return false;
        }


        /// <summary>
        /// Does nothing until the native control exists. The order is: suggestion flag, then
        /// gravity, then font, then colors.
        /// </summary>
        void InternalSettingsApply()
        {
            new { }.MethodExecutingTrace(this, GetType(), MethodBase.GetCurrentMethod(), MethodErrorHandleTypesEnum.OnElementChanged);
            if (Control != null)
            {
                if (mclsSettings.AutoSuggestion)
                {
                    // Clearing TextFlagNoSuggestions with a mask keeps every other input-type bit,
                    // such as the text class, intact; the else branch sets the same bit and
                    // likewise keeps the rest.
                    Control.InputType = Control.InputType & ~Android.Text.InputTypes.TextFlagNoSuggestions;
                }
                else
                {
                    Control.InputType = Control.InputType | Android.Text.InputTypes.TextFlagNoSuggestions;
                }

                // Gravity starts at zero and each axis ORs in one flag. For example, Center
                // horizontally and End vertically yield CenterHorizontal | Bottom. A value outside
                // the three cases adds nothing for that axis.
                Android.Views.GravityFlags theGravityFlags = 0;
                switch (mclsSettings.HorizontalTextAlignment)
                {
                    case Xamarin.Forms.TextAlignment.Start:
                        theGravityFlags |= Android.Views.GravityFlags.Left;
                        break;
                    case Xamarin.Forms.TextAlignment.Center:
                        theGravityFlags |= Android.Views.GravityFlags.CenterHorizontal;
                        break;
                    case Xamarin.Forms.TextAlignment.End:
                        theGravityFlags |= Android.Views.GravityFlags.Right;
                        break;
                }
                switch (mclsSettings.VerticalTextAlignment)
                {
                    case Xamarin.Forms.TextAlignment.Start:
                        theGravityFlags |= Android.Views.GravityFlags.Top;
                        break;

                    case Xamarin.Forms.TextAlignment.Center:
                        theGravityFlags |= Android.Views.GravityFlags.CenterVertical;
                        break;
                    case Xamarin.Forms.TextAlignment.End:
                        theGravityFlags |= Android.Views.GravityFlags.Bottom;
                        break;
                }

                Control.Gravity = theGravityFlags;
                
                FontSettingsApply();
                ColorSettingsApply();
            }
        }

        /// <summary>
        /// Disposes the previous drawables and color list before building new ones, so repeated
        /// applies replace them rather than accumulate them.
        /// </summary>
        void ColorSettingsApply()
        {
            new { }.MethodExecutingTrace(this, GetType(), MethodBase.GetCurrentMethod(), MethodErrorHandleTypesEnum.OnElementChanged);
            CExceptionService.ObjectDispose(mclsNormalDrawable, false); mclsNormalDrawable = null;
            CExceptionService.ObjectDispose(mclsFocusedDrawable, false); mclsFocusedDrawable = null;
            CExceptionService.ObjectDispose(mclsDisabledDrawable, false); mclsDisabledDrawable = null;
            CExceptionService.ObjectDispose(mclsStateDrawable, false); mclsStateDrawable = null;
            CExceptionService.ObjectDispose(mclsForeground, false); mclsForeground = null;

            // One rounded rectangle per state, all sharing the same border width and corner
            // radius; the Hot colors serve the focused state.
            mclsNormalDrawable = DrawableCreate(mclsSettings.ColorSettings.Normal, mclsSettings.BorderWidth, mclsSettings.BorderRadius);
            mclsFocusedDrawable = DrawableCreate(mclsSettings.ColorSettings.Hot, mclsSettings.BorderWidth, mclsSettings.BorderRadius);
            mclsDisabledDrawable = DrawableCreate(mclsSettings.ColorSettings.Disabled, mclsSettings.BorderWidth, mclsSettings.BorderRadius);

            mclsStateDrawable = new Android.Graphics.Drawables.StateListDrawable();
            // A state list uses the first entry whose spec matches, so order matters. Disabled
            // (negative StateEnabled, meaning not enabled) wins over focused, and the empty spec
            // last is the default for every other state.
            mclsStateDrawable.AddState(new[] { -Android.Resource.Attribute.StateEnabled }, mclsDisabledDrawable);
            mclsStateDrawable.AddState(new[] { Android.Resource.Attribute.StateFocused }, mclsFocusedDrawable);
            mclsStateDrawable.AddState(new int[] { }, mclsNormalDrawable);

            Android.Graphics.Color theDisabledColor = ForegroundColorCreate(mclsSettings.ColorSettings.Disabled, mclsSettings.ColorSettings.Normal.Foreground ?? Color.Gray.ToUint());
            Android.Graphics.Color theHotColor = ForegroundColorCreate(mclsSettings.ColorSettings.Hot, mclsSettings.ColorSettings.Normal.Foreground ?? Color.Gray.ToUint());
            // The normal state falls back to gray when no foreground is set; disabled and
            // focused fall back to the normal foreground, or to gray when that is not set.
            Android.Graphics.Color theNormalColor = ForegroundColorCreate(mclsSettings.ColorSettings.Normal, Color.Gray.ToUint());

            // The rows follow the drawable order above so text and background switch together:
            // disabled, focused, then default. Colors are cast to int ARGB values as
            // ColorStateList expects.
            mclsForeground = new Android.Content.Res.ColorStateList(new[] { new[] { -Android.Resource.Attribute.StateEnabled }, new[] { Android.Resource.Attribute.StateFocused}, new int[] { }},
                                                            new[] { (int)theDisabledColor, (int)theHotColor, (int)theNormalColor});
            Control.SetTextColor(mclsForeground);

            // setBackground exists only from API 16 (Jellybean), so earlier devices use
            // SetBackgroundDrawable.
            if (Android.OS.Build.VERSION.SdkInt < Android.OS.BuildVersionCodes.Jellybean)
            {
                Control.SetBackgroundDrawable(mclsStateDrawable);
            }
            else
            {
                Control.Background = mclsStateDrawable;
            }
        }

        /// <summary>
        /// Picks the settings' foreground, or the default when it is null, and converts the packed
        /// uint through Xamarin.Forms.Color to an Android color.
        /// </summary>
        Android.Graphics.Color ForegroundColorCreate(AIPortableService2.SColorSettings iSettings, uint iDefaultColor)
        {
            new { iSettings, iDefaultColor }.MethodExecutingTrace(this, GetType(), MethodBase.GetCurrentMethod(), MethodErrorHandleTypesEnum.OnElementChanged);
            Android.Graphics.Color theColor = new Android.Graphics.Color();
            theColor = Xamarin.Forms.Color.FromUint(iSettings.Foreground ?? iDefaultColor).ToAndroid();
            return theColor;
        }

        /// <summary>
        /// CFontManager applies the font settings to the Forms element first; the native typeface
        /// is set only when FontSettings is non-null.
        /// </summary>
        void FontSettingsApply()
        {
            new { }.MethodExecutingTrace(this, GetType(), MethodBase.GetCurrentMethod(), MethodErrorHandleTypesEnum.OnElementChanged);
            SolneDex.CFontManager.FontSettingsApply(Element, mclsSettings.FontSettings);
            if (mclsSettings.FontSettings != null)
            {
                Android.Graphics.TypefaceStyle theTypefaceStyle = 0;
                // Bold and Italic are nullable, and null counts as off; with both on, the style is
                // Bold | Italic.
                if (mclsSettings.FontSettings.Bold.GetValueOrDefault(false))
                {
                    theTypefaceStyle |= Android.Graphics.TypefaceStyle.Bold;
                }
                if (mclsSettings.FontSettings.Italic.GetValueOrDefault(false))
                {
                    theTypefaceStyle |= Android.Graphics.TypefaceStyle.Italic;
                }
                
                Android.Graphics.Typeface theTypeface;
                if (mclsSettings.FontSettings.FontFamily != null)
                {
                    string theAssetFiltName = mclsSettings.FontSettings.FontFamily;
                    // A family containing '#' keeps only the part before the first '#' as the
                    // asset file name, e.g. "Fonts/Sans.ttf#Sans" becomes "Fonts/Sans.ttf". The
                    // bold/italic style is passed separately to SetTypeface.
                    if (theAssetFiltName.Contains("#"))
                    {
                        theAssetFiltName = theAssetFiltName.Substring(0, theAssetFiltName.IndexOf("#"));
                    }
                    theTypeface = Android.Graphics.Typeface.CreateFromAsset(mclsContext.Assets, theAssetFiltName);
                }
                else
                {
                    // Without a family, the platform default typeface for the computed style is
                    // used.
                    theTypeface = Android.Graphics.Typeface.DefaultFromStyle(theTypefaceStyle);
                }
                Control.SetTypeface(theTypeface, theTypefaceStyle);
            }
        }

        /// <summary>
        /// Builds a rectangle with the given corner radius. Fill and stroke are set only when the
        /// matching color is present, so a null Background leaves it unfilled and a null Border
        /// draws no outline. The border width is truncated to int, e.g. 1.7 becomes 1.
        /// </summary>
        private Android.Graphics.Drawables.GradientDrawable DrawableCreate(AIPortableService2.SColorSettings iColorSettings, double iBorderWidth, double iCornerRaduis)
        {
            new { iColorSettings, iBorderWidth, iCornerRaduis }.MethodExecutingTrace(this, GetType(), MethodBase.GetCurrentMethod(), MethodErrorHandleTypesEnum.OnElementChanged);
            Android.Graphics.Drawables.GradientDrawable theStateListDrawable = null;

            try
            {
                theStateListDrawable = new Android.Graphics.Drawables.GradientDrawable();
                theStateListDrawable.SetShape(Android.Graphics.Drawables.ShapeType.Rectangle);
                theStateListDrawable.SetCornerRadius((float)iCornerRaduis);

                if (iColorSettings.Background != null)
                {
                    theStateListDrawable.SetColor(Xamarin.Forms.Color.FromUint(iColorSettings.Background.Value).ToAndroid());
                }
                if (iColorSettings.Border != null)
                {
                    theStateListDrawable.SetStroke((int)iBorderWidth, Xamarin.Forms.Color.FromUint(iColorSettings.Border.Value).ToAndroid() );
                }
            }
            catch (Exception)
            {
                // On failure, the partly built drawable is disposed before the exception is
                // rethrown, so no half-configured drawable is returned.
                GalroRio.CExceptionService.ObjectDispose(theStateListDrawable, true);
                throw;
            }
            return theStateListDrawable;
        }

        /// <summary>
        /// The hash follows the identity token, so it stays consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return mclsObject.GetHashCode();
        }

        /// <summary>
        /// Both Equals overrides accept only another CInputRenderer and compare identity tokens.
        /// </summary>
        public override bool Equals(Java.Lang.Object iObject)
        {
            if (iObject == null) { return false; }
            var theObject = iObject as CInputRenderer;
            if (theObject == null) { return false; }
            return mclsObject.Equals(theObject.mclsObject);
        }

        public override bool Equals(object iObject)
        {
            if (iObject == null) { return false; }
            var theObject = iObject as CInputRenderer;
            if (theObject == null) { return false; }
            return mclsObject.Equals(theObject.mclsObject);
        }

        public bool Equals(CInputRenderer iObject)
        {
            if (iObject == null) { return false; }
            return mclsObject.Equals(iObject.mclsObject);
        }

        /// <summary>
        /// Returns true for the same reference or for two nulls, and false when only one side is
        /// null; otherwise the tokens are compared by reference.
        /// </summary>
        public static bool operator ==(CInputRenderer iObject1, CInputRenderer iObject2)
        {
            if (Object.ReferenceEquals(iObject1, iObject2)) { return true; }
            if (((object)iObject1 == null) || ((object)iObject2 == null)) { return false; }
            return iObject1.mclsObject == iObject2.mclsObject;
        }

        public static bool operator !=(CInputRenderer iObject1, CInputRenderer iObject2)
        {
            return !(iObject1 == iObject2);
        }

        public override string ToString()
        {
            return "VelviDex.CInputRenderer";
        }


        /// <summary>
        /// Throws the stored exception at most once: the field is cleared before throwing, so a
        /// second call finds nothing.
        /// </summary>
        private void ExceptionCheck()
        {
            new { }.MethodExecutingTrace(this, GetType(), MethodBase.GetCurrentMethod(), MethodErrorHandleTypesEnum.OnElementChanged);
            if (mclsException != null)
           {
                CException theException = mclsException;
                mclsException = null;
                throw theException;
            }
        }

        /// <summary>
        /// Child-object disposal shares InternalDispose with element detachment.
        /// </summary>
        void GalroRio.IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            new { }.MethodExecutingTrace(this, GetType(), MethodBase.GetCurrentMethod(), MethodErrorHandleTypesEnum.OnDisposeMethodExecuting);
            InternalDispose();
        }

        /// <summary>
        /// Disposes and nulls the drawables and color list, then tells the client of the detach
        /// only if the client reports itself initialized. A failure in that call is added to the
        /// composite exception opened here instead of stopping the method, and the composite is
        /// closed at the end.
        /// </summary>
        private void InternalDispose()
        {
            new { }.MethodExecutingTrace(this, GetType(), MethodBase.GetCurrentMethod(), MethodErrorHandleTypesEnum.OnElementChanged);
            CException theException = CExceptionService.CompositeExceptionOpen();
            {
                CExceptionService.ObjectDispose(mclsNormalDrawable, true); mclsNormalDrawable = null;
                CExceptionService.ObjectDispose(mclsFocusedDrawable, true); mclsFocusedDrawable = null;
                CExceptionService.ObjectDispose(mclsDisabledDrawable, true); mclsDisabledDrawable = null;
                CExceptionService.ObjectDispose(mclsStateDrawable, true); mclsStateDrawable = null;
                CExceptionService.ObjectDispose(mclsForeground, true); mclsForeground = null;

                try
                {
                    if ((mclsClient != null) && mclsClient.IsInitialized)
                    {
                        mclsClient.RendererAttached(null);
                    }
                }
                catch (Exception theLocalException)
                {
                    CExceptionService.CompositeExceptionElementAdd(theException, theLocalException);
                }
                // Cleared even when the detach call fails, so a later OnElementChanged can attach
                // a new element.
                mclsClient = null;
            }
            CExceptionService.CompositeExceptionClose(ref theException);
        }
        #region IExceptionParametersProvider
        /// <summary>
        /// Supplies no extra parameters for exception reports.
        /// </summary>
        List<SExceptionParameter> IExceptionParametersProvider.ParametersGet()
        {
            return new List<SExceptionParameter> { };
        }
        #endregion IExceptionParametersProvider
    }
}
