/*
 * Serializable per-user, per-device record of the answers in one dictionary learn round, shaped
 * like the exam record but with DictionaryLearnRoundID in place of DictionaryExamID.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using AIPortableService2;

namespace PGUserDataDecl1
{
	[DataContract(IsReference = true)]
	public class SNewDictionaryLearnRoundRoamingUserData
	{
		/// <summary>
		/// Written last, after the unordered members, which go out alphabetically.
		/// </summary>
		[DataMember(Order = 100)]
		public string ContentShortID;
		[DataMember()]
		public long FileVersion;
		[DataMember()]
		public System.Guid UserID;
		[DataMember()]
		public System.Guid DeviceID;
		[DataMember()]
		public string DictionaryShortID;
		[DataMember()]
		public System.Guid DictionaryLearnRoundID;
		[DataMember()]
		public SVersion Version;
		[DataMember()]
		public List<SNewDictionaryUserAnswer> Answers;

		public SNewDictionaryLearnRoundRoamingUserData()
		{
			this.Answers = new List<SNewDictionaryUserAnswer>();

		}
	}
}
