/*
 * Exposes text-to-speech as a static facade: Init stores one platform implementation, and every
 * later call is forwarded to it. When no implementation is stored, the call is skipped and getters
 * return false or null. Each member runs its work as a lambda through BodyProcess, which brackets
 * the work with CExceptionService calls and hands on any caught exception together with the
 * member's name, arguments and handling mode. Events travel the other way: the platform object
 * raises one, a private handler receives it, and an Invoke method raises the matching public
 * event. Init must therefore run before the other calls do anything, and all callers share the
 * stored implementation.
 */
using System;
using System.Collections.Generic;
using GalroRio;
using AIPortableService2;

namespace AIPortableTextToSpeech1
{
    public static class CTextToSpeech
    {
        /// <summary>
        /// The platform specific implementation of this class is here
        /// </summary>
        private static IPlatformSpecificTextToSpeech mclsTextToSpeech;
        /// <summary>
        /// OnSpeechEnded
        /// </summary>
        public static event OnSpeechEndedDelegate OnSpeechEnded;
        /// <summary>
        /// OnTimeoutElapsed
        /// </summary>
        public static event OnTimeoutElapsedDelegate OnTimeoutElapsed;
        /// <summary>
        /// OnSpeechFailed
        /// </summary>
        public static event OnSpeechFailedDelegate OnSpeechFailed;

        /// <summary>
        /// Runs the body of a method inside the exception service
        /// </summary>
        private static void BodyProcess(MethodErrorHandleTypesEnum iHandleType, string iMethodName, object[,] iParams, Action iBody)
        {
            // LHandle and LResultException stay null here and are passed to the exception service
            // in that state on both sides of the body.
            IExceptionHandle LHandle = null;
            Exception LException = null;
            CException LResultException = null;
            CException LBeforeException = null;
            try
            {
                // BeforeBodyProcess is called inside the try, so an exception it throws is caught
                // and recorded like one from the body, and the body is then skipped.
                CExceptionService.BeforeBodyProcess(iHandleType, LHandle, typeof(CTextToSpeech), iMethodName, ref LBeforeException);
                // The body runs synchronously, so any local that a caller's lambda writes to is
                // already set when BodyProcess returns.
                iBody();
            }
            catch (Exception LError)
            {
                // The exception is only recorded here; nothing is rethrown from this catch block.
                LException = LError;
            }
            // This runs after success and after failure alike; a null LException means the body
            // completed. The handling mode and the argument table reach the service only here, so
            // what happens to a caught error, including whether it reaches the caller, is decided
            // by AfterBodyProcess.
            CExceptionService.AfterBodyProcess(iHandleType, LHandle, LException, LBeforeException, iParams, LResultException);
        }

        /// <summary>
        /// Init the platform specific part of the TTS
        /// It is a bridge between C# and code in Android / iOS (etc..)
        /// </summary>
        /// <param name="iTextToSpeech"></param>
        public static void Init(IPlatformSpecificTextToSpeech iTextToSpeech)
        {
            // Rethrow is used for the public API, while the three event handlers below use
            // NoRethrow and the Invoke methods use CompositeRethrow.
            BodyProcess(MethodErrorHandleTypesEnum.Rethrow, "Init(AIPortableTextToSpeech1.IPlatformSpecificTextToSpeech)", new object[,] { { "iTextToSpeech", iTextToSpeech } }, () =>
            {
                // The new instance replaces any previous one without unsubscribing from it, so an
                // earlier implementation can still raise events into this class. Passing null
                // turns every later call into a no-op.
                mclsTextToSpeech = iTextToSpeech;

                if (mclsTextToSpeech != null)
                {
                    // Subscribing with += on each call means that passing the same instance to
                    // Init twice adds each handler twice, and every platform event is then
                    // forwarded twice.
                    mclsTextToSpeech.OnSpeechEnded += mclsTextToSpeech_OnSpeechEnded;
                    mclsTextToSpeech.OnTimeoutElapsed += mclsTextToSpeech_OnTimeoutElapsed;
                    mclsTextToSpeech.OnSpeechFailed += mclsTextToSpeech_OnSpeechFailed;
                }
            });
        }

