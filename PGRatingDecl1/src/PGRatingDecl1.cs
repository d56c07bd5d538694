/*
 * Declares the rating data model: plain classes for stored user ratings, ratings and their content
 * items, and DataContract request and result classes for four server operations: calculate, get
 * ratings, get current values and sync user rating items. Parameter classes other than the
 * calculation one carry an SClientRequestInfo2 next to their payload lists. CRatingConst names the
 * server assembly and the request class behind each operation. The two enums give the wire values
 * for rating type and period length, with alias names for the settings logic.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using CALTARIOClientLibraryDecl1;
using GarviViaMetadataDecl2;
using ElvaNix;

namespace PGRatingDecl1
{
	/// <summary>
	/// One period entry of a user's rating; BeginDate and EndDate start at DateTime.MinValue, which
	/// stands for unset, so a check for a filled period must compare against it rather than null.
	/// </summary>
	public class SUserRatingItemData
	{
		public SLink ID = null;
		public DateTime BeginDate = DateTime.MinValue;
		public DateTime EndDate = DateTime.MinValue;
		public Int64 Value;
	}

	/// <summary>
	/// A user's rating for one rating and content item; the constructor creates RatingItems so code
	/// that builds one can add items at once.
	/// </summary>
	public class SUserRatingData
	{
		public SLink ID = null;
		public SLink ApplicationID = null;
		public SLink UserID = null;
		public SLink RatingID = null;
		public Guid? ContentItemID = null;
		public String ContentItemIDStringValue = null;
		public Int64 CurrentValue;
		public DateTime ServerLastUpdateDate = DateTime.MinValue;
		public List<SUserRatingItemData> RatingItems = null;

		public SUserRatingData()
		{
			RatingItems = new List<SUserRatingItemData>();
		}
	}

	/// <summary>
	/// MinCurrentValue and MaxCurrentValue have no initializer, so a new item starts with both at
	/// 0.
	/// </summary>
	public class SRatingContentItemData
	{
		public SLink ID = null;
		public Guid? ContentItemID = null;
		public String ContentItemIDStringValue = null;
		public String Name = null;
		public Int64 MinCurrentValue;
		public Int64 MaxCurrentValue;
	}

	public class SRatingData
	{
		public SLink ID = null;
		public String Name = null;
		public SLink ApplicationID = null;
		public DateTime BeginDate = DateTime.MinValue;
		/// <summary>
		/// Nullable unlike BeginDate, so an open-ended rating carries null rather than a sentinel
		/// date.
		/// </summary>
		public DateTime? EndDate = null;
		public SLink ContentID = null;
		public PGRatingTypesEnum Type;
		public PGRatingPeriodItemTypesEnum PeriodItemType;
		public Int64 PeriodItemsCount;
		public Int64 HistoryPeriodsCount;
		public String Remark = null;
		public List<SRatingContentItemData> ContentItems = null;

		public SRatingData()
		{
			ContentItems = new List<SRatingContentItemData>();
		}
	}

	/// <summary>
	/// Unlike the other parameter classes this one has no RequestInfo, only the rating and a
	/// process state key.
	/// </summary>
	[DataContract(IsReference = true)]
		public class SRatingCalculate1Params
		{
			[DataMember]
			public Guid RatingID = Guid.Empty;
			[DataMember]
			public string ProcessStateKey = null;
		}

	/// <summary>
	/// IsReference makes DataContractSerializer keep object identity, so an instance that appears
	/// twice in a graph is written once and then referenced.
	/// </summary>
	[DataContract(IsReference = true)]
	public class SRatingCurrentValueGet1ParamsRatingData
	{
		[DataMember]
		public Guid RatingID = Guid.Empty;
		[DataMember]
		public Guid? ContentItemID = null;
	}

	[DataContract(IsReference = true)]
	public class SRatingCurrentValueGet1ResultRatingData
	{
		[DataMember]
		public Guid RatingID = Guid.Empty;
		[DataMember]
		public Guid? ContentItemID = null;
		[DataMember]
		public Int64 RatingCurrentValue = 0;
		[DataMember]
		public Int64 AllUserRatingsCount = 0;
		[DataMember]
		public Int64 UserRatingsLessCurrentValue = 0;
	}

	/// <summary>
	/// DataContractSerializer runs neither constructors nor field initializers when it reads, so
	/// Ratings stays null when the payload omits it; the constructor only covers objects built in
	/// code.
	/// </summary>
	[DataContract(IsReference = true)]
	public class SRatingCurrentValueGet1Result
	{
		[DataMember]
		public List<SRatingCurrentValueGet1ResultRatingData> Ratings = null;

		public SRatingCurrentValueGet1Result()
		{
			Ratings = new List<SRatingCurrentValueGet1ResultRatingData>();
		}
	}

	[DataContract(IsReference = true)]
	public class SRatingCurrentValueGet1Params
	{
		[DataMember]
		public SClientRequestInfo2 RequestInfo = null;
		[DataMember]
		public List<SRatingCurrentValueGet1ParamsRatingData> Ratings = null;

		public SRatingCurrentValueGet1Params()
		{
			Ratings = new List<SRatingCurrentValueGet1ParamsRatingData>();
		}
	}

	/// <summary>
	/// Uses the same RatingID and ContentItemID keys as SRatingsSync1RatingData, plus the ID of one
	/// user rating item.
	/// </summary>
	[DataContract(IsReference = true)]
	public class SRatingsSync1SavedRatingItemData
	{
		[DataMember]
		public Guid RatingID = Guid.Empty;
		[DataMember]
		public Guid? ContentItemID = null;
		[DataMember]
		public Guid UserRatingItemID = Guid.Empty;
	}

	[DataContract(IsReference = true)]
	public class SRatingsSync1Result
	{
		[DataMember]
		public List<SRatingsSync1SavedRatingItemData> SavedRatingItems = null;

		public SRatingsSync1Result()
		{
			SavedRatingItems = new List<SRatingsSync1SavedRatingItemData>();
		}
	}

	/// <summary>
	/// Same dates and value as SUserRatingItemData, but keyed by a Guid instead of an SLink, with
	/// MinValue again meaning an unset date.
	/// </summary>
	[DataContract(IsReference = true)]
	public class SRatingsSync1RatingItemData
	{
		[DataMember]
		public Guid ID = Guid.Empty;
		[DataMember]
		public DateTime BeginDate = DateTime.MinValue;
		[DataMember]
		public DateTime EndDate = DateTime.MinValue;
		[DataMember]
		public Int64 Value;
	}

	[DataContract(IsReference = true)]
	public class SRatingsSync1RatingData
	{
		[DataMember]
		public Guid RatingID = Guid.Empty;
		[DataMember]
		public Guid? ContentItemID = null;
		[DataMember]
		public List<SRatingsSync1RatingItemData> RatingItems = null;

		public SRatingsSync1RatingData()
		{
			RatingItems = new List<SRatingsSync1RatingItemData>();
		}
	}

	[DataContract(IsReference = true)]
	public class SRatingsSync1Params
	{
		[DataMember]
		public SClientRequestInfo2 RequestInfo = null;
		[DataMember]
		public List<SRatingsSync1RatingData> Ratings = null;

		public SRatingsSync1Params()
		{
			Ratings = new List<SRatingsSync1RatingData>();
		}

	}

	[DataContract(IsReference = true)]
	public class SRatingsGet1Result
	{
		[DataMember]
		public List<SRatingsGet1RatingData> Ratings = null;

		public SRatingsGet1Result()
		{
			Ratings = new List<SRatingsGet1RatingData>();
		}
	}

	[DataContract(IsReference = true)]
	public class SRatingsGet1RatingData
	{
		[DataMember]
		public Guid ID = Guid.Empty;
		[DataMember]
		public String Name = null;
		[DataMember]
		public DateTime BeginDate = DateTime.MinValue;
		[DataMember]
		public DateTime? EndDate = null;
		[DataMember]
		public String ContentShortID = null;
		[DataMember]
		public RatingsGet1RatingTypesEnum Type = RatingsGet1RatingTypesEnum.None;
		[DataMember]
		public RatingsGet1RatingPeriodItemTypesEnum PeriodItemType = RatingsGet1RatingPeriodItemTypesEnum.None;
		[DataMember]
		public Int64 PeriodItemsCount = 0;
		[DataMember]
		public Int64 HistoryPeriodsCount = 0;
		[DataMember]
		public String Remark = null;
		[DataMember]
		public List<Guid> ContentItemIDs = null;
		/// <summary>
		/// Kept apart from ContentItemIDs because a List of non-nullable Guid cannot hold a null
		/// entry.
		/// </summary>
		[DataMember]
		public bool SupportNullContentItemID = false;

		public SRatingsGet1RatingData()
		{
			ContentItemIDs = new List<Guid>();
		}
	}

	[DataContract(IsReference = true)]
	public class SRatingsGet1Params
	{
		[DataMember]
		public SClientRequestInfo2 RequestInfo = null;
		/// <summary>
		/// Defaults to false, so a caller that leaves it unset receives no active-only filter.
		/// </summary>
		[DataMember]
		public bool OnlyActive = false;
	}

	/// <summary>
	/// Each class name starts with SERVERLOGIC_ASSEMBLYNAME and a dot, so renaming the assembly
	/// means changing all four class names with it.
	/// </summary>
	public static class CRatingConst
	{
		public const String SERVERLOGIC_ASSEMBLYNAME = "PGRatingManager1";

		public const String RATINGCALCULATE1_CLASSNAME = "PGRatingManager1.CRatingCalculate1UniqueRequest";
		public const String RATINGSGET1_CLASSNAME = "PGRatingManager1.CRatingsGet1UniqueRequest";
		public const String RATINGCURRENTVALUEGET1_CLASSNAME = "PGRatingManager1.CRatingCurrentValueGet1UniqueRequest";
		public const String RATINGSSYNC1_CLASSNAME = "PGRatingManager1.CRatingsSync1UniqueRequest";
	}

	[DataContract]
	public enum RatingsGet1RatingTypesEnum
	{
		[EnumMember]
		None = 0,
		[EnumMember]
		ContentLessonsQuestionAnswerInternalCurrency,
		// Name that the settings logic uses for the one rating type.
		Default = ContentLessonsQuestionAnswerInternalCurrency,
	}

	[DataContract]
	public enum RatingsGet1RatingPeriodItemTypesEnum
	{
		/// <summary>
		/// None is 0 and is the default of PeriodItemType; the named periods follow as Hour 1, Day
		/// 2, Week 3, Month 4 and Year 5.
		/// </summary>
		[EnumMember]
		None = 0,
		[EnumMember]
		Hour,
		[EnumMember]
		Day,
		[EnumMember]
		Week,
		[EnumMember]
		Month,
		[EnumMember]
		Year,
		// Names that the settings logic uses for these periods.
		StatsForDay = Day,
		/// <summary>
		/// Aliases have no EnumMember of their own and share values: StatsForWeek is 3 like Week,
		/// StatsForMonth 4 and StatsForYear 5.
		/// </summary>
		StatsForWeek = Week,
		StatsForMonth = Month,
		StatsForYear = Year,
		// Period item type that the settings logic names and this enum lacks.
		[EnumMember]
		CompetitionPrize = 6,
	}
}
