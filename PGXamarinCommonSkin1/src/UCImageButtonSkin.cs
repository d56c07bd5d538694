using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

using GalroRio;
using AIPortableService2;
using SolneDex;
using XAButton1;
using XALabel1;
using XARoundedRect1;
using XASvgView1;
using PGPortableUISettingsProvider2;

namespace PGXamarinCommonSkin1
{
  /*
    Класс, визуализирующий кнопку-иконку в общем дизайне, по значениям, создаваемым методами где-либо еще
    */
  public class UCImageButtonSkin : AButtonSkin, IChildObjectsDisposeMethod
  {
    //Настройки скина.
    private SImageButtonSkinSettings mclsSkinSettings;

    //Рамка и фон кнопки.
    private UCRoundedRect mclsBackground;

    //Изображение.
    private UCSvgView mclsIcon;

    /// <summary>
    /// Builds the two children once, background first and icon second, so the icon is drawn over
    /// the circle. The null checks keep a second call from adding duplicate children.
    /// </summary>
    public UCImageButtonSkin()
    {
      //Данные для обработки исключений.
      object[,] arrParameters = null;
      // Every method here follows one pattern: the body runs in a try, any exception is stored,
      // and AfterBodyProcess decides what to do with it. Nothing is rethrown directly from the
      // catch.
      Exception objLastException = null;
      CException objOuterException = null;
      CException objException = null;
      try
      {
        //Проверяет входные параметры и состояние полей объекта
        CExceptionService.BeforeBodyProcess
          (MethodErrorHandleTypesEnum.Constructor, this, typeof(UCImageButtonSkin), "UCImageButtonSkin()", ref objException);

        if (mclsBackground == null)
        {
          mclsBackground = new UCRoundedRect();
          // Errors from the child are passed up through this skin's own handler, so the child must
          // be subscribed before it is appended.
          mclsBackground.OnErrorOccurred += Handler_OnErrorOccurred;
          ChildAppend(mclsBackground);
        }
        if (mclsIcon == null)
        {
          mclsIcon = new UCSvgView();
          mclsIcon.OnErrorOccurred += Handler_OnErrorOccurred;
          ChildAppend(mclsIcon);
        }
      }
      //Обработка исключения.
      catch (Exception EX)
      {
        objLastException = EX;
      };
      //Проверяет результат выполнения метода.
      CExceptionService.AfterBodyProcess
        (MethodErrorHandleTypesEnum.Constructor, this, objLastException, objException, arrParameters, objOuterException);
    }

    /*
      Метод применяет указанные настройки скина.
      */
    public override void SettingsApply(object iSkinSettings)
    {
      //Данные для обработки исключений.
      object[,] arrParameters = new object[,] { {"iSkinSettings", iSkinSettings } };
      // SettingsApply has to run before Resize, StateChange or MinWidthGet, because all of them
      // read mclsSkinSettings. Until then it is null and those methods end in the catch.
      Exception objLastException = null;
      CException objOuterException = null;
      CException objException = null;
      try
      {
        //Проверяет входные параметры и состояние полей объекта
        CExceptionService.BeforeBodyProcess
          (MethodErrorHandleTypesEnum.Public, this, typeof(UCImageButtonSkin), "SettingsApply(System.Object)", ref objException);

        //Запоминает необходимые параметры.
        mclsSkinSettings = (SImageButtonSkinSettings)iSkinSettings;

        //Формирует настройки для элемента фона: пусть скругления наружных углов обеспечивают получение "кружка".
        SRoundedRectSettings clsSettings = new SRoundedRectSettings();

        //Применяет настройки.
        mclsBackground.SettingsApply(clsSettings);

        //Получает набор SVG-настроек для формирования нужного адреса ресурса в зависимости от запрошенного типа иконки.
        SSvgViewSettings clsSvgViewSettings = SvgSettingsGet(mclsSkinSettings.IconType);

        //Применяет настройки.
        mclsIcon.SettingsApply(clsSvgViewSettings);
      }
      //Обработка исключения.
      catch (Exception EX)
      {
        // A cast failure, when the object passed in is not SImageButtonSkinSettings, lands here
        // along with any other error.
        objLastException = EX;
      };
      //Проверяет результат выполнения метода.
      CExceptionService.AfterBodyProcess
        (MethodErrorHandleTypesEnum.Public, this, objLastException, objException, arrParameters, objOuterException);
    }
    /*
      Метод возвращает объект с настройками скина.
      */
    public override object SettingsGet()
    {
      //Возвращаемое методом значение.
      object Result = null;

      //Данные для обработки исключений.
      object[,] arrParameters = null;
      Exception objLastException = null;
      CException objOuterException = null;
      CException objException = null;
      try
      {
        //Проверяет входные параметры и состояние полей объекта
        CExceptionService.BeforeBodyProcess
          (MethodErrorHandleTypesEnum.Public, this, typeof(UCImageButtonSkin), "SettingsGet()", ref objException);

        //Возвращает настройки.
        Result = mclsSkinSettings;
      }
      //Обработка исключения.
      catch (Exception EX)
      {
        // Returns the same settings object that was applied, not a copy, so changes the caller
        // makes to it are seen by this skin.
        objLastException = EX;
      };
      //Проверяет результат выполнения метода.
      CExceptionService.AfterBodyProcess
        (MethodErrorHandleTypesEnum.Public, this, objLastException, objException, arrParameters, objOuterException);

      //Возвращает результат выполнения метода.
      return Result;
    }

