/*
 * Lays out clickable item tiles in a grid over a background, inside a container control. The skin
 * manager that builds the tiles and the background is created from an assembly name and class name
 * in the settings. SettingsApply must run first, because it builds the shared state (mclsInstance,
 * mdicItems, the skin manager and the background) that every other method reads. DataRefresh
 * matches incoming items to existing tiles by ID, then updates, disposes or creates tiles and
 * marks the layout stale. PlacementCalculate then computes the layout, called lazily by
 * FixedWidthGet and FixedHeightGet or by InternalReszie, which also places each tile. Tile clicks
 * are mapped back to their items through mdicItems and raised as OnItemClick.
 */
using System;
using System.Collections.Generic;

using GarviViaCommonLogic1;

using AIPortableService2;

using GalroRio;

using SolneDex;


namespace XANavigator1
{

    public partial class UCNavigator : CContainer, GalroRio.IChildObjectsDisposeMethod
    {

        public delegate void OnItemClickDelegate(object iSender, SNavigatorItem iItem);

        /// <summary>
        /// Raised with the data item whose tile was clicked; control_OnItemClick finds that item
        /// through mdicItems.
        /// </summary>
        public event OnItemClickDelegate OnItemClick;


        /// <summary>
        /// All fields stay null until SettingsApply runs, so it must be called before DataRefresh,
        /// ConfigurationSet, Resize or the size getters.
        /// </summary>
        public UCNavigator() : base(new object[0])
        {
        }


        public void SettingsApply(SNavigatorSettings iSettings)
        {
            try
            {
                mclsInstance = new SNavigatorInstance();
                mdicItems = new Dictionary<ANavigatorItemSkin, SNavigatorItem>();

                mclsSettings = iSettings;

                // The error handler is attached before the manager's own SettingsApply runs, so
                // errors raised while applying its settings already reach this control.
                mclsSkinManager = CActivator.ObjectCreate<ANavigatorSkinManager>(iSettings.SkinManager.AssemblyName,
                                                                                 iSettings.SkinManager.ClassName);
                mclsSkinManager.OnErrorOccurred += Handler_OnErrorOccurred;

                mclsSkinManager.SettingsApply(iSettings.SkinManager.Settings);

                // Добавляем бэкграунд для навигатора.
                mclsBackground = mclsSkinManager.BackgroundSkinGet();
                mclsBackground.OnErrorOccurred += Handler_OnErrorOccurred;
                // Appended before any tile, since tiles are added only later by DataRefresh.
                ChildAppend(mclsBackground);
            }
            catch (Exception ex)
            {
                throw CExceptionService.MethodExceptionCreate(this, ex);
            }
        }


