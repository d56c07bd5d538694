/*
 * Draws a statistics bar of ten flat rectangles whose colours show how a task count splits into
 * grammatic errors, word errors and the rest. SettingsApply builds the rectangles and adds them as
 * children, so it must run before DataRefresh or Resize, which index into aclsDivisions.
 * ChildObjectsDispose releases them and sets the array to null. DataRefresh recolours the
 * divisions from counts in SStatisticsIndicatorSkinData, and Resize lays them out side by side
 * across the given width at the provider's fixed height. Each method wraps its body in
 * CExceptionService.BeforeBodyProcess and AfterBodyProcess, catching any exception in the body and
 * handing it to AfterBodyProcess.
 */
using System;
using GalroRio;
using Xamarin.Forms;
using SolneDex;
using XAButton1;
using XALabel1;
using AIPortableService2;
using XARoundedRect1;
using XASvgView1;
using PGPortableUISettingsProvider2;
using GarviViaCommonLogic1;

namespace PGXamarinCommonSkin1
{
	public class UCStatisticsIndicatorSkin : AStatisticsIndicatorSkin, IChildObjectsDisposeMethod
	{
		/// <summary>
		/// Number of rectangles in the bar. The 10 in the ratio formulas of DataRefresh and Resize,
		/// and the 9 gaps (Math.Max(9, 0)) in Resize and MinWidthGet, are separate literals that
		/// match this count.
		/// </summary>
		private const int N_DIVISIONS = 10;
		/// <summary>
		/// Created in SettingsApply and indexed 0..9 from left to right by Resize and DataRefresh.
		/// It is null before the first SettingsApply and after ChildObjectsDispose.
		/// </summary>
		private UCRoundedRect[] aclsDivisions;

		public void SettingsApply() 
		{
			Exception lexception = null;
			CException lbefore_exception = null;

			try
			{
				// The type and signature text identify this method to the exception service, so
				// keep them in step if the method is renamed or its parameters change.
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, this, typeof(UCStatisticsIndicatorSkin), "SettingsApply()", ref lbefore_exception);

				// Any array from an earlier call goes to ObjectDispose before a new set is built.
				// This call passes false, while ChildObjectsDispose passes true.
				CExceptionService.ObjectDispose(aclsDivisions, false);

				SStatisticIndicatorSkinSizes lsizes = CSizeProvider.StatisticIndicatorSkinSizesGet();

				aclsDivisions = new UCRoundedRect[N_DIVISIONS];
				for (int i = 0; i < N_DIVISIONS; i++)
				{
					aclsDivisions[i] = new UCRoundedRect();
					// Errors raised by a division go to Handler_OnErrorOccurred, which forwards
					// them with this skin as the source.
					aclsDivisions[i].OnErrorOccurred += this.Handler_OnErrorOccurred;

					SRoundedRectSettings lsettings = new SRoundedRectSettings();
					// Gives square corners and the provider's border width. Colours are left for
					// DataRefresh to set.
					lsettings.RadiusX = 0;
					lsettings.RadiusY = 0;
					lsettings.BorderWidth = lsizes.BorderWidth;
					aclsDivisions[i].SettingsApply(lsettings);

					base.ChildAppend(aclsDivisions[i]);
				}
			}
			catch (Exception lexc)
			{
				lexception = lexc;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, this, lexception, lbefore_exception, null, null);
		}

		
		public override void DataRefresh(SStatisticsIndicatorSkinData iData)
		{
			Exception lexception = null;
			CException lbefore_exception = null;
			object[,] lparameters = new object[,] { { "iData", iData } };

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, this, typeof(UCStatisticsIndicatorSkin), "DataRefresh(GarviViaCommonLogic1.SStatisticsIndicatorSkinData)", ref lbefore_exception);

				SStatisticIndicatorColors lcolors = CColorProvider.StatisticIndicatorColorsGet();

