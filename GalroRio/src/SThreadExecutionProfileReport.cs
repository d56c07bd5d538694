/*
 * Per-thread profile report holding an optional ThreadID, one aggregated method profile and two
 * lists of method profiles. The constructor creates all three members, but DataContractSerializer
 * skips constructors when reading data back, so they may be null in deserialized reports.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalroRio
{
    [DataContract(IsReference = true)]
    public class SThreadExecutionProfileReport
    {
        #region ThreadID

        [DataMember]
        public System.Int32? ThreadID;

        #endregion
        #region MethodsByDurationTotal

        [DataMember]
        public SMethodExecutionProfile MethodsAggregated;

        [DataMember]
        public List<SMethodExecutionProfile> MethodsByDurationTotal;

        #endregion
        #region MethodsByCount

        [DataMember(Order = 100)]
        public List<SMethodExecutionProfile> MethodsByCount; // порядок указания в XML - последний

        #endregion
        #region SThreadExecutionProfileReport Constructor

        public SThreadExecutionProfileReport()
        {
            MethodsAggregated = new SMethodExecutionProfile();
            MethodsByCount = new List<SMethodExecutionProfile>();
            MethodsByDurationTotal = new List<SMethodExecutionProfile>();
        }

        #endregion
    }
}
