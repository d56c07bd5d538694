/*
 * Wraps a toolbar control as the skin of a page caption toolbar, and leaves button content, skin
 * management and per-button resizing to subclasses through three abstract methods. SettingsApply
 * must run first: it keeps the settings object, creates the toolbar once, indexes button types by
 * toolbar position and pushes the tool settings built by ToolbarSettingsCreate. Before that call,
 * most other members hit a null mclsSettings or mclsToolbar inside their try block. A tool click
 * comes back from the toolbar as a position, is mapped to a button type through mdicButtons and is
 * raised as OnButtonClick. Elsewhere buttons are found by type in the settings list, and enabling
 * and resizing change that list in place. Every method runs its body inside the CExceptionService
 * before/after pattern, so an exception from the body is caught and passed to AfterBodyProcess
 * together with the call's parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AIPortableService2;
using GalroRio;
using AIPortableApplicationService1;
using GarviViaCommonLogicDecl1;
using XAToolBar1;
namespace GarviViaCommonLogic1
{
  /// <summary>Клиентская логика визуального компонента скина с тулбар.</summary>
  public abstract class AToolbarSkin2 : AToolbarSkin, IChildObjectsDisposeMethod
  {
    #region Fields

      /// <summary>XA Контроль Тулбар.</summary>
      private UCToolBar mclsToolbar = null;

      /// <summary>Настройки.</summary>
      private SPageCaptionToolbarSkinSettings mclsSettings = null;

      /// <summary>Поддерживаемые кнопки.</summary>
      private Dictionary<long, PageCaptionToolbarButtonTypesEnum> mdicButtons = null;    

    #endregion
    #region Functions

      #region Public

        /// <summary>
        /// Called by ToolbarSettingsCreate with the whole button list; the returned reference
        /// becomes the SkinManager of the toolbar settings.
        /// </summary>
        public abstract SDynamicReference SkinManagerGet(List<SPageCaptionToolbarButtonSkinSettings> iButtons);
        /// <summary>
        /// Called by ButtonSkinSettingsSet to turn one button's settings into the content object
        /// that ButtonContentRefresh puts at the button's position.
        /// </summary>
        public abstract object ButtonSkinSettingsCreate(SPageCaptionToolbarButtonSkinSettings iSettings);
        /// <summary>
        /// Called by Resize for each button with the content object read from the toolbar, which is
        /// then written back unchanged in identity, so any size adjustment has to be made on that
        /// object itself.
        /// </summary>
        public abstract void ButtonResize(object iContentSettings, PageCaptionToolbarButtonTypesEnum iButtonType, double iWidth, double iHeight);

      /// <summary>Настройки скина.</summary>
      /// <param name="iSettings">Настройки.</param>
      public override void SettingsApply(SPageCaptionToolbarSkinSettings iSettings)
      {
        // Same wrapper as in every method here: the handle, the parameter name/value pairs, the
        // declaring type and the signature string are prepared for BeforeBodyProcess and
        // AfterBodyProcess; clsResultException is never assigned and stays null.
        IExceptionHandle clsHandle = this;
        object[,] arrParameters = new object[,] { { "iSettings", iSettings } };
        Type clsType = typeof(AToolbarSkin2);
        var methodName = "SettingsApply(GarviViaCommonLogicDecl1.SPageCaptionToolbarSkinSettings)";
        Exception clsException = null;
        CException clsResultException = null;
        CException clsBeforeException = null;
        try
        {
          // The first argument gives the method's role: Public for public members, NotPublic for
          // the private helper, EventHandler for toolbar handlers and Dispose for cleanup.
          CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, clsHandle, clsType, methodName, ref clsBeforeException);
          // The reference is kept, so the Buttons list later sorted by Resize and edited by
          // ButtonEnabledSet is the caller's own list.
          mclsSettings = iSettings;
          // A fresh map on each call drops positions left over from earlier settings, so clicks
          // resolve only against the buttons of iSettings.
          mdicButtons = new Dictionary<long, PageCaptionToolbarButtonTypesEnum>();

          // The toolbar is created and subscribed only when the field is null, at the first call
          // or after ChildObjectsDispose; later calls reuse it and only re-apply settings, so the
          // handlers are not attached twice.
          if (mclsToolbar == null)
          {
            mclsToolbar = new UCToolBar();
            mclsToolbar.OnErrorOccurred += Handler_OnErrorOccurred;
            mclsToolbar.OnToolClick += mclsToolbar_OnToolClick;
            ChildAppend(mclsToolbar);
          }


          foreach (var clsButton in mclsSettings.Buttons)
          {
            // Dictionary.Add throws on a duplicate key. Two buttons with the same Position
            // therefore stop the loop before the toolbar gets new settings, leaving the map partly
            // filled. Example: positions 0 and 1 are added; a third button at 1 throws.
            mdicButtons.Add(clsButton.Position, clsButton.Type);
          }

          // Built from mclsSettings, which must already hold iSettings at this point.
          var clsSettings = ToolbarSettingsCreate();

          mclsToolbar.SettingsApply(clsSettings);
        }
        catch (Exception clsError)
        {
          clsException = clsError;
        }
        // Reached whether or not the body failed; after a failure mclsSettings may already be
        // replaced while the toolbar still shows the older settings.
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, clsHandle, clsException, clsBeforeException, arrParameters, clsResultException);
      }

      /// <summary>Наличие кнопки.</summary>
      /// <param name="iButton">Кнопка.</param>
      /// <returns>True, если кнопка существует</returns>
      public virtual bool ButtonExists(PageCaptionToolbarButtonTypesEnum iButton)
      {
        IExceptionHandle clsHandle = this;
        object[,] arrParameters = new object[,] { { "iButton", iButton } };
        Type clsType = typeof(AToolbarSkin2);
        var methodName = "ButtonExists(GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum)";
        bool rResult = false;
        Exception clsException = null;
        CException clsResultException = null;
        CException clsBeforeException = null;
        try
        {
          CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, clsHandle, clsType, methodName, ref clsBeforeException);
          // Presence is tested by type only. Before SettingsApply, mclsSettings is null, the
          // exception is captured and rResult stays false.
          rResult = mclsSettings.Buttons.FirstOrDefault(clsButton => clsButton.Type == iButton) != null;
        }
        catch (Exception clsError)
        {
          clsException = clsError;
        }
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, clsHandle, clsException, clsBeforeException, arrParameters, clsResultException);
        return rResult;
      }

      /// <summary>Установить настройки состояния кнопки.</summary>
      /// <param name="iButton">Кнопка.</param>
      /// <param name="iSettings">Настройки.</param>
      public void ButtonSkinSettingsSet(PageCaptionToolbarButtonTypesEnum iButton, SPageCaptionToolbarButtonSkinSettings iSettings)
      {
        IExceptionHandle clsHandle = this;
        object[,] arrParameters = new object[,] { { "iButton", iButton }, { "iSettings", iSettings } };
        Type clsType = typeof(AToolbarSkin2);
        var methodName = "ButtonSkinSettingsSet(GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum, GarviViaCommonLogicDecl1.SPageCaptionToolbarButtonSkinSettings)";
        Exception clsException = null;
        CException clsResultException = null;
        CException clsBeforeException = null;
        try
        {
          CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, clsHandle, clsType, methodName, ref clsBeforeException);
          // Looked up before the existence check; ButtonExists repeats the same search by type.
          SPageCaptionToolbarButtonSkinSettings clsActualSettings = mclsSettings.Buttons.FirstOrDefault(clsButton => clsButton.Type == iButton);

          if (!ButtonExists(iButton))
          {
            CExceptionService.SystemExceptionThrow("Указанная кнопка отсутствует в тулбаре.", "Тип кнопки", iButton);
          }
          else
          {
            // From here on, iSettings, not the stored entry, supplies the content, the position
            // and the enabled state sent to the toolbar, so its Position has to name the button's
            // slot.
            clsActualSettings = iSettings;

            var clsButtonSkinSettings = ButtonSkinSettingsCreate(clsActualSettings);

            // The long Position is cast to int for ButtonContentRefresh, so positions are expected
            // to fit in int; ToolEnableSet takes the value uncast.
            mclsToolbar.ButtonContentRefresh((int)clsActualSettings.Position, clsButtonSkinSettings);
            // IsDisabled is inverted because the toolbar takes an enabled flag.
            mclsToolbar.ToolEnableSet(clsActualSettings.Position, !clsActualSettings.IsDisabled);
          }
        }
        catch (Exception clsError)
        {
          clsException = clsError;
        }
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, clsHandle, clsException, clsBeforeException, arrParameters, clsResultException);
      }

      /// <summary>Получить настройки состояния кнопки.</summary>
      /// <param name="iButton">Кнопка.</param>
      /// <returns>Настройки.</returns>
      public SPageCaptionToolbarButtonSkinSettings ButtonSkinSettingsGet(PageCaptionToolbarButtonTypesEnum iButton)
      {
        IExceptionHandle clsHandle = this;
        object[,] arrParameters = new object[,] { { "iButton", iButton } };
        Type clsType = typeof(AToolbarSkin2);
        var methodName = "ButtonSkinSettingsGet(GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum)";
        SPageCaptionToolbarButtonSkinSettings rResult = null;
        Exception clsException = null;
        CException clsResultException = null;
        CException clsBeforeException = null;
        try
        {
          CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, clsHandle, clsType, methodName, ref clsBeforeException);
          // Returns the stored entry itself, so changes the caller makes to it reach mclsSettings;
          // the result is null only when no button has this type.
          rResult = mclsSettings.Buttons.FirstOrDefault(clsButton => clsButton.Type == iButton);

          // A missing button is reported through SystemExceptionThrow, and rResult is still null
          // when the method returns.
          if (rResult == null)
          {
            CExceptionService.SystemExceptionThrow("Указанная кнопка отсутствует в тулбаре.", "Тип кнопки", iButton);
          }
        }
        catch (Exception clsError)
        {
          clsException = clsError;
        }
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, clsHandle, clsException, clsBeforeException, arrParameters, clsResultException);
        return rResult;
      }

      /// <summary>Установить признак доступности кнопки тулбара.</summary>
      /// <param name="iButton">Тип кнопки.</param>
      /// <param name="iIsEnabled">True, если доступна.</param>
      public override void ButtonEnabledSet(PageCaptionToolbarButtonTypesEnum iButton, bool iIsEnabled)
      {
        IExceptionHandle clsHandle = this;
        object[,] arrParameters = new object[,] { { "iButton", iButton }, { "iIsEnabled", iIsEnabled } };
        Type clsType = typeof(AToolbarSkin2);
        var methodName = "ButtonEnabledSet(GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum, System.Boolean)";
        Exception clsException = null;
        CException clsResultException = null;
        CException clsBeforeException = null;
        try
        {
          CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, clsHandle, clsType, methodName, ref clsBeforeException);
          // Index of the button in the settings list; the toolbar position is taken from the
          // button's own settings at that index.
          var lngPosition = mclsSettings.Buttons.FindIndex(clsButton => clsButton.Type == iButton);

          // A negative index means no button in the settings has this type.
          if (lngPosition < 0)
          {
            CExceptionService.SystemExceptionThrow("Кнопка не найдена.");
          }

          // Example: buttons typed [A, B] with positions [5, 2]; for B the index is 1, so tool 2
          // is switched, and Buttons[1].IsDisabled is updated so that a later
          // ToolbarSettingsCreate keeps the same state.
          mclsToolbar.ToolEnableSet(mclsSettings.Buttons[lngPosition].Position, iIsEnabled);
          //Обновляем настройки, чтобы знать последнее состояние "согласия" с замыслом логики контрола
          mclsSettings.Buttons[lngPosition].IsDisabled = !iIsEnabled;
        }
        catch (Exception clsError)
        {
          clsException = clsError;
        }
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, clsHandle, clsException, clsBeforeException, arrParameters, clsResultException);
      }

      /// <summary>Установить размер клиентской логики визуального элемента.</summary>
      /// <param name="iWidth">Ширина.</param>
      /// <param name="iHeight">Высота.</param>
      public override void Resize(double iWidth, double iHeight)
      {
        IExceptionHandle clsHandle = this;
        object[,] arrParameters = new object[,] { { "iWidth", iWidth }, { "iHeight", iHeight } };
        Type clsType = typeof(AToolbarSkin2);
        var methodName = "Resize(System.Double, System.Double)";
        Exception clsException = null;
        CException clsResultException = null;
        CException clsBeforeException = null;
        try
        {
          CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, clsHandle, clsType, methodName, ref clsBeforeException);
          // Sorting in place reorders the caller's list by Position, for example positions [3, 1,
          // 2] become [1, 2, 3]. Lookups by type elsewhere search the list on each call, so they
          // are not affected by the new order.
          mclsSettings.Buttons.Sort((iButton1, iButton2) => iButton1.Position.CompareTo(iButton2.Position));

          foreach (var clsButton in mclsSettings.Buttons)
          {
            // Each button's current content is read from the toolbar, adjusted by ButtonResize for
            // the new size and written back to the same position.
            var clsButtonContentSettings = mclsToolbar.ButtonContentGet((int)clsButton.Position);
            ButtonResize(clsButtonContentSettings, clsButton.Type, iWidth, iHeight);

            mclsToolbar.ButtonContentRefresh((int)clsButton.Position, clsButtonContentSettings);
          }

          // Buttons are refitted first; then the toolbar is placed at the skin's origin, filling
          // the full width and height, and resized.
          mclsToolbar.SizeAndPositionSet(0, 0, iWidth, iHeight);
          mclsToolbar.Resize(iWidth, iHeight);
        }
        catch (Exception clsError)
        {
          clsException = clsError;
        }
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, clsHandle, clsException, clsBeforeException, arrParameters, clsResultException);
      }

      #region IControlSizeLogic

        /// <summary>Признак фиксированой ширины.</summary>
        /// <returns>True, если ширина фиксированая.</returns>
        public override bool IsFixedWidth()
        {
          IExceptionHandle clsHandle = this;
          object[,] arrParameters = null;
          Type clsType = typeof(AToolbarSkin2);
          var methodName = "IsFixedWidth()";
          bool rResult = false;
          Exception clsException = null;
          CException clsResultException = null;
          CException clsBeforeException = null;
          try
          {
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, clsHandle, clsType, methodName, ref clsBeforeException);
            // Both dimensions report as fixed; the actual sizes come from the toolbar through
            // FixedWidthGet and FixedHeightGet.
            rResult = true;
          }
          catch (Exception clsError)
          {
            clsException = clsError;
          }
          CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, clsHandle, clsException, clsBeforeException, arrParameters, clsResultException);
          return rResult;
        }

        /// <summary>Признак фиксированой высоты.</summary>
        /// <returns>True, если высота фиксированая.</returns>
        public override bool IsFixedHeight()
        {
          IExceptionHandle clsHandle = this;
          object[,] arrParameters = null;
          Type clsType = typeof(AToolbarSkin2);
          var methodName = "IsFixedHeight()";
          bool rResult = false;
          Exception clsException = null;
          CException clsResultException = null;
          CException clsBeforeException = null;
          try
          {
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, clsHandle, clsType, methodName, ref clsBeforeException);
            // Always true, like IsFixedWidth.
            rResult = true;
          }
          catch (Exception clsError)
          {
            clsException = clsError;
          }
          CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, clsHandle, clsException, clsBeforeException, arrParameters, clsResultException);
          return rResult;
        }

        /// <summary>Вычислить фиксированную ширину.</summary>
        /// <returns>Ширина.</returns>
        public override double FixedWidthGet()
        {
          IExceptionHandle clsHandle = this;
          object[,] arrParameters = null;
          Type clsType = typeof(AToolbarSkin2);
          var methodName = "FixedWidthGet()";
          double rResult = 0;
          Exception clsException = null;
          CException clsResultException = null;
          CException clsBeforeException = null;
          try
          {
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, clsHandle, clsType, methodName, ref clsBeforeException);
            // The fixed width is the toolbar's minimum width. Before SettingsApply, mclsToolbar is
            // null, the exception is captured and rResult stays 0.
            rResult = mclsToolbar.MinWidthGet();
          }
          catch (Exception clsError)
          {
            clsException = clsError;
          }
          CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, clsHandle, clsException, clsBeforeException, arrParameters, clsResultException);
          return rResult;
        }

        /// <summary>Вычислить фиксированную высоту по указанной ширине.</summary>
        /// <param name="iWidth">Ширина.</param>
        /// <returns>Высота.</returns>
        public override double FixedHeightGet(double iWidth)
        {
          IExceptionHandle clsHandle = this;
          object[,] arrParameters = new object[,] { { "iWidth", iWidth } };
          Type clsType = typeof(AToolbarSkin2);
          var methodName = "FixedHeightGet(System.Double)";
          double rResult = 0;
          Exception clsException = null;
          CException clsResultException = null;
          CException clsBeforeException = null;
          try
          {
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, clsHandle, clsType, methodName, ref clsBeforeException);
            // iWidth is not used: the height is the toolbar's fixed height, whatever the width.
            rResult = mclsToolbar.FixedHeightGet();
          }
          catch (Exception clsError)
          {
            clsException = clsError;
          }
          CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, clsHandle, clsException, clsBeforeException, arrParameters, clsResultException);
          return rResult;
        }

        /// <summary>Вычислить минимальную ширину.</summary>
        /// <returns>Ширина.</returns>
        public override double MinWidthGet()
        {
          IExceptionHandle clsHandle = this;
          object[,] arrParameters = null;
          Type clsType = typeof(AToolbarSkin2);
          var methodName = "MinWidthGet()";
          double rResult = 0;
          Exception clsException = null;
          CException clsResultException = null;
          CException clsBeforeException = null;
          try
          {
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, clsHandle, clsType, methodName, ref clsBeforeException);
            // Same source as FixedWidthGet, so the minimum and the fixed width are equal.
            rResult = mclsToolbar.MinWidthGet();
          }
          catch (Exception clsError)
          {
            clsException = clsError;
          }
          CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, clsHandle, clsException, clsBeforeException, arrParameters, clsResultException);
          return rResult;
        }

        /// <summary>Вычислить минимальную высоту по указанной ширине.</summary>
        /// <param name="iWidth">Ширина.</param>
        /// <returns>Высота.</returns>
        public override double MinHeightGet(double iWidth)
        {
          IExceptionHandle clsHandle = this;
          object[,] arrParameters = new object[,] { { "iWidth", iWidth } };
          Type clsType = typeof(AToolbarSkin2);
          var methodName = "MinHeightGet(System.Double)";
          double rResult = 0;
          Exception clsException = null;
          CException clsResultException = null;
          CException clsBeforeException = null;
          try
          {
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, clsHandle, clsType, methodName, ref clsBeforeException);
            // The minimum height is the toolbar's fixed height, again independent of iWidth,
            // matching FixedHeightGet.
            rResult = mclsToolbar.FixedHeightGet();
          }
          catch (Exception clsError)
          {
            clsException = clsError;
          }
          CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, clsHandle, clsException, clsBeforeException, arrParameters, clsResultException);
          return rResult;
        }

      #endregion

      #endregion
      #region Private

        /// <summary>Сформировать настройки контрола.</summary>
        /// <returns>Настройки контрола.</returns>
        private SToolBarSettings ToolbarSettingsCreate()
      {
        IExceptionHandle clsHandle = this;
        object[,] arrParameters = null;
        Type clsType = typeof(AToolbarSkin2);
        var methodName = "ToolbarSettingsCreate()";
        SToolBarSettings rResult = null;
        Exception clsException = null;
        CException clsResultException = null;
        CException clsBeforeException = null;
        try
        {
          CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NotPublic, clsHandle, clsType, methodName, ref clsBeforeException);
          rResult = new SToolBarSettings();
          // One tool per settings button, in list order; after Resize has sorted the list, that
          // order is by Position.
          rResult.Tools = new List<SToolSettings>();

          foreach (var clsButton in mclsSettings.Buttons)
          {
            var clsToolSettings = new SToolSettings();
            // Enabled is the inverse of the stored IsDisabled, which ButtonEnabledSet keeps
            // current.
            clsToolSettings.IsEnabled = !clsButton.IsDisabled;
            //Для простоты, все индексы положения кнопок контрола UCToolBar задаём в порядке возрастания аргумента
            clsToolSettings.Position = clsButton.Position;

            rResult.Tools.Add(clsToolSettings);
          }

          // The subclass's SkinManagerGet receives the same list the tools were built from.
          rResult.SkinManager = SkinManagerGet(mclsSettings.Buttons);
        }
        catch (Exception clsError)
        {
          clsException = clsError;
        }
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NotPublic, clsHandle, clsException, clsBeforeException, arrParameters, clsResultException);
        return rResult;
      }

      /// <summary>Обработчик события OnErrorOccurred.</summary>
      /// <param name="iSender">Объект инициировавший событие.</param>
      /// <param name="iException">Исключение.</param>
      private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
      {
        IExceptionHandle clsHandle = this;
        object[,] arrParameters = new object[,] { { "iSender", iSender }, { "iException", iException } };
        Type clsType = typeof(AToolbarSkin2);
        var methodName = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";
        Exception clsException = null;
        CException clsResultException = null;
        CException clsBeforeException = null;
        try
        {
          CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, clsHandle, clsType, methodName, ref clsBeforeException);
          // Errors raised inside the toolbar are passed on with this skin as their source.
          CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
        }
        catch (Exception clsError)
        {
          clsException = clsError;
        }
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, clsHandle, clsException, clsBeforeException, arrParameters, clsResultException);
      }

      /// <summary>Обработчик события ToolClick.</summary>
      /// <param name="iSender">Объект инициировавший событие.</param>
      /// <param name="iPosition">Позиция нажатой кнопки.</param>
      private void mclsToolbar_OnToolClick(UCToolBar iSender, long iPosition)
      {
        IExceptionHandle clsHandle = this;
        object[,] arrParameters = new object[,] { { "iSender", iSender }, { "iPosition", iPosition } };
        Type clsType = typeof(AToolbarSkin2);
        var methodName = "mclsToolbar_OnToolClick(XAToolBar1.UCToolBar, System.Int64)";
        Exception clsException = null;
        CException clsResultException = null;
        CException clsBeforeException = null;
        try
        {
          CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, clsHandle, clsType, methodName, ref clsBeforeException);
          // The toolbar reports only a position, and mdicButtons, filled by SettingsApply, turns
          // it into the button type for OnButtonClickInvoke. A position absent from the map throws
          // KeyNotFoundException here, which is captured like any other error.
          OnButtonClickInvoke(mdicButtons[iPosition]);
        }
        catch (Exception clsError)
        {
          clsException = clsError;
        }
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, clsHandle, clsException, clsBeforeException, arrParameters, clsResultException);
      }

    #endregion

      #region IChildObjectsDisposeMethod

        /// <summary>
        /// Освободить неуправляемые ресурсы объектов полей.
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
          IExceptionHandle clsHandle = this;
          object[,] arrParameters = null;
          Type clsType = typeof(AToolbarSkin2);
          var methodName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
          Exception clsException = null;
          CException clsResultException = null;
          CException clsBeforeException = null;
          try
          {
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Dispose, clsHandle, clsType, methodName, ref clsBeforeException);
            // The toolbar is disposed and the field is cleared. After this, most members fail on
            // the null toolbar, and a later SettingsApply would build and subscribe a new one.
            CExceptionService.ObjectDispose(mclsToolbar, true);
            mclsToolbar = null;
          }
          catch (Exception clsError)
          {
            clsException = clsError;
          }
          CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Dispose, clsHandle, clsException, clsBeforeException, arrParameters, clsResultException);
        }

      #endregion
    #endregion
  }
}