        /// <summary>
        /// Syncs tiles to iData by ID. Example: tiles exist for A and B and iData holds B and C;
        /// B's skin gets the new settings, A is disposed, and a tile is created for C. Both changes
        /// reset the layout.
        /// </summary>
        public void DataRefresh(SNavigatorData iData, bool iWaitForResize)
        {
            // Declared outside the try so the finally block can roll back a tile that is only
            // partly built.
            SNavigatorItemInstance lclsInstance = null;
            CException luException;
            luException = null;
            try
            {
                mclsData = iData;

                // Removals are collected and done after the loop, because removing from
                // mclsInstance.Items while enumerating it would throw.
                List<SNavigatorItemInstance> lcolDeleteInstanceList;
                lcolDeleteInstanceList = new List<SNavigatorItemInstance>();
                // Holds the IDs that matched an existing tile, so the add pass below skips them.
                Dictionary<string, SNavigatorItem> ldicCheckExistence;
                ldicCheckExistence = new Dictionary<string, SNavigatorItem>();
                // Удаляем отсутствующие и/или обновляем остальные.
                foreach (SNavigatorItemInstance lclsItemInstance in mclsInstance.Items.Values)
                {
                    // "Прогоняем" айтем через законнектившийся скин и удаляем если не найдено такое связывание.
                    Boolean lbFoundInNewData = false;
                    // Linear scan per tile; the first item with the same ID wins.
                    foreach (SNavigatorItem lclsItem in iData.Items)
                    {
                        if (lclsItem.ID == lclsItemInstance.Settings.ID)
                        {
                            // The existing skin is reused and given the new settings, and the item
                            // is replaced both in the instance and in the click map.
                            lclsItemInstance.Control.SettingsApply(lclsItem.ItemSkinSettings.Settings);
                            lclsItemInstance.Settings = lclsItem;
                            mdicItems[lclsItemInstance.Control] = lclsItem;
                            ldicCheckExistence.Add(lclsItem.ID,lclsItem);
                            lbFoundInNewData = true;
                            break;
                        }
                    }
                    if (!lbFoundInNewData)
                    {
                        mdicItems.Remove(lclsItemInstance.Control);
                        lcolDeleteInstanceList.Add(lclsItemInstance);
                        // Нужно будет делать ресайз!
                        PlacementCalculationReset();
                    }
                }
                foreach (SNavigatorItemInstance lDeleteInstance in lcolDeleteInstanceList)
                {
                    mclsInstance.Items.Remove(lDeleteInstance.Settings.ID);
                    // Disposed only after the removal from mclsInstance.Items, so the dictionary
                    // no longer refers to it.
                    CExceptionService.ObjectDispose(lDeleteInstance.Control);
                }

                // Добавляем отсутствующие.
                bool lbResizeNeeded;
                lbResizeNeeded = false;
                foreach (SNavigatorItem lclsItem in iData.Items)
                {
                    // A duplicate ID among new items makes the Add to mclsInstance.Items throw on
                    // the second one, which the finally block then rolls back.
                    if (!ldicCheckExistence.ContainsKey(lclsItem.ID))
                    {
                        lclsInstance = new SNavigatorItemInstance();
                        lclsInstance.Control = mclsSkinManager.ItemSkinGet(lclsItem.ItemSkinSettings);
                        lclsInstance.Control.OnErrorOccurred += Handler_OnErrorOccurred;
                        // Clicks come back through control_OnItemClick, which needs the mdicItems
                        // entry added next.
                        lclsInstance.Control.OnItemClick += control_OnItemClick;
                        mdicItems.Add(lclsInstance.Control, lclsItem);
                        lclsInstance.Settings = lclsItem;
                        ChildAppend(lclsInstance.Control);
                        mclsInstance.Items.Add(lclsItem.ID,lclsInstance);
                        // Clearing the local marks the tile as fully registered, so the finally
                        // block leaves it alone.
                        lclsInstance = null;
                        lbResizeNeeded = true;
                    }
                }
                if (lbResizeNeeded)
                {
                    PlacementCalculationReset();
                }
                // With iWaitForResize set, the layout stays stale until the caller's next Resize.
                // Otherwise it is redone at once, but only if a size was recorded by an earlier
                // Resize.
                if (!iWaitForResize)
                {
                    if (mclsInstance.ResizeNeeded && mclsSize.HasValue)
                        InternalReszie(mclsInstance.ResizeNeeded, mclsSize.Value);
                }
            }
            catch (Exception ex)
            {
                // The error is kept rather than thrown, so the rollback in the finally block can
                // run first.
                luException = CExceptionService.MethodExceptionCreate(this, ex);
            }
            finally
            {
                CException luFinalException;
                luFinalException = CExceptionService.CompositeExceptionOpen();
                {
                    try
                    {
                        if (luException != null)
                        {
                            // On failure, only a tile not yet added to mclsInstance is rolled back.
                            // Tiles already added to mclsInstance stay in place.
                            if (lclsInstance != null)
                            {
                                if (mdicItems.ContainsKey(lclsInstance.Control))
                                {
                                    mdicItems.Remove(lclsInstance.Control);
                                }
                                CExceptionService.ObjectDispose(lclsInstance.Control, true);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        CExceptionService.CompositeExceptionElementAdd(luFinalException, ex);
                    }
                }
                // Hands over the method's error, any rollback error and the call's arguments
                // together.
                CExceptionService.AfterFinalizerProcess(this, luException, luFinalException, new Object[,] {{"iData",iData},{"iWaitForResize",iWaitForResize}});
            }
        }

        /// <summary>
        /// The indexer throws KeyNotFoundException for a skin that has no entry in mdicItems.
        /// </summary>
        private void control_OnItemClick(ANavigatorItemSkin iSender)
        {
            try
            {
                OnItemClickInvoke(mdicItems[iSender]);
            }
            catch (Exception ex)
            {
                throw CExceptionService.MethodExceptionCreate(this, ex);
            }
        }

        /// <summary>
        /// A null argument leaves that setting unchanged. A changed value resets the layout, which
        /// is redone now only under the same condition as in DataRefresh.
        /// </summary>
        public void ConfigurationSet(Nullable<long> iMaxColumnCount, Nullable<double> iMaxWidth, bool iWaitForResize)
        {
            try
            {
                Boolean lbPlacementRecalculateNeeded = false;
                if (iMaxColumnCount.HasValue)
                {
                    // Lifted nullable comparison, so a setting that is still null counts as
                    // different from any given value.
                    if (iMaxColumnCount!=mclsSettings.MaxColumnCount)
                    {
                        mclsSettings.MaxColumnCount = iMaxColumnCount;
                        lbPlacementRecalculateNeeded = true;
                    }
                }
                if (iMaxWidth.HasValue)
                {
                    if (iMaxWidth != mclsSettings.MaxWidth)
                    {
                        mclsSettings.MaxWidth = iMaxWidth;
                        lbPlacementRecalculateNeeded = true;
                    }
                }
                if (lbPlacementRecalculateNeeded)
                {
                    PlacementCalculationReset();
                }
                if (!iWaitForResize)
                {
                    if (mclsInstance.ResizeNeeded && mclsSize.HasValue)
                        InternalReszie(mclsInstance.ResizeNeeded, mclsSize.Value);
                }
            }
            catch (Exception ex)
            {
                throw CExceptionService.MethodExceptionCreate(this, ex);
            }
        }

        /// <summary>
        /// Lays out lazily when no size is cached. Passing null limits the width by the MaxWidth
        /// setting alone, not by any applied size.
        /// </summary>
        public Double FixedWidthGet()
        {
            try
            {
                if (!mclsInstance.NavigatorSize.HasValue) PlacementCalculate(null);
                return mclsInstance.NavigatorSize.Value.Width;
            }
            catch (Exception ex)
            {
                throw CExceptionService.MethodExceptionCreate(this, ex);
            }
        }


        public Double FixedHeightGet()
        {
            try
            {
                if (!mclsInstance.NavigatorSize.HasValue) PlacementCalculate(null);
                return mclsInstance.NavigatorSize.Value.Height;
            }
            catch (Exception ex)
            {
                throw CExceptionService.MethodExceptionCreate(this, ex);
            }
        }


        /// <summary>
        /// The pending ResizeNeeded flag forces a relayout even when the size has not changed.
        /// </summary>
        public override void Resize(Double iWidth, Double iHeight)
        {
            try
            {
                SSize lsNewSize;
                lsNewSize = new SSize(iWidth, iHeight);
                InternalReszie(mclsInstance.ResizeNeeded, lsNewSize);
            }
            catch (Exception ex)
            {
                throw CExceptionService.MethodExceptionCreate(this, ex);
            }
        }

        /// <summary>
        /// Clearing the cached counts and sizes makes FixedWidthGet and FixedHeightGet recompute
        /// them, and ResizeNeeded makes the next InternalReszie relayout.
        /// </summary>
        private void PlacementCalculationReset()
        {
            try
            {
                mclsInstance.ResizeNeeded = true;
                mclsInstance.ColumnCount = null;
                mclsInstance.RowCount = null;
                mclsInstance.NavigatorSize = null;
                mclsInstance.ItemSize = null;
            }
            catch (Exception ex)
            {
                throw CExceptionService.MethodExceptionCreate(this, ex);
            }
        }



        private void InternalReszie(Boolean iForceResize, SSize iNewSize)
        {
            try
            {
                // Skipped when nothing is pending and the size equals the last one applied.
                if ((iForceResize) || (mclsSize ==null) || (mclsSize.Value!=iNewSize))
                {
                    PlacementCalculationReset();

                    // Also stores each tile's ControlRect, which the loop below relies on.
                    PlacementCalculate(iNewSize.Width);

                    SRect lsRect;
                    lsRect = new SRect(0, 0, iNewSize.Width, iNewSize.Height);
                    // The background always covers the whole given rectangle from the origin,
                    // whatever size the grid computes.
                    mclsBackground.SizeAndPositionSet(lsRect);
                    mclsBackground.Resize(lsRect.Width, lsRect.Height);

                    foreach (SNavigatorItemInstance lclsInstance in mclsInstance.Items.Values)
                    {
                        lclsInstance.Control.SizeAndPositionSet(lclsInstance.ControlRect.Value);
                        lclsInstance.Control.Resize(lclsInstance.ControlRect.Value.Width,lclsInstance.ControlRect.Value.Height);
                    }

                    // Recorded only after a full layout, so DataRefresh and ConfigurationSet can
                    // relayout later at this size.
                    mclsSize = iNewSize;
                    mclsInstance.ResizeNeeded = false;
                }
            }
            catch (Exception ex)
            {
                throw CExceptionService.MethodExceptionCreate(this, ex);
            }
        }


        /// <summary>
        /// Picks the largest column count, up to MaxColumnCount, whose total width fits the limit.
        /// It then places tiles row by row in OrderIndex order. Both MaxColumnCount and MaxWidth
        /// must be set.
        /// </summary>
        private void PlacementCalculate(Double? iWidth)
        {
            try
            {
                if (!mclsSettings.MaxColumnCount.HasValue)
                    CExceptionService.SystemExceptionThrow("Не указано максимальное число колонок.");

                if (!mclsSettings.MaxWidth.HasValue)
                    CExceptionService.SystemExceptionThrow("Не указана максимальная ширина.");

                // Sorts the data list itself. List.Sort is not stable, so items with equal
                // OrderIndex may come out in any order.
                mclsData.Items.Sort(
                    delegate(SNavigatorItem iX, SNavigatorItem iY)
                    {
                        return iX.OrderIndex.CompareTo(iY.OrderIndex);
                    }
                );

                // Uses the tile count, which assumes mclsInstance holds a tile for each ID in
                // mclsData.
                long llColumnCount = Math.Min(mclsSettings.MaxColumnCount.Value,mclsInstance.Items.Count);

                // Offsets are fetched again for each column count tried, so borders and gaps may
                // differ between counts.
                SNavigatorOffsets lsOffsets = mclsSkinManager.OffsetsGet(llColumnCount);

                SSize lsNavigatorSize = new SSize();
                SSize lsItemSize = new SSize();

                // With both a width and a setting given, the smaller one is used. For example, a
                // width of 500 with MaxWidth 400 gives 400.
                Double ldMaxWidth = Math.Min(iWidth ?? Double.MaxValue, mclsSettings.MaxWidth.Value);

                if (llColumnCount > 0)
                {
                    SNavigatorItemInstance luInstance = mclsInstance.Items[mclsData.Items[0].ID];
                    while (llColumnCount > 0)
                    {
                        // With more than one column, tiles take the skin's fixed size. A single
                        // column stretches the tile so borders plus tile equal ldMaxWidth.
                        if (llColumnCount > 1)
                        {
                            lsItemSize = lsOffsets.ItemSize;
                        }
                        else
                        {
                            lsItemSize = new SSize(
                                ldMaxWidth - (lsOffsets.Border.Left ?? 0) - (lsOffsets.Border.Right ?? 0),
                                lsOffsets.ItemSize.Height);
                        }

                        mclsInstance.ColumnCount = llColumnCount;
                        // Rounds up, so 6 tiles in 4 columns need 2 rows.
                        mclsInstance.RowCount = (long)Math.Ceiling((Double)mclsInstance.Items.Count / (Double)llColumnCount);

                        // Borders plus tiles plus gaps between them. Example: borders 10 and 10,
                        // tile width 100, gap 5, 4 columns give 20+400+15=435.
                        lsNavigatorSize.Width = (lsOffsets.Border.Left ?? 0) +
                                                (lsOffsets.Border.Right ?? 0) +
                                                ((Double)mclsInstance.ColumnCount.Value * lsItemSize.Width) +
                                                (((Double)mclsInstance.ColumnCount.Value - 1) *
                                                 lsOffsets.ButtonToButtonHorizontal);
                        lsNavigatorSize.Height = (lsOffsets.Border.Top ?? 0) +
                                                 (lsOffsets.Border.Bottom ?? 0) +
                                                 ((Double)mclsInstance.RowCount.Value * lsItemSize.Height) +
                                                 (((Double)mclsInstance.RowCount.Value - 1) * lsOffsets.RowToRowVertical);

                        // With a limit of 400, 435 does not fit and the loop tries 3 columns:
                        // 20+300+10=330, which fits. Six tiles then take 2 rows.
                        if (lsNavigatorSize.Width <= ldMaxWidth) break;

                        llColumnCount--;

                        lsOffsets = mclsSkinManager.OffsetsGet(llColumnCount);
                    }
                    // Only the size from the chosen column count is kept.
                    mclsInstance.ItemSize = lsItemSize;
                    mclsInstance.NavigatorSize = lsNavigatorSize;
                }
                else
                {
                    // With no items the navigator size is the borders only.
                    mclsInstance.ColumnCount = 0;
                    mclsInstance.RowCount = 0;
                    mclsInstance.NavigatorSize = new SSize(
                        (lsOffsets.Border.Left ?? 0) + (lsOffsets.Border.Right ?? 0),
                        (lsOffsets.Border.Top ?? 0) + (lsOffsets.Border.Bottom ?? 0));
                }

                if (mclsInstance.Items.Count > 0)
                {

                    // The first tile starts at the top-left border inset.
                    SPoint lsOffset = new SPoint(lsOffsets.Border.Left ?? 0, lsOffsets.Border.Top ?? 0);
                    int liHorizontalIndex = 0;
                    int liVerticalIndex = 0;
                    foreach (SNavigatorItem lsItem in mclsData.Items)
                    {
                        SNavigatorItemInstance lsItemInstance = mclsInstance.Items[lsItem.ID];

                        // Uses the same width rule as the column loop, so a single column again
                        // stretches to ldMaxWidth less the borders.
                        if (mclsInstance.ColumnCount.Value > 1)
                        {
                            lsItemSize = mclsInstance.ItemSize.Value;
                        }
                        else
                        {
                            lsItemSize = new SSize(
                                ldMaxWidth - (lsOffsets.Border.Left ?? 0) - (lsOffsets.Border.Right ?? 0),
                                lsOffsets.ItemSize.Height);
                        }

                        lsItemInstance.ControlRect = new SRect(lsOffset, lsItemSize);

                        liHorizontalIndex++;
                        // After the last column the position wraps to the left border, one row
                        // height plus RowToRowVertical lower.
                        if (liHorizontalIndex == mclsInstance.ColumnCount)
                        {
                            lsOffset.X = lsOffsets.Border.Left ?? 0;
                            lsOffset.Y += lsOffsets.RowToRowVertical + mclsInstance.ItemSize.Value.Height;
                            liHorizontalIndex = 0;
                            liVerticalIndex++;
                        }
                        else
                        {
                            lsOffset.X += lsOffsets.ButtonToButtonHorizontal + mclsInstance.ItemSize.Value.Width;
                        }
                    }
                }
                

            }
            catch (Exception ex)
            {
                throw CExceptionService.MethodExceptionCreate(this, ex);
            }
        }

        private void OnItemClickInvoke(SNavigatorItem iNavigatorItem)
        {
            try
            {
                if (OnItemClick != null)
                {
                    // Only called when there are subscribers; the handlers run inside
                    // CExceptionService.CodeInCompositeErrorExecute.
                    CExceptionService.CodeInCompositeErrorExecute(delegate
                                                                  {
                                                                      OnItemClick(this, iNavigatorItem);
                                                                  });
                }
            }
            catch (Exception ex)
            {
                throw CExceptionService.MethodExceptionCreate(this, ex);
            }
        }



        /// <summary>
        /// Shared by the skin manager, the background and each tile, and passes their errors on
        /// with this control as the source.
        /// </summary>
        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            try
            {
                CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
            }
            catch (Exception ex)
            {
                throw CExceptionService.MethodExceptionCreate(this, ex);
            }
        }
        /// <summary>
        /// Disposes the tiles first, then the click map, the background and the skin manager,
        /// nulling each field.
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            try
            {
                try
                {
                    if (mclsInstance != null)
                    {
                        foreach (SNavigatorItemInstance lcol in mclsInstance.Items.Values)
                        {
                            CExceptionService.ObjectDispose(lcol.Control, true);
                        }
                        mclsInstance = null;
                    }
                }
                catch (Exception ex)
                {
                    // A failure while disposing tiles is recorded, not thrown, so the remaining
                    // disposals below still run.
                    CExceptionService.CompositeExceptionElementAdd(this, ex);
                }

                CExceptionService.ObjectDispose(mdicItems, true);
                mdicItems = null;
                CExceptionService.ObjectDispose(mclsBackground, true);
                mclsBackground = null;
                CExceptionService.ObjectDispose(mclsSkinManager, true);
                mclsSkinManager = null;
            }
            catch (Exception ex)
            {
                throw CExceptionService.MethodExceptionCreate(this, ex);
            }
        }
    }

}
