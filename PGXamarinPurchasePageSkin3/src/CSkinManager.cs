namespace PGXamarinPurchasePageSkin3
{
  using System;

  using GalroRio;
  using AIPortableService2;

  using GarviViaCommonLogic1;
  using PGPortableUISettingsProvider2;
  using PGPurchasePage1;
  using PGPurchasePageDecl1;
  using PGXamarinCommonSkin1;
  using PGXamarinToolbarSkin3;



  /*============================================================================*\
    Публичный класс
  \*============================================================================*/
  /// <summary>Менеджер скинов страницы описания лицензий.</summary>
  public class
  CSkinManager
    : ASkinManager
  {


    /*==========================================================================*\
      Открытые методы         
    \*==========================================================================*/
    /// <summary>Метод применяет настройки страницы.</summary>
    /// <param name="iSettings">Новые настройки.</param>
    public override void 
    SettingsApply(Object iSettings)
    {
    }
    /// <summary>Метод создает объект скина для фона.</summary>
    /// <returns>Объект скина фона страницы.</returns>
    public override GarviViaCommonLogic1.ABackgroundSkin
    BackgroundSkinGet()
    {
      // Each skin getter returns a fresh instance, so page parts never share skin objects.
      return new UCBackgroundSkin();
    }
    /// <summary>Метод создает объект скина содержимого.</summary>
    /// <returns>Объект скина содержимого страницы.</returns>
    public override PGPurchasePage1.AContentSkin
    ContentSkinGet()
    {
      return new UCContentSkin();
    }
    /// <summary>Метод создает объект скина заголовка страницы.</summary>
    /// <returns>Объект скина заголовка страницы.</returns>
    public override APageCaptionSkin
    PageCaptionSkinGet()
    {
      return new UCPageCaptionSkin();
    }
    /// <summary>Метод создает объект скина панели с кнопками.</summary>
    /// <returns>Объект скина панели с кнопками страницы.</returns>
    public override AToolbarSkin
    ToolbarSkinGet()
    {
      return new UCToolbarSkin();
    }
    /// <summary>Метод выдает ссылку на поставщика скина всплывающего сообщения.</summary>
    /// <returns>Ссылка на поставщика скина всплывающего сообщения.</returns>
    public override SDynamicReference
    MessageBoxSkinGet()
    {
      // The message box skin is resolved by assembly name and full type name strings. Renaming
      // either of them breaks this lookup without any compile error.
      return new SDynamicReference("PGXamarinMessageBoxSkin2", "PGXamarinMessageBoxSkin2.CMessageBoxSkinManager");
    }
    /// <summary>Метод выдает информацию о размерах отступов на странице.</summary>
    /// <returns>Размеры отступов на странице.</returns>
    public override SOffsets
    OffsetsGet()
    {
      // A new offsets object is built on every call from the current size provider values.
      var offsets = new SOffsets();

      var rectangles = CSizeProvider.PurchasePageSkinSizesGet2();

      //Размеры контента страницы.
      offsets.MaxContentWidth = rectangles.MaxWidth;
      // Both the page content limits and the section offsets come from the same purchase page size
      // set.
      offsets.MaxContentHeight = rectangles.MaxHeight;

      //Определение размеров фона.
      offsets.BackgroundOffsets = rectangles.BackgroundOffsets;

      //Определение размеров заголовка.
      offsets.PageCaptionOffsets = rectangles.PageCaptionOffsets;

      offsets.PageCaptionOffsets = rectangles.PageCaptionOffsets;

      //Определение размеров панели с кнопками.
      offsets.LeftToolbarOffsets = rectangles.LeftToolbarOffsets;

      // Only the background, caption and left toolbar offsets are filled in. Every other field
      // keeps its default value.
      return offsets;
    }
    /// <summary>Метод выдает объект скина заголовка страницы для рекламной акции.</summary>
    /// <returns>Всегда null: скин не предусмотрен.</returns>
    public override APageCaptionSkin
    PageCaptionPromoActionSkinGet()
    {
      // Callers have to handle null here, because this page has no promo caption skin.
      return null;
    }



  }



  /*============================================================================*\
    Внутренний класс
  \*============================================================================*/
  /// <summary>Класс содержащий информацию о выбранной опции лицензий.</summary>
  internal class
  SPurchaseOptionInstance
  {
    /// <summary>Признак того, что лицензия выбрана.</summary>
    public bool Selected;

    /// <summary>Свойства лицензии.</summary>
    public SPurchaseOption PurchaseOption;

    /// <summary>Информация о лицензии.</summary>
    public SProductLicenseInfo ProductInfo;

    /// <summary>Кнопка лицензии.</summary>
    public XAButton1.UCButton OptionButton;
  }



}
