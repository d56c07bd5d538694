/*
 * Carries the inputs a lesson page is set up with: application data, a content ID, the main store
 * product list, the lesson itself and a dynamic reference to the skin manager.
 */
namespace PGLessonPage1
{
    using AIPortableService2;
    using PGContentDataDecl1;
    using GarviViaCommonLogicDecl1;

    public class SLessonPageSettings
    {
        public GarviViaCommonLogicDecl1.SApplicationData ApplicationData;
        public string ContentShortID;
        public PGContentDataDecl1.SClientStoreProductsListData MainStoreProductList;
        public PGContentDataDecl1.SLesson LessonData;
        public SLessonPageSettings()
        {
        }
        public SDynamicReference SkinManager;
    }
}
