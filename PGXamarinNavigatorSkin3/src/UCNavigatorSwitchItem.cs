/*
 * A navigator list row that shows a caption label on the left, a toggle switch on the right, a
 * bottom separator line and, except on the first row, a top separator line. SettingsApply creates
 * these children the first time it runs and only updates them on later calls. Resize, MinWidthGet
 * and FixedHeightGet read the switch and caption fields, so SettingsApply must run first. A change
 * of the switch value comes in through Switch_OnValueChange and goes out as this item's
 * OnValueChange event. Every method wraps its body in the CExceptionService
 * BeforeBodyProcess/AfterBodyProcess pair, and the handle type chosen in each method is passed to
 * both calls.
 */
using System;
using GalroRio;
using AIPortableService2;
using PGPortableUISettingsProvider2;
using SolneDex;
using XALabel1;
using XAToggleSwitch2;
using Xamarin.Forms;

namespace PGXamarinNavigatorSkin3
{
	internal class UCNavigatorSwitchItem : CContainer, IChildObjectsDisposeMethod
	{
		/// <summary>
		/// Handlers receive this row, not the inner switch, together with the new switch value.
		/// </summary>
		public delegate void OnValueChangeDelegate(UCNavigatorSwitchItem iSender, bool iValue);
		public event OnValueChangeDelegate OnValueChange;

		/// <summary>
		/// Holds the settings from the last SettingsApply call; its IsFirst flag decides whether a
		/// top border is created.
		/// </summary>
		private SNavigatorSwitchItemSettings mclsSettings;
		private UCLabel mclsCaption;
		private UCToggleSwitch mclsSwitch;
		/// <summary>
		/// Stays null while every applied setting has IsFirst set, which is why Resize checks it
		/// before use.
		/// </summary>
		private BoxView mclsTopBorder;
		private BoxView mclsBottomBorder;

		/// <summary>
		/// Subscribed to the inner switch only once, when SettingsApply creates it, and forwards
		/// the value unchanged to OnValueChangeInvoke.
		/// </summary>
		private void Switch_OnValueChange(UCToggleSwitch iSender, Boolean iValue)
		{
			IExceptionHandle lclsExceptionHandle = this;
			Object[,] lpparrParameters = { { "iSender", iSender }, { "iValue", iValue } };

			const MethodErrorHandleTypesEnum lpenmHandleType = MethodErrorHandleTypesEnum.CaptureIsolateCompositeError;
			Type lclsMethodClassType = typeof(UCNavigatorSwitchItem);
			const String lpstrMethodName = "Switch_OnValueChange(XAToggleSwitch2.UCToggleSwitch, System.Boolean)";

			Exception lclsOccurredException = null;
			CException lclsMethodChainException = null;
			CException lclsLastChainedException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(lpenmHandleType, lclsExceptionHandle, lclsMethodClassType, lpstrMethodName, ref lclsLastChainedException);

				OnValueChangeInvoke(iValue);
			}
			catch (Exception lclsException)
			{
				// The exception is not rethrown here; it is handed to AfterBodyProcess with the
				// parameter array, which acts on it according to the handle type above.
				lclsOccurredException = lclsException;
			}

			CExceptionService.AfterBodyProcess(lpenmHandleType, lclsExceptionHandle, lclsOccurredException, lclsLastChainedException, lpparrParameters, lclsMethodChainException);
		}

