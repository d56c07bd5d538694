/*
 * Builds a vertical menu of tappable buttons and on/off switch rows from a list of navigator
 * items, with an optional filler element on top. DataRefresh maps each incoming item onto a pooled
 * control: existing buttons and switches are reused in sorted order, missing ones are created and
 * stored in two dictionaries keyed by control, and leftovers are hidden with their item cleared.
 * Resize then stacks the controls that have an item, ordered by position, below the filler, and
 * the height and width queries sum or take the maximum over visible controls. Taps and switch
 * changes are looked up in the dictionaries and reported through OnClickInvoke with the item data.
 * Until DataRefresh has run, the dictionaries are empty and Resize places only the filler, if any.
 */
using GalroRio;
using AIPortableService2;
using PGLocalizationConstManager1;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using PGPortableUISettingsProvider2;
using System;
using System.Collections.Generic;
using XAButton1;
using Xamarin.Forms;

namespace PGXamarinNavigatorSkin3
{
	/// <summary>
	/// Besides the skin overrides, it implements IChildObjectsDisposeMethod so that both control
	/// dictionaries and the filler are disposed through ChildObjectsDispose.
	/// </summary>
	public class UCNavigatorSkin: ANavigatorSkin, IChildObjectsDisposeMethod
    {
        /// <summary>
        /// Pool of button controls, keyed by the control so a tap event can find its wrapper.
        /// Entries are added in DataRefresh and kept; unused buttons are hidden and their item
        /// cleared rather than removed.
        /// </summary>
        Dictionary<UCButton, SNavigatorItemData> mdicButtonItems;
        /// <summary>
        /// Pool of switch rows, keyed by the control so OnValueChange can find the wrapper whose
        /// item data must receive the new state. Like the button pool, it is only grown, with
        /// surplus entries hidden.
        /// </summary>
        Dictionary<UCNavigatorSwitchItem, SNavigatorItemData> mdicSwitchItems;
        /// <summary>
        /// Filler shown above all items when the current data has HasFiller; it is the first child
        /// appended and starts hidden.
        /// </summary>
        UCFiller mclsFiller;
        /// <summary>
        /// Data from the last DataRefresh call; it is null before the first call, which is why
        /// Resize and the size queries check it before reading HasFiller.
        /// </summary>
        SNavigatorSkinData mclsNavigatorSkinData;

        public UCNavigatorSkin()
        {
            mdicButtonItems = new Dictionary<UCButton, SNavigatorItemData>();

            mdicSwitchItems = new Dictionary<UCNavigatorSwitchItem, SNavigatorItemData>();

            // The filler is appended before any item control, and its errors go through the same
            // handler as those of the item controls.
            mclsFiller = new UCFiller();
            ChildAppend(mclsFiller);
            mclsFiller.OnErrorOccurred += Handler_OnErrorOccurred;
            mclsFiller.Visible = false;
        }

        /// <summary>
        /// Reports the item currently assigned to the tapped button, so a reused button reports
        /// whatever item DataRefresh gave it last.
        /// </summary>
        void Button_OnButtonTap(UCButton iSender)
        {
            OnClickInvoke(mdicButtonItems[iSender].NavigatorSkinItemData);
        }

        /// <summary>
        /// Orders wrappers with an assigned item first, by Position, and unassigned (null) ones
        /// last. Example: positions 3, null, 1 sort to 1, 3, null. DataRefresh uses this order so
        /// that, when reusing controls, those that were already shown are taken in position order
        /// before hidden ones.
        /// </summary>
        int NavigatorItemsByPositionAndVisibleCompare (SNavigatorItemData iFirstValue, SNavigatorItemData iSecondValue)
        {
            if (iFirstValue.NavigatorSkinItemData == null)
            {
                if (iSecondValue.NavigatorSkinItemData == null)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                if (iSecondValue.NavigatorSkinItemData == null)
                {
                    return -1;
                }
                else
                {
                    return iFirstValue.NavigatorSkinItemData.Position.CompareTo(iSecondValue.NavigatorSkinItemData.Position);
                }
            }
        }

