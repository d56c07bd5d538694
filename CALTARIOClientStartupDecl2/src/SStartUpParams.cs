/*
 * Serializable startup settings covering the session, an error log address, system and platform
 * assembly dates keyed by name, and the skin assembly and class names. It also carries storage and
 * HTTP-handling flags, a version date and a site name. With IsReference set, one instance that
 * appears twice is written once and then referenced.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CALTARIOClientStartupDecl2
{
    [DataContract(IsReference = true)]
    public class SStartUpParams
    {
        [DataMember]
        public SUserSessionInfo UserSessionInfo;
        [DataMember]
        public String ErrorsLogServerURL;
        [DataMember]
        public Dictionary<string, DateTime> SystemAssemblyDates;
        [DataMember]
        public Dictionary<string, DateTime> PlatformAssemblyDates;
        [DataMember]
        public string StartUpSkinAssemblyName;
        [DataMember]
        public string StartUpSkinClassName;
        [DataMember]
        public byte[] StartUpSkinAssembly;
        [DataMember]
        public string PlatformSkinAssemblyName;
        [DataMember]
        public string PlatformSkinClassName;
        [DataMember]
        public bool ExpandIsolatedStorageFlag;
        [DataMember]
        public bool UseClientHttpHandlingFlag;
        [DataMember]
        public DateTime VersionDate;
        [DataMember]
        public string SiteName;

        /// <summary>
        /// Both dictionaries start empty so callers can add to them without null checks. The data
        /// contract serializer does not run this constructor, so a received instance may still hold
        /// nulls.
        /// </summary>
        public SStartUpParams()
        {
            SystemAssemblyDates = new Dictionary<string, DateTime>();
            PlatformAssemblyDates = new Dictionary<string, DateTime>();
        }
    }
}
