/*
 * Renders a vertical navigator menu from a list of item descriptors. Each item becomes either a
 * tappable button or a toggle switch row, and the rows are stacked top to bottom under an optional
 * filler strip. They sit inside a scroll viewer when the applied settings carry a scroll skin, and
 * directly inside this control otherwise. SettingsApply builds that container tree once,
 * DataRefresh maps the sorted items onto pooled controls (reusing, creating and hiding them), and
 * Resize then positions the visible ones and sizes the scroll document. The two dictionaries keyed
 * by control are the shared state: tap and switch handlers look up the current item through them
 * and report it via OnClickInvoke.
 */
using System;
using System.Collections.Generic;
using PGPortableUISettingsProvider2;
using XALabel1;
using GalroRio;
using AIPortableService2;
using PGLocalizationConstManager1;
using PGXamarinNavigatorIndicatorSkin1;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using XAToggleSwitch2;
using XAScrollViewer1;
using Xamarin.Forms;
using XAButton1;

namespace PGXamarinNavigatorSkin4
{
    /// <summary>
    /// Навигатор.
    /// </summary>  
    public class UCNavigatorSkin : ANavigatorSkin, IChildObjectsDisposeMethod
    {
        #region Закрытые поля

        /// <summary>
        /// Контролы кнопок.
        /// </summary>
        private Dictionary<UCButton, SNavigatorItemData> mdicButtonItems;

        /// <summary>
        /// Контролы переключателей.
        /// </summary>
        private Dictionary<UCNavigatorSwitchItem, SNavigatorItemData> mdicSwitchItems;

        /// <summary>
        /// Запись для заполнения верхней части навигатора.
        /// </summary>
        private UCFiller mclsFiller;

        /// <summary>
        /// Данные, предназначенные для отображения в навигаторе.
        /// </summary>
        private SNavigatorSkinData mclsNavigatorSkinData;

        /// <summary>
        /// Контейнер прокрутки пунктов меню.
        /// </summary>
        private UCScrollViewer mclsScrollViewer;

        /// <summary>
        /// Настройки внешнего вида и поведения навигатора.
        /// </summary>
        private SNavigatorSkinSettings mclsSettings;

        /// <summary>
        /// Признак того, что примененные настройки внешнего вида и поведения навигатора оказали влияние на состояние объекта.
        /// </summary>
        private bool mblnSettingsApplied;

        /// <summary>
        /// Признак того, что содержимое навигатора можкт быть прокручено.
        /// </summary>
        private bool mblnIsScrollable;

        /// <summary>
        /// Контейнер контента.
        /// </summary>
        private CContainer mclsContentContainer;

        #endregion Закрытые поля

        #region Открытые конструкторы
        
        /// <summary>
        /// Конструктор класса.
        /// </summary>
        public UCNavigatorSkin()
        {
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, this);