        /// <summary>
        /// Assigns items to pooled controls, creating controls only when the pool of that kind runs
        /// short. Example: 4 pooled buttons and 2 button items reuse the first two sorted buttons
        /// and hide the other two; 0 pooled switches and 3 switch items create three switches.
        /// </summary>
        public override void DataRefresh(SNavigatorSkinData iData)
        {
            try
            {
                // The reference is stored, not a copy, so the in-place sort of Items below
                // reorders the caller's list too. The filler settings are applied here even though
                // its visibility is decided later in Resize.
                mclsNavigatorSkinData = iData;
                mclsFiller.SettingsApply(iData.HasFillerBorder);
                // сортировка кнопок
                List<SNavigatorItemData> lstButtonItemsByPositionAndVisible = new List<SNavigatorItemData>(mdicButtonItems.Values);
                // Sorting the pool snapshots gives a stable pairing: the k-th button item in
                // position order takes the k-th button in the sorted pool.
                lstButtonItemsByPositionAndVisible.Sort(NavigatorItemsByPositionAndVisibleCompare);
                // сортировка переключателей
                List<SNavigatorItemData> lstSwitchItemsByPositionAndVisible = new List<SNavigatorItemData>(mdicSwitchItems.Values);
                lstSwitchItemsByPositionAndVisible.Sort(NavigatorItemsByPositionAndVisibleCompare);

                // сортировка кнопок и переключателей по позиции
                mclsNavigatorSkinData.Items.Sort(delegate(SNavigatorSkinItemData iFirstValue, SNavigatorSkinItemData iSecondValue) {
                        return iFirstValue.Position.CompareTo(iSecondValue.Position);
                    });


                // Count how many pooled controls of each kind have been used; after the loop they
                // are the index of the first leftover control.
                int intButtonIndex = 0;
                int intSwitchIndex = 0;

                foreach (SNavigatorSkinItemData clsNavigatorSkinItemData in mclsNavigatorSkinData.Items)
                {
                    // These five settings types become switch rows; every other type becomes a
                    // button, and ButtonSkinSettingsGet raises an error for types it does not
                    // list.
                    if (clsNavigatorSkinItemData.Type == NavigatorItemTypesEnum.SETTINGSITEM_AUTO_GOTO_NEXT_TASK ||
                        clsNavigatorSkinItemData.Type == NavigatorItemTypesEnum.SETTINGSITEM_SAY_ANSWER ||
                        clsNavigatorSkinItemData.Type == NavigatorItemTypesEnum.SETTINGSITEM_SAY_ANSWER_COUNT ||
                        clsNavigatorSkinItemData.Type == NavigatorItemTypesEnum.SETTINGSITEM_USE_CONTRACTION ||
                        clsNavigatorSkinItemData.Type == NavigatorItemTypesEnum.SETTINGSITEM_HAPTIC_FEEDBACK)
                    {
                        SNavigatorItemData clsSwitchItemData;
                        bool blnCreate = false;
                        // Reuse path: the wrapper keeps its control and event subscriptions, only
                        // the item changes, and the control is made visible again in case an
                        // earlier refresh hid it.
                        if (intSwitchIndex < lstSwitchItemsByPositionAndVisible.Count)
                        {
                            clsSwitchItemData = lstSwitchItemsByPositionAndVisible[intSwitchIndex];
                            clsSwitchItemData.NavigatorSkinItemData = clsNavigatorSkinItemData;
                            clsSwitchItemData.SwitchItemControl.Visible = true;
                        }
                        else
                        {
                            // Create path: the wrapper, control, handlers and dictionary entry are
                            // set up once here; the control becomes a child only after its
                            // settings are applied, below.
                            clsSwitchItemData = new SNavigatorItemData();
                            clsSwitchItemData.NavigatorSkinItemData = clsNavigatorSkinItemData;

                            UCNavigatorSwitchItem clsNavigatorSwitchItem = new UCNavigatorSwitchItem();
                            clsSwitchItemData.SwitchItemControl = clsNavigatorSwitchItem;
                            clsSwitchItemData.SwitchItemControl.OnErrorOccurred += Handler_OnErrorOccurred;
                            clsSwitchItemData.SwitchItemControl.OnValueChange += SwitchItemControl_OnValueChange;
                            mdicSwitchItems.Add(clsSwitchItemData.SwitchItemControl, clsSwitchItemData);

                            blnCreate = true;
                        }
                        SNavigatorSwitchItemSettings clsNavigatorSwitchItemSettings = SwitchItemSettingsGet(clsNavigatorSkinItemData);
                        // Reference comparison with the first sorted item; Items cannot be empty
                        // here because the loop is running over it.
                        if (clsNavigatorSkinItemData == mclsNavigatorSkinData.Items[0])
                        {
                            clsNavigatorSwitchItemSettings.IsFirst = true;
                        }
                        clsSwitchItemData.SwitchItemControl.SettingsApply(clsNavigatorSwitchItemSettings);

                        if (blnCreate)
                        {
                            ChildAppend(clsSwitchItemData.SwitchItemControl);
                        }

                        intSwitchIndex++;
                    }
                    else
                    {
                        SNavigatorItemData clsButtonItemData;
                        bool blnCreate = false;
                        // Button reuse path, same scheme as for switches: a pooled button takes
                        // the new item and is made visible.
                        if (intButtonIndex < lstButtonItemsByPositionAndVisible.Count)
                        {
                            clsButtonItemData = lstButtonItemsByPositionAndVisible[intButtonIndex];
                            clsButtonItemData.NavigatorSkinItemData = clsNavigatorSkinItemData;
                            clsButtonItemData.ButtonItemControl.Visible = true;
                        }
                        else
                        {
                            // New button: wrapper, tap and error handlers and dictionary entry are
                            // created here, and the full button settings are applied before it is
                            // appended.
                            clsButtonItemData = new SNavigatorItemData();
                            clsButtonItemData.NavigatorSkinItemData = clsNavigatorSkinItemData;

                            UCButton clsButton = new UCButton();
                            clsButtonItemData.ButtonItemControl = clsButton;
                            clsButtonItemData.ButtonItemControl.OnErrorOccurred += Handler_OnErrorOccurred;
                            clsButtonItemData.ButtonItemControl.OnButtonTap += Button_OnButtonTap;
                            mdicButtonItems.Add(clsButtonItemData.ButtonItemControl, clsButtonItemData);

                            blnCreate = true;
                        }
                        SNavigatorButtonItemSkinSettings clsNavigatorButtonItemSkinSettings = ButtonSkinSettingsGet(clsNavigatorSkinItemData);
                        if (clsNavigatorSkinItemData == mclsNavigatorSkinData.Items[0])
                        {
                            clsNavigatorButtonItemSkinSettings.IsFirst = true;
                        }

                        // A new button gets complete SButtonSettings, including a skin manager
                        // built from the item settings, while a reused button only receives the
                        // new item settings through ContentRefresh.
                        if (blnCreate)
                        {
                            SButtonSettings clsButtonSettings = new SButtonSettings();
                            clsButtonSettings.ButtonType = ButtonTypesEnum.FULL;
                            clsButtonSettings.IsEnabled = true;
                            // The skin manager class is named by assembly and type strings
                            // together with the item settings, so these strings have to follow any
                            // rename of that class or assembly.
                            clsButtonSettings.SkinManager = new SDynamicReference("PGXamarinNavigatorSkin3", "PGXamarinNavigatorSkin3.CNavigatorButtonItemSkinManager", clsNavigatorButtonItemSkinSettings);
                            clsButtonItemData.ButtonItemControl.SettingsApply(clsButtonSettings);

                            ChildAppend(clsButtonItemData.ButtonItemControl);
                        }
                        else
                        {
                            clsButtonItemData.ButtonItemControl.ContentRefresh(clsNavigatorButtonItemSkinSettings);
                        }

                        intButtonIndex++;
                    }
                }


                // выключить лишние кнопки
                for (int intIndex = intButtonIndex; intIndex <= lstButtonItemsByPositionAndVisible.Count - 1; intIndex++)
                {
                    lstButtonItemsByPositionAndVisible[intIndex].NavigatorSkinItemData = null;
                    lstButtonItemsByPositionAndVisible[intIndex].ButtonItemControl.Visible = false;
                }

                // выключить лишние свитчи
                for (int intIndex = intSwitchIndex; intIndex <= lstSwitchItemsByPositionAndVisible.Count - 1; intIndex++)
                {
                    lstSwitchItemsByPositionAndVisible[intIndex].NavigatorSkinItemData = null;
                    lstSwitchItemsByPositionAndVisible[intIndex].SwitchItemControl.Visible = false;
                }
            }
            catch (Exception clsException)
            {
                // Any failure is rethrown wrapped with this control as context, so a partly
                // applied refresh can leave some controls already reassigned.
                throw CExceptionService.MethodExceptionCreate(this, clsException);
            }
        }

