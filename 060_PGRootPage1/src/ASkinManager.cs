namespace PGRootPage1
{
    /// <summary>
    /// Supplies the root page's look, with the navigator, achievement page and exam page styles
    /// resolved through the methods below.
    /// </summary>
    public abstract class ASkinManager : AIPortableApplicationService1.ABaseSkinManager
    {
        public abstract GarviViaCommonLogic1.ANavigatorSkin2 NavigatorSkinGet();

        public abstract AIPortableService2.SDynamicReference AchievementPageSkinGet();

        public abstract AIPortableService2.SDynamicReference ExamPageSkinGet();

        public abstract SRootPageOffsets OffsetsGet();
    }
}
