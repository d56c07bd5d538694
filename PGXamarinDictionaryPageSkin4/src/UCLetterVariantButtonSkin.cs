/*
 * Draws a button as one centred, word-wrapped label whose text is the string passed to
 * SettingsApply. SettingsApply creates the label on its first call, adds it as a child, colours it
 * and sets its text. Resize applies the font and places the label, and MinWidthGet measures it;
 * both read mclsText, which only SettingsApply creates, so SettingsApply has to run first.
 * ChildObjectsDispose releases the label and clears the field. Every method runs its body between
 * CExceptionService.BeforeBodyProcess and AfterBodyProcess, catching any exception into a local
 * and handing it to AfterBodyProcess instead of letting it escape.
 */
using GalroRio;
using PGXamarinDictionaryPageSkin4;
using System;
#region Generator's using
using Xamarin.Forms;
#endregion Generator's using
namespace PGXamarinDictionaryPageSkin4
{
    /// <summary>
    /// Class describes UCLetterVariantButtonSkin.
    /// </summary>
    public class UCLetterVariantButtonSkin : XAButton1.AButtonSkin, IChildObjectsDisposeMethod
	{
    /// <summary>
    /// Constructor of class.
    /// </summary>
    public UCLetterVariantButtonSkin()
	{
		// <GenerateMethodData>
		IExceptionHandle vclsSender = this;
		// The constructor takes no arguments, so there is no name/value table to hand to
		// AfterBodyProcess.
		object[,] vrefParameters = null;
		Type vrefTypeOfCurrentObject = typeof( UCLetterVariantButtonSkin );
		// This text names the method to the exception service; it has to match the real signature
		// by hand.
		const String vcprefSignatureAsString = "UCLetterVariantButtonSkin()";
		// Holds any exception thrown in the try block; it stays null on success and is passed to
		// AfterBodyProcess instead of being rethrown here.
		Exception vlocalExceptionObject = null;
		CException vlocalOwnerCExceptionObject = null;
		// BeforeBodyProcess fills this by ref, and it is handed back unchanged to
		// AfterBodyProcess, pairing the two calls.
		CException vrestoreException = null;
		GalroRio.CException vniOwner = null;
		// </GenerateMethodData>
		try
		{
		// The constructor body holds only this call, so a new skin has no label until
		// SettingsApply runs.
		GalroRio.CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.CtorWithoutManualHandle, vclsSender, vrefTypeOfCurrentObject, vcprefSignatureAsString, ref vrestoreException );

	}   // BODY OF METHOD. // !!!


		// <GenerateMethodFinalizationForException>
		catch( Exception vrefException )
		{
			vlocalExceptionObject = vrefException;
		}

