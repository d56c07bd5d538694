/*
 * One file of a content version, holding a link ID, a name, raw bytes and an optional size.
 */
using System;
using System.Runtime.Serialization;
using CALTARIOClientLibraryDecl1;

namespace PGContentDecl1
{
	[DataContract(IsReference = true)]
		public class SContentVersionFileData
		{
			[DataMember]
			public SLink ID;
			[DataMember]
			public System.String Name;
			[DataMember]
			public byte[] Body;
			[DataMember]
			public Int64? Size;
		}
}
