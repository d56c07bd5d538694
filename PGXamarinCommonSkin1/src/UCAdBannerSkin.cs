/*
 * Wraps an ad view in a container so a layout host can size and drive a banner. The constructor
 * builds the tree: a root container appended to the base object, with the ad view inside it and
 * the ad view's error event routed back through this object. SettingsApply must run before Resize
 * or FixedHeightGet, because both read the banner height from the stored settings; it also passes
 * the ad unit ID down to the ad view. Pause and Resume forward to the ad view. Every method wraps
 * its body in the same BeforeBodyProcess / AfterBodyProcess frame, so exceptions are collected and
 * handed to AfterBodyProcess instead of leaving the try block.
 */
namespace PGXamarinCommonSkin1
{
	using Xamarin.Forms;
	using GalroRio;
	using XAAdView1;
	using GarviViaCommonLogic1;
	using GarviViaCommonLogicDecl1;
	using AIPortableService2;
	using SolneDex;

	
		/// <summary>
		/// Reports a fixed height and a free width, so the banner spans whatever width it is given
		/// while its height comes from settings; ChildObjectsDispose releases the two child views.
		/// </summary>
		public class UCAdBannerSkin : AAdBannerSkin, IChildObjectsDisposeMethod
		{
			/// <summary>
			/// Container appended directly to the base object; it holds the ad view and receives
			/// the full size passed to Resize.
			/// </summary>
			private CContainer								mclsRoot;
			/// <summary>
			/// Ad view inside mclsRoot; its height comes from the settings, not from the height
			/// passed to Resize.
			/// </summary>
			private UCAdView								mclsAdView;
			
			/// <summary>
			/// Last settings passed to SettingsApply; Resize and FixedHeightGet read the banner
			/// height from here.
			/// </summary>
			private SAdBannerSkinSettings					mclsSettings;            

