/*
 * Path command that moves to the MoveTo point. Its constructor tags it with
 * CommandTypesEnum.MoveTo.
 */
using System.Runtime.Serialization;
using AIPortableService2;

namespace SolneDex
{
    [DataContract(IsReference = true)]
    public class SMoveToCommand: SCommand
    {
        [DataMember]
        public SPoint MoveTo;

        public SMoveToCommand()
        {
            CommandType = CommandTypesEnum.MoveTo;
        }
    }
}
