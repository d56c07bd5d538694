/*
 * Supplies the page-wide background part of the rich message box that CSkinManager builds.
 * CSkinManager creates it, calls ColorsApply with the colour set for the box's type, and calls
 * ColorsApply again from its own SettingsApply when the box is reused for another type. Every size
 * method reports no fixed width or height and zero for the fixed and minimum sizes, so this skin
 * sets no size of its own. Each method follows the same GalroRio pattern: BeforeBodyProcess, then
 * the body inside try, then any caught exception is passed to AfterBodyProcess together with the
 * parameter array.
 */
using System;

namespace PGXamarinMessageBoxSkin4
{
	/// <summary>
	/// The background over the whole page behind the box, in the background colour of the box's type
	/// (as PGXamarinMessageBoxSkin2's skin paints itself); it takes whatever size it is given.
	/// </summary>
	public class UCBackgroundSkin : XAMessageBox2.ABackgroundSkin
	{
		/// <summary>
		/// Paints the background in the colours of the box's type.
		/// </summary>
		internal void ColorsApply(PGPortableUISettingsProvider2.SMessageBoxTypeColors iColors)
		{
			// The handle is this skin, and iColors goes into the parameter array, so
			// AfterBodyProcess gets the argument along with any exception caught below.
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = new object[,] { { "iColors", iColors } };
			Type lclsCurrentType = typeof(UCBackgroundSkin);
			string lstrMethodName = "ColorsApply(PGPortableUISettingsProvider2.SMessageBoxTypeColors)";
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				// This is the one method here that uses MethodWithoutReturnValue; the size methods
				// below use ArgumentsCheckRequired.
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.MethodWithoutReturnValue, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// Only the Background member of the BackgroundColors set is used. A null iColors
				// or a null BackgroundColors throws inside the try, so the colour is not changed
				// and the exception goes to AfterBodyProcess.
				this.Background = iColors.BackgroundColors.Background;
			}
			catch (Exception exception)
			{
				// The exception is stored, not rethrown, so control always reaches
				// AfterBodyProcess; anything further done with the exception depends on that call.
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.MethodWithoutReturnValue, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);
		}

		#region size logic

		/// <summary>
		/// Neither fixed nor limited: the background fills the page.
		/// </summary>
		public override bool IsFixedWidth()
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = null;
			Type lclsCurrentType = typeof(UCBackgroundSkin);
			string lstrMethodName = "IsFixedWidth()";
			bool lclsResult = false;
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// This false goes with FixedWidthGet returning 0: the width is not fixed, so that
				// 0 is not a width this skin asks for.
				lclsResult = false;
			}
			catch (Exception exception)
			{
				lclsExceptionOriginal = exception;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsExceptionOriginal, lclsIntermediateException, larrParameters, lclsExceptionCatched);

			return lclsResult;
		}

		/// <summary>
		/// This is also not fixed in height, matching the zero from FixedHeightGet.
		/// </summary>
		public override bool IsFixedHeight()
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = null;
			Type lclsCurrentType = typeof(UCBackgroundSkin);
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
			Type lclsCurrentType = typeof(UCBackgroundSkin);
			string lstrMethodName = "FixedWidthGet()";
			double lclsResult = 0;
			Exception lclsExceptionOriginal = null;
			GalroRio.CException lclsExceptionCatched = null;
			GalroRio.CException lclsIntermediateException = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, lclsExceptionHandle, lclsCurrentType, lstrMethodName, out lclsIntermediateException);

				// The 0 is returned only because a value is needed; IsFixedWidth is false.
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
		/// iWidth is recorded in the parameter array but is not used, so the result is 0 for any
		/// width.
		/// </summary>
		public override double FixedHeightGet(double iWidth)
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = new object[,] { { "iWidth", iWidth } };
			Type lclsCurrentType = typeof(UCBackgroundSkin);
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

		/// <summary>
		/// A minimum of 0 means this skin puts no lower bound on the width it is given.
		/// </summary>
		public override double MinWidthGet()
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = null;
			Type lclsCurrentType = typeof(UCBackgroundSkin);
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

		/// <summary>
		/// The minimum height is 0 for any iWidth, in line with the other size methods of this
		/// skin.
		/// </summary>
		public override double MinHeightGet(double iWidth)
		{
			GalroRio.IExceptionHandle lclsExceptionHandle = this;
			object[,] larrParameters = new object[,] { { "iWidth", iWidth } };
			Type lclsCurrentType = typeof(UCBackgroundSkin);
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
	}
}
