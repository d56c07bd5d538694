/*
 * Serializable per-user, per-device record of the answers in one dictionary exam, tagged with
 * content and dictionary short IDs, file version and SVersion.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using AIPortableService2;

namespace PGUserDataDecl1
{
	[DataContract(IsReference = true)]
	public class SNewDictionaryExamRoamingUserData
	{
		/// <summary>
		/// Order 100 writes ContentShortID after every unordered member.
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
		public System.Guid DictionaryExamID;
		[DataMember()]
		public SVersion Version;
		[DataMember()]
		public List<SNewDictionaryUserAnswer> Answers;

		public SNewDictionaryExamRoamingUserData()
		{
			this.Answers = new List<SNewDictionaryUserAnswer>();

		}
	}
}
