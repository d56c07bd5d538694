  /*
   * Supplies the button skin: ButtonSkinGet builds a new UCVariantButtonSkin on every call and
   * returns it, between the exception service's BeforeBodyProcess and AfterFinalizerProcess calls.
   */
  using System;
  using GalroRio;
  using AIPortableService2;
  using PGPortableUISettingsProvider2;
  using SolneDex;
  using XAButton1;
  using PGDictionaryPage3;

  namespace PGXamarinDictionaryPageSkin4
  {
    public class CVariantButtonSkinManager: AButtonSkinManager
    {

      public override AButtonSkin ButtonSkinGet  ()  
      {
        const string cMethodName= "ButtonSkinGet()";
        IExceptionHandle lObject= this;

        AButtonSkin lReturnValue= null;

        CException lException= null;
        CException lCompositeException= null;
        Exception lFinalizerException= null;
        try
        {
          CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.METHOD, lObject, typeof(CVariantButtonSkinManager), cMethodName, ref lCompositeException);
     
          lReturnValue= new UCVariantButtonSkin();
        }
        catch(Exception lMethodException)
        {
          // Any failure, including one from the skin constructor, is wrapped into a CException,
          // which the finally block checks to decide whether to dispose the result.
          lException= CExceptionService.MethodExceptionCreate(lObject, lMethodException);
     
        }
        finally
        {
          try
          {
            // Errors from disposing are added to the composite exception, while an error from
            // opening it is kept apart; both, with the method exception, reach
            // AfterFinalizerProcess before the value is returned.
            lCompositeException= CExceptionService.CompositeExceptionOpen();
            try
            {
              if (lException != null)
                CExceptionService.ObjectDispose(lReturnValue, true);
            }
            catch(Exception lDisposeException)
            {
              CExceptionService.CompositeExceptionElementAdd(lCompositeException, lDisposeException);
            }
          }
          catch(Exception lFinalizeException)
          {
            lFinalizerException= lFinalizeException;
          }
          CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.METHOD, lObject, lException, lCompositeException, lFinalizerException, null);
     
        }
        return lReturnValue;
        
      }
    }

  }
