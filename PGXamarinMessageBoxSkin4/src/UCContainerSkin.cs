/*
 * Skin for the message box body: it paints the box background and owns the thin BoxView lines that
 * divide the caption, the message and the buttons. The CSkinManager given to the constructor is
 * the only source of the button count and button width. Resize reads both on each call, so the
 * manager must already know the shown box's buttons when the box is resized. ColorsApply stores
 * the button border colour in a field that Resize uses for separators it creates, so separators
 * added after a colour change still get the current colour. Resize grows or trims the button
 * separators to match the count and places every line from the provider's skin sizes, while the
 * size-logic members report no size of their own. ChildObjectsDispose releases all the separators.
 */
using System;
using System.Collections.Generic;
using SolneDex;
using Xamarin.Forms;

namespace PGXamarinMessageBoxSkin4
{
	/// <summary>
	/// The box: its colour, the separator under the caption, the one over the buttons and those between
	/// the buttons, placed as in PGXamarinMessageBoxSkin2 (the caption, message and buttons are the box's
	/// other skins, which the message box lays over it).
	/// </summary>
	public class UCContainerSkin : XAMessageBox2.AContainerSkin, GalroRio.IChildObjectsDisposeMethod
	{
		/// <summary>
		/// Held, not owned: ChildObjectsDispose does not dispose it. Only ButtonCountGet and
		/// ButtonWidthGet are called on it.
		/// </summary>
		private CSkinManager mclsSkinManager;
		/// <summary>
		/// Line under the caption, coloured with the caption border colour.
		/// </summary>
		private Xamarin.Forms.BoxView mclsTopSeparator;
		/// <summary>
		/// Line above the button row, coloured with the cached button separator colour.
		/// </summary>
		private Xamarin.Forms.BoxView mclsBottomSeparator;
		/// <summary>
		/// Vertical lines between buttons. Resize keeps the count at one less than the button
		/// count, never below zero.
		/// </summary>
		private List<Xamarin.Forms.BoxView> mlstButtonSeparators;
		/// <summary>
		/// Button border colour cached by ColorsApply. It holds default(Color) until ColorsApply
		/// first runs, so separators made by a Resize before that get that default.
		/// </summary>
		private Xamarin.Forms.Color mclsButtonSeparatorColor;