    /*
      Метод возвращает значение высоты для задания "Height" в запрос "Measure" элемента (при условии, что 
      является статическим, то есть не зависит от ширины); если предпочитается динамическая высота - то 0.
     */
    public override double FixedHeightGet()
    {
      //Возвращаемое методом значение.
      double Result = default(double);

      //Данные для обработки исключений.
      object[,] arrParameters = null;
      Exception objLastException = null;
      CException objOuterException = null;
      CException objException = null;
      try
      {
        //Проверяет входные параметры и состояние полей объекта
        CExceptionService.BeforeBodyProcess
          (MethodErrorHandleTypesEnum.Public, this, typeof(UCImageButtonSkin), "FixedHeightGet()", ref objException);

        //В общем случае динамическая высота.
        Result = 0;
      }
      //Обработка исключения.
      catch (Exception EX)
      {
        // A zero result means the height is not fixed and is left to the layout.
        objLastException = EX;
      };
      //Проверяет результат выполнения метода.
      CExceptionService.AfterBodyProcess
        (MethodErrorHandleTypesEnum.Public, this, objLastException, objException, arrParameters, objOuterException);

      //Возвращает результат выполнения метода.
      return Result;
    }
    /*
      Метод возвращает минимальное значение ширины элемента (для использования элементом окна при рассчете
      минимально необходимого ему места).
     */
    public override double MinWidthGet()
    {
      //Возвращаемое методом значение.
      double Result = default(double);

      //Данные для обработки исключений.
      object[,] arrParameters = null;
      Exception objLastException = null;
      CException objOuterException = null;
      CException objException = null;
      try
      {
        //Проверяет входные параметры и состояние полей объекта
        CExceptionService.BeforeBodyProcess
          (MethodErrorHandleTypesEnum.Public, this, typeof(UCImageButtonSkin), "MinWidthGet()", ref objException);

        //Минимально необходимая ширина - соответствует размеру иконки.
        Result = mclsSkinSettings.IconSize.Width;
      }
      //Обработка исключения.
      catch (Exception EX)
      {
        // Only the icon width counts toward the minimum; the round background can shrink below it,
        // because its size comes from the smaller side in Resize.
        objLastException = EX;
      };
      //Проверяет результат выполнения метода.
      CExceptionService.AfterBodyProcess
        (MethodErrorHandleTypesEnum.Public, this, objLastException, objException, arrParameters, objOuterException);

      //Возвращает результат выполнения метода.
      return Result;
    }

