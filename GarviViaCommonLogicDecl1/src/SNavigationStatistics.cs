/*
 * Accumulates the navigation count and durations for one page. Totals, average and maximum start
 * at TimeSpan.Zero, and MaxDurationNavigationIndex starts at -1. Only LastNavigationDate has an
 * explicit Order, so it is serialized after the other members.
 */
using AIPortableService2;
using System;
using System.Runtime.Serialization;

namespace GarviViaCommonLogicDecl1
{
    [DataContract(IsReference = true)]
    public class SNavigationStatistics
    {
        [DataMember(Order = 100)]
        public DateTime? LastNavigationDate;

        [DataMember]
        public SDynamicReference Page;

        [DataMember]
        public long NavigationCount = 0;

        [DataMember]
        public TimeSpan NavigationDurationTotal = TimeSpan.Zero;

        [DataMember]
        public TimeSpan NavigationDurationAverage = TimeSpan.Zero;

        [DataMember]
        public TimeSpan NavigationDurationMax = TimeSpan.Zero;

        [DataMember]
        public long MaxDurationNavigationIndex = -1;
    }
}
