/*
 * Builds the layout metrics for one skin. Each public method creates a new sizes object for a page
 * or control and fills it with base-unit constants converted to physical pixels through
 * CUnitConverter. Most methods choose values by whether the display counts as portrait at the
 * moment of the call. Eleven page methods start from the shared PageSkinSizesGet<T> and then add
 * their own members. Many methods fold ShadowSizesGet's offsets and width into button sizes,
 * margins or spacing. Every method wraps its body in the same CExceptionService pattern:
 * BeforeBodyProcess, a catch that records any exception, then AfterBodyProcess, then return.
 */
using GalroRio;
using AIPortableService2;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using System;

namespace PGPortableUISettingsProvider2 {
	/// <summary>
	/// Static class with no fields, so calls share only the global device, runtime and application
	/// information they read. Every call returns a newly built object, and nothing is cached. A
	/// caller that needs values for a new orientation must call again, because the branch is picked
	/// from CDeviceInformation at call time.
	/// </summary>
	public static class CSkin03SizeProvider {
		/// <summary>
		/// Builds the dictionary page metrics (word card, test view, buttons and progress) on top
		/// of the common page metrics. The two orientation branches assign the same values except
		/// for the answer-variant grid. Portrait allows 3 rows by 2 columns and the other branch 2
		/// rows by 3 columns, so both allow six variants.
		/// </summary>
		public static SDictionaryPageSkinSizes NewDictionaryPageSkinSizesGet() {
			SDictionaryPageSkinSizes s = null;
			// ExceptionHandle is filled by BeforeBodyProcess through ref and handed unchanged to
			// AfterBodyProcess, which pairs the two calls. MethodException stays null unless the
			// try body throws.
			CException ExceptionHandle = null;
			Exception MethodException = null;
			try {
				// Opens the exception scope for this method with the class type and a signature
				// string that identify it. The call sits inside the try, so a failure here is
				// caught and recorded like any failure in the body.
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Process, null, typeof(CSkin03SizeProvider), "NewDictionaryPageSkinSizesGet()", ref ExceptionHandle);

				// Starts from the shared page metrics, so maximum size, toolbar, background and
				// caption placements are already set. If that call fails and returns null, the
				// first member assignment below throws, and the catch records that exception.
				s = PageSkinSizesGet<SDictionaryPageSkinSizes>();

				// Shadow metrics are fetched once and used only to grow the remember and
				// not-remember button sizes in both branches. They are not stored on the result.
				SShadowSkinSizes ShadowSkinSizes = ShadowSizesGet();

				// The ad banner placement does not depend on orientation, so it is set once before
				// the branch.
				s.AdBannerOffsets = new SControlOffsets();
				s.AdBannerOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
				s.AdBannerOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
				s.AdBannerOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));

