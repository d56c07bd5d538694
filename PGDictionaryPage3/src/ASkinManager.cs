/*
 * Declares the abstract factory that a concrete skin manager fills in to hand this page its visual
 * parts, built on ABaseSkinManager. It holds no state, and every member here is abstract, so each
 * getter returns whatever the concrete subclass builds.
 */
using AIPortableApplicationService1;
using AIPortableService2;
using GarviViaCommonLogic1;

namespace PGDictionaryPage3
{
    public abstract class ASkinManager
        : ABaseSkinManager
    {
        #region methods
        #region public

        //---------------------------------------- ProgressSkinGet ----------------------------------------

        public abstract AProgressSkin ProgressSkinGet();

        //---------------------------------------- AdBannerSkinGet ----------------------------------------

        public abstract AAdBannerSkin AdBannerSkinGet();

        //---------------------------------------- WordCardSkinGet ----------------------------------------

        public abstract AWordCardSkin WordCardSkinGet();

        //---------------------------------------- TestSkinGet ----------------------------------------

        public abstract ATestSkin TestSkinGet();

        //---------------------------------------- OffsetsGet ----------------------------------------

        public abstract SOffsets OffsetsGet();

        //---------------------------------------- old-generation skin parts ----------------------------------------
        // The skin managers written for this page (079) also make these parts, as the old-generation pages ask them.

        public abstract ABackgroundSkin BackgroundSkinGet();

        public abstract APageCaptionSkin PageCaptionSkinGet();

        public abstract AToolbarSkin ToolbarSkinGet();

        /// <summary>
        /// Unlike the typed getters above, the message box and purchase page skins come back as
        /// SDynamicReference rather than as a skin base class from this namespace.
        /// </summary>
        public abstract SDynamicReference MessageBoxSkinGet();

        /// <summary>
        /// The purchases count is the only input any getter here takes; what the implementation
        /// does with it is not fixed by this class.
        /// </summary>
        public abstract SDynamicReference PurchasePageSkinGet(long iPurchasesCount);

        #endregion
        #endregion
    }
}
