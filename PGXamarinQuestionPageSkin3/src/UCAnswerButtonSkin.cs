/*
 * Draws an answer button as a skin that holds one word-wrapped, centred label, whose text comes
 * from SettingsApply. SettingsApply has to run first: it creates the label on its first call,
 * paints the background and label colors once, and then sets the text. Resize applies the button
 * font, measures the text at the inner width and centres it vertically, and MinWidthGet reports
 * the label's measured text width. Every method runs inside the same CExceptionService skeleton:
 * BeforeBodyProcess runs before the body, any exception is caught into a local, and
 * AfterBodyProcess then receives it with the method signature and parameters. Label errors are
 * forwarded through the skin, and ChildObjectsDispose disposes the label and clears the field.
 */
using GalroRio;
using AIPortableService2;
using SolneDex;
using GarviViaCommonLogicDecl1;
using PGPortableUISettingsProvider2;
using PGQuestionPage1;
using System;
using Xamarin.Forms;
using XALabel1;
using XAButton1;
using XARoundedRect1;
using XASvgView1;

namespace PGXamarinQuestionPageSkin3
{
	/// <summary>
	/// ChildObjectsDispose is implemented explicitly, so callers can reach it only through
	/// IChildObjectsDisposeMethod, not through a UCAnswerButtonSkin reference.
	/// </summary>
	public class UCAnswerButtonSkin : AButtonSkin, IChildObjectsDisposeMethod
	{
		//******************************************************************
		//Поля.
		//******************************************************************
		private UCLabel mclsText;


		//******************************************************************
		//Методы.
		//******************************************************************
		public override void SettingsApply(object iSkinSettings)
		{
			// These locals feed the error skeleton: the parameter name/value pairs and the
			// signature string go to AfterBodyProcess, and mobjException stays null unless the
			// body throws.
			IExceptionHandle mclsExceptionHandle = this;			object[,] mobjProcedureParameters = { { "iSkinSettings", iSkinSettings } }; Type mclsType = typeof(UCAnswerButtonSkin); string mstrProcedureName = "SettingsApply(System.Object)"; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mclsType, mstrProcedureName, ref mclsInnerException);

				// The label is built only on the first call, and later calls go straight to the
				// text update. After ChildObjectsDispose has nulled the field, the next call
				// builds a fresh label.
				if (mclsText == null)
				{
					SQuestionPageColors mstsQuestionPageColors = CColorProvider.QuestionPageColors2Get();
					// Colors are read only here, when the label is created, so later values from
					// the color provider don't reach this button through SettingsApply.
					this.Background = mstsQuestionPageColors.AnswerButtonColorSettings.Background.Value;

					mclsText = (UCLabel)CUserInterface.TextBlockCreate();
					// Errors raised by the label go to Handler_OnErrorOccurred, which passes them
					// on with this skin as the source.
					mclsText.OnErrorOccurred += Handler_OnErrorOccurred;
					CColorManager.ColorSettingsApply(mclsText, mstsQuestionPageColors.AnswerButtonColorSettings);
					mclsText.LineBreakMode = LineBreakMode.WordWrap;
					mclsText.HorizontalTextAlignment = TextAlignment.Center;
					// Attaching the label makes it a child of the skin; Resize later gives it its
					// size and position inside the button.
					this.ChildAppend(mclsText);
				}