        /// <summary>
        /// Writes the new state into the item's switch data before notifying, so the listener reads
        /// the updated SwitchState. The item must carry SNavigatorSkinItemSwitchData, and the
        /// notification goes through the same OnClickInvoke that button taps use.
        /// </summary>
        void SwitchItemControl_OnValueChange(UCNavigatorSwitchItem iSender, bool iValue)
        {
            SNavigatorItemData clsNavigatorItemData = mdicSwitchItems[iSender];
            // выставить новое значение свитча в данных
            SNavigatorSkinItemData clsNavigatorSkinItemData = clsNavigatorItemData.NavigatorSkinItemData;
            SNavigatorSkinItemSwitchData clsNavigatorSkinItemSwitchData = (SNavigatorSkinItemSwitchData)clsNavigatorSkinItemData.CustomSkinItemData;
            clsNavigatorSkinItemSwitchData.SwitchState = iValue;
            // оповещение о смене значения свитча
            OnClickInvoke(clsNavigatorSkinItemData);
            return;
        }

        /// <summary>
        /// Stacks the filler and the assigned controls top to bottom at the list margin, each as
        /// tall as its own fixed height. The content width is the full width minus the margin on
        /// both sides. Example: width 320, margin 16 gives 288. dblCounter_1 is the running top
        /// edge.
        /// </summary>
        public override void Resize (double iWidth, double iHeight)
        {
            try
            {
                SNavigatorSkinSizes clsNavigatorSkinSizes = CSizeProvider.NavigatorSkinSizesGet();
                double dblContent_1_Width = (iWidth - 2 * clsNavigatorSkinSizes.ItemListMargin);
                double dblCounter_1 = 0;
                // отдельный элемент «Заполнитель»
                if (mclsNavigatorSkinData != null && mclsNavigatorSkinData.HasFiller)
                {
                    mclsFiller.Visible = true;
                    SRect clsControlRect = new SRect(clsNavigatorSkinSizes.ItemListMargin, dblCounter_1, dblContent_1_Width, mclsFiller.FixedHeightGet());
                    mclsFiller.SizeAndPositionSet(clsControlRect);
                    mclsFiller.Resize(clsControlRect.Width, clsControlRect.Height);
                    
                    dblCounter_1 += clsControlRect.Height;
                }
                else
                {
                    mclsFiller.Visible = false;
                }
                // отображаемые элементы меню — кнопки+свитчи в порядке позиции
                List<SNavigatorItemData> lstNavigatorItemDataByPosition = CurrentItemsGet(mdicButtonItems, mdicSwitchItems);
                lstNavigatorItemDataByPosition.Sort(delegate(SNavigatorItemData iFirstValue, SNavigatorItemData iSecondValue) {
                        return iFirstValue.NavigatorSkinItemData.Position.CompareTo(iSecondValue.NavigatorSkinItemData.Position);
                    });
                foreach (SNavigatorItemData clsNavigatorItemData in lstNavigatorItemDataByPosition)
                {
                    // The top is recorded on the wrapper as well as passed to the control.
                    clsNavigatorItemData.ControlTop = dblCounter_1;
                    double dblControlHeight;
                    // выбор: кнопка или свитч
                    if (clsNavigatorItemData.ButtonItemControl != null)
                    {
                        SNavigatorButtonItemSkinSettings clsNavigatorButtonItemSkinSettings = ButtonSkinSettingsGet(clsNavigatorItemData.NavigatorSkinItemData);
                        // IsFirst is recomputed for the first item in layout order, since the
                        // settings are rebuilt from scratch. The filler does not count as first.
                        if (clsNavigatorItemData == lstNavigatorItemDataByPosition[0])
                        {
                            clsNavigatorButtonItemSkinSettings.IsFirst = true;
                        }
                        // передача данных и получение фиксированной высоты
                        clsNavigatorItemData.ButtonItemControl.ContentRefresh(clsNavigatorButtonItemSkinSettings);
                        dblControlHeight = clsNavigatorItemData.ButtonItemControl.FixedHeightGet();
                        // позиционирование кнопок
                        SRect clsControlRect = new SRect (clsNavigatorSkinSizes.ItemListMargin, dblCounter_1, dblContent_1_Width, dblControlHeight);
                        clsNavigatorItemData.ButtonItemControl.SizeAndPositionSet(clsControlRect);
                        clsNavigatorItemData.ButtonItemControl.Resize(clsControlRect.Width, clsControlRect.Height);
                        dblCounter_1 += clsControlRect.Height;
                    }
                    else
                    {
                        dblControlHeight = clsNavigatorItemData.SwitchItemControl.FixedHeightGet();
                        // позиционирование свитчей
                        SRect clsControlRect = new SRect(clsNavigatorSkinSizes.ItemListMargin, dblCounter_1, dblContent_1_Width, dblControlHeight);
                        clsNavigatorItemData.SwitchItemControl.SizeAndPositionSet(clsControlRect);
                        clsNavigatorItemData.SwitchItemControl.Resize(clsControlRect.Width, clsControlRect.Height);
                        dblCounter_1 += clsControlRect.Height;
                    }
                }
            }
            catch (Exception clsException)
            {
                throw CExceptionService.MethodExceptionCreate(this, clsException);
            }
            return;
        }


