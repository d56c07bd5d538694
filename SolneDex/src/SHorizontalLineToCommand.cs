using System.Runtime.Serialization;

namespace SolneDex
{
    /// <summary>
    /// Horizontal line path command.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SHorizontalLineToCommand : SCommand
    {
        /// <summary>
        /// The line to.
        /// </summary>
        [DataMember]
        public double LineTo;

        /// <summary>
        /// Initializes a new instance of the <see cref="SolneDex.SHorizontalLineToCommand"/> class.
        /// </summary>
        public SHorizontalLineToCommand()
        {
            // Sets the kind so consumers can tell this command apart by CommandType; LineTo holds
            // a single coordinate, since only the horizontal position changes.
            CommandType = CommandTypesEnum.HorizontalLineTo;
        }
    }
}
