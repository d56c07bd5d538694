using AIPortableApplicationService1;
using GarviViaCommonLogic1;

namespace PGDictionaryPage3
{
    /// <summary>
    /// Factory for the skins of the word-card screen; each getter is implemented by a concrete skin
    /// set, so one screen draws all its parts from a single manager.
    /// </summary>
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

        #endregion
        #endregion
    }
}
