/*
 * Reply to a link-user call: an outcome code and the linked user's ID, which stays null when
 * nothing sets it.
 */
using System;
using System.Runtime.Serialization;
using AIPortableService2;

namespace PGUserDecl1
{
	[DataContract(IsReference = true)]
	public class SLinkUserTo1Result
	{
		[DataMember]
		public LinkUserTo1ResultsEnum ResultType;
		[DataMember]
		public Guid? LinkedUserID;
	}
}