        /// <summary>
        /// mclsTextToSpeech_OnSpeechFailed
        /// </summary>
        private static void mclsTextToSpeech_OnSpeechFailed(IPlatformSpecificTextToSpeech iSender, string iText, TimeSpan iTimeSpent, string iMessage)
        {
            // Runs with NoRethrow because the platform implementation's event calls it, not an app
            // caller; the failure text in iMessage is passed on unchanged.
            BodyProcess(MethodErrorHandleTypesEnum.NoRethrow, "mclsTextToSpeech_OnSpeechFailed(AIPortableTextToSpeech1.IPlatformSpecificTextToSpeech, System.String, System.TimeSpan, System.String)", new object[,] { { "iSender", iSender }, { "iText", iText }, { "iTimeSpent", iTimeSpent }, { "iMessage", iMessage } }, () =>
            {
                OnSpeechFailedInvoke(iSender,iText,iTimeSpent,iMessage);
            });
        }

        /// <summary>
        /// mclsTextToSpeech_OnTimeoutElapsed
        /// </summary>
        private static void mclsTextToSpeech_OnTimeoutElapsed(IPlatformSpecificTextToSpeech iSender, string iText, TimeSpan iTimeSpent)
        {
            // Forwards a timeout reported by the platform; iTimeSpent comes from the platform and
            // is not measured here.
            BodyProcess(MethodErrorHandleTypesEnum.NoRethrow, "mclsTextToSpeech_OnTimeoutElapsed(AIPortableTextToSpeech1.IPlatformSpecificTextToSpeech, System.String, System.TimeSpan)", new object[,] { { "iSender", iSender }, { "iText", iText }, { "iTimeSpent", iTimeSpent } }, () =>
            {
                OnTimeoutElapsedInvoke(iSender, iText, iTimeSpent);
            });
        }

        /// <summary>
        /// mclsTextToSpeech_OnSpeechEnded
        /// </summary>
        private static void mclsTextToSpeech_OnSpeechEnded(IPlatformSpecificTextToSpeech iSender, string iText, TimeSpan iTimeSpent)
        {
            // Same chain as the other handlers: platform event, then this NoRethrow wrapper, then
            // OnSpeechEndedInvoke with the same three arguments.
            BodyProcess(MethodErrorHandleTypesEnum.NoRethrow, "mclsTextToSpeech_OnSpeechEnded(AIPortableTextToSpeech1.IPlatformSpecificTextToSpeech, System.String, System.TimeSpan)", new object[,] { { "iSender", iSender }, { "iText", iText }, { "iTimeSpent", iTimeSpent } }, () =>
            {
                OnSpeechEndedInvoke(iSender, iText, iTimeSpent);
            });
        }

        /// <summary>
        /// Settings are now
        /// </summary>
        public static void SettingsApply()
        {
            // Without a stored implementation this does nothing and raises no error.
            BodyProcess(MethodErrorHandleTypesEnum.Rethrow, "SettingsApply()", null, () =>
            {
                if (mclsTextToSpeech != null)
                {
                    mclsTextToSpeech.SettingsApply();
                }
            });
        }

        /// <summary>
        /// Settings are now
        /// </summary>
        public static void SettingsApply(STextToSpeechSettings iSettings)
        {
            // Hands the settings value to the platform object; nothing here validates it or keeps
            // a copy of it.
            BodyProcess(MethodErrorHandleTypesEnum.Rethrow, "SettingsApply(AIPortableTextToSpeech1.STextToSpeechSettings)", new object[,] { { "iSettings", iSettings } }, () =>
            {
                if (mclsTextToSpeech != null)
                {
                    mclsTextToSpeech.SettingsApply(iSettings);
                }
            });
        }

        /// <summary>
        /// Use this in App to store global variables in it. App is the parent.
        /// </summary>
        /// <param name="iContainer"></param>
        public static void ParentContainerSet(CContainer iContainer)
        {
            // The container is only forwarded and this class keeps no reference to it, so an
            // implementation given to a later Init does not receive it from here.
            BodyProcess(MethodErrorHandleTypesEnum.Rethrow, "ParentContainerSet(AIPortableService2.CContainer)", new object[,] { { "iContainer", iContainer } }, () =>
            {
                if (mclsTextToSpeech != null)
                {
                    mclsTextToSpeech.ParentContainerSet(iContainer);
                }
            });
        }

