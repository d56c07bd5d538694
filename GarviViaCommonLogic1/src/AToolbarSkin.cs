using System;
using AIPortableService2;
using GalroRio;
using AIPortableApplicationService1;
using GarviViaCommonLogicDecl1;
namespace GarviViaCommonLogic1
{
  /// <summary>Клиентская логика визуального компонента скина тулбара.</summary>
  public abstract class AToolbarSkin : ABaseComponent, IControlSizeLogic
  {
    #region Events

      /// <summary>Список событий возникающих при нажатии на кнопку с определённым типом.</summary>
      public event ButtonClickDelegate OnButtonClick;

      /// <summary>Делегат обработчика события нажатия на определённый тип кнопки тулбара.</summary>
      /// <param name="iButton">Тип кнопки.</param>
      public delegate void ButtonClickDelegate(PageCaptionToolbarButtonTypesEnum iButton);

    #endregion
    #region Functions

      #region Public

      /// <summary>Настройки скина.</summary>
      /// <param name="iSettings">Настройки.</param>
      public abstract void SettingsApply(SPageCaptionToolbarSkinSettings iSettings);

      /// <summary>Установить признак доступности кнопки тулбара.</summary>
      /// <param name="iButton">Тип кнопки.</param>
      /// <param name="iIsEnabled">True, если доступна.</param>
      public abstract void ButtonEnabledSet(PageCaptionToolbarButtonTypesEnum iButton, bool iIsEnabled);

      /// <summary>Признак фиксированой ширины.</summary>
      /// <returns>True, если ширина фиксированая.</returns>
      public abstract bool IsFixedWidth();


      /// <summary>Признак фиксированой высоты.</summary>
      /// <returns>True, если высота фиксированая.</returns>
      public abstract bool IsFixedHeight();


      /// <summary>Вычислить фиксированную ширину.</summary>
      /// <returns>Ширина.</returns>
      public abstract double FixedWidthGet();


      /// <summary>Вычислить фиксированную высоту по указанной ширине.</summary>
      /// <param name="iWidth">Ширина.</param>
      /// <returns>Высота.</returns>
      public abstract double FixedHeightGet(double iWidth);


      /// <summary>Вычислить минимальную ширину.</summary>
      /// <returns>Ширина.</returns>
      public abstract double MinWidthGet();


      /// <summary>Вычислить минимальную высоту по указанной ширине.</summary>
      /// <param name="iWidth">Ширина.</param>
      /// <returns>Высота.</returns>
      public abstract double MinHeightGet(double iWidth);

    #endregion
    #region Protected

      /// <summary>Вывести необработанное событие нажатия на кнопку скина тулбара.</summary>
      /// <param name="iButton">Тип кнопки.</param>
      protected void OnButtonClickInvoke(PageCaptionToolbarButtonTypesEnum iButton)
      {
        // Every method follows one error-handling frame: the before step runs inside the try, the
        // body's exception is captured rather than rethrown, and the after step runs
        // unconditionally with the captured error, the before error and the parameter table.
        IExceptionHandle clsHandle = this;
        // The parameter table holds name/value pairs passed to the after step on every call, so it
        // records the button type for error reporting.
        object[,] arrParameters = new object[,] { { "iButton", iButton } };
        Type clsType = typeof(AToolbarSkin);
        // The method name string is the full signature, used as the identifier passed to the
        // before step; it must be kept in step with the real signature by hand.
        var methodName = "OnButtonClickInvoke(GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum)";
        Exception clsException = null;
        CException clsResultException = null;
        CException clsBeforeException = null;
        try
        {
          CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NotPublic, clsHandle, clsType, methodName, ref clsBeforeException);
          // With no subscribers the event is null and the call would throw, so nothing is raised
          // and the method returns quietly.
          if (OnButtonClick != null)
          {
            CExceptionService.CodeInCompositeErrorExecute(() =>
            {
              // Subscriber calls run inside the composite error wrapper, so a failing handler is
              // processed by the error service instead of escaping this method directly.
              OnButtonClick(iButton);
            });
          }
        }
        catch (Exception clsError)
        {
          // The exception is not rethrown here; what happens to it is decided by the after step.
          clsException = clsError;
        }
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NotPublic, clsHandle, clsException, clsBeforeException, arrParameters, clsResultException);
      }

    #endregion
    #endregion
  }
}
