/*
 * Shows one answer on the question page as a label tinted by the answer's state. The constructor
 * creates the label and applies the unchecked colors, so the skin can be used before any data
 * arrives. DataRefresh then sets the text and, when the data isn't null, the state through
 * StateSet, which takes background and label colors from the current color provider. Resize
 * applies the answer font, measures the wrapped text between the left and right margins and
 * centres it below the top margin. The sizing queries report a fixed height from the size provider
 * and no fixed width; every method shares the CExceptionService before/after skeleton.
 */
using GalroRio;
using AIPortableService2;
using SolneDex;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using PGPortableUISettingsProvider2;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using XALabel1;

namespace PGXamarinQuestionPageSkin3
{
	/// <summary>
	/// ChildObjectsDispose is implemented explicitly, so callers can reach it only through
	/// IChildObjectsDisposeMethod.
	/// </summary>
	public class UCAnswerSkin : AAnswerSkin, IChildObjectsDisposeMethod
	{
		//******************************************************************
		//Поля.
		//******************************************************************
		private UCLabel mclsText;
		/// <summary>
		/// Holds IsLongText from the last DataRefresh that received non-null data; a null refresh
		/// leaves the previous value in place.
		/// </summary>
		private bool mblnIsLongText;


		//******************************************************************
		//Конструкторы и Диструкторы.
		//******************************************************************
		public UCAnswerSkin(bool iQuestionPage)
		{
			// Uses ConstructorSkeleton in both BeforeBodyProcess and AfterBodyProcess, where the
			// other public methods use ProcedureSkeleton.
			IExceptionHandle mclsExceptionHandle = this;			object[,] mobjProcedureParameters = { { "iQuestionPage", iQuestionPage } }; Type mclsType = typeof(UCAnswerSkin); string mstrProcedureName = "UCAnswerSkin(System.Boolean)"; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ConstructorSkeleton, mclsExceptionHandle, mclsType, mstrProcedureName, ref mclsInnerException);
				// Unlike the button skin, the label is created as soon as the skin is constructed.
				// The other methods can therefore count on mclsText existing until
				// ChildObjectsDispose clears it.
				mclsText = (UCLabel)CUserInterface.TextBlockCreate();
				// Label errors go to Handler_OnErrorOccurred and are passed on with this skin as
				// the source.
				mclsText.OnErrorOccurred += Handler_OnErrorOccurred;
				mclsText.LineBreakMode = LineBreakMode.WordWrap;
				mclsText.HorizontalTextAlignment = TextAlignment.Center;
				this.ChildAppend(mclsText);
				// StateSet has to follow the label's creation because it applies colors to
				// mclsText. This call gives a new skin the unchecked colors before any
				// DataRefresh.
				StateSet(AnswerStatesEnum.Unchecked);
			}
			catch (Exception mobjExceptionInner)
			{ mobjException = mobjExceptionInner; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ConstructorSkeleton, mclsExceptionHandle, mobjException, mclsInnerException, mobjProcedureParameters, mclsSavedException);
		}

		//******************************************************************
		//Методы.
		//******************************************************************
		public override void DataRefresh(SAnswerSkinData iData)
		//этот метод вызывается для того, чтобы скин отобразил данные для нового ответа
		//******************************************************************
		//iData - сведения об ответе (текст и состояние)
		//******************************************************************
		{
			IExceptionHandle mclsExceptionHandle = this;			object[,] mobjProcedureParameters = { { "iData", iData } }; Type mclsType = typeof(UCAnswerSkin); string mstrProcedureName = "DataRefresh(GarviViaCommonLogicDecl1.SAnswerSkinData)"; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mclsType, mstrProcedureName, ref mclsInnerException);
				// With null data the text becomes empty, while the previous state colors and the
				// previous mblnIsLongText stay as they were.
				string mstrText = string.Empty;
				if (iData != null)
				{
					// Colors are switched before the new text is assigned, so the text appears
					// with the new state's look.
					StateSet(iData.AnswerCheck);
					mstrText = iData.AnswerText;
					mblnIsLongText = iData.IsLongText;
				}
				// Nothing here re-measures or moves the label; its size and position come only
				// from the next Resize.
				mclsText.Text = mstrText;
			}
			catch (Exception mobjExceptionInner)
			{ mobjException = mobjExceptionInner; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mobjException, mclsInnerException, mobjProcedureParameters, mclsSavedException);
		}

		/// <summary>
		/// Called from the constructor and from DataRefresh. The state itself isn't stored; only
		/// its colors are applied to the skin and the label.
		/// </summary>
		private void StateSet(AnswerStatesEnum iState)
		//задача этого метода - изменить состояние скина
		//******************************************************************
		//этот метод будет вызываться до установки сведений о новом состоянии
		//******************************************************************
		{
			IExceptionHandle mclsExceptionHandle = this;			object[,] mobjProcedureParameters = { { "iState", iState } }; Type mclsType = typeof(UCAnswerSkin); string mstrProcedureName = "StateSet(GarviViaCommonLogicDecl1.AnswerStatesEnum)"; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateProcedureSkeleton, mclsExceptionHandle, mclsType, mstrProcedureName, ref mclsInnerException);
				// Colors are read on every call, so each state change reflects the color
				// provider's values at that moment.
				SQuestionPageColors mstsQuestionPageColors = CColorProvider.QuestionPageColors2Get();
				switch (iState)
				{
					// For each state, the background and the label colors come from the same
					// settings entry. Correct uses EvveVoColorSettings, Incorrect uses
					// InevveVoColorSettings and Unchecked uses UncheckedAnswerColorSettings.
					case AnswerStatesEnum.Correct:
						this.Background = mstsQuestionPageColors.EvveVoColorSettings.Background.Value;
						CColorManager.ColorSettingsApply(mclsText, mstsQuestionPageColors.EvveVoColorSettings);
						break;
					case AnswerStatesEnum.Incorrect:
						this.Background = mstsQuestionPageColors.InevveVoColorSettings.Background.Value;
						CColorManager.ColorSettingsApply(mclsText, mstsQuestionPageColors.InevveVoColorSettings);
						break;
					case AnswerStatesEnum.Unchecked:
						this.Background = mstsQuestionPageColors.UncheckedAnswerColorSettings.Background.Value;
						CColorManager.ColorSettingsApply(mclsText, mstsQuestionPageColors.UncheckedAnswerColorSettings);
						break;
					// Any other value, for example an integer cast to AnswerStatesEnum, changes no
					// colors and is reported through SystemExceptionThrow.
					default:
						CExceptionService.SystemExceptionThrow("Обнаружено нераспознанное значение нумератора AnswerStatesEnum.");
						break;
				}
			}
			catch (Exception mobjExceptionInner)
			{ mobjException = mobjExceptionInner; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateProcedureSkeleton, mclsExceptionHandle, mobjException, mclsInnerException, mobjProcedureParameters, mclsSavedException);
		}

		public override double FixedHeightGet(double iWidth)
		//этот метод возвращает фиксированную высоту для скина
		//******************************************************************
		//метод нужен для настройки позиционирования и анимации панели
		//******************************************************************
		//iWidth - ширина панели
		//******************************************************************
		{
			IExceptionHandle mclsExceptionHandle = this;			object[,] mobjProcedureParameters = { { "iWidth", iWidth } }; Type mclsType = typeof(UCAnswerSkin); string mstrProcedureName = "FixedHeightGet(System.Double)"; double mdblReturn = 0; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
			try
			{ CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mclsType, mstrProcedureName, ref mclsInnerException);
				// The height is AnswerHeight from the size provider and doesn't depend on iWidth,
				// which matches IsFixedHeight returning true.
				mdblReturn = CSizeProvider.QuestionPageSkinSizes2Get().AnswerHeight;
			}
			catch (Exception mobjExceptionInner)
			{ mobjException = mobjExceptionInner; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mobjException, mclsInnerException, mobjProcedureParameters, mclsSavedException);
			return mdblReturn;
		}

		public override double MinWidthGet()
		{
			IExceptionHandle mclsExceptionHandle = this;
			object[,] mobjProcedureParameters = null; Type mclsType = typeof(UCAnswerSkin); string mstrProcedureName = "MinWidthGet()"; double mdblReturn = 0; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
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
		//задача этого метода - проскейлить все компоненты в зависимости от новых размеров
		//******************************************************************
		{
			IExceptionHandle mclsExceptionHandle = this;			object[,] mobjProcedureParameters = { { "iWidth", iWidth }, { "iHeight", iHeight } }; Type mclsType = typeof(UCAnswerSkin); string mstrProcedureName = "Resize(System.Double, System.Double)"; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mclsType, mstrProcedureName,ref mclsInnerException);
				
				// Sizes and fonts are fetched on each call. The answer font is applied before
				// TextHeightGet, so the height is measured with that font.
				SQuestionPageSkinSizes mstsQuestionPageSkinSizes = CSizeProvider.QuestionPageSkinSizes2Get();
				SQuestionPageFonts mstsQuestionPageFonts = CFontProvider.QuestionPageFonts2Get();
				
				CFontManager.FontSettingsApply(mclsText, mstsQuestionPageFonts.AnswerFont);

				// GetValueOrDefault treats an unset margin as 0. With iWidth 300 and margins 8 and
				// 8 the text gets 300 - 8 - 8 = 284; unlike the button skin, no border is
				// subtracted.
				double mdblTextWidth = iWidth - mstsQuestionPageSkinSizes.AnswerMargins.Left.GetValueOrDefault() - mstsQuestionPageSkinSizes.AnswerMargins.Right.GetValueOrDefault();
				double mdblTextHeight = mclsText.TextHeightGet(mdblTextWidth);

				// The top is the top margin plus the rounded-up centring offset: top margin 4,
				// iHeight 50 and text height 30 give 4 + Math.Ceiling(10) = 14. The bottom margin
				// isn't read, so the text sits below true centre by the top margin.
				SRect mstsNewRect = new SRect(mstsQuestionPageSkinSizes.AnswerMargins.Left.GetValueOrDefault(),
					mstsQuestionPageSkinSizes.AnswerMargins.Top.GetValueOrDefault() + Math.Ceiling((iHeight - mdblTextHeight)/2),
					mdblTextWidth, mdblTextHeight);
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
		//источник информации: http://msdn.microsoft.com/en-us/library/system.exception.aspx.
		//******************************************************************
		//iSender - объект, который вызвал событие
		//iException - ошибка, которая произошла
		//******************************************************************
		{
			IExceptionHandle mclsExceptionHandle = this;			object[,] mobjProcedureParameters = { { "iSender", iSender }, { "iException", iException } }; Type mclsType = typeof(UCAnswerSkin); string mstrProcedureName = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)"; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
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
		/// Must be the last call on the skin: mclsText is null afterwards and nothing in this class
		/// re-creates it. DataRefresh, StateSet and Resize would then run into a null label.
		/// </summary>
		void IChildObjectsDisposeMethod.ChildObjectsDispose()
		//утилизация дочерних объектов
		//******************************************************************
		//IChildObjectsDisposeMethod
		//******************************************************************
		//этот метод должен быть вызван в Dispose самого класса
		//******************************************************************
		{
			IExceptionHandle mclsExceptionHandle = this;
			object[,] mobjProcedureParameters = null; Type mclsType = typeof(UCAnswerSkin); string mstrProcedureName = "IChildObjectsDisposeMethod.ChildObjectsDispose()"; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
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

		public override bool IsFixedWidth()
		{
			IExceptionHandle mclsExceptionHandle = this;
			object[,] mobjProcedureParameters = null; Type mclsType = typeof(UCAnswerSkin); string mstrProcedureName = "IsFixedWidth()"; bool mblnReturn = false; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
			try
			{ CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mclsType, mstrProcedureName, ref mclsInnerException);
				// The width is reported as not fixed, and FixedWidthGet returns 0 to go with it.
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
			object[,] mobjProcedureParameters = null; Type mclsType = typeof(UCAnswerSkin); string mstrProcedureName = "IsFixedHeight()"; bool mblnReturn = false; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
			try
			{ CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mclsType, mstrProcedureName, ref mclsInnerException);
				// Height is fixed, and its value comes from FixedHeightGet.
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
			object[,] mobjProcedureParameters = null; Type mclsType = typeof(UCAnswerSkin); string mstrProcedureName = "FixedWidthGet()"; double mdblReturn = 0; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
			try
			{ CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mclsType, mstrProcedureName, ref mclsInnerException);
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
			object[,] mobjProcedureParameters = { { "iWidth", iWidth } }; Type mclsType = typeof(UCAnswerSkin); string mstrProcedureName = "MinHeightGet(System.Double)"; double mdblReturn = 0; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
			try
			{ CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mclsType, mstrProcedureName, ref mclsInnerException);
				// Returns 0 whatever iWidth is.
				mdblReturn = 0;
			}
			catch (Exception mobjExceptionInner)
			{ mobjException = mobjExceptionInner; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mobjException, mclsInnerException, mobjProcedureParameters, mclsSavedException);
			return mdblReturn;
		}
	}
}
