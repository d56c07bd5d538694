/*
 * Supplies the help page's skin parts through the ASkinManager overrides. It provides a set of
 * offsets copied from CSizeProvider, four freshly constructed skin controls (background, page
 * caption, toolbar, content), and a by-name reference to a synopsis page skin manager. Every
 * method wraps its work in the same frame: CExceptionService.BeforeBodyProcess runs first inside a
 * try, the body runs, any caught exception is kept in a local, and a closing CExceptionService
 * call receives that exception. The methods share no instance state, so they can be called in any
 * order, and each call to one of the four control getters builds a new object.
 */
using System;

using GalroRio;
using AIPortableService2;
using PGHelpPage1;
using GarviViaCommonLogic1;
using PGPortableUISettingsProvider2;
using PGXamarinCommonSkin1;
using PGXamarinHelpPageSkin2;
using PGXamarinToolbarSkin3;

namespace PGXamarinHelpPageSkin2
{
	/// <summary>
	/// Each override is independent; the only link between them is the common error-handling frame
	/// and the IExceptionHandle view of this instance passed to CExceptionService.
	/// </summary>
	public class CSkinManager : ASkinManager
	{
		/// <summary>
		/// Apart from the error-handling frame, this override does no work: the settings object is
		/// not read, only recorded for the closing call.
		/// </summary>
		public override void SettingsApply(
			Object	iSettings)
		{
#region exception processing block ↓
			// Method error handling
			IExceptionHandle mgLogicalThisReference = this;
			// Pairs the parameter name with its value so that AfterBodyProcess receives the
			// argument alongside any exception; the getters pass null here because they take no
			// arguments.
			Object[,] mgRecords = new[,] {{"iSettings", iSettings}};
			Type mgClassObject = typeof(CSkinManager);
			const String mgMethodName = "SettingsApply(System.Object)";
			Exception mgBodyException = null;
			CException mgCallException = null;
			CException mgTotalException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(
					MethodErrorHandleTypesEnum.NoOriginalExceptionThrow,
					mgLogicalThisReference, mgClassObject, mgMethodName, ref mgTotalException);
#endregion

				#region report! autocatch
				#endregion

#region exception processing block ↓
			}
			catch(Exception mgExc)
			{
				// The exception is stored rather than rethrown here; what happens to it is left to
				// AfterBodyProcess, which runs after the try on both the normal and the failing
				// path.
				mgBodyException = mgExc;
			}
			CExceptionService.AfterBodyProcess(
				MethodErrorHandleTypesEnum.NoOriginalExceptionThrow,
				mgLogicalThisReference, mgBodyException, mgTotalException,
				mgRecords, mgCallException);
#endregion
		}