				// Read once and reused for the three-part orientation test on the next line.
				var DeviceInformation = CDeviceInformation.DeviceInformation;
				// The display counts as portrait when the reported orientation is Portrait or
				// PortraitFlipped, or when the page rectangle is narrower than it is tall. A
				// device reported as Landscape with a 600 by 900 page therefore takes this branch.
				// A square page reported as Landscape takes the else branch. Most methods in this
				// class repeat this exact test.
				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait || DeviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitFlipped || DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height) {
					s.ProgressOffset = new SControlOffsets();
					s.ProgressOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.ProgressOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
					s.ProgressOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(72, 0, 72, 38));

					s.WordCardOffset = new SControlOffsets();
					s.WordCardOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
					s.WordCardOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.WordCardOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(22, 0, 22, 0));

					s.WordCardIndicator2Offset = new SControlOffsets();
					s.WordCardIndicator2Offset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.WordCardIndicator2Offset.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.WordCardIndicator2Offset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 66, 0, 0));
					// The gap between indicator elements is a single horizontal length, so it uses
					// the width conversion rather than the size or offset overloads.
					s.WordCardIndicator2BetweenElementOffset = CUnitConverter.WidthBaseToPhysicalPixelsConvert(16);
					s.WordCardIndicator2ElementSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(88, 88));

					s.WordCardStarsOffset = new SControlOffsets();
					s.WordCardStarsOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.WordCardStarsOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.WordCardStarsOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 254, 0, 0));
					s.WordCardStarSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(88, 88));
					s.WordCardBetweenStarsOffset = CUnitConverter.WidthBaseToPhysicalPixelsConvert(16);
					// WordCardStarsCount is a plain count and does not go through the converter,
					// so it stays 5 on every device.
					s.WordCardStarsCount = 5;

					s.WordCardTranslationOffset = new SControlOffsets();
					s.WordCardTranslationOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
					s.WordCardTranslationOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.WordCardTranslationOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 240, 0, 0));
					// The translation, original and transcription blocks each get their own
					// placement plus a single converted height: 100, 290 and 204 base units.
					s.WordCardTranslationHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(100);

					s.WordCardOriginalOffset = new SControlOffsets();
					s.WordCardOriginalOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
					s.WordCardOriginalOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.WordCardOriginalOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 356, 0, 0));
					s.WordCardOriginalHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(290);

					s.WordCardTranscriptionOffset = new SControlOffsets();
					s.WordCardTranscriptionOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
					s.WordCardTranscriptionOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.WordCardTranscriptionOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 10, 0, 0));
					s.WordCardTranscriptionHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(204);

					s.WordCardImageOffset = new SControlOffsets();
					s.WordCardImageOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.WordCardImageOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
					s.WordCardImageOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(64, 0, 64, 54));
					// The card image is 908 by 605 base units. The test image below uses the same
					// size and placement.
					s.WordCardImageSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(908, 605));

					s.WordCardNotRememberButtonOffsets = new SControlOffsets();
					s.WordCardNotRememberButtonOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
					s.WordCardNotRememberButtonOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.WordCardNotRememberButtonOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(22, 203, 0, 0));
					s.WordCardNotRememberButtonSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(178, 178));
					// Grows the button after conversion, by the shadow width plus its X offset for
					// the width and plus its Y offset for the height. For example, if the
					// converter kept values at scale 1 and the shadow came out as offset 4 and
					// width 0, the 178 by 178 button would become 182 by 182.
					s.WordCardNotRememberButtonSize.Width += ShadowSkinSizes.Width + ShadowSkinSizes.Offsets.X;
					s.WordCardNotRememberButtonSize.Height += ShadowSkinSizes.Width + ShadowSkinSizes.Offsets.Y;

					s.WordCardRememberButtonOffsets = new SControlOffsets();
					s.WordCardRememberButtonOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
					s.WordCardRememberButtonOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					// The remember button mirrors the not-remember button. It has a 22 base-unit
					// offset in the third component instead of the first, and the same 203 in the
					// second.
					s.WordCardRememberButtonOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 203, 22, 0));
					s.WordCardRememberButtonSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(178, 178));
					s.WordCardRememberButtonSize.Width += ShadowSkinSizes.Width + ShadowSkinSizes.Offsets.X;
					s.WordCardRememberButtonSize.Height += ShadowSkinSizes.Width + ShadowSkinSizes.Offsets.Y;

					// The speak and next buttons take the not-remember and remember placements and
					// sizes. These lines run after the shadow growth above, so the sizes they
					// receive already include the shadow.
					s.WordCardSpeakButtonOffsets = s.WordCardNotRememberButtonOffsets;
					s.WordCardSpeakButtonSize = s.WordCardNotRememberButtonSize;

					s.WordCardNextButtonOffsets = s.WordCardRememberButtonOffsets;
					s.WordCardNextButtonSize = s.WordCardRememberButtonSize;

					s.TestQuestionOffset = new SControlOffsets();
					s.TestQuestionOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
					s.TestQuestionOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.TestQuestionOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 56, 0, 0));
					s.TestQuestionHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(290);

					s.TestAnswerOffset = new SControlOffsets();
					s.TestAnswerOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
					s.TestAnswerOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.TestAnswerOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 10, 0, 0));
					s.TestAnswerHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(290);

					s.TestTranscriptionOffset = new SControlOffsets();
					s.TestTranscriptionOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
					s.TestTranscriptionOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.TestTranscriptionOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 10, 0, 0));
					s.TestTranscriptionHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(204);

					s.TestAnswerVariantsOffset = new SControlOffsets();
					s.TestAnswerVariantsOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.TestAnswerVariantsOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Bottom;
					s.TestAnswerVariantsOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
					// At most 3 rows and 2 columns of answer variants here, six cells in all. The
					// else branch swaps these to 2 rows by 3 columns.
					s.TestAnswerVariantsMaxRowCount = 3;
					s.TestAnswerVariantsMaxColumnCount = 2;
					// The minimum and maximum variant sizes are equal, so each variant is a fixed
					// 505 by 176 base units. Only the spacing may vary, from 0 to 18 base units on
					// each axis.
					s.TestAnswerVariantMinSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(505, 176));
					s.TestAnswerVariantMaxSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(505, 176));
					s.TestAnswerVariantsMinDistance = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(0, 0));
					s.TestAnswerVariantsMaxDistance = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(18, 18));

					// TestLetterVariantsOffset gets its alignments but no Offsets value in either
					// branch, so its offsets stay as new SControlOffsets() left them.
					s.TestLetterVariantsOffset = new SControlOffsets();
					s.TestLetterVariantsOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.TestLetterVariantsOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Bottom;
					s.TestLetterVariantSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(186, 186));
					s.TestLetterVariantsDistance = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(22, 22));
					// TestLetterVariantsInMiddleRowCount is a plain count and is not converted.
					s.TestLetterVariantsInMiddleRowCount = 4;

					s.TestImageOffset = new SControlOffsets();
					s.TestImageOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.TestImageOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
					s.TestImageOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(64, 0, 64, 54));
					s.TestImageSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(908, 605));

					// The test view's speak and next buttons reuse the word card's placements and
					// shadow-enlarged sizes, so changing the word card buttons changes them as
					// well.
					s.TestSpeakButtonOffsets = s.WordCardNotRememberButtonOffsets;
					s.TestSpeakButtonSize = s.WordCardNotRememberButtonSize;

					s.TestNextButtonOffsets = s.WordCardRememberButtonOffsets;
					s.TestNextButtonSize = s.WordCardRememberButtonSize;
				}
				else {
					// This branch handles displays that are not portrait by the test above. Every
					// assignment matches the portrait branch except the answer-variant grid
					// limits.
					s.ProgressOffset = new SControlOffsets();
					s.ProgressOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.ProgressOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
					s.ProgressOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(72, 0, 72, 38));

					s.WordCardOffset = new SControlOffsets();
					s.WordCardOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
					s.WordCardOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.WordCardOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(22, 0, 22, 0));

					s.WordCardIndicator2Offset = new SControlOffsets();
					s.WordCardIndicator2Offset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.WordCardIndicator2Offset.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.WordCardIndicator2Offset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 66, 0, 0));
					s.WordCardIndicator2BetweenElementOffset = CUnitConverter.WidthBaseToPhysicalPixelsConvert(16);
					s.WordCardIndicator2ElementSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(88, 88));

					s.WordCardStarsOffset = new SControlOffsets();
					s.WordCardStarsOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.WordCardStarsOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.WordCardStarsOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 254, 0, 0));
					s.WordCardStarSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(88, 88));
					s.WordCardBetweenStarsOffset = CUnitConverter.WidthBaseToPhysicalPixelsConvert(16);
					s.WordCardStarsCount = 5;

					s.WordCardTranslationOffset = new SControlOffsets();
					s.WordCardTranslationOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
					s.WordCardTranslationOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.WordCardTranslationOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 240, 0, 0));
					s.WordCardTranslationHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(100);

					s.WordCardOriginalOffset = new SControlOffsets();
					s.WordCardOriginalOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
					s.WordCardOriginalOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.WordCardOriginalOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 356, 0, 0));
					s.WordCardOriginalHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(290);

					s.WordCardTranscriptionOffset = new SControlOffsets();
					s.WordCardTranscriptionOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
					s.WordCardTranscriptionOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.WordCardTranscriptionOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 10, 0, 0));
					s.WordCardTranscriptionHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(204);

					s.WordCardImageOffset = new SControlOffsets();
					s.WordCardImageOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.WordCardImageOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
					s.WordCardImageOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(64, 0, 64, 54));
					s.WordCardImageSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(908, 605));

					s.WordCardNotRememberButtonOffsets = new SControlOffsets();
					s.WordCardNotRememberButtonOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
					s.WordCardNotRememberButtonOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.WordCardNotRememberButtonOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(22, 203, 0, 0));
					s.WordCardNotRememberButtonSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(178, 178));
					s.WordCardNotRememberButtonSize.Width += ShadowSkinSizes.Width + ShadowSkinSizes.Offsets.X;
					s.WordCardNotRememberButtonSize.Height += ShadowSkinSizes.Width + ShadowSkinSizes.Offsets.Y;

					s.WordCardRememberButtonOffsets = new SControlOffsets();
					s.WordCardRememberButtonOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
					s.WordCardRememberButtonOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.WordCardRememberButtonOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 203, 22, 0));
					s.WordCardRememberButtonSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(178, 178));
					s.WordCardRememberButtonSize.Width += ShadowSkinSizes.Width + ShadowSkinSizes.Offsets.X;
					s.WordCardRememberButtonSize.Height += ShadowSkinSizes.Width + ShadowSkinSizes.Offsets.Y;

					s.WordCardSpeakButtonOffsets = s.WordCardNotRememberButtonOffsets;
					s.WordCardSpeakButtonSize = s.WordCardNotRememberButtonSize;

					s.WordCardNextButtonOffsets = s.WordCardRememberButtonOffsets;
					s.WordCardNextButtonSize = s.WordCardRememberButtonSize;

					s.TestQuestionOffset = new SControlOffsets();
					s.TestQuestionOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
					s.TestQuestionOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.TestQuestionOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 56, 0, 0));
					s.TestQuestionHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(290);

					s.TestAnswerOffset = new SControlOffsets();
					s.TestAnswerOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
					s.TestAnswerOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.TestAnswerOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 10, 0, 0));
					s.TestAnswerHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(290);

					s.TestTranscriptionOffset = new SControlOffsets();
					s.TestTranscriptionOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
					s.TestTranscriptionOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.TestTranscriptionOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 10, 0, 0));
					s.TestTranscriptionHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(204);

					s.TestAnswerVariantsOffset = new SControlOffsets();
					s.TestAnswerVariantsOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.TestAnswerVariantsOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Bottom;
					s.TestAnswerVariantsOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
					// Two rows by three columns: the same six cells as portrait, arranged for the
					// wider page.
					s.TestAnswerVariantsMaxRowCount = 2;
					s.TestAnswerVariantsMaxColumnCount = 3;
					s.TestAnswerVariantMinSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(505, 176));
					s.TestAnswerVariantMaxSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(505, 176));
					s.TestAnswerVariantsMinDistance = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(0, 0));
					s.TestAnswerVariantsMaxDistance = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(18, 18));

					s.TestLetterVariantsOffset = new SControlOffsets();
					s.TestLetterVariantsOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.TestLetterVariantsOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Bottom;
					s.TestLetterVariantSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(186, 186));
					s.TestLetterVariantsDistance = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(22, 22));
					s.TestLetterVariantsInMiddleRowCount = 4;

					s.TestImageOffset = new SControlOffsets();
					s.TestImageOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.TestImageOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
					s.TestImageOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(64, 0, 64, 54));
					s.TestImageSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(908, 605));

					s.TestSpeakButtonOffsets = s.WordCardNotRememberButtonOffsets;
					s.TestSpeakButtonSize = s.WordCardNotRememberButtonSize;

					s.TestNextButtonOffsets = s.WordCardRememberButtonOffsets;
					s.TestNextButtonSize = s.WordCardRememberButtonSize;
				}

				// Set after the branch because it copies WordCardOffset, which each branch
				// assigns. Moving it above the branch would copy a value not yet set for this
				// call.
				s.TestOffset = s.WordCardOffset;
			}
			catch (Exception err) { MethodException = err; }
			// Closes the scope opened by BeforeBodyProcess, passing the handle and the caught
			// exception or null. If this call returns normally after a failure, the method returns
			// s as it stood: null when the failure came before s was assigned, otherwise a partly
			// filled object.
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Process, null, MethodException, ExceptionHandle, null, null);
			return s;
		}

		/// <summary>
		/// Shadow metrics used by most controls here: a width converted from base 0 and an offset
		/// converted from the point (4, 4). Callers either add the width and an offset to grow a
		/// control, or subtract an offset combined with the width from a margin. Changing these two
		/// values therefore shifts every button, price plate, graph gap and navigator row that uses
		/// them.
		/// </summary>
		public static SShadowSkinSizes ShadowSizesGet() {
			SShadowSkinSizes s = null;
			CException ExceptionHandle = null;
			Exception MethodException = null;
			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Process, null, typeof(CSkin03SizeProvider), "ShadowSizesGet()", ref ExceptionHandle);

				s = new SShadowSkinSizes();

				// The width goes through the height conversion from a base of 0, and callers
				// always use the converted result rather than a literal.
				s.Width = CUnitConverter.HeightBaseToPhysicalPixelsConvert(0);
				s.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SPoint(4, 4));
			}
			catch (Exception err) { MethodException = err; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Process, null, MethodException, ExceptionHandle, null, null);
			return s;
		}

		/// <summary>
		/// Progress indicator metrics. The bar and text placements do not depend on orientation,
		/// and both branches assign the same heights and radius, so orientation does not change the
		/// result. ProgressSmallSkinSizesGet differs only in the bar height: 7 base units against
		/// 14 here.
		/// </summary>
		public static SProgressSkinSizes ProgressSkinSizesGet() {
			SProgressSkinSizes s = null;
			CException ExceptionHandle = null;
			Exception MethodException = null;
			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Process, null, typeof(CSkin03SizeProvider), "ProgressSkinSizesGet()", ref ExceptionHandle);

				s = new SProgressSkinSizes();

				s.ProgressBarOffset = new SControlOffsets();
				s.ProgressBarOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
				s.ProgressBarOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
				s.ProgressBarOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));

				s.ProgressTextOffset = new SControlOffsets();
				s.ProgressTextOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
				s.ProgressTextOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
				// One component of the text offset is -9. The converter receives it as a negative
				// value, so that edge of the text placement is a negative distance.
				s.ProgressTextOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(22, 0, 22, -9));

				var DeviceInformation = CDeviceInformation.DeviceInformation;
				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait || DeviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitFlipped || DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height) {
					// The overall height is 60 base units, the bar 14, and the corner radius 2 by
					// 2 in both branches.
					s.ProgressHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(60);
					s.ProgressBarHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(14);
					s.ProgressBarRadius = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(2, 2));
				}
				else {
					s.ProgressHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(60);
					s.ProgressBarHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(14);
					s.ProgressBarRadius = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(2, 2));
				}
			}
			catch (Exception err) { MethodException = err; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Process, null, MethodException, ExceptionHandle, null, null);
			return s;
		}

		/// <summary>
		/// Small progress variant: the same placements, overall height and radius as
		/// ProgressSkinSizesGet, with a bar of 7 base units.
		/// </summary>
		public static SProgressSkinSizes ProgressSmallSkinSizesGet() {
			SProgressSkinSizes s = null;
			CException ExceptionHandle = null;
			Exception MethodException = null;
			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Process, null, typeof(CSkin03SizeProvider), "ProgressSmallSkinSizesGet()", ref ExceptionHandle);

				s = new SProgressSkinSizes();

				s.ProgressBarOffset = new SControlOffsets();
				s.ProgressBarOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
				s.ProgressBarOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
				s.ProgressBarOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));

				s.ProgressTextOffset = new SControlOffsets();
				s.ProgressTextOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
				s.ProgressTextOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
				s.ProgressTextOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(22, 0, 22, -9));

				var DeviceInformation = CDeviceInformation.DeviceInformation;
				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait || DeviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitFlipped || DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height) {
					s.ProgressHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(60);
					s.ProgressBarHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(7);
					s.ProgressBarRadius = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(2, 2));
				}
				else {
					s.ProgressHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(60);
					s.ProgressBarHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(7);
					s.ProgressBarRadius = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(2, 2));
				}
			}
			catch (Exception err) { MethodException = err; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Process, null, MethodException, ExceptionHandle, null, null);
			return s;
		}

		/// <summary>
		/// Page caption height only, 168 base units in both branches. It does not start from
		/// PageSkinSizesGet.
		/// </summary>
		public static SPageCaptionSkinSizes PageCaptionSkinSizesGet() {
			SPageCaptionSkinSizes s = null;
			CException ExceptionHandle = null;
			Exception MethodException = null;
			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Process, null, typeof(CSkin03SizeProvider), "PageCaptionSkinSizesGet()", ref ExceptionHandle);

				s = new SPageCaptionSkinSizes();

				var DeviceInformation = CDeviceInformation.DeviceInformation;
				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait || DeviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitFlipped || DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height) {
					s.Height = CUnitConverter.HeightBaseToPhysicalPixelsConvert(168);
				}
				else {
					s.Height = CUnitConverter.HeightBaseToPhysicalPixelsConvert(168);
				}
			}
			catch (Exception err) { MethodException = err; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Process, null, MethodException, ExceptionHandle, null, null);
			return s;
		}

		/// <summary>
		/// Question page metrics on top of the common page metrics. The branches differ in the gold
		/// star size, the question and answer side margins, the non-New2_English answer grid,
		/// reward symbol spacing and cheer-up placement. The application type picks the answer
		/// button layout inside each branch.
		/// </summary>
		public static SQuestionPageSkinSizes QuestionPageSkinSizesGet() {
			SQuestionPageSkinSizes s = null;
			CException ExceptionHandle = null;
			Exception MethodException = null;
			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Process, null, typeof(CSkin03SizeProvider), "QuestionPageSkinSizesGet()", ref ExceptionHandle);

				s = PageSkinSizesGet<SQuestionPageSkinSizes>();

				var DeviceInformation = CDeviceInformation.DeviceInformation;
				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait || DeviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitFlipped || DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height) {
					// Nothing here creates IconSizes2, so it must already exist on the object from
					// PageSkinSizesGet, or this Add throws into the catch. The portrait star is 62
					// by 58 base units, converted uniformly.
					s.IconSizes2.Add(IconTypesEnum2.StarGold, CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(62, 58)));

					s.TaskTypeOffsets = new SControlOffsets();
					s.TaskTypeOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.TaskTypeOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.TaskTypeOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(22, 22, 22, 0));
					// The task type bar is 82 base units high with 6 by 6 corners, in both
					// branches.
					s.TaskTypeHeignt = CUnitConverter.HeightBaseToPhysicalPixelsConvert(82);
					s.TaskTypeRadius = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(6, 6));

					s.QuestionOffsets = new SControlOffsets();
					s.QuestionOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.QuestionOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.QuestionOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(22, 56, 22, 0));
					s.QuestionHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(290);
					// Portrait keeps 10 base units of side margin on the question text. The other
					// branch sets every margin component to 0.
					s.QuestionMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(10, 0, 10, 0));

					s.AnswerOffsets = new SControlOffsets();
					s.AnswerOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.AnswerOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.AnswerOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(22, 10, 22, 0));
					s.AnswerHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(290);
					s.AnswerRadius = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(6, 6));
					s.AnswerMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(10, 0, 10, 0));

					s.PhoneticsOffsets = new SControlOffsets();
					s.PhoneticsOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.PhoneticsOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.PhoneticsOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(22, 10, 22, 0));
					s.PhoneticsHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(290);

					s.EvveVoOffsets = new SControlOffsets();
					s.EvveVoOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.EvveVoOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.EvveVoOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(22, 10, 22, 0));
					s.EvveVoHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(290);

					s.AdBannerOffsets = new SControlOffsets();
					s.AdBannerOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.AdBannerOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
					s.AdBannerOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));

					s.AnswerButtonsOffsets = new SControlOffsets();
					s.AnswerButtonsOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.AnswerButtonsOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Bottom;
					// Answer buttons sit at the bottom with 22-unit sides and a 14-unit fourth
					// component. The minimum and maximum spacing are both 18, so the spacing is
					// fixed.
					s.AnswerButtonsOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(22, 0, 22, 14));
					s.AnswerButtonMaxDistance = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(18, 18));
					s.AnswerButtonMinDistance = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(18, 18));

					s.AnswerResultOffsets = new SControlOffsets();
					s.AnswerResultOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.AnswerResultOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					// The answer result area has 22-unit sides, 56 in the second component and 34
					// in the fourth.
					s.AnswerResultOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(22, 56, 22, 34));

					s.SpeakButtonOffsets = new SControlOffsets();
					s.SpeakButtonOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
					s.SpeakButtonOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.SpeakButtonOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(22, 41, 0, 0));
					s.SpeakButtonSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(178, 178));

					s.NextButtonOffsets = new SControlOffsets();
					// The next button uses LeftAndRight alignment, while the speak button is Left
					// aligned. Both are 178 by 178 base units, with no shadow growth on this page.
					s.NextButtonOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.LeftAndRight;
					s.NextButtonOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.NextButtonOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 41, 22, 0));
					s.NextButtonSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(178, 178));

					// For the two New2_English application types, answer buttons form a single
					// column of up to 4 wide buttons of 1032 by 178, in either orientation. Other
					// applications get a 2 by 2 grid of 505 by 176 buttons in portrait, and 3
					// columns by 2 rows in the other branch.
					if (CApplicationInfo.ApplicationType == ApplicationTypesEnum.New2_EnglishRu || CApplicationInfo.ApplicationType == ApplicationTypesEnum.New2_EnglishOn) {
						s.AnswerButtonsMaxColumnCount = 1;
						s.AnswerButtonsMaxRowCount = 4;
						s.AnswerButtonSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(1032, 178));
					}
					else {
						s.AnswerButtonsMaxColumnCount = 2;
						s.AnswerButtonsMaxRowCount = 2;
						s.AnswerButtonSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(505, 176));
					}

					s.RewardOffsets = new SControlOffsets();
					s.RewardOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.RewardOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					// Each reward symbol is 88 by 136 base units. The gap between symbols is 8
					// here and 16 in the other branch.
					s.RewardOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(24, 62, 0, 0));
					s.RewardSymbolControlSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(88, 136));
					s.RewardSymbolsOffset = CUnitConverter.WidthBaseToPhysicalPixelsConvert(8);

					s.CheerUpOffsets = new SControlOffsets();
					s.CheerUpOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.CheerUpOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Bottom;
					// In portrait the cheer-up area is bottom aligned with 10-unit side offsets.
					// The other branch centers it with all offsets at 0.
					s.CheerUpOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(10, 0, 10, 0));

					s.GraphOffsets = new SControlOffsets();
					s.GraphOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.GraphOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
					s.GraphOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(13, 0, 9, 0));
					// GraphMaxItems is a plain count of 12 and is not converted. GraphSizesGet
					// also uses 12, for MaxSteps.
					s.GraphMaxItems = 12;

					s.ProgressOffsets = new SControlOffsets();
					s.ProgressOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.ProgressOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
					s.ProgressOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(72, 0, 72, 38));
				}
				else {
					// The gold star is larger than in portrait, 86 by 80 base units, with the same
					// uniform conversion.
					s.IconSizes2.Add(IconTypesEnum2.StarGold, CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(86, 80)));

					s.TaskTypeOffsets = new SControlOffsets();
					s.TaskTypeOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.TaskTypeOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.TaskTypeOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(22, 22, 22, 0));
					s.TaskTypeHeignt = CUnitConverter.HeightBaseToPhysicalPixelsConvert(82);
					s.TaskTypeRadius = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(6, 6));

					s.QuestionOffsets = new SControlOffsets();
					s.QuestionOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.QuestionOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.QuestionOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(22, 56, 22, 0));
					s.QuestionHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(290);
					s.QuestionMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));

					s.AnswerOffsets = new SControlOffsets();
					s.AnswerOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.AnswerOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.AnswerOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(22, 10, 22, 0));
					s.AnswerHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(290);
					s.AnswerRadius = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(6, 6));
					s.AnswerMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));

					s.PhoneticsOffsets = new SControlOffsets();
					s.PhoneticsOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.PhoneticsOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.PhoneticsOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(22, 10, 22, 0));
					s.PhoneticsHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(290);

					s.EvveVoOffsets = new SControlOffsets();
					s.EvveVoOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.EvveVoOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.EvveVoOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(22, 10, 22, 0));
					s.EvveVoHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(290);

					s.AdBannerOffsets = new SControlOffsets();
					s.AdBannerOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.AdBannerOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
					s.AdBannerOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));

					s.AnswerButtonsOffsets = new SControlOffsets();
					s.AnswerButtonsOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.AnswerButtonsOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Bottom;
					s.AnswerButtonsOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(22, 0, 22, 14));
					s.AnswerButtonMaxDistance = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(18, 18));
					s.AnswerButtonMinDistance = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(18, 18));

					s.AnswerResultOffsets = new SControlOffsets();
					s.AnswerResultOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.AnswerResultOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.AnswerResultOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(22, 56, 22, 34));

					s.SpeakButtonOffsets = new SControlOffsets();
					s.SpeakButtonOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
					s.SpeakButtonOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.SpeakButtonOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(22, 41, 0, 0));
					s.SpeakButtonSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(178, 178));

					s.NextButtonOffsets = new SControlOffsets();
					s.NextButtonOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.LeftAndRight;
					s.NextButtonOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.NextButtonOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 41, 22, 0));
					s.NextButtonSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(178, 178));

					if (CApplicationInfo.ApplicationType == ApplicationTypesEnum.New2_EnglishRu || CApplicationInfo.ApplicationType == ApplicationTypesEnum.New2_EnglishOn) {
						s.AnswerButtonsMaxColumnCount = 1;
						s.AnswerButtonsMaxRowCount = 4;
						s.AnswerButtonSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(1032, 178));
					}
					else {
						// For applications that are not New2_English, the wider layout allows up
						// to 3 columns by 2 rows of 505 by 176 buttons.
						s.AnswerButtonsMaxColumnCount = 3;
						s.AnswerButtonsMaxRowCount = 2;
						s.AnswerButtonSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(505, 176));
					}

					s.RewardOffsets = new SControlOffsets();
					s.RewardOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.RewardOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.RewardOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(24, 62, 0, 0));
					s.RewardSymbolControlSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(88, 136));
					// Reward symbols are spaced 16 base units apart here, twice the portrait gap.
					s.RewardSymbolsOffset = CUnitConverter.WidthBaseToPhysicalPixelsConvert(16);

					s.CheerUpOffsets = new SControlOffsets();
					s.CheerUpOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.CheerUpOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.CheerUpOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));

					s.GraphOffsets = new SControlOffsets();
					s.GraphOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.GraphOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
					s.GraphOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(13, 0, 9, 0));
					s.GraphMaxItems = 12;

					s.ProgressOffsets = new SControlOffsets();
					s.ProgressOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.ProgressOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
					s.ProgressOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(72, 0, 72, 38));
				}
			}
			catch (Exception err) { MethodException = err; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Process, null, MethodException, ExceptionHandle, null, null);
			return s;
		}

		/// <summary>
		/// Synopsis page: the common page metrics plus one content placement that does not depend
		/// on orientation. HelpPageSkinSizesGet builds the same content offsets for its own type.
		/// </summary>
		public static SSynopsisPageSkinSizes SynopsisPageSkinSizesGet() {
			SSynopsisPageSkinSizes s = null;
			CException ExceptionHandle = null;
			Exception MethodException = null;
			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Process, null, typeof(CSkin03SizeProvider), "SynopsisPageSkinSizesGet()", ref ExceptionHandle);

				s = PageSkinSizesGet<SSynopsisPageSkinSizes>();

				s.ContentOffsets = new SControlOffsets();
				s.ContentOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
				s.ContentOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
				s.ContentOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(8, 0, 8, 8));
			}
			catch (Exception err) { MethodException = err; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Process, null, MethodException, ExceptionHandle, null, null);
			return s;
		}

		/// <summary>
		/// Help page metrics: the common page metrics plus a content placement with the same
		/// alignments and offsets as the synopsis page.
		/// </summary>
		public static SHelpPageSkinSizes HelpPageSkinSizesGet() {
			SHelpPageSkinSizes s = null;
			CException ExceptionHandle = null;
			Exception MethodException = null;
			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Process, null, typeof(CSkin03SizeProvider), "HelpPageSkinSizesGet()", ref ExceptionHandle);

				s = PageSkinSizesGet<SHelpPageSkinSizes>();

				s.ContentOffsets = new SControlOffsets();
				s.ContentOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
				s.ContentOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
				s.ContentOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(8, 0, 8, 8));
			}
			catch (Exception err) { MethodException = err; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Process, null, MethodException, ExceptionHandle, null, null);
			return s;
		}

		/// <summary>
		/// Purchase page metrics. This method never creates its SControlOffsets members or
		/// IconSizes and only sets their fields. The object from PageSkinSizesGet must therefore
		/// already hold them, or the first such access throws into the catch. Both orientation
		/// branches assign identical values.
		/// </summary>
		public static SPurchasePageSizes3 PurchasePageSkinSizesGet() {
			SPurchasePageSizes3 s = null;
			CException ExceptionHandle = null;
			Exception MethodException = null;
			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Process, null, typeof(CSkin03SizeProvider), "PurchasePageSkinSizesGet()", ref ExceptionHandle);

				s = PageSkinSizesGet<SPurchasePageSizes3>();

				s.ContentOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
				s.ContentOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;

				s.LogoOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
				s.LogoOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;

				// Shadow is stored on the result before the branch because the purchase button
				// margins and the price plate sizes both read it.
				s.Shadow = ShadowSizesGet();

				var DeviceInformation = CDeviceInformation.DeviceInformation;
				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait || DeviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitFlipped || DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height) {
					// Two of the four offset components are null rather than 0. Those edges get no
					// distance value at all.
					s.LogoOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(null, 138, null, 0));

					s.DescriptionOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.DescriptionOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.DescriptionOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(null, 26, null, 0));
					// The description area is 936 by 446 base units with a uniformly converted 20
					// by 20 margin. The logo entries below reuse the 936 by 446 size.
					s.DescriptionSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(936, 446));
					s.DescriptionMargins = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(20, 20));

					s.GreenPriceOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.GreenPriceOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.GreenPriceOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(null, 75, null, 0));

					s.GrayPriceOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.GrayPriceOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.GrayPriceOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(null, 26, null, 0));

					s.RedPriceOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.RedPriceOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.RedPriceOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(null, 124, null, 0));

					s.PurchaseButtonOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.PurchaseButtonOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
					s.PurchaseButtonOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(26, null, 26, 26));
					// After conversion, the right and bottom margins are reduced by the shadow
					// offset minus the shadow width. If the converter kept values at scale 1 and
					// the shadow were offset 4 and width 0, the 26 margin would become 26 - (4 -
					// 0) = 22.
					s.PurchaseButtonOffsets.Offsets.Right -= s.Shadow.Offsets.X - s.Shadow.Width;
					s.PurchaseButtonOffsets.Offsets.Bottom -= s.Shadow.Offsets.Y - s.Shadow.Width;

					// All three logo icon types get the same converted 936 by 446 size.
					s.IconSizes.Add(IconTypesEnum2.LogoEn16, CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(936, 446)));
					s.IconSizes.Add(IconTypesEnum2.LogoEn32, CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(936, 446)));
					s.IconSizes.Add(IconTypesEnum2.LogoSi16, CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(936, 446)));
					// Price plates are converted per axis and then grown by the shadow: the width
					// by X offset plus width, the height by Y offset plus width. The gray plate is
					// 702 base units wide and the green and red plates 774, all 168 high. At scale
					// 1 with offset 4 and width 0, the gray plate becomes 706 by 172.
					s.IconSizes.Add(IconTypesEnum2.GrayPrice, new SSize(CUnitConverter.WidthBaseToPhysicalPixelsConvert(702) + s.Shadow.Offsets.X + s.Shadow.Width, CUnitConverter.HeightBaseToPhysicalPixelsConvert(168) + s.Shadow.Offsets.Y + s.Shadow.Width));
					s.IconSizes.Add(IconTypesEnum2.GreenPrice, new SSize(CUnitConverter.WidthBaseToPhysicalPixelsConvert(774) + s.Shadow.Offsets.X + s.Shadow.Width, CUnitConverter.HeightBaseToPhysicalPixelsConvert(168) + s.Shadow.Offsets.Y + s.Shadow.Width));
					s.IconSizes.Add(IconTypesEnum2.RedPrice, new SSize(CUnitConverter.WidthBaseToPhysicalPixelsConvert(774) + s.Shadow.Offsets.X + s.Shadow.Width, CUnitConverter.HeightBaseToPhysicalPixelsConvert(168) + s.Shadow.Offsets.Y + s.Shadow.Width));
				}
				else {
					// This branch repeats every portrait assignment unchanged.
					s.LogoOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(null, 138, null, 0));

					s.DescriptionOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.DescriptionOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.DescriptionOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(null, 26, null, 0));
					s.DescriptionSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(936, 446));
					s.DescriptionMargins = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(20, 20));

					s.GreenPriceOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.GreenPriceOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.GreenPriceOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(null, 75, null, 0));

					s.GrayPriceOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.GrayPriceOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.GrayPriceOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(null, 26, null, 0));

					s.RedPriceOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.RedPriceOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.RedPriceOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(null, 124, null, 0));

					s.PurchaseButtonOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.PurchaseButtonOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
					s.PurchaseButtonOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(26, null, 26, 26));
					s.PurchaseButtonOffsets.Offsets.Right -= s.Shadow.Offsets.X - s.Shadow.Width;
					s.PurchaseButtonOffsets.Offsets.Bottom -= s.Shadow.Offsets.Y - s.Shadow.Width;

					s.IconSizes.Add(IconTypesEnum2.LogoEn16, CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(936, 446)));
					s.IconSizes.Add(IconTypesEnum2.LogoEn32, CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(936, 446)));
					s.IconSizes.Add(IconTypesEnum2.LogoSi16, CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(936, 446)));
					s.IconSizes.Add(IconTypesEnum2.GrayPrice, new SSize(CUnitConverter.WidthBaseToPhysicalPixelsConvert(702) + s.Shadow.Offsets.X + s.Shadow.Width, CUnitConverter.HeightBaseToPhysicalPixelsConvert(168) + s.Shadow.Offsets.Y + s.Shadow.Width));
					s.IconSizes.Add(IconTypesEnum2.GreenPrice, new SSize(CUnitConverter.WidthBaseToPhysicalPixelsConvert(774) + s.Shadow.Offsets.X + s.Shadow.Width, CUnitConverter.HeightBaseToPhysicalPixelsConvert(168) + s.Shadow.Offsets.Y + s.Shadow.Width));
					s.IconSizes.Add(IconTypesEnum2.RedPrice, new SSize(CUnitConverter.WidthBaseToPhysicalPixelsConvert(774) + s.Shadow.Offsets.X + s.Shadow.Width, CUnitConverter.HeightBaseToPhysicalPixelsConvert(168) + s.Shadow.Offsets.Y + s.Shadow.Width));
				}
			}
			catch (Exception err) { MethodException = err; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Process, null, MethodException, ExceptionHandle, null, null);
			return s;
		}

		/// <summary>
		/// Lesson list page metrics: the common page metrics with MaxHeight cleared, plus navigator
		/// and buy-control placements. Both branches assign the same values.
		/// </summary>
		public static SLessonListPageSkinSizes2 LessonListPageSkinSizesGet() {
			SLessonListPageSkinSizes2 s = null;
			CException ExceptionHandle = null;
			Exception MethodException = null;
			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Process, null, typeof(CSkin03SizeProvider), "LessonListPageSkinSizesGet()", ref ExceptionHandle);

				s = PageSkinSizesGet<SLessonListPageSkinSizes2>();

				// Replaces the MaxHeight that PageSkinSizesGet set with null. The MaxWidth from
				// that call is kept.
				s.MaxHeight = null;

				s.NavigatorOffsets = new SControlOffsets();
				s.NavigatorOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
				s.NavigatorOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;

				s.BuyControlOffsets = new SControlOffsets();
				s.BuyControlOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
				s.BuyControlOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;

				// Shadow is fetched only to adjust the buy-control margins below and is not stored
				// on the result.
				SShadowSkinSizes ShadowSkinSizes = ShadowSizesGet();

				var DeviceInformation = CDeviceInformation.DeviceInformation;
				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait || DeviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitFlipped || DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height) {
					s.NavigatorOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(8, 0, 8, 8));

					s.BuyControlOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(26, 0, 26, 26));
					// The buy control's right and bottom margins are reduced by the shadow offset
					// minus its width after conversion. For example, 26 - (4 - 0) = 22 at scale 1.
					s.BuyControlOffsets.Offsets.Right -= ShadowSkinSizes.Offsets.X - ShadowSkinSizes.Width;
					s.BuyControlOffsets.Offsets.Bottom -= ShadowSkinSizes.Offsets.Y - ShadowSkinSizes.Width;
				}
				else {
					s.NavigatorOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(8, 0, 8, 8));

					s.BuyControlOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(26, 0, 26, 26));
					s.BuyControlOffsets.Offsets.Right -= ShadowSkinSizes.Offsets.X - ShadowSkinSizes.Width;
					s.BuyControlOffsets.Offsets.Bottom -= ShadowSkinSizes.Offsets.Y - ShadowSkinSizes.Width;
				}
			}
			catch (Exception err) { MethodException = err; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Process, null, MethodException, ExceptionHandle, null, null);
			return s;
		}

		/// <summary>
		/// Lesson page metrics: placements for the description, statistics indicator and navigator,
		/// plus description height, margin and lesson number width. Both branches assign identical
		/// values.
		/// </summary>
		public static SLessonPageSkinSizes2 LessonPageSkinSizesGet() {
			SLessonPageSkinSizes2 s = null;
			CException ExceptionHandle = null;
			Exception MethodException = null;
			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Process, null, typeof(CSkin03SizeProvider), "LessonPageSkinSizesGet()", ref ExceptionHandle);

				s = PageSkinSizesGet<SLessonPageSkinSizes2>();

				s.DescriptionOffsets = new SControlOffsets();
				s.DescriptionOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
				s.DescriptionOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;

				s.StatisticsIndicatorOffsets = new SControlOffsets();
				s.StatisticsIndicatorOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
				s.StatisticsIndicatorOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;

				s.NavigatorOffsets = new SControlOffsets();
				s.NavigatorOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
				s.NavigatorOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;

				var DeviceInformation = CDeviceInformation.DeviceInformation;
				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait || DeviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitFlipped || DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height) {
					s.DescriptionOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(72, 82, 72, 0));
					s.StatisticsIndicatorOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(72, 0, 72, 38));
					s.NavigatorOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 30, 0, 0));
					s.DescriptionHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(352);
					// DescriptionMargins and LessonNumberWidth are single lengths, and both use
					// the height conversion.
					s.DescriptionMargins = CUnitConverter.HeightBaseToPhysicalPixelsConvert(40);
					s.LessonNumberWidth = CUnitConverter.HeightBaseToPhysicalPixelsConvert(206);
				}
				else {
					s.DescriptionOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(72, 82, 72, 0));
					s.StatisticsIndicatorOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(72, 0, 72, 38));
					s.NavigatorOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 30, 0, 0));
					s.DescriptionHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(352);
					s.DescriptionMargins = CUnitConverter.HeightBaseToPhysicalPixelsConvert(40);
					s.LessonNumberWidth = CUnitConverter.HeightBaseToPhysicalPixelsConvert(206);
				}
			}
			catch (Exception err) { MethodException = err; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Process, null, MethodException, ExceptionHandle, null, null);
			return s;
		}

		/// <summary>
		/// Settings page metrics: a review block with star icons, navigator and buy control. The
		/// gold and grey review stars share an 86 by 80 base size and are added outside the branch.
		/// IconSizes must therefore already exist on the object from PageSkinSizesGet.
		/// </summary>
		public static SSettingsPageSkinSizes2 SettingsPageSkinSizesGet() {
			SSettingsPageSkinSizes2 s = null;
			CException ExceptionHandle = null;
			Exception MethodException = null;
			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Process, null, typeof(CSkin03SizeProvider), "SettingsPageSkinSizesGet()", ref ExceptionHandle);

				s = PageSkinSizesGet<SSettingsPageSkinSizes2>();

				SShadowSkinSizes ShadowSkinSizes = ShadowSizesGet();

				s.ReviewOffsets = new SControlOffsets();
				s.ReviewOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
				s.ReviewOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;

				s.ReviewTextOffsets = new SControlOffsets();
				s.ReviewTextOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
				s.ReviewTextOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;

				s.IconSizes.Add(IconTypesEnum2.StarGold, CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(86, 80)));
				s.IconSizes.Add(IconTypesEnum2.StarGrey, CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(86, 80)));
				// The gap between review stars is a converted 24 base units, set once for both
				// orientations.
				s.ReviewStarsInterval = CUnitConverter.WidthBaseToPhysicalPixelsConvert(24);

				s.NavigatorOffsets = new SControlOffsets();
				s.NavigatorOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
				s.NavigatorOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;

				s.BuyControlOffsets = new SControlOffsets();
				s.BuyControlOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
				s.BuyControlOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;

				var DeviceInformation = CDeviceInformation.DeviceInformation;
				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait || DeviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitFlipped || DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height) {
					s.ReviewOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(8, 0, 8, 0));
					s.ReviewHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(184);
					s.ReviewTextOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
					s.ReviewTextHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(184);
					s.ReviewTextMargins = CUnitConverter.WidthBaseToPhysicalPixelsConvert(40);
					// ReviewSeparatorHeight is a raw 2 and does not go through the converter, so
					// it stays 2 on every device.
					s.ReviewSeparatorHeight = 2;

					s.NavigatorOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(8, 0, 8, 8));

					// Same buy-control margin rule as the lesson list: 26 reduced by the shadow
					// offset minus its width.
					s.BuyControlOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(26, 0, 26, 26));
					s.BuyControlOffsets.Offsets.Right -= ShadowSkinSizes.Offsets.X - ShadowSkinSizes.Width;
					s.BuyControlOffsets.Offsets.Bottom -= ShadowSkinSizes.Offsets.Y - ShadowSkinSizes.Width;
				}
				else {
					s.ReviewOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(8, 0, 8, 0));
					s.ReviewHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(184);
					s.ReviewTextOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
					s.ReviewTextHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(184);
					s.ReviewTextMargins = CUnitConverter.WidthBaseToPhysicalPixelsConvert(40);
					s.ReviewSeparatorHeight = 2;

					s.NavigatorOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(8, 0, 8, 8));

					s.BuyControlOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(26, 0, 26, 26));
					s.BuyControlOffsets.Offsets.Right -= ShadowSkinSizes.Offsets.X - ShadowSkinSizes.Width;
					s.BuyControlOffsets.Offsets.Bottom -= ShadowSkinSizes.Offsets.Y - ShadowSkinSizes.Width;
				}
			}
			catch (Exception err) { MethodException = err; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Process, null, MethodException, ExceptionHandle, null, null);
			return s;
		}

		/// <summary>
		/// Cabinet page metrics: MaxHeight cleared, navigator offsets fixed before the branch, and
		/// user name and user info metrics inside it, identical in both branches.
		/// </summary>
		public static SCabinetPageSkinSizes2 CabinetPageSkinSizesGet() {
			SCabinetPageSkinSizes2 s = null;
			CException ExceptionHandle = null;
			Exception MethodException = null;
			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Process, null, typeof(CSkin03SizeProvider), "CabinetPageSkinSizesGet()", ref ExceptionHandle);

				s = PageSkinSizesGet<SCabinetPageSkinSizes2>();

				s.MaxHeight = null;

				s.NavigatorOffsets = new SControlOffsets();
				s.NavigatorOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
				s.NavigatorOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
				s.NavigatorOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 10, 0, 8));

				s.UserNameOffsets = new SControlOffsets();
				s.UserNameOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
				s.UserNameOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;

				var DeviceInformation = CDeviceInformation.DeviceInformation;
				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait || DeviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitFlipped || DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height) {
					s.UserNameOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(72, 82, 72, 0));
					// Every single length in this block uses the height conversion, including
					// ImageFieldWidth. IconSize uses the size overload at 114 by 114.
					s.UserInfoHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(352);
					s.IconSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(114, 114));
					s.ImageFieldWidth = CUnitConverter.HeightBaseToPhysicalPixelsConvert(206);
					s.LinesOffset = CUnitConverter.HeightBaseToPhysicalPixelsConvert(26);
					s.Line1TopMargin = CUnitConverter.HeightBaseToPhysicalPixelsConvert(106);
					s.LineMargins = CUnitConverter.HeightBaseToPhysicalPixelsConvert(20);
					s.ImageToTextOffset = CUnitConverter.HeightBaseToPhysicalPixelsConvert(40);
				}
				else {
					s.UserNameOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(72, 82, 72, 0));
					s.UserInfoHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(352);
					s.IconSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(114, 114));
					s.ImageFieldWidth = CUnitConverter.HeightBaseToPhysicalPixelsConvert(206);
					s.LinesOffset = CUnitConverter.HeightBaseToPhysicalPixelsConvert(26);
					s.Line1TopMargin = CUnitConverter.HeightBaseToPhysicalPixelsConvert(106);
					s.LineMargins = CUnitConverter.HeightBaseToPhysicalPixelsConvert(20);
					s.ImageToTextOffset = CUnitConverter.HeightBaseToPhysicalPixelsConvert(40);
				}
			}
			catch (Exception err) { MethodException = err; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Process, null, MethodException, ExceptionHandle, null, null);
			return s;
		}

		/// <summary>
		/// Authentication page metrics: MaxHeight cleared, and the progress ring size and its gap
		/// to the caption set for every orientation. Both branches set the same navigator offsets.
		/// </summary>
		public static SAuthenticationPageSkinSizes2 AuthenticationPageSkinSizesGet() {
			SAuthenticationPageSkinSizes2 s = null;
			CException ExceptionHandle = null;
			Exception MethodException = null;
			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Process, null, typeof(CSkin03SizeProvider), "AuthenticationPageSkinSizesGet()", ref ExceptionHandle);

				s = PageSkinSizesGet<SAuthenticationPageSkinSizes2>();

				s.MaxHeight = null;

				s.NavigatorOffsets = new SControlOffsets();
				s.NavigatorOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
				s.NavigatorOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;

				s.ProgressRingSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(120, 120));
				s.ProgressRingToCaptionOffset = CUnitConverter.HeightBaseToPhysicalPixelsConvert(120);

				var DeviceInformation = CDeviceInformation.DeviceInformation;
				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait || DeviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitFlipped || DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height) {
					s.NavigatorOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 8));
				}
				else {
					s.NavigatorOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 8));
				}
			}
			catch (Exception err) { MethodException = err; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Process, null, MethodException, ExceptionHandle, null, null);
			return s;
		}

		/// <summary>
		/// Startup page metrics, the only method here whose logo position depends on the runtime
		/// platform. The logo size and top are computed in DeviceInformation's logical pixels, then
		/// scaled by RawPixelsPerViewPixel at the end instead of going through CUnitConverter. It
		/// does not start from PageSkinSizesGet.
		/// </summary>
		public static SStartupPageSizes StartupPageSizesGet() {
			SStartupPageSizes s = null;
			CException ExceptionHandle = null;
			Exception MethodException = null;
			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Process, null, typeof(CSkin03SizeProvider), "StartupPageSizesGet()", ref ExceptionHandle);

				s = new SStartupPageSizes();

				var DeviceInformation = CDeviceInformation.DeviceInformation;

				// These locals are filled by the platform switch. They keep these initial values
				// only if the default case's SystemExceptionThrow call returns without throwing.
				SSize LogoSize = new SSize();
				double LogoTop = 0;
				SPoint LogoAdditionalOffset = new SPoint();

				switch (CExceptionService.RuntimeType) {
					case RuntimeTypesEnum.Android:
						// Android: a 300 by 143 logo is centered in the page height minus the page
						// Top, then raised by 150. For a page 800 high with Top 0, the result is
						// (800 - 143 - 0) / 2 - 150 = 178.5.
						LogoSize = new SSize(300, 143);
						// This -150 is the raise that the next line adds after centering, and that
						// line replaces LogoTop.
						LogoTop = -150;
						LogoTop = (DeviceInformation.PageRectLogicalPixels.Height - LogoSize.Height - DeviceInformation.PageRectLogicalPixels.Top) / 2 + LogoTop;
						break;
					case RuntimeTypesEnum.iOS:
						// iOS: a 268 by 128 logo raised by 150. When RawPixelsPerViewPixel is at
						// most 1, a 532 by 254 logo raised by 270 is used instead.
						LogoSize = new SSize(268, 128);
						LogoTop = -150;
						if (DeviceInformation.RawPixelsPerViewPixel <= 1) {
							LogoSize = new SSize(532, 254);
							LogoTop = -270;
						}

						// Halves the raise, giving -75 for the small logo and -135 for the large
						// one.
						LogoTop = LogoTop / 2;

						// StatusbarHeight is divided by RawPixelsPerViewPixel; for example, 40 at
						// a ratio of 2 gives 20. ScreenHeight starts at 0 and is set per
						// orientation below.
						double StatusbarHeight = DeviceInformation.StatusbarHeight / DeviceInformation.RawPixelsPerViewPixel, ScreenHeight = 0;
						switch (DeviceInformation.CurrentOrientation) {
							// Landscape takes the screen's Width as the height to center in. The X
							// shift is half of screen Height minus page Width, and the Y shift is
							// the negated status bar. For example, screen height 900 and page
							// width 860 give an X shift of 20.
							case DisplayOrientationEnum.Landscape:
								ScreenHeight = DeviceInformation.ScreenSizeLogicalPixels.Width;
								LogoAdditionalOffset = new SPoint((DeviceInformation.ScreenSizeLogicalPixels.Height - DeviceInformation.PageRectLogicalPixels.Width) / 2, -StatusbarHeight);
								break;
							// LandscapeFlipped uses the same values as Landscape with the X shift
							// negated, so 900 and 860 give -20.
							case DisplayOrientationEnum.LandscapeFlipped:
								ScreenHeight = DeviceInformation.ScreenSizeLogicalPixels.Width;
								LogoAdditionalOffset = new SPoint(-(DeviceInformation.ScreenSizeLogicalPixels.Height - DeviceInformation.PageRectLogicalPixels.Width) / 2, -StatusbarHeight);
								break;
							// Both portrait orientations center in the screen's Height, with no X
							// shift and the same upward status bar shift.
							case DisplayOrientationEnum.Portrait:
							case DisplayOrientationEnum.PortraitFlipped:
								ScreenHeight = DeviceInformation.ScreenSizeLogicalPixels.Height;
								LogoAdditionalOffset = new SPoint(0, -StatusbarHeight);
								break;
							// Any other orientation reaches SystemExceptionThrow with the
							// orientation value. If it throws, the outer catch records it like any
							// other failure.
							default:
								CExceptionService.SystemExceptionThrow("Ориентация не поддерживается", "clsDeviceInfo.CurrentOrientation", DeviceInformation.CurrentOrientation);
								break;
						}
						// Centers the logo in the chosen screen height and applies the halved
						// raise. For a portrait screen 800 high and the small logo, (800 - 128) /
						// 2 - 75 = 261.
						LogoTop = (ScreenHeight - LogoSize.Height) / 2 + LogoTop;
						break;
					default:
						// Runtime types other than Android and iOS reach SystemExceptionThrow with
						// the runtime type as the offending value.
						CExceptionService.SystemExceptionThrow("Платформа не поддерживается", "CExceptionService.RuntimeType", CExceptionService.RuntimeType);
						break;
				}

				// Border, progress ring and text metrics are the same in both branches and use the
				// converter as elsewhere.
				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait || DeviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitFlipped || DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height) {
					s.BorderOffset = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
					s.ProgressRingToTextOffset = CUnitConverter.HeightBaseToPhysicalPixelsConvert(84);
					s.TextToCenterOffset = CUnitConverter.HeightBaseToPhysicalPixelsConvert(400);
					s.ProgressRingSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(202, 202));
				}
				else {
					s.BorderOffset = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
					s.ProgressRingToTextOffset = CUnitConverter.HeightBaseToPhysicalPixelsConvert(84);
					s.TextToCenterOffset = CUnitConverter.HeightBaseToPhysicalPixelsConvert(400);
					s.ProgressRingSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(202, 202));
				}

				// Builds the logo offsets directly by multiplying logical values by
				// RawPixelsPerViewPixel, leaving the last two components null. With LogoTop 261, a
				// status bar shift of -20 and a ratio of 2, the second component is (261 - 20) * 2
				// = 482. LogoOffsets is not created here, so it must exist on the new
				// SStartupPageSizes, or this line throws into the catch.
				s.LogoOffsets.Offsets = new SOffset((LogoAdditionalOffset.X) * DeviceInformation.RawPixelsPerViewPixel, (LogoTop + LogoAdditionalOffset.Y) * DeviceInformation.RawPixelsPerViewPixel, null, null);

				// The logo size is scaled only after it has been used for centering in logical
				// units; 268 by 128 at ratio 2 gives 536 by 256. The same size is then registered
				// for all three logo icon types.
				LogoSize = new SSize(LogoSize.Width * DeviceInformation.RawPixelsPerViewPixel, LogoSize.Height * DeviceInformation.RawPixelsPerViewPixel);
				s.IconSizes.Add(IconTypesEnum2.LogoEn16, LogoSize);
				s.IconSizes.Add(IconTypesEnum2.LogoEn32, LogoSize);
				s.IconSizes.Add(IconTypesEnum2.LogoSi16, LogoSize);
			}
			catch (Exception err) { MethodException = err; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Process, null, MethodException, ExceptionHandle, null, null);
			return s;
		}

		/// <summary>
		/// Root page metrics: the common page metrics with MaxHeight cleared, and navigator offsets
		/// that both branches set the same way.
		/// </summary>
		public static SRootPageSkinSizes2 RootPageSkinSizesGet() {
			SRootPageSkinSizes2 s = null;
			CException ExceptionHandle = null;
			Exception MethodException = null;
			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Process, null, typeof(CSkin03SizeProvider), "RootPageSkinSizesGet()", ref ExceptionHandle);

				s = PageSkinSizesGet<SRootPageSkinSizes2>();

				s.MaxHeight = null;

				s.NavigatorOffsets = new SControlOffsets();
				s.NavigatorOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
				s.NavigatorOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;

				var DeviceInformation = CDeviceInformation.DeviceInformation;
				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait || DeviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitFlipped || DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height) {
					s.NavigatorOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(8, 0, 8, 8));
				}
				else {
					s.NavigatorOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(8, 0, 8, 8));
				}
			}
			catch (Exception err) { MethodException = err; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Process, null, MethodException, ExceptionHandle, null, null);
			return s;
		}

		/// <summary>
		/// Common start for the eleven page methods in this class. It creates a T and fills the
		/// maximum page size, three toolbar placements, and the background and caption placements.
		/// The generic constraint lets each page type derived from SPageSkinSizes receive these
		/// values before its caller adds its own members or overrides MaxHeight.
		/// </summary>
		internal static T PageSkinSizesGet<T>() where T : SPageSkinSizes, new() {
			// For the class types the callers use, this starts as null. A failure before new T()
			// therefore returns null, and the caller's next member access throws inside the
			// caller's own try.
			T s = default(T);
			CException ExceptionHandle = null;
			Exception MethodException = null;
			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Process, null, typeof(CSkin03SizeProvider), "PageSkinSizesGet()", ref ExceptionHandle);

				s = new T();

				var DeviceInformation = CDeviceInformation.DeviceInformation;
				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait || DeviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitFlipped || DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height) {
					// Portrait caps the page at 1080 by 1856 base units. The other branch uses
					// 3155.2 wide by 1836 high. The lesson list, cabinet, authentication and root
					// pages later set MaxHeight to null but keep this width.
					s.MaxWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(1080);
					s.MaxHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(1856);

					s.LeftToolbarOffsets = new SControlOffsets();
					s.LeftToolbarOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
					s.LeftToolbarOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					// The left toolbar has 22 base units as its first offset component. The right
					// toolbar below has 22 as its third, and the center toolbar has all four
					// components at 0.
					s.LeftToolbarOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(22, 0, 0, 0));

					s.CenterToolbarOffsets = new SControlOffsets();
					s.CenterToolbarOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.CenterToolbarOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.CenterToolbarOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));

					s.RightToolbarOffsets = new SControlOffsets();
					// The right toolbar uses LeftAndRight alignment, unlike the Left-aligned left
					// toolbar and the Right-aligned center toolbar.
					s.RightToolbarOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.LeftAndRight;
					s.RightToolbarOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.RightToolbarOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 22, 0));
				}
				else {
					s.MaxWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(3155.2);
					s.MaxHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(1836);

					s.LeftToolbarOffsets = new SControlOffsets();
					s.LeftToolbarOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
					s.LeftToolbarOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.LeftToolbarOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(22, 0, 0, 0));

					s.CenterToolbarOffsets = new SControlOffsets();
					s.CenterToolbarOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
					s.CenterToolbarOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.CenterToolbarOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));

					s.RightToolbarOffsets = new SControlOffsets();
					s.RightToolbarOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.LeftAndRight;
					s.RightToolbarOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
					s.RightToolbarOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 22, 0));
				}

				// The background and caption placements do not depend on orientation and are set
				// after the branch for every T.
				s.BackgroundOffsets = new SControlOffsets();
				s.BackgroundOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
				s.BackgroundOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
				s.BackgroundOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));

				s.PageCaptionOffsets = new SControlOffsets();
				s.PageCaptionOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
				s.PageCaptionOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;
				s.PageCaptionOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));
			}
			catch (Exception err) { MethodException = err; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Process, null, MethodException, ExceptionHandle, null, null);
			return s;
		}

		/// <summary>
		/// Background border width: a single horizontal length of 8 base units.
		/// </summary>
		public static SBackgroundSkinSizes BackgroundSkinSizesGet() {
			SBackgroundSkinSizes s = null;
			CException ExceptionHandle = null;
			Exception MethodException = null;
			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Process, null, typeof(CSkin03SizeProvider), "BackgroundSkinSizesGet()", ref ExceptionHandle);

				s = new SBackgroundSkinSizes();

				s.BorderWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(8);
			}
			catch (Exception err) { MethodException = err; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Process, null, MethodException, ExceptionHandle, null, null);
			return s;
		}

		/// <summary>
		/// Graph metrics. The total graph height is derived from the step height and step count,
		/// and the gap between bars is reduced by the shadow.
		/// </summary>
		public static SGraphSizes2 GraphSizesGet() {
			SGraphSizes2 s = null;
			CException ExceptionHandle = null;
			Exception MethodException = null;
			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Process, null, typeof(CSkin03SizeProvider), "GraphSizesGet()", ref ExceptionHandle);

				s = new SGraphSizes2();

				// BorderWidth is a raw 0 and is not converted.
				s.BorderWidth = 0;

				s.Shadow = ShadowSizesGet();

				s.MaxSteps = 12;

				var DeviceInformation = CDeviceInformation.DeviceInformation;
				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait || DeviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitFlipped || DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height) {
					s.ZeroStepHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(8);
					s.StepHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(22);
					s.ItemWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(64);
					// The bar gap is a converted 17 minus the shadow's X offset and width, all in
					// physical pixels. At scale 1 with offset 4 and width 0, the gap is 13.
					s.ItemDistance = CUnitConverter.HeightBaseToPhysicalPixelsConvert(17) - s.Shadow.Offsets.X - s.Shadow.Width;
				}
				else {
					s.ZeroStepHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(8);
					s.StepHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(22);
					s.ItemWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(64);
					s.ItemDistance = CUnitConverter.HeightBaseToPhysicalPixelsConvert(17) - s.Shadow.Offsets.X - s.Shadow.Width;
				}

				// Computed after the branch from values the branch set. Twelve steps of a
				// converted 22 give 264 at scale 1, so changing MaxSteps or StepHeight changes the
				// graph height with it.
				s.GraphHeight = s.StepHeight * s.MaxSteps;
			}
			catch (Exception err) { MethodException = err; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Process, null, MethodException, ExceptionHandle, null, null);
			return s;
		}

		/// <summary>
		/// Toolbar button metrics keyed by icon type: each icon gets a drawn size, a larger active
		/// zone and an offset, written through the indexers. The overlay size and offset follow.
		/// </summary>
		public static SToolbarSkinSizes3 ToolbarSkinSizesGet() {
			SToolbarSkinSizes3 s = null;
			CException ExceptionHandle = null;
			Exception MethodException = null;
			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Process, null, typeof(CSkin03SizeProvider), "ToolbarSkinSizesGet()", ref ExceptionHandle);

				s = new SToolbarSkinSizes3();

				// Declared without values, so each branch must assign all six inputs before the
				// derived widths are read, or the compiler rejects the reads. ButtonWidthH,
				// ButtonWidthV and OverlayIconMargin are derived after the branch.
				double
					IconWidthH, ButtonWidthH, ActiveZoneWidthH,
					IconWidthV, ButtonWidthV, ActiveZoneWidthV,
					OverlayWidth, IconTopMargin, OverlayIconMargin;

				var DeviceInformation = CDeviceInformation.DeviceInformation;
				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait || DeviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitFlipped || DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height) {
					IconWidthH = 110; ActiveZoneWidthH = 168;
					IconWidthV = 110; ActiveZoneWidthV = 256;
					OverlayWidth = 14;
					IconTopMargin = 29;
					s.TextButtonTextMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, -2, 14, 0));
				}
				else {
					IconWidthH = 110; ActiveZoneWidthH = 168;
					IconWidthV = 110; ActiveZoneWidthV = 256;
					OverlayWidth = 14;
					IconTopMargin = 29;
					s.TextButtonTextMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, -2, 14, 0));
				}

				// Derived in base units before any conversion. Button widths add the 14-unit
				// overlay to the icon width (110 + 14 = 124) and to the vertical active zone (256
				// + 14 = 270). The overlay margin is half the overlay, 7.
				ButtonWidthH = IconWidthH + OverlayWidth;
				ButtonWidthV = ActiveZoneWidthV + OverlayWidth;
				OverlayIconMargin = OverlayWidth/2;

				// The shadow is stored on the result, but none of the button sizes below add it.
				s.Shadow = ShadowSizesGet();

				// Square icon buttons are 110 by 110 with a 124 by 168 active zone and an offset
				// of (7, 29). The three values are converted separately on each line.
				s.ButtonSizes[IconTypesEnum2.Login] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(IconWidthH, IconWidthV));
				s.ButtonActiveZones[IconTypesEnum2.Login] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(ButtonWidthH, ActiveZoneWidthH));
				s.ButtonOffsets[IconTypesEnum2.Login] = CUnitConverter.BaseToPhysicalPixelsConvert(new SPoint(OverlayIconMargin, IconTopMargin));

				s.ButtonSizes[IconTypesEnum2.LockOpened] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(IconWidthH, IconWidthV));
				s.ButtonActiveZones[IconTypesEnum2.LockOpened] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(ButtonWidthH, ActiveZoneWidthH));
				s.ButtonOffsets[IconTypesEnum2.LockOpened] = CUnitConverter.BaseToPhysicalPixelsConvert(new SPoint(OverlayIconMargin, IconTopMargin));

				// RewardedVideo and Points are wide buttons: 256 by 110 drawn, with a 270 by 168
				// active zone and the same (7, 29) offset.
				s.ButtonSizes[IconTypesEnum2.RewardedVideo] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(ActiveZoneWidthV, IconWidthH));
				s.ButtonActiveZones[IconTypesEnum2.RewardedVideo] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(ButtonWidthV, ActiveZoneWidthH));
				s.ButtonOffsets[IconTypesEnum2.RewardedVideo] = CUnitConverter.BaseToPhysicalPixelsConvert(new SPoint(OverlayIconMargin, IconTopMargin));

				s.ButtonSizes[IconTypesEnum2.Points] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(ActiveZoneWidthV, IconWidthH));
				s.ButtonActiveZones[IconTypesEnum2.Points] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(ButtonWidthV, ActiveZoneWidthH));
				s.ButtonOffsets[IconTypesEnum2.Points] = CUnitConverter.BaseToPhysicalPixelsConvert(new SPoint(OverlayIconMargin, IconTopMargin));

				// The remaining icon types from Manual to Backspace all repeat the square button
				// values, so a change to one usually has to be made for each of them.
				s.ButtonSizes[IconTypesEnum2.Manual] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(IconWidthH, IconWidthV));
				s.ButtonActiveZones[IconTypesEnum2.Manual] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(ButtonWidthH, ActiveZoneWidthH));
				s.ButtonOffsets[IconTypesEnum2.Manual] = CUnitConverter.BaseToPhysicalPixelsConvert(new SPoint(OverlayIconMargin, IconTopMargin));

				s.ButtonSizes[IconTypesEnum2.Settings] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(IconWidthH, IconWidthV));
				s.ButtonActiveZones[IconTypesEnum2.Settings] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(ButtonWidthH, ActiveZoneWidthH));
				s.ButtonOffsets[IconTypesEnum2.Settings] = CUnitConverter.BaseToPhysicalPixelsConvert(new SPoint(OverlayIconMargin, IconTopMargin));

				s.ButtonSizes[IconTypesEnum2.Back] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(IconWidthH, IconWidthV));
				s.ButtonActiveZones[IconTypesEnum2.Back] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(ButtonWidthH, ActiveZoneWidthH));
				s.ButtonOffsets[IconTypesEnum2.Back] = CUnitConverter.BaseToPhysicalPixelsConvert(new SPoint(OverlayIconMargin, IconTopMargin));

				s.ButtonSizes[IconTypesEnum2.Exit] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(IconWidthH, IconWidthV));
				s.ButtonActiveZones[IconTypesEnum2.Exit] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(ButtonWidthH, ActiveZoneWidthH));
				s.ButtonOffsets[IconTypesEnum2.Exit] = CUnitConverter.BaseToPhysicalPixelsConvert(new SPoint(OverlayIconMargin, IconTopMargin));

				s.ButtonSizes[IconTypesEnum2.Help] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(IconWidthH, IconWidthV));
				s.ButtonActiveZones[IconTypesEnum2.Help] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(ButtonWidthH, ActiveZoneWidthH));
				s.ButtonOffsets[IconTypesEnum2.Help] = CUnitConverter.BaseToPhysicalPixelsConvert(new SPoint(OverlayIconMargin, IconTopMargin));

				s.ButtonSizes[IconTypesEnum2.Info] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(IconWidthH, IconWidthV));
				s.ButtonActiveZones[IconTypesEnum2.Info] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(ButtonWidthH, ActiveZoneWidthH));
				s.ButtonOffsets[IconTypesEnum2.Info] = CUnitConverter.BaseToPhysicalPixelsConvert(new SPoint(OverlayIconMargin, IconTopMargin));

				s.ButtonSizes[IconTypesEnum2.Update] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(IconWidthH, IconWidthV));
				s.ButtonActiveZones[IconTypesEnum2.Update] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(ButtonWidthH, ActiveZoneWidthH));
				s.ButtonOffsets[IconTypesEnum2.Update] = CUnitConverter.BaseToPhysicalPixelsConvert(new SPoint(OverlayIconMargin, IconTopMargin));

				s.ButtonSizes[IconTypesEnum2.Backspace] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(IconWidthH, IconWidthV));
				s.ButtonActiveZones[IconTypesEnum2.Backspace] = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(ButtonWidthH, ActiveZoneWidthH));
				s.ButtonOffsets[IconTypesEnum2.Backspace] = CUnitConverter.BaseToPhysicalPixelsConvert(new SPoint(OverlayIconMargin, IconTopMargin));

				// The overlay is a uniformly converted 52 by 52, placed at (-6, 22) with a
				// negative X component.
				s.OverlaySize = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(52, 52));
				s.OverlayOffset = CUnitConverter.BaseToPhysicalPixelsConvert(new SPoint(-6, 22));
			}
			catch (Exception err) { MethodException = err; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Process, null, MethodException, ExceptionHandle, null, null);
			return s;
		}

		/// <summary>
		/// Buy control metrics: height, button placement, border width and corner radii. The shadow
		/// is added to the height and subtracted from the button margins.
		/// </summary>
		public static SBuyControlSizes2 BuyControlSizesGet() {
			SBuyControlSizes2 s = null;
			CException ExceptionHandle = null;
			Exception MethodException = null;
			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Process, null, typeof(CSkin03SizeProvider), "BuyControlSizesGet()", ref ExceptionHandle);

				s = new SBuyControlSizes2();

				s.ButtonOffsets = new SControlOffsets();
				s.ButtonOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
				s.ButtonOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;

				// The radii are collected in locals and copied to RadiusX/Y and InnerRadiusX/Y
				// after the branch.
				SSize BorderRadius = new SSize();
				SSize InnerBorderRadius = new SSize();

				s.Shadow = ShadowSizesGet();

				var DeviceInformation = CDeviceInformation.DeviceInformation;
				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait || DeviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitFlipped || DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height) {
					// The height is the converted sum of 130 and the shadow's Y offset and width.
					s.Height = CUnitConverter.HeightBaseToPhysicalPixelsConvert(130 + (s.Shadow.Offsets.Y + s.Shadow.Width));

					s.ButtonOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(26, 0, 26, 26));
					s.BorderWidth = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(4, 4));
					// The right and bottom margins are reduced by the shadow offset plus the
					// width; at scale 1 with offset 4 and width 0, that gives 26 - (4 + 0) = 22.
					s.ButtonOffsets.Offsets.Right -= s.Shadow.Offsets.X + s.Shadow.Width;
					s.ButtonOffsets.Offsets.Bottom -= s.Shadow.Offsets.Y + s.Shadow.Width;

					// Portrait sets both radii: 6 by 6 outer and 3 by 3 inner, each converted
					// uniformly.
					BorderRadius = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(6, 6));
					InnerBorderRadius = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(3, 3));
				}
				else {
					s.Height = CUnitConverter.HeightBaseToPhysicalPixelsConvert(130 + (s.Shadow.Offsets.Y + s.Shadow.Width));

					s.ButtonOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(26, 0, 26, 26));
					s.BorderWidth = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(4, 4));
					s.ButtonOffsets.Offsets.Right -= s.Shadow.Offsets.X + s.Shadow.Width;
					s.ButtonOffsets.Offsets.Bottom -= s.Shadow.Offsets.Y + s.Shadow.Width;

					// Only the outer radius is set in this branch. InnerBorderRadius keeps the
					// value from new SSize() for the copy into InnerRadiusX/Y.
					BorderRadius = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(6, 6));
				}

				// Split into separate X and Y values from the local sizes after the branch, so
				// both branches feed the same four members.
				s.RadiusX = BorderRadius.Width;
				s.RadiusY = BorderRadius.Height;
				s.InnerRadiusX = InnerBorderRadius.Width;
				s.InnerRadiusY = InnerBorderRadius.Height;
			}
			catch (Exception err) { MethodException = err; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Process, null, MethodException, ExceptionHandle, null, null);
			return s;
		}

		/// <summary>
		/// Answer variant button metrics. LetterVariantButtonSkinSizesGet builds the same type with
		/// a 14 radius, a fixed height of 190, a text offset of (-3, -5), and no Margins.
		/// </summary>
		public static SVariantButtonSkinSizes VariantButtonSkinSizesGet() {
			SVariantButtonSkinSizes s = null;
			CException ExceptionHandle = null;
			Exception MethodException = null;
			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Process, null, typeof(CSkin03SizeProvider), "VariantButtonSkinSizesGet()", ref ExceptionHandle);

				s = new SVariantButtonSkinSizes();

				s.Radius = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(6, 6));
				// The border width goes through the height conversion from a base of 0.
				s.BorderWidth = CUnitConverter.HeightBaseToPhysicalPixelsConvert(0);

				s.Shadow = ShadowSizesGet();

				var DeviceInformation = CDeviceInformation.DeviceInformation;
				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait || DeviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitFlipped || DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height) {
					// The fixed height is 182 base units. The text is offset by (0, -2), and the
					// margins are 10 by 0, in both branches.
					s.FixedHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(182);
					s.TextOffset = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(0, -2));
					s.Margins = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(10, 0));
				}
				else {
					s.FixedHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(182);
					s.TextOffset = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(0, -2));
					s.Margins = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(10, 0));
				}
			}
			catch (Exception err) { MethodException = err; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Process, null, MethodException, ExceptionHandle, null, null);
			return s;
		}

		/// <summary>
		/// Letter variant buttons: the same shape as VariantButtonSkinSizesGet with larger corners
		/// and height. Margins is not set here.
		/// </summary>
		public static SVariantButtonSkinSizes LetterVariantButtonSkinSizesGet() {
			SVariantButtonSkinSizes s = null;
			CException ExceptionHandle = null;
			Exception MethodException = null;
			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Process, null, typeof(CSkin03SizeProvider), "LetterVariantButtonSkinSizesGet()", ref ExceptionHandle);

				s = new SVariantButtonSkinSizes();

				s.Radius = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(14, 14));
				s.BorderWidth = CUnitConverter.HeightBaseToPhysicalPixelsConvert(0);

				s.Shadow = ShadowSizesGet();

				var DeviceInformation = CDeviceInformation.DeviceInformation;
				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait || DeviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitFlipped || DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height) {
					s.FixedHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(190);
					s.TextOffset = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(-3, -5));
				}
				else {
					s.FixedHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(190);
					s.TextOffset = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(-3, -5));
				}
			}
			catch (Exception err) { MethodException = err; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Process, null, MethodException, ExceptionHandle, null, null);
			return s;
		}

		/// <summary>
		/// Navigator list metrics: icon, switch and login icon columns, caption margins, row
		/// heights and spacing, list margins, and the progress placement. Row spacing and the last
		/// item's bottom margin are reduced by the shadow.
		/// </summary>
		public static SNavigatorSkinSizes2 NavigatorSkinSizesGet() {
			SNavigatorSkinSizes2 s = null;
			CException ExceptionHandle = null;
			Exception MethodException = null;
			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Process, null, typeof(CSkin03SizeProvider), "NavigatorSkinSizesGet()", ref ExceptionHandle);

				s = new SNavigatorSkinSizes2();

				SSize BorderRadius = new SSize();

				s.Shadow = ShadowSizesGet();

				var DeviceInformation = CDeviceInformation.DeviceInformation;
				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait || DeviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitFlipped || DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height) {
					// The icon and switch columns are each 290 base units wide, and the login icon
					// column is 246. Each column pairs a uniformly converted icon size with a
					// right margin.
					s.IconFieldWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(290);
					s.IconSize = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(146, 146));
					s.IconRightMargin = CUnitConverter.WidthBaseToPhysicalPixelsConvert(48);
					s.CounterOffset = CUnitConverter.BaseToPhysicalPixelsConvert(new SPoint(0, 0));

					s.SwitchFieldWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(290);
					s.SwitchSize = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(126, 60));
					s.SwitchRightMargin = CUnitConverter.WidthBaseToPhysicalPixelsConvert(68);

					s.LoginIconFieldWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(246);
					s.LoginIconSize = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(84, 84));
					s.LoginIconRightMargin = CUnitConverter.WidthBaseToPhysicalPixelsConvert(54);

					s.CaptionMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(40, 0, 0, 0));
					s.CaptionOffset = CUnitConverter.BaseToPhysicalPixelsConvert(new SPoint(0, 0));

					BorderRadius = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(6, 6));
					// BorderHeight is a raw 1 and is not converted.
					s.BorderHeight = 1;
					s.RowHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(192);
					s.WideRowHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(242);
					// The gap between rows is a converted 26 minus the shadow's Y offset and
					// width. At scale 1 with offset 4 and width 0, the gap is 22.
					s.RowInterval = CUnitConverter.HeightBaseToPhysicalPixelsConvert(26) - s.Shadow.Offsets.Y - s.Shadow.Width;

					s.ScrollbarWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(0);

					s.ItemListMargin = CUnitConverter.WidthBaseToPhysicalPixelsConvert(72);
					// These vertical margins use the width conversion. The last item's margin is
					// reduced by the shadow in the same way as the row gap, and an extra 196
					// bottom margin is stored separately.
					s.FirstItemTopMargin = CUnitConverter.WidthBaseToPhysicalPixelsConvert(52);
					s.LastItemBottomMargin = CUnitConverter.WidthBaseToPhysicalPixelsConvert(52) - s.Shadow.Offsets.Y - s.Shadow.Width;
					s.LastItemExtraBottomMargin = CUnitConverter.WidthBaseToPhysicalPixelsConvert(196);

					s.ProgressOffset = new SControlOffsets();
					s.ProgressOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
					s.ProgressOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
					s.ProgressOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(25, 0, 32, 6));
				}
				else {
					s.IconFieldWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(290);
					s.IconSize = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(146, 146));
					s.IconRightMargin = CUnitConverter.WidthBaseToPhysicalPixelsConvert(48);
					s.CounterOffset = CUnitConverter.BaseToPhysicalPixelsConvert(new SPoint(0, 0));

					s.SwitchFieldWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(290);
					s.SwitchSize = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(126, 60));
					s.SwitchRightMargin = CUnitConverter.WidthBaseToPhysicalPixelsConvert(68);

					s.LoginIconFieldWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(246);
					s.LoginIconSize = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(84, 84));
					s.LoginIconRightMargin = CUnitConverter.WidthBaseToPhysicalPixelsConvert(54);

					s.CaptionMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(40, 0, 0, 0));
					s.CaptionOffset = CUnitConverter.BaseToPhysicalPixelsConvert(new SPoint(0, 0));

					BorderRadius = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(6, 6));
					s.BorderHeight = 1;
					s.RowHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(192);
					s.WideRowHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(242);
					s.RowInterval = CUnitConverter.HeightBaseToPhysicalPixelsConvert(26) - s.Shadow.Offsets.Y - s.Shadow.Width;

					s.ScrollbarWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(0);

					s.ItemListMargin = CUnitConverter.WidthBaseToPhysicalPixelsConvert(72);
					s.FirstItemTopMargin = CUnitConverter.WidthBaseToPhysicalPixelsConvert(52);
					s.LastItemBottomMargin = CUnitConverter.WidthBaseToPhysicalPixelsConvert(52) - s.Shadow.Offsets.Y - s.Shadow.Width;
					s.LastItemExtraBottomMargin = CUnitConverter.WidthBaseToPhysicalPixelsConvert(196);

					s.ProgressOffset = new SControlOffsets();
					s.ProgressOffset.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
					s.ProgressOffset.VerticalAlignment = VerticalAlignmentTypesEnum.Top;
					s.ProgressOffset.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(25, 0, 32, 6));
				}

				// Copied from the local radius after the branch, so both branches feed RadiusX and
				// RadiusY the same way.
				s.RadiusX = BorderRadius.Width;
				s.RadiusY = BorderRadius.Height;
			}
			catch (Exception err) { MethodException = err; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Process, null, MethodException, ExceptionHandle, null, null);
			return s;
		}

		/// <summary>
		/// Toggle switch metrics: border thickness, outer and inner radii, knob width and knob
		/// border. Both branches assign identical values.
		/// </summary>
		public static SToggleSwitchSkinSizes2 ToggleSwitchSkinSizesGet() {
			SToggleSwitchSkinSizes2 s = null;
			CException ExceptionHandle = null;
			Exception MethodException = null;
			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Process, null, typeof(CSkin03SizeProvider), "ToggleSwitchSkinSizesGet()", ref ExceptionHandle);

				s = new SToggleSwitchSkinSizes2();

				var DeviceInformation = CDeviceInformation.DeviceInformation;
				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait || DeviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitFlipped || DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height) {
					s.BorderThickness = CUnitConverter.WidthBaseToPhysicalPixelsConvert(6);
					s.ExternalRadius = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(6, 6));
					s.InternalRadius = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(2, 2));
					s.KnobWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(48);
					s.KnobBorderThickness = CUnitConverter.WidthBaseToPhysicalPixelsConvert(0);
				}
				else {
					s.BorderThickness = CUnitConverter.WidthBaseToPhysicalPixelsConvert(6);
					s.ExternalRadius = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(6, 6));
					s.InternalRadius = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(2, 2));
					s.KnobWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(48);
					s.KnobBorderThickness = CUnitConverter.WidthBaseToPhysicalPixelsConvert(0);
				}
			}
			catch (Exception err) { MethodException = err; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Process, null, MethodException, ExceptionHandle, null, null);
			return s;
		}

		/// <summary>
		/// Fixed-size message box of 1036 by 1300 base units, with a shadow-enlarged 178 by 178
		/// button. MessageBoxSkinSizes2Get and MessageBoxSkinSizes3Get return different types with
		/// their own layouts.
		/// </summary>
		public static SMessageBoxSkinSizes2 MessageBoxSkinSizesGet() {
			SMessageBoxSkinSizes2 s = null;
			CException ExceptionHandle = null;
			Exception MethodException = null;
			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Process, null, typeof(CSkin03SizeProvider), "MessageBoxSkinSizesGet()", ref ExceptionHandle);

				s = new SMessageBoxSkinSizes2();

				s.Shadow = ShadowSizesGet();

				var DeviceInformation = CDeviceInformation.DeviceInformation;
				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait || DeviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitFlipped || DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height) {
					s.MessageBoxSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(1036, 1300));
					s.BorderWidth = CUnitConverter.HeightBaseToPhysicalPixelsConvert(8);

					s.ButtonOffset = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(72, 72, 72, 72));
					s.ButtonSize = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(178, 178));
					// Uniform conversion comes first. Then the shadow's X offset and width are
					// added to the width, and its Y offset and width to the height.
					s.ButtonSize.Width += s.Shadow.Offsets.X + s.Shadow.Width;
					s.ButtonSize.Height += s.Shadow.Offsets.Y + s.Shadow.Width;

					s.CaptionHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(290);
					s.Radius = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(6, 6));

					// The text margins include a negative -17 component. The caption margins are
					// 22 and 20 on alternating components.
					s.TextMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(112, -17, 72, 0));
					s.CaptionMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(22, 20, 22, 20));
				}
				else {
					s.MessageBoxSize = CUnitConverter.BaseToPhysicalPixelsConvert(new SSize(1036, 1300));
					s.BorderWidth = CUnitConverter.HeightBaseToPhysicalPixelsConvert(8);

					s.ButtonOffset = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(72, 72, 72, 72));
					s.ButtonSize = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(178, 178));
					s.ButtonSize.Width += s.Shadow.Offsets.X + s.Shadow.Width;
					s.ButtonSize.Height += s.Shadow.Offsets.Y + s.Shadow.Width;

					s.CaptionHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(290);
					s.Radius = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(6, 6));

					s.TextMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(112, -17, 72, 0));
					s.CaptionMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(22, 20, 22, 20));
				}
			}
			catch (Exception err) { MethodException = err; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Process, null, MethodException, ExceptionHandle, null, null);
			return s;
		}

		/// <summary>
		/// Message box bounded by a maximum width instead of a fixed size. The maximum width is
		/// 1036 base units in portrait and 3448 otherwise, the only value that differs between
		/// branches. The other values include a minimum message height of 200 and an additional
		/// height of 2.
		/// </summary>
		public static SMessageBoxSkinSizes3 MessageBoxSkinSizes2Get() {
			SMessageBoxSkinSizes3 s = null;
			CException ExceptionHandle = null;
			Exception MethodException = null;
			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Process, null, typeof(CSkin03SizeProvider), "MessageBoxSkinSizes2Get()", ref ExceptionHandle);

				s = new SMessageBoxSkinSizes3();

				s.Shadow = ShadowSizesGet();

				var DeviceInformation = CDeviceInformation.DeviceInformation;
				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait || DeviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitFlipped || DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height) {
					s.MessageBoxMaxWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(1036);
					s.MessageBoxMargins = CUnitConverter.WidthBaseToPhysicalPixelsConvert(22);
					s.MinMessageHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(200);

					s.BorderWidth = CUnitConverter.HeightBaseToPhysicalPixelsConvert(8);

					s.ButtonOffset = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(72, 36, 72, 72));
					s.ButtonSize = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(178, 178));
					s.ButtonSize.Width += s.Shadow.Offsets.X + s.Shadow.Width;
					// Button size is the uniformly converted 178 grown by the shadow on each axis,
					// the same rule as MessageBoxSkinSizesGet.
					s.ButtonSize.Height += s.Shadow.Offsets.Y + s.Shadow.Width;

					s.CaptionHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(290);
					s.Radius = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(6, 6));

					s.TextMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(8, 0, 8, 0));
					s.CaptionMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(22, 20, 22, 20));
					s.MessageAdditionalHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(2);
				}
				else {
					s.MessageBoxMaxWidth = CUnitConverter.WidthBaseToPhysicalPixelsConvert(3448);
					s.MessageBoxMargins = CUnitConverter.WidthBaseToPhysicalPixelsConvert(22);
					s.MinMessageHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(200);

					s.BorderWidth = CUnitConverter.HeightBaseToPhysicalPixelsConvert(8);

					s.ButtonOffset = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(72, 36, 72, 72));
					s.ButtonSize = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(178, 178));
					s.ButtonSize.Width += s.Shadow.Offsets.X + s.Shadow.Width;
					s.ButtonSize.Height += s.Shadow.Offsets.Y + s.Shadow.Width;

					s.CaptionHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(290);
					s.Radius = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(6, 6));

					s.TextMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(8, 0, 8, 0));
					s.CaptionMargins = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(22, 20, 22, 20));
					s.MessageAdditionalHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(2);
				}
			}
			catch (Exception err) { MethodException = err; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Process, null, MethodException, ExceptionHandle, null, null);
			return s;
		}

		/// <summary>
		/// Message box assembled from placed parts: background, container, caption, message and two
		/// buttons, each with its own SControlOffsets. Alignments are set once before the branch,
		/// and the offsets set inside the branches match.
		/// </summary>
		public static SMessageBoxSkinSizes4 MessageBoxSkinSizes3Get() {
			SMessageBoxSkinSizes4 s = null;
			CException ExceptionHandle = null;
			Exception MethodException = null;
			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Process, null, typeof(CSkin03SizeProvider), "MessageBoxSkinSizes3Get()", ref ExceptionHandle);

				s = new SMessageBoxSkinSizes4();

				// Shadow metrics are read only to grow the shared button size below and are not
				// stored on the result.
				SShadowSkinSizes ShadowSkinSizes = ShadowSizesGet();

				s.BackgroundOffsets = new SControlOffsets();
				s.BackgroundOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
				s.BackgroundOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Bottom;
				s.BackgroundOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 0, 0, 0));

				s.ContainerOffsets = new SControlOffsets();
				s.ContainerOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
				s.ContainerOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Bottom;

				s.CaptionOffsets = new SControlOffsets();
				s.CaptionOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
				s.CaptionOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;

				s.MessageOffsets = new SControlOffsets();
				s.MessageOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Right;
				s.MessageOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Center;

				s.LeftButtonOffsets = new SControlOffsets();
				s.LeftButtonOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Left;
				s.LeftButtonOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;

				s.RightButtonOffsets = new SControlOffsets();
				s.RightButtonOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.LeftAndRight;
				s.RightButtonOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Top;

				var DeviceInformation = CDeviceInformation.DeviceInformation;
				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait || DeviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitFlipped || DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height) {
					s.ContainerOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(22, 22, 22, 22));
					s.ContainerRadius = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(6, 6));
					s.ContainerBorderWidth = CUnitConverter.HeightBaseToPhysicalPixelsConvert(8);

					s.CaptionOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(30, 0, 30, 0));
					s.CaptionHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(330);

					s.MessageOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(22, 0, 22, 0));
					s.MinMessageHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(200);

					// The left button is Left aligned with offsets (72, 36, 0, 72). The right
					// button uses LeftAndRight with (0, 36, 72, 72).
					s.LeftButtonOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(72, 36, 0, 72));

					s.RightButtonOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 36, 72, 72));

					// Both buttons share one size: a uniformly converted 178 by 178, grown by the
					// shadow's offset and width on each axis.
					s.ButtonSize = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(178, 178));
					s.ButtonSize.Width += ShadowSkinSizes.Offsets.X + ShadowSkinSizes.Width;
					s.ButtonSize.Height += ShadowSkinSizes.Offsets.Y + ShadowSkinSizes.Width;
				}
				else {
					s.ContainerOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(22, 22, 22, 22));
					s.ContainerRadius = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(6, 6));
					s.ContainerBorderWidth = CUnitConverter.HeightBaseToPhysicalPixelsConvert(8);

					s.CaptionOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(30, 0, 30, 0));
					s.CaptionHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(330);

					s.MessageOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(22, 0, 22, 0));
					s.MinMessageHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(200);

					s.LeftButtonOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(72, 36, 0, 72));

					s.RightButtonOffsets.Offsets = CUnitConverter.BaseToPhysicalPixelsConvert(new SOffset(0, 36, 72, 72));

					s.ButtonSize = CUnitConverter.BaseToPhysicalPixelsUniformConvert(new SSize(178, 178));
					s.ButtonSize.Width += ShadowSkinSizes.Offsets.X + ShadowSkinSizes.Width;
					s.ButtonSize.Height += ShadowSkinSizes.Offsets.Y + ShadowSkinSizes.Width;
				}
			}
			catch (Exception err) { MethodException = err; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Process, null, MethodException, ExceptionHandle, null, null);
			return s;
		}

		/// <summary>
		/// Web view fade height, 200 base units in both branches.
		/// </summary>
		public static SWebViewSkinSizes WebViewSkinSizesGet() {
			SWebViewSkinSizes s = null;
			CException ExceptionHandle = null;
			Exception MethodException = null;
			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Process, null, typeof(CSkin03SizeProvider), "WebViewSkinSizesGet()", ref ExceptionHandle);

				s = new SWebViewSkinSizes();

				var DeviceInformation = CDeviceInformation.DeviceInformation;
				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait || DeviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitFlipped || DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height) {
					s.FadingHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(200);
				}
				else {
					s.FadingHeight = CUnitConverter.HeightBaseToPhysicalPixelsConvert(200);
				}
			}
			catch (Exception err) { MethodException = err; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Process, null, MethodException, ExceptionHandle, null, null);
			return s;
		}

		/// <summary>
		/// Answer result button metrics, with the shadow stored on the result. The button is
		/// converted from 178 per axis and grown by the shadow, as for the other round buttons; at
		/// scale 1 with offset 4 and width 0, it is 182 by 182.
		/// </summary>
		public static SAnswerResultSkinSizes AnswerResultSkinSizesGet() {
			SAnswerResultSkinSizes s = null;
			CException ExceptionHandle = null;
			Exception MethodException = null;
			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Process, null, typeof(CSkin03SizeProvider), "AnswerResultSkinSizesGet()", ref ExceptionHandle);

				s = new SAnswerResultSkinSizes();
				s.Shadow = ShadowSizesGet();

				var DeviceInformation = CDeviceInformation.DeviceInformation;
				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait || DeviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitFlipped || DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height) {
					s.ButtonSize = new SSize(CUnitConverter.WidthBaseToPhysicalPixelsConvert(178) + s.Shadow.Offsets.X + s.Shadow.Width, CUnitConverter.HeightBaseToPhysicalPixelsConvert(178) + s.Shadow.Offsets.Y + s.Shadow.Width);
				}
				else {
					s.ButtonSize = new SSize(CUnitConverter.WidthBaseToPhysicalPixelsConvert(178) + s.Shadow.Offsets.X + s.Shadow.Width, CUnitConverter.HeightBaseToPhysicalPixelsConvert(178) + s.Shadow.Offsets.Y + s.Shadow.Width);
				}
			}
			catch (Exception err) { MethodException = err; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Process, null, MethodException, ExceptionHandle, null, null);
			return s;
		}
	}
}
