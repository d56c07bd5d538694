/*
 * Separate Get2 store-type enum with the same names and values as the Get1 one.
 */
namespace PGStoreProductDecl1
{
	using System.Runtime.Serialization;
	[DataContract]
	public enum StoreProductsGet2StoreTypesEnum
	{
		[EnumMember] None = 0,
		[EnumMember] AppleStore = 1,
		[EnumMember] GoogleStore = 2,
		[EnumMember] WindowsStore = 3,
	}
}
