/*
 * Holds two serializable settings containers: local answer and word statistics keyed by byte
 * arrays, and roaming users with a current user, each carrying a settings version.
 */
using System;
using System.Collections.Generic;

using GarviViaLogicDecl1;

using AIPortableService2;

using System.Runtime.Serialization;

namespace GarviViaLogic1
{
	[DataContract( IsReference = true )]
	public class SLocalUserSettings
	{
		/// <summary>
		/// Byte-array keys compare by reference, so a lookup finds an entry only when given the
		/// same array instance.
		/// </summary>
		[DataMember]
		public Dictionary<byte[], List<SUserAnswer>> AnswerStatistics = null;
		[DataMember]
		public Dictionary<byte[], Dictionary<Guid, SWordStatistics>> WordStatistics = null;

		[DataMember]
		public SVersion SettingsVersion = null;

		public SLocalUserSettings()
		{
			AnswerStatistics = new Dictionary<byte[], List<SUserAnswer>>();
			WordStatistics = new Dictionary<byte[], Dictionary<Guid, SWordStatistics>>();
		}
	}
	// end of class SLocalUserSettings

	[DataContract( IsReference = true )]
	public class SRoamingUserSettings
	{
		[DataMember]
		public Dictionary<Guid, SUser> Users = null;

		/// <summary>
		/// With IsReference set, a CurrentUser that is also stored in Users is written once and
		/// stays shared after deserialization.
		/// </summary>
		[DataMember]
		public SUser CurrentUser = null;

		[DataMember]
		public SVersion SettingsVersion = null;

		public SRoamingUserSettings()
		{ }
	}
	// end of SRoamingUserSettings
}
