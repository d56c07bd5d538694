using System;
using System.Collections.Generic;
using AIPortableService2;
using AIPortableApplicationService1;
using System.Linq;
using GalroRio;
using static GalroRio.CExceptionService;

namespace XAMessageBox2
{
  /// <summary>
  /// Пользовательский контрол для представления диалогового окна.
  /// </summary>
  public class UCMessageBox : CContainer, IChildObjectsDisposeMethod
  {
    //Настройки окна сообщения
    private SMessageBoxSettings mclsSettings = null;
    //Менеджер скинов
    private ASkinManager mclsSkinManager = null;
    //Задний фон окна
    private ABackgroundSkin mclsBackgroundSkin = null;
    //Контейнер содержимого окна
    private AContainerSkin mclsContainerSkin = null;
    //Секция заголовка окна
    private ACaptionSkin mclsCaptionSkin = null;
    //Сообщение в окне
    private AMessageSkin mclsMessageSkin = null;
    //Коллекция кнопок в окне
    private List<AButtonSkin> mlstButtonSkins = null;
    //Словарь кнопок в окне
    private Dictionary<AButtonSkin, SButtonInfo> mdicButtons = null;
    //Размеры диалогового окна
    private SSize? mclsSize = null;

    #region Методы прослушивания событий

    /// <summary>
    /// Обработчик для события нажатия на кнопку в окне.
    /// </summary>
    public event OnButtonPressedDelegate OnButtonPressed;

    /// <summary>
    /// Обработчик для события нажатия на какой-либо элемент в содержимом окна с заданным идентификатором.
    /// </summary>
    public event OnContentElementPressedDelegate OnContentElementPressed;

    #endregion

    #region Методы работы с настройками

