using PGContentDataDecl1;
using AIPortableApplicationService1;
using GarviViaCommonLogicDecl1;
using AIPortableService2;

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
    public SDynamicReference SkinManager; // set by the old-generation callers (040, 042, 036); the page takes its skin manager from CSkinService
  }
}
