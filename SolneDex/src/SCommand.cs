/*
 * Abstract base of every path command, holding its kind tag and the IsRelative flag. The KnownType
 * attributes let the data-contract serializer restore the concrete subclass wherever an SCommand
 * is declared, as in SFigureDescription.Commands.
 */
using System.Runtime.Serialization;

namespace SolneDex
{
    [KnownType(typeof(SArcCommand))]
    [KnownType(typeof(SCubicBezierCommand))]
    [KnownType(typeof(SHorizontalLineToCommand))]
    [KnownType(typeof(SLineToCommand))]
    [KnownType(typeof(SMoveToCommand))]
    [KnownType(typeof(SQuadraticBezierCommand))]
    [DataContract(IsReference = true)]
    [KnownType(typeof(SVerticalLineToCommand))]
    public abstract class SCommand
    {
        [DataMember]
        public CommandTypesEnum CommandType;

        [DataMember]
        public bool IsRelative;
    }
}
