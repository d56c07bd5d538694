/*
 * Serializable dictionary learn round entry with a Guid ID, begin date and nullable end date, kept
 * in SUserNewDictionary.LearnRounds.
 */
using System;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
	[DataContract(IsReference = true)]
	public class SUserNewDictionaryLearnRound
	{
		[DataMember()]
		public System.Guid ID;
		[DataMember()]
		public DateTime BeginDate;
		[DataMember()]
		public DateTime? EndDate;

		public SUserNewDictionaryLearnRound()
		{
		}
	}
}
