using System;
using Xamarin.Forms;

using GalroRio;
using AIPortableService2;
using SolneDex;
using XALabel1;
using PGPortableUISettingsProvider2;
using GarviViaCommonLogic1;

namespace PGXamarinCommonSkin1
{ 
  /*
    Класс, визуализирующий индикатор прогресса в новом дизайне, по значениям, создаваемым методами где-либо еще
    */
  public class UCProgressSkin2 : AProgressSkin, IChildObjectsDisposeMethod
  {
    //Активного и неактивного шкалы.
    private BoxView mclsActiveProgress;
    /// <summary>
    /// The active bar sits on the left, then the text, then the inactive bar; Resize lays out each
    /// part from the right edge of the part before it.
    /// </summary>
    private BoxView mclsInactiveProgress;
    private UCLabel mclsProgressText;

    //Значение прогресса(что отображается).
    double mdblProgressValue;

    public UCProgressSkin2()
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
          (MethodErrorHandleTypesEnum.Constructor, this, typeof(UCProgressSkin2), "UCProgressSkin2()", ref objException);

        ////Считывает значения.
        SProgressColors clsColors = CColorProvider.ProgressColors2Get();

        ////Визуализация шкалы.
        mclsInactiveProgress = new BoxView();
        ChildAppend(mclsInactiveProgress);
        // Value is read without a check, so the provider must supply background colours for both
        // bars. Otherwise the constructor ends in the catch with the children only partly built.
        mclsInactiveProgress.BackgroundColor = Color.FromUint(clsColors.ProgressInactiveBarColorSettings.Background.Value);

        mclsActiveProgress = new BoxView();
        ChildAppend(mclsActiveProgress);
        mclsActiveProgress.BackgroundColor = Color.FromUint(clsColors.ProgressActiveBarColorSettings.Background.Value);

        //Создание надписи.
        mclsProgressText = (UCLabel)(CUserInterface.TextBlockCreate());
        // Only the label reports errors upward; the two BoxView bars are not subscribed to any
        // error event.
        mclsProgressText.OnErrorOccurred += Handler_OnErrorOccurred;
        ChildAppend(mclsProgressText);

        //Применяет настройки цвета.
        CColorManager.ColorSettingsApply(mclsProgressText, clsColors.ProgressTextColorSettings);

