/*
 * Serializable rating definition: ID, name, begin date and nullable end date, content short ID,
 * enum type and period item type, two long counts for period items and history periods, a remark,
 * a list of content item Guids and a flag named SupportNullContentItemID.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace PGUserDataDecl1
{
	[DataContract(IsReference = true)]
	public class SRating
	{
		[DataMember()]
		public System.Guid ID;
		[DataMember()]
		public string Name;
		[DataMember()]
		public DateTime BeginDate;
		[DataMember()]
		public DateTime? EndDate;
		[DataMember()]
		public string ContentShortID;
		[DataMember()]
		public RatingTypesEnum Type;
		[DataMember()]
		public RatingPeriodItemTypesEnum PeriodItemType;
		[DataMember()]
		public long PeriodItemsCount;
		[DataMember()]
		public long HistoryPeriodsCount;
		[DataMember()]
		public string Remark;
		[DataMember()]
		public List<System.Guid> ContentItemIDs;
		[DataMember()]
		public bool SupportNullContentItemID;

		public SRating()
		{
			this.ContentItemIDs = new List<System.Guid>();

		}
	}
}
