using GalroRio;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using XAButton1;

namespace PGXamarinNavigatorSkin3
{
   /// <summary>
   /// Internal structure. Data for list items
   /// </summary>
   internal class SNavigatorItemData
   {      
      /// <summary>Structure for navigator skin item data</summary>
      public SNavigatorSkinItemData NavigatorSkinItemData;

      
      /// <summary>
      /// Control associated is used as data holder
      /// This control is not added into navigator collection
      /// </summary>
      public UCButton ButtonItemControl;

      /// <summary>
      /// Control associated is used as data holder
      /// This control is not added into navigator collection
      /// </summary>
      public UCNavigatorSwitchItem SwitchItemControl;

      /// <summary>Top in navigator (both control types) </summary>
      public double ControlTop;      
   }
}
