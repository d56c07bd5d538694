/*
 * Shows a grid of letter-choice buttons in three centered rows and raises OnVariantClick when one
 * is tapped. The grid has 3*M-2 slots, where M is TestLetterVariantsInMiddleRowCount from the size
 * provider. DataRefresh stores the caller's SLetterVariant list, and InternalDataRefresh assigns
 * its entries to slots, keeping a letter in the slot it already held where it can. Resize reruns
 * that assignment, orders the shown slots alphabetically with the space last and positions them
 * row by row. Each slot is an SLetterVariantInfo bundling a button, two rounded-rect borders and
 * an animation; two dictionaries map buttons and animations back to their slot for the event
 * handlers. Methods wrap their bodies in CExceptionService calls and pass any caught exception on
 * to AfterBodyProcess or AfterFinalizerProcess.
 */
#region using

using System;
using System.Collections.Generic;
using GalroRio;
using AIPortableService2;
using SolneDex;
using PGContentDataDecl1;
using PGDictionaryPage3;
using PGLocalizationConstManager1;
using GarviViaCommonLogic1;
using PGPortableUISettingsProvider2;
using PGQuestionPage1;
using PGXamarinToolbarSkin4;
using XAButton1;
using XALabel1;
using Xamarin.Forms;
using XARoundedRect1;

#endregion