        /// <summary>
        /// Builds a button's look from its item: first the item state is mapped to an icon state,
        /// then the item type chooses the caption, icon and counter. The icon state stays null when
        /// the item has no button data or no state.
        /// </summary>
        SNavigatorButtonItemSkinSettings ButtonSkinSettingsGet(SNavigatorSkinItemData iData)
		{
			SNavigatorButtonItemSkinSettings clsSettings = default(SNavigatorButtonItemSkinSettings);
			SNavigatorSkinSizes clsSkinSizes = CSizeProvider.NavigatorSkinSizesGet();
			clsSettings = new SNavigatorButtonItemSkinSettings();
			IconStatesEnum? enmSkinState = null;
			// CustomSkinItemData must be button data or null; an explicit cast of null yields
			// null, which the check below handles.
			SNavigatorSkinItemButtonData clsData = (SNavigatorSkinItemButtonData)iData.CustomSkinItemData;
			if (clsData != null && clsData.State != null)
			{
				NavigatorItemStatesEnum enmValue = clsData.State.Value;
				// ACTIVE shows as pressed, FAIL and SUCCESS as selected variants, and ENABLED as
				// enabled; any other state raises a system error.
				switch (enmValue) 
				{
				    case NavigatorItemStatesEnum.ACTIVE:
					    enmSkinState = IconStatesEnum.PRESSED;
					    break;
				    case NavigatorItemStatesEnum.FAIL:
					    enmSkinState = IconStatesEnum.SELECTEDFAIL;
					    break;
				    case NavigatorItemStatesEnum.SUCCESS:
					    enmSkinState = IconStatesEnum.SELECTEDSUCCESS;
					    break;
				    case NavigatorItemStatesEnum.ENABLED:
					    enmSkinState = IconStatesEnum.ENABLED;
					    break;
                    default:
                        CExceptionService.SystemExceptionThrow("Нераспознанное состояние элемента.", "Состояние элемента", clsData.State.Value);
					    break;
				} // switch 
			} // if
			// Captions come from localization constants, except for the language and subscription
			// items, which carry their own caption. Icon settings and size are filled only where
			// HasIcon is true.
			switch (iData.Type) 
			{
				case NavigatorItemTypesEnum.ACTION_GET_CODE:
					clsSettings.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_CODEGET;
					clsSettings.HasIcon = false;
					break;
				case NavigatorItemTypesEnum.ACTION_INPUT_CODE:
					clsSettings.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_INPUTCODE;
					clsSettings.HasIcon = false;
					break;
				case NavigatorItemTypesEnum.ACTION_DEVICES_SYNC:
					clsSettings.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_DEVICESSYNC;
					clsSettings.HasIcon = false;
					break;
				case NavigatorItemTypesEnum.ACTION_PURCHASE_RESTORE:
					clsSettings.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_PURCHASERESTORE;
					clsSettings.HasIcon = false;
					break;
				case NavigatorItemTypesEnum.MODE_SYNOPSIS:
					// иконка есть.
					clsSettings.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_SYNOPSIS;
					clsSettings.HasIcon = true;
					clsSettings.IconSettings = CGraphicProvider.SvgSettingsGet(IconTypesEnum.ICON_BACKGROUND, enmSkinState);
					clsSettings.IconSize = clsSkinSizes.IconSizes[IconTypesEnum.ICON_BACKGROUND];
					break;
				case NavigatorItemTypesEnum.MODE_DICTIONARY:
					// иконка есть.
					clsSettings.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_DICTIONARY;
					clsSettings.HasIcon = true;
					clsSettings.IconSettings = CGraphicProvider.SvgSettingsGet(IconTypesEnum.ICON_TRANSLATE, enmSkinState);
					clsSettings.IconSize = clsSkinSizes.IconSizes[IconTypesEnum.ICON_TRANSLATE];
					break;
				case NavigatorItemTypesEnum.MODE_TASKS:
					// иконка есть.
					clsSettings.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_TASKS;
					clsSettings.HasIcon = true;
					clsSettings.IconSettings = CGraphicProvider.SvgSettingsGet(IconTypesEnum.ICON_ORDERED_LIST, enmSkinState);
					clsSettings.IconSize = clsSkinSizes.IconSizes[IconTypesEnum.ICON_ORDERED_LIST];
					break;
				case NavigatorItemTypesEnum.MODE_EXAM_BEGIN:
					// иконка есть.
					clsSettings.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_EXAM_BEGIN;
					clsSettings.HasIcon = true;
					clsSettings.IconSettings = CGraphicProvider.SvgSettingsGet(IconTypesEnum.ICON_CHAIR, enmSkinState);
					clsSettings.IconSize = clsSkinSizes.IconSizes[IconTypesEnum.ICON_CHAIR];
					break;
				case NavigatorItemTypesEnum.SIGNIN:
					clsSettings.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_SIGNIN;
					clsSettings.HasIcon = false;
					break;
				case NavigatorItemTypesEnum.EXIT_WITH_MESSAGES:
					clsSettings.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_MESSAGES;
					// This case requires button data to be present, since its Counter is read and
					// converted to the counter text.
					clsSettings.Counter = ((SNavigatorSkinItemButtonData)iData.CustomSkinItemData).Counter.ToString();
					// без иконки.
					clsSettings.HasIcon = false;
					clsSettings.HasCounter = true; 
				    break;
				case NavigatorItemTypesEnum.MODE_STATISTICS:
					clsSettings.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_STATISTICS;
					// иконка есть.
					clsSettings.HasIcon = true;
					clsSettings.IconSettings = CGraphicProvider.SvgSettingsGet(IconTypesEnum.ICON_LINE_CHART, enmSkinState);
					clsSettings.IconSize = clsSkinSizes.IconSizes[IconTypesEnum.ICON_LINE_CHART];
					break;
				case NavigatorItemTypesEnum.ACTION_WITH_SERVER_SYNCHRONIZATION:
					clsSettings.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_WITHSERVERSYNC;
					clsSettings.HasIcon = false;
					break;
				case NavigatorItemTypesEnum.EXIT_WITH_CONFIRM:
					clsSettings.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_SIGNOUT;
					clsSettings.HasIcon = false;
					break;
				case NavigatorItemTypesEnum.REGISTER:
					clsSettings.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_USERREGISTER;
					clsSettings.HasIcon = false;
					break;
				case NavigatorItemTypesEnum.DICTIONARY_LANG_INTERFACE_CHANGE:
					// The caption is taken from the item's own button data instead of a constant,
					// so this item also requires that data to be present.
					clsSettings.Caption = ((SNavigatorSkinItemButtonData)iData.CustomSkinItemData).Caption;
					clsSettings.HasIcon = false;
					break;
				case NavigatorItemTypesEnum.DICTIONARY_ORIGINAL_LANG_CHANGE:
					clsSettings.Caption = ((SNavigatorSkinItemButtonData)iData.CustomSkinItemData).Caption;
					clsSettings.HasIcon = false;
					break;
				case NavigatorItemTypesEnum.DICTIONARY_TRANSLATE_LANG_CHANGE:
					clsSettings.Caption = ((SNavigatorSkinItemButtonData)iData.CustomSkinItemData).Caption;
					// Отсуствует.
					clsSettings.HasIcon = false;
					break;
				case NavigatorItemTypesEnum.SUBSCRIPTION_ORDER:
					clsSettings.Caption = ((SNavigatorSkinItemButtonData)iData.CustomSkinItemData).Caption;
					// State.Value requires the item state to be set; a null state throws here.
					clsSettings.State = ((SNavigatorSkinItemButtonData)iData.CustomSkinItemData).State.Value;
					// иконка есть.
					clsSettings.HasIcon = true;
					clsSettings.IconSettings = CGraphicProvider.SvgSettingsGet(IconTypesEnum.ICON_WALLET, enmSkinState);
					clsSettings.IconSize = clsSkinSizes.IconSizes[IconTypesEnum.ICON_WALLET];
					break;
				case NavigatorItemTypesEnum.UPDATE_MESSAGE:
					// иконка есть.
					clsSettings.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_UPDATE_MESSAGE;
					clsSettings.State = ((SNavigatorSkinItemButtonData)iData.CustomSkinItemData).State.Value;
					clsSettings.HasIcon = true;
					clsSettings.IconSettings = CGraphicProvider.SvgSettingsGet(IconTypesEnum.ICON_WALLET, enmSkinState);
					clsSettings.IconSize = clsSkinSizes.IconSizes[IconTypesEnum.ICON_WALLET];
					break;
				case NavigatorItemTypesEnum.MODE_ABOUT:
					clsSettings.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_ABOUT;
					clsSettings.HasIcon = false;
					break;
				case NavigatorItemTypesEnum.ADREMOVE_MODE:
					clsSettings.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_ADREMOVE;
					clsSettings.HasIcon = false;
					break;
                default:
                    // Unlisted item types, including the switch types, raise a system error
                    // instead of returning empty settings.
                    CExceptionService.SystemExceptionThrow("Тип элемента навигатора не поддерживается.", "Тип элемента", iData.Type);
					break;
			} // switch 
			return clsSettings;
		}


