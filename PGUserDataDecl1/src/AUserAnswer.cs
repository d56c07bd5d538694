/*
 * Abstract serializable record of one answer: answer and task Guids, begin and end times, two
 * error flags, a list of answer elements, and task elements held twice over in dictionaries keyed
 * by System.Guid and by SGuid.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using AIPortableService2;

namespace PGUserDataDecl1
{
	[DataContract(IsReference = true)]
	public abstract class AUserAnswer
	{
		/// <summary>
		/// Order 100 to 102 put these three members after all the unordered ones, which
		/// DataContractSerializer writes alphabetically.
		/// </summary>
		[DataMember(Order = 100)]
		public Dictionary<SGuid, SUserAnswerTaskElement> TaskElementsProtoBuf;
		[DataMember(Order = 101)]
		public long? InternalCurrencyReward;
		[DataMember(Order = 102)]
		public long? InternalCurrencyVersion;
		[DataMember()]
		public Dictionary<System.Guid, SUserAnswerTaskElement> TaskElements;
		[DataMember()]
		public System.Guid ID;
		[DataMember()]
		public System.Guid TaskID;
		[DataMember()]
		public DateTime BeginDate;
		[DataMember()]
		public DateTime EndDate;
		[DataMember()]
		public bool WordError;
		[DataMember()]
		public bool GrammaticError;
		[DataMember()]
		public List<SUserAnswerElement> AnswerElements;

		/// <summary>
		/// Only direct construction gets the empty collections; DataContractSerializer skips
		/// constructors, so a collection missing from the stream stays null.
		/// </summary>
		public AUserAnswer()
		{
			this.TaskElements = new Dictionary<System.Guid, SUserAnswerTaskElement>();
			this.TaskElementsProtoBuf = new Dictionary<SGuid, SUserAnswerTaskElement>();
			this.AnswerElements = new List<SUserAnswerElement>();

		}
	}
}
