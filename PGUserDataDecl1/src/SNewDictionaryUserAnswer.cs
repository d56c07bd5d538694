/*
 * Serializable single dictionary test answer with timing, an enum test type, the tested meaning,
 * optional tested and answered word forms, free answer text and correctness.
 */
using System;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
	[DataContract(IsReference = true)]
	public class SNewDictionaryUserAnswer
	{
		[DataMember()]
		public System.Guid ID;
		[DataMember()]
		public DateTime BeginDate;
		[DataMember()]
		public DateTime EndDate;
		[DataMember()]
		public DictionaryTestTypesEnum TestType;
		[DataMember()]
		public System.Guid TestWordMeaningID;
		[DataMember()]
		public System.Guid? TestWordFormID;
		[DataMember()]
		public System.Guid? AnswerWordFormID;
		[DataMember()]
		public string AnswerText;
		/// <summary>
		/// Three-state: null stays distinct from false, while IsAnswerCorrect is a plain bool.
		/// </summary>
		[DataMember()]
		public bool? IsRemember;
		[DataMember()]
		public bool IsAnswerCorrect;

		public SNewDictionaryUserAnswer()
		{
		}
	}
}