        /// <summary>
        /// Builds a switch row's settings: its state and enabled flag come from the item, and its
        /// caption depends on the item type. The item must carry non-null switch data, because
        /// SwitchState is read from it.
        /// </summary>
        SNavigatorSwitchItemSettings SwitchItemSettingsGet (SNavigatorSkinItemData iData)
        {
            SNavigatorSwitchItemSettings clsSwitchItemSettings = default(SNavigatorSwitchItemSettings);
            CSizeProvider.NavigatorSkinSizesGet();
            clsSwitchItemSettings = new SNavigatorSwitchItemSettings();
            SNavigatorSkinItemSwitchData clsData = (SNavigatorSkinItemSwitchData)iData.CustomSkinItemData;
            clsSwitchItemSettings.SwitchState = clsData.SwitchState;
            clsSwitchItemSettings.Enabled = iData.Enabled;
            switch (iData.Type)
            {
                case NavigatorItemTypesEnum.SETTINGSITEM_AUTO_GOTO_NEXT_TASK:
                    clsSwitchItemSettings.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_SETTINGS_AUTO_GOTO_NEXT_TASK;
                    break;
                case NavigatorItemTypesEnum.SETTINGSITEM_SAY_ANSWER:
                    clsSwitchItemSettings.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_SETTINGS_SAY_ANSWER;
                    break;
                case NavigatorItemTypesEnum.SETTINGSITEM_SAY_ANSWER_COUNT:
                    clsSwitchItemSettings.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_SETTINGS_SAY_ANSWER_COUNT;
                    break;
                case NavigatorItemTypesEnum.SETTINGSITEM_USE_CONTRACTION:
                    clsSwitchItemSettings.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_SETTINGS_USE_CONTRACTION;
                    break;
                case NavigatorItemTypesEnum.SETTINGSITEM_HAPTIC_FEEDBACK:
                    clsSwitchItemSettings.Caption = CConstManager.NavigatorSkin.NAVIGATOR_ITEM_SETTINGS_HAPTIC_FEEDBACK;
                    break;
                // Only the five switch types listed in DataRefresh are accepted; any other type
                // raises a system error.
                default:
                    CExceptionService.SystemExceptionThrow("Тип элемента навигатора не поддерживается.", "Тип элемента", iData.Type);
                    break;
            }
            return clsSwitchItemSettings;

        }


