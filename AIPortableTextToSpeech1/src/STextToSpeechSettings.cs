/*
 * Language and gender passed to SettingsApply; both start at None (0) until set.
 */
namespace AIPortableTextToSpeech1
{
  public class STextToSpeechSettings
  {
    public GenderTypesEnum Gender;
    //
    public LanguageTypesEnum Language;
  }
}
