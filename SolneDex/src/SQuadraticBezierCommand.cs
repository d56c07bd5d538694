using System.Runtime.Serialization;

using AIPortableService2;

namespace SolneDex
{
    /// <summary>
    /// Quadratic bezier path command.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SQuadraticBezierCommand : SCommand
    {
        /// <summary>
        /// The control point.
        /// </summary>
        [DataMember]
        public SPoint ControlPoint;

        /// <summary>
        /// The end point.
        /// </summary>
        [DataMember]
        public SPoint EndPoint;

        /// <summary>
        /// Initializes a new instance of the <see cref="SolneDex.SQuadraticBezierCommand"/> class.
        /// </summary>
        public SQuadraticBezierCommand()
        {
            // Stamps the kind on construction so a deserialized or new instance reports
            // QuadraticBezier; code reading a command list can branch on CommandType instead of
            // the runtime type.
            CommandType = CommandTypesEnum.QuadraticBezier;
        }
    }
}
