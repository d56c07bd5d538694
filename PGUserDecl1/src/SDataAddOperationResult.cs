/*
 * Carries the SUserData that a data-add operation returns, with no data-contract attributes.
 */
namespace PGUserDecl1
{
	public class SDataAddOperationResult
	{
		public SUserData UserData;
	}
}
