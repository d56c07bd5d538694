/*
 * Serializable report with overall first-entry, last-exit and total-duration values, one report
 * per thread and one aggregated report. IsReference = true makes DataContractSerializer write a
 * shared instance once and refer to it by id afterwards.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalroRio
{
    [DataContract(IsReference = true)]
    public class SExecutionProfileReport
    {
        #region FirstEnter

        [DataMember]
        public System.DateTime? FirstEnter;

        #endregion
        #region LastExit

        [DataMember]
        public System.DateTime? LastExit;

        #endregion
        #region OverallDuration

        [DataMember]
        public System.TimeSpan? TotalDuration;

        #endregion
        #region ThreadReports

        [DataMember]
        public List<SThreadExecutionProfileReport> ThreadReports;

        #endregion
        #region AggregatedThreadReport

        [DataMember]
        public SThreadExecutionProfileReport AggregatedReport;

        #endregion
        #region SExecutionProfileReport Constructor

        /// <summary>
        /// Both members exist after construction, but DataContractSerializer does not run this
        /// constructor when reading data back, so either can be null in deserialized reports.
        /// </summary>
        public SExecutionProfileReport()
        {
            ThreadReports = new List<SThreadExecutionProfileReport>();
            AggregatedReport = new SThreadExecutionProfileReport();
        }

        #endregion
    }
}
