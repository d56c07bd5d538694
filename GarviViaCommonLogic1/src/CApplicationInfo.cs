/*
 * Process-wide static settings: the application type, a short application ID, and binary resources
 * keyed by name, which start empty.
 */
using System.Collections.Generic;
using GarviViaCommonLogicDecl1;
using AIPortableApplicationService1;

namespace GarviViaCommonLogic1
{
	public static class CApplicationInfo
	{
		public static ApplicationTypesEnum ApplicationType;
		public static string ShortAppID;
		public static Dictionary<string, byte[]> Resources = new Dictionary<string, byte[]>();
	}//CApplicationInfo
}//GarviViaCommonLogic1-ns
