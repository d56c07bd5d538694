/*
 * Path command for an arc, serialized with the other SCommand kinds. Its constructor sets
 * CommandType to Arc so that the tag matches the concrete type.
 */
using System.Runtime.Serialization;
using AIPortableService2;

namespace SolneDex
{
    [DataContract(IsReference = true)]
    public class SArcCommand: SCommand
    {
        [DataMember]
        public SSize Size;

        [DataMember]
        public double Angle;

        [DataMember]
        public bool LargeArc;

        [DataMember]
        public bool Direction;

        [DataMember]
        public SPoint EndPoint;

        public SArcCommand()
        {
            CommandType = CommandTypesEnum.Arc;
        }
    }
}
