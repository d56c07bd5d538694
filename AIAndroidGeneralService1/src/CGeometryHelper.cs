/*
 * Turns a list of figure descriptions into one Android Path by running path-data commands: move,
 * line, horizontal and vertical line, cubic Bezier and elliptical arc, each in absolute or
 * relative form. GeometryBuild walks the descriptions in order, calls PathCreate for each one and
 * appends each resulting sub-path to a single Path. The caller's current point is passed by
 * reference through both methods. Each command updates that point, so the next command, and the
 * next figure, starts where the previous one ended. Elliptical arcs are converted to centre form
 * by CEllipticConverter and drawn as cubic Bezier segments of at most 45 degrees each. Both
 * methods catch exceptions from their bodies and hand them to CExceptionService.AfterBodyProcess.
 */
using System;
using System.Collections.Generic;
using GalroRio;
using Android.Graphics;
using AIPortableService2;
using SolneDex;

namespace AIAndroidGeneralService1
{
    /// <summary>
    /// Класс с методами, вспомогательными при работе с Android-геометрией.
    /// </summary>
    public static class CGeometryHelper
    {
        /// <summary>
        /// Создает фигуру заданной формы с заданными параметрами.
        /// </summary>
        /// <param name="iFigureDescriptions">Список элементов описания пути. Не может быть NULL.</param>
        /// <param name="ioCurrentPoint">Аргумент, содержащий текущую точку.</param>
        /// <returns>Путь фигуры.</returns>
        public static Path GeometryBuild(List<SFigureDescription> iFigureDescriptions,
                                         ref SPoint ioCurrentPoint)
        {
            IExceptionHandle lHandle = null;
            // Stores the arguments as name and value pairs. AfterBodyProcess receives them at the
            // end of the method.
            Object[,] lAnalysisParameters = new Object[,] {
                                                              { "iFigureDescriptions", iFigureDescriptions },
                                                              { "ioCurrentPoint", ioCurrentPoint }
                                                          };


            Type lMT = typeof(CGeometryHelper);
            // The signature text and lMT go to BeforeBodyProcess together with lHandle, which
            // stays null here.
            String lMN = "GeometryBuild" +
                         "(System.Collections.Generic.List<SolneDex.SFigureDescription>, AIPortableService2.SPoint)";


            // Stays null if a failure happens before the Path is created. If AfterBodyProcess
            // returns normally after a later failure, the caller gets the figures built up to that
            // point.
            Path oFigureGeometry = null;

            Exception lBE = null;
            CException lMCOEC = null;
            CException lMCExC = null;

            // Any exception in the body is stored in lBE instead of leaving the method here. This
            // includes the NullReferenceException that the foreach raises when iFigureDescriptions
            // is null.
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MethodCallExceptionCreate,
                                                    lHandle,
                                                    lMT,
                                                    lMN,
                                                    ref lMCExC);

                // Описание фигуры.
                oFigureGeometry = new Path();

                // Перебираем элементы пути.
                foreach (SFigureDescription lFD in iFigureDescriptions)
                {
                    // The current point goes by ref, so one figure's end point is the next
                    // figure's start. For example, if the first figure ends at (40,10), a relative
                    // move of (5,5) in the second figure lands at (45,15).
                    Path lPath = PathCreate(lFD, ref ioCurrentPoint);

                    // Appends this figure's contours to the combined path unchanged. An empty
                    // description list therefore yields an empty Path.
                    oFigureGeometry.AddPath(lPath);
                }
            }
            catch (Exception lE1)
            {
                lBE = lE1;
            }


