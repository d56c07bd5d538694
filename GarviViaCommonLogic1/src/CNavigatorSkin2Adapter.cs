/*
 * Wraps an older navigator skin and shows it to the page as an ANavigatorSkin2. Size questions and
 * settings go straight to the wrapped skin, except that SettingsGet returns the stored object.
 * DataRefresh turns each new-form item into an older one, remembers which older item came from
 * which page item, and hands the older data to the skin. A click from the skin is mapped back
 * through that record and raised as this adapter's own click, so the mapping is only valid after a
 * DataRefresh and until the next one. The wrapped skin's errors are reported as this adapter's
 * errors, and the skin is disposed along with it.
 */
using System.Collections.Generic;
using GalroRio;
using AIPortableService2;
using GarviViaCommonLogicDecl1;

namespace GarviViaCommonLogic1
{
    /// <summary>
    /// Shows a navigator skin of the older form (ANavigatorSkin) where a page asks for an
    /// ANavigatorSkin2: each item goes to the skin with its ID as the item type and its button data
    /// in the older form, and a click comes back as the item the page gave.
    /// </summary>
    public class CNavigatorSkin2Adapter : ANavigatorSkin2, IChildObjectsDisposeMethod
    {
        #region Поля
        /// <summary>
        /// The wrapped skin, set in the constructor and set to null when the child objects are
        /// disposed.
        /// </summary>
        private ANavigatorSkin mclsNavigator;
        /// <summary>
        /// Keeps exactly what SettingsApply was given, so SettingsGet returns it without asking the
        /// wrapped skin.
        /// </summary>
        private object mobjSettings;
        /// <summary>
        /// Keys are the older items built by the latest DataRefresh, values are the page items they
        /// came from; Navigator_OnClick reads it to turn a clicked older item back into the page's
        /// item.
        /// </summary>
        private Dictionary<SNavigatorSkinItemData, SNavigatorSkinItemData2> mdicItems;
        #endregion Поля

        public CNavigatorSkin2Adapter(ANavigatorSkin iNavigator)
        {
            this.ProcessConstructor("CNavigatorSkin2Adapter(GarviViaCommonLogic1.ANavigatorSkin)", () =>
            {
                // Starts empty so the field is never null before the first DataRefresh.
                mdicItems = new Dictionary<SNavigatorSkinItemData, SNavigatorSkinItemData2>();
                mclsNavigator = iNavigator;
                // From here on the wrapped skin's errors and clicks come back through the handlers
                // below.
                mclsNavigator.OnErrorOccurred += Navigator_OnErrorOccurred;
                mclsNavigator.OnClick += Navigator_OnClick;
                ChildAppend(mclsNavigator);
            });
        }

        #region Методы
        /// <summary>
        /// The settings go on to the wrapped skin, which takes SNavigatorSkinSettings.
        /// </summary>
        public override void SettingsApply(object iSettings)
        {
            this.ProcessPublicMethod("SettingsApply(System.Object)", new object[,] { { "iSettings", iSettings } }, () =>
            {
                mobjSettings = iSettings;
                mclsNavigator.SettingsApply((SNavigatorSkinSettings)iSettings);
            });
        }

        public override object SettingsGet()
        {
            return this.ProcessPublicMethodWithResult("SettingsGet()", () => mobjSettings);
        }

        public override bool IsFixedWidth()
        {
            return this.ProcessPublicMethodWithResult("IsFixedWidth()", () => mclsNavigator.IsFixedWidth());
        }

        public override bool IsFixedHeight()
        {
            return this.ProcessPublicMethodWithResult("IsFixedHeight()", () => mclsNavigator.IsFixedHeight());
        }

        public override double FixedWidthGet()
        {
            return this.ProcessPublicMethodWithResult("FixedWidthGet()", () => mclsNavigator.FixedWidthGet());
        }

        public override double FixedHeightGet(double iWidth)
        {
            return this.ProcessPublicMethodWithResult("FixedHeightGet(System.Double)", new object[,] { { "iWidth", iWidth } },
                () => mclsNavigator.FixedHeightGet(iWidth));
        }

        public override double MinWidthGet()
        {
            return this.ProcessPublicMethodWithResult("MinWidthGet()", () => mclsNavigator.MinWidthGet());
        }

