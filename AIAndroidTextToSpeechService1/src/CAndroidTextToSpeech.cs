/*
 * Adapts the Android TextToSpeech engine to the portable IPlatformSpecificTextToSpeech contract:
 * it speaks one text or an ordered list of samples, and it reports end, failure or timeout through
 * three events. The first settings call creates the engine, the progress listener and the timeout
 * timer. The engine later calls OnInit, which builds the voice map, sets rate and language, and
 * marks the object ready. Each Speak passes through SpeakingPrepare, and completion, errors during
 * speech, timeouts and Stop end in SpeechFinished. Members wrap their bodies in CExceptionService
 * BeforeBodyProcess/AfterBodyProcess, passing any caught exception and an argument array to
 * AfterBodyProcess in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Xamarin.Forms;
using GalroRio;
using AIPortableTextToSpeech1;
using AIPortableTimer1;
using AIThreadingManager1;
using Java.Util;
using System.Diagnostics;
using AIPortableService2;

namespace AIAndroidTextToSpeechService1
  {
  /// <summary>
  /// Derives from Java.Lang.Object so that an instance can be passed to the Android TextToSpeech
  /// constructor as its IOnInitListener. The engine reports the end of its asynchronous start-up by
  /// calling OnInit on this object. State is split between the readiness, speaking and
  /// voice-availability flags, the engine reference, and the per-request text and start time that
  /// the events report.
  /// </summary>
  public class CAndroidTextToSpeech : Java.Lang.Object, AIPortableTextToSpeech1.IPlatformSpecificTextToSpeech, Android.Speech.Tts.TextToSpeech.IOnInitListener, Android.Runtime.IJavaObject, IDisposable, IExceptionHandle, IChildObjectsDisposeMethod
    {
    #region Public

    /// <summary>
    /// Dispose checks this flag and does nothing while it is false. Within this class only this
    /// setter changes it, so the owner decides when disposal takes effect.
    /// </summary>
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

    #region IExceptionHandle

    /// <summary>
    /// Error channel required by IExceptionHandle. Failures raised by the progress listener and the
    /// timeout timer arrive here through Handler_OnErrorOccurred.
    /// </summary>
    public event OnErrorOccurredDelegate OnErrorOccurred;

    void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
      {
      OnErrorOccurred(this, iException);
      }

    /// <summary>
    /// Returns the current invocation list, which is null while nobody has subscribed.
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

    #endregion

    #region IDisposable

    /// <summary>
    /// Hands disposal to CExceptionService.DisposeProcess, with BaseDispose as the callback that
    /// releases the Java peer. While IsInitialized is false the call returns without doing
    /// anything.
    /// </summary>
    public void Dispose()
      {
      if (mblnIsInitialized)
        {
        CExceptionService.DisposeProcess(this, BaseDispose);
        }
      }

    /// <summary>
    /// Exposes Java.Lang.Object.Dispose, which this class's public Dispose hides, so that
    /// DisposeProcess can release the underlying Java peer through a callback.
    /// </summary>
    void BaseDispose()
      {
      base.Dispose();
      }

    #endregion

    #endregion Public

    #region DisposeMethods

    /// <summary>
    /// All finalizer work is delegated to CExceptionService.DestructorProcess with this instance.
    /// </summary>
    ~CAndroidTextToSpeech()
      {
      CExceptionService.DestructorProcess(this);
      }

    /// <summary>
    /// Releases the helper objects in order: progress listener, timeout timer, then the engine,
    /// nulling each field after it is handled. Engine shutdown sits in its own try, so a failure
    /// there is added to composeException. AfterBodyProcess then reports it together with any outer
    /// failure.
    /// </summary>
    void IChildObjectsDisposeMethod.ChildObjectsDispose()
      {
      IExceptionHandle owner = this;

      object[,] parameters = null;
      Type ownerType = typeof(CAndroidTextToSpeech);
      string methodName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
      Exception currentException = null;
      CException buildException = null;
      CException composeException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.ChildObjectsDisposeMethod5,
          owner, 
          ownerType, 
          methodName,
          ref composeException);

        //dispose used objects
        CExceptionService.ObjectDispose(mclsProgressListener, true);
        mclsProgressListener = null;
        CExceptionService.ObjectDispose(mclsTimer, true);
        mclsTimer = null;
        try
          {
          // Taken with the same lock as OnInit, so the engine cannot be shut down and nulled while
          // an initialization callback is using it.
          lock (mobjLock)
            {
            if (mclsSpeaker != null)
              {
              // Shutdown releases the engine's resources and leaves the instance unusable, which
              // is why the field is cleared straight afterwards.
              mclsSpeaker.Shutdown();
              }
            mclsSpeaker = null;
            }
          }
        catch (Exception ex)
          {
          CExceptionService.CompositeExceptionElementAdd(composeException, ex);
          }
        }
      catch (Exception ex)
        {
        currentException = ex;
        }
      finally
        {
        CExceptionService.AfterBodyProcess(
          MethodErrorHandleTypesEnum.ChildObjectsDisposeMethod5,
          owner,
          currentException,
          composeException,
          parameters,
          buildException);
        }
      }

    #endregion DisposeMethods

    #region Constructors and destructors

    /// <summary>
    /// Only creates the lock. The engine, listener and timer are not built until the first
    /// SettingsApply call that receives settings.
    /// </summary>
    public CAndroidTextToSpeech() : base()
      {
      IExceptionHandle owner = this;

      object[,] parameters = null;

      Type ownerType = typeof(CAndroidTextToSpeech);
      string methodName = "CAndroidTextToSpeech()";
      Exception currentException = null;
      CException buildException = null;
      CException composeException = null;

      try
        {
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.ConstructorWithoutParams4,
          owner,
          ownerType, 
          methodName,
          ref composeException);

        // This lock is shared by OnInit and ChildObjectsDispose, so it must exist before the
        // engine is ever created.
        mobjLock = new Object();
        }
      catch (Exception ex)
        {
        currentException = ex;
        }
      finally
        {
        CExceptionService.AfterBodyProcess(
          MethodErrorHandleTypesEnum.ConstructorWithoutParams4,
          owner,
          currentException,
          composeException,
          parameters,
          buildException);
        }
      }

    #endregion Constructors and destructors

    #region EventHandlers

    /// <summary>
    /// Handles an error that the progress listener reports for the current request.
    /// </summary>
    void mclsProgressListener_OnErrorEvent()
      {
      IExceptionHandle owner = this;

      object[,] parameters = null;
      Type ownerType = typeof(CAndroidTextToSpeech);
      string methodName = "mclsProgressListener_OnErrorEvent()";
      Exception currentException = null;
      CException buildException = null;
      CException composeException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.EventLikeMethod3,
          owner,
          ownerType,
          methodName,
          ref composeException);

        // Errors that arrive when no speech is in progress are ignored and raise nothing, for
        // example after Stop or a timeout has already cleared the flag.
        if (mblnIsSpeaking)
          {
          // The flag, timer and audio focus are reset first. As a result, IsSpeaking already reads
          // false when OnSpeechFailed subscribers run, and they may start new speech.
          SpeechFinished();

          // The failure notification goes through CThreadingManager.SyncMainThreadCodeExecute
          // instead of being raised directly on the listener callback's thread.
          CThreadingManager.SyncMainThreadCodeExecute(
            () =>
              {
              OnSpeechFailedInvoke();
              });
          }
        }
      catch (Exception ex)
        {
        currentException = ex;
        }
      finally
        {
        CExceptionService.AfterBodyProcess(
          MethodErrorHandleTypesEnum.EventLikeMethod3,
          owner,
          currentException,
          composeException,
          parameters,
          buildException);
        }
      }

    /// <summary>
    /// Handles the listener's done event. Unlike the error handler it does not check
    /// mblnIsSpeaking, so every done report resets state and raises OnSpeechEnded.
    /// </summary>
    void mclsProgressListener_OnSpeechEnded()
      {
      IExceptionHandle owner = this;

      object[,] parameters = null;
      Type ownerType = typeof(CAndroidTextToSpeech);
      string methodName = "mclsProgressListener_OnSpeechEnded()";
      Exception currentException = null;
      CException buildException = null;
      CException composeException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.EventLikeMethod3,
          owner,
          ownerType,
          methodName,
          ref composeException);

        SpeechFinished();

        CThreadingManager.SyncMainThreadCodeExecute(
          () =>
            {
            OnSpeechEndedInvoke();
            });
        }
      catch (Exception ex)
        {
        currentException = ex;
        }
      finally
        {
        CExceptionService.AfterBodyProcess(
          MethodErrorHandleTypesEnum.EventLikeMethod3,
          owner,
          currentException,
          composeException,
          parameters,
          buildException);
        }
      }

    /// <summary>
    /// Runs when the interval that Speak set on the timeout timer elapses.
    /// </summary>
    void Timer_OnTimeoutElapsed(CPortableTimer iSender)
      {
      IExceptionHandle owner = this;

      object[,] parameters = new object[,] 
        {
          {"iSender", iSender}
        };
      Type ownerType = typeof(CAndroidTextToSpeech);
      string methodName = "Timer_OnTimeoutElapsed(AIPortableTimer1.CPortableTimer)";
      Exception currentException = null;
      CException buildException = null;
      CException composeException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.EventLikeMethod3,
          owner,
          ownerType,
          methodName,
          ref composeException);

        // If speech has already finished, the tick does nothing, so no timeout is reported after
        // an end or a Stop.
        if (mblnIsSpeaking)
          {
          // Stops the engine and resets state before notifying, so subscribers see IsSpeaking as
          // false. Elapsed time is measured from the start time recorded in SpeakingPrepare. With
          // a 5-second timeout it is about 5 seconds plus any delay in delivering the tick.
          SpeakingStop();
          OnTimeoutElapsedInvoke(mstrText, DateTime.UtcNow - mclsStartTime);
          }
        }
      catch (Exception ex)
        {
        currentException = ex;
        }
      finally
        {
        CExceptionService.AfterBodyProcess(
          MethodErrorHandleTypesEnum.EventLikeMethod3,
          owner,
          currentException,
          composeException,
          parameters,
          buildException);
        }
      }
    
    /// <summary>
    /// Callback from the Android engine after the asynchronous start-up begun in
    /// InternalSettingsApply. Only a Success status builds the voice map and marks the object
    /// ready.
    /// </summary>
    void Android.Speech.Tts.TextToSpeech.IOnInitListener.OnInit(Android.Speech.Tts.OperationResult iStatus)
      {
      IExceptionHandle owner = this;

      object[,] parameters = new object[,] 
        {
          {"iStatus", iStatus}
        };
      Type ownerType = typeof(CAndroidTextToSpeech);
      string methodName = "TextToSpeech.IOnInitListener.OnInit(Android.Speech.Tts.OperationResult)";
      Exception currentException = null;
      CException buildException = null;
      CException composeException = null;

      try
        {
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.EventLikeMethod3,
          owner,
          ownerType,
          methodName,
          ref composeException);

        // Serializes initialization with ChildObjectsDispose, which shuts the engine down under
        // the same lock.
        lock (mobjLock)
          {
          // Statuses other than Success and Error match no case and change nothing.
          switch (iStatus)
            {
            case Android.Speech.Tts.OperationResult.Success:
              {
              try
                {
                // mblnIsReady becomes true only if InternalInit returns normally. Any exception it
                // lets escape is swallowed by the bare catch, and the object stays not ready.
                InternalInit();
                mblnIsReady = true;
                }
              catch
                {
                mblnIsReady = false;
                }
              break;
              }
            case Android.Speech.Tts.OperationResult.Error:
              {
              // On an Error status the engine is pointed at the device's default locale.
              // mblnIsReady keeps its previous value, which is false unless an earlier Success set
              // it.
              if (mclsSpeaker != null)
                {
                mclsSpeaker.SetLanguage(Java.Util.Locale.Default);
                }
              break;
              }
            }
          }
        }
      catch (Exception ex)
        {
        currentException = ex;
        }
      finally
        {
        CExceptionService.AfterBodyProcess(
          MethodErrorHandleTypesEnum.EventLikeMethod3,
          owner,
          currentException,
          composeException,
          parameters,
          buildException);
        }
      }

    #endregion EventHandlers

    #region IJavaObject

    IntPtr Android.Runtime.IJavaObject.Handle
      {
      get
        {
        IExceptionHandle owner = this;

        object[,] parameters = null;
        Type ownerType = typeof(CAndroidTextToSpeech);
        string methodName = "get_IJavaObject.Handle()";
        IntPtr result = default(IntPtr);
        Exception currentException = null;
        CException buildException = null;
        CException composeException = null;
        try
          {
          CExceptionService.BeforeBodyProcess(
            MethodErrorHandleTypesEnum.PrivateMethod2, 
            owner,
            ownerType,
            methodName,
            ref composeException);

          // Returns the Handle inherited from Java.Lang.Object, routed through the same exception
          // wrapper as the other members.
          result = Handle;
          }
        catch (Exception ex)
          {
          currentException = ex;
          }
        finally
          {
          CExceptionService.AfterBodyProcess(
            MethodErrorHandleTypesEnum.PrivateMethod2,
            owner,
            currentException,
            composeException,
            parameters,
            buildException);
          }

        return result;
        }
      }

    #endregion IJavaObject

    #region IPlatformSpecificTextToSpeech

    /// <summary>
    /// Returns the live dictionary built by InternalInit rather than a copy. It is null before the
    /// first successful initialization. It is replaced, not updated, each time InternalInit runs,
    /// so an old reference keeps the old contents.
    /// </summary>
    Dictionary<LanguageTypesEnum, List<SVoice>> IPlatformSpecificTextToSpeech.AvailableVoicesGet()
      {
      IExceptionHandle owner = this;

      object[,] parameters = null;
      Type ownerType = typeof(CAndroidTextToSpeech);
      string methodName = "IPlatformSpecificTextToSpeech.AvailableVoicesGet()";
      Dictionary<LanguageTypesEnum, List<SVoice>> result = null;
      Exception currentException = null;
      CException buildException = null;
      CException composeException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.Method1,
          owner,
          ownerType,
          methodName,
          ref composeException);

        result = mdicVoices;
        }
      catch (Exception ex)
        {
        currentException = ex;
        }
      finally
        {
        CExceptionService.AfterBodyProcess(
          MethodErrorHandleTypesEnum.Method1,
          owner,
          currentException,
          composeException,
          parameters,
          buildException);
        }

      return result;
      }

    /// <summary>
    /// Re-selects the language from the stored settings before reading the engine's locale, so this
    /// getter also refreshes IsVoiceAvailable. The result is null when the locale's code maps to no
    /// LanguageTypesEnum value.
    /// </summary>
    SVoice IPlatformSpecificTextToSpeech.CurrentVoiceGet()
      {
      IExceptionHandle owner = this;

      object[,] parameters = null;
      Type ownerType = typeof(CAndroidTextToSpeech);
      string methodName = "IPlatformSpecificTextToSpeech.CurrentVoiceGet()";
      SVoice result = null;
      Exception currentException = null;
      CException buildException = null;
      CException composeException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.Method1,
          owner,
          ownerType,
          methodName,
          ref composeException);

        // Requires settings to have been applied. With mclsSettings still null this line throws,
        // and the exception reaches AfterBodyProcess with the result still null.
        InternalCurrentLanguageSet(mclsSettings.Language);
        result = VoiceFromLocale(mclsSpeaker.Language);
        }
      catch (Exception ex)
        {
        currentException = ex;
        }
      finally
        {
        CExceptionService.AfterBodyProcess(
          MethodErrorHandleTypesEnum.Method1,
          owner,
          currentException,
          composeException,
          parameters,
          buildException);
        }

      return result;
      }

    /// <summary>
    /// Switches the engine language for iLanguage only. Because mclsSettings is untouched, the next
    /// SpeakingPrepare or CurrentVoiceGet reapplies mclsSettings.Language and replaces this choice.
    /// </summary>
    void IPlatformSpecificTextToSpeech.CurrentVoiceSet(LanguageTypesEnum iLanguage, GenderTypesEnum iGender)
      {
      //изменяет голос, не изменяет настройки
      IExceptionHandle owner = this;

      object[,] parameters = new object[,] 
        {
          {"iLanguage", iLanguage},
          {"iGender", iGender}
        };
      Type ownerType = typeof(CAndroidTextToSpeech);
      string methodName = "IPlatformSpecificTextToSpeech.CurrentVoiceSet(" + 
        "AIPortableTextToSpeech1.LanguageTypesEnum, AIPortableTextToSpeech1.GenderTypesEnum)";
      Exception currentException = null;
      CException buildException = null;
      CException composeException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.Method1,
          owner,
          ownerType,
          methodName,
          ref composeException);

        InternalCurrentLanguageSet(iLanguage);
        }
      catch (Exception ex)
        {
        currentException = ex;
        }
      finally
        {
        CExceptionService.AfterBodyProcess(
          MethodErrorHandleTypesEnum.Method1,
          owner,
          currentException,
          composeException,
          parameters,
          buildException);
        }
      }

    /// <summary>
    /// Reapplies the settings stored by the overload that takes STextToSpeechSettings. Calling it
    /// before that overload has ever stored settings raises a system exception instead.
    /// </summary>
    void IPlatformSpecificTextToSpeech.SettingsApply()
      {
      //вызывается когда изменились любые настройки и нужно их установить
      IExceptionHandle owner = this;

      object[,] parameters = null;
      Type ownerType = typeof(CAndroidTextToSpeech);
      string methodName = "IPlatformSpecificTextToSpeech.SettingsApply()";
      Exception currentException = null;
      CException buildException = null;
      CException composeException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.Method1,
          owner,
          ownerType,
          methodName,
          ref composeException);

        if (mclsSettings == null)
          {
          CExceptionService.SystemExceptionThrow("Запрошена переинициализация, но компонент не был предварительно инициализирован.");
          }
        else
          {
          InternalSettingsApply();
          }
        }
      catch (Exception ex)
        {
        currentException = ex;
        }
      finally
        {
        CExceptionService.AfterBodyProcess(
          MethodErrorHandleTypesEnum.Method1,
          owner,
          currentException,
          composeException,
          parameters,
          buildException);
        }
      }

    /// <summary>
    /// Stores the settings before checking them, so passing null also clears previously stored
    /// settings. Afterwards the parameterless SettingsApply and the methods that read
    /// mclsSettings.Language fail until valid settings are applied.
    /// </summary>
    void IPlatformSpecificTextToSpeech.SettingsApply(STextToSpeechSettings iSettings)
      {
      IExceptionHandle owner = this;

      object[,] parameters = new object[,] 
        {
          {"iSettings", iSettings}
        };
      Type ownerType = typeof(CAndroidTextToSpeech);
      string methodName = "IPlatformSpecificTextToSpeech.SettingsApply(AIPortableTextToSpeech1.STextToSpeechSettings)";
      Exception currentException = null;
      CException buildException = null;
      CException composeException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.Method1,
          owner,
          ownerType,
          methodName,
          ref composeException);

        mclsSettings = iSettings;
        if (mclsSettings == null)
          {
          CExceptionService.SystemExceptionThrow("iSettings равно null.");
          }
        else
          {
          // On the first call this creates the engine and defers the real setup to OnInit. Later
          // calls reinitialize it synchronously.
          InternalSettingsApply();
          }
        }
      catch (Exception ex)
        {
        currentException = ex;
        }
      finally
        {
        CExceptionService.AfterBodyProcess(
          MethodErrorHandleTypesEnum.Method1,
          owner,
          currentException,
          composeException,
          parameters,
          buildException);
        }
      }

    void IPlatformSpecificTextToSpeech.ParentContainerSet(CContainer iContainer)
      {
      IExceptionHandle owner = this;

      object[,] parameters = new object[,] 
        {
          {"iContainer", iContainer}
        };
      Type ownerType = typeof(CAndroidTextToSpeech);
      string methodName = "IPlatformSpecificTextToSpeech.ParentContainerSet(AIPortableService2.CContainer)";
      Exception currentException = null;
      CException buildException = null;
      CException composeException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.Method1,
          owner,
          ownerType,
          methodName,
          ref composeException);
        }
      catch (Exception ex)
        {
        currentException = ex;
        }
      finally
        {
        CExceptionService.AfterBodyProcess(
          MethodErrorHandleTypesEnum.Method1,
          owner,
          currentException,
          composeException,
          parameters,
          buildException);
        }
      }

    /// <summary>
    /// The three events are kept in private delegate fields through explicit add and remove
    /// accessors, and the matching Invoke methods read those fields.
    /// </summary>
    event OnSpeechEndedDelegate IPlatformSpecificTextToSpeech.OnSpeechEnded
      {
      add
        {
        mdlgOnSpeechEndedDelegate += value;
        }
      remove
        {
        mdlgOnSpeechEndedDelegate -= value;
        }
      }

    event OnSpeechFailedDelegate IPlatformSpecificTextToSpeech.OnSpeechFailed
      {
      add
        {
        mdlgOnSpeechFailedDelegate += value;
        }
      remove
        {
        mdlgOnSpeechFailedDelegate -= value;
        }
      }

    event OnTimeoutElapsedDelegate IPlatformSpecificTextToSpeech.OnTimeoutElapsed
      {
      add
        {
        mdlgOnTimeoutElapsedDelegate += value;
        }
      remove
        {
        mdlgOnTimeoutElapsedDelegate -= value;
        }
      }

    /// <summary>
    /// Speaks one text, replacing anything still queued in the engine. SpeakingPrepare throws if a
    /// previous request is still marked as speaking. Callers must therefore wait for an end,
    /// failure or timeout event, or call Stop first.
    /// </summary>
    void IPlatformSpecificTextToSpeech.Speak(string iText, TimeSpan? iTimeout)
      {
      IExceptionHandle owner = this;

      object[,] parameters = new object[,] 
        {
          {"iText", iText},
          {"iTimeout", iTimeout}
        };
      Type ownerType = typeof(CAndroidTextToSpeech);
      string methodName = "IPlatformSpecificTextToSpeech.Speak(System.String, System.Nullable<System.TimeSpan>)";
      Exception currentException = null;
      CException buildException = null;
      CException composeException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.Method1,
          owner,
          ownerType,
          methodName,
          ref composeException);

        SpeakingPrepare();

        // Kept so that the end, failure and timeout events can report what was being spoken.
        mstrText = iText;

        // Without a timeout the timer is not started, and only the listener or Stop ends the
        // request.
        if (iTimeout.HasValue == true)
          { 
          //запуск таймера на таймаут
          mclsTimer.IntervalSet(iTimeout.Value);
          mclsTimer.Start();
          }

        
        var param = new Dictionary<string, string>();
        // Progress callbacks identify utterances by this id. The single text uses the same fixed
        // id that the sample overload gives its final silence.
        param.Add(Android.Speech.Tts.TextToSpeech.Engine .KeyParamUtteranceId, "Polyglot.Utterance");
        // QueueMode.Flush discards anything already queued before this text is spoken.
        mclsSpeaker.Speak(iText, Android.Speech.Tts.QueueMode.Flush, param);
        }
      catch (Exception ex)
        {
        currentException = ex;
        }
      finally
        {
        CExceptionService.AfterBodyProcess(
          MethodErrorHandleTypesEnum.Method1,
          owner,
          currentException,
          composeException,
          parameters,
          buildException);
        }
      }

    /// <summary>
    /// Speaks samples in Position order, each followed by its own pause. A null list does nothing
    /// at all: the speaking flag is not set, and no event is raised later.
    /// </summary>
    void IPlatformSpecificTextToSpeech.Speak(List<SSampleToSay> iSamples, TimeSpan? iTimeout)
      {
      IExceptionHandle owner = this;

      object[,] parameters = new object[,] 
        {
          {"iSamples", iSamples},
          {"iTimeout", iTimeout}
        };
      Type ownerType = typeof(CAndroidTextToSpeech);
      string methodName = "IPlatformSpecificTextToSpeech.Speak(System.Collections.Generic.List<AIPortableTextToSpeech1.SSampleToSay>, System.Nullable<System.TimeSpan>)";
      Exception currentException = null;
      CException buildException = null;
      CException composeException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.Method1,
          owner,
          ownerType,
          methodName,
          ref composeException);

        if (iSamples != null)
          {
          SpeakingPrepare();

          // Sorts the caller's list in place, so the caller sees the reordered list afterwards.
          // List.Sort is not stable, so samples with equal Position may come out in either order.
          iSamples.Sort(
                  (iSample1, iSample2) =>
                    {
                    return iSample1.Position.CompareTo(iSample2.Position);
                    });

          // Builds the text reported by the events by joining sample texts, in spoken order, with
          // single spaces. A separator is added only once the accumulated text has non-blank
          // content. For example, texts "", "Hi", "there" give "Hi there" with no leading space.
          mstrText = "";
          foreach (SSampleToSay iSample in iSamples)
            {
            if (string.IsNullOrWhiteSpace(mstrText) == false)
              {
              mstrText += " ";
              }
            mstrText += iSample.Text;
            }

          // The timer starts before any audio is queued, so the timeout covers the whole sequence
          // of texts and pauses, not a single sample.
          if (iTimeout.HasValue == true)
            { 
            //запуск таймера на таймаут
            mclsTimer.IntervalSet(iTimeout.Value);
            mclsTimer.Start();
            }

          // Every sample is queued with QueueMode.Add. The text and pause pairs therefore play
          // after whatever the engine already had queued and do not interrupt it.
          foreach (var iSample in iSamples)
            {
            string toSpeech = iSample.Text;

            // Only whole hours from 13:00 to 23:00 are rewritten into words, and only in the
            // spoken text; mstrText keeps the original digits. A value such as "13:30" or "09:00"
            // passes through unchanged.
            toSpeech = toSpeech.Replace("13:00", "thirteen o'clock");
            toSpeech = toSpeech.Replace("14:00", "forteen o'clock");
            toSpeech = toSpeech.Replace("15:00", "fifteen o'clock");
            toSpeech = toSpeech.Replace("16:00", "sixteen o'clock");
            toSpeech = toSpeech.Replace("17:00", "seventeen o'clock");
            toSpeech = toSpeech.Replace("18:00", "eighteen o'clock");
            toSpeech = toSpeech.Replace("19:00", "nineteen o'clock");
            toSpeech = toSpeech.Replace("20:00", "twenty o'clock");
            toSpeech = toSpeech.Replace("21:00", "twenty one o'clock");
            toSpeech = toSpeech.Replace("22:00", "twenty two o'clock");
            toSpeech = toSpeech.Replace("23:00", "twenty three o'clock");

            Dictionary<string, string> speechParams = new Dictionary<string, string>();
            // Each text utterance gets a fresh GUID as its id, so the fixed id appears only on the
            // final silence.
            speechParams.Add(Android.Speech.Tts.TextToSpeech.Engine .KeyParamUtteranceId, Guid.NewGuid().ToString());
            mclsSpeaker.Speak(toSpeech, Android.Speech.Tts.QueueMode.Add, speechParams);

            speechParams = new Dictionary<string, string>();
            // Only the element that equals iSamples.Last() under != gets the fixed id, attaching
            // it to the very last queued item. Every earlier pause gets a fresh GUID.
            if (iSample != iSamples.Last())
              {
              speechParams.Add(Android.Speech.Tts.TextToSpeech.Engine.KeyParamUtteranceId, Guid.NewGuid().ToString());
              }
            else
              {
              speechParams.Add(Android.Speech.Tts.TextToSpeech.Engine.KeyParamUtteranceId, "Polyglot.Utterance");
              }
            // The cast truncates the pause to whole milliseconds, so a PauseAfter of 1.9 ms
            // becomes 1 ms. TimeSpan.Zero queues a zero-length silence that still carries its id.
            mclsSpeaker.PlaySilence((long)iSample.PauseAfter.TotalMilliseconds, Android.Speech.Tts.QueueMode.Add, speechParams);
            }
          }
        }
      catch (Exception ex)
        {
        currentException = ex;
        }
      finally
        {
        CExceptionService.AfterBodyProcess(
          MethodErrorHandleTypesEnum.Method1,
          owner,
          currentException,
          composeException,
          parameters,
          buildException);
        }
      }

    /// <summary>
    /// Stops speech on request without raising any of the three events itself.
    /// </summary>
    void IPlatformSpecificTextToSpeech.Stop()
      {
      IExceptionHandle owner = this;

      object[,] parameters = null;
      Type ownerType = typeof(CAndroidTextToSpeech);
      string methodName = "IPlatformSpecificTextToSpeech.Stop()";
      Exception currentException = null;
      CException buildException = null;
      CException composeException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.Method1,
          owner,
          ownerType,
          methodName,
          ref composeException);

        SpeakingStop();
        }
      catch (Exception ex)
        {
        currentException = ex;
        }
      finally
        {
        CExceptionService.AfterBodyProcess(
          MethodErrorHandleTypesEnum.Method1,
          owner,
          currentException,
          composeException,
          parameters,
          buildException);
        }
      }

    #endregion IPlatformSpecificTextToSpeech

    #region Private

    #region IPlatformSpecificTextToSpeech

    /// <summary>
    /// True once OnInit has completed InternalInit successfully. Before that, the engine may exist
    /// without being usable.
    /// </summary>
    bool IPlatformSpecificTextToSpeech.IsReady
      {
      get
        {
        IExceptionHandle owner = this;

        object[,] parameters = null;
        Type ownerType = typeof(CAndroidTextToSpeech);
        string methodName = "IPlatformSpecificTextToSpeech.get_IsReady()";
        bool result = false;
        Exception currentException = null;
        CException buildException = null;
        CException composeException = null;
        try
          {
          CExceptionService.BeforeBodyProcess(
            MethodErrorHandleTypesEnum.Method1,
            owner, 
            ownerType,
            methodName,
            ref composeException);

          result = mblnIsReady;
          }
        catch (Exception ex)
          {
          currentException = ex;
          }
        finally
          {
          CExceptionService.AfterBodyProcess(
            MethodErrorHandleTypesEnum.Method1,
            owner,
            currentException,
            composeException,
            parameters,
            buildException);
          }

        return result;
        }
      }

    /// <summary>
    /// Reflects mblnIsSpeaking, which SpeakingPrepare sets and SpeechFinished clears.
    /// </summary>
    bool IPlatformSpecificTextToSpeech.IsSpeaking
      {
      get
        {
        IExceptionHandle owner = this;

        object[,] parameters = null;
        Type ownerType = typeof(CAndroidTextToSpeech);
        string methodName = "IPlatformSpecificTextToSpeech.get_IsSpeaking()";
        bool result = false;
        Exception currentException = null;
        CException buildException = null;
        CException composeException = null;
        try
          {
          CExceptionService.BeforeBodyProcess(
            MethodErrorHandleTypesEnum.Method1,
            owner, 
            ownerType,
            methodName,
            ref composeException);

          result = mblnIsSpeaking;
          }
        catch (Exception ex)
          {
          currentException = ex;
          }
        finally
          {
          CExceptionService.AfterBodyProcess(
            MethodErrorHandleTypesEnum.Method1,
            owner,
            currentException,
            composeException,
            parameters,
            buildException);
          }

        return result;
        }
      }

    /// <summary>
    /// Reflects the outcome of the last language selection made by InternalCurrentLanguageSet.
    /// </summary>
    bool IPlatformSpecificTextToSpeech.IsVoiceAvailable
      {
      get
        {
        IExceptionHandle owner = this;

        object[,] parameters = null;
        Type ownerType = typeof(CAndroidTextToSpeech);
        string methodName = "IPlatformSpecificTextToSpeech.get_IsVoiceAvailable()";
        bool result = false;
        Exception currentException = null;
        CException buildException = null;
        CException composeException = null;
        try
          {
          CExceptionService.BeforeBodyProcess(
            MethodErrorHandleTypesEnum.Method1,
            owner, 
            ownerType,
            methodName,
            ref composeException);

          result = mblnIsVoiceAvailable;
          }
        catch (Exception ex)
          {
          currentException = ex;
          }
        finally
          {
          CExceptionService.AfterBodyProcess(
            MethodErrorHandleTypesEnum.Method1,
            owner,
            currentException,
            composeException,
            parameters,
            buildException);
          }

        return result;
        }
      }

    #endregion IPlatformSpecificTextToSpeech

    /// <summary>
    /// Applies mclsSettings to the engine, creating the engine and its helpers on first use and
    /// reinitializing the existing engine on every later call.
    /// </summary>
    void InternalSettingsApply()
      {
      IExceptionHandle owner = this;

      object[,] parameters = null;
      Type ownerType = typeof(CAndroidTextToSpeech);
      string methodName = "InternalSettingsApply()";
      Exception currentException = null;
      CException buildException = null;
      CException composeException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.PrivateMethod2,
          owner,
          ownerType,
          methodName,
          ref composeException);

        // Only the first call builds anything. The hardware volume keys are tied to the music
        // stream, the same stream that SpeakingPrepare requests focus for. The cast requires
        // Forms.Context to be an Activity.
        if (mblnSpeakerCreated == false)
          {
          ((Android.App.Activity)Xamarin.Forms.Forms.Context).VolumeControlStream = Android.Media.Stream.Music;

          // Creating the engine starts asynchronous initialization with this object as the init
          // listener. OnInit is therefore called later, and speaking is not possible before then.
          mclsSpeaker = new Android.Speech.Tts.TextToSpeech(Android.App.Application.Context, this);

          // Listener done and error callbacks are routed to the two handlers above, and the
          // listener's own internal errors go to Handler_OnErrorOccurred.
          mclsProgressListener = new CProgressListener();
          mclsProgressListener.OnErrorOccurred += Handler_OnErrorOccurred;
          mclsProgressListener.OnDoneEvent += mclsProgressListener_OnSpeechEnded;
          mclsProgressListener.OnErrorEvent += mclsProgressListener_OnErrorEvent;
          mclsSpeaker.SetOnUtteranceProgressListener(mclsProgressListener);

          //timeout timer creating
          mclsTimer = new CPortableTimer(TimeSpan.Zero);
          // The timer is created with a zero interval, and Speak sets the real interval before
          // each start.
          mclsTimer.OnErrorOccurred += Handler_OnErrorOccurred;
          mclsTimer.OnTimeoutElapsed += Timer_OnTimeoutElapsed;

          // From now on SettingsApply takes the else branch and reinitializes the existing engine
          // instead of creating another one.
          mblnSpeakerCreated = true;
          }
        else
          {
          InternalInit();
          }
        }
      catch (Exception ex)
        {
        currentException = ex;
        }
      finally
        {
        CExceptionService.AfterBodyProcess(
          MethodErrorHandleTypesEnum.PrivateMethod2,
          owner,
          currentException,
          composeException,
          parameters,
          buildException);
        }
      }

    /// <summary>
    /// Selects the engine's default engine package, records which languages it supports in
    /// mdicVoices, sets the speech rate and selects the configured language. It runs from OnInit on
    /// success and from InternalSettingsApply on later settings changes, and it needs mclsSettings
    /// to be set.
    /// </summary>
    void InternalInit()
      {
      IExceptionHandle owner = this;

      object[,] parameters = null;
      Type ownerType = typeof(CAndroidTextToSpeech);
      string methodName = "InternalInit()";
      Exception currentException = null;
      CException buildException = null;
      CException composeException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.PrivateMethod2,
          owner,
          ownerType,
          methodName,
          ref composeException);

        Java.Util.Locale currentLocale = null;
        List<Android.Speech.Tts.TextToSpeech.EngineInfo> engines = mclsSpeaker.Engines.ToList();

        #region engine setup
        string packageName = mclsSpeaker.DefaultEngine;
        // Selects the engine by the package name the speaker reports as its default.
        mclsSpeaker.SetEngineByPackageName(packageName);
        #endregion

        //field init
        mdicVoices = new Dictionary<LanguageTypesEnum, List<SVoice>>();
        List<String> packageNames = new List<string>();//empty list

        // Probes every LanguageTypesEnum value except LanguageNone. The dictionary is rebuilt from
        // scratch on each call, so languages the engine no longer supports drop out.
        Array enumValues = Enum.GetValues(typeof(LanguageTypesEnum));
        foreach (var enumValue in enumValues)
          {
          LanguageTypesEnum lang = (LanguageTypesEnum)enumValue;
          if (lang != LanguageTypesEnum.LanguageNone)
            {
            currentLocale = LanguageToLocaleConvert(lang);
            Android.Speech.Tts.LanguageAvailableResult isLanguageAvailableResult =
              mclsSpeaker.IsLanguageAvailable(currentLocale);
            // Available, CountryAvailable and CountryVarAvailable all count as supported. Results
            // such as missing data or not supported skip the language.
            if (isLanguageAvailableResult ==
              Android.Speech.Tts.LanguageAvailableResult.Available ||
              isLanguageAvailableResult ==
              Android.Speech.Tts.LanguageAvailableResult.CountryAvailable ||
              isLanguageAvailableResult ==
              Android.Speech.Tts.LanguageAvailableResult.CountryVarAvailable)
              {
              // The voice is keyed by the language recovered from its locale code, not by the enum
              // value being probed. Two probed values that yield the same language therefore add
              // two entries to one list.
              SVoice voice = VoiceFromLocale(currentLocale);
              // Locales whose code maps back to no language, or to LanguageNone, are left out, so
              // the map never holds a key for no language.
              if (voice != null && voice.Language != LanguageTypesEnum.LanguageNone)
                {
                if (mdicVoices.ContainsKey(voice.Language) == false)
                  {
                  mdicVoices.Add(voice.Language, new List<SVoice>());
                  }
                mdicVoices[voice.Language].Add(voice);
                }
              }
            }
          }

        // Android treats 1.0 as normal speed, so 0.8 makes speech about 20 percent slower. The
        // rate is reset to this value on every initialization.
        mclsSpeaker.SetSpeechRate(0.8f);
        
        // Runs after mdicVoices is filled, because the language selection only accepts languages
        // present in it.
        InternalCurrentLanguageSet(mclsSettings.Language);
        }
      catch (Exception ex)
        {
        currentException = ex;
        }
      finally
        {
        CExceptionService.AfterBodyProcess(
          MethodErrorHandleTypesEnum.PrivateMethod2,
          owner,
          currentException,
          composeException,
          parameters,
          buildException);
        }
      }

    /// <summary>
    /// Starts a speak request: it rejects overlap, applies the configured language, takes audio
    /// focus and records the start time.
    /// </summary>
    void SpeakingPrepare()
      {
      IExceptionHandle owner = this;

      object[,] parameters = null;
      Type ownerType = typeof(CAndroidTextToSpeech);
      string methodName = "SpeakingPrepare()";
      Exception currentException = null;
      CException buildException = null;
      CException composeException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.PrivateMethod2,
          owner,
          ownerType,
          methodName,
          ref composeException);

        // This check is what keeps two requests from overlapping: it throws rather than queuing
        // the new one.
        if (mblnIsSpeaking == true)
          {
          CExceptionService.SystemExceptionThrow("Предыдущее задание еще не завершено.");
          }

        // Selecting the language here is what makes CurrentVoiceSet's choice temporary. When the
        // language is unavailable, IsVoiceAvailable turns false, but speaking still proceeds.
        InternalCurrentLanguageSet(mclsSettings.Language);

        Android.Media.AudioManager manager =
          (Android.Media.AudioManager)Android.App.Application.Context.GetSystemService(Android.Content.Context.AudioService);
        // Requests transient focus on the music stream and lets other apps duck their audio.
        // SpeechFinished abandons this focus.
        manager.RequestAudioFocus(null, Android.Media.Stream.Music, Android.Media.AudioFocus.GainTransientMayDuck);
        
        // Uses UTC so that the elapsed durations reported by the events are not shifted by local
        // time changes.
        mclsStartTime = DateTime.UtcNow;
        // Set last, so a failure in any earlier step leaves the object not speaking.
        mblnIsSpeaking = true;
        }
      catch (Exception ex)
        {
        currentException = ex;
        }
      finally
        {
        CExceptionService.AfterBodyProcess(
          MethodErrorHandleTypesEnum.PrivateMethod2,
          owner,
          currentException,
          composeException,
          parameters,
          buildException);
        }
      }

    /// <summary>
    /// Stops the engine, which interrupts the current utterance and discards the rest of the queue,
    /// then resets state through SpeechFinished. Both Stop and the timeout handler use it.
    /// </summary>
    void SpeakingStop()
      {
      IExceptionHandle owner = this;

      object[,] parameters = null;
      Type ownerType = typeof(CAndroidTextToSpeech);
      string methodName = "SpeakingStop()";
      Exception currentException = null;
      CException buildException = null;
      CException composeException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.PrivateMethod2,
          owner,
          ownerType,
          methodName,
          ref composeException);

        mclsSpeaker.Stop();

        SpeechFinished();
        }
      catch (Exception ex)
        {
        currentException = ex;
        }
      finally
        {
        CExceptionService.AfterBodyProcess(
          MethodErrorHandleTypesEnum.PrivateMethod2,
          owner,
          currentException,
          composeException,
          parameters,
          buildException);
        }
      }

    /// <summary>
    /// Common end of every finishing path: it stops the timeout timer, clears the speaking flag and
    /// gives up audio focus. It raises no event; its callers do that afterwards.
    /// </summary>
    void SpeechFinished()
      {
      IExceptionHandle owner = this;

      object[,] parameters = null;
      Type ownerType = typeof(CAndroidTextToSpeech);
      string methodName = "SpeechFinished()";
      Exception currentException = null;
      CException buildException = null;
      CException composeException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.PrivateMethod2,
          owner,
          ownerType,
          methodName,
          ref composeException);

        mclsTimer.Stop();      //adding here because not always were raised OnDoneEvent event

        mblnIsSpeaking = false;
        Android.Media.AudioManager manager =
          (Android.Media.AudioManager)Android.App.Application.Context.GetSystemService(Android.Content.Context.AudioService);
        manager.AbandonAudioFocus(null);
        }
      catch (Exception ex)
        {
        currentException = ex;
        }
      finally
        {
        CExceptionService.AfterBodyProcess(
          MethodErrorHandleTypesEnum.PrivateMethod2,
          owner,
          currentException,
          composeException,
          parameters,
          buildException);
        }
      }

    /// <summary>
    /// Returns the code of the engine's current locale in the format built by LanguageCodeGet.
    /// </summary>
    string CurrentLanguageCodeGet()
      {
      IExceptionHandle owner = this;

      object[,] parameters = null;
      Type ownerType = typeof(CAndroidTextToSpeech);
      string methodName = "CurrentLanguageCodeGet()";
      string result = null;
      Exception currentException = null;
      CException buildException = null;
      CException composeException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.PrivateMethod2,
          owner,
          ownerType,
          methodName,
          ref composeException);

        result = LanguageCodeGet(mclsSpeaker.Language);
        }
      catch (Exception ex)
        {
        currentException = ex;
        }
      finally
        {
        CExceptionService.AfterBodyProcess(
          MethodErrorHandleTypesEnum.PrivateMethod2,
          owner,
          currentException,
          composeException,
          parameters,
          buildException);
        }

      return result;
      }

    /// <summary>
    /// Builds a code from the locale's three-letter language, then its country and variant, each
    /// prefixed with a hyphen when present. For Java Locale("en", "US") this gives "eng" plus
    /// "-USA", that is "eng-USA". A locale with no country gives just "eng", and a null locale
    /// yields null.
    /// </summary>
    string LanguageCodeGet( Java.Util.Locale iLocale)
      {
      IExceptionHandle owner = this;

      object[,] parameters = new object[,] 
        {
          {"iLocale", iLocale}
        };
      Type ownerType = typeof(CAndroidTextToSpeech);
      string methodName = "LanguageCodeGet(Java.Util.Locale)";
      string result = null;
      Exception currentException = null;
      CException buildException = null;
      CException composeException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.PrivateMethod2,
          owner,
          ownerType,
          methodName,
          ref composeException);

        if (iLocale != null)
          {
          result = iLocale.ISO3Language;
          if (iLocale.ISO3Country != "")
            {
            result += "-" + iLocale.ISO3Country;
            }
          if (iLocale.Variant != "")
            {
            result += "-" + iLocale.Variant;
            }
          }
        }
      catch (Exception ex)
        {
        currentException = ex;
        }
      finally
        {
        CExceptionService.AfterBodyProcess(
          MethodErrorHandleTypesEnum.PrivateMethod2,
          owner,
          currentException,
          composeException,
          parameters,
          buildException);
        }

      return result;
      }

    /// <summary>
    /// Sets the engine language and records in mblnIsVoiceAvailable whether the engine accepted it.
    /// Languages missing from mdicVoices are not passed to the engine at all: the previous engine
    /// language stays, and only the flag drops to false. Relies on InternalInit having built
    /// mdicVoices.
    /// </summary>
    void InternalCurrentLanguageSet( LanguageTypesEnum iLanguage)
      {
      IExceptionHandle owner = this;

      object[,] parameters = new object[,] 
        {
          {"iLanguage", iLanguage}
        };
      Type ownerType = typeof(CAndroidTextToSpeech);
      string methodName = "InternalCurrentLanguageSet(AIPortableTextToSpeech1.LanguageTypesEnum)";
      Exception currentException = null;
      CException buildException = null;
      CException composeException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.PrivateMethod2,
          owner,
          ownerType,
          methodName,
          ref composeException);

        if (mdicVoices.ContainsKey(iLanguage))
          {
          Java.Util.Locale currentLocale = LanguageToLocaleConvert(iLanguage);
          // SetLanguage both applies the locale and returns the support level that decides the
          // flag.
          Android.Speech.Tts.LanguageAvailableResult isLanguageAvailableResult = mclsSpeaker.SetLanguage(currentLocale);
          if (isLanguageAvailableResult ==
            Android.Speech.Tts.LanguageAvailableResult.Available ||
            isLanguageAvailableResult ==
            Android.Speech.Tts.LanguageAvailableResult.CountryAvailable ||
            isLanguageAvailableResult ==
            Android.Speech.Tts.LanguageAvailableResult.CountryVarAvailable)
            {
            mblnIsVoiceAvailable = true;
            }
          else
            {
            mblnIsVoiceAvailable = false;
            }
          }
        else
          {
          mblnIsVoiceAvailable = false;
          }
        }
      catch (Exception ex)
        {
        currentException = ex;
        }
      finally
        {
        CExceptionService.AfterBodyProcess(
          MethodErrorHandleTypesEnum.PrivateMethod2,
          owner,
          currentException,
          composeException,
          parameters,
          buildException);
        }
      }

    /// <summary>
    /// Builds a two-part Java locale for the enum value from the ISO language and country strings
    /// that CTextToSpeechHelper supplies.
    /// </summary>
    Java.Util.Locale LanguageToLocaleConvert( LanguageTypesEnum iLanguage)
      {
      IExceptionHandle owner = this;

      object[,] parameters = new object[,] 
        {
          {"iLanguage", iLanguage}
        };
      Type ownerType = typeof(CAndroidTextToSpeech);
      string methodName = "LanguageToLocaleConvert(AIPortableTextToSpeech1.LanguageTypesEnum)";
      Java.Util.Locale result = null;
      Exception currentException = null;
      CException buildException = null;
      CException composeException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.PrivateMethod2,
          owner,
          ownerType,
          methodName,
          ref composeException);

        result = new Java.Util.Locale(
          CTextToSpeechHelper.LanguageToISOLanguageConvert(iLanguage),
          CTextToSpeechHelper.LanguageToISOCountryConvert(iLanguage));
        }
      catch (Exception ex)
        {
        currentException = ex;
        }
      finally
        {
        CExceptionService.AfterBodyProcess(
          MethodErrorHandleTypesEnum.PrivateMethod2,
          owner,
          currentException,
          composeException,
          parameters,
          buildException);
        }

      return result;
      }
    
    /// <summary>
    /// Turns a locale into an SVoice whose ID is the LanguageCodeGet code, for example "eng-USA".
    /// It returns null when the locale is null or when CTextToSpeechHelper cannot map the code to a
    /// LanguageTypesEnum value, and InternalInit skips such locales.
    /// </summary>
    SVoice VoiceFromLocale( Java.Util.Locale iLocale)
      {
      IExceptionHandle owner = this;

      object[,] parameters = new object[,] 
        {
          {"iLocale", iLocale}
        };
      Type ownerType = typeof(CAndroidTextToSpeech);
      string methodName = "VoiceFromLocale(Java.Util.Locale)";
      SVoice result = null;
      Exception currentException = null;
      CException buildException = null;
      CException composeException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.PrivateMethod2,
          owner,
          ownerType,
          methodName,
          ref composeException);

        if (iLocale != null)
          {
          string iso = LanguageCodeGet(iLocale);
          LanguageTypesEnum? checkLanguage = CTextToSpeechHelper.LanguageFromISOConvert(iso);
          if (checkLanguage != null)
            {
            result = new SVoice();
            result.ID = iso;
            result.Language = checkLanguage.Value;
            // Gender is always GenderNone, since only the locale is inspected. DisplayLanguage and
            // DisplayName are Java's locale names, rendered in the device's default locale.
            result.Gender = GenderTypesEnum.GenderNone;
            result.DisplayName = iLocale.DisplayLanguage;
            result.Description = iLocale.DisplayName;
            }
          }
        }
      catch (Exception ex)
        {
        currentException = ex;
        }
      finally
        {
        CExceptionService.AfterBodyProcess(
          MethodErrorHandleTypesEnum.PrivateMethod2,
          owner,
          currentException,
          composeException,
          parameters,
          buildException);
        }

      return result;
      }

    /// <summary>
    /// Raises OnSpeechEnded with the reported text and the time elapsed since SpeakingPrepare.
    /// </summary>
    void OnSpeechEndedInvoke()
      {
      IExceptionHandle owner = this;

      object[,] parameters = null;
      Type ownerType = typeof(CAndroidTextToSpeech);
      string methodName = "OnSpeechEndedInvoke()";
      Exception currentException = null;
      CException buildException = null;
      CException composeException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.PrivateMethod2,
          owner,
          ownerType,
          methodName,
          ref composeException);

        if (mdlgOnSpeechEndedDelegate != null)
          {
          CExceptionService.CodeInCompositeErrorExecute(
            () =>
              {
              // Elapsed time is computed when this subscriber call runs, after the handoff through
              // CThreadingManager. If the start was recorded 2.5 s earlier, subscribers receive
              // 2.5 s plus that delay.
              mdlgOnSpeechEndedDelegate(this, mstrText, DateTime.UtcNow - mclsStartTime);
              });
          }
        }
      catch (Exception ex)
        {
        currentException = ex;
        }
      finally
        {
        CExceptionService.AfterBodyProcess(
          MethodErrorHandleTypesEnum.PrivateMethod2,
          owner,
          currentException,
          composeException,
          parameters,
          buildException);
        }
      }

    /// <summary>
    /// Raises OnSpeechFailed with the same text and elapsed time as the end event, plus a fixed
    /// reason string naming the listener's error callback.
    /// </summary>
    void OnSpeechFailedInvoke()
      {
      IExceptionHandle owner = this;

      object[,] parameters = null;
      Type ownerType = typeof(CAndroidTextToSpeech);
      string methodName = "OnSpeechFailedInvoke()";
      Exception currentException = null;
      CException buildException = null;
      CException composeException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.PrivateMethod2,
          owner,
          ownerType,
          methodName,
          ref composeException);

        if (mdlgOnSpeechFailedDelegate != null)
          {
          CExceptionService.CodeInCompositeErrorExecute(
            () =>
              {
              mdlgOnSpeechFailedDelegate(this, mstrText, DateTime.UtcNow - mclsStartTime, "UtteranceProgressListener.OnError");
              });
          }
        }
      catch (Exception ex)
        {
        currentException = ex;
        }
      finally
        {
        CExceptionService.AfterBodyProcess(
          MethodErrorHandleTypesEnum.PrivateMethod2,
          owner,
          currentException,
          composeException,
          parameters,
          buildException);
        }
      }

    /// <summary>
    /// Unlike the other two raisers, it takes the text and elapsed time as arguments, which the
    /// timer handler computes before the call.
    /// </summary>
    void OnTimeoutElapsedInvoke(string iText, TimeSpan iTimeSpent)
      {
      IExceptionHandle owner = this;

      object[,] parameters = new object[,] 
        {
          {"iText", iText},
          {"iTimeSpent", iTimeSpent}
        };
      Type ownerType = typeof(CAndroidTextToSpeech);
      string methodName = "OnTimeoutElapsedInvoke(System.String, System.TimeSpan)";
      Exception currentException = null;
      CException buildException = null;
      CException composeException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.PrivateMethod2,
          owner,
          ownerType,
          methodName,
          ref composeException);

        if (mdlgOnTimeoutElapsedDelegate != null)
          {
          CExceptionService.CodeInCompositeErrorExecute(
            () =>
              {
              mdlgOnTimeoutElapsedDelegate(this, iText, iTimeSpent);
              });
          }
        }
      catch (Exception ex)
        {
        currentException = ex;
        }
      finally
        {
        CExceptionService.AfterBodyProcess(
          MethodErrorHandleTypesEnum.PrivateMethod2,
          owner,
          currentException,
          composeException,
          parameters,
          buildException);
        }
      }

    /// <summary>
    /// Shared handler for errors raised by the progress listener and the timeout timer. It passes
    /// the exception to CExceptionService.OnErrorOccurredNotIsolationHandle with this object as
    /// owner.
    /// </summary>
    void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
      {
      IExceptionHandle owner = this;

      object[,] parameters = new object[,] 
        {
          {"iSender", iSender},
          {"iException", iException}
        };
      Type ownerType = typeof(CAndroidTextToSpeech);
      string methodName = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";
      Exception currentException = null;
      CException buildException = null;
      CException composeException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.EventLikeMethod3,
          owner,
          ownerType,
          methodName,
          ref composeException);

        CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
        }
      catch (Exception ex)
        {
        currentException = ex;
        }
      finally
        {
        CExceptionService.AfterBodyProcess(
          MethodErrorHandleTypesEnum.EventLikeMethod3,
          owner,
          currentException,
          composeException,
          parameters,
          buildException);
        }
      }
  
    #region Fields

    /// <summary>
    /// Read only by Dispose; see IsInitialized.
    /// </summary>
    bool mblnIsInitialized = false;

    /// <summary>
    /// Backing stores for the three explicit events. They are null while nobody is subscribed, and
    /// the Invoke methods check for that.
    /// </summary>
    OnTimeoutElapsedDelegate mdlgOnTimeoutElapsedDelegate;
    OnSpeechEndedDelegate mdlgOnSpeechEndedDelegate;
    OnSpeechFailedDelegate mdlgOnSpeechFailedDelegate;

    /// <summary>
    /// The Android engine: created once in InternalSettingsApply, then shut down and nulled in
    /// ChildObjectsDispose.
    /// </summary>
    Android.Speech.Tts.TextToSpeech mclsSpeaker = null;
    CProgressListener mclsProgressListener = null;
    /// <summary>
    /// Last settings passed to SettingsApply. InternalInit, SpeakingPrepare and CurrentVoiceGet
    /// read its Language.
    /// </summary>
    STextToSpeechSettings mclsSettings = null;
    /// <summary>
    /// Supported voices grouped by language. It is null until InternalInit runs, and
    /// InternalCurrentLanguageSet treats a missing key as an unavailable voice.
    /// </summary>
    Dictionary<LanguageTypesEnum, List<SVoice>> mdicVoices = null;

    /// <summary>
    /// Text of the current or last request, as reported by the events.
    /// </summary>
    string mstrText;

    /// <summary>
    /// UTC start of the current request, set in SpeakingPrepare and used for every elapsed time the
    /// events report.
    /// </summary>
    DateTime mclsStartTime;

    bool mblnIsVoiceAvailable; //true, если есть голос для установленной локали
    bool mblnIsSpeaking;       //true, когда идет проговаривание
    /// <summary>
    /// Set only by OnInit: true after InternalInit returns normally, false if it threw.
    /// </summary>
    bool mblnIsReady;
    bool mblnSpeakerCreated;//flag true when speaker creation is completed

    /// <summary>
    /// Timeout timer. Speak starts it only when a timeout is given, and SpeechFinished stops it.
    /// </summary>
    CPortableTimer mclsTimer;

    /// <summary>
    /// Guards OnInit against ChildObjectsDispose; the other members use the engine without taking
    /// it.
    /// </summary>
    object mobjLock;

    #endregion

    #endregion
    }
  }