		/// <summary>
		/// Builds a fresh SOffsets from the help page size settings so that callers get their own
		/// object rather than the settings instance.
		/// </summary>
		public override SOffsets OffsetsGet()
		{
#region exception processing block ↓
			// Method error handling
			IExceptionHandle mgLogicalThisReference = this;
			Object[,] mgRecords = null;
			Type mgClassObject = typeof(CSkinManager);
			const String mgMethodName = "OffsetsGet()";
			SOffsets mgResult = null;
			Exception mgBodyException = null;
			CException mgCallException = null;
			CException mgTotalException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(
					MethodErrorHandleTypesEnum.NoOriginalExceptionThrow,
					mgLogicalThisReference, mgClassObject, mgMethodName, ref mgTotalException);
#endregion

	#region executable code=Inner

				// The help page sizes are fetched on every call, so a change in CSizeProvider's
				// values is seen by the next call.
				var lSkinSettings = CSizeProvider.HelpPageSkinSizesGet();

				// Exactly five offset groups are copied one by one: background, content, left
				// toolbar, page caption and right toolbar. If the provider call or any property
				// read throws, mgResult is never assigned.
				mgResult = new SOffsets
					{
						BackgroundOffsets = lSkinSettings.BackgroundOffsets,
						ContentOffsets = lSkinSettings.ContentOffsets,
						LeftToolbarOffsets = lSkinSettings.LeftToolbarOffsets,
						PageCaptionOffsets = lSkinSettings.PageCaptionOffsets,
						RightToolbarOffsets = lSkinSettings.RightToolbarOffsets
					};

	#endregion

#region exception processing block ↓
			}
			catch(Exception mgExc)
			{
				mgBodyException = mgExc;
			}
			CExceptionService.AfterBodyProcess(
				MethodErrorHandleTypesEnum.NoOriginalExceptionThrow,
				mgLogicalThisReference, mgBodyException, mgTotalException,
				mgRecords, mgCallException);
			#region method result
			// If control gets here after a failure in the body, the value returned is the initial
			// null.
			return (mgResult);
			#endregion
#endregion
		}

		/// <summary>
		/// Creates a new background skin control. If creation fails, it hands whatever was assigned
		/// to disposal before the closing exception call.
		/// </summary>
		public override ABackgroundSkin BackgroundSkinGet()
		{
#region exception processing block ↓
			// Method error handling
			IExceptionHandle mgLogicalThisReference = this;
			Object[,] mgRecords = null;
			Type mgClassObject = typeof(CSkinManager);
			const String mgMethodName = "BackgroundSkinGet()";
			ABackgroundSkin mgAutoAssignmentResult = null;
			CException mgBodyException = null;
			Exception mgCallException = null;
			CException mgTotalException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(
					MethodErrorHandleTypesEnum.NoOriginalExceptionThrow,
					mgLogicalThisReference, mgClassObject, mgMethodName, ref mgTotalException);
#endregion

	#region executable code=Inner

				// The new control is assigned straight into the result local so that the finally
				// block can see it and dispose of it on failure.
				mgAutoAssignmentResult = new UCBackgroundSkin();

	#endregion

#region exception processing block ↓
			}
			catch(Exception mgExc)
			{
				// Unlike the methods that end with AfterBodyProcess, the raw exception is
				// converted here through MethodExceptionCreate before it is stored.
				mgBodyException = CExceptionService.MethodExceptionCreate(mgLogicalThisReference, mgExc);
			}
			finally
			{
				try
				{
					// The composite is opened before the disposal attempt so that an exception
					// thrown while disposing can be added to it instead of replacing the body's
					// exception.
					mgTotalException = CExceptionService.CompositeExceptionOpen();
					try
					{
						// Disposal happens only on the failing path; on success the control is
						// returned to the caller undisposed. If the constructor itself threw, the
						// local is still null when it is passed to ObjectDispose.
						if(mgBodyException != null)
						{
							CExceptionService.ObjectDispose(mgAutoAssignmentResult, true);
						}
					}
					catch(Exception mgExc2)
					{
						CExceptionService.CompositeExceptionElementAdd(mgTotalException, mgExc2);
					}
				}
				catch(Exception mgExc2)
				{
					// Reached only if opening the composite fails; that failure is kept separately
					// and handed to AfterFinalizerProcess together with the body exception.
					mgCallException = mgExc2;
				}
				// Runs in the finally on both paths and receives the body exception, the disposal
				// composite and any failure from opening it.
				CExceptionService.AfterFinalizerProcess(
					MethodErrorHandleTypesEnum.NoOriginalExceptionThrow,
					mgLogicalThisReference, mgBodyException, mgTotalException,
					mgCallException, mgRecords);
			}
			#region method result
			// Returns the new control, or on the failure path whatever the local holds after the
			// finally block.
			return (mgAutoAssignmentResult);
			#endregion
#endregion
		}

		/// <summary>
		/// Same create-then-dispose-on-failure frame as BackgroundSkinGet, producing a new
		/// UCPageCaptionSkin each call.
		/// </summary>
		public override APageCaptionSkin PageCaptionSkinGet()
		{
#region exception processing block ↓
			// Method error handling
			IExceptionHandle mgLogicalThisReference = this;
			Object[,] mgRecords = null;
			Type mgClassObject = typeof(CSkinManager);
			const String mgMethodName = "PageCaptionSkinGet()";
			APageCaptionSkin mgAutoAssignmentResult = null;
			CException mgBodyException = null;
			Exception mgCallException = null;
			CException mgTotalException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(
					MethodErrorHandleTypesEnum.NoOriginalExceptionThrow,
					mgLogicalThisReference, mgClassObject, mgMethodName, ref mgTotalException);
#endregion

	#region executable code=Inner

				mgAutoAssignmentResult = new UCPageCaptionSkin();

	#endregion

#region exception processing block ↓
			}
			catch(Exception mgExc)
			{
				mgBodyException = CExceptionService.MethodExceptionCreate(mgLogicalThisReference, mgExc);
			}
			finally
			{
				try
				{
					mgTotalException = CExceptionService.CompositeExceptionOpen();
					try
					{
						if(mgBodyException != null)
						{
							CExceptionService.ObjectDispose(mgAutoAssignmentResult, true);
						}
					}
					catch(Exception mgExc2)
					{
						CExceptionService.CompositeExceptionElementAdd(mgTotalException, mgExc2);
					}
				}
				catch(Exception mgExc2)
				{
					mgCallException = mgExc2;
				}
				CExceptionService.AfterFinalizerProcess(
					MethodErrorHandleTypesEnum.NoOriginalExceptionThrow,
					mgLogicalThisReference, mgBodyException, mgTotalException,
					mgCallException, mgRecords);
			}
			#region method result
			return (mgAutoAssignmentResult);
			#endregion