        /// <summary>
        /// Collects wrappers that currently have an item: buttons first, then switches, each in
        /// dictionary order. Resize sorts the result by position, so this order does not matter.
        /// </summary>
        List<SNavigatorItemData> CurrentItemsGet (Dictionary<UCButton, SNavigatorItemData> iButtonItems, Dictionary<UCNavigatorSwitchItem, SNavigatorItemData> iSwitchItems)
        {
            List<SNavigatorItemData> lstResult = new  List<SNavigatorItemData>();
            foreach (SNavigatorItemData clsNavigatorItemData in iButtonItems.Values)
            {
                if(clsNavigatorItemData.NavigatorSkinItemData!=null)
                {
                    lstResult.Add(clsNavigatorItemData);
                }
            }
            foreach (SNavigatorItemData clsNavigatorItemData in iSwitchItems.Values)
            {
                if(clsNavigatorItemData.NavigatorSkinItemData!=null)
                {
                    lstResult.Add(clsNavigatorItemData);
                }
            }
            return lstResult;
        }

		/// <summary>
		/// Forwards errors from child controls to the exception service; anything it throws is
		/// rethrown wrapped with this control as context.
		/// </summary>
		void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
		{
			try
			{
				// перехватывать любые исключения в обработчике событий — обязательное правило
				CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
			}
			catch (Exception clsException)
			{
				throw CExceptionService.MethodExceptionCreate(this, clsException);
			}
			return;
		}

