/*
 * Serializable toggle switch settings: a dynamic reference to the skin manager to create, and the
 * on/off value.
 */
using System.Runtime.Serialization;
using AIPortableService2;

namespace XAToggleSwitch2
{
    [DataContract(IsReference = true)]
    public class SToggleSwitchSettings
    {
        [DataMember]
        public SDynamicReference SkinManager = null;
        [DataMember]
        public bool Value = false;
    }
}
