/*
 * Empty internal class with only a parameterless constructor and no state.
 */
namespace PGDictionaryPage1
{
   internal class STextToSpeechFinish
   {
      public STextToSpeechFinish()
      {
      }
   }
}
