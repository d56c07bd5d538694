/*
 * Pairs this record's own SLink ID with the SLink of a Polyglot1 device.
 */
using CALTARIOClientLibraryDecl1;

namespace PGUserDecl1
{
	public class SUserPolyglot1DeviceData
	{
		public SLink ID = null;
		public SLink Polyglot1DeviceID = null;
	}
}
