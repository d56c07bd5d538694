/*
 * Shows authentication providers as rows of a list view inside a navigator skin and reports which
 * provider the user picks. DataRefresh builds the list view on its first call only; on every call
 * it turns each navigator item into a row, picks a service icon for external providers by matching
 * the caption, and records which row came from which item. When the list view reports a selection,
 * that record turns the selected row back into its navigator item for the base click notification.
 * Resize lays the list over the whole skin, so DataRefresh must run before Resize. Every method
 * catches its own exceptions and reports them to the exception service instead of letting them
 * escape.
 */
using System;
using System.Collections.Generic;
using GalroRio;
using System.Reflection;
using PGPortableUISettingsProvider2;
using XAListView1;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using XASvgView1;
using XALabel1;
using PGLocalizationConstManager1;
using AIPortableService2;

namespace PGXamarinAuthenticationPageSkin1
{
    public class UCProviderListSkin : ANavigatorSkin, IChildObjectsDisposeMethod
    {
        #region " Объекты, переменные"
        /// <summary>
        /// Created on the first DataRefresh and released by ChildObjectsDispose, so it is null
        /// before the first refresh and after disposal.
        /// </summary>
        private UCListView mclsListView;
        /// <summary>
        /// Maps each row given to the list view back to the navigator item it was built from;
        /// replaced on every DataRefresh, so selections resolve only against the latest items.
        /// </summary>
        private Dictionary<SItemData, SNavigatorSkinItemData> mdicListViewItems;
        /// <summary>
        /// Set once the list view exists, so later refreshes reuse it instead of appending a second
        /// child.
        /// </summary>
        private bool mblnControlsCreated;
        #endregion

        #region " Методы"