namespace PGXamarinDictionaryPageSkin4
	{
	/// <summary>
	/// Container control. It implements IChildObjectsDisposeMethod to dispose the parts of each
	/// slot, and IControlSizeLogic to report a fixed width and height computed from the grid
	/// dimensions rather than from its content.
	/// </summary>
	public class UCLetterVariantsSkin : CContainer, IChildObjectsDisposeMethod, IControlSizeLogic
	{
		#region public types

		/// <summary>
		/// Receives the SLetterVariant stored as Metadata on the slot whose button was tapped or
		/// double-tapped.
		/// </summary>
		public delegate void VariantClickDelegate(SLetterVariant iVariant);

		#endregion

		#region construction and destruction

		/// <summary>
		/// Creates the empty slot list, both lookup dictionaries and the random source. mlstData
		/// stays null until DataRefresh runs. DataRefresh must therefore come before anything
		/// reaches InternalDataRefresh, including Resize, because that method sorts mlstData
		/// without a null check.
		/// </summary>
		public UCLetterVariantsSkin()
		{
			IExceptionHandle lclsIExceptionHandle = this;
			System.Object[,] lclsParams = null;
			Type lclsClassType = typeof(UCLetterVariantsSkin);

			string lstrMethodName = "UCLetterVariantsSkin()";
			System.Exception lclsManagedException = null;
			CException lclsMethodException = null;
			CException lclsCompositeException = null;

			try
				{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, lclsIExceptionHandle, lclsClassType, lstrMethodName, ref lclsCompositeException);

				// Used only to choose among equally suitable slots when a test letter needs a
				// place, so the position of correct and error letters can differ from one refresh
				// to the next.
				mclsRandom = new Random();
				mlstVariants = new List<SLetterVariantInfo>();

				// Reverse lookups let button and animation handlers, which receive only the
				// sender, find the slot that owns it.
				mdicVariantInfoByButton = new Dictionary<UCButton, SLetterVariantInfo>();
				mdicVariantInfoByAnimation = new Dictionary<CAnimation, SLetterVariantInfo>();
				}
			catch (System.Exception lclsCurrentException)
				{
				lclsManagedException = lclsCurrentException;
				} // catch

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, lclsIExceptionHandle, lclsManagedException, lclsCompositeException, lclsParams, lclsMethodException);
			}

		#endregion

		#region event handlers

		/// <summary>
		/// Raises OnVariantClick only when at least one handler is attached. Both the tap and
		/// double-tap handlers route here, and the handler call itself runs through
		/// CExceptionService.CodeInCompositeErrorExecute.
		/// </summary>
		private void OnVariantClickInvoke(SLetterVariant iVariant)
		{
			IExceptionHandle lclsIExceptionHandle = this;
			System.Object[,] lclsParams = new object[,] { { "iVariant", iVariant } };
			Type lclsClassType = typeof(UCLetterVariantsSkin);

			string lstrMethodName = "OnVariantClickInvoke(PGDictionaryPage3.SLetterVariant)";
			System.Exception lclsManagedException = null;
			CException lclsMethodException = null;
			CException lclsCompositeException = null;

			try
				{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, lclsIExceptionHandle, lclsClassType, lstrMethodName, ref lclsCompositeException);

				if (OnVariantClick != null)
					{
					CExceptionService.CodeInCompositeErrorExecute
					(
						delegate
							{
							OnVariantClick(iVariant);
							});
					} // if
				}
			catch (System.Exception lclsCurrentException)
				{
				lclsManagedException = lclsCurrentException;
				} // catch

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, lclsIExceptionHandle, lclsManagedException, lclsCompositeException, lclsParams, lclsMethodException);
			} // OnVariantClickInvoke

		/// <summary>
		/// Per-frame animation callback. The animated value is written straight to the slot's
		/// active-border opacity, so the from and to values passed to Start are opacities between 0
		/// and 1. An animation missing from mdicVariantInfoByAnimation makes the indexer throw
		/// KeyNotFoundException, which reaches the catch.
		/// </summary>
		private void ButtonAnimation_OnAnimationProcess(CAnimation iSender, IAnimatable iOwner, System.Double iValue, TimeSpan iElapsedTime, System.Boolean iIsReverse,
			System.Int64 iCurrentRepeatCount)
		{
			IExceptionHandle lclsIExceptionHandle = this;
			System.Object[,] lclsParams = new System.Object[,] { { "iSender", iSender }, { "iOwner", iOwner }, { "iValue", iValue }, { "iElapsedTime", iElapsedTime }, { "iIsReverse", iIsReverse }, { "iCurrentRepeatCount", iCurrentRepeatCount } };
			Type lclsClassType = typeof(UCLetterVariantsSkin);

			string lstrMethodName =
				"ButtonAnimation_OnAnimationProcess(SolneDex.CAnimation, Xamarin.Forms.IAnimatable, System.Double, System.TimeSpan, System.Boolean, System.Int64)";
			System.Exception lclsManagedException = null;
			CException lclsMethodException = null;
			CException lclsCompositeException = null;

			try
				{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, lclsIExceptionHandle, lclsClassType, lstrMethodName, ref lclsCompositeException);

				mdicVariantInfoByAnimation[iSender].ActiveBorder.Opacity = iValue;
				}
			catch (System.Exception lclsCurrentException)
				{
				lclsManagedException = lclsCurrentException;
				} // catch

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, lclsIExceptionHandle, lclsManagedException, lclsCompositeException, lclsParams, lclsMethodException);
			} // ButtonAnimation_OnAnimationProcess

		/// <summary>
		/// Builds the four parts of one slot and appends its visuals to iContainer. The caller must
		/// then register the result in mlstVariants and in both lookup dictionaries. Size and
		/// placement come only from InternalResize, and visibility is set only by
		/// InternalDataRefresh, so a new slot stays hidden until then.
		/// </summary>
		private SLetterVariantInfo ButtonCreate(CContainer iContainer)
		{
			IExceptionHandle lclsIExceptionHandle = this;
			System.Object[,] lclsParams = new object[,] { { "iContainer", iContainer } };
			Type lclsClassType = typeof(UCLetterVariantsSkin);

			string lstrMethodName = "ButtonCreate(AIPortableService2.CContainer)";
			SLetterVariantInfo lstrResultValue = null;
			System.Exception lclsManagedException = null;
			CException lclsMethodException = null;
			CException lclsCompositeException = null;

			try
				{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, lclsIExceptionHandle, lclsClassType, lstrMethodName, ref lclsCompositeException);

				SDictionaryPageSkinSizes lsttDictionaryPageSkinSizes = CSizeProvider.DictionaryPageSkinSizes2Get();
				SDictionaryPageColors lsttColors = CColorProvider.DictionaryPageColors2Get();

				lstrResultValue = new SLetterVariantInfo();

				lstrResultValue.ActiveBorder = new UCRoundedRect();
				lstrResultValue.ActiveBorder.OnErrorOccurred += Handler_OnErrorOccurred;
				// The active border starts fully transparent. Only hover, the highlight animation
				// or the fade-out change its opacity afterwards.
				lstrResultValue.ActiveBorder.Opacity = 0;
				lstrResultValue.ActiveBorder.IsVisible = false;

				// Both borders ignore input, so touches on the area they share with the button
				// still reach the button.
				lstrResultValue.ActiveBorder.InputTransparentSet(true);

				SRoundedRectSettings lsttActiveBorderSettings = new SRoundedRectSettings();

				lstrResultValue.ActiveBorder.SettingsApply(lsttActiveBorderSettings);

				SButtonSettings lsttButtonSettings = new SButtonSettings();
				lsttButtonSettings.ButtonType = ButtonTypesEnum.Normal;
				lsttButtonSettings.IsEnabled = true;
				// The button's look comes from a skin manager that is resolved by assembly name
				// and type name.
				lsttButtonSettings.SkinManager = new SDynamicReference("PGXamarinDictionaryPageSkin4", "PGXamarinDictionaryPageSkin4.CLetterVariantButtonSkinManager");

				lstrResultValue.Button = new UCButton();
				// Hidden until InternalDataRefresh finds this slot within the current slot count.
				lstrResultValue.Button.Visible = false;

				lstrResultValue.Button.OnErrorOccurred += Handler_OnErrorOccurred;
				// Tap and double-tap both raise the same click event, while state changes drive
				// the active-border feedback.
				lstrResultValue.Button.OnButtonTap += Button_OnButtonTap;
				lstrResultValue.Button.OnButtonDoubleTap += Button_OnButtonDoubleTap;
				lstrResultValue.Button.OnStateChange += Button_OnStateChange;
				lstrResultValue.Button.SettingsApply(lsttButtonSettings);

				lstrResultValue.InactiveBorder = new UCRoundedRect();
				lstrResultValue.InactiveBorder.OnErrorOccurred += Handler_OnErrorOccurred;
				lstrResultValue.InactiveBorder.Opacity = 1;
				lstrResultValue.InactiveBorder.IsVisible = false;

				lstrResultValue.InactiveBorder.InputTransparentSet(true);

				SRoundedRectSettings lsttInactiveBorderSettings = new SRoundedRectSettings();

				// The inactive border's color is fixed here from the color provider. Only the
				// active border's color changes later, in ActiveBorderColorRefresh.
				lsttInactiveBorderSettings.BorderColor = Color.FromUint(lsttColors.TestLetterVariantColorSettings.Border.Value);

				lstrResultValue.InactiveBorder.SettingsApply(lsttInactiveBorderSettings);

				// Appended in this order: button, then inactive border, then active border. Both
				// borders therefore follow the button in the child list, which is why they were
				// made input-transparent above.
				iContainer.ChildAppend(lstrResultValue.Button.Control);
				iContainer.ChildAppend(lstrResultValue.InactiveBorder);
				iContainer.ChildAppend(lstrResultValue.ActiveBorder);

				// The per-frame and finish callbacks find this slot through
				// mdicVariantInfoByAnimation. The animation must be registered there before Start
				// is first called.
				lstrResultValue.Animation = new CAnimation();
				lstrResultValue.Animation.OnErrorOccurred += Handler_OnErrorOccurred;
				lstrResultValue.Animation.OnAnimationProcess += ButtonAnimation_OnAnimationProcess;
				lstrResultValue.Animation.OnAnimationFinish += ButtonAnimation_OnAnimationFinish;
				}
			catch (System.Exception lclsCurrentException)
				{
				lclsMethodException = CExceptionService.MethodExceptionCreate(lclsIExceptionHandle, lclsCurrentException);
				} // catch
		    finally
				{
				try
					{
					lclsCompositeException = CExceptionService.CompositeExceptionOpen();

					try
						{
						// Runs only when the body threw after the info object existed. Each part
						// is disposed through CExceptionService.ObjectDispose, and any error in
						// this cleanup is collected into the composite exception instead of
						// replacing the original one.
						if (lclsMethodException != null && lstrResultValue != null)
							{
							CExceptionService.ObjectDispose(lstrResultValue.Animation);
							CExceptionService.ObjectDispose(lstrResultValue.Button);
							CExceptionService.ObjectDispose(lstrResultValue.ActiveBorder);
							CExceptionService.ObjectDispose(lstrResultValue.InactiveBorder);
							} // if
						}
					catch (System.Exception lclsCurrentException)
						{
						CExceptionService.CompositeExceptionElementAdd(lclsCompositeException, lclsCurrentException);
						} // catch
					}
				catch (System.Exception lclsCurrentException)
					{
					lclsManagedException = lclsCurrentException;
					} // catch

				CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.PrivateMethod, lclsIExceptionHandle, lclsMethodException, lclsCompositeException,
					lclsManagedException, lclsParams);
				} // finally

			return lstrResultValue;
			} // ButtonCreate

		/// <summary>
		/// Forces the active border to opacity 0 when an animation completes, so no border remains
		/// visible after a highlight or a fade. The slot is looked up the same way as in the
		/// per-frame callback.
		/// </summary>
		private void ButtonAnimation_OnAnimationFinish(CAnimation iSender, IAnimatable iOwner)
		{
			IExceptionHandle lclsIExceptionHandle = this;
			System.Object[,] lclsParams = new object[,] { { "iSender", iSender }, { "iOwner", iOwner } };
			Type lclsClassType = typeof(UCLetterVariantsSkin);

			string lstrMethodName = "ButtonAnimation_OnAnimationFinish(SolneDex.CAnimation, Xamarin.Forms.IAnimatable)";
			System.Exception lclsManagedException = null;
			CException lclsMethodException = null;
			CException lclsCompositeException = null;

			try
				{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, lclsIExceptionHandle, lclsClassType, lstrMethodName,
					ref lclsCompositeException);

				mdicVariantInfoByAnimation[iSender].ActiveBorder.Opacity = 0;
				}
			catch (System.Exception lclsCurrentException)
				{
				lclsManagedException = lclsCurrentException;
				} // catch

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, lclsIExceptionHandle, lclsManagedException, lclsCompositeException,
				lclsParams, lclsMethodException);
			} // ButtonAnimation_OnAnimationFinish

		/// <summary>
		/// Drives the active border from button states, and only for slots held in mlstVariants.
		/// Resting states (Normal, Checked, Disabled) fade out a visible border. Hover-like states
		/// (MouseOver, Disallowed) stop any animation, recolor the border and show it at full
		/// opacity at once.
		/// </summary>
		private void Button_OnStateChange(UCButton iSender, ButtonStatesEnum iState, System.Boolean iIsToggled)
		{
			IExceptionHandle lclsIExceptionHandle = this;
			System.Object[,] lclsParams = new object[,] { { "iSender", iSender }, { "iState", iState }, { "iIsToggled", iIsToggled } };
			Type lclsClassType = typeof(UCLetterVariantsSkin);

			string lstrMethodName = "Button_OnStateChange(XAButton1.UCButton, AIPortableService2.ButtonStatesEnum, System.Boolean)";
			System.Exception lclsManagedException = null;
			CException lclsMethodException = null;
			CException lclsCompositeException = null;

			try
				{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, lclsIExceptionHandle, lclsClassType, lstrMethodName, ref lclsCompositeException);

				// A sender missing from mdicVariantInfoByButton throws KeyNotFoundException, which
				// is handed to the catch.
				SLetterVariantInfo lclsButtonInstane = mdicVariantInfoByButton[iSender];
				if (lclsButtonInstane.Metadata != null && lclsButtonInstane.Metadata.LetterValue != null)
					{
					System.String lstrLetterValue = lclsButtonInstane.Metadata.LetterValue;
					} // if

				if (mlstVariants.Contains(lclsButtonInstane))
					{
					switch (iState)
						{
						case ButtonStatesEnum.Normal:
						case ButtonStatesEnum.Checked:
						case ButtonStatesEnum.Disabled:

							if (lclsButtonInstane.Animation == null)
								{
								break;
								} // if

							// Each slot owns a single CAnimation. A running highlight must be
							// stopped before the same object can start the fade.
							if (lclsButtonInstane.Animation.IsStarted)
								{
								lclsButtonInstane.Animation.Stop();
								} // if 

							// Fades from the current opacity down to 0 over
							// BUTTON_BORDER_HIDE_ANIMATION_DURATION, with 1 as the repeat
							// argument. For example, after a hover left opacity at 1, the border
							// fades from 1 to 0 over 200 ms. If the border is already at 0,
							// nothing starts.
							if (lclsButtonInstane.ActiveBorder.Opacity > 0)
								{
								lclsButtonInstane.Animation.Start(lclsButtonInstane.ActiveBorder, BUTTON_BORDER_HIDE_ANIMATION_DURATION, lclsButtonInstane.ActiveBorder.Opacity, 0, false, 1);
								} // if

							break;
						case ButtonStatesEnum.Disallowed:
						case ButtonStatesEnum.MouseOver:

							if (lclsButtonInstane.Animation != null && lclsButtonInstane.Animation.IsStarted)
								{
								lclsButtonInstane.Animation.Stop();
								} // if

							// Recolors before showing the border, so it appears in the color for
							// the current mark mode and this slot's variant type.
							ActiveBorderColorRefresh(lclsButtonInstane);

							lclsButtonInstane.ActiveBorder.Opacity = 1;

							break;
						default:

							// Debug.Fail asserts only in debug builds. In release builds an
							// unknown state leaves the border as it is.
							System.Diagnostics.Debug.Fail("Unknown state.");

							break;
						} // switch
					} // if
				}
			catch (System.Exception lclsCurrentException)
				{
				lclsManagedException = lclsCurrentException;
				} // catch

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, lclsIExceptionHandle, lclsManagedException, lclsCompositeException, lclsParams, lclsMethodException);
			} // Button_OnStateChange

		/// <summary>
		/// Picks the active-border color. With color marking on, TestCorrect slots get the correct
		/// color and every other type gets the error color; with marking off, all slots use the
		/// unknown color. Slot Metadata must be non-null when marking is on. The settings are
		/// re-applied only when the stored color, compared as a uint, differs from the chosen one.
		/// </summary>
		private void ActiveBorderColorRefresh(SLetterVariantInfo iButtonInstance)
		{
			IExceptionHandle lclsIExceptionHandle = this;
			System.Object[,] lclsParams = new object[,] { { "iButtonInstance", iButtonInstance } };
			Type lclsClassType = typeof(UCLetterVariantsSkin);

			string lstrMethodName = "ActiveBorderColorRefresh(PGXamarinDictionaryPageSkin4.SLetterVariantInfo)";
			System.Exception lclsManagedException = null;
			CException lclsMethodException = null;
			CException lclsCompositeException = null;

			try
				{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, lclsIExceptionHandle, lclsClassType, lstrMethodName, ref lclsCompositeException);

				SDictionaryPageColors lsttColors = CColorProvider.DictionaryPageColors2Get();

				System.UInt32 ulngBorderColor;

				if (mblnVariantsColorMark)
					{
					if (iButtonInstance.Metadata.Type == LetterVariantTypesEnum.TestCorrect)
						{
						ulngBorderColor = lsttColors.TestCorrectLetterVariantBorder;
						} // if
					else
						{
						ulngBorderColor = lsttColors.TestErrorLetterVariantBorder;
						} // else
					} // if
				else
					{
					ulngBorderColor = lsttColors.TestUnknownLetterVariantBorder;
					} // else

				SRoundedRectSettings lsttActiveBorderSettings = iButtonInstance.ActiveBorder.SettingsGet();

				if (lsttActiveBorderSettings.BorderColor.ToUint() != ulngBorderColor)
					{
					lsttActiveBorderSettings.BorderColor = Xamarin.Forms.Color.FromUint(ulngBorderColor);

					iButtonInstance.ActiveBorder.SettingsApply(lsttActiveBorderSettings);
					} // if
				}
			catch (System.Exception lclsCurrentException)
				{
				lclsManagedException = lclsCurrentException;
				} // catch

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, lclsIExceptionHandle, lclsManagedException, lclsCompositeException, lclsParams, lclsMethodException);
			} // ActiveBorderColorRefresh

		/// <summary>
		/// A tap raises OnVariantClick with the slot's current metadata. Slots no longer held in
		/// mlstVariants are ignored.
		/// </summary>
		private void Button_OnButtonTap(UCButton iSender)
		{
			IExceptionHandle lclsIExceptionHandle = this;
			System.Object[,] lclsParams = new object[,] { { "iSender", iSender } };
			Type lclsClassType = typeof(UCLetterVariantsSkin);

			string lstrMethodName = "Button_OnButtonTap(XAButton1.UCButton)";
			System.Exception lclsManagedException = null;
			CException lclsMethodException = null;
			CException lclsCompositeException = null;

			try
				{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, lclsIExceptionHandle, lclsClassType, lstrMethodName, ref lclsCompositeException);

				SLetterVariantInfo lclsButtonInstane = mdicVariantInfoByButton[iSender];
				if (lclsButtonInstane.Metadata != null && lclsButtonInstane.Metadata.LetterValue != null)
					{
					System.String lstrLetterValue = lclsButtonInstane.Metadata.LetterValue;
					} // if

				if (mlstVariants.Contains(lclsButtonInstane))
					{
					OnVariantClickInvoke(lclsButtonInstane.Metadata);
					} // if
				}
			catch (System.Exception lclsCurrentException)
				{
				lclsManagedException = lclsCurrentException;
				} // catch

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, lclsIExceptionHandle, lclsManagedException, lclsCompositeException, lclsParams, lclsMethodException);
			} // Button_OnButtonTap

		/// <summary>
		/// Behaves exactly like a single tap, so a double tap raises OnVariantClick with the same
		/// metadata once more.
		/// </summary>
		private void Button_OnButtonDoubleTap(UCButton iSender)
		{
			IExceptionHandle lclsIExceptionHandle = this;
			System.Object[,] lclsParams = new object[,] { { "iSender", iSender } };
			Type lclsClassType = typeof(UCLetterVariantsSkin);

			string lstrMethodName = "Button_OnButtonDoubleTap(XAButton1.UCButton)";
			System.Exception lclsManagedException = null;
			CException lclsMethodException = null;
			CException lclsCompositeException = null;

			try
				{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, lclsIExceptionHandle, lclsClassType, lstrMethodName, ref lclsCompositeException);

				SLetterVariantInfo lclsButtonInstane = mdicVariantInfoByButton[iSender];
				if (lclsButtonInstane.Metadata != null && lclsButtonInstane.Metadata.LetterValue != null)
					{
					System.String lstrLetterValue = lclsButtonInstane.Metadata.LetterValue;
					} // if

				if (mlstVariants.Contains(lclsButtonInstane))
					{
					OnVariantClickInvoke(lclsButtonInstane.Metadata);
					} // if
				}
			catch (System.Exception lclsCurrentException)
				{
				lclsManagedException = lclsCurrentException;
				} // catch

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, lclsIExceptionHandle, lclsManagedException, lclsCompositeException, lclsParams, lclsMethodException);
			} // Button_OnButtonDoubleTap

		#endregion

		#region public methods

		/// <summary>
		/// Records the color-mark mode and the data, then reassigns slots. With
		/// iClearPreviousLetterVariants false, slots keep their letters wherever those letters
		/// still appear in the data. With true, every slot starts blank and all letters are placed
		/// anew. Buttons are not positioned here; newly created slots get their place only on the
		/// next Resize.
		/// </summary>
		public void DataRefresh(List<SLetterVariant> iData, System.Boolean iVariantsColorMark, System.Boolean iClearPreviousLetterVariants)
		{
			IExceptionHandle lclsIExceptionHandle = this;
			System.Object[,] lclsParams = new System.Object[,] { { "iData", iData }, { "iVariantsColorMark", iVariantsColorMark }, { "iClearPreviousLetterVariants", iClearPreviousLetterVariants } };
			Type lclsClassType = typeof(UCLetterVariantsSkin);

			string lstrMethodName =
				"DataRefresh(System.Collections.Generic.List<PGDictionaryPage3.SLetterVariant>, System.Boolean, System.Boolean)";
			System.Exception lclsManagedException = null;
			CException lclsMethodException = null;
			CException lclsCompositeException = null;

			try
				{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsIExceptionHandle, lclsClassType, lstrMethodName, ref lclsCompositeException);

				mblnVariantsColorMark = iVariantsColorMark;

				// The caller's list is kept by reference and later sorted in place by
				// InternalDataRefresh, so the caller sees its order change.
				mlstData = iData;

				if (mlstData == null)
					{
					mlstData = new List<SLetterVariant>();
					} // if

				// Clearing the cached size makes Resize's comparison fail on its next call, so the
				// layout is redone even when the size is unchanged.
				mclsSize = null;

				if (iClearPreviousLetterVariants)
					{
					foreach (SLetterVariantInfo lsttVariant in mlstVariants)
						{
						lsttVariant.Metadata = null;
						} // foreach
					} // if

				InternalDataRefresh();
				}
			catch (System.Exception lclsCurrentException)
				{
				lclsManagedException = lclsCurrentException;
				} // catch

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsIExceptionHandle, lclsManagedException, lclsCompositeException, lclsParams, lclsMethodException);
			} // DataRefresh

		#endregion

		#region private methods

		/// <summary>
		/// Assigns data entries to slots in four passes. First it sorts and indexes the data and
		/// grows the slot pool. Next it drops stale or misplaced assignments and reserves the last
		/// slot for the space. Then it places each remaining entry into a blank or displaceable
		/// slot. Last it pushes content, enabled state and visibility to the buttons. It must run
		/// after DataRefresh has set mlstData.
		/// </summary>
		private void InternalDataRefresh()
		{
			IExceptionHandle lclsIExceptionHandle = this;
			System.Object[,] lclsParams = null;
			Type lclsClassType = typeof(UCLetterVariantsSkin);

			string lstrMethodName = "InternalDataRefresh()";
			SLetterVariantInfo lclsVariantInfo = null;
			System.Exception lclsManagedException = null;
			CException lclsMethodException = null;
			CException lclsCompositeException = null;

			try
				{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, lclsIExceptionHandle, lclsClassType, lstrMethodName, ref lclsCompositeException);

				SDictionaryPageSkinSizes lsttDictionaryPageSkinSizes = CSizeProvider.DictionaryPageSkinSizes2Get();

				// Slot count: the top and bottom rows hold M-1 slots and the middle row holds M.
				// For example, M = 4 gives 3 + 4 + 3 = 10 slots at indices 0..9, and index 9 is
				// the one reserved for the space.
				System.Int64 longVariantsCount = 3 * lsttDictionaryPageSkinSizes.TestLetterVariantsInMiddleRowCount - 2;

				// Order: TestCorrect entries first, then the space, then TestError by ascending
				// Priority, then EnteredNotExpected by ascending Priority, then all others by
				// ascending Priority. Entries earlier in this order are placed first, and only the
				// first min(slot count, data count) indices may claim a new slot.
				mlstData.Sort
				(
					delegate(SLetterVariant iFirstValue, SLetterVariant iSecondValue)
						{
						System.Int32 lintResult;
						if (iFirstValue.Type == LetterVariantTypesEnum.TestCorrect)
							{
							lintResult = -1;
							} // if
						else if (iSecondValue.Type == LetterVariantTypesEnum.TestCorrect)
							{
							lintResult = 1;
							} // else if
						else if (iFirstValue.IsSpace)
							{
							lintResult = -1;
							} // else if
						else if (iSecondValue.IsSpace)
							{
							lintResult = 1;
							} // else if
						else if (iFirstValue.Type == LetterVariantTypesEnum.TestError)
							{
							if (iSecondValue.Type == LetterVariantTypesEnum.TestError)
								{
								lintResult = iFirstValue.Priority.CompareTo(iSecondValue.Priority);
								} // if
							else
								{
								lintResult = -1;
								} // else
							} // else if
						else if (iSecondValue.Type == LetterVariantTypesEnum.TestError)
							{
							lintResult = 1;
							} // else if
						else if (iFirstValue.Type == LetterVariantTypesEnum.EnteredNotExpected)
							{
							if (iSecondValue.Type == LetterVariantTypesEnum.EnteredNotExpected)
								{
								lintResult = iFirstValue.Priority.CompareTo(iSecondValue.Priority);
								} // if
							else
								{
								lintResult = -1;
								} // else
							} // else if
						else if (iSecondValue.Type == LetterVariantTypesEnum.EnteredNotExpected)
							{
							lintResult = 1;
							} // else if
						else
							{
							lintResult = iFirstValue.Priority.CompareTo(iSecondValue.Priority);
							} // else

						return lintResult;
						});

				SLetterVariant lclsSpaceVariant = null;
				// Indexes the data by LetterValue. A duplicate letter makes Add throw
				// ArgumentException, and the refresh stops in the catch. If several entries are
				// flagged IsSpace, the last one becomes lclsSpaceVariant.
				Dictionary<System.String, SLetterVariant> ldicVariantsByStringValue = new Dictionary<System.String, SLetterVariant>();
				foreach (SLetterVariant lsttVariant in mlstData)
					{
					if (lsttVariant.IsSpace)
						{
						lclsSpaceVariant = lsttVariant;
						} // if

					ldicVariantsByStringValue.Add(lsttVariant.LetterValue, lsttVariant);
					} // foreach

				// Grows the slot pool up to the slot count. Slots are never removed here, so after
				// the count shrinks the extra slots remain in the list and are hidden below.
				for (System.Int64 lngtCounter = mlstVariants.Count; lngtCounter < longVariantsCount; lngtCounter = lngtCounter + 1)
					{
					lclsVariantInfo = ButtonCreate(this);
					// Position is the index the slot gets when appended to mlstVariants, which the
					// Position sort below relies on.
					lclsVariantInfo.Position = mlstVariants.Count;
					mdicVariantInfoByAnimation.Add(lclsVariantInfo.Animation, lclsVariantInfo);
					mdicVariantInfoByButton.Add(lclsVariantInfo.Button, lclsVariantInfo);
					mlstVariants.Add(lclsVariantInfo);
					}

				// Keeps mlstVariants in Position order, so mlstVariants[j] is the slot with
				// Position j in the index loops that follow.
				mlstVariants.Sort
				(
					delegate(SLetterVariantInfo iFirstValue, SLetterVariantInfo iSecondValue)
						{
						return iFirstValue.Position.CompareTo(iSecondValue.Position);
						}
				);

				// A slot keeps its previous letter only if that letter is still in the data and
				// its Position is below the slot count. A space may stay only in the last slot.
				// The last slot receives the space whenever the data has one. Surviving
				// assignments are indexed by letter for the placement loop.
				Dictionary<System.String, SLetterVariantInfo> ldicButtonInstanceByVariantStringValue = new Dictionary<System.String, SLetterVariantInfo>();
				foreach (SLetterVariantInfo lclsButtonInstance in mlstVariants)
					{
					if (lclsButtonInstance.Metadata != null && !ldicVariantsByStringValue.ContainsKey(lclsButtonInstance.Metadata.LetterValue))
						{
						lclsButtonInstance.Metadata = null;
						} // if

					if (lclsButtonInstance.Position > longVariantsCount - 1)
						{
						lclsButtonInstance.Metadata = null;
						} // if

					if (lclsButtonInstance.Metadata != null && lclsButtonInstance.Metadata.IsSpace && lclsButtonInstance.Position != longVariantsCount - 1)
						{
						lclsButtonInstance.Metadata = null;
						} // if

					if (lclsSpaceVariant != null && lclsButtonInstance.Position == longVariantsCount - 1)
						{
						lclsButtonInstance.Metadata = lclsSpaceVariant;
						} // if

					if (lclsButtonInstance.Metadata != null)
						{
						// Add throws ArgumentException if two slots keep the same letter at this
						// point.
						ldicButtonInstanceByVariantStringValue.Add(lclsButtonInstance.Metadata.LetterValue, lclsButtonInstance);
						} // if
					} // foreach

				// lngMaxI limits which sorted entries may claim a new slot. With 10 slots and 14
				// entries, entries 0..9 can be placed, while entries 10..13 are shown only if they
				// already held a slot.
				System.Int64 lngMaxI = Math.Min(longVariantsCount, mlstData.Count);
				for (System.Int64 lngI = 0; lngI <= mlstData.Count - 1; lngI = lngI + 1)
					{
					SLetterVariant lsttVariant = mlstData[(int) lngI];

					SLetterVariantInfo lclsButtonInstance;
					// Letters already shown keep their slot and receive the fresh SLetterVariant.
					// A changed Type or Priority thus reaches the button without the letter
					// moving.
					ldicButtonInstanceByVariantStringValue.TryGetValue(lsttVariant.LetterValue, out lclsButtonInstance);

					if (lclsButtonInstance != null)
						{
						lclsButtonInstance.Metadata = lsttVariant;
						} // if

					if (lclsButtonInstance == null && lngI <= lngMaxI - 1)
						{
						// Correct and error letters may displace others when no blank slot exists.
						// Candidates are taken in this order: blank slots, then
						// NotEnteredNotExpected slots, then EnteredNotExpected slots, and finally
						// the single TestError slot with the smallest Priority. Slots holding
						// TestCorrect are never candidates. Example: with no blanks and two
						// NotEnteredNotExpected slots, one of the two is chosen at random and
						// replaced.
						if (lsttVariant.Type == LetterVariantTypesEnum.TestCorrect
							|| lsttVariant.Type == LetterVariantTypesEnum.TestError)
							{
							List<SLetterVariantInfo> llstBlanckButtonInstances = new List<SLetterVariantInfo>();
							List<SLetterVariantInfo> llstNotEnteredNotExpectedButtonInstances = new List<SLetterVariantInfo>();
							List<SLetterVariantInfo> llstEnteredNotExpectedButtonInstances = new List<SLetterVariantInfo>();
							List<SLetterVariantInfo> llstTestErrorButtonInstances = new List<SLetterVariantInfo>();

							for (System.Int64 lngJ = 0; lngJ <= longVariantsCount - 1; lngJ = lngJ + 1)
								{
								SLetterVariantInfo lclsCurrentButtonInstance = mlstVariants[(int) lngJ];
								if (lclsCurrentButtonInstance.Metadata == null)
									{
									llstBlanckButtonInstances.Add(lclsCurrentButtonInstance);
									} // if
								else if (lclsCurrentButtonInstance.Metadata.Type == LetterVariantTypesEnum.NotEnteredNotExpected)
									{
									llstNotEnteredNotExpectedButtonInstances.Add(lclsCurrentButtonInstance);
									} // else if
								else if (lclsCurrentButtonInstance.Metadata.Type == LetterVariantTypesEnum.EnteredNotExpected)
									{
									llstEnteredNotExpectedButtonInstances.Add(lclsCurrentButtonInstance);
									} // else if
								else if (lclsCurrentButtonInstance.Metadata.Type == LetterVariantTypesEnum.TestError)
									{
									llstTestErrorButtonInstances.Add(lclsCurrentButtonInstance);
									} // else if
								}


							List<SLetterVariantInfo> llstResultButtonInstances = new List<SLetterVariantInfo>();
							if (llstBlanckButtonInstances.Count > 0)
								{
								llstResultButtonInstances.AddRange(llstBlanckButtonInstances);
								} // if
							else if (llstNotEnteredNotExpectedButtonInstances.Count > 0)
								{
								llstResultButtonInstances.AddRange(llstNotEnteredNotExpectedButtonInstances);
								} // else if
							else if (llstEnteredNotExpectedButtonInstances.Count > 0)
								{
								llstResultButtonInstances.AddRange(llstEnteredNotExpectedButtonInstances);
								} // else if
							else if (llstTestErrorButtonInstances.Count > 0)
								{
								SLetterVariantInfo lclsMinPriorityButtonInstance = null;

								foreach (SLetterVariantInfo lclsCurrentButtonInstance in llstTestErrorButtonInstances)
									{
									// Keeps the TestError slot with the lowest Priority value. On
									// equal values the first one met in Position order wins.
									if (lclsMinPriorityButtonInstance == null || lclsMinPriorityButtonInstance.Metadata.Priority > lclsCurrentButtonInstance.Metadata.Priority)
										{
										lclsMinPriorityButtonInstance = lclsCurrentButtonInstance;
										} // if
									} // foreach

								if (lclsMinPriorityButtonInstance != null)
									{
									llstResultButtonInstances.Add(lclsMinPriorityButtonInstance);
									} // if
								} // else if

							if (llstResultButtonInstances.Count > 0)
								{
								// A random index among the candidates spreads test letters over
								// the grid instead of always filling the first matching slot.
								System.Int32 lintIndex = mclsRandom.Next(llstResultButtonInstances.Count);

								SLetterVariantInfo lclsButtonInstanceToReplace = llstResultButtonInstances[lintIndex];

								if (lclsButtonInstanceToReplace.Metadata != null)
									{
									// The displaced letter's index entry is removed, so a later
									// data entry with that letter is not matched to this slot and
									// may be placed anew instead.
									ldicButtonInstanceByVariantStringValue.Remove(lclsButtonInstanceToReplace.Metadata.LetterValue);
									} // if

								lclsButtonInstanceToReplace.Metadata = lsttVariant;
								} // if
							} // if
						else
							{
							// Other letter types take only the first blank slot in Position order;
							// with no blank slot they stay unshown.
							for (System.Int64 lngJ = 0; lngJ <= longVariantsCount - 1; lngJ = lngJ + 1)
								{
								SLetterVariantInfo lclsCurrentButtonInstance = mlstVariants[(int) lngJ];
								if (lclsCurrentButtonInstance.Metadata == null)
									{
									lclsCurrentButtonInstance.Metadata = lsttVariant;
									break;
									} // if
								}
							} // else
						} // if
					} // for

				// Pushes assignments to the buttons. Blank slots get no content and are disabled.
				// The space shows "__", and every other letter shows in lower case. Slots at or
				// beyond the slot count are hidden along with both of their borders.
				for (System.Int64 lngI = 0; lngI <= mlstVariants.Count - 1; lngI = lngI + 1)
					{
					SLetterVariantInfo lclsVariant = mlstVariants[(int) lngI];

					if (lclsVariant.Metadata == null)
						{
						lclsVariant.Button.ContentRefresh(null);
						lclsVariant.Button.Enabled = false;
						} // if
					else
						{
						System.String lstrContentValue;
						if (lclsVariant.Metadata.IsSpace)
							{
							lstrContentValue = "__";
							} // if
						else
							{
							lstrContentValue = lclsVariant.Metadata.LetterValue.ToLower();
							} // else

						lclsVariant.Button.ContentRefresh(lstrContentValue);

						lclsVariant.Button.Enabled = true;
						} // else

					if (lngI <= longVariantsCount - 1)
						{
						lclsVariant.ActiveBorder.IsVisible = true;
						lclsVariant.Button.Visible = true;
						lclsVariant.InactiveBorder.IsVisible = true;
						} // if
					else
						{
						lclsVariant.ActiveBorder.IsVisible = false;
						lclsVariant.Button.Visible = false;
						lclsVariant.InactiveBorder.IsVisible = false;
						} // else
					}
				}
			catch (System.Exception lclsCurrentException)
				{
				lclsMethodException = CExceptionService.MethodExceptionCreate(lclsIExceptionHandle, lclsCurrentException);
				} // catch
		    finally
				{
				try
					{
					lclsCompositeException = CExceptionService.CompositeExceptionOpen();

					try
						{
						// On failure, the slot created last in this call, if any, is removed from
						// the animation and button lookups, from mlstVariants and from this
						// container, and its parts are disposed.
						if (lclsMethodException != null && lclsVariantInfo != null)
							{
							if (lclsVariantInfo.Animation != null)
								{
								mdicVariantInfoByAnimation.Remove(lclsVariantInfo.Animation);
								lclsVariantInfo.Animation.Dispose();
								} // if

							if (lclsVariantInfo.ActiveBorder != null)
								{
								ChildRemove(lclsVariantInfo.ActiveBorder);
								lclsVariantInfo.ActiveBorder.Dispose();
								} // if

							if (lclsVariantInfo.InactiveBorder != null)
								{
								ChildRemove(lclsVariantInfo.InactiveBorder);
								lclsVariantInfo.InactiveBorder.Dispose();
								} // if

							if (lclsVariantInfo.Button != null)
								{
								ChildRemove(lclsVariantInfo.Button);
								mdicVariantInfoByButton.Remove(lclsVariantInfo.Button);
								mlstVariants.Remove(lclsVariantInfo);
								lclsVariantInfo.Button.Dispose();
								} // if
							} // if
						}
					catch (System.Exception lclsCurrentException)
						{
						CExceptionService.CompositeExceptionElementAdd(lclsCompositeException, lclsCurrentException);
						} // catch
					}
				catch (System.Exception lclsCurrentException)
					{
					lclsManagedException = lclsCurrentException;
					} // catch

				CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.PrivateMethod, lclsIExceptionHandle, lclsMethodException, lclsCompositeException,
					lclsManagedException, lclsParams);
				} // finally
			} // InternalDataRefresh

		/// <summary>
		/// Linear search returning the first slot whose metadata letter equals iLetterValue using
		/// ordinal string equality. Returns null when no slot matches or iVariants is empty; blank
		/// slots are skipped.
		/// </summary>
		private SLetterVariantInfo VariantInfoSearch(List<SLetterVariantInfo> iVariants, System.String iLetterValue)
		{
			IExceptionHandle lclsIExceptionHandle = this;
			System.Object[,] lclsParams = new object[,] { { "iVariants", iVariants }, { "iLetterValue", iLetterValue } };
			Type lclsClassType = typeof(UCLetterVariantsSkin);

			string lstrMethodName = "VariantInfoSearch(System.Collections.Generic.List<PGXamarinDictionaryPageSkin4.SLetterVariantInfo>, System.String)";
			SLetterVariantInfo lclsResult = null;
			System.Exception lclsManagedException = null;
			CException lclsMethodException = null;
			CException lclsCompositeException = null;

			try
				{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, lclsIExceptionHandle, lclsClassType, lstrMethodName, ref lclsCompositeException);

				foreach (SLetterVariantInfo lclsVariant in iVariants)
					{
					if (lclsVariant.Metadata != null && lclsVariant.Metadata.LetterValue == iLetterValue)
						{
						lclsResult = lclsVariant;

						break;
						} // if
					}
				}
			catch (System.Exception lclsCurrentException)
				{
				lclsManagedException = lclsCurrentException;
				} // catch

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, lclsIExceptionHandle, lclsManagedException, lclsCompositeException, lclsParams, lclsMethodException);
			return lclsResult;
			} // VariantInfoSearch

		/// <summary>
		/// Relays out only when the size differs from the cached one, or when DataRefresh has
		/// cleared the cache. Repeated calls with the same size do nothing.
		/// </summary>
		public override void Resize(System.Double iWidth, System.Double iHeight)
		{
			IExceptionHandle lclsIExceptionHandle = this;
			System.Object[,] lclsParams = new System.Object[,] { { "iWidth", iWidth }, { "iHeight", iHeight } };
			Type lclsClassType = typeof(UCLetterVariantsSkin);

			string lstrMethodName = "Resize(System.Double, System.Double)";
			System.Exception lclsManagedException = null;
			CException lclsMethodException = null;
			CException lclsCompositeException = null;

			try
				{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsIExceptionHandle, lclsClassType, lstrMethodName, ref lclsCompositeException);

				SSize lsttSize = new SSize(iWidth, iHeight);

				if (!mclsSize.HasValue || mclsSize.Value != lsttSize)
					{
					mclsSize = lsttSize;

					InternalResize(mclsSize.Value);
					} // if
				}
			catch (System.Exception lclsCurrentException)
				{
				lclsManagedException = lclsCurrentException;
				} // catch

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsIExceptionHandle, lclsManagedException, lclsCompositeException, lclsParams, lclsMethodException);
			} // Resize

		/// <summary>
		/// Reruns slot assignment, then copies the shown slots in Position order and sorts the copy
		/// for display. Border thickness and radius are reapplied to every shown slot, and the
		/// slots are placed in three rows. The slot count and row formulas here must match those in
		/// InternalDataRefresh.
		/// </summary>
		private void InternalResize(SSize iSize)
		{
			IExceptionHandle lclsIExceptionHandle = this;
			System.Object[,] lclsParams = new object[,] { { "iSize", iSize } };
			Type lclsClassType = typeof(UCLetterVariantsSkin);

			string lstrMethodName = "InternalResize(AIPortableService2.SSize)";
			System.Exception lclsManagedException = null;
			CException lclsMethodException = null;
			CException lclsCompositeException = null;

			try
				{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, lclsIExceptionHandle, lclsClassType, lstrMethodName, ref lclsCompositeException);

				InternalDataRefresh();

				SDictionaryPageSkinSizes lsttDictionaryPageSkinSizes = CSizeProvider.DictionaryPageSkinSizes2Get();
				SDictionaryPageColors lsttColors = CColorProvider.DictionaryPageColors2Get();

				mlstVariants.Sort
				(
					delegate(SLetterVariantInfo iFirstValue, SLetterVariantInfo iSecondValue)
						{
						return iFirstValue.Position.CompareTo(iSecondValue.Position);
						}
				);

				System.Int64 lngVariantsCount = 3 * lsttDictionaryPageSkinSizes.TestLetterVariantsInMiddleRowCount - 2;

				List<SLetterVariantInfo> llstVariants = new List<SLetterVariantInfo>();

				for (System.Int64 lngCounter = 0; lngCounter <= lngVariantsCount - 1; lngCounter++)
					{
					llstVariants.Add(mlstVariants[(int) lngCounter]);
					} // for

				// Lettered slots come first, ordered by string.CompareTo on LetterValue, which is
				// culture-sensitive. Blank slots follow, and the space always sorts last.
				llstVariants.Sort
				(
					delegate(SLetterVariantInfo iFirstValue, SLetterVariantInfo iSecondValue)
						{
						System.Int32 lintResult;
						if (iFirstValue.Metadata != null && iFirstValue.Metadata.IsSpace)
							{
							lintResult = 1;
							} // if
						else if (iSecondValue.Metadata != null && iSecondValue.Metadata.IsSpace)
							{
							lintResult = -1;
							} // else if
						else if (iFirstValue.Metadata == null)
							{
							if (iSecondValue.Metadata == null)
								{
								lintResult = 0;
								} // if
							else
								{
								lintResult = 1;
								} // else
							} // else if
						else if (iSecondValue.Metadata == null)
							{
							if (iFirstValue.Metadata == null)
								{
								lintResult = 0;
								} // if
							else
								{
								lintResult = -1;
								} // else
							} // else if
						else
							{
							lintResult = iFirstValue.Metadata.LetterValue.CompareTo(iSecondValue.Metadata.LetterValue);
							} // else

						return lintResult;
						}
				);

				// Vertical centering. For example, height 200, slot height 40 and gap 10 give
				// floor(0.5*(200-120-20)) = 30, so the rows start at 30, 80 and 130.
				System.Double dblTop1 = Math.Floor
				(
					0.5 * (iSize.Height - 3 * lsttDictionaryPageSkinSizes.TestLetterVariantSize.Height - 2 * lsttDictionaryPageSkinSizes.TestLetterVariantsDistance.Height));
				// The outer rows hold one slot fewer than the middle row. With M = 4, slot width
				// 40 and gap 10, their total width is 3*40 + 2*10 = 140, so at width 300 their
				// left edge is 80.
				System.Double dblTotalWidth1 = (lsttDictionaryPageSkinSizes.TestLetterVariantsInMiddleRowCount - 1) * lsttDictionaryPageSkinSizes.TestLetterVariantSize.Width +
												(lsttDictionaryPageSkinSizes.TestLetterVariantsInMiddleRowCount - 2)*lsttDictionaryPageSkinSizes.TestLetterVariantsDistance.Width;
				System.Double dblLeft1 = Math.Floor(0.5*(iSize.Width - dblTotalWidth1));

				// The middle row is 4*40 + 3*10 = 190 wide and starts at 55. The outer rows start
				// 25 further right, half a slot pitch, which staggers them against the middle row.
				System.Double dblTotalWidth2 = lsttDictionaryPageSkinSizes.TestLetterVariantsInMiddleRowCount*lsttDictionaryPageSkinSizes.TestLetterVariantSize.Width +
												(lsttDictionaryPageSkinSizes.TestLetterVariantsInMiddleRowCount - 1)*lsttDictionaryPageSkinSizes.TestLetterVariantsDistance.Width;
				System.Double dblLeft2 = Math.Floor(0.5*(iSize.Width - dblTotalWidth2));

				// Covers indices 0..3M-3, every shown slot, so hidden extra slots keep their old
				// border settings.
				for (System.Int64 lngCounter = 0; lngCounter <= 3*lsttDictionaryPageSkinSizes.TestLetterVariantsInMiddleRowCount - 3; lngCounter++)
					{
					SLetterVariantInfo lclsVariant = llstVariants[(int) lngCounter];

					SRoundedRectSettings lsttInactiveBorderSettings = lclsVariant.InactiveBorder.SettingsGet();

					lsttInactiveBorderSettings.BorderWidth = lsttDictionaryPageSkinSizes.TestLetterVariantInactiveBorderThickness;
					lsttInactiveBorderSettings.RadiusX = lsttDictionaryPageSkinSizes.TestLetterVariantBorderRadius.Width;
					lsttInactiveBorderSettings.RadiusY = lsttDictionaryPageSkinSizes.TestLetterVariantBorderRadius.Height;

					lclsVariant.InactiveBorder.SettingsApply(lsttInactiveBorderSettings);

					SRoundedRectSettings lsttActiveBorderSettings = lclsVariant.ActiveBorder.SettingsGet();

					lsttActiveBorderSettings.BorderWidth = lsttDictionaryPageSkinSizes.TestLetterVariantActiveBorderThickness;
					lsttActiveBorderSettings.RadiusX = lsttDictionaryPageSkinSizes.TestLetterVariantBorderRadius.Width;
					lsttActiveBorderSettings.RadiusY = lsttDictionaryPageSkinSizes.TestLetterVariantBorderRadius.Height;

					lclsVariant.ActiveBorder.SettingsApply(lsttActiveBorderSettings);
					} // for

				// Top row: sorted indices 0..M-2, with the column equal to the index.
				for (System.Int64 lngCounter = 0; lngCounter <= lsttDictionaryPageSkinSizes.TestLetterVariantsInMiddleRowCount - 2; lngCounter++)
					{
					SLetterVariantInfo lclsVariant = llstVariants[(int) lngCounter];

					System.Double dblTop;
						SRect lsttRect;
					System.Double dblLeft;
					dblTop = dblTop1;
					dblLeft = dblLeft1 + lngCounter*(lsttDictionaryPageSkinSizes.TestLetterVariantSize.Width + lsttDictionaryPageSkinSizes.TestLetterVariantsDistance.Width);
					lsttRect = new SRect(dblLeft, dblTop, lsttDictionaryPageSkinSizes.TestLetterVariantSize.Width, lsttDictionaryPageSkinSizes.TestLetterVariantSize.Height);

						// The active border is one unit larger on every side, so it surrounds the
						// inactive border rather than covering it.
						SRect lsttActiveBorderRect = new SRect(lsttRect.Left - 1, lsttRect.Top - 1, lsttRect.Width + 2, lsttRect.Height + 2);

					lclsVariant.ActiveBorder.SizeAndPositionSet(lsttActiveBorderRect);
					lclsVariant.InactiveBorder.SizeAndPositionSet(lsttRect);

					lclsVariant.Button.SizeAndPositionSet(lsttRect);
					lclsVariant.Button.Resize(lsttRect.Width, lsttRect.Height);
					} // for

				// Middle row: sorted indices M-1..2M-2, with the column equal to index - (M-1) and
				// the left edge at dblLeft2.
				for (System.Int64 lngCounter = lsttDictionaryPageSkinSizes.TestLetterVariantsInMiddleRowCount - 1; lngCounter <= 2 * lsttDictionaryPageSkinSizes.TestLetterVariantsInMiddleRowCount - 2; lngCounter++)
					{
					SLetterVariantInfo lclsVariant = llstVariants[(int) lngCounter];

					System.Double dblTop;
						SRect lsttRect;
					System.Double dblLeft;
					dblTop = dblTop1 + lsttDictionaryPageSkinSizes.TestLetterVariantSize.Height + lsttDictionaryPageSkinSizes.TestLetterVariantsDistance.Height;
					dblLeft = dblLeft2 + (lngCounter - lsttDictionaryPageSkinSizes.TestLetterVariantsInMiddleRowCount + 1) *
							(lsttDictionaryPageSkinSizes.TestLetterVariantSize.Width + lsttDictionaryPageSkinSizes.TestLetterVariantsDistance.Width);
					lsttRect = new SRect(dblLeft, dblTop, lsttDictionaryPageSkinSizes.TestLetterVariantSize.Width, lsttDictionaryPageSkinSizes.TestLetterVariantSize.Height);

						SRect lsttActiveBorderRect = new SRect(lsttRect.Left - 1, lsttRect.Top - 1, lsttRect.Width + 2, lsttRect.Height + 2);

					lclsVariant.ActiveBorder.SizeAndPositionSet(lsttActiveBorderRect);
					lclsVariant.InactiveBorder.SizeAndPositionSet(lsttRect);

					lclsVariant.Button.SizeAndPositionSet(lsttRect);
					lclsVariant.Button.Resize(lsttRect.Width, lsttRect.Height);
					} // for

				// Bottom row: sorted indices 2M-1..3M-3, with the column equal to index - (2M-1)
				// and the same left edge as the top row.
				for (System.Int64 lngCounter = 2 * lsttDictionaryPageSkinSizes.TestLetterVariantsInMiddleRowCount - 1; lngCounter <= 3 * lsttDictionaryPageSkinSizes.TestLetterVariantsInMiddleRowCount - 3; lngCounter++)
					{
					SLetterVariantInfo lclsVariant = llstVariants[(int) lngCounter];

					System.Double dblTop;
						SRect lsttRect;
					System.Double dblLeft;
					dblTop = dblTop1 + 2 *
							(lsttDictionaryPageSkinSizes.TestLetterVariantSize.Height + lsttDictionaryPageSkinSizes.TestLetterVariantsDistance.Height);
					dblLeft = dblLeft1 + (lngCounter - 2 * lsttDictionaryPageSkinSizes.TestLetterVariantsInMiddleRowCount + 1) *
							(lsttDictionaryPageSkinSizes.TestLetterVariantSize.Width + lsttDictionaryPageSkinSizes.TestLetterVariantsDistance.Width);
					lsttRect = new SRect(dblLeft, dblTop, lsttDictionaryPageSkinSizes.TestLetterVariantSize.Width, lsttDictionaryPageSkinSizes.TestLetterVariantSize.Height);

						SRect lsttActiveBorderRect = new SRect(lsttRect.Left - 1, lsttRect.Top - 1, lsttRect.Width + 2, lsttRect.Height + 2);

					lclsVariant.ActiveBorder.SizeAndPositionSet(lsttActiveBorderRect);
					lclsVariant.InactiveBorder.SizeAndPositionSet(lsttRect);

					lclsVariant.Button.SizeAndPositionSet(lsttRect);
					lclsVariant.Button.Resize(lsttRect.Width, lsttRect.Height);
					} // for
				}
			catch (System.Exception lclsCurrentException)
				{
				lclsManagedException = lclsCurrentException;
				} // catch

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, lclsIExceptionHandle, lclsManagedException, lclsCompositeException, lclsParams, lclsMethodException);
			} // InternalResize

		/// <summary>
		/// Flashes the slot showing iVariant's letter. It stops any running animation, recolors the
		/// border and animates its opacity from 0 to 1 over 500 ms, passing true and 3 as the last
		/// Start arguments. If no slot shows the letter, VariantInfoSearch returns null and the
		/// next member access throws, which reaches the catch.
		/// </summary>
		public void VariantHighlight(SLetterVariant iVariant)
		{
			IExceptionHandle lclsIExceptionHandle = this;
			System.Object[,] lclsParams = new object[,] { { "iVariant", iVariant } };
			Type lclsClassType = typeof(UCLetterVariantsSkin);

			string lstrMethodName = "VariantHighlight(PGDictionaryPage3.SLetterVariant)";
			System.Exception lclsManagedException = null;
			CException lclsMethodException = null;
			CException lclsCompositeException = null;

			try
				{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsIExceptionHandle, lclsClassType, lstrMethodName, ref lclsCompositeException);

				SLetterVariantInfo lclsVariantInfo = VariantInfoSearch(mlstVariants, iVariant.LetterValue);

				// The slot's single animation must be stopped before it can be restarted for the
				// highlight.
				if (lclsVariantInfo.Animation.IsStarted)
					{
					lclsVariantInfo.Animation.Stop();
					} // if 

				ActiveBorderColorRefresh(lclsVariantInfo);

				lclsVariantInfo.Animation.Start(lclsVariantInfo.ActiveBorder, BUTTON_HIGHLIGHT_ANIMATION_DURATION, 0, 1, true, 3);
				}
			catch (System.Exception lclsCurrentException)
				{
				lclsManagedException = lclsCurrentException;
				} // catch

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsIExceptionHandle, lclsManagedException, lclsCompositeException, lclsParams, lclsMethodException);
			} // VariantHighlight

		#endregion

		#region private event handlers

		/// <summary>
		/// Shared error handler for every child part. It passes the child's exception to
		/// CExceptionService with this control as the sender.
		/// </summary>
		private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
		{
			IExceptionHandle lclsIExceptionHandle = this;
			System.Object[,] lclsParams = new object[,] { { "iSender", iSender }, { "iException", iException } };
			Type lclsClassType = typeof(UCLetterVariantsSkin);

			string lstrMethodName = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";
			System.Exception lclsManagedException = null;
			CException lclsMethodException = null;
			CException lclsCompositeException = null;

			try
				{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, lclsIExceptionHandle, lclsClassType, lstrMethodName, ref lclsCompositeException);

				CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
				}
			catch (System.Exception lclsCurrentException)
				{
				lclsManagedException = lclsCurrentException;
				} // catch

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, lclsIExceptionHandle, lclsManagedException, lclsCompositeException, lclsParams, lclsMethodException);
			} // Handler_OnErrorOccurred

		#endregion

		#region IChildObjectsDisposeMethod

		/// <summary>
		/// Disposes the animation, button and both borders of every slot ever created, including
		/// hidden extra slots. The list and dictionaries themselves are left as they are.
		/// </summary>
		void IChildObjectsDisposeMethod.ChildObjectsDispose()
		{
			IExceptionHandle lclsIExceptionHandle = this;
			System.Object[,] lclsParams = null;
			Type lclsClassType = typeof(UCLetterVariantsSkin);

			string lstrMethodName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
			System.Exception lclsManagedException = null;
			CException lclsMethodException = null;
			CException lclsCompositeException = null;

			try
				{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.IInterfaceMethod, lclsIExceptionHandle, lclsClassType, lstrMethodName, ref lclsCompositeException);

				if (mlstVariants != null)
					{
					foreach (SLetterVariantInfo lsttVariant in mlstVariants)
						{
						CExceptionService.ObjectDispose(lsttVariant.Animation);

						CExceptionService.ObjectDispose(lsttVariant.Button);
						CExceptionService.ObjectDispose(lsttVariant.ActiveBorder);
						CExceptionService.ObjectDispose(lsttVariant.InactiveBorder);
						} // foreach
					} // if
				}
			catch (System.Exception lclsCurrentException)
				{
				lclsManagedException = lclsCurrentException;
				} // catch

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.IInterfaceMethod, lclsIExceptionHandle, lclsManagedException, lclsCompositeException, lclsParams, lclsMethodException);
			} // ChildObjectsDispose

		#endregion

		#region IControlSizeLogic

		/// <summary>
		/// Reports a fixed width, taken from FixedWidthGet.
		/// </summary>
		System.Boolean IControlSizeLogic.IsFixedWidth()
		{
			IExceptionHandle lclsIExceptionHandle = this;
			System.Object[,] lclsParams = null;
			Type lclsClassType = typeof(UCLetterVariantsSkin);

			string lstrMethodName = "IControlSizeLogic.IsFixedWidth()";
			System.Boolean lblnResult = false;
			System.Exception lclsManagedException = null;
			CException lclsMethodException = null;
			CException lclsCompositeException = null;

			try
				{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsIExceptionHandle, lclsClassType, lstrMethodName, ref lclsCompositeException);

				lblnResult = true;
				}
			catch (System.Exception lclsCurrentException)
				{
				lclsManagedException = lclsCurrentException;
				} // catch

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsIExceptionHandle, lclsManagedException, lclsCompositeException, lclsParams, lclsMethodException);

			return lblnResult;
			} // IsFixedWidth

		/// <summary>
		/// Reports a fixed height, taken from FixedHeightGet.
		/// </summary>
		System.Boolean IControlSizeLogic.IsFixedHeight()
		{
			IExceptionHandle lclsIExceptionHandle = this;
			System.Object[,] lclsParams = null;
			Type lclsClassType = typeof(UCLetterVariantsSkin);

			string lstrMethodName = "IControlSizeLogic.IsFixedHeight()";
			System.Boolean lblnResult = false;
			System.Exception lclsManagedException = null;
			CException lclsMethodException = null;
			CException lclsCompositeException = null;

			try
				{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsIExceptionHandle, lclsClassType, lstrMethodName, ref lclsCompositeException);

				lblnResult = true;
				}
			catch (System.Exception lclsCurrentException)
				{
				lclsManagedException = lclsCurrentException;
				} // catch

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsIExceptionHandle, lclsManagedException, lclsCompositeException, lclsParams, lclsMethodException);

			return lblnResult;
			} // IsFixedHeight

		/// <summary>
		/// The fixed width equals the middle row's width, M*slot width + (M-1)*gap; for M = 4,
		/// width 40 and gap 10 this is 190. The narrower outer rows fit inside it.
		/// </summary>
		System.Double IControlSizeLogic.FixedWidthGet()
		{
			IExceptionHandle lclsIExceptionHandle = this;
			System.Object[,] lclsParams = null;
			Type lclsClassType = typeof(UCLetterVariantsSkin);

			string lstrMethodName = "IControlSizeLogic.FixedWidthGet()";
			System.Double lblnResult = 0;
			System.Exception lclsManagedException = null;
			CException lclsMethodException = null;
			CException lclsCompositeException = null;

			try
				{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsIExceptionHandle, lclsClassType, lstrMethodName, ref lclsCompositeException);

				SDictionaryPageSkinSizes lsttDictionaryPageSkinSizes = CSizeProvider.DictionaryPageSkinSizes2Get();

				lblnResult = lsttDictionaryPageSkinSizes.TestLetterVariantsInMiddleRowCount * lsttDictionaryPageSkinSizes.TestLetterVariantSize.Width +
							(lsttDictionaryPageSkinSizes.TestLetterVariantsInMiddleRowCount - 1)*lsttDictionaryPageSkinSizes.TestLetterVariantsDistance.Width;
				}
			catch (System.Exception lclsCurrentException)
				{
				lclsManagedException = lclsCurrentException;
				} // catch

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsIExceptionHandle, lclsManagedException, lclsCompositeException, lclsParams, lclsMethodException);

			return lblnResult;
			} // FixedWidthGet

		/// <summary>
		/// The fixed height is three rows plus two gaps and does not depend on iWidth; for example,
		/// 3*40 + 2*10 = 140.
		/// </summary>
		System.Double IControlSizeLogic.FixedHeightGet(System.Double iWidth)
		{
			IExceptionHandle lclsIExceptionHandle = this;
			System.Object[,] lclsParams = new System.Object[,] { { "iWidth", iWidth } };
			Type lclsClassType = typeof(UCLetterVariantsSkin);

			string lstrMethodName = "IControlSizeLogic.FixedHeightGet(System.Double)";
			System.Double lblnResult = 0;
			System.Exception lclsManagedException = null;
			CException lclsMethodException = null;
			CException lclsCompositeException = null;

			try
				{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsIExceptionHandle, lclsClassType, lstrMethodName, ref lclsCompositeException);

				SDictionaryPageSkinSizes lsttDictionaryPageSkinSizes = CSizeProvider.DictionaryPageSkinSizes2Get();

				lblnResult = 3*lsttDictionaryPageSkinSizes.TestLetterVariantSize.Height + 2*lsttDictionaryPageSkinSizes.TestLetterVariantsDistance.Height;
				}
			catch (System.Exception lclsCurrentException)
				{
				lclsManagedException = lclsCurrentException;
				} // catch

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsIExceptionHandle, lclsManagedException, lclsCompositeException, lclsParams, lclsMethodException);

			return lblnResult;
			} // FixedHeightGet

		/// <summary>
		/// The body sets nothing, so the minimum width stays 0.
		/// </summary>
		System.Double IControlSizeLogic.MinWidthGet()
		{
			IExceptionHandle lclsIExceptionHandle = this;
			System.Object[,] lclsParams = null;
			Type lclsClassType = typeof(UCLetterVariantsSkin);

			string lstrMethodName = "IControlSizeLogic.MinWidthGet()";
			System.Double lblnResult = 0;
			System.Exception lclsManagedException = null;
			CException lclsMethodException = null;
			CException lclsCompositeException = null;

			try
				{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsIExceptionHandle, lclsClassType, lstrMethodName, ref lclsCompositeException);
				}
			catch (System.Exception lclsCurrentException)
				{
				lclsManagedException = lclsCurrentException;
				} // catch

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsIExceptionHandle, lclsManagedException, lclsCompositeException, lclsParams, lclsMethodException);

			return lblnResult;
			} // MinWidthGet

		/// <summary>
		/// As with the minimum width, the result stays 0 for any iWidth.
		/// </summary>
		System.Double IControlSizeLogic.MinHeightGet(System.Double iWidth)
		{
			IExceptionHandle lclsIExceptionHandle = this;
			System.Object[,] lclsParams = new System.Object[,] { { "iWidth", iWidth } };
			Type lclsClassType = typeof(UCLetterVariantsSkin);

			string lstrMethodName = "IControlSizeLogic.MinHeightGet(System.Double)";
			System.Double lblnResult = 0;
			System.Exception lclsManagedException = null;
			CException lclsMethodException = null;
			CException lclsCompositeException = null;

			try
				{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsIExceptionHandle, lclsClassType, lstrMethodName, ref lclsCompositeException);
				}
			catch (System.Exception lclsCurrentException)
				{
				lclsManagedException = lclsCurrentException;
				} // catch

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsIExceptionHandle, lclsManagedException, lclsCompositeException, lclsParams, lclsMethodException);

			return lblnResult;
			} // MinHeightGet

		#endregion
		
		/// <summary>
		/// Duration of the active-border fade-out after a button returns to a resting state.
		/// </summary>
		private static TimeSpan BUTTON_BORDER_HIDE_ANIMATION_DURATION = TimeSpan.FromMilliseconds(200);
		/// <summary>
		/// Duration passed to Start for each highlight run in VariantHighlight.
		/// </summary>
		private static TimeSpan BUTTON_HIGHLIGHT_ANIMATION_DURATION = TimeSpan.FromMilliseconds(500);
		private const System.Int64 BUTTON_HIGHLIGHT_ANIMATION_REPEAT_COUNT = 3;
		private const System.Boolean BORDER_ANIMATE = true;
		private const System.Boolean ALPHABETICALLY_ARRANGE = true;

		#region private fields

		/// <summary>
		/// The list last passed to DataRefresh, or an empty list if that call received null.
		/// InternalDataRefresh sorts it in place.
		/// </summary>
		List<PGDictionaryPage3.SLetterVariant> mlstData = null;
		/// <summary>
		/// The last size laid out. Null forces the next Resize to lay out again.
		/// </summary>
		private SSize? mclsSize = null;

		/// <summary>
		/// Every slot created so far, kept in Position order. It can hold more slots than the
		/// current count after the count shrinks.
		/// </summary>
		List<SLetterVariantInfo> mlstVariants;
		/// <summary>
		/// The color-mark mode from the last DataRefresh, read by ActiveBorderColorRefresh.
		/// </summary>
		private System.Boolean mblnVariantsColorMark;

		/// <summary>
		/// Filled when InternalDataRefresh creates a slot, and emptied of a slot only when its
		/// creation pass fails.
		/// </summary>
		Dictionary<UCButton, SLetterVariantInfo> mdicVariantInfoByButton;
		Dictionary<CAnimation, SLetterVariantInfo> mdicVariantInfoByAnimation;

		private Random mclsRandom;

		#endregion

		#region public event handlers

		/// <summary>
		/// Raised on tap or double tap with the slot's metadata; DataRefresh decides which slots
		/// are enabled to receive taps.
		/// </summary>
		public event VariantClickDelegate OnVariantClick;

		#endregion
		} // UCLetterVariantsSkin
	} // PGXamarinDictionaryPageSkin4
