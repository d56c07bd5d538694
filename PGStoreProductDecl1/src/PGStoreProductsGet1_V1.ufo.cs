/*
 * Store types for Get1 requests. EnumMember serializes these by name, so renaming one changes the
 * wire format.
 */
namespace PGStoreProductDecl1
{
	using System.Runtime.Serialization;
	[DataContract]
	public enum StoreProductsGet1StoreTypesEnum
	{
		[EnumMember] None = 0,
		[EnumMember] AppleStore = 1,
		[EnumMember] GoogleStore = 2,
		[EnumMember] WindowsStore = 3,
	}
}