        public override void DataRefresh(SNavigatorSkinData iData)
        {
            try
            {
                if (!mblnControlsCreated)
                {
                    // основные настройки
                    SBackgroundPageColors s = CColorProvider.BackgroundPageColorsGet();
                    this.Background = s.Background;

                    // инициализация
                    mclsListView = new UCListView();
                    this.ChildAppend(mclsListView);
                    // Errors raised inside the list view are routed through
                    // Handler_OnErrorOccurred into this skin's error handling.
                    mclsListView.OnErrorOccurred += Handler_OnErrorOccurred;
                    mclsListView.OnSelected += ListView_OnSelected;

                    SListViewSettings ListViewSettings = new SListViewSettings();
                    ListViewSettings.IsEnabled = true;
                    ListViewSettings.OddEvenRows = false;
                    // The row skin manager is named by assembly and type name and resolved by the
                    // list view, not referenced directly here.
                    ListViewSettings.SkinManager = new SDynamicReference("PGXamarinAuthenticationPageSkin1", "PGXamarinAuthenticationPageSkin1.CListViewSkinManager", null);

                    mclsListView.SettingsApply(ListViewSettings);
                    mblnControlsCreated = true;
                }


                // A fresh map is built on each refresh, so rows from an earlier refresh no longer
                // resolve to items.
                mdicListViewItems = new Dictionary<SItemData, SNavigatorSkinItemData>();
                List<SItemData> ItemsData = new List<SItemData>();
                foreach (SNavigatorSkinItemData ItemData in iData.Items)
                {
                    // Every item's custom data must be a button item; any other type makes this
                    // cast throw, and the catch then ends the refresh before
                    // mclsListView.DataRefresh is reached.
                    SNavigatorSkinItemButtonData SkinItemData = (SNavigatorSkinItemButtonData)ItemData.CustomSkinItemData;
                    SItemData LVData = new SItemData();
                    LVData.IsEnabled = true;
                    LVData.Position = ItemData.Position;

                    SItemSkinData IconsData = new SItemSkinData();
                    IconsData.Caption = SkinItemData.Caption;
                    IconsData.ItemType = ItemData.Type;

                    switch (ItemData.Type)
                    {
                        // Login/password and card rows leave Service at its default, so only the
                        // external-provider cases set a service.
                        case NavigatorItemTypesEnum.LoginPassProvider:
                            break;

                        case NavigatorItemTypesEnum.OAuthProvider:
                        // The authentication page gives each provider as its own item type.
                        case NavigatorItemTypesEnum.GoogleAccount:
                        case NavigatorItemTypesEnum.FacebookAccount:
                        case NavigatorItemTypesEnum.AppleAccount:
                        case NavigatorItemTypesEnum.MicrosoftAccount:
                        case NavigatorItemTypesEnum.VKontakteAccount:
                        case NavigatorItemTypesEnum.MaulRuAccount:
                        case NavigatorItemTypesEnum.YandexAccount:
                        case NavigatorItemTypesEnum.OdnoklassnikiAccount:
                            // The service is chosen by comparing the caption with localized
                            // constants, not by item type: a GoogleAccount item whose caption
                            // equals EXTERNAL_AUTHENTICATION_FACEBOOK gets Facebook, and a caption
                            // matching none of the seven constants leaves Service at its default.
                            if (SkinItemData.Caption == CConstManager.AuthenticationPageConst.EXTERNAL_AUTHENTICATION_FACEBOOK)
                            {
                                IconsData.Service = AuthenticationServicesEnum.Facebook;
                            }
                            else if (SkinItemData.Caption == CConstManager.AuthenticationPageConst.EXTERNAL_AUTHENTICATION_GOOGLE)
                            {
                                IconsData.Service = AuthenticationServicesEnum.Google;
                            }
                            else if (SkinItemData.Caption == CConstManager.AuthenticationPageConst.EXTERNAL_AUTHENTICATION_VK)
                            {
                                IconsData.Service = AuthenticationServicesEnum.VkCom;
                            }
                            else if (SkinItemData.Caption == CConstManager.AuthenticationPageConst.EXTERNAL_AUTHENTICATION_MICROSOFT)
                            {
                                IconsData.Service = AuthenticationServicesEnum.Microsoft;
                            }
                            else if (SkinItemData.Caption == CConstManager.AuthenticationPageConst.EXTERNAL_AUTHENTICATION_OK)
                            {
                                IconsData.Service = AuthenticationServicesEnum.Odnoklassniki;
                            }
                            else if (SkinItemData.Caption == CConstManager.AuthenticationPageConst.EXTERNAL_AUTHENTICATION_YANDEX)
                            {
                                IconsData.Service = AuthenticationServicesEnum.Yandex;
                            }
                            else if (SkinItemData.Caption == CConstManager.AuthenticationPageConst.EXTERNAL_AUTHENTICATION_MAILRU)
                            {
                                IconsData.Service = AuthenticationServicesEnum.MailRu;
                            }
                            break;

                        case NavigatorItemTypesEnum.Card:
                            break;


                        default:
                            // Reached by any item type not listed above; if this call throws, the
                            // catch below reports it and the list view is not refreshed.
                            CExceptionService.SystemExceptionThrow("Нераспознанный тип элемента навигатора.", "Тип", ItemData.Type);
                            break;
                    }

                    LVData.SkinData = IconsData;

                    ItemsData.Add(LVData);

                    // Dictionary.Add throws when an equal key is already present, which also ends
                    // the refresh through the catch.
                    mdicListViewItems.Add(LVData, ItemData);
                }

                // Rows are handed over only after every item has converted, so the list view never
                // gets a partial set from this call.
                mclsListView.DataRefresh(ItemsData);
            }
            catch (Exception ex)
            {
                // Failures are reported together with the input data, and the method then returns
                // normally.
                CExceptionService.FatalExceptionProcess(ex, MethodBase.GetCurrentMethod(), true, new object[,] { { "iData", iData } });
                return;
            }
        }

