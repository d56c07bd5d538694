/*
 * Holder for one string key and one string value, both set by the constructor.
 */
namespace AIAndroidApplicationService1
  {
  public class SHashPair
    {
    public string Key;
    public string Value;

    public SHashPair(string iKey, string iValue)
      {
      this.Key = iKey;
      this.Value = iValue;
      }
    }
  }
