/*
 * Holds an ad's main file name and its file bytes, keyed by name.
 */
using System.Collections.Generic;

namespace PGSettingsLogic1
{
	#region SAdData

	public class SAdData
	{
		public string MainFileName;
		public Dictionary<string, byte[]> Files;

		public SAdData()
		{
			Files = new Dictionary<string, byte[]>();
		}
	}
	#endregion
}
