namespace PGXamarinPurchasePageSkin3
{
  using GalroRio;

  using XAButton1;
  using PGXamarinPurchasePageSkin2;



  /*============================================================================*\
    Публичный класс
  \*============================================================================*/
  /// <summary>Менеджер скинов для кнопки.</summary>
  public class CButtonSkinManager
    : AButtonSkinManager
  {


    /*==========================================================================*\
      Открытые методы         
    \*==========================================================================*/
    /// <summary>Метод создает объект скина для кнопки.</summary>
    /// <returns>Объект скина для кнопки.</returns>
    public override AButtonSkin ButtonSkinGet()
    {
      // Each call returns a new skin instance, so no skin state is shared between buttons.
      return new UCButtonSkin();
    }



  }



}