        public override void Resize(double iWidth, double iHeight)
        {
            try
            {
                // основной контрол
                double x = 0;
                double y = 0;
                double width = iWidth;
                double height = iHeight;

                // The list fills the skin from its origin; position and size are set before the
                // list lays out its own contents. The list view is null until the first
                // DataRefresh, so an earlier Resize ends in the catch.
                mclsListView.SizeAndPositionSet(x, y, width, height);
                mclsListView.Resize(width, height);

            }
            catch (Exception ex)
            {
                CExceptionService.FatalExceptionProcess(ex, MethodBase.GetCurrentMethod(), true, new object[,] { { "iWidth", iWidth }, { "iHeight", iHeight } });
                return;
            }
        }

        private void ListView_OnSelected(UCListView iSender, SItemData iOldItemSettings, SItemData iNewItemSettings)
        {
            try
            {
                SNavigatorSkinItemData PolyglotItem = null;
                if (iNewItemSettings != null)
                {
                    // The indexer throws KeyNotFoundException if the row is not in the current
                    // map, for example a row from an earlier refresh.
                    PolyglotItem = mdicListViewItems[iNewItemSettings];
                }

                // When nothing is selected the new row is null, and null is passed on as the
                // clicked item.
                base.OnClickInvoke(PolyglotItem);
            }
            catch (Exception ex)
            {
                CExceptionService.FatalExceptionProcess(ex, MethodBase.GetCurrentMethod(), true, new object[,] { { "iSender", iSender }, { "iOldItemSettings", iOldItemSettings }, { "iNewItemSettings", iNewItemSettings } });
                return;
            }
        }
        #endregion

        #region " Обработчики событий объектов"

        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            try
            {
                // Passes the list view's error on to the exception service with this skin as its
                // source.
                CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
            }
            catch (Exception ex)
            {
                CExceptionService.FatalExceptionProcess(ex, MethodBase.GetCurrentMethod(), true, new object[,] { { "iSender", iSender }, { "iException", iException } });
                return;
            }
        }

        #endregion

        #region " Реализация интерфейса IChildObjectsDisposeMethod"

        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            try
            {
                CExceptionService.ObjectDispose(mclsListView, true);
                // Cleared so the released list view is no longer reachable through this skin.
                mclsListView = null;
            }
            catch (Exception ex)
            {
                CExceptionService.FatalExceptionProcess(ex, MethodBase.GetCurrentMethod(), true, null);
                return;
            }
        }
        #endregion

        #region " Определение размеров"
        /// <summary>
        /// Neither dimension is fixed and both minimums are zero, so the skin accepts whatever size
        /// its container passes to Resize; the fixed-size getters return 0.
        /// </summary>
        public override bool IsFixedWidth()
        {
            try
            {
                return false;
            }
            catch (Exception ex)
            {
                CExceptionService.FatalExceptionProcess(ex, MethodBase.GetCurrentMethod(), true, null);
                return false;
            }
        }

        public override bool IsFixedHeight()
        {
            try
            {
                return false;
            }
            catch (Exception ex)
            {
                CExceptionService.FatalExceptionProcess(ex, MethodBase.GetCurrentMethod(), true, null);
                return false;
            }
        }

        public override double FixedHeightGet(double iWidth)
        {
            try
            {
                return 0;
            }
            catch (Exception ex)
            {
                CExceptionService.FatalExceptionProcess(ex, MethodBase.GetCurrentMethod(), true, new object[,] { { "iWidth", iWidth } });
                return 0;
            }
        }

        public override double MinHeightGet(double iWidth)
        {
            try
            {
                return 0;
            }
            catch (Exception ex)
            {
                CExceptionService.FatalExceptionProcess(ex, MethodBase.GetCurrentMethod(), true, new object[,] { { "iWidth", iWidth } });
                return 0;
            }
        }

        public override Double MinWidthGet()
        {
            try
            {
                return 0;
            }
            catch (Exception ex)
            {
                CExceptionService.FatalExceptionProcess(ex, MethodBase.GetCurrentMethod(), true, null);
                return 0;
            }
        }

        public override Double FixedWidthGet()
        {
            try
            {
                return 0;
            }
            catch (Exception ex)
            {
                CExceptionService.FatalExceptionProcess(ex, MethodBase.GetCurrentMethod(), true, null);
                return 0;
            }
        }

        #endregion

    }
}