    /// <summary>
    /// Устанавливает текущие настройки в свойства объекта.
    /// </summary>
    /// <param name="iSettings">
    /// Настройки.
    /// </param>
    public void SettingsApply(SMessageBoxSettings iSettings)
    {
      //Инициализация контекста метода исключения
      IExceptionHandle ths = this;
      //Входные параметры метода
      object[,] prms = new object[,]
      {
        //Параметр          Значение
        {"iSettings",       iSettings}
      };
      //Инициализация помощников для исключения
      Type thsTyp = typeof(UCMessageBox);
      // This method signature text identifies the method to the exception service and should be
      // kept in step with the real signature.
      string mtdNme = "SettingsApply(AIPortableApplicationService1.SMessageBoxSettings)";
      //Объект для перехвата исключения
      AButtonSkin objButtonSkin = null;
      //Объект для перехвата исключения
      Exception excThrow = null;
      //Объект для хранения исключения метода
      CException excMthd = null;
      //Объект для хранения исключения обработчика
      CException excFnlComposite = null;

      //Перехват исключений
      try
      {
        //Обработка перед выполнением тела метода (пока только "ErrorHandleTypes = Catch_Finally_Trow")
        BeforeBodyProcess(MethodErrorHandleTypesEnum.Catch_Finally_Trow, ths, thsTyp, mtdNme, ref excFnlComposite);

        // The cached size is cleared so the next Resize always runs layout, even when the host
        // passes the same size as before.
        mclsSize = null;

        mclsSettings = iSettings;

        //Расширенные настройки кнопок
        Dictionary<
          SMessageBoxButtonSettings,
          SSkinButtonSettings> dicBtns = new Dictionary<
            SMessageBoxButtonSettings,
            SSkinButtonSettings>();

        // The skin manager and the fixed skins are created once and reused on later SettingsApply
        // calls. Only their settings are reapplied.
        if (mclsSkinManager == null)
        {
          mclsSkinManager =
            CSkinService.SkinManagerGet<ASkinManager>(
              ComponentSkinEnum.DialogBox,
              mclsSettings.SkinManagerSettings);
          mclsSkinManager.OnErrorOccurred += Handler_OnErrorOccurred;
        }

        //Заполнение настроек менеджера скинов
        SSkinManagerSettings sptMngrStngs = new SSkinManagerSettings();
        sptMngrStngs.MessageBoxType = mclsSettings.MessageBoxType;
        foreach (SMessageBoxButtonSettings btnStngs in mclsSettings.Buttons)
        {
          SSkinButtonSettings extBtnStngs = new SSkinButtonSettings();
          extBtnStngs.Type = btnStngs.ButtonType;
          extBtnStngs.Caption = null;
          // Default and cancel are matched by reference against entries of Buttons. An equal but
          // separate settings object never sets these flags.
          if (btnStngs == mclsSettings.DefaultButton)
          {
            extBtnStngs.IsDefault = true;
          }
          if (btnStngs == mclsSettings.CancelButton)
          {
            extBtnStngs.IsCancel = true;
          }
          sptMngrStngs.Buttons.Add(extBtnStngs);
          // Add throws ArgumentException if the same button settings object appears twice in
          // Buttons.
          dicBtns.Add(btnStngs, extBtnStngs);
        }
        mclsSkinManager.SettingsApply(sptMngrStngs);

        //Задний фон окна
        if (mclsBackgroundSkin == null)
        {
          mclsBackgroundSkin = mclsSkinManager.BackgroundSkinGet();
          mclsBackgroundSkin.OnErrorOccurred += Handler_OnErrorOccurred;
          ChildAppend(mclsBackgroundSkin);
        }

        //Контейнер окна
        if (mclsContainerSkin == null)
        {
          mclsContainerSkin = mclsSkinManager.ContainerSkinGet();
          mclsContainerSkin.OnErrorOccurred += Handler_OnErrorOccurred;
          ChildAppend(mclsContainerSkin);
        }

        //Шапка окна
        if (mclsCaptionSkin == null)
        {
          mclsCaptionSkin = mclsSkinManager.CaptionSkinGet();
          mclsCaptionSkin.OnErrorOccurred += Handler_OnErrorOccurred;
          ChildAppend(mclsCaptionSkin);
        }
        mclsCaptionSkin.SettingsApply(mclsSettings.Caption);

        //Сообщение окна
        if (mclsMessageSkin == null)
        {
          mclsMessageSkin = mclsSkinManager.MesageSkinGet();
          mclsMessageSkin.OnErrorOccurred += Handler_OnErrorOccurred;
          mclsMessageSkin.OnContentElementPressed += MessageSkin_OnContentElementPressed;
          mclsMessageSkin.OnContentHeightChanged += MessageSkin_OnContentHeightChanged;
          ChildAppend(mclsMessageSkin);
        }
        if (mclsSettings.RichMessage == null)
        {
          mclsMessageSkin.SettingsApply(mclsSettings.Message);
        }
        else
        {
          ContentPrepare(mclsSettings.RichMessage, mclsSettings.Parameters);
          mclsMessageSkin.SettingsApply(mclsSettings.RichMessage);
        }

        //Кнопки окна
        if (mlstButtonSkins == null)
        {
          mlstButtonSkins = new List<AButtonSkin>();
        }
        // Button skins are pooled by index. Every pooled skin is hidden first, and only the first
        // Buttons.Count are shown again, so skins left over from a longer earlier list stay hidden
        // rather than being removed.
        foreach (AButtonSkin objItem in mlstButtonSkins)
        {
          objItem.Visible = false;
        }
        // The map is rebuilt on every call so that the layout and press handlers see only the
        // current buttons.
        mdicButtons = new Dictionary<AButtonSkin, SButtonInfo>();
        for (int intBtnStngsIndx = 0; intBtnStngsIndx <= mclsSettings.Buttons.Count - 1; intBtnStngsIndx++)
        {
          SButtonInfo sptInf = new SButtonInfo();
          sptInf.ButtonSettings = mclsSettings.Buttons[intBtnStngsIndx];
          sptInf.ButtonSkinSettings = dicBtns[sptInf.ButtonSettings];
          // A new skin is created only when the pool is shorter than the index. A reused skin
          // keeps the type it was created with, and only SettingsApply changes it.
          if (mlstButtonSkins.Count <= intBtnStngsIndx)
          {
            objButtonSkin = mclsSkinManager.ButtonSkinGet(sptInf.ButtonSkinSettings);
            objButtonSkin.OnErrorOccurred += Handler_OnErrorOccurred;
            objButtonSkin.OnPressed += Button_OnPressed;
            ChildAppend(objButtonSkin);
            mlstButtonSkins.Add(objButtonSkin);
          }
          sptInf.ButtonSkin = mlstButtonSkins[intBtnStngsIndx];
          sptInf.ButtonSkin.SettingsApply(sptInf.ButtonSkinSettings);
          sptInf.ButtonSkin.Visible = true;
          mdicButtons.Add(sptInf.ButtonSkin, sptInf);
        }
        // Everything except the background stays hidden until the message skin reports its content
        // height. MessageSkin_OnContentHeightChanged shows these parts again and lays them out
        // with the final height.
        mclsContainerSkin.Visible = false;
        mclsCaptionSkin.Visible = false;
        mclsMessageSkin.Visible = false;
        foreach (SButtonInfo sptButtonInfo in mdicButtons.Values)
        {
          sptButtonInfo.ButtonSkin.Visible = false;
        }
      }
      //Перехват CommonException
      catch (Exception excException)
      {
        //Помещение исключения в индикатор его наличия
        excMthd = MethodExceptionCreate(ths, excException);
      }
      #region Finally
      finally
      {
        //Общий блок обработки finally-части (выполняется всегда - как для пустой finnaly, так и для отсутствующей)
        try
        {
          //Открытие составного исключения для finally-части
          excFnlComposite = CompositeExceptionOpen();
          try
          {
          //Dispose для временного объекта
          if (excMthd != null)
          {
            // On failure only the button skin most recently created is disposed. It may already be
            // in the pool and attached as a child.
            ObjectDispose(objButtonSkin, true);
          }
          }
          catch (Exception excItem)
          {
            CompositeExceptionElementAdd(excFnlComposite, excItem);
          }
        }
        catch (Exception excCmmn)
        {
          //Помещение создания составного исключения в отдельную переменную
          excThrow = excCmmn;
        }

        //Обработка после выполнения тела и finnaly-обработчиков (пока только "ErrorHandleTypes = Opcode_FinalyTry_Trow_Catch")
        AfterFinalizerProcess(MethodErrorHandleTypesEnum.Catch_Finally_Trow, ths, excMthd, excFnlComposite, excThrow, prms);
      }
      #endregion
    }

