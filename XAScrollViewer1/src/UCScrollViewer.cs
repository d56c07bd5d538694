using GalroRio;
using AIPortableService2;
using Xamarin.Forms;
using SolneDex;
using System;

namespace XAScrollViewer1
{
	/// <summary>
	/// Vertical scroll container whose inner container is sized to the larger of the visible area
	/// and the document size, per axis.
	/// </summary>
	public class UCScrollViewer : CContainer,
			IChildObjectsDisposeMethod
	{
		private Xamarin.Forms.ScrollView mclsControl = null;
		private CContainer mclsContainer = null;
		private SScrollViewerSettings mclsSettings = null;
		private AScrollViewerSkinManager mclsSkinManager = null;
		private double? mdblWidth = null;
		private double? mdblHeight = null;
		private double? mdblContentWidth = null;
		private double? mdblContentHeight = null;

		// layer: Control + Skin + Logic

		public void SettingsApply(SScrollViewerSettings iSettings)
		{
			// exception mechanism
			CException exceptionSynthesized = null;
			CException exceptionMainTmp = null;
			Exception exceptionMain = null;

			try
			{
				CExceptionService.BeforeBodyProcess(
						MethodErrorHandleTypesEnum.BeginEndPlusCatchRetrow,
						this, typeof(UCScrollViewer),
						"SettingsApply(XAScrollViewer1.SScrollViewerSettings)",
						out exceptionSynthesized);

				// Everything here assumes iSettings and its SkinManager are non-null; a null fails
				// inside the try and is passed to AfterBodyProcess.
				this.mclsSettings = iSettings;
				this.mclsSkinManager = CActivator.
						ObjectCreate<AScrollViewerSkinManager>(iSettings.SkinManager.AssemblyName,
						iSettings.SkinManager.ClassName);
				// The skin manager must be configured before BackgroundGet is read below.
				this.mclsSkinManager.SettingsApply(iSettings.SkinManager.Settings);
				this.mclsControl = new ScrollView();
				// set to do not scroll anything except of vertical direction, default is vertical
				this.mclsControl.Orientation = Xamarin.Forms.ScrollOrientation.Vertical;
				// appending here because the control is ready, but not the container
				base.ChildAppend(this.mclsControl);

				// set background color
				this.mclsControl.BackgroundColor = this.mclsSkinManager.BackgroundGet();

				// The inner container must exist before ContentSet, DocumentSizeSet or Resize, all
				// of which use it; call SettingsApply first.
				this.mclsContainer = new CContainer();
				this.mclsControl.Content = (Xamarin.Forms.View)mclsContainer.Control;
			}
			catch (Exception exception)
			{
				// exception mechanism
				exceptionMain = exception;
			}

			// exception mechanism
			CExceptionService.AfterBodyProcess(
					MethodErrorHandleTypesEnum.BeginEndPlusCatchRetrow,
					this, exceptionMain, exceptionSynthesized,
					new object[,] { { "iSettings", iSettings } }, exceptionMainTmp);
		}

		public void ContentSet(CContainer iContent)
		{
			// exception mechanism
			CException exceptionSynthesized = null;
			CException exceptionMainTmp = null;
			Exception exceptionMain = null;

			try
			{
				CExceptionService.BeforeBodyProcess(
						MethodErrorHandleTypesEnum.BeginEndPlusCatchRetrow,
						this, typeof(UCScrollViewer),
						"ContentSet(AIPortableService2.CContainer)",
						out exceptionSynthesized);

				// Only the wrapped view is appended; the CContainer passed in is not kept by this
				// viewer.
				this.InternalContentSet((Xamarin.Forms.View)iContent.Control);
			}
			catch (Exception exception)
			{
				// exception mechanism
				exceptionMain = exception;
			}

			// exception mechanism
			CExceptionService.AfterBodyProcess(
					MethodErrorHandleTypesEnum.BeginEndPlusCatchRetrow,
					this, exceptionMain, exceptionSynthesized,
					new object[,] { { "iContent", iContent } }, exceptionMainTmp);
		}
		
		// for containers, and especially scroll viewer
		// - keep in mind that container sizes cannot be always set at its ancestor control when a size is set too small:
		// - for example, there is a button in container in SViewer, and the SViewer is resized so that it is smaller
		// - than the button
		// - so for the result to be correct, all scroll viewer methods like container size resize, document size resize
		// - must include the use of internal methods
		// - those method are those:
		// - 1. - method that sets the actual size of the container - Resize(...)
		// - 2.- method that sets the document size - DocumentSizeSet(...)
		public void ContentSet(Xamarin.Forms.View iContent)
		{
			// exception mechanism
			CException exceptionSynthesized = null;
			CException exceptionMainTmp = null;
			Exception exceptionMain = null;

			try
			{
				CExceptionService.BeforeBodyProcess(
						MethodErrorHandleTypesEnum.BeginEndPlusCatchRetrow,
						this, typeof(UCScrollViewer),
						"ContentSet(Xamarin.Forms.View)",
						out exceptionSynthesized);

				this.InternalContentSet(iContent);
			}
			catch (Exception exception)
			{
				// exception mechanism
				exceptionMain = exception;
			}

			// exception mechanism
			CExceptionService.AfterBodyProcess(
					MethodErrorHandleTypesEnum.BeginEndPlusCatchRetrow,
					this, exceptionMain, exceptionSynthesized,
					new object[,] { { "iContent", iContent } }, exceptionMainTmp);
		}

		/// <summary>
		/// Appends rather than replaces, so calling ContentSet twice leaves both views in the inner
		/// container.
		/// </summary>
		private void InternalContentSet(Xamarin.Forms.View iContent)
		{
			// exception mechanism
			CException exceptionSynthesized = null;
			CException exceptionMainTmp = null;
			Exception exceptionMain = null;

			try
			{
				// Unlike the public methods, this uses the mode without rethrow, so its failure
				// handling differs from that of its callers.
				CExceptionService.BeforeBodyProcess(
						MethodErrorHandleTypesEnum.BeginEndPlusCatch,
						this, typeof(UCScrollViewer),
						"InternalContentSet(Xamarin.Forms.View)",
						out exceptionSynthesized);

				this.mclsContainer.ChildAppend(iContent);
			}
			catch (Exception exception)
			{
				// exception mechanism
				exceptionMain = exception;
			}

			// exception mechanism
			CExceptionService.AfterBodyProcess(
					MethodErrorHandleTypesEnum.BeginEndPlusCatch,
					this, exceptionMain, exceptionSynthesized,
					new object[,] { { "iContent", iContent } }, exceptionMainTmp);
		}

		public double MinWidthGet()
		{
			// exception mechanism
			CException exceptionSynthesized = null;
			CException exceptionMainTmp = null;
			Exception exceptionMain = null;

			double dblReturnVariable = 0;

			try
			{
				CExceptionService.BeforeBodyProcess(
						MethodErrorHandleTypesEnum.BeginEndPlusCatchRetrow,
						this, typeof(UCScrollViewer),
						"MinWidthGet()",
						out exceptionSynthesized);

				// Converts the logical minimum into physical pixels so it can be compared with the
				// sizes Resize receives.
				dblReturnVariable = CUnitConverter.WidthLogToPhysicalPixelsConvert(this.mclsControl.MinimumWidthRequest);
			}
			catch (Exception exception)
			{
				// exception mechanism
				exceptionMain = exception;
			}

			// exception mechanism
			CExceptionService.AfterBodyProcess(
					MethodErrorHandleTypesEnum.BeginEndPlusCatchRetrow,
					this, exceptionMain, exceptionSynthesized, null, exceptionMainTmp);

			return (dblReturnVariable);
		}

		public double MinHeightGet()
		{
			// exception mechanism
			CException exceptionSynthesized = null;
			CException exceptionMainTmp = null;
			Exception exceptionMain = null;

			double dblReturnVariable = 0;

			try
			{
				CExceptionService.BeforeBodyProcess(
						MethodErrorHandleTypesEnum.BeginEndPlusCatchRetrow,
						this, typeof(UCScrollViewer),
						"MinHeightGet()",
						out exceptionSynthesized);

				dblReturnVariable = CUnitConverter.HeightLogToPhysicalPixelsConvert(this.mclsControl.MinimumHeightRequest);
			}
			catch (Exception exception)
			{
				// exception mechanism
				exceptionMain = exception;
			}

			// exception mechanism
			CExceptionService.AfterBodyProcess(
					MethodErrorHandleTypesEnum.BeginEndPlusCatchRetrow,
					this, exceptionMain, exceptionSynthesized, null, exceptionMainTmp);

			return (dblReturnVariable);
		}

		public void DocumentSizeSet(double? iWidth, double? iHeight)
		{
			// exception mechanism
			CException exceptionSynthesized = null;
			CException exceptionMainTmp = null;
			Exception exceptionMain = null;

			try
			{
				CExceptionService.BeforeBodyProcess(
						MethodErrorHandleTypesEnum.
						BeginEndPlusCatchRetrow, this,
						typeof(UCScrollViewer),
						"DocumentSizeSet(System.Nullable<System.Double>, System.Nullable<System.Double>)",
						out exceptionSynthesized);

				// Null for an axis leaves that axis of the inner container unsized, because
				// InternalContainerResize needs both values to compute one.
				this.mdblContentWidth = iWidth;
				this.mdblContentHeight = iHeight;
				// The inner container is resized before the scroll view is asked to lay out again,
				// so the layout sees the new size.
				this.InternalContainerResize();

				((Xamarin.Forms.Layout)this.mclsControl).ForceLayout();
			}
			catch (Exception exception)
			{
				// exception mechanism
				exceptionMain = exception;
			}

			// exception mechanism
			CExceptionService.AfterBodyProcess(
					MethodErrorHandleTypesEnum.BeginEndPlusCatchRetrow,
					this, exceptionMain, exceptionSynthesized,
					new object[,] { { "iWidth", iWidth }, { "iHeight", iHeight } },
					exceptionMainTmp);
		}
		
		private void InternalContainerResize()
		{
			// exception mechanism
			CException exceptionSynthesized = null;
			CException exceptionMainTmp = null;
			Exception exceptionMain = null;

			try
			{
				CExceptionService.BeforeBodyProcess(
						MethodErrorHandleTypesEnum.
						BeginEndPlusCatch, this,
						typeof(UCScrollViewer),
						"InternalContainerResize()",
						out exceptionSynthesized);

				// An axis stays null unless both the document size and the visible size are known,
				// so that axis is not set on the container.
				double? dblWidth = null;
				double? dblHeight = null;

				if ((this.mdblContentWidth != null) &&
						(this.mdblWidth != null))
				{
					// Taking the larger value keeps the content at least as large as the visible
					// area; for example, visible width 300 and document width 200 give 300, and
					// document width 800 gives 800.
					dblWidth = Math.Max((double)this.mdblContentWidth,
							(double)this.mdblWidth);
				}

				if ((this.mdblContentHeight != null) &&
						(this.mdblHeight != null))
				{
					dblHeight = Math.Max((double)this.mdblContentHeight,
							(double)this.mdblHeight);
				}

				// Position is left null and only the size is passed.
				this.mclsContainer.SizeAndPositionSet(null, null,
						dblWidth, dblHeight);
			}
			catch (Exception exception)
			{
				// exception mechanism
				exceptionMain = exception;
			}

			// exception mechanism
			CExceptionService.AfterBodyProcess(
					MethodErrorHandleTypesEnum.BeginEndPlusCatch,
					this, exceptionMain, exceptionSynthesized, null, exceptionMainTmp);
		}

		public override void Resize(double iWidth, double iHeight)
		{
			// exception mechanism
			CException exceptionSynthesized = null;
			CException exceptionMainTmp = null;
			Exception exceptionMain = null;

			try
			{
				CExceptionService.BeforeBodyProcess(
						MethodErrorHandleTypesEnum.BeginEndPlusCatchRetrow,
						this, typeof(UCScrollViewer),
						"Resize(System.Double, System.Double)",
						out exceptionSynthesized);

				// The requested size is raised to the control minimum; for example, a minimum of
				// 100 with a request of 60 gives 100, so the viewer is never smaller than its
				// minimum.
				double dblWidth = Math.Max(this.MinWidthGet(),
						iWidth);
				double dblHeight = Math.Max(this.MinHeightGet(),
						iHeight);

				// The visible size must be stored before InternalContainerResize, which reads it
				// to compute the content size.
				this.mdblWidth = dblWidth;
				this.mdblHeight = dblHeight;
				this.InternalContainerResize();

				// The scroll view is placed at the origin of this container and given the clamped
				// size.
				this.mclsControl.SizeAndPositionSet(0, 0, this.mdblWidth, this.mdblHeight);
			}
			catch (Exception exception)
			{
				// exception mechanism
				exceptionMain = exception;
			}

			// exception mechanism
			CExceptionService.AfterBodyProcess(
					MethodErrorHandleTypesEnum.BeginEndPlusCatchRetrow,
					this, exceptionMain, exceptionSynthesized,
					new object[,] { { "iWidth", iWidth }, { "iHeight", iHeight } },
					exceptionMainTmp);
		}

		/// <summary>
		/// Releases owned children; each field is set to null after disposal so a repeated call
		/// does not dispose it again.
		/// </summary>
		void IChildObjectsDisposeMethod.ChildObjectsDispose()
		{
			// exception mechanism
			CException exceptionSynthesized = null;
			CException exceptionMainTmp = null;
			Exception exceptionMain = null;

			try
			{
				// The mode without catch reports any failure through AfterBodyProcess rather than
				// rethrowing it.
				CExceptionService.BeforeBodyProcess(
						MethodErrorHandleTypesEnum.BeginEndPlusDoNotCatch,
						this, typeof(UCScrollViewer),
						"IChildObjectsDisposeMethod.ChildObjectsDispose()",
						out exceptionSynthesized);

				// dispose and destroy container - after destroy set it to null
				CExceptionService.ObjectDispose(this.mclsContainer, true);
				this.mclsContainer = null;

				// same thing with skin manager
				CExceptionService.ObjectDispose(this.mclsSkinManager, true);
				this.mclsSkinManager = null;

				// in Xamarin Forms, it is up to developer to remove controls from
				// parent
				try
				{
					// A failure while detaching is added to the composite exception, so the
					// disposals above are still completed and reported.
					CXamarinUserControlLogic.FromParentRemove(this.mclsControl);
				}
				catch (Exception exception)
				{
					// exception mechanism
					CExceptionService.
							CompositeExceptionElementAdd(exceptionSynthesized,
							exception);
				}
			}
			catch (Exception exception)
			{
				// exception mechanism
				exceptionMain = exception;
			}

			// exception mechanism
			CExceptionService.AfterBodyProcess(
					MethodErrorHandleTypesEnum.BeginEndPlusDoNotCatch,
					this, exceptionMain, exceptionSynthesized, null, exceptionMainTmp);
		}
	}
}
