/*
 * Pairs this record's own SLink ID with the SLink of a linked user.
 */
using CALTARIOClientLibraryDecl1;

namespace PGUserDecl1
{
	public class SUserLinkedUserData
	{
		public SLink ID = null;
		public SLink UserID = null;
	}
}
