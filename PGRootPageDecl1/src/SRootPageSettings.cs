/*
 * Groups what a root page is configured with: a skin manager reference, settings logic, startup
 * data and a background image.
 */
using AIPortableService2;

using PGSettingsLogic1;
using PGStartupLogicDecl1;

namespace PGRootPageDecl1
    {
    public partial class SRootPageSettings
        {
        public SDynamicReference    SkinManager;
        public CSettingsLogic SettingsLogic;
        public SStartupLogicData StartupLogicData;
        /// <summary>
        /// Yields null instead of throwing when StartupLogicData is unset.
        /// </summary>
        public GarviViaCommonLogicDecl1.SApplicationData ApplicationData => StartupLogicData?.ApplicationData;

        public SBackgroundImage Background;

        public SRootPageSettings()
            {
            Background = new SBackgroundImage();
            }
        }
    }
