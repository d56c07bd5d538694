/*
 * Converts an elliptical arc between two forms, with all angles in radians. The end-point form
 * gives start and end points, radii, a rotation and two flags; the center form gives a center,
 * radii, a rotation and start and end angles. EndPointToCenterConvert rotates the half-chord into
 * the ellipse's own axes, enlarges radii that cannot span the chord, solves for the center and
 * measures both angles with Angle. CenterToEndPointConvert evaluates the rotated ellipse at the
 * two angles and derives the flags from their difference. Both normalize the rotation with
 * AngleNormalize first, and each method wraps its body between CExceptionService calls.
 */
using System;
using AIPortableService2;
using GalroRio;

namespace SolneDex {
	//*************************************************************************
	/// <summary>
	/// ･楕円の中心/終点パラメータの変換します。
	/// </summary>
	public static class CEllipticConverter {
		//=========================================================================
		/// <summary>
		/// ･楕円の中心/終点パラメータの変換します。
		/// </summary>
		/// <param name="iParameters">
		/// ･楕円の終点パラメータを指定します。
		/// </param>
		public static SEllipticCenterParameters EndPointToCenterConvert(SEllipticEndPointParameters iParameters) {
			#region External declarations
			#endregion

			//【説明】
			//　○処理概要：
			//　・楕円の終点パラメータで指定された条件から
			//　　楕円の中心/終点パラメータを算出する。
			//　○注意：
			//　・Java版のライブラリ：http://code.google.com/p/osmdroid-android-svg/を若干パク。
			//　・Javascript版のライブラリ：http://www.w3.org/TR/SVG/implnote.htmlを若干パク。
			//　・角度は、Radians単位で算出する。

			#region Exception handling
			IExceptionHandle handle = null;
			// The parameter table, class type and signature string are handed to CExceptionService
			// along with any caught exception; if AfterBodyProcess returns, ret holds whatever the
			// body had set before it failed.
			object[,] parameters = { { "iParameters", iParameters } };
			Type classType = typeof(CEllipticConverter);
			string methodName = "EndPointToCenterConvert(SolneDex.SEllipticEndPointParameters)";
			SEllipticCenterParameters ret = null;
			Exception innerException = null;
			CException throwException = null;
			CException lastException = null;
			#endregion

			try {
				#region Before body processing
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Throw, handle, classType, methodName, ref lastException);
				ret = new SEllipticCenterParameters();
				#endregion

				#region Body
				double rotationAngle = iParameters.RotationAngle;
				double x1 = iParameters.StartPoint.X;
				double y1 = iParameters.StartPoint.Y;
				double x2 = iParameters.EndPoint.X;
				double y2 = iParameters.EndPoint.Y;
				double rx = iParameters.Radii.Width;
				double ry = iParameters.Radii.Height;
				bool largeArcFlag = iParameters.LargeArc;
				bool sweepFlag = iParameters.Direction;
				// The normalized rotation feeds only the sine and cosine terms, so it does not
				// change the result.
				rotationAngle = AngleNormalize(rotationAngle);
				rx = Math.Abs(rx);
				ry = Math.Abs(ry);
				// The half-chord is rotated by minus the rotation, so (x1p, y1p) is the start
				// point relative to the chord midpoint, expressed in the ellipse's axes.
				double dx2 = (x1 - x2) / 2.0;
				double dy2 = (y1 - y2) / 2.0;
				double x1p = Math.Cos(rotationAngle) * dx2 + Math.Sin(rotationAngle) * dy2;
				double y1p = -Math.Sin(rotationAngle) * dx2 + Math.Cos(rotationAngle) * dy2;
				// A value above 1 means the radii are too small to reach both points; scaling both
				// radii by its square root makes it exactly 1. For example, radii 0.5 with a chord
				// of length 2 give 4, so both radii become 1.
				double dashNormEndPointRadiiSquare = x1p * x1p / (rx * rx) + y1p * y1p / (ry * ry);
				if (dashNormEndPointRadiiSquare > 1) {
					rx = Math.Sqrt(dashNormEndPointRadiiSquare) * rx;
					ry = Math.Sqrt(dashNormEndPointRadiiSquare) * ry;
				}
				double a = rx * rx * ry * ry - rx * rx * y1p * y1p - ry * ry * x1p * x1p;
				double b = rx * rx * y1p * y1p + ry * ry * x1p * x1p;
				// After the radii are enlarged, the numerator is ideally zero but rounding can
				// push it slightly negative, so it is clamped to keep Sqrt from returning NaN; a
				// zero factor puts the center on the chord midpoint.
				double factorSquare = a / b;
				if (factorSquare < 0) {
					factorSquare = 0;
				}
				double factor = Math.Sqrt(factorSquare);
				// Two centers fit the chord, one on each side; the flags choose between them by
				// the sign of the factor.
				if (largeArcFlag == sweepFlag) {
					factor = -factor;
				}
				// This is the center in the ellipse's axes; the next lines rotate it back and
				// shift it by the chord midpoint.
				double cxp = factor * rx * y1p / ry;
				double cyp = factor * -ry * x1p / rx;
				double cx = Math.Cos(rotationAngle) * cxp - Math.Sin(rotationAngle) * cyp + (x1 + x2) / 2.0;
				double cy = Math.Sin(rotationAngle) * cxp + Math.Cos(rotationAngle) * cyp + (y1 + y2) / 2.0;
				// Both end points relative to the center are divided by the radii, which maps them
				// onto the unit circle so that Angle measures parameter angles rather than
				// geometric ones.
				SPoint startVector = new SPoint((x1p - cxp) / rx, (y1p - cyp) / ry);
				SPoint endVector = new SPoint((-x1p - cxp) / rx, (-y1p - cyp) / ry);
				double startAngle = Angle(new SPoint(1, 0), startVector);
				double dashAngle = Angle(startVector, endVector);
				// Angle returns values in (-π, π], so the sweep is wrapped to (-2π, 0] when the
				// sweep flag is false and to [0, 2π) when it is true.
				if (!sweepFlag && dashAngle > 0) {
					dashAngle -= 2 * Math.PI;
				} else if (sweepFlag && dashAngle < 0) {
					dashAngle += 2 * Math.PI;
				}
				// Example: start (0,0), end (2,0), radii 1, rotation 0 and both flags false give
				// factor 0, center (1,0), start angle π and a sweep of π wrapped to -π, so the end
				// angle is 0.
				ret.Center.X = cx;
				ret.Center.Y = cy;
				ret.StartAngle = startAngle;
				ret.EndAngle = startAngle + dashAngle;
				// The returned radii are the ones the center was found for (enlarged when too small);
				// the rotation is the input unchanged, not the normalized angle.
				ret.Radii = new SSize(rx, ry);
				ret.RotationAngle = iParameters.RotationAngle;
				#endregion

			} catch (Exception exception) {
				innerException = exception;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Throw, handle, innerException, lastException, parameters, throwException);
			return ret;
		}