			/// <summary>
			/// The root is appended to the base before the ad view goes into it, which leaves the
			/// ad view two levels below this object; the error handler is attached before the view
			/// is added to the root.
			/// </summary>
			public UCAdBannerSkin()
			{
				// These locals record this object, its type, a readable method signature and, in
				// methods with arguments, a name/value table; all are passed to the Before and
				// After calls of CExceptionService.
				IExceptionHandle iclsHandle = this;
				object[,] aobjParameters = null;
				System.Type clsType = typeof(UCAdBannerSkin);
				string strMethodName = "UCAdBannerSkin()";
				System.Exception clsException = null;
				CException clsAfterException = null;
				CException clsBeforeException = null;
				try
				{
					CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, iclsHandle, clsType, strMethodName, ref clsBeforeException);
					
					this.mclsRoot = new CContainer();
					base.ChildAppend(this.mclsRoot);
					
					this.mclsAdView = new UCAdView();
					this.mclsAdView.OnErrorOccurred += this.Handler_OnErrorOccurred;
					this.mclsRoot.ChildAppend(this.mclsAdView);
					
				}
				catch(System.Exception exc) 
				{ 
					// The exception is stored rather than rethrown here, so AfterBodyProcess still
					// runs and decides what follows; if construction failed partway, mclsRoot or
					// mclsAdView may be left null.
					clsException = exc; 
				}
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, iclsHandle, clsException, clsBeforeException, aobjParameters, clsAfterException);
			}                     
			
			/// <summary>
			/// Disposes the ad view before the root that contains it, clearing each field right
			/// after its own dispose call.
			/// </summary>
			void IChildObjectsDisposeMethod.ChildObjectsDispose()
			{
				IExceptionHandle iclsHandle = this;
				object[,] aobjParameters = null;
				System.Type clsType = typeof(UCAdBannerSkin);
				string strMethodName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
				System.Exception clsException = null;
				CException clsAfterException = null;
				CException clsBeforeException = null;
				try
				{
					CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ChildObjectsDispose, iclsHandle, clsType, strMethodName, ref clsBeforeException);
					
					CExceptionService.ObjectDispose(this.mclsAdView, true); this.mclsAdView = null;
					CExceptionService.ObjectDispose(this.mclsRoot, true); this.mclsRoot = null;
				}
				catch(System.Exception exc) 
				{ 
					clsException = exc; 
				}
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ChildObjectsDispose, iclsHandle, clsException, clsBeforeException, aobjParameters, clsAfterException);
			}  //ChildObjectsDispose
			
			/// <summary>
			/// Receives errors raised by the ad view and passes them to
			/// OnErrorOccurredNotIsolationHandle with this object as the sender; sender and
			/// exception are also recorded in the parameter table for AfterBodyProcess.
			/// </summary>
			private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
			{
				IExceptionHandle iclsHandle = this;
				object[,] aobjParameters = new object[,] { { "iSender", iSender }, { "iException", iException } };
				System.Type clsType = typeof(UCAdBannerSkin);
				string strMethodName = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";
				System.Exception clsException = null;
				CException clsAfterException = null;
				CException clsBeforeException = null;
				try
				{
					CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionHandler, iclsHandle, clsType, strMethodName, ref clsBeforeException);
					
					CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
				}
				catch(System.Exception exc) 
				{ 
					clsException = exc; 
				}
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionHandler, iclsHandle, clsException, clsBeforeException, aobjParameters, clsAfterException);
			}                        

			/// <summary>
			/// Keeps the whole settings value for later sizing, but hands the ad view only the ad
			/// unit ID, in a fresh SAdViewSettings whose other members keep their defaults.
			/// </summary>
			public override void SettingsApply(SAdBannerSkinSettings iSettings)
			{
				IExceptionHandle iclsHandle = this;
				object[,] aobjParameters = new object[,] { { "iSettings", iSettings } };
				System.Type clsType = typeof(UCAdBannerSkin);
				string strMethodName = "SettingsApply(GarviViaCommonLogicDecl1.SAdBannerSkinSettings)";
				System.Exception clsException = null;
				CException clsAfterException = null;
				CException clsBeforeException = null;
				try
				{
					CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, iclsHandle, clsType, strMethodName, ref clsBeforeException);
					
					mclsSettings = iSettings;
					
					SAdViewSettings sclsAdViewSettings = new SAdViewSettings();
					sclsAdViewSettings.AdUnitID = mclsSettings.AdUnitID; 
					mclsAdView.SettingsApply(sclsAdViewSettings);
				}
				catch(System.Exception exc) 
				{ 
					clsException = exc; 
				}
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, iclsHandle, clsException, clsBeforeException, aobjParameters, clsAfterException);
			}

			/// <summary>
			/// Forwards to the ad view; after ChildObjectsDispose the field is null, so the call
			/// fails inside the try block and the exception goes to AfterBodyProcess.
			/// </summary>
			public override void Pause()
			{
				IExceptionHandle iclsHandle = this;
				object[,] aobjParameters = null;
				System.Type clsType = typeof(UCAdBannerSkin);
				string strMethodName = "Pause()";
				System.Exception clsException = null;
				CException clsAfterException = null;
				CException clsBeforeException = null;
				try
				{
					CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, iclsHandle, clsType, strMethodName, ref clsBeforeException);

					mclsAdView.Pause();                                                             
				}
				catch(System.Exception exc) 
				{ 
					clsException = exc; 
				}
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, iclsHandle, clsException, clsBeforeException, aobjParameters, clsAfterException);
			}

			/// <summary>
			/// Mirrors Pause, forwarding to the ad view inside the same exception frame.
			/// </summary>
			public override void Resume()
			{
				IExceptionHandle iclsHandle = this;
				object[,] aobjParameters = null;
				System.Type clsType = typeof(UCAdBannerSkin);
				string strMethodName = "Resume()";
				System.Exception clsException = null;
				CException clsAfterException = null;
				CException clsBeforeException = null;
				try
				{
					CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, iclsHandle, clsType, strMethodName, ref clsBeforeException);

					mclsAdView.Resume();
				}
				catch(System.Exception exc) 
				{ 
					clsException = exc; 
				}
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, iclsHandle, clsException, clsBeforeException, aobjParameters, clsAfterException);
			}
			
			/// <summary>
			/// The root gets the whole area at the origin, while the ad view gets the full width
			/// but a height from settings. For example, Resize(360, 500) makes the root 360 by 500
			/// and the ad view 360 wide, with the converted AdBannerHeight as its height whatever
			/// the 500 would allow.
			/// </summary>
			public override void Resize(double iWidth, double iHeight)
			{
				IExceptionHandle iclsHandle = this;
				object[,] aobjParameters = new object[,] { { "iWidth", iWidth }, { "iHeight", iHeight } };
				System.Type clsType = typeof(UCAdBannerSkin);
				string strMethodName = "Resize(System.Double, System.Double)";
				System.Exception clsException = null;
				CException clsAfterException = null;
				CException clsBeforeException = null;
				try
				{
					CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, iclsHandle, clsType, strMethodName, ref clsBeforeException);
					
					SRect sclsRect = new SRect(0, 0, iWidth, iHeight); 
					// The root receives both its rectangle and a Resize call with the same width
					// and height.
					mclsRoot.SizeAndPositionSet(sclsRect); 
					mclsRoot.Resize(sclsRect.Width, sclsRect.Height);
					
					SRect sclsADViewRect = new SRect(); 
					sclsADViewRect.Width = iWidth;
					// AdBannerHeight is converted from logical units to physical pixels, the same
					// value FixedHeightGet reports, so the height reported to the host and the
					// height given to the ad view agree.
					sclsADViewRect.Height = CUnitConverter.HeightLogToPhysicalPixelsConvert(mclsSettings.AdBannerHeight);
					sclsADViewRect.Left = 0;
					sclsADViewRect.Top = 0;  
					mclsAdView.SizeAndPositionSet(sclsADViewRect);               
				}
				catch(System.Exception exc) 
				{ 
					clsException = exc; 
				}
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, iclsHandle, clsException, clsBeforeException, aobjParameters, clsAfterException);
			}
			
			/// <summary>
			/// False: the width is not fixed, and FixedWidthGet returns 0 to match.
			/// </summary>
			public override bool IsFixedWidth()
			{
				IExceptionHandle iclsHandle = this;
				object[,] aobjParameters = null;
				System.Type clsType = typeof(UCAdBannerSkin);
				string strMethodName = "IsFixedWidth()";
				bool blnResult = false;
				System.Exception clsException = null;
				CException clsAfterException = null;
				CException clsBeforeException = null;
				try
				{
					CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, iclsHandle, clsType, strMethodName, ref clsBeforeException);
					
					blnResult = false;
				}
				catch(System.Exception exc) 
				{ 
					clsException = exc; 
				}
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, iclsHandle, clsException, clsBeforeException, aobjParameters, clsAfterException);
				return blnResult;
			}
			
			/// <summary>
			/// True: the height is fixed, and FixedHeightGet supplies its value.
			/// </summary>
			public override bool IsFixedHeight()
			{
				IExceptionHandle iclsHandle = this;
				object[,] aobjParameters = null;
				System.Type clsType = typeof(UCAdBannerSkin);
				string strMethodName = "IsFixedHeight()";
				bool blnResult = false;
				System.Exception clsException = null;
				CException clsAfterException = null;
				CException clsBeforeException = null;
				try
				{
					CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, iclsHandle, clsType, strMethodName, ref clsBeforeException);
					
					blnResult = true;
				}
				catch(System.Exception exc) 
				{ 
					clsException = exc; 
				}
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, iclsHandle, clsException, clsBeforeException, aobjParameters, clsAfterException);
				return blnResult;
			}
			
			/// <summary>
			/// Nothing is assigned in the body, so this returns the initial 0.
			/// </summary>
			public override double FixedWidthGet()
			{
				IExceptionHandle iclsHandle = this;
				object[,] aobjParameters = null;
				System.Type clsType = typeof(UCAdBannerSkin);
				string strMethodName = "FixedWidthGet()";
				double dblResult = 0;
				System.Exception clsException = null;
				CException clsAfterException = null;
				CException clsBeforeException = null;
				try
				{
					CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, iclsHandle, clsType, strMethodName, ref clsBeforeException);
				}
				catch(System.Exception exc) 
				{ 
					clsException = exc; 
				}
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, iclsHandle, clsException, clsBeforeException, aobjParameters, clsAfterException);
				return dblResult;
			}
			
			/// <summary>
			/// Ignores iWidth: the result is the converted AdBannerHeight from the stored settings.
			/// If reading the settings or the conversion throws, the initial 0 is returned once
			/// AfterBodyProcess has run.
			/// </summary>
			public override double FixedHeightGet(double iWidth)
			{
				IExceptionHandle iclsHandle = this;
				object[,] aobjParameters = new object[,] { { "iWidth", iWidth } };
				System.Type clsType = typeof(UCAdBannerSkin);
				string strMethodName = "FixedHeightGet(System.Double)";
				double dblResult = 0;
				System.Exception clsException = null;
				CException clsAfterException = null;
				CException clsBeforeException = null;
				try
				{
					CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, iclsHandle, clsType, strMethodName, ref clsBeforeException);
					
					dblResult = CUnitConverter.HeightLogToPhysicalPixelsConvert(mclsSettings.AdBannerHeight);							
				}
				catch(System.Exception exc) 
				{ 
					clsException = exc; 
				}
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, iclsHandle, clsException, clsBeforeException, aobjParameters, clsAfterException);
				return dblResult;
			}
			
			/// <summary>
			/// Minimum height here and minimum width below are both 0; iWidth is recorded in the
			/// parameter table but never read.
			/// </summary>
			public override double MinHeightGet(double iWidth)
			{
				IExceptionHandle iclsHandle = this;
				object[,] aobjParameters = new object[,] { { "iWidth", iWidth } };
				System.Type clsType = typeof(UCAdBannerSkin);
				string strMethodName = "MinHeightGet(System.Double)";
				double dblResult = 0;
				System.Exception clsException = null;
				CException clsAfterException = null;
				CException clsBeforeException = null;
				try
				{
					CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, iclsHandle, clsType, strMethodName, ref clsBeforeException);

					dblResult = 0;								
				}
				catch(System.Exception exc) 
				{ 
					clsException = exc; 
				}
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, iclsHandle, clsException, clsBeforeException, aobjParameters, clsAfterException);
				return dblResult;
			}
			
			/// <summary>
			/// Returns 0, so this skin sets no minimum width of its own.
			/// </summary>
			public override double MinWidthGet()
			{
				IExceptionHandle iclsHandle = this;
				object[,] aobjParameters = null;
				System.Type clsType = typeof(UCAdBannerSkin);
				string strMethodName = "MinWidthGet()";
				double dblResult = 0;
				System.Exception clsException = null;
				CException clsAfterException = null;
				CException clsBeforeException = null;
				try
				{
					CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, iclsHandle, clsType, strMethodName, ref clsBeforeException);

					dblResult = 0;								
				}
				catch(System.Exception exc) 
				{ 
					clsException = exc; 
				}
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, iclsHandle, clsException, clsBeforeException, aobjParameters, clsAfterException);
				return dblResult;
			}
		}
}
