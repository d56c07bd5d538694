using GalroRio;
using SolneDex;
using PGPortableUISettingsProvider2;
using System;
using XAButton1;

namespace PGXamarinNavigatorSkin3
{

   /// <summary>
   /// App should not know skin implementation !!!INTERNAL class!!!. 
   /// This skin manager class is used to create skin controls
   /// </summary>
   internal class CNavigatorButtonItemSkinManager : AButtonSkinManager
   {
      /// <summary>
      /// Is called to get skin control for button
      /// </summary>
      public override AButtonSkin ButtonSkinGet()
      {
         IExceptionHandle lclsHandle = this;
         object[,] lParameters = null;
         Exception lclsError = null;
         CException lclsOuterException = null;
         CException lclsBodyException = null;
         AButtonSkin lResult = default(AButtonSkin);
         try
         {
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, lclsHandle, typeof(CNavigatorButtonItemSkinManager), "ButtonSkinGet()", ref lclsBodyException);
            // Each call builds a new UCNavigatorButtonItem, so no skin instance is shared between
            // buttons.
            lResult = new UCNavigatorButtonItem();
         }
         catch (Exception lclsException)
         {
            lclsError = lclsException;
         }
         // If building the skin throws, the error goes to the exception service and the method
         // returns null, so callers must be ready for a null skin.
         CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, lclsHandle, lclsError, lclsBodyException, lParameters, lclsOuterException);

         return lResult;
      }
   }
}
