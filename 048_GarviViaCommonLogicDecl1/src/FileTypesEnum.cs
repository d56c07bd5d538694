using System.Runtime.Serialization;

namespace GarviViaCommonLogicDecl1
{
    /// <summary>
    /// Data contract enum; renaming a member changes the serialized value.
    /// </summary>
    [DataContract]
    public enum FileTypesEnum
    {
        [EnumMember]
        None,

        [EnumMember]
        Local,

        [EnumMember]
        Roaming,

        [EnumMember]
        Installed
    }
}
