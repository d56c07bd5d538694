using System.Runtime.Serialization;

namespace SolneDex
{
    /// <summary>
    /// Vertical line path command.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SVerticalLineToCommand : SCommand
    {
        /// <summary>
        /// The line to.
        /// </summary>
        [DataMember]
        public double LineTo;

        /// <summary>
        /// Initializes a new instance of the <see cref="SolneDex.SVerticalLineToCommand"/> class.
        /// </summary>
        public SVerticalLineToCommand()
        {
            // Sets the kind so consumers can tell this command apart by CommandType; LineTo holds
            // a single coordinate, since only the vertical position changes.
            CommandType = CommandTypesEnum.VerticalLineTo;
        }
    }
}
