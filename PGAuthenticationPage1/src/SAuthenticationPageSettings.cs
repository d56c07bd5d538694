/*
 * Groups a skin-manager reference and application data as two public fields with no logic; both
 * keep their default values until a caller assigns them.
 */
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;
using AIThreadingManager1;
using System.ServiceModel;
using GalroRio;
using GarviViaCommonLogicDecl1;
using AIPortableService2;
using PGSettingsLogic1;

namespace PGAuthenticationPage1
{
    public class SAuthenticationPageSettings
    {
        public SAuthenticationPageSettings()
        {
        }

        public SDynamicReference SkinManager;
        public SApplicationData ApplicationData;

    }
}
