/*
 * Upload request that pairs a content version's Guid with a ZIP archive's bytes.
 */
using System;
using System.Runtime.Serialization;

namespace PGContentDecl1
{
	[DataContract(IsReference = true)]
	public class SContentVersionZIPUpload1Params
	{
		[DataMember]
		public System.Guid ContentVersionID;
		[DataMember]
		public byte[] ZIPFileBody;
	}
}
