/*
 * Base skin that holds the browser wrapper: passing null to WebControlSet clears the skin's
 * children, and any other wrapper is appended as a child.
 */
using System;
using GalroRio;
using AIPortableService2;
using Xamarin.Forms;

namespace XAWebView1
{
	public abstract class AWebViewSkin : CContainer
	{
		protected AWebViewSkin() : base()
		{
		}

		public virtual void WebControlSet(UCWebViewWrapper iWebControl)
		{
			CExceptionService.BeforeBodyProcessEx(
				MethodErrorHandleTypesEnum.Method,
				this,
				new Object[,] { { "iWebControl", iWebControl } });

			if (iWebControl == null)
			{
				this.Clear();
			}
			else
			{
				this.ChildAppend(iWebControl);
			}

			CExceptionService.AfterBodyProcess();
		}
	}
}
