/*
 * Supplies the startup page with its skins: it builds the background and loading-indicator
 * controls itself and, for the root, lesson, exam, main and message-box pages, returns an
 * SDynamicReference made of a component name, a type name within it and an optional settings
 * object. Four of these page selectors choose between two references by the current ad mode from
 * CPolyglotCommonLogic, while the root page reference is fixed. Every method follows the same
 * wrapper: BeforeBodyProcess runs first with the method's type and name, and any caught exception
 * is handed to the exception service rather than leaving the method directly.
 */
using PGStartupPage1;
using GalroRio;
using System;
using AIPortableService2;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using PGPortableUISettingsProvider2;
using XAActivityIndicator1;

namespace PGXamarinStartupPageSkin2
{
	public class CSkinManager : ASkinManager
	{
		/// <summary>
		/// Builds a UCBackgroundSkin, whose constructor reads the startup page colors. If the body
		/// throws, the exception becomes a CException in local_6 and the finally block disposes
		/// local_4, which is still null then because the assignment never completed.
		/// </summary>
		public override AStartupBackgroundSkin BackgroundSkinGet()
		{
			IExceptionHandle local_0 = this;
			object[,] local_1 = null;
			Type local_2 = typeof(CSkinManager);
			string local_3 = "BackgroundSkinGet()";
			AStartupBackgroundSkin local_4 = null;
			Exception local_5 = null;
			CException local_6 = null;
			CException local_7 = null;
			try
			{
				// local_7 is passed by ref, so the service can fill it before the body runs;
				// local_1 stays null because this method has no parameters to record.
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PUBLIC, local_0, local_2, local_3, ref local_7);
				local_4 = new UCBackgroundSkin();
			}
			catch(Exception local_8)
			{
				local_6 = CExceptionService.MethodExceptionCreate(local_0, local_8);
			}
			finally
			{
				try
				{
					// The finally block replaces local_7 with a new composite exception that
					// gathers failures of the cleanup below, keeping them apart from the body's
					// error in local_6.
					local_7 = CExceptionService.CompositeExceptionOpen();
					try
					{
						// Disposal runs only when the body failed; on success the new skin goes
						// back to the caller undisposed.
						if(local_6 is CException)
						{
							CExceptionService.ObjectDispose(local_4, true);
						}
					}
					catch(Exception local_9)
					{
						CExceptionService.CompositeExceptionElementAdd(local_7, local_9);
					}
				}
				catch(Exception local_10)
				{
					// A failure in opening the composite itself lands in local_5, the separate
					// slot passed to AfterFinalizerProcess.
					local_5 = local_10;
				}
				CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.PUBLIC, local_0, local_6, local_7, local_5, local_1);
			}
			return local_4;
		}

		/// <summary>
		/// Example: when AdModeGet returns AdAndAnnoyingDialogs the reference names
		/// PGXamarinLessonPageSkin4 and its CSkinManager type; any other mode takes the else branch
		/// and gets PGXamarinLessonPageSkin2. No settings object is attached.
		/// </summary>
		public override SDynamicReference LessonPageSkinGet()
		{
			IExceptionHandle local_0 = this;
			object[,] local_1 = null;
			Type local_2 = typeof(CSkinManager);
			string local_3 = "LessonPageSkinGet()";
			SDynamicReference local_4 = null;
			Exception local_5 = null;
			CException local_6 = null;
			CException local_7 = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PUBLIC, local_0, local_2, local_3, ref local_7);
				if(CPolyglotCommonLogic.AdModeGet() == AdModesEnum.AdAndAnnoyingDialogs)
				{
					local_4 = new SDynamicReference("PGXamarinLessonPageSkin4", "PGXamarinLessonPageSkin4.CSkinManager", null);
				}
				else
				{
					local_4 = new SDynamicReference("PGXamarinLessonPageSkin2", "PGXamarinLessonPageSkin2.CSkinManager", null);
				}
			}
			catch(Exception local_8)
			{
				// The raw exception goes to AfterBodyProcess; nothing is disposed, since the
				// result is only a reference.
				local_5 = local_8;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PUBLIC, local_0, local_5, local_7, local_1, local_6);
			return local_4;
		}

		/// <summary>
		/// Returns the same PGXamarinRootPageSkin1 reference whatever the ad mode.
		/// </summary>
		public override SDynamicReference RootPageSkinGet()
		{
			IExceptionHandle local_0 = this;
			object[,] local_1 = null;
			Type local_2 = typeof(CSkinManager);
			string local_3 = "RootPageSkinGet()";
			SDynamicReference local_4 = null;
			Exception local_5 = null;
			CException local_6 = null;
			CException local_7 = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PUBLIC, local_0, local_2, local_3, ref local_7);
				local_4 = new SDynamicReference("PGXamarinRootPageSkin1", "PGXamarinRootPageSkin1.CSkinManager", null);
			}
			catch(Exception local_8)
			{
				local_5 = local_8;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PUBLIC, local_0, local_5, local_7, local_1, local_6);
			return local_4;
		}

		/// <summary>
		/// Picks Skin3 under AdAndAnnoyingDialogs and Skin2 otherwise; the lesson page uses 4 for
		/// the same mode, so each page's pair of numbers is kept separately.
		/// </summary>
		public override SDynamicReference ExamPageSkinGet()
		{
			IExceptionHandle local_0 = this;
			object[,] local_1 = null;
			Type local_2 = typeof(CSkinManager);
			string local_3 = "ExamPageSkinGet()";
			SDynamicReference local_4 = null;
			Exception local_5 = null;
			CException local_6 = null;
			CException local_7 = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PUBLIC, local_0, local_2, local_3, ref local_7);
				if(CPolyglotCommonLogic.AdModeGet() == AdModesEnum.AdAndAnnoyingDialogs)
				{
					local_4 = new SDynamicReference("PGXamarinExamPageSkin3", "PGXamarinExamPageSkin3.CSkinManager", null);
				}
				else
				{
					local_4 = new SDynamicReference("PGXamarinExamPageSkin2", "PGXamarinExamPageSkin2.CSkinManager", null);
				}
			}
			catch(Exception local_8)
			{
				local_5 = local_8;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PUBLIC, local_0, local_5, local_7, local_1, local_6);
			return local_4;
		}

		/// <summary>
		/// The main page is served by the lesson-list skin components.
		/// </summary>
		public override SDynamicReference MainPageSkinGet()
		{
			IExceptionHandle local_0 = this;
			object[,] local_1 = null;
			Type local_2 = typeof(CSkinManager);
			string local_3 = "MainPageSkinGet()";
			SDynamicReference local_4 = null;
			Exception local_5 = null;
			CException local_6 = null;
			CException local_7 = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PUBLIC, local_0, local_2, local_3, ref local_7);
				if(CPolyglotCommonLogic.AdModeGet() == AdModesEnum.AdAndAnnoyingDialogs)
				{
					local_4 = new SDynamicReference("PGXamarinLessonListPageSkin3", "PGXamarinLessonListPageSkin3.CSkinManager", null);
				}
				else
				{
					local_4 = new SDynamicReference("PGXamarinLessonListPageSkin2", "PGXamarinLessonListPageSkin2.CSkinManager", null);
				}
			}
			catch(Exception local_8)
			{
				local_5 = local_8;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PUBLIC, local_0, local_5, local_7, local_1, local_6);
			return local_4;
		}

		/// <summary>
		/// Same mode test as the other pages, but the referenced type is CMessageBoxSkinManager
		/// instead of CSkinManager.
		/// </summary>
		public override SDynamicReference MessageBoxSkinGet()
		{
			IExceptionHandle local_0 = this;
			object[,] local_1 = null;
			Type local_2 = typeof(CSkinManager);
			string local_3 = "MessageBoxSkinGet()";
			SDynamicReference local_4 = null;
			Exception local_5 = null;
			CException local_6 = null;
			CException local_7 = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PUBLIC, local_0, local_2, local_3, ref local_7);
				if(CPolyglotCommonLogic.AdModeGet() == AdModesEnum.AdAndAnnoyingDialogs)
				{
					local_4 = new SDynamicReference("PGXamarinMessageBoxSkin3", "PGXamarinMessageBoxSkin3.CMessageBoxSkinManager", null);
				}
				else
				{
					local_4 = new SDynamicReference("PGXamarinMessageBoxSkin2", "PGXamarinMessageBoxSkin2.CMessageBoxSkinManager", null);
				}
			}
			catch(Exception local_8)
			{
				local_5 = local_8;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PUBLIC, local_0, local_5, local_7, local_1, local_6);
			return local_4;
		}

		/// <summary>
		/// iSettings is only recorded by name in local_1 for the exception service; the body
		/// applies nothing to this manager.
		/// </summary>
		public override void SettingsApply(object iSettings)
		{
			IExceptionHandle local_0 = this;
			object[,] local_1 = new object[,]
			{
				{
					"iSettings", iSettings
				}
			};
			Type local_2 = typeof(CSkinManager);
			string local_3 = "SettingsApply(System.Object)";
			Exception local_4 = null;
			CException local_5 = null;
			CException local_6 = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PUBLIC, local_0, local_2, local_3, ref local_6);
			}
			catch(Exception local_7)
			{
				local_4 = local_7;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PUBLIC, local_0, local_4, local_6, local_1, local_5);
		}

		/// <summary>
		/// Takes the ProgressRing color from the startup page colors and puts it into
		/// activity-indicator settings. It passes those settings as the third argument of the
		/// reference to PGXamarinActivityIndicatorSkin1, then hands that reference to a new
		/// UCLoadingIndicatorSkin through SettingsApply.
		/// </summary>
		public override AActivityIndicatorSkin LoadingIndicatorSkinGet()
		{
			IExceptionHandle local_0 = this;
			object[,] local_1 = null;
			Type local_2 = typeof(CSkinManager);
			string local_3 = "LoadingIndicatorSkinGet()";
			AActivityIndicatorSkin local_4 = null;
			Exception local_5 = null;
			CException local_6 = null;
			CException local_7 = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PUBLIC, local_0, local_2, local_3, ref local_7);
				SStartupPageColors local_8 = CColorProvider.StartupPageColorsGet();
				SActivityIndicatorSkinSettings local_9 = new SActivityIndicatorSkinSettings();
				local_9.Color = local_8.ProgressRing;
				var local_10 = new SDynamicReference("PGXamarinActivityIndicatorSkin1", "PGXamarinActivityIndicatorSkin1.CSkinManager", local_9);
				local_4 = new UCLoadingIndicatorSkin();
				(local_4 as UCLoadingIndicatorSkin).SettingsApply(local_10);
			}
			catch(Exception local_11)
			{
				local_6 = CExceptionService.MethodExceptionCreate(local_0, local_11);
			}
			finally
			{
				try
				{
					local_7 = CExceptionService.CompositeExceptionOpen();
					// If SettingsApply threw, local_4 already holds a partly configured skin, and
					// it is disposed here. A dispose failure goes to local_5 rather than into the
					// composite opened just above.
					if(local_6 is CException)
					{
						CExceptionService.ObjectDispose(local_4, true);
					}
				}
				catch(Exception local_12)
				{
					local_5 = local_12;
				}
				CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.PUBLIC, local_0, local_6, local_7, local_5, local_1);
			}
			return local_4;
		}
	}
}
