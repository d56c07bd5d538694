/*
 * CSkinManager keeps the settings last passed to SettingsApply and uses them to build a new
 * progress ring skin on each ProgressRingSkinGet call, so settings should be applied before skins
 * are requested. Both methods run their body between CExceptionService hooks: BeforeBodyProcess
 * runs first, any body exception is caught and passed to the closing hook rather than escaping
 * directly. When building a skin fails, the partly built skin is disposed and the result is
 * cleared to null.
 */
using System;
using GalroRio;
using XAActivityIndicator1;

namespace PGXamarinActivityIndicatorSkin1
{
	public class CSkinManager : AActivityIndicatorSkinManager
	{
		/// <summary>
		/// Set only by SettingsApply and handed to every skin that ProgressRingSkinGet creates.
		/// </summary>
		private SActivityIndicatorSkinSettings mclsSettings;
		
		public override AProgressRingSkin ProgressRingSkinGet()
		{
			AProgressRingSkin lclsResult = null;
			Exception lclsFinalizationException = null;
			CException lclsMethodException = null;
			CException lclsCompositeException = null;

			try
			{
				#region Activation

				CExceptionService.BeforeBodyProcess(
					MethodErrorHandleTypesEnum.MethodWithIExceptionHandle,
					this,
					typeof(CSkinManager),
					"ProgressRingSkinGet()",
					ref lclsCompositeException);

				#endregion

				#region Body

				// Each call builds a fresh skin; no skin is cached or shared between callers.
				lclsResult = new UCProgressRingSkin();

				(lclsResult as UCProgressRingSkin).SettingsApply(mclsSettings);

				#endregion
			}
			catch (Exception e)
			{
				lclsMethodException = CExceptionService.MethodExceptionCreate(this, e);
			}
			finally
			{
				#region Finalization

				try
				{
					lclsCompositeException = CExceptionService.CompositeExceptionOpen();

					// Only on a body failure: the half-built skin is disposed and null is
					// returned, so the caller never receives a skin whose settings were not
					// applied.
					if (lclsMethodException != null)
					{
						CExceptionService.ObjectDispose(lclsResult, true);
						lclsResult = null;
					}
				}
				catch (Exception e)
				{
					// Captured instead of thrown, so a cleanup failure is passed to
					// AfterFinalizerProcess together with the original body exception.
					lclsFinalizationException = e;
				}

				CExceptionService.AfterFinalizerProcess(
					MethodErrorHandleTypesEnum.MethodWithIExceptionHandle,
					this,
					lclsMethodException,
					lclsCompositeException,
					lclsFinalizationException,
					null);

				#endregion
			}

			return lclsResult;
		}

		public override void SettingsApply(object iSettings)
		{
			Exception lclsException = null;
			CException lclsCompositeException = null;

			try
			{
				#region Activation

				CExceptionService.BeforeBodyProcess(
					MethodErrorHandleTypesEnum.MethodWithIExceptionHandle,
					this,
					typeof(CSkinManager),
					"SettingsApply(System.Object)",
					ref lclsCompositeException);

				#endregion

				#region Body

				// A value of another type makes this cast throw; the exception lands in the catch
				// and reaches AfterBodyProcess along with the argument.
				mclsSettings = (SActivityIndicatorSkinSettings) iSettings;

				#endregion
			}
			catch (Exception e)
			{
				lclsException = e;
			}

			#region Finalization

			CExceptionService.AfterBodyProcess(
				MethodErrorHandleTypesEnum.MethodWithIExceptionHandle,
				this,
				lclsException,
				lclsCompositeException,
				new object[,]
				{
					{"iSettings", iSettings},
				},
				null);

			#endregion
		}
	}
}