    /// <summary>
    /// Подготавливает содержимое с заданным идентификатором к виду отображения.
    /// </summary>
    /// <param name="iContentSettings">
    /// Настройки содержимого.
    /// </param>
    /// <param name="iContentParameters">
    /// Список параметров представления содержимого.
    /// </param>
    private void ContentPrepare(SWebContent iContentSettings, List<SMessageBoxParameter> iContentParameters)
    {
      //Инициализация контекста метода исключения
      IExceptionHandle ths = this;
      //Входные параметры метода
      object[,] prms = new object[,]
      {
        //Параметр               Значение
        {"iContentSettings",     iContentSettings},
        {"iContentParameters",   iContentParameters}
      };
      //Инициализация помощников для исключения
      Type thsTyp = typeof(UCMessageBox);
      string mtdNme = "ContentPrepare(AIPortableApplicationService1.SWebContent, System.Collections.Generic.List<AIPortableApplicationService1.SMessageBoxParameter>)";
      //Объект для хранения исключения метода
      Exception excThrow = null;
      //Объект для хранения исключения обработчика
      CException excMthd = null;
      //Объект для перехвата исключения
      CException excFnlComposite = null;

      //Перехват исключений
      try
      {
        //Обработка перед выполнением тела метода (пока только "ErrorHandleTypes = Catch_Finally_Trow")
        BeforeBodyProcess(MethodErrorHandleTypesEnum.Catch_Trow, ths, thsTyp, mtdNme, ref excFnlComposite);

        // With no parameters the start page is passed on untouched. Format is never run, so braces
        // in the HTML need no escaping in that case.
        if (iContentParameters != null && iContentParameters.Count > 0)
        {
          byte[] arrByts;
          // The start page may sit in either the static or the dynamic file set. It is removed
          // from whichever set held it, so that the filled page can be added back under the same
          // key below. Add would throw on a key that is already present.
          if (iContentSettings.StaticRelatedFiles.TryGetValue(iContentSettings.StartPage, out arrByts))
          {
            //Перемещаем файл стартовой страницы в динамическую секцию
            iContentSettings.StaticRelatedFiles.Remove(iContentSettings.StartPage);
          }
          else
          {
            // If the start page is in neither set, this indexer throws KeyNotFoundException and
            // the content is left unchanged.
            arrByts = iContentSettings.DynamicRelatedFiles[iContentSettings.StartPage];
            iContentSettings.DynamicRelatedFiles.Remove(iContentSettings.StartPage);
          }
          string strHtml = System.Text.Encoding.UTF8.GetString(arrByts);
          // Sorting happens in place on the caller's list, so the settings object keeps the sorted
          // order after this call.
          iContentParameters.Sort
          (
            (iItem1, iItem2) =>
            {
              return CComparer.Compare(iItem1.Position, iItem2.Position);
            }
          );
          // Parameters fill the start page's composite-format placeholders by sorted position, so
          // {0} is the lowest Position. With values "A","B", "Hello {0}, {1}" becomes "Hello A,
          // B". A literal brace in the HTML must be doubled, and a placeholder index at or above
          // the parameter count throws FormatException.
          strHtml = string.Format(strHtml, iContentParameters.Select(iItem => (object)iItem.Value).ToArray());
          // The settings object is changed in place. A second SettingsApply with the same
          // RichMessage finds the page already in the dynamic set and formats the formatted text
          // again.
          iContentSettings.DynamicRelatedFiles.Add(iContentSettings.StartPage, System.Text.Encoding.UTF8.GetBytes(strHtml));
        }
      }
      //Перехват CommonException
      catch (Exception excException)
      {
        //Перенаправление в пользовательский обработчик исключения метода
        excThrow = excException;
      }
      #region Finally
      //Обработка после выполнения тела метода (пока только "ErrorHandleTypes = Catch_Finally_Trow")
      AfterBodyProcess(MethodErrorHandleTypesEnum.Catch_Trow, ths, excThrow, excFnlComposite, prms, excMthd);
      #endregion
    }

    #endregion

    #region Методы обработки событий

    private void MessageSkin_OnContentHeightChanged(AMessageSkin iSender, double iContentHeight)
    {
      //Инициализация контекста метода исключения
      IExceptionHandle ths = this;
      //Входные параметры метода
      object[,] prms = new object[,]
      {
        //Параметр          Значение
        {"iSender",         iSender },
        {"iContentHeight",  iContentHeight}
      };
      //Инициализация помощников для исключения
      Type thsTyp = typeof(UCMessageBox);
      string mtdNme = "MessageSkin_OnContentHeightChanged(XAMessageBox2.AMessageSkin, System.Double)";
      //Объект для хранения исключения метода
      Exception excThrow = null;
      //Объект для хранения исключения обработчика
      CException excMthd = null;
      //Объект для перехвата исключения
      CException excFnlComposite = null;

      //Перехват исключений
      try
      {
        //Обработка перед выполнением тела метода (пока только "ErrorHandleTypes = Catch_Finally_Trow")
        BeforeBodyProcess(MethodErrorHandleTypesEnum.DontProcess, ths, thsTyp, mtdNme, ref excFnlComposite);

        mclsContainerSkin.Visible = true;
        mclsCaptionSkin.Visible = true;
        mclsMessageSkin.Visible = true;
        foreach (SButtonInfo sptButtonInfo in mdicButtons.Values)
        {
          sptButtonInfo.ButtonSkin.Visible = true;
        }

        // Before the first Resize no size is stored, so showing the parts does not trigger layout
        // here.
        if (mclsSize != null)
        {
          // Layout is redone with a forced layout update because the message height now differs
          // from the height used by the last Resize.
          InternalResize(mclsSize.Value.Width, mclsSize.Value.Height, true);
        }
      }
      //Перехват CommonException
      catch (Exception excException)
      {
        //Перенаправление в пользовательский обработчик исключения метода
        excThrow = excException;
      }
      #region Finally
      //Обработка после выполнения тела метода (пока только "ErrorHandleTypes = Catch_Finally_Trow")
      AfterBodyProcess(MethodErrorHandleTypesEnum.DontProcess, ths, excThrow, excFnlComposite, prms, excMthd);
      #endregion
    }

