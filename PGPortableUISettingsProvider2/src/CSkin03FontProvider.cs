/*
 * Builds the font settings that each screen and control of the skin uses, returning a new settings
 * object per call. Every public getter fills its result through one of five private helpers, one
 * per typeface; each helper pairs a platform-specific family string with a size multiplied by the
 * device scale factor. Most getters branch on CCommon.IsPhoneMode(), though both branches
 * currently assign the same fonts; the startup page instead picks its size from screen
 * orientation. Device information and the runtime type must be set up before any getter runs,
 * because every helper reads them.
 */
using GarviViaCommonLogic1;
using GalroRio;
using AIPortableService2;

namespace PGPortableUISettingsProvider2
{
	/// <summary>
	/// Holds no state, so the result of each call depends only on the device scale factor,
	/// orientation and runtime type read at that moment; callers that keep a result must ask again
	/// after the scale changes.
	/// </summary>
	public static class CSkin03FontProvider
	{
		#region SDictionaryPageFonts

		/// <summary>
		/// Builds fonts for the word card and the test shown on the dictionary page, using three
		/// typefaces.
		/// </summary>
		public static SDictionaryPageFonts NewDictionaryPageFontsGet()
		{
			SDictionaryPageFonts Result = default(SDictionaryPageFonts);

			const string cMethodName = "NewDictionaryPageFontsGet()";

			Result = new SDictionaryPageFonts();

			// Both branches assign identical values, so a phone-only or tablet-only size change
			// has to be made in just one of them.
			if (CCommon.IsPhoneMode())
			{
				Result.WordCardOriginalFont = SegoeUIRegularFontGet(100);
				Result.WordCardTranscriptionFont = SegoeUIRegularFontGet(58);
				Result.WordCardTranslationFont = MuseoSansCyrl500FontGet(68);
				Result.WordCardIndicatorElementFont = DigitalFontGet(64, true);
				// The test fonts reuse the word card SFontSettings objects rather than building
				// new ones, so changing a property of TestQuestionFont later also changes
				// WordCardTranslationFont, and likewise for the other two pairs.
				Result.TestQuestionFont = Result.WordCardTranslationFont;
				Result.TestAnswerFont = Result.WordCardOriginalFont;
				Result.TestTranscriptionFont = Result.WordCardTranscriptionFont;
			}
			else
			{
				Result.WordCardOriginalFont = SegoeUIRegularFontGet(100);
				Result.WordCardTranscriptionFont = SegoeUIRegularFontGet(58);
				Result.WordCardTranslationFont = MuseoSansCyrl500FontGet(68);
				Result.WordCardIndicatorElementFont = DigitalFontGet(64, true);
				Result.TestQuestionFont = Result.WordCardTranslationFont;
				Result.TestAnswerFont = Result.WordCardOriginalFont;
				Result.TestTranscriptionFont = Result.WordCardTranscriptionFont;
			}

			return Result;
		} // NewDictionaryPageFontsGet

		#endregion

		#region SPageCaptionFonts

		/// <summary>
		/// Only FormCaption is set: MuseoSansCyrl 500 at base size 48, which becomes 96 at a scale
		/// factor of 2.
		/// </summary>
		public static SPageCaptionFonts PageCaptionFontsGet()
		{
			SPageCaptionFonts Result = default(SPageCaptionFonts);

			const string cMethodName = "PageCaptionFontsGet()";

			Result = new SPageCaptionFonts();

			if (CCommon.IsPhoneMode())
			{
				Result.FormCaption = MuseoSansCyrl500FontGet(48);
			}
			else
			{
				Result.FormCaption = MuseoSansCyrl500FontGet(48);
			}

			return Result;
		} // PageCaptionFontsGet

		#endregion

		#region SProgressFonts

		/// <summary>
		/// Uses the lightest MuseoSansCyrl weight (100) for the progress text, at base size 40.
		/// </summary>
		public static SProgressFonts ProgressFontsGet()
		{
			SProgressFonts Result = default(SProgressFonts);

			const string cMethodName = "ProgressFontsGet()";

			Result = new SProgressFonts();

			if (CCommon.IsPhoneMode())
			{
				Result.ProgressTextFont = MuseoSansCyrl100FontGet(40);
			}
			else
			{
				Result.ProgressTextFont = MuseoSansCyrl100FontGet(40);
			}

			return Result;
		} // ProgressFontsGet

		#endregion

