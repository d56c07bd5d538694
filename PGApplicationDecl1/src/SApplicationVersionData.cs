/*
 * Describes one application version for a platform: its own and its application's links, the
 * version string, a link to its navigation tree, an active flag and the contents it includes, one
 * Contents entry per content. IsReference on the contract makes the serializer write a shared
 * instance once and refer to it afterwards.
 */
using GarviViaMetadataDecl2;
using System;
using System.Collections.Generic;
using CALTARIOClientLibraryDecl1;

namespace PGApplicationDecl1
{
    [System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class SApplicationVersionData
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SLink ID;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public SLink ApplicationID;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public PGStoreTypesEnum PlatformType;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Version;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public SLink NavigationTreeID;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsActive;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Remark;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<SApplicationVersionContentData> Contents;

        public SApplicationVersionData()
        {
            // The serializer skips constructors when reading, so Contents can be null after
            // deserialization if the payload lacks it.
            Contents = new List<SApplicationVersionContentData>();
        }
    }
}
