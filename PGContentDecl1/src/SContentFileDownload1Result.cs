/*
 * Download reply holding a flat list of files, each tagged with the content short ID and version
 * it belongs to, plus its name and raw bytes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PGContentDecl1
{
	[DataContract(IsReference = true)]
		public class SContentFileDownload1ResultFileData
		{
			[DataMember]
			public string ContentShortID;
			[DataMember]
			public Int64 ContentVersion;
			[DataMember]
			public string Name;
			[DataMember]
			public byte[] Body;
		}
	/// <summary>
	/// Unlike the other contracts here, this wrapper is serialized without reference tracking.
	/// </summary>
	[DataContract(IsReference = false)]
		public class SContentFileDownload1Result
		{
			public SContentFileDownload1Result()
			{
				Files = new List<SContentFileDownload1ResultFileData>();
			}
			[DataMember]
			public List<SContentFileDownload1ResultFileData> Files;
		}
}
