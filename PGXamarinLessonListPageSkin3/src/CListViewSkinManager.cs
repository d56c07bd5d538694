/*
 * Supplies the list-view skin parts of the lesson list page: a highlight skin, a list item skin,
 * and a reference to a scroll viewer skin manager tinted with the page background colour. Each
 * override runs its body between CExceptionService calls, starting with BeforeBodyProcess. Methods
 * that construct a control finish in a finally block with AfterFinalizerProcess and dispose the
 * control if the body failed. Methods that only build a value finish with AfterBodyProcess after
 * the try. The class has no fields, so every call builds a new result.
 */
using GalroRio;
using GarviViaCommonLogicDecl1;
using PGXamarinCommonSkin1;
using PGPortableUISettingsProvider2;
using XAActivityIndicator1;
using AIPortableService2;
using System;
using PGXamarinScrollViewerSkin1;
using Xamarin.Forms;
using GarviViaCommonLogic1;
using XAListView1;
using PGMainPage1;
using XALabel1;

namespace PGXamarinLessonListPageSkin3
{
	//****************************************
	public class CListViewSkinManager: AListViewSkinManager
	{
		/// <summary>
		/// Returns a new UCHighlightSkin. A body failure is wrapped by MethodExceptionCreate, and
		/// the finally block then passes D__METHOD_RETURN to ObjectDispose. That value is still
		/// null when BeforeBodyProcess or the constructor itself threw. On success the control is
		/// not disposed and the caller receives it.
		/// </summary>
		public override AHighlightSkin HighlightSkinGet()
		{
			const MethodErrorHandleTypesEnum D__METHOD_ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.EXCEPTION_COMPOSITE;
			Object[,] D__METHOD_PARAMETERS = null;
			Type D__CLASS_TYPE = typeof(CListViewSkinManager);
			String D__METHOD_NAME = "HighlightSkinGet()";
			AHighlightSkin D__METHOD_RETURN = null;
			Exception D__THROWED_EXCEPTION = null;
			CException D__METHOD_EXCEPTION = null;
			CException D__COMPOSITE_EXCEPTION = null;

			try
			{
				CExceptionService.BeforeBodyProcess(D__METHOD_ERROR_HANDLE_TYPE, this, D__CLASS_TYPE, D__METHOD_NAME, ref D__COMPOSITE_EXCEPTION);
				D__METHOD_RETURN = new UCHighlightSkin();
			}
			catch (Exception D__APPLICATION_EXCEPTION)
			{
				D__METHOD_EXCEPTION = CExceptionService.MethodExceptionCreate(this, D__APPLICATION_EXCEPTION);
			}
			finally
			{
				try
				{
					// This replaces whatever BeforeBodyProcess wrote through its ref argument, so
					// only cleanup failures reach AfterFinalizerProcess in this variable. A
					// dispose error is stored here rather than escaping the finally block before
					// AfterFinalizerProcess runs.
					D__COMPOSITE_EXCEPTION = CExceptionService.CompositeExceptionOpen();

					try
					{
						if (D__METHOD_EXCEPTION != null)
						{
							CExceptionService.ObjectDispose(D__METHOD_RETURN, true);
						}
					}
					catch (Exception D__FINALLY_BLOCK_EXCEPTION)
					{
						CExceptionService.CompositeExceptionElementAdd(D__COMPOSITE_EXCEPTION, D__FINALLY_BLOCK_EXCEPTION);
					}
				}
				catch (Exception D__APPLICATION_EXCEPTION)
				{
					// A failure in CompositeExceptionOpen itself is kept here, so
					// AfterFinalizerProcess is still reached.
					D__THROWED_EXCEPTION = D__APPLICATION_EXCEPTION;
				}

				CExceptionService.AfterFinalizerProcess(D__METHOD_ERROR_HANDLE_TYPE, this, D__METHOD_EXCEPTION, D__COMPOSITE_EXCEPTION, D__THROWED_EXCEPTION, D__METHOD_PARAMETERS);
			}

			return D__METHOD_RETURN;
		}

