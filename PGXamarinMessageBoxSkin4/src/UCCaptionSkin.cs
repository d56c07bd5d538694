/*
 * Skin for the message box caption: it owns one word-wrapped label, centred both ways, that fills
 * the whole caption area. The overrides of the XAMessageBox2.ACaptionSkin base are its entry
 * points. SettingsApply puts the caption text in the label, and ColorsApply and Resize style it
 * from the settings providers. The size-logic members report a free width and a fixed height taken
 * from the provider's CaptionHeight. Every member wraps its body in the GalroRio BeforeBodyProcess
 * / AfterBodyProcess pair, so an exception from the body is caught, kept and handed to
 * AfterBodyProcess instead of leaving the method from the catch. ChildObjectsDispose releases the
 * label and clears the field, so it belongs after every other call.
 */
using System;

namespace PGXamarinMessageBoxSkin4
{
	/// <summary>
	/// The caption: a centred, word-wrapped label in the caption font and colours, the caption height
	/// high (as PGXamarinMessageBoxSkin2's caption block).
	/// </summary>
	public class UCCaptionSkin : XAMessageBox2.ACaptionSkin, GalroRio.IChildObjectsDisposeMethod
	{
		/// <summary>
		/// The one child label. The constructor creates and appends it, SettingsApply, ColorsApply
		/// and Resize write to it, and ChildObjectsDispose sets it to null; after that, those three
		/// methods would hit a null reference inside their try blocks.
		/// </summary>
		private XALabel1.UCLabel mclsCaptionBlock;

		/// <summary>
		/// Builds the label once. Text, colours, font and size all come later from SettingsApply,
		/// ColorsApply and Resize, so the label is blank and unsized until those run.
		/// </summary>
		public UCCaptionSkin()
		{
			// The locals below are the GalroRio wrapper state. The handle is this skin, and the
			// type and method name identify the call. The parameter array is null here since the
			// constructor takes none; it is passed to AfterBodyProcess with any caught exception.
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = null;
			Type lclsCurrentType = typeof(UCCaptionSkin);
			string lstrMethodName = "UCCaptionSkin()";
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				// Runs before the body with the Constructor kind. It may hand back an intermediate
				// exception through the out argument, which is passed on unchanged to
				// AfterBodyProcess.
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Constructor, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// The cast assumes the factory returns an XALabel1.UCLabel. Any other type throws
				// InvalidCastException, which the catch below keeps for AfterBodyProcess, leaving
				// the field null.
				this.mclsCaptionBlock = (XALabel1.UCLabel)SolneDex.CUserInterface.TextBlockCreate();
				// Subscribing before the label is appended means errors the label raises from here
				// on go to Handler_OnErrorOccurred.
				this.mclsCaptionBlock.OnErrorOccurred += Handler_OnErrorOccurred;
				// Word wrap lets a long caption break onto further lines within the caption area
				// instead of running past the width it is given.
				this.mclsCaptionBlock.LineBreakMode = Xamarin.Forms.LineBreakMode.WordWrap;
				this.mclsCaptionBlock.HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center;
				this.mclsCaptionBlock.VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center;
				// Appending makes the label a child of this skin; Resize later frames it at offset
				// 0,0.
				this.ChildAppend(this.mclsCaptionBlock);
			}
			catch (Exception exception)
			{
				// The exception is only stored, not rethrown here. The single AfterBodyProcess
				// call below is reached on both the normal and the failing path, and what happens
				// to the exception is decided there.
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Constructor, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);
		}

