/*
 * Abstract base for skin managers, which take a settings object through SettingsApply and then
 * supply a progress ring skin through ProgressRingSkinGet. Errors raised through the explicit
 * IExceptionHandle members reach whoever subscribed to OnErrorOccurred. The IsInitialized flag is
 * set from outside this class, and Dispose hands the object to CExceptionService only while that
 * flag is true.
 */
using GalroRio;
using System;

namespace XAActivityIndicator1
{
   public abstract class AActivityIndicatorSkinManager : IExceptionHandle, IDisposable
   {
      #region Private fields

      private bool mblnIsInitialized;

      #endregion

      #region Public properties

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

      #endregion

      #region Public methods

      public abstract void SettingsApply(object iSettings);

      public abstract AProgressRingSkin ProgressRingSkinGet();

      #endregion

      #region IExceptionHandle members

      public event OnErrorOccurredDelegate OnErrorOccurred;

      void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
      {
         // Subscribers are invoked directly with no null check, so at least one handler must be
         // subscribed before an error is raised.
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

      #region IDisposable members

      public void Dispose()
      {
         // A manager whose flag was never set to true is skipped by Dispose.
         if (mblnIsInitialized)
         {
            CExceptionService.DisposeProcess(this);
         }
      }


      #endregion

      #region Destructors

      ~AActivityIndicatorSkinManager()
      {
         CExceptionService.DestructorProcess(this);
      }

      #endregion

      #region Constructors

      public AActivityIndicatorSkinManager()
      {
         // Runs for every derived instance before the derived constructor body, passing the
         // constructor's signature text.
         CExceptionService.BeforeBodyProcess(
            MethodErrorHandleTypesEnum.Constructor
            , this
            , typeof(AActivityIndicatorSkinManager)
            , "AActivityIndicatorSkinManager()"
            );
      }

      #endregion
   }
}
