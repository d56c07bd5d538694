/*
 * Cabinet page component settings: application data plus the skin manager held as a dynamic
 * reference.
 */
using AIPortableApplicationService1;
using GarviViaCommonLogicDecl1;
using PGAuthenticationPageDecl1;

namespace PGCabinetPage1 {
	public class SCabinetPageSettings : AComponentSettings
	{
		public SApplicationData ApplicationData;
		public AIPortableService2.SDynamicReference SkinManager;
	}
}
