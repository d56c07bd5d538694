/*
 * Three xUnit facts check SolneDex geometry. Two convert an elliptic arc between its end-point and
 * center forms through CEllipticConverter. The third round-trips path data through CSerializer in
 * DataContract mode. Each fact builds its input, makes one call and checks the result.
 */
using System;
using AIPortableService2;
using SolneDex;
using Xunit;

namespace Tests
{
    /// <summary>SolneDex's SVG geometry: the arc parameters the path drawing converts, and the path data
    /// the SVG parser stores.</summary>
    public class SvgGeometryTests
    {
        [Fact]
        public void AnArcWhoseRadiiAreTooSmallIsDrawnWithTheRadiiThatReachBothEndPoints()
        {
            // The end points are 10 apart, so a radius of 1 cannot join them; the expected radius
            // of 5 is half that distance.
            SEllipticEndPointParameters clsArc = new SEllipticEndPointParameters { StartPoint = new SPoint(0, 0), EndPoint = new SPoint(10, 0), Radii = new SSize(1, 1), Direction = true };

            SEllipticCenterParameters clsCenter = CEllipticConverter.EndPointToCenterConvert(clsArc);

            // The third argument of Assert.Equal is a precision of six decimal places, not a
            // tolerance in units.
            Assert.Equal(5, clsCenter.Radii.Width, 6);
            Assert.Equal(5, clsCenter.Radii.Height, 6);
            // Center X plus 5·cos(EndAngle) must give 10, so the converted arc ends at the given
            // end point.
            Assert.Equal(10, clsCenter.Center.X + clsCenter.Radii.Width * Math.Cos(clsCenter.EndAngle), 6);
        }

        [Fact]
        public void ACenterArcThatPassesZeroKeepsItsDirectionAndSize()
        {
            // The arc sweeps a quarter turn, π/2, ending at 2π, the same angle as zero.
            SEllipticCenterParameters clsArc = new SEllipticCenterParameters { Radii = new SSize(1, 1), StartAngle = 3 * Math.PI / 2, EndAngle = 2 * Math.PI };

            SEllipticEndPointParameters clsEndPoints = CEllipticConverter.CenterToEndPointConvert(clsArc);

            Assert.True(clsEndPoints.Direction);
            // A quarter-turn sweep is under π, so the arc is not the large one.
            Assert.False(clsEndPoints.LargeArc);
        }

        [Fact]
        public void PathDataWithAQuadraticCurveIsStoredAndReadBack()
        {
            SFigureDescription clsFigure = new SFigureDescription();
            clsFigure.Commands.Add(new SQuadraticBezierCommand { ControlPoint = new SPoint(1, 1), EndPoint = new SPoint(2, 0) });
            SPathData clsPath = new SPathData();
            clsPath.FigureDescriptions.Add(clsFigure);

            byte[] arrData = CSerializer.ObjectSerialize(clsPath, SerializationModesEnum.DataContract, null);
            SPathData clsBack = CSerializer.SerializedObjectGet<SPathData>(arrData, SerializationModesEnum.DataContract, null);

            // The nested Single calls require exactly one figure holding exactly one command.
            // IsType requires the exact command type, not a base type.
            SQuadraticBezierCommand clsCommand = Assert.IsType<SQuadraticBezierCommand>(Assert.Single(Assert.Single(clsBack.FigureDescriptions).Commands));
            Assert.Equal(2, clsCommand.EndPoint.X);
        }
    }
}