		/// <summary>
		/// Lays out the children inside the row. Both sizes are first clamped up to the row's
		/// internal minimum width and fixed height, so a request that is too small still yields a
		/// usable layout.
		/// </summary>
		public override void Resize(double iWidth, double iHeight)
		{
			IExceptionHandle lclsExceptionHandle = this;
			Object[,] lpparrParameters = { { "iWidth", iWidth }, { "iHeight", iHeight } };

			const MethodErrorHandleTypesEnum lpenmHandleType = MethodErrorHandleTypesEnum.ThrowException;
			Type lclsMethodClassType = typeof(UCNavigatorSwitchItem);
			const String lpstrMethodName = "Resize(System.Double, System.Double)";

			Exception lclsOccurredException = null;
			CException lclsMethodChainException = null;
			CException lclsLastChainedException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(lpenmHandleType, lclsExceptionHandle, lclsMethodClassType, lpstrMethodName, ref lclsLastChainedException);

				PGPortableUISettingsProvider2.SNavigatorSkinSizes lclsSkinSizes = CSizeProvider.NavigatorSkinSizesGet();
				PGPortableUISettingsProvider2.SNavigatorFonts lclsFonts = CFontProvider.NavigatorFontsGet();

				//Aplicamos las fuentes:
				CFontManager.FontSettingsApply(mclsCaption, lclsFonts.DefaultButtonFont); //Reapplying the font when the size is changed are required because the caption control can work as a dynamic size depending on the renderer.

				//Cálculo del tamaño mínimo necesario para mostrar el elemento de lista interno sin problemas  
				Double lblnInternalMinWidth = InternalMinWidthGet();
				Double lblnInternalFixedHeight = InternalFixedHeightGet();

				// Removes the list margin on both sides. For example, iWidth 320 with
				// ItemListMargin 10 gives 300, unless InternalMinWidthGet returns more.
				Double lblnRealWidth = iWidth - (2 * lclsSkinSizes.ItemListMargin);
				lblnRealWidth = Math.Max(lblnInternalMinWidth, lblnRealWidth);

				// The row is never shorter than InternalFixedHeightGet, which is at least the skin
				// RowHeight.
				Double lblnRealHeight = Math.Max(lblnInternalFixedHeight, iHeight);

				// The switch gets the larger of its own minimum and the skin size in each
				// direction, so the skin can enlarge it but not shrink it below what it needs.
				Double lblnRealSwitchW = Math.Max(mclsSwitch.MinWidthGet(), lclsSkinSizes.SwitchSize.Width);
				Double lblnRealSwitchH = Math.Max(mclsSwitch.FixedHeightGet(), lclsSkinSizes.SwitchSize.Height);

				//Cálculos en eje X:
				Double lblnRealSwitchFieldW = lblnRealSwitchW + (lclsSkinSizes.SwitchFieldWidth - lclsSkinSizes.SwitchSize.Width);
				// The caption gets whatever the switch field leaves. For example, width 300,
				// SwitchFieldWidth 60, SwitchSize.Width 50 and a switch minimum of 40 give a
				// switch of 50, a field of 60 + (50 − 50) = 60, and a caption field of 240.
				Double lblnCaptionField = lblnRealWidth - lblnRealSwitchFieldW;

				//Cálculos de tamaño y posición para el Caption:
				Double lblnTextH = mclsCaption.TextHeightGet(lblnCaptionField - lclsSkinSizes.ItemTextMargins.Left - lclsSkinSizes.ItemTextMargins.Right);
				// Caps the measured text height so it fits between the top and bottom border
				// lines.
				lblnTextH = Math.Min(lblnTextH, lblnRealHeight - (2 * lclsSkinSizes.BorderHeight));  //Ajustamos el texto al alto-Padding disponible.
				// X starts at the left text margin. Y centres the text in the requested iHeight,
				// rounded up. The width is the caption field minus both text margins.
				SRect lstrptCaptionRect = new SRect(lclsSkinSizes.ItemTextMargins.Left.Value, Math.Ceiling((iHeight - lblnTextH) / 2), lblnCaptionField - lclsSkinSizes.ItemTextMargins.Left.Value - lclsSkinSizes.ItemTextMargins.Right.Value, lblnTextH);
				mclsCaption.SizeAndPositionSet(lstrptCaptionRect);

				//Cálculos de tamaño y posición para el Switch:
				SRect lclsSwitchSetupRect = new SRect(lblnRealWidth - lblnRealSwitchFieldW + Math.Ceiling((lblnRealSwitchFieldW - lblnRealSwitchW) / 2), lclsSkinSizes.BorderHeight + Math.Ceiling((lblnRealHeight - lblnRealSwitchH) / 2), lblnRealSwitchW, lblnRealSwitchH);
				// The switch is centred inside the switch field at the right edge. With width 300,
				// field 60 and switch 50, x is 240 + ceil(5) = 245. With height 44, switch height
				// 30 and BorderHeight 1, y is 1 + ceil(7) = 8.
				mclsSwitch.SizeAndPositionSet(lclsSwitchSetupRect);
				// Resize runs after the switch has been placed, so the switch lays out its own
				// parts at the final size.
				mclsSwitch.Resize(lblnRealSwitchW, lblnRealSwitchH);

				//Cálculos de tamaño y posición para los bordes:
				if (mclsTopBorder != null)
					mclsTopBorder.SizeAndPositionSet(0, 0, lblnRealWidth, lclsSkinSizes.BorderHeight);

				// The bottom border is used without a null check, because every SettingsApply call
				// creates it.
				mclsBottomBorder.SizeAndPositionSet(0, lblnRealHeight - lclsSkinSizes.BorderHeight, lblnRealWidth, lclsSkinSizes.BorderHeight);
			}
			catch (Exception lclsException)
			{
				lclsOccurredException = lclsException;
			}

