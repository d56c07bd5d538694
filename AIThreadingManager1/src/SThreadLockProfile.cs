/*
 * Serializable record of one thread waiting on a lock, with timing and a count.
 */
using System;
using System.Runtime.Serialization;

namespace AIThreadingManager1
{
    /// <summary>
    /// IsReference keeps object identity when serialized.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SThreadLockProfile
    {
        [DataMember]
        public int WaitingThreadID;

        [DataMember]
        public TimeSpan WaitDuration;

        [DataMember]
        public DateTime? EnterTimestamp;

        [DataMember]
        public DateTime? ExitTimestamp;

        [DataMember]
        public long Count;
    }
}
