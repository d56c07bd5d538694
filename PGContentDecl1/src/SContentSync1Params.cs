/*
 * Sync request made of client request info plus one entry per content; each entry gives the
 * content's short ID, an optional client-held version, a minimum version and an inactive-versions
 * flag.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ElvaNix;

namespace PGContentDecl1
{
	[DataContract(IsReference = true)]
		public class SContentSync1ContentInfo
		{
			[DataMember]
			public string ContentShortID;
			[DataMember]
			public Int64? ClientContentVersion;
			[DataMember]
			public Int64 MinContentVersion;
			[DataMember]
			public bool WithInactive;
		}

	[DataContract(IsReference = true)]
		public class SContentSync1Params
		{
			public SContentSync1Params()
			{
				ClientContentVersions = new List<SContentSync1ContentInfo>();
			}

			[DataMember]
			public SClientRequestInfo RequestInfo;
			[DataMember]
			public List<SContentSync1ContentInfo> ClientContentVersions;
		}
}
