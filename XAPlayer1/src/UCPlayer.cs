/*
 * Wraps a platform media player in a container control and re-raises the player's events through
 * this class's own events, adding subtitle handling on top. SettingsApply stores the settings,
 * resets the readiness state and, on first use, creates the wrapper, attaches handlers to its
 * events and adds it as a child. The playback commands and Resize then call that wrapper directly,
 * so SettingsApply has to run first. Subtitles are either added to the native player or downloaded
 * and parsed, then matched against each reported position. The public OnCanPlay waits until the
 * media is ready and every subtitle language has been counted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Xamarin.Forms;

using GalroRio;
using AIPortableService2;
using AIPortableTextToSpeech1;
using AIThreadingManager1;
using SolneDex;

namespace XAPlayer1
{
    /// <summary>Универсальный контрол Player для платформ IOS, дроид, UWP</summary>
    public class UCPlayer : CContainer, IChildObjectsDisposeMethod
    {
        /// <summary>
        /// Settings from the most recent SettingsApply. The SSubtitlesInfo objects inside it are
        /// shared state: parsing writes cues into them, and the time update handler reads those
        /// cues back. The field is assigned before the wrapper is created in the same call, so
        /// wrapper events never find it unset on the first run. It is not cleared by
        /// ChildObjectsDispose.
        /// </summary>
        private SPlayerSettings mclsSettings;
        /// <summary>
        /// The platform player that does the real work. SettingsApply creates it once and
        /// ChildObjectsDispose disposes it and sets it back to null. Every public command and
        /// Resize dereference it without a null test, so between disposal and the next
        /// SettingsApply those calls fail inside their own try blocks.
        /// </summary>
        private UCPlayerWrapper mclsPlayerControl;
        /// <summary>
        /// Holds the last answer from the wrapper's OnTextTrackSupported and starts as false.
        /// mclsPlayerControl_OnMetadataLoaded reads it for each language to choose between TrackAdd
        /// and downloading the file itself. SettingsApply does not reset it, so a value reported
        /// under earlier settings still applies to later ones until the wrapper reports again.
        /// </summary>
        private bool mblnSubtitlesSupported;
        /// <summary>
        /// One half of the gate for the public OnCanPlay. mclsPlayerControl_OnCanPlay sets it, and
        /// SettingsApply clears it. No other event clears it, so waiting, stalls, pauses and the
        /// end of playback all leave it true.
        /// </summary>
        private bool mblnPlayerReady;
        /// <summary>
        /// The cue set last sent to OnSubtitleShow by the time update handler, with one list per
        /// configured language. Null means nothing has been sent since the last SettingsApply. The
        /// native cue event from the wrapper does not write here, so it cannot suppress or trigger
        /// the time-based event.
        /// </summary>
        private Dictionary<LanguageTypesEnum, List<SCue>> mdicCurrentCues;
        /// <summary>
        /// Counts subtitle languages that are finished, whether loaded natively, handled by the
        /// fallback, or downloaded during the metadata event. The gate compares it with
        /// mclsSettings.Subtitles.Count using ==. Example: with two languages, the first native
        /// load makes it 1 and the second makes it 2. If canplay has already arrived, the second
        /// load raises OnCanPlay.
        /// </summary>
        private int mintTracksLoaded;

        #region - События -

        /// <summary>The Javascript metadata event is fired when the metadata has been loaded.</summary>
        public event OnMetadataLoadedDelegate OnMetadataLoaded;
        
        /// <summary>Fired when the audio/video has been aborted.</summary>
        public event OnAbortedDelegate OnAborted;
  
        /// <summary>Fired when the file is ready to start playing.</summary>
        public event OnCanPlayDelegate OnCanPlay;

        /// <summary>Fired when the file can be played all the way to the end, without pausing for buffering</summary>
        public event OnCanPlayThroughDelegate OnCanPlayThrough;

        /// <summary>Fired when the duration of the audio/video is changed.</summary>
        public event OnDurationChangedDelegate OnDurationChanged;

        /// <summary>Fired when the current playlist is empty.</summary>
        public event OnEmptiedDelegate OnEmptied;

        /// <summary>Fired when the current playlist ends.</summary>
        public event OnEndedDelegate OnEnded;

        /// <summary>Fired when an error occurred.</summary>
        public event OnErrorDelegate OnError;

        /// <summary>Fired when the browser has loaded the current frame of the audio/ video</summary>
        public event OnLoadedDataDelegate OnLoadedData;

        /// <summary>Fired when the browser starts looking for the audio/video.</summary>
        public event OnLoadStartedDelegate OnLoadStarted;

        /// <summary>Fired when the audio/video has been paused.</summary>
        public event OnPauseDelegate OnPause;
        
        /// <summary>Fired when the audio/video has been started or is no longer paused.</summary>
        public event OnPlayDelegate OnPlay;
        
        /// <summary>Fired when the currently playing audio/video has been paused 
        /// but the next audio/video in the playlist is not yet ready (usually due to buffering)</summary>
        public event OnPlayingDelegate OnPlaying;

        /// <summary>Fired when the browser is downloading the audio/video</summary>
        public event OnProgressDelegate OnProgress;

        /// <summary>Fired when the playback rate has changed.</summary>
        public event OnRateChangedDelegate OnRateChanged;

        /// <summary>Fired when the user is finished moving/skipping to a new position in the audio/ video.</summary>
        public event OnSeekedDelegate OnSeeked;

        /// <summary>Fired when the user starts moving/skipping to a new position in the audio/video.</summary>
        public event OnSeekingDelegate OnSeeking;

        /// <summary>Fired when the browser is trying to get media data, but data is not available.</summary>
        public event OnStalledDelegate OnStalled;

        /// <summary>Fired when the browser has stopped fetching the media data before it is completely downloaded, but not due to an error.</summary>
        public event OnSuspendedDelegate OnSuspended;
        
        /// <summary>Fired when the audio/video current playing position has been changed.</summary>
        public event OnTimeUpdatedDelegate OnTimeUpdated;
        
        /// <summary>Fired when the volume has been changed.</summary>
        public event OnVolumeChangedDelegate OnVolumeChanged;
        
        /// <summary>Fired when a requested action is delayed due to a previous operation 
        /// (e.g. seeking, buffering or waiting for a previous clip to end)</summary>
        public event OnWaitingDelegate OnWaiting;

        /// <summary>
        /// Handlers get a dictionary keyed by language. For sets built from time updates, that same
        /// instance is then kept in mdicCurrentCues and compared on the next tick, so a handler
        /// that changes the dictionary or its lists changes what that comparison sees.
        /// </summary>
        public event OnSubtitleShowDelegate OnSubtitleShow;
        #endregion

        /// <summary>Устанавливает настройки плеера</summary>
        /// <param name="iSettings">Полный набор настроек</param>
        public void SettingsApply(SPlayerSettings iSettings)
        {
            // Each method follows the same frame. It records the caller, arguments, type and
            // signature, then runs BeforeBodyProcess, catches everything, and ends with
            // AfterBodyProcess. The signature string must match the real method, because it names
            // the method in error reports.
            IExceptionHandle lclsProcessInfo = this;
            // Parameter names and values are paired in a two-column array, which is handed to
            // AfterBodyProcess with any error. Methods without arguments pass null here instead.
            Object[,] larrInputParameters = new Object[,] { { "iSettings", iSettings } };
            // The type is written as typeof(UCPlayer) rather than read through GetType(), so the
            // value is the same even when the instance is a subclass.
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "SettingsApply(XAPlayer1.SPlayerSettings)";

            // The three error slots are the same in every method. Anything thrown in the body goes
            // into the execution slot. The algorithm slot stays null here, and BeforeBodyProcess
            // can fill the composite slot through ref.
            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                // Public methods pass a Public handle type and private handlers a Private one, and
                // each method passes the same value again to AfterBodyProcess at the end. If
                // BeforeBodyProcess itself throws, that exception is also stored by the catch
                // below.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPublicFunction_AddName_Functionality,
                    lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                // The settings are stored before the wrapper exists. Later events read Subtitles
                // and SelectedSubtitles from this object, so it is in force at once.
                this.mclsSettings = iSettings;
                // The count restarts for the new subtitle set. Without this reset, languages
                // counted under earlier settings would count toward the new total. Example: old
                // settings had two languages and both were counted. With a new set of two
                // languages the gate would then be met before any new track loaded.
                this.mintTracksLoaded = 0;
                // The new media has to report canplay again before the public OnCanPlay can be
                // raised for these settings.
                this.mblnPlayerReady = false;
                // Clearing the stored cue set means the first time update under the new settings
                // always raises OnSubtitleShow, even when nothing is visible. Stale cues from the
                // previous media are never compared against.
                this.mdicCurrentCues = null;

                // The wrapper is built and wired up only on the first call. Later calls only pass
                // the new settings on, so each handler stays attached once and events are not
                // raised twice.
                if (this.mclsPlayerControl == null)
                {
                    // The field is assigned before any handler is attached, so every handler and
                    // every later command use this one instance.
                    this.mclsPlayerControl = new UCPlayerWrapper();
                    
                    // Errors reported by the wrapper are routed into this control's exception
                    // handling, not the caller's.
                    this.mclsPlayerControl.OnErrorOccurred += Handler_OnErrorOccurred;

                    // The metadata event starts the subtitle work. Depending on
                    // mblnSubtitlesSupported, each language is either added as a native track or
                    // downloaded and parsed there.
                    this.mclsPlayerControl.OnMetadataLoaded += mclsPlayerControl_OnMetadataLoaded;

                    // Most handlers attached from here on only re-raise the public event of the
                    // same name, with this control as sender. Canplay and time updates are the
                    // ones that add their own logic.
                    this.mclsPlayerControl.OnAborted += mclsPlayerControl_OnAborted;

                    // Canplay is not forwarded directly. Its handler marks the player ready and
                    // raises the public event only when the subtitle count also allows it.
                    this.mclsPlayerControl.OnCanPlay += this.mclsPlayerControl_OnCanPlay;

                    this.mclsPlayerControl.OnCanPlayThrough += mclsPlayerControl_OnCanPlayThrough;

                    this.mclsPlayerControl.OnDurationChanged += this.mclsPlayerControl_OnDurationChanged;

                    this.mclsPlayerControl.OnEmptied += this.mclsPlayerControl_OnEmptied;

                    this.mclsPlayerControl.OnEnded += this.mclsPlayerControl_OnEnded;

                    // This is the media error event, not OnErrorOccurred above. It carries no
                    // exception object and only re-raises the public OnError.
                    this.mclsPlayerControl.OnError += this.mclsPlayerControl_OnError;

                    this.mclsPlayerControl.OnLoadedData += this.mclsPlayerControl_OnLoadedData;

                    this.mclsPlayerControl.OnLoadStarted += this.mclsPlayerControl_OnLoadStarted;

                    this.mclsPlayerControl.OnPause += this.mclsPlayerControl_OnPause;

                    this.mclsPlayerControl.OnPlay += this.mclsPlayerControl_OnPlay;

                    this.mclsPlayerControl.OnPlaying += this.mclsPlayerControl_OnPlaying;

                    this.mclsPlayerControl.OnProgress += this.mclsPlayerControl_OnProgress;

                    this.mclsPlayerControl.OnRateChanged += this.mclsPlayerControl_OnRateChanged;

                    this.mclsPlayerControl.OnSeeked += this.mclsPlayerControl_OnSeeked;

                    this.mclsPlayerControl.OnSeeking += this.mclsPlayerControl_OnSeeking;

                    this.mclsPlayerControl.OnStalled += this.mclsPlayerControl_OnStalled;

                    this.mclsPlayerControl.OnSuspended += this.mclsPlayerControl_OnSuspended;

                    // Time updates drive subtitle matching as well as the public OnTimeUpdated.
                    this.mclsPlayerControl.OnTimeUpdated += this.mclsPlayerControl_OnTimeUpdated;

                    this.mclsPlayerControl.OnVolumeChanged += this.mclsPlayerControl_OnVolumeChanged;

                    this.mclsPlayerControl.OnWaiting += this.mclsPlayerControl_OnWaiting;

                    // The wrapper's own subtitle event is passed on unchanged. Subtitles matched
                    // by time in mclsPlayerControl_OnTimeUpdated go out through the same public
                    // event.
                    this.mclsPlayerControl.OnSubtitleShow += this.mclsPlayerControl_OnSubtitleShow;

                    // Reports the outcome of each native track add, one call per language. A
                    // failed add makes this control fetch and parse the file and pass the cues to
                    // the wrapper instead.
                    this.mclsPlayerControl.OnTextTrackLoaded += this.mclsPlayerControl_OnTextTrackLoaded;

                    // This tells which branch mclsPlayerControl_OnMetadataLoaded will take for
                    // each language.
                    this.mclsPlayerControl.OnTextTrackSupported += this.mclsPlayerControl_OnTextTrackSupported;
        
                    // The wrapper is added as a child, so it is placed, sized and later disposed
                    // through CContainer.
                    base.ChildAppend(this.mclsPlayerControl);
                }

                // The settings go to the wrapper every time, including the first call right after
                // it is created.
                this.mclsPlayerControl.SettingsApply(iSettings);
            }
            catch (Exception lObject)
            {
                // The exception is only stored here. Fields already written before the failure
                // keep their new values. For example, the counter and readiness flag stay reset
                // even if the wrapper's SettingsApply throws.
                lclsExecutionException = lObject;
            }

            // Exceptions caught above are handed on here, not rethrown in place. What reaches the
            // caller depends on the error-handling type passed in.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPublicFunction_AddName_Functionality, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// Passes the wrapper's native subtitle cues to OnSubtitleShow. It does not update
        /// mdicCurrentCues.
        /// </summary>
        private void mclsPlayerControl_OnSubtitleShow(object iSender, Dictionary<LanguageTypesEnum, List<SCue>> iCues)
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = new Object[,] { { "iSender", iSender }, { "iCues", iCues } };
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "mclsPlayerControl_OnSubtitleShow(System.Object, System.Collections.Generic.Dictionary<AIPortableTextToSpeech1.LanguageTypesEnum, System.Collections.Generic.List<XAPlayer1.SCue>>)";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                // iCues is passed on without a copy, so subscribers hold the wrapper's own
                // dictionary. Because mdicCurrentCues is not updated here, the next time tick
                // still compares against the last time-based set and may raise the event again
                // with a different dictionary.
                OnSubtitleShowInvoke(iCues);
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// Handles the result of adding one native text track for the given language.
        /// </summary>
        private async void mclsPlayerControl_OnTextTrackLoaded(object iSender, LanguageTypesEnum iLanguage, bool iResult)
        {
            IExceptionHandle lclsProcessInfo = this;
            // The language and result flag are recorded with the sender, so an error report names
            // the track whose handling failed.
            Object[,] larrInputParameters = new Object[,] { { "iSender", iSender }, { "iLanguage", iLanguage }, { "iResult", iResult } };
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "mclsPlayerControl_OnTextTrackLoaded(System.Object, AIPortableTextToSpeech1.LanguageTypesEnum, System.Boolean)";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                // A false result means the native player did not take the track. The cues are then
                // fetched and parsed here, and handed to the wrapper to show itself.
                if (iResult == false)
                {
                    // The indexer throws KeyNotFoundException for a language missing from the
                    // settings. That exception is caught below and passed to AfterBodyProcess.
                    SSubtitlesInfo lclsSubtitlesInfo = this.mclsSettings.Subtitles[iLanguage];

                    // Cues already parsed for this language are reused, so the file is fetched at
                    // most once per SSubtitlesInfo while Cues stays set.
                    if (lclsSubtitlesInfo.Cues == null)
                    {
                        // The handler is async void, so the wrapper does not wait for this
                        // download. Several languages may be fetched at the same time, and any
                        // exception after the await is still caught by this method's own try
                        // block.
                        string lstrSubtitles = await this.SubtitlesLoad(lclsSubtitlesInfo.URL);

                        // The parse result is written into lclsSubtitlesInfo, which is the same
                        // object held in mclsSettings.Subtitles. Time updates therefore see these
                        // cues too.
                        CSubtitleParser.ParseString(lstrSubtitles, lclsSubtitlesInfo);
                    }

                    // The second argument is true only for the language that is the current
                    // selection, compared with ==.
                    this.mclsPlayerControl.CuesLoad(lclsSubtitlesInfo, lclsSubtitlesInfo == this.mclsSettings.SelectedSubtitles);
                    // The fallback path counts the language only after CuesLoad has returned, so
                    // this language can never open the gate before the wrapper has its cues.
                    this.mintTracksLoaded++;
                    // This is the same test as in the success branch below and in the metadata
                    // download loop. mclsPlayerControl_OnCanPlay runs it without the ready check
                    // because it has just set the flag. Example with two languages where the first
                    // native add fails: the second loads natively and makes the count 1, then this
                    // fallback finishes and makes it 2. If canplay already arrived, OnCanPlay is
                    // raised here.
                    if (this.mblnPlayerReady == true && this.mintTracksLoaded == this.mclsSettings.Subtitles.Count)
                    {
                        this.OnCanPlayInvoke();
                    }
                }
                else
                {
                    // A successful native load is counted here. A failed load is counted in the
                    // branch above once its cues are handed to the wrapper.
                    this.mintTracksLoaded++;
                    // Raise OnCanPlay only when both conditions hold: the media reported it can
                    // play, and every subtitle language has been counted. OnCanPlay can arrive
                    // before or after the last track, so the same test also runs in
                    // mclsPlayerControl_OnCanPlay. Whichever of the two events comes last raises
                    // the public event. Example: with three languages, the third successful track
                    // load raises it if the player is already ready.
                    if (this.mblnPlayerReady == true && this.mintTracksLoaded == this.mclsSettings.Subtitles.Count)
                    {
                        this.OnCanPlayInvoke();
                    }
                }
            }
            catch (Exception lObject)
            {
                // An exception from the download or the parse arrives here after the await, before
                // the counter is raised. That language is then never counted, and the OnCanPlay
                // gate stays closed for the current settings.
                lclsExecutionException = lObject;
            }

            // On the fallback path this runs only after the download has finished, long after the
            // wrapper's call into this async void handler has returned.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// Records whether the platform can show native text tracks. The metadata loop reads the
        /// flag once per language, so a new value affects only the languages it has not reached
        /// yet. Languages already handled keep the path they took.
        /// </summary>
        private void mclsPlayerControl_OnTextTrackSupported(object iSender, bool iResult)
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = new Object[,] { { "iSender", iSender }, { "iResult", iResult } };
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "mclsPlayerControl_OnTextTrackSupported(System.Object, System.Boolean)";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);
                // The last value reported wins, and it decides how tracks are loaded on the next
                // metadata event.
                this.mblnSubtitlesSupported = iResult;
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);

        }

        /// <summary>
        /// Waiting has no argument besides the sender. The wrapper's sender is kept only for error
        /// reports, and subscribers receive this control instead.
        /// </summary>
        private void mclsPlayerControl_OnWaiting(object iSender)
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = new Object[,] { { "iSender", iSender } };
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "mclsPlayerControl_OnWaiting(System.Object)";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                // Waiting does not touch the readiness flag or the track count. Once the OnCanPlay
                // gate has been met, buffering pauses do not close it again.
                OnWaitingInvoke();
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// Forwards the volume the wrapper reports. The value is not kept in a field here, so a
        /// later read of the volume has to go through the wrapper.
        /// </summary>
        private void mclsPlayerControl_OnVolumeChanged(object iSender, double iVolume)
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = new Object[,] { { "iSender", iSender }, { "iVolume", iVolume } };
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "mclsPlayerControl_OnVolumeChanged(System.Object, System.Double)";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                // This handler is the only place OnVolumeChanged is raised. VolumeSet does not
                // raise it itself.
                OnVolumeChangedInvoke(iVolume);
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// Passes the position on, and works out which cues of each language cover it.
        /// </summary>
        private void mclsPlayerControl_OnTimeUpdated(object iSender, TimeSpan iPosition)
        {
            IExceptionHandle lclsProcessInfo = this;
            // The position is boxed into the parameter array only for error reporting. The body
            // below uses the TimeSpan argument directly.
            Object[,] larrInputParameters = new Object[,] { { "iSender", iSender }, { "iPosition", iPosition } };
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "mclsPlayerControl_OnTimeUpdated(System.Object, System.TimeSpan)";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                // Subscribers get the raw position before the subtitle cues are worked out for it.
                this.OnTimeUpdatedInvoke(iPosition);
                
                // A fresh dictionary is built on every tick, so the one stored in mdicCurrentCues
                // is never changed after it has been handed to subscribers.
                Dictionary<LanguageTypesEnum, List<SCue>> lclsCurrentCues = new Dictionary<LanguageTypesEnum, List<SCue>>();

                // The result has exactly one key per configured language, so DictCompare always
                // compares key sets of the same origin.
                foreach (LanguageTypesEnum lenmLanguage in this.mclsSettings.Subtitles.Keys)
                {
                    // The key comes straight from Keys, so this lookup cannot miss while the loop
                    // runs.
                    SSubtitlesInfo lclsSubtitleInfo = this.mclsSettings.Subtitles[lenmLanguage];
                    // This class fills Cues only through CSubtitleParser.ParseString in its
                    // download paths. A language that loaded as a native track is not parsed here,
                    // so it normally takes the empty-list branch.
                    if (lclsSubtitleInfo.Cues != null)
                    {
                        // The cue window is inclusive at both ends, and the position is moved back
                        // by the language's Timeshift first. Example: position 10 s with a
                        // Timeshift of 2 s tests 8 s. A cue from 7.5 to 8.0 matches it, and so
                        // does a cue from 8.0 to 9.0, so both can be shown at once. A negative
                        // Timeshift moves the test point forward.
                        List<SCue> lclsCues = lclsSubtitleInfo.Cues.FindAll(iCue =>
                                TimeSpan.FromSeconds(iCue.StartSeconds) <= (iPosition - lclsSubtitleInfo.Timeshift) &&
                                TimeSpan.FromSeconds(iCue.EndSeconds) >= (iPosition - lclsSubtitleInfo.Timeshift));

                        // Each key of the settings dictionary is visited once, so Add never meets
                        // a duplicate. The new dictionary always has the same key count as
                        // mclsSettings.Subtitles.
                        lclsCurrentCues.Add(lenmLanguage, lclsCues);
                    }
                    else 
                    {
                        // A language without parsed cues still gets an empty list, so its key
                        // stays in the dictionary and the comparison sees a steady key set.
                        lclsCurrentCues.Add(lenmLanguage, new List<SCue>());
                    }
                }

                // OnSubtitleShow is raised only when the visible cues change, not on every time
                // tick. At the start mdicCurrentCues is null, so the first tick always raises it,
                // even with no languages at all, because an empty dictionary is not equal to null.
                if (!this.DictCompare(lclsCurrentCues, this.mdicCurrentCues))
                {
                    // The dictionary sent here is the one built above, so every configured
                    // language is present. Languages with nothing visible at this position carry
                    // an empty list, unlike the native cue event, which sends whatever the wrapper
                    // built.
                    this.OnSubtitleShowInvoke(lclsCurrentCues);
                    
                    // The stored set is replaced only after subscribers have been told. The next
                    // tick compares against what was last shown.
                    this.mdicCurrentCues = lclsCurrentCues;
                }
            }
            catch (Exception lObject)
            {
                // A failure anywhere in the body leaves mdicCurrentCues as it was, so the next
                // tick compares against the previous set again. The public OnTimeUpdated has
                // already been raised by then if the failure came later.
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(
                MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, 
                lclsProcessInfo,
                lclsExecutionException, 
                lclsCompositeException, 
                larrInputParameters, 
                lclsAlgorithmException);
        }

        /// <summary>
        /// Returns true when both are null, or when both have the same language keys and, for each
        /// key, lists of the same length whose items are equal by the SCue == operator in the same
        /// order. A null on only one side gives false.
        /// </summary>
        private bool DictCompare(Dictionary<LanguageTypesEnum, List<SCue>> iFirst, Dictionary<LanguageTypesEnum, List<SCue>> iSecond)
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = new Object[,] { { "iFirst", iFirst }, { "iSecond", iSecond } };
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "DictCompare(System.Collections.Generic.Dictionary<AIPortableTextToSpeech1.LanguageTypesEnum, System.Collections.Generic.List<XAPlayer1.SCue>>, System.Collections.Generic.Dictionary<AIPortableTextToSpeech1.LanguageTypesEnum, System.Collections.Generic.List<XAPlayer1.SCue>>)";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;
            // The result starts as false, so a failure before any assignment returns "not equal",
            // and the time handler then treats the cues as changed.
            bool lblnResult = false;

            try
            {
                // This method shares the UseLast handle type with SubtitlesLoad and the Invoke
                // helpers. The event handlers use the AddName types instead.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                if ((iFirst == null) && (iSecond == null))
                {
                    // Two nulls count as equal. mclsPlayerControl_OnTimeUpdated always passes a
                    // new, non-null first argument, so it never reaches this branch.
                    lblnResult = true;
                }
                else
                {
                    if ((iFirst == null && iSecond != null) || (iFirst != null && iSecond == null))
                    {
                        // Example: on the first tick after SettingsApply, iFirst is the new
                        // dictionary and iSecond is null, so this branch returns false.
                        lblnResult = false;
                    }
                    else
                    {
                        // Equal counts plus the containment loop below mean the two key sets are
                        // the same. This makes the iSecond[lenmLanguage] lookups further down
                        // safe.
                        lblnResult = iFirst.Keys.Count == iSecond.Keys.Count;

                        if (lblnResult)
                        {
                            // Example: the key sets {A, B} and {A, C} have equal counts, but B is
                            // missing from the second set, so the loop sets false and stops.
                            foreach (LanguageTypesEnum lenmFirstLanguage in iFirst.Keys)
                            {
                                if (!iSecond.ContainsKey(lenmFirstLanguage))
                                {
                                    lblnResult = false;
                                    break;
                                }
                            }
                        }

                        if (lblnResult)
                        {
                            foreach (var lenmLanguage in iFirst.Keys)
                            {
                                // Lists of different lengths stop the comparison early, before the
                                // index loop could read past the end of the shorter list.
                                lblnResult = iFirst[lenmLanguage].Count == iSecond[lenmLanguage].Count;

                                if (!lblnResult)
                                {
                                    break;
                                }

                                // The order of cues matters: the same cues in a different order
                                // count as a change.
                                for (int i = 0; i < iFirst[lenmLanguage].Count; i++)
                                {
                                    // Both lists come from FindAll over the same Cues list while
                                    // that list is unchanged. An unchanged visible window
                                    // therefore yields the same items in the same order and
                                    // compares equal item by item.
                                    lblnResult = iFirst[lenmLanguage][i] == iSecond[lenmLanguage][i];

                                    if (!lblnResult)
                                    {
                                        break;
                                    }
                                }

                                // This break leaves the language loop. Without it the next
                                // language would overwrite a false result.
                                if (!lblnResult)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);

            // If the body throws, lblnResult keeps whatever value it had reached, and the method
            // returns that value after AfterBodyProcess.
            return lblnResult;
        }

        /// <summary>
        /// The suspend report is forwarded as is. Subtitle downloads go through SubtitlesLoad and
        /// do not report through this event.
        /// </summary>
        private void mclsPlayerControl_OnSuspended(object iSender)
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = new Object[,] { { "iSender", iSender } };
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "mclsPlayerControl_OnSuspended(System.Object)";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                // Suspending leaves the track count and the readiness flag as they are.
                OnSuspendedInvoke();
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);

        }

        /// <summary>
        /// A stall is forwarded without touching mblnPlayerReady or the count. A stall after
        /// OnCanPlay therefore does not hold back later gated events.
        /// </summary>
        private void mclsPlayerControl_OnStalled(object iSender)
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = new Object[,] { { "iSender", iSender } };
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "mclsPlayerControl_OnStalled(System.Object)";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);
                // Only the sender reaches subscribers. No stall details are passed on.
                OnStalledInvoke();
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// The seek start is passed on without a position. The matching OnSeeked carries the
        /// position when the move ends.
        /// </summary>
        private void mclsPlayerControl_OnSeeking(object iSender)
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = new Object[,] { { "iSender", iSender } };
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "mclsPlayerControl_OnSeeking(System.Object)";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);
                // Seeking does not clear mdicCurrentCues. The cues shown before the seek stay
                // stored until a time update finds a different set.
                OnSeekingInvoke();
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);

        }

        /// <summary>
        /// The position is forwarded, but the visible subtitle set is recomputed only on the next
        /// time update, not here.
        /// </summary>
        private void mclsPlayerControl_OnSeeked(object iSender, TimeSpan iPosition)
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = new Object[,] { { "iSender", iSender }, { "iPosition", iPosition } };
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "mclsPlayerControl_OnSeeked(System.Object, System.TimeSpan)";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);
                // iPosition goes to subscribers unchanged, with no Timeshift applied.
                OnSeekedInvoke(iPosition);
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// Rate changes do not affect subtitle matching, which works from the reported position
        /// alone, so no cue state changes here.
        /// </summary>
        private void mclsPlayerControl_OnRateChanged(object iSender, double iPlaybackRate)
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = new Object[,] { { "iSender", iSender }, { "iPlaybackRate", iPlaybackRate } };
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "mclsPlayerControl_OnRateChanged(System.Object, System.Double)";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                // The rate is passed on exactly as the wrapper reported it.
                OnRateChangedInvoke(iPlaybackRate);
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// Progress carries no figures, only the sender, so subscribers learn only that loading
        /// moved on.
        /// </summary>
        private void mclsPlayerControl_OnProgress(object iSender)
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = new Object[,] { { "iSender", iSender } };
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "mclsPlayerControl_OnProgress(System.Object)";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                // No download state is kept in this class for media data, so nothing else happens
                // on progress.
                OnProgressInvoke();

            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// Playing is forwarded as is. It does not set mblnPlayerReady, which only the canplay
        /// report sets.
        /// </summary>
        private void mclsPlayerControl_OnPlaying(object iSender)
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = new Object[,] { { "iSender", iSender } };
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "mclsPlayerControl_OnPlaying(System.Object)";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);
                // This handler is the only caller of OnPlayingInvoke.
                OnPlayingInvoke();
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);

        }

        /// <summary>
        /// This handler is the only caller of OnPlayInvoke, so the public OnPlay always comes from
        /// the wrapper's report.
        /// </summary>
        private void mclsPlayerControl_OnPlay(object iSender)
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = new Object[,] { { "iSender", iSender } };
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "mclsPlayerControl_OnPlay(System.Object)";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                // Playback starting does not change the subtitle state. Cues follow from the time
                // updates that come next.
                OnPlayInvoke();
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// This handler is the only caller of OnPauseInvoke. The Pause command itself raises
        /// nothing.
        /// </summary>
        private void mclsPlayerControl_OnPause(object iSender)
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = new Object[,] { { "iSender", iSender } };
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "mclsPlayerControl_OnPause(System.Object)";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                // Pausing leaves mdicCurrentCues in place, so the cues visible at the pause point
                // are not sent again after resuming unless the set changes.
                OnPauseInvoke();
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// A new load does not reset mintTracksLoaded or mblnPlayerReady. Only SettingsApply resets
        /// them.
        /// </summary>
        private void mclsPlayerControl_OnLoadStarted(object iSender)
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = new Object[,] { { "iSender", iSender } };
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "mclsPlayerControl_OnLoadStarted(System.Object)";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                // Subscribers get only the sender. The source being loaded is not passed on.
                OnLoadStartedInvoke();
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);

        }

        /// <summary>
        /// Loaded data is forwarded unchanged and does not count toward the OnCanPlay gate, which
        /// depends on canplay alone.
        /// </summary>
        private void mclsPlayerControl_OnLoadedData(object iSender)
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = new Object[,] { { "iSender", iSender } };
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "mclsPlayerControl_OnLoadedData(System.Object)";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                // This handler is the only caller of OnLoadedDataInvoke.
                OnLoadedDataInvoke();
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// Media errors carry no details here. They are not turned into exceptions, so they reach
        /// OnError subscribers but not the OnErrorOccurred chain handled by
        /// Handler_OnErrorOccurred.
        /// </summary>
        private void mclsPlayerControl_OnError(object iSender)
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = new Object[,] { { "iSender", iSender } };
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "mclsPlayerControl_OnError(System.Object)";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                // The error does not reset the readiness flag or the count, so the gate state
                // remains whatever it was before the error.
                OnErrorInvoke();
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// Reaching the end does not clear mdicCurrentCues. The last shown set stays stored until a
        /// time update brings a different one or SettingsApply clears it.
        /// </summary>
        private void mclsPlayerControl_OnEnded(object iSender)
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = new Object[,] { { "iSender", iSender } };
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "mclsPlayerControl_OnEnded(System.Object)";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                // This handler is the only caller of OnEndedInvoke.
                OnEndedInvoke();
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// Emptied leaves all subtitle state in place. A new source only gets fresh counting
        /// through SettingsApply.
        /// </summary>
        private void mclsPlayerControl_OnEmptied(object iSender)
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = new Object[,] { { "iSender", iSender } };
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "mclsPlayerControl_OnEmptied(System.Object)";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                // Only the sender is passed on to subscribers.
                OnEmptiedInvoke();
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// The duration arrives as a nullable TimeSpan and is forwarded without a null check, so
        /// subscribers receive null when the wrapper reports no duration.
        /// </summary>
        private void mclsPlayerControl_OnDurationChanged(object iSender, TimeSpan? iDuration)
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = new Object[,] { { "iSender", iSender }, { "iDuration", iDuration } };
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "mclsPlayerControl_OnDurationChanged(System.Object, System.Nullable<System.TimeSpan>)";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                // The duration is not used for subtitle timing. Cue matching relies only on the
                // positions from time updates.
                OnDurationChangedInvoke(iDuration);
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// Unlike canplay, this is not gated on subtitle loading. It can therefore reach
        /// subscribers before the public OnCanPlay does.
        /// </summary>
        private void mclsPlayerControl_OnCanPlayThrough(object iSender)
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = new Object[,] { { "iSender", iSender } };
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "mclsPlayerControl_OnCanPlayThrough(System.Object)";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                // This handler is the only caller of OnCanPlayThroughInvoke.
                OnCanPlayThroughInvoke();
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);

        }

        /// <summary>
        /// Each canplay report from the wrapper sets the flag again and reruns the gate test, so
        /// the outcome depends on how many languages are counted at that moment.
        /// </summary>
        private void mclsPlayerControl_OnCanPlay(object iSender)
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = new Object[,] { { "iSender", iSender } };
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "mclsPlayerControl_OnCanPlay(System.Object)";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                // Set the flag before the count test, so a track that finishes later sees the
                // player as ready.
                this.mblnPlayerReady = true;

                // This is the mirror of the check in mclsPlayerControl_OnTextTrackLoaded. If
                // tracks are still loading, the public OnCanPlay is held back here and raised by
                // the last track instead. With no subtitles at all, Count is 0 and the counter is
                // 0, so the public event is raised at once.
                if (this.mintTracksLoaded == this.mclsSettings.Subtitles.Count)
                {
                    OnCanPlayInvoke();
                }
            }
            catch (Exception lObject)
            {
                // A failure here, for example with no settings object, is stored. The readiness
                // flag keeps whatever value it reached before the failure.
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);

        }

        /// <summary>
        /// An abort does not reset the track count or the readiness flag. It is only forwarded.
        /// </summary>
        private void mclsPlayerControl_OnAborted(object iSender)
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = new Object[,] { { "iSender", iSender } };
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "mclsPlayerControl_OnAborted(System.Object)";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                // This handler is the only caller of OnAbortedInvoke.
                OnAbortedInvoke();
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// This is async void: the caller gets control back at the first await. Exceptions are
        /// caught by the try block here and never reach the wrapper.
        /// </summary>
        private async void mclsPlayerControl_OnMetadataLoaded(object iSender)
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = new Object[,] { { "iSender", iSender } };
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "mclsPlayerControl_OnMetadataLoaded(System.Object)";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                // The metadata event is passed on before any subtitle work, so subscribers hear of
                // it even if a download below throws.
                this.OnMetadataLoadedInvoke();

                // Languages are handled one after another. In the download branch each await
                // finishes before the next language starts, so mintTracksLoaded grows in
                // dictionary order.
                foreach (SSubtitlesInfo lclsSubtitleInfo in this.mclsSettings.Subtitles.Values)
                {
                    // This branch reads the last value reported through OnTextTrackSupported, and
                    // the field is false until that event arrives. With native support each track
                    // is only added here, and it is counted later in
                    // mclsPlayerControl_OnTextTrackLoaded. Without native support the file is
                    // fetched and parsed here and counted at once.
                    if (this.mblnSubtitlesSupported)
                    {
                        // The second argument marks the language that equals SelectedSubtitles,
                        // the same test used in the fallback path of
                        // mclsPlayerControl_OnTextTrackLoaded.
                        this.mclsPlayerControl.TrackAdd(lclsSubtitleInfo, lclsSubtitleInfo == this.mclsSettings.SelectedSubtitles);
                    }
                    else
                    {
                        // While this await is pending, other events such as time updates can run.
                        // They may see some languages already parsed and others still without
                        // cues.
                        string lstrSubtitles = await this.SubtitlesLoad(lclsSubtitleInfo.URL);

                        // Unlike the fallback in mclsPlayerControl_OnTextTrackLoaded, this path
                        // does not test Cues first, so each metadata event downloads and parses
                        // every language again.
                        CSubtitleParser.ParseString(lstrSubtitles, lclsSubtitleInfo);
                        // This counts a language handled without the native player, so the
                        // OnCanPlay gate in mclsPlayerControl_OnCanPlay can be met.
                        this.mintTracksLoaded++;
                        // The ready check is needed here because canplay may not have arrived yet.
                        // In that case the last count waits, and mclsPlayerControl_OnCanPlay opens
                        // the gate later.
                        if (this.mblnPlayerReady == true && this.mintTracksLoaded == this.mclsSettings.Subtitles.Count)
                        {
                            this.OnCanPlayInvoke();
                        }
                    }
                }
            }
            catch (Exception lObject)
            {
                // A failed download or parse ends the loop, so languages after the failing one are
                // neither added nor counted. The OnCanPlay gate then stays closed for these
                // settings.
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);

        }

        /// <summary>
        /// This overrides the CContainer sizing method. The base implementation is not called, so
        /// the size reaches the wrapper only through the call below.
        /// </summary>
        public override void Resize(double iWidth, double iHeight)
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = new Object[,] { { "iWidth", iWidth }, { "iHeight", iHeight } };
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "Resize(System.Double, System.Double)";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPublicFunction_AddName_Functionality, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);
                   
                // The wrapper always fills the whole control from its top-left corner. Calling
                // this before SettingsApply hits a null wrapper, and that exception goes to
                // AfterBodyProcess.
                this.mclsPlayerControl.SizeAndPositionSet(0, 0, iWidth, iHeight);
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPublicFunction_AddName_Functionality, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// Starts playback through the wrapper. The public OnPlay is raised later, when the wrapper
        /// reports play, not by this call.
        /// </summary>
        public void Play()
        {
            IExceptionHandle lclsProcessInfo = this;
            // There are no arguments to record, so null takes the place of the parameter array.
            Object[,] larrInputParameters = null;
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "Play()";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPublicFunction_AddName_Functionality, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                // Like the other commands, this needs SettingsApply to have created the wrapper
                // first.
                this.mclsPlayerControl.Play();
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPublicFunction_AddName_Functionality, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// No pause state is kept here. OnPause reaches subscribers only when the wrapper reports
        /// it.
        /// </summary>
        public void Pause()
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = null;
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "Pause()";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPublicFunction_AddName_Functionality, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                this.mclsPlayerControl.Pause();
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPublicFunction_AddName_Functionality, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// The value goes to the wrapper unchanged. OnVolumeChanged follows only if the wrapper
        /// reports the change.
        /// </summary>
        public void VolumeSet(double iVolume)
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = new Object[,] { { "iVolume", iVolume } };
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "VolumeSet(System.Double)";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPublicFunction_AddName_Functionality, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                // The value goes to the wrapper unchanged. Any range check is left to the wrapper.
                this.mclsPlayerControl.VolumeSet(iVolume);
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPublicFunction_AddName_Functionality, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// OnSeeking and OnSeeked are raised only when the wrapper reports them, not by this call.
        /// </summary>
        public void PositionSet(TimeSpan iPosition)
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = new Object[,] { { "iPosition", iPosition } };
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "PositionSet(System.TimeSpan)";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPublicFunction_AddName_Functionality, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                // The position goes to the wrapper unchanged. Subtitles follow on the next time
                // update.
                this.mclsPlayerControl.PositionSet(iPosition);
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPublicFunction_AddName_Functionality, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// Muting is passed straight to the wrapper. No handler in this class reports a mute change
        /// back to subscribers.
        /// </summary>
        public void MutedSet(Boolean iIsMuted)
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = new Object[,] { { "iIsMuted", iIsMuted } };
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "MutedSet(System.Boolean)";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPublicFunction_AddName_Functionality, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                this.mclsPlayerControl.MutedSet(iIsMuted);
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPublicFunction_AddName_Functionality, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// Downloads a subtitle file as text. On any failure lstrResult stays null, and the
        /// exception is turned into an algorithm exception for AfterFinalizerProcess. Callers pass
        /// the result straight to CSubtitleParser.ParseString.
        /// </summary>
        private async Task<string> SubtitlesLoad(String iUrl)
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = new Object[,] { { "iUrl", iUrl } };
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "SubtitlesLoad(System.String)";

            // Stays null unless ReadToEnd completes, and that null is returned to the caller.
            string lstrResult = null;
            // Declared outside the try, so the finally block can dispose whatever was created
            // before a failure and skip what was not.
            WebResponse lclsResponse = null;
            Stream lclsResponseStream = null;
            StreamReader lclsStreamReader = null;

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                // new Uri throws for a null or relative address, and the catch below handles that
                // like any other failure. Only absolute URLs can be loaded.
                HttpWebRequest lclsRequest = (HttpWebRequest)WebRequest.Create(new Uri(iUrl));

                // Добавляем свойства запроса.
                lclsRequest.Accept = "text/vtt";
                // A plain GET with no body. No timeout is set here, so the request's default
                // applies.
                lclsRequest.Method = "GET";

                // Запрашиваем ответ (web).
                lclsResponse = await lclsRequest.GetResponseAsync();

                // Запрашиваем поток данных.
                lclsResponseStream = lclsResponse.GetResponseStream();
                // StreamReader reads UTF-8 by default and switches when it finds a byte order
                // mark.
                lclsStreamReader = new StreamReader(lclsResponseStream);

                // Читаем поток.
                lstrResult = lclsStreamReader.ReadToEnd();

            }
            catch (Exception lObject)
            {
                // Exceptions here are stored as the algorithm exception, not as the execution
                // exception. That lets the finally block still dispose the objects and report both
                // kinds.
                lclsAlgorithmException = CExceptionService.MethodExceptionCreate(lclsProcessInfo, lObject);
            }
            finally
            {
                try
                {
                    // The composite exception is opened before disposal, so failures while
                    // disposing are gathered together instead of hiding the original one.
                    lclsCompositeException = CExceptionService.CompositeExceptionOpen();
                    // Objects are disposed in reverse order of creation: reader, then stream, then
                    // response. Objects left null because of an early failure are passed in as
                    // null.
                    CExceptionService.ObjectDispose(lclsStreamReader, true);
                    CExceptionService.ObjectDispose(lclsResponseStream, true);
                    CExceptionService.ObjectDispose(lclsResponse, true);
                }
                catch (Exception lObject)
                {
                    // A disposal failure goes into the execution slot, the reverse of the body,
                    // where failures go into the algorithm slot. Both are then reported together.
                    lclsExecutionException = lObject;
                }

                // Here AfterFinalizerProcess takes the place of the AfterBodyProcess used
                // elsewhere. It receives the download failure, the composite gathered during
                // disposal and any disposal exception in one call.
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo,
                    lclsAlgorithmException, lclsCompositeException, lclsExecutionException, larrInputParameters);
            }

            // The text is returned only after the finally block has run. A caller that awaits it
            // never sees an undisposed response.
            string lstrReturn = lstrResult;

            return lstrReturn;

        }

        
        #region - AIPortableService2.CContainer Members -
        
        /// <summary>Удаление внутренних объектов</summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            // Reached only through the IChildObjectsDisposeMethod interface, because it is
            // implemented explicitly. mclsSettings, the counter and the cue state are left as they
            // are.
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = null;
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                // The interface implementation uses ExceptionInterfaceFunction as its handle type,
                // unlike the public and private methods of this class.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionInterfaceFunction, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                // The field is cleared after disposal, so a later SettingsApply builds and wires
                // up a new wrapper. Commands called in between meet a null wrapper, and that is
                // reported through AfterBodyProcess.
                CExceptionService.ObjectDispose(this.mclsPlayerControl, true);
                this.mclsPlayerControl = null; 

            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionInterfaceFunction, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        #endregion

        #region - Закрытые события -

        /// <summary>
        /// Each Invoke helper below follows the same pattern. It tests the event for null inside a
        /// composite error block and calls it with this control as sender, so subscribers never see
        /// the wrapper.
        /// </summary>
        private void OnMetadataLoadedInvoke()
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = null;
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "OnMetadataLoadedInvoke()";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                // Called first in mclsPlayerControl_OnMetadataLoaded, before any track is added or
                // any file is downloaded.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                // The subscriber runs inside a composite error block, so an exception from a
                // handler is collected by the exception service instead of breaking the event
                // chain.
                CExceptionService.CodeInCompositeErrorExecute(
                    delegate
                    {
                        // Testing for null skips the call when nobody has subscribed.
                        if (OnMetadataLoaded != null)
                        {
                            OnMetadataLoaded(this);
					    }
                    });
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// Called only from mclsPlayerControl_OnAborted. Subscribers receive just the sender.
        /// </summary>
        private void OnAbortedInvoke()
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = null;
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "OnAbortedInvoke()";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                CExceptionService.CodeInCompositeErrorExecute(
                    delegate
                    {
                        if (OnAborted != null)
                        {
                            OnAborted(this);
					    }
                    });
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// Used both for the wrapper's native cues and for the sets built from time updates. The
        /// arguments look the same, so subscribers cannot tell the two sources apart.
        /// </summary>
        private void OnSubtitleShowInvoke(Dictionary<LanguageTypesEnum, List<SCue>> iCues)
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = new Object[,] { { "iCues", iCues } };
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "OnSubtitleShowInvoke(System.Collections.Generic.Dictionary<AIPortableTextToSpeech1.LanguageTypesEnum, System.Collections.Generic.List<XAPlayer1.SCue>>)";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                CExceptionService.CodeInCompositeErrorExecute(
                    delegate
                    {
                        if (OnSubtitleShow != null)
                        {
                            // Only subtitle subscribers are called on the main thread, because
                            // they usually update the UI. All other events are raised on whatever
                            // thread the wrapper used.
                            CThreadingManager.SyncMainThreadCodeExecute(
                                () =>
                                    {
                                        // The lambda captures iCues, so subscribers get the same
                                        // dictionary instance that the caller keeps.
                                        OnSubtitleShow(this, iCues);
                                    }
                                );
                        }
                    });
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// Called only from mclsPlayerControl_OnWaiting.
        /// </summary>
        private void OnWaitingInvoke()
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = null;
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "OnWaitingInvoke()";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                CExceptionService.CodeInCompositeErrorExecute(
                    delegate
                    {
                        if (OnWaiting != null)
                        {
                            OnWaiting(this);
					    }
                    });
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// The anonymous method captures iVolume and runs within this call, so subscribers see
        /// exactly the value passed in.
        /// </summary>
        private void OnVolumeChangedInvoke(double iVolume)
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = new Object[,] { { "iVolume", iVolume } };
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "OnVolumeChangedInvoke(System.Double)";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                CExceptionService.CodeInCompositeErrorExecute(
                    delegate
                    {
                        if (OnVolumeChanged != null)
                        {
                            OnVolumeChanged(this, iVolume);
					    }
                    });
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// Raised on every tick, before subtitle matching, with the raw position and no Timeshift.
        /// </summary>
        private void OnTimeUpdatedInvoke(TimeSpan iPosition)
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = new Object[,] { { "iPosition", iPosition } };
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "OnTimeUpdatedInvoke(System.TimeSpan)";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                CExceptionService.CodeInCompositeErrorExecute(
                    delegate
                    {
                        if (OnTimeUpdated != null)
                        {
                            OnTimeUpdated(this, iPosition);
					    }
                    });
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// Called only from mclsPlayerControl_OnSuspended. No arguments beyond the sender.
        /// </summary>
        private void OnSuspendedInvoke()
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = null;
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "OnSuspendedInvoke()";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                CExceptionService.CodeInCompositeErrorExecute(
                    delegate
                    {
                        if (OnSuspended != null)
                        {
                            OnSuspended(this);
					    }
                    });
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// Called only from mclsPlayerControl_OnStalled.
        /// </summary>
        private void OnStalledInvoke()
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = null;
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "OnStalledInvoke()";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                CExceptionService.CodeInCompositeErrorExecute(
                    delegate
                    {
                        if (OnStalled != null)
                        {
                            OnStalled(this);
					    }
                    });
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// Called only from mclsPlayerControl_OnSeeking. Unlike the seeked event, no position is
        /// passed.
        /// </summary>
        private void OnSeekingInvoke()
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = null;
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "OnSeekingInvoke()";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                CExceptionService.CodeInCompositeErrorExecute(
                    delegate
                    {
                        if (OnSeeking != null)
                        {
                            OnSeeking(this);
					    }
                    });
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// Passes on the position reported after the seek. Subtitle matching does not use it and
        /// waits for the next time update.
        /// </summary>
        private void OnSeekedInvoke(TimeSpan iPosition)
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = new Object[,] { { "iPosition", iPosition } };
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "OnSeekedInvoke(System.TimeSpan)";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                CExceptionService.CodeInCompositeErrorExecute(
                    delegate
                    {
                        if (OnSeeked != null)
                        {
                            OnSeeked(this, iPosition);
					    }
                    });
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// The playback rate is captured by the anonymous method and passed on unchanged.
        /// </summary>
        private void OnRateChangedInvoke(double iPlaybackRate)
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = new Object[,] { { "iPlaybackRate", iPlaybackRate } };
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "OnRateChangedInvoke(System.Double)";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                CExceptionService.CodeInCompositeErrorExecute(
                    delegate
                    {
                        if (OnRateChanged != null)
                        {
                            OnRateChanged(this, iPlaybackRate);
					    }
                    });
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// Called only from mclsPlayerControl_OnProgress.
        /// </summary>
        private void OnProgressInvoke()
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = null; 
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "OnProgressInvoke()";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                CExceptionService.CodeInCompositeErrorExecute(
                    delegate
                    {
                        if (OnProgress != null)
                        {
                            OnProgress(this);
					    }
                    });
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// Called only from mclsPlayerControl_OnPlaying.
        /// </summary>
        private void OnPlayingInvoke()
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = null;
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "OnPlayingInvoke()";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                CExceptionService.CodeInCompositeErrorExecute(
                    delegate
                    {
                        if (OnPlaying != null)
                        {
                            OnPlaying(this);
					    }
                    });
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// Called only from mclsPlayerControl_OnPlay.
        /// </summary>
        private void OnPlayInvoke()
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = null; 
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "OnPlayInvoke()";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                CExceptionService.CodeInCompositeErrorExecute(
                    delegate
                    {
                        if (OnPlay != null)
                        {
                            OnPlay(this);
					    }
                    });
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// Called only from mclsPlayerControl_OnPause.
        /// </summary>
        private void OnPauseInvoke()
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = null; 
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "OnPauseInvoke()";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                CExceptionService.CodeInCompositeErrorExecute(
                    delegate
                    {
                        if (OnPause != null)
                        {
                            OnPause(this);
					    }
                    });
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// Called only from mclsPlayerControl_OnLoadStarted.
        /// </summary>
        private void OnLoadStartedInvoke()
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = null; 
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "OnLoadStartedInvoke()";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                CExceptionService.CodeInCompositeErrorExecute(
                    delegate
                    {
                        if (OnLoadStarted != null)
                        {
                            OnLoadStarted(this);
					    }
                    });
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// Called only from mclsPlayerControl_OnLoadedData.
        /// </summary>
        private void OnLoadedDataInvoke()
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = null;
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "OnLoadedDataInvoke()";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                CExceptionService.CodeInCompositeErrorExecute(
                    delegate
                    {
                        if (OnLoadedData != null)
                        {
                            OnLoadedData(this);
					    }
                    });
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// Raises the media error event, which has no exception argument. Exceptions of this class
        /// travel through the exception service instead.
        /// </summary>
        private void OnErrorInvoke()
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = null; 
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "OnErrorInvoke()";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                CExceptionService.CodeInCompositeErrorExecute(
                    delegate
                    {
                        if (OnError != null)
                        {
                            OnError(this);
					    }
                    });
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// Called only from mclsPlayerControl_OnEnded.
        /// </summary>
        private void OnEndedInvoke()
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = null; 
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "OnEndedInvoke()";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                CExceptionService.CodeInCompositeErrorExecute(
                    delegate
                    {
                        if (OnEnded != null)
                        {
                            OnEnded(this);
					    }
                    });
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// Called only from mclsPlayerControl_OnEmptied.
        /// </summary>
        private void OnEmptiedInvoke()
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = null; 
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "OnEmptiedInvoke()";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                CExceptionService.CodeInCompositeErrorExecute(
                    delegate
                    {
                        if (OnEmptied != null)
                        {
                            OnEmptied(this);
					    }
                    });
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// The nullable duration is passed through as is, so subscribers must handle a null
        /// duration themselves.
        /// </summary>
        private void OnDurationChangedInvoke(TimeSpan? iDuration)
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = new Object[,] { { "iDuration", iDuration } };
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "OnDurationChangedInvoke(System.Nullable<System.TimeSpan>)";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                CExceptionService.CodeInCompositeErrorExecute(
                    delegate
                    {
                        if (OnDurationChanged != null)
                        {
                            OnDurationChanged(this, iDuration);
					    }
                    });
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// Called only from mclsPlayerControl_OnCanPlayThrough, with no gate in front of it.
        /// </summary>
        private void OnCanPlayThroughInvoke()
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = null;
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "OnCanPlayThroughInvoke()";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                CExceptionService.CodeInCompositeErrorExecute(
                    delegate
                    {
                        if (OnCanPlayThrough != null)
                        {
                            OnCanPlayThrough(this);
					    }
                    });
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }

        /// <summary>
        /// Raised only from the gated places, once the player is ready and all subtitle
        /// languages are counted.
        /// </summary>
        private void OnCanPlayInvoke()
        {
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = null;
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "OnCanPlayInvoke()";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                // Callers test the gate before calling. This helper itself checks nothing beyond
                // whether anyone has subscribed.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                CExceptionService.CodeInCompositeErrorExecute(
                    delegate
                    {
                        if (OnCanPlay != null)
                        {
                            OnCanPlay(this);
					    }
                    });
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_UseLast_ExecutionCommon, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }
        #endregion

        #region - Обработчики событий -

        /// <summary>
        /// This forwards exceptions raised inside the wrapper, so they appear in this control's
        /// error chain.
        /// </summary>
        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            // The handler takes an exception object rather than a sender-only signature, because
            // it receives errors from the wrapper's OnErrorOccurred and not a media event.
            IExceptionHandle lclsProcessInfo = this;
            Object[,] larrInputParameters = new Object[,] { { "iSender", iSender }, { "iException", iException } };
            Type lclsMethodBaseType = typeof(UCPlayer);
            string lstrMethodName = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";

            Exception lclsExecutionException = null;
            CException lclsAlgorithmException = null;
            CException lclsCompositeException = null;

            try
            {
                // Forwarding runs inside the usual frame, so a failure while passing the error on
                // is itself stored and reported through AfterBodyProcess.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo, lclsMethodBaseType, lstrMethodName, ref lclsCompositeException);

                // Наращиваем смещение глубин во вложенном исключении
                CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
            }
            catch (Exception lObject)
            {
                lclsExecutionException = lObject;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionPrivateFunction_AddName_Functionality, lclsProcessInfo,
                lclsExecutionException, lclsCompositeException, larrInputParameters, lclsAlgorithmException);
        }
        #endregion
    }

}
