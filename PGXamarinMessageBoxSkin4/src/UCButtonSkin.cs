/*
 * Supplies one button of the rich message box's button row. It wraps an XAButton1.UCButton that is
 * created in the constructor and reused. SettingsApply turns the button type into a localized
 * caption. It then asks CSkinManager for PGXamarinMessageBoxSkin2's button skin manager for that
 * caption, the default and cancel roles and the box's current type, and applies it as a tap
 * button. Width comes from the manager's current box width and button count, and height from the
 * size provider, so the manager's SettingsApply must run before this skin is configured or
 * measured. A tap becomes the skin's pressed notification, and ChildObjectsDispose disposes the
 * button.
 */
using System;
using AIPortableService2;
using PGLocalizationConstManager1;
using XAButton1;

namespace PGXamarinMessageBoxSkin4
{
	/// <summary>
	/// A button of the box: PGXamarinMessageBoxSkin2's button (its skin for a default, cancel or other
	/// button of the box's type), captioned by its type as XAMessageBox1 captions its buttons. A tap on
	/// it is the skin's press.
	/// </summary>
	public class UCButtonSkin : XAMessageBox2.AButtonSkin, GalroRio.IChildObjectsDisposeMethod
	{
		/// <summary>
		/// This holds the manager passed in, not a copy. SettingsApply and FixedWidthGet read the
		/// manager's settings at the time of the call, so a later CSkinManager.SettingsApply
		/// changes this skin's look and width.
		/// </summary>
		private CSkinManager mclsSkinManager;
		/// <summary>
		/// Created once in the constructor and reused for every SettingsApply. It is set to null by
		/// ChildObjectsDispose.
		/// </summary>
		private XAButton1.UCButton mclsButton;

