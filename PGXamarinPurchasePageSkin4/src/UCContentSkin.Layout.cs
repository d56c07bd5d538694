/*
 * Lays out the purchase page content from top to bottom once the controls exist. The order is a
 * caption banner with star icons at both edges, then a price frame holding the price, a struck-out
 * old price and a promo flag. A promo timer or a fixed gap follows, then the product description,
 * a discount-code input with its check button, and a purchase button pinned to the bottom. Sizes,
 * fonts and margins are read from the providers on each call, and ldblTop carries each block's
 * bottom plus its margins to the next block. Any exception reaches
 * CExceptionService.AfterBodyProcess in the finally block.
 */
using GalroRio;
using AIPortableService2;
using SolneDex;
using PGPortableUISettingsProvider2;
using System;

namespace PGXamarinPurchasePageSkin4
{   //!-Complete
	// Written in place of the piece of UCContentSkin that the part lacks (UCContentSkin.cs calls
	// its InternalResize): the layout of the content, from the sizes of PurchasePageSkinSizesGet4.
	public partial class UCContentSkin
	{   //!-Complete
		/// <summary>
		/// Располагает контролы в области содержимого.
		/// </summary>
		private void InternalResize()
		{   //!-Complete
			IExceptionHandle lclsParent = (IExceptionHandle)this;

			object[,] larrMethodParameters = null;

			Type lclsME = typeof(UCContentSkin);
			string lstrMethodName = "InternalResize()";
			Exception lclsException = null;
			CException lclsError = null;
			CException lclsNestedError = null;

			try
			{   //!-Complete
				//!Если обработа метода некорректна.
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SETTINGS_APPLY, lclsParent, lclsME, lstrMethodName, ref lclsNestedError);

				// The controls exist only after the first SettingsApply.
				if (mblnControlsCreated)
				{   //!-Complete
					SPurchasePageSizes2 lstruSizes = CSizeProvider.PurchasePageSkinSizesGet4();
					SPurchasePageFonts lstruFonts = CFontProvider.PurchasePageFontsGet4();
					SBuyControlSizes lstruBuyControlSizes = CSizeProvider.BuyControlSizesGet();
					// Every width is derived from the stored content width; only the purchase
					// button also reads the stored height.
					double ldblWidth = mclsSize.Width;

					// Fonts are applied first, so the text heights and widths measured below are
					// taken with these fonts.
					CFontManager.FontSettingsApply(mclsCaption, lstruFonts.CaptionFonts);
					CFontManager.FontSettingsApply(mclsPrice, lstruFonts.PriceFonts);
					CFontManager.FontSettingsApply(mclsNoDiscountPrice, lstruFonts.NoDiscountPriceFonts);
					CFontManager.FontSettingsApply(mclsProductDescription, lstruFonts.DescriptionFonts);
					CFontManager.FontSettingsApply(mclsPromoActionDiscount, CFontProvider.BuyControlFontsGet().PromoActionDiscount);

					//!Баннер с заголовком и звездочками по краям.
					SRect lclsBannerRect = new SRect(0, lstruSizes.ContentCaptionMargins.Top ?? 0.0, ldblWidth, lstruSizes.ContentCaptionSize.Height);
					mclsCaptionBackground.SizeAndPositionSet(lclsBannerRect);

					SSize lclsStarsLeftSize = lstruSizes.IconSizes[IconTypesEnum.StarLeft];
					SSize lclsStarsRightSize = lstruSizes.IconSizes[IconTypesEnum.StarRight];
					// Each star is centred vertically in the banner and rounded down: a banner 50
					// high and a star 21 high give an offset of Floor(14.5) = 14.
					mclsStarsLeft.SizeAndPositionSet(new SRect(lclsBannerRect.Left, lclsBannerRect.Top + Math.Floor((lclsBannerRect.Height - lclsStarsLeftSize.Height) / 2), lclsStarsLeftSize.Width, lclsStarsLeftSize.Height));
					mclsStarsRight.SizeAndPositionSet(new SRect(lclsBannerRect.Right - lclsStarsRightSize.Width, lclsBannerRect.Top + Math.Floor((lclsBannerRect.Height - lclsStarsRightSize.Height) / 2), lclsStarsRightSize.Width, lclsStarsRightSize.Height));

					// The caption takes the width between the stars and never less than 0. For
					// example, 320 with stars 40 and 40 wide leaves 240.
					double ldblCaptionWidth = Math.Max(0, lclsBannerRect.Width - lclsStarsLeftSize.Width - lclsStarsRightSize.Width);
					// The measured caption height is capped at the banner height, so a long
					// caption is cut to the banner rather than growing it.
					double ldblCaptionHeight = Math.Min(mclsCaption.TextHeightGet(ldblCaptionWidth), lclsBannerRect.Height);
					mclsCaption.SizeAndPositionSet(new SRect(lclsBannerRect.Left + lclsStarsLeftSize.Width, lclsBannerRect.Top + Math.Floor((lclsBannerRect.Height - ldblCaptionHeight) / 2), ldblCaptionWidth, ldblCaptionHeight));

					double ldblTop = lclsBannerRect.Bottom + (lstruSizes.ContentCaptionMargins.Bottom ?? 0.0);

					//!Рамка цены: при акции над ценой стоит зачеркнутая цена без скидки.
					double ldblPriceLeft = lstruSizes.ContentPriceMargins.Left ?? 0.0;
					// The price width is the content width less both price margins (320 - 16 - 16
					// = 288). The frame, both prices and the timer use it.
					double ldblPriceWidth = ldblWidth - ldblPriceLeft - (lstruSizes.ContentPriceMargins.Right ?? 0.0);
					SRect lclsPriceBorderRect = new SRect(ldblPriceLeft, ldblTop + (lstruSizes.ContentPriceMargins.Top ?? 0.0), ldblPriceWidth, lstruSizes.PurchaseOptionPriceSize.Height);
					mclsPriceBorder.SizeAndPositionSet(lclsPriceBorderRect);

					SRect lclsPriceRect;
					if (mclsSettings.IsPromoActionActive)
					{   //!-Complete
						// With a promo, the old price row starts NoDiscountPriceOffsetTop below
						// the frame's top, and the new price starts NoDiscountPriceOffsetBottom
						// below that row.
						SRect lclsNoDiscountPriceRect = new SRect(ldblPriceLeft, lclsPriceBorderRect.Top + lstruSizes.NoDiscountPriceOffsetTop, ldblPriceWidth, lstruSizes.PriceHeight);
						mclsNoDiscountPrice.SizeAndPositionSet(lclsNoDiscountPriceRect);

						// The line is as wide as the price text it strikes out.
						double ldblStrikethroughWidth = mclsNoDiscountPrice.TextWidthGet();
						// The line is centred horizontally in the price width and vertically in
						// the old price row, and StrikethroughWidth gives its thickness.
						mclsStrikethrough.SizeAndPositionSet(new SRect(ldblPriceLeft + Math.Floor((ldblPriceWidth - ldblStrikethroughWidth) / 2), lclsNoDiscountPriceRect.Top + Math.Floor((lclsNoDiscountPriceRect.Height - lstruSizes.StrikethroughWidth) / 2), ldblStrikethroughWidth, lstruSizes.StrikethroughWidth));

						lclsPriceRect = new SRect(ldblPriceLeft, lclsNoDiscountPriceRect.Bottom + lstruSizes.NoDiscountPriceOffsetBottom, ldblPriceWidth, lstruSizes.DiscountPriceHeight);
					}
					else
					{   //!-Complete
						// Without a promo, the old price gets zero height and the line zero size
						// at the frame's top. The new price row is then centred vertically in the
						// frame.
						mclsNoDiscountPrice.SizeAndPositionSet(new SRect(ldblPriceLeft, lclsPriceBorderRect.Top, ldblPriceWidth, 0));
						mclsStrikethrough.SizeAndPositionSet(new SRect(ldblPriceLeft, lclsPriceBorderRect.Top, 0, 0));

						lclsPriceRect = new SRect(ldblPriceLeft, lclsPriceBorderRect.Top + Math.Floor((lclsPriceBorderRect.Height - lstruSizes.DiscountPriceHeight) / 2), ldblPriceWidth, lstruSizes.DiscountPriceHeight);
					}
					// The price text is measured at the full price width and centred in its row by
					// that height.
					double ldblPriceTextHeight = mclsPrice.TextHeightGet(ldblPriceWidth);
					mclsPrice.SizeAndPositionSet(new SRect(lclsPriceRect.Left, lclsPriceRect.Top + Math.Floor((lclsPriceRect.Height - ldblPriceTextHeight) / 2), lclsPriceRect.Width, ldblPriceTextHeight));

					//!Флажок акции со скидкой, у левого края рамки цены.
					SSize lclsFlagSize = lstruBuyControlSizes.IconSizes[lstruBuyControlSizes.FlagIcon];
					// The flag is placed whether or not a promo is active, at FlagOffsetLeft from
					// the frame's left edge, with its icon size taken from the buy-control sizes.
					SRect lclsFlagRect = new SRect(lclsPriceBorderRect.Left + lstruBuyControlSizes.FlagOffsetLeft, lclsPriceBorderRect.Top, lclsFlagSize.Width, lclsFlagSize.Height);
					mclsPromoActionFlag.SizeAndPositionSet(lclsFlagRect);

					// The discount text is narrower than the flag by DiscountOffsetRight and
					// centred vertically on it.
					double ldblDiscountWidth = lclsFlagRect.Width - lstruBuyControlSizes.DiscountOffsetRight;
					double ldblDiscountHeight = mclsPromoActionDiscount.TextHeightGet(ldblDiscountWidth);
					mclsPromoActionDiscount.SizeAndPositionSet(new SRect(lclsFlagRect.Left, lclsFlagRect.Top + Math.Floor((lclsFlagRect.Height - ldblDiscountHeight) / 2), ldblDiscountWidth, ldblDiscountHeight));

					// The next block starts at the frame's bottom with no margin of its own.
					ldblTop = lclsPriceBorderRect.Bottom;

					//!Таймер акции под рамкой цены.
					if (mclsSettings.IsPromoActionActive)
					{   //!-Complete
						SRect lclsCounterRect = new SRect(ldblPriceLeft, ldblTop, ldblPriceWidth, lstruSizes.CountersHeight);
						mclsCounter.SizeAndPositionSet(lclsCounterRect);
						// The timer gets both its frame and its own Resize with the same size.
						mclsCounter.Resize(lclsCounterRect.Width, lclsCounterRect.Height);

						ldblTop = lclsCounterRect.Bottom + lstruSizes.CountersBottomMargin;
					}
					else
					{   //!-Complete
						// Without a timer, a gap of NoCountersHeight is left where the timer would
						// be.
						ldblTop += lstruSizes.NoCountersHeight;
					}

					//!Описание продукта.
					double ldblDescriptionLeft = lstruSizes.ContentProductDescriptionMargins.Left ?? 0.0;
					double ldblDescriptionWidth = ldblWidth - ldblDescriptionLeft - (lstruSizes.ContentProductDescriptionMargins.Right ?? 0.0);
					// The description is as tall as its wrapped text at this width, so a longer
					// text pushes the input and the check button down.
					double ldblDescriptionHeight = mclsProductDescription.TextHeightGet(ldblDescriptionWidth);
					SRect lclsDescriptionRect = new SRect(ldblDescriptionLeft, ldblTop + (lstruSizes.ContentProductDescriptionMargins.Top ?? 0.0), ldblDescriptionWidth, ldblDescriptionHeight);
					mclsProductDescription.SizeAndPositionSet(lclsDescriptionRect);

					ldblTop = lclsDescriptionRect.Bottom + (lstruSizes.ContentProductDescriptionMargins.Bottom ?? 0.0);

					//!Ввод кода скидки и под ним кнопка проверки.
					double ldblDiscountCodeLeft = lstruSizes.ContentDiscountCodeMargins.Left ?? 0.0;
					// The input's height is fixed by ContentDiscountCodeSize, and its width is the
					// content width less its side margins.
					SRect lclsDiscountCodeRect = new SRect(ldblDiscountCodeLeft, ldblTop + (lstruSizes.ContentDiscountCodeMargins.Top ?? 0.0), ldblWidth - ldblDiscountCodeLeft - (lstruSizes.ContentDiscountCodeMargins.Right ?? 0.0), lstruSizes.ContentDiscountCodeSize.Height);
					mclsDiscountCodeInput.SizeAndPositionSet(lclsDiscountCodeRect);
					mclsDiscountCodeInput.Resize(lclsDiscountCodeRect.Width, lclsDiscountCodeRect.Height);

					ldblTop = lclsDiscountCodeRect.Bottom + (lstruSizes.ContentDiscountCodeMargins.Bottom ?? 0.0);

					double ldblCheckButtonLeft = lstruSizes.ContentCheckButtonMargins.Left ?? 0.0;
					SRect lclsCheckButtonRect = new SRect(ldblCheckButtonLeft, ldblTop + (lstruSizes.ContentCheckButtonMargins.Top ?? 0.0), ldblWidth - ldblCheckButtonLeft - (lstruSizes.ContentCheckButtonMargins.Right ?? 0.0), lstruSizes.ContentCheckButtonSize.Height);
					mclsDiscountCheckButton.SizeAndPositionSet(lclsCheckButtonRect);
					mclsDiscountCheckButton.Resize(lclsCheckButtonRect.Width, lclsCheckButtonRect.Height);

					//!Кнопка покупки у нижнего края.
					double ldblPurchaseButtonLeft = lstruSizes.ContentPurchaseButtonMargins.Left ?? 0.0;
					// The purchase button is placed from the bottom and not from ldblTop. For
					// example, a height of 600, a bottom margin of 20 and a button 48 high put its
					// top at 532.
					SRect lclsPurchaseButtonRect = new SRect(ldblPurchaseButtonLeft, mclsSize.Height - (lstruSizes.ContentPurchaseButtonMargins.Bottom ?? 0.0) - lstruSizes.ContentPurchaseButtonSize.Height, ldblWidth - ldblPurchaseButtonLeft - (lstruSizes.ContentPurchaseButtonMargins.Right ?? 0.0), lstruSizes.ContentPurchaseButtonSize.Height);
					mclsPurchaseButton.SizeAndPositionSet(lclsPurchaseButtonRect);
					mclsPurchaseButton.Resize(lclsPurchaseButtonRect.Width, lclsPurchaseButtonRect.Height);
				}
			} //!-Complete
			catch (Exception lclsEx)
			{   //!-Complete
				lclsException = lclsEx;
			} //!-Complete
			finally
			{   //!-Complete
				// Runs after the body finishes or after an exception has been stored.
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SETTINGS_APPLY, lclsParent, lclsException, lclsNestedError, larrMethodParameters, lclsError);
			} //!-Complete
		} //!-Complete
	} //!-Complete
} //!-Complete
