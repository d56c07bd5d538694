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
        Installed,

        // Names used by CFileLogic for the storages.
        Applic = Local,
        Applic_Roaming = Roaming,

        // The old settings file type; no storage gives it today.
        [EnumMember]
        ApplicationSettings5 = 4
    }
}
