/*
 * Keeps the load and save measurements of one file for data contract serialization. The maximum
 * size and durations are nullable, and null means no value. SaveCount is a plain count that starts
 * at zero.
 */
using AIPortableService2;
using System;
using System.Runtime.Serialization;

namespace GarviViaCommonLogicDecl1
{
    [DataContract(IsReference = true)]
    public class SFileStatistics
    {
        #region Fields

        [DataMember]
        public FileTypesEnum FileType;

        [DataMember]
        public Guid? DeviceID;

        [DataMember]
        public string Name;

        [DataMember]
        public long? MaxSize;

        [DataMember]
        public TimeSpan? LoadMaxDuration;

        [DataMember]
        public TimeSpan? SaveMaxDuration;

        [DataMember]
        public long SaveCount;

        [DataMember]
        public SVersion Version;

        #endregion
    }
}
