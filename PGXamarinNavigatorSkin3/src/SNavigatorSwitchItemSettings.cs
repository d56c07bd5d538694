using AIPortableService2;
using GarviViaCommonLogicDecl1;

namespace PGXamarinNavigatorSkin3
{

   /// <summary>
   /// Settings to create a navigator switch control.
   /// </summary>
   internal class SNavigatorSwitchItemSettings
   {            
      /// <summary>Caption, which is used in navigator</summary>
      public string Caption;

      /// <summary>Determines whether navigator list switch item is on</summary>
      public bool SwitchState;

      /// <summary>Just indicator, that first item appears in list</summary>
      public bool IsFirst;
            
      /// <summary>Indicates that this skin item is enabled </summary>
      public bool Enabled;
      
      ///<summary>Constructor</summary>
      public SNavigatorSwitchItemSettings() : base()
      {
         // Switch items start enabled unless a caller clears this flag.
         Enabled = true;
      }

   }
}
