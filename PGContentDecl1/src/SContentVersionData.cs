/*
 * Record of one content version, with links to itself, its content and its main file, a numeric
 * version, a begin date and optional end date, active and backward-compatibility flags, an
 * optional size, and its files keyed by Guid.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using CALTARIOClientLibraryDecl1;

namespace PGContentDecl1
{
	[DataContract(IsReference = true)]
		public class SContentVersionData
		{
			public SContentVersionData()
			{
				Files = new Dictionary<Guid, SContentVersionFileData>();
			}
			[DataMember]
			public SLink ID;
			[DataMember]
			public SLink ContentID;
			[DataMember]
			public Int64 Version;
			[DataMember]
			public DateTime BeginDate;
			[DataMember]
			public DateTime? EndDate;
			[DataMember]
			public bool IsActive;
			[DataMember]
			public bool HasBackCompatibility;
			[DataMember]
			public SLink MainFileID;
			[DataMember]
			public Int64? ContentSize;
			[DataMember]
			public String Remark;
			[DataMember]
			public Dictionary<Guid, SContentVersionFileData> Files;
		}
}
