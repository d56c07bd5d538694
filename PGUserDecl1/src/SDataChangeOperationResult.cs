/*
 * Carries the SUserData that a data-change operation returns, with no data-contract attributes.
 */
namespace PGUserDecl1
{
	public class SDataChangeOperationResult
	{
		public SUserData UserData;
	}
}
