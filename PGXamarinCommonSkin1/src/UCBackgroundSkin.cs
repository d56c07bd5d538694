/*
 * Gives a page background a colour from the shared colour provider and otherwise leaves layout to
 * its host. The constructor reads the page colours once and assigns their Background value;
 * nothing later applies it again. The size queries report neither dimension as fixed and return 0
 * for fixed and minimum sizes, and Resize changes nothing. Each method runs inside the same
 * BeforeBodyProcess / AfterBodyProcess frame, where any exception from the body is caught and
 * passed to AfterBodyProcess rather than escaping the try block.
 */
namespace PGXamarinCommonSkin1
{
	using GalroRio;       
	using GarviViaCommonLogic1;
	using PGPortableUISettingsProvider2;
	
	/// <summary>
	/// Declares no fields and no child views, so it has nothing of its own to dispose or lay out.
	/// </summary>
	public class UCBackgroundSkin : ABackgroundSkin
	{
		/// <summary>
		/// The colour is read at construction only, so an existing instance does not pick up later
		/// changes in the provider's colours.
		/// </summary>
		public UCBackgroundSkin()
		{
			IExceptionHandle iclsHandle = this;
			object[,] aobjParameters = null;
			System.Type clsType = typeof(UCBackgroundSkin);
			string strMethodName = "UCBackgroundSkin()";
			System.Exception clsException = null;
			CException clsAfterException = null;
			CException clsBeforeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, iclsHandle, clsType, strMethodName, ref clsBeforeException);
				
				// If the provider call throws, Background keeps its default value and the
				// exception is handed to AfterBodyProcess.
				SBackgroundPageColors sclsColors = CColorProvider.BackgroundPageColorsGet();
				this.Background = sclsColors.Background;
			}
			catch(System.Exception exc) 
			{ 
				clsException = exc; 
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, iclsHandle, clsException, clsBeforeException, aobjParameters, clsAfterException);
		}

		/// <summary>
		/// The body is empty, so this returns the initial 0 and ignores iWidth, matching
		/// IsFixedHeight returning false.
		/// </summary>
		public override double FixedHeightGet(double iWidth)
		{
			IExceptionHandle iclsHandle = this;
			object[,] aobjParameters = new object[,] { { "iWidth", iWidth } };
			System.Type clsType = typeof(UCBackgroundSkin);
			string strMethodName = "FixedHeightGet(System.Double)";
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
		/// Returns the initial 0, in line with IsFixedWidth returning false.
		/// </summary>
		public override double FixedWidthGet()
		{
			IExceptionHandle iclsHandle = this;
			object[,] aobjParameters = null;
			System.Type clsType = typeof(UCBackgroundSkin);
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
		/// False for height here and for width below, so the background takes whatever size its
		/// host gives it.
		/// </summary>
		public override bool IsFixedHeight()
		{
			IExceptionHandle iclsHandle = this;
			object[,] aobjParameters = null;
			System.Type clsType = typeof(UCBackgroundSkin);
			string strMethodName = "IsFixedHeight()";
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
		
		public override bool IsFixedWidth()
		{
			IExceptionHandle iclsHandle = this;
			object[,] aobjParameters = null;
			System.Type clsType = typeof(UCBackgroundSkin);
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
		/// Minimum height here and minimum width below are both 0, so the background asks for no
		/// space of its own; iWidth is recorded in the parameter table but never read.
		/// </summary>
		public override double MinHeightGet(double iWidth)
		{
			IExceptionHandle iclsHandle = this;
			object[,] aobjParameters = new object[,] { { "iWidth", iWidth } };
			System.Type clsType = typeof(UCBackgroundSkin);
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
		
		public override double MinWidthGet()
		{
			IExceptionHandle iclsHandle = this;
			object[,] aobjParameters = null;
			System.Type clsType = typeof(UCBackgroundSkin);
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

		/// <summary>
		/// Only the exception frame runs: no size is stored or passed on, because this skin has no
		/// child views; width and height still go to AfterBodyProcess in the parameter table.
		/// </summary>
		public override void Resize(double iWidth, double iHeight)
		{
			IExceptionHandle iclsHandle = this;
			object[,] aobjParameters = new object[,] { { "iWidth", iWidth }, { "iHeight", iHeight } };
			System.Type clsType = typeof(UCBackgroundSkin);
			string strMethodName = "Resize(System.Double, System.Double)";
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
		}
	}
}
