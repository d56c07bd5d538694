/*
 * Functionality kinds a Get1 product record reports, serialized by member name.
 */
namespace PGStoreProductDecl1
{
	using System.Runtime.Serialization;
	[DataContract]
	public enum StoreProductsGet1FunctionalityTypesEnum
	{
		[EnumMember] None = 0,
		[EnumMember] Polyglot16 = 1,
		[EnumMember] GameTime = 2,
	}
}
