/*
 * The phonetics text is held in one label and faded in on request. The constructor builds the
 * label with the question page's phonetics colours and sets up one CAnimation. Each step of that
 * animation sets this skin's opacity, and its finish raises OnShowAnimationFinishInvoke.
 * PhoneticsTextSet only changes the label's text, Resize applies the phonetics font and centres
 * the measured text inside the answer margins, and the size getters report a stretching width and
 * the fixed PhoneticsHeight. ChildObjectsDispose disposes the animation and then the label.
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
	/// Skin for the phonetics line shown with the answer result: one centred, word-wrapped label in
	/// the phonetics colours, faded in by AnimatedShow like the answer result.
	/// </summary>
	public class UCPhoneticsSkin : APhoneticsSkin, IChildObjectsDisposeMethod
	{
		//******************************************************************
		//Поля.
		//******************************************************************
		private UCLabel mclsText;
		/// <summary>
		/// Stored from the phonetics text call but not read anywhere in this class, as in UCAnswerSkin.
		/// </summary>
		private bool mblnIsLongText;
		/// <summary>
		/// One animation reused by every AnimatedShow. The constructor creates it and
		/// ChildObjectsDispose disposes it.
		/// </summary>
		private CAnimation mclsShowAnimation;


		//******************************************************************
		//Конструкторы и Диструкторы.
		//******************************************************************
		public UCPhoneticsSkin()
		{
			// Every method declares its CExceptionService locals on one line. The body runs
			// between BeforeBodyProcess and AfterBodyProcess, and a caught exception reaches
			// AfterBodyProcess with the parameter table.
			IExceptionHandle mclsExceptionHandle = this;			object[,] mobjProcedureParameters = null; Type mclsType = typeof(UCPhoneticsSkin); string mstrProcedureName = "UCPhoneticsSkin()"; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ConstructorSkeleton, mclsExceptionHandle, mclsType, mstrProcedureName, ref mclsInnerException);
				// Colours are read once, here. Fonts are read again on every Resize.
				SQuestionPageColors mstsQuestionPageColors = CColorProvider.QuestionPageColors2Get();
				// The created text block is cast to UCLabel, whose TextHeightGet Resize uses for
				// measuring.
				mclsText = (UCLabel)CUserInterface.TextBlockCreate();
				mclsText.OnErrorOccurred += Handler_OnErrorOccurred;
				// Word wrap lets a long transcription take several lines, and Resize measures the
				// wrapped height.
				mclsText.LineBreakMode = LineBreakMode.WordWrap;
				mclsText.HorizontalTextAlignment = TextAlignment.Center;
				// The skin's background and the label's colours both come from
				// PhoneticsColorSettings.
				this.Background = mstsQuestionPageColors.PhoneticsColorSettings.Background.Value;
				CColorManager.ColorSettingsApply(mclsText, mstsQuestionPageColors.PhoneticsColorSettings);
				this.ChildAppend(mclsText);

				mclsShowAnimation = new CAnimation();
				mclsShowAnimation.OnErrorOccurred += Handler_OnErrorOccurred;
				// The step and finish handlers are hooked before any Start, so the first fade
				// already drives the opacity.
				mclsShowAnimation.OnAnimationProcess += ShowAnimation_OnAnimationProcess;
				mclsShowAnimation.OnAnimationFinish += ShowAnimation_OnAnimationFinish;
			}
			catch (Exception mobjExceptionInner)
			{ mobjException = mobjExceptionInner; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ConstructorSkeleton, mclsExceptionHandle, mobjException, mclsInnerException, mobjProcedureParameters, mclsSavedException);
		}

		//******************************************************************
		//Методы.
		//******************************************************************
		public override void PhoneticsTextSet(string iPhoneticsText, bool iIsLongText)
		//этот метод вызывается для того, чтобы скин отобразил транскрипцию ответа
		//******************************************************************
		//iPhoneticsText - текст транскрипции
		//iIsLongText - текст длинный
		//******************************************************************
		{
			IExceptionHandle mclsExceptionHandle = this;			object[,] mobjProcedureParameters = { { "iPhoneticsText", iPhoneticsText }, { "iIsLongText", iIsLongText } }; Type mclsType = typeof(UCPhoneticsSkin); string mstrProcedureName = "PhoneticsTextSet(System.String, System.Boolean)"; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mclsType, mstrProcedureName, ref mclsInnerException);
				// iIsLongText is only stored.
				mblnIsLongText = iIsLongText;
				// The label's frame is not changed here, so it keeps the size of the last Resize
				// until Resize runs again.
				mclsText.Text = iPhoneticsText;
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
			IExceptionHandle mclsExceptionHandle = this;			object[,] mobjProcedureParameters = { { "iWidth", iWidth } }; Type mclsType = typeof(UCPhoneticsSkin); string mstrProcedureName = "FixedHeightGet(System.Double)"; double mdblReturn = 0; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
			try
			{ CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mclsType, mstrProcedureName, ref mclsInnerException);
				// Ignores iWidth and the text: the height is PhoneticsHeight, read from the sizes
				// on each call.
				mdblReturn = CSizeProvider.QuestionPageSkinSizes2Get().PhoneticsHeight;
			}
			catch (Exception mobjExceptionInner)
			{ mobjException = mobjExceptionInner; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mobjException, mclsInnerException, mobjProcedureParameters, mclsSavedException);
			return mdblReturn;
		}

		public override double MinWidthGet()
		{
			IExceptionHandle mclsExceptionHandle = this;
			object[,] mobjProcedureParameters = null; Type mclsType = typeof(UCPhoneticsSkin); string mstrProcedureName = "MinWidthGet()"; double mdblReturn = 0; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
			// The body sets nothing, so the minimum width is the initial 0.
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
			IExceptionHandle mclsExceptionHandle = this;			object[,] mobjProcedureParameters = { { "iWidth", iWidth }, { "iHeight", iHeight } }; Type mclsType = typeof(UCPhoneticsSkin); string mstrProcedureName = "Resize(System.Double, System.Double)"; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mclsType, mstrProcedureName,ref mclsInnerException);

				SQuestionPageSkinSizes mstsQuestionPageSkinSizes = CSizeProvider.QuestionPageSkinSizes2Get();
				SQuestionPageFonts mstsQuestionPageFonts = CFontProvider.QuestionPageFonts2Get();

				// The font is applied before measuring, because the height below is taken with it.
				CFontManager.FontSettingsApply(mclsText, mstsQuestionPageFonts.PhoneticsFont);

				// The line has the answer tile's margins, so the phonetics sit under the answer text.
				double mdblTextWidth = iWidth - mstsQuestionPageSkinSizes.AnswerMargins.Left.GetValueOrDefault() - mstsQuestionPageSkinSizes.AnswerMargins.Right.GetValueOrDefault();
				// Example: a width of 360 with margins of 16 and 16 gives a text width of 328, and
				// TextHeightGet(328) returns the wrapped height.
				double mdblTextHeight = mclsText.TextHeightGet(mdblTextWidth);

				// Vertical centring rounds up: a height of 50 and a text 35 high give Ceiling(7.5)
				// = 8. A text taller than iHeight gets a negative top.
				SRect mstsNewRect = new SRect(mstsQuestionPageSkinSizes.AnswerMargins.Left.GetValueOrDefault(),
					Math.Ceiling((iHeight - mdblTextHeight)/2),
					mdblTextWidth, mdblTextHeight);
				mclsText.SizeAndPositionSet(mstsNewRect);
			}
			catch (Exception mobjExceptionInner)
			{ mobjException = mobjExceptionInner; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mobjException, mclsInnerException, mobjProcedureParameters,mclsSavedException);
		}

		public override void AnimatedShow()
		//плавное появление транскрипции
		//******************************************************************
		{
			IExceptionHandle mclsExceptionHandle = this;
			object[,] mobjProcedureParameters = null; Type mclsType = typeof(UCPhoneticsSkin); string mstrProcedureName = "AnimatedShow()"; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mclsType, mstrProcedureName, ref mclsInnerException);
				// A running fade is stopped first, so a repeated call restarts it from zero opacity.
				if (mclsShowAnimation.IsStarted)
				{
					mclsShowAnimation.Stop();
				}
				// The fade runs on this skin's Control. Its length comes from
				// CConst.ANSWER_BUTTONS_CHANGE_ANIMATION_DURATION, so changing that constant
				// changes this fade too.
				mclsShowAnimation.Start((IAnimatable)Control, CConst.ANSWER_BUTTONS_CHANGE_ANIMATION_DURATION, 0, 1, false, 1);
			}
			catch (Exception mobjExceptionInner)
			{ mobjException = mobjExceptionInner; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mobjException, mclsInnerException, mobjProcedureParameters, mclsSavedException);
		}

		//******************************************************************
		//Обработчики событий.
		//******************************************************************
		private void ShowAnimation_OnAnimationProcess(CAnimation iSender, IAnimatable iOwner, double iPercentValue, TimeSpan iElapsedTime, bool iIsReverse, long iCurrentRepeatCount)
		//шаг анимации появления: ход анимации (от 0 до 1) и есть прозрачность
		//******************************************************************
		{
			IExceptionHandle mclsExceptionHandle = this;			object[,] mobjProcedureParameters = { { "iSender", iSender }, { "iOwner", iOwner }, { "iPercentValue", iPercentValue }, { "iElapsedTime", iElapsedTime }, { "iIsReverse", iIsReverse }, { "iCurrentRepeatCount", iCurrentRepeatCount } }; Type mclsType = typeof(UCPhoneticsSkin); string mstrProcedureName = "ShowAnimation_OnAnimationProcess(SolneDex.CAnimation, Xamarin.Forms.IAnimatable, System.Double, System.TimeSpan, System.Boolean, System.Int64)"; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NonPublicEventHandler, mclsExceptionHandle, mclsType, mstrProcedureName, ref mclsInnerException);
				// The whole skin, label included, takes the progress value as its opacity; 0.25
				// means a quarter of the way.
				Opacity = iPercentValue;
			}
			catch (Exception mobjExceptionInner)
			{ mobjException = mobjExceptionInner; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NonPublicEventHandler, mclsExceptionHandle, mobjException, mclsInnerException, mobjProcedureParameters, mclsSavedException);
		}

		private void ShowAnimation_OnAnimationFinish(CAnimation iSender, IAnimatable iOwner)
		//конец анимации появления
		//******************************************************************
		{
			IExceptionHandle mclsExceptionHandle = this;			object[,] mobjProcedureParameters = { { "iSender", iSender }, { "iOwner", iOwner } }; Type mclsType = typeof(UCPhoneticsSkin); string mstrProcedureName = "ShowAnimation_OnAnimationFinish(SolneDex.CAnimation, Xamarin.Forms.IAnimatable)"; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NonPublicEventHandler, mclsExceptionHandle, mclsType, mstrProcedureName, ref mclsInnerException);
				// Only the finish is passed on, and the opacity stays at whatever the last step
				// set.
				OnShowAnimationFinishInvoke();
			}
			catch (Exception mobjExceptionInner)
			{ mobjException = mobjExceptionInner; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NonPublicEventHandler, mclsExceptionHandle, mobjException, mclsInnerException, mobjProcedureParameters, mclsSavedException);
		}

		private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
		//обработчик события возникновения ошибки
		//******************************************************************
		{
			IExceptionHandle mclsExceptionHandle = this;			object[,] mobjProcedureParameters = { { "iSender", iSender }, { "iException", iException } }; Type mclsType = typeof(UCPhoneticsSkin); string mstrProcedureName = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)"; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NonPublicEventHandler, mclsExceptionHandle, mclsType, mstrProcedureName, ref mclsInnerException);

				// Errors of the label and of the animation, both hooked in the constructor, are
				// handed on with this skin as the handler.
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
			object[,] mobjProcedureParameters = null; Type mclsType = typeof(UCPhoneticsSkin); string mstrProcedureName = "IChildObjectsDisposeMethod.ChildObjectsDispose()"; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DisposeSkeleton, mclsExceptionHandle, mclsType, mstrProcedureName, ref mclsInnerException);

				// The animation is disposed before the label, and each field is set to null after
				// its object is disposed.
				CExceptionService.ObjectDispose(mclsShowAnimation, true); mclsShowAnimation = null;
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
			object[,] mobjProcedureParameters = null; Type mclsType = typeof(UCPhoneticsSkin); string mstrProcedureName = "IsFixedWidth()"; bool mblnReturn = false; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
			try
			{ CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mclsType, mstrProcedureName, ref mclsInnerException);
				// The width stretches to the panel, so FixedWidthGet returns 0.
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
			object[,] mobjProcedureParameters = null; Type mclsType = typeof(UCPhoneticsSkin); string mstrProcedureName = "IsFixedHeight()"; bool mblnReturn = false; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
			try
			{ CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mclsType, mstrProcedureName, ref mclsInnerException);
				// Height is fixed, and FixedHeightGet supplies PhoneticsHeight as its value.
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
			object[,] mobjProcedureParameters = null; Type mclsType = typeof(UCPhoneticsSkin); string mstrProcedureName = "FixedWidthGet()"; double mdblReturn = 0; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
			try
			{ CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mclsType, mstrProcedureName, ref mclsInnerException);
				// 0, because IsFixedWidth is false.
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
			object[,] mobjProcedureParameters = { { "iWidth", iWidth } }; Type mclsType = typeof(UCPhoneticsSkin); string mstrProcedureName = "MinHeightGet(System.Double)"; double mdblReturn = 0; Exception mobjException = null; CException mclsSavedException = null; CException mclsInnerException = null;
			try
			{ CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mclsType, mstrProcedureName, ref mclsInnerException);
				// 0 for any iWidth, unlike FixedHeightGet, which gives PhoneticsHeight.
				mdblReturn = 0;
			}
			catch (Exception mobjExceptionInner)
			{ mobjException = mobjExceptionInner; }
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureSkeleton, mclsExceptionHandle, mobjException, mclsInnerException, mobjProcedureParameters, mclsSavedException);
			return mdblReturn;
		}
	}
}