		#region SQuestionPageFonts

		/// <summary>
		/// QuestionFont and LongQuestionFont are built as separate objects with the same family and
		/// size, so either can be changed later without touching the other.
		/// </summary>
		public static SQuestionPageFonts QuestionPageFontsGet()
		{
			SQuestionPageFonts Result = default(SQuestionPageFonts);

			const string cMethodName = "QuestionPageFontsGet()";

			Result = new SQuestionPageFonts();

			if (CCommon.IsPhoneMode())
			{
				Result.QuestionFont = MuseoSansCyrl500FontGet(56);
				Result.LongQuestionFont = MuseoSansCyrl500FontGet(56);
				Result.AnswerFont = SegoeUIRegularFontGet(70);
				Result.EvveVoExamFont = SegoeUIRegularFontGet(70);
				Result.PhoneticsFont = SegoeUIRegularFontGet(56);
				Result.HintFont = MuseoSansCyrl500FontGet(40);
				// Reward and cheer-up text are the only question page fonts in the digital face,
				// both bold; 110 at a scale factor of 1.5 gives 165.
				Result.RewardFont = DigitalFontGet(110, true);
				Result.CheerUpFont = DigitalFontGet(74, true);
			}
			else
			{
				Result.QuestionFont = MuseoSansCyrl500FontGet(56);
				Result.LongQuestionFont = MuseoSansCyrl500FontGet(56);
				Result.AnswerFont = SegoeUIRegularFontGet(70);
				Result.EvveVoExamFont = SegoeUIRegularFontGet(70);
				Result.PhoneticsFont = SegoeUIRegularFontGet(56);
				Result.HintFont = MuseoSansCyrl500FontGet(40);
				Result.RewardFont = DigitalFontGet(110, true);
				Result.CheerUpFont = DigitalFontGet(74, true);
			}

			return Result;
		} // QuestionPageFontsGet

		#endregion

		#region SPurchasePageFonts

		/// <summary>
		/// Description and price fonts are assigned whole, while the button font is written into
		/// the existing ButtonFonts member.
		/// </summary>
		public static SPurchasePageFonts2 PurchasePageFontsGet()
		{
			SPurchasePageFonts2 Result = default(SPurchasePageFonts2);

			const string cMethodName = "PurchasePageFontsGet()";

			Result = new SPurchasePageFonts2();

			if (CCommon.IsPhoneMode())
			{
				Result.DescriptionFonts = MuseoSansCyrl300FontGet(58);
				Result.PriceFonts = MuseoSansCyrl500FontGet(68);
				// Only Default is written, so any other members of ButtonFonts keep the values the
				// constructor gave them.
				Result.ButtonFonts.Default = MuseoSansCyrl500FontGet(58);
			}
			else
			{
				Result.DescriptionFonts = MuseoSansCyrl300FontGet(58);
				Result.PriceFonts = MuseoSansCyrl500FontGet(68);
				Result.ButtonFonts.Default = MuseoSansCyrl500FontGet(58);
			}

			return Result;
		} // PurchasePageFontsGet

		#endregion

		#region SLessonPageFonts

		/// <summary>
		/// The lesson number uses the largest base size in this class, 200, in the digital face
		/// without bold.
		/// </summary>
		public static SLessonPageFonts2 LessonPageFontsGet()
		{
			SLessonPageFonts2 Result = default(SLessonPageFonts2);

			const string cMethodName = "LessonPageFontsGet()";

			Result = new SLessonPageFonts2();

			if (CCommon.IsPhoneMode())
			{
				Result.LessonDescriptionFont = MuseoSansCyrl500FontGet(54);
				Result.LessonNumberFont = DigitalFontGet(200, false);
			}
			else
			{
				Result.LessonDescriptionFont = MuseoSansCyrl500FontGet(54);
				Result.LessonNumberFont = DigitalFontGet(200, false);
			}

			return Result;
		} // LessonPageFontsGet

		#endregion

		#region SSettingsPageFonts

		/// <summary>
		/// Only the review text font is set, in MuseoSansCyrl 300 at base size 40.
		/// </summary>
		public static SSettingsPageFonts2 SettingsPageFontsGet()
		{
			SSettingsPageFonts2 Result = default(SSettingsPageFonts2);

			const string cMethodName = "SettingsPageFontsGet()";

			Result = new SSettingsPageFonts2();

			if (CCommon.IsPhoneMode())
			{
				Result.ReviewFont = MuseoSansCyrl300FontGet(40);
			}
			else
			{
				Result.ReviewFont = MuseoSansCyrl300FontGet(40);
			}

			return Result;
		} // SettingsPageFontsGet

