/*
 * Serializable dictionary exam entry: Guid ID, begin date and nullable end date, shaped like
 * SUserNewDictionaryLearnRound.
 */
using System;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
	[DataContract(IsReference = true)]
	public class SUserNewDictionaryExam
	{
		[DataMember()]
		public System.Guid ID;
		[DataMember()]
		public DateTime BeginDate;
		[DataMember()]
		public DateTime? EndDate;

		public SUserNewDictionaryExam()
		{
		}
	}
}
