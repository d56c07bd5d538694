/*
 * Draws a single flat bar in one colour across the full given width, at a fixed height from the
 * size provider. SettingsApply creates the rectangle, colours it from StatisticIndicatorColors2Get
 * and adds it as a child, so it must run before Resize. ChildObjectsDispose releases the rectangle
 * and sets the field to null. DataRefresh leaves the bar as it is, and the size queries report a
 * flexible width with no minimum and a fixed height. Each method wraps its body in
 * CExceptionService.BeforeBodyProcess and AfterBodyProcess, passing any caught exception and its
 * parameters to AfterBodyProcess.
 */
using System;
using GalroRio;
using Xamarin.Forms;
using SolneDex;
using XARoundedRect1;
using GarviViaCommonLogic1;
using PGPortableUISettingsProvider2;

namespace PGXamarinCommonSkin1
{
	public class UCStatisticsIndicatorSkin2 : AStatisticsIndicatorSkin, IChildObjectsDisposeMethod
	{
		/// <summary>
		/// The only child rectangle. It is null before SettingsApply and after ChildObjectsDispose.
		/// </summary>
		private UCRoundedRect mclsSeparator;

		public void SettingsApply() 
		{
			Exception lexception = null;
			CException lbefore_exception = null;

			try
			{
				// The type and signature text identify this method to the exception service, so
				// keep them in step if the method is renamed.
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, this, typeof(UCStatisticsIndicatorSkin2), "SettingsApply()", ref lbefore_exception);

				// Any separator from an earlier call goes to ObjectDispose before a new one
				// replaces the field. This call passes false, while ChildObjectsDispose passes
				// true.
				CExceptionService.ObjectDispose(mclsSeparator, false);

				SStatisticIndicatorColors2 lcolors = CColorProvider.StatisticIndicatorColors2Get();

				mclsSeparator = new UCRoundedRect();
				// Errors from the child go to Handler_OnErrorOccurred, which reports them with
				// this skin as the source.
				mclsSeparator.OnErrorOccurred += this.Handler_OnErrorOccurred;

				SRoundedRectSettings lsettings = new SRoundedRectSettings();
				lsettings.RadiusX = 0;
				lsettings.RadiusY = 0;
				// No corner radius and no border, so the fill colour covers the whole rectangle.
				// The colour is set only here and is never changed by DataRefresh.
				lsettings.BorderWidth = 0;
				lsettings.FillColor = Color.FromUint(lcolors.Color);
				mclsSeparator.SettingsApply(lsettings);

				base.ChildAppend(mclsSeparator);
			}
			catch (Exception lexc)
			{
				lexception = lexc;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, this, lexception, lbefore_exception, null, null);
		}

		
		/// <summary>
		/// Does nothing with iData beyond putting it in lparameters for AfterBodyProcess. The bar's
		/// look depends only on SettingsApply.
		/// </summary>
		public override void DataRefresh(SStatisticsIndicatorSkinData iData)
		{
			Exception lexception = null;
			CException lbefore_exception = null;
			object[,] lparameters = new object[,] { { "iData", iData } };

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, this, typeof(UCStatisticsIndicatorSkin2), "DataRefresh(GarviViaCommonLogic1.SStatisticsIndicatorSkinData)", ref lbefore_exception);
			}
			catch (Exception lexc)
			{
				lexception = lexc;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, this, lexception, lbefore_exception, lparameters, null);
		}

		public override void Resize(double iWidth, double iHeight)
		{
			Exception lexception = null;
			CException lbefore_exception = null;
			object[,] lparameters = new object[,] { { "iWidth", iWidth }, { "iHeight", iHeight } };

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, this, typeof(UCStatisticsIndicatorSkin2), "Resize(System.Double, System.Double)", ref lbefore_exception);

				SStatisticIndicatorSkinSizes2 lsizes = CSizeProvider.StatisticIndicatorSkinSizes2Get();

				// Spans 0 to iWidth and takes its height from StatisticIndicatorSkinSizes2, not
				// from iHeight, in line with IsFixedHeight. If SettingsApply has not run,
				// mclsSeparator is null and the resulting exception goes to AfterBodyProcess.
				mclsSeparator.SizeAndPositionSet(0, 0, iWidth, lsizes.Height);
			}
			catch (Exception lexc)
			{
				lexception = lexc;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, this, lexception, lbefore_exception, lparameters, null);
		}

		/// <summary>
		/// Width is not fixed, so FixedWidthGet returns 0. MinWidthGet also returns 0, so no lower
		/// bound is reported for the width.
		/// </summary>
		public override bool IsFixedWidth()
		{
			bool lresult = false;
			Exception lexception = null;
			CException lbefore_exception = null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, this, typeof(UCStatisticsIndicatorSkin2), "IsFixedWidth()", ref lbefore_exception);
				lresult = false;
			}
			catch (Exception lexc)
			{
				lexception = lexc;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, this, lexception, lbefore_exception, null, null);
			return lresult;
		}

		/// <summary>
		/// Height is fixed, and FixedHeightGet and MinHeightGet both return InternalFixedHeightGet.
		/// </summary>
		public override bool IsFixedHeight()
		{
			bool lresult = false;
			Exception lexception = null;
			CException lbefore_exception = null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, this, typeof(UCStatisticsIndicatorSkin2), "IsFixedHeight()", ref lbefore_exception);
				lresult = true;
			}
			catch (Exception lexc)
			{
				lexception = lexc;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, this, lexception, lbefore_exception, null, null);
			return lresult;
		}

		public override double FixedWidthGet()
		{
			double lresult = 0;
			Exception lexception = null;
			CException lbefore_exception = null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, this, typeof(UCStatisticsIndicatorSkin2), "FixedWidthGet()", ref lbefore_exception);
				lresult = 0;
			}
			catch (Exception lexc)
			{
				lexception = lexc;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, this, lexception, lbefore_exception, null, null);
			return lresult;
		}

		public override double FixedHeightGet(double iWidth)
		{
			double lresult = 0;
			Exception lexception = null;
			CException lbefore_exception = null;
			object[,] lparameters = new object[,] { { "iWidth", iWidth } };

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, this, typeof(UCStatisticsIndicatorSkin2), "FixedHeightGet(System.Double)", ref lbefore_exception);
				lresult = this.InternalFixedHeightGet(iWidth);
			}
			catch (Exception lexc)
			{
				lexception = lexc;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, this, lexception, lbefore_exception, lparameters, null);
			return lresult;
		}

		/// <summary>
		/// Returns the Height from StatisticIndicatorSkinSizes2 whatever iWidth is, the same value
		/// Resize gives the separator.
		/// </summary>
		private double InternalFixedHeightGet(double iWidth)
		{
			double lresult = 0;
			Exception lexception = null;
			CException lbefore_exception = null;
			object[,] lparameters = new object[,] { { "iWidth", iWidth } };

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Private, this, typeof(UCStatisticsIndicatorSkin2), "InternalFixedHeightGet(System.Double)", ref lbefore_exception);
				lresult = CSizeProvider.StatisticIndicatorSkinSizes2Get().Height;
			}
			catch (Exception lexc)
			{
				lexception = lexc;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Private, this, lexception, lbefore_exception, lparameters, null);
			return lresult;
		}

		public override double MinWidthGet()
		{
			double lresult = 0;
			Exception lexception = null;
			CException lbefore_exception = null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, this, typeof(UCStatisticsIndicatorSkin2), "MinWidthGet()", ref lbefore_exception);
				// Reports no minimum, unlike UCStatisticsIndicatorSkin, which reserves borders and
				// gaps for its ten divisions.
				lresult = 0;
			}
			catch (Exception lexc)
			{
				lexception = lexc;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, this, lexception, lbefore_exception, null, null);
			return lresult;
		}

		public override double MinHeightGet(double iWidth)
		{
			double lresult = 0;
			Exception lexception = null;
			CException lbefore_exception = null;
			object[,] lparameters = new object[,] { { "iWidth", iWidth } };

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, this, typeof(UCStatisticsIndicatorSkin2), "MinHeightGet(System.Double)", ref lbefore_exception);
				lresult = InternalFixedHeightGet(iWidth);
			}
			catch (Exception lexc)
			{
				lexception = lexc;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, this, lexception, lbefore_exception, lparameters, null);
			return lresult;
		}


		/// <summary>
		/// Handles OnErrorOccurred of the separator by forwarding the child's CException through
		/// OnErrorOccurredNotIsolationHandle, with this skin as the source.
		/// </summary>
		private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
		{
			Exception lexception = null;
			CException lbefore_exception = null;
			object[,] lparameters = new object[,] { { "iSender", iSender }, { "iException", iException } };

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, this, typeof(UCStatisticsIndicatorSkin2), "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)", ref lbefore_exception);

				CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
			}
			catch (Exception lexc)
			{
				lexception = lexc;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, this, lexception, lbefore_exception, lparameters, null);
		}

		/// <summary>
		/// Hands the separator to ObjectDispose with true and clears the field. A later Resize then
		/// fails inside its try until SettingsApply runs again.
		/// </summary>
		void IChildObjectsDisposeMethod.ChildObjectsDispose()
		{
			Exception lexception = null;
			CException lbefore_exception = null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Dispose, this, typeof(UCStatisticsIndicatorSkin2), "IChildObjectsDisposeMethod.ChildObjectsDispose()", ref lbefore_exception);

				CExceptionService.ObjectDispose(mclsSeparator, true);
				mclsSeparator = null;
			}
			catch (Exception lexc)
			{
				lexception = lexc;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Dispose, this, lexception, lbefore_exception, null, null);
		}

	}
}
