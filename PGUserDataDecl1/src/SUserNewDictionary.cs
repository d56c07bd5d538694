/*
 * Serializable user state for one dictionary: its Guid, an enum learn state, and learn rounds and
 * exams in two SGuid-keyed maps.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using AIPortableService2;

namespace PGUserDataDecl1
{
	[DataContract(IsReference = true)]
	public class SUserNewDictionary
	{
		/// <summary>
		/// Order 100 writes LearnRounds after DictionaryID, Exams and LearnState.
		/// </summary>
		[DataMember(Order = 100)]
		public Dictionary<SGuid, SUserNewDictionaryLearnRound> LearnRounds;
		[DataMember()]
		public System.Guid DictionaryID;
		[DataMember()]
		public LessonStatesEnum LearnState;
		[DataMember()]
		public Dictionary<SGuid, SUserNewDictionaryExam> Exams;

		public SUserNewDictionary()
		{
			this.LearnRounds = new Dictionary<SGuid, SUserNewDictionaryLearnRound>();
			this.Exams = new Dictionary<SGuid, SUserNewDictionaryExam>();

		}
	}
}
