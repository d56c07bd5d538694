/*
 * Positions the question page's child controls from top to bottom and computes the smallest height
 * they need. Resize keeps the last size in mclsSize and calls InternalResize only when that size
 * changes. InternalResize reads offsets from mclsSkinManager, raises the size to the minimums, and
 * places the background and the header row. It then stacks task type, progress, task, answer and
 * either the check-result block or the answer buttons, moving a running Header y value down as it
 * goes. The rest forwards errors, supplies diagnostic data, shows postponed answer buttons on the
 * main thread, and disposes children while detaching static events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AIPortableService2;
using GalroRio;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using PGMainPageDecl1;
using AIPortableApplicationService1;
using AIPortableTextToSpeech1;
using AIThreadingManager1;

namespace PGQuestionPage1
{
	public partial class UCQuestionPage : APageContent, IChildObjectsDisposeMethod, IExceptionParametersProvider
	{
		#region Волшебные цифры
		/// <summary>
		/// Static and not readonly, so it is parsed once when the type initializes and one value is
		/// shared by every page instance.
		/// </summary>
		private static Guid? FIXED_TASK_ID = Guid.Parse("bec7c6ea-057f-452b-aa87-7dbb7d68e5ac");
		#endregion

		/// <summary>
		/// Sums the vertical pieces of the page for a given width, using the same order as
		/// InternalResize. Top offsets are read with .Value, so a null top offset on the question,
		/// answer, buttons, result or progress throws InvalidOperationException here. Example:
		/// header 50, question top 10, task 100, answer top 10, answer 60, wrapper 60, hidden
		/// progress 0 with offsets 4 and 4 gives 50+10+100+10+60+60+0+8 = 298. A background minimum
		/// of 320 then lifts the result to 320.
		/// </summary>
		private double InternalMinHeightGet(double iWidth, SOffsets iOffsets)
		{
			double Result = default(double);

			double BackgroundMinHeight = mclsBackground.MinHeightGet(iWidth);
			// Header-row controls get their offsets folded in by ControlMinHeightGet. Task,
			// answer, progress, task type, phonetics and evvevo use raw fixed heights, and their
			// offsets are added separately below.
			double PageCaptionMinHeight = CControlSizeLogic.ControlMinHeightGet(mclsPageCaption.MinHeightGet(iWidth), iOffsets.PageCaptionOffsets);

			double LeftToolbarMinHeight = CControlSizeLogic.ControlMinHeightGet(mclsLeftToolbar.MinHeightGet(iWidth), iOffsets.LeftToolbarOffsets);
			double RightToolbarMinHeight = CControlSizeLogic.ControlMinHeightGet(mclsRightToolbar.MinHeightGet(iWidth), iOffsets.RightToolbarOffsets);
			// A missing center toolbar counts as 0, so it cannot raise the header height.
			double CenterToolbarMinHeight = 0;
			if (mclsCenterToolbar != null)
			{
				CenterToolbarMinHeight = CControlSizeLogic.ControlMinHeightGet(mclsCenterToolbar.MinHeightGet(iWidth), iOffsets.CenterToolbarOffsets);
			}
			double TaskHeight = mclsTask.FixedHeightGet(iWidth);
			double AnswerHeight = mclsAnswer.FixedHeightGet(iWidth);
			double AnswerButtonsHeight = CControlSizeLogic.ControlMinHeightGet(mclsAnswerButtons.MinHeightGet(iWidth), iOffsets.AnswerButtonsOffsets);
			double AnswerResultHeight = CControlSizeLogic.ControlMinHeightGet(mclsAnswerResult.MinHeightGet(iWidth), iOffsets.AnswerResultOffsets);
			// A hidden progress bar adds no height of its own, but its top and bottom offsets are
			// still added into Result.
			double ProgressHeight = 0;
			if (mclsProgress.Visible)
			{
				ProgressHeight = mclsProgress.FixedHeightGet(iWidth);
			}
			double TaskTypeHeight = mclsTaskType.FixedHeightGet(iWidth);
			// Phonetics and evvevo are optional controls, so a null control adds 0.
			double PhoneticsHeight = 0;
			if (mclsPhonetics != null)
			{
				PhoneticsHeight = mclsPhonetics.FixedHeightGet(iWidth);
			}
			double EvveVoHeight = 0;
			if (mclsEvveVo != null)
			{
				EvveVoHeight = mclsEvveVo.FixedHeightGet(iWidth);
			}

			// Caption and toolbars share one row, so only the tallest one counts. Example: caption
			// 40, left 30, center 0, right 50 gives a header of 50.
			double Header = Math.Max(PageCaptionMinHeight, 
                                    Math.Max(LeftToolbarMinHeight,
                                             Math.Max(CenterToolbarMinHeight, RightToolbarMinHeight)));

			// InCaption puts the task type inside the header row, so it can only raise the header
			// to its own height. UnderAnswer is not counted anywhere in this sum.
			if (iOffsets.TaskTypeLocation == QuestionPageTaskTypeLocationsEnum.InCaption)
			{
				Header = Math.Max(Header, TaskTypeHeight);
			}

			// The buttons and the result never show together, so only the taller of the two is
			// counted; phonetics and evvevo likewise take the larger of the two.
			double AnswerWrapper = Math.Max(AnswerButtonsHeight + iOffsets.AnswerButtonsOffsets.Offsets.Top.Value, 
			                                AnswerResultHeight + iOffsets.AnswerResultOffsets.Offsets.Top.Value + Math.Max(PhoneticsHeight, EvveVoHeight));

			Result = Header + iOffsets.QuestionOffsets.Offsets.Top.Value + TaskHeight +
									  iOffsets.AnswerOffsets.Offsets.Top.Value + AnswerHeight + 
                                      AnswerWrapper + ProgressHeight + iOffsets.ProgressOffsets.Offsets.Bottom.Value + iOffsets.ProgressOffsets.Offsets.Top.Value;

			// UnderCaption stacks the task type below the header, so its top offset and height add
			// to the total.
			if (iOffsets.TaskTypeLocation == QuestionPageTaskTypeLocationsEnum.UnderCaption)
			{
				Result = Result + iOffsets.TaskTypeOffsets.Offsets.Top.Value + TaskTypeHeight;
			}

			// The background's minimum acts as a floor for the whole page.
			Result = Math.Max(Result, BackgroundMinHeight);

			return Result;
		}

		/// <summary>
		/// The comparison with mclsSize skips repeat calls. Resize(320, 480) done twice lays out
		/// only once. It passes false, so this path never calls LayoutUpdate.
		/// </summary>
		public override void Resize(double iWidth, double iHeight)
		{
			SSize Size = new SSize(iWidth, iHeight);
			if ((mclsSize == null) ||
			    (mclsSize.Value != Size))
			{
				mclsSize = Size;
				InternalResize(mclsSize.Value, false);
			}
		}

		/// <summary>
		/// Each ControlPositionGet call gets left, top, width and remaining height, plus that
		/// control's offsets. Width and height are raised to the computed minimums, so a page
		/// smaller than its content is still laid out at the minimum size.
		/// </summary>
		private void InternalResize(SSize iSize, bool iWithLayoutUpdate)
		{
			SOffsets Offsets = mclsSkinManager.OffsetsGet();

			double MinWidth = InternalMinWidthGet(Offsets);
			double MinHeight = InternalMinHeightGet(iSize.Width, Offsets);

			double LocalTop = 0;
			double Width = Math.Max(iSize.Width, MinWidth);
			double Height = Math.Max(iSize.Height, MinHeight);
			// Header is the running y where the next control starts. It is 0 here, so LocalHeight
			// equals Height.
			double Header = 0;
			double LocalHeight = Height - Header;

			// The background spans the whole area from the origin, independent of the content
			// column.
			SRect BackgroundPosition = CControlSizeLogic.ControlPositionGet(0, 0, Width, LocalHeight - Header, Offsets.BackgroundOffsets, mclsBackground);
			mclsBackground.SizeAndPositionSet(BackgroundPosition);
			mclsBackground.Resize(BackgroundPosition.Width, BackgroundPosition.Height);

			#region Ограничение длины
			// MaxContentWidth caps the content column and centers it. Example: Width 1000 and
			// MaxContentWidth 600 give a column of 600 starting at floor(400/2) = 200. A null cap
			// gives a column of Width starting at 0, and a cap wider than Width is clamped to
			// Width.
			double MaxDefaultWidth = Math.Min(Width, Offsets.MaxContentWidth.GetValueOrDefault(Width));
			double LeftMaxDefaultWidth = Math.Floor((Width - MaxDefaultWidth) / 2);
            #endregion

			// Caption and both toolbars start at y = 0 with the full page width, not the content
			// column.
			SRect PageCaptionPosition = CControlSizeLogic.ControlPositionGet(LocalTop, 
                                                                             Header, 
                                                                             Width, 
                                                                             LocalHeight - Header, 
                                                                             Offsets.PageCaptionOffsets, 
			                                                                 mclsPageCaption);
			mclsPageCaption.SizeAndPositionSet(PageCaptionPosition);
			mclsPageCaption.Resize(PageCaptionPosition.Width, PageCaptionPosition.Height);

			SRect LeftToolbarPosition = CControlSizeLogic.ControlPositionGet(LocalTop, 
                                                                             Header, 
                                                                             Width, 
                                                                             LocalHeight - Header, 
                                                                             Offsets.LeftToolbarOffsets, 
			                                                                 mclsLeftToolbar);
			mclsLeftToolbar.SizeAndPositionSet(LeftToolbarPosition);
			mclsLeftToolbar.Resize(LeftToolbarPosition.Width, LeftToolbarPosition.Height);

			// When there is no center toolbar, this stays a default SRect, and that default still
			// takes part in the header maximum below.
			SRect CenterToolbarPosition = new SRect();
			if (mclsCenterToolbar != null)
			{
				CenterToolbarPosition = CControlSizeLogic.ControlPositionGet(LocalTop, 
                                                                             Header, 
                                                                             Width, 
                                                                             LocalHeight - Header, 
                                                                             Offsets.CenterToolbarOffsets, 
				                                                             mclsCenterToolbar);

				mclsCenterToolbar.SizeAndPositionSet(CenterToolbarPosition);
				mclsCenterToolbar.Resize(CenterToolbarPosition.Width, CenterToolbarPosition.Height);
			}

			SRect RightToolbarPosition = CControlSizeLogic.ControlPositionGet(LocalTop, 
                                                                              Header, 
                                                                              Width, 
                                                                              LocalHeight - Header, 
                                                                              Offsets.RightToolbarOffsets, 
			                                                                  mclsRightToolbar);
			mclsRightToolbar.SizeAndPositionSet(RightToolbarPosition);
			mclsRightToolbar.Resize(RightToolbarPosition.Width, RightToolbarPosition.Height);

			// The content starts below the lowest bottom edge of the header-row controls.
			Header = Math.Max(PageCaptionPosition.Bottom, 
                              Math.Max(LeftToolbarPosition.Bottom,
                                  Math.Max(CenterToolbarPosition.Bottom,
                                           RightToolbarPosition.Bottom)));

			// MaxContentHeight centers the content vertically by moving Header down. Example:
			// LocalHeight 800 and Header 60 leave 740; a cap of 500 adds floor(240/2) = 120, so
			// Header becomes 180. Only the start moves: later controls still receive LocalHeight -
			// Header as their room.
			double LocalMaxDefaultHeight = Math.Min(LocalHeight - Header, Offsets.MaxContentHeight.GetValueOrDefault(LocalHeight - Header));
			Header = Header + Math.Floor((LocalHeight - Header - LocalMaxDefaultHeight) / 2);

			if ((Offsets.TaskTypeLocation == QuestionPageTaskTypeLocationsEnum.InCaption) ||
			    (Offsets.TaskTypeLocation == QuestionPageTaskTypeLocationsEnum.UnderCaption))
			{				
				SRect TaskTypePosition = new SRect();
				// UnderCaption places the task type in the content column and moves Header to its
				// bottom.
				if (Offsets.TaskTypeLocation == QuestionPageTaskTypeLocationsEnum.UnderCaption)
				{
					TaskTypePosition = CControlSizeLogic.ControlPositionGet(LeftMaxDefaultWidth, 
                                                                            Header, 
                                                                            MaxDefaultWidth, 
                                                                            LocalHeight - Header, 
                                                                            Offsets.TaskTypeOffsets, 
					                                                        mclsTaskType);
					Header = TaskTypePosition.Bottom;
				}
				else if (Offsets.TaskTypeLocation == QuestionPageTaskTypeLocationsEnum.InCaption)
				{
					// InCaption places the task type at y = 0 across the full width, overlapping
					// the header row. Header is left unchanged.
					TaskTypePosition = CControlSizeLogic.ControlPositionGet(LocalTop, 
                                                                            0, 
                                                                            Width, 
                                                                            LocalHeight - Header, 
                                                                            Offsets.TaskTypeOffsets, 
					                                                        mclsTaskType);
				}
				mclsTaskType.SizeAndPositionSet(TaskTypePosition);
				mclsTaskType.Resize(TaskTypePosition.Width, TaskTypePosition.Height);
			}

			// Declared outside the visibility check so the answer-button layout can read
			// ProgressPosition.Bottom later.
			SRect ProgressPosition = new SRect();
			if (mclsProgress.Visible)
			{
				// For Footer, Header does not move. Instead LocalHeight shrinks by the bar's
				// height plus both offsets, and nulls count as 0 here. Example: height 40 with
				// offsets 8 and 8 takes 56 from the room left for the controls below.
				if(Offsets.ProgressLocation == QuestionPageProgressLocationsEnum.Footer)
				{
					ProgressPosition = CControlSizeLogic.ControlPositionGet(LeftMaxDefaultWidth, 
                                                                            Header, 
                                                                            MaxDefaultWidth, 
                                                                            LocalHeight - Header, 
                                                                            Offsets.ProgressOffsets, 
					                                                        mclsProgress);
					LocalHeight = LocalHeight - (ProgressPosition.Height + 
                                                 Offsets.ProgressOffsets.Offsets.Bottom.GetValueOrDefault(0) +
												 Offsets.ProgressOffsets.Offsets.Top.GetValueOrDefault(0));
				}
				else if (Offsets.ProgressLocation == QuestionPageProgressLocationsEnum.Header)
				{
					// For Header, the bar sits at the current Header, and the task then starts at
					// the bar's bottom.
					ProgressPosition = CControlSizeLogic.ControlPositionGet(LeftMaxDefaultWidth, 
                                                                            Header, 
                                                                            MaxDefaultWidth, 
                                                                            LocalHeight - Header, 
                                                                            Offsets.ProgressOffsets, 
					                                                        mclsProgress);
					Header = ProgressPosition.Bottom;
				}
				else
				{
					// Any other value, None included, goes to
					// CExceptionService.SystemExceptionThrow with the location attached. A hidden
					// bar never reaches this check.
					CExceptionService.SystemExceptionThrow("Расположение прогресса не поддерживается", 
                                                           "Расположение прогресса", Offsets.ProgressLocation);
				}

				mclsProgress.SizeAndPositionSet(ProgressPosition);
				mclsProgress.Resize(ProgressPosition.Width, ProgressPosition.Height);
			}

			// Task and then answer follow in the content column, and each moves Header to its own
			// bottom.
			SRect TaskPosition = CControlSizeLogic.ControlPositionGet(LeftMaxDefaultWidth, 
                                                                      Header, 
                                                                      MaxDefaultWidth, 
                                                                      LocalHeight - Header, 
                                                                      Offsets.QuestionOffsets, 
			                                                          mclsTask);
			mclsTask.SizeAndPositionSet(TaskPosition);
			mclsTask.Resize(TaskPosition.Width, TaskPosition.Height);

			Header = TaskPosition.Bottom;

			SRect AnswerPosition = CControlSizeLogic.ControlPositionGet(LeftMaxDefaultWidth, 
                                                                        Header, 
                                                                        MaxDefaultWidth, 
                                                                        LocalHeight - Header, 
                                                                        Offsets.AnswerOffsets, 
			                                                            mclsAnswer);
			mclsAnswer.SizeAndPositionSet(AnswerPosition);
			mclsAnswer.Resize(AnswerPosition.Width, AnswerPosition.Height);

			Header = AnswerPosition.Bottom;

			// After a check the result replaces the buttons, and phonetics or the evvevo
			// go between the answer and the result.
			if (mblnAnswerCheckResultShow)
			{
				// IsRecord decides which of phonetics and evvevo is laid out, so at most one of
				// them is shown. The answer buttons are not repositioned in this branch.
				bool IsRecord = true;
				// Outside an exam every answer counts as right; in an exam a grammar or word error
				// shows the evvevo instead of the phonetics.
				if (mclsSettings.IsExam)
				{
					if (mclsAnswerData.GrammaticError || mclsAnswerData.WordError)
					{
						IsRecord = false;
					}
				}
				// Phonetics is placed only when the control exists and the answer counts as right;
				// it then pushes the result down.
				if ((mclsPhonetics != null) &&
					(IsRecord))
				{
					SRect PhoneticsPosition = CControlSizeLogic.ControlPositionGet(LeftMaxDefaultWidth, 
                                                                                   Header, 
                                                                                   MaxDefaultWidth, 
                                                                                   LocalHeight - Header, 
                                                                                   Offsets.PhoneticsOffsets, 
				                                                                   mclsPhonetics);
					mclsPhonetics.SizeAndPositionSet(PhoneticsPosition);
					mclsPhonetics.Resize(PhoneticsPosition.Width, PhoneticsPosition.Height);

					Header = PhoneticsPosition.Bottom;
				}
				// Evvevo is placed only when the control exists and an exam answer has an error;
				// it takes the same slot.
				if (((mclsEvveVo != null)) && 
					(!IsRecord))
				{
					SRect EvveVoPosition = CControlSizeLogic.ControlPositionGet(LeftMaxDefaultWidth, 
                                                                                       Header, 
                                                                                       MaxDefaultWidth, 
                                                                                       LocalHeight - Header, 
                                                                                       Offsets.EvveVoOffsets, 
					                                                                   mclsEvveVo);
					mclsEvveVo.SizeAndPositionSet(EvveVoPosition);
					mclsEvveVo.Resize(EvveVoPosition.Width, EvveVoPosition.Height);

					Header = EvveVoPosition.Bottom;
				}
				// The result goes below whichever of phonetics or evvevo was placed, or directly
				// below the answer if neither was.
				SRect AnswerResultPosition = CControlSizeLogic.ControlPositionGet(LeftMaxDefaultWidth, 
                                                                                  Header, 
                                                                                  MaxDefaultWidth, 
                                                                                  LocalHeight - Header, 
                                                                                  Offsets.AnswerResultOffsets, 
			                                                                      mclsAnswerResult);
				mclsAnswerResult.SizeAndPositionSet(AnswerResultPosition);
				mclsAnswerResult.Resize(AnswerResultPosition.Width, AnswerResultPosition.Height);
			}
			else
			{
				// UnderAnswer moves Header, but the buttons below start from
				// AnswerPosition.Bottom. Both controls therefore begin at the answer's bottom
				// edge.
				if (Offsets.TaskTypeLocation == QuestionPageTaskTypeLocationsEnum.UnderAnswer)
				{
					SRect TaskTypePosition = CControlSizeLogic.ControlPositionGet(LeftMaxDefaultWidth, 
                                                                                  Header, 
                                                                                  MaxDefaultWidth, 
                                                                                  LocalHeight - Header, 
                                                                                  Offsets.TaskTypeOffsets, 
					                                                              mclsTaskType);
					Header = TaskTypePosition.Bottom;
					mclsTaskType.SizeAndPositionSet(TaskTypePosition);
					mclsTaskType.Resize(TaskTypePosition.Width, TaskTypePosition.Height);
				}

				SRect AnswerButtonsPosition;
				// When a visible progress bar sits in the footer, the buttons' room runs from the
				// answer's bottom to the bar's bottom. Example: 400 and 700 give 300. Otherwise
				// the room runs to the shrunken LocalHeight.
				if ((Offsets.ProgressLocation == QuestionPageProgressLocationsEnum.Footer) && mclsProgress.Visible)
				{
					AnswerButtonsPosition = CControlSizeLogic.ControlPositionGet(LeftMaxDefaultWidth, 
                                                                                 AnswerPosition.Bottom, 
                                                                                 MaxDefaultWidth, 
                                                                                 ProgressPosition.Bottom- AnswerPosition.Bottom, 
                                                                                 Offsets.AnswerButtonsOffsets, 
                                                                                 mclsAnswerButtons);
				}
				else
				{
					AnswerButtonsPosition = CControlSizeLogic.ControlPositionGet(LeftMaxDefaultWidth, AnswerPosition.Bottom, MaxDefaultWidth, LocalHeight - AnswerPosition.Bottom, Offsets.AnswerButtonsOffsets, mclsAnswerButtons);
				}

				mclsAnswerButtons.SizeAndPositionSet(AnswerButtonsPosition);
				mclsAnswerButtons.Resize(AnswerButtonsPosition.Width, AnswerButtonsPosition.Height);
			}

			// The caller chooses whether a full LayoutUpdate follows. Resize always passes false.
			if (iWithLayoutUpdate)
			{
				LayoutUpdate(true);
			}
		}

		/// <summary>
		/// Errors raised by child objects are handed to the non-isolated handler with this page as
		/// the source.
		/// </summary>
		private void Handler_OnErrorOccurred(GalroRio.IExceptionHandle iSender, GalroRio.CException iException)
		{
			CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
		}

        /// <summary>
        /// Fits the Comparison&lt;SUserAnswerData&gt; shape and orders by TaskLengthGet in
        /// ascending order. Example: lengths 3 and 7 return -1.
        /// </summary>
        private int TaskLengthCompare(SUserAnswerData iFirstValue, SUserAnswerData iSecondValue)
        {
			int Length1 = TaskLengthGet(iFirstValue);
			int Length2 = TaskLengthGet(iSecondValue);

			return Length1.CompareTo(Length2);
		}

		/// <summary>
		/// Queued on the main thread, and the flag is checked only when the code runs. If the flag
		/// was cleared before then, nothing is shown. Resetting the flag means several queued calls
		/// show and enable the buttons only once.
		/// </summary>
		private void AnswerButtonsPostponedShow()
		{
			CThreadingManager.AsyncMainThreadCodeExecute(this, true,
				() =>
				{
					if (mblnAnswerButtonsPostponeEnabled)
					{
						mclsAnswerButtons.Visible = true;
						mclsAnswerButtons.Enabled = true;

						mblnAnswerButtonsPostponeEnabled = false;
					}
				});
		}

		#region IExceptionParametersProvider Members
		/// <summary>
		/// A new list is built on each call, carrying the current answer data and task data as
		/// parameters for exception reports.
		/// </summary>
		List<SExceptionParameter> IExceptionParametersProvider.ParametersGet()
		{
			List<SExceptionParameter> clsResult = default(List<SExceptionParameter>);

			clsResult = new List<SExceptionParameter>();
			clsResult.Add(new SExceptionParameter("mclsAnswerData", this.mclsAnswerData));
			clsResult.Add(new SExceptionParameter("mclsTaskData", this.mclsTaskData));

			return clsResult;
		}
		#endregion

		#region Реализация интерфейса IChildObjects
		/// <summary>
		/// Each logic object, timer, child control and the skin manager is passed to
		/// CExceptionService.ObjectDispose and its field is set to null. InternalResize
		/// dereferences these fields, so no resize may follow this call.
		/// </summary>
		void GalroRio.IChildObjectsDisposeMethod.ChildObjectsDispose()
		{
			#region Удаление зарегистрированных делегатов AI
			CExceptionService.ObjectDispose(mdicTranslationLogics);
			mdicTranslationLogics = null;
            CExceptionService.ObjectDispose(mclsQuestionsLogic);
            mclsQuestionsLogic = null;
            CExceptionService.ObjectDispose(mclsAutoGoToNextTaskTimer);
            mclsAutoGoToNextTaskTimer = null;
            CExceptionService.ObjectDispose(mclsEvveVoMessageBoxTimer);
            mclsEvveVoMessageBoxTimer = null;
            CExceptionService.ObjectDispose(mclsBackground);
			mclsBackground = null;
			CExceptionService.ObjectDispose(mclsPageCaption);
			mclsPageCaption = null;
			CExceptionService.ObjectDispose(mclsLeftToolbar);
			mclsLeftToolbar = null;
			CExceptionService.ObjectDispose(mclsCenterToolbar);
			mclsCenterToolbar = null;
			CExceptionService.ObjectDispose(mclsRightToolbar);
			mclsRightToolbar = null;
			CExceptionService.ObjectDispose(mclsTaskType);
			mclsTaskType = null;
			CExceptionService.ObjectDispose(mclsTask);
			mclsTask = null;
			CExceptionService.ObjectDispose(mclsAnswer);
			mclsAnswer = null;
			CExceptionService.ObjectDispose(mclsPhonetics);
			mclsPhonetics = null;
            CExceptionService.ObjectDispose(mclsEvveVo);
            mclsEvveVo = null;
            CExceptionService.ObjectDispose(mclsAnswerButtons);
			mclsAnswerButtons = null;
			CExceptionService.ObjectDispose(mclsAnswerResult);
			mclsAnswerResult = null;
			CExceptionService.ObjectDispose(mclsProgress);
			mclsProgress = null;
            CExceptionService.ObjectDispose(mclsSkinManager);
			mclsSkinManager = null;
            #endregion

            #region Удаление зарегистрированных синглтонов AI
			// The static CTextToSpeech and ad-manager events keep references to this page's
			// handlers until they are removed. Each group sits in its own try, so a failure in one
			// is added as a composite element and the next group still runs.
			try
			{
				CTextToSpeech.OnSpeechEnded -= TextToSpeech_OnSpeechEnded;
                CTextToSpeech.OnTimeoutElapsed -= TextToSpeech_OnTimeoutElapsed;
				CTextToSpeech.OnSpeechFailed -= TextToSpeech_OnSpeechFailed;
			}
			catch (System.Exception exception1)
			{
				#region Подавление исключения
				CExceptionService.CompositeExceptionElementAdd(exception1);
				#endregion
			}
			// Ad-manager handlers are detached even if the text-to-speech detaching failed above.
			try
			{
				PGAdManagerCommonLogic1.CAdManagerCommonLogic.OnAdClosedEvent -= AdManager_OnAdClosedEvent;
				PGAdManagerCommonLogic1.CAdManagerCommonLogic.OnAdVideoRewardedEvent -= AdManager_OnAdVideoRewardedEvent;
			}
			catch (System.Exception exception1)
			{
				#region Подавление исключения
				CExceptionService.CompositeExceptionElementAdd(exception1);
				#endregion
			}
			#endregion
		}
		#endregion
	}
}