		/// <summary>
		/// Same guarded pattern as HighlightSkinGet, but it yields a new UCListItemSkin.
		/// </summary>
		public override AListItemSkin ListItemSkinGet()
		{
			const MethodErrorHandleTypesEnum D__METHOD_ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.EXCEPTION_COMPOSITE;
			Object[,] D__METHOD_PARAMETERS = null;
			Type D__CLASS_TYPE = typeof(CListViewSkinManager);
			String D__METHOD_NAME = "ListItemSkinGet()";
			AListItemSkin D__METHOD_RETURN = null;
			Exception D__THROWED_EXCEPTION = null;
			CException D__METHOD_EXCEPTION = null;
			CException D__COMPOSITE_EXCEPTION = null;

			try
			{
				CExceptionService.BeforeBodyProcess(D__METHOD_ERROR_HANDLE_TYPE, this, D__CLASS_TYPE, D__METHOD_NAME, ref D__COMPOSITE_EXCEPTION);
				D__METHOD_RETURN = new UCListItemSkin();
			}
			catch (Exception D__APPLICATION_EXCEPTION)
			{
				D__METHOD_EXCEPTION = CExceptionService.MethodExceptionCreate(this, D__APPLICATION_EXCEPTION);
			}
			finally
			{
				try
				{
					D__COMPOSITE_EXCEPTION = CExceptionService.CompositeExceptionOpen();

					try
					{
						if (D__METHOD_EXCEPTION != null)
						{
							CExceptionService.ObjectDispose(D__METHOD_RETURN, true);
						}
					}
					catch (Exception D__FINALLY_BLOCK_EXCEPTION)
					{
						CExceptionService.CompositeExceptionElementAdd(D__COMPOSITE_EXCEPTION, D__FINALLY_BLOCK_EXCEPTION);
					}
				}
				catch (Exception D__APPLICATION_EXCEPTION)
				{
					D__THROWED_EXCEPTION = D__APPLICATION_EXCEPTION;
				}

				CExceptionService.AfterFinalizerProcess(D__METHOD_ERROR_HANDLE_TYPE, this, D__METHOD_EXCEPTION, D__COMPOSITE_EXCEPTION, D__THROWED_EXCEPTION, D__METHOD_PARAMETERS);
			}

			return D__METHOD_RETURN;
		}

		/// <summary>
		/// Builds a value rather than a control, so there is nothing to dispose. The raw exception
		/// is handed to AfterBodyProcess, and the result stays null if the body failed before its
		/// last line.
		/// </summary>
		public override SDynamicReference ScrollViewerSkinManagerGet()
		{
			const MethodErrorHandleTypesEnum D__METHOD_ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.EXCEPTION_COMPOSITE;
			Object[,] D__METHOD_PARAMETERS = null;
			Type D__CLASS_TYPE = typeof(CListViewSkinManager);
			String D__METHOD_NAME = "ScrollViewerSkinManagerGet()";
			SDynamicReference D__METHOD_RETURN = null;
			Exception D__METHOD_EXCEPTION = null;
			CException D__METHOD_COMPOSITE_EXCEPTION = null;

			try
			{
				CExceptionService.BeforeBodyProcess(D__METHOD_ERROR_HANDLE_TYPE, this, D__CLASS_TYPE, D__METHOD_NAME, ref D__METHOD_COMPOSITE_EXCEPTION);
				SBackgroundPageColors LNBackgroundColors = CColorProvider.BackgroundPageColorsGet();
				SScrollViewerSkinManagerSettings LNSettings = new SScrollViewerSkinManagerSettings();
				// Color.FromUint reads the uint as packed ARGB, so the stored background must
				// carry its alpha byte. For example, 0xFF000000 gives opaque black, while
				// 0x00000000 gives a fully transparent colour.
				LNSettings.Background = Color.FromUint(LNBackgroundColors.Background);
				// The reference pairs a module name and a full type name with the settings object;
				// nothing is constructed here.
				D__METHOD_RETURN = new SDynamicReference("PGXamarinScrollViewerSkin1", "PGXamarinScrollViewerSkin1.CSkinManager", LNSettings);
			}
			catch (Exception D__APPLICATION_EXCEPTION)
			{
				D__METHOD_EXCEPTION = D__APPLICATION_EXCEPTION;
			}

			CExceptionService.AfterBodyProcess(D__METHOD_ERROR_HANDLE_TYPE, this, D__METHOD_EXCEPTION, D__METHOD_COMPOSITE_EXCEPTION, D__METHOD_PARAMETERS, null);
			return D__METHOD_RETURN;
		}

		/// <summary>
		/// The body is only BeforeBodyProcess. iSettings reaches AfterBodyProcess only inside the
		/// parameter table. The composite filled by reference goes in as the fourth argument, and
		/// D__METHOD_COMPOSITE_EXCEPTION is passed as the last argument while still null.
		/// </summary>
		public override void SettingsApply(Object iSettings)
		{
			const MethodErrorHandleTypesEnum D__METHOD_ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.EXCEPTION_COMPOSITE;
			Object[,] D__METHOD_PARAMETERS = { { "iSettings", iSettings } };
			Type D__CLASS_TYPE = typeof(CListViewSkinManager);
			String D__METHOD_NAME = "SettingsApply(System.Object)";
			Exception D__METHOD_EXCEPTION = null;
			CException D__METHOD_COMPOSITE_EXCEPTION = null;
			CException D__LAMBDA_COMPOSITE_EXCEPTION = null;

			try
			{
				{
					CExceptionService.BeforeBodyProcess(D__METHOD_ERROR_HANDLE_TYPE, this, D__CLASS_TYPE, D__METHOD_NAME, ref D__LAMBDA_COMPOSITE_EXCEPTION);
				}
			}
			catch (Exception D__APPLICATION_EXCEPTION)
			{
				D__METHOD_EXCEPTION = D__APPLICATION_EXCEPTION;
			}

			CExceptionService.AfterBodyProcess(D__METHOD_ERROR_HANDLE_TYPE, this, D__METHOD_EXCEPTION, D__LAMBDA_COMPOSITE_EXCEPTION, D__METHOD_PARAMETERS, D__METHOD_COMPOSITE_EXCEPTION);
		}
	}
}
