/*
 * Holds the navigator items and two filler flags for data contract serialization. The
 * DataContractSerializer runs neither the constructor nor the field initializers, so these
 * defaults and the empty Items list hold only for instances created with new.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GarviViaCommonLogicDecl1
{
    [DataContract(IsReference = true)]
    public class SNavigatorSkinData
    {
        [DataMember]
        public bool HasFiller = false;

        [DataMember]
        public bool HasFillerBorder = true;

        [DataMember]
        public List<SNavigatorSkinItemData> Items;

        public SNavigatorSkinData()
        {
            Items = new List<SNavigatorSkinItemData>();
        }
    }
}
