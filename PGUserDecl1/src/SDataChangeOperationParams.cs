/*
 * Carries one SUserData into a data-change operation, with no data-contract attributes.
 */
namespace PGUserDecl1
{
	public class SDataChangeOperationParams
	{
		public SUserData UserData;
	}
}
