/*
 * Abstract skin container for the answer-help element. Subclasses report a fixed width and height
 * and raise a parameterless click event through OnClickInvoke, which wraps the handler call in the
 * CExceptionService before/after protocol.
 */
using System;
using GalroRio;
using AIPortableService2;
using GarviViaCommonLogic1;

namespace PGDictionaryPage1
{
   public abstract class AAnswerHelpSkin : CContainer
   {
      public abstract Double FixedWidthGet();
      public abstract Double FixedHeightGet();

      public event ClickDelegate OnClick;
      public delegate void ClickDelegate();

      /// <summary>
      /// An exception from BeforeBodyProcess or from a handler is caught into ex rather than
      /// rethrown here. AfterBodyProcess in the finally block then receives it together with
      /// workflowException.
      /// </summary>
      protected void OnClickInvoke()
      {
         IExceptionHandle obj = this;
         Object[,] warnings = null;
         Type clsType = typeof(AAnswerHelpSkin);
         String methodName = "OnClickInvoke()";
         Exception ex = null;
         CException workflowException = null;
         CException currentException = null;

         try
         {
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventInvocationMethod, obj, clsType, methodName, ref workflowException);

            // Skipping the call when nobody has subscribed avoids invoking a null delegate.
            if (OnClick != null)
            {
               CExceptionService.CodeInCompositeErrorExecute(() => OnClick());
            }
         }
         catch (Exception iException)
         {
            ex = iException;
         }
         finally
         {
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventInvocationMethod, obj, ex, workflowException, warnings, currentException);
         }
      }

      protected AAnswerHelpSkin() : base(new object[0])
      {
      }
   }
}