#endregion
		}

		/// <summary>
		/// Same frame as BackgroundSkinGet; each call yields a new UCToolbarSkin.
		/// </summary>
		public override AToolbarSkin ToolbarSkinGet()
		{
#region exception processing block ↓
			// Method error handling
			IExceptionHandle mgLogicalThisReference = this;
			Object[,] mgRecords = null;
			Type mgClassObject = typeof(CSkinManager);
			const String mgMethodName = "ToolbarSkinGet()";
			AToolbarSkin mgAutoAssignmentResult = null;
			CException mgBodyException = null;
			Exception mgCallException = null;
			CException mgTotalException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(
					MethodErrorHandleTypesEnum.NoOriginalExceptionThrow,
					mgLogicalThisReference, mgClassObject, mgMethodName, ref mgTotalException);
#endregion

	#region executable code=Inner

				mgAutoAssignmentResult = new UCToolbarSkin();

	#endregion

#region exception processing block ↓
			}
			catch(Exception mgExc)
			{
				mgBodyException = CExceptionService.MethodExceptionCreate(mgLogicalThisReference, mgExc);
			}
			finally
			{
				try
				{
					mgTotalException = CExceptionService.CompositeExceptionOpen();
					try
					{
						if(mgBodyException != null)
						{
							CExceptionService.ObjectDispose(mgAutoAssignmentResult, true);
						}
					}
					catch(Exception mgExc2)
					{
						CExceptionService.CompositeExceptionElementAdd(mgTotalException, mgExc2);
					}
				}
				catch(Exception mgExc2)
				{
					mgCallException = mgExc2;
				}
				CExceptionService.AfterFinalizerProcess(
					MethodErrorHandleTypesEnum.NoOriginalExceptionThrow,
					mgLogicalThisReference, mgBodyException, mgTotalException,
					mgCallException, mgRecords);
			}
			#region method result
			return (mgAutoAssignmentResult);
			#endregion
#endregion
		}

		/// <summary>
		/// Unlike the control getters, this one builds no control; it returns an SDynamicReference
		/// that names a skin manager in another module, using the simpler AfterBodyProcess frame.
		/// </summary>
		public override SDynamicReference SynopsisPageSkinGet()
		{
#region exception processing block ↓
			// Method error handling
			IExceptionHandle mgLogicalThisReference = this;
			Object[,] mgRecords = null;
			Type mgClassObject = typeof(CSkinManager);
			const String mgMethodName = "SynopsisPageSkinGet()";
			SDynamicReference mgResult = null;
			Exception mgBodyException = null;
			CException mgCallException = null;
			CException mgTotalException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(
					MethodErrorHandleTypesEnum.NoOriginalExceptionThrow,
					mgLogicalThisReference, mgClassObject, mgMethodName, ref mgTotalException);
#endregion

	#region executable code=Inner

				// The first two arguments give a module name and a fully qualified class name as
				// plain strings, and the third is passed as null. No object of that type is
				// created here.
				mgResult = new SDynamicReference(
					"PGXamarinSynopsisPageSkin2",
					"PGXamarinSynopsisPageSkin2.CSkinManager",
					null);

	#endregion

#region exception processing block ↓
			}
			catch(Exception mgExc)
			{
				mgBodyException = mgExc;
			}
			CExceptionService.AfterBodyProcess(
				MethodErrorHandleTypesEnum.NoOriginalExceptionThrow,
				mgLogicalThisReference, mgBodyException, mgTotalException,
				mgRecords, mgCallException);
			#region method result
			return (mgResult);
			#endregion
#endregion
		}

		/// <summary>
		/// Same frame as BackgroundSkinGet; each call constructs a new UCContentSkin, and it is
		/// handed to ObjectDispose only if the body fails.
		/// </summary>
		public override AContentSkin ContentSkinGet()
		{
#region exception processing block ↓
			// Method error handling
			IExceptionHandle mgLogicalThisReference = this;
			Object[,] mgRecords = null;
			Type mgClassObject = typeof(CSkinManager);
			const String mgMethodName = "ContentSkinGet()";
			AContentSkin mgAutoAssignmentResult = null;
			CException mgBodyException = null;
			Exception mgCallException = null;
			CException mgTotalException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(
					MethodErrorHandleTypesEnum.NoOriginalExceptionThrow,
					mgLogicalThisReference, mgClassObject, mgMethodName, ref mgTotalException);
#endregion

	#region executable code=Inner

				mgAutoAssignmentResult = new UCContentSkin();

	#endregion

#region exception processing block ↓
			}
			catch(Exception mgExc)
			{
				mgBodyException = CExceptionService.MethodExceptionCreate(mgLogicalThisReference, mgExc);
			}
			finally
			{
				try
				{
					mgTotalException = CExceptionService.CompositeExceptionOpen();
					try
					{
						if(mgBodyException != null)
						{
							CExceptionService.ObjectDispose(mgAutoAssignmentResult, true);
						}
					}
					catch(Exception mgExc2)
					{
						CExceptionService.CompositeExceptionElementAdd(mgTotalException, mgExc2);
					}
				}
				catch(Exception mgExc2)
				{
					mgCallException = mgExc2;
				}
				CExceptionService.AfterFinalizerProcess(
					MethodErrorHandleTypesEnum.NoOriginalExceptionThrow,
					mgLogicalThisReference, mgBodyException, mgTotalException,
					mgCallException, mgRecords);
			}
			#region method result
			return (mgAutoAssignmentResult);
			#endregion
#endregion
		}
	}
}
