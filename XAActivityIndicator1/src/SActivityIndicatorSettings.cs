/*
 * Holds the dynamic reference that locates and configures the skin manager.
 */
using AIPortableService2;

namespace XAActivityIndicator1
{
   public class SActivityIndicatorSettings
   {
      #region Public fields

      public SDynamicReference SkinManager;

      #endregion
   }
}
