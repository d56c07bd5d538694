/*
 * Get2 functionality kinds, mirroring the Get1 enum value for value.
 */
namespace PGStoreProductDecl1
{
	using System.Runtime.Serialization;
	[DataContract]
	public enum StoreProductsGet2FunctionalityTypesEnum
	{
		[EnumMember] None = 0,
		[EnumMember] Polyglot16 = 1,
		[EnumMember] GameTime = 2,
	}
}
