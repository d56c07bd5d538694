/*
 * Serializable statistics for one round: SGuid ID, begin date and nullable end date, duration,
 * task and error counts, and a nullable rate at Order 100, written after the rest.
 */
using System;
using System.Runtime.Serialization;
using AIPortableService2;

namespace PGUserDataDecl1
{
	[DataContract(IsReference = true)]
	public class SUserLessonRoundStatistics
	{
		[DataMember(Order = 100)]
		public double? CurrentRate;
		[DataMember()]
		public SGuid ID;
		[DataMember()]
		public DateTime BeginDate;
		[DataMember()]
		public DateTime? EndDate;
		[DataMember()]
		public TimeSpan Duration;
		[DataMember()]
		public long TasksCount;
		[DataMember()]
		public long WordErrorsCount;
		[DataMember()]
		public long GrammaticErrorsCount;

		public SUserLessonRoundStatistics()
		{
		}
	}
}
