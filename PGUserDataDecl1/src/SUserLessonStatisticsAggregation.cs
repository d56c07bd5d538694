/*
 * Serializable roll-up of round statistics for one lesson: a summary, the last finished and last
 * unfinished rounds, a round list and a finished-round count.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
using AIPortableService2;

namespace PGUserDataDecl1
{
	[DataContract(IsReference = true)]
	public class SUserLessonStatisticsAggregation
	{
		[DataMember()]
		public SGuid LessonID;
		[DataMember()]
		public SUserLessonRoundStatistics LastFinishedRound;
		[DataMember()]
		public SUserLessonRoundStatistics LastNotFinishedRound;
		[DataMember()]
		public SUserLessonRoundStatistics Summary;
		[DataMember()]
		public List<SUserLessonRoundStatistics> SortedRounds;
		[DataMember()]
		public long FinishedRoundsCount;

		/// <summary>
		/// Summary and SortedRounds are created here; LastFinishedRound and LastNotFinishedRound
		/// stay null until assigned.
		/// </summary>
		public SUserLessonStatisticsAggregation()
		{
			this.Summary = new SUserLessonRoundStatistics();
			this.SortedRounds = new List<SUserLessonRoundStatistics>();

		}
	}
}
