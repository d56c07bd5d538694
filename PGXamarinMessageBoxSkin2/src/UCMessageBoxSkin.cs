/*
 * Builds and lays out a message box: a centered caption, a scrollable message, two separator lines
 * and a row of buttons, all drawn in a box that sits inside a full-size backdrop. The constructor
 * creates the fixed parts once. SettingsApply fills in text and colors and replaces the buttons,
 * so it can be called again on the same skin. Resize then positions everything from provider sizes
 * and reads the button and separator lists that SettingsApply built, so it must run after
 * SettingsApply. Every method wraps its body in the same CExceptionService before/after pattern,
 * and child controls report errors through Handler_OnErrorOccurred.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using AIPortableService2;
using PGPortableUISettingsProvider2;
using XALabel1;
using SolneDex;
using GalroRio;
using XAButton1;
using XAScrollViewer1;
using PGXamarinScrollViewerSkin1;
namespace PGXamarinMessageBoxSkin2
{
	/// <summary>
	/// Besides skinning a message box, the class implements IChildObjectsDisposeMethod so its child
	/// controls can be released through ChildObjectsDispose.
	/// </summary>
	public class UCMessageBoxSkin : XAMessageBox1.AMessageBoxSkin, GalroRio.IChildObjectsDisposeMethod
	{
		/// <summary>
		/// Inner container that holds the caption, scroll viewer, separators and buttons; its
		/// coordinates are relative to this skin.
		/// </summary>
		private AIPortableService2.CContainer mclsBox;
		private XALabel1.UCLabel mclsCaptionBlock;
		/// <summary>
		/// Lives inside mclsScrollViewer, not directly in mclsBox, so long messages scroll instead
		/// of pushing the buttons down.
		/// </summary>
		private XALabel1.UCLabel mclsMessageBlock;
		private Xamarin.Forms.BoxView mclsTopSeparator;
		private Xamarin.Forms.BoxView mclsBottomSeparator;
		/// <summary>
		/// Copy of the buttons from the last SettingsApply; null until the first call, which Resize
		/// depends on.
		/// </summary>
		private System.Collections.Generic.List<XAButton1.UCButton> mlstButtons;
		/// <summary>
		/// One separator per button after the first, so separator i sits to the right of button i
		/// and the list is one shorter than mlstButtons.
		/// </summary>
		private System.Collections.Generic.List<Xamarin.Forms.BoxView> mlstButtonSeparators;
		private XAScrollViewer1.UCScrollViewer mclsScrollViewer;

		public UCMessageBoxSkin()
		{
			// The locals below feed CExceptionService; a constructor has no parameters to report,
			// so larrParameters stays null.
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = null;
			Type lclsCurrentType = typeof(UCMessageBoxSkin);
			string lstrMethodName = "UCMessageBoxSkin()";
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				// Body work starts only after BeforeBodyProcess; any exception thrown below is
				// caught and handed, together with its context, to AfterBodyProcess.
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Constructor, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);
				this.Background = Xamarin.Forms.Color.White;
				this.mclsBox = new CContainer();
				// Each child's error event is routed to Handler_OnErrorOccurred so failures inside
				// children surface through this skin.
				this.mclsBox.OnErrorOccurred += Handler_OnErrorOccurred;
				this.ChildAppend(this.mclsBox);
				// TextBlockCreate's result is cast to UCLabel, so a different label type from it
				// would fail here and be caught below.
				this.mclsCaptionBlock = (XALabel1.UCLabel)SolneDex.CUserInterface.TextBlockCreate();
				this.mclsCaptionBlock.OnErrorOccurred += Handler_OnErrorOccurred;
				this.mclsBox.ChildAppend(this.mclsCaptionBlock);

				this.mclsScrollViewer = new XAScrollViewer1.UCScrollViewer();
				this.mclsScrollViewer.OnErrorOccurred += Handler_OnErrorOccurred;
				this.mclsBox.ChildAppend(this.mclsScrollViewer);
				XAScrollViewer1.SScrollViewerSettings lstrScrollViewerSettings = new XAScrollViewer1.SScrollViewerSettings();
				PGPortableUISettingsProvider2.SNavigatorColors lclsNavigatorColors = PGPortableUISettingsProvider2.CColorProvider.NavigatorColorsGet();
				PGXamarinScrollViewerSkin1.SScrollViewerSkinManagerSettings regularScrollViewerSkinManagerSettings = new PGXamarinScrollViewerSkin1.SScrollViewerSkinManagerSettings();
				regularScrollViewerSkinManagerSettings.Background = Xamarin.Forms.Color.FromUint(lclsNavigatorColors.ListItem.Normal.Background.Value);
				// The scroll viewer's skin is loaded by assembly and type name, with its
				// background taken from the navigator's normal list-item color.
				lstrScrollViewerSettings.SkinManager = new AIPortableService2.SDynamicReference("PGXamarinScrollViewerSkin1", "PGXamarinScrollViewerSkin1.CSkinManager", regularScrollViewerSkinManagerSettings);
				this.mclsScrollViewer.SettingsApply(lstrScrollViewerSettings);

				this.mclsMessageBlock = (XALabel1.UCLabel)SolneDex.CUserInterface.TextBlockCreate();
				this.mclsMessageBlock.OnErrorOccurred += Handler_OnErrorOccurred;
				// The message label becomes the scroll viewer's content, not a child of the box;
				// Resize sizes the scrolled document to match it.
				this.mclsScrollViewer.ContentSet(this.mclsMessageBlock);

				// The separators get their colors in SettingsApply and their bounds in Resize;
				// here they only join the box.
				this.mclsTopSeparator = new Xamarin.Forms.BoxView();
				this.mclsBox.ChildAppend(this.mclsTopSeparator);

				this.mclsBottomSeparator = new Xamarin.Forms.BoxView();
				this.mclsBox.ChildAppend(this.mclsBottomSeparator);
			}
			catch (Exception exception)
			{
				// The exception is kept rather than rethrown; AfterBodyProcess receives it after
				// the try block.
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Constructor, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);
		}

		#region public methods

		/// <summary>
		/// iButtons must be non-null because it is copied into a new list; iParameters, when given,
		/// is sorted in place, so the caller's list order changes.
		/// </summary>
		public override void SettingsApply(string iCaption, string iMessage, IEnumerable<UCButton> iButtons, AIPortableService2.MessageBoxTypesEnum iMessageBoxType, List<AIPortableService2.SMessageBoxParameter> iParameters)
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			// The arguments are recorded by name so AfterBodyProcess can report them with any
			// failure.
			object[,] larrParameters = new object[,] { { "iCaption", iCaption }, { "iMessage", iMessage }, { "iButtons", iButtons }, { "iMessageBoxType", iMessageBoxType }, { "iParameters", iParameters } };
			Type lclsCurrentType = typeof(UCMessageBoxSkin);
			string lstrMethodName = "SettingsApply(System.String, System.String, System.Collections.Generic.IEnumerable<XAButton1.UCButton>, AIPortableService2.MessageBoxTypesEnum, System.Collections.Generic.List<AIPortableService2.SMessageBoxParameter>)";
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.MethodWithoutReturnValue, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				string lstrResultMessage = null;
				// Without parameters the message is shown verbatim and braces in it are not
				// treated as format placeholders.
				if ((iParameters == null) || (iParameters.Count == 0))
				{
					lstrResultMessage = iMessage;
				}
				else
				{
					// Parameters are ordered by Position so that placeholder {0} takes the lowest
					// position, {1} the next, and so on.
					iParameters.Sort((iItem1, iItem2) => AIPortableService2.CComparer.Compare(iItem1.Position, iItem2.Position));
					// Example: message "File {0} has {1} lines" with parameters (Position 2, 10)
					// and (Position 1, "a.txt") becomes "File a.txt has 10 lines"; too few values
					// makes string.Format throw, which the catch below captures.
					lstrResultMessage = string.Format(iMessage, iParameters.Select((iItem) => (object)iItem.Value).ToArray());
				}

				// The message box reuses its skin, so the buttons and separators of an earlier call
				// leave the box before the new ones are appended.
				if (this.mlstButtons != null)
				{
					foreach (UCButton lclsOldButton in this.mlstButtons)
					{
						this.mclsBox.ChildRemove(lclsOldButton);
					}
					// mlstButtonSeparators is always created together with mlstButtons, so it is
					// non-null whenever this branch runs.
					foreach (BoxView lclsOldButtonSeparator in this.mlstButtonSeparators)
					{
						this.mclsBox.ChildRemove(lclsOldButtonSeparator);
					}
				}
				// The buttons are copied into a new list.
				this.mlstButtons = new List<UCButton>(iButtons);

				this.mlstButtonSeparators = new List<BoxView>();

				// Each message box type picks its own palette; the same palette also colors the
				// button separators further down.
				PGPortableUISettingsProvider2.SMessageBoxColors lclsMessageBoxColors = PGPortableUISettingsProvider2.CColorProvider.MessageBoxColorsGet();
				switch (iMessageBoxType)
				{
					case MessageBoxTypesEnum.Info:
						// The skin background takes the palette value directly, while the box uses
						// the Value of the text background, so the box stands out from the
						// backdrop around it.
						this.Background = lclsMessageBoxColors.InfoColors.BackgroundColors.Background;

						this.mclsBox.Background = lclsMessageBoxColors.InfoColors.TextColors.Background.Value;
						SolneDex.CColorManager.ColorSettingsApply(this.mclsCaptionBlock, lclsMessageBoxColors.InfoColors.CaptionColors);
						SolneDex.CColorManager.ColorSettingsApply(this.mclsMessageBlock, lclsMessageBoxColors.InfoColors.TextColors);

						// The top separator uses the caption border color and the bottom separator
						// the normal button border color.
						this.mclsTopSeparator.BackgroundColor = Xamarin.Forms.Color.FromUint(lclsMessageBoxColors.InfoColors.CaptionColors.Border.Value);
						this.mclsBottomSeparator.BackgroundColor = Xamarin.Forms.Color.FromUint(lclsMessageBoxColors.InfoColors.ButtonColors.Normal.Border.Value);
						break;
					case MessageBoxTypesEnum.Warning:
						this.Background = lclsMessageBoxColors.WarningColors.BackgroundColors.Background;

						this.mclsBox.Background = lclsMessageBoxColors.WarningColors.TextColors.Background.Value;
						SolneDex.CColorManager.ColorSettingsApply(this.mclsCaptionBlock, lclsMessageBoxColors.WarningColors.CaptionColors);
						SolneDex.CColorManager.ColorSettingsApply(this.mclsMessageBlock, lclsMessageBoxColors.WarningColors.TextColors);

						this.mclsTopSeparator.BackgroundColor = Xamarin.Forms.Color.FromUint(lclsMessageBoxColors.WarningColors.CaptionColors.Border.Value);
						this.mclsBottomSeparator.BackgroundColor = Xamarin.Forms.Color.FromUint(lclsMessageBoxColors.WarningColors.ButtonColors.Normal.Border.Value);
						break;
					case MessageBoxTypesEnum.Error:
						this.Background = lclsMessageBoxColors.ErrorColors.BackgroundColors.Background;

						this.mclsBox.Background = lclsMessageBoxColors.ErrorColors.TextColors.Background.Value;
						SolneDex.CColorManager.ColorSettingsApply(this.mclsCaptionBlock, lclsMessageBoxColors.ErrorColors.CaptionColors);
						SolneDex.CColorManager.ColorSettingsApply(this.mclsMessageBlock, lclsMessageBoxColors.ErrorColors.TextColors);

						this.mclsTopSeparator.BackgroundColor = Xamarin.Forms.Color.FromUint(lclsMessageBoxColors.ErrorColors.CaptionColors.Border.Value);
						this.mclsBottomSeparator.BackgroundColor = Xamarin.Forms.Color.FromUint(lclsMessageBoxColors.ErrorColors.ButtonColors.Normal.Border.Value);

						break;
					default:
						// Any type other than Info, Warning or Error is reported through
						// SystemExceptionThrow with an explanatory text.
						GalroRio.CExceptionService.SystemExceptionThrow("Нераспознанное значение нумератора MessageBoxTypesEnum.");
						break;
				}

				this.mclsCaptionBlock.LineBreakMode = Xamarin.Forms.LineBreakMode.WordWrap;
				this.mclsCaptionBlock.HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center;
				this.mclsCaptionBlock.VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center;
				// Text is set after colors and alignment; Resize measures these labels, so their
				// text must be in place before it runs.
				this.mclsCaptionBlock.Text = iCaption;

				this.mclsMessageBlock.LineBreakMode = Xamarin.Forms.LineBreakMode.WordWrap;
				this.mclsMessageBlock.HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start;
				this.mclsMessageBlock.VerticalTextAlignment = Xamarin.Forms.TextAlignment.Start;
				this.mclsMessageBlock.Text = lstrResultMessage;

				// Buttons are appended in the given order, which is also their left-to-right order
				// in Resize.
				foreach (UCButton lclsButton in this.mlstButtons)
				{
					this.mclsBox.ChildAppend(lclsButton);

					// Only buttons after the first get a separator, appended right after the
					// button, so n buttons yield n - 1 separators.
					if (lclsButton != this.mlstButtons[0])
					{
						BoxView lclsButtonSeparator = new BoxView();
						this.mlstButtonSeparators.Add(lclsButtonSeparator);
						// This switch has no default because an unknown type was already reported
						// by the switch above.
						switch (iMessageBoxType)
						{
							case MessageBoxTypesEnum.Info:
								lclsButtonSeparator.BackgroundColor = Xamarin.Forms.Color.FromUint(lclsMessageBoxColors.InfoColors.ButtonColors.Normal.Border.Value);
								break;
							case MessageBoxTypesEnum.Warning:
								lclsButtonSeparator.BackgroundColor = Xamarin.Forms.Color.FromUint(lclsMessageBoxColors.WarningColors.ButtonColors.Normal.Border.Value);
								break;
							case MessageBoxTypesEnum.Error:
								lclsButtonSeparator.BackgroundColor = Xamarin.Forms.Color.FromUint(lclsMessageBoxColors.ErrorColors.ButtonColors.Normal.Border.Value);
								break;
						}
						this.mclsBox.ChildAppend(lclsButtonSeparator);
					}
				}
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.MethodWithoutReturnValue, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);
		}
		
		/// <summary>
		/// iWidth and iHeight are the full area; the skin covers all of it and the box is centered
		/// within.
		/// </summary>
		public override void Resize(double iWidth, double iHeight)
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = new object[,] { { "iWidth", iWidth }, { "iHeight", iHeight } };
			Type lclsCurrentType = typeof(UCMessageBoxSkin);
			string lstrMethodName = "Resize(System.Double, System.Double)";
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.MethodWithoutReturnValue, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// Sizes and fonts are read from the providers on every call, and fonts are applied
				// before any text is measured so measurements match what is drawn.
				PGPortableUISettingsProvider2.SMessageBoxSkinSizes lclsMessageBoxSkinSizes = PGPortableUISettingsProvider2.CSizeProvider.MessageBoxSkinSizesGet();
				PGPortableUISettingsProvider2.SMessageBoxFonts lclsMessageBoxFonts = PGPortableUISettingsProvider2.CFontProvider.MessageBoxFontsGet();
				SolneDex.CFontManager.FontSettingsApply(this.mclsCaptionBlock, lclsMessageBoxFonts.CaptionFonts);
				SolneDex.CFontManager.FontSettingsApply(this.mclsMessageBlock, lclsMessageBoxFonts.TextFonts);

				// The box is as wide as the area unless MaxWidth is set and smaller; e.g. iWidth
				// 400 with MaxWidth 320 gives 320, and with no MaxWidth gives 400.
				double lintMessage2Width = Math.Min(lclsMessageBoxSkinSizes.MaxWidth ?? iWidth, iWidth);

				// The caption is measured at its natural width, so a long caption is not narrowed
				// to the box width here.
				double lintCaptionWidth = SolneDex.CExtensions.TextWidthGet(this.mclsCaptionBlock);
				double lintCaptionHeight = SolneDex.CExtensions.TextHeightGet(this.mclsCaptionBlock, lintCaptionWidth);

				double lintTextWidth = lintMessage2Width - (2 * lclsMessageBoxSkinSizes.TextMarginWidth);

				// With the example above, the box left is floor((400 - 320) / 2) = 40, and 0 when
				// MaxWidth is null.
				double lintBoxLeft = Math.Floor((iWidth - lintMessage2Width) / 2);

				this.SizeAndPositionSet(0, 0, iWidth, iHeight);
				// The box height is fixed by MessageBoxHeight and centered vertically, rounding
				// up, whatever the message length.
				this.mclsBox.SizeAndPositionSet(lintBoxLeft, Math.Ceiling((iHeight - lclsMessageBoxSkinSizes.MessageBoxHeight) / 2), lintMessage2Width, lclsMessageBoxSkinSizes.MessageBoxHeight);

				double lintCurrentTop = 0;
				// The caption is centered horizontally in the box and vertically within the
				// CaptionHeight band at the top.
				this.mclsCaptionBlock.SizeAndPositionSet(Math.Ceiling((lintMessage2Width - lintCaptionWidth) / 2), Math.Ceiling((lclsMessageBoxSkinSizes.CaptionHeight - lintCaptionHeight) / 2), lintCaptionWidth, lintCaptionHeight);
				lintCurrentTop += lclsMessageBoxSkinSizes.CaptionHeight;

				this.mclsTopSeparator.SizeAndPositionSet(Math.Ceiling((lintMessage2Width - lclsMessageBoxSkinSizes.TopSeparatorWidth) / 2), lintCurrentTop, lclsMessageBoxSkinSizes.TopSeparatorWidth, lclsMessageBoxSkinSizes.TopSeparatorHeight);
				// lintCurrentTop tracks the next free row; after this it points past the caption,
				// the top separator and the gap before the message.
				lintCurrentTop += (lclsMessageBoxSkinSizes.TopSeparatorHeight + lclsMessageBoxSkinSizes.MessageFromCaptionOffset);

				// The scroll viewer gets what is left of the box; e.g. MessageBoxHeight 300,
				// CaptionHeight 40, top separator 2, offset 8, bottom separator 1 and button 48
				// leave 300 - (50 + 1 + 48) = 201.
				double lintScrollViewerHeight = lclsMessageBoxSkinSizes.MessageBoxHeight - (lintCurrentTop + lclsMessageBoxSkinSizes.BottomSeparatorHeight + lclsMessageBoxSkinSizes.ButtonHeight);

				// The message is measured at the inner text width, and that height becomes the
				// scrolled document size, so a taller message scrolls within the fixed viewer
				// height.
				double lintMessageHeight = SolneDex.CExtensions.TextHeightGet(this.mclsMessageBlock, lintTextWidth);
				this.mclsScrollViewer.DocumentSizeSet(lintTextWidth, lintMessageHeight);
				this.mclsScrollViewer.SizeAndPositionSet(0, lintCurrentTop, lintMessage2Width, lintScrollViewerHeight);
				this.mclsScrollViewer.Resize(lintMessage2Width, lintScrollViewerHeight);
				// The label is inset by TextMarginWidth inside the scrolled document, matching the
				// margins taken off lintTextWidth.
				this.mclsMessageBlock.SizeAndPositionSet(lclsMessageBoxSkinSizes.TextMarginWidth, 0, lintTextWidth, lintMessageHeight);

				lintCurrentTop += lintScrollViewerHeight;

				this.mclsBottomSeparator.SizeAndPositionSet(0, lintCurrentTop, lintMessage2Width, lclsMessageBoxSkinSizes.BottomSeparatorHeight);
				lintCurrentTop += lclsMessageBoxSkinSizes.BottomSeparatorHeight;

				double lintButtonHeight = lclsMessageBoxSkinSizes.ButtonHeight;

				// lintLaftButtons is the running left edge of the button row and also advances
				// past each separator.
				int lintLaftButtons = 0;
				for (int lintIndex = 0; lintIndex < this.mlstButtons.Count; lintIndex += 1)
				{
					// Each width is the rounded cumulative share of the row up to this button
					// minus the current left edge, so rounding does not pile up from one button to
					// the next; a single button in a 320-wide box gets round(320 / 1 * 1) - 0 =
					// 320.
					int lintButtonWidth = (int)Math.Round(((lintMessage2Width - ((this.mlstButtons.Count - 1) * lclsMessageBoxSkinSizes.ButtonSeparatorWidth)) / this.mlstButtons.Count) * (lintIndex + 1)) - lintLaftButtons;
					this.mlstButtons[lintIndex].SizeAndPositionSet(lintLaftButtons, lintCurrentTop, lintButtonWidth, lintButtonHeight);
					this.mlstButtons[lintIndex].Resize(lintButtonWidth, lintButtonHeight);
					lintLaftButtons += lintButtonWidth;
					// The last button has no separator after it, since the separator list is one
					// shorter than the button list.
					if (lintIndex < this.mlstButtonSeparators.Count)
					{
						this.mlstButtonSeparators[lintIndex].SizeAndPositionSet(lintLaftButtons, lintCurrentTop, lclsMessageBoxSkinSizes.ButtonSeparatorWidth, lintButtonHeight);
						lintLaftButtons += (int)lclsMessageBoxSkinSizes.ButtonSeparatorWidth;
					}
				}
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.MethodWithoutReturnValue, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);
		}

		#endregion

		#region event handlers

		/// <summary>
		/// iSender is unused beyond being recorded; the error is passed on with this skin as the
		/// handle.
		/// </summary>
		private void Handler_OnErrorOccurred(GalroRio.IExceptionHandle iSender, GalroRio.CException iException)
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = new object[,] { { "iSender", iSender }, { "iException", iException } };
			Type lclsCurrentType = typeof(UCMessageBoxSkin);
			string lstrMethodName = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.OnErrorOccurredEventHandler, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				GalroRio.CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.OnErrorOccurredEventHandler, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);
		}

		#endregion

		#region IChildObjectsDisposeMethod implementation

		/// <summary>
		/// Children are released and their fields cleared so later use of them fails plainly rather
		/// than acting on released controls.
		/// </summary>
		void GalroRio.IChildObjectsDisposeMethod.ChildObjectsDispose()
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = null;
			Type lclsCurrentType = typeof(UCMessageBoxSkin);
			string lstrMethodName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.DisposeObjectsMethod, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// The box is released first, before the labels, the button list and the scroll
				// viewer that were placed in it.
				CExceptionService.ObjectDispose(this.mclsBox, true);
				this.mclsBox = null;

				CExceptionService.ObjectDispose(this.mclsCaptionBlock, true);
				this.mclsCaptionBlock = null;

				CExceptionService.ObjectDispose(this.mclsMessageBlock, true);
				this.mclsMessageBlock = null;

				CExceptionService.ObjectDispose(this.mlstButtons, true);
				this.mlstButtons = null;

				CExceptionService.ObjectDispose(this.mclsScrollViewer, true);
				this.mclsScrollViewer = null;
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.DisposeObjectsMethod, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);
		}

		#endregion
	}
}
