/*
 * Abstract provider of a page's skins. Subclasses apply a settings object and return one skin per
 * page part, plus references for the message box and the purchase page, and the offsets. The class
 * also implements IExceptionHandle, routing error notifications through its OnErrorOccurred event.
 * Disposal depends on IsInitialized, which callers set, while the finalizer runs whether or not
 * that flag is set.
 */
using System;
using GalroRio;
using GarviViaCommonLogic1;
using AIPortableService2;

namespace PGDictionaryPage1
{
   public abstract class ASkinManager : IExceptionHandle, IDisposable
   {
      /// <summary>
      /// Backing flag for IsInitialized. It stays false until set through the property, and Dispose
      /// reads it.
      /// </summary>
      private bool mblnIsInitialized;

      public abstract void SettingsApply (object iSettings);
      public abstract ABackgroundSkin BackgroundSkinGet ();
      public abstract APageCaptionSkin PageCaptionSkinGet ();
      public abstract AToolbarSkin ToolbarSkinGet ();
      public abstract AQuestionSkin QuestionSkinGet ();
      public abstract AProgressSkin ProgressSkinGet ();
      public abstract AAdBannerSkin AdBannerSkinGet ();
      public abstract AAnswerSkin AnswerSkinGet ();
      public abstract AAnswerHelpSkin AnswerHelpSkinGet ();
      public abstract APhoneticsSkin PhoneticsSkinGet ();
      public abstract AAnswerButtonsSkin AnswerButtonsSkinGet ();
      public abstract AAnswerResultSkin AnswerResultSkinGet ();
      public abstract SDynamicReference MessageBoxSkinGet ();
      /// <summary>
      /// Subclasses receive the purchase count, so the returned reference can vary with it.
      /// </summary>
      public abstract SDynamicReference PurchasePageSkinGet (long iPurchasesCount);
      public abstract SOffsets OffsetsGet ();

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
      /// <summary>
      /// Raises OnErrorOccurred with this manager as the sender and the given exception.
      /// </summary>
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

      /// <summary>
      /// Calls DisposeProcess only after IsInitialized has been set to true. An uninitialized
      /// manager returns without doing anything.
      /// </summary>
      public void Dispose()
      {
         if (mblnIsInitialized)
         {
            CExceptionService.DisposeProcess(this, null);
         }
      }
      /// <summary>
      /// Runs DestructorProcess regardless of IsInitialized.
      /// </summary>
      ~ASkinManager()
      {
         CExceptionService.DestructorProcess(this);
      }

      /// <summary>
      /// The body is empty, so only the exception-service calls run. An exception from
      /// BeforeBodyProcess is caught into ex and handed to AfterBodyProcess instead of escaping
      /// here.
      /// </summary>
      public ASkinManager()
      {
         IExceptionHandle obj = this;
         Object[,] warnings = null;
         Type clsType = typeof(ASkinManager);
         String methodName = "ASkinManager()";
         Exception ex = null;
         CException workflowException = null;
         CException currentException = null;

         try
         {
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WorkflowFromDefaultConstructor, obj, clsType, methodName, ref workflowException);

         }
         catch (Exception iException)
         {
            ex = iException;
         }
         finally
         {
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WorkflowFromDefaultConstructor, obj, ex, workflowException, warnings, currentException);
         }
      }
   }
}
