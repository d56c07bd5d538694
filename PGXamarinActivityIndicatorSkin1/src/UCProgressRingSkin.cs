/*
 * UCProgressRingSkin implements a progress ring skin by hosting a UCActivityIndicator as its
 * child. SettingsApply creates that indicator, colours it and appends it, and Resize,
 * FixedHeightGet, FixedWidthGet and IsActiveSet all act on it, so SettingsApply must run before
 * them; CSkinManager calls it right after construction. The natural size of the indicator is
 * measured with unbounded constraints, cached in mclsSizeRequest and shared by both size getters,
 * which convert it to physical pixels. ChildObjectsDispose disposes the indicator and clears the
 * reference. Every member wraps its body in the CExceptionService before and after hooks.
 */
using System;
using GalroRio;
using AIPortableService2;
using SolneDex;
using XAActivityIndicator1;
using Xamarin.Forms;

namespace PGXamarinActivityIndicatorSkin1
{
	public class UCProgressRingSkin : AProgressRingSkin, 
		IChildObjectsDisposeMethod
	{
		private SActivityIndicatorSkinSettings mclsSettings;

		/// <summary>
		/// Created by SettingsApply; null before that call and again after ChildObjectsDispose.
		/// </summary>
		private UCActivityIndicator mclsActivityIndicator;

		/// <summary>
		/// Cached measurement of the indicator, null until the first FixedHeightGet or
		/// FixedWidthGet call and shared between them.
		/// </summary>
		private SizeRequest? mclsSizeRequest;
		
		public UCProgressRingSkin()
		{
			Exception lclsException = null;
			CException lclsCompositeException = null;

			try
			{
				#region Activation

				CExceptionService.BeforeBodyProcess(
					MethodErrorHandleTypesEnum.Constructor,
					this,
					typeof(UCProgressRingSkin),
					"UCProgressRingSkin()",
					ref lclsCompositeException);

				#endregion

				#region Body

				// Empty

				#endregion
			}
			catch (Exception e)
			{
				lclsException = e;
			}

			#region Finalization

			CExceptionService.AfterBodyProcess(
				MethodErrorHandleTypesEnum.Constructor,
				this,
				lclsException,
				lclsCompositeException,
				null,
				null);

			#endregion
		}

		public void SettingsApply(
			SActivityIndicatorSkinSettings iSettings)
		{
			Exception lclsException = null;
			CException lclsCompositeException = null;

			try
			{
				#region Activation

				CExceptionService.BeforeBodyProcess(
					MethodErrorHandleTypesEnum.MethodWithIExceptionHandle,
					this,
					typeof(UCProgressRingSkin),
					"SettingsApply(XAActivityIndicator1.SActivityIndicatorSkinSettings)",
					ref lclsCompositeException);

				#endregion

				#region Body

				mclsSettings = iSettings;

				mclsActivityIndicator = new UCActivityIndicator();

				// The indicator starts stopped; only IsActiveSet starts it.
				mclsActivityIndicator.IsRunning = false;

				// The settings hold the colour as a packed ARGB uint; for example 0xFF0000FF gives
				// opaque blue.
				mclsActivityIndicator.Color = Color.FromUint(iSettings.Color);

				// A transparent background leaves only the ring drawn over whatever lies behind
				// the skin.
				mclsActivityIndicator.BackgroundColor = Color.Transparent;

				// Appending puts the indicator into this skin's content so it is laid out and
				// shown.
				ChildAppend(mclsActivityIndicator);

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
		
		public override void Resize(
			double iWidth,
			double iHeight)
		{
			Exception lclsException = null;
			CException lclsCompositeException = null;

			try
			{
				#region Activation

				CExceptionService.BeforeBodyProcess(
					MethodErrorHandleTypesEnum.MethodWithIExceptionHandle,
					this,
					typeof(UCProgressRingSkin),
					"Resize(System.Double, System.Double)",
					ref lclsCompositeException);

				#endregion

				#region Body

				// The indicator fills the skin from its origin; Resize(100, 40) places it at (0,
				// 0) with size 100 by 40.
				mclsActivityIndicator.SizeAndPositionSet(0, 0, iWidth, iHeight);
			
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
					{"iWidth", iWidth},
					{"iHeight", iHeight},
				},
				null);

			#endregion
		}

		public override double FixedHeightGet()
		{
			double lclsIndicatorHeight = 0;
			Exception lclsException = null;
			CException lclsCompositeException = null;

			try
			{
				#region Activation

				CExceptionService.BeforeBodyProcess(
					MethodErrorHandleTypesEnum.MethodWithIExceptionHandle,
					this,
					typeof(UCProgressRingSkin),
					"FixedHeightGet()",
					ref lclsCompositeException);

				#endregion

				#region Body

				// Measures only when nothing is cached or the cached height is not positive, so a
				// good measurement is reused by later calls.
				if (mclsSizeRequest == null || 
					mclsSizeRequest.Value.Request.Height <= 0)
				{
					// Infinite width and height ask the indicator for its natural size, not for a
					// size fitted to any space.
					mclsSizeRequest = mclsActivityIndicator.Measure(Double.PositiveInfinity, Double.PositiveInfinity);
				}

				// If the measured height is still zero or less, the method returns 0 instead of
				// converting it.
				if (mclsSizeRequest.Value.Request.Height > 0)
				{
					// The measured height is in logical units and is converted to physical pixels
					// for the caller.
					lclsIndicatorHeight = CUnitConverter.HeightLogToPhysicalPixelsConvert(mclsSizeRequest.Value.Request.Height);
				}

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
				null,
				null);

			#endregion

			return lclsIndicatorHeight;
		}

		public override double FixedWidthGet()
		{
			double lblnResult = 0;
			Exception lclsException = null;
			CException lclsCompositeException = null;

			try
			{
				#region Activation

				CExceptionService.BeforeBodyProcess(
					MethodErrorHandleTypesEnum.MethodWithIExceptionHandle,
					this,
					typeof(UCProgressRingSkin),
					"FixedWidthGet()",
					ref lclsCompositeException);

				#endregion

				#region Body

				// Shares the cache with FixedHeightGet; a non-positive cached width forces a new
				// measurement, which also replaces the cached height.
				if (mclsSizeRequest == null || 
					mclsSizeRequest.Value.Request.Width <= 0)
				{
					mclsSizeRequest = mclsActivityIndicator.Measure(Double.PositiveInfinity, Double.PositiveInfinity);
				}

				if (mclsSizeRequest.Value.Request.Width > 0)
				{
					// Width goes through the width-specific converter, separate from the height
					// conversion.
					lblnResult = CUnitConverter.WidthLogToPhysicalPixelsConvert(mclsSizeRequest.Value.Request.Width);
				}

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
				null,
				null);

			#endregion

			return lblnResult;
		}

		public override void IsActiveSet(
			bool iNewState)
		{
			Exception lclsException = null;
			CException lclsCompositeException = null;

			try
			{
				#region Activation

				CExceptionService.BeforeBodyProcess(
					MethodErrorHandleTypesEnum.MethodWithIExceptionHandle,
					this,
					typeof(UCProgressRingSkin),
					"IsActiveSet(System.Boolean)",
					ref lclsCompositeException);

				#endregion

				#region Body

				// The active state maps directly onto IsRunning, starting or stopping the ring
				// animation.
				mclsActivityIndicator.IsRunning = iNewState;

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
					{"iNewState", iNewState},
				},
				null);

			#endregion
		}

		#region IChildObjectsDisposeMethod

		void IChildObjectsDisposeMethod.ChildObjectsDispose()
		{
			Exception lclsException = null;
			CException lclsCompositeException = null;

			try
			{
				#region Activation

				CExceptionService.BeforeBodyProcess(
					MethodErrorHandleTypesEnum.MethodWithIChildObjectsDisposeDispose,
					this,
					typeof(UCProgressRingSkin),
					"IChildObjectsDisposeMethod.ChildObjectsDispose()",
					ref lclsCompositeException);

				#endregion

				#region Body

				// The indicator is disposed before the reference is cleared, so the skin keeps no
				// link to a disposed child.
				CExceptionService.ObjectDispose(mclsActivityIndicator, true);

				mclsActivityIndicator = null;

				#endregion
			}
			catch (Exception e)
			{
				lclsException = e;
			}

			#region Finalization

			CExceptionService.AfterBodyProcess(
				MethodErrorHandleTypesEnum.MethodWithIChildObjectsDisposeDispose,
				this,
				lclsException,
				lclsCompositeException,
				null,
				null);

			#endregion
		}

		#endregion
	}
}
