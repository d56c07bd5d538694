using AIPortableService2;
using GarviViaCommonLogicDecl1;

namespace PGXamarinNavigatorSkin3
{

   /// <summary>
   /// Settings to create a navigator item. It is enough to set text or icon to create this item!!!
   /// </summary>
   internal class SNavigatorButtonItemSkinSettings
   {
      /// <summary>
      /// Is used to check whether icon interface element is define. 
      /// !!!WARNING: A lot of versions does not have definitor object. Without HasIcon property it is impossible to understand whether HasIcon == false means
      /// that caller does not define icon or it really does not have icon!!!
      /// </summary>
      public bool HasIcon;

      /// <summary>
      /// Is used to check whether caller set counter or he did not set it
      /// </summary>
      public bool HasCounter;

      /// <summary>Counter string</summary>
      public string Counter;
            
      /// <summary>Svg, which defines icon to use in page</summary>
      public SSvgSettings IconSettings;

      /// <summary>Icon width and height</summary>
      public SSize? IconSize;
            
      /// <summary>Caption, which is used in navigator</summary>
      public string Caption;

      /// <summary>Just indicator, that first item appears in list</summary>
      public bool IsFirst;

      /// <summary>
      /// Can be null! In this case status is defined by default
      /// </summary>
      public NavigatorItemStatesEnum?  State;
   }
}