            // Runs after the try block, so it is called on success (lBE null) and on failure
            // alike.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MethodCallExceptionCreate,
                                               lHandle,
                                               lBE,
                                               lMCExC,
                                               lAnalysisParameters,
                                               lMCOEC);


            return (oFigureGeometry);
        }


        /// <summary>
        /// Builds the Path for one figure by running its commands in order and moving
        /// ioCurrentPoint with each one. Each case casts the command to the concrete type that
        /// matches its CommandType. If the two disagree, an InvalidCastException is raised and
        /// caught below.
        /// </summary>
        private static Path PathCreate(SFigureDescription iFigureDescription,
                                       ref SPoint ioCurrentPoint)
        {
            IExceptionHandle lHandle = null;
            Object[,] lAnalysisParameters = new Object[,] {
                                                              { "iFigureDescription", iFigureDescription },
                                                              { "ioCurrentPoint", ioCurrentPoint }
                                                          };


            Type lMT = typeof(CGeometryHelper);
            String lMN = "PathCreate" +
                         "(SolneDex.SFigureDescription, AIPortableService2.SPoint)";


            Path oFigureGeometry = null;

            Exception lBE = null;
            CException lMCOEC = null;
            CException lMCExC = null;

            try
            {
                // Unlike GeometryBuild, this method passes PrivateVoid as its handling type both
                // here and to AfterBodyProcess.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateVoid,
                                                    lHandle,
                                                    lMT,
                                                    lMN,
                                                    ref lMCExC);

                // Описание фигуры.
                oFigureGeometry = new Path();


                // Перебираем элементы пути.
                foreach (SCommand lC in iFigureDescription.Commands)
                {
                    // Тип команды.
                    CommandTypesEnum lCommandType = lC.CommandType;

                    // Each branch updates ioCurrentPoint to the command's absolute end point.
                    // Later absolute horizontal and vertical lines and relative arcs read that
                    // point.
                    switch (lCommandType)
                    {
                        case CommandTypesEnum.MoveTo:
                            {
                                SMoveToCommand lLC = (SMoveToCommand)lC;
                                SPoint lMoveToPoint = lLC.MoveTo;

                                // Добавляем точку.
                                if (lC.IsRelative)
                                {
                                    // A relative move adds its offset to the current point. For
                                    // example, (10,20) moved by (5,-3) becomes (15,17), and the
                                    // MoveTo below then goes there.
                                    ioCurrentPoint.X += lMoveToPoint.X;
                                    ioCurrentPoint.Y += lMoveToPoint.Y;
                                }
                                else
                                {
                                    // An absolute move replaces the current point with the given
                                    // coordinates.
                                    ioCurrentPoint = lMoveToPoint;
                                    oFigureGeometry.MoveTo((float)lMoveToPoint.X,
                                                           (float)lMoveToPoint.Y);
                                }

                                // Runs for both the relative and the absolute branch and moves the
                                // pen to the updated current point. The doubles are narrowed to
                                // float for the Path API.
                                oFigureGeometry.MoveTo((float)ioCurrentPoint.X,
                                                       (float)ioCurrentPoint.Y);
                            }
                            break;

                        case CommandTypesEnum.LineTo:
                            {
                                SLineToCommand lLC = (SLineToCommand)lC;
                                SPoint lLineToPoint = lLC.LineTo;

                                // Добавляем линию.
                                if (lC.IsRelative)
                                {
                                    // RLineTo takes offsets from the path's last point. The
                                    // current point is advanced by the same offset so that it
                                    // stays in step with the path.
                                    oFigureGeometry.RLineTo((float)lLineToPoint.X,
                                                            (float)lLineToPoint.Y);

                                    ioCurrentPoint.X += lLineToPoint.X;
                                    ioCurrentPoint.Y += lLineToPoint.Y;
                                }
                                else
                                {
                                    // Absolute line: the target point becomes the new current
                                    // point.
                                    oFigureGeometry.LineTo((float)lLineToPoint.X,
                                                           (float)lLineToPoint.Y);

                                    ioCurrentPoint = lLineToPoint;
                                }
                            }
                            break;

                        case CommandTypesEnum.HorizontalLineTo:
                            {
                                SHorizontalLineToCommand lLC = (SHorizontalLineToCommand)lC;
                                Double lLineToOffset = lLC.LineTo;

                                // Добавляем линию.
                                if (lC.IsRelative)
                                {
                                    // A relative horizontal line changes only X. Its Y offset is
                                    // zero, so the current Y stays as it is.
                                    oFigureGeometry.RLineTo((float)lLineToOffset, 0F);
                                    ioCurrentPoint.X += lLineToOffset;
                                }
                                else
                                {
                                    // An absolute horizontal line keeps the current Y. From
                                    // (10,20), a horizontal line to 50 draws to (50,20), and the
                                    // current point becomes (50,20).
                                    oFigureGeometry.LineTo((float)lLineToOffset, (float)ioCurrentPoint.Y);
                                    ioCurrentPoint.X = lLineToOffset;
                                }
                            }
                            break;

                        case CommandTypesEnum.VerticalLineTo:
                            {
                                SVerticalLineToCommand lLC = (SVerticalLineToCommand)lC;
                                Double lLineToOffset = lLC.LineTo;

                                // Добавляем линию.
                                if (lC.IsRelative)
                                {
                                    // A relative vertical line changes only Y and keeps X.
                                    oFigureGeometry.RLineTo(0F, (float)lLineToOffset);
                                    ioCurrentPoint.Y += lLineToOffset;
                                }
                                else
                                {
                                    // An absolute vertical line keeps the current X. From (10,20),
                                    // a vertical line to 5 draws to (10,5).
                                    oFigureGeometry.LineTo((float)ioCurrentPoint.X, (float)lLineToOffset);
                                    ioCurrentPoint.Y = lLineToOffset;
                                }
                            }
                            break;

                        case CommandTypesEnum.CubicBezier:
                            {
                                SCubicBezierCommand lLC = (SCubicBezierCommand)lC;
                                SPoint lControlPoint1 = lLC.ControlPoint1;
                                SPoint lControlPoint2 = lLC.ControlPoint2;
                                SPoint lEndPoint = lLC.EndPoint;

                                // Добавляем кривую Безье.
                                if (lC.IsRelative)
                                {
                                    // RCubicTo treats both control points and the end point as
                                    // offsets from the segment start. Only the end offset moves
                                    // the current point.
                                    oFigureGeometry.RCubicTo((float)lControlPoint1.X,
                                                             (float)lControlPoint1.Y,
                                                             (float)lControlPoint2.X,
                                                             (float)lControlPoint2.Y,
                                                             (float)lEndPoint.X,
                                                             (float)lEndPoint.Y);

                                    ioCurrentPoint.X += lEndPoint.X;
                                    ioCurrentPoint.Y += lEndPoint.Y;
                                }
                                else
                                {
                                    // In absolute form the control points shape the curve but do
                                    // not affect the current point. Only the end point becomes the
                                    // new current point.
                                    oFigureGeometry.CubicTo((float)lControlPoint1.X,
                                                            (float)lControlPoint1.Y,
                                                            (float)lControlPoint2.X,
                                                            (float)lControlPoint2.Y,
                                                            (float)lEndPoint.X,
                                                            (float)lEndPoint.Y);

                                    ioCurrentPoint = lEndPoint;
                                }
                            }
                            break;

                        case CommandTypesEnum.EllipticalArc:
                            {
                                SArcCommand lLC = (SArcCommand)lC;

                                // Конвертируем параметры элиптической кривой от Endpoint к Center.
                                SEllipticEndPointParameters lEndPointParameters = new SEllipticEndPointParameters();
                                // The arc starts at the current point, which is the end of the
                                // previous command.
                                lEndPointParameters.StartPoint = new SPoint(ioCurrentPoint.X, ioCurrentPoint.Y);
                                lEndPointParameters.EndPoint = lLC.EndPoint;

                                if (lLC.IsRelative)
                                {
                                    // A relative end point is turned into an absolute one before
                                    // conversion. For example, current point (10,10) and relative
                                    // end (20,0) give (30,10).
                                    lEndPointParameters.EndPoint.X += ioCurrentPoint.X;
                                    lEndPointParameters.EndPoint.Y += ioCurrentPoint.Y;
                                }

                                lEndPointParameters.Direction = lLC.Direction;
                                lEndPointParameters.LargeArc = lLC.LargeArc;
                                lEndPointParameters.Radii = lLC.Size;
                                // Degrees are converted to radians, so 30 becomes π/6, about
                                // 0.5236.
                                lEndPointParameters.RotationAngle = lLC.Angle / 180.0 * System.Math.PI;

                                // Yields the centre, the radii, the rotation and the start and end
                                // angles that the segment loop uses.
                                SEllipticCenterParameters lEllipticParameters = CEllipticConverter.EndPointToCenterConvert(lEndPointParameters);

                                // Вычесляем количество сегментов, на которые нужно разделить элиптическую кривую.
                                Int32 lSegmentsCount = (Int32)System.Math.Ceiling(System.Math.Abs(lEllipticParameters.EndAngle - lEllipticParameters.StartAngle) / ((45.0 / 180.0) * System.Math.PI));
                                // The sweep is split into equal steps of at most 45°. A 100° sweep
                                // needs ceil(1.745 / 0.785) = 3 segments of about 33.3° each. A
                                // 180° sweep needs exactly 4 segments of 45°. When the start and
                                // end angles are equal, the count is 0 and no curve is added.
                                Double lAngleStep = (lEllipticParameters.EndAngle - lEllipticParameters.StartAngle) / lSegmentsCount;
                                Double lStartAngle = lEllipticParameters.StartAngle;

                                // Вычисляем кривые Безье, аппроксимирующие дугу.
                                for (Int32 i = 0; i < lSegmentsCount; i++)
                                {
                                    // The step is negated, and the Y values below are negated
                                    // again, so each segment runs in the step's direction. lk is
                                    // the control-arm length 4/3·tan(η/4). For a 45° step, lk ≈
                                    // -0.265.
                                    Double lEta = -lAngleStep;
                                    Double lk = (1.3333333333333333) * System.Math.Tan(lEta / 4);

                                    // End of the segment on the unit circle. Because both signs
                                    // are flipped, this equals (cos step, sin step), which is
                                    // (0.707, 0.707) for a 45° step.
                                    PointF lPoint1 = new PointF(
                                        (Single)System.Math.Cos(lEta),
                                        -(Single)System.Math.Sin(lEta)
                                    );
                                    // First control point, on the tangent at the unit-circle start
                                    // (1,0). For a 45° step it is (1, 0.265).
                                    PointF lPoint2 = new PointF(
                                        1.0F,
                                        -(Single)lk
                                    );
                                    // Second control point, the mirror of lPoint2 across the
                                    // segment's bisector. For a 45° step it is about (0.894,
                                    // 0.520).
                                    PointF lPoint3 = new PointF(
                                        (Single)(System.Math.Cos(lEta) + lk * System.Math.Sin(lEta)),
                                        -(Single)(System.Math.Sin(lEta) - lk * System.Math.Cos(lEta))
                                    );

                                    // Post operations apply in the order they are added. Each
                                    // point is first rotated to the current segment's start angle,
                                    // then scaled by the radii, then rotated by the ellipse
                                    // rotation and finally moved to the centre. Scaling before the
                                    // ellipse rotation keeps the radii along the ellipse's own
                                    // axes.
                                    Matrix lMatrix = new Matrix();
                                    lMatrix.PostRotate((Single)(lStartAngle / System.Math.PI * 180));
                                    lMatrix.PostScale((Single)lEllipticParameters.Radii.Width, (Single)lEllipticParameters.Radii.Height);
                                    lMatrix.PostRotate((Single)(lEllipticParameters.RotationAngle / System.Math.PI * 180));
                                    lMatrix.PostTranslate((Single)lEllipticParameters.Center.X, (Single)lEllipticParameters.Center.Y);

                                    Single[] lPoints = new Single[] { lPoint1.X, lPoint1.Y, lPoint2.X, lPoint2.Y, lPoint3.X, lPoint3.Y };
                                    // MapPoints transforms the X and Y pairs in the array in
                                    // place.
                                    lMatrix.MapPoints(lPoints);

                                    lPoint1 = new PointF(lPoints[0], lPoints[1]);
                                    lPoint2 = new PointF(lPoints[2], lPoints[3]);
                                    lPoint3 = new PointF(lPoints[4], lPoints[5]);

                                    // The end point comes last in CubicTo, after the two controls.
                                    // The curve starts at the path's last point, so that point
                                    // must already be at the arc start.
                                    oFigureGeometry.CubicTo((Single)lPoint2.X, (Single)lPoint2.Y, (Single)lPoint3.X, (Single)lPoint3.Y, (Single)lPoint1.X, (Single)lPoint1.Y);
                                    // Moves the start angle on, so that the next segment begins
                                    // where this one ended.
                                    lStartAngle += lAngleStep;
                                }

                                // The resolved absolute end point becomes the current point, not
                                // the mapped float end of the last segment.
                                ioCurrentPoint = lEndPointParameters.EndPoint;
                            }
                            break;

                        default:
                            {
                                // Reports an unsupported command type through CExceptionService,
                                // passing the command type value along with the message.
                                CExceptionService.SystemExceptionThrow("Тип команды рисования не поддерживается.",
                                                                       "Команда",
                                                                       lC.CommandType);
                            }
                            break;
                    }
                }

                // Закрываем фигуру.
                if (iFigureDescription.IsClosed)
                {
                    // Close joins the last point back to the start of the current contour.
                    // ioCurrentPoint is left as the last command set it.
                    oFigureGeometry.Close();
                }
            }
            catch (Exception lE1)
            {
                lBE = lE1;
            }


            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateVoid,
                                               lHandle,
                                               lBE,
                                               lMCExC,
                                               lAnalysisParameters,
                                               lMCOEC);


            // Returns the path built for this figure. It may be partial if a command failed and
            // AfterBodyProcess returned normally.
            return (oFigureGeometry);
        }
    }
}
