/*
 * Serializable product list of one enum type, whose items pair a product ID string with a long
 * position.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace PGUserDataDecl1
{
	[DataContract(IsReference = true)]
	public class SStoreProductsList
	{
		[DataMember()]
		public StoreProductsListTypesEnum Type;
		[DataMember()]
		public List<SStoreProductsListItem> Products;

		public SStoreProductsList()
		{
			this.Products = new List<SStoreProductsListItem>();

		}
	}
}
