// Stand-in for Mono.Android's Android.Speech.Tts and Android.Media as far as this app calls them.
// The engine reports OnInit(Success) asynchronously on the main thread; every language is
// available. Speak records the text (HeadlessAndroid.Speech.Spoken) and reports the utterance's
// OnStart / OnDone to the progress listener from the engine's thread; silence lasts as long as asked.
// No sound is made; audio focus is always granted.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Java.Util;

namespace Android.Speech.Tts
{
    public enum OperationResult
    {
        Success = 0,
        Error = -1,
    }

    public enum QueueMode
    {
        Flush = 0,
        Add = 1,
    }

    public enum LanguageAvailableResult
    {
        NotSupported = -2,
        Available = 0,
        CountryAvailable = 1,
        CountryVarAvailable = 2,
    }

    public abstract class UtteranceProgressListener : Java.Lang.Object
    {
        protected UtteranceProgressListener()
        {
        }

        protected UtteranceProgressListener(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public abstract void OnStart(string utteranceId);

        public abstract void OnDone(string utteranceId);

        [Obsolete]
        public abstract void OnError(string utteranceId);
    }

    public class TextToSpeech : Java.Lang.Object
    {
        const string EnginePackage = "com.headless.tts";

        readonly object mobjLock = new object();
        readonly Queue<(string Text, long SilenceMs, string Id, int Generation)> mclsQueue = new Queue<(string, long, string, int)>();
        UtteranceProgressListener mclsListener;
        int mintGeneration;
        bool mblnRunning, mblnShutdown;

        public TextToSpeech(Context context, IOnInitListener listener)
        {
            Language = Locale.Default;
            HeadlessAndroid.Host.Loop.Post(() => listener?.OnInit(OperationResult.Success));
        }

        public Locale Language { get; private set; }

        public IList<EngineInfo> Engines => new List<EngineInfo> { new EngineInfo(EnginePackage, "Headless speech") };

        public string DefaultEngine => EnginePackage;

        public OperationResult SetEngineByPackageName(string enginePackageName) =>
            enginePackageName == EnginePackage ? OperationResult.Success : OperationResult.Error;

        public LanguageAvailableResult IsLanguageAvailable(Locale loc)
        {
            if (loc == null || string.IsNullOrEmpty(loc.Language)) return LanguageAvailableResult.NotSupported;
            if (loc.Country.Length == 0) return LanguageAvailableResult.Available;
            return loc.Variant.Length == 0 ? LanguageAvailableResult.CountryAvailable : LanguageAvailableResult.CountryVarAvailable;
        }

        public LanguageAvailableResult SetLanguage(Locale loc)
        {
            var r = IsLanguageAvailable(loc);
            if (r >= LanguageAvailableResult.Available) Language = loc;
            return r;
        }

        public OperationResult SetSpeechRate(float speechRate)
        {
            // The rate is only checked, not stored, so it never changes timing here; Android keeps
            // a positive rate for later utterances.
            return speechRate > 0 ? OperationResult.Success : OperationResult.Error;
        }

        public OperationResult SetOnUtteranceProgressListener(UtteranceProgressListener listener)
        {
            mclsListener = listener;
            return OperationResult.Success;
        }

        [Obsolete]
        public OperationResult Speak(string text, QueueMode queueMode, IDictionary<string, string> @params)
        {
            HeadlessAndroid.Speech.Record(text, Language);
            // Text takes no time here: with a silence of 0, OnStart and OnDone for its id follow
            // each other at once on the engine thread, while Android reports OnDone after the
            // audio has played.
            return Enqueue(text, 0, queueMode, @params);
        }

        [Obsolete]
        public OperationResult PlaySilence(long durationInMs, QueueMode queueMode, IDictionary<string, string> @params) =>
            Enqueue(null, durationInMs, queueMode, @params);

        OperationResult Enqueue(string text, long silence, QueueMode mode, IDictionary<string, string> parameters)
        {
            string id = null;
            parameters?.TryGetValue(Engine.KeyParamUtteranceId, out id);
            lock (mobjLock)
            {
                if (mblnShutdown) return OperationResult.Error;
                if (mode == QueueMode.Flush)
                {
                    mclsQueue.Clear();
                    mintGeneration++;
                }
                mclsQueue.Enqueue((text, silence, id, mintGeneration));
                if (mblnRunning) return OperationResult.Success;
                mblnRunning = true;
            }
            Task.Run(Synthesize);
            return OperationResult.Success;
        }

        void Synthesize()
        {
            while (true)
            {
                (string Text, long SilenceMs, string Id, int Generation) item;
                lock (mobjLock)
                {
                    if (mclsQueue.Count == 0)
                    {
                        mblnRunning = false;
                        return;
                    }
                    item = mclsQueue.Dequeue();
                }
                var listener = mclsListener;
                if (item.Id != null) listener?.OnStart(item.Id);
                if (item.SilenceMs > 0) Thread.Sleep(TimeSpan.FromMilliseconds(item.SilenceMs));
                bool stopped;
                lock (mobjLock) stopped = item.Generation != mintGeneration;
                if (item.Id != null && !stopped) listener?.OnDone(item.Id);
            }
        }

        /// <summary>Drops what is queued; the utterance being spoken gets no OnDone.</summary>
        public OperationResult Stop()
        {
            lock (mobjLock)
            {
                mclsQueue.Clear();
                mintGeneration++;
            }
            return OperationResult.Success;
        }

        public void Shutdown()
        {
            lock (mobjLock)
            {
                mblnShutdown = true;
                mclsQueue.Clear();
                mintGeneration++;
            }
        }

        public interface IOnInitListener : Android.Runtime.IJavaObject
        {
            void OnInit(OperationResult status);
        }

        public static class Engine
        {
            public const string KeyParamUtteranceId = "utteranceId";
        }

        public class EngineInfo : Java.Lang.Object
        {
            internal EngineInfo(string name, string label)
            {
                Name = name;
                Label = label;
            }

            public string Name { get; }

            public string Label { get; }
        }
    }
}

namespace Android.Media
{
    public enum Stream
    {
        NotificationDefault = int.MinValue,
        Music = 3,
    }

    public enum AudioFocus
    {
        GainTransientMayDuck = 3,
    }

    public enum AudioFocusRequest
    {
        Failed = 0,
        Granted = 1,
    }

    public class AudioManager : Java.Lang.Object
    {
        internal static readonly AudioManager Instance = new AudioManager();

        [Obsolete]
        public AudioFocusRequest RequestAudioFocus(IOnAudioFocusChangeListener l, Stream streamType, AudioFocus durationHint) => AudioFocusRequest.Granted;

        [Obsolete]
        public AudioFocusRequest AbandonAudioFocus(IOnAudioFocusChangeListener l) => AudioFocusRequest.Granted;

        public interface IOnAudioFocusChangeListener : Android.Runtime.IJavaObject
        {
            void OnAudioFocusChange(AudioFocus focusChange);
        }
    }
}

namespace HeadlessAndroid
{
    /// <summary>What the text-to-speech engine was asked to say.</summary>
    public static class Speech
    {
        /// <summary>Every text passed to Speak, in order.</summary>
        public static List<string> Spoken { get; } = new List<string>();

        /// <summary>The language each text was spoken in (same order as Spoken).</summary>
        public static List<Locale> SpokenLanguages { get; } = new List<Locale>();

        internal static void Record(string text, Locale language)
        {
            lock (Spoken)
            {
                Spoken.Add(text);
                SpokenLanguages.Add(language);
            }
        }
    }
}