    private void MessageSkin_OnContentElementPressed(AMessageSkin iSender, string iElementID)
    {
      //Инициализация контекста метода исключения
      IExceptionHandle ths = this;
      //Входные параметры метода
      object[,] prms = new object[,]
      {
        //Параметр          Значение
        {"iSender",         iSender },
        {"iElementID",      iElementID}
      };
      //Инициализация помощников для исключения
      Type thsTyp = typeof(UCMessageBox);
      string mtdNme = "MessageSkin_OnContentElementPressed(XAMessageBox2.AMessageSkin, System.String)";
      //Объект для хранения исключения метода
      Exception excThrow = null;
      //Объект для хранения исключения обработчика
      CException excMthd = null;
      //Объект для перехвата исключения
      CException excFnlComposite = null;

      //Перехват исключений
      try
      {
        //Обработка перед выполнением тела метода (пока только "ErrorHandleTypes = Catch_Finally_Trow")
        BeforeBodyProcess(MethodErrorHandleTypesEnum.DontProcess, ths, thsTyp, mtdNme, ref excFnlComposite);

        OnContentElementPressedInvoke(iElementID);
      }
      //Перехват CommonException
      catch (Exception excException)
      {
        //Перенаправление в пользовательский обработчик исключения метода
        excThrow = excException;
      }
      #region Finally
      //Обработка после выполнения тела метода (пока только "ErrorHandleTypes = Catch_Finally_Trow")
      AfterBodyProcess(MethodErrorHandleTypesEnum.DontProcess, ths, excThrow, excFnlComposite, prms, excMthd);
      #endregion
    }

    /// <summary>
    /// Метод обработки события нажатия на кнопку в диалоговом окне.
    /// </summary>
    /// <param name="iSender">
    /// Компонент, который вызвал событие.
    /// </param>
    private void Button_OnPressed(AButtonSkin iSender)
    {
      //Инициализация контекста метода исключения
      IExceptionHandle ths = this;
      //Входные параметры метода
      object[,] prms = new object[,]
      {
        //Параметр          Значение
        {"iSender",         iSender }
      };
      //Инициализация помощников для исключения
      Type thsTyp = typeof(UCMessageBox);
      string mtdNme = "Button_OnPressed(XAMessageBox2.AButtonSkin)";
      //Объект для хранения исключения метода
      Exception excThrow = null;
      //Объект для хранения исключения обработчика
      CException excMthd = null;
      //Объект для перехвата исключения
      CException excFnlComposite = null;

      //Перехват исключений
      try
      {
        //Обработка перед выполнением тела метода (пока только "ErrorHandleTypes = Catch_Finally_Trow")
        BeforeBodyProcess(MethodErrorHandleTypesEnum.DontProcess, ths, thsTyp, mtdNme, ref excFnlComposite);

        // The indexer throws if the sender is a pooled skin that is not in the current map, for
        // example a hidden leftover.
        OnButtonPressedInvoke(mdicButtons[iSender].ButtonSettings);
      }
      //Перехват CommonException
      catch (Exception excException)
      {
        //Перенаправление в пользовательский обработчик исключения метода
        excThrow = excException;
      }
      #region Finally
      //Обработка после выполнения тела метода (пока только "ErrorHandleTypes = Catch_Finally_Trow")
      AfterBodyProcess(MethodErrorHandleTypesEnum.DontProcess, ths, excThrow, excFnlComposite, prms, excMthd);
      #endregion
    }

    #endregion

    /// <summary>
    /// Устанавливает размеры окна.
    /// </summary>
    /// <param name="iWidth">
    /// Ширина окна.
    /// </param>
    /// <param name="iHeight">
    /// Высота окна.
    /// </param>
    public override void Resize(double iWidth, double iHeight)
    {
      //Инициализация контекста метода исключения
      IExceptionHandle ths = this;
      //Входные параметры метода
      object[,] prms = new object[,]
      {
        //Параметр          Значение
        {"iWidth",          iWidth},
        {"iHeight",         iHeight}
      };
      //Инициализация помощников для исключения
      Type thsTyp = typeof(UCMessageBox);
      string mtdNme = "Resize(System.Double, System.Double)";
      //Объект для хранения исключения метода
      Exception excThrow = null;
      //Объект для хранения исключения обработчика
      CException excMthd = null;
      //Объект для перехвата исключения
      CException excFnlComposite = null;

      //Перехват исключений
      try
      {
        //Обработка перед выполнением тела метода (пока только "ErrorHandleTypes = Catch_Finally_Trow")
        BeforeBodyProcess(MethodErrorHandleTypesEnum.Catch_Finally_Trow, ths, thsTyp, mtdNme, ref excFnlComposite);

        SSize curSize = new SSize(iWidth, iHeight);
        // Layout runs only when the size actually changes. Repeated calls with equal values are
        // ignored until SettingsApply clears the cache.
        if (mclsSize == null || mclsSize.Value != curSize)
        {
          mclsSize = curSize;
          InternalResize(mclsSize.Value.Width, mclsSize.Value.Height, false);
        }
      }
      //Перехват CommonException
      catch (Exception excException)
      {
        //Перенаправление в пользовательский обработчик исключения метода
        excThrow = excException;
      }
      #region Finally
      //Обработка после выполнения тела метода (пока только "ErrorHandleTypes = Catch_Finally_Trow")
      AfterBodyProcess(MethodErrorHandleTypesEnum.Catch_Finally_Trow, ths, excThrow, excFnlComposite, prms, excMthd);
      #endregion
    }

