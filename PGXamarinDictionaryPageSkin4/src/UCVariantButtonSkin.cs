  /*
   * A button skin that shows one centered, word-wrapped text label, styled from the dictionary
   * page's color, font and size providers. SettingsApply takes the caption as a string, creates
   * the label on first use and updates its text. Resize and MinWidthGet then measure that label,
   * so they rely on SettingsApply having run first. The label is the only shared state: it is
   * created lazily, its errors go through Handler_OnErrorOccurred, and ChildObjectsDispose
   * releases it and clears the field. Every member runs its body between BeforeBodyProcess and
   * AfterBodyProcess, which receives any caught exception.
   */
  using System;

  using GalroRio;
  using SolneDex;
  using AIPortableService2;
  using XAButton1;
  using XALabel1;
  using PGPortableUISettingsProvider2;
  using PGDictionaryPage3;

  namespace PGXamarinDictionaryPageSkin4
  {
    public class UCVariantButtonSkin: AButtonSkin, IChildObjectsDisposeMethod
    {
      /// <summary>
      /// The caption label; null until the first SettingsApply, and null again after
      /// ChildObjectsDispose.
      /// </summary>
      private UCLabel mclsText;

      /// <summary>
      /// Does no setup of its own; the label is built later by SettingsApply, so a fresh skin has
      /// no child.
      /// </summary>
      public UCVariantButtonSkin  ()  
      {
        const string cMethodName= "UCVariantButtonSkin()";
        IExceptionHandle lObject= this;

        Exception lException= null;
        CException lCompositeException= null;
        try
        {
          CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CONSTRUCTOR, lObject, typeof(UCVariantButtonSkin), cMethodName, ref lCompositeException);
     
        }
        catch(Exception lMethodException)
        {
          lException= lMethodException;
     
        }
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CONSTRUCTOR, lObject, lException, lCompositeException, null, null);
       
      }

      public override void SettingsApply  (object iSkinSettings)  
      {
        const string cMethodName= "SettingsApply(System.Object)";
        IExceptionHandle lObject= this;
        object[,] lParameters= new object[,]{{"iSkinSettings", iSkinSettings}};

        Exception lException= null;
        CException lCompositeException= null;
        try
        {
          CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.METHOD, lObject, typeof(UCVariantButtonSkin), cMethodName, ref lCompositeException);
     
          SDictionaryPageColors lSkinSettings= CColorProvider.DictionaryPageColors2Get();

          // The background changes only when the color settings carry a value; otherwise the skin
          // keeps its current Background.
          if (lSkinSettings.TestAnswerVariantColorSettings.Background.HasValue)
            Background= lSkinSettings.TestAnswerVariantColorSettings.Background.Value;
          
          // Creating the label only while the field is null keeps repeated calls from appending a
          // second child, and rebuilds it after ChildObjectsDispose has cleared the field.
          if (mclsText == null)
          {
            mclsText= (UCLabel) CUserInterface.TextBlockCreate();
            // Label errors are routed to Handler_OnErrorOccurred, which reports them with this
            // skin as sender.
            mclsText.OnErrorOccurred+= this.Handler_OnErrorOccurred;

            CColorManager.ColorSettingsApply(mclsText, lSkinSettings.TestAnswerVariantColorSettings);
            mclsText.LineBreakMode= Xamarin.Forms.LineBreakMode.WordWrap;
            mclsText.HorizontalTextAlignment= Xamarin.Forms.TextAlignment.Center;

            ChildAppend(mclsText);
          }

          // The settings object must be the caption string; any other type throws
          // InvalidCastException here, which the catch records before the text is touched.
          string lText= (string) iSkinSettings;

          if (lText != mclsText.Text)
            mclsText.Text= lText;
          else
          {
            // When the text is unchanged, it is set to a different value and back, so the label
            // gets two real changes rather than an assignment of the value it already holds; for
            // "cat" it briefly holds "catcat" and then "cat".
            mclsText.Text= lText + lText;
            mclsText.Text= lText;
          }

          mclsText.HorizontalTextAlignment= Xamarin.Forms.TextAlignment.Center;

        }
        catch(Exception lMethodException)
        {
          lException= lMethodException;
     
        }
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.METHOD, lObject, lException, lCompositeException, lParameters, null);
       
      }

      /// <summary>
      /// Returns null in every case: nothing is assigned to the return value, so the caption given
      /// to SettingsApply is not read back.
      /// </summary>
      public override object SettingsGet  ()  
      {
        const string cMethodName= "SettingsGet()";
        IExceptionHandle lObject= this;
        object lReturnValue= null;
        Exception lException= null;
        CException lCompositeException= null;
        try
        {
          CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.METHOD, lObject, typeof(UCVariantButtonSkin), cMethodName, ref lCompositeException);
     
        }
        catch(Exception lMethodException)
        {
          lException= lMethodException;
     
        }
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.METHOD, lObject, lException, lCompositeException, null, null);
       return lReturnValue;
      }

      /// <summary>
      /// Returns 0 whatever the state of the skin; the body reads neither the label nor the size
      /// provider.
      /// </summary>
      public override double FixedHeightGet  ()  
      {
        const string cMethodName= "FixedHeightGet()";
        IExceptionHandle lObject= this;

        double lReturnValue= 0;

        Exception lException= null;
        CException lCompositeException= null;
        try
        {
          CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.METHOD, lObject, typeof(UCVariantButtonSkin), cMethodName, ref lCompositeException);
     
          lReturnValue= 0;
        }
        catch(Exception lMethodException)
        {
          lException= lMethodException;
     
        }
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.METHOD, lObject, lException, lCompositeException, null, null);
        return lReturnValue;
        
      }

      /// <summary>
      /// Lays the label out inside the given button size; mclsText must already exist, since
      /// TextHeightGet is called on it after the variant font is applied.
      /// </summary>
      public override void Resize  (double iWidth, double iHeight)  
      {
        const string cMethodName= "Resize(System.Double, System.Double)";
        IExceptionHandle lObject= this;
        object[,] lParameters= new object[,]{{"iWidth", iWidth}, {"iHeight", iHeight}};

        Exception lException= null;
        CException lCompositeException= null;
        try
        {
          CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.METHOD, lObject, typeof(UCVariantButtonSkin), cMethodName, ref lCompositeException);
     
          SDictionaryPageSkinSizes lSkinSizes= CSizeProvider.DictionaryPageSkinSizes2Get();
          SDictionaryPageFonts lFonts=  CFontProvider.DictionaryPageFontsGet();

          CFontManager.FontSettingsApply(mclsText, lFonts.TestAnswerVariantFont);

          double lLeft= lSkinSizes.TestAnswerVariantTextOffset.Left.Value;

          SRect lRect= default(SRect);
          // Text width is the button width minus both horizontal offsets, e.g. 200 - 12 - 8 = 180;
          // Left and Right are nullable, and .Value throws InvalidOperationException if either is
          // unset, which ends in the catch.
          lRect.Width= iWidth - lSkinSizes.TestAnswerVariantTextOffset.Left.Value -  lSkinSizes.TestAnswerVariantTextOffset.Right.Value;
          lRect.Height= mclsText.TextHeightGet(lRect.Width);

          // Centers the text vertically, rounding down: with height 60 and text height 37, Top is
          // Math.Floor(11.5) = 11; text taller than the button gives a negative Top.
          lRect.Top= Math.Floor(0.5 * (iHeight - lRect.Height));
          lRect.Left= lSkinSizes.TestAnswerVariantTextOffset.Left.Value;

          mclsText.SizeAndPositionSet(lRect);
        }
        catch(Exception lMethodException)
        {
          lException= lMethodException;
     
        }
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.METHOD, lObject, lException, lCompositeException, lParameters, null);
       
      }

      /// <summary>
      /// The body runs only the framing calls, so neither the button state nor the toggle flag
      /// changes the skin's look.
      /// </summary>
      public override void StateChange  (ButtonStatesEnum iState, bool iIsToggled)  
      {
        const string cMethodName= "StateChange(AIPortableService2.ButtonStatesEnum, System.Boolean)";
        IExceptionHandle lObject= this;
        object[,] lParameters= new object[,]{{"iState", iState}, {"iIsToggled", iIsToggled}};

        Exception lException= null;
        CException lCompositeException= null;
        try
        {
          CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.METHOD, lObject, typeof(UCVariantButtonSkin), cMethodName, ref lCompositeException);
     
        }
        catch(Exception lMethodException)
        {
          lException= lMethodException;
     
        }
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.METHOD, lObject, lException, lCompositeException, lParameters, null);
       
      }

      /// <summary>
      /// Returns the measured text width plus both horizontal offsets, e.g. 120 + 12 + 8 = 140;
      /// like Resize, it needs the label from SettingsApply and applies the font first so the
      /// measurement uses it.
      /// </summary>
      public override double MinWidthGet  ()  
      {
        const string cMethodName= "MinWidthGet()";
        IExceptionHandle lObject= this;

        double lReturnValue= 0;

        Exception lException= null;
        CException lCompositeException= null;
        try
        {
          CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.METHOD, lObject, typeof(UCVariantButtonSkin), cMethodName, ref lCompositeException);
     
          SDictionaryPageSkinSizes lSkinSizes= CSizeProvider.DictionaryPageSkinSizes2Get();
          SDictionaryPageFonts lFonts=  CFontProvider.DictionaryPageFontsGet();

          CFontManager.FontSettingsApply(mclsText, lFonts.TestAnswerVariantFont);
          lReturnValue= mclsText.TextWidthGet() +lSkinSizes.TestAnswerVariantTextOffset.Left.Value +  lSkinSizes.TestAnswerVariantTextOffset.Right.Value;

        }
        catch(Exception lMethodException)
        {
          lException= lMethodException;
     
        }
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.METHOD, lObject, lException, lCompositeException, null, null);
        return lReturnValue;
        
      }

      #region Обработчики событий
        /// <summary>
        /// Receives errors raised by the label and passes them on through
        /// OnErrorOccurredNotIsolationHandle with this skin as sender, so the label's failures
        /// surface as this skin's.
        /// </summary>
        private void Handler_OnErrorOccurred  (IExceptionHandle iSender, CException iException)  
        {
          const string cMethodName= "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";
          IExceptionHandle lObject= this;
          object[,] lParameters= new object[,]{{"iSender", iSender}, {"iException", iException}};

          Exception lException= null;
          CException lCompositeException= null;
          try
          {
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EVENT_HANDLER, lObject, typeof(UCVariantButtonSkin), cMethodName, ref lCompositeException);
       
            CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
          }
          catch(Exception lMethodException)
          {
            lException= lMethodException;
       
          }
          CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EVENT_HANDLER, lObject, lException, lCompositeException, lParameters, null);
         
        }

      #endregion
 
      #region IChildObjectsDisposeMethod

        /// <summary>
        /// Releases the label and then sets the field to null, so a later SettingsApply builds a
        /// new one instead of reusing the disposed label.
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose  ()  
        {
          const string cMethodName= "IChildObjectsDisposeMethod.ChildObjectsDispose()";
          IExceptionHandle lObject= this;

          Exception lException= null;
          CException lCompositeException= null;
          try
          {
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CHILD_OBJECTS_DISPOSE, lObject, typeof(UCVariantButtonSkin), cMethodName, ref lCompositeException);
       
            CExceptionService.ObjectDispose(mclsText, true);
            mclsText= null;
          }
          catch(Exception lMethodException)
          {
            lException= lMethodException;
       
          }
          CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CHILD_OBJECTS_DISPOSE, lObject, lException, lCompositeException, null, null);
         
        }

      #endregion
    }
  }
