/*
 * Provides the answer-help control: one toolbar-style UCButton that fills the control and is drawn
 * by UCAnswerHelpButtonSkin through a skin manager named by assembly and type strings. The
 * constructor builds the button's settings from the toolbar colours and the AnswerHelp icon,
 * subscribes to its tap and error events, applies the settings and appends the button as a child.
 * Taps become OnClickInvoke, errors from the button go to the exception service with this control
 * as the source, and size queries and Resize go to the button. ChildObjectsDispose releases the
 * button.
 */
using Xamarin.Forms;

using GalroRio;
using AIPortableService2;
using SolneDex;
using PGDictionaryPage1;
using PGPortableUISettingsProvider2;
using XAButton1;

using static PGPortableUISettingsProvider2.CColorProvider;
using static PGPortableUISettingsProvider2.CGraphicProvider;
using static PGPortableUISettingsProvider2.CSizeProvider;

namespace PGXamarinDictionaryPageSkin2
{
	class UCAnswerHelpSkin : AAnswerHelpSkin, IChildObjectsDisposeMethod
	{
		/// <summary>
		/// The only child; created in the constructor and cleared by ChildObjectsDispose, after
		/// which the size members and Resize have no button to use.
		/// </summary>
		UCButton mclsButton;

		public UCAnswerHelpSkin()
		{
			const string METHODNAME = "UCAnswerHelpSkin()";
			System.Exception lclsError = null;
			CException lclsBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, this, typeof(UCAnswerHelpSkin), METHODNAME, ref lclsBodyException);

				// The toolbar's button colours become the per-state colours that the button skin
				// keeps for StateChange.
				var lclsColors = CColorProvider.ToolBarColorsGet();

				var lclsSkinSetting = new SAnswerHelpButtonSkinSettings();
				lclsSkinSetting.Colors = lclsColors.ButtonColors;
				// AnswerHelp matches the icon size entry that the button skin's Resize uses to
				// centre the icon.
				lclsSkinSetting.IconType = IconTypesEnum.AnswerHelp;

				var lclsSettings = new SButtonSettings();
				lclsSettings.ButtonType = ButtonTypesEnum.ToolBarButton;
				lclsSettings.IsEnabled = true;
				// The skin manager is resolved from these assembly and type name strings, and
				// lclsSkinSetting goes with it; its type is the one the button skin's
				// SettingsApply casts its argument to.
				lclsSettings.SkinManager = new SDynamicReference("PGXamarinDictionaryPageSkin2", "PGXamarinDictionaryPageSkin2.CAnswerHelpButtonSkinManager",
					lclsSkinSetting);

				mclsButton = new UCButton();
				// Both handlers are attached before SettingsApply, so events the button raises
				// while applying its settings also reach this control.
				mclsButton.OnErrorOccurred += Handler_OnErrorOccurred;
				mclsButton.OnButtonTap += mclsButton_OnButtonTap;

				mclsButton.SettingsApply(lclsSettings);

				ChildAppend(mclsButton);
			}
			catch (System.Exception lclsException)
			{
				lclsError = lclsException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, this, lclsError, lclsBodyException, null, null);
		}

		void mclsButton_OnButtonTap(UCButton iSender)
		{
			const string METHODNAME = "mclsButton_OnButtonTap(XAButton1.UCButton)";
			object[,] larrParameters = new object[,] { { nameof(iSender), iSender } };
			System.Exception lclsError = null;
			CException lclsBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, this, typeof(UCAnswerHelpSkin), METHODNAME, ref lclsBodyException);

				// Turns a button tap into this control's own click notification.
				OnClickInvoke();
			}
			catch (System.Exception lclsException)
			{
				lclsError = lclsException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, this, lclsError, lclsBodyException, larrParameters, null);
		}

		public override double FixedHeightGet()
		{
			const string METHODNAME = "FixedHeightGet()";
			double ldblResult = 0;
			System.Exception lclsError = null;
			CException lclsBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, this, typeof(UCAnswerHelpSkin), METHODNAME, ref lclsBodyException);

				// Both fixed sizes come from the button, so they reflect the button skin's size
				// provider values.
				ldblResult = mclsButton.FixedHeightGet();
			}
			catch (System.Exception lclsException)
			{
				lclsError = lclsException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, this, lclsError, lclsBodyException, null, null);
			return ldblResult;
		}

		public override double FixedWidthGet()
		{
			const string METHODNAME = "FixedWidthGet()";
			double ldblResult = 0;
			System.Exception lclsError = null;
			CException lclsBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, this, typeof(UCAnswerHelpSkin), METHODNAME, ref lclsBodyException);

				// The fixed width is the button's minimum width; no separate fixed width is
				// requested from the button.
				ldblResult = mclsButton.MinWidthGet();
			}
			catch (System.Exception lclsException)
			{
				lclsError = lclsException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, this, lclsError, lclsBodyException, null, null);
			return ldblResult;
		}

		public override void Resize(double iWidth, double iHeight)
		{
			const string METHODNAME = "Resize(System.Double, System.Double)";
			object[,] larrParameters = new object[,] { { nameof(iWidth), iWidth }, { nameof(iHeight), iHeight } };
			System.Exception lclsError = null;
			CException lclsBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, this, typeof(UCAnswerHelpSkin), METHODNAME, ref lclsBodyException);

				// The button is placed at the origin and given the whole area first, then told to
				// lay itself out for that size, so its skin can centre the icon within it.
				mclsButton.SizeAndPositionSet(0, 0, iWidth, iHeight);
				mclsButton.Resize(iWidth, iHeight);
			}
			catch (System.Exception lclsException)
			{
				lclsError = lclsException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, this, lclsError, lclsBodyException, larrParameters, null);
		}

		void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
		{
			const string METHODNAME = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";
			object[,] larrParameters = new object[,] { { nameof(iSender), iSender }, { nameof(iException), iException } };
			System.Exception lclsError = null;
			CException lclsBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, this, typeof(UCAnswerHelpSkin), METHODNAME, ref lclsBodyException);

				// Reports the button's error as this control's own, passing along the exception
				// the button supplied.
				CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
			}
			catch (System.Exception lclsException)
			{
				lclsError = lclsException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, this, lclsError, lclsBodyException, larrParameters, null);
		}

		void IChildObjectsDisposeMethod.ChildObjectsDispose()
		{
			const string METHODNAME = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
			System.Exception lclsError = null;
			CException lclsBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InterfaceMethod, this, typeof(UCAnswerHelpSkin), METHODNAME, ref lclsBodyException);

				// Disposes the button and clears the field; the handlers attached in the
				// constructor are not detached here.
				CExceptionService.ObjectDispose(mclsButton, true);
				mclsButton = null;
			}
			catch (System.Exception lclsException)
			{
				lclsError = lclsException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InterfaceMethod, this, lclsError, lclsBodyException, null, null);
		}
	}
}