        /// <summary>
        /// All availables voices are in result. Key = Language. Values = List of same Languages but different Gender.
        /// </summary>
        public static Dictionary<LanguageTypesEnum, List<SVoice>> AvailableVoicesGet()
        {
            // Starts as null and stays null when no implementation is set, so callers must handle
            // a null dictionary, not just an empty one.
            Dictionary<LanguageTypesEnum, List<SVoice>> LResult = null;
            BodyProcess(MethodErrorHandleTypesEnum.Rethrow, "AvailableVoicesGet()", null, () =>
            {
                if (mclsTextToSpeech != null)
                {
                    // The lambda writes the captured local, and the value is visible after
                    // BodyProcess because the body runs before that call returns.
                    LResult = mclsTextToSpeech.AvailableVoicesGet();
                }
            });
            // If the body throws before the assignment and the error does not propagate, the
            // caller also gets null.
            return (LResult);
        }

        /// <summary>
        /// Set the current voice, if any voice is here, the settings remains the same.
        /// </summary>
        public static void CurrentVoiceSet(LanguageTypesEnum iLanguage, GenderTypesEnum iGender)
        {
            // When no implementation is set, the call is dropped silently and no voice is changed.
            BodyProcess(MethodErrorHandleTypesEnum.Rethrow, "CurrentVoiceSet(AIPortableTextToSpeech1.LanguageTypesEnum, AIPortableTextToSpeech1.GenderTypesEnum)", new object[,] { { "iLanguage", iLanguage }, { "iGender", iGender } }, () =>
            {
                if (mclsTextToSpeech != null)
                {
                    mclsTextToSpeech.CurrentVoiceSet(iLanguage, iGender);
                }
            });
        }

        /// <summary>
        /// Current Voice is here 
        /// </summary>
        public static SVoice CurrentVoiceGet()
        {
            // Null means either no implementation or a null returned by the implementation; the
            // two cases are not told apart here.
            SVoice LResult = null;
            BodyProcess(MethodErrorHandleTypesEnum.Rethrow, "CurrentVoiceGet()", null, () =>
            {
                if (mclsTextToSpeech != null)
                {
                    LResult = mclsTextToSpeech.CurrentVoiceGet();
                }
            });
            return (LResult);
        }

        /// <summary>
        /// Is TTS Initied ?
        /// </summary>
        public static bool IsReady
        {
            get
            {
                // False is the default both before Init and when the body fails without
                // propagating, so false does not prove that the engine reported itself not ready.
                bool LResult = false;
                BodyProcess(MethodErrorHandleTypesEnum.Rethrow, "get_IsReady()", null, () =>
                {
                    if (mclsTextToSpeech != null)
                    {
                        LResult = mclsTextToSpeech.IsReady;
                    }
                });
                return (LResult);
            }
        }

        /// <summary>
        /// IsSpeaking ?
        /// </summary>
        public static bool IsSpeaking
        {
            // Reads the platform flag on each access with no caching, so two reads can differ
            // while speech plays.
            get
            {
                bool LResult = false;
                BodyProcess(MethodErrorHandleTypesEnum.Rethrow, "get_IsSpeaking()", null, () =>
                {
                    if (mclsTextToSpeech != null)
                    {
                        LResult = mclsTextToSpeech.IsSpeaking;
                    }
                });
                return (LResult);
            }
        }

        /// <summary>
        /// IsVoiceAvailable ?
        /// </summary>
        public static bool IsVoiceAvailable
        {
            // Like IsReady, false also covers the case where no implementation is set.
            get
            {
                bool LResult = false;
                BodyProcess(MethodErrorHandleTypesEnum.Rethrow, "get_IsVoiceAvailable()", null, () =>
                {
                    if (mclsTextToSpeech != null)
                    {
                        LResult = mclsTextToSpeech.IsVoiceAvailable;
                    }
                });
                return (LResult);
            }
        }

        /// <summary>
        /// Say something
        /// </summary>
        public static void Speak(string iText, TimeSpan? iTimeout)
        {
            // A null iTimeout is passed through unchanged, and its meaning is up to the
            // implementation; this wrapper returns as soon as the forwarded call returns.
            BodyProcess(MethodErrorHandleTypesEnum.Rethrow, "Speak(System.String, System.Nullable<System.TimeSpan>)", new object[,] { { "iText", iText }, { "iTimeout", iTimeout } }, () =>
            {
                if (mclsTextToSpeech != null)
                {
                    mclsTextToSpeech.Speak(iText, iTimeout);
                }
            });
        }

