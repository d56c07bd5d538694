/*
 * Straight-line path command to the LineTo point. The constructor tags it with
 * CommandTypesEnum.LineTo.
 */
using System.Runtime.Serialization;
using AIPortableService2;

namespace SolneDex
{
    [DataContract(IsReference = true)]
    public class SLineToCommand: SCommand
    {
        [DataMember]
        public SPoint LineTo;

        public SLineToCommand()
        {
            CommandType = CommandTypesEnum.LineTo;
        }
    }
}
