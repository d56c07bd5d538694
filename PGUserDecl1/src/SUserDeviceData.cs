/*
 * Pairs this record's own SLink ID with the SLink of a device.
 */
using CALTARIOClientLibraryDecl1;

namespace PGUserDecl1
{
	public class SUserDeviceData
	{
		public SLink ID = null;
		public SLink DeviceID = null;
	}
}
