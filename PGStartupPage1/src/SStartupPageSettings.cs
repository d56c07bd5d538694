/*
 * Carries the skin manager reference and startup logic data for the startup page.
 */
using AIPortableService2;
using PGStartupLogicDecl1;

namespace PGStartupPage1
{
    public class SStartupPageSettings
    {
        public SDynamicReference SkinManager;
        public SStartupLogicData StartupLogicData;
    }
}
