/*
 * Lets .NET code control an HTML video player that runs inside this WebView and receive its
 * events. Commands such as play, pause, volume, seek, mute and subtitle loading are built as
 * JavaScript call strings and passed to JavascriptExecute, which hands them to the attached
 * renderer or drops them when no renderer is attached. A renderer is attached and detached through
 * IRendererClient.RendererAttached, which also subscribes this control to the renderer's
 * page-loaded, script-notify and error events. When a page load is reported, a PlayerInit call is
 * built from the settings stored by SettingsApply, so settings must be applied before the page
 * finishes loading. Page notifications arrive as JSON, are split into a method name and
 * parameters, and are raised as typed .NET events through one private Invoke method per event.
 * Every method runs inside the CExceptionService frame: BeforeBodyProcess, the body in try, then
 * AfterBodyProcess with any caught exception.
 */
using GalroRio;
using AIPortableService2;
using AIPortableTextToSpeech1;
using AIThreadingManager1;
using SolneDex;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using Xamarin.Forms;

namespace XAPlayer1
{
    /// <summary>
    /// A web view that drives an HTML video player through page scripts. Commands go out via the
    /// attached renderer, and page notifications come back as JSON and are raised as .NET events.
    /// </summary>
    public class UCPlayerWrapper : WebView, IRendererClient, IExceptionHandle, IDisposable, IChildObjectsDisposeMethod
    {
        /// <summary>
        /// Plain read/write wrapper over mblnIsInitialized. Nothing else in this class assigns the
        /// flag, and Dispose reads it to decide whether the disposal process runs at all.
        /// </summary>
        public bool IsInitialized
        {
            get { return mblnIsInitialized; }
            set { mblnIsInitialized = value; }
        }
        #region public event GalroRio.OnErrorOccurredDelegate OnErrorOccurred
        /// <summary>
        /// This one delegate field backs both the public event and the explicit IExceptionHandle
        /// members below, which invoke it, return it, and add or remove handlers on it.
        /// </summary>
        public event OnErrorOccurredDelegate OnErrorOccurred;
        /// <summary>
        /// Errors reported through the exception service raise OnErrorOccurred with this control as
        /// the sender.
        /// </summary>
        void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
        {
            OnErrorOccurred.Invoke(this, iException);
        }
        /// <summary>
        /// Returns the current invocation list itself. It is null when no handler has subscribed,
        /// and after the last handler has been removed.
        /// </summary>
        OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet()
        {
            return OnErrorOccurred;
        }
        /// <summary>
        /// Gives the same effect as a public += on OnErrorOccurred. It is reachable through the
        /// interface for code that holds this control only as an IExceptionHandle.
        /// </summary>
        void IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
        {
            OnErrorOccurred += iOnErrorOccurredHandler;
        }
        /// <summary>
        /// Removing a handler that was never added leaves the invocation list unchanged, following
        /// normal C# event semantics.
        /// </summary>
        void IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
        {
            OnErrorOccurred -= iOnErrorOccurredHandler;
        }
        #endregion public event GalroRio.OnErrorOccurredDelegate OnErrorOccurred
        #region public void Dispose()
        /// <summary>
        /// The flag is read here but not cleared, so a second call while IsInitialized is still
        /// true runs the disposal process a second time.
        /// </summary>
        public void Dispose()
        {
            // The disposal process runs only when IsInitialized is set. Otherwise Dispose does
            // nothing.
            if(mblnIsInitialized)
            {
                // Hands this control, with a null second argument, to the exception service's
                // disposal routine.
                CExceptionService.DisposeProcess(this, null);
            }
        }
        #endregion public void Dispose()
        #region ~UCPlayerWrapper()
        /// <summary>
        /// The finalizer goes through the exception service instead of releasing anything directly.
        /// </summary>
        ~UCPlayerWrapper()
        {
            // The finalizer can run even when Dispose was never called, or when IsInitialized
            // stayed false and Dispose therefore did nothing.
            CExceptionService.DestructorProcess(this);
        }
        #endregion ~UCPlayerWrapper()
        #region Events

