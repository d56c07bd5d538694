/*
 * Abstract separator control: subclasses report minimum and fixed sizes, and height is computed
 * for a given width while width takes no input.
 */
using AIPortableService2;


namespace PGCabinetPage1 {
	public abstract class ASeparatorSkin: CContainer, IControlSizeLogic
	{
		protected ASeparatorSkin(): base() {
			return;
		}

		public new abstract double MinHeightGet(double iWidth); 

		public abstract double MinWidthGet(); 

		public abstract double FixedHeightGet(double iWidth);

		public abstract double FixedWidthGet();

		public abstract bool IsFixedWidth();

		public abstract bool IsFixedHeight();
	}
}
