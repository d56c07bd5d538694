/*
 * Gives the translation logic its application data and content short ID.
 */
namespace GarviViaCommonLogicDecl1
{
    public class STranslationLogicSettings
    {
        public SApplicationData ApplicationData;

        public string ContentShortID;
    }
}
