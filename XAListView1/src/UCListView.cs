/*
 * Shows a list of SItemData records as a vertical stack of UCListItem controls inside a scroll
 * viewer, with one shared highlight overlay and single selection. SettingsApply must run first: it
 * builds the skin manager, scroll viewer, item container and highlight skin that every later call
 * relies on. DataRefresh matches the pool of item controls to the new data by adding or removing
 * controls at the end and reapplying data to each one. Resize then stacks the items top to bottom
 * and records each top in mdicItemPositions. Item hover and selection events move the highlight
 * and raise OnSelected, and child errors all pass into one handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalroRio;
using AIPortableService2;
using Xamarin.Forms;
using XAScrollViewer1;
using SolneDex;

namespace XAListView1
{
  /// <summary>
  /// Лист-вью.
  /// </summary>
  public class UCListView : CContainer, IChildObjectsDisposeMethod
  {
    /// <summary>
    /// Direct child of this control; its scrolled content is mclsItemsControl.
    /// </summary>
    private UCScrollViewer mclsScrollViewer;

    /// <summary>
    /// Scrolled content holding the highlight skin and every UCListItem.
    /// </summary>
    private CContainer mclsItemsControl;

    /// <summary>
    /// Последний выбранный элемент.
    /// </summary>
    private UCListItem mclsSelectedItem;

    /// <summary>
    /// Словарь для хранения ассоциации видимого элемента и данных.
    /// </summary>
    private Dictionary<UCListItem, SItemData> mdicItems;

    /// <summary>
    /// Список видимых элементов для определения порядка следования.
    /// </summary>
    private List<UCListItem> mlstItems;

    /// <summary>
    /// Словарь для быстрого доступа к координатам.
    /// </summary>
    private Dictionary<UCListItem, double> mdicItemPositions;

    /// <summary>
    /// Менеджер скинов.
    /// </summary>
    private AListViewSkinManager mclsSkinManager;

    /// <summary>
    /// One overlay shared by all items, moved and resized to sit over whichever item is hovered or
    /// pressed.
    /// </summary>
    private AHighlightSkin mclsHighlightSkin;

    /// <summary>
    /// Item the highlight currently covers, or null when the highlight is hidden or after a data
    /// refresh.
    /// </summary>
    private UCListItem mclsHighlightedItem;

    /// <summary>
    /// Set by InternalDataRefresh from list order and compared with the highlighted item, so the
    /// skin can draw the ends of the list differently.
    /// </summary>
    private UCListItem mclsFirstItem;

    private UCListItem mclsLastItem;

    /// <summary>
    /// Настройки.
    /// </summary>
    private SListViewSettings mclsSettings;

    /// <summary>
    /// Width from the last Resize, used to size items and the highlight; stays 0.0 until Resize
    /// runs.
    /// </summary>
    private double mdblWidth;

    /// <summary>
    /// Событие выполняется при выборе элемента.
    /// </summary>
    public event OnSelectedDelegate OnSelected;

    /// <summary>
    /// Применение настроек.
    /// </summary>
    /// <param name="iSettings">Настройки.</param>
    public void SettingsApply(SListViewSettings iSettings)
    {
      // Argument name/value pairs handed to AfterBodyProcess together with any error; every method
      // here builds the same table.
      var lclsCallInfo = new object[,]
      {
        { "iSettings", iSettings }
      };

      Exception lclsError = null;
      CException lclsMethodError = null;
      CException lclsCompositeError = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Standart, this, typeof(UCListView), "SettingsApply(XAListView1.SListViewSettings)", ref lclsCompositeError);

        if (mclsSettings != null)
        {
          throw CExceptionService.SystemExceptionCreate("Повторное применение настроек.");
        }

        // Stored before the skin manager check, so a call that fails that check still leaves
        // settings set and any later call stops at the repeat guard above.
        mclsSettings = iSettings;

        // Проверка настроек.
        if ((iSettings.SkinManager.AssemblyName == null) || (iSettings.SkinManager.ClassName == null))
        {
          CExceptionService.SystemExceptionThrow("Менеджер скинов не задан.");
        }

        mdicItems = new Dictionary<UCListItem, SItemData>();

        mlstItems = new List<UCListItem>();

        mdicItemPositions = new Dictionary<UCListItem, double>();

        // Создаём скрол-вьювер.
        mclsScrollViewer = new UCScrollViewer();
        mclsScrollViewer.OnErrorOccurred += Handler_OnErrorOccurred;
        // The scroll viewer is the only child appended directly to this control.
        ChildAppend(mclsScrollViewer);

        // Создаём скин-менеджер.
        mclsSkinManager = CActivator.ObjectCreate<AListViewSkinManager>(iSettings.SkinManager.AssemblyName, iSettings.SkinManager.ClassName);
        mclsSkinManager.OnErrorOccurred += Handler_OnErrorOccurred;
        // The skin manager gets its settings before the scroll viewer skin and the highlight skin
        // are requested from it below.
        mclsSkinManager.SettingsApply(iSettings.SkinManager.Settings);

        // Применяем к скрол-вьюверу скин-менеджер.
        SScrollViewerSettings lstuScrollViewerSettings = new SScrollViewerSettings();
        lstuScrollViewerSettings.SkinManager = mclsSkinManager.ScrollViewerSkinManagerGet();
        mclsScrollViewer.SettingsApply(lstuScrollViewerSettings);

        // Содержимое скрол-вьювера.
        mclsItemsControl = new CContainer();
        mclsItemsControl.OnErrorOccurred += Handler_OnErrorOccurred;
        // List items are later appended to this container, not to the scroll viewer.
        mclsScrollViewer.ContentSet(mclsItemsControl);

        // Выделение.
        mclsHighlightSkin = mclsSkinManager.HighlightSkinGet();
        mclsHighlightSkin.OnErrorOccurred += Handler_OnErrorOccurred;
        // Appended before any list item, so the highlight is the container's first child; being
        // input-transparent, it lets touches reach the items under it.
        mclsItemsControl.ChildAppend(mclsHighlightSkin);
        ((VisualElement)mclsHighlightSkin.Control).InputTransparent = true;
      }
      catch (Exception lclsProcessError)
      {
        lclsError = lclsProcessError;
      }

      // Any error caught above goes to AfterBodyProcess instead of leaving the method directly.
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Standart, this, lclsError, lclsCompositeError, lclsCallInfo, lclsMethodError);
    }

    /// <summary>
    /// Обработка события OnItemSelected.
    /// </summary>
    /// <param name="iSender">Элемент, который был выбран.</param>
    /// <param name="iSettings">Настройки элемента.</param>
    private void clsListItem_OnItemSelected(UCListItem iSender, SItemData iSettings)
    {
      var lclsCallInfo = new object[,]
      {
        { "iSender", iSender },
        { "iSettings", iSettings }
      };

      Exception lclsError = null;
      CException lclsMethodError = null;
      CException lclsCompositeError = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.IsolationEvent, this, typeof(UCListView), "clsListItem_OnItemSelected(XAListView1.UCListItem, XAListView1.SItemData)", ref lclsCompositeError);

        // When the settings disable the list, a tap changes neither the selection nor OnSelected.
        if (mclsSettings.IsEnabled)
        {
          // Если есть предыдущий выбранный элемент, то снимаем с него выделение и вызываем событие OnSelected.
          if (mclsSelectedItem != null)
          {
            mclsSelectedItem.IsSelectedSet(false);
            // OnSelected fires before the selection switches, with the old item's data from
            // mdicItems. Tapping the already selected item passes the same data as both old and
            // new.
            OnItemSelectedInvoke(mdicItems[mclsSelectedItem], iSettings);
          }
          else
          {
            // First selection since the last refresh: the old data is null.
            OnItemSelectedInvoke(null, iSettings);
          }

          // The tapped item becomes the selection after any previous one has been cleared.
          mclsSelectedItem = iSender;
          mclsSelectedItem.IsSelectedSet(true);
        }
      }
      catch (Exception lclsProcessError)
      {
        lclsError = lclsProcessError;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.IsolationEvent, this, lclsError, lclsCompositeError, lclsCallInfo, lclsMethodError);
    }

    /// <summary>
    /// Обработка события OnItemStateChanged на одном из элементов.
    /// </summary>
    /// <param name="iSender">Элемент.</param>
    /// <param name="iSettings">Настройки элемента.</param>
    /// <param name="iState">Состояние элемента.</param>
    private void clsItem_OnItemStateChanged(UCListItem iSender, SItemData iSettings, ButtonStatesEnum iState)
    {
      var lclsCallInfo = new object[,]
      {
        { "iSender", iSender },
        { "iSettings", iSettings },
        { "iState", iState}
      };

      Exception lclsError = null;
      CException lclsMethodError = null;
      CException lclsCompositeError = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.IsolationEvent, this, typeof(UCListView), "clsItem_OnItemStateChanged(XAListView1.UCListItem, XAListView1.SItemData, AIPortableService2.ButtonStatesEnum)", ref lclsCompositeError);

        // Leaving or None hides the highlight; any other state moves it onto the sender.
        if ((iState == ButtonStatesEnum.Leaving) || (iState == ButtonStatesEnum.None))
        {
          // The second argument is true only if the sender still reports Pressed at this moment.
          mclsHighlightSkin.HighlightSet(false, iSender.State == ButtonStatesEnum.Pressed);
          mclsHighlightedItem = null;
        }
        else
        {
          mclsHighlightedItem = iSender;
          var ldblHeight = iSender.FixedHeightGet();
          var ldblIsFirstItem = mclsHighlightedItem == mclsFirstItem;
          var ldblIsLastItem = mclsHighlightedItem == mclsLastItem;
          // Top comes from mdicItemPositions as set by the last Resize. Example: heights 40 and 60
          // give tops 0 and 40, so hovering the second item, when it is the last, calls Resize(0,
          // 40, width, 60, false, true). Before any Resize, tops and width are 0.0.
          mclsHighlightSkin.Resize(0.0, mdicItemPositions[iSender], mdblWidth, ldblHeight, ldblIsFirstItem, ldblIsLastItem);
          mclsHighlightSkin.HighlightSet(true, false);
          // Принудительное обновление, иначе выделение не отработает.
          CLayout.LayoutUpdate((VisualElement)mclsHighlightSkin.Control);
        }
      }
      catch (Exception lclsProcessError)
      {
        lclsError = lclsProcessError;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.IsolationEvent, this, lclsError, lclsCompositeError, lclsCallInfo, lclsMethodError);
    }

    public override void Resize(double iWidth, double iHeight)
    {
      var lclsCallInfo = new object[,]
      {
        { "iWidth", iWidth },
        { "iHeight", iHeight }
      };

      Exception lclsError = null;
      CException lclsMethodError = null;
      CException lclsCompositeError = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Standart, this, typeof(UCListView), "Resize(System.Double, System.Double)", ref lclsCompositeError);

        // Width never falls below the scroll viewer's minimum: iWidth 0 with a minimum of 120
        // gives 120.
        var ldblMinWidth = MinWidthGet();
        // Теоретически может быть ситуация, когда ширина установлена в 0.
        ldblMinWidth = Math.Max(iWidth, ldblMinWidth);
        mdblWidth = ldblMinWidth;

        // MinHeightGet returns 0.0, so the height used is iHeight unless iHeight is negative.
        var ldblMinHeight = MinHeightGet();
        // Теоретически может быть ситуация, когда высота установлена в 0.
        ldblMinHeight = Math.Max(iHeight, ldblMinHeight);

        // Скрол-вьювер.
        mclsScrollViewer.SizeAndPositionSet(0.0, 0.0, mdblWidth, ldblMinHeight);
        // Placing the scroll viewer and resizing it both use the width and height clamped above.
        mclsScrollViewer.Resize(mdblWidth, ldblMinHeight);

        // Расчитываем новые координаты.
        var ldblIsFirstItem = mclsHighlightedItem == mclsFirstItem;
        // These first/last flags are worked out once, before the loop, since the highlighted item
        // does not change during Resize.
        var ldblIsLastItem = mclsHighlightedItem == mclsLastItem;
        var ldblPositionTop = 0.0;
        // Items are laid out in mlstItems order, each starting where the previous one ended.
        // Heights 40, 60 and 40 give tops 0, 40 and 100 and a total of 140.
        foreach (UCListItem ldclsListItem in mlstItems)
        {
          mdicItemPositions[ldclsListItem] = ldblPositionTop;
          var ldblHeight = ldclsListItem.FixedHeightGet();
          var lstuRect = new SRect(0.0, ldblPositionTop, mdblWidth, ldblHeight);
          ldclsListItem.SizeAndPositionSet(lstuRect);
          ldclsListItem.Resize(mdblWidth, ldblHeight);
          // Keeps the highlight over its item when a width change shifts or stretches it.
          if (mclsHighlightedItem == ldclsListItem)
          {
            mclsHighlightSkin.Resize(0.0, mdicItemPositions[ldclsListItem], mdblWidth, ldblHeight, ldblIsFirstItem, ldblIsLastItem);
          }
          ldblPositionTop += ldblHeight;
        }

        // Для слоя выделения вычисление последней позиции.
        mclsHighlightSkin.SizeAndPositionSet(0.0, 0.0, mdblWidth, ldblPositionTop);

        // Устанавливаем размер внутренних границ скрол-вьювера.
        mclsScrollViewer.DocumentSizeSet(ldblMinWidth, ldblPositionTop);

        //Устанавливаем размер внутренних границ контрола с элементами.
        mclsItemsControl.SizeAndPositionSet(0.0, 0.0, ldblMinWidth, ldblPositionTop);
      }
      catch (Exception lclsProcessError)
      {
        lclsError = lclsProcessError;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Standart, this, lclsError, lclsCompositeError, lclsCallInfo, lclsMethodError);
    }

    /// <summary>
    /// Применение данных.
    /// </summary>
    /// <param name="iItemData">Данные.</param>
    public void DataRefresh(List<SItemData> iItemData)
    {
      var lclsCallInfo = new object[,]
      {
        { "iItemData", iItemData }
      };

      Exception lclsError = null;
      CException lclsMethodError = null;
      CException lclsCompositeError = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Standart, this, typeof(UCListView), "DataRefresh(System.Collections.Generic.List<XAListView1.SItemData>)", ref lclsCompositeError);

        // The public entry goes through Standart error handling; the work and its cleanup are done
        // in InternalDataRefresh.
        InternalDataRefresh(iItemData);
      }
      catch (Exception lclsProcessError)
      {
        lclsError = lclsProcessError;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Standart, this, lclsError, lclsCompositeError, lclsCallInfo, lclsMethodError);
    }

    /// <summary>
    /// Получить минимальную высоту.
    /// </summary>
    /// <returns>Возвращает минимальную высоту.</returns>
    public double MinHeightGet()
    {
      object[,] lclsCallInfo = null;

      // Nothing assigns this result after initialisation, so the method returns 0.0.
      double ldblResult = 0.0;

      Exception lclsError = null;
      CException lclsMethodError = null;
      CException lclsCompositeError = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Standart, this, typeof(UCListView), "MinHeightGet()", ref lclsCompositeError);
      }
      catch (Exception lclsProcessError)
      {
        lclsError = lclsProcessError;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Standart, this, lclsError, lclsCompositeError, lclsCallInfo, lclsMethodError);

      return ldblResult;
    }

    /// <summary>
    /// Получить минимальную ширину.
    /// </summary>
    /// <returns>Возвращает минимальную ширину.</returns>
    public double MinWidthGet()
    {
      object[,] lclsCallInfo = null;

      double ldblResult = 0.0;

      Exception lclsError = null;
      CException lclsMethodError = null;
      CException lclsCompositeError = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Standart, this, typeof(UCListView), "MinWidthGet()", ref lclsCompositeError);

        // Reads the scroll viewer, which exists only after SettingsApply.
        ldblResult = mclsScrollViewer.MinWidthGet();
      }
      catch (Exception lclsProcessError)
      {
        lclsError = lclsProcessError;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Standart, this, lclsError, lclsCompositeError, lclsCallInfo, lclsMethodError);

      return ldblResult;
    }

    /// <summary>
    /// "Разговорная" часть обновления данных.
    /// </summary>
    /// <param name="iItemData">Данные.</param>
    private void InternalDataRefresh(List<SItemData> iItemData)
    {
      var lclsCallInfo = new object[,]
      {
        { "iItemData", iItemData }
      };

      // Holds the control being worked on, so the finally block can dispose it if the refresh
      // fails part way.
      UCListItem lclsListItem = null;

      Exception lclsFinalizerError = null;
      CException lclsMethodError = null;
      CException lclsCompositeError = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Composite, this, typeof(UCListView), "InternalDataRefresh(System.Collections.Generic.List<XAListView1.SItemData>)", ref lclsCompositeError);

        // Для корректного отображения сбрасываем выделение.
        mclsHighlightSkin.HighlightSet(false, false);
        // The hover is cleared because the item under it may get other data or be removed. The
        // sort that follows reorders the caller's own list by Position, and index i of that list
        // is then applied to mlstItems[i].
        mclsHighlightedItem = null;

        // Выполняем сортировку по позиции.
        iItemData.Sort((iItem1, iItem2) => iItem1.Position.CompareTo(iItem2.Position));

        // Список для сохранения нововыделенных элементов.
        var lstClsNewItems = new List<UCListItem>();

        /*
         * К данному методу попадём в следующих случаях:
         * 1. Отображение страницы. Элементов нет, поэтому их необходимо создать.
         * 2. Выполнение "Перейти" внутри текущего окна, могут возникнуть следующие варианты ситуации (при условии, что элементов изначально m, а должно быть n):
         *  2.1. m = n (не многоуровневая структура).
         *  2.2. m < n (многоуровневая структура, должно было отобразиться n - m элементов).
         *  2.3. m > n (многоуровневая структура, должно было отобразиться по другой ветке, соответственно элементов должно было стать меньше на m - n).
         */

        // Вычисляем разницу между нужным количеством элементов и фактическим.
        var liDifferenceCount = iItemData.Count - mdicItems.Count;

        // Случай 2.2, необходимо создать разницу.
        if (liDifferenceCount > 0)
        {
          // A positive difference creates that many controls: 3 existing controls and 5 records
          // create 2. Each new control starts with null data and a top of 0.0.
          for (var i = 0; i < liDifferenceCount; i++)
          {
            lclsListItem = new UCListItem(mclsSkinManager);
            lclsListItem.OnErrorOccurred += Handler_OnErrorOccurred;
            lclsListItem.OnItemSelected += clsListItem_OnItemSelected;
            lclsListItem.OnItemStateChanged += clsItem_OnItemStateChanged;
            // The three collections gain the control together, so they keep the same set of keys.
            mdicItems.Add(lclsListItem, null);
            mdicItemPositions.Add(lclsListItem, 0.0);
            mlstItems.Add(lclsListItem);
            // Сохраняем созданные элементы для их дальнейшего отображения.
            lstClsNewItems.Add(lclsListItem);
          }
        }
        // Случай 2.3, элементов больше, чем нужно, необходимо убрать лишние.
        else if (liDifferenceCount < 0)
        {
          // Приводим к положительному.
          liDifferenceCount = -liDifferenceCount;

          // A negative difference removes that many controls from the end: 5 existing controls and
          // 2 records remove the last 3 and reuse the first 2.
          for (var i = 0; i < liDifferenceCount; i++)
          {
            // Удаляем последний.
            lclsListItem = mlstItems.Last();

            // Физическое удаление элемента.
            mclsItemsControl.ChildRemove(lclsListItem);
            // The control leaves the container and all three collections, keeping them in step.
            mdicItems.Remove(lclsListItem);
            mdicItemPositions.Remove(lclsListItem);
            mlstItems.Remove(lclsListItem);

            // Уничтожаем так, чтобы об этом мог узнать сборщик мусора.
            CExceptionService.ObjectDispose(lclsListItem, false);

            // Nulled after disposal so the failure cleanup in finally does not dispose it a second
            // time.
            lclsListItem = null;
          }
        }

        // По идее здесь количество элементов одинаково.

        for (var i = 0; i < iItemData.Count; i++)
        {
          // Получаем настройки для "разводки".
          var lstuItemSettings = iItemData[i];

          // Получаем ссылку на апдейтимый элемент.
          lclsListItem = mlstItems[i];

          // Изменяем ассоциацию.
          mdicItems[lclsListItem] = lstuItemSettings;

          // Применяем настройки.
          mlstItems[i].SettingsApply(lstuItemSettings);

          // Если элемент входит в нововыделенные, то выводим его на экран, для заполнения до предельного размера.
          if (lstClsNewItems.Contains(lclsListItem))
          {
            // Reused controls are already children, so only new ones are appended, after the
            // existing ones. This method sets no positions; items are stacked only when Resize
            // runs.
            mclsItemsControl.ChildAppend(lclsListItem);
          }
        }

        // Сброс выделения.
        mclsSelectedItem = null;

        // Запоминаем первый и последний в списке элемент.
        if (mlstItems.Count > 0)
        {
          // With the selection dropped above, clsListItem_OnItemSelected will not look up a
          // removed control in mdicItems. First and last follow list order after the
          // reconciliation.
          mclsFirstItem = mlstItems.First();
          mclsLastItem = mlstItems.Last();
        }
        else
        {
          // Empty data leaves no end items to mark.
          mclsFirstItem = null;
          mclsLastItem = null;
        }
      }
      catch (Exception lclsProcessError)
      {
        // The error is held as a method error and reported by AfterFinalizerProcess in the finally
        // block.
        lclsMethodError = CExceptionService.MethodExceptionCreate(this, lclsProcessError);
      }
      finally
      {
        try
        {
          lclsCompositeError = CExceptionService.CompositeExceptionOpen();

          try
          {
            // Очистка ресурсов при необходимости.
            if (lclsMethodError != null)
            {
              // Only on failure: the control that was in progress is disposed. Errors from
              // disposal are gathered into the composite error and do not hide the method error.
              CExceptionService.ObjectDispose(lclsListItem, true);
            }
          }
          catch (Exception lclsDisposeError)
          {
            CExceptionService.CompositeExceptionElementAdd(lclsCompositeError, lclsDisposeError);
          }
        }
        catch (Exception lclsOpenError)
        {
          // If the composite error cannot be opened, that failure is passed on as the finalizer
          // error.
          lclsFinalizerError = lclsOpenError;
        }

        CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.Composite, this, lclsMethodError, lclsCompositeError, lclsFinalizerError, lclsCallInfo);
      }
    }

    /// <summary>
    /// Обработка события OnSelected.
    /// </summary>
    /// <param name="iOldItemSettings">Настройки старого элемента.</param>
    /// <param name="iNewItemSettings">Настройки нового элемента.</param>
    private void OnItemSelectedInvoke(SItemData iOldItemSettings, SItemData iNewItemSettings)
    {
      var lclsCallInfo = new object[,]
      {
        { "iOldItemSettings", iOldItemSettings },
        { "iNewItemSettings", iNewItemSettings }
      };

      Exception lclsError = null;
      CException lclsMethodError = null;
      CException lclsCompositeError = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Composite, this, typeof(UCListView), "OnItemSelectedInvoke(XAListView1.SItemData, XAListView1.SItemData)", ref lclsCompositeError);

        // Отдаём информацию во внешнюю среду.
        if (OnSelected != null)
        {
          // Subscribers run through CodeInCompositeErrorExecute, with both data arguments passed
          // unchanged.
          CExceptionService.CodeInCompositeErrorExecute(() => OnSelected(this, iOldItemSettings, iNewItemSettings));
        }
      }
      catch (Exception lclsProcessError)
      {
        lclsError = lclsProcessError;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Composite, this, lclsError, lclsCompositeError, lclsCallInfo, lclsMethodError);
    }

    /// <summary>
    /// Обработчик события OnErrorOccurred.
    /// </summary>
    /// <param name="iSender">Объект, сгенерировавший событие.</param>
    /// <param name="iException">Данные исключения.</param>
    private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
    {
      var lclsCallInfo = new object[,]
      {
        { "iSender", iSender },
        { "iException", iException }
      };

      Exception lclsError = null;
      CException lclsMethodError = null;
      CException lclsCompositeError = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.IsolationEvent, this, typeof(UCListView), "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)", ref lclsCompositeError);

        // One handler serves the scroll viewer, skin manager, items container, highlight skin and
        // every list item, and reports each error with this control as its source.
        CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
      }
      catch (Exception lclsProcessError)
      {
        lclsError = lclsProcessError;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.IsolationEvent, this, lclsError, lclsCompositeError, lclsCallInfo, lclsMethodError);
    }

    void IChildObjectsDisposeMethod.ChildObjectsDispose()
    {
      object[,] lclsCallInfo = null;

      Exception lclsError = null;
      CException lclsMethodError = null;
      CException lclsCompositeError = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.IgnoreComposite, this, typeof(UCListView), "IChildObjectsDisposeMethod.ChildObjectsDispose()", ref lclsCompositeError);

        // Collections and child controls are disposed and their fields set to null. mclsSettings
        // stays set, so a later SettingsApply stops at its repeat guard.
        CExceptionService.ObjectDispose(mdicItems, true);
        mdicItems = null;

        CExceptionService.ObjectDispose(mlstItems, true);
        mlstItems = null;

        CExceptionService.ObjectDispose(mdicItemPositions, true);
        mdicItemPositions = null;

        CExceptionService.ObjectDispose(mclsScrollViewer, true);
        mclsScrollViewer = null;

        CExceptionService.ObjectDispose(mclsHighlightSkin, true);
        mclsHighlightSkin = null;

        CExceptionService.ObjectDispose(mclsItemsControl, true);
        mclsItemsControl = null;

        CExceptionService.ObjectDispose(mclsSkinManager, true);
        mclsSkinManager = null;

        mclsSelectedItem = null;
      }
      catch (Exception lclsProcessError)
      {
        lclsError = lclsProcessError;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.IgnoreComposite, this, lclsError, lclsCompositeError, lclsCallInfo, lclsMethodError);
    }

    /// <summary>
    /// Builds nothing itself; SettingsApply must be called before Resize, DataRefresh or
    /// MinWidthGet.
    /// </summary>
    public UCListView()
      : base()
    {

    }

    /// <summary>
    /// iOldItemSettings is null when no item was selected since the last data refresh.
    /// </summary>
    public delegate void OnSelectedDelegate(UCListView iSender, SItemData iOldItemSettings, SItemData iNewItemSettings);
  }
}
