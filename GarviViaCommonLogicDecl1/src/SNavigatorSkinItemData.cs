/*
 * One navigator item for data contract serialization, with an untyped CustomSkinItemData. Enabled
 * is set to true only by the constructor, which the serializer does not call.
 */
using System.Runtime.Serialization;

namespace GarviViaCommonLogicDecl1
{
    [DataContract(IsReference = true)]
    public class SNavigatorSkinItemData
    {
        [DataMember]
        public long Position;

        [DataMember]
        public NavigatorItemTypesEnum Type;

        [DataMember]
        public bool Enabled;

        [DataMember]
        public object CustomSkinItemData;

        public SNavigatorSkinItemData()
        {
            Enabled = true;
        }
    }
}