        //Выравнивание текста по центру.
        mclsProgressText.HorizontalTextAlignment = TextAlignment.Center;
        mclsProgressText.VerticalTextAlignment = TextAlignment.Center;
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
      Метод задает значение прогресса в скине: ответственный метод от предка.
      */
    public override void ProgressValueSet(double iProgressValue)
    {
      //Данные для обработки исключений.
      object[,] arrParameters = new object[,] { {"iProgressValue", iProgressValue } };
      // The value is a fraction: 0.5 is shown as "50%". The text is rounded down, so 0.999 shows
      // 99%.
      Exception objLastException = null;
      CException objOuterException = null;
      CException objException = null;
      try
      {
        //Проверяет входные параметры и состояние полей объекта
        CExceptionService.BeforeBodyProcess
          (MethodErrorHandleTypesEnum.Public, this, typeof(UCProgressSkin2), "ProgressValueSet(System.Double)", ref objException);

        //Запоминает показываемое значение.
        mdblProgressValue = iProgressValue;

        //Обновляет текст.
        string strPercent = ((int)Math.Floor(mdblProgressValue * 100)).ToString() + "%";

        //Пытается обновить текст принудительно для случая depricated iOS-версии - пока что не нашел другого способа.
        if (strPercent != mclsProgressText.Text)
        {
          // When the text is unchanged, it is first set to a different string and then back, so
          // the label is forced to redraw.
          mclsProgressText.Text = strPercent;
        }
        else
        {
          mclsProgressText.Text = strPercent + strPercent;
          mclsProgressText.Text = strPercent;
        }

        //Выравнивание текста по центру.
        mclsProgressText.HorizontalTextAlignment = TextAlignment.Center;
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
      Метод определяет расположение элементов индикатора в соответствии с выделенным для него размером.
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
          (MethodErrorHandleTypesEnum.Public, this, typeof(UCProgressSkin2), "Resize(System.Double, System.Double)", ref objException);

        // Fonts are applied on every Resize, so the text height measured below already uses the
        // progress font.
        SProgressFonts clsFonts = CFontProvider.ProgressFonts2Get();
        CFontManager.FontSettingsApply(mclsProgressText, clsFonts.ProgressTextFont);
        SProgressSkinSizes clsSizes = CSizeProvider.ProgressSkinSizes2Get();

        //Расположение элемента шкалы.
        int intPercent = (int)Math.Floor(mdblProgressValue * 100);
        double dblValueX; //Левый отступ, занимаемый начальной надписью.
        double dblActiveWidth; //Ширина текущего значения прогресса.
        double dblInactiveWidth; //Ширина того, что еще не набрано.
        //Если 0% - прячет активные элементы.
        if (intPercent == 0)
        {
          mclsProgressText.IsVisible = false;
          mclsActiveProgress.IsVisible = false;
          mclsInactiveProgress.IsVisible = true;
          dblValueX = 0;
          dblActiveWidth = 0;
          // At 0% only the inactive bar is shown, filling the width between the bar offsets.
          dblInactiveWidth = iWidth - clsSizes.ProgressBarOffset.Offsets.Left.Value - clsSizes.ProgressBarOffset.Offsets.Right.Value;
        }
        //В противном случае: если 100% - не показывает процентную надпись.
        else if (intPercent == 100)
        {
          mclsProgressText.IsVisible = false;
          mclsActiveProgress.IsVisible = true;
          mclsInactiveProgress.IsVisible = false;
          dblValueX = 0;
          dblActiveWidth = iWidth - clsSizes.ProgressBarOffset.Offsets.Left.Value - clsSizes.ProgressBarOffset.Offsets.Right.Value;
          dblInactiveWidth = 0;
        }
        else //От 1% до 99%.
        {
          //Заполняет параметры отображения по значению свойства.
          mclsProgressText.IsVisible = true;
          mclsActiveProgress.IsVisible = true;
          mclsInactiveProgress.IsVisible = true;
          //Левый отступ за счет начальной надписи.
          dblValueX = clsSizes.ProgressTextWidth;
          //Определяет ширину отметки активного прогресса (округление до большего - чтобы даже минимальное значение было показано).
          dblActiveWidth = Math.Ceiling(
            mdblProgressValue * (iWidth - dblValueX - clsSizes.ProgressTextOffset.Offsets.Left.Value - clsSizes.ProgressTextOffset.Offsets.Right.Value 
            - clsSizes.ProgressBarOffset.Offsets.Left.Value - clsSizes.ProgressBarOffset.Offsets.Right.Value)
            );
          //Определяет ширину отметки еще не набранного прогресса.
          dblInactiveWidth = iWidth - dblValueX - dblActiveWidth - clsSizes.ProgressTextOffset.Offsets.Left.Value 
            - clsSizes.ProgressTextOffset.Offsets.Right.Value
            - clsSizes.ProgressBarOffset.Offsets.Left.Value - clsSizes.ProgressBarOffset.Offsets.Right.Value;
        }

        //Определяет размер и положение.
        SRect clsActiveRect;
        clsActiveRect = new SRect();

        if (mclsActiveProgress.IsVisible)
        {
          clsActiveRect.Left = clsSizes.ProgressBarOffset.Offsets.Left.Value;
          // The bar is centred vertically and rounded up; the inactive bar uses the same formula,
          // so the two bars line up.
          clsActiveRect.Top = Math.Ceiling(0.5 * (iHeight - clsSizes.ProgressBarHeight));
          clsActiveRect.Width = dblActiveWidth;
          clsActiveRect.Height = clsSizes.ProgressBarHeight;
          mclsActiveProgress.SizeAndPositionSet(clsActiveRect);
        }

        SRect clsRect;
        clsRect = new SRect();
        // When the text is hidden, clsRect stays all zero; at 0% the inactive bar then starts at
        // the left bar offset.
        if (mclsProgressText.IsVisible)
        {
          //Определяет правильный размер текста под запрошенную ширину.
          double dblProgressTextHeight = mclsProgressText.TextHeightGet(clsSizes.ProgressTextWidth);
          clsRect.Left = clsActiveRect.Left + clsActiveRect.Width + clsSizes.ProgressTextOffset.Offsets.Left.Value;
          clsRect.Top = Math.Ceiling(0.5 * (iHeight - dblProgressTextHeight));
          clsRect.Width = clsSizes.ProgressTextWidth;
          clsRect.Height = dblProgressTextHeight;
          mclsProgressText.SizeAndPositionSet(clsRect);
        }

        SRect clsRectX;
        clsRectX = new SRect();
        if (mclsInactiveProgress.IsVisible)
        {
          // The inactive bar starts after the text and the right text offset. When the text is
          // shown, the left bar offset is therefore counted only once, in the active bar's Left.
          clsRectX.Left = mclsProgressText.IsVisible ? (clsRect.Left + clsRect.Width + clsSizes.ProgressTextOffset.Offsets.Right.Value) : clsSizes.ProgressBarOffset.Offsets.Left.Value;
          clsRectX.Top = Math.Ceiling(0.5 * (iHeight - clsSizes.ProgressBarHeight));
          clsRectX.Width = dblInactiveWidth;
          clsRectX.Height = clsSizes.ProgressBarHeight;
          mclsInactiveProgress.SizeAndPositionSet(clsRectX);
        }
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
      * Методы-обработчики событий
    */

    /*
      Обработчик события "возникновение исключения в дочернем объекте"
      */
    private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
    {
      //Данные для обработки исключений.
      object[,] arrParameters = new object[,] { {"iSender", iSender }, {"iException", iException } };
      Exception objLastException = null;
      CException objOuterException = null;
      CException objException = null;
      try
      {
        //Проверяет входные параметры и состояние полей объекта
        CExceptionService.BeforeBodyProcess
          (MethodErrorHandleTypesEnum.EventHandler, this, typeof(UCProgressSkin2),
          "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)", ref objException);

        //Инициирует перехват исключения на своем уровне.
        CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
      }
      //Обработка исключения.
      catch (Exception EX)
      {
        objLastException = EX;
      };
      //Проверяет результат выполнения метода.
      CExceptionService.AfterBodyProcess
        (MethodErrorHandleTypesEnum.EventHandler, this, objLastException, objException, arrParameters, objOuterException);
    }

    /*
        Методы интерфейса IChildObjectsDisposeMethod: выполняют уничтожение дочерних объектов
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
          (MethodErrorHandleTypesEnum.Other, this, typeof(UCProgressSkin2), "IChildObjectsDisposeMethod.ChildObjectsDispose()", ref objException);

        //Отключает сборщик мусора от уничтожаемого объекта.
        CExceptionService.ObjectDispose(mclsProgressText, true);
        // Only the label is disposed here. The BoxView bars are left as they are.
        mclsProgressText = null;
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
      Методы интерфейса IResizeMethod (дополняют методы предка).
    */

    /*
      Метод возвращает значение высоты для задания "Height" в запрос "Measure" элемента (при условии, что является
      статическим, то есть не зависит от ширины); если предпочитается динамическая высота - то 0.
     */
    public override double FixedHeightGet(double iWidth)
    {
      //Возвращаемое методом значение.
      double Result = default(double);

      //Данные для обработки исключений.
      object[,] arrParameters = new object[,] { {"iWidth", iWidth } };
      Exception objLastException = null;
      CException objOuterException = null;
      CException objException = null;
      try
      {
        //Проверяет входные параметры и состояние полей объекта
        CExceptionService.BeforeBodyProcess
          (MethodErrorHandleTypesEnum.Public, this, typeof(UCProgressSkin2), "FixedHeightGet(System.Double)", ref objException);

        //Считывает настройки.
        SProgressSkinSizes clsSkinSizes = CSizeProvider.ProgressSkinSizes2Get();

        //Высота не зависит от ширины.
        Result = clsSkinSizes.ProgressHeight;
      }
      //Обработка исключения.
      catch (Exception EX)
      {
        // The height comes only from the size settings; the width passed in is ignored.
        objLastException = EX;
      };
      //Проверяет результат выполнения метода.
      CExceptionService.AfterBodyProcess
        (MethodErrorHandleTypesEnum.Public, this, objLastException, objException, arrParameters, objOuterException);

      //Возвращает результат выполнения метода.
      return Result;
    }
    /*
      Метод возвращает значение ширины для задания "Width" в запрос "Measure" элемента (при условии, что
      является статическим, то есть не зависит от высоты); если предпочитается динамическая ширина - то 0.
     */
    public override double FixedWidthGet()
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
          (MethodErrorHandleTypesEnum.Public, this, typeof(UCProgressSkin2), "FixedWidthGet()", ref objException);
      }
      //Обработка исключения.
      catch (Exception EX)
      {
        // Always returns 0, so the width is left to the layout.
        objLastException = EX;
      };
      //Проверяет результат выполнения метода.
      CExceptionService.AfterBodyProcess
        (MethodErrorHandleTypesEnum.Public, this, objLastException, objException, arrParameters, objOuterException);

      //Возвращает результат выполнения метода.
      return Result;
    }
    /*
      Метод сообщает, зависят ли размеры фигурки от чего-то от родителя или предлагаемого ей внешней средой запроса размера.
     */
    public override bool IsFixedHeight()
    {
      //Возвращаемое методом значение.
      bool Result = default(bool);

      //Данные для обработки исключений.
      object[,] arrParameters = null;
      Exception objLastException = null;
      CException objOuterException = null;
      CException objException = null;
      try
      {
        //Проверяет входные параметры и состояние полей объекта
        CExceptionService.BeforeBodyProcess
          (MethodErrorHandleTypesEnum.Public, this, typeof(UCProgressSkin2), "IsFixedHeight()", ref objException);

        // This goes together with FixedHeightGet, which returns ProgressHeight.
        Result = true;
      }
      //Обработка исключения.
      catch (Exception EX)
      {
        objLastException = EX;
      };
      //Проверяет результат выполнения метода.
      CExceptionService.AfterBodyProcess
        (MethodErrorHandleTypesEnum.Public, this, objLastException, objException, arrParameters, objOuterException);

      //Возвращает результат выполнения метода.
      return Result;
    }
    /*
      Метод сообщает, зависят ли размеры фигурки от чего-то от родителя или предлагаемого ей внешней средой запроса размера.
     */
    public override bool IsFixedWidth()
    {
      //Возвращаемое методом значение.
      bool Result = default(bool);

      //Данные для обработки исключений.
      object[,] arrParameters = null;
      Exception objLastException = null;
      CException objOuterException = null;
      CException objException = null;
      try
      {
        //Проверяет входные параметры и состояние полей объекта
        CExceptionService.BeforeBodyProcess
          (MethodErrorHandleTypesEnum.Public, this, typeof(UCProgressSkin2), "IsFixedWidth()", ref objException);

        //Фигурка не может призвать силы, чтобы обеспечить растягивание себя по ширине.
        Result = false;
      }
      //Обработка исключения.
      catch (Exception EX)
      {
        objLastException = EX;
      };
      //Проверяет результат выполнения метода.
      CExceptionService.AfterBodyProcess
        (MethodErrorHandleTypesEnum.Public, this, objLastException, objException, arrParameters, objOuterException);

      //Возвращает результат выполнения метода.
      return Result;
    }
    /*
      Метод возвращает минимальное значение высоты элемента (понадобится элементу окна при рассчете минимально 
      необходимого места: если освободить меньше - то пусть ужимается, а не сдвигается)
     */
    public override double MinHeightGet(double iWidth)
    {
      //Возвращаемое методом значение.
      double Result = default(double);

      //Данные для обработки исключений.
      object[,] arrParameters = new object[,] { {"iWidth", iWidth } };
      Exception objLastException = null;
      CException objOuterException = null;
      CException objException = null;
      try
      {
        //Проверяет входные параметры и состояние полей объекта
        CExceptionService.BeforeBodyProcess
          (MethodErrorHandleTypesEnum.Public, this, typeof(UCProgressSkin2), "MinHeightGet(System.Double)", ref objException);
      }
      //Обработка исключения.
      catch (Exception EX)
      {
        // Always returns 0, so the minimum height does not limit the layout.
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
          (MethodErrorHandleTypesEnum.Public, this, typeof(UCProgressSkin2), "MinWidthGet()", ref objException);

        //Ширина надписи вместе с отступами шкалы и надписи.
        SProgressSkinSizes clsSizes = CSizeProvider.ProgressSkinSizes2Get();
        // The minimum width is room for the label and all four offsets, with nothing left for the
        // bars. For example, text width 40, bar offsets of 8 and 8, and text offsets of 4 and 4
        // give 64.
        Result = clsSizes.ProgressTextWidth + clsSizes.ProgressBarOffset.Offsets.Left.Value + clsSizes.ProgressBarOffset.Offsets.Right.Value
          + clsSizes.ProgressTextOffset.Offsets.Left.Value + clsSizes.ProgressTextOffset.Offsets.Right.Value;
      }
      //Обработка исключения.
      catch (Exception EX)
      {
        objLastException = EX;
      };
      //Проверяет результат выполнения метода.
      CExceptionService.AfterBodyProcess
        (MethodErrorHandleTypesEnum.Public, this, objLastException, objException, arrParameters, objOuterException);

      //Возвращает результат выполнения метода.
      return Result;
    }

  }
}
