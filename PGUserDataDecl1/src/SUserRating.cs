/*
 * Serializable user rating state keyed by RatingID and an optional content item, with three
 * nullable long values and a list of SUserRatingItem entries.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace PGUserDataDecl1
{
	[DataContract(IsReference = true)]
	public class SUserRating
	{
		[DataMember()]
		public System.Guid RatingID;
		[DataMember()]
		public System.Guid? ContentItemID;
		[DataMember()]
		public long? RatingCurrentValue;
		[DataMember()]
		public long? AllUserRatingsCount;
		[DataMember()]
		public long? UserRatingsLessCurrentValue;
		[DataMember()]
		public List<SUserRatingItem> RatingItems;

		public SUserRating()
		{
			this.RatingItems = new List<SUserRatingItem>();

		}
	}
}
