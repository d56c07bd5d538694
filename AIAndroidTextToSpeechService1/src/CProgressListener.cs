/*
 * Receives Android text-to-speech utterance progress callbacks and turns them into plain .NET
 * events. OnDone raises OnDoneEvent only for utterances tagged with UTTERANCE_ID. OnError raises
 * OnErrorEvent for any utterance id, and OnStart raises nothing. Handlers run through
 * CodeInCompositeErrorExecute, and the IExceptionHandle members give GalroRio helpers access to
 * the OnErrorOccurred event. The base object is released only after IsInitialized has been set to
 * true from outside.
 */
using Android.Runtime;
using Android.Speech.Tts;
using GalroRio;
using System;
namespace AIAndroidTextToSpeechService1
{
    public class CProgressListener : UtteranceProgressListener, IExceptionHandle, IDisposable
    {
        /// <summary>
        /// Changed only through IsInitialized; while it is false, neither Dispose nor the finalizer
        /// releases the base object.
        /// </summary>
        private bool mblnIsInitialized;

        /// <summary>
        /// Text must be spoken with this utterance id for OnDone to report completion; done
        /// callbacks carrying any other id are ignored.
        /// </summary>
        internal const string UTTERANCE_ID = "Polyglot.Utterance";

        internal delegate void OnDoneDelegate();

        internal event OnDoneDelegate OnDoneEvent;

        internal delegate void OnErrorDelegate();

        internal event OnErrorDelegate OnErrorEvent;

        public bool IsInitialized
        {
            get
            {
                return mblnIsInitialized;
            }
            set
            {
                mblnIsInitialized = value;
            }
        }

        #region Error handling implementation

        public event OnErrorOccurredDelegate OnErrorOccurred;

        void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
        {
            OnErrorOccurred(this, iException);
        }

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

        #endregion

        #region Dispose implementation

        /// <summary>
        /// Hides the base Dispose rather than overriding it, so this version runs only when called
        /// through a CProgressListener reference.
        /// </summary>
        public new void Dispose()
        {
            if (mblnIsInitialized == true)
            {
                this.DisposeProcess(this.BaseDispose);
            }
        }

        private void BaseDispose()
        {
            base.Dispose();
        }

        #endregion

        #region Destructor implementation

        ~CProgressListener()
        {
            if (mblnIsInitialized == true)
            {
                // Passes false, the finalizer form of the dispose pattern, since this runs on the
                // finalizer path rather than from an explicit Dispose call.
                this.DisposeProcess(() => { base.Dispose(false); });
            }

            // Runs whether or not the object was initialized.
            this.DestructorProcess();
        }

        #endregion

        #region Constructors

        public CProgressListener() : base()
        {
            this.BeforeBodyProcess();
        }

        /// <summary>
        /// The Xamarin runtime uses this constructor to wrap an existing Java instance, with
        /// transfer stating who owns the handle.
        /// </summary>
        public CProgressListener(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            this.BeforeBodyProcess();
        }

        #endregion

        public override void OnDone(string iUtteranceId)
        {
            this.BeforeBodyProcess();

            if (iUtteranceId == UTTERANCE_ID)
            {
                OnSpeechEndedInvoke();
            }
        }

        public override void OnError(string iUtteranceId)
        {
            this.BeforeBodyProcess();

            OnErrorInvoke();
        }

        public override void OnStart(string iUtteranceId)
        {
            this.BeforeBodyProcess();
        }

        private void OnSpeechEndedInvoke()
        {
            this.BeforeBodyProcess();

            // Checked first because raising an event that has no subscribers would throw.
            if (OnDoneEvent != null)
            {
                this.CodeInCompositeErrorExecute(() => { OnDoneEvent(); });
            }
        }

        private void OnErrorInvoke()
        {
            this.BeforeBodyProcess();

            if (OnErrorEvent != null)
            {
                this.CodeInCompositeErrorExecute(() => { OnErrorEvent(); });
            }
        }
    }
}