    /// <summary>
    /// Устанавливает размеры окна.
    /// </summary>
    /// <param name="iWidth">
    /// Ширина окна.
    /// </param>
    /// <param name="iHeight">
    /// Высота окна.
    /// </param>
    /// <param name="iWithLayoutUpdate">
    /// Признак обязательного обновления компоновки.
    /// </param>
    private void InternalResize(double iWidth, double iHeight, bool iWithLayoutUpdate)
    {
      //Инициализация контекста метода исключения
      IExceptionHandle ths = this;
      //Входные параметры метода
      object[,] prms = new object[,]
      {
        //Параметр              Значение
        {"iWidth",              iWidth},
        {"iHeight",             iHeight},
        {"iWithLayoutUpdate",   iWithLayoutUpdate}
      };
      //Инициализация помощников для исключения
      Type thsTyp = typeof(UCMessageBox);
      string mtdNme = "InternalResize(System.Double, System.Double, System.Boolean)";
      //Объект для хранения исключения метода
      Exception excThrow = null;
      //Объект для хранения исключения обработчика
      CException excMthd = null;
      //Объект для перехвата исключения
      CException excFnlComposite = null;

      //Перехват исключений
      try
      {
        //Обработка перед выполнением тела метода (пока только "ErrorHandleTypes = Catch_Finally_Trow")
        BeforeBodyProcess(MethodErrorHandleTypesEnum.Catch_Trow, ths, thsTyp, mtdNme, ref excFnlComposite);

        // The minimum height depends on the requested width, not on the clamped width computed
        // below.
        SOffsets sptOfsts = mclsSkinManager.OffsetsGet();
        double dblMinWidth = InternalMinWidthGet(sptOfsts); //Минимальная ширина окна
        double dblMinHeight = InternalMinHeightGet(iWidth, sptOfsts);//Минимальная высота окна
        double dblWidth = Math.Max(iWidth, dblMinWidth);//Новая ширина окна
        double dblHeight = Math.Max(iHeight, dblMinHeight);//Новая высота окна
        double dblCptnHntFxd = mclsCaptionSkin.FixedHeightGet(dblWidth); //Фиксированная высота шапки
        // First() throws InvalidOperationException when there are no buttons. The layout therefore
        // needs at least one button. All buttons are taken to share the height and vertical
        // offsets of the first one.
        SButtonInfo sptBtnInf = mdicButtons.Values.First(); //Общая информация о кнопках
        SControlOffsets sptBtnOfsts = sptOfsts.ButtonOffsets.Values.First();//Смещения кнопок
        double dblBtnHntFxd = sptBtnInf.ButtonSkin.FixedHeightGet(dblWidth);//Фиксированная высота кнопок
        //Максимальная высота сообщения
        double dblMaxMsgHeight =
          dblHeight
          - sptOfsts.ContainerOffsets.Offsets.Top.Value
          - sptOfsts.ContainerOffsets.Offsets.Bottom.Value
          - sptOfsts.CaptionOffsets.Offsets.Top.Value
          - dblCptnHntFxd
          - sptOfsts.CaptionOffsets.Offsets.Bottom.Value
          - sptBtnOfsts.Offsets.Top.Value
          - sptBtnOfsts.Offsets.Bottom.Value
          - dblBtnHntFxd;
        double? dblMsgHeight = mclsMessageSkin.ContentHeightGet();
        // The message skin gives no content height before it has measured its content, so its
        // minimum height for this width is used instead.
        if (dblMsgHeight == null)
        {
          dblMsgHeight = mclsMessageSkin.MinHeightGet(dblWidth);
        }
        // Longer content is cut to the available room, so the window never grows past the clamped
        // height.
        dblMsgHeight = Math.Min(dblMsgHeight.Value, dblMaxMsgHeight);

        //Подгонка заднего фона по размеру окна
        SRect sptBgrndNwRct =
          CControlSizeLogic.ControlPositionGet(
            0,
            0,
            dblWidth,
            dblHeight,
            sptOfsts.BackgroundOffsets,
            mclsBackgroundSkin);
        mclsBackgroundSkin.SizeAndPositionSet(sptBgrndNwRct);
        mclsBackgroundSkin.Resize(sptBgrndNwRct.Width, sptBgrndNwRct.Height);

        //Подгонка контейнера по размеру окна
        SRect sptCntnNwRct = new SRect();
        sptCntnNwRct.Width = dblWidth - sptOfsts.ContainerOffsets.Offsets.Left.Value - sptOfsts.ContainerOffsets.Offsets.Right.Value;
        // The container shrinks by the message space left unused. With a height of 400, offsets of
        // 10 and 10, room of 290 and a message of 100, the result is 400 − 20 − 290 + 100 = 190.
        sptCntnNwRct.Height = dblHeight - sptOfsts.ContainerOffsets.Offsets.Top.Value - sptOfsts.ContainerOffsets.Offsets.Bottom.Value - dblMaxMsgHeight + dblMsgHeight.Value;
        sptCntnNwRct.Left = sptOfsts.ContainerOffsets.Offsets.Left.Value;
        // This centres the container vertically and floors the result to whole units. A 190-unit
        // container in 400 gets a top of floor(105) = 105.
        sptCntnNwRct.Top = Math.Floor(0.5 * (dblHeight - sptCntnNwRct.Height));
        mclsContainerSkin.SizeAndPositionSet(sptCntnNwRct);
        mclsContainerSkin.Resize(sptCntnNwRct.Width, sptCntnNwRct.Height);

        //Подгонка заголовка по размеру окна
        SRect sptCptnNwRct =
          CControlSizeLogic.ControlPositionGet(
            sptCntnNwRct.Left,
            sptCntnNwRct.Top,
            sptCntnNwRct.Width,
            sptCntnNwRct.Height,
            sptOfsts.CaptionOffsets,
            mclsCaptionSkin);
        mclsCaptionSkin.SizeAndPositionSet(sptCptnNwRct);
        mclsCaptionSkin.Resize(sptCptnNwRct.Width, sptCptnNwRct.Height);

        //Подгонка кнопок по размеру окна
        double dblBtnsTop = dblHeight;
        foreach (SButtonInfo sptButtonInfo in mdicButtons.Values)
        {
          SRect sptBtnNwRct =
            CControlSizeLogic.ControlPositionGet(
              sptCntnNwRct.Left,
              sptCntnNwRct.Top,
              sptCntnNwRct.Width,
              sptCntnNwRct.Height,
              sptOfsts.ButtonOffsets[sptButtonInfo.ButtonSkinSettings],
              sptButtonInfo.ButtonSkin);
          sptButtonInfo.ButtonSkin.SizeAndPositionSet(sptBtnNwRct);
          sptButtonInfo.ButtonSkin.Resize(sptBtnNwRct.Width, sptBtnNwRct.Height);
          dblBtnsTop = Math.Min(dblBtnsTop, sptBtnNwRct.Top);
        }

        //Подгонка сообщения по размеру окна
        SRect sptMsgNwRct =
          CControlSizeLogic.ControlPositionGet(
            sptCntnNwRct.Left,
            sptCptnNwRct.Bottom,
            sptCntnNwRct.Width,
            dblMsgHeight.Value,
            sptOfsts.MessageOffsets,
            mclsMessageSkin);
        mclsMessageSkin.SizeAndPositionSet(sptMsgNwRct);
        mclsMessageSkin.Resize(sptMsgNwRct.Width, sptMsgNwRct.Height);

        //При необходимости обновления компоновки, обновляем её
        if (iWithLayoutUpdate)
        {
          LayoutUpdate();
        }
      }
      //Перехват CommonException
      catch (Exception excException)
      {
        //Перенаправление в пользовательский обработчик исключения метода
        excThrow = excException;
      }
      #region Finally
      //Обработка после выполнения тела метода (пока только "ErrorHandleTypes = Catch_Finally_Trow")
      AfterBodyProcess(MethodErrorHandleTypesEnum.Catch_Trow, ths, excThrow, excFnlComposite, prms, excMthd);
      #endregion
    }

