using PGContentDataDecl1;
using AIPortableApplicationService1;
using GarviViaCommonLogicDecl1;

namespace PGQuestionPage1
{
  /// <summary>
  /// Settings passed to the question page. IsExam selects exam behavior instead of lesson behavior.
  /// </summary>
  public class SQuestionPageSettings : AComponentSettings
  {
    public SApplicationData ApplicationData;
    public string ContentShortID;
    public SLesson ContentData;
    public SClientStoreProductsListData MainStoreProductList;
    public bool IsExam;
    public bool RepeatTaskAfterError;
  }
}