        /// <summary>
        /// Each event below matches one page notification. mclsRenderer_OnScriptNotify maps a
        /// method name such as OnPlayMethod to the matching private Invoke method, and that method
        /// raises the event with this control as the sender.
        /// </summary>
        public event OnMetadataLoadedDelegate OnMetadataLoaded;
        public event OnAbortedDelegate OnAborted;
        public event OnCanPlayDelegate OnCanPlay;
        public event OnCanPlayThroughDelegate OnCanPlayThrough;
        public event OnDurationChangedDelegate OnDurationChanged;
        public event OnEmptiedDelegate OnEmptied;
        public event OnEndedDelegate OnEnded;
        /// <summary>
        /// Raised for the page's OnErrorMethod notification with no further detail. It is separate
        /// from OnErrorOccurred, which carries CException objects from this control and from the
        /// renderer.
        /// </summary>
        public event OnErrorDelegate OnError;
        public event OnLoadedDataDelegate OnLoadedData;
        public event OnLoadStartedDelegate OnLoadStarted;
        public event OnPauseDelegate OnPause;
        public event OnPlayDelegate OnPlay;
        /// <summary>
        /// OnPlay and OnPlaying come from two separate page notifications, OnPlayMethod and
        /// OnPlayingMethod, and each has its own Invoke method.
        /// </summary>
        public event OnPlayingDelegate OnPlaying;
        public event OnProgressDelegate OnProgress;
        public event OnRateChangedDelegate OnRateChanged;
        public event OnSeekingDelegate OnSeeking;
        public event OnSeekedDelegate OnSeeked;
        public event OnStalledDelegate OnStalled;
        public event OnSuspendedDelegate OnSuspended;
        /// <summary>
        /// Subscribers receive the position after it has been converted from seconds to a TimeSpan
        /// by DurationConvert.
        /// </summary>
        public event OnTimeUpdatedDelegate OnTimeUpdated;
        public event OnVolumeChangedDelegate OnVolumeChanged;
        public event OnWaitingDelegate OnWaiting;
        /// <summary>
        /// Subscribers receive a dictionary that maps each recognised language to the cues the page
        /// is currently showing in that language.
        /// </summary>
        public event OnSubtitleShowDelegate OnSubtitleShow;
        public event OnTextTrackLoadedDelegate OnTextTrackLoaded;
        /// <summary>
        /// Carries the boolean flag the page sends under key "0" of its OnTextTrackSupportedMethod
        /// message.
        /// </summary>
        public event OnTextTrackSupportedDelegate OnTextTrackSupported;
        /// <summary>
        /// Carries the message text the page sends with OnTraceMethod, passed on without any
        /// change.
        /// </summary>
        public event OnTraceDelegate OnTrace;
        #endregion Events
        #region public UCPlayer()
        /// <summary>
        /// The constructor only runs the exception-service prologue and epilogue. Settings and
        /// renderer are supplied later.
        /// </summary>
        public UCPlayerWrapper()
        {
            // The name is built from nameof pieces and passed to BeforeBodyProcess, so the
            // exception service can tell this frame apart from the other methods. Every method in
            // this class builds its name the same way.
            const string METHOD_NAME = nameof(UCPlayerWrapper) + "()";
            // The parameter table is a two-column array of name and value pairs. It is null here
            // because the constructor takes no arguments, and the table goes to AfterBodyProcess
            // in either case.
            object[,] METHOD_PARAEMETERS = null;
            Exception lobjBodyException = null;
            // Stays null in this frame and in every other frame in this class except
            // JSONSerialize, which is the only method that assigns its own copy.
            CException lclsMethodException = null;
            // BeforeBodyProcess receives this by ref and can set it. The same value then goes to
            // AfterBodyProcess together with any body exception.
            CException lclsCompositeException = null;
            try
            {
                // Every method follows the same frame: BeforeBodyProcess first, the body inside
                // try, and any exception captured and passed to AfterBodyProcess instead of being
                // rethrown here.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ConstructorHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
            }
            catch (Exception lobjException)
            {
                // The exception is only stored at this point. AfterBodyProcess receives it below,
                // with the same ConstructorHandle kind that was given to BeforeBodyProcess.
                lobjBodyException = lobjException;
            }
            // This call sits after the try/catch, so it runs on the success path and on the
            // failure path alike. Every method in this class passes it the same handle kind it
            // passed to BeforeBodyProcess.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ConstructorHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
        }
        #endregion public UCPlayer()
        #region public void SettingsApply(SPlayerSettings iSettings)
        /// <summary>
        /// Stores the player settings and forwards them to the renderer if one is already attached.
        /// </summary>
        public void SettingsApply(SPlayerSettings iSettings)
        {
            // For example, this produces the name SettingsApply(XAPlayer1.SPlayerSettings),
            // because nameof(XAPlayer1) yields the namespace name as text.
            const string METHOD_NAME = nameof(SettingsApply) + "(" + nameof(XAPlayer1) + "." + nameof(SPlayerSettings) + ")";
            // The settings reference itself is stored as the parameter value, so AfterBodyProcess
            // receives the object that was being applied.
            object[,] METHOD_PARAEMETERS = { { nameof(iSettings), iSettings } };
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                // Public commands, and RendererAttached, use MainCodeHandle. Private helpers and
                // Invoke methods use SimpleHandle, and callbacks from the renderer use
                // EventHandlerHandle.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MainCodeHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                // The settings are kept even when no renderer is attached, and are used later by
                // the page-load handler. A renderer attached afterwards is not passed these
                // settings here.
                mclsSettings = iSettings;
                // A null renderer is a normal state here, not an error: the stored settings reach
                // the page later, once a renderer has been attached and reports a page load.
                if(mclsRenderer != null)
                {
                    // An attached renderer receives the settings object directly, in addition to
                    // the PlayerInit script that the page-load handler builds from the same
                    // object.
                    mclsRenderer.SettingsApply(mclsSettings);
                }
            }
            catch (Exception lobjException)
            {
                lobjBodyException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MainCodeHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
        }
        /// <summary>
        /// Written only through the IsInitialized setter and read only by Dispose.
        /// </summary>
        private bool mblnIsInitialized;
        /// <summary>
        /// Set and cleared only by RendererAttached. Every outgoing script needs it to be non-null,
        /// and every incoming page event arrives through the handlers subscribed on it.
        /// </summary>
        private IPlayerRenderer mclsRenderer;
        /// <summary>
        /// Holds the last value passed to SettingsApply, null included. The page-load handler reads
        /// it each time it builds PlayerInit.
        /// </summary>
        private SPlayerSettings mclsSettings;
        #endregion public void SettingsApply(SPlayerSettings iSettings)
        #region public SPlayerSettings SettingsGet()
        /// <summary>
        /// Returns the settings last passed to SettingsApply, or null if none were applied.
        /// </summary>
        public SPlayerSettings SettingsGet()
        {
            const string METHOD_NAME = nameof(SettingsGet) + "()";
            object[,] METHOD_PARAEMETERS = null;
            SPlayerSettings RESULT = null;
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MainCodeHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                // Returns the stored reference itself. A caller that changes that object therefore
                // changes what the next PlayerInit will send.
                RESULT = mclsSettings;
            }
            catch (Exception lobjException)
            {
                lobjBodyException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MainCodeHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
            // If the body threw before the assignment, RESULT is still null when it is returned
            // after AfterBodyProcess.
            return RESULT;
        }
        #endregion public SPlayerSettings SettingsGet()
        #region public void Play()
        public void Play()
        {
            const string METHOD_NAME = nameof(Play) + "()";
            object[,] METHOD_PARAEMETERS = null;
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MainCodeHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                // The text Play(); is run as a page script. The page must define a function with
                // exactly this name, and nothing the script returns reaches this method's caller.
                JavascriptExecute("Play();");
            }
            catch (Exception lobjException)
            {
                lobjBodyException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MainCodeHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
        }
        #endregion public void Play()
        #region public void Pause()
        public void Pause()
        {
            const string METHOD_NAME = nameof(Pause) + "()";
            object[,] METHOD_PARAEMETERS = null;
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MainCodeHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                // Takes the same path as Play: the script text goes through JavascriptExecute and
                // is dropped when no renderer is attached.
                JavascriptExecute("Pause();");
            }
            catch (Exception lobjException)
            {
                lobjBodyException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MainCodeHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
        }
        #endregion public void Pause()
        #region public void VolumeSet(Double iVolume)
        /// <summary>
        /// The volume is sent exactly as given. This method applies no range check or clamping, so
        /// any limit is left to the page.
        /// </summary>
        public void VolumeSet(Double iVolume)
        {
            // For example, this produces the name VolumeSet(System.Double).
            const string METHOD_NAME = nameof(VolumeSet) + "(System." + nameof(Double) + ")";
            object[,] METHOD_PARAEMETERS = { { nameof(iVolume), iVolume } };
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MainCodeHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                // The invariant culture always gives a dot decimal separator. Under a comma
                // culture 0.5 would become "0,5", and the page would see two arguments.
                JavascriptExecute("VolumeSet(" + iVolume.ToString(CultureInfo.InvariantCulture) + ");");
            }
            catch (Exception lobjException)
            {
                lobjBodyException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MainCodeHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
        }
        #endregion public void VolumeSet(Double iVolume)
        #region public void PositionSet(TimeSpan iPosition)
        /// <summary>
        /// A negative TimeSpan is not rejected here. It is sent as a negative number of seconds,
        /// and the page decides what to do with it.
        /// </summary>
        public void PositionSet(TimeSpan iPosition)
        {
            const string METHOD_NAME = nameof(PositionSet) + "(System." + nameof(TimeSpan) + ")";
            // The TimeSpan is stored in the parameter table as given, before it is converted to
            // seconds.
            object[,] METHOD_PARAEMETERS = { { nameof(iPosition), iPosition } };
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MainCodeHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                // The page expects seconds as a plain number. For example, 1 minute 30.5 seconds
                // is sent as PositionSet(90.5);
                JavascriptExecute("PositionSet(" + iPosition.TotalSeconds.ToString(CultureInfo.InvariantCulture) + ");");
            }
            catch (Exception lobjException)
            {
                lobjBodyException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MainCodeHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
        }
        #endregion public void PositionSet(TimeSpan iPosition)
        #region public void MutedSet(bool iIsMuted)
        /// <summary>
        /// The flag is sent as a bare JavaScript literal, so passing true produces the script
        /// MutedSet(true);.
        /// </summary>
        public void MutedSet(bool iIsMuted)
        {
            const string METHOD_NAME = nameof(MutedSet) + "(System." + nameof(Boolean) + ")";
            object[,] METHOD_PARAEMETERS = { { nameof(iIsMuted), iIsMuted } };
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MainCodeHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                // BoolToString supplies the lowercase literal. Its own exception frame runs inside
                // this method's frame.
                JavascriptExecute("MutedSet(" + BoolToString(iIsMuted) + ");");
            }
            catch (Exception lobjException)
            {
                lobjBodyException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MainCodeHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
        }
        #endregion public void MutedSet(bool iIsMuted)
        #region public void TrackAdd(SSubtitlesInfo iSubtitleInfo, bool iIsSelected)
        /// <summary>
        /// Adds a subtitle track loaded by the page from a URL. iIsSelected marks whether the track
        /// starts as the active one.
        /// </summary>
        public void TrackAdd(SSubtitlesInfo iSubtitleInfo, bool iIsSelected)
        {
            // For example, this produces the name TrackAdd(XAPlayer1.SSubtitlesInfo,
            // System.Boolean).
            const string METHOD_NAME = nameof(TrackAdd) + "(" + nameof(XAPlayer1) + "." + nameof(SSubtitlesInfo) + ", System." + nameof(Boolean) + ")";
            // Both arguments are recorded in declaration order, with the subtitle info object
            // passed as it is.
            object[,] METHOD_PARAEMETERS = { { nameof(iSubtitleInfo), iSubtitleInfo }, { nameof(iIsSelected), iIsSelected } };
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MainCodeHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                // The argument order (url, timeshift, language, caption, selected) must match the
                // page's TrackAdd signature.
                StringBuilder lclsStringBuilder = new StringBuilder();
                // Worked example: URL a.vtt, a shift of 1.5 seconds, caption Main and selected
                // true produce TrackAdd('a.vtt',1.5,'<tag>','Main',true);, where the tag is
                // whatever LanguageToBCP47Convert returns.
                lclsStringBuilder.Append("TrackAdd(");
                lclsStringBuilder.Append("'");
                // The URL goes inside single quotes, so it must be escaped. An unescaped quote
                // would end the literal and break the call.
                lclsStringBuilder.Append(JavascriptStringEscape(iSubtitleInfo.URL));
                lclsStringBuilder.Append("'");
                // Commas are added by hand between the arguments, with no spaces, so the number
                // and order of Append calls fixes the argument list the page sees.
                lclsStringBuilder.Append(",");
                // The shift is sent as total seconds in invariant format, so -2.5 seconds is
                // written as -2.5.
                lclsStringBuilder.Append(iSubtitleInfo.Timeshift.TotalSeconds.ToString(CultureInfo.InvariantCulture));
                lclsStringBuilder.Append(",");
                lclsStringBuilder.Append("'");
                // The language is converted to a BCP 47 tag and placed in quotes without escaping.
                lclsStringBuilder.Append(CTextToSpeechHelper.LanguageToBCP47Convert(iSubtitleInfo.Language));
                lclsStringBuilder.Append("'");
                lclsStringBuilder.Append(",");
                lclsStringBuilder.Append("'");
                // The caption is escaped like the URL because it also sits inside single quotes.
                // In this call, the language tag is the only quoted value that skips escaping.
                lclsStringBuilder.Append(JavascriptStringEscape(iSubtitleInfo.Caption));
                lclsStringBuilder.Append("'");
                lclsStringBuilder.Append(",");
                // The selection flag is written unquoted, so the page receives a real boolean and
                // not the string 'true'.
                lclsStringBuilder.Append(BoolToString(iIsSelected));
                lclsStringBuilder.Append(");");
                String lscrScript = lclsStringBuilder.ToString();
                // The complete call is sent as a single script string, so the page gets either the
                // whole call or nothing.
                JavascriptExecute(lscrScript);
            }
            catch (Exception lobjException)
            {
                lobjBodyException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MainCodeHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
        }
        #endregion public void TrackAdd(SSubtitlesInfo iSubtitleInfo, bool iIsSelected)
        #region public void CuesLoad(SSubtitlesInfo iSubtitleInfo, bool iIsSelected)
        /// <summary>
        /// Loads subtitle cues that already exist in memory, instead of a URL, into a track on the
        /// page.
        /// </summary>
        public void CuesLoad(SSubtitlesInfo iSubtitleInfo, bool iIsSelected)
        {
            // For example, this produces the name CuesLoad(XAPlayer1.SSubtitlesInfo,
            // System.Boolean), the same parameter layout as TrackAdd.
            const string METHOD_NAME = nameof(CuesLoad) + "(" + nameof(XAPlayer1) + "." + nameof(SSubtitlesInfo) + ", System." + nameof(Boolean) + ")";
            object[,] METHOD_PARAEMETERS = { { nameof(iSubtitleInfo), iSubtitleInfo }, { nameof(iIsSelected), iIsSelected } };
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MainCodeHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                // The cues are serialized to JSON and passed as a literal expression. Unlike the
                // text arguments they are not quoted, so the page receives the parsed structure
                // directly.
                String lscrJSONCues = JSONSerialize(iSubtitleInfo.Cues);
                // A new builder is created for each call, so no text is carried over from an
                // earlier script.
                StringBuilder lclsStringBuilder = new StringBuilder();
                // The argument order (cues, timeshift, language, caption, selected) must match the
                // page's CuesLoad signature.
                lclsStringBuilder.Append("CuesLoad(");
                lclsStringBuilder.Append(lscrJSONCues);
                lclsStringBuilder.Append(",");
                // The timeshift uses the same invariant seconds format as TrackAdd, for example
                // 0.25 for a quarter of a second.
                lclsStringBuilder.Append(iSubtitleInfo.Timeshift.TotalSeconds.ToString(CultureInfo.InvariantCulture));
                lclsStringBuilder.Append(",");
                lclsStringBuilder.Append("'");
                // The language is converted as in TrackAdd, so both paths send the same tag for
                // the same LanguageTypesEnum value.
                lclsStringBuilder.Append(CTextToSpeechHelper.LanguageToBCP47Convert(iSubtitleInfo.Language));
                lclsStringBuilder.Append("'");
                lclsStringBuilder.Append(",");
                lclsStringBuilder.Append("'");
                // The caption is escaped for the single-quoted literal, exactly as in TrackAdd.
                lclsStringBuilder.Append(JavascriptStringEscape(iSubtitleInfo.Caption));
                lclsStringBuilder.Append("'");
                lclsStringBuilder.Append(",");
                lclsStringBuilder.Append(BoolToString(iIsSelected));
                lclsStringBuilder.Append(");");
                String lscrScript = lclsStringBuilder.ToString();
                // Apart from its first argument, the cue list as JSON instead of a quoted URL,
                // this call follows the same order and format as TrackAdd.
                JavascriptExecute(lscrScript);
            }
            catch (Exception lobjException)
            {
                lobjBodyException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MainCodeHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
        }
        #endregion public void CuesLoad(SSubtitlesInfo iSubtitleInfo, bool iIsSelected)
        #region private
        #region private void JavascriptExecute(string iScript)
        /// <summary>
        /// Runs a script through the attached renderer. This is the single path all player commands
        /// go through.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "BaseExceptionService: TD # A04092018_07042 - В исходном коде тела try/catch, при наличии в них вызова его обработчиков ошибки, будет добавлена пометка об этом (#LSTryCallHandleMarked) сразу после открывающей скобки тела try/catch (new from TD # A08072018_10106)")]
        private void JavascriptExecute(string iScript)
        {
            // For example, this produces the name JavascriptExecute(System.String).
            const string METHOD_NAME = nameof(JavascriptExecute) + "(System." + nameof(String) + ")";
            // The full script text is recorded as the parameter, so AfterBodyProcess receives the
            // exact call that was being sent when a failure occurred.
            object[,] METHOD_PARAEMETERS = { { nameof(iScript), iScript } };
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                // Without an attached renderer the script is dropped and nothing is queued. Calls
                // made before attachment or after detachment have no effect.
                if(mclsRenderer != null)
                {
                    // The renderer decides how and when the script runs in the web view. This
                    // method returns as soon as the renderer call returns.
                    mclsRenderer.JavascriptExecute(iScript);
                }
            }
            catch (Exception lobjException)
            {
                lobjBodyException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
        }
        #endregion private void JavascriptExecute(string iScript)
        #region private string BoolToString(bool iValue)
        /// <summary>
        /// Converts a .NET boolean into a JavaScript boolean literal for the generated scripts.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "BaseExceptionService: TD # A04092018_07042 - В исходном коде тела try/catch, при наличии в них вызова его обработчиков ошибки, будет добавлена пометка об этом (#LSTryCallHandleMarked) сразу после открывающей скобки тела try/catch (new from TD # A08072018_10106)")]
        private string BoolToString(bool iValue)
        {
            // For example, this produces the name BoolToString(System.Boolean).
            const string METHOD_NAME = nameof(BoolToString) + "(System." + nameof(Boolean) + ")";
            object[,] METHOD_PARAEMETERS = { { nameof(iValue), iValue } };
            // Starts as null. It is still null on return only if the body throws before either
            // branch assigns it.
            string RESULT = null;
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                // JavaScript needs the lowercase literals true and false. bool.ToString() gives
                // "True", which the page would read as an undefined identifier.
                if (iValue)
                {
                    RESULT = "true";
                }
                else
                {
                    RESULT = "false";
                }
            }
            catch (Exception lobjException)
            {
                lobjBodyException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
            // Callers append the result directly, so a null result would add nothing to the script
            // being built.
            return RESULT;
        }
        #endregion private string BoolToString(bool iValue)
        #region void IRendererClient.RendererAttached(IExceptionHandle iRenderer)
        /// <summary>
        /// A non-null renderer attaches it: this class subscribes to its errors, page-load and
        /// script messages. A null value detaches the current renderer and removes the same
        /// subscriptions.
        /// </summary>
        void IRendererClient.RendererAttached(IExceptionHandle iRenderer)
        {
            // For example, this produces the name
            // IRendererClient.RendererAttached(GalroRio.IExceptionHandle), the name of the
            // explicit interface member.
            const string METHOD_NAME = nameof(IRendererClient) + "." + nameof(IRendererClient.RendererAttached) + "(" + nameof(GalroRio) + "." + nameof(IExceptionHandle) + ")";
            object[,] METHOD_PARAEMETERS = { { nameof(iRenderer), iRenderer } };
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MainCodeHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                if(iRenderer != null)
                {
                    // Errors from the renderer are routed to Handler_OnErrorOccurred, which passes
                    // them into this control's own error handling.
                    iRenderer.OnErrorOccurredSubscribe(this.Handler_OnErrorOccurred);
                    // The renderer passed in must also implement IPlayerRenderer, or this cast
                    // throws.
                    mclsRenderer = (IPlayerRenderer)iRenderer;
                    // OnPageLoaded starts the PlayerInit call, and OnScriptNotify carries every
                    // page event back to this control.
                    mclsRenderer.OnPageLoaded += this.mclsRenderer_OnPageLoaded;
                    mclsRenderer.OnScriptNotify += this.mclsRenderer_OnScriptNotify;
                }
                else
                {
                    // On this path, handlers are removed from the renderer held in the field, not
                    // from the argument, which is null here.
                    mclsRenderer.OnPageLoaded -= this.mclsRenderer_OnPageLoaded;
                    mclsRenderer.OnScriptNotify -= this.mclsRenderer_OnScriptNotify;
                    ((IExceptionHandle)mclsRenderer).OnErrorOccurredUnSubscribe(this.Handler_OnErrorOccurred);
                    // After this, scripts are no longer sent, because JavascriptExecute checks for
                    // a renderer.
                    mclsRenderer = null;
                }
            }
            catch (Exception lobjException)
            {
                lobjBodyException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MainCodeHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
        }
        #region #region private void mclsRenderer_OnPageLoaded(object iSender, string iUrl)
        /// <summary>
        /// When the renderer reports a loaded page, the player is initialised from the stored
        /// settings. SettingsApply must therefore have run before the page finishes loading.
        /// </summary>
        private void mclsRenderer_OnPageLoaded(object iSender, string iUrl)
        {
            // For example, this produces the name mclsRenderer_OnPageLoaded(System.Object,
            // System.String).
            const string METHOD_NAME = nameof(mclsRenderer_OnPageLoaded) + "(System." + nameof(Object) + ", System." + nameof(String) + ")";
            object[,] METHOD_PARAEMETERS = { { nameof(iSender), iSender }, { nameof(iUrl), iUrl } };
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                // EventHandlerHandle marks this frame as a renderer callback, like the
                // script-notify and error handlers.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandlerHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                // Worked example: with native controls off, mute off, volume 0.75, URL v.mp4,
                // subtitles on and autostart on, the script is
                // PlayerInit(false,false,0.75,'v.mp4',true,true);.
                StringBuilder lclsStringBuilder = new StringBuilder();
                // The argument order (native controls, mute, volume, video URL, subtitles,
                // autostart) must match the page's PlayerInit signature.
                lclsStringBuilder.Append("PlayerInit(");
                // Every boolean setting goes through BoolToString, so the literals True and False
                // never appear in the generated script.
                lclsStringBuilder.Append(BoolToString(mclsSettings.ShowNativeControls));
                lclsStringBuilder.Append(",");
                lclsStringBuilder.Append(BoolToString(mclsSettings.Mute));
                lclsStringBuilder.Append(",");
                // Volume is written in invariant format so the page gets a dot separator, for
                // example 0.75.
                lclsStringBuilder.Append(mclsSettings.Volume.ToString(CultureInfo.InvariantCulture));
                lclsStringBuilder.Append(",");
                lclsStringBuilder.Append("'");
                // The video URL is escaped because it sits inside single quotes. For it's.mp4, the
                // page receives the literal text it\'s.mp4 inside the quotes.
                lclsStringBuilder.Append(JavascriptStringEscape(mclsSettings.VideoURL));
                lclsStringBuilder.Append("'");
                lclsStringBuilder.Append(",");
                lclsStringBuilder.Append(BoolToString(mclsSettings.ShowSubtitles));
                lclsStringBuilder.Append(",");
                lclsStringBuilder.Append(BoolToString(mclsSettings.Autostart));
                lclsStringBuilder.Append(");");
                String lscrScript = lclsStringBuilder.ToString();
                // iUrl is not used in the script. Each page-load report sends PlayerInit again, so
                // a reload reinitialises the player with whatever settings are stored at that
                // moment.
                JavascriptExecute(lscrScript);
            }
            catch (Exception lobjException)
            {
                lobjBodyException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandlerHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
        }
        #endregion private void mclsRenderer_OnPageLoaded(object iSender, string iUrl)
        #region private void mclsRenderer_OnScriptNotify(object iSender, string iJSONParameters)
        /// <summary>
        /// Dispatches notifications from the page script to the matching .NET events. It runs for
        /// every message the renderer forwards.
        /// </summary>
        private void mclsRenderer_OnScriptNotify(object iSender, string iJSONParameters)
        {
            // For example, this produces the name mclsRenderer_OnScriptNotify(System.Object,
            // System.String).
            const string METHOD_NAME = nameof(mclsRenderer_OnScriptNotify) + "(System." + nameof(Object) + ", System." + nameof(String) + ")";
            // The raw JSON text is recorded as a parameter, so AfterBodyProcess receives the exact
            // message that was being dispatched.
            object[,] METHOD_PARAEMETERS = { { nameof(iSender), iSender }, { nameof(iJSONParameters), iJSONParameters } };
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandlerHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                // Messages from the page are JSON objects keyed by index strings. Key "0" holds
                // the method name and key "1" holds a parameter object whose key "0" holds the
                // value. Example: {"0":"OnVolumeChangedMethod","1":{"0":0.5}}.
                JObject lclsJSONObject = (JObject)JsonConvert.DeserializeObject(iJSONParameters);
                String lscrMethodName = null;
                // Keys are looked up as text, and 0.ToString() gives "0", the key the page uses
                // for the method name.
                CJSON.TryGetValue(lclsJSONObject, 0.ToString(), out lscrMethodName);
                JObject lclsMethodParameters = null;
                // The parameter object under key "1" is read once here. Only the cases that take a
                // value consult it later.
                CJSON.TryGetValue(lclsJSONObject, 1.ToString(), out lclsMethodParameters);
                // A missing method name, or a name not listed below, is ignored without raising
                // any event.
                if (lscrMethodName != null)
                {
                    // Matching is exact and case-sensitive, as in any C# string switch, so
                    // "onplaymethod" matches no case and raises nothing.
                    switch (lscrMethodName)
                    {
                        case "OnTextTrackSupportedMethod":
                            {
                                bool lblnResult = false;
                                // If the flag is absent, lblnResult keeps its initial false.
                                CJSON.TryGetValue(lclsMethodParameters, 0.ToString(), out lblnResult);
                                // Subscribers learn whether the page reported support for text
                                // tracks.
                                OnTextTrackSupportedInvoke(lblnResult);
                                break;
                            }

                        // This case and the following ones up to OnWaitingMethod take no
                        // parameters and only raise the matching parameterless event.
                        case "OnEmptiedMethod":
                            {
                                OnEmptiedInvoke();
                                break;
                            }

                        case "OnLoadStartedMethod":
                            {
                                OnLoadStartedInvoke();
                                break;
                            }

                        case "OnStalledMethod":
                            {
                                OnStalledInvoke();
                                break;
                            }

                        case "OnSuspendedMethod":
                            {
                                OnSuspendedInvoke();
                                break;
                            }

                        case "OnMetadataLoadedMethod":
                            {
                                OnMetadataLoadedInvoke();
                                break;
                            }

                        case "OnLoadedDataMethod":
                            {
                                OnLoadedDataInvoke();
                                break;
                            }

                        case "OnCanPlayMethod":
                            {
                                OnCanPlayInvoke();
                                break;
                            }

                        case "OnCanPlayThroughMethod":
                            {
                                OnCanPlayThroughInvoke();
                                break;
                            }

                        case "OnAbortedMethod":
                            {
                                OnAbortedInvoke();
                                break;
                            }

                        case "OnEndedMethod":
                            {
                                OnEndedInvoke();
                                break;
                            }

                        // This is the page's media error notification. It raises OnError with no
                        // detail, separately from the OnErrorOccurred path used for exceptions.
                        case "OnErrorMethod":
                            {
                                OnErrorInvoke();
                                break;
                            }

                        case "OnPauseMethod":
                            {
                                OnPauseInvoke();
                                break;
                            }

                        // OnPlayMethod and OnPlayingMethod are separate notifications and raise
                        // separate events, so subscribers can tell them apart.
                        case "OnPlayMethod":
                            {
                                OnPlayInvoke();
                                break;
                            }

                        case "OnPlayingMethod":
                            {
                                OnPlayingInvoke();
                                break;
                            }
                        case "OnProgressMethod":
                            {
                                OnProgressInvoke();
                                break;
                            }
                        case "OnSeekingMethod":
                            {
                                OnSeekingInvoke();
                                break;
                            }
                        case "OnWaitingMethod":
                            {
                                OnWaitingInvoke();
                                break;
                            }

                        case "OnRateChangedMethod":
                            {
                                double ldlbPlaybackRate = 0;
                                // If the value is absent, the rate keeps its initial 0.
                                CJSON.TryGetValue(lclsMethodParameters, 0.ToString(), out ldlbPlaybackRate);
                                // The rate goes through as a raw double with no conversion, for
                                // example 1.5 for one-and-a-half speed.
                                OnRateChangedInvoke(ldlbPlaybackRate);
                                break;
                            }

                        case "OnVolumeChangedMethod":
                            {
                                double ldlbVolume = 0;
                                CJSON.TryGetValue(lclsMethodParameters, 0.ToString(), out ldlbVolume);
                                // The volume goes through unchanged: the message {"0":0.5} raises
                                // OnVolumeChanged with 0.5.
                                OnVolumeChangedInvoke(ldlbVolume);
                                break;
                            }

                        case "OnTraceMethod":
                            {
                                string lscrMessage = null;
                                // The trace text is read from key "0" of the parameter object, the
                                // same key the other single-value cases use.
                                CJSON.TryGetValue(lclsMethodParameters, 0.ToString(), out lscrMessage);
                                // The message is passed on as read, with no trimming or
                                // formatting.
                                OnTraceInvoke(lscrMessage);
                                break;
                            }

                        case "OnSubtitleShowMethod":
                            {
                                // Declared without a value because TryGetValue assigns it as an
                                // out argument.
                                JToken lobjSubtitleShowParameters;
                                List<SOnSubtitleShowParameters> lclsOnSubtitleShowParameters = new List<SOnSubtitleShowParameters>();
                                // Key "0" holds an array of cue objects with language, text,
                                // startSeconds and endSeconds. If the key is absent, the list
                                // stays empty and an empty dictionary is raised.
                                if (lclsMethodParameters.TryGetValue(0.ToString(), out lobjSubtitleShowParameters))
                                {
                                    // ToObject maps the language, text, startSeconds and
                                    // endSeconds properties of each array element onto
                                    // SOnSubtitleShowParameters by name.
                                    lclsOnSubtitleShowParameters = lobjSubtitleShowParameters.ToObject<List<SOnSubtitleShowParameters>>();
                                }
                                // Cues are grouped by language, so several cues showing at once in
                                // one language share a list.
                                Dictionary<LanguageTypesEnum, List<SCue>> lclsCues = new Dictionary<LanguageTypesEnum, List<SCue>>();
                                // Worked example: two cues tagged with one language and one cue
                                // tagged with another produce a dictionary with two keys. The
                                // first key holds its two cues in array order.
                                foreach(SOnSubtitleShowParameters lclsItem in lclsOnSubtitleShowParameters)
                                {
                                    // The page's tag is converted back to the enum, the reverse of
                                    // the conversion used when tracks are sent out.
                                    LanguageTypesEnum? lenmLanguage = CTextToSpeechHelper.BCP47ToLanguageConvert(lclsItem.language);
                                    if (lenmLanguage != null)
                                    {
                                        // A language's list is created when its first cue arrives,
                                        // so the dictionary never holds a key with an empty list.
                                        if (!lclsCues.ContainsKey(lenmLanguage.Value))
                                        {
                                            lclsCues.Add(lenmLanguage.Value, new List<SCue>());
                                        }
                                        SCue lclsCue = new SCue();
                                        // The cue is added before its fields are set. This works
                                        // because the list holds a reference to the same object.
                                        lclsCues[lenmLanguage.Value].Add(lclsCue);
                                        // Text and times are copied from the page item as given,
                                        // with no conversion in this code.
                                        lclsCue.Text = lclsItem.text;
                                        lclsCue.StartSeconds = lclsItem.startSeconds;
                                        lclsCue.EndSeconds = lclsItem.endSeconds;
                                    }
                                    else
                                    {
                                        // An unknown language tag throws here. The loop and the
                                        // event are abandoned, so no cues from this message are
                                        // delivered.
                                        CExceptionService.SystemExceptionThrow("Нераспознанный идентификатор языка", "Language", lclsItem.language);
                                    }
                                }
                                // The event is raised once per message, with all languages
                                // together, and only after every cue has been grouped.
                                OnSubtitleShowInvoke(lclsCues);
                                break;
                            }
                        case "OnTextTrackLoadedMethod":
                            {
                                // Starts as null and is set only when key "0" is present in the
                                // parameter object.
                                SOnTextTrackLoadedParameters lclsOnTextTrackLoadedParameters = null;
                                JToken lobjOnTextTrackLoadedParameters;
                                if (lclsMethodParameters.TryGetValue(0.ToString(), out lobjOnTextTrackLoadedParameters))
                                {
                                    // ToObject fills the language and result fields from the
                                    // object the page sent.
                                    lclsOnTextTrackLoadedParameters = lobjOnTextTrackLoadedParameters.ToObject<SOnTextTrackLoadedParameters>();
                                }
                                // The tag from the page is converted back to the enum. An
                                // unrecognized tag throws below and does not raise the event.
                                LanguageTypesEnum? lenmLanguage = CTextToSpeechHelper.BCP47ToLanguageConvert(lclsOnTextTrackLoadedParameters.language);
                                if (lenmLanguage != null)
                                {
                                    // The result flag is passed through as the load outcome for
                                    // that language, after the language itself.
                                    OnTextTrackLoadedInvoke(lenmLanguage.Value, lclsOnTextTrackLoadedParameters.result);
                                }
                                else
                                {
                                    // The thrown exception leaves the switch, reaches this
                                    // method's catch, and goes to AfterBodyProcess like any other
                                    // body failure.
                                    CExceptionService.SystemExceptionThrow("Нераспознанный идентификатор языка", "Language", lclsOnTextTrackLoadedParameters.language);
                                }
                                break;
                            }
                    case "OnTimeUpdatedMethod":
                            {
                                // The position starts at 0 and is then filled from key "0" of the
                                // parameters.
                                double ldlbPosition = 0;
                                // The position comes in as seconds and is converted with
                                // DurationConvert before the event is raised.
                                CJSON.TryGetValue(lclsMethodParameters, 0.ToString(), out ldlbPosition);
                                // The nullable result is unwrapped at once because OnTimeUpdated
                                // takes a plain TimeSpan. For example, {"0":12.5} raises
                                // OnTimeUpdated with 00:00:12.5.
                                Nullable<TimeSpan> lclsPosition = DurationConvert(ldlbPosition).Value;
                                OnTimeUpdatedInvoke(lclsPosition.Value);
                                break;
                            }
                        case "OnSeekedMethod":
                            {
                                double ldlbPosition = 0;
                                CJSON.TryGetValue(lclsMethodParameters, 0.ToString(), out ldlbPosition);
                                // Uses the same conversion as OnTimeUpdatedMethod, applied to the
                                // position reached after a seek.
                                Nullable<TimeSpan> lclsPosition = DurationConvert(ldlbPosition).Value;
                                OnSeekedInvoke(lclsPosition.Value);
                                break;
                            }
                    case "OnDurationChangedMethod":
                            {
                                double ldlbDuration = 0;
                                CJSON.TryGetValue(lclsMethodParameters, 0.ToString(), out ldlbDuration);
                                // The duration stays nullable, so subscribers get null while the
                                // length is unknown (NaN) and TimeSpan.MaxValue for an unbounded
                                // stream.
                                Nullable<TimeSpan> lclsDuration = DurationConvert(ldlbDuration);
                                // Worked example: 120 raises 00:02:00, NaN raises null, and
                                // infinity raises TimeSpan.MaxValue.
                                OnDurationChangedInvoke(lclsDuration);
                                break;
                            }
                    }
                }
            }
            catch (Exception lobjException)
            {
                // Failures from JSON parsing, key lookups, conversions and the thrown language
                // errors are all collected here and passed to AfterBodyProcess.
                lobjBodyException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandlerHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
        }
        #endregion private void mclsRenderer_OnScriptNotify(object iSender, string iJSONParameters)
        #endregion void IRendererClient.RendererAttached(IExceptionHandle iRenderer)
        #region private utilities
        #region private string JSONSerialize(object iObject)
        /// <summary>
        /// Serialises any object to JSON text through a MemoryStream. Unlike the other methods, it
        /// uses catch and finally, and calls AfterFinalizerProcess instead of AfterBodyProcess.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "BaseExceptionService: Последнее исключение в блоке finally для метода - игнорируется, в случае работы обработчика finally-исключения будет вызван с ошибкой от JSONSerialize(object iObject)")]
        private string JSONSerialize(object iObject)
        {
            // For example, this produces the name JSONSerialize(System.Object).
            const string METHOD_NAME = nameof(JSONSerialize) + "(System." + nameof(Object) + ")";
            object[,] METHOD_PARAEMETERS = { { nameof(iObject), iObject } };
            String RESULT = null;
            // Declared outside try so that the finally block can release them even when the body
            // stopped part way. An object that was never created is still null there.
            MemoryStream lclsMemoryStream = null;
            StreamReader lclsStreamReader = null;
            // Holds only an error from the release step, kept apart from a body error, which goes
            // into lclsMethodException.
            Exception lobjFinallyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                // The serializer is built for the runtime type of the argument, not the declared
                // object type, so the actual cue collection type decides the JSON shape.
                DataContractJsonSerializer lclsDataContractJsonSerializer = new DataContractJsonSerializer(iObject.GetType());
                // The output buffer lives in memory only. No file or other external resource is
                // opened.
                lclsMemoryStream = new MemoryStream();
                // WriteObject writes the JSON into the stream as UTF-8 and leaves the position at
                // the end of what it wrote.
                lclsDataContractJsonSerializer.WriteObject(lclsMemoryStream, iObject);
                // The stream is rewound after writing. Without this, ReadToEnd would start at the
                // end and return an empty string.
                lclsMemoryStream.Seek(0, SeekOrigin.Begin);
                // The reader starts at the rewound position and decodes the UTF-8 bytes back into
                // the same JSON text.
                lclsStreamReader = new StreamReader(lclsMemoryStream);
                // The whole buffer becomes the result. A collection, for example, is serialised as
                // a JSON array such as [{...},{...}].
                RESULT = lclsStreamReader.ReadToEnd();
            }
            catch (Exception lobjException)
            {
                // A failure here is recorded as the method exception. RESULT then stays null and
                // is still returned after the finally block.
                lclsMethodException = CExceptionService.MethodExceptionCreate(this, lobjException);
            }
            finally
            {
                // Both the stream and the reader are released even when serialization failed.
                // Errors during release are collected apart from the body error.
                try
                {
                    // A fresh composite exception is opened for the release step and passed to
                    // AfterFinalizerProcess below.
                    lclsCompositeException = CExceptionService.CompositeExceptionOpen();
                    // The stream is disposed before the reader that wraps it. Both calls go
                    // through the exception service, and either variable can still be null if the
                    // body stopped early.
                    CExceptionService.ObjectDispose(lclsMemoryStream, true);
                    CExceptionService.ObjectDispose(lclsStreamReader, true);
                }
                catch (Exception lobjException)
                {
                    lobjFinallyException = lobjException;
                }
                // Receives the body error, the composite from the release step and any exception
                // thrown while releasing, all in one call.
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, lclsMethodException, lclsCompositeException, lobjFinallyException, METHOD_PARAEMETERS);
            }
            return RESULT;
        }
        #endregion private string JSONSerialize(object iObject)
        #region private Nullable<TimeSpan> DurationConvert(double iDuration)
        /// <summary>
        /// Converts a media time in seconds from the page into a TimeSpan. NaN gives null, and
        /// infinity gives TimeSpan.MaxValue.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "BaseExceptionService: TD # A04092018_07042 - В исходном коде тела try/catch, при наличии в них вызова его обработчиков ошибки, будет добавлена пометка об этом (#LSTryCallHandleMarked) сразу после открывающей скобки тела try/catch (new from TD # A08072018_10106)")]
        private Nullable<TimeSpan> DurationConvert(double iDuration)
        {
            // For example, this produces the name DurationConvert(System.Double).
            const string METHOD_NAME = nameof(DurationConvert) + "(System." + nameof(Double) + ")";
            object[,] METHOD_PARAEMETERS = { { nameof(iDuration), iDuration } };
            // Null is also the result when the body throws, for example when FromSeconds
            // overflows.
            Nullable<TimeSpan> RESULT = null;
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                // NaN means the length is not yet known and maps to null. Positive and negative
                // infinity both map to TimeSpan.MaxValue, the value HTML media reports for an
                // unbounded stream. Finite input such as 12.5 gives 00:00:12.5000000.
                if (!double.IsNaN(iDuration))
                {
                    if (!double.IsInfinity(iDuration))
                    {
                        // TimeSpan.FromSeconds throws OverflowException for finite values beyond
                        // the TimeSpan range. That exception is taken by the surrounding handler.
                        RESULT = TimeSpan.FromSeconds(iDuration);
                    }
                    else
                    {
                        // MaxValue stands in for a duration with no end. Subscribers to
                        // OnDurationChanged receive it as a normal TimeSpan value.
                        RESULT = TimeSpan.MaxValue;
                    }
                }
                else
                {
                    // Null is set explicitly on this path, although RESULT already starts as null.
                    RESULT = null;
                }
            }
            catch (Exception lobjException)
            {
                lobjBodyException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
            // Returned after AfterBodyProcess, so a failure inside the body still returns whatever
            // RESULT held at that point.
            return RESULT;
        }
        #endregion private Nullable<TimeSpan> DurationConvert(double iDuration)
        #region private static string JavascriptStringEscape(string iValue)
        /// <summary>
        /// Escapes text for use inside a single-quoted JavaScript string literal in the scripts
        /// built by this class. Only backslash, single quote, CR and LF are handled.
        /// </summary>
        private static string JavascriptStringEscape(string iValue)
        {
            // This helper has no exception-service frame, unlike the other methods. It only calls
            // string.Replace on a non-null value.
            if (iValue == null)
            {
                return null;
            }
            // Backslashes are doubled first; done later, they would double the escapes added by
            // the other replacements. Example: it's\x becomes it\'s\\x, which is safe inside a
            // single-quoted script literal. A null input returns null, and
            // StringBuilder.Append(null) adds nothing, so the script receives ''.
            return iValue.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
        }
        #endregion private static string JavascriptStringEscape(string iValue)
        #endregion private utilities
        #endregion private
        #region protected // Обработчики событий плеера
        #region private void OnMetadataLoadedInvoke()
        /// <summary>
        /// Raised for the page's OnMetadataLoadedMethod notification, with this control as the only
        /// event argument.
        /// </summary>
        private void OnMetadataLoadedInvoke()
        {
            const string METHOD_NAME = nameof(OnMetadataLoadedInvoke) + "()";
            object[,] METHOD_PARAEMETERS = null;
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                // The subscriber call runs inside the composite-error wrapper. This applies the
                // same way to every event-raising method below.
                CExceptionService.CodeInCompositeErrorExecute(delegate
                {
                    // Subscribers run synchronously, on whatever thread the renderer used to raise
                    // OnScriptNotify, because the whole dispatch path makes direct calls.
                    if (this.OnMetadataLoaded != null) { this.OnMetadataLoaded.Invoke(this); }
                });
            }
            catch (Exception lobjException)
            {
                lobjBodyException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
        }
        #endregion private void OnMetadataLoadedInvoke()
        #region private void OnAbortedInvoke()
        /// <summary>
        /// Called for the page's OnAbortedMethod notification. Like every parameterless Invoke
        /// method here, it passes only the sender.
        /// </summary>
        private void OnAbortedInvoke()
        {
            const string METHOD_NAME = nameof(OnAbortedInvoke) + "()";
            object[,] METHOD_PARAEMETERS = null;
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                CExceptionService.CodeInCompositeErrorExecute(delegate
                {
                    if (this.OnAborted != null) { this.OnAborted.Invoke(this); }
                });
            }
            catch (Exception lobjException)
            {
                lobjBodyException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
        }
        #endregion private void OnAbortedInvoke()
        #region private void OnWaitingInvoke()
        /// <summary>
        /// Called for the page's OnWaitingMethod notification.
        /// </summary>
        private void OnWaitingInvoke()
        {
            const string METHOD_NAME = nameof(OnWaitingInvoke) + "()";
            object[,] METHOD_PARAEMETERS = null;
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                CExceptionService.CodeInCompositeErrorExecute(delegate
                {
                    if (this.OnWaiting != null) { this.OnWaiting.Invoke(this); }
                });
            }
            catch (Exception lobjException)
            {
                lobjBodyException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
        }
        #endregion private void OnWaitingInvoke()
        #region private void OnSubtitleShowInvoke(Dictionary<LanguageTypesEnum, List<SCue>> iCues)
        /// <summary>
        /// Raises OnSubtitleShow with the current cues grouped by language. The dictionary is empty
        /// when the page sent none.
        /// </summary>
        private void OnSubtitleShowInvoke(Dictionary<LanguageTypesEnum, List<SCue>> iCues)
        {
            // The full generic signature is written out as a literal, unlike the nameof-built
            // names elsewhere in this class.
            const string METHOD_NAME = nameof(OnSubtitleShowInvoke) + "(System.Collections.Generic.Dictionary<AIPortableTextToSpeech1.LanguageTypesEnum, System.Collections.Generic.List<XAPlayer1.SCue>>)";
            object[,] METHOD_PARAEMETERS = { { nameof(iCues), iCues } };
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                CExceptionService.CodeInCompositeErrorExecute(delegate
                {
                    // The dictionary built by the dispatcher is handed to every subscriber as the
                    // same instance, so a change made by one subscriber is visible to the ones
                    // called after it.
                    if (this.OnSubtitleShow != null) { this.OnSubtitleShow.Invoke(this, iCues); }
                });
            }
            catch (Exception lobjException)
            {
                lobjBodyException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
        }
        #endregion private void OnSubtitleShowInvoke(Dictionary<LanguageTypesEnum, List<SCue>> iCues)
        #region private void OnTextTrackLoadedInvoke(LanguageTypesEnum iLanguage, bool iResult)
        /// <summary>
        /// Called only after the page's tag has been converted to an enum value, so iLanguage is
        /// always a known LanguageTypesEnum value.
        /// </summary>
        private void OnTextTrackLoadedInvoke(LanguageTypesEnum iLanguage, bool iResult)
        {
            const string METHOD_NAME = nameof(OnTextTrackLoadedInvoke) + "(" + nameof(AIPortableTextToSpeech1) + "." + nameof(LanguageTypesEnum) + ", System." + nameof(Boolean) + ")";
            object[,] METHOD_PARAEMETERS = { { nameof(iLanguage), iLanguage }, { nameof(iResult), iResult } };
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                CExceptionService.CodeInCompositeErrorExecute(delegate
                {
                    // Passes the language first and the page's result flag second, matching the
                    // order of the parameters.
                    if (this.OnTextTrackLoaded != null) { this.OnTextTrackLoaded.Invoke(this, iLanguage, iResult); }
                });
            }
            catch (Exception lobjException)
            {
                lobjBodyException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
        }
        #endregion private void OnTextTrackLoadedInvoke(LanguageTypesEnum iLanguage, bool iResult)
        #region private void OnTextTrackSupportedInvoke(bool iResult)
        /// <summary>
        /// Called for the page's OnTextTrackSupportedMethod notification, with the flag read from
        /// key "0".
        /// </summary>
        private void OnTextTrackSupportedInvoke(bool iResult)
        {
            const string METHOD_NAME = nameof(OnTextTrackSupportedInvoke) + "(System." + nameof(Boolean) + ")";
            object[,] METHOD_PARAEMETERS = { { nameof(iResult), iResult } };
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                CExceptionService.CodeInCompositeErrorExecute(delegate
                {
                    if (this.OnTextTrackSupported != null) { this.OnTextTrackSupported.Invoke(this, iResult); }
                });
            }
            catch (Exception lobjException)
            {
                lobjBodyException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
        }
        #endregion private void OnTextTrackSupportedInvoke(bool iResult)
        #region private void OnVolumeChangedInvoke(double iVolume)
        /// <summary>
        /// Called for the page's OnVolumeChangedMethod notification.
        /// </summary>
        private void OnVolumeChangedInvoke(double iVolume)
        {
            const string METHOD_NAME = nameof(OnVolumeChangedInvoke) + "(System." + nameof(Double) + ")";
            object[,] METHOD_PARAEMETERS = { { nameof(iVolume), iVolume } };
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                CExceptionService.CodeInCompositeErrorExecute(delegate
                {
                    // The volume reaches subscribers as the page reported it, with no scaling.
                    if (this.OnVolumeChanged != null) { this.OnVolumeChanged.Invoke(this, iVolume); }
                });
            }
            catch (Exception lobjException)
            {
                lobjBodyException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
        }
        #endregion private void OnVolumeChangedInvoke(double iVolume)
        #region private void OnTimeUpdatedInvoke(TimeSpan iPosition)
        /// <summary>
        /// Called for the page's OnTimeUpdatedMethod notification, after the seconds have been
        /// converted.
        /// </summary>
        private void OnTimeUpdatedInvoke(TimeSpan iPosition)
        {
            const string METHOD_NAME = nameof(OnTimeUpdatedInvoke) + "(System." + nameof(TimeSpan) + ")";
            object[,] METHOD_PARAEMETERS = { { nameof(iPosition), iPosition } };
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                CExceptionService.CodeInCompositeErrorExecute(delegate
                {
                    // Subscribers always get a TimeSpan here, never the raw seconds value.
                    if (this.OnTimeUpdated != null) { this.OnTimeUpdated.Invoke(this, iPosition); }
                });
            }
            catch (Exception lobjException)
            {
                lobjBodyException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
        }
        #endregion private void OnTimeUpdatedInvoke(TimeSpan iPosition)
        #region private void OnSuspendedInvoke()
        /// <summary>
        /// Called for the page's OnSuspendedMethod notification.
        /// </summary>
        private void OnSuspendedInvoke()
        {
            const string METHOD_NAME = nameof(OnSuspendedInvoke) + "()";
            object[,] METHOD_PARAEMETERS = null;
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                CExceptionService.CodeInCompositeErrorExecute(delegate
                {
                    if (this.OnSuspended != null) { this.OnSuspended.Invoke(this); }
                });
            }
            catch (Exception lobjException)
            {
                lobjBodyException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
        }
        #endregion private void OnSuspendedInvoke()
        #region private void OnStalledInvoke()
        /// <summary>
        /// Called for the page's OnStalledMethod notification.
        /// </summary>
        private void OnStalledInvoke()
        {
            const string METHOD_NAME = nameof(OnStalledInvoke) + "()";
            object[,] METHOD_PARAEMETERS = null;
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                CExceptionService.CodeInCompositeErrorExecute(delegate
                {
                    if (this.OnStalled != null) { this.OnStalled.Invoke(this); }
                });
            }
            catch (Exception lobjException)
            {
                lobjBodyException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
        }
        #endregion private void OnStalledInvoke()
        #region private void OnSeekingInvoke()
        /// <summary>
        /// Called for the page's OnSeekingMethod notification. Unlike OnSeeked, it carries no
        /// position.
        /// </summary>
        private void OnSeekingInvoke()
        {
            const string METHOD_NAME = nameof(OnSeekingInvoke) + "()";
            object[,] METHOD_PARAEMETERS = null;
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                CExceptionService.CodeInCompositeErrorExecute(delegate
                {
                    if (this.OnSeeking != null) { this.OnSeeking.Invoke(this); }
                });
            }
            catch (Exception lobjException)
            {
                lobjBodyException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
        }
        #endregion private void OnSeekingInvoke()
        #region private void OnSeekedInvoke(TimeSpan iPosition)
        /// <summary>
        /// Called for the page's OnSeekedMethod notification, with the position already converted
        /// to a TimeSpan.
        /// </summary>
        private void OnSeekedInvoke(TimeSpan iPosition)
        {
            const string METHOD_NAME = nameof(OnSeekedInvoke) + "(System." + nameof(TimeSpan) + ")";
            object[,] METHOD_PARAEMETERS = { { nameof(iPosition), iPosition } };
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                CExceptionService.CodeInCompositeErrorExecute(delegate
                {
                    if (this.OnSeeked != null) { this.OnSeeked.Invoke(this, iPosition); }
                });
            }
            catch (Exception lobjException)
            {
                lobjBodyException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
        }
        #endregion private void OnSeekedInvoke(TimeSpan iPosition)
        #region private void OnRateChangedInvoke(double iPlaybackRate)
        /// <summary>
        /// Called for the page's OnRateChangedMethod notification.
        /// </summary>
        private void OnRateChangedInvoke(double iPlaybackRate)
        {
            const string METHOD_NAME = nameof(OnRateChangedInvoke) + "(System." + nameof(Double) + ")";
            object[,] METHOD_PARAEMETERS = { { nameof(iPlaybackRate), iPlaybackRate } };
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                CExceptionService.CodeInCompositeErrorExecute(delegate
                {
                    // The rate reaches subscribers as the same double the dispatcher read from the
                    // message.
                    if (this.OnRateChanged != null) { this.OnRateChanged.Invoke(this, iPlaybackRate); }
                });
            }
            catch (Exception lobjException)
            {
                lobjBodyException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
        }
        #endregion private void OnRateChangedInvoke(double iPlaybackRate)
        #region private void OnProgressInvoke()
        /// <summary>
        /// Called for the page's OnProgressMethod notification. No buffering figures are passed on.
        /// </summary>
        private void OnProgressInvoke()
        {
            const string METHOD_NAME = nameof(OnProgressInvoke) + "()";
            object[,] METHOD_PARAEMETERS = null;
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                CExceptionService.CodeInCompositeErrorExecute(delegate
                {
                    if (this.OnProgress != null) { this.OnProgress.Invoke(this); }
                });
            }
            catch (Exception lobjException)
            {
                lobjBodyException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
        }
        #endregion private void OnProgressInvoke()
        #region private void OnPlayingInvoke()
        /// <summary>
        /// Called for the page's OnPlayingMethod notification.
        /// </summary>
        private void OnPlayingInvoke()
        {
            const string METHOD_NAME = nameof(OnPlayingInvoke) + "()";
            object[,] METHOD_PARAEMETERS = null;
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                CExceptionService.CodeInCompositeErrorExecute(delegate
                {
                    if (this.OnPlaying != null) { this.OnPlaying.Invoke(this); }
                });
            }
            catch (Exception lobjException)
            {
                lobjBodyException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
        }
        #endregion private void OnPlayingInvoke()
        #region private void OnPlayInvoke()
        /// <summary>
        /// Called for the page's OnPlayMethod notification.
        /// </summary>
        private void OnPlayInvoke()
        {
            const string METHOD_NAME = nameof(OnPlayInvoke) + "()";
            object[,] METHOD_PARAEMETERS = null;
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                CExceptionService.CodeInCompositeErrorExecute(delegate
                {
                    if (this.OnPlay != null) { this.OnPlay.Invoke(this); }
                });
            }
            catch (Exception lobjException)
            {
                lobjBodyException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
        }
        #endregion private void OnPlayInvoke()
        #region private void OnPauseInvoke()
        /// <summary>
        /// Called for the page's OnPauseMethod notification.
        /// </summary>
        private void OnPauseInvoke()
        {
            const string METHOD_NAME = nameof(OnPauseInvoke) + "()";
            object[,] METHOD_PARAEMETERS = null;
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                CExceptionService.CodeInCompositeErrorExecute(delegate
                {
                    if (this.OnPause != null) { this.OnPause.Invoke(this); }
                });
            }
            catch (Exception lobjException)
            {
                lobjBodyException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
        }
        #endregion private void OnPauseInvoke()
        #region private void OnLoadStartedInvoke()
        /// <summary>
        /// Called for the page's OnLoadStartedMethod notification.
        /// </summary>
        private void OnLoadStartedInvoke()
        {
            const string METHOD_NAME = nameof(OnLoadStartedInvoke) + "()";
            object[,] METHOD_PARAEMETERS = null;
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                CExceptionService.CodeInCompositeErrorExecute(delegate
                {
                    if (this.OnLoadStarted != null) { this.OnLoadStarted.Invoke(this); }
                });
            }
            catch (Exception lobjException)
            {
                lobjBodyException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
        }
        #endregion private void OnLoadStartedInvoke()
        #region private void OnLoadedDataInvoke()
        /// <summary>
        /// Called for the page's OnLoadedDataMethod notification.
        /// </summary>
        private void OnLoadedDataInvoke()
        {
            const string METHOD_NAME = nameof(OnLoadedDataInvoke) + "()";
            object[,] METHOD_PARAEMETERS = null;
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                CExceptionService.CodeInCompositeErrorExecute(delegate
                {
                    if (this.OnLoadedData != null) { this.OnLoadedData.Invoke(this); }
                });
            }
            catch (Exception lobjException)
            {
                lobjBodyException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
        }
        #endregion private void OnLoadedDataInvoke()
        #region  private void OnErrorInvoke()
        /// <summary>
        /// Called for the page's OnErrorMethod notification. No error code or message is passed to
        /// subscribers.
        /// </summary>
        private void OnErrorInvoke()
        {
            const string METHOD_NAME = nameof(OnErrorInvoke) + "()";
            object[,] METHOD_PARAEMETERS = null;
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                CExceptionService.CodeInCompositeErrorExecute(delegate
                {
                    if (this.OnError != null) { this.OnError.Invoke(this); }
                });
            }
            catch (Exception lobjException)
            {
                lobjBodyException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
        }
        #endregion private void OnErrorInvoke()
        #region private void OnEndedInvoke()
        /// <summary>
        /// Called for the page's OnEndedMethod notification.
        /// </summary>
        private void OnEndedInvoke()
        {
            const string METHOD_NAME = nameof(OnEndedInvoke) + "()";
            object[,] METHOD_PARAEMETERS = null;
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                CExceptionService.CodeInCompositeErrorExecute(delegate
                {
                    if (this.OnEnded != null) { this.OnEnded.Invoke(this); }
                });
            }
            catch (Exception lobjException)
            {
                lobjBodyException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
        }
        #endregion private void OnEndedInvoke()
        #region private void OnEmptiedInvoke()
        /// <summary>
        /// Called for the page's OnEmptiedMethod notification.
        /// </summary>
        private void OnEmptiedInvoke()
        {
            const string METHOD_NAME = nameof(OnEmptiedInvoke) + "()";
            object[,] METHOD_PARAEMETERS = null;
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                CExceptionService.CodeInCompositeErrorExecute(delegate
                {
                    if (this.OnEmptied != null) { this.OnEmptied.Invoke(this); }
                });
            }
            catch (Exception lobjException)
            {
                lobjBodyException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
        }
        #endregion private void OnEmptiedInvoke()
        #region private void OnDurationChangedInvoke(Nullable<TimeSpan> iDuration)
        /// <summary>
        /// Raises OnDurationChanged. A null duration means the length is not yet known.
        /// </summary>
        private void OnDurationChangedInvoke(Nullable<TimeSpan> iDuration)
        {
            // The nullable type is spelled out in the literal name, as in OnSubtitleShowInvoke.
            const string METHOD_NAME = nameof(OnDurationChangedInvoke) + "(System.Nullable<System.TimeSpan>)";
            object[,] METHOD_PARAEMETERS = { { nameof(iDuration), iDuration } };
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                CExceptionService.CodeInCompositeErrorExecute(delegate
                {
                    // The nullable value is passed as it is, so subscribers must handle both null
                    // and TimeSpan.MaxValue.
                    if (this.OnDurationChanged != null) { this.OnDurationChanged.Invoke(this, iDuration); }
                });
            }
            catch (Exception lobjException)
            {
                lobjBodyException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
        }
        #endregion private void OnDurationChangedInvoke(Nullable<TimeSpan> iDuration)
        #region private void OnCanPlayThroughInvoke()
        /// <summary>
        /// Called for the page's OnCanPlayThroughMethod notification.
        /// </summary>
        private void OnCanPlayThroughInvoke()
        {
            const string METHOD_NAME = nameof(OnCanPlayThroughInvoke) + "()";
            object[,] METHOD_PARAEMETERS = null;
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                CExceptionService.CodeInCompositeErrorExecute(delegate
                {
                    if (this.OnCanPlayThrough != null) { this.OnCanPlayThrough.Invoke(this); }
                });
            }
            catch (Exception lobjException)
            {
                lobjBodyException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
        }
        #endregion private void OnCanPlayThroughInvoke()
        #region private void OnCanPlayInvoke()
        /// <summary>
        /// Called for the page's OnCanPlayMethod notification.
        /// </summary>
        private void OnCanPlayInvoke()
        {
            const string METHOD_NAME = nameof(OnCanPlayInvoke) + "()";
            object[,] METHOD_PARAEMETERS = null;
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                CExceptionService.CodeInCompositeErrorExecute(delegate
                {
                    if (this.OnCanPlay != null) { this.OnCanPlay.Invoke(this); }
                });
            }
            catch (Exception lobjException)
            {
                lobjBodyException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
        }
        #endregion private void OnCanPlayInvoke()
        #region private void OnTraceInvoke(string iMessage)
        /// <summary>
        /// Called for the page's OnTraceMethod notification.
        /// </summary>
        private void OnTraceInvoke(string iMessage)
        {
            const string METHOD_NAME = nameof(OnTraceInvoke) + "(System." + nameof(String) + ")";
            object[,] METHOD_PARAEMETERS = { { nameof(iMessage), iMessage } };
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                CExceptionService.CodeInCompositeErrorExecute(delegate
                {
                    // The message string reaches subscribers exactly as the dispatcher read it.
                    if (this.OnTrace != null) { this.OnTrace.Invoke(this, iMessage); }
                });
            }
            catch (Exception lobjException)
            {
                lobjBodyException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SimpleHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
        }
        #endregion private void OnTraceInvoke(string iMessage)
        #endregion protected

        #region private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        /// <summary>
        /// Errors raised by the renderer are passed into this control's own error handling.
        /// </summary>
        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            // For example, this produces the name
            // Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException).
            const string METHOD_NAME = nameof(Handler_OnErrorOccurred) + "(" + nameof(GalroRio) + "." + nameof(IExceptionHandle) + ", " + nameof(GalroRio) + "." + nameof(CException) + ")";
            object[,] METHOD_PARAEMETERS = { { nameof(iSender), iSender }, { nameof(iException), iException } };
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandlerHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                // The renderer's exception is handed to the exception service with this control as
                // the receiver. The sender argument is recorded as a parameter but not otherwise
                // used.
                CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
            }
            catch (Exception lobjException)
            {
                lobjBodyException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandlerHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
        }
        #endregion private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        #region Реализация IChildObjectsDisposeMethod
        #region void IChildObjectsDisposeMethod.ChildObjectsDispose()
        /// <summary>
        /// Detaches this control from its parent as part of child-object disposal.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "BaseExceptionService: Исключения из CXamarinUserControlLogic.FromParentRemove(...) не проверяются, поскольку они будут добавлены в вызывающий метод как Composite и см. также код")]
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            // The name is written with plain strings instead of nameof, giving
            // IChildObjectsDisposeMethod.ChildObjectsDispose().
            const string METHOD_NAME = "IChildObjectsDisposeMethod" + "." + "ChildObjectsDispose" + "()";
            object[,] METHOD_PARAEMETERS = null;
            Exception lobjBodyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                // ExceptionCompositeBodyFinalizerHandle appears only in this method, in both the
                // prologue and the epilogue.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionCompositeBodyFinalizerHandle, this, typeof(UCPlayerWrapper), METHOD_NAME, ref lclsCompositeException);
                // This inner catch adds a failure from FromParentRemove to the composite
                // exception. The failure is then reported by AfterBodyProcess instead of ending
                // the method early.
                try
                {
                    // Passes this control to the shared user-control logic to remove it from its
                    // parent.
                    CXamarinUserControlLogic.FromParentRemove(this);
                }
                catch (Exception lobjException)
                {
                    // The composite used here is the one BeforeBodyProcess set through ref at the
                    // start of this method.
                    CExceptionService.CompositeExceptionElementAdd(lclsCompositeException, lobjException);
                }
            }
            catch (Exception lobjException)
            {
                lobjBodyException = lobjException;
            }
            // The composite, now holding any removal failure, is reported here together with any
            // outer body exception.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionCompositeBodyFinalizerHandle, this, lobjBodyException, lclsCompositeException, METHOD_PARAEMETERS, lclsMethodException);
        }
        #endregion void IChildObjectsDisposeMethod.ChildObjectsDispose()
        #endregion Реализация IChildObjectsDisposeMethod

    }
}
