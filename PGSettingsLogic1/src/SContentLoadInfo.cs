/*
 * Tracks one content item's download: loader, total and downloaded bytes.
 */
using PGDataLoader3;

namespace PGSettingsLogic1
{
	#region SContentLoadInfo

	internal class SContentLoadInfo
	{
		public string ContentShortID;
		public CDataLoader DataLoader;
		public long TotalBytes;
		public long DownloadBytes;
	}

	#endregion
}
