/*
 * Declares the abstract skin manager that hands out the page's skins, dynamic skin references and
 * layout offsets, along with the plain data classes they use. SSettingsPageSettings bundles user,
 * application, store product and content data with a dynamic reference to the skin manager.
 * SInfoData is the list of captioned values that AInfoSkin.DataRefresh receives. SOffsets holds
 * optional content limits, a scrollbar width and one offset set for each control.
 */
using System;
using System.Collections.Generic;

using AIPortableApplicationService1;
using AIPortableService2;
using PGContentDataDecl1;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;

namespace PGSettingsPage1
{
    public abstract class ASkinManager : ABaseSkinManager
    {
        public abstract ANavigatorSkin2 NavigatorSkinGet();
        public abstract AInfoSkin InfoSkinGet();
        public abstract AReviewSkin ReviewSkinGet();
        public abstract ABuyControlSkin BuyControlSkinGet();
        public abstract object ActivityIndicatorSkinSettingsGet();
        public abstract ABackgroundSkin BackgroundSkinGet();
        public abstract APageCaptionSkin PageCaptionSkinGet();
        public abstract AToolbarSkin ToolbarSkinGet();
        public abstract AActivityIndicatorSkin ActivityIndicatorSkinGet();
        public abstract SDynamicReference MessageBoxSkinGet();
        /// <summary>
        /// The purchase count is passed in, so the returned page reference can depend on how many
        /// purchases exist.
        /// </summary>
        public abstract SDynamicReference PurchasePageSkinGet(long iPurchasesCount);

        public abstract void PurchaseButtonVisibilitySet(bool iIsVisible);
        public abstract SOffsets OffsetsGet();
    }

    public class SOffsets
    {
        /// <summary>
        /// Nullable, so an unset limit can be told apart from a zero limit.
        /// </summary>
        public double? MaxContentWidth;
        public double? MaxContentHeight;
        public double ScrollbarWidth;

        public SControlOffsets
            BackgroundOffsets,
            PageCaptionOffsets,
            LeftToolbarOffsets,
            ReviewOffsets,
            NavigatorOffsets,
            BuyControlOffsets;
    }

    public class SInfoData
    {
        public List<SInfoItemData> Items;

        public SInfoData()
        {
            // Items starts as an empty list rather than null, so callers can add to it or iterate
            // it straight away.
            Items = new List<SInfoItemData>();
        }
    }

    public class SInfoItemData
    {
        public String Caption;
        public String Value;
        public Int64 Position;
    }

    public class SSettingsPageSettings : AComponentSettings
    {
        public SUserData UserData;
        public SApplicationData ApplicationData;
        public SClientStoreProductsListData StoreProductList;
        public String ContentShortID;
        public SDynamicReference SkinManager;
    }

    internal class STTSInstallMessageBoxInfo
    {
    }
}