				// The settings object is cast straight to string. A null gives a null text, and
				// any other type throws InvalidCastException, which ends up in AfterBodyProcess.
				string mstrText = (string)iSkinSettings;
				if (mstrText != mclsText.Text)
					mclsText.Text = mstrText;
				else
				{
					//для того, чтобы гарантировать обновление сведений о размерах моей самой топорной Label я меняю её текст подло и исподтишка
					mclsText.Text = mstrText + mstrText;
					// With 'Yes' already shown, the label goes through 'YesYes' and back to 'Yes',
					// so it sees two real changes instead of none.
					mclsText.Text = mstrText;
				}
				mclsText.HorizontalTextAlignment = TextAlignment.Center;
			}
			catch (Exception mobjExceptionInner)
			{ mobjException = mobjExceptionInner; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mobjException, mclsInnerException, mobjProcedureParameters, mclsSavedException);
		}

		public override object SettingsGet()
		{
			IExceptionHandle mclsExceptionHandle = this;			object[,] mobjProcedureParameters = null; Type mclsType = typeof(UCAnswerButtonSkin); string mstrProcedureName = "SettingsGet()"; object mobjReturn = null; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
			try
			{ CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mclsType, mstrProcedureName, ref mclsInnerException);
			}
			catch (Exception mobjExceptionInner)
			{ mobjException = mobjExceptionInner; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mobjException, mclsInnerException, mobjProcedureParameters, mclsSavedException);
			return mobjReturn;
		}

		public override double FixedHeightGet()
		//этот метод возвращает фиксированную высоту для скина или ноль, если такой высоты нет
		//******************************************************************
		//метод нужен для настройки позиционирования и аниммации панели
		//******************************************************************
		{
			IExceptionHandle mclsExceptionHandle = this;
			object[,] mobjProcedureParameters = null; Type mclsType = typeof(UCAnswerButtonSkin); string mstrProcedureName = "FixedHeightGet()"; double mdblReturn = 0; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mclsType, mstrProcedureName, ref mclsInnerException);
				mdblReturn = 0;
				//значит у скина нет фиксированной высоты. То есть он подстраивается под панель не только по высоте, но и по ширине
			}
			catch (Exception mobjExceptionInner)
			{ mobjException = mobjExceptionInner; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mobjException, mclsInnerException, mobjProcedureParameters, mclsSavedException);
			return mdblReturn;
		}

		public override void Resize(double iWidth, double iHeight)
		//задача этого метода - проскейлить все компоненты в зависимости от новых размеров
		//******************************************************************
		//задача этого метода - проскейлить все компоненты в зависимости от новых размеров
		//******************************************************************
		{
			IExceptionHandle mclsExceptionHandle = this;			object[,] mobjProcedureParameters = { { "iWidth", iWidth }, { "iHeight", iHeight } }; Type mclsType = typeof(UCAnswerButtonSkin); string mstrProcedureName = "Resize(System.Double, System.Double)"; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mclsType, mstrProcedureName, ref mclsInnerException);

				// Relies on SettingsApply having created mclsText; before that, the null label
				// throws and the exception goes to AfterBodyProcess. Sizes and fonts are fetched
				// on each call, so a later Resize picks up new provider values.
				SQuestionPageSkinSizes mstsQuestionPageSkinSizes = CSizeProvider.QuestionPageSkinSizes2Get();
				SQuestionPageFonts mstsQuestionPageFonts = CFontProvider.QuestionPageFonts2Get();

				// The font must be applied before TextHeightGet, which measures with the label's
				// current font. MinWidthGet also measures with whatever font the last Resize
				// applied.
				CFontManager.FontSettingsApply(mclsText, mstsQuestionPageFonts.AnswerButtonFont);

				// The text gets the width left after both inner margins and a border on each side.
				// With iWidth 200, margins 10 and 10 and border 2, that is 200 - 10 - 10 - 4 =
				// 176.
				double mdblTextWidth = iWidth - mstsQuestionPageSkinSizes.AnswerButtonInnerMargin.Left.Value - mstsQuestionPageSkinSizes.AnswerButtonInnerMargin.Right.Value - 2 * mstsQuestionPageSkinSizes.AnswerButtonBorderThickness;
				double mdblTextHeight = mclsText.TextHeightGet(mdblTextWidth);

				double mdblTextLeft = mstsQuestionPageSkinSizes.AnswerButtonInnerMargin.Left.Value + mstsQuestionPageSkinSizes.AnswerButtonBorderThickness;
				// The label starts past the left margin and the border (10 + 2 = 12) and is
				// centred vertically, rounded up. iHeight 60 with a text height of 25 gives a top
				// of Math.Ceiling(17.5) = 18. Text taller than the button gives a negative top,
				// for example Math.Ceiling((20 - 30) / 2) = -5.
				SRect mstsMaxViewRect = new SRect(mdblTextLeft, Math.Ceiling((iHeight - mdblTextHeight) / 2), mdblTextWidth, mdblTextHeight);
				mclsText.SizeAndPositionSet(mstsMaxViewRect);
			}
			catch (Exception mobjExceptionInner)
			{ mobjException = mobjExceptionInner; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mobjException, mclsInnerException, mobjProcedureParameters, mclsSavedException);
		}

		public override void StateChange(ButtonStatesEnum iState, bool iIsToggled)
		//задача этого метода - изменить состояние скина
		//******************************************************************
		//этот метод будет вызываться до установки сведений о новом состоянии
		//******************************************************************
		{
			IExceptionHandle mclsExceptionHandle = this;			object[,] mobjProcedureParameters = { { "iState", iState }, { "iIsToggled", iIsToggled } }; Type mclsType = typeof(UCAnswerButtonSkin); string mstrProcedureName = "StateChange(AIPortableService2.ButtonStatesEnum, System.Boolean)"; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
			try
			{
				// Only the skeleton runs here, so the button's look stays the same whatever iState
				// and iIsToggled are.
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mclsType, mstrProcedureName, ref mclsInnerException);
			}
			catch (Exception mobjExceptionInner)
			{ mobjException = mobjExceptionInner; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mobjException, mclsInnerException, mobjProcedureParameters, mclsSavedException);
		}

		public override double MinWidthGet()
		{
			IExceptionHandle mclsExceptionHandle = this;
			object[,] mobjProcedureParameters = null; Type mclsType = typeof(UCAnswerButtonSkin); string mstrProcedureName = "MinWidthGet()"; double mdblReturn = 0; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
			try
			{ CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mclsType, mstrProcedureName, ref mclsInnerException);
				// Measures the label's current text. If SettingsApply hasn't created the label
				// yet, the exception is caught and mdblReturn keeps its initial 0.
				mdblReturn = mclsText.TextWidthGet();
			}
			catch (Exception mobjExceptionInner)
			{ mobjException = mobjExceptionInner; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mobjException, mclsInnerException, mobjProcedureParameters, mclsSavedException);
			return mdblReturn;
		}

		//******************************************************************
		//Обработчики событий.
		//******************************************************************
		private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
		//обработчик события возникновения ошибки
		//******************************************************************
		//источник информации: http://msdn.microsoft.com/en-us/library/system.exception.aspx.
		//******************************************************************
		//iSender - объект, который вызвал событие
		//iException - ошибка, которая произошла
		//******************************************************************
		{
			IExceptionHandle mclsExceptionHandle = this;			object[,] mobjProcedureParameters = { { "iSender", iSender }, { "iException", iException } }; Type mclsType = typeof(UCAnswerButtonSkin); string mstrProcedureName = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)"; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NonPublicEventHandler, mclsExceptionHandle, mclsType, mstrProcedureName, ref mclsInnerException);

				// The label's error is handed to OnErrorOccurredNotIsolationHandle with this skin,
				// not the label, as the source.
				CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
			}
			catch (Exception mobjExceptionInner)
			{ mobjException = mobjExceptionInner; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NonPublicEventHandler, mclsExceptionHandle, mobjException, mclsInnerException, mobjProcedureParameters, mclsSavedException);
		}

		/// <summary>
		/// After this runs the field is null: Resize and MinWidthGet can't measure until
		/// SettingsApply builds a new label.
		/// </summary>
		void IChildObjectsDisposeMethod.ChildObjectsDispose()
		//утилизация дочерних объектов
		//******************************************************************
		//IChildObjectsDisposeMethod
		//******************************************************************
		//этот метод должен быть вызван в Dispose самого класса
		//******************************************************************
		{
			IExceptionHandle mclsExceptionHandle = this;			object[,] mobjProcedureParameters = null; Type mclsType = typeof(UCAnswerButtonSkin); string mstrProcedureName = "IChildObjectsDisposeMethod.ChildObjectsDispose()"; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DisposeSkeleton, mclsExceptionHandle, mclsType, mstrProcedureName, ref mclsInnerException);

				//для экономии памяти я принудительно уничтожаю те объекты, которые в своём Dispose не уничтожают внутренностей
				CExceptionService.ObjectDispose(mclsText, true); mclsText = null;
			}
			catch (Exception mobjExceptionInner)
			{ mobjException = mobjExceptionInner; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DisposeSkeleton, mclsExceptionHandle, mobjException, mclsInnerException, mobjProcedureParameters, mclsSavedException);
		}
	}
}
