/*
 * Download request made of client request info plus a list of entries; each entry names a content
 * by short ID and version and lists the file names wanted from it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ElvaNix;

namespace PGContentDecl1
{
		[DataContract(IsReference = true)]
			public class SContentFileDownload1ParamsContentFiles
			{
				public SContentFileDownload1ParamsContentFiles()
				{
					// The list starts empty rather than null when built in code, so file names can
					// be added at once.
					Files = new List<string>();
				}

				[DataMember]
				public string ContentShortID;
				[DataMember]
				public Int64 ContentVersion;
				[DataMember]
				public List<string> Files;
			}

		[DataContract(IsReference = true)]
		public class SContentFileDownload1Params
		{
			public SContentFileDownload1Params()
			{
				Contents = new List<SContentFileDownload1ParamsContentFiles>();
			}

			[DataMember]
			public SClientRequestInfo RequestInfo;
			[DataMember]
			public List<SContentFileDownload1ParamsContentFiles> Contents;
		}
}