        /// <summary>
        /// Disposes both pools and the filler and nulls the fields; after this, DataRefresh, Resize
        /// and the size queries would dereference null fields, so they must not be called.
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            CExceptionService.ObjectDispose(mdicButtonItems);
            mdicButtonItems = null;

            CExceptionService.ObjectDispose(mdicSwitchItems);
            mdicSwitchItems = null;

            CExceptionService.ObjectDispose(mclsFiller);
            mclsFiller = null;
        }

        /// <summary>
        /// Width follows the container, while height is fixed by the content, as computed in
        /// InternalFixedHeightGet.
        /// </summary>
        public override bool IsFixedWidth()
        {
            return false;
        }

        public override bool IsFixedHeight()
        {
            return true;
        }

        public override double FixedHeightGet(double iWidth)
        {
            return InternalFixedHeightGet(iWidth);
        }

        /// <summary>
        /// Sums the fixed heights of the visible buttons and switches, plus the filler when
        /// HasFiller is set; the width argument is ignored. Example: three 44-high buttons, one
        /// 50-high switch and a 20-high filler give 202. This matches the height Resize stacks as
        /// long as the visible controls are the assigned ones.
        /// </summary>
        double InternalFixedHeightGet (double iWidth)
        {
            double dblResult = 0;
            foreach (SNavigatorItemData clsNavigatorItemData in mdicButtonItems.Values)
            {
                if(clsNavigatorItemData.ButtonItemControl.Visible)
                {
                    dblResult += clsNavigatorItemData.ButtonItemControl.FixedHeightGet();
                }
            }
            foreach (SNavigatorItemData clsNavigatorItemData in mdicSwitchItems.Values)
            {
                if(clsNavigatorItemData.SwitchItemControl.Visible)
                {
                    dblResult += clsNavigatorItemData.SwitchItemControl.FixedHeightGet();
                }
            }
            if(mclsNavigatorSkinData!=null && mclsNavigatorSkinData.HasFiller)
            {
                dblResult += mclsFiller.FixedHeightGet();
            }
            return dblResult;
        }