		#endregion

		#region SCabinetPageFonts

		public static SCabinetPageFonts2 CabinetPageFontsGet()
		{
			SCabinetPageFonts2 Result = default(SCabinetPageFonts2);

			const string cMethodName = "CabinetPageFontsGet()";

			Result = new SCabinetPageFonts2();

			if (CCommon.IsPhoneMode())
			{
				Result.Line1Font = MuseoSansCyrl500FontGet(60);
				Result.Line2Font = MuseoSansCyrl500FontGet(40);
			}
			else
			{
				Result.Line1Font = MuseoSansCyrl500FontGet(60);
				Result.Line2Font = MuseoSansCyrl500FontGet(40);
			}

			return Result;
		} // CabinetPageFontsGet

		#endregion

		#region SStartupPageFonts

		/// <summary>
		/// Unlike the other getters, this one ignores phone mode and chooses the caption size from
		/// the current orientation and page shape.
		/// </summary>
		public static SStartupPageFonts StartupPageFontsGet()
		{
			SStartupPageFonts Result = null;

			const string cMethodName = "StartupPageFontsGet()";

			Result = new SStartupPageFonts();

			// The device information is read once here, so all three tests below use the same
			// snapshot.
			SDeviceInformation DeviceInformation = CDeviceInformation.DeviceInformation;

			// Treated as portrait if the reported orientation is either portrait value or the page
			// is narrower than it is tall; a 720 by 1280 page in a landscape-reported state still
			// gets 47, while 1280 by 720 in landscape gets 51.
			if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait ||
				DeviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitDown ||
				DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height)
			{
				Result.CaptionFont = MuseoSansCyrl500FontGet(47);
			}
			else
			{
				Result.CaptionFont = MuseoSansCyrl500FontGet(51);
			}

			return Result;
		} // StartupPageFontsGet

		#endregion

		#region SToolbarFonts

		/// <summary>
		/// Toolbar buttons use the digital face without bold at base 58, overlays use Segoe UI at
		/// base 36.
		/// </summary>
		public static SToolbarFonts ToolbarFontsGet()
		{
			SToolbarFonts Result = default(SToolbarFonts);

			const string cMethodName = "ToolbarFontsGet()";

			Result = new SToolbarFonts();

			if (CCommon.IsPhoneMode())
			{
				Result.ButtonCaption = DigitalFontGet(58, false);
				Result.OverlayCaption = SegoeUIRegularFontGet(36);
			}
			else
			{
				Result.ButtonCaption = DigitalFontGet(58, false);
				Result.OverlayCaption = SegoeUIRegularFontGet(36);
			}

			return Result;
		} // ToolbarFontsGet

		#endregion

		#region SBuyControlFonts

		/// <summary>
		/// The buy control caption uses MuseoSansCyrl 500 at base 58, the same size as the purchase
		/// page buttons.
		/// </summary>
		public static SBuyControlFonts BuyControlFontsGet()
		{
			SBuyControlFonts Result = default(SBuyControlFonts);

			const string cMethodName = "BuyControlFontsGet()";

			Result = new SBuyControlFonts();

			if (CCommon.IsPhoneMode())
			{
				Result.CaptionFont = MuseoSansCyrl500FontGet(58);
			}
			else
			{
				Result.CaptionFont = MuseoSansCyrl500FontGet(58);
			}

			return Result;
		} // BuyControlFontsGet

		#endregion

		#region SVariantButtonFonts

		/// <summary>
		/// Answer variant buttons get MuseoSansCyrl 500 at base 56, the size of the question text.
		/// </summary>
		public static SVariantButtonFonts VariantButtonFontsGet()
		{
			SVariantButtonFonts Result = default(SVariantButtonFonts);

			const string cMethodName = "VariantButtonFontsGet()";

			Result = new SVariantButtonFonts();

			if (CCommon.IsPhoneMode())
			{
				Result.CaptionFont = MuseoSansCyrl500FontGet(56);
			}
			else
			{
				Result.CaptionFont = MuseoSansCyrl500FontGet(56);
			}

			return Result;
		} // VariantButtonFontsGet

		#endregion

		#region LetterVariantButtonFontsGet

