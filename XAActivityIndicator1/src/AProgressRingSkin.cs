/*
 * Abstract ring skin: subclasses switch activity on or off and report a fixed width and height.
 */
using AIPortableService2;

namespace XAActivityIndicator1
{
   public abstract class AProgressRingSkin: CContainer
   {
      #region Public methods

      public abstract void IsActiveSet(bool iNewState);

      public abstract double FixedWidthGet();

      public abstract double FixedHeightGet();

      #endregion
   }
}
