/*
 * Shows one question's text in a tile made of a single word-wrapped, centred label. The
 * constructor creates the label, colours it and the tile from the question-page colours once, and
 * routes the label's errors to this skin. QuestionTextSet only swaps the text, while Resize
 * re-reads fonts and sizes and places the label. The sizing queries report a fixed height from the
 * size provider and a width that is not fixed. ChildObjectsDispose releases the label and clears
 * the field, so it belongs after the last QuestionTextSet or Resize call.
 */
using GalroRio;
using AIPortableService2;
using SolneDex;
using GarviViaCommonLogic1;
using PGPortableUISettingsProvider2;
using System;
using Xamarin.Forms;
using XALabel1;

namespace PGXamarinQuestionPageSkin3
{
	/// <summary>
	/// Skin for the question tile: one centred, word-wrapped label in the question colours, made
	/// like the answer tile (UCAnswerSkin) and used by the question page and the word quiz.
	/// </summary>
	public class UCQuestionSkin : AQuestionSkin, IChildObjectsDisposeMethod
	{
		//******************************************************************
		//Поля.
		//******************************************************************
		private UCLabel mclsText;
		/// <summary>
		/// Stored from the question text call but not read anywhere in this class, as in UCAnswerSkin.
		/// </summary>
		private bool mblnIsLongText;


