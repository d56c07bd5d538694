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
        Undefined
    }
}
