/*
 * Collects per-application statistics for data contract serialization: runtime, memory, devices,
 * license, version, files and navigation. IsReference makes the serializer preserve object
 * identity, writing a shared object once and referring to it afterwards. The KnownType attributes
 * name the three memory info types the serializer accepts in the object-typed MemoryInfo field.
 */
using GalroRio;
using AIPortableService2;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using PGLocalizationConstManager1;

namespace GarviViaCommonLogicDecl1
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(SAppleMemoryUsageInfo))]
    [KnownType(typeof(SAndroidMemoryUsageInfo))]
    [KnownType(typeof(SStoreMemoryUsageInfo))]
    public class SApplicationStatistics
    {
        #region Fields

        /// <summary>
        /// Members with an explicit Order are written after the members without one, in Order
        /// sequence from 100 to 106.
        /// </summary>
        [DataMember(Order = 100)]
        public RuntimeTypesEnum? RuntimeType;

        /// <summary>
        /// Typed as object so that one field can hold any platform's memory info. Readers must cast
        /// it to the concrete type.
        /// </summary>
        [DataMember(Order = 101)]
        public object MemoryInfo;

        /// <summary>
        /// Device IDs are kept in two independent sets, one of SGuid and one of Guid. Nothing in
        /// this class keeps them in step.
        /// </summary>
        [DataMember(Order = 102)]
        public HashSet<SGuid> DeviceIDsProtobuf = new HashSet<SGuid>();

        [DataMember]
        public HashSet<Guid> DeviceIDs = new HashSet<Guid>();

        [DataMember(Order = 103)]
        public Guid? CurrentDeviceUniqueKey;

        [DataMember(Order = 104)]
        public SActivityTrackingData ActivityTrackingData;

        [DataMember(Order = 105)]
        public Dictionary<string, string> CustomStatistics = new Dictionary<string, string>();

        [DataMember(Order = 106)]
        public SAdManagerState AdManagerStatistics;

        [DataMember]
        public Guid SessionID;

        [DataMember]
        public SDeviceInformation DeviceInformation;

        [DataMember]
        public SApplicationLicenseInfo LicenseInfo;

        [DataMember]
        public LanguagesEnum? Language;

        [DataMember]
        public SVersion Version;

        [DataMember]
        public Guid CurrentDeviceID;

        [DataMember]
        public DateTime StartDate;

        [DataMember]
        public DateTime? CurrentDate;

        /// <summary>
        /// File statistics are split by storage into three dictionaries: local, roaming and
        /// installed.
        /// </summary>
        [DataMember]
        public Dictionary<string, SFileStatistics> LocalFiles = new Dictionary<string, SFileStatistics>();

        [DataMember]
        public Dictionary<string, SFileStatistics> RoamingFiles = new Dictionary<string, SFileStatistics>();

        [DataMember]
        public Dictionary<string, SFileStatistics> InstalledFiles = new Dictionary<string, SFileStatistics>();

        /// <summary>
        /// NavigationStatistics is keyed by SDynamicReference, so that type's equality decides
        /// which navigations share an entry. NavigationCount is a separate field.
        /// </summary>
        [DataMember]
        public long NavigationCount = 0;

        [DataMember]
        public Dictionary<SDynamicReference, SNavigationStatistics> NavigationStatistics = new Dictionary<SDynamicReference, SNavigationStatistics>();

        #endregion
    }
}