		/// <summary>
		/// ･楕円の中心/終点パラメータの変換します。
		/// </summary>
		/// <param name="iParameters">
		/// ･楕円の中心パラメータを指定します。
		/// </param>
		public static SEllipticEndPointParameters CenterToEndPointConvert(SEllipticCenterParameters iParameters) {
			#region External declarations
			#endregion

			//【説明】
			//　○処理概要：
			//　・楕円の中心パラメータで指定された条件から
			//　　楕円の終点パラメータを算出する。
			//　○注意：
			//　・Java版のライブラリ：http://code.google.com/p/osmdroid-android-svg/を若干パク。
			//　・Javascript版のライブラリ：http://www.w3.org/TR/SVG/implnote.htmlを若干パク。
			//　・角度は、Radians単位で算出する。
			#region Exception handling
			IExceptionHandle handle = null;
			object[,] parameters = { { "iParameters", iParameters } };
			Type classType = typeof(CEllipticConverter);
			string methodName = "CenterToEndPointConvert(SolneDex.SEllipticCenterParameters)";
			SEllipticEndPointParameters ret = null;
			Exception innerException = null;
			CException throwException = null;
			CException lastException = null;
			#endregion

			try {
				#region Before body processing
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Throw, handle, classType, methodName, ref lastException);
				ret = new SEllipticEndPointParameters();
				#endregion

				#region Body
				double cx = iParameters.Center.X;
				double cy = iParameters.Center.Y;
				double rx = iParameters.Radii.Width;
				double ry = iParameters.Radii.Height;
				double rotationAngle = iParameters.RotationAngle;
				double startAngle = iParameters.StartAngle;
				double endAngle = iParameters.EndAngle;
				// Each point is the ellipse point (rx·cos t, ry·sin t), rotated by the rotation
				// and shifted by the center.
				rotationAngle = AngleNormalize(rotationAngle);
				// Both angles are brought into [0, 2π) for the end points.
				startAngle = AngleNormalize(startAngle);
				endAngle = AngleNormalize(endAngle);
				// Example: center (1,0), radii 1, rotation 0, start π and end 0 give the start
				// point (0,0) and the end point (2,0), with both flags false because the
				// difference is exactly -π; this inverts the example in EndPointToCenterConvert.
				double x1 = Math.Cos(rotationAngle) * rx * Math.Cos(startAngle) + -Math.Sin(rotationAngle) * ry * Math.Sin(startAngle) + cx;
				double y1 = Math.Sin(rotationAngle) * rx * Math.Cos(startAngle) + Math.Cos(rotationAngle) * ry * Math.Sin(startAngle) + cy;
				double x2 = Math.Cos(rotationAngle) * rx * Math.Cos(endAngle) + -Math.Sin(rotationAngle) * ry * Math.Sin(endAngle) + cx;
				double y2 = Math.Sin(rotationAngle) * rx * Math.Cos(endAngle) + Math.Cos(rotationAngle) * ry * Math.Sin(endAngle) + cy;
				// The flags come from the given angles, whose difference keeps the direction: e.g.
				// start 3π/2 and end 2π is a quarter turn with sweep true.
				bool largeArcFlag = Math.Abs(iParameters.EndAngle - iParameters.StartAngle) > Math.PI;
				bool sweepFlag = iParameters.EndAngle > iParameters.StartAngle;
				ret.StartPoint.X = x1;
				ret.StartPoint.Y = y1;
				ret.EndPoint.X = x2;
				ret.EndPoint.Y = y2;
				ret.LargeArc = largeArcFlag;
				ret.Direction = sweepFlag;
				// The radii and rotation pass through as given, not normalized.
				ret.Radii = iParameters.Radii;
				ret.RotationAngle = iParameters.RotationAngle;
				#endregion

			} catch (Exception exception) {
				innerException = exception;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Throw, handle, innerException, lastException, parameters, throwException);
			return ret;
		}

		/// <summary>
		/// ･２つのベクトル間の角度を取得します。
		/// </summary>
		/// <param name="iVector1">
		/// ･生成ベクトル情報を指定します。
		/// </param>
		/// <param name="iVector2">
		/// ･終了ベクトル情報を指定します。
		/// </param>
		private static double Angle(SPoint iVector1, SPoint iVector2) {
			#region External declarations
			#endregion

			#region Exception handling
			IExceptionHandle handle = null;
			object[,] parameters = { { "iVector1", iVector1 }, { "iVector2", iVector2 } };
			Type classType = typeof(CEllipticConverter);
			string methodName = "Angle(AIPortableService2.SPoint, AIPortableService2.SPoint)";
			double ret = 0;
			Exception innerException = null;
			CException throwException = null;
			CException lastException = null;
			#endregion

			try {
				#region Before body processing
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Through, handle, classType, methodName, ref lastException);
				#endregion

				#region Body
				// Acos of the normalized dot product gives the unsigned angle in [0, π], and the
				// sign of the cross product makes it negative for clockwise turns. For example,
				// (1,0) to (0,-1) gives π/2, then -π/2.
				double u0 = iVector1.X; double u1 = iVector1.Y;
				double v0 = iVector2.X; double v1 = iVector2.Y;
				ret = Math.Acos((u0 * v0 + u1 * v1) / Math.Sqrt((u0 * u0 + u1 * u1) * (v0 * v0 + v1 * v1)));
				if (u0 * v1 - u1 * v0 < 0) {
					ret = -ret;
				}
				#endregion

			} catch (Exception exception) {
				innerException = exception;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Through, handle, innerException, lastException, parameters, throwException);
			return ret;
		}

		/// <summary>
		/// ･角度を正規化し取得します。
		/// </summary>
		/// <param name="iAngle">
		/// ･角度を指定します。
		/// </param>
		private static double AngleNormalize(double iAngle) {
			#region External declarations
			#endregion

			#region Exception handling
			IExceptionHandle handle = null;
			object[,] parameters = { { "iAngle", iAngle } };
			Type classType = typeof(CEllipticConverter);
			string methodName = "AngleNormalize(System.Double)";
			double ret = 0;
			Exception innerException = null;
			CException throwException = null;
			CException lastException = null;
			#endregion

			try {
				#region Before body processing
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Through, handle, classType, methodName, ref lastException);
				#endregion
				#region Body
				// Floor counts the full turns below the angle, so the result falls in [0, 2π). For
				// example, -π/2 gives ratio -1 and becomes 3π/2, and 7π gives ratio 3 and becomes
				// π.
				int ratio = (int)Math.Floor((iAngle / 2 / Math.PI));
				ret = iAngle - 2 * Math.PI * ratio;
				#endregion

			} catch (Exception exception) {
				innerException = exception;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Through, handle, innerException, lastException, parameters, throwException);
			return ret;
		}
	}

	/// <summary>
	/// ･楕円の中心/終点パラメータクラス。
	/// </summary>
	public class SEllipticEndPointParameters {
		//=========================================================================
		/// <summary>
		/// ･半径値を取得または取得します。
		/// </summary>
		public SSize Radii;
		/// <summary>
		/// ･回転角を取得または取得します。
		/// </summary>
		public double RotationAngle;
		/// <summary>
		/// ･始点値を取得または取得します。
		/// </summary>
		public SPoint StartPoint;
		/// <summary>
		/// ･終点値を取得または取得します。
		/// </summary>
		public SPoint EndPoint;
		/// <summary>
		/// ･ラージ値を取得または取得します。
		/// </summary>
		public bool LargeArc;
		/// <summary>
		/// ･方向値を取得または設定します。
		/// </summary>
		public bool Direction;

		/// <summary>
		/// ･クラスの初期化処理
		/// </summary>
		//-------------------------------------------------------------------------
		public SEllipticEndPointParameters() {
			#region Variable initialization
			// The point and size members are created here, so the converter can assign
			// StartPoint.X and similar fields directly on a fresh instance.
			this.StartPoint = new SPoint();
			this.EndPoint = new SPoint();
			this.Radii = new SSize();
			#endregion
			#region Body
			#endregion
		}
	}

	/// <summary>
	/// ･楕円の中心/終点パラメータクラス。
	/// </summary>
	public class SEllipticCenterParameters {
		//=========================================================================
		/// <summary>
		/// ･半径値を取得または取得します。
		/// </summary>
		public SSize Radii;
		/// <summary>
		/// ･回転角を取得または取得します。
		/// </summary>
		public double RotationAngle;
		/// <summary>
		/// ･中心値を取得または取得します。
		/// </summary>
		public SPoint Center;
		/// <summary>
		/// ･始点値を取得または取得します。
		/// </summary>
		public double StartAngle;
		/// <summary>
		/// ･終点値を取得または取得します。
		/// </summary>
		public double EndAngle;

		//-------------------------------------------------------------------------
		public SEllipticCenterParameters() {
			#region Variable initialization
			// The center and radii are created up front, because EndPointToCenterConvert writes
			// Center.X and Center.Y straight into a new instance.
			this.Center = new SPoint();
			this.Radii = new SSize();
			#endregion
			#region Body
			#endregion
		}
	}
}