		//******************************************************************
		//Конструкторы и Диструкторы.
		//******************************************************************
		public UCQuestionSkin()
		{
			// Every method here uses the same wrapper: it fills these locals, calls
			// BeforeBodyProcess with its kind of method, and catches any exception from the body
			// into mobjException. AfterBodyProcess then receives that exception, the inner
			// exception and the parameter array. A constructor without arguments has no
			// parameters, so the array stays null.
			IExceptionHandle mclsExceptionHandle = this;			object[,] mobjProcedureParameters = null; Type mclsType = typeof(UCQuestionSkin); string mstrProcedureName = "UCQuestionSkin()"; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ConstructorSkeleton, mclsExceptionHandle, mclsType, mstrProcedureName, ref mclsInnerException);
				// Colours are read only here, once per instance; Resize re-reads fonts and sizes
				// on every call but never colours.
				SQuestionPageColors mstsQuestionPageColors = CColorProvider.QuestionPageColors2Get();
				mclsText = (UCLabel)CUserInterface.TextBlockCreate();
				// The handler is attached before the label joins the tile, so any error the label
				// raises from then on reaches Handler_OnErrorOccurred.
				mclsText.OnErrorOccurred += Handler_OnErrorOccurred;
				// Word wrap lets a long question span several lines inside the width that Resize
				// gives, and TextHeightGet then measures that wrapped height.
				mclsText.LineBreakMode = LineBreakMode.WordWrap;
				mclsText.HorizontalTextAlignment = TextAlignment.Center;
				// The tile background and the label both take their colours from the same
				// QuestionColorSettings.
				this.Background = mstsQuestionPageColors.QuestionColorSettings.Background.Value;
				CColorManager.ColorSettingsApply(mclsText, mstsQuestionPageColors.QuestionColorSettings);
				// From here the label is a child of the tile; ChildObjectsDispose later disposes
				// it.
				this.ChildAppend(mclsText);
			}
			catch (Exception mobjExceptionInner)
			{ mobjException = mobjExceptionInner; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ConstructorSkeleton, mclsExceptionHandle, mobjException, mclsInnerException, mobjProcedureParameters, mclsSavedException);
		}

		//******************************************************************
		//Методы.
		//******************************************************************
		public override void QuestionTextSet(string iQuestionText, bool iIsLongText)
		//этот метод вызывается для того, чтобы скин отобразил текст нового вопроса
		//******************************************************************
		//iQuestionText - текст вопроса
		//iIsLongText - вопрос длинный
		//******************************************************************
		{
			// The names are paired with the argument values so that AfterBodyProcess has them with
			// any exception it is given.
			IExceptionHandle mclsExceptionHandle = this;			object[,] mobjProcedureParameters = { { "iQuestionText", iQuestionText }, { "iIsLongText", iIsLongText } }; Type mclsType = typeof(UCQuestionSkin); string mstrProcedureName = "QuestionTextSet(System.String, System.Boolean)"; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mclsType, mstrProcedureName, ref mclsInnerException);
				// The flag is only stored and does not change how the text is laid out.
				mblnIsLongText = iIsLongText;
				// No layout runs here, so the height and vertical offset from the last Resize
				// still fit the old text until Resize is called again.
				mclsText.Text = iQuestionText;
			}
			catch (Exception mobjExceptionInner)
			{ mobjException = mobjExceptionInner; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mobjException, mclsInnerException, mobjProcedureParameters, mclsSavedException);
		}

		public override double FixedHeightGet(double iWidth)
		//этот метод возвращает фиксированную высоту для скина
		//******************************************************************
		//iWidth - ширина панели
		//******************************************************************
		{
			IExceptionHandle mclsExceptionHandle = this;			object[,] mobjProcedureParameters = { { "iWidth", iWidth } }; Type mclsType = typeof(UCQuestionSkin); string mstrProcedureName = "FixedHeightGet(System.Double)"; double mdblReturn = 0; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
			try
			{ CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mclsType, mstrProcedureName, ref mclsInnerException);
				// iWidth is not used, so every panel width gets the same QuestionHeight from the
				// size provider.
				mdblReturn = CSizeProvider.QuestionPageSkinSizes2Get().QuestionHeight;
			}
			catch (Exception mobjExceptionInner)
			{ mobjException = mobjExceptionInner; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mobjException, mclsInnerException, mobjProcedureParameters, mclsSavedException);
			// If the body throws and AfterBodyProcess returns normally, the caller gets the
			// initial 0.
			return mdblReturn;
		}

		public override double MinWidthGet()
		{
			IExceptionHandle mclsExceptionHandle = this;
			// The body only runs BeforeBodyProcess, so the result is always the initial 0, and
			// there is no minimum width.
			object[,] mobjProcedureParameters = null; Type mclsType = typeof(UCQuestionSkin); string mstrProcedureName = "MinWidthGet()"; double mdblReturn = 0; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
			try
			{ CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mclsType, mstrProcedureName, ref mclsInnerException);
			}
			catch (Exception mobjExceptionInner)
			{ mobjException = mobjExceptionInner; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mobjException, mclsInnerException, mobjProcedureParameters, mclsSavedException);
			return mdblReturn;
		}

		public override void Resize(double iWidth, double iHeight)
		//задача этого метода - проскейлить все компоненты в зависимости от новых размеров
		//******************************************************************
		{
			IExceptionHandle mclsExceptionHandle = this;			object[,] mobjProcedureParameters = { { "iWidth", iWidth }, { "iHeight", iHeight } }; Type mclsType = typeof(UCQuestionSkin); string mstrProcedureName = "Resize(System.Double, System.Double)"; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mclsType, mstrProcedureName,ref mclsInnerException);

				// Sizes and fonts are fetched on each call, so a new size or font setting takes
				// effect at the next Resize.
				SQuestionPageSkinSizes mstsQuestionPageSkinSizes = CSizeProvider.QuestionPageSkinSizes2Get();
				SQuestionPageFonts mstsQuestionPageFonts = CFontProvider.QuestionPageFonts2Get();

				// The font is applied before measuring so that TextHeightGet measures the text in
				// the font it will be drawn with.
				CFontManager.FontSettingsApply(mclsText, mstsQuestionPageFonts.QuestionFont);

				// The text is centred in the tile between the left and right margins, as the answer
				// tile does it.
				double mdblTextWidth = iWidth - mstsQuestionPageSkinSizes.QuestionMargins.Left.GetValueOrDefault() - mstsQuestionPageSkinSizes.QuestionMargins.Right.GetValueOrDefault();
				// The height is measured at the width left after the margins, which is the width
				// the label is given below.
				double mdblTextHeight = mclsText.TextHeightGet(mdblTextWidth);

				// Margins that have no value count as 0. For example, with width 400, left 20,
				// right 20, top 10, height 121 and a text height of 50: the width is 360 and y =
				// 10 + ceil((121 − 50) / 2) = 10 + ceil(35.5) = 46. When the text is taller than
				// iHeight, the term is negative; with height 40 it is ceil(−5) = −5, so y = 5.
				SRect mstsNewRect = new SRect(mstsQuestionPageSkinSizes.QuestionMargins.Left.GetValueOrDefault(),
					mstsQuestionPageSkinSizes.QuestionMargins.Top.GetValueOrDefault() + Math.Ceiling((iHeight - mdblTextHeight)/2),
					mdblTextWidth, mdblTextHeight);
				// Position and size are set in a single call from the computed rectangle.
				mclsText.SizeAndPositionSet(mstsNewRect);
			}
			catch (Exception mobjExceptionInner)
			{ mobjException = mobjExceptionInner; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mobjException, mclsInnerException, mobjProcedureParameters,mclsSavedException);
		}

		//******************************************************************
		//Обработчики событий.
		//******************************************************************
		private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
		//обработчик события возникновения ошибки
		//******************************************************************
		{
			IExceptionHandle mclsExceptionHandle = this;			object[,] mobjProcedureParameters = { { "iSender", iSender }, { "iException", iException } }; Type mclsType = typeof(UCQuestionSkin); string mstrProcedureName = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)"; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NonPublicEventHandler, mclsExceptionHandle, mclsType, mstrProcedureName, ref mclsInnerException);

				// The label's error is passed on with this skin as the sender, so the label does
				// not show up as the sender.
				CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
			}
			catch (Exception mobjExceptionInner)
			{ mobjException = mobjExceptionInner; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NonPublicEventHandler, mclsExceptionHandle, mobjException, mclsInnerException, mobjProcedureParameters, mclsSavedException);
		}

		void IChildObjectsDisposeMethod.ChildObjectsDispose()
		//утилизация дочерних объектов
		//******************************************************************
		{
			IExceptionHandle mclsExceptionHandle = this;
			object[,] mobjProcedureParameters = null; Type mclsType = typeof(UCQuestionSkin); string mstrProcedureName = "IChildObjectsDisposeMethod.ChildObjectsDispose()"; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DisposeSkeleton, mclsExceptionHandle, mclsType, mstrProcedureName, ref mclsInnerException);

				// The field is cleared after disposal, so any later QuestionTextSet or Resize
				// would use a null label; in those methods the wrapper would catch the failure.
				CExceptionService.ObjectDispose(mclsText, true); mclsText = null;
			}
			catch (Exception mobjExceptionInner)
			{ mobjException = mobjExceptionInner; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DisposeSkeleton, mclsExceptionHandle, mobjException, mclsInnerException, mobjProcedureParameters, mclsSavedException);
		}

		/// <summary>
		/// The width is not fixed, so the tile stretches to the panel width; the height is.
		/// </summary>
		public override bool IsFixedWidth()
		{
			IExceptionHandle mclsExceptionHandle = this;
			object[,] mobjProcedureParameters = null; Type mclsType = typeof(UCQuestionSkin); string mstrProcedureName = "IsFixedWidth()"; bool mblnReturn = false; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
			try
			{ CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mclsType, mstrProcedureName, ref mclsInnerException);
				// This goes with FixedWidthGet, which returns 0, since no fixed width applies.
				mblnReturn = false;
			}
			catch (Exception mobjExceptionInner)
			{ mobjException = mobjExceptionInner; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mobjException, mclsInnerException, mobjProcedureParameters, mclsSavedException);
			return mblnReturn;
		}

		public override bool IsFixedHeight()
		{
			IExceptionHandle mclsExceptionHandle = this;
			object[,] mobjProcedureParameters = null; Type mclsType = typeof(UCQuestionSkin); string mstrProcedureName = "IsFixedHeight()"; bool mblnReturn = false; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
			try
			{ CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mclsType, mstrProcedureName, ref mclsInnerException);
				// This goes with FixedHeightGet, which supplies the height from QuestionHeight.
				mblnReturn = true;
			}
			catch (Exception mobjExceptionInner)
			{ mobjException = mobjExceptionInner; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mobjException, mclsInnerException, mobjProcedureParameters, mclsSavedException);
			return mblnReturn;
		}

		public override double FixedWidthGet()
		{
			IExceptionHandle mclsExceptionHandle = this;
			object[,] mobjProcedureParameters = null; Type mclsType = typeof(UCQuestionSkin); string mstrProcedureName = "FixedWidthGet()"; double mdblReturn = 0; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
			try
			{ CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mclsType, mstrProcedureName, ref mclsInnerException);
				// Always 0, because IsFixedWidth reports that the width is not fixed.
				mdblReturn = 0;
			}
			catch (Exception mobjExceptionInner)
			{ mobjException = mobjExceptionInner; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mobjException, mclsInnerException, mobjProcedureParameters, mclsSavedException);
			return mdblReturn;
		}

		public override double MinHeightGet(double iWidth)
		{
			IExceptionHandle mclsExceptionHandle = this;
			object[,] mobjProcedureParameters = { { "iWidth", iWidth } }; Type mclsType = typeof(UCQuestionSkin); string mstrProcedureName = "MinHeightGet(System.Double)"; double mdblReturn = 0; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
			try
			{ CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mclsType, mstrProcedureName, ref mclsInnerException);
				// iWidth is not used; the minimum height is always 0, and the real height comes
				// from FixedHeightGet.
				mdblReturn = 0;
			}
			catch (Exception mobjExceptionInner)
			{ mobjException = mobjExceptionInner; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mobjException, mclsInnerException, mobjProcedureParameters, mclsSavedException);
			return mdblReturn;
		}
	}
}
