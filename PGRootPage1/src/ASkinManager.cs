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

        /// <summary>
        /// The lesson list and the purchase page take their skin manager from their settings, so
        /// the root page hands them these.
        /// </summary>
        public abstract AIPortableService2.SDynamicReference MainPageSkinGet();

        public abstract AIPortableService2.SDynamicReference PurchasePageSkinGet(long iPurchasesCount);
    }
}
