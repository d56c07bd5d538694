/*
 * Holds data kept on one device: its ID, an optional unique key, the last edit date, the app
 * version, and a string-to-Guid map of server files that the constructor starts empty.
 */
using System;
using System.Collections.Generic;
using AIPortableService2;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
    [DataContract(IsReference = true)]
    public class SLocalApplicationData
    {
        [DataMember(Order = 100)]
        public Guid? CurrentDeviceUniqueKey;

        [DataMember(Order = 101)]
        public Dictionary<string, Guid> ServerFiles;

        [DataMember]
        public Guid DeviceID;

        [DataMember]
        public DateTime LastEditDate;

        [DataMember]
        public SVersion Version;

        public SLocalApplicationData()
        {
            ServerFiles = new Dictionary<string, Guid>();
        }
    }
}
