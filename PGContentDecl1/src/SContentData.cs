/*
 * Serializable record of one content item, pairing its link ID with a name, a short text ID, a
 * content type and a remark.
 */
using System;
using System.Runtime.Serialization;
using CALTARIOClientLibraryDecl1;
using GarviViaMetadataDecl2;

namespace PGContentDecl1
{
		[DataContract(IsReference = true)]
		public class SContentData
		{
			[DataMember]
			public SLink ID;
			[DataMember]
			public String Name;
			[DataMember]
			public string ContentShortID;
			[DataMember]
			public PGContentTypesEnum Type;
			[DataMember]
			public String Remark;
		}
}
