/*
 * One voice with its ID, language, gender and display texts, as returned by AvailableVoicesGet and
 * CurrentVoiceGet.
 */
using System;


namespace AIPortableTextToSpeech1
{
  public class SVoice
  {
    public String ID;
    //
    public LanguageTypesEnum Language;
    //
    public GenderTypesEnum Gender;
    //
    public String Description;
    //
    public String DisplayName;
  }
}
