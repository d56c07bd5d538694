/*
 * Declares the data shapes for promo codes: a stored record with its product substitutions, and
 * request and result contracts for activation and three versions of a promo-code check. The
 * contract types are marked for DataContractSerializer, with IsReference on classes and EnumMember
 * on enum values. Versions 1 to 3 each repeat the same check parameters and result codes in their
 * own enums, so their numbers line up member by member. Version 1 results list products with a
 * functionality type. Versions 2 and 3 list old and new product pairs with a position, and version
 * 3 also returns an owner and adds alias names to its enums.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using CALTARIOClientLibraryDecl1;
using PComm = GarviViaMetadataDecl2;

namespace PGPromoCodeDecl1
{
#region Public module data types

	public class SPromoCodeData
	{
		public     SLink ID; //< Идентификатор промо-кода
		public     SLink ApplicationID; //< Идентификатор приложения промо-кода
		public     System.DateTime CreateDate; //< Дата создания промо-кода
		public     System.DateTime BeginDate; //< Дата начала активности промо-кода
		public     System.DateTime? EndDate; //< Дата завершения активности промо-кода. Null - активность без ограничений
		public     System.DateTime? PauseDate; //< На промо-код наложена пауза
		public     PComm.PGPromoCodeTypesEnum Type; //< Тип промо-кода
		public     string PromoCode; //< Промо-код
		public     long? ConsumersMaxCount; //< Ограничение на количество потребителей промо-кода. Null - без ограничения
		public    SLink OwnerID; 
		public    string Remark; //< Служебная информация или пометка
		public    List<SPromoCodeStoreProductData> StoreProducts; //<Информация о продуктах, связанных с промо-кодом

		/// <summary>
		/// Only StoreProducts is set, to an empty list, so callers can add substitutions at once;
		/// every other field keeps its default until assigned.
		/// </summary>
		public SPromoCodeData()
		{
			StoreProducts=new List<SPromoCodeStoreProductData>();
		}
	}

	public class SPromoCodeStoreProductData
	{
		public    SLink ID;
		public    SLink OldStoreProductID;
		public    SLink NewStoreProductID; //< Идентификатор Магазинного продукта, который необходимо выдать вместо OldStoreProductID с учётом промо-кода
		public    long Position;
	}
#endregion

#region public PromoCodeActivate1 datatypes

/// <summary>
/// IsReference makes DataContractSerializer write a shared instance once and refer back to it
/// afterwards, so an object reached twice is still one object after deserialization.
/// </summary>
[DataContract(IsReference = true)]
public class SPromoCodeActivate1Params
{
   [DataMember] public System.Guid PromoCodeID;
}

#endregion

#region public PromoCodeCheck1 datatypes

	/// <summary>
	/// Version 1 product entries carry a single store product ID and a functionality type, with no
	/// old/new pair or Position as in versions 2 and 3.
	/// </summary>
	[DataContract(IsReference = true)]
	public class SPromoCodeCheck1ResultStoreProductData
	{
	   [DataMember] public string StoreProductID;
	   [DataMember] public PromoCodeCheck1ApplicationFunctionalityTypesEnum ApplicationFunctionalityType;
	}
	
	/// <summary>
	/// A value is part of the contract only through EnumMember, and DataContractSerializer rejects
	/// enum values outside the contract, so a new member needs the attribute.
	/// </summary>
	[DataContract]
	public enum PromoCodeCheck1ApplicationFunctionalityTypesEnum
	{
	   [EnumMember] None,
	   [EnumMember] Polyglot16,
	   [EnumMember] GameTime,
	}

	[DataContract(IsReference = true)]
	public class SPromoCodeCheckResult1PromoCodeData
	{
	   [DataMember] public System.Guid ID;
	   [DataMember] public PromoCodeCheck1PromoCodeTypesEnum Type;
	   [DataMember] public List<SPromoCodeCheck1ResultStoreProductData> StoreProducts;
	/// <summary>
	/// This constructor supplies the empty list only for objects built in code;
	/// DataContractSerializer does not run constructors, so a deserialized instance gets its list
	/// from the data alone.
	/// </summary>
	public SPromoCodeCheckResult1PromoCodeData()
	{
		StoreProducts=new List<SPromoCodeCheck1ResultStoreProductData>();
	}
	}
	
	[DataContract]
	public enum PromoCodeCheck1PromoCodeTypesEnum
	{
	   [EnumMember] None,
	   [EnumMember] NCustomersAccessStoreProduct,
	}

	[DataContract(IsReference = true)]
	public class SPromoCodeCheck1Result
	{
	   /// <summary>
	   /// Reads None, the zero value, until a check assigns a result.
	   /// </summary>
	   [DataMember] public PromoCodeCheckResultTypesEnum ResultType;
	   [DataMember] public SPromoCodeCheckResult1PromoCodeData   PromoCodeData;
	}
	
	/// <summary>
	/// Versions 2 and 3 keep these members in the same order, so the numbers match across versions,
	/// e.g. Pause is 4 and NotFound is 6 in each.
	/// </summary>
	[DataContract]
	public enum PromoCodeCheckResultTypesEnum
	{
	   [EnumMember] None,
	   [EnumMember] OK,
	   [EnumMember] LessBeginDate,
	   [EnumMember] GreatEndDate,
	   [EnumMember] Pause,
	   [EnumMember] ReachConsumersMaxCount,
	   [EnumMember] NotFound,
	}

	[DataContract(IsReference = true)]
	public class SPromoCodeCheck1Params
	{
	   [DataMember] public System.Guid UserID;
	   [DataMember] public System.Guid DeviceID;
	   [DataMember] public PromoCodeCheck1StoreTypesEnum StoreType;
	   [DataMember] public string PromoCode;
	}
	
	/// <summary>
	/// An unset StoreType is None (0).
	/// </summary>
	[DataContract]
	public enum PromoCodeCheck1StoreTypesEnum
	{
	   [EnumMember] None,
	   [EnumMember] Apple,
	   [EnumMember] Android,
	   [EnumMember] Windows,
	}

#endregion

#region public PromoCodeCheck2 datatypes

	[DataContract(IsReference = true)]
	public class SPromoCodeCheckResult2PromoCodeData
	{
	   [DataMember] public System.Guid ID;
	   [DataMember] public PromoCodeCheck2PromoCodeTypesEnum Type;
	   [DataMember] public List<SPromoCodeCheck2ResultStoreProductData> StoreProducts;
	public SPromoCodeCheckResult2PromoCodeData()
	{
		StoreProducts=new List<SPromoCodeCheck2ResultStoreProductData>();
	}
	}
	
	[DataContract(IsReference = true)]
	public class SPromoCodeCheck2ResultStoreProductData
	{
	   /// <summary>
	   /// Mirrors the OldStoreProductID, NewStoreProductID and Position fields of
	   /// SPromoCodeStoreProductData, but the IDs here are strings, not SLink.
	   /// </summary>
	   [DataMember] public string NewStoreProductID;
	   [DataMember] public string OldStoreProductID;
	   [DataMember] public long Position;
	}
	
	[DataContract]
	public enum PromoCodeCheck2PromoCodeTypesEnum
	{
	   [EnumMember] None,
	   [EnumMember] NCustomersAccessStoreProduct,
	}

	[DataContract(IsReference = true)]
	public class SPromoCodeCheck2Result
	{
	   [DataMember] public PromoCodeCheck2ResultTypesEnum ResultType;
	   [DataMember] public SPromoCodeCheckResult2PromoCodeData   PromoCodeData;
	}
	
	[DataContract]
	public enum PromoCodeCheck2ResultTypesEnum
	{
	   [EnumMember] None,
	   [EnumMember] OK,
	   [EnumMember] LessBeginDate,
	   [EnumMember] GreatEndDate,
	   [EnumMember] Pause,
	   [EnumMember] ReachConsumersMaxCount,
	   [EnumMember] NotFound,
	}

	[DataContract(IsReference = true)]
	public class SPromoCodeCheck2Params
	{
	   [DataMember] public System.Guid UserID;
	   [DataMember] public System.Guid DeviceID;
	   [DataMember] public PromoCodeCheck2StoreTypesEnum StoreType;
	   [DataMember] public string PromoCode;
	}
	
	[DataContract]
	public enum PromoCodeCheck2StoreTypesEnum
	{
	   [EnumMember] None,
	   [EnumMember] Apple,
	   [EnumMember] Android,
	   [EnumMember] Windows,
	}

#endregion

#region public PromoCodeCheck3 datatypes

	[DataContract(IsReference = true)]
	public class SPromoCodeCheck3Params
	{
	   [DataMember] public System.Guid UserID;
	   [DataMember] public System.Guid DeviceID;
	   [DataMember] public PromoCodeCheck3StoreTypesEnum StoreType;
	   [DataMember] public string PromoCode;
	}
	
	[DataContract]
	public enum PromoCodeCheck3StoreTypesEnum
	{
	   [EnumMember] None,
	   [EnumMember] Apple,
	   [EnumMember] Android,
	   [EnumMember] Windows,
	   // Names that the purchase page uses for these stores.
	   Unknown = None,
	   AppStore = Apple,
	   GooglePlay = Android,
	   Microsoft = Windows,
	}

	[DataContract(IsReference = true)]
	public class SPromoCodeCheck3Result
	{
	   [DataMember] public PromoCodeCheck3ResultTypesEnum ResultType;
	   [DataMember] public SPromoCodeCheckResult3PromoCodeData   PromoCodeData;
	}
	
	[DataContract(IsReference = true)]
	public class SPromoCodeCheck3ResultStoreProductData
	{
	   [DataMember] public string NewStoreProductID;
	   [DataMember] public string OldStoreProductID;
	   [DataMember] public long Position;
	}
	
	[DataContract]
	public enum PromoCodeCheck3PromoCodeTypesEnum
	{
	   [EnumMember] None,
	   [EnumMember] NCustomersAccessStoreProduct,
	   // Name that the purchase page uses for this code type.
	   ByeProductsDiscount = NCustomersAccessStoreProduct,
	}

	[DataContract(IsReference = true)]
	public class SPromoCodeCheckResult3PromoCodeData
	{
	   [DataMember] public System.Guid ID;
	   [DataMember] public PromoCodeCheck3PromoCodeTypesEnum Type;
	   /// <summary>
	   /// Only the version 3 result carries an owner; it is an SLink, like SPromoCodeData.OwnerID,
	   /// while ID here is a Guid.
	   /// </summary>
	   [DataMember] public SLink OwnerID;
	   [DataMember] public List<SPromoCodeCheck3ResultStoreProductData> StoreProducts;
	public SPromoCodeCheckResult3PromoCodeData()
	{
		StoreProducts=new List<SPromoCodeCheck3ResultStoreProductData>();
	}
	}
	
	[DataContract]
	public enum PromoCodeCheck3ResultTypesEnum
	{
	   [EnumMember] None,
	   [EnumMember] OK,
	   [EnumMember] LessBeginDate,
	   [EnumMember] GreatEndDate,
	   [EnumMember] Pause,
	   [EnumMember] ReachConsumersMaxCount,
	   [EnumMember] NotFound,
	   // Names that the purchase page uses for these results.
	   LateDateBegin = GreatEndDate,
	   NotStartDateBegin = LessBeginDate,
	   Paused = Pause,
	}

#endregion
}