		/// <summary>
		/// Returns the same type as VariantButtonFontsGet but with Segoe UI at base 80, a larger
		/// caption for buttons that show letters.
		/// </summary>
		public static SVariantButtonFonts LetterVariantButtonFontsGet()
		{
			SVariantButtonFonts Result = default(SVariantButtonFonts);

			const string cMethodName = "LetterVariantButtonFontsGet()";

			Result = new SVariantButtonFonts();

			if (CCommon.IsPhoneMode())
			{
				Result.CaptionFont = SegoeUIRegularFontGet(80);
			}
			else
			{
				Result.CaptionFont = SegoeUIRegularFontGet(80);
			}

			return Result;
		} // LetterVariantButtonFontsGet

		#endregion

		#region SNavigatorFonts

		/// <summary>
		/// The small caption keeps the base size 54 of the normal caption and differs only in
		/// weight, 100 instead of 300.
		/// </summary>
		public static SNavigatorFonts2 NavigatorFontsGet()
		{
			SNavigatorFonts2 Result = default(SNavigatorFonts2);

			const string cMethodName = "NavigatorFontsGet()";

			Result = new SNavigatorFonts2();

			if (CCommon.IsPhoneMode())
			{
				Result.CaptionFont = MuseoSansCyrl300FontGet(54);
				Result.CaptionFontSmall = MuseoSansCyrl100FontGet(54);
				Result.CounterFont = DigitalFontGet(74, false);
			}
			else
			{
				Result.CaptionFont = MuseoSansCyrl300FontGet(54);
				Result.CaptionFontSmall = MuseoSansCyrl100FontGet(54);
				Result.CounterFont = DigitalFontGet(74, false);
			}

			return Result;
		} // NavigatorFontsGet

		#endregion

		#region SMessageBoxFonts

		/// <summary>
		/// Caption and body text differ in both weight (500 against 300) and base size (70 against
		/// 58).
		/// </summary>
		public static SMessageBoxFonts MessageBoxFontsGet()
		{
			SMessageBoxFonts Result = default (SMessageBoxFonts);

			const string cMethodName = "MessageBoxFontsGet()";

			Result = new SMessageBoxFonts();

			if (CCommon.IsPhoneMode())
			{
				Result.CaptionFonts = MuseoSansCyrl500FontGet(70);
				Result.TextFonts = MuseoSansCyrl300FontGet(58);
			}
			else
			{
				Result.CaptionFonts = MuseoSansCyrl500FontGet(70);
				Result.TextFonts = MuseoSansCyrl300FontGet(58);
			}

			return Result;
		} // MessageBoxFontsGet

		#endregion

		#region Сервис

		/// <summary>
		/// Assembles a non-italic-by-default MuseoSansCyrl 100 font; the other family helpers below
		/// follow the same pattern with only the family string changed.
		/// </summary>
		private static SFontSettings MuseoSansCyrl100FontGet(double iSize, bool iItalic)
		{
			SFontSettings Result = null;

			const string cMethodName = "MuseoSansCyrl100FontGet(double, bool)";

			Result = new SFontSettings();

			Result.FontFamily = MuseoSansCyrl100FontFamilyGet();
			// Sizes in this class are base values scaled per device, so 40 at a scale factor of
			// 2.5 yields 100; ScaleFactor.Value is read on every call.
			Result.FontSize = iSize * CDeviceInformation.DeviceInformation.ScaleFactor.Value;
			Result.FontStretch = FontStretchTypesEnum.Normal;
			Result.Italic = iItalic;
			Result.Bold = false;
			// Every helper sets BlockLineHeight, so the line spacing of each font follows the
			// block's line height rather than the font's own metrics.
			Result.LineStackingStrategy = LineStackingStrategyTypesEnum.BlockLineHeight;

			return Result;
		} // MuseoSansCyrl100FontGet

		/// <summary>
		/// Shorthand used by the public getters, which never request italic.
		/// </summary>
		private static SFontSettings MuseoSansCyrl100FontGet(double iSize)
		{
			SFontSettings Result = null;

			const string cMethodName = "MuseoSansCyrl100FontGet(double)";

			Result = MuseoSansCyrl100FontGet(iSize, false);

			return Result;
		} // MuseoSansCyrl100FontGet