		public UCButtonSkin(CSkinManager iSkinManager)
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = new object[,] { { "iSkinManager", iSkinManager } };
			Type lclsCurrentType = typeof(UCButtonSkin);
			string lstrMethodName = "UCButtonSkin(PGXamarinMessageBoxSkin4.CSkinManager)";
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				// Here the wrapper uses the Constructor kind, both before and after the body.
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Constructor, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// The manager names the button skin for the box's type and knows the width of the row's buttons.
				this.mclsSkinManager = iSkinManager;
				this.mclsButton = new XAButton1.UCButton();
				// The button's errors are routed to Handler_OnErrorOccurred, which passes them on
				// as this skin's errors.
				this.mclsButton.OnErrorOccurred += Handler_OnErrorOccurred;
				// A tap on the inner button reaches this skin only through this subscription, and
				// Button_OnButtonTap turns it into the skin's press.
				this.mclsButton.OnButtonTap += Button_OnButtonTap;
				// The button becomes a child of this skin; Resize later places it at this skin's
				// origin.
				this.ChildAppend(this.mclsButton);
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Constructor, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);
		}

		/// <summary>
		/// Captions and colours the button for its type and roles.
		/// </summary>
		public override void SettingsApply(XAMessageBox2.SSkinButtonSettings iSettings)
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = new object[,] { { "iSettings", iSettings } };
			Type lclsCurrentType = typeof(UCButtonSkin);
			string lstrMethodName = "SettingsApply(XAMessageBox2.SSkinButtonSettings)";
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.MethodWithoutReturnValue, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// lstrCaption is left null only on the default branch. That branch calls
				// SystemExceptionThrow, and any exception from it is caught below, which skips
				// building and applying the button settings.
				string lstrCaption = null;
				// Each button type maps to one caption constant. For example,
				// MessageBoxButtonsEnum.Delete gives BUTTON_DELETE_CAPTION. A type with no case
				// here falls to the default branch.
				switch (iSettings.Type)
				{
					case MessageBoxButtonsEnum.OK:
						lstrCaption = CConstManager.Messagebox.BUTTON_OK_CAPTION;
						break;
					case MessageBoxButtonsEnum.Cancel:
						lstrCaption = CConstManager.Messagebox.BUTTON_CANCEL_CAPTION;
						break;
					case MessageBoxButtonsEnum.Buy:
						lstrCaption = CConstManager.Messagebox.BUTTON_BUY_CAPTION;
						break;
					case MessageBoxButtonsEnum.Update:
						lstrCaption = CConstManager.Messagebox.BUTTON_UPDATE_CAPTION;
						break;
					case MessageBoxButtonsEnum.DoNotAskMe:
						lstrCaption = CConstManager.Messagebox.BUTTON_DONOTASKME_CAPTION;
						break;
					case MessageBoxButtonsEnum.WriteReview:
						lstrCaption = CConstManager.Messagebox.BUTTON_WRITEREVIEW_CAPTION;
						break;
					case MessageBoxButtonsEnum.RememberLater:
						lstrCaption = CConstManager.Messagebox.BUTTON_REMEMBERLATER_CAPTION;
						break;
					case MessageBoxButtonsEnum.Delete:
						lstrCaption = CConstManager.Messagebox.BUTTON_DELETE_CAPTION;
						break;
					case MessageBoxButtonsEnum.Lesson:
						lstrCaption = CConstManager.Messagebox.BUTTON_LESSON_CAPTION;
						break;
					case MessageBoxButtonsEnum.Premium:
						lstrCaption = CConstManager.Messagebox.BUTTON_PREMIUM_CAPTION;
						break;
					default:
						GalroRio.CExceptionService.SystemExceptionThrow("Нераспознанное значение нумератора типа кнопки.", "Значение нумератора", iSettings.Type);
						break;
				}
				XAButton1.SButtonSettings lclsButtonSettings = new XAButton1.SButtonSettings();
				// The manager adds its current MessageBoxType to the caption, IsDefault and
				// IsCancel. It passes them to a PGXamarinMessageBoxSkin2 manager that it creates
				// on first use and shares among all its buttons. The returned reference becomes
				// the button's skin.
				lclsButtonSettings.SkinManager = this.mclsSkinManager.ButtonSkinManagerGet(lstrCaption, iSettings.IsDefault, iSettings.IsCancel);
				// With the Tap type, the button raises OnButtonTap, which Button_OnButtonTap
				// handles.
				lclsButtonSettings.ButtonType = ButtonTypesEnum.Tap;
				// The box reuses its button skins, so the button takes the caption and look of its new place.
				this.mclsButton.SettingsApply(lclsButtonSettings);
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.MethodWithoutReturnValue, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);
		}

		/// <summary>
		/// The button fills the skin.
		/// </summary>
		public override void Resize(double iWidth, double iHeight)
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = new object[,] { { "iWidth", iWidth }, { "iHeight", iHeight } };
			Type lclsCurrentType = typeof(UCButtonSkin);
			string lstrMethodName = "Resize(System.Double, System.Double)";
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.MethodWithoutReturnValue, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// The button is placed at 0,0 with the full width and height given to this skin.
				// Resize then passes the same size on to the button.
				this.mclsButton.SizeAndPositionSet(0, 0, iWidth, iHeight);
				this.mclsButton.Resize(iWidth, iHeight);
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.MethodWithoutReturnValue, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);
		}

		#region size logic

		/// <summary>
		/// An equal share of the row, as high as the message box sizes give the buttons.
		/// </summary>
		public override bool IsFixedWidth()
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = null;
			Type lclsCurrentType = typeof(UCButtonSkin);
			string lstrMethodName = "IsFixedWidth()";
			bool lclsResult = false;
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// The width is fixed to the share that FixedWidthGet computes, rather than left to
				// the layout.
				lclsResult = true;
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);

			return lclsResult;
		}

		public override bool IsFixedHeight()
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = null;
			Type lclsCurrentType = typeof(UCButtonSkin);
			string lstrMethodName = "IsFixedHeight()";
			bool lclsResult = false;
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// The height is fixed to the size provider's ButtonHeight, as returned by
				// FixedHeightGet.
				lclsResult = true;
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);

			return lclsResult;
		}

		public override double FixedWidthGet()
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = null;
			Type lclsCurrentType = typeof(UCButtonSkin);
			string lstrMethodName = "FixedWidthGet()";
			double lclsResult = 0;
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// The value is recomputed on each call. For example, a 640 box with three buttons
				// and a separator of 1 gives Math.Floor((640 - 2) / 3) = 212.
				lclsResult = this.mclsSkinManager.ButtonWidthGet();
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);

			return lclsResult;
		}

		public override double FixedHeightGet(double iWidth)
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = new object[,] { { "iWidth", iWidth } };
			Type lclsCurrentType = typeof(UCButtonSkin);
			string lstrMethodName = "FixedHeightGet(System.Double)";
			double lclsResult = 0;
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// iWidth is not used; every button gets the same ButtonHeight whatever its width.
				lclsResult = PGPortableUISettingsProvider2.CSizeProvider.MessageBoxSkinSizesGet().ButtonHeight;
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);

			return lclsResult;
		}

		public override double MinWidthGet()
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = null;
			Type lclsCurrentType = typeof(UCButtonSkin);
			string lstrMethodName = "MinWidthGet()";
			double lclsResult = 0;
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// No minimum width is given, since the fixed width already sets it.
				lclsResult = 0;
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);

			return lclsResult;
		}

		public override double MinHeightGet(double iWidth)
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = new object[,] { { "iWidth", iWidth } };
			Type lclsCurrentType = typeof(UCButtonSkin);
			string lstrMethodName = "MinHeightGet(System.Double)";
			double lclsResult = 0;
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// The minimum height is the same ButtonHeight as the fixed height, so the button
				// has one height value from both methods.
				lclsResult = PGPortableUISettingsProvider2.CSizeProvider.MessageBoxSkinSizesGet().ButtonHeight;
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);

			return lclsResult;
		}

		#endregion

		#region event handlers

		/// <summary>
		/// This runs when the inner button is tapped. iSender is only recorded in the parameter
		/// array.
		/// </summary>
		private void Button_OnButtonTap(XAButton1.UCButton iSender)
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = new object[,] { { "iSender", iSender } };
			Type lclsCurrentType = typeof(UCButtonSkin);
			string lstrMethodName = "Button_OnButtonTap(XAButton1.UCButton)";
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				// Here the wrapper uses the EventHandler kind.
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.EventHandler, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// Raises the AButtonSkin pressed notification for this skin's place in the row.
				OnPressedInvoke();
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.EventHandler, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);
		}

		/// <summary>
		/// Passes a child's error on through this skin's exception handling.
		/// </summary>
		private void Handler_OnErrorOccurred(GalroRio.IExceptionHandle iSender, GalroRio.CException iException)
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = new object[,] { { "iSender", iSender }, { "iException", iException } };
			Type lclsCurrentType = typeof(UCButtonSkin);
			string lstrMethodName = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				// Here the wrapper uses the OnErrorOccurredEventHandler kind.
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.OnErrorOccurredEventHandler, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// The button's exception is handed on with this skin as the handle, so an error
				// inside the button surfaces at this skin's level.
				GalroRio.CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.OnErrorOccurredEventHandler, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);
		}

		#endregion

		/// <summary>
		/// Disposes the child controls and clears the fields so later calls cannot reach disposed
		/// objects.
		/// </summary>
		void GalroRio.IChildObjectsDisposeMethod.ChildObjectsDispose()
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = null;
			Type lclsCurrentType = typeof(UCButtonSkin);
			string lstrMethodName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.DisposeObjectsMethod, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// Only the button is disposed. mclsSkinManager is not disposed here, because the
				// skin received it rather than created it.
				GalroRio.CExceptionService.ObjectDispose(this.mclsButton, true);
				// After this, SettingsApply, Resize or a tap meets a null field instead of a
				// disposed button, and the resulting exception goes through the standard handling.
				this.mclsButton = null;
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.DisposeObjectsMethod, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);
		}
	}
}