		/// <summary>
		/// Takes the caption text; the larrParameters entry below records it by name so
		/// AfterBodyProcess is given it along with any failure.
		/// </summary>
		public override void SettingsApply(string iCaption)
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = new object[,] { { "iCaption", iCaption } };
			Type lclsCurrentType = typeof(UCCaptionSkin);
			string lstrMethodName = "SettingsApply(System.String)";
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.MethodWithoutReturnValue, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// Only the text is set. Null or empty captions go to the label as given, and the
				// wrapping and centring set in the constructor apply to whatever text arrives.
				this.mclsCaptionBlock.Text = iCaption;
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.MethodWithoutReturnValue, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);
		}

		/// <summary>
		/// Colours the caption as the box's type has it.
		/// </summary>
		internal void ColorsApply(PGPortableUISettingsProvider2.SMessageBoxTypeColors iColors)
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = new object[,] { { "iColors", iColors } };
			Type lclsCurrentType = typeof(UCCaptionSkin);
			string lstrMethodName = "ColorsApply(PGPortableUISettingsProvider2.SMessageBoxTypeColors)";
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.MethodWithoutReturnValue, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// Only the caption part of the type colours is used here. The container skin takes
				// the text, caption-border and button colours from the same structure.
				SolneDex.CColorManager.ColorSettingsApply(this.mclsCaptionBlock, iColors.CaptionColors);
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.MethodWithoutReturnValue, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);
		}

		/// <summary>
		/// The label fills the caption; its text is centred in it.
		/// </summary>
		public override void Resize(double iWidth, double iHeight)
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = new object[,] { { "iWidth", iWidth }, { "iHeight", iHeight } };
			Type lclsCurrentType = typeof(UCCaptionSkin);
			string lstrMethodName = "Resize(System.Double, System.Double)";
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.MethodWithoutReturnValue, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// The caption fonts are read from the font provider on every resize rather than
				// once, so the label carries whatever the provider returned at the latest resize.
				SolneDex.CFontManager.FontSettingsApply(this.mclsCaptionBlock, PGPortableUISettingsProvider2.CFontProvider.MessageBoxFontsGet().CaptionFonts);
				// The label's frame is the whole caption area, from 0,0 to iWidth by iHeight. With
				// both alignments centred, a one-line caption in a 300 by 40 area sits around the
				// point 150,20.
				SolneDex.CExtensions.SizeAndPositionSet(this.mclsCaptionBlock, 0, 0, iWidth, iHeight);
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.MethodWithoutReturnValue, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);
		}

		#region size logic

		/// <summary>
		/// As wide as the box; as high as the message box sizes give the caption.
		/// </summary>
		public override bool IsFixedWidth()
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = null;
			Type lclsCurrentType = typeof(UCCaptionSkin);
			string lstrMethodName = "IsFixedWidth()";
			bool lclsResult = false;
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// False: the caption takes the width it is given, and this answer is paired with
				// FixedWidthGet's 0.
				lclsResult = false;
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);

			return lclsResult;
		}

		/// <summary>
		/// Pairs with FixedHeightGet: the caption claims a fixed height rather than one measured
		/// from its text.
		/// </summary>
		public override bool IsFixedHeight()
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = null;
			Type lclsCurrentType = typeof(UCCaptionSkin);
			string lstrMethodName = "IsFixedHeight()";
			bool lclsResult = false;
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// True, with FixedHeightGet giving CaptionHeight. Neither method looks at the
				// text, so the height does not grow when the caption wraps.
				lclsResult = true;
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);

			return lclsResult;
		}

		public override double FixedWidthGet()
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = null;
			Type lclsCurrentType = typeof(UCCaptionSkin);
			string lstrMethodName = "FixedWidthGet()";
			double lclsResult = 0;
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// A constant 0, returned alongside IsFixedWidth's false.
				lclsResult = 0;
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);

			return lclsResult;
		}

		public override double FixedHeightGet(double iWidth)
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = new object[,] { { "iWidth", iWidth } };
			Type lclsCurrentType = typeof(UCCaptionSkin);
			string lstrMethodName = "FixedHeightGet(System.Double)";
			double lclsResult = 0;
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// iWidth is ignored: the height is the provider's CaptionHeight at any width, read
				// fresh on each call, so a width of 200 or 600 gives the same value.
				lclsResult = PGPortableUISettingsProvider2.CSizeProvider.MessageBoxSkinSizesGet().CaptionHeight;
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);

			return lclsResult;
		}

		public override double MinWidthGet()
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = null;
			Type lclsCurrentType = typeof(UCCaptionSkin);
			string lstrMethodName = "MinWidthGet()";
			double lclsResult = 0;
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// Zero: the caption sets no lower bound on the width.
				lclsResult = 0;
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);

			return lclsResult;
		}

		public override double MinHeightGet(double iWidth)
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = new object[,] { { "iWidth", iWidth } };
			Type lclsCurrentType = typeof(UCCaptionSkin);
			string lstrMethodName = "MinHeightGet(System.Double)";
			double lclsResult = 0;
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// The same value as FixedHeightGet, CaptionHeight for any iWidth, so the minimum
				// and the fixed height always agree.
				lclsResult = PGPortableUISettingsProvider2.CSizeProvider.MessageBoxSkinSizesGet().CaptionHeight;
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);

			return lclsResult;
		}

		#endregion

		/// <summary>
		/// Receives errors raised by the label through the subscription made in the constructor.
		/// </summary>
		private void Handler_OnErrorOccurred(GalroRio.IExceptionHandle iSender, GalroRio.CException iException)
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = new object[,] { { "iSender", iSender }, { "iException", iException } };
			Type lclsCurrentType = typeof(UCCaptionSkin);
			string lstrMethodName = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.OnErrorOccurredEventHandler, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// Hands the label's exception to the GalroRio service with this skin as the
				// handle. The handler itself runs inside the wrapper with the
				// OnErrorOccurredEventHandler kind, so a failure while forwarding is kept like any
				// other.
				GalroRio.CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.OnErrorOccurredEventHandler, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);
		}

		/// <summary>
		/// Explicit interface implementation, so it is reached only through a
		/// GalroRio.IChildObjectsDisposeMethod reference, not as a public member of the skin.
		/// </summary>
		void GalroRio.IChildObjectsDisposeMethod.ChildObjectsDispose()
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = null;
			Type lclsCurrentType = typeof(UCCaptionSkin);
			string lstrMethodName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.DisposeObjectsMethod, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// The label is disposed through the service, then the field is cleared, so a
				// second call passes null to ObjectDispose instead of the disposed label.
				GalroRio.CExceptionService.ObjectDispose(this.mclsCaptionBlock, true);
				this.mclsCaptionBlock = null;
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.DisposeObjectsMethod, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);
		}
	}
}
