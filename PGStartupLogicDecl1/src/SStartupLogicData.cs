/*
 * Holds application data and statistics together as one startup object.
 */
namespace PGStartupLogicDecl1
{
    public class SStartupLogicData
    {
        public GarviViaCommonLogicDecl1.SApplicationData ApplicationData;
        public GarviViaCommonLogicDecl1.SApplicationStatistics Statistics;
    }
}
