/*
 * One figure of a path: its commands in order and an IsClosed flag. The constructor starts the
 * command list empty rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SolneDex
{
    [DataContract(IsReference = true)]
    public class SFigureDescription
    {
        [DataMember]
        public bool IsClosed;

        [DataMember]
        public List<SCommand> Commands;

        public SFigureDescription()
        {
            Commands = new List<SCommand>();
        }
    }
}