    /*
      Метод определяет расположение и размеры элементов кнопки в соответствии с выделенным для нее размером.
      */
    public override void Resize(double iWidth, double iHeight)
    {
      //Данные для обработки исключений.
      object[,] arrParameters = new object[,] { {"iWidth", iWidth }, {"iHeight", iHeight } };
      Exception objLastException = null;
      CException objOuterException = null;
      CException objException = null;
      try
      {
        //Проверяет входные параметры и состояние полей объекта
        CExceptionService.BeforeBodyProcess
          (MethodErrorHandleTypesEnum.Public, this, typeof(UCImageButtonSkin), "Resize(System.Double, System.Double)", ref objException);

        // The circle's diameter is the smaller side, so the circle always fits inside the given
        // area. With 60 by 40 the diameter is 40, the radii are 20, and the circle is placed at
        // (10, 0).
        double dblCornerRadius = Math.Min(iWidth, iHeight);

        //Выполняет подгонку настроек фона.
        SRoundedRectSettings clsSettings = mclsBackground.SettingsGet();
        // Half the diameter, rounded down, turns the rounded rectangle into a circle. With an odd
        // side such as 41 the radius is 20, so the shape is a rectangle with slightly rounded
        // corners rather than a perfect circle.
        clsSettings.RadiusX = Math.Floor(dblCornerRadius / 2);
        clsSettings.RadiusY = Math.Floor(dblCornerRadius / 2);
        // The radii are written back onto the settings returned by SettingsGet, so any colour set
        // earlier by StateChange is kept.
        mclsBackground.SettingsApply(clsSettings);

        //Определяет размер фигурки фона.
        mclsBackground.SizeAndPositionSet(
          Math.Ceiling((iWidth - dblCornerRadius) / 2), Math.Ceiling((iHeight - dblCornerRadius) / 2), dblCornerRadius, dblCornerRadius
          );

        //Определяет размер иконки.
        mclsIcon.SizeAndPositionSet(
          Math.Ceiling((iWidth - mclsSkinSettings.IconSize.Width) / 2), Math.Ceiling((iHeight - mclsSkinSettings.IconSize.Height) / 2),
          mclsSkinSettings.IconSize.Width, mclsSkinSettings.IconSize.Height
          );
      }
      //Обработка исключения.
      catch (Exception EX)
      {
        objLastException = EX;
      };
      //Проверяет результат выполнения метода.
      CExceptionService.AfterBodyProcess
        (MethodErrorHandleTypesEnum.Public, this, objLastException, objException, arrParameters, objOuterException);
    }

    /*
      Метод изменяет свойства скина в зависимости от того, в каком состоянии находится кнопка
      */
    public override void StateChange(ButtonStatesEnum iState, bool iIsToggled)
    {
      //Данные для обработки исключений.
      object[,] arrParameters = new object[,] { {"iState", iState }, {"iIsToggled", iIsToggled } };
      Exception objLastException = null;
      CException objOuterException = null;
      CException objException = null;
      try
      {
        //Проверяет входные параметры и состояние полей объекта
        CExceptionService.BeforeBodyProcess
          (MethodErrorHandleTypesEnum.Public, this, typeof(UCImageButtonSkin), "StateChange(AIPortableService2.ButtonStatesEnum, System.Boolean)", ref objException);

        //Определяет цвета для нужного состояния.
        SColorSettings clsColors = mclsSkinSettings.Colors[iState];

        //Выполняет окраску фона.
        SRoundedRectSettings clsSettings = mclsBackground.SettingsGet();
        // A state with no background colour becomes 0 through GetValueOrDefault, which gives a
        // fully transparent fill.
        clsSettings.FillColor = Color.FromUint(clsColors.Background.GetValueOrDefault());
        mclsBackground.SettingsApply(clsSettings);

        //Выполняет окраску иконки: необходимо заново создать SVG-настройки, чтобы получить не измененный вариант - дабы
        //создать согласованный маппинг для цветов.
        SSvgViewSettings clsSvgViewSettings = SvgSettingsGet(mclsSkinSettings.IconType);
        // The mapping is rebuilt from a fresh copy of the SVG settings, so the source colour is
        // always the icon's original Idle colour. Building on the last applied mapping would chain
        // one state's colour onto the next.
        clsSvgViewSettings.ColorMapping = new Dictionary<uint, uint>();
        clsSvgViewSettings.ColorMapping.Add(
          mclsSkinSettings.Colors[ButtonStatesEnum.Idle].Foreground.GetValueOrDefault(), clsColors.Foreground.GetValueOrDefault()
          );
        // Colours[iState] and Colours[Idle] are both looked up by key, so the settings must
        // contain Idle and every state that can be passed in. A missing key ends in the catch and
        // leaves the icon unrecoloured.
        mclsIcon.SettingsApply(clsSvgViewSettings);
      }
      //Обработка исключения.
      catch (Exception EX)
      {
        objLastException = EX;
      };
      //Проверяет результат выполнения метода.
      CExceptionService.AfterBodyProcess
        (MethodErrorHandleTypesEnum.Public, this, objLastException, objException, arrParameters, objOuterException);
    }

    /* 
      Методы интерфейса IChildObjectsDisposeMethod: выполняют уничтожение дочерних объектов.
      */
    void IChildObjectsDisposeMethod.ChildObjectsDispose()
    {
      //Данные для обработки исключений.
      object[,] arrParameters = null;
      Exception objLastException = null;
      CException objOuterException = null;
      CException objException = null;
      try
      {
        //Проверяет входные параметры и состояние полей объекта
        CExceptionService.BeforeBodyProcess
          (MethodErrorHandleTypesEnum.Other, this, typeof(UCImageButtonSkin), "IChildObjectsDisposeMethod.ChildObjectsDispose()",
          ref objException);

        //Отключает сборщик мусора от уничтожаемого объекта.
        CExceptionService.ObjectDispose(mclsBackground, true);
        // Each field is set to null right after its child is disposed. After this call, Resize and
        // SettingsApply fail in the catch instead of drawing disposed objects.
        mclsBackground = null;
        CExceptionService.ObjectDispose(mclsIcon, true);
        mclsIcon = null;
      }
      //Обработка исключения.
      catch (Exception EX)
      {
        objLastException = EX;
      };
      //Проверяет результат выполнения метода.
      CExceptionService.AfterBodyProcess
        (MethodErrorHandleTypesEnum.Other, this, objLastException, objException, arrParameters, objOuterException);
    }


