/*
 * Tags each path command with its kind for data-contract serialization; values run from None = 0
 * to QuadraticBezier = 7, and EllipticalArc shares Arc's value 4, so the two compare equal.
 */
using System.Runtime.Serialization;

namespace SolneDex
{
    [DataContract]
    public enum CommandTypesEnum
    {
        [EnumMember]
        None,

        [EnumMember]
        MoveTo,

        [EnumMember]
        LineTo,

        [EnumMember]
        CubicBezier,

        [EnumMember]
        Arc,

        [EnumMember]
        HorizontalLineTo,

        [EnumMember]
        VerticalLineTo,

        [EnumMember]
        QuadraticBezier,
        /// <summary>
        /// Name a part uses for Arc (SArcCommand).
        /// </summary>
        EllipticalArc = Arc
    }
}
