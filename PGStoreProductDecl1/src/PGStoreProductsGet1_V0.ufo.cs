/*
 * String names of two request classes and of the server-logic assembly, which both class names use
 * as their namespace.
 */
namespace PGStoreProductDecl1
{
	public static class CStoreProductConst
	{
		public const string STOREPRODUCTSGET_CLASSNAME = "PGStoreProductManager1.CStoreProductsGet1UniqueRequest";
		public const string STOREPRODUCTSGET2_CLASSNAME = "PGStoreProductManager1.CStoreProductsGet2UniqueRequest";
		public const string SERVERLOGIC_ASSEMBLYNAME = "PGStoreProductManager1";
	}
}
