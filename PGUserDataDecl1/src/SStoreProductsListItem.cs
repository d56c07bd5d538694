/*
 * Serializable reference to a product ID string with a long position inside an SStoreProductsList.
 */
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
	[DataContract(IsReference = true)]
	public class SStoreProductsListItem
	{
		[DataMember()]
		public string ProductID;
		[DataMember()]
		public long Position;

		public SStoreProductsListItem()
		{
		}
	}
}