    /*
      Метод возвращает SVG-настройки нужных параметров
     */
    private SSvgViewSettings SvgSettingsGet(IconTypesEnum iIconType)
    {
      //Возвращаемое методом значение.
      SSvgViewSettings Result = null;

      //Данные для обработки исключений.
      object[,] arrParameters = new object[,] { { "iIconType", iIconType } };
      Exception objLastException = null;
      CException objOuterException = null;
      CException objException = null;

      //Обработка исключений.
      try
      {
        //Проверяет входные параметры и состояние полей объекта.
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.Private, this, typeof(UCImageButtonSkin), "SvgSettingsGet(PGPortableUISettingsProvider2.IconTypesEnum)",
          ref objException
          );

        //Формирует настройки.
        Result = new SSvgViewSettings();

        //Получает SVG-настройки.
        SSvgSettings clsSvgSettings = CGraphicProvider.SvgSettingsGet(iIconType);

        //Заполняет структуру назначения.
        Result.Name = clsSvgSettings.ResourceName;
        // The mapping is the same object held by the provider's settings, not a copy. StateChange
        // therefore replaces it with a new dictionary rather than adding to it.
        Result.ColorMapping = clsSvgSettings.ColorMapping;
        switch (clsSvgSettings.XAlign)
        {
          // Converts the provider's alignment to the Xamarin.Forms TextAlignment. Any other value
          // is reported through SystemExceptionThrow, and the Y alignment is then left as it was.
          case AlignmentsEnum.Start:
            Result.XAlign = TextAlignment.Start;
            break;
          case AlignmentsEnum.Center:
            Result.XAlign = TextAlignment.Center;
            break;
          case AlignmentsEnum.End:
            Result.XAlign = TextAlignment.End;
            break;
          default:
            //Сообщает о возникшей ошибке.
            CExceptionService.SystemExceptionThrow(
            "Указано нераспознанное значение нумератора AlignmentsEnum.", "Значение нумератора", clsSvgSettings.XAlign
            );
            break;
        }
        switch (clsSvgSettings.YAlign)
        {
          case AlignmentsEnum.Start:
            Result.YAlign = TextAlignment.Start;
            break;
          case AlignmentsEnum.Center:
            Result.YAlign = TextAlignment.Center;
            break;
          case AlignmentsEnum.End:
            Result.YAlign = TextAlignment.End;
            break;
          default:
            //Сообщает о возникшей ошибке.
            CExceptionService.SystemExceptionThrow(
            "Указано нераспознанное значение нумератора AlignmentsEnum.", "Значение нумератора", clsSvgSettings.YAlign
            );
            break;
        }
      }
      //Обработка исключения.
      catch (Exception EX)
      {
        objLastException = EX;
      };
      //Проверяет результат выполнения метода.
      CExceptionService.AfterBodyProcess(
        MethodErrorHandleTypesEnum.Private, this, objLastException, objException, arrParameters, objOuterException
        );

      //Возвращает результат выполнения метода.
      return Result;
    }


    /*
      Методы-обработчики событий.
    */

    /*
      Обработчик события "возникновение исключения в дочернем объекте".
      */
    private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
    {
      //Данные для обработки исключений.
      object[,] arrParameters = new object[,] { { "iSender", iSender }, { "iException", iException } };
      // Error events from the children end here and are handled at this skin's level.
      Exception objLastException = null;
      CException objOuterException = null;
      CException objException = null;

      //Обработка исключений.
      try
      {
        //Проверяет входные параметры и состояние полей объекта.
        CExceptionService.BeforeBodyProcess(
          MethodErrorHandleTypesEnum.EventHandler, this, typeof(UCImageButtonSkin),
          "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)", ref objException
          );

        //Инициирует перехват исключения на своем уровне.
        CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
      }
      //Обработка исключения.
      catch (Exception EX)
      {
        objLastException = EX;
      };
      //Проверяет результат выполнения метода.
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, this, objLastException, objException, arrParameters, objOuterException);
    }

  }
}
