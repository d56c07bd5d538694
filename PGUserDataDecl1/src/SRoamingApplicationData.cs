/*
 * Holds application data shared between devices: the users, the known device IDs, the current
 * user, the writing device and the edit date. Users and device IDs are each declared twice, once
 * keyed by SGuid and once by Guid, and both forms are data members. The constructor starts all
 * four collections empty.
 */
using System;
using System.Collections.Generic;
using AIPortableService2;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
    [DataContract(IsReference = true)]
    public class SRoamingApplicationData
    {
        [DataMember(Order = 100)]
        public Int64 FileVersion;

        /// <summary>
        /// Only the SGuid forms carry Orders, so they are written after the unordered members.
        /// </summary>
        [DataMember(Order = 101)]
        public Dictionary<SGuid, SUser> UsersProtobuf;

        [DataMember]
        public Dictionary<Guid, SUser> Users;

        [DataMember(Order = 102)]
        public HashSet<SGuid> DeviceIDsProtoBuf;

        [DataMember]
        public HashSet<Guid> DeviceIDs;

        [DataMember]
        public Guid DeviceID;

        [DataMember]
        public DateTime LastEditDate;

        [DataMember]
        public Guid CurrentUserID;

        [DataMember]
        public SVersion Version;

        public SRoamingApplicationData()
        {
            UsersProtobuf = new Dictionary<SGuid, SUser>();
            Users = new Dictionary<Guid, SUser>();
            DeviceIDsProtoBuf = new HashSet<SGuid>();
            DeviceIDs = new HashSet<Guid>();
        }
    }
}
