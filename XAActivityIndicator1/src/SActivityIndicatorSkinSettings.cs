/*
 * Carries one unsigned integer colour value for skin settings.
 */
using AIPortableService2;

namespace XAActivityIndicator1
{
   public class SActivityIndicatorSkinSettings
   {
      #region Public fields

      public uint Color;

      #endregion
   }
}
