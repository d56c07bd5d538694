/*
 * Builds the font sets for each screen and control group of the user interface. Each public getter
 * creates one font-settings object and fills its fields from the size helpers. Those helpers
 * multiply every logical size by the device scale factor. Most getters read
 * CDeviceInformation.DeviceInformation once and choose one of two size sets from the orientation
 * and the page rectangle; in several of them both sets hold the same numbers. No static state is
 * kept here, so every call builds new font settings from the current device information.
 */
using System;

using GalroRio;
using AIPortableService2;


namespace PGPortableUISettingsProvider2
{
	public static partial class CFontProvider
	{
		#region Диалоговая страница
		/// <summary>
		/// Builds an SStartupPageFonts whose only field set here is CaptionFont, a regular
		/// default-family font. It is 28 logical units when the first branch is taken and 30
		/// otherwise. With a scale factor of 2 these become FontSize 56 and 60.
		/// </summary>
		public static SStartupPageFonts StartupPageFontsGet()
		{
			// Result starts at the type's default value. If the body fails before the constructor
			// runs, that default is what reaches the return statement.
			SStartupPageFonts Result = default(SStartupPageFonts);

			// These locals are passed to CExceptionService. MethodArguments is null because the
			// method takes no parameters. Type and Method identify the caller. Handle, Signal and
			// ThrowedException start at their defaults.
			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = null;
			Type Type = typeof(CFontProvider);
			string Method = "StartupPageFontsGet()";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				// BeforeBodyProcess runs before any font work in EntranceCall mode. It may set
				// ThrowedException through its ref parameter, and that value is later passed
				// unchanged to AfterBodyProcess.
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Type, Method, ref ThrowedException);

				Result = new SStartupPageFonts();

				// The device information is read once into a local, and all three comparisons in
				// the condition below use that local.
				SDeviceInformation DeviceInformation = CDeviceInformation.DeviceInformation;

