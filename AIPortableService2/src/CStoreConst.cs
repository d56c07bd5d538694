/*
 * Declares the string keys for each license value; the code that stores a value and the code that
 * reads it back must use the same constant.
 */
namespace AIPortableService2
{

#region Enums

public static class CStoreConst
{
public const string LICENSE_CACHE_KEY_FULL_MODE = "FullMode";
public const string LICENSE_CACHE_KEY_PROMOTION_1 = "Promotion1";
public const string LICENSE_CACHE_KEY_PROMOTION_DATE = "PromotionDate";
public const string LICENSE_CACHE_KEY_PROMOTION_REASON = "PromotionReason";
public const string LICENSE_CACHE_KEY_ACQUIREMENT_DATE = "AcquirementDate";
public const string LICENSE_CACHE_KEY_DISCOUNT_CODE = "DiscountCode";
}
#endregion
}
