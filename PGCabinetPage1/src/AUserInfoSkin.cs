/*
 * Abstract user info control that reports its sizes the way the separator skin does and shows the
 * authentication data passed to UserInfoSet.
 */
using AIPortableService2;

namespace PGCabinetPage1 {
	public abstract class AUserInfoSkin  : CContainer, IControlSizeLogic
	{

		protected AUserInfoSkin() : base() {
			return;
		}

		/// <summary>
		/// The new modifier hides the inherited MinHeightGet, so a call through a CContainer
		/// reference runs the base version rather than this one.
		/// </summary>
		public new abstract double MinHeightGet(double iWidth);

		public abstract double MinWidthGet();

		public abstract double FixedHeightGet(double iWidth);

		public abstract double FixedWidthGet();

		public abstract bool IsFixedWidth();

		public abstract bool IsFixedHeight();

		public abstract void UserInfoSet(PGUserDataDecl1.SAuthentication iUserInfo);

	}
}