        /// <summary>
        /// Say something
        /// </summary>
        public static void Speak(List<SSampleToSay> iSamples, TimeSpan? iTimeout)
        {
            // The list is forwarded as the same reference, not copied, so changing it afterwards
            // may affect what the implementation reads.
            BodyProcess(MethodErrorHandleTypesEnum.Rethrow, "Speak(System.Collections.Generic.List<AIPortableTextToSpeech1.SSampleToSay>, System.Nullable<System.TimeSpan>)", new object[,] { { "iSamples", iSamples }, { "iTimeout", iTimeout } }, () =>
            {
                if (mclsTextToSpeech != null)
                {
                    mclsTextToSpeech.Speak(iSamples, iTimeout);
                }
            });
        }

        /// <summary>
        /// Stop speaking
        /// </summary>
        public static void Stop()
        {
            // Forwards to the implementation; without one, nothing happens.
            BodyProcess(MethodErrorHandleTypesEnum.Rethrow, "Stop()", null, () =>
            {
                if (mclsTextToSpeech != null)
                {
                    mclsTextToSpeech.Stop();
                }
            });
        }

        /// <summary>
        /// Invoke for safety. OnSpeechFailedInvoke(in platform specific code)
        /// </summary>
        static void OnSpeechFailedInvoke(IPlatformSpecificTextToSpeech iSender, string iText, System.TimeSpan iTimeSpent, string iMessage)
        {
            // Subscriber code runs inside CodeInCompositeErrorExecute, nested within this wrapper,
            // so an exception from a handler passes through both layers before reaching the
            // NoRethrow handler that called this method.
            BodyProcess(MethodErrorHandleTypesEnum.CompositeRethrow, "OnSpeechFailedInvoke(AIPortableTextToSpeech1.IPlatformSpecificTextToSpeech, System.String, System.TimeSpan, System.String)", new object[,] { { "iSender", iSender }, { "iText", iText }, { "iTimeSpent", iTimeSpent }, { "iMessage", iMessage } }, () =>
            {
                // With no subscribers the event field is null and the method returns without doing
                // anything.
                if (OnSpeechFailed != null)
                {
                    CExceptionService.CodeInCompositeErrorExecute(() =>
                    {
                        // All subscribers run in one multicast call, so a handler that throws
                        // stops the handlers after it from running.
                        OnSpeechFailed(iSender, iText, iTimeSpent, iMessage);
                    });
                    
                }
            });
        }

        /// <summary>
        /// Invoke for safety. OnSpeechEndedInvoke(in platform specific code)
        /// </summary>
        static void OnSpeechEndedInvoke(IPlatformSpecificTextToSpeech iSender, string iText, System.TimeSpan iTimeSpent)
        {
            // Same pattern as OnSpeechFailedInvoke, without the message argument.
            BodyProcess(MethodErrorHandleTypesEnum.CompositeRethrow, "OnSpeechEndedInvoke(AIPortableTextToSpeech1.IPlatformSpecificTextToSpeech, System.String, System.TimeSpan)", new object[,] { { "iSender", iSender }, { "iText", iText }, { "iTimeSpent", iTimeSpent } }, () =>
            {
                if (OnSpeechEnded != null)
                {
                    CExceptionService.CodeInCompositeErrorExecute(() =>
                    {
                        OnSpeechEnded(iSender, iText, iTimeSpent);
                    });
                }
            });
        }

        /// <summary>
        /// Invoke for safety. OnTimeoutElapsedInvoke(in platform specific code)
        /// </summary>
        static void OnTimeoutElapsedInvoke(IPlatformSpecificTextToSpeech iSender, string iText, System.TimeSpan iTimeSpent)
        {
            // Raises OnTimeoutElapsed with the sender, text and elapsed time that the platform
            // reported, through the same composite error wrapper.
            BodyProcess(MethodErrorHandleTypesEnum.CompositeRethrow, "OnTimeoutElapsedInvoke(AIPortableTextToSpeech1.IPlatformSpecificTextToSpeech, System.String, System.TimeSpan)", new object[,] { { "iSender", iSender }, { "iText", iText }, { "iTimeSpent", iTimeSpent } }, () =>
            {
                if (OnTimeoutElapsed != null)
                {
                    CExceptionService.CodeInCompositeErrorExecute(() =>
                    {
                        OnTimeoutElapsed(iSender, iText, iTimeSpent);
                    });
                }
            });
        }
    }

}