    /// <summary>
    /// Получает минимальную высоту для диалогового окна.
    /// </summary>
    /// <param name="iWidth">
    /// Целевая ширина.
    /// </param>
    /// <param name="iOffsets">
    /// Корректировки размеров диалогового окна.
    /// </param>
    /// <returns>
    /// Минимальная высота диалогового окна.
    /// </returns>
    private double InternalMinHeightGet(double iWidth, SOffsets iOffsets)
    {
      //Инициализация контекста метода исключения
      IExceptionHandle ths = this;
      //Входные параметры метода
      object[,] prms = new object[,]
      {
        //Параметр              Значение
        {"iWidth",              iWidth},
        {"iOffsets",            iOffsets}
      };
      //Инициализация помощников для исключения
      Type thsTyp = typeof(UCMessageBox);
      string mtdNme = "InternalMinHeightGet(System.Double, XAMessageBox2.SOffsets)";
      //Возвращаемое значение метода - Инициализация значения по умолчанию
      double rtrn = 0.0;
      //Объект для хранения исключения метода
      Exception excThrow = null;
      //Объект для хранения исключения обработчика
      CException excMthd = null;
      //Объект для перехвата исключения
      CException excFnlComposite = null;

      //Перехват исключений
      try
      {
        //Обработка перед выполнением тела метода (пока только "ErrorHandleTypes = Catch_Finally_Trow")
        BeforeBodyProcess(MethodErrorHandleTypesEnum.Catch_Trow, ths, thsTyp, mtdNme, ref excFnlComposite);

        //Минимальная высота фона
        double mnhghtBckgrnd = mclsBackgroundSkin.MinHeightGet(iWidth);
        //Минимальная высота заголовка с учётом валидных смещений
        double mnhghtCptn =
          CControlSizeLogic.ControlMinHeightGet(
            mclsCaptionSkin.MinHeightGet(iWidth),
            iOffsets.CaptionOffsets);
        //Минимальная высота сообщения с учётом валидных смещений
        double mnhghtMsg =
          CControlSizeLogic.ControlMinHeightGet(
            mclsMessageSkin.MinHeightGet(iWidth),
            iOffsets.MessageOffsets);
        //Инициализация общей минимальной высоты кнопок
        double mnhghtBtn = 0.0;
        //Перебор кнопок для определения максимальной минимальной высоты
        foreach (SButtonInfo sptButtonInfo in mdicButtons.Values)
        {
          //Минимальная высота кнопки с учётом её смещений
          double mnhghtBtnItm =
            CControlSizeLogic.ControlMinHeightGet(
              sptButtonInfo.ButtonSkin.MinHeightGet(iWidth),
              iOffsets.ButtonOffsets[sptButtonInfo.ButtonSkinSettings]);
          //Получение наибольшей высоты
          mnhghtBtn = Math.Max(mnhghtBtn, mnhghtBtnItm);
        }
        //Высота за вычетом недоступной
        rtrn = Math.Max(mnhghtCptn + mnhghtMsg + mnhghtBtn, mnhghtBckgrnd);
      }
      //Перехват CommonException
      catch (Exception excException)
      {
        //Помещение исключения в индикатор его наличия
        excThrow = excException;
      }
      #region Finally
      finally
      {
        //Обработка после выполнения тела метода (пока только "ErrorHandleTypes = Catch_Finally_Trow")
        AfterBodyProcess(MethodErrorHandleTypesEnum.Catch_Trow, ths, excThrow, excFnlComposite, prms, excMthd);
      }
      #endregion
      return rtrn;
    }

