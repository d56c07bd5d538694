/*
 * Class with no fields and only an empty parameterless constructor.
 */
namespace AIAndroidApplicationService1
  {
  public class SPurchaseResult 
    {
    public SPurchaseResult()
      {
      }
    }
  }
