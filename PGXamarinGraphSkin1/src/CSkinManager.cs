/*
 * Supplies the graph skin to the XAGraph1 framework through the AGraphSkinManager overrides.
 * Applying settings does nothing beyond the CExceptionService bracketing, so iSettings has no
 * effect here. Each GraphSkinGet call builds a new UCGraphSkin instance, and the instance is
 * disposed only if its creation fails.
 */
using GalroRio;
using XAGraph1;

namespace PGXamarinGraphSkin1
{
	public class CSkinManager : AGraphSkinManager
	{
		/// <summary>
		/// Only BeforeBodyProcess and AfterBodyProcess run. An exception from BeforeBodyProcess is
		/// stored and passed to AfterBodyProcess with the recorded parameters rather than rethrown
		/// from the catch.
		/// </summary>
		public override void SettingsApply(object iSettings)
		{
		IExceptionHandle __GalroRioGeneratedDefaultExceptionSender = this;
		object[,] __GalroRioGeneratedParameters = new object[,] { {"iSettings", iSettings} };
		System.Type __GalroRioGeneratedType = typeof(CSkinManager);
		string __GalroRioGeneratedMethodName = "SettingsApply(System.Object)";
		System.Exception __GalroRioGeneratedException = null;
		CException __GalroRioGeneratedExceptionEntry = null;
		CException __GalroRioGeneratedFinalizerExceptionHandle = null;
        try
        {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.This, __GalroRioGeneratedDefaultExceptionSender, __GalroRioGeneratedType, __GalroRioGeneratedMethodName, ref __GalroRioGeneratedFinalizerExceptionHandle);
			}
				catch (System.Exception exception)
				{
					__GalroRioGeneratedException = exception;
				}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.This, __GalroRioGeneratedDefaultExceptionSender, __GalroRioGeneratedException, __GalroRioGeneratedFinalizerExceptionHandle, __GalroRioGeneratedParameters, __GalroRioGeneratedExceptionEntry);
		}

		/// <summary>
		/// A new skin is created on every call, so two calls never return the same object.
		/// </summary>
		public override AGraphSkin GraphSkinGet()
		{
		IExceptionHandle __GalroRioGeneratedDefaultExceptionSender = this;
		object[,] __GalroRioGeneratedParameters = null;
		System.Type __GalroRioGeneratedType = typeof(CSkinManager);
		string __GalroRioGeneratedMethodName = "GraphSkinGet()";
		AGraphSkin __GalroRioGeneratedReturnValue = null;
		System.Exception __GalroRioGeneratedException = null;
		CException __GalroRioGeneratedExceptionEntry = null;
		CException __GalroRioGeneratedFinalizerExceptionHandle = null;
        try
        {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.This, __GalroRioGeneratedDefaultExceptionSender, __GalroRioGeneratedType, __GalroRioGeneratedMethodName, ref __GalroRioGeneratedFinalizerExceptionHandle);
			__GalroRioGeneratedReturnValue = new UCGraphSkin();
        }
        catch (System.Exception __GalroRioGeneratedExceptionHandlingObject)
        {
            // A failure during creation is wrapped by MethodExceptionCreate and kept until the
            // finally block, which uses it to decide whether to clean up.
            __GalroRioGeneratedExceptionEntry = CExceptionService.MethodExceptionCreate(__GalroRioGeneratedDefaultExceptionSender, __GalroRioGeneratedExceptionHandlingObject);
        }
        finally
        {
			try
			{
			__GalroRioGeneratedFinalizerExceptionHandle = CExceptionService.CompositeExceptionOpen();
			// Disposal happens only when the body recorded an exception entry. On success the new
			// skin is returned unchanged.
			if (__GalroRioGeneratedExceptionEntry != null)
			{ 
				CExceptionService.ObjectDispose(__GalroRioGeneratedReturnValue, true);
			}
			}
			catch (System.Exception __GalroRioGeneratedExceptionHandlingObject)
			{
				__GalroRioGeneratedException = __GalroRioGeneratedExceptionHandlingObject;
			}
			// AfterFinalizerProcess receives the body's exception entry, the composite handle
			// opened above and any exception from the cleanup step, so both kinds of failure reach
			// the service together.
			CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.This, __GalroRioGeneratedDefaultExceptionSender, __GalroRioGeneratedExceptionEntry, __GalroRioGeneratedFinalizerExceptionHandle, __GalroRioGeneratedException, __GalroRioGeneratedParameters);
		}
			return __GalroRioGeneratedReturnValue;
        }
	}
}
