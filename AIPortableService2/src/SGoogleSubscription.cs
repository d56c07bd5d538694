/*
 * Serializable subscription record with timing, renewal, price and payment fields; IsReference =
 * true keeps object identity under DataContractSerializer.
 */
using System;
using System.Runtime.Serialization;

namespace AIPortableService2 {
	[DataContractAttribute(IsReference = true)]
	public class SGoogleSubscription {
		/// <summary>
		/// Order = 101 places this member after the unordered ones when serialized, and IsRequired
		/// = false lets data without it still deserialize.
		/// </summary>
		[DataMemberAttribute(Order = 101, IsRequired = false)]
		public bool PurchaseExpired;
		[DataMemberAttribute]
		public DateTime StartTime;
		[DataMemberAttribute]
		public DateTime? ExpiryTime;
		[DataMemberAttribute]
		public bool AutoRenewing;

		// IAP properties
		[DataMemberAttribute]
		public string PriceCurrencyCode;
		[DataMemberAttribute]
		public long PriceAmountMicros;
		[DataMemberAttribute]
		public string CountryCode;
		[DataMemberAttribute]
		public string DeveloperPayload;
		[DataMemberAttribute]
		public bool PaymentReceived;
		[DataMemberAttribute]
		public GoogleSubscriptionCancellationReason? CancelReason;
	}
}
