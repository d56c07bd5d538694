/*
 * String constants name a server-side assembly and the namespace-qualified classes in it that
 * handle the promo-code check (three versions), create and activate requests.
 */
namespace PGPromoCodeDecl1
{
#region public constants
	
	public static class CPromoCodeConst
	{
		public const string SERVERLOGIC_ASSEMBLYNAME = "PGPromoCodeManager1";
		/// <summary>
		/// Each class name starts with the same "PGPromoCodeManager1." prefix as
		/// SERVERLOGIC_ASSEMBLYNAME, so renaming that namespace means editing all five names
		/// together.
		/// </summary>
		public const string PROMOCODECHECK1_CLASSNAME = "PGPromoCodeManager1.CPromoCodeCheck1UniqueRequest";
		public const string PROMOCODECHECK2_CLASSNAME = "PGPromoCodeManager1.CPromoCodeCheck2UniqueRequest";
		public const string PROMOCODECHECK3_CLASSNAME = "PGPromoCodeManager1.CPromoCodeCheck3UniqueRequest";
		public const string PROMOCODECREATE1_CLASSNAME = "PGPromoCodeManager1.CPromoCodeCreate1UniqueRequest";
		public const string PROMOCODEACTIVATE1_CLASSNAME = "PGPromoCodeManager1.CPromoCodeActivate1UniqueRequest";
	}
#endregion
}