		/// <summary>
		/// Same construction as the MuseoSansCyrl 100 helper, with the 300 weight family.
		/// </summary>
		private static SFontSettings MuseoSansCyrl300FontGet(double iSize, bool iItalic)
		{
			SFontSettings Result = null;

			const string cMethodName = "MuseoSansCyrl300FontGet(double, bool)";

			Result = new SFontSettings();

			Result.FontFamily = MuseoSansCyrl300FontFamilyGet();
			Result.FontSize = iSize * CDeviceInformation.DeviceInformation.ScaleFactor.Value;
			Result.FontStretch = FontStretchTypesEnum.Normal;
			Result.Italic = iItalic;
			Result.Bold = false;
			Result.LineStackingStrategy = LineStackingStrategyTypesEnum.BlockLineHeight;

			return Result;
		} // MuseoSansCyrl300FontGet

		private static SFontSettings MuseoSansCyrl300FontGet(double iSize)
		{
			SFontSettings Result = null;

			const string cMethodName = "MuseoSansCyrl300FontGet(double)";

			Result = MuseoSansCyrl300FontGet(iSize, false);

			return Result;
		} // MuseoSansCyrl300FontGet

		/// <summary>
		/// Same construction with the 500 weight family, the face most getters in this class use.
		/// </summary>
		private static SFontSettings MuseoSansCyrl500FontGet(double iSize, bool iItalic)
		{
			SFontSettings Result = null;

			const string cMethodName = "MuseoSansCyrl500FontGet(double, bool)";

			Result = new SFontSettings();

			Result.FontFamily = MuseoSansCyrl500FontFamilyGet();
			Result.FontSize = iSize * CDeviceInformation.DeviceInformation.ScaleFactor.Value;
			Result.FontStretch = FontStretchTypesEnum.Normal;
			Result.Italic = iItalic;
			Result.Bold = false;
			Result.LineStackingStrategy = LineStackingStrategyTypesEnum.BlockLineHeight;

			return Result;
		} // MuseoSansCyrl500FontGet

		private static SFontSettings MuseoSansCyrl500FontGet(double iSize)
		{
			SFontSettings Result = null;

			const string cMethodName = "MuseoSansCyrl500FontGet(double)";

			Result = MuseoSansCyrl500FontGet(iSize, false);

			return Result;
		} // MuseoSansCyrl500FontGet

		/// <summary>
		/// Segoe UI variant; its family comes from SeqoeUIRegularFontFamilyGet, spelled with a q.
		/// </summary>
		private static SFontSettings SegoeUIRegularFontGet(double iSize, bool iItalic)
		{
			SFontSettings Result = null;

			const string cMethodName = "SegoeUIRegularFontGet(double, bool)";

			Result = new SFontSettings();

			Result.FontFamily = SeqoeUIRegularFontFamilyGet();
			Result.FontSize = iSize * CDeviceInformation.DeviceInformation.ScaleFactor.Value;
			Result.FontStretch = FontStretchTypesEnum.Normal;
			Result.Italic = iItalic;
			Result.Bold = false;
			Result.LineStackingStrategy = LineStackingStrategyTypesEnum.BlockLineHeight;

			return Result;
		} // SegoeUIRegularFontGet

		private static SFontSettings SegoeUIRegularFontGet(double iSize)
		{
			SFontSettings Result = null;

			const string cMethodName = "SegoeUIRegularFontGet(double)";

			Result = SegoeUIRegularFontGet(iSize, false);

			return Result;
		} // SegoeUIRegularFontGet

		/// <summary>
		/// Unlike the other helpers, the flag here controls bold and italic is fixed to false.
		/// </summary>
		private static SFontSettings DigitalFontGet(double iSize, bool iBold)
		{
			SFontSettings Result = null;

			const string cMethodName = "DigitalFontGet(double, bool)";

			Result = new SFontSettings();

			Result.FontFamily = DigitalFontFamilyGet();
			Result.FontSize = iSize * CDeviceInformation.DeviceInformation.ScaleFactor.Value;
			Result.FontStretch = FontStretchTypesEnum.Normal;
			Result.Italic = false;
			Result.Bold = iBold;
			Result.LineStackingStrategy = LineStackingStrategyTypesEnum.BlockLineHeight;

			return Result;
		} // DigitalFontGet

		#region GetFontFamily