        public override double MinHeightGet(double iWidth)
        {
            return this.ProcessPublicMethodWithResult("MinHeightGet(System.Double)", new object[,] { { "iWidth", iWidth } },
                () => mclsNavigator.MinHeightGet(iWidth));
        }

        /// <summary>
        /// The older skin knows no content height of its own; the least height that shows its items
        /// stands for it.
        /// </summary>
        public override double ContentHeightGet(double iWidth)
        {
            // Uses MinHeightGet, as the summary above explains, so for the same width the content
            // height equals MinHeightGet.
            return this.ProcessPublicMethodWithResult("ContentHeightGet(System.Double)", new object[,] { { "iWidth", iWidth } },
                () => mclsNavigator.MinHeightGet(iWidth));
        }

        /// <summary>
        /// Switch data goes on as the same object, so the state the skin writes into it reaches the
        /// page; button data is copied into the older form.
        /// </summary>
        public override void DataRefresh(SNavigatorSkinData2 iData)
        {
            this.ProcessPublicMethod("DataRefresh(GarviViaCommonLogicDecl1.SNavigatorSkinData2)", new object[,] { { "iData", iData } }, () =>
            {
                SNavigatorSkinData clsData = new SNavigatorSkinData();
                // Each refresh replaces the dictionary, so clicks are mapped only against the
                // items of the latest data.
                mdicItems = new Dictionary<SNavigatorSkinItemData, SNavigatorSkinItemData2>();
                foreach (SNavigatorSkinItemData2 clsItem2 in iData.Items)
                {
                    SNavigatorSkinItemData clsItem = new SNavigatorSkinItemData();
                    clsItem.Position = clsItem2.Position;
                    // The page item's ID becomes the older item's Type, which is what the older
                    // skin reads.
                    clsItem.Type = clsItem2.ID;
                    clsItem.Enabled = clsItem2.Enabled;
                    // Data that is not button data is passed on as the same object; button data is
                    // replaced below.
                    clsItem.CustomSkinItemData = clsItem2.CustomSkinItemData;
                    SNavigatorSkinItemButtonData2 clsButtonData2 = clsItem2.CustomSkinItemData as SNavigatorSkinItemButtonData2;
                    if (clsButtonData2 != null)
                    {
                        SNavigatorSkinItemButtonData clsButtonData = new SNavigatorSkinItemButtonData();
                        clsButtonData.ID = clsButtonData2.ID;
                        clsButtonData.Caption = clsButtonData2.Caption;
                        clsButtonData.State = clsButtonData2.State;
                        // ProgressValue goes into Percent with no conversion, so a value of 40
                        // arrives as 40.
                        clsButtonData.Percent = clsButtonData2.ProgressValue;
                        clsItem.CustomSkinItemData = clsButtonData;
                    }
                    clsData.Items.Add(clsItem);
                    // Pairs the new older item with the page item it was built from.
                    mdicItems.Add(clsItem, clsItem2);
                }
                // Only this older data reaches the wrapped skin; iData is not passed on.
                mclsNavigator.DataRefresh(clsData);
            });
        }

        public override void Resize(double iWidth, double iHeight)
        {
            this.ProcessPublicMethod("Resize(System.Double, System.Double)", new object[,] { { "iWidth", iWidth }, { "iHeight", iHeight } }, () =>
            {
                // Places the wrapped skin at 0,0 covering the whole given area before it lays
                // itself out, so a resize to 300 x 80 sets bounds 0,0,300,80.
                mclsNavigator.SizeAndPositionSet(0, 0, iWidth, iHeight);
                mclsNavigator.Resize(iWidth, iHeight);
            });
        }
        #endregion Методы

        #region Обработчики событий
        private void Navigator_OnClick(SNavigatorSkinItemData iItem)
        {
            this.ProcessEventHandler("Navigator_OnClick(GarviViaCommonLogicDecl1.SNavigatorSkinItemData)", new object[,] { { "iItem", iItem } }, () =>
            {
                // A null item passes on as null. Any other item is looked up by key, and an item
                // missing from the latest refresh throws KeyNotFoundException.
                OnClickInvoke(iItem == null ? null : mdicItems[iItem]);
            });
        }

        private void Navigator_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            // Passes the wrapped skin's exception on with this adapter as the sender.
            CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
        }

        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            // Passes true to the dispose call, then clears the field.
            CExceptionService.ObjectDispose(mclsNavigator, true);
            mclsNavigator = null;
        }
        #endregion Обработчики событий
    }
}
