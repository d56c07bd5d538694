using System.Runtime.Serialization;

namespace GarviViaCommonLogicDecl1
{
    /// <summary>
    /// License states; these names are serialized, so they must stay stable.
    /// </summary>
    [DataContract]
    public enum LicenseStatesEnum
    {
        [EnumMember]
        None,

        [EnumMember]
        Trial,

        [EnumMember]
        FullFree,

        [EnumMember]
        FullPaid,

        [EnumMember]
        Undefined,

        // Names used by CLicenseLogic (Wait: not checked yet; Promoted: bought before the cut-off
        // date or promoted; Prescribed: acquired later, trial lessons) and by CEnumConvert, which
        // reports them to the server.
        Impossible = None,
        Wait = Undefined,
        Purchase = FullPaid,
        Promoted = FullFree,
        Prescribed = Trial,
        Prolonged = Undefined,
        Teacher = FullPaid,
        Parent = FullFree,
        Student = Trial
    }
}
