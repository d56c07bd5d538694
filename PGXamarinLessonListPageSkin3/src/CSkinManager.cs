/*
 * Serves as the skin manager of the lesson list page, and its overrides produce results in three
 * ways. Some construct a control skin: activity indicator, background, navigator, page caption,
 * toolbar or buy control. OffsetsGet copies sizes from CSizeProvider into an SOffsets. The rest
 * return an SDynamicReference, a module name and type name pair, for the message box and for the
 * settings, question, lesson, exam, purchase, cabinet, authentication and manual pages.
 * Constructing methods end in a finally block with AfterFinalizerProcess and dispose the control
 * after a failure, while the others end with AfterBodyProcess. CSkinManager keeps no fields, so
 * each call builds its result afresh.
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
using PGMainPage1;
using PGXamarinToolbarSkin4;
using XALabel1;

namespace PGXamarinLessonListPageSkin3
{
	/// <summary>
	/// Internal, so only code in this assembly can read it.
	/// </summary>
	internal static class CConst
	{
		/// <summary>
		/// A static field rather than a const, holding 200 milliseconds (0.2 s) as a TimeSpan.
		/// </summary>
		public static TimeSpan HIGHLIGHT_FADE_ANIMATION_DURATION = TimeSpan.FromMilliseconds(200);
	}

	//****************************************
	public class CSkinManager: ASkinManager
	{
		/// <summary>
		/// Only BeforeBodyProcess runs. iSettings reaches AfterBodyProcess solely through the
		/// parameter table, and D__LAMBDA_COMPOSITE_EXCEPTION carries whatever BeforeBodyProcess
		/// stored by reference.
		/// </summary>
		public override void SettingsApply(object iSettings)
		{
			const MethodErrorHandleTypesEnum D__METHOD_ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.EXCEPTION_COMPOSITE;
			Object[,] D__METHOD_PARAMETERS = { { "iSettings", iSettings } };
			Type D__CLASS_TYPE = typeof(CSkinManager);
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

		/// <summary>
		/// Builds the spinner skin in a fixed order. First it reads the colour, then wraps it in
		/// settings and an SDynamicReference, then creates the control, and only then applies the
		/// reference to that control's SettingsApply. The control must exist before the settings
		/// can be applied.
		/// </summary>
		public override AActivityIndicatorSkin ActivityIndicatorSkinGet()
		{
			const MethodErrorHandleTypesEnum D__METHOD_ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.EXCEPTION_COMPOSITE;
			Object[,] D__METHOD_PARAMETERS = null;
			Type D__CLASS_TYPE = typeof(CSkinManager);
			String D__METHOD_NAME = "ActivityIndicatorSkinGet()";
			AActivityIndicatorSkin D__METHOD_RETURN = null;
			Exception D__THROWED_EXCEPTION = null;
			CException D__METHOD_EXCEPTION = null;
			CException D__COMPOSITE_EXCEPTION = null;

			try
			{
				CExceptionService.BeforeBodyProcess(D__METHOD_ERROR_HANDLE_TYPE, this, D__CLASS_TYPE, D__METHOD_NAME, ref D__COMPOSITE_EXCEPTION);
				SAuthenticationPageColors LNTextColors = CColorProvider.AuthenticationPageColorsGet();
				SActivityIndicatorSkinSettings LNSettings = new SActivityIndicatorSkinSettings();
				// The colour is the ProgressRing entry of the authentication page palette, not a
				// lesson-list palette.
				LNSettings.Color = LNTextColors.ProgressRing;
				// This reference names the activity indicator skin module and carries the
				// settings. The new control receives it through its own SettingsApply rather than
				// through its constructor.
				SDynamicReference LNActivityIndicatorSkinSettings = new SDynamicReference("PGXamarinActivityIndicatorSkin1", "PGXamarinActivityIndicatorSkin1.CSkinManager", LNSettings);
				D__METHOD_RETURN = new UCActivityIndicatorSkin();
				(D__METHOD_RETURN as UCActivityIndicatorSkin).SettingsApply(LNActivityIndicatorSkinSettings);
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

					// Here the dispose call has no inner try. A dispose failure therefore lands in
					// D__THROWED_EXCEPTION instead of the composite, unlike the sibling methods.
					if (D__METHOD_EXCEPTION != null)
					{
						CExceptionService.ObjectDispose(D__METHOD_RETURN, true);
						// Cleared after disposal, so a failed call returns null rather than the
						// disposed control.
						D__METHOD_RETURN = null;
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
		/// Returns a new UCBackgroundSkin under the composite pattern. The result is disposed only
		/// when D__METHOD_EXCEPTION is set, and a successful control passes to the caller
		/// undisposed.
		/// </summary>
		public override ABackgroundSkin BackgroundSkinGet()
		{
			const MethodErrorHandleTypesEnum D__METHOD_ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.EXCEPTION_COMPOSITE;
			Object[,] D__METHOD_PARAMETERS = null;
			Type D__CLASS_TYPE = typeof(CSkinManager);
			String D__METHOD_NAME = "BackgroundSkinGet()";
			ABackgroundSkin D__METHOD_RETURN = null;
			Exception D__THROWED_EXCEPTION = null;
			CException D__METHOD_EXCEPTION = null;
			CException D__COMPOSITE_EXCEPTION = null;

			try
			{
				CExceptionService.BeforeBodyProcess(D__METHOD_ERROR_HANDLE_TYPE, this, D__CLASS_TYPE, D__METHOD_NAME, ref D__COMPOSITE_EXCEPTION);
				D__METHOD_RETURN = new UCBackgroundSkin();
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
						// The guard is the only thing separating success from failure here.
						// Without it the returned control would be disposed on every call.
						if (D__METHOD_EXCEPTION != null)
						{
							CExceptionService.ObjectDispose(D__METHOD_RETURN, true);
						}
					}
					catch (Exception D__FINALLY_BLOCK_EXCEPTION)
					{
						// Dispose failures are collected rather than rethrown, so
						// AfterFinalizerProcess below still runs.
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
		/// The reference carries null settings, so the message box skin manager it names gets no
		/// settings from this class.
		/// </summary>
		public override SDynamicReference MessageBoxSkinGet()
		{
			const MethodErrorHandleTypesEnum D__METHOD_ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.EXCEPTION_COMPOSITE;
			Object[,] D__METHOD_PARAMETERS = null;
			Type D__CLASS_TYPE = typeof(CSkinManager);
			String D__METHOD_NAME = "MessageBoxSkinGet()";
			SDynamicReference D__METHOD_RETURN = null;
			Exception D__METHOD_EXCEPTION = null;
			CException D__METHOD_COMPOSITE_EXCEPTION = null;

			try
			{
				CExceptionService.BeforeBodyProcess(D__METHOD_ERROR_HANDLE_TYPE, this, D__CLASS_TYPE, D__METHOD_NAME, ref D__METHOD_COMPOSITE_EXCEPTION);
				D__METHOD_RETURN = new SDynamicReference("PGXamarinMessageBoxSkin3", "PGXamarinMessageBoxSkin3.CMessageBoxSkinManager", null);
			}
			catch (Exception D__APPLICATION_EXCEPTION)
			{
				D__METHOD_EXCEPTION = D__APPLICATION_EXCEPTION;
			}

			CExceptionService.AfterBodyProcess(D__METHOD_ERROR_HANDLE_TYPE, this, D__METHOD_EXCEPTION, D__METHOD_COMPOSITE_EXCEPTION, D__METHOD_PARAMETERS, null);
			return D__METHOD_RETURN;
		}

		/// <summary>
		/// The navigator slot is filled by a UCLessonListSkin, following the same guarded pattern
		/// as BackgroundSkinGet.
		/// </summary>
		public override ANavigatorSkin NavigatorSkinGet()
		{
			const MethodErrorHandleTypesEnum D__METHOD_ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.EXCEPTION_COMPOSITE;
			Object[,] D__METHOD_PARAMETERS = null;
			Type D__CLASS_TYPE = typeof(CSkinManager);
			String D__METHOD_NAME = "NavigatorSkinGet()";
			ANavigatorSkin D__METHOD_RETURN = null;
			Exception D__THROWED_EXCEPTION = null;
			CException D__METHOD_EXCEPTION = null;
			CException D__COMPOSITE_EXCEPTION = null;

			try
			{
				CExceptionService.BeforeBodyProcess(D__METHOD_ERROR_HANDLE_TYPE, this, D__CLASS_TYPE, D__METHOD_NAME, ref D__COMPOSITE_EXCEPTION);
				D__METHOD_RETURN = new UCLessonListSkin();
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
		/// Returns a new UCPageCaptionSkin2. Failure handling matches BackgroundSkinGet: the
		/// control is disposed after an error, and dispose errors go into the composite.
		/// </summary>
		public override APageCaptionSkin PageCaptionSkinGet()
		{
			const MethodErrorHandleTypesEnum D__METHOD_ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.EXCEPTION_COMPOSITE;
			Object[,] D__METHOD_PARAMETERS = null;
			Type D__CLASS_TYPE = typeof(CSkinManager);
			String D__METHOD_NAME = "PageCaptionSkinGet()";
			APageCaptionSkin D__METHOD_RETURN = null;
			Exception D__THROWED_EXCEPTION = null;
			CException D__METHOD_EXCEPTION = null;
			CException D__COMPOSITE_EXCEPTION = null;

			try
			{
				CExceptionService.BeforeBodyProcess(D__METHOD_ERROR_HANDLE_TYPE, this, D__CLASS_TYPE, D__METHOD_NAME, ref D__COMPOSITE_EXCEPTION);
				D__METHOD_RETURN = new UCPageCaptionSkin2();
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
		/// Names the settings page skin module and manager with null settings. Any failure is
		/// passed raw to AfterBodyProcess.
		/// </summary>
		public override SDynamicReference SettingsPageSkinGet()
		{
			const MethodErrorHandleTypesEnum D__METHOD_ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.EXCEPTION_COMPOSITE;
			Object[,] D__METHOD_PARAMETERS = null;
			Type D__CLASS_TYPE = typeof(CSkinManager);
			String D__METHOD_NAME = "SettingsPageSkinGet()";
			SDynamicReference D__METHOD_RETURN = null;
			Exception D__METHOD_EXCEPTION = null;
			CException D__METHOD_COMPOSITE_EXCEPTION = null;

			try
			{
				CExceptionService.BeforeBodyProcess(D__METHOD_ERROR_HANDLE_TYPE, this, D__CLASS_TYPE, D__METHOD_NAME, ref D__METHOD_COMPOSITE_EXCEPTION);
				D__METHOD_RETURN = new SDynamicReference("PGXamarinSettingsPageSkin3", "PGXamarinSettingsPageSkin3.CSkinManager", null);
			}
			catch (Exception D__APPLICATION_EXCEPTION)
			{
				D__METHOD_EXCEPTION = D__APPLICATION_EXCEPTION;
			}

			CExceptionService.AfterBodyProcess(D__METHOD_ERROR_HANDLE_TYPE, this, D__METHOD_EXCEPTION, D__METHOD_COMPOSITE_EXCEPTION, D__METHOD_PARAMETERS, null);
			return D__METHOD_RETURN;
		}

		/// <summary>
		/// Same shape as SettingsPageSkinGet, naming the question page skin module instead.
		/// </summary>
		public override SDynamicReference QuestionPageSkinGet()
		{
			const MethodErrorHandleTypesEnum D__METHOD_ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.EXCEPTION_COMPOSITE;
			Object[,] D__METHOD_PARAMETERS = null;
			Type D__CLASS_TYPE = typeof(CSkinManager);
			String D__METHOD_NAME = "QuestionPageSkinGet()";
			SDynamicReference D__METHOD_RETURN = null;
			Exception D__METHOD_EXCEPTION = null;
			CException D__METHOD_COMPOSITE_EXCEPTION = null;

			try
			{
				CExceptionService.BeforeBodyProcess(D__METHOD_ERROR_HANDLE_TYPE, this, D__CLASS_TYPE, D__METHOD_NAME, ref D__METHOD_COMPOSITE_EXCEPTION);
				D__METHOD_RETURN = new SDynamicReference("PGXamarinQuestionPageSkin3", "PGXamarinQuestionPageSkin3.CSkinManager", null);
			}
			catch (Exception D__APPLICATION_EXCEPTION)
			{
				D__METHOD_EXCEPTION = D__APPLICATION_EXCEPTION;
			}

			CExceptionService.AfterBodyProcess(D__METHOD_ERROR_HANDLE_TYPE, this, D__METHOD_EXCEPTION, D__METHOD_COMPOSITE_EXCEPTION, D__METHOD_PARAMETERS, null);
			return D__METHOD_RETURN;
		}

		/// <summary>
		/// Same shape, naming the lesson page skin module with null settings.
		/// </summary>
		public override SDynamicReference LessonPageSkinGet()
		{
			const MethodErrorHandleTypesEnum D__METHOD_ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.EXCEPTION_COMPOSITE;
			Object[,] D__METHOD_PARAMETERS = null;
			Type D__CLASS_TYPE = typeof(CSkinManager);
			String D__METHOD_NAME = "LessonPageSkinGet()";
			SDynamicReference D__METHOD_RETURN = null;
			Exception D__METHOD_EXCEPTION = null;
			CException D__METHOD_COMPOSITE_EXCEPTION = null;

			try
			{
				CExceptionService.BeforeBodyProcess(D__METHOD_ERROR_HANDLE_TYPE, this, D__CLASS_TYPE, D__METHOD_NAME, ref D__METHOD_COMPOSITE_EXCEPTION);
				D__METHOD_RETURN = new SDynamicReference("PGXamarinLessonPageSkin4", "PGXamarinLessonPageSkin4.CSkinManager", null);
			}
			catch (Exception D__APPLICATION_EXCEPTION)
			{
				D__METHOD_EXCEPTION = D__APPLICATION_EXCEPTION;
			}

			CExceptionService.AfterBodyProcess(D__METHOD_ERROR_HANDLE_TYPE, this, D__METHOD_EXCEPTION, D__METHOD_COMPOSITE_EXCEPTION, D__METHOD_PARAMETERS, null);
			return D__METHOD_RETURN;
		}

		/// <summary>
		/// Same shape, naming the exam page skin module with null settings.
		/// </summary>
		public override SDynamicReference ExamPageSkinGet()
		{
			const MethodErrorHandleTypesEnum D__METHOD_ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.EXCEPTION_COMPOSITE;
			Object[,] D__METHOD_PARAMETERS = null;
			Type D__CLASS_TYPE = typeof(CSkinManager);
			String D__METHOD_NAME = "ExamPageSkinGet()";
			SDynamicReference D__METHOD_RETURN = null;
			Exception D__METHOD_EXCEPTION = null;
			CException D__METHOD_COMPOSITE_EXCEPTION = null;

			try
			{
				CExceptionService.BeforeBodyProcess(D__METHOD_ERROR_HANDLE_TYPE, this, D__CLASS_TYPE, D__METHOD_NAME, ref D__METHOD_COMPOSITE_EXCEPTION);
				D__METHOD_RETURN = new SDynamicReference("PGXamarinExamPageSkin3", "PGXamarinExamPageSkin3.CSkinManager", null);
			}
			catch (Exception D__APPLICATION_EXCEPTION)
			{
				D__METHOD_EXCEPTION = D__APPLICATION_EXCEPTION;
			}

			CExceptionService.AfterBodyProcess(D__METHOD_ERROR_HANDLE_TYPE, this, D__METHOD_EXCEPTION, D__METHOD_COMPOSITE_EXCEPTION, D__METHOD_PARAMETERS, null);
			return D__METHOD_RETURN;
		}

		/// <summary>
		/// Returns a new UCToolbarSkin under the composite pattern, with disposal only after a body
		/// failure.
		/// </summary>
		public override AToolbarSkin ToolbarSkinGet()
		{
			const MethodErrorHandleTypesEnum D__METHOD_ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.EXCEPTION_COMPOSITE;
			Object[,] D__METHOD_PARAMETERS = null;
			Type D__CLASS_TYPE = typeof(CSkinManager);
			String D__METHOD_NAME = "ToolbarSkinGet()";
			AToolbarSkin D__METHOD_RETURN = null;
			Exception D__THROWED_EXCEPTION = null;
			CException D__METHOD_EXCEPTION = null;
			CException D__COMPOSITE_EXCEPTION = null;

			try
			{
				CExceptionService.BeforeBodyProcess(D__METHOD_ERROR_HANDLE_TYPE, this, D__CLASS_TYPE, D__METHOD_NAME, ref D__COMPOSITE_EXCEPTION);
				D__METHOD_RETURN = new UCToolbarSkin();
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
		/// Returns a new UCBuyControlSkin. Disposal and error collection work as in ToolbarSkinGet.
		/// </summary>
		public override ABuyControlSkin BuyControlSkinGet()
		{
			const MethodErrorHandleTypesEnum D__METHOD_ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.EXCEPTION_COMPOSITE;
			Object[,] D__METHOD_PARAMETERS = null;
			Type D__CLASS_TYPE = typeof(CSkinManager);
			String D__METHOD_NAME = "BuyControlSkinGet()";
			ABuyControlSkin D__METHOD_RETURN = null;
			Exception D__THROWED_EXCEPTION = null;
			CException D__METHOD_EXCEPTION = null;
			CException D__COMPOSITE_EXCEPTION = null;

			try
			{
				CExceptionService.BeforeBodyProcess(D__METHOD_ERROR_HANDLE_TYPE, this, D__CLASS_TYPE, D__METHOD_NAME, ref D__COMPOSITE_EXCEPTION);
				D__METHOD_RETURN = new UCBuyControlSkin();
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
		/// Both size providers are called before the SOffsets is created, so a provider failure
		/// leaves the result null. Every field except ScrollbarWidth is copied one-to-one from the
		/// lesson list page sizes: the maximum content width and height, and the offsets for the
		/// background, caption, three toolbar areas, navigator and buy control.
		/// </summary>
		public override SOffsets OffsetsGet()
		{
			const MethodErrorHandleTypesEnum D__METHOD_ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.EXCEPTION_COMPOSITE;
			Object[,] D__METHOD_PARAMETERS = null;
			Type D__CLASS_TYPE = typeof(CSkinManager);
			String D__METHOD_NAME = "OffsetsGet()";
			SOffsets D__METHOD_RETURN = null;
			Exception D__METHOD_EXCEPTION = null;
			CException D__METHOD_COMPOSITE_EXCEPTION = null;

			try
			{
				CExceptionService.BeforeBodyProcess(D__METHOD_ERROR_HANDLE_TYPE, this, D__CLASS_TYPE, D__METHOD_NAME, ref D__METHOD_COMPOSITE_EXCEPTION);
				SLessonListPageSkinSizes LNPageSkinSizesOld = CSizeProvider.LessonListPageSkinSizes2Get();
				SNavigatorSkinSizes LNNavigatorSkinSizes = CSizeProvider.NavigatorSkinSizes2Get();
				D__METHOD_RETURN = new SOffsets();
				D__METHOD_RETURN.MaxContentWidth = LNPageSkinSizesOld.MaxWidth;
				D__METHOD_RETURN.MaxContentHeight = LNPageSkinSizesOld.MaxHeight;
				D__METHOD_RETURN.BackgroundOffsets = LNPageSkinSizesOld.BackgroundOffsets;
				D__METHOD_RETURN.PageCaptionOffsets = LNPageSkinSizesOld.PageCaptionOffsets;
				D__METHOD_RETURN.LeftToolbarOffsets = LNPageSkinSizesOld.LeftToolbarOffsets;
				D__METHOD_RETURN.CenterToolbarOffsets = LNPageSkinSizesOld.CenterToolbarOffsets;
				D__METHOD_RETURN.RightToolbarOffsets = LNPageSkinSizesOld.RightToolbarOffsets;
				D__METHOD_RETURN.NavigatorOffsets = LNPageSkinSizesOld.NavigatorOffsets;
				D__METHOD_RETURN.BuyControlOffsets = LNPageSkinSizesOld.BuyControlOffsets;
				// The scrollbar width comes from the navigator sizes, not from the page sizes used
				// above.
				D__METHOD_RETURN.ScrollbarWidth = LNNavigatorSkinSizes.ScrollbarWidth;
			}
			catch (Exception D__APPLICATION_EXCEPTION)
			{
				D__METHOD_EXCEPTION = D__APPLICATION_EXCEPTION;
			}

			CExceptionService.AfterBodyProcess(D__METHOD_ERROR_HANDLE_TYPE, this, D__METHOD_EXCEPTION, D__METHOD_COMPOSITE_EXCEPTION, D__METHOD_PARAMETERS, null);
			return D__METHOD_RETURN;
		}

		/// <summary>
		/// iPurchasesCount appears only in the parameter table. The same reference is returned for
		/// any count, for example 0 or 12.
		/// </summary>
		public override SDynamicReference PurchasePageSkinGet(Int64 iPurchasesCount)
		{
			const MethodErrorHandleTypesEnum D__METHOD_ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.EXCEPTION_COMPOSITE;
			Object[,] D__METHOD_PARAMETERS = { { "iPurchasesCount", iPurchasesCount } };
			Type D__CLASS_TYPE = typeof(CSkinManager);
			String D__METHOD_NAME = "PurchasePageSkinGet(System.Int64)";
			SDynamicReference D__METHOD_RETURN = null;
			Exception D__METHOD_EXCEPTION = null;
			CException D__METHOD_COMPOSITE_EXCEPTION = null;

			try
			{
				CExceptionService.BeforeBodyProcess(D__METHOD_ERROR_HANDLE_TYPE, this, D__CLASS_TYPE, D__METHOD_NAME, ref D__METHOD_COMPOSITE_EXCEPTION);
				D__METHOD_RETURN = new SDynamicReference("PGXamarinPurchasePageSkin4", "PGXamarinPurchasePageSkin4.CSkinManager", null);
			}
			catch (Exception D__APPLICATION_EXCEPTION)
			{
				D__METHOD_EXCEPTION = D__APPLICATION_EXCEPTION;
			}

			CExceptionService.AfterBodyProcess(D__METHOD_ERROR_HANDLE_TYPE, this, D__METHOD_EXCEPTION, D__METHOD_COMPOSITE_EXCEPTION, D__METHOD_PARAMETERS, null);
			return D__METHOD_RETURN;
		}

		/// <summary>
		/// Names the cabinet page skin module and manager, with null settings.
		/// </summary>
		public override SDynamicReference CabinetPageSkinGet()
		{
			const MethodErrorHandleTypesEnum D__METHOD_ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.EXCEPTION_COMPOSITE;
			Object[,] D__METHOD_PARAMETERS = null;
			Type D__CLASS_TYPE = typeof(CSkinManager);
			String D__METHOD_NAME = "CabinetPageSkinGet()";
			SDynamicReference D__METHOD_RETURN = null;
			Exception D__METHOD_EXCEPTION = null;
			CException D__METHOD_COMPOSITE_EXCEPTION = null;

			try
			{
				CExceptionService.BeforeBodyProcess(D__METHOD_ERROR_HANDLE_TYPE, this, D__CLASS_TYPE, D__METHOD_NAME, ref D__METHOD_COMPOSITE_EXCEPTION);
				D__METHOD_RETURN = new SDynamicReference("PGXamarinCabinetPageSkin2", "PGXamarinCabinetPageSkin2.CSkinManager", null);
			}
			catch (Exception D__APPLICATION_EXCEPTION)
			{
				D__METHOD_EXCEPTION = D__APPLICATION_EXCEPTION;
			}

			CExceptionService.AfterBodyProcess(D__METHOD_ERROR_HANDLE_TYPE, this, D__METHOD_EXCEPTION, D__METHOD_COMPOSITE_EXCEPTION, D__METHOD_PARAMETERS, null);
			return D__METHOD_RETURN;
		}

		/// <summary>
		/// Names the authentication page skin module and manager, with null settings.
		/// </summary>
		public override SDynamicReference AuthenticationPageSkinGet()
		{
			const MethodErrorHandleTypesEnum D__METHOD_ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.EXCEPTION_COMPOSITE;
			Object[,] D__METHOD_PARAMETERS = null;
			Type D__CLASS_TYPE = typeof(CSkinManager);
			String D__METHOD_NAME = "AuthenticationPageSkinGet()";
			SDynamicReference D__METHOD_RETURN = null;
			Exception D__METHOD_EXCEPTION = null;
			CException D__METHOD_COMPOSITE_EXCEPTION = null;

			try
			{
				CExceptionService.BeforeBodyProcess(D__METHOD_ERROR_HANDLE_TYPE, this, D__CLASS_TYPE, D__METHOD_NAME, ref D__METHOD_COMPOSITE_EXCEPTION);
				D__METHOD_RETURN = new SDynamicReference("PGXamarinAuthenticationPageSkin2", "PGXamarinAuthenticationPageSkin2.CSkinManager", null);
			}
			catch (Exception D__APPLICATION_EXCEPTION)
			{
				D__METHOD_EXCEPTION = D__APPLICATION_EXCEPTION;
			}

			CExceptionService.AfterBodyProcess(D__METHOD_ERROR_HANDLE_TYPE, this, D__METHOD_EXCEPTION, D__METHOD_COMPOSITE_EXCEPTION, D__METHOD_PARAMETERS, null);
			return D__METHOD_RETURN;
		}

		/// <summary>
		/// The manual page is served by the synopsis page skin module, whose manager is named here
		/// with null settings.
		/// </summary>
		public override SDynamicReference ManualPageSkinGet()
		{
			const MethodErrorHandleTypesEnum D__METHOD_ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.EXCEPTION_COMPOSITE;
			Object[,] D__METHOD_PARAMETERS = null;
			Type D__CLASS_TYPE = typeof(CSkinManager);
			String D__METHOD_NAME = "ManualPageSkinGet()";
			SDynamicReference D__METHOD_RETURN = null;
			Exception D__METHOD_EXCEPTION = null;
			CException D__METHOD_COMPOSITE_EXCEPTION = null;

			try
			{
				CExceptionService.BeforeBodyProcess(D__METHOD_ERROR_HANDLE_TYPE, this, D__CLASS_TYPE, D__METHOD_NAME, ref D__METHOD_COMPOSITE_EXCEPTION);
				D__METHOD_RETURN = new SDynamicReference("PGXamarinSynopsisPageSkin3", "PGXamarinSynopsisPageSkin3.CSkinManager", null);
			}
			catch (Exception D__APPLICATION_EXCEPTION)
			{
				D__METHOD_EXCEPTION = D__APPLICATION_EXCEPTION;
			}

			CExceptionService.AfterBodyProcess(D__METHOD_ERROR_HANDLE_TYPE, this, D__METHOD_EXCEPTION, D__METHOD_COMPOSITE_EXCEPTION, D__METHOD_PARAMETERS, null);
			return D__METHOD_RETURN;
		}
	}
}
