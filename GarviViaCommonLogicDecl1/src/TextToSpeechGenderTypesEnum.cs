/*
 * Gives the voice gender for text to speech, with Man as an alias of Male.
 */
namespace GarviViaCommonLogicDecl1
{
    public enum TextToSpeechGenderTypesEnum
    {
        None,
        Male,
        Female,
        Man = Male,
    }
}