		/// <summary>
		/// Creates the two fixed separators at once. Button separators are created later by Resize,
		/// since their count depends on the box shown.
		/// </summary>
		public UCContainerSkin(CSkinManager iSkinManager)
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = new object[,] { { "iSkinManager", iSkinManager } };
			Type lclsCurrentType = typeof(UCContainerSkin);
			string lstrMethodName = "UCContainerSkin(PGXamarinMessageBoxSkin4.CSkinManager)";
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Constructor, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// The manager knows the buttons of the box shown (their number and width).
				this.mclsSkinManager = iSkinManager;
				// Both fixed separators exist from construction on; their colours and frames come
				// from ColorsApply and Resize.
				this.mclsTopSeparator = new Xamarin.Forms.BoxView();
				this.ChildAppend(this.mclsTopSeparator);
				this.mclsBottomSeparator = new Xamarin.Forms.BoxView();
				this.ChildAppend(this.mclsBottomSeparator);
				// Starts empty; Resize adds the first separators when the manager reports two or
				// more buttons.
				this.mlstButtonSeparators = new List<Xamarin.Forms.BoxView>();
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.Constructor, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);
		}

		/// <summary>
		/// Paints the box and its separators in the colours of the box's type.
		/// </summary>
		internal void ColorsApply(PGPortableUISettingsProvider2.SMessageBoxTypeColors iColors)
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = new object[,] { { "iColors", iColors } };
			Type lclsCurrentType = typeof(UCContainerSkin);
			string lstrMethodName = "ColorsApply(PGPortableUISettingsProvider2.SMessageBoxTypeColors)";
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.MethodWithoutReturnValue, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// The box background takes the text colours' background; the separators below
				// convert their uint colours with Color.FromUint.
				this.Background = iColors.TextColors.Background.Value;
				this.mclsTopSeparator.BackgroundColor = Xamarin.Forms.Color.FromUint(iColors.CaptionColors.Border.Value);
				// Cached before the loop, so that both the existing separators here and any
				// created by a later Resize use the same colour.
				this.mclsButtonSeparatorColor = Xamarin.Forms.Color.FromUint(iColors.ButtonColors.Normal.Border.Value);
				this.mclsBottomSeparator.BackgroundColor = this.mclsButtonSeparatorColor;
				// Recolours only the separators already in the list. If no Resize has run yet, the
				// list is empty and the cached colour covers separators made later.
				foreach (BoxView lclsButtonSeparator in this.mlstButtonSeparators)
				{
					lclsButtonSeparator.BackgroundColor = this.mclsButtonSeparatorColor;
				}
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.MethodWithoutReturnValue, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);
		}

		/// <summary>
		/// Places the separators in the box of the given size.
		/// </summary>
		public override void Resize(double iWidth, double iHeight)
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = new object[,] { { "iWidth", iWidth }, { "iHeight", iHeight } };
			Type lclsCurrentType = typeof(UCContainerSkin);
			string lstrMethodName = "Resize(System.Double, System.Double)";
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.MethodWithoutReturnValue, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// Sizes are read once per call from the provider. For the top separator, an iWidth
				// of 301 and a TopSeparatorWidth of 100 give a left edge of Math.Ceiling(201 / 2)
				// = Math.Ceiling(100.5) = 101, at a y of CaptionHeight, directly under the
				// caption.
				PGPortableUISettingsProvider2.SMessageBoxSkinSizes lclsMessageBoxSkinSizes = PGPortableUISettingsProvider2.CSizeProvider.MessageBoxSkinSizesGet();

				// The top separator is centred under the caption; the bottom one spans the box over the buttons.
				this.mclsTopSeparator.SizeAndPositionSet(Math.Ceiling((iWidth - lclsMessageBoxSkinSizes.TopSeparatorWidth) / 2), lclsMessageBoxSkinSizes.CaptionHeight, lclsMessageBoxSkinSizes.TopSeparatorWidth, lclsMessageBoxSkinSizes.TopSeparatorHeight);
				// The button row fills the bottom ButtonHeight of the box. For an iHeight of 200
				// and a ButtonHeight of 40 it starts at 160, and a bottom separator 1 high is
				// placed at 159, just above it.
				double lintButtonsTop = iHeight - lclsMessageBoxSkinSizes.ButtonHeight;
				this.mclsBottomSeparator.SizeAndPositionSet(0, lintButtonsTop - lclsMessageBoxSkinSizes.BottomSeparatorHeight, iWidth, lclsMessageBoxSkinSizes.BottomSeparatorHeight);

				// One separator fewer than buttons; the box reuses its skin, so the row of an earlier box is
				// matched first.
				int lintButtonCount = this.mclsSkinManager.ButtonCountGet();
				// Grows the list to the count minus one; for 0 or 1 buttons the target is -1 or 0
				// and nothing is added. New separators take the cached colour and are appended
				// before being listed.
				while (this.mlstButtonSeparators.Count < lintButtonCount - 1)
				{
					BoxView lclsButtonSeparator = new BoxView();
					lclsButtonSeparator.BackgroundColor = this.mclsButtonSeparatorColor;
					this.ChildAppend(lclsButtonSeparator);
					this.mlstButtonSeparators.Add(lclsButtonSeparator);
				}
				// Trims from the end. Math.Max keeps the target at 0 when the count is 0, so the
				// loop empties the list rather than comparing with -1.
				while (this.mlstButtonSeparators.Count > Math.Max(lintButtonCount - 1, 0))
				{
					// Removal from the view comes before removal from the list, while the index
					// still names the same separator.
					this.ChildRemove(this.mlstButtonSeparators[this.mlstButtonSeparators.Count - 1]);
					this.mlstButtonSeparators.RemoveAt(this.mlstButtonSeparators.Count - 1);
				}
				// Each separator follows its button: the first button is at the left, the last at the right,
				// one between them in the middle (the manager's button offsets).
				double lintButtonWidth = this.mclsSkinManager.ButtonWidthGet();
				// Three buttons 100 wide in a 300 wide box give two separators. The first is at x
				// 0 + 100 = 100, the second at Math.Floor(0.5 * 200) + 100 = 200. Each is
				// ButtonSeparatorWidth wide and runs from the row's top for ButtonHeight.
				for (int lintIndex = 0; lintIndex < this.mlstButtonSeparators.Count; lintIndex += 1)
				{
					// Index 0 takes the left button's edge, 0. Every index from 1 up takes the
					// middle button's left edge, Math.Floor(0.5 * (iWidth - width)), so all of
					// them get the same x.
					double lintButtonLeft = lintIndex == 0 ? 0 : Math.Floor(0.5 * (iWidth - lintButtonWidth));
					this.mlstButtonSeparators[lintIndex].SizeAndPositionSet(lintButtonLeft + lintButtonWidth, lintButtonsTop, lclsMessageBoxSkinSizes.ButtonSeparatorWidth, lclsMessageBoxSkinSizes.ButtonHeight);
				}
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.MethodWithoutReturnValue, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);
		}

		#region size logic

		/// <summary>
		/// The message box sizes the box itself (the offsets and the message's height).
		/// </summary>
		public override bool IsFixedWidth()
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = null;
			Type lclsCurrentType = typeof(UCContainerSkin);
			string lstrMethodName = "IsFixedWidth()";
			bool lclsResult = false;
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// False, as is IsFixedHeight. The four size getters below all return 0 whatever
				// iWidth is, so none of them depends on the buttons or separators.
				lclsResult = false;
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
			Type lclsCurrentType = typeof(UCContainerSkin);
			string lstrMethodName = "IsFixedHeight()";
			bool lclsResult = false;
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				lclsResult = false;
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
			Type lclsCurrentType = typeof(UCContainerSkin);
			string lstrMethodName = "FixedWidthGet()";
			double lclsResult = 0;
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				lclsResult = 0;
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);

			return lclsResult;
		}

		/// <summary>
		/// iWidth is ignored; the result is 0 at any width.
		/// </summary>
		public override double FixedHeightGet(double iWidth)
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = new object[,] { { "iWidth", iWidth } };
			Type lclsCurrentType = typeof(UCContainerSkin);
			string lstrMethodName = "FixedHeightGet(System.Double)";
			double lclsResult = 0;
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				lclsResult = 0;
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
			Type lclsCurrentType = typeof(UCContainerSkin);
			string lstrMethodName = "MinWidthGet()";
			double lclsResult = 0;
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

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
			Type lclsCurrentType = typeof(UCContainerSkin);
			string lstrMethodName = "MinHeightGet(System.Double)";
			double lclsResult = 0;
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				lclsResult = 0;
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);

			return lclsResult;
		}

		#endregion

		/// <summary>
		/// Explicit interface implementation, reached only through a
		/// GalroRio.IChildObjectsDisposeMethod reference. Only the separators this skin created are
		/// disposed; the skin manager is left alone.
		/// </summary>
		void GalroRio.IChildObjectsDisposeMethod.ChildObjectsDispose()
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = null;
			Type lclsCurrentType = typeof(UCContainerSkin);
			string lstrMethodName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.DisposeObjectsMethod, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// Each field is cleared after its dispose call, so a later Resize or ColorsApply
				// meets null, and the wrapper keeps the resulting exception.
				GalroRio.CExceptionService.ObjectDispose(this.mclsTopSeparator, true);
				this.mclsTopSeparator = null;
				GalroRio.CExceptionService.ObjectDispose(this.mclsBottomSeparator, true);
				this.mclsBottomSeparator = null;
				// The whole list is handed to ObjectDispose in one call rather than each BoxView
				// in turn.
				GalroRio.CExceptionService.ObjectDispose(this.mlstButtonSeparators, true);
				this.mlstButtonSeparators = null;
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.DisposeObjectsMethod, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);
		}
	}
}
