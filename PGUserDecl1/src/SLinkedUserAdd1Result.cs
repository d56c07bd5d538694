/*
 * Reply to an add-linked-user call: an outcome code and the new link's user ID, null when unset.
 */
using System;
using System.Runtime.Serialization;
using AIPortableService2;

namespace PGUserDecl1
{
	[DataContract(IsReference = true)]
	public class SLinkedUserAdd1Result
	{
		[DataMember]
		public LinkedUserAdd1ResultsEnum ResultType;
		[DataMember]
		public Guid? LinkedUserID;
	}
}