                // Both pools start empty. Controls are added to them only inside DataRefresh, and
                // the same dictionaries are later read by the tap and value-change handlers, by
                // Resize, by the size queries and by disposal.
                mdicButtonItems = new Dictionary<UCButton, SNavigatorItemData>();
                mdicSwitchItems = new Dictionary<UCNavigatorSwitchItem, SNavigatorItemData>();                
            }
            catch (Exception exception)
            {
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, this, exception);
            }
        }        

        #endregion Открытые конструкторы

        #region Открытые методы

        /// <summary>
        /// Применение настроек внешнего вида и поведения навигатора.
        /// </summary>
        /// <param name="iSettings">Настройки внешнего вида и поведения.</param>
        public override void SettingsApply(SNavigatorSkinSettings iSettings)
        {
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, this, ((object) iSettings));

                // The settings are stored in the field first because InternalSettingsApply takes
                // no parameter and reads them from there.
                mclsSettings = iSettings;

                // This builds anything only on the first call of either SettingsApply or
                // DataRefresh. Later settings are stored but the tree is not rebuilt, so
                // SettingsApply must run before the first DataRefresh for a scroll container to
                // appear.
                InternalSettingsApply();
            }
            catch (Exception exception)
            {
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, this, exception, ((object) iSettings));
            }
        }

        /// <summary>
        /// Применение настроек внешнего вида и поведения навигатора.
        /// </summary>
        private void InternalSettingsApply()
        {
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Internal, this);

                // The flag is set before any control is built, so the tree is created at most
                // once, even if a later step in this block fails part way.
                if (!mblnSettingsApplied)
                {
                    mblnSettingsApplied = true;

                    // The presence of a scroll skin is the only thing that picks between the two
                    // layouts. With it, items live in a separate container inside a scroll viewer.
                    // Without it, they are appended directly to this control.
                    if ((mclsSettings != null) && (mclsSettings.ScrollContainerSkinSettings != null))
                    {
                        // This flag is what Resize, IsFixedHeight, FixedHeightGet and MinHeightGet
                        // branch on. Nothing in this class resets it, so once set it stays set for
                        // the object's life.
                        mblnIsScrollable = true;

                        mclsScrollViewer = new UCScrollViewer();
                        
                        // Errors raised by child controls are routed to Handler_OnErrorOccurred,
                        // which passes them on to this object's own error handling. The same
                        // subscription is made for every child created here and in DataRefresh.
                        mclsScrollViewer.OnErrorOccurred += Handler_OnErrorOccurred;

                        ChildAppend(mclsScrollViewer);

                        // The scroll viewer receives only the skin manager taken from the
                        // navigator settings. Its other options are whatever a new
                        // SScrollViewerSettings holds.
                        SScrollViewerSettings clsSettings = new SScrollViewerSettings();

                        clsSettings.SkinManager = mclsSettings.ScrollContainerSkinSettings;

                        mclsScrollViewer.SettingsApply(clsSettings);

                        mclsContentContainer = new CContainer();

                        mclsContentContainer.OnErrorOccurred += Handler_OnErrorOccurred;

                        // The content container becomes the scroll document. Resize later sizes it
                        // to the summed item height, so the viewer knows how far it can scroll.
                        mclsScrollViewer.ContentSet(mclsContentContainer);
                    }
                    else
                    {
                        // In the non-scrolling layout the content container is this control
                        // itself. That is why ChildObjectsDispose disposes it separately only when
                        // a scroll viewer exists.
                        mclsContentContainer = this;
                    }

                    // The filler is appended before any item control, so it is the first child of
                    // the content container. Resize places it at the top whenever the current data
                    // asks for it.
                    mclsFiller = new UCFiller();

                    mclsContentContainer.ChildAppend(mclsFiller);

                    mclsFiller.OnErrorOccurred += Handler_OnErrorOccurred;

                    // The filler stays hidden until Resize finds HasFiller set in the current
                    // data.
                    mclsFiller.Visible = false;
                }
            }
            catch (Exception exception)
            {
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Internal, this, exception);
            }
        }

        /// <summary>
        /// Обработчик события возникает при выполнении нажатия кнопки.
        /// </summary>
        /// <param name="iSender">Источник события.</param>
        private void Button_OnButtonTap(UCButton iSender)
        {
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Handler, this, iSender);

                // The sender is looked up in the button pool and its entry's current descriptor is
                // reported. DataRefresh reassigns that descriptor on reuse, so a reused button
                // reports the item it now shows, not the one it was created for.
                OnClickInvoke(mdicButtonItems[iSender].NavigatorSkinItemData);
            }
            catch (Exception exception)
            {
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Handler, this, exception, iSender);
            }
        }

        /// <summary>
        /// Обеспечивает заданный порядок сравнения данных пунктов навигатора по позиции и доступности.
        /// </summary>
        /// <param name="iFirstValue">Первое значение.</param>
        /// <param name="iSecondValue">Второе значение.</param>
        private int NavigatorItemsByPositionAndVisibleCompare(SNavigatorItemData iFirstValue, SNavigatorItemData iSecondValue)
        {
            try
            {
                // Orders pooled entries before reuse. Entries with a descriptor sort by its
                // Position ascending; entries whose descriptor was cleared (hidden surplus
                // controls) sort after all of them; two cleared entries compare equal. Example:
                // positions 4, null, 1 end up as 1, 4, null.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Handler, this, iFirstValue, iSecondValue);

                int intResult;

                if (iFirstValue.NavigatorSkinItemData == null)
                {
                    if (iSecondValue.NavigatorSkinItemData == null)
                    {
                        intResult = 0;
                    }
                    else
                    {
                        intResult = 1;
                    }
                }
                else
                {
                    if (iSecondValue.NavigatorSkinItemData == null)
                    {
                        intResult = -1;
                    }
                    else
                    {
                        intResult = iFirstValue.NavigatorSkinItemData.Position.CompareTo(iSecondValue.NavigatorSkinItemData.Position);
                    }
                }

                return intResult;
            }
            catch (Exception exception)
            {
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Handler, this, exception, iFirstValue, iSecondValue);

                // default(int) is 0, so a pair whose comparison fails is treated as equal by the
                // sort.
                return default(int);
            }
        }

        /// <summary>
        /// Обновить.
        /// </summary>
        /// <param name="iData">Данные для формирования пользовательского интерфейса навигатора.</param>
        public override void DataRefresh(SNavigatorSkinData iData)
        {
            // Label handed to the exception service for the cleanup step in the finally block,
            // both when it runs and when it fails.
            const string COMPOSITE_EXCEPTION_ELEMENT_DESCRIPTION = "Освобождение неконсистентного состояния объекта \"" + nameof(UCNavigatorSkin) + "\" при ошибке обновления.";

            // These locals hold the last button and switch control created during this call. The
            // finally block can then dispose them when an exception context exists; they keep
            // their default value if no new control of that kind is created.
            XAButton1.UCButton clsButtonItem = default(XAButton1.UCButton);
            UCNavigatorSwitchItem clsSwitchItem = default(UCNavigatorSwitchItem);

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, this, iData);

                // Makes sure the filler and content container exist before they are used below. If
                // SettingsApply has not run yet, this builds the non-scrolling layout and fixes it
                // for good.
                InternalSettingsApply();
            
                // The data reference is kept for Resize and the size queries, which read HasFiller
                // from it.
                mclsNavigatorSkinData = iData;
            
                // The filler gets its border flag here. Its visibility depends on HasFiller, which
                // only Resize applies.
                mclsFiller.SettingsApply(iData.HasFillerBorder);
                
                // Pool entries are copied into a list and ordered by the Position of the item each
                // showed last, with hidden ones at the end. Reused controls therefore keep their
                // relative order, and hidden controls are taken only after all visible ones.
                List<SNavigatorItemData> lstButtonItems = new List<SNavigatorItemData>(mdicButtonItems.Values);

                lstButtonItems.Sort(NavigatorItemsByPositionAndVisibleCompare);

                List<SNavigatorItemData> lstSwitchItems = new List<SNavigatorItemData>(mdicSwitchItems.Values);

                lstSwitchItems.Sort(NavigatorItemsByPositionAndVisibleCompare);

                // List.Sort works in place, so the caller's Items list is reordered too. After
                // this, Items[0] is the lowest Position, which is what the IsFirst checks below
                // compare against.
                mclsNavigatorSkinData.Items.Sort
                (
                    delegate(SNavigatorSkinItemData iFirstValue, SNavigatorSkinItemData iSecondValue)
                    {
                        return iFirstValue.Position.CompareTo(iSecondValue.Position);
                    }
                );
                
                // Two independent cursors walk the two sorted pools: the k-th switch item in the
                // data takes the k-th pooled switch, and likewise for buttons. Example: items at
                // positions 1 (button), 2 (switch), 3 (button) with one pooled button and no
                // switches reuse that button for position 1, create a switch for 2 and create a
                // button for 3.
                Int32 intButtonIndex = 0;

                Int32 intSwitchIndex = 0;

                foreach (SNavigatorSkinItemData clsNavigatorSkinItemData in mclsNavigatorSkinData.Items)
                {
                    // Exactly these five setting types become switches. Every other type becomes a
                    // button and must therefore be a type that ButtonSkinSettingsGet accepts.
                    if (clsNavigatorSkinItemData.Type == NavigatorItemTypesEnum.SETTINGS_AUTO_GOTO_NEXT_QUESTION ||
                        clsNavigatorSkinItemData.Type == NavigatorItemTypesEnum.SETTINGS_SAY_ANSWER || 
                        clsNavigatorSkinItemData.Type == NavigatorItemTypesEnum.SETTINGS_SAY_ANSWER_COUNT ||
                        clsNavigatorSkinItemData.Type == NavigatorItemTypesEnum.SETTINGS_USE_CONTRACTION ||
                        clsNavigatorSkinItemData.Type == NavigatorItemTypesEnum.SETTINGS_HAPTIC_FEEDBACK)
                    {
                        SNavigatorItemData clsItemData;

                        Boolean blnCreateNew = false;

                        if (intSwitchIndex < lstSwitchItems.Count)
                        {
                            // Reuse path: the pooled entry gets the new descriptor and is made
                            // visible again, in case an earlier refresh hid it. The entry is the
                            // same object stored in the dictionary, so the value-change handler
                            // sees the new descriptor.
                            clsItemData = lstSwitchItems[intSwitchIndex];

                            clsItemData.NavigatorSkinItemData = clsNavigatorSkinItemData;
                            
                            clsItemData.SwitchItemControl.Visible = true;
                        }
                        else
                        {
                            clsItemData = new SNavigatorItemData();

                            clsItemData.NavigatorSkinItemData = clsNavigatorSkinItemData;

                            // Creation path: a new switch is wired to the error and value-change
                            // handlers and registered in the pool, keyed by the control itself.
                            // That key is what SwitchItemControl_OnValueChange uses to find its
                            // data.
                            clsSwitchItem = new UCNavigatorSwitchItem();

                            clsItemData.SwitchItemControl = clsSwitchItem;
                        
                            clsItemData.SwitchItemControl.OnErrorOccurred += Handler_OnErrorOccurred;
                        
                            clsItemData.SwitchItemControl.OnValueChange += SwitchItemControl_OnValueChange;
                        
                            mdicSwitchItems.Add(clsItemData.SwitchItemControl, clsItemData);
                        
                            blnCreateNew = true;
                        }

                        // Switch settings are rebuilt and applied on every refresh, for reused and
                        // new switches alike, so caption, state and enabled flag always follow the
                        // current descriptor.
                        SNavigatorSwitchItemSettings clsItemSettings = SwitchItemSettingsGet(clsNavigatorSkinItemData);

                        // This is a reference comparison with the first item of the sorted list,
                        // so only the lowest-positioned item, whether button or switch, is marked
                        // first.
                        if (clsNavigatorSkinItemData == mclsNavigatorSkinData.Items[0])
                        {
                            clsItemSettings.IsFirst = true;
                        }

                        clsItemData.SwitchItemControl.SettingsApply(clsItemSettings);
                        
                        // A new switch is attached only after its settings are applied. Appended
                        // children follow the filler and the controls created before them.
                        if (blnCreateNew)
                        {
                            mclsContentContainer.ChildAppend(clsItemData.SwitchItemControl);
                        }

                        intSwitchIndex++;
                    }
                    else
                    {
                        SNavigatorItemData clsItemData;

                        Boolean blnCreateNew = false;

                        // The same reuse rule as for switches, applied to the button pool with its
                        // own cursor.
                        if (intButtonIndex < lstButtonItems.Count)
                        {
                            clsItemData = lstButtonItems[intButtonIndex];

                            clsItemData.NavigatorSkinItemData = clsNavigatorSkinItemData;
                            
                            clsItemData.ButtonItemControl.Visible = true;
                        }
                        else
                        {
                            clsItemData = new SNavigatorItemData();

                            clsItemData.NavigatorSkinItemData = clsNavigatorSkinItemData;

                            // A new button is wired to the error and tap handlers and registered
                            // in the button pool, so Button_OnButtonTap can map it back to its
                            // entry.
                            clsButtonItem = new XAButton1.UCButton();

                            clsItemData.ButtonItemControl = clsButtonItem;
                        
                            clsItemData.ButtonItemControl.OnErrorOccurred += Handler_OnErrorOccurred;
                        
                            clsItemData.ButtonItemControl.OnButtonTap += Button_OnButtonTap;

                            mdicButtonItems.Add(clsItemData.ButtonItemControl, clsItemData);

                            blnCreateNew = true;
                        }

                        SNavigatorButtonItemSkinSettings clsButtonItemSkinSettings = ButtonSkinSettingsGet(clsNavigatorSkinItemData);

                        if (clsNavigatorSkinItemData == mclsNavigatorSkinData.Items[0])
                        {
                            clsButtonItemSkinSettings.IsFirst = true;
                        }

                        // A new button receives full settings once: simple type, enabled, and a
                        // skin manager given as a dynamic reference to this assembly's
                        // CNavigatorButtonItemSkinManager carrying the computed skin settings. A
                        // reused button gets only the new skin settings through ContentRefresh.
                        if (blnCreateNew)
                        {
                            SButtonSettings clsSettings = new SButtonSettings();

                            clsSettings.ButtonType = ButtonTypesEnum.Simple;

                            clsSettings.IsEnabled = true;

                            clsSettings.SkinManager = new SDynamicReference("PGXamarinNavigatorSkin4", nameof(PGXamarinNavigatorSkin4) + "." + nameof(CNavigatorButtonItemSkinManager), clsButtonItemSkinSettings);

                            clsItemData.ButtonItemControl.SettingsApply(clsSettings);

                            mclsContentContainer.ChildAppend(clsItemData.ButtonItemControl);
                        }
                        else
                        {
                            clsItemData.ButtonItemControl.ContentRefresh(clsButtonItemSkinSettings);
                        }

                        intButtonIndex++;
                    }
                }

                // Pooled buttons beyond the last one used are emptied and hidden. The cleared
                // descriptor makes CurrentItemsGet skip them and makes the comparer put them last
                // on the next refresh. Example: 5 pooled buttons and 3 button items hide indices 3
                // and 4.
                for (int i = intButtonIndex; i <= lstButtonItems.Count - 1; i++)
                {
                    lstButtonItems[i].NavigatorSkinItemData = null;

                    lstButtonItems[i].ButtonItemControl.Visible = false;
                }

                // The same cleanup for surplus switches, so a refresh with fewer switch items
                // hides the rest without removing them from the tree.
                for (int i = intSwitchIndex; i <= lstSwitchItems.Count - 1; i++)
                {
                    lstSwitchItems[i].NavigatorSkinItemData = null;

                    lstSwitchItems[i].SwitchItemControl.Visible = false;
                }
            }
            catch (Exception exception)
            {
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, this, exception, iData);
            }
            finally
            {
                try
                {
                    // The cleanup lambda acts only when the exception service reports an exception
                    // context for this object. It then disposes the button and switch held in the
                    // locals.
                    CExceptionService.FinalizerProcess(MethodErrorHandleTypesEnum.Public, this, COMPOSITE_EXCEPTION_ELEMENT_DESCRIPTION, (_) => 
                    {
                        if (CExceptionService.IsExceptionContextExist(this))
                        {
                            CExceptionService.ObjectDispose(clsButtonItem, true);
                            CExceptionService.ObjectDispose(clsSwitchItem, true);
                        }
                    }, iData);
                }
                catch (Exception exception)
                {
                    // A failure inside the cleanup step is reported separately, with the same
                    // description and input.
                    CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.Public, this, COMPOSITE_EXCEPTION_ELEMENT_DESCRIPTION, exception, iData);
                }
            }
        }

        /// <summary>
        /// Обработчик события возникает при выполнении задачи активация или деактивация переключателя.
        /// </summary>
        /// <param name="iSender">Источник события.</param>
        /// <param name="iValue">Состояние.</param>
        private void SwitchItemControl_OnValueChange(UCNavigatorSwitchItem iSender, Boolean iValue)
        {
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Handler, this, iSender, iValue);
                
                // The sender is mapped back to its current descriptor. The cast that follows
                // expects switch items to carry SNavigatorSkinItemSwitchData as custom data, the
                // same type SwitchItemSettingsGet reads.
                SNavigatorSkinItemData clsItemData = mdicSwitchItems[iSender].NavigatorSkinItemData;

                ((SNavigatorSkinItemSwitchData)clsItemData.CustomSkinItemData).SwitchState = iValue;
                
                // The new state is written into the descriptor before the click is raised, so
                // listeners read the updated SwitchState from the data they receive.
                OnClickInvoke(clsItemData);
            }
            catch (Exception exception)
            {
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Handler, this, exception, iSender, iValue);
            }
        }

        /// <summary>
        /// Производит изменения размера объекта по заданным значениям измерений.
        /// </summary>
        /// <param name="iWidth">Ширина.</param>
        /// <param name="iHeight">Высота.</param>
        public override void Resize(Double iWidth, Double iHeight)
        {
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, this, iWidth, iHeight);
                
                // The scroll viewer covers the whole given area at the origin. The item layout
                // below is computed separately, in content coordinates.
                if (mblnIsScrollable)
                {
                    mclsScrollViewer.SizeAndPositionSet(0, 0, iWidth, iHeight);

                    mclsScrollViewer.Resize(iWidth, iHeight);
                }

                SNavigatorSkinSizes clsSizes = CSizeProvider.NavigatorSkinSizes2Get();

                // Content width leaves ItemListMargin on both sides and, in scroll mode, room for
                // the scrollbar. Example: width 320, margin 16 and scrollbar 8 give 320 - 32 - 8 =
                // 280.
                Double dblCurrentContentWidth = iWidth - 2 * clsSizes.ItemListMargin;

                if (mblnIsScrollable)
                {
                    dblCurrentContentWidth -= clsSizes.ScrollbarWidth;
                }

                // Running vertical offset: each placed element adds its height, so after the loop
                // it holds the total content height.
                Double dblCurrentContentHeight = 0;

                // The filler is shown and placed at the top only when data has been set and
                // HasFiller is true. Before the first DataRefresh it stays hidden.
                if ((mclsNavigatorSkinData != null) && mclsNavigatorSkinData.HasFiller)
                {
                    mclsFiller.Visible = true;

                    // The filler uses the content width and its own fixed height, and pushes the
                    // first item down by that height.
                    SRect clsRect = new SRect(clsSizes.ItemListMargin, dblCurrentContentHeight, dblCurrentContentWidth, mclsFiller.FixedHeightGet());

                    mclsFiller.SizeAndPositionSet(clsRect);

                    mclsFiller.Resize(clsRect.Width, clsRect.Height);

                    dblCurrentContentHeight += clsRect.Height;
                }
                else
                {
                    mclsFiller.Visible = false;
                }

                // Only entries that still hold a descriptor, the controls DataRefresh left
                // visible, are laid out. Buttons and switches are merged and ordered by Position
                // so they interleave as in the data.
                List<SNavigatorItemData> lstItemsData = CurrentItemsGet(mdicButtonItems, mdicSwitchItems);

                lstItemsData.Sort
                (
                    delegate(SNavigatorItemData iFirstValue, SNavigatorItemData iSecondValue)
                    {
                        // Descriptors are non-null here because CurrentItemsGet filtered out the
                        // cleared entries.
                        return iFirstValue.NavigatorSkinItemData.Position.CompareTo(iSecondValue.NavigatorSkinItemData.Position);
                    }
                );

                // Изменяем размеры всех видимых элементов.
                foreach (SNavigatorItemData clsItemData in lstItemsData)
                {                    
                    // Each entry records its own top offset in content coordinates.
                    clsItemData.ControlTop = dblCurrentContentHeight;

                    // An entry created for a switch has no button control, so this type test sends
                    // it to the switch branch.
                    if (clsItemData.ButtonItemControl is XAButton1.UCButton)
                    {
                        // Button skin settings are computed again here and IsFirst is set against
                        // the first item of the merged list. Then the button is refreshed before
                        // it reports its height.
                        SNavigatorButtonItemSkinSettings clsItemSettings = ButtonSkinSettingsGet(clsItemData.NavigatorSkinItemData);

                        if (clsItemData == lstItemsData[0])
                        {
                            clsItemSettings.IsFirst = true;
                        }

                        clsItemData.ButtonItemControl.ContentRefresh(clsItemSettings);

                        // The height is read after ContentRefresh, so a changed caption or
                        // indicator is reflected. Example: filler 40 and buttons of 48 and 56 give
                        // tops 40 and 88 and a total of 144.
                        Double dblItemHeight = clsItemData.ButtonItemControl.FixedHeightGet();

                        SRect clsRect = new SRect(clsSizes.ItemListMargin, dblCurrentContentHeight, dblCurrentContentWidth, dblItemHeight);
                        clsItemData.ButtonItemControl.SizeAndPositionSet(clsRect);
                        clsItemData.ButtonItemControl.Resize(clsRect.Width, clsRect.Height);

                        dblCurrentContentHeight += clsRect.Height;
                    }
                    else
                    {
                        // Switch rows are not refreshed here; their settings were applied in
                        // DataRefresh, and only their fixed height is read.
                        Double dblItemHeight = clsItemData.SwitchItemControl.FixedHeightGet();

                        SRect clsRect = new SRect(clsSizes.ItemListMargin, dblCurrentContentHeight, dblCurrentContentWidth, dblItemHeight);
                        clsItemData.SwitchItemControl.SizeAndPositionSet(clsRect);
                        clsItemData.SwitchItemControl.Resize(clsRect.Width, clsRect.Height);

                        dblCurrentContentHeight += clsRect.Height;
                    }
                }

                // Раздвигаем контрол контента и даем возможность прокрутить последний элемент только в случае, если элементов больше чем занимают по высоте.
                if (mblnIsScrollable)
                {
                    // In scroll mode the document and content container get the total content
                    // height, so the viewer can scroll when it exceeds iHeight. In the
                    // non-scrolling layout the items sit directly in this control and nothing more
                    // is sized here.
                    mclsScrollViewer.DocumentSizeSet(iWidth, dblCurrentContentHeight);

                    mclsContentContainer.SizeAndPositionSet(0, 0, iWidth, dblCurrentContentHeight);
                }
            }
            catch (Exception exception)
            {
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, this, exception, iWidth, iHeight);
            }
        }

        /// <summary>
        /// Возвращает параметры внешнего вида кнопки.
        /// </summary>
        /// <param name="iData">Данные для формирования пользовательского интерфейса навигатора.</param>
        private SNavigatorButtonItemSkinSettings ButtonSkinSettingsGet(SNavigatorSkinItemData iData)
        {
            try
            {
                // Builds the caption and optional progress indicator for one button item in three
                // steps. The item state is translated into an icon state, then the item type
                // chooses caption, icon and indicator flags, and finally a Complete indicator gets
                // a full arc. An unrecognised state or type is raised through the exception
                // service, and the catch returns the default value.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Internal, this, iData);

                SNavigatorButtonItemSkinSettings clsResult = new SNavigatorButtonItemSkinSettings();

                // Получение всех размеров (иконки, текст и т.д).
                SNavigatorSkinSizes clsSizes = CSizeProvider.NavigatorSkinSizes2Get();

                // Stays null when the item has no button data or no state, and is then passed as
                // null to the icon lookups below.
                IconStatesEnum? enmIconState = null;

                // A direct cast: null custom data passes through as null, while data of another
                // type throws. The types below that read its fields expect it to be present.
                SNavigatorSkinItemButtonData clsItemButtonData = ((SNavigatorSkinItemButtonData)iData.CustomSkinItemData);
                
                if ((clsItemButtonData != null) && (clsItemButtonData.State != null))
                {
                    // State to icon: Complete gives Complete, Wait gives Disabled, Unfulfil gives
                    // Unfulfil, and Error, Enabled, IsNew and UnavailableButExpandableNow all give
                    // Normal.
                    switch (clsItemButtonData.State.Value)
                    {
                        case NavigatorItemStatesEnum.Complete:
                        {
                            enmIconState = IconStatesEnum.Complete;

                            break;
                        }

                        case NavigatorItemStatesEnum.Error:
                        {
                            enmIconState = IconStatesEnum.Normal;

                            break;
                        }

                        case NavigatorItemStatesEnum.Wait:
                        {
                            enmIconState = IconStatesEnum.Disabled;

                            break;
                        }

                        case NavigatorItemStatesEnum.Unfulfil:
                        {
                            enmIconState = IconStatesEnum.Unfulfil;

                            break;
                        }

                        // An item not yet started (the lesson and exam pages' NONE) shows the
                        // normal icon, as in the v3 navigator.
                        case NavigatorItemStatesEnum.Enabled:
                        {
                            enmIconState = IconStatesEnum.Normal;

                            break;
                        }

                        // The cabinet's message not read yet and its update item not answered yet
                        // show the normal icon too.
                        case NavigatorItemStatesEnum.IsNew:
                        case NavigatorItemStatesEnum.UnavailableButExpandableNow:
                        {
                            enmIconState = IconStatesEnum.Normal;

                            break;
                        }

                        default:
                        {
                            // Any other state ends the method here, before a type is looked at.
                            CExceptionService.SystemExceptionThrow("Нераспознанное состояние элемента.", "Состояние элемента", clsItemButtonData.State.Value);

                            break;
                        }
                    }
                }

                // Types that only set a caption leave IndicatorSettings unset, so the Complete
                // rule at the end skips them.
                switch (iData.Type)
                {
                    case NavigatorItemTypesEnum.CONNECTIONCODEGET:
                    {
                        clsResult.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_CODEGET;

                        break;
                    }
                
                    case NavigatorItemTypesEnum.CONNECTIONCODEINPUT:
                    {
                        clsResult.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_INPUTCODE;

                        break;
                    }
                
                    case NavigatorItemTypesEnum.DEVICESYNC:
                    {
                        clsResult.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_DEVICESSYNC;

                        break;
                    }
                
                    case NavigatorItemTypesEnum.PURCHASERESTORE:
                    {
                        clsResult.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_PURCHASERESTORE;

                        break;
                    }
                
                    case NavigatorItemTypesEnum.SYNOPSIS:
                    {
                        // SYNOPSIS shows the StartExam icon with border and arc. Its indicator
                        // state falls back to Wait when the item carries no state.
                        clsResult.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_SYNOPSIS_2;

                        clsResult.IndicatorSettings = new SNavigatorIndicatorSkinSettings();

                        clsResult.IndicatorSettings.HasIcon = true;

                        clsResult.IndicatorSettings.HasBorder = true;

                        clsResult.IndicatorSettings.HasArc = true;

                        clsResult.IndicatorSettings.IconSettings = CGraphicProvider.SvgSettingsGet(IconTypesEnum.StartExam, enmIconState);

                        clsResult.IndicatorSettings.IconSize = clsSizes.IconSizes[IconTypesEnum.StartExam];

                        clsResult.IndicatorSettings.IndicatorState = clsItemButtonData.State.GetValueOrDefault(NavigatorItemStatesEnum.Wait);

                        break;
                    }
                
                    case NavigatorItemTypesEnum.DICTIONARY:
                    {
                        // DICTIONARY shows IndicatorCaption as text inside a bordered arc filled
                        // to Percent, with no icon.
                        clsResult.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_DICTIONARY_2;

                        clsResult.IndicatorSettings = new SNavigatorIndicatorSkinSettings();

                        clsResult.IndicatorSettings.HasIcon = false;

                        clsResult.IndicatorSettings.HasText = true;

                        clsResult.IndicatorSettings.Text = clsItemButtonData.IndicatorCaption;

                        clsResult.IndicatorSettings.HasArc = true;

                        clsResult.IndicatorSettings.HasBorder = true;

                        clsResult.IndicatorSettings.Sector = clsItemButtonData.Percent;

                        clsResult.IndicatorSettings.IndicatorState = clsItemButtonData.State.GetValueOrDefault(NavigatorItemStatesEnum.Wait);

                        // With a grade, marks below Three switch on the alternative appearance.
                        // Without a grade but with Percent above 0, text is shown only if a
                        // caption exists, and the state is forced to Wait, which also keeps the
                        // final Complete rule from filling the arc.
                        if (clsItemButtonData.Grade != null)
                        {
                            clsResult.IndicatorSettings.UseAlternativeAppearance = clsItemButtonData.Grade.Value < MarksEnum.Three;
                        }
                        else if (clsItemButtonData.Percent > 0)
                        {
                            clsResult.IndicatorSettings.HasText = (clsItemButtonData.IndicatorCaption != null);

                            clsResult.IndicatorSettings.IndicatorState = NavigatorItemStatesEnum.Wait;
                        }

                        break;
                    }
                
                    case NavigatorItemTypesEnum.FirstLevelNavigatorItem:
                    {
                        // A course of the root page: its own caption, and its progress (learning
                        // or download) as the arc.
                        clsResult.Caption = clsItemButtonData.Caption;

                        clsResult.IndicatorSettings = new SNavigatorIndicatorSkinSettings();

                        clsResult.IndicatorSettings.HasArc = true;

                        clsResult.IndicatorSettings.HasBorder = true;

                        clsResult.IndicatorSettings.Sector = clsItemButtonData.Percent;

                        clsResult.IndicatorSettings.IndicatorState = clsItemButtonData.State.GetValueOrDefault(NavigatorItemStatesEnum.Wait);

                        break;
                    }
                
                    case NavigatorItemTypesEnum.TASK:
                    {
                        // TASK follows exactly the DICTIONARY rules, including the grade and
                        // progress cases, with its own caption.
                        clsResult.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_TASKS_2;

                        clsResult.IndicatorSettings = new SNavigatorIndicatorSkinSettings();

                        clsResult.IndicatorSettings.HasIcon = false;

                        clsResult.IndicatorSettings.HasText = true;

                        clsResult.IndicatorSettings.Text = clsItemButtonData.IndicatorCaption;

                        clsResult.IndicatorSettings.HasArc = true;

                        clsResult.IndicatorSettings.HasBorder = true;

                        clsResult.IndicatorSettings.Sector = clsItemButtonData.Percent;

                        clsResult.IndicatorSettings.IndicatorState = clsItemButtonData.State.GetValueOrDefault(NavigatorItemStatesEnum.Wait);

                        if (clsItemButtonData.Grade != null)
                        {
                            clsResult.IndicatorSettings.UseAlternativeAppearance = clsItemButtonData.Grade.Value < MarksEnum.Three;
                        }
                        else if (clsItemButtonData.Percent > 0)
                        {
                            clsResult.IndicatorSettings.HasText = (clsItemButtonData.IndicatorCaption != null);

                            clsResult.IndicatorSettings.IndicatorState = NavigatorItemStatesEnum.Wait;
                        }

                        break;
                    }
                
                    case NavigatorItemTypesEnum.EXAMBEGIN:
                    {
                        // EXAMBEGIN always uses the Unfulfil indicator state, whatever the item's
                        // state. Only the icon follows the mapped icon state.
                        clsResult.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_EXAM_BEGIN;

                        clsResult.IndicatorSettings = new SNavigatorIndicatorSkinSettings();

                        clsResult.IndicatorSettings.HasIcon = true;

                        clsResult.IndicatorSettings.HasBorder = true;

                        clsResult.IndicatorSettings.IconSettings = CGraphicProvider.SvgSettingsGet(IconTypesEnum.National, enmIconState);

                        clsResult.IndicatorSettings.IconSize = clsSizes.IconSizes[IconTypesEnum.National];

                        clsResult.IndicatorSettings.IndicatorState = NavigatorItemStatesEnum.Unfulfil;

                        break;
                    }
                
                    case NavigatorItemTypesEnum.LOGIN:
                    {
                        clsResult.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_SIGNIN;

                        break;
                    }
                
                    case NavigatorItemTypesEnum.MESSAGES:
                    {
                        clsResult.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_MESSAGES;

                        clsResult.IndicatorSettings = new SNavigatorIndicatorSkinSettings();

                        // MESSAGES shows Counter as plain text, with no icon and no border; the
                        // cast again expects button data.
                        clsResult.IndicatorSettings.Text = ((SNavigatorSkinItemButtonData)iData.CustomSkinItemData).Counter.ToString();

                        clsResult.IndicatorSettings.HasIcon = false;

                        clsResult.IndicatorSettings.HasBorder = false;
                        
                        clsResult.IndicatorSettings.HasText = true;

                        break;
                    }
                
                    case NavigatorItemTypesEnum.STATISTICS:
                    {
                        // STATISTICS shows the Average icon without a border. Its indicator state
                        // is not set here.
                        clsResult.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_STATISTICS;

                        clsResult.IndicatorSettings = new SNavigatorIndicatorSkinSettings();

                        clsResult.IndicatorSettings.HasIcon = true;

                        clsResult.IndicatorSettings.HasBorder = false;

                        clsResult.IndicatorSettings.IconSettings = CGraphicProvider.SvgSettingsGet(IconTypesEnum.Average, enmIconState);

                        clsResult.IndicatorSettings.IconSize = clsSizes.IconSizes[IconTypesEnum.Average];

                        break;
                    }
                
                    case NavigatorItemTypesEnum.WITHSERVERSYNC:
                    {
                        clsResult.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_WITHSERVERSYNC;

                        break;
                    }
                
                    case NavigatorItemTypesEnum.LOGOUT:
                    {
                        clsResult.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_SIGNOUT;

                        break;
                    }
                
                    case NavigatorItemTypesEnum.REGISTER:
                    {
                        clsResult.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_USERREGISTER;

                        break;
                    }
                
                    case NavigatorItemTypesEnum.APPSECONDARY:
                    {
                        // APPSECONDARY, APPASSISTANT, APPCONFIGURATOR and INPUTMESSAGES take their
                        // caption from the item data.
                        clsResult.Caption = ((SNavigatorSkinItemButtonData)iData.CustomSkinItemData).Caption;

                        break;
                    }
                
                    case NavigatorItemTypesEnum.APPASSISTANT:
                    {
                        clsResult.Caption = ((SNavigatorSkinItemButtonData)iData.CustomSkinItemData).Caption;

                        break;
                    }
                
                    case NavigatorItemTypesEnum.APPCONFIGURATOR:
                    {
                        clsResult.Caption = ((SNavigatorSkinItemButtonData)iData.CustomSkinItemData).Caption;

                        break;
                    }
                
                    case NavigatorItemTypesEnum.INPUTMESSAGES:
                    {
                        clsResult.Caption = ((SNavigatorSkinItemButtonData)iData.CustomSkinItemData).Caption;

                        // INPUTMESSAGES and APPUPDATE read State.Value directly, so these items
                        // must carry a state. The Mail icon is used for Complete and NotMail for
                        // any other state.
                        clsResult.State = ((SNavigatorSkinItemButtonData)iData.CustomSkinItemData).State.Value;

                        clsResult.IndicatorSettings = new SNavigatorIndicatorSkinSettings();

                        clsResult.IndicatorSettings.HasIcon = true;

                        clsResult.IndicatorSettings.HasBorder = false;

                        clsResult.IndicatorSettings.IndicatorState = clsItemButtonData.State.Value;

                        if (clsItemButtonData.State.Value == NavigatorItemStatesEnum.Complete)
                        {
                            clsResult.IndicatorSettings.IconSettings = CGraphicProvider.SvgSettingsGet(IconTypesEnum.Mail, enmIconState);

                            clsResult.IndicatorSettings.IconSize = clsSizes.IconSizes[IconTypesEnum.Mail];
                        }
                        else
                        {
                            clsResult.IndicatorSettings.IconSettings = CGraphicProvider.SvgSettingsGet(IconTypesEnum.NotMail, enmIconState);

                            clsResult.IndicatorSettings.IconSize = clsSizes.IconSizes[IconTypesEnum.NotMail];
                        }

                        break;
                    }
                
                    case NavigatorItemTypesEnum.APPUPDATE:
                    {
                        clsResult.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_UPDATE_MESSAGE;

                        clsResult.State = ((SNavigatorSkinItemButtonData)iData.CustomSkinItemData).State.Value;

                        clsResult.IndicatorSettings = new SNavigatorIndicatorSkinSettings();

                        clsResult.IndicatorSettings.HasIcon = true;

                        clsResult.IndicatorSettings.HasBorder = false;

                        clsResult.IndicatorSettings.IndicatorState = clsItemButtonData.State.Value;

                        if (clsItemButtonData.State.Value == NavigatorItemStatesEnum.Complete)
                        {
                            clsResult.IndicatorSettings.IconSettings = CGraphicProvider.SvgSettingsGet(IconTypesEnum.Mail, enmIconState);

                            clsResult.IndicatorSettings.IconSize = clsSizes.IconSizes[IconTypesEnum.Mail];
                        }
                        else
                        {
                            clsResult.IndicatorSettings.IconSettings = CGraphicProvider.SvgSettingsGet(IconTypesEnum.NotMail, enmIconState);

                            clsResult.IndicatorSettings.IconSize = clsSizes.IconSizes[IconTypesEnum.NotMail];
                        }

                        break;
                    }
                
                    case NavigatorItemTypesEnum.ABOUT:
                    {
                        clsResult.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_ABOUT;

                        break;
                    }
                
                    case NavigatorItemTypesEnum.APPREMOVE:
                    {
                        clsResult.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_ADREMOVE;

                        break;
                    }
                
                    default:
                    {
                        // Any type without a case here is reported as unsupported.
                        CExceptionService.SystemExceptionThrow("Тип элемента навигатора не поддерживается.", "Тип элемента", iData.Type);

                        break;
                    }
                }

                // The closing rule: a Complete indicator always gets Sector 1, overriding whatever
                // Percent was copied earlier.
                if (clsResult.IndicatorSettings != null)
                {
                    if (clsResult.IndicatorSettings.IndicatorState == NavigatorItemStatesEnum.Complete)
                    {
                        clsResult.IndicatorSettings.Sector = 1;
                    }
                }

                return clsResult;
            }
            catch (Exception exception)
            {
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Internal, this, exception, iData);

                return default(SNavigatorButtonItemSkinSettings);
            }
        }

        /// <summary>
        /// Возвращает параметры внешнего вида переключателя.
        /// </summary>
        /// <param name="iData">Данные для формирования пользовательского интерфейса навигатора.</param>
        private SNavigatorSwitchItemSettings SwitchItemSettingsGet(SNavigatorSkinItemData iData)
        {
            try
            {
                // Builds switch-row settings: SwitchState and Enabled are copied from the
                // descriptor, and the caption is chosen by the five setting types that DataRefresh
                // routes to switches. Any other type is reported, and the catch returns the
                // default value.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Internal, this, iData);

                SNavigatorSwitchItemSettings clsResult = new SNavigatorSwitchItemSettings();

                // Получение всех размеров (иконки, текст и т.д).
                SNavigatorSkinSizes clsSizes = CSizeProvider.NavigatorSkinSizes2Get();

                // A direct cast: the custom data must be switch data, the same type
                // SwitchItemControl_OnValueChange writes the new state into.
                SNavigatorSkinItemSwitchData clsItemSwitchData = (SNavigatorSkinItemSwitchData)iData.CustomSkinItemData;

                clsResult.SwitchState = clsItemSwitchData.SwitchState;

                clsResult.Enabled = iData.Enabled;

                switch (iData.Type)
                {
                    case NavigatorItemTypesEnum.SETTINGS_AUTO_GOTO_NEXT_QUESTION:
                    {
                        clsResult.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_SETTINGS_AUTO_GOTO_NEXT_TASK;

                        break;
                    }
                
                    case NavigatorItemTypesEnum.SETTINGS_SAY_ANSWER:
                    {
                        clsResult.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_SETTINGS_SAY_ANSWER;

                        break;
                    }
                
                    case NavigatorItemTypesEnum.SETTINGS_SAY_ANSWER_COUNT:
                    {
                        clsResult.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_SETTINGS_SAY_ANSWER_COUNT;

                        break;
                    }

                    case NavigatorItemTypesEnum.SETTINGS_USE_CONTRACTION:
                    {
                        clsResult.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_SETTINGS_USE_CONTRACTION;

                        break;
                    }

                    case NavigatorItemTypesEnum.SETTINGS_HAPTIC_FEEDBACK:
                    {
                        clsResult.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_SETTINGS_HAPTIC_FEEDBACK;

                        break;
                    }

                    default:
                    {
                        CExceptionService.SystemExceptionThrow("Тип элемента навигатора не поддерживается.", "Тип элемента", iData.Type);

                        break;
                    }
                }

                return clsResult;
            }
            catch (Exception exception)
            {
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Internal, this, exception, iData);

                return default(SNavigatorSwitchItemSettings);
            }
        }

        /// <summary>
        /// Возвращает текущие данные о пунктах навигатора.
        /// </summary>
        /// <param name="iButtonItems">Пункты навигатора-кнопки.</param>
        /// <param name="iSwitchItems">Пункты навигатора-переключатели.</param>
        private List<SNavigatorItemData> CurrentItemsGet(Dictionary<XAButton1.UCButton, SNavigatorItemData> iButtonItems, Dictionary<UCNavigatorSwitchItem, SNavigatorItemData> iSwitchItems)
        {
            try
            {
                // Collects the entries that still hold a descriptor, buttons first and then
                // switches. This order carries no meaning; Resize sorts the result by Position.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Internal, this, iButtonItems, iSwitchItems);

                List<SNavigatorItemData> lstResult = new List<SNavigatorItemData>();

                foreach (SNavigatorItemData clsItemData in iButtonItems.Values)
                {
                    if (clsItemData.NavigatorSkinItemData != null)
                    {
                        lstResult.Add(clsItemData);
                    }
                }

                foreach (SNavigatorItemData clsItemData in iSwitchItems.Values)
                {
                    if (clsItemData.NavigatorSkinItemData != null)
                    {
                        lstResult.Add(clsItemData);
                    }
                }

                return lstResult;
            }
            catch (Exception exception)
            {
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Internal, this, exception, iButtonItems, iSwitchItems);

                return default(List<SNavigatorItemData>);
            }
        }

        /// <summary>
        /// Возвращает гарантированное фиксированное значение ширины, которая определена вне объекта пользовательского интерфейса.
        /// </summary>
        public override Boolean IsFixedWidth()
        {
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, this);

                // Width is never fixed here, which matches FixedWidthGet returning 0.
                return false;
            }
            catch (Exception exception)
            {
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, this, exception);

                return default(Boolean);
            }
        }

        /// <summary>
        /// Возвращает гарантированное фиксированное значение высоты, которая определена вне объекта пользовательского интерфейса.
        /// </summary>
        public override Boolean IsFixedHeight()
        {
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, this);

                // Height counts as fixed only in the non-scrolling layout, where it is the summed
                // height of the visible rows and filler.
                return !mblnIsScrollable;
            }
            catch (Exception exception)
            {
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, this, exception);

                return default(Boolean);
            }
        }

        /// <summary>
        /// Возвращает фиксированное значение высоты.
        /// </summary>
        /// <param name="iWidth">Ширина.</param>
        public override Double FixedHeightGet(Double iWidth)
        {
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, this, iWidth);

                // In scroll mode there is no fixed height and 0 is returned; MinHeightGet defers
                // to the scroll viewer instead.
                if (!mblnIsScrollable)
                {
                    return InternalFixedHeightGet(iWidth);
                }

                return 0;
            }
            catch (Exception exception)
            {
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, this, exception, iWidth);

                return default(Double);
            }
        }

        /// <summary>
        /// Возвращает минимальное значение высоты.
        /// </summary>
        /// <param name="iWidth">Ширина.</param>
        public override Double MinHeightGet(Double iWidth)
        {
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, this, iWidth);

                if (mblnIsScrollable)
                {
                    // The scroll viewer's own minimum is used, so the navigator can be shorter
                    // than its content.
                    return mclsScrollViewer.MinHeightGet();
                }
                else
                {
                    return InternalFixedHeightGet(iWidth);
                }
            }
            catch (Exception exception)
            {
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, this, exception, iWidth);

                return default(Double);
            }
        }

        /// <summary>
        /// Возвращает минимальное значение ширины.
        /// </summary>
        public override Double MinWidthGet()
        {
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, this);

                // The result is the widest minimum width among visible buttons, visible switches
                // and, when HasFiller is set, the filler; margins and scrollbar are not added.
                // Example: visible widths 120 and 150 with a filler of 100 give 150, and empty
                // pools with no filler give 0.
                Double dblResult = 0;

                foreach (SNavigatorItemData clsNavigatorItemData in mdicButtonItems.Values)
                {
                    if (clsNavigatorItemData.ButtonItemControl.Visible)
                    {
                        dblResult = Math.Max(dblResult, clsNavigatorItemData.ButtonItemControl.MinWidthGet());
                    }
                }

                foreach (SNavigatorItemData clsNavigatorItemData in mdicSwitchItems.Values)
                {
                    if (clsNavigatorItemData.SwitchItemControl.Visible)
                    {
                        dblResult = Math.Max(dblResult, clsNavigatorItemData.SwitchItemControl.MinWidthGet());
                    }
                }

                if (mclsNavigatorSkinData != null && mclsNavigatorSkinData.HasFiller)
                {
                    dblResult = Math.Max(dblResult, mclsFiller.MinWidthGet());
                }

                return dblResult;                
            }
            catch (Exception exception)
            {
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, this, exception);

                return default(Double);
            }
        }

        /// <summary>
        /// Возвращает фиксированное значение ширины.
        /// </summary>
        public override Double FixedWidthGet()
        {
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, this);

                return 0;
            }
            catch (Exception exception)
            {
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, this, exception);

                return default(Double);
            }
        }

        /// <summary>
        /// Возвращает суммарную высоту видимых пунктов навигатора и записи заполнения.
        /// </summary>
        /// <param name="iWidth">Ширина.</param>
        private Double InternalFixedHeightGet(Double iWidth)
        {
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Internal, this, iWidth);

                // Sums the fixed heights of visible buttons and switches, plus the filler when
                // HasFiller is set. Hidden surplus controls from DataRefresh do not count.
                // Example: buttons of 48 and 56, a switch of 44 and a filler of 40 give 188.
                Double dblResult = 0;

                foreach (SNavigatorItemData clsNavigatorItemData in mdicButtonItems.Values)
                {
                    if (clsNavigatorItemData.ButtonItemControl.Visible)
                    {
                        dblResult += clsNavigatorItemData.ButtonItemControl.FixedHeightGet();
                    }
                }

                foreach (SNavigatorItemData clsNavigatorItemData in mdicSwitchItems.Values)
                {
                    if (clsNavigatorItemData.SwitchItemControl.Visible)
                    {
                        dblResult += clsNavigatorItemData.SwitchItemControl.FixedHeightGet();
                    }
                }

                if (mclsNavigatorSkinData != null && mclsNavigatorSkinData.HasFiller)
                {
                    dblResult += mclsFiller.FixedHeightGet();
                }

                return dblResult;
            }
            catch (Exception exception)
            {
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Internal, this, exception, iWidth);

                return default(Double);
            }
        }

        /// <summary>
        /// Обработчик события возникает при возникновении исключительной ситуации вызванной использованием объекта.
        /// </summary>
        /// <param name="iSender">Инициатор исключительной ситуации.</param>
        /// <param name="iException">Исключительная ситуация возникшая в инициаторе.</param>
        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Handler, this, iSender, iException);

                // The child's exception is passed to this object's own handling through
                // OnErrorOccurredNotIsolationHandle.
                CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
            }
            catch (Exception exception)
            {
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Handler, this, exception, iSender, iException);
            }
        }

        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ChildObjectsDisposeMethod, this);

                // The pools, then the filler, are disposed and each reference cleared afterwards.
                CExceptionService.ObjectDispose(mdicButtonItems, true);
                mdicButtonItems = null;

                CExceptionService.ObjectDispose(mdicSwitchItems, true);
                mdicSwitchItems = null;

                CExceptionService.ObjectDispose(mclsFiller, true);
                mclsFiller = null;

                // The scroll viewer exists only in scroll mode, and only there is the content
                // container a separate object. In the other layout it refers to this control, so
                // it is not disposed here.
                if (mclsScrollViewer != null)
                {
                    CExceptionService.ObjectDispose(mclsScrollViewer, true);
                    mclsScrollViewer = null;

                    CExceptionService.ObjectDispose(mclsContentContainer, true);
                    mclsContentContainer = null;
                }
            }
            catch (Exception exception)
            {
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ChildObjectsDisposeMethod, this, exception);
            }
        }

        #endregion Открытые методы
    }
}