			CExceptionService.AfterBodyProcess(lpenmHandleType, lclsExceptionHandle, lclsOccurredException, lclsLastChainedException, lpparrParameters, lclsMethodChainException);
		}

		/// <summary>
		/// Raises OnValueChange only when there are subscribers. The handlers run inside
		/// CodeInCompositeErrorExecute, so a failing subscriber goes through that service instead
		/// of straight back into the switch's event.
		/// </summary>
		private void OnValueChangeInvoke(Boolean iValue)
		{
			IExceptionHandle lclsExceptionHandle = this;
			Object[,] lpparrParameters = { { "iValue", iValue } };

			const MethodErrorHandleTypesEnum lpenmHandleType = MethodErrorHandleTypesEnum.NeverShowError;
			Type lclsMethodClassType = typeof(UCNavigatorSwitchItem);
			const String lpstrMethodName = "OnValueChangeInvoke(System.Boolean)";

			Exception lclsOccurredException = null;
			CException lclsMethodChainException = null;
			CException lclsLastChainedException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(lpenmHandleType, lclsExceptionHandle, lclsMethodClassType, lpstrMethodName, ref lclsLastChainedException);

				if (OnValueChange != null)
				{
					CExceptionService.CodeInCompositeErrorExecute(() => OnValueChange(this, iValue));
				}
			}
			catch (Exception lclsException)
			{
				lclsOccurredException = lclsException;
			}

			CExceptionService.AfterBodyProcess(lpenmHandleType, lclsExceptionHandle, lclsOccurredException, lclsLastChainedException, lpparrParameters, lclsMethodChainException);
		}

		/// <summary>
		/// Stores the settings and sets the row background. It then creates any missing child and
		/// appends it once. Colours, caption text, switch value and enabled state are applied again
		/// on every call, so the method can be called repeatedly to refresh the row.
		/// </summary>
		public void SettingsApply(SNavigatorSwitchItemSettings iSettings)
		{
			IExceptionHandle lclsExceptionHandle = this;
			Object[,] lpparrParameters = { { "iSettings", iSettings } };

			const MethodErrorHandleTypesEnum lpenmHandleType = MethodErrorHandleTypesEnum.ThrowException;
			Type lclsMethodClassType = typeof(UCNavigatorSwitchItem);
			const String lpstrMethodName = "SettingsApply(PGXamarinNavigatorSkin3.SNavigatorSwitchItemSettings)";

			Exception lclsOccurredException = null;
			CException lclsMethodChainException = null;
			CException lclsLastChainedException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(lpenmHandleType, lclsExceptionHandle, lclsMethodClassType, lpstrMethodName, ref lclsLastChainedException);

				mclsSettings = iSettings;

				SNavigatorColors lclsClrs = CColorProvider.NavigatorColorsGet();
				SSeparatorColors lclsSeparatorColors = CColorProvider.SeparatorColorsGet();

				base.Background = lclsClrs.ListItem.Normal.Background;

				//ListItemCaption:
				if (mclsCaption == null)
				{
					// Errors raised by the label are routed to Handler_OnErrorOccurred, the same
					// as for the switch below.
					mclsCaption = (UCLabel)CUserInterface.TextBlockCreate();
					mclsCaption.OnErrorOccurred += this.Handler_OnErrorOccurred;
					this.ChildAppend(mclsCaption);

					mclsCaption.LineBreakMode = LineBreakMode.WordWrap;
					mclsCaption.VerticalTextAlignment = TextAlignment.Center;
				}
				CColorManager.ColorSettingsApply(mclsCaption, lclsClrs.ListItemCaption.Normal);
				mclsCaption.Text = iSettings.Caption;

				//TopBorder:
				if (!mclsSettings.IsFirst)
				{
					// A top border created by an earlier call is kept, and still laid out by
					// Resize, even if a later call marks the row as first; only its colour update
					// is skipped.
					if (mclsTopBorder == null)
					{
						mclsTopBorder = new BoxView();
						this.ChildAppend(mclsTopBorder);
					}

					mclsTopBorder.BackgroundColor = Color.FromUint(lclsSeparatorColors.TopBorder);
				}

				//BottomBorder:
				if (mclsBottomBorder == null)
				{
					mclsBottomBorder = new BoxView();
					this.ChildAppend(mclsBottomBorder);
				}
				mclsBottomBorder.BackgroundColor = Color.FromUint(lclsSeparatorColors.BottomBorder);

				//Circle, Toggle & Background
				if (mclsSwitch == null)
				{
					// The handlers are attached only inside this creation branch, so calling
					// SettingsApply again does not subscribe them twice.
					mclsSwitch = new UCToggleSwitch();
					mclsSwitch.OnErrorOccurred += this.Handler_OnErrorOccurred;
					mclsSwitch.OnValueChange += this.Switch_OnValueChange;
					this.ChildAppend(mclsSwitch);
				}

				// A new switch settings object is built on each call. It names the switch skin
				// manager by assembly and class name, with no skin settings of its own.
				SToggleSwitchSettings lclsSettings = new SToggleSwitchSettings();
				lclsSettings.SkinManager = new SDynamicReference();
				lclsSettings.SkinManager.AssemblyName = "PGXamarinToggleSwitchSkin3";
				lclsSettings.SkinManager.ClassName = "PGXamarinToggleSwitchSkin3.CSkinManager";
				lclsSettings.SkinManager.Settings = null;

				lclsSettings.Value = iSettings.SwitchState;
				// Enabled is set directly on the control before the switch's SettingsApply, which
				// receives only the skin reference and the value.
				mclsSwitch.Enabled = iSettings.Enabled;

				mclsSwitch.SettingsApply(lclsSettings);
			}
			catch (Exception lclsException)
			{
				lclsOccurredException = lclsException;
			}

			CExceptionService.AfterBodyProcess(lpenmHandleType, lclsExceptionHandle, lclsOccurredException, lclsLastChainedException, lpparrParameters, lclsMethodChainException);
		}

		/// <summary>
		/// Public wrapper around InternalMinWidthGet with the ThrowException handle type; Resize
		/// calls the internal version directly.
		/// </summary>
		public Double MinWidthGet()
		{
			IExceptionHandle lclsExceptionHandle = this;
			Object[,] lpparrParameters = null;

			const MethodErrorHandleTypesEnum lpenmHandleType = MethodErrorHandleTypesEnum.ThrowException;
			Type lclsMethodClassType = typeof(UCNavigatorSwitchItem);
			const String lpstrMethodName = "MinWidthGet()";

			Double lblnResponse = 0;
			Exception lclsOccurredException = null;
			CException lclsMethodChainException = null;
			CException lclsLastChainedException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(lpenmHandleType, lclsExceptionHandle, lclsMethodClassType, lpstrMethodName, ref lclsLastChainedException);

				// If the body fails before this assignment, the returned value is the initial 0,
				// unless AfterBodyProcess throws first.
				lblnResponse = InternalMinWidthGet();
			}
			catch (Exception lclsException)
			{
				lclsOccurredException = lclsException;
			}

			CExceptionService.AfterBodyProcess(lpenmHandleType, lclsExceptionHandle, lclsOccurredException, lclsLastChainedException, lpparrParameters, lclsMethodChainException);
			return (lblnResponse);
		}

		/// <summary>
		/// Computes the narrowest width at which the switch and the caption margins still fit. Like
		/// Resize, it needs mclsSwitch to exist.
		/// </summary>
		private Double InternalMinWidthGet()
		{
			IExceptionHandle lclsExceptionHandle = this;
			Object[,] lpparrParameters = null;

			const MethodErrorHandleTypesEnum lpenmHandleType = MethodErrorHandleTypesEnum.NeverShowError;
			Type lclsMethodClassType = typeof(UCNavigatorSwitchItem);
			const String lpstrMethodName = "InternalMinWidthGet()";

			Double lblnResponse = 0;
			Exception lclsOccurredException = null;
			CException lclsMethodChainException = null;
			CException lclsLastChainedException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(lpenmHandleType, lclsExceptionHandle, lclsMethodClassType, lpstrMethodName, ref lclsLastChainedException);

				PGPortableUISettingsProvider2.SNavigatorSkinSizes lclsSizes = CSizeProvider.NavigatorSkinSizesGet();

				Double lblnTextMargins = lclsSizes.ItemTextMargins.Left.Value + lclsSizes.ItemTextMargins.Right.Value;
				Double lblnCircleW = mclsSwitch.MinWidthGet();

				// Takes the larger of SwitchFieldWidth and the switch minimum, then adds the gap
				// between the field and the skin switch width. For example, margins 8 + 8, a field
				// of 60, a switch minimum of 40 and a switch width of 50 give max(60, 40) + 10 =
				// 70, and 16 + 70 = 86 in total.
				Double lblnCaptionFieldMinW = Math.Max(lclsSizes.SwitchFieldWidth, lblnCircleW) + (lclsSizes.SwitchFieldWidth - lclsSizes.SwitchSize.Width);
				lblnResponse = lblnTextMargins + lblnCaptionFieldMinW;
			}
			catch (Exception lclsException)
			{
				lclsOccurredException = lclsException;
			}

			CExceptionService.AfterBodyProcess(lpenmHandleType, lclsExceptionHandle, lclsOccurredException, lclsLastChainedException, lpparrParameters, lclsMethodChainException);
			return (lblnResponse);
		}

		/// <summary>
		/// Public wrapper around InternalFixedHeightGet with the ThrowException handle type,
		/// returning 0 if the body fails and AfterBodyProcess does not throw.
		/// </summary>
		public Double FixedHeightGet()
		{
			IExceptionHandle lclsExceptionHandle = this;
			Object[,] lpparrParameters = null;

			const MethodErrorHandleTypesEnum lpenmHandleType = MethodErrorHandleTypesEnum.ThrowException;
			Type lclsMethodClassType = typeof(UCNavigatorSwitchItem);
			const String lpstrMethodName = "FixedHeightGet()";

			Double lblnResponse = 0;
			Exception lclsOccurredException = null;
			CException lclsMethodChainException = null;
			CException lclsLastChainedException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(lpenmHandleType, lclsExceptionHandle, lclsMethodClassType, lpstrMethodName, ref lclsLastChainedException);

				lblnResponse = InternalFixedHeightGet();
			}
			catch (Exception lclsException)
			{
				lclsOccurredException = lclsException;
			}

			CExceptionService.AfterBodyProcess(lpenmHandleType, lclsExceptionHandle, lclsOccurredException, lclsLastChainedException, lpparrParameters, lclsMethodChainException);
			return (lblnResponse);
		}

		private Double InternalFixedHeightGet()
		{
			IExceptionHandle lclsExceptionHandle = this;
			Object[,] lpparrParameters = null;

			const MethodErrorHandleTypesEnum lpenmHandleType = MethodErrorHandleTypesEnum.NeverShowError;
			Type lclsMethodClassType = typeof(UCNavigatorSwitchItem);
			const String lpstrMethodName = "InternalFixedHeightGet()";

			Double lblnResponse = 0;
			Exception lclsOccurredException = null;
			CException lclsMethodChainException = null;
			CException lclsLastChainedException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(lpenmHandleType, lclsExceptionHandle, lclsMethodClassType, lpstrMethodName, ref lclsLastChainedException);

				PGPortableUISettingsProvider2.SNavigatorSkinSizes lclsSizes = CSizeProvider.NavigatorSkinSizesGet();
				Double lblnCircleH = mclsSwitch.FixedHeightGet();

				// The row height is the larger of the switch's fixed height and the skin row
				// height. For example, a 30-high switch with RowHeight 44 gives 44.
				lblnResponse = Math.Max(lblnCircleH, lclsSizes.RowHeight);
			}
			catch (Exception lclsException)
			{
				lclsOccurredException = lclsException;
			}

			CExceptionService.AfterBodyProcess(lpenmHandleType, lclsExceptionHandle, lclsOccurredException, lclsLastChainedException, lpparrParameters, lclsMethodChainException);
			return (lblnResponse);
		}

		/// <summary>
		/// Receives errors raised by the caption and the switch and passes them on with this row as
		/// the reporting object.
		/// </summary>
		private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
		{
			IExceptionHandle lclsExceptionHandle = this;
			Object[,] lpparrParameters = { { "iSender", iSender }, { "iException", iException } };

			const MethodErrorHandleTypesEnum lpenmHandleType = MethodErrorHandleTypesEnum.CaptureIsolateCompositeError;
			Type lclsMethodClassType = typeof(UCNavigatorSwitchItem);
			const String lpstrMethodName = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";

			Exception lclsOccurredException = null;
			CException lclsMethodChainException = null;
			CException lclsLastChainedException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(lpenmHandleType, lclsExceptionHandle, lclsMethodClassType, lpstrMethodName, ref lclsLastChainedException);

				CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
			}
			catch (Exception lclsException)
			{
				lclsOccurredException = lclsException;
			}

			CExceptionService.AfterBodyProcess(lpenmHandleType, lclsExceptionHandle, lclsOccurredException, lclsLastChainedException, lpparrParameters, lclsMethodChainException);
		}

		#region IChildObjectsDisposeMethod members
		/// <summary>
		/// Disposes and clears only the switch and the caption; both border boxes are left as they
		/// are. After this, Resize and the size getters would dereference null fields until
		/// SettingsApply creates new children.
		/// </summary>
		void IChildObjectsDisposeMethod.ChildObjectsDispose()
		{
			IExceptionHandle lclsExceptionHandle = this;
			Object[,] lpparrParameters = null;

			const MethodErrorHandleTypesEnum lpenmHandleType = MethodErrorHandleTypesEnum.RegisterError;
			Type lclsMethodClassType = typeof(UCNavigatorSwitchItem);
			const String lpstrMethodName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";

			Exception lclsOccurredException = null;
			CException lclsMethodChainException = null;
			CException lclsLastChainedException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(lpenmHandleType, lclsExceptionHandle, lclsMethodClassType, lpstrMethodName, ref lclsLastChainedException);

				CExceptionService.ObjectDispose(mclsSwitch, true);
				mclsSwitch = null;

				CExceptionService.ObjectDispose(mclsCaption, true);
				mclsCaption = null;
			}
			catch (Exception lclsException)
			{
				lclsOccurredException = lclsException;
			}

			CExceptionService.AfterBodyProcess(lpenmHandleType, lclsExceptionHandle, lclsOccurredException, lclsLastChainedException, lpparrParameters, lclsMethodChainException);
		}
		#endregion
	}
}