				// The first branch is taken in three cases: the orientation is LandscapeLeft, the
				// orientation is LandscapeRight, or the page rectangle is narrower than it is
				// tall. For example, a 400 by 800 page takes the first branch in any orientation.
				// An 800 by 400 page in a non-landscape orientation takes the else branch, as does
				// a square page.
				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeLeft ||
					DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeRight ||
					DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height)
				{
					// The 28 here against the 30 in the else branch is the only size difference in
					// this getter.
					Result.CaptionFont = DefaultFontGet(28);
				}
				else
				{
					Result.CaptionFont = DefaultFontGet(30);
				}
			}
			catch (Exception Error1)
			{
				// The exception is stored instead of rethrown, so the closing AfterBodyProcess
				// call runs on both the success path and the failure path and receives the error.
				// What the caller sees depends on that call.
				Error = Error1;
			}

			// If AfterBodyProcess returns normally, Result is returned as it stood when the body
			// finished or failed. After a failure it may therefore be only partly filled.
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}
		#endregion

		#region Стартовая страница
		/// <summary>
		/// Builds an SRootPageFonts with a single ButtonCaption font of the default family at 40
		/// units in both branches. The orientation test therefore does not change the result; with
		/// a scale factor of 1.5 the size is always 60.
		/// </summary>
		public static SRootPageFonts RootPageFontsGet()
		{
			SRootPageFonts Result = default(SRootPageFonts);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = null;
			Type Type = typeof(CFontProvider);
			string Method = "RootPageFontsGet()";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Type, Method, ref ThrowedException);

				Result = new SRootPageFonts();

				SDeviceInformation DeviceInformation = CDeviceInformation.DeviceInformation;

				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeLeft ||
					DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeRight ||
					DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height)
				{
					// The else branch repeats this size. A size meant for only one layout has to
					// be changed in only that branch.
					Result.ButtonCaption = DefaultFontGet(40);
				}
				else
				{
					Result.ButtonCaption = DefaultFontGet(40);
				}
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}
		#endregion

		#region Страница словаря
		/// <summary>
		/// Builds the word-card and test fonts for the dictionary page, mixing the light, medium,
		/// regular and alternative families. Each branch sets nine fields, and two more are set
		/// after the if/else. The else sizes are larger; for example, the original word goes from
		/// 64 to 78 and the translation from 46 to 56.
		/// </summary>
		public static SDictionaryPageFonts DictionaryPageFontsGet()
		{
			SDictionaryPageFonts Result = default(SDictionaryPageFonts);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = null;
			Type Type = typeof(CFontProvider);
			string Method = "DictionaryPageFontsGet()";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Type, Method, ref ThrowedException);

				Result = new SDictionaryPageFonts();

				SDeviceInformation DeviceInformation = CDeviceInformation.DeviceInformation;

				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeLeft ||
					DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeRight ||
					DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height)
				{
					// The light family is used for the small indicator element: 26 units here and
					// 30 in the else branch.
					Result.WordCardIndicatorElementFont = DefaultLightFontGet(26);
					// The second argument true makes the word-forms font italic. The two-argument
					// DefaultMediumFontGet copies it straight into Italic.
					Result.WordCardWordFormsFont = DefaultMediumFontGet(40, true);
					Result.WordCardOriginalFont = AlternativeFontGet(64);
					Result.WordCardTranscriptionFont = AlternativeFontGet(40);
					Result.WordCardTranslationFont = DefaultFontGet(46);
					Result.TestAnswerVariantFont = DefaultFontGet(36);
					// TestQuestionFont and TestAnswerFont reuse the values just assigned to
					// WordCardTranslationFont and WordCardOriginalFont, so these two lines must
					// stay after those assignments. If they were moved earlier, they would copy
					// fields that have not been set yet.
					Result.TestQuestionFont = Result.WordCardTranslationFont;
					Result.TestAnswerFont = Result.WordCardOriginalFont;
					// An italic regular-family font of 28 is used for test word forms here. The
					// else branch uses an italic medium-family font of 48 instead, so the family
					// as well as the size depends on the branch.
					Result.TestWordFormsFont = DefaultFontGet(28, true);
				}
				else
				{
					Result.WordCardIndicatorElementFont = DefaultLightFontGet(30);
					Result.WordCardWordFormsFont = DefaultMediumFontGet(48, true);
					Result.WordCardOriginalFont = AlternativeFontGet(78);
					Result.WordCardTranscriptionFont = AlternativeFontGet(48);
					Result.WordCardTranslationFont = DefaultFontGet(56);
					Result.TestAnswerVariantFont = DefaultFontGet(40);
					// Unlike the first branch, the test question and test answer fonts get their
					// own sizes here (50 and 66) rather than copying the word-card fonts.
					Result.TestQuestionFont = DefaultFontGet(50);
					Result.TestAnswerFont = AlternativeFontGet(66);
					Result.TestWordFormsFont = DefaultMediumFontGet(48, true);
				}

				// The letter-variant font is set outside the if/else, so it is 48
				// alternative-family units in both layouts.
				Result.TestLetterVariantFont = AlternativeFontGet(48);
				// This copies whichever transcription font the branch chose (40 or 48), so it has
				// to stay after the if/else.
				Result.TestTranscriptionFont = Result.WordCardTranscriptionFont;
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}
		#endregion

		#region Общие элементы интерфейса пользователя
		/// <summary>
		/// Builds SCommonFonts without reading device information. ButtonsFont is an
		/// alternative-family font of 30 whatever the orientation; with a scale factor of 2 it
		/// becomes 60.
		/// </summary>
		public static SCommonFonts CommonFontsGet()
		{
			SCommonFonts Result = default(SCommonFonts);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = null;
			Type Type = typeof(CFontProvider);
			string Method = "CommonFontsGet()";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Type, Method, ref ThrowedException);

				Result = new SCommonFonts();

				Result.ButtonsFont = AlternativeFontGet(30);
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}
		#endregion

		#region Представление индикации загрузки
		/// <summary>
		/// Builds an SProgressFonts with one light-family ProgressTextFont: 26 in the first branch
		/// and 28 in the else branch.
		/// </summary>
		public static SProgressFonts ProgressFontsGet()
		{
			SProgressFonts Result = default(SProgressFonts);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = null;
			Type Type = typeof(CFontProvider);
			string Method = "ProgressFontsGet()";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Type, Method, ref ThrowedException);

				Result = new SProgressFonts();

				SDeviceInformation DeviceInformation = CDeviceInformation.DeviceInformation;

				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeLeft ||
					DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeRight ||
					DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height)
				{
					Result.ProgressTextFont = DefaultLightFontGet(26);
				}
				else
				{
					Result.ProgressTextFont = DefaultLightFontGet(28);
				}
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}

		/// <summary>
		/// Fills the same SProgressFonts field as ProgressFontsGet, but uses 24 light-family units
		/// in both branches. The two getters differ only in that size.
		/// </summary>
		public static SProgressFonts ProgressFonts2Get()
		{
			SProgressFonts Result = default(SProgressFonts);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = null;
			Type Type = typeof(CFontProvider);
			string Method = "ProgressFonts2Get()";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Type, Method, ref ThrowedException);

				Result = new SProgressFonts();

				SDeviceInformation DeviceInformation = CDeviceInformation.DeviceInformation;

				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeLeft ||
					DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeRight ||
					DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height)
				{
					Result.ProgressTextFont = DefaultLightFontGet(24);
				}
				else
				{
					Result.ProgressTextFont = DefaultLightFontGet(24);
				}
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}
		#endregion

		#region Страница вопросов
		/// <summary>
		/// Builds the question-page fonts. The percent label uses the light family, the question
		/// and answer-button text use the regular family, and the answer, exam, phonetics and
		/// next-button text use the alternative family. The first branch sets eight fields and the
		/// else branch sets seven.
		/// </summary>
		public static SQuestionPageFonts QuestionPageFontsGet()
		{
			SQuestionPageFonts Result = default(SQuestionPageFonts);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = null;
			Type Type = typeof(CFontProvider);
			string Method = "QuestionPageFontsGet()";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Type, Method, ref ThrowedException);

				Result = new SQuestionPageFonts();

				SDeviceInformation DeviceInformation = CDeviceInformation.DeviceInformation;

				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeLeft ||
					DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeRight ||
					DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height)
				{
					Result.PercentFont = DefaultLightFontGet(24);
					Result.QuestionFont = DefaultFontGet(34);
					// LongQuestionFont gets the same 34 units as QuestionFont, but as a separate
					// value.
					Result.LongQuestionFont = DefaultFontGet(34);
					Result.AnswerFont = AlternativeFontGet(42);
					Result.EvveVoExamFont = AlternativeFontGet(42);
					Result.PhoneticsFont = AlternativeFontGet(34);
					Result.AnswerButtonFont = DefaultFontGet(34);
					Result.NextQuestionButtonFont = AlternativeFontGet(34);
				}
				else
				{
					// This branch does not assign LongQuestionFont, so in this layout it keeps
					// whatever the SQuestionPageFonts constructor left in it.
					Result.PercentFont = DefaultLightFontGet(28);
					Result.QuestionFont = DefaultFontGet(38);
					Result.AnswerFont = AlternativeFontGet(44);
					Result.EvveVoExamFont = AlternativeFontGet(44);
					Result.PhoneticsFont = AlternativeFontGet(38);
					Result.AnswerButtonFont = DefaultFontGet(38);
					Result.NextQuestionButtonFont = AlternativeFontGet(36);
				}
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}

		/// <summary>
		/// A second question-page set. It does not set PercentFont and adds HintFont and
		/// RewardFont. Most sizes match QuestionPageFontsGet; the differences are in the else
		/// branch, where QuestionFont stays at 34 instead of 38 and the answer fonts stay at 42
		/// instead of 44.
		/// </summary>
		public static SQuestionPageFonts QuestionPageFonts2Get()
		{
			SQuestionPageFonts Result = default(SQuestionPageFonts);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = null;
			Type Type = typeof(CFontProvider);
			string Method = "QuestionPageFonts2Get()";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Type, Method, ref ThrowedException);

				Result = new SQuestionPageFonts();

				SDeviceInformation DeviceInformation = CDeviceInformation.DeviceInformation;

				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeLeft ||
					DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeRight ||
					DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height)
				{
					Result.QuestionFont = DefaultFontGet(34);
					Result.LongQuestionFont = DefaultFontGet(34);
					Result.AnswerFont = AlternativeFontGet(42);
					Result.EvveVoExamFont = AlternativeFontGet(42);
					Result.PhoneticsFont = AlternativeFontGet(34);
					Result.AnswerButtonFont = DefaultFontGet(34);
					Result.NextQuestionButtonFont = AlternativeFontGet(34);
					// The hint font is the field that changes most between layouts: 21 here and 30
					// in the else branch. RewardFont is an alternative-family font of 70 in both
					// branches.
					Result.HintFont = DefaultFontGet(21);
					Result.RewardFont = AlternativeFontGet(70);
				}
				else
				{
					// As in QuestionPageFontsGet, the else branch leaves LongQuestionFont
					// unassigned.
					Result.QuestionFont = DefaultFontGet(34);
					Result.AnswerFont = AlternativeFontGet(42);
					Result.EvveVoExamFont = AlternativeFontGet(42);
					Result.PhoneticsFont = AlternativeFontGet(34);
					Result.AnswerButtonFont = DefaultFontGet(38);
					Result.NextQuestionButtonFont = AlternativeFontGet(36);
					Result.HintFont = DefaultFontGet(30);
					Result.RewardFont = AlternativeFontGet(70);
				}
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}
		#endregion

		#region Страница урока
		/// <summary>
		/// Builds SLessonPageFonts with LessonDescriptionFont as a regular font of 40 in both
		/// branches.
		/// </summary>
		public static SLessonPageFonts LessonPageFontsGet()
		{
			SLessonPageFonts Result = default(SLessonPageFonts);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = null;
			Type Type = typeof(CFontProvider);
			string Method = "LessonPageFontsGet()";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Type, Method, ref ThrowedException);

				Result = new SLessonPageFonts();

				SDeviceInformation DeviceInformation = CDeviceInformation.DeviceInformation;

				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeLeft ||
					DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeRight ||
					DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height)
				{
					Result.LessonDescriptionFont = DefaultFontGet(40);
				}
				else
				{
					Result.LessonDescriptionFont = DefaultFontGet(40);
				}
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}

		/// <summary>
		/// Produces the same values as LessonPageFontsGet. Only the method name passed to
		/// BeforeBodyProcess differs.
		/// </summary>
		public static SLessonPageFonts LessonPageFonts2Get()
		{
			SLessonPageFonts Result = default(SLessonPageFonts);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = null;
			Type Type = typeof(CFontProvider);
			string Method = "LessonPageFonts2Get()";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Type, Method, ref ThrowedException);

				Result = new SLessonPageFonts();

				SDeviceInformation DeviceInformation = CDeviceInformation.DeviceInformation;

				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeLeft ||
					DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeRight ||
					DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height)
				{
					Result.LessonDescriptionFont = DefaultFontGet(40);
				}
				else
				{
					Result.LessonDescriptionFont = DefaultFontGet(40);
				}
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}
		#endregion

		#region Страница экзамена
		/// <summary>
		/// Builds the exam statistics fonts. The caption, item caption and item value are 24, 20
		/// and 20 in the first branch and 30, 24 and 24 in the else branch. Only the item value
		/// uses the alternative family.
		/// </summary>
		public static SExamPageFonts ExamPageFontsGet()
		{
			SExamPageFonts Result = default(SExamPageFonts);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = null;
			Type Type = typeof(CFontProvider);
			string Method = "ExamPageFontsGet()";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Type, Method, ref ThrowedException);

				Result = new SExamPageFonts();

				SDeviceInformation DeviceInformation = CDeviceInformation.DeviceInformation;

				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeLeft ||
					DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeRight ||
					DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height)
				{
					Result.StatisticsCaptionFont = DefaultFontGet(24);
					Result.StatisticsItemCaptionFont = DefaultFontGet(20);
					Result.StatisticsItemValueFont = AlternativeFontGet(20);
				}
				else
				{
					Result.StatisticsCaptionFont = DefaultFontGet(30);
					Result.StatisticsItemCaptionFont = DefaultFontGet(24);
					Result.StatisticsItemValueFont = AlternativeFontGet(24);
				}
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}
		#endregion

		#region Страница списка уроков
		/// <summary>
		/// Builds the lesson-list fonts. Number is a regular font of 40 in both branches.
		/// ItemCaption (light) and ItemGrade (regular) are 30 in the first branch and 32 in the
		/// else branch.
		/// </summary>
		public static SLessonListPageFonts LessonListPageFontsGet()
		{
			SLessonListPageFonts Result = default(SLessonListPageFonts);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = null;
			Type Type = typeof(CFontProvider);
			string Method = "LessonListPageFontsGet()";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Type, Method, ref ThrowedException);

				Result = new SLessonListPageFonts();

				SDeviceInformation DeviceInformation = CDeviceInformation.DeviceInformation;

				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeLeft ||
					DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeRight ||
					DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height)
				{
					Result.Number = DefaultFontGet(40);
					Result.ItemCaption = DefaultLightFontGet(30);
					// DefaultFontGet(30, false) calls the private two-argument overload directly.
					// This gives the same settings as the one-argument call, which passes false
					// itself.
					Result.ItemGrade = DefaultFontGet(30, false);
				}
				else
				{
					Result.Number = DefaultFontGet(40);
					Result.ItemCaption = DefaultLightFontGet(32);
					Result.ItemGrade = DefaultFontGet(32, false);
				}
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}

		/// <summary>
		/// A second lesson-list set that fills only ItemCaption, with a non-italic medium-family
		/// font of 30 in both branches. Number and ItemGrade keep whatever the SLessonListPageFonts
		/// constructor gave them.
		/// </summary>
		public static SLessonListPageFonts LessonListPageFonts2Get()
		{
			SLessonListPageFonts Result = default(SLessonListPageFonts);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = null;
			Type Type = typeof(CFontProvider);
			string Method = "LessonListPageFonts2Get()";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Type, Method, ref ThrowedException);

				Result = new SLessonListPageFonts();

				SDeviceInformation DeviceInformation = CDeviceInformation.DeviceInformation;

				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeLeft ||
					DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeRight ||
					DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height)
				{
					Result.ItemCaption = DefaultMediumFontGet(30);
				}
				else
				{
					Result.ItemCaption = DefaultMediumFontGet(30);
				}
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}
		#endregion

		#region Страница авторизации
		/// <summary>
		/// Builds the authentication-page fonts. The navigator item, info caption and info value
		/// each get a regular 40-unit font, and both branches hold the same sizes.
		/// </summary>
		public static SAuthenticationPageFonts AuthenticationPageFontsGet()
		{
			SAuthenticationPageFonts Result = default(SAuthenticationPageFonts);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = null;
			Type Type = typeof(CFontProvider);
			string Method = "AuthenticationPageFontsGet()";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Type, Method, ref ThrowedException);

				Result = new SAuthenticationPageFonts();

				SDeviceInformation DeviceInformation = CDeviceInformation.DeviceInformation;

				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeLeft ||
					DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeRight ||
					DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height)
				{
					Result.NavigatorItemFont = DefaultFontGet(40);
					Result.InfoItemCaptionFont = DefaultFontGet(40);
					Result.InfoItemValueFont = DefaultFontGet(40);
				}
				else
				{
					Result.NavigatorItemFont = DefaultFontGet(40);
					Result.InfoItemCaptionFont = DefaultFontGet(40);
					Result.InfoItemValueFont = DefaultFontGet(40);
				}
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}
		#endregion

		#region Страница настроек
		/// <summary>
		/// Builds the settings-page fonts: three regular 40-unit fonts plus a 26-unit ReviewFont.
		/// The sizes are the same in both branches; with a scale factor of 1.5 they become 60 and
		/// 39.
		/// </summary>
		public static SSettingsPageFonts SettingsPageFontsGet()
		{
			SSettingsPageFonts Result = default(SSettingsPageFonts);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = null;
			Type Type = typeof(CFontProvider);
			string Method = "SettingsPageFontsGet()";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Type, Method, ref ThrowedException);

				Result = new SSettingsPageFonts();

				SDeviceInformation DeviceInformation = CDeviceInformation.DeviceInformation;

				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeLeft ||
					DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeRight ||
					DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height)
				{
					Result.SettingsItemFont = DefaultFontGet(40);
					Result.InfoItemCaptionFont = DefaultFontGet(40);
					Result.InfoItemValueFont = DefaultFontGet(40);
					Result.ReviewFont = DefaultFontGet(26);
				}
				else
				{
					Result.SettingsItemFont = DefaultFontGet(40);
					Result.InfoItemCaptionFont = DefaultFontGet(40);
					Result.InfoItemValueFont = DefaultFontGet(40);
					Result.ReviewFont = DefaultFontGet(26);
				}
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}

		/// <summary>
		/// Produces the same values as SettingsPageFontsGet; only the method name given to
		/// CExceptionService differs.
		/// </summary>
		public static SSettingsPageFonts SettingsPageFonts2Get()
		{
			SSettingsPageFonts Result = default(SSettingsPageFonts);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = null;
			Type Type = typeof(CFontProvider);
			string Method = "SettingsPageFonts2Get()";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Type, Method, ref ThrowedException);

				Result = new SSettingsPageFonts();

				SDeviceInformation DeviceInformation = CDeviceInformation.DeviceInformation;

				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeLeft ||
					DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeRight ||
					DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height)
				{
					Result.SettingsItemFont = DefaultFontGet(40);
					Result.InfoItemCaptionFont = DefaultFontGet(40);
					Result.InfoItemValueFont = DefaultFontGet(40);
					Result.ReviewFont = DefaultFontGet(26);
				}
				else
				{
					Result.SettingsItemFont = DefaultFontGet(40);
					Result.InfoItemCaptionFont = DefaultFontGet(40);
					Result.InfoItemValueFont = DefaultFontGet(40);
					Result.ReviewFont = DefaultFontGet(26);
				}
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}
		#endregion

		#region Страница покупки
		/// <summary>
		/// Builds purchase-page fonts without reading device information, so the orientation has no
		/// effect. The button default is a regular 40; the caption, price and input fonts use the
		/// medium family at 34, 40 and 40.
		/// </summary>
		public static SPurchasePageFonts PurchasePageFontsGet()
		{
			SPurchasePageFonts Result = default(SPurchasePageFonts);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = null;
			Type Type = typeof(CFontProvider);
			string Method = "PurchasePageFontsGet()";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Type, Method, ref ThrowedException);

				Result = new SPurchasePageFonts();

				// The button font is written into the Default member of ButtonFonts rather than
				// into a top-level field of Result.
				Result.ButtonFonts.Default = DefaultFontGet(40);
				Result.CaptionFonts = DefaultMediumFontGet(34);
				Result.PriceFonts = DefaultMediumFontGet(40);
				Result.InputFonts = DefaultMediumFontGet(40);
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}

		/// <summary>
		/// Differs from PurchasePageFontsGet only in PriceFonts, which is 32 here instead of 40.
		/// </summary>
		public static SPurchasePageFonts PurchasePageFontsGet2()
		{
			SPurchasePageFonts Result = default(SPurchasePageFonts);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = null;
			Type Type = typeof(CFontProvider);
			string Method = "PurchasePageFontsGet2()";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Type, Method, ref ThrowedException);

				Result = new SPurchasePageFonts();

				Result.ButtonFonts.Default = DefaultFontGet(40);
				Result.CaptionFonts = DefaultMediumFontGet(34);
				Result.PriceFonts = DefaultMediumFontGet(32);
				Result.InputFonts = DefaultMediumFontGet(40);
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}

		/// <summary>
		/// A third purchase-page set. It adds DescriptionFonts and NoDiscountPriceFonts and draws
		/// both prices from the bold family (60 and 40). Device information is read only after
		/// these fields are set, and only the button font goes inside the branch, at 30 in both
		/// cases.
		/// </summary>
		public static SPurchasePageFonts PurchasePageFontsGet4()
		{
			SPurchasePageFonts Result = default(SPurchasePageFonts);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = null;
			Type Type = typeof(CFontProvider);
			string Method = "PurchasePageFontsGet4()";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Type, Method, ref ThrowedException);

				Result = new SPurchasePageFonts();

				Result.CaptionFonts = DefaultMediumFontGet(44);
				// DefaultBoldFontGet sets Bold to false and Italic to false. The weight comes only
				// from the family string that DefaultBoldFontFamilyGet returns.
				Result.PriceFonts = DefaultBoldFontGet(60);
				Result.DescriptionFonts = DefaultMediumFontGet(34);
				Result.NoDiscountPriceFonts = DefaultBoldFontGet(40);
				Result.InputFonts = DefaultMediumFontGet(40);

				SDeviceInformation DeviceInformation = CDeviceInformation.DeviceInformation;

				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeLeft ||
					DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeRight ||
					DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height)
				{
					Result.ButtonFonts.Default = DefaultFontGet(30);
				}
				else
				{
					Result.ButtonFonts.Default = DefaultFontGet(30);
				}
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}
		#endregion

		#region Страница кабинета
		/// <summary>
		/// Builds the cabinet-page fonts: Line1Font is a regular 40 and Line2Font a regular 30, the
		/// same in both branches.
		/// </summary>
		public static SCabinetPageFonts CabinetPageFontsGet()
		{
			SCabinetPageFonts Result = default(SCabinetPageFonts);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = null;
			Type Type = typeof(CFontProvider);
			string Method = "CabinetPageFontsGet()";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Type, Method, ref ThrowedException);

				Result = new SCabinetPageFonts();

				SDeviceInformation DeviceInformation = CDeviceInformation.DeviceInformation;

				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeLeft ||
					DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeRight ||
					DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height)
				{
					Result.Line1Font = DefaultFontGet(40);
					Result.Line2Font = DefaultFontGet(30);
				}
				else
				{
					Result.Line1Font = DefaultFontGet(40);
					Result.Line2Font = DefaultFontGet(30);
				}
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}

		/// <summary>
		/// Same layout as CabinetPageFontsGet with smaller sizes: 36 for the first line and 24 for
		/// the second, in both branches.
		/// </summary>
		public static SCabinetPageFonts CabinetPageFonts2Get()
		{
			SCabinetPageFonts Result = default(SCabinetPageFonts);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = null;
			Type Type = typeof(CFontProvider);
			string Method = "CabinetPageFonts2Get()";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Type, Method, ref ThrowedException);

				Result = new SCabinetPageFonts();

				SDeviceInformation DeviceInformation = CDeviceInformation.DeviceInformation;

				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeLeft ||
					DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeRight ||
					DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height)
				{
					Result.Line1Font = DefaultFontGet(36);
					Result.Line2Font = DefaultFontGet(24);
				}
				else
				{
					Result.Line1Font = DefaultFontGet(36);
					Result.Line2Font = DefaultFontGet(24);
				}
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}
		#endregion

		#region Страница сообщений
		/// <summary>
		/// Builds the messages-page fonts. CaptionFont is 40 in both layouts, while TextFont and
		/// DateFont are 20 in the first branch and 24 in the else branch.
		/// </summary>
		public static SMessagesPageFonts MessagesPageFontsGet()
		{
			SMessagesPageFonts Result = default(SMessagesPageFonts);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = null;
			Type Type = typeof(CFontProvider);
			string Method = "MessagesPageFontsGet()";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Type, Method, ref ThrowedException);

				Result = new SMessagesPageFonts();

				SDeviceInformation DeviceInformation = CDeviceInformation.DeviceInformation;

				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeLeft ||
					DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeRight ||
					DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height)
				{
					Result.CaptionFont = DefaultFontGet(40);
					Result.TextFont = DefaultFontGet(20);
					Result.DateFont = DefaultFontGet(20);
				}
				else
				{
					Result.CaptionFont = DefaultFontGet(40);
					Result.TextFont = DefaultFontGet(24);
					Result.DateFont = DefaultFontGet(24);
				}
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}
		#endregion

		#region Панель навитации
		/// <summary>
		/// Builds the navigation-panel fonts: a non-italic medium-family default button font plus
		/// regular not-finish button and counter fonts, all at 40 in both branches.
		/// </summary>
		public static SNavigatorFonts NavigatorFontsGet()
		{
			SNavigatorFonts Result = default(SNavigatorFonts);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = null;
			Type Type = typeof(CFontProvider);
			string Method = "NavigatorFontsGet()";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Type, Method, ref ThrowedException);

				Result = new SNavigatorFonts();

				SDeviceInformation DeviceInformation = CDeviceInformation.DeviceInformation;

				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeLeft ||
					DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeRight ||
					DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height)
				{
					Result.DefaultButtonFont = DefaultMediumFontGet(40, false);
					Result.NotFinishButtonFont = DefaultFontGet(40);
					Result.CounterFont = DefaultFontGet(40);
				}
				else
				{
					Result.DefaultButtonFont = DefaultMediumFontGet(40, false);
					Result.NotFinishButtonFont = DefaultFontGet(40);
					Result.CounterFont = DefaultFontGet(40);
				}
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}

		/// <summary>
		/// Extends NavigatorFontsGet with five icon text fonts drawn from the alternative, semibold
		/// and regular families. IconBigTextFont is the only field that changes between layouts: 28
		/// here and 26 in the else branch.
		/// </summary>
		public static SNavigatorFonts NavigatorFonts2Get()
		{
			SNavigatorFonts Result = default(SNavigatorFonts);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = null;
			Type Type = typeof(CFontProvider);
			string Method = "NavigatorFonts2Get()";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Type, Method, ref ThrowedException);

				Result = new SNavigatorFonts();

				SDeviceInformation DeviceInformation = CDeviceInformation.DeviceInformation;

				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeLeft ||
					DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeRight ||
					DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height)
				{
					Result.DefaultButtonFont = DefaultMediumFontGet(40, false);
					Result.NotFinishButtonFont = DefaultFontGet(40);
					Result.CounterFont = DefaultFontGet(40);
					Result.IconDefaultTextFont = AlternativeFontGet(20);
					Result.IconBigTextFont = AlternativeFontGet(28);
					Result.IconSmallTextFont = AlternativeFontGet(22);
					// The one-argument DefaultSemiboldFontGet forwards to its two-argument
					// overload with Italic false.
					Result.IconMediumTextFont = DefaultSemiboldFontGet(24);
					Result.IconSmallestTextFont = DefaultFontGet(16);
				}
				else
				{
					Result.DefaultButtonFont = DefaultMediumFontGet(40, false);
					Result.NotFinishButtonFont = DefaultFontGet(40);
					Result.CounterFont = DefaultFontGet(40);
					Result.IconDefaultTextFont = AlternativeFontGet(20);
					Result.IconBigTextFont = AlternativeFontGet(26);
					Result.IconSmallTextFont = AlternativeFontGet(22);
					Result.IconMediumTextFont = DefaultSemiboldFontGet(24);
					Result.IconSmallestTextFont = DefaultFontGet(16);
				}
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}
		#endregion

		#region Подписи страниц
		/// <summary>
		/// Builds the page-caption font: FormCaption is a regular 28 in the first branch and 30 in
		/// the else branch.
		/// </summary>
		public static SPageCaptionFonts PageCaptionFontsGet()
		{
			SPageCaptionFonts Result = default(SPageCaptionFonts);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = null;
			Type Type = typeof(CFontProvider);
			string Method = "PageCaptionFontsGet()";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Type, Method, ref ThrowedException);

				Result = new SPageCaptionFonts();

				SDeviceInformation DeviceInformation = CDeviceInformation.DeviceInformation;

				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeLeft ||
					DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeRight ||
					DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height)
				{
					Result.FormCaption = DefaultFontGet(28);
				}
				else
				{
					Result.FormCaption = DefaultFontGet(30);
				}
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}

		/// <summary>
		/// Same field as PageCaptionFontsGet, but 28 in both branches, so the orientation test has
		/// no effect here.
		/// </summary>
		public static SPageCaptionFonts PageCaptionFonts2Get()
		{
			SPageCaptionFonts Result = default(SPageCaptionFonts);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = null;
			Type Type = typeof(CFontProvider);
			string Method = "PageCaptionFonts2Get()";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Type, Method, ref ThrowedException);

				Result = new SPageCaptionFonts();

				SDeviceInformation DeviceInformation = CDeviceInformation.DeviceInformation;

				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeLeft ||
					DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeRight ||
					DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height)
				{
					Result.FormCaption = DefaultFontGet(28);
				}
				else
				{
					Result.FormCaption = DefaultFontGet(28);
				}
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}

		/// <summary>
		/// Fills FormCaption from the bold family at 36 in both branches; with a scale factor of 2
		/// it becomes 72.
		/// </summary>
		public static SPageCaptionFonts PageCaptionPromoActionFontsGet()
		{
			SPageCaptionFonts Result = default(SPageCaptionFonts);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = null;
			Type Type = typeof(CFontProvider);
			string Method = "PageCaptionPromoActionFontsGet()";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Type, Method, ref ThrowedException);

				Result = new SPageCaptionFonts();

				SDeviceInformation DeviceInformation = CDeviceInformation.DeviceInformation;

				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeLeft ||
					DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeRight ||
					DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height)
				{
					Result.FormCaption = DefaultBoldFontGet(36);
				}
				else
				{
					Result.FormCaption = DefaultBoldFontGet(36);
				}
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}
		#endregion

		#region Сообщения
		/// <summary>
		/// Builds the message-box fonts. The button default and the caption are regular 40, and the
		/// text is a non-italic medium-family 34, identical in both branches.
		/// </summary>
		public static SMessageBoxFonts MessageBoxFontsGet()
		{
			SMessageBoxFonts Result = default(SMessageBoxFonts);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = null;
			Type Type = typeof(CFontProvider);
			string Method = "MessageBoxFontsGet()";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Type, Method, ref ThrowedException);

				Result = new SMessageBoxFonts();

				SDeviceInformation DeviceInformation = CDeviceInformation.DeviceInformation;

				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeLeft ||
					DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeRight ||
					DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height)
				{
					Result.ButtonFonts.Default = DefaultFontGet(40);
					Result.CaptionFonts = DefaultFontGet(40);
					Result.TextFonts = DefaultMediumFontGet(34, false);
				}
				else
				{
					Result.ButtonFonts.Default = DefaultFontGet(40);
					Result.CaptionFonts = DefaultFontGet(40);
					Result.TextFonts = DefaultMediumFontGet(34, false);
				}
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}
		#endregion

		#region Графики
		/// <summary>
		/// Builds the chart fonts. The number and percent labels are regular 30 in both layouts;
		/// the legend is a light font of 20 in the first branch and 24 in the else branch.
		/// </summary>
		public static SGraphFonts GraphFontsGet()
		{
			SGraphFonts Result = default(SGraphFonts);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = null;
			Type Type = typeof(CFontProvider);
			string Method = "GraphFontsGet()";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Type, Method, ref ThrowedException);

				Result = new SGraphFonts();

				SDeviceInformation DeviceInformation = CDeviceInformation.DeviceInformation;

				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeLeft ||
					DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeRight ||
					DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height)
				{
					Result.NumberFontSettings = DefaultFontGet(30);
					Result.PercentFontSettings = DefaultFontGet(30);
					Result.LegendFontSettings = DefaultLightFontGet(20);
				}
				else
				{
					Result.NumberFontSettings = DefaultFontGet(30);
					Result.PercentFontSettings = DefaultFontGet(30);
					Result.LegendFontSettings = DefaultLightFontGet(24);
				}
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}
		#endregion

		#region Панели инструментов
		/// <summary>
		/// Builds the toolbar fonts from the alternative family: ButtonCaption is 28 and
		/// OverlayCaption 18 in both branches.
		/// </summary>
		public static SToolbarFonts ToolbarFontsGet()
		{
			SToolbarFonts Result = default(SToolbarFonts);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = null;
			Type Type = typeof(CFontProvider);
			string Method = "ToolbarFontsGet()";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Type, Method, ref ThrowedException);

				Result = new SToolbarFonts();

				SDeviceInformation DeviceInformation = CDeviceInformation.DeviceInformation;

				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeLeft ||
					DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeRight ||
					DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height)
				{
					Result.ButtonCaption = AlternativeFontGet(28);
					Result.OverlayCaption = AlternativeFontGet(18);
				}
				else
				{
					Result.ButtonCaption = AlternativeFontGet(28);
					Result.OverlayCaption = AlternativeFontGet(18);
				}
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}
		#endregion

		#region Элементы покупки
		/// <summary>
		/// Builds the purchase-control fonts: a regular caption of 30 and a non-italic semibold
		/// PromoActionDiscount of 30 in both branches.
		/// </summary>
		public static SBuyControlFonts BuyControlFontsGet()
		{
			SBuyControlFonts Result = default(SBuyControlFonts);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = null;
			Type Type = typeof(CFontProvider);
			string Method = "BuyControlFontsGet()";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Type, Method, ref ThrowedException);

				Result = new SBuyControlFonts();

				SDeviceInformation DeviceInformation = CDeviceInformation.DeviceInformation;

				if (DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeLeft ||
					DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeRight ||
					DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height)
				{
					Result.CaptionFont = DefaultFontGet(30);
					// This calls the private two-argument semibold overload directly, with Italic
					// false.
					Result.PromoActionDiscount = DefaultSemiboldFontGet(30, false);
				}
				else
				{
					Result.CaptionFont = DefaultFontGet(30);
					Result.PromoActionDiscount = DefaultSemiboldFontGet(30, false);
				}
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}
		#endregion
	}
}
