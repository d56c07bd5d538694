/*
 * Sync reply holding a list of main files, each carrying the content short ID and version, the
 * file name and bytes, and a separate content size.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PGContentDecl1
{
	[DataContract(IsReference = true)]
		public class SContentSync1MainFileData
		{
			[DataMember]
			public string ContentShortID;
			[DataMember]
			public Int64 ContentVersion;
			[DataMember]
			public string FileName;
			[DataMember]
			public byte[] FileBody;
			[DataMember]
			public Int64 ContentSize;
		}
	[DataContract(IsReference = true)]
		public class SContentSync1Result
		{
			[DataMember]
			public List<SContentSync1MainFileData> ContentMainFiles;
			/// <summary>
			/// The list starts empty, so a reply built in code with nothing added holds an empty
			/// list rather than null.
			/// </summary>
			public SContentSync1Result()
			{
				ContentMainFiles = new List<SContentSync1MainFileData>();
			}
		}
}