    /// <summary>
    /// Получает минимальную ширину для диалогового окна.
    /// </summary>
    /// <param name="iOffsets">
    /// Корректировки размеров диалогового окна.
    /// </param>
    /// <returns>
    /// Минимальная ширина диалогового окна.
    /// </returns>
    private double InternalMinWidthGet(SOffsets iOffsets)
    {
      //Инициализация контекста метода исключения
      IExceptionHandle ths = this;
      //Входные параметры метода
      object[,] prms = new object[,]
      {
        //Параметр                Значение
        {"iOffsets",           iOffsets}
      };
      //Инициализация помощников для исключения
      Type thsTyp = typeof(UCMessageBox);
      string mtdNme = "InternalMinWidthGet(XAMessageBox2.SOffsets)";
      //Возвращаемое значение метода - Инициализация значения по умолчанию
      double rtrn = 0.0;
      //Объект для хранения исключения метода
      Exception excThrow = null;
      //Объект для хранения исключения обработчика
      CException excMthd = null;
      //Объект для перехвата исключения
      CException excFnlComposite = null;

      //Перехват исключений
      try
      {
        //Обработка перед выполнением тела метода (пока только "ErrorHandleTypes = Catch_Finally_Trow")
        BeforeBodyProcess(MethodErrorHandleTypesEnum.Catch_Trow, ths, thsTyp, mtdNme, ref excFnlComposite);

        //Минимальная ширина фона
        double mnwdthBckgrnd = mclsBackgroundSkin.MinWidthGet();
        //Минимальная ширина заголовка с учётом валидных смещений
        double mnwdthCptn =
          CControlSizeLogic.ControlMinWidthGet(
            mclsCaptionSkin.MinWidthGet(),
            iOffsets.CaptionOffsets);
        //Минимальная ширина сообщения с учётом валидных смещений
        double mnwdthMsg =
          CControlSizeLogic.ControlMinWidthGet(
            mclsMessageSkin.MinWidthGet(),
            iOffsets.MessageOffsets);
        //Инициализация общей минимальной ширины кнопок
        double mnwdthBtn = 0.0;
        //Перебор кнопок для общей минимальной ширины кнопок
        foreach (SButtonInfo sptButtonInfo in mdicButtons.Values)
        {
          //Минимальная ширина кнопки с учётом её смещений
          double mnwdthBtnItm =
            CControlSizeLogic.ControlMinWidthGet(
              sptButtonInfo.ButtonSkin.MinWidthGet(),
              iOffsets.ButtonOffsets[sptButtonInfo.ButtonSkinSettings]);
          //Получение общей ширины кнопок
          mnwdthBtn = mnwdthBtn + mnwdthBtnItm;
        }
        //Наибольшая из минимальных ширин
        rtrn = Math.Max(rtrn, mnwdthBckgrnd);
        rtrn = Math.Max(rtrn, mnwdthCptn);
        rtrn = Math.Max(rtrn, mnwdthMsg);
        rtrn = Math.Max(rtrn, mnwdthBtn);
      }
      #region Catch
      //Перехват CommonException
      catch (Exception excException)
      {
        //Помещение исключения в индикатор его наличия
        excThrow = excException;
      }
      #endregion
      //Обработка после выполнения тела метода (пока только "ErrorHandleTypes = Catch_Finally_Trow")
      AfterBodyProcess(MethodErrorHandleTypesEnum.Catch_Trow, ths, excThrow, excFnlComposite, prms, excMthd);
      return rtrn;
    }

    #region Методы обработки события

    private void OnButtonPressedInvoke(SMessageBoxButtonSettings iButton)
    {
      //Инициализация контекста метода исключения
      IExceptionHandle ths = this;
      //Входные параметры метода
      object[,] prms = new object[,]
      {
        //Параметр          Значение
        {"iButton",       iButton}
      };
      //Инициализация помощников для исключения
      Type thsTyp = typeof(UCMessageBox);
      string mtdNme = "OnButtonPressedInvoke(AIPortableApplicationService1.SMessageBoxButtonSettings)";
      //Объект для перехвата исключения
      Exception excThrow = null;
      //Объект для хранения исключения метода
      CException excMthd = null;
      //Объект для перехвата исключения
      CException excFnlComposite = null;

      //Перехват исключений
      try
      {
        //Обработка перед выполнением тела метода (пока только "ErrorHandleTypes = Catch_Finally_Trow")
        BeforeBodyProcess(MethodErrorHandleTypesEnum.Catch_Trow, ths, thsTyp, mtdNme, ref excFnlComposite);

        if (OnButtonPressed != null)
        {
          // Subscriber errors are collected through the composite error mechanism instead of
          // escaping straight into the skin's event dispatch.
          CodeInCompositeErrorExecute
          (
            delegate ()
            {
              OnButtonPressed(this, iButton);
            }
          );
        }
      }
      //Перехват CommonException
      catch (Exception excException)
      {
        //Перенаправление в пользовательский обработчик исключения метода
        excThrow = excException;
      }
      #region Catch
      finally
      {
        //Обработка после выполнения тела метода (пока только "ErrorHandleTypes = Catch_Finally_Trow")
        AfterBodyProcess(MethodErrorHandleTypesEnum.Catch_Trow, ths, excThrow, excFnlComposite, prms, excMthd);
      }
      #endregion
    }

