/*
 * Builds an affine transform that places a path's bounding rectangle onto a canvas. The Aspect
 * value picks the scale factors for each axis, and each TextAlignment puts the scaled bounds at
 * the start, center or end of the canvas on its axis. The scales and offsets are packed into one
 * STransformMatrix, and the body is wrapped between CExceptionService calls.
 */
using System;
using AIPortableService2;
using GalroRio;
using Xamarin.Forms;

namespace SolneDex {
	//*************************************************************************
	/// <summary>
	/// ･座標変換行列を算出します。
	/// </summary>
	public class CTransformMatrix {
		//=========================================================================
		/// <summary>
		/// ･変形行列を処理します。
		/// </summary>
		/// <param name="iPathBounds">
		/// ･バウンダリ矩形の値を指定します。
		/// </param>
		/// <param name="iCanvasSize">
		/// ･キャンパスサイズの値を指定します。
		/// </param>
		/// <param name="iAspect">
		/// ･アスペクトの値を指定します。
		/// </param>
		/// <param name="iAlignmentX">
		/// ･アライメントのX値を指定します。
		/// </param>
		/// <param name="iAlignmentY">
		/// ･アライメントのY値を指定します。
		/// </param>
		public static STransformMatrix TransformMatrixGet(SRect iPathBounds, SSize iCanvasSize, Aspect iAspect, TextAlignment iAlignmentX, TextAlignment iAlignmentY) {
			IExceptionHandle handle = null;
			object[,] parameters = { { "iPathBounds", iPathBounds }, { "iCanvasSize", iCanvasSize }, { "iAspect", iAspect }, { "iAlignmentX", iAlignmentX }, { "iAlignmentY", iAlignmentY } };
			Type classType = typeof(CTransformMatrix);
			string methodName = "TransformMatrixGet(AIPortableService2.SRect, AIPortableService2.SSize, Xamarin.Forms.Aspect, Xamarin.Forms.TextAlignment, Xamarin.Forms.TextAlignment)";
			STransformMatrix ret = null;
			Exception innerException = null;
			CException throwException = null;
			CException lastException = null;
			try {
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.Throw, handle, classType, methodName, ref lastException);

				#region Body
				// These are the per-axis ratios that would stretch the bounds exactly onto the
				// canvas. For example, bounds 100 by 50 on a 200 by 200 canvas give 2 and 4.
				double defaultScaleX = iCanvasSize.Width / iPathBounds.Width;
				double defaultScaleY = iCanvasSize.Height / iPathBounds.Height;
				double scaleX = 1.0;
				double scaleY = 1.0;
				// AspectFill takes the larger ratio for both axes, so the canvas is covered and
				// the bounds may overflow. AspectFit takes the smaller ratio, so the whole bounds
				// stay visible. Fill keeps both ratios. With 2 and 4 these give 4/4, 2/2 and 2/4.
				switch (iAspect) {
					case Aspect.AspectFill:
						#region
						if (defaultScaleX > defaultScaleY) {
							scaleX = defaultScaleX;
							scaleY = scaleX;
						} else {
							scaleX = defaultScaleY;
							scaleY = scaleX;
						}
						#endregion
						break;
					case Aspect.AspectFit:
						#region
						if (defaultScaleX < defaultScaleY) {
							scaleX = defaultScaleX;
							scaleY = scaleX;
						} else {
							scaleX = defaultScaleY;
							scaleY = scaleX;
						}
						#endregion
						break;
					case Aspect.Fill:
						scaleX = defaultScaleX;
						scaleY = defaultScaleY;
						break;
				}
				double translateX = 0;
				// Each offset moves the chosen edge or midpoint of the scaled bounds onto the
				// matching canvas edge or midpoint. For example, with scale 2, Left 10, Right 110
				// and canvas width 200, Center gives -2·60 + 100 = -20, so x = 10 maps to 0 and x
				// = 110 maps to 200.
				switch (iAlignmentX) {
					case TextAlignment.Start:
						translateX = -scaleX * iPathBounds.Left;
						break;
					case TextAlignment.Center:
						translateX = -scaleX * (iPathBounds.Left + iPathBounds.Right) / 2 + iCanvasSize.Width / 2;
						break;
					case TextAlignment.End:
						translateX = -scaleX * iPathBounds.Right + iCanvasSize.Width;
						break;
				}
				double translateY = 0;
				switch (iAlignmentY) {
					case TextAlignment.Start:
						translateY = -scaleY * iPathBounds.Top;
						break;
					case TextAlignment.Center:
						translateY = -scaleY * (iPathBounds.Top + iPathBounds.Bottom) / 2 + iCanvasSize.Height / 2;
						break;
					case TextAlignment.End:
						translateY = -scaleY * iPathBounds.Bottom + iCanvasSize.Height;
						break;
				}
				// The zero entries leave out rotation and skew, so the matrix only scales each
				// axis and then translates it.
				ret = new STransformMatrix(scaleX, 0, translateX, 0, scaleY, translateY);
				#endregion

			} catch (Exception exception) {
				innerException = exception;

			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Throw, handle, innerException, lastException, parameters, throwException);
			return ret;
		}
	}
}
