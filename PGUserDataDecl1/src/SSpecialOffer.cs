/*
 * Serializable special offer with an active flag, nullable date range, enum type, pairs of old and
 * new store product IDs, caption, description, a percent, nullable after-install start and
 * duration, and nullable lesson, currency, answer-count and rate values. Six Order-tagged members
 * add a currency version, an ID and four purchase-page and button texts.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace PGUserDataDecl1
{
	[DataContract(IsReference = true)]
	public class SSpecialOffer
	{
		/// <summary>
		/// These six follow all unordered members, so ID at 101 is written after Type, the last
		/// unordered member alphabetically.
		/// </summary>
		[DataMember(Order = 100)]
		public long? InternalCurrencyVersion;
		[DataMember(Order = 101)]
		public long? ID;
		[DataMember(Order = 102)]
		public string PurchasePageCaption;
		[DataMember(Order = 103)]
		public string PurchasePageDescription;
		[DataMember(Order = 104)]
		public string PurchasePageBuyButtonCaption;
		[DataMember(Order = 105)]
		public string OtherPageBuyButtonCaption;
		[DataMember()]
		public bool IsActive;
		[DataMember()]
		public DateTime? BeginDate;
		[DataMember()]
		public DateTime? EndDate;
		[DataMember()]
		public SpecialOfferTypesEnum Type;
		[DataMember()]
		public List<SSpecialOfferStoreProduct> StoreProducts;
		[DataMember()]
		public string Caption;
		[DataMember()]
		public string Description;
		[DataMember()]
		public double Percent;
		[DataMember()]
		public TimeSpan? AfterInstallStartTime;
		[DataMember()]
		public TimeSpan? AfterInstallDuration;
		[DataMember()]
		public long? OpenLessons;
		[DataMember()]
		public long? InternalCurrency;
		[DataMember()]
		public long? AnswersCount;
		[DataMember()]
		public double? MiddleRate;

		public SSpecialOffer()
		{
			this.StoreProducts = new List<SSpecialOfferStoreProduct>();

		}
	}
}
