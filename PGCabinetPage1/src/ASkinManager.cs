/*
 * Abstract skin factory for the cabinet page, where a subclass supplies one skin object per page
 * part along with the SOffsets layout spacing. The message box skin comes back as an
 * SDynamicReference.
 */
using System;
using AIPortableApplicationService1;
using GarviViaCommonLogic1;
using AIPortableService2;
using GalroRio;
using PGCabinetPage1;

namespace PGCabinetPage1 {
	public abstract class ASkinManager: ABaseSkinManager
	{
		protected ASkinManager() {
			return;
		}

		public abstract AUserInfoSkin UserInfoSkinGet();

		public abstract ASeparatorSkin SeparatorSkinGet();

		public abstract ABackgroundSkin BackgroundSkinGet();

		public abstract APageCaptionSkin PageCaptionSkinGet();

		public abstract AToolbarSkin ToolbarSkinGet();

		public abstract AActivityIndicatorSkin ActivityIndicatorSkinGet();

		public abstract SDynamicReference MessageBoxSkinGet();

		public abstract ANavigatorSkin2 NavigatorSkinGet();

		public abstract SOffsets OffsetsGet();

		/// <summary>
		/// Returned as a plain Object, so callers must cast it to whatever type the subclass
		/// supplies.
		/// </summary>
		public abstract Object ActivityIndicatorSkinSettingsGet();
	}
}
