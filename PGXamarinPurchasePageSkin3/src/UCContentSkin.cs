/*
 * Builds and lays out a purchase-page content area: a caption label, a discount-code input with a
 * check button, one toggle button per purchasable product, and a purchase button. SettingsApply
 * creates the fixed controls on its first call and grows a pool of option buttons to match the
 * product list, then fills them from the settings and license info. Resize stacks everything top
 * to bottom, centred horizontally, using sizes, fonts and device orientation from the providers.
 * Option taps keep a single selection, which enables the purchase button, and the discount and
 * purchase actions are raised through the base class's invoke methods. Every method runs its body
 * between CExceptionService.BeforeBodyProcess and AfterBodyProcess, which receive any caught
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;

#region Forms

using Xamarin.Forms;

#endregion

#region Solution

using AIPortableService2;
using GalroRio;
using SolneDex;
using XAButton1;
using XAInput1;
using XALabel1;
using XARoundedRect1;
using PGPurchasePage1;
using PGPurchasePageDecl1;
using GarviViaCommonLogic1;
using PGLocalizationConstManager1;
using PGPortableUISettingsProvider2;

#endregion

namespace PGXamarinPurchasePageSkin3
{
	/// <summary>
	/// Content skin for the purchase page. Controls are owned here: they are added with ChildAppend
	/// and released in ChildObjectsDispose.
	/// </summary>
	public class UCContentSkin : PGPurchasePage1.AContentSkin, IChildObjectsDisposeMethod
	{
		#region Private variables

		/// <summary>
		/// Set once the caption, discount input, check button and purchase button exist, so later
		/// SettingsApply calls only refresh them.
		/// </summary>
		private bool mblnControlsCreated = false;
		private UCLabel mclsDescription;
		private UCInput mclsDiscountCodeInput;
		private UCButton mclsPurchaseButton;
		private UCButton mclsDiscountCheckButton;
		/// <summary>
		/// Option button pool, keyed by button so a tap can find its option record. In this class
		/// entries are added only in SettingsApply and removed only in ChildObjectsDispose, so
		/// buttons are reused when the product list shrinks.
		/// </summary>
		private Dictionary<UCButton, SPurchaseOptionInstance> mdicPurchaseOptions = null;

		private SContentSkinSettings mclsSettings = null;
		/// <summary>
		/// The one option currently toggled on, or null when none is selected. It persists across
		/// SettingsApply calls and decides whether the purchase button is enabled.
		/// </summary>
		private SPurchaseOptionInstance mclsSelectedOption = null;

		#endregion

		#region Public methods

		/// <summary>
		/// Applies new page settings. It can be called repeatedly: the controls are built once, the
		/// option pool only grows, and the displayed values are rewritten on every call.
		/// </summary>
		public override void SettingsApply(SContentSkinSettings iSettings)
		{
			const string METHOD_NAME = "SettingsApply(PGPurchasePage1.SContentSkinSettings)";
			Exception lclsCaughtException = null;
			CException lclsOriginalException = null;

			IExceptionHandle lclsThis = this;
			object[,] lobjParameters = new object[,] { { "iSettings", iSettings } };
			Type lclsThisClass = typeof(UCContentSkin);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SyncStandard, lclsThis, lclsThisClass, METHOD_NAME, ref lclsOriginalException);

				// Stored before the loop below, which reads the product count from it.
				mclsSettings = iSettings;

				if (mdicPurchaseOptions == null)
				{
					mdicPurchaseOptions = new Dictionary<UCButton, SPurchaseOptionInstance>();
				}

				// Pool size before growth. The loop creates only the shortfall. With 2 pooled
				// buttons and 3 products, the bound is 3 - 2 - 1 = 0, so one button is created.
				// With more pooled buttons than products the bound is negative and none are
				// created.
				int lintKeepCount = mdicPurchaseOptions.Count;

				for (int lintIndex = 0; lintIndex <= (mclsSettings.ProductsToPurchase.Count - lintKeepCount - 1); lintIndex++)
				{
					SPurchaseOptionInstance lclsOptionControls = PurchaseOptionControlsCreate();
					mdicPurchaseOptions.Add(lclsOptionControls.OptionButton, lclsOptionControls);
				}

				if (!mblnControlsCreated)
				{
					// The colours are read only when controls are first built, so later
					// SettingsApply calls do not recolour the caption or the input.
					SPurchasePageColors lclsColorsSettings = CColorProvider.PurchasePageColorsGet();

					mclsDescription = (UCLabel)CUserInterface.TextBlockCreate();
					mclsDescription.OnErrorOccurred += Handler_OnErrorOccurred;
					CColorManager.ColorSettingsApply(mclsDescription, lclsColorsSettings.CaptionColors);
					ChildAppend(mclsDescription);

					SInputSettings lclsDiscountCodeSettings = new SInputSettings
					{
						AutoSuggestion = false,
						IsPassword = false,
						Keyboard = Keyboard.Default,
						Placeholder = CConstManager.PurchasePageConst.INPUT_DISCOUNT_CODE_PLACEHOLDER,
						ColorSettings = lclsColorsSettings.InputColors,
						PlaceholderForegroundColor = lclsColorsSettings.InputPlaceholderColor,
						HorizontalTextAlignment = TextAlignment.Center,
						VerticalTextAlignment = TextAlignment.Center,
					};

					mclsDiscountCodeInput = new UCInput();
					mclsDiscountCodeInput.OnErrorOccurred += Handler_OnErrorOccurred;
					ChildAppend(mclsDiscountCodeInput);
					// The input settings carry no font here. Resize reads them back with
					// SettingsGet, adds the input font and applies them again, so this
					// SettingsApply has to run before the first Resize.
					mclsDiscountCodeInput.SettingsApply(lclsDiscountCodeSettings);
					mclsDiscountCodeInput.OnCompleted += MclsDiscountCodeInput_OnCompleted;

					SButtonSettings lclsDiscountCheckButtonSettings = new SButtonSettings
					{
						ButtonType = ButtonTypesEnum.Skinned,
						IsEnabled = true,
						SkinManager = new SDynamicReference("PGXamarinPurchasePageSkin3", "PGXamarinPurchasePageSkin3.CButtonSkinManager",
															CConstManager.PurchasePageConst.BUTTON_DISCOUNT_CODE_CHECK),
					};

					mclsDiscountCheckButton = new UCButton();
					mclsDiscountCheckButton.OnErrorOccurred += Handler_OnErrorOccurred;
					mclsDiscountCheckButton.OnButtonTap += MclsDiscountCheckButton_OnButtonTap;
					ChildAppend(mclsDiscountCheckButton);
					mclsDiscountCheckButton.SettingsApply(lclsDiscountCheckButtonSettings);

					//------ Purchase button ----------------------------------------
					SButtonSettings lclsPurchaseButtonSettings = new SButtonSettings
					{
						ButtonType = ButtonTypesEnum.Skinned,
						IsEnabled = true,
						SkinManager = new SDynamicReference("PGXamarinPurchasePageSkin3", "PGXamarinPurchasePageSkin3.CButtonSkinManager",
															CConstManager.PurchasePageConst.BUTTON_PURCHASE),
					};

					mclsPurchaseButton = new UCButton();
					mclsPurchaseButton.OnErrorOccurred += Handler_OnErrorOccurred;
					mclsPurchaseButton.OnButtonTap += MclsPurchaseButton_OnButtonTap;
					ChildAppend(mclsPurchaseButton);
					mclsPurchaseButton.SettingsApply(lclsPurchaseButtonSettings);

					mblnControlsCreated = true;
				}

				// The caption is reset on every call, not only when the controls are created.
				mclsDescription.Text = CConstManager.PurchasePageConst.FULL_VERSION_CAPTION;

				// Writing only when the text differs avoids replacing what the user typed with the
				// same value. When they differ, the checked code from the settings overwrites the
				// input.
				if (mclsDiscountCodeInput.Text != mclsSettings.CheckedDiscountCode)
				{
					mclsDiscountCodeInput.Text = mclsSettings.CheckedDiscountCode;
				}

				// Options are handed out in the dictionary's value order, one per product. The
				// pool always holds at least as many entries as there are products, so Dequeue
				// does not run out here.
				Queue<SPurchaseOptionInstance> lclsOptionControls2 = new Queue<SPurchaseOptionInstance>(mdicPurchaseOptions.Values);

				foreach (SPurchaseOption lclsPurchaseOption in mclsSettings.ProductsToPurchase)
				{
					SPurchaseOptionInstance lclsOptionControls = lclsOptionControls2.Dequeue();
					// Sets the option's product, looks up license info and shows the button.
					// Buttons that went unused on an earlier call become visible again here.
					PurchaseOptionControlsSettingsSet(lclsOptionControls, lclsPurchaseOption, mclsSettings.LicenseInfo);
				}

				// Pooled buttons beyond the product count are hidden. Resize skips hidden buttons,
				// so they take no vertical space.
				while (lclsOptionControls2.Count > 0)
				{
					lclsOptionControls2.Dequeue().OptionButton.Visible = false;
				}

				// Recomputes the purchase button from the current selection. The selected option
				// survives the refresh because its Selected flag is reapplied in
				// PurchaseOptionControlsSettingsSet.
				PurchaseButtonStateUpdate();

				// Re-enables the check button, which DiscountCodeCheck turns off before raising a
				// check. In this class, SettingsApply is the path that turns it back on.
				mclsDiscountCheckButton.IsEnabledSet(true);
			}
			catch (Exception lclsException)
			{
				lclsCaughtException = lclsException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SyncStandard, lclsThis, lclsCaughtException, lclsOriginalException, lobjParameters, null);
			}
		}

		//========================================================

		public override void Resize(double iWidth, double iHeight)
		{
			const string METHOD_NAME = "Resize(System.Double, System.Double)";
			Exception lclsCaughtException = null;
			CException lclsOriginalException = null;

			IExceptionHandle lclsThis = this;
			object[,] lobjParameters = new object[,] { { "iWidth", iWidth }, { "iHeight", iHeight } };
			Type lclsThisClass = typeof(UCContentSkin);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SyncStandard, lclsThis, lclsThisClass, METHOD_NAME, ref lclsOriginalException);

				double ldblTop = 0.0;
				SPurchasePageSizes2 lclsSizesSettings = CSizeProvider.PurchasePageSkinSizesGet2();
				SPurchasePageFonts lclsFontsSettings = CFontProvider.PurchasePageFontsGet2();

				// Fonts are applied on every resize, not at creation, so text measurement below
				// uses the current caption font.
				CFontManager.FontSettingsApply(mclsDescription, lclsFontsSettings.CaptionFonts);

				SInputSettings lclsDiscountCodeSettings = mclsDiscountCodeInput.SettingsGet();
				lclsDiscountCodeSettings.FontSettings = lclsFontsSettings.InputFonts;
				mclsDiscountCodeInput.SettingsApply(lclsDiscountCodeSettings);

				double ldblHeadLabelHeight = 0.0;
				SDeviceInformation lclsDeviceInformation = CDeviceInformation.DeviceInformation;

				// In landscape, or when the page is taller than wide, the caption uses its
				// measured text height, capped at the configured caption height. Otherwise it
				// takes the full configured height.
				if (lclsDeviceInformation.CurrentOrientation == DisplayOrientationEnum.Landscape
					|| lclsDeviceInformation.CurrentOrientation == DisplayOrientationEnum.ReverseLandscape
					|| lclsDeviceInformation.PageRectLogicalPixels.Width < lclsDeviceInformation.PageRectLogicalPixels.Height)
				{
					ldblHeadLabelHeight = mclsDescription.TextHeightGet(lclsSizesSettings.ContentCaptionSize.Width);
					ldblHeadLabelHeight = Math.Min(ldblHeadLabelHeight, lclsSizesSettings.ContentCaptionSize.Height);
				}
				else
				{
					ldblHeadLabelHeight = lclsSizesSettings.ContentCaptionSize.Height;
				}

				// The label is centred horizontally and vertically within the caption band. With a
				// band height of 60 and a text height of 40, its top is floor(20 / 2) = 10 plus
				// the top margin.
				SRect lclsDescriptionLabelRect = new SRect(Math.Floor((iWidth - lclsSizesSettings.ContentCaptionSize.Width) / 2.0),
															Math.Floor((lclsSizesSettings.ContentCaptionSize.Height - ldblHeadLabelHeight) / 2.0)
																+ (lclsSizesSettings.ContentCaptionMargins.Top ?? 0.0),
															lclsSizesSettings.ContentCaptionSize.Width, ldblHeadLabelHeight);
				mclsDescription.SizeAndPositionSet(lclsDescriptionLabelRect);
				// The cursor moves past the whole caption band and its margins, not just the label
				// height, so the rows below stay in the same place whatever the measured text
				// height.
				ldblTop += (lclsSizesSettings.ContentCaptionMargins.Top ?? 0.0) + lclsSizesSettings.ContentCaptionSize.Height
							+ (lclsSizesSettings.ContentCaptionMargins.Bottom ?? 0.0);

				// The input and the check button are centred as one row: width = input + button +
				// gap, height = the taller of the two.
				SSize lclsDiscountCheckSize = new SSize(lclsSizesSettings.ContentDiscountCodeSize.Width + lclsSizesSettings.ContentCheckButtonSize.Width + lclsSizesSettings.IntermediateHorizontalOffset,
														Math.Max(lclsSizesSettings.ContentDiscountCodeSize.Height, lclsSizesSettings.ContentCheckButtonSize.Height));

				// With iWidth 400, input 200, button 80 and gap 10, the row is 290 wide and the
				// input starts at floor(110 / 2) = 55. The check button then starts at 255 + 10 =
				// 265.
				SRect lclsDiscountCodeInputRect = new SRect(Math.Floor((iWidth - lclsDiscountCheckSize.Width) / 2.0), ldblTop + (lclsSizesSettings.ContentDiscountCodeMargins.Top ?? 0.0),
															lclsSizesSettings.ContentDiscountCodeSize.Width, lclsSizesSettings.ContentDiscountCodeSize.Height);

				mclsDiscountCodeInput.SizeAndPositionSet(lclsDiscountCodeInputRect);
				mclsDiscountCodeInput.Resize(lclsDiscountCodeInputRect.Width, lclsDiscountCodeInputRect.Height);

				SRect lclsDiscountCheckButtonRect = new SRect(lclsDiscountCodeInputRect.Right + lclsSizesSettings.IntermediateHorizontalOffset, ldblTop + (lclsSizesSettings.ContentCheckButtonMargins.Top ?? 0.0),
															lclsSizesSettings.ContentCheckButtonSize.Width, lclsSizesSettings.ContentCheckButtonSize.Height);
				mclsDiscountCheckButton.SizeAndPositionSet(lclsDiscountCheckButtonRect);
				mclsDiscountCheckButton.Resize(lclsDiscountCheckButtonRect.Width, lclsDiscountCheckButtonRect.Height);

				// The next cursor position comes from the input's bottom edge, not the button's. A
				// check button taller than the input, or a larger button top margin, is not
				// counted here.
				ldblTop = lclsDiscountCodeInputRect.Bottom + (lclsSizesSettings.ContentDiscountCodeMargins.Bottom ?? 0.0);

				// The width of one option row is the sum of the description, price and button
				// widths plus two gaps. The step height is the larger of the description and price
				// heights.
				SSize lclsOptionSize = new SSize(lclsSizesSettings.PurchaseOptionDescriptionSize.Width + lclsSizesSettings.PurchaseOptionPriceSize.Width
																+ lclsSizesSettings.PurchaseOptionButtonSize.Width + 2.0 * lclsSizesSettings.PurchaseOptionHorizontalOffset,
														Math.Max(lclsSizesSettings.PurchaseOptionDescriptionSize.Height, lclsSizesSettings.PurchaseOptionPriceSize.Height));

				List<SPurchaseOptionInstance> lclsSortedOptions = new List<SPurchaseOptionInstance>(mdicPurchaseOptions.Values);
				// Options are laid out by the product's OrderIndex, not by pool order. This lambda
				// reads PurchaseOption from every pooled option, including hidden ones, so each of
				// them must have been assigned a product at least once.
				lclsSortedOptions.Sort((iX, iY) => iX.PurchaseOption.OrderIndex.CompareTo(iY.PurchaseOption.OrderIndex));

				foreach (SPurchaseOptionInstance lclsOption in lclsSortedOptions)
				{
					// The cast to AUIElement gives access to the Visible, Resize and
					// SizeAndPositionSet members used on the option button.
					if (((AUIElement)lclsOption.OptionButton).Visible)
					{
						// The rectangle uses the button's own fixed height, but the cursor
						// advances by the row height computed above plus the vertical gap.
						SRect lclsRect = new SRect(Math.Floor((iWidth - lclsOptionSize.Width) / 2.0),
									                               ldblTop, lclsOptionSize.Width, lclsOption.OptionButton.FixedHeightGet());
						((AUIElement)lclsOption.OptionButton).Resize(lclsRect.Width, lclsRect.Height);
						((AUIElement)lclsOption.OptionButton).SizeAndPositionSet(lclsRect);
						ldblTop += lclsOptionSize.Height + lclsSizesSettings.IntermediateVerticalOffset;
					}
				}

				SRect lclsPurchaseButtonRect = new SRect();

				// A top margin places the purchase button directly below the last option. Without
				// one, the button is anchored to the bottom. With iHeight 600, bottom margin 20
				// and height 50, its top is 600 - 20 - 50 = 530.
				if (lclsSizesSettings.ContentPurchaseButtonMargins.Top.HasValue)
				{
					lclsPurchaseButtonRect = new SRect(Math.Floor((iWidth - lclsSizesSettings.ContentPurchaseButtonSize.Width) / 2.0),
													   ldblTop + lclsSizesSettings.ContentPurchaseButtonMargins.Top.Value,
													   lclsSizesSettings.ContentPurchaseButtonSize.Width,
													   lclsSizesSettings.ContentPurchaseButtonSize.Height);
				}
				else
				{
					lclsPurchaseButtonRect = new SRect(Math.Floor((iWidth - lclsSizesSettings.ContentPurchaseButtonSize.Width) / 2.0),
													   iHeight - (lclsSizesSettings.ContentPurchaseButtonMargins.Bottom ?? 0.0) - lclsSizesSettings.ContentPurchaseButtonSize.Height,
													   lclsSizesSettings.ContentPurchaseButtonSize.Width,
													   lclsSizesSettings.ContentPurchaseButtonSize.Height);
				}

				mclsPurchaseButton.SizeAndPositionSet(lclsPurchaseButtonRect);
				mclsPurchaseButton.Resize(lclsPurchaseButtonRect.Width, lclsPurchaseButtonRect.Height);
			}
			catch (Exception lclsException)
			{
				lclsCaughtException = lclsException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SyncStandard, lclsThis, lclsCaughtException, lclsOriginalException, lobjParameters, null);
			}
		}

		#endregion

		#region Callbacks

		/// <summary>
		/// Releases every child control and nulls its field. Each option is disposed inside its own
		/// try, so one failure is added to the composite exception and the remaining options are
		/// still released.
		/// </summary>
		void IChildObjectsDisposeMethod.ChildObjectsDispose()
		{
			const string METHOD_NAME = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
			Exception lclsCaughtException = null;
			CException lclsOriginalException = null;

			IExceptionHandle lclsThis = this;
			object[,] lobjParameters = null;
			Type lclsThisClass = typeof(UCContentSkin);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Destroying, lclsThis, lclsThisClass, METHOD_NAME, ref lclsOriginalException);

				CExceptionService.ObjectDispose(mclsPurchaseButton, true);
				mclsPurchaseButton = null;

				try
				{
					if (mdicPurchaseOptions != null)
					{
						foreach (SPurchaseOptionInstance lclsOptionContols in mdicPurchaseOptions.Values)
						{
							try
							{
								PurchaseOptionControlsDispose(lclsOptionContols);
							}
							catch (Exception lclsException)
							{
								CExceptionService.CompositeExceptionElementAdd(lclsOriginalException, lclsException);
							}
						}

						// The pool is emptied so no disposed button stays reachable through the
						// dictionary.
						mdicPurchaseOptions.Clear();
					}
				}
				catch (Exception lclsException)
				{
					CExceptionService.CompositeExceptionElementAdd(lclsOriginalException, lclsException);
				}

				// The input and the check button are disposed after the options, and the caption
				// label last.
				CExceptionService.ObjectDispose(mclsDiscountCodeInput, true);
				mclsDiscountCodeInput = null;

				CExceptionService.ObjectDispose(mclsDiscountCheckButton, true);
				mclsDiscountCheckButton = null;

				CExceptionService.ObjectDispose(mclsDescription, true);
				mclsDescription = null;
			}
			catch (Exception lclsException)
			{
				lclsCaughtException = lclsException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Destroying, lclsThis, lclsCaughtException, lclsOriginalException, lobjParameters, null);
			}
		}

		/// <summary>
		/// Handles a tap on an option button. The buttons are created with IsManualToggling, so
		/// this handler sets the toggled state itself: it turns the previous selection off and the
		/// tapped one on.
		/// </summary>
		private void OptionButton_OnButtonTap(UCButton iSender)
		{
			const string METHOD_NAME = "OptionButton_OnButtonTap(XAButton1.UCButton)";
			Exception lclsCaughtException = null;
			CException lclsOriginalException = null;

			IExceptionHandle lclsThis = this;
			object[,] lobjParameters = new object[,] { { "iSender", iSender } };
			Type lclsThisClass = typeof(UCContentSkin);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Event, lclsThis, lclsThisClass, METHOD_NAME, ref lclsOriginalException);

				// Looks up the option by the tapping button. The dictionary indexer throws
				// KeyNotFoundException for a button that is not in the pool.
				SPurchaseOptionInstance lclsOptionControls = mdicPurchaseOptions[iSender];

				// Tapping the already selected option changes nothing. Selection cannot be cleared
				// by tapping again.
				if (mclsSelectedOption != lclsOptionControls)
				{
					if (mclsSelectedOption != null)
					{
						mclsSelectedOption.Selected = false;
						mclsSelectedOption.OptionButton.IsToggledSet(false);
					}

					mclsSelectedOption = lclsOptionControls;

					mclsSelectedOption.Selected = true;
					mclsSelectedOption.OptionButton.IsToggledSet(true);

					PurchaseButtonStateUpdate();
				}
			}
			catch (Exception lclsException)
			{
				lclsCaughtException = lclsException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Event, lclsThis, lclsCaughtException, lclsOriginalException, lobjParameters, null);
			}
		}

		/// <summary>
		/// The check button and input completion both lead to the same DiscountCodeCheck.
		/// </summary>
		private void MclsDiscountCheckButton_OnButtonTap(UCButton iSender)
		{
			const string METHOD_NAME = "MclsDiscountCheckButton_OnButtonTap(XAButton1.UCButton)";
			Exception lclsCaughtException = null;
			CException lclsOriginalException = null;

			IExceptionHandle lclsThis = this;
			object[,] lobjParameters = new object[,] { { "iSender", iSender } };
			Type lclsThisClass = typeof(UCContentSkin);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Event, lclsThis, lclsThisClass, METHOD_NAME, ref lclsOriginalException);

				DiscountCodeCheck();
			}
			catch (Exception lclsException)
			{
				lclsCaughtException = lclsException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Event, lclsThis, lclsCaughtException, lclsOriginalException, lobjParameters, null);
			}
		}

		private void MclsDiscountCodeInput_OnCompleted(UCInput iSender)
		{
			const string METHOD_NAME = "MclsDiscountCodeInput_OnCompleted(XAInput1.UCInput)";
			Exception lclsCaughtException = null;
			CException lclsOriginalException = null;

			IExceptionHandle lclsThis = this;
			object[,] lobjParameters = new object[,] { { "iSender", iSender } };
			Type lclsThisClass = typeof(UCContentSkin);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Event, lclsThis, lclsThisClass, METHOD_NAME, ref lclsOriginalException);

				// Focus is removed before checking, which typically hides the on-screen keyboard.
				mclsDiscountCodeInput.FocusUnset();
				DiscountCodeCheck();
			}
			catch (Exception lclsException)
			{
				lclsCaughtException = lclsException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Event, lclsThis, lclsCaughtException, lclsOriginalException, lobjParameters, null);
			}
		}

		/// <summary>
		/// Raises the purchase for the selected option's product. The purchase button is enabled
		/// only while an option is selected, through PurchaseButtonStateUpdate.
		/// </summary>
		private void MclsPurchaseButton_OnButtonTap(UCButton iSender)
		{
			const string METHOD_NAME = "MclsPurchaseButton_OnButtonTap(XAButton1.UCButton)";
			Exception lclsCaughtException = null;
			CException lclsOriginalException = null;

			IExceptionHandle lclsThis = this;
			object[,] lobjParameters = new object[,] { { "iSender", iSender } };
			Type lclsThisClass = typeof(UCContentSkin);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Event, lclsThis, lclsThisClass, METHOD_NAME, ref lclsOriginalException);

				OnPurchaseInvoke(mclsSelectedOption.PurchaseOption);
			}
			catch (Exception lclsException)
			{
				lclsCaughtException = lclsException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Event, lclsThis, lclsCaughtException, lclsOriginalException, lobjParameters, null);
			}
		}

		/// <summary>
		/// Child controls report errors through this handler. It passes each one to
		/// CExceptionService as this skin's error.
		/// </summary>
		private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
		{
			const string METHOD_NAME = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";
			Exception lclsCaughtException = null;
			CException lclsOriginalException = null;

			IExceptionHandle lclsThis = this;
			object[,] lobjParameters = new object[,] { { "iSender", iSender }, { "iException", iException } };
			Type lclsThisClass = typeof(UCContentSkin);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Event, lclsThis, lclsThisClass, METHOD_NAME, ref lclsOriginalException);

				CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
			}
			catch (Exception lclsException)
			{
				lclsCaughtException = lclsException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Event, lclsThis, lclsCaughtException, lclsOriginalException, lobjParameters, null);
			}
		}

		/// <summary>
		/// Creates one pooled option: a skinned toggle button wired to the tap and error handlers
		/// and appended as a child. If any step throws, the finally block disposes the partly built
		/// controls and reports the failure through AfterFinalizerProcess.
		/// </summary>
		private SPurchaseOptionInstance PurchaseOptionControlsCreate()
		{
			const string METHOD_NAME = "PurchaseOptionControlsCreate()";
			Exception lclsCaughtException = null;
			CException lclsOriginalException = null;
			CException lclsCompositeException = null;

			IExceptionHandle lclsThis = this;
			object[,] lobjParameters = null;
			Type lclsThisClass = typeof(UCContentSkin);

			SPurchaseOptionInstance lclsResult = null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Internal, lclsThis, lclsThisClass, METHOD_NAME, ref lclsOriginalException);

				lclsResult = new SPurchaseOptionInstance();

				SButtonSettings lclsButtonSettings = new SButtonSettings
				{
					ButtonType = ButtonTypesEnum.Skinned,
					IsToggleButton = true,
					IsManualToggling = true,
					IsEnabled = true,
					SkinManager = new SDynamicReference("PGXamarinPurchasePageSkin3", "PGXamarinPurchasePageSkin3.CPurchaseOptionButtonSkinManager", null),
				};

				// The handlers are attached before SettingsApply and ChildAppend, so errors raised
				// while the button is being configured already reach Handler_OnErrorOccurred.
				lclsResult.OptionButton = new UCButton();
				lclsResult.OptionButton.OnErrorOccurred += Handler_OnErrorOccurred;
				lclsResult.OptionButton.OnButtonTap += OptionButton_OnButtonTap;
				lclsResult.OptionButton.SettingsApply(lclsButtonSettings);
				ChildAppend(lclsResult.OptionButton);
			}
			catch (Exception lclsException)
			{
				lclsCompositeException = CExceptionService.MethodExceptionCreate(lclsThis, lclsException);
			}
			finally
			{
				try
				{
					// A composite exception is opened so that a failure during cleanup is
					// collected with the failure from creation.
					lclsOriginalException = CExceptionService.CompositeExceptionOpen();

					try
					{
						if (lclsCompositeException != null)
						{
							PurchaseOptionControlsDispose(lclsResult);
						}
					}
					catch (Exception lclsException)
					{
						CExceptionService.CompositeExceptionElementAdd(lclsOriginalException, lclsException);
					}
				}
				catch (Exception lclsException)
				{
					lclsCaughtException = lclsException;
				}

				CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.Internal, lclsThis, lclsCompositeException, lclsOriginalException, lclsCaughtException, lobjParameters);
			}

			return lclsResult;
		}

		/// <summary>
		/// Disposes an option's button and clears the reference. A null record is ignored, which
		/// lets the creation cleanup call this on a record that was never built.
		/// </summary>
		private void PurchaseOptionControlsDispose(SPurchaseOptionInstance iControls)
		{
			const string METHOD_NAME = "PurchaseOptionControlsDispose(PGXamarinPurchasePageSkin3.SPurchaseOptionInstance)";
			Exception lclsCaughtException = null;
			CException lclsOriginalException = null;

			IExceptionHandle lclsThis = this;
			object[,] lobjParameters = new object[,] { { "iControls", iControls } };
			Type lclsThisClass = typeof(UCContentSkin);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Internal, lclsThis, lclsThisClass, METHOD_NAME, ref lclsOriginalException);

				if (iControls != null)
				{
					CExceptionService.CodeInCompositeErrorExecute(() =>
						{
							CExceptionService.ObjectDispose(iControls.OptionButton, true);
							iControls.OptionButton = null;
						});
				}
			}
			catch (Exception lclsException)
			{
				lclsCaughtException = lclsException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Internal, lclsThis, lclsCaughtException, lclsOriginalException, lobjParameters, null);
			}
		}

		/// <summary>
		/// Binds a pooled option to a product. It stores the product, picks up license info when
		/// the product ID is known, then refreshes the button's caption, price, toggled state and
		/// visibility.
		/// </summary>
		private void PurchaseOptionControlsSettingsSet(SPurchaseOptionInstance iOption, SPurchaseOption iPurchaseOption, SApplicationLicenseInfo iLicenseInfo)
		{
			const string METHOD_NAME = "PurchaseOptionControlsSettingsSet(PGXamarinPurchasePageSkin3.SPurchaseOptionInstance, PGPurchasePage1.SPurchaseOption, AIPortableService2.SApplicationLicenseInfo)";
			Exception lclsCaughtException = null;
			CException lclsOriginalException = null;

			IExceptionHandle lclsThis = this;
			object[,] lobjParameters = new object[,] { { "iOption", iOption }, { "iPurchaseOption", iPurchaseOption }, { "iLicenseInfo", iLicenseInfo } };
			Type lclsThisClass = typeof(UCContentSkin);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Internal, lclsThis, lclsThisClass, METHOD_NAME, ref lclsOriginalException);

				iOption.PurchaseOption = iPurchaseOption;

				// When the license info has no entry for this product, ProductInfo is not assigned
				// here. A reused option then keeps the value it was given for an earlier product.
				if (iLicenseInfo.Products.ContainsKey(iPurchaseOption.ProductID))
				{
					iOption.ProductInfo = iLicenseInfo.Products[iPurchaseOption.ProductID];
				}


				SPurchaseOptionButtonSkinContent lclsButtonSkinContent = new SPurchaseOptionButtonSkinContent();

				lclsButtonSkinContent.ProductCaption = iPurchaseOption.ShortCaption;

				if (iOption.ProductInfo == null)
				{
					// With no product info the price text is empty, so the button shows only the
					// caption.
					lclsButtonSkinContent.ProductPrice = string.Empty;
				}
				else
				{
					lclsButtonSkinContent.ProductPrice = iOption.ProductInfo.PurchasePrice;
				}

				// Reapplies the stored selection, so a button that is reused across SettingsApply
				// calls keeps its toggled look.
				iOption.OptionButton.IsToggledSet(iOption.Selected);
				iOption.OptionButton.Visible = true;
				iOption.OptionButton.ContentRefresh(lclsButtonSkinContent);
			}
			catch (Exception lclsException)
			{
				lclsCaughtException = lclsException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Internal, lclsThis, lclsCaughtException, lclsOriginalException, lobjParameters, null);
			}
		}

		/// <summary>
		/// Raises a discount-code check for the entered text. Empty or whitespace-only text is
		/// ignored and changes no button state.
		/// </summary>
		private void DiscountCodeCheck()
		{
			const string METHOD_NAME = "DiscountCodeCheck()";
			Exception lclsCaughtException = null;
			CException lclsOriginalException = null;

			IExceptionHandle lclsThis = this;
			object[,] lobjParameters = null;
			Type lclsThisClass = typeof(UCContentSkin);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Internal, lclsThis, lclsThisClass, METHOD_NAME, ref lclsOriginalException);

				if (!string.IsNullOrWhiteSpace(mclsDiscountCodeInput.Text))
				{
					// Both buttons are disabled while the check is pending, so neither a purchase
					// nor a second check can start. SettingsApply re-enables the check button and
					// recomputes the purchase button.
					mclsPurchaseButton.IsEnabledSet(false);
					mclsDiscountCheckButton.IsEnabledSet(false);
					OnDiscountCodeCheckInvoke(mclsDiscountCodeInput.Text);
				}
			}
			catch (Exception lclsException)
			{
				lclsCaughtException = lclsException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Internal, lclsThis, lclsCaughtException, lclsOriginalException, lobjParameters, null);
			}
		}

		/// <summary>
		/// The purchase button is enabled exactly when an option is selected. It is called after
		/// SettingsApply and after every change of selection.
		/// </summary>
		private void PurchaseButtonStateUpdate()
		{
			const string METHOD_NAME = "PurchaseButtonStateUpdate()";
			Exception lclsCaughtException = null;
			CException lclsOriginalException = null;

			IExceptionHandle lclsThis = this;
			object[,] lobjParameters = null;
			Type lclsThisClass = typeof(UCContentSkin);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Internal, lclsThis, lclsThisClass, METHOD_NAME, ref lclsOriginalException);

				if (mclsSelectedOption != null)
				{
					mclsPurchaseButton.IsEnabledSet(true);
				}
				else
				{
					mclsPurchaseButton.IsEnabledSet(false);
				}
			}
			catch (Exception lclsException)
			{
				lclsCaughtException = lclsException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Internal, lclsThis, lclsCaughtException, lclsOriginalException, lobjParameters, null);
			}
		}

		#endregion

		/// <summary>
		/// Reports that the content width is not fixed. The result keeps its default false, and
		/// only the exception wrapper runs.
		/// </summary>
		public override bool IsFixedWidth()
		{
			const string METHOD_NAME = "IsFixedWidth()";
			Exception lclsCaughtException = null;
			CException lclsOriginalException = null;

			IExceptionHandle lclsThis = this;
			object[,] lobjParameters = null;
			Type lclsThisClass = typeof(UCContentSkin);
			bool lblnResult = false;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SyncStandard, lclsThis, lclsThisClass, METHOD_NAME, ref lclsOriginalException);
			}
			catch (Exception lclsException)
			{
				lclsCaughtException = lclsException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SyncStandard, lclsThis, lclsCaughtException, lclsOriginalException, lobjParameters, null);
			}

			return lblnResult;
		}

		/// <summary>
		/// Reports that the content height is not fixed, returning the default false.
		/// </summary>
		public override bool IsFixedHeight()
		{
			const string METHOD_NAME = "IsFixedHeight()";
			Exception lclsCaughtException = null;
			CException lclsOriginalException = null;

			IExceptionHandle lclsThis = this;
			object[,] lobjParameters = null;
			Type lclsThisClass = typeof(UCContentSkin);
			bool lblnResult = false;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SyncStandard, lclsThis, lclsThisClass, METHOD_NAME, ref lclsOriginalException);
			}
			catch (Exception lclsException)
			{
				lclsCaughtException = lclsException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SyncStandard, lclsThis, lclsCaughtException, lclsOriginalException, lobjParameters, null);
			}

			return lblnResult;
		}

		/// <summary>
		/// Returns 0. IsFixedWidth returns false, so this value has no fixed width to report.
		/// </summary>
		public override double FixedWidthGet()
		{
			const string METHOD_NAME = "FixedWidthGet()";
			Exception lclsCaughtException = null;
			CException lclsOriginalException = null;

			IExceptionHandle lclsThis = this;
			object[,] lobjParameters = null;
			Type lclsThisClass = typeof(UCContentSkin);
			double lblnResult = 0;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SyncStandard, lclsThis, lclsThisClass, METHOD_NAME, ref lclsOriginalException);
			}
			catch (Exception lclsException)
			{
				lclsCaughtException = lclsException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SyncStandard, lclsThis, lclsCaughtException, lclsOriginalException, lobjParameters, null);
			}

			return lblnResult;
		}

		/// <summary>
		/// Returns 0 for any width, matching IsFixedHeight returning false.
		/// </summary>
		public override double FixedHeightGet(double iWidth)
		{
			const string METHOD_NAME = "FixedHeightGet(System.Double)";
			Exception lclsCaughtException = null;
			CException lclsOriginalException = null;

			IExceptionHandle lclsThis = this;
			object[,] lobjParameters = new object[,] { { "iWidth", iWidth } };
			Type lclsThisClass = typeof(UCContentSkin);
			double lblnResult = 0;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SyncStandard, lclsThis, lclsThisClass, METHOD_NAME, ref lclsOriginalException);
			}
			catch (Exception lclsException)
			{
				lclsCaughtException = lclsException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SyncStandard, lclsThis, lclsCaughtException, lclsOriginalException, lobjParameters, null);
			}

			return lblnResult;
		}

		/// <summary>
		/// Returns 0, so no minimum width is imposed by this skin.
		/// </summary>
		public override double MinWidthGet()
		{
			const string METHOD_NAME = "MinWidthGet()";
			Exception lclsCaughtException = null;
			CException lclsOriginalException = null;

			IExceptionHandle lclsThis = this;
			object[,] lobjParameters = null;
			Type lclsThisClass = typeof(UCContentSkin);
			double lblnResult = 0;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SyncStandard, lclsThis, lclsThisClass, METHOD_NAME, ref lclsOriginalException);
			}
			catch (Exception lclsException)
			{
				lclsCaughtException = lclsException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SyncStandard, lclsThis, lclsCaughtException, lclsOriginalException, lobjParameters, null);
			}

			return lblnResult;
		}

		/// <summary>
		/// Returns 0 for any width, so no minimum height is imposed by this skin.
		/// </summary>
		public override double MinHeightGet(double iWidth)
		{
			const string METHOD_NAME = "MinHeightGet(System.Double)";
			Exception lclsCaughtException = null;
			CException lclsOriginalException = null;

			IExceptionHandle lclsThis = this;
			object[,] lobjParameters = new object[,] { { "iWidth", iWidth } };
			Type lclsThisClass = typeof(UCContentSkin);
			double lblnResult = 0;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SyncStandard, lclsThis, lclsThisClass, METHOD_NAME, ref lclsOriginalException);
			}
			catch (Exception lclsException)
			{
				lclsCaughtException = lclsException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SyncStandard, lclsThis, lclsCaughtException, lclsOriginalException, lobjParameters, null);
			}

			return lblnResult;
		}
	}
}