    private void OnContentElementPressedInvoke(string iElementID)
    {
      //Инициализация контекста метода исключения
      IExceptionHandle ths = this;
      //Входные параметры метода
      object[,] prms = new object[,]
      {
        //Параметр          Значение
        {"iElementID",    iElementID}
      };
      //Инициализация помощников для исключения
      Type thsTyp = typeof(UCMessageBox);
      string mtdNme = "OnContentElementPressedInvoke(System.String)";
      //Объект для перехвата исключения
      Exception excThrow = null;
      //Объект для хранения исключения метода
      CException excMthd = null;
      //Объект для перехвата исключения
      CException excFnlComposite = null;

      //Перехват исключений
      try
      {
        //Обработка перед выполнением тела метода (пока только "ErrorHandleTypes = Catch_Finally_Trow")
        BeforeBodyProcess(MethodErrorHandleTypesEnum.Catch_Trow, ths, thsTyp, mtdNme, ref excFnlComposite);

        if (OnContentElementPressed != null)
        {
          CodeInCompositeErrorExecute
          (
            delegate ()
            {
              OnContentElementPressed(this, iElementID);
            }
          );
        }
      }
      //Перехват CommonException
      catch (Exception excException)
      {
        //Перенаправление в пользовательский обработчик исключения метода
        excThrow = excException;
      }
      #region Catch
      finally
      {
        //Обработка после выполнения тела метода (пока только "ErrorHandleTypes = Catch_Finally_Trow")
        AfterBodyProcess(MethodErrorHandleTypesEnum.Catch_Trow, ths, excThrow, excFnlComposite, prms, excMthd);
      }
      #endregion
    }

    #endregion

    #region Обработчики внутренних событий объекта

    private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
    {
      //Инициализация контекста метода исключения
      IExceptionHandle ths = this;
      //Входные параметры метода
      object[,] prms = new object[,]
      {
        //Параметр                Значение
        {"iSender",               iSender},
        {"iException",            iException}
      };
      //Инициализация помощников для исключения
      Type thsTyp = typeof(UCMessageBox);
      string mtdNme = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";
      //Объект для хранения исключения метода
      Exception excThrow = null;
      //Объект для хранения исключения обработчика
      CException excMthd = null;
      //Объект для перехвата исключения
      CException excFnlComposite = null;

      //Перехват исключений
      try
      {
        //Обработка перед выполнением тела метода (пока только "ErrorHandleTypes = Catch_Finally_Trow")
        BeforeBodyProcess(MethodErrorHandleTypesEnum.DontProcess, ths, thsTyp, mtdNme, ref excFnlComposite);

        //Перенаправление в компонент пользовательского обработчика исключения
        OnErrorOccurredNotIsolationHandle(this, iException);
      }
      //Перехват CommonException
      catch (Exception excException)
      {
        //Перенаправление в пользовательский обработчик исключения метода
        excThrow = excException;
      }
      #region Finally
      //Обработка после выполнения тела метода (пока только "ErrorHandleTypes = Catch_Finally_Trow")
      AfterBodyProcess(MethodErrorHandleTypesEnum.DontProcess, ths, excThrow, excFnlComposite, prms, excMthd);
      #endregion
    }

    void IChildObjectsDisposeMethod.ChildObjectsDispose()
    {
      //Инициализация контекста метода исключения
      IExceptionHandle ths = this;
      //Входные параметры метода
      object[,] prms = null;
      //Инициализация помощников для исключения
      Type thsTyp = typeof(UCMessageBox);
      string mtdNme = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
      //Объект для перехвата исключения
      Exception excThrow = null;
      //Объект для хранения исключения метода
      CException excMthd = null;
      //Объект для перехвата исключения
      CException excFnlComposite = null;

      //Перехват исключений
      try
      {
        //Обработка перед выполнением тела метода (пока только "ErrorHandleTypes = Catch_Finally_Trow")
        BeforeBodyProcess(MethodErrorHandleTypesEnum.Opcode_FinalyTry_Trow_Catch, ths, thsTyp, mtdNme, ref excFnlComposite);

        // Buttons are disposed before the skin manager that created them. The map is only cleared
        // because it refers to the same skins.
        ObjectDispose(mlstButtonSkins, true);

        mdicButtons = null;

        // The manager and the fixed skins are nulled after disposal, so a later SettingsApply
        // would create new ones instead of reusing disposed objects.
        ObjectDispose(mclsSkinManager, true);
        mclsSkinManager = null;

        ObjectDispose(mclsBackgroundSkin, true);
        mclsBackgroundSkin = null;

        ObjectDispose(mclsContainerSkin, true);
        mclsContainerSkin = null;

        ObjectDispose(mclsCaptionSkin, true);
        mclsCaptionSkin = null;

        ObjectDispose(mclsMessageSkin, true);
        mclsMessageSkin = null;

      }
      //Перехват CommonException
      catch (Exception excException)
      {
        //Помещение исключения в индикатор его наличия
        excThrow = excException;
      }
      #region Finally
      //Обработка после выполнения тела метода (пока только "ErrorHandleTypes = Catch_Finally_Trow")
      AfterBodyProcess(MethodErrorHandleTypesEnum.Opcode_FinalyTry_Trow_Catch, ths, excThrow, excFnlComposite, prms, excMthd);
      #endregion
    }

    #endregion

    #region Инициализация

    /// <summary>
    /// Создаёт новый объект класса UCMessageBox.
    /// </summary>
    public UCMessageBox() : base()
    {
    }

    #endregion

    #region Делегаты

    /// <summary>
    /// Представляет метод-обработчик события нажатия на кнопку в окне сообщения.
    /// </summary>
    /// <param name="iSender">
    /// Окно, в котором произошло событие нажатия на кнопку.
    /// </param>
    /// <param name="iButtonSettings">
    /// Настройки кнопки, на которую нажали.
    /// </param>
    public delegate void OnButtonPressedDelegate(UCMessageBox iSender, SMessageBoxButtonSettings iButtonSettings);

    /// <summary>
    /// Представляет метод-обработчик события нажатия на элемент содержимого в окне сообщения.
    /// </summary>
    /// <param name="iSender">
    /// Окно, в котором произошло событие нажатия на кнопку.
    /// </param>
    /// <param name="iElementID">
    /// Идентификатор элемента, на который нажали.
    /// </param>
    public delegate void OnContentElementPressedDelegate(UCMessageBox iSender, string iElementID);

    #endregion

  }
}
