/*
 * Abstract skin manager whose subclasses supply the AWebViewSkin that UCWebView hosts.
 */
using GalroRio;
using AIPortableApplicationService1;
using AIPortableService2;
using Xamarin.Forms;

namespace XAWebView1
{
	public abstract class AWebViewSkinManager : ABaseSkinManager
	{
		protected AWebViewSkinManager() : base()
		{
		}

		public abstract AWebViewSkin SkinGet();
	}
}