        /// <summary>
        /// The minimum height is the same content height, so the skin cannot be shrunk below it.
        /// </summary>
        public override  double MinHeightGet (double iWidth)
        {
            return InternalFixedHeightGet(iWidth);
        }

        /// <summary>
        /// Returns the widest minimum width among the visible controls and, with HasFiller, the
        /// filler; the list margin that Resize adds on both sides is not included.
        /// </summary>
        public override double MinWidthGet()
        {
            double dblResult = 0;
            foreach (SNavigatorItemData clsNavigatorItemData in mdicButtonItems.Values)
            {
                if(clsNavigatorItemData.ButtonItemControl.Visible)
                {
                    dblResult = Math.Max(dblResult, clsNavigatorItemData.ButtonItemControl.MinWidthGet());
                }
            }
            foreach (SNavigatorItemData clsNavigatorItemData in mdicSwitchItems.Values)
            {
                if(clsNavigatorItemData.SwitchItemControl.Visible)
                {
                    dblResult = Math.Max(dblResult, clsNavigatorItemData.SwitchItemControl.MinWidthGet());
                }
            }
            if(mclsNavigatorSkinData!=null && mclsNavigatorSkinData.HasFiller)
            {
                dblResult = Math.Max(dblResult, mclsFiller.MinWidthGet());
            }
            return dblResult;
        }

        /// <summary>
        /// Returns 0; it is not meaningful here because IsFixedWidth reports false.
        /// </summary>
        public override double FixedWidthGet()
        {
            return 0;
        }
    }
}
