/*
 * Fills the end of the navigator region with the normal list-item background and a thin strip
 * across its top that shows the border color or stays transparent. The constructor creates that
 * strip, SettingsApply colors it, FixedHeightGet reports the row height from the size provider,
 * and Resize stretches the strip across the top. Every member runs its body between
 * CExceptionService.BeforeBodyProcess and AfterBodyProcess. A thrown exception is caught, stored
 * and passed to AfterBodyProcess rather than rethrown directly.
 */
using GalroRio;
using SolneDex;
using PGPortableUISettingsProvider2;
using System;

namespace PGXamarinNavigatorSkin3
{
   using AIPortableService2;
   using PGLocalizationConstManager1;
   using GarviViaCommonLogic1;
   using GarviViaCommonLogicDecl1;

   /// <summary>
   /// Filler at the end of the navigator region with an optional top border
   /// </summary>
   internal class UCFiller : CContainer
   {
      /// <summary>Top border of the filler</summary>
      private Xamarin.Forms.BoxView mclsBorder;

      /// <summary>
      /// Colors are read once here for the background. SettingsApply and Resize rely on the border
      /// BoxView created in this constructor.
      /// </summary>
      public UCFiller() : base()
      {
         IExceptionHandle lclsHandle = this;
         object[,] lParameters = null;
         Exception lclsError = null;
         CException lclsOuterException = null;
         CException lclsBodyException = null;
         try
         {
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, lclsHandle, typeof(UCFiller), "UCFiller()", ref lclsBodyException);
            SNavigatorColors lclsColors = CColorProvider.NavigatorColorsGet();
            Background = lclsColors.ListItem.Normal.Background.Value;

            mclsBorder = new Xamarin.Forms.BoxView();
            // The border is added as a child so that Resize can position it inside this container.
            ChildAppend(mclsBorder);
         }
         catch (Exception lclsException)
         {
            // The exception is kept in lclsError so that AfterBodyProcess, which runs on both
            // paths, receives it.
            lclsError = lclsException;
         }
         CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, lclsHandle, lclsError, lclsBodyException, lParameters, lclsOuterException);
      }
      ///<summary>Is called when need to apply change settings</summary>
      /// 
      /// <param name="iHasFillerBorder">Does user want to show navigator filler top border</param>
      public void SettingsApply(bool iHasFillerBorder)
      {
         IExceptionHandle lclsHandle = this;
         // These name/value pairs are passed to AfterBodyProcess along with any error.
         object[,] lParameters = new object[,] { { "iHasFillerBorder", iHasFillerBorder }, };
         Exception lclsError = null;
         CException lclsOuterException = null;
         CException lclsBodyException = null;
         try
         {
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, lclsHandle, typeof(UCFiller), "SettingsApply(System.Boolean)", ref lclsBodyException);

            // Colors are fetched on each call, so a later call picks up whatever the color
            // provider returns then.
            SNavigatorColors lclsColors = CColorProvider.NavigatorColorsGet();

            if (iHasFillerBorder) 
            {
               mclsBorder.BackgroundColor = Xamarin.Forms.Color.FromUint(lclsColors.Border.Normal.Background.Value);
            }
            else
            {
               // A transparent border still has its strip sized by Resize, so the filler's layout
               // is the same whether or not the border is shown.
               mclsBorder.BackgroundColor = Xamarin.Forms.Color.Transparent;
            }
         }
         catch (Exception lclsException)
         {
            lclsError = lclsException;
         }
         CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, lclsHandle, lclsError, lclsBodyException, lParameters, lclsOuterException);
      }

      /// <summary>
      /// Is called to get fixed height for filler
      /// </summary>
      public double FixedHeightGet()
      {
         IExceptionHandle lclsHandle = this;
         object[,] lParameters = null;
         Exception lclsError = null;
         CException lclsOuterException = null;
         CException lclsBodyException = null;
         double lResult = default(double);
         try
         {
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, lclsHandle, typeof(UCFiller), "FixedHeightGet()", ref lclsBodyException);
            // When the size lookup throws and control reaches the return, lResult keeps its
            // default of 0.
            lResult = CSizeProvider.NavigatorSkinSizesGet().FillerRowHeight;
         }
         catch (Exception lclsException)
         {
            lclsError = lclsException;
         }
         CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, lclsHandle, lclsError, lclsBodyException, lParameters, lclsOuterException);
         return lResult;
      }

      /// <summary>
      /// Is called to get min with
      /// </summary>
      public double MinWidthGet()
      {
         IExceptionHandle lclsHandle = this;
         object[,] lParameters = null;
         Exception lclsError = null;
         CException lclsOuterException = null;
         CException lclsBodyException = null;
         double lResult = default(double);
         try
         {
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, lclsHandle, typeof(UCFiller), "MinWidthGet()", ref lclsBodyException);
         }
         catch (Exception lclsException)
         {
            lclsError = lclsException;
         }
         CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, lclsHandle, lclsError, lclsBodyException, lParameters, lclsOuterException);
         return lResult;
      }

      /// <summary>
      /// Resize and reposition control.
      /// </summary>
      public override void Resize(double iWidth, double iHeight)
      {
         IExceptionHandle lclsHandle = this;
         object[,] lParameters = new object[,] { { "iWidth", iWidth }, { "iHeight", iHeight }, };
         Exception lclsError = null;
         CException lclsOuterException = null;
         CException lclsBodyException = null;
         try
         {
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, lclsHandle, typeof(UCFiller), "Resize(System.Double, System.Double)", ref lclsBodyException);
            // The strip sits at the top-left corner at full width, and its height is capped by the
            // available height. For example, with a border height of 1, an iHeight of 40 gives 1
            // and an iHeight of 0.5 gives 0.5.
            mclsBorder.SizeAndPositionSet(0, 0, iWidth, Math.Min(CSizeProvider.NavigatorSkinSizesGet().BorderHeight, iHeight));
         }
         catch (Exception lclsException)
         {
            lclsError = lclsException;
         }
         CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, lclsHandle, lclsError, lclsBodyException, lParameters, lclsOuterException);
      }
   }
}