		/// <summary>
		/// Maps the current runtime to the family string the platform expects for MuseoSansCyrl
		/// 100.
		/// </summary>
		private static string MuseoSansCyrl100FontFamilyGet()
		{
			string Result = null;

			const string cMethodName = "MuseoSansCyrl100FontFamilyGet()";

			// All five family getters switch on the same runtime value, so adding a platform means
			// adding a case to each of them.
			switch (CExceptionService.RuntimeType)
			{
				// On iOS the string is the bundled font file path, then '#', then the family name
				// inside the file.
				case RuntimeTypesEnum.iOS:
					Result = "Fonts/Museo Sans Cyrl 100.ttf#MuseoSansCyrl-100";
					break;

				// On Android only the family name is given.
				case RuntimeTypesEnum.Android:
					Result = "MuseoSansCyrl-100";
					break;

				// Any other runtime goes to SystemExceptionThrow with the unsupported value, so
				// fonts can only be built on iOS or Android.
				default:
					CExceptionService.SystemExceptionThrow("Значение нумератора не поддерживается.",
						"CExceptionService.RuntimeType", CExceptionService.RuntimeType);
					break;
			}

			return Result;
		} // MuseoSansCyrl100FontFamilyGet

		/// <summary>
		/// Same mapping for the 300 weight.
		/// </summary>
		private static string MuseoSansCyrl300FontFamilyGet()
		{
			string Result = null;

			const string cMethodName = "MuseoSansCyrl300FontFamilyGet()";

			switch (CExceptionService.RuntimeType)
			{
				case RuntimeTypesEnum.iOS:
					Result = "Fonts/Museo Sans Cyrl 300.ttf#MuseoSansCyrl-300";
					break;

				case RuntimeTypesEnum.Android:
					Result = "MuseoSansCyrl-300";
					break;

				default:
					CExceptionService.SystemExceptionThrow("Значение нумератора не поддерживается.",
						"CExceptionService.RuntimeType", CExceptionService.RuntimeType);
					break;
			}

			return Result;
		} // MuseoSansCyrl300FontFamilyGet

		/// <summary>
		/// Same mapping for the 500 weight.
		/// </summary>
		private static string MuseoSansCyrl500FontFamilyGet()
		{
			string Result = null;

			const string cMethodName = "MuseoSansCyrl500FontFamilyGet()";

			switch (CExceptionService.RuntimeType)
			{
				case RuntimeTypesEnum.iOS:
					Result = "Fonts/Museo Sans Cyrl 500.ttf#MuseoSansCyrl-500";
					break;

				case RuntimeTypesEnum.Android:
					Result = "MuseoSansCyrl-500";
					break;

				default:
					CExceptionService.SystemExceptionThrow("Значение нумератора не поддерживается.",
						"CExceptionService.RuntimeType", CExceptionService.RuntimeType);
					break;
			}

			return Result;
		} // MuseoSansCyrl500FontFamilyGet

		/// <summary>
		/// Same mapping for Segoe UI; the iOS path points at the segoeui.ttf file.
		/// </summary>
		private static string SeqoeUIRegularFontFamilyGet()
		{
			string Result = null;

			const string cMethodName = "SeqoeUIRegularFontFamilyGet()";

			switch (CExceptionService.RuntimeType)
			{
				case RuntimeTypesEnum.iOS:
					Result = "Fonts/segoeui.ttf#Segoe UI";
					break;

				case RuntimeTypesEnum.Android:
					Result = "Segoe UI";
					break;

				default:
					CExceptionService.SystemExceptionThrow("Значение нумератора не поддерживается.",
						"CExceptionService.RuntimeType", CExceptionService.RuntimeType);
					break;
			}

			return Result;
		} // SeqoeUIRegularFontFamilyGet

		/// <summary>
		/// Same mapping for the digital face; the iOS file is the bold cut, whatever the bold flag
		/// passed to DigitalFontGet.
		/// </summary>
		private static string DigitalFontFamilyGet()
		{
			string Result = null;

			const string cMethodName = "DigitalFontFamilyGet()";

			switch (CExceptionService.RuntimeType)
			{
				case RuntimeTypesEnum.iOS:
					Result = "Fonts/DS Digital Bold.ttf#DS-Digital";
					break;

				case RuntimeTypesEnum.Android:
					Result = "DS-Digital";
					break;

				default:
					CExceptionService.SystemExceptionThrow("Значение нумератора не поддерживается.",
						"CExceptionService.RuntimeType", CExceptionService.RuntimeType);
					break;
			}

			return Result;
		} // DigitalFontFamilyGet

		#endregion

		#endregion
	} // CSkin03FontProvider
}
