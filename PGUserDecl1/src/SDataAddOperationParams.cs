/*
 * Carries one SUserData into a data-add operation, with no data-contract attributes.
 */
namespace PGUserDecl1
{
	public class SDataAddOperationParams
	{
		public SUserData UserData;
	}
}
