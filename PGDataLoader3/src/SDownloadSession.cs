/*
 * Holds the state of one download run, which CDataLoader writes and callers read through its
 * Session property. Only the DataMember fields take part in data contract serialization. The
 * constructor gives each session a new ID and an empty CompleteRequests.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using GalroRio;
using AIPortableService2;
using CALTARIOClientLibraryDecl1;

namespace PGDataLoader3
{
    [DataContract(IsReference = true)]
    public class SDownloadSession
    {
        [DataMember]
        public SGuid ID;

        [DataMember]
        public long? TotalBytes;

        [DataMember]
        public long DownloadedBytes;

        [DataMember]
        public DataLoaderStatusesEnum Status;

        [DataMember]
        public DateTime? StartTimestamp;

        [DataMember]
        public DateTime? FinishTimestamp;

        public Dictionary<SUniqueRequest, SUniqueResponse> CompleteRequests;
        public SProgress CurrentProgress;
        public SUniqueRequest CurrentRequest;
        public CException Exception;

        public SDownloadSession()
        {
            this.ID = SGuid.NewGuid();
            this.CompleteRequests = new Dictionary<SUniqueRequest, SUniqueResponse>();
        }
    }

    public enum DataLoaderStatusesEnum
    {
        /// <summary>
        /// None is the enum's default, so Status reads None until it is set.
        /// </summary>
        None,
        Idle,
        Running,
    }
}
