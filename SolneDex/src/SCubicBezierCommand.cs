/*
 * Cubic Bézier segment with two control points and an end point. The constructor sets CommandType
 * to CubicBezier so that the tag matches the type.
 */
using System.Runtime.Serialization;
using AIPortableService2;

namespace SolneDex
{
    [DataContract(IsReference = true)]
    public class SCubicBezierCommand: SCommand
    {
        [DataMember]
        public SPoint ControlPoint1;

        [DataMember]
        public SPoint ControlPoint2;

        [DataMember]
        public SPoint EndPoint;

        public SCubicBezierCommand()
        {
            CommandType = CommandTypesEnum.CubicBezier;
        }
    }
}