				// With no tasks, every division gets the undefined colours. This branch also keeps
				// the code below from dividing by zero: in double arithmetic 0/0 gives NaN and n/0
				// gives infinity, and Convert.ToInt32 throws OverflowException on either.
				if (iData.TasksCount == 0)
				{
					for (int i = 0; i < N_DIVISIONS; i++)
					{
						// Reads each division's current settings, so everything set in
						// SettingsApply is kept and only the fill and border colours change.
						SRoundedRectSettings lsettings = aclsDivisions[i].SettingsGet();
						lsettings.FillColor = Color.FromUint(lcolors.UndefinedColor);
						lsettings.BorderColor = Color.FromUint(lcolors.UndefinedColorBorder);
						aclsDivisions[i].SettingsApply(lsettings);
					}
				}
				else
				{
					// Each error count becomes tenths of the task count, rounded up so that any
					// nonzero count takes at least one division. Example: 20 tasks with 3
					// grammatic and 5 word errors give ceil(1.5) = 2 and ceil(2.5) = 3, which
					// leaves 10 - 2 - 3 = 5.
					int lgrammatic_divisions_count = Convert.ToInt32(Math.Ceiling((double)iData.GrammaticErrorsCount / (double)iData.TasksCount * 10));
					int lword_divisions_count = Convert.ToInt32(Math.Ceiling((double)iData.WordErrorsCount / (double)iData.TasksCount * 10));
					// If the two error shares add up to more than 10, this value goes negative. No
					// division then takes the first colour pair: the first
					// lcorrect_divisions_count + lgrammatic_divisions_count indices take the
					// grammatic colours and the rest take the word colours.
					int lcorrect_divisions_count = N_DIVISIONS - lgrammatic_divisions_count - lword_divisions_count;

					for (int i = 0; i < N_DIVISIONS; i++)
					{
						SRoundedRectSettings lsettings = aclsDivisions[i].SettingsGet();

						// Colours fill from the left. Indices below lcorrect_divisions_count take
						// the EvveVosColor pair, then come the grammatic colours, then the word
						// colours to the end. In the example above these are indices 0-4, 5-6 and
						// 7-9.
						if (i < lcorrect_divisions_count)
						{
							lsettings.FillColor = Color.FromUint(lcolors.EvveVosColor);
							lsettings.BorderColor = Color.FromUint(lcolors.EvveVosColorBorder);
						}
						else if (i < lcorrect_divisions_count + lgrammatic_divisions_count)
						{
							lsettings.FillColor = Color.FromUint(lcolors.GrammaticErrorsColor);
							lsettings.BorderColor = Color.FromUint(lcolors.GrammaticErrorsColorBorder);
						}
						else
						{
							lsettings.FillColor = Color.FromUint(lcolors.WordErrorsColor);
							lsettings.BorderColor = Color.FromUint(lcolors.WordErrorsColorBorder);
						}

						aclsDivisions[i].SettingsApply(lsettings);
					}
				}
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
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, this, typeof(UCStatisticsIndicatorSkin), "Resize(System.Double, System.Double)", ref lbefore_exception);

				SStatisticIndicatorSkinSizes lsizes = CSizeProvider.StatisticIndicatorSkinSizesGet();

				// Width left for each division once the nine gaps of lsizes.Interval are taken
				// out, shared among ten. Example: a width of 300 with Interval 2 gives (300 - 18)
				// / 10 = 28.2.
				double lutils_width = (iWidth - Math.Max(9, 0) * lsizes.Interval) / 10;
				double lutils_height = lsizes.Height;
				for (int i = 0; i < N_DIVISIONS; i++)
				{
					// Both edges come from the unrounded pitch (width plus interval) and are
					// rounded separately, so rounding errors do not build up. Example continued:
					// division 0 spans 0 to round(30.2) - 2 = 28, division 2 spans 60 to
					// round(90.6) - 2 = 89, and division 9 spans 272 to 300. Widths therefore
					// differ by one, and Math.Round rounds exact halves to even.
					double lleft = (lutils_width + lsizes.Interval) * i;
					double lright = (lutils_width + lsizes.Interval) * (i + 1);

					lleft = Math.Round(lleft);
					lright = Math.Round(lright) - lsizes.Interval;

					aclsDivisions[i].SettingsGet().BorderWidth = lsizes.BorderWidth;
					// The height comes from the size provider, not from iHeight, which matches
					// IsFixedHeight. The top is always 0.
					aclsDivisions[i].SizeAndPositionSet(lleft, 0, lright - lleft, lsizes.Height);
				}
			}
			catch (Exception lexc)
			{
				lexception = lexc;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, this, lexception, lbefore_exception, lparameters, null);
		}


		/// <summary>
		/// Receives OnErrorOccurred from each division and passes the child's CException on through
		/// OnErrorOccurredNotIsolationHandle, with this skin as the reporting object.
		/// </summary>
		private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
		{
			Exception lexception = null;
			CException lbefore_exception = null;
			object[,] lparameters = new object[,] { { "iSender", iSender }, { "iException", iException } };

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, this, typeof(UCStatisticsIndicatorSkin), "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)", ref lbefore_exception);

				CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
			}
			catch (Exception lexc)
			{
				lexception = lexc;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, this, lexception, lbefore_exception, lparameters, null);
		}

		/// <summary>
		/// Hands the divisions to ObjectDispose with true and clears the field. After this,
		/// DataRefresh or Resize fail inside their try until SettingsApply runs again.
		/// </summary>
		void IChildObjectsDisposeMethod.ChildObjectsDispose()
		{
			Exception lexception = null;
			CException lbefore_exception = null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Dispose, this, typeof(UCStatisticsIndicatorSkin), "IChildObjectsDisposeMethod.ChildObjectsDispose()", ref lbefore_exception);

				CExceptionService.ObjectDispose(aclsDivisions, true);
				aclsDivisions = null;
			}
			catch (Exception lexc)
			{
				lexception = lexc;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Dispose, this, lexception, lbefore_exception, null, null);
		}

		/// <summary>
		/// Width follows the container: this returns false and FixedWidthGet returns 0. Height is
		/// fixed, since IsFixedHeight returns true.
		/// </summary>
		public override bool IsFixedWidth()
		{
			bool lresult = false;
			Exception lexception = null;
			CException lbefore_exception = null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, this, typeof(UCStatisticsIndicatorSkin), "IsFixedWidth()", ref lbefore_exception);
				lresult = false;
			}
			catch (Exception lexc)
			{
				lexception = lexc;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, this, lexception, lbefore_exception, null, null);
			return lresult;
		}

		public override bool IsFixedHeight()
		{
			bool lresult = false;
			Exception lexception = null;
			CException lbefore_exception = null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, this, typeof(UCStatisticsIndicatorSkin), "IsFixedHeight()", ref lbefore_exception);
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
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, this, typeof(UCStatisticsIndicatorSkin), "FixedWidthGet()", ref lbefore_exception);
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
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, this, typeof(UCStatisticsIndicatorSkin), "FixedHeightGet(System.Double)", ref lbefore_exception);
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
		/// FixedHeightGet and MinHeightGet both report this value. It ignores iWidth and returns
		/// the provider's Height, the same height Resize uses.
		/// </summary>
		private double InternalFixedHeightGet(double iWidth)
		{
			double lresult = 0;
			Exception lexception = null;
			CException lbefore_exception = null;
			object[,] lparameters = new object[,] { { "iWidth", iWidth } };

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Private, this, typeof(UCStatisticsIndicatorSkin), "InternalFixedHeightGet(System.Double)", ref lbefore_exception);
				lresult = CSizeProvider.StatisticIndicatorSkinSizesGet().Height;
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
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, this, typeof(UCStatisticsIndicatorSkin), "MinWidthGet()", ref lbefore_exception);

				SStatisticIndicatorSkinSizes lsizes = CSizeProvider.StatisticIndicatorSkinSizesGet();

				// Smallest width that leaves each division its two borders plus one unit inside,
				// with nine gaps between them. Example: BorderWidth 1 and Interval 2 give 3 * 10 +
				// 2 * 9 = 48.
				lresult = (lsizes.BorderWidth * 2 + 1) * 10 + lsizes.Interval * Math.Max(9, 0);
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
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, this, typeof(UCStatisticsIndicatorSkin), "MinHeightGet(System.Double)", ref lbefore_exception);
				lresult = InternalFixedHeightGet(iWidth);
			}
			catch (Exception lexc)
			{
				lexception = lexc;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, this, lexception, lbefore_exception, lparameters, null);
			return lresult;
		}
	}
}
