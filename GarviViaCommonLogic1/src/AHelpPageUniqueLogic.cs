/*
 * Abstract base for per-help-page logic that supplies SWebContent and accepts untyped settings. It
 * implements IExceptionHandle by hand over a single OnErrorOccurred event, so subscribing and
 * unsubscribing through the interface change the same event callers see. Disposal is gated by
 * IsInitialized: Dispose calls DisposeProcess only when the flag is true, while the finalizer
 * calls DestructorProcess unconditionally.
 */
using System;

using GalroRio;

using AIPortableApplicationService1;

using AIPortableService2;

using PGContentDataDecl1;

using ELDecl1;

using ELMetadataDecl1;

using GarviViaCommonLogicDecl1;

using GarviViaMetadataDecl2;

using PGPurchasePageDecl1;

using PGUserDataDecl1;

using AIPortableTextToSpeech1;

using AIThreadingManager1;

using PGLocalizationConstManager1;



namespace GarviViaCommonLogic1
{
  public abstract class AHelpPageUniqueLogic : IExceptionHandle, IDisposable
  {
    private bool mblnIsInitialized;

    /// <summary>
    /// The setter is public and nothing in this class sets it, so whoever completes initialization
    /// must set it to true for Dispose to do any work.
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

    public event OnErrorOccurredDelegate OnErrorOccurred;

    public abstract void SettingsApply(object iSettings);

    public abstract SWebContent ContentGet();

    /// <summary>
    /// Hands this object and the exception to every subscribed handler.
    /// </summary>
    void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
    {
      OnErrorOccurred(this, iException);
    }
    /// <summary>
    /// Returns the current multicast delegate, which is null when nothing is subscribed.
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

    /// <summary>
    /// If IsInitialized is still false, this call does nothing.
    /// </summary>
    public void Dispose()
    {
      if (mblnIsInitialized)
      {
        this.DisposeProcess();
      }
    }

    /// <summary>
    /// Runs during garbage collection, with no check of IsInitialized.
    /// </summary>
    ~AHelpPageUniqueLogic()
    {
      this.DestructorProcess();
    }

    /// <summary>
    /// Calls BaseExceptionHandleMethodProcess on this object with no arguments.
    /// </summary>
    public AHelpPageUniqueLogic()
    {
      this.BaseExceptionHandleMethodProcess();
    }
  }
}
