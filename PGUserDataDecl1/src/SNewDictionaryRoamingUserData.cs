/*
 * Serializable per-user, per-device list of learning answers for one dictionary, identified by its
 * short ID alone, with no round or exam ID, plus file version, SVersion and content short ID.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using AIPortableService2;

namespace PGUserDataDecl1
{
	[DataContract(IsReference = true)]
	public class SNewDictionaryRoamingUserData
	{
		[DataMember(Order = 100)]
		public string ContentShortID;
		[DataMember()]
		public long FileVersion;
		[DataMember()]
		public System.Guid DeviceID;
		[DataMember()]
		public SVersion Version;
		[DataMember()]
		public System.Guid UserID;
		[DataMember()]
		public string DictionaryShortID;
		[DataMember()]
		public List<SNewDictionaryUserAnswer> LearnAnswers;

		public SNewDictionaryRoamingUserData()
		{
			this.LearnAnswers = new List<SNewDictionaryUserAnswer>();

		}
	}
}