	   // This runs after the try/catch both on success and on failure; the exception, if any,
	   // arrives only through vlocalExceptionObject.
	   GalroRio.CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.CtorWithoutManualHandle, vclsSender, vlocalExceptionObject, vrestoreException, vrefParameters, vniOwner );
		// </GenerateMethodFinalizationForException>
    }

    /// <summary>
    /// Method applies current settings.
    /// </summary>
    public override void SettingsApply( Object iSkinSettings )
    {
		// <GenerateMethodData>
		IExceptionHandle vclsSender = this;
		// Each row pairs an argument name with its value, and AfterBodyProcess receives the table
		// together with any caught exception.
		object[,] vrefParameters = new object[,]
				{
					{ "iSkinSettings", iSkinSettings }
				};
		Type vrefTypeOfCurrentObject = typeof( UCLetterVariantButtonSkin );
		const String vcprefSignatureAsString = "SettingsApply(System.Object)";
		Exception vlocalExceptionObject = null;
		CException vlocalOwnerCExceptionObject = null;
		CException vrestoreException = null;
		GalroRio.CException vniOwner = null;
		// </GenerateMethodData>
		try
		{
		GalroRio.CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.General, vclsSender, vrefTypeOfCurrentObject, vcprefSignatureAsString, ref vrestoreException );

			// Colours are read again on every call, so a later SettingsApply picks up changed
			// colour settings.
			PGPortableUISettingsProvider2.SDictionaryPageColors vrefColors = PGPortableUISettingsProvider2.CColorProvider.DictionaryPageColors2Get();
			// Background is nullable here; when it is unset the button keeps whatever background
			// it already has.
			if( vrefColors.TestLetterVariantColorSettings.Background != null )
			{
			this.Background = vrefColors.TestLetterVariantColorSettings.Background.Value;
			}
			// The label is built only once, so later calls do not add a second child or subscribe
			// the error handler twice.
			if( this.mclsText == null )
			{
				this.mclsText = (XALabel1.UCLabel)SolneDex.CUserInterface.TextBlockCreate();
				// Errors raised by the label are sent to Handler_OnErrorOccurred, which passes
				// them to the exception service.
				this.mclsText.OnErrorOccurred += new OnErrorOccurredDelegate( this.Handler_OnErrorOccurred );
				SolneDex.CColorManager.ColorSettingsApply( this.mclsText, vrefColors.TestLetterVariantColorSettings );
				this.mclsText.LineBreakMode = LineBreakMode.WordWrap;
				this.mclsText.HorizontalTextAlignment = TextAlignment.Center;
				// The label is attached as a child of the button skin, which Resize then positions
				// inside.
				this.ChildAppend( this.mclsText );
			}
			// iSkinSettings must be a String or null; any other type throws InvalidCastException,
			// which is caught below, and the label text stays as it was.
			String vstrMultiplier = (String) iSkinSettings;
			// A new value is assigned directly; an equal value takes the else branch.
			if( vstrMultiplier != this.mclsText.Text )
			{
				this.mclsText.Text = vstrMultiplier;
			}
			else
			{
				// Setting a different value and then the same one makes Text really change twice,
				// because a Xamarin.Forms property raises a change only when the value differs.
				// For example "A" becomes "AA" and then "A" again. For null, null + null gives "",
				// and the text then returns to null.
				this.mclsText.Text = vstrMultiplier + vstrMultiplier;
				this.mclsText.Text = vstrMultiplier;
			}
			// The centring is set again on every call, not only when the label is created.
			this.mclsText.HorizontalTextAlignment = TextAlignment.Center;

	}   // BODY OF METHOD. // !!!


		// <GenerateMethodFinalizationForException>
		catch( Exception vrefException )
		{
			vlocalExceptionObject = vrefException;
		}

	   GalroRio.CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.General, vclsSender, vlocalExceptionObject, vrestoreException, vrefParameters, vniOwner );
		// </GenerateMethodFinalizationForException>
    }

    /// <summary>
    /// Method returns current settings.
    /// </summary>
    public override object SettingsGet()
    {
		// <GenerateMethodData>
		IExceptionHandle vclsSender = this;
		// SettingsGet takes no arguments and keeps no settings; it returns null on every path.
		object[,] vrefParameters = null;
		Type vrefTypeOfCurrentObject = typeof( UCLetterVariantButtonSkin );
		const String vcprefSignatureAsString = "SettingsGet()";
		Exception vlocalExceptionObject = null;
		CException vlocalOwnerCExceptionObject = null;
		CException vrestoreException = null;
		GalroRio.CException vniOwner = null;
		// </GenerateMethodData>
		try
		{
		GalroRio.CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.General, vclsSender, vrefTypeOfCurrentObject, vcprefSignatureAsString, ref vrestoreException );

	}   // BODY OF METHOD. // !!!


		// <GenerateMethodFinalizationForException>
		catch( Exception vrefException )
		{
			vlocalExceptionObject = vrefException;
		}

	   GalroRio.CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.General, vclsSender, vlocalExceptionObject, vrestoreException, vrefParameters, vniOwner );
		// </GenerateMethodFinalizationForException>
		return null;
    }

    /// <summary>
    /// Method returns fixed height of control. (0 - not fixed.)
    /// </summary>
    public override double FixedHeightGet()
    {
		// <GenerateMethodData>
		IExceptionHandle vclsSender = this;
		object[,] vrefParameters = null;
		Type vrefTypeOfCurrentObject = typeof( UCLetterVariantButtonSkin );
		const String vcprefSignatureAsString = "FixedHeightGet()";
		// Starts at 0, so 0 is also what is returned if an exception is caught.
		double vresult = 0;
		Exception vlocalExceptionObject = null;
		CException vlocalOwnerCExceptionObject = null;
		CException vrestoreException = null;
		GalroRio.CException vniOwner = null;
		// </GenerateMethodData>
		try
		{
		GalroRio.CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.General, vclsSender, vrefTypeOfCurrentObject, vcprefSignatureAsString, ref vrestoreException );

			// 0 means the height is not fixed, so the layout decides the height.
			vresult = 0;

	}   // BODY OF METHOD. // !!!


		// <GenerateMethodFinalizationForException>
		catch( Exception vrefException )
		{
			vlocalExceptionObject = vrefException;
		}

	   GalroRio.CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.General, vclsSender, vlocalExceptionObject, vrestoreException, vrefParameters, vniOwner );
		// </GenerateMethodFinalizationForException>
		return vresult;
    }

    /// <summary>
    /// Method resize control.
    /// </summary>
    public override void Resize(double iWidth, double iHeight)
    {
		// <GenerateMethodData>
		IExceptionHandle vclsSender = this;
		// Both dimensions go to AfterBodyProcess along with any caught exception.
		object[,] vrefParameters = new object[,]
				{
					{ "iWidth", iWidth },
					{ "iHeight", iHeight }
				};
		Type vrefTypeOfCurrentObject = typeof( UCLetterVariantButtonSkin );
		const String vcprefSignatureAsString = "Resize(System.Double, System.Double)";
		Exception vlocalExceptionObject = null;
		CException vlocalOwnerCExceptionObject = null;
		CException vrestoreException = null;
		GalroRio.CException vniOwner = null;
		// </GenerateMethodData>
		try
		{
		GalroRio.CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.General, vclsSender, vrefTypeOfCurrentObject, vcprefSignatureAsString, ref vrestoreException );

			// Offsets are read on every resize; Left.Value and Right.Value throw if either offset
			// is unset, and the exception is caught below.
			PGPortableUISettingsProvider2.SDictionaryPageSkinSizes vrefSkinSizes = PGPortableUISettingsProvider2.CSizeProvider.DictionaryPageSkinSizes2Get();
			PGPortableUISettingsProvider2.SDictionaryPageFonts vrefSkinFonts = PGPortableUISettingsProvider2.CFontProvider.DictionaryPageFontsGet();
			// The font is applied before measuring, because TextHeightGet depends on the label's
			// current font.
			SolneDex.CFontManager.FontSettingsApply( this.mclsText, vrefSkinFonts.TestLetterVariantFont );
			AIPortableService2.SRect vrefTextRect = new AIPortableService2.SRect();
			// The text width is the button width minus both horizontal offsets; for example, 100 -
			// 8 - 8 = 84.
			vrefTextRect.Width = iWidth - vrefSkinSizes.TestLetterVariantTextOffset.Left.Value - vrefSkinSizes.TestLetterVariantTextOffset.Right.Value;
			// The height is measured for the wrapped text at that width, so a narrower button
			// gives a taller label.
			vrefTextRect.Height = SolneDex.CExtensions.TextHeightGet( this.mclsText, vrefTextRect.Width );
			// The label is centred vertically and rounded down to whole units; for example, height
			// 50 and text height 21 give floor(14.5) = 14. Text taller than the button gives a
			// negative Top.
			vrefTextRect.Top = System.Math.Floor( 0.5 * ( iHeight - vrefTextRect.Height ) );
			// Only the left offset is used for Left; the right offset was already taken off the
			// width.
			vrefTextRect.Left = vrefSkinSizes.TestLetterVariantTextOffset.Left.Value;
			// The computed rectangle is written to the label in one call, after every field has
			// been set.
			SolneDex.CExtensions.SizeAndPositionSet( this.mclsText, vrefTextRect );

	}   // BODY OF METHOD. // !!!


		// <GenerateMethodFinalizationForException>
		catch( Exception vrefException )
		{
			vlocalExceptionObject = vrefException;
		}

	   GalroRio.CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.General, vclsSender, vlocalExceptionObject, vrestoreException, vrefParameters, vniOwner );
		// </GenerateMethodFinalizationForException>
    }

    /// <summary>
    /// Method changes control state.
    /// </summary>
    public override void StateChange( AIPortableService2.ButtonStatesEnum iState, bool iIsToggled )
    {
		// <GenerateMethodData>
		IExceptionHandle vclsSender = this;
		// The state and toggle flag are recorded only for error reporting; the body does not use
		// them.
		object[,] vrefParameters = new object[,]
				{
					{ "iState", iState },
					{ "iIsToggled", iIsToggled }
				};
		Type vrefTypeOfCurrentObject = typeof( UCLetterVariantButtonSkin );
		const String vcprefSignatureAsString = "StateChange(AIPortableService2.ButtonStatesEnum, System.Boolean)";
		Exception vlocalExceptionObject = null;
		CException vlocalOwnerCExceptionObject = null;
		CException vrestoreException = null;
		GalroRio.CException vniOwner = null;
		// </GenerateMethodData>
		try
		{
		// The body is empty, so pressed, disabled and toggled states all look the same as the
		// normal state.
		GalroRio.CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.General, vclsSender, vrefTypeOfCurrentObject, vcprefSignatureAsString, ref vrestoreException );

	}   // BODY OF METHOD. // !!!


		// <GenerateMethodFinalizationForException>
		catch( Exception vrefException )
		{
			vlocalExceptionObject = vrefException;
		}

	   GalroRio.CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.General, vclsSender, vlocalExceptionObject, vrestoreException, vrefParameters, vniOwner );
		// </GenerateMethodFinalizationForException>
    }

    /// <summary>
    /// Method returns current minimum width of control.
    /// </summary>
    public override double MinWidthGet()
    {
		// <GenerateMethodData>
		IExceptionHandle vclsSender = this;
		// No arguments, so no parameter table.
		object[,] vrefParameters = null;
		Type vrefTypeOfCurrentObject = typeof( UCLetterVariantButtonSkin );
		const String vcprefSignatureAsString = "MinWidthGet()";
		// Stays 0 if measuring fails, so a failed call reports a minimum width of zero.
		double vresult = 0;
		Exception vlocalExceptionObject = null;
		CException vlocalOwnerCExceptionObject = null;
		CException vrestoreException = null;
		GalroRio.CException vniOwner = null;
		// </GenerateMethodData>
		try
		{
		GalroRio.CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.General, vclsSender, vrefTypeOfCurrentObject, vcprefSignatureAsString, ref vrestoreException );

			// The same offsets as in Resize, so the minimum width matches the layout that Resize
			// produces.
			PGPortableUISettingsProvider2.SDictionaryPageSkinSizes vrefSkinSizes = PGPortableUISettingsProvider2.CSizeProvider.DictionaryPageSkinSizes2Get();
			// Text width plus both offsets; for example, 40 + 8 + 8 = 56. The label carries the
			// font only after Resize has run, so before that it is measured in its default font.
			vresult = SolneDex.CExtensions.TextWidthGet( this.mclsText ) + vrefSkinSizes.TestLetterVariantTextOffset.Left.Value + vrefSkinSizes.TestLetterVariantTextOffset.Right.Value;

	}   // BODY OF METHOD. // !!!


		// <GenerateMethodFinalizationForException>
		catch( Exception vrefException )
		{
			vlocalExceptionObject = vrefException;
		}

	   GalroRio.CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.General, vclsSender, vlocalExceptionObject, vrestoreException, vrefParameters, vniOwner );
		// </GenerateMethodFinalizationForException>
		return vresult;
    }

		// <GenerateMethodForErrorHandle>
		private void Handler_OnErrorOccurred( IExceptionHandle iSender, CException iException )
		{
			// <GenerateMethodData>
			IExceptionHandle vclsSender = this;
			// The sender and the error both go to AfterBodyProcess if this handler itself fails.
			object[,] vrefParameters = new object[,]
				{
					{ "iSender", iSender },
					{ "iException", iException }
				};
			// A separate ErrorHandle mode is used for this method, so a failure while reporting is
			// handled apart from ordinary method failures.
			Type vrefTypeOfCurrentObject = typeof( UCLetterVariantButtonSkin );
			const String vcprefSignatureAsString = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";
			Exception vlocalExceptionObject = null;
			CException vlocalOwnerCExceptionObject = null;
			CException vrestoreException = null;
			GalroRio.CException vniOwner = null;
			// </GenerateMethodData>
			try
			{
			// <!--PhysicallyStart-->
			GalroRio.CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.ErrorHandle, vclsSender, vrefTypeOfCurrentObject, vcprefSignatureAsString, ref vrestoreException );
				// The label's exception is forwarded with this skin as the sender; iSender is not
				// used.
				GalroRio.CExceptionService.OnErrorOccurredNotIsolationHandle( this, iException );
				// <!--PhysicallyFinish-->
		}   // BODY OF METHOD. // !!!
		// <GenerateMethodFinalizationForException>
		catch( Exception vrefException )
		{
			vlocalExceptionObject = vrefException;
		}

	   GalroRio.CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.ErrorHandle, vclsSender, vlocalExceptionObject, vrestoreException, vrefParameters, vniOwner );
		// </GenerateMethodFinalizationForException>
		}
		// </GenerateMethodForErrorHandle>

		// <GenerateMethodForDisposing>
		#region IChildObjectsDisposeMethod implementation
		void IChildObjectsDisposeMethod.ChildObjectsDispose()
		{
			// <GenerateMethodData>
			IExceptionHandle vclsSender = this;
			// No arguments, so no parameter table.
			object[,] vrefParameters = null;
			Type vrefTypeOfCurrentObject = typeof( UCLetterVariantButtonSkin );
			const String vcprefSignatureAsString = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
			Exception vlocalExceptionObject = null;
			CException vlocalOwnerCExceptionObject = null;
			CException vrestoreException = null;
			GalroRio.CException vniOwner = null;
			// </GenerateMethodData>
			try
			{
			// <!--PhysicallyStart-->
			GalroRio.CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.Disposing, vclsSender, vrefTypeOfCurrentObject, vcprefSignatureAsString, ref vrestoreException );
			// The label is disposed through the exception service; the second argument is passed
			// as true.
			GalroRio.CExceptionService.ObjectDispose( this.mclsText, true );
			// Clearing the field means a later SettingsApply would build, colour and attach a new
			// label.
			this.mclsText = null;
			// <!--PhysicallyFinish-->
			}   // BODY OF METHOD. // !!!
			// <GenerateMethodFinalizationForException>
			catch( Exception vrefException )
			{
				// A failure while disposing is kept here and reported through AfterBodyProcess in
				// Disposing mode.
				vlocalExceptionObject = vrefException;
			}

	   GalroRio.CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.Disposing, vclsSender, vlocalExceptionObject, vrestoreException, vrefParameters, vniOwner );
			// </GenerateMethodFinalizationForException>
		}
		#endregion
		// </GenerateMethodForDisposing>

		/// <summary>
    /// Label that shows the variant text.
    /// </summary>
    private XALabel1.UCLabel mclsText;

	}	// class UCLetterVariantButtonSkin
}		// namespace PGXamarinDictionaryPageSkin4
