/*
 * Serializable outcome of an HTTP request: status code, timeout and cancel flags, response bytes,
 * timestamp and duration.
 */
using System;
using System.Runtime.Serialization;

namespace AIPortableService2 {
	[DataContractAttribute(IsReference = true)]
	public class SHTTPRequestResult {
		[DataMemberAttribute(Order = 101)]
		public int? StatusCode;
		[DataMemberAttribute]
		public bool Timeout;
		[DataMemberAttribute]
		public bool Cancelled;
		[DataMemberAttribute]
		public byte[] ResponseData;
		[DataMemberAttribute]
		public DateTime? Timestamp;
		[DataMemberAttribute]
		public TimeSpan? Duration;

		/// <summary>
		/// Has no DataMember attribute, so DataContractSerializer leaves it out.
		/// </summary>
		public Exception Exception;
	}
}
