namespace PGXamarinPurchasePageSkin3
{
  using GalroRio;

  using XAButton1;



  /*============================================================================*\
    Публичный класс
  \*============================================================================*/
  /// <summary>Менеджер скинов для кнопок выбора лицензионной копии программы.</summary>
  public class 
  CPurchaseOptionButtonSkinManager
    : AButtonSkinManager
  {


    /*==========================================================================*\
      Открытые методы         
    \*==========================================================================*/
    /// <summary>Метод создает объект скина для кнопки выбора лицензионной копии программы.</summary>
    /// <returns>Объект скина для кнопки выбора лицензионной копии программы.</returns>
    public override AButtonSkin ButtonSkinGet()
    {
      // Each call returns a new skin, so every purchase option button owns its own labels and
      // shapes.
      return new UCPurchaseOptionButtonSkin();
    }
  }



}
