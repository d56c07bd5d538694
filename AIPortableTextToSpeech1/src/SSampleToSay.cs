/*
 * One chunk of text to speak with its own voice, rate and trailing pause; only Rate starts at a
 * non-default value, 1.0.
 */
using System;


namespace AIPortableTextToSpeech1
{
  public class SSampleToSay
  {
    public LanguageTypesEnum Language;
    //
    public GenderTypesEnum Gender;
    //
    public int Position;
    //
    public double Rate;
    //
    public String Text;
    //
    public TimeSpan PauseAfter;
    //
    public SSampleToSay()
    {
      Rate = 1.0;
    }
  }
}
