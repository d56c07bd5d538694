/*
 * Lays out one row of a horizontal stacked bar graph: a two-digit row number on the left, one
 * coloured box per value placed end to end in the middle, one percentage label per value in a
 * right-hand column, and optional separators above and below. SettingsApply stores the values and
 * flags and uses CHelper.ListUpdate to keep one box and one label per value. Resize and
 * FixedHeightGet read that state, so SettingsApply has to run before them. Colours, sizes and
 * fonts are read from shared providers on each call.
 */
using System;
using System.Collections.Generic;
using GalroRio;
using AIPortableService2;
using SolneDex;
using PGPortableUISettingsProvider2;
using XALabel1;
using Xamarin.Forms;

namespace PGXamarinGraphSkin1
{
	//Class UCGraphItemSkin
	internal class UCGraphItemSkin : CContainer, IChildObjectsDisposeMethod
	{
		/// <summary>
		/// Row fractions, one per segment, where NaN marks a value with no data. The field holds
		/// the caller's own list and stays null until SettingsApply runs.
		/// </summary>
		private List<double> mlstValues;
		/// <summary>
		/// Kept the same length as mlstValues by ListUpdate, so Resize can index boxes, labels and
		/// values with the same i.
		/// </summary>
		private List<BoxView> mlstBoxes;
		/// <summary>
		/// One percent label per value, kept in step with mlstBoxes by the same ListUpdate pattern.
		/// </summary>
		private List<UCLabel> mlstPercents;
		private UCLabel mclsNumber;
		private BoxView mclsTopSeparator;
		private BoxView mclsBottomSeparator;
		/// <summary>
		/// Read by Resize. Each separator that is shown takes its height away from the space left
		/// for the boxes.
		/// </summary>
		private bool mblnShowTopSeparator;
		private bool mblnShowBottomSeparator;

		//Constructor UCGraphItemSkin
		public UCGraphItemSkin() : base()
		{
		IExceptionHandle __GalroRioGeneratedDefaultExceptionSender = this;
		object[,] __GalroRioGeneratedParameters = null;
		System.Type __GalroRioGeneratedType = typeof(UCGraphItemSkin);
		string __GalroRioGeneratedMethodName = "UCGraphItemSkin()";
		System.Exception __GalroRioGeneratedException = null;
		CException __GalroRioGeneratedExceptionEntry = null;
		CException __GalroRioGeneratedFinalizerExceptionHandle = null;
        try
        {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, __GalroRioGeneratedDefaultExceptionSender, __GalroRioGeneratedType, __GalroRioGeneratedMethodName, ref __GalroRioGeneratedFinalizerExceptionHandle);
			// Colours are read once here for the number label and the separators. Boxes and
			// percent labels get their colours later, in SettingsApply.
			SGraphColors clsColors = CColorProvider.GraphColorsGet();
			mclsNumber = (UCLabel)CUserInterface.TextBlockCreate();
			
			// Errors from the number label go to Handler_OnErrorOccurred, the same handler
			// attached to every percent label in PercentCreate.
			mclsNumber.OnErrorOccurred += Handler_OnErrorOccurred;
			
			CColorManager.ColorSettingsApply(mclsNumber, clsColors.NumberColors);
			mclsNumber.HorizontalTextAlignment = TextAlignment.Center;
			mclsNumber.VerticalTextAlignment = TextAlignment.Center;
			// The number label and both separators are children from the start. Resize positions
			// only the separators whose flag is set.
			base.ChildAppend(mclsNumber);
			mclsTopSeparator = new BoxView();
			mclsTopSeparator.BackgroundColor = Color.FromUint(clsColors.SeparatorColors.TopBorder);
			base.ChildAppend(mclsTopSeparator);
			mclsBottomSeparator = new BoxView();
			mclsBottomSeparator.BackgroundColor = Color.FromUint(clsColors.SeparatorColors.BottomBorder);
			base.ChildAppend(mclsBottomSeparator);
			// Both lists start empty and are filled by SettingsApply through ListUpdate.
			mlstBoxes = new List<BoxView>();
			mlstPercents = new List<UCLabel>();
			}
				catch (Exception exception)
				{
					__GalroRioGeneratedException = exception;
				}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, __GalroRioGeneratedDefaultExceptionSender, __GalroRioGeneratedException, __GalroRioGeneratedFinalizerExceptionHandle, __GalroRioGeneratedParameters, __GalroRioGeneratedExceptionEntry);
		}

		//Method SettingsApply
		public void SettingsApply(int iNumber, bool iShowTopSeparator, bool iShowBottomSeparator, List<double>
			iItemValues)
		{
		IExceptionHandle __GalroRioGeneratedDefaultExceptionSender = this;
		object[,] __GalroRioGeneratedParameters = new object[,] { {"iNumber", (object)iNumber}, {"iShowTopSeparator", (object)iShowTopSeparator}, {"iShowBottomSeparator", (object)iShowBottomSeparator}, {"iItemValues", iItemValues} };
		System.Type __GalroRioGeneratedType = typeof(UCGraphItemSkin);
		string __GalroRioGeneratedMethodName = "SettingsApply(System.Int32, System.Boolean, System.Boolean, System.Collections.Generic.List<System.Double>)";
		System.Exception __GalroRioGeneratedException = null;
		CException __GalroRioGeneratedExceptionEntry = null;
		CException __GalroRioGeneratedFinalizerExceptionHandle = null;
        try
        {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.This, __GalroRioGeneratedDefaultExceptionSender, __GalroRioGeneratedType, __GalroRioGeneratedMethodName, ref __GalroRioGeneratedFinalizerExceptionHandle);
				// The list is stored by reference, so later changes the caller makes to it are
				// seen by Resize and FixedHeightGet. Those methods index boxes and labels by its
				// count.
				mlstValues = iItemValues;
				mblnShowTopSeparator = iShowTopSeparator;
				mblnShowBottomSeparator = iShowBottomSeparator;
				SGraphColors clsColors = CColorProvider.GraphColorsGet();
				// D2 pads to at least two digits: 7 shows as 07, and 123 stays 123.
				mclsNumber.Text = iNumber.ToString("D2");
				// Boxes are reused or created to match the value count. A NaN value gets the
				// no-data foreground colour, and any other value gets the palette entry at its
				// index. GraphColors therefore needs at least as many entries as there are values.
				CHelper.ListUpdate(mlstBoxes, iItemValues.Count, () =>
				{
					return BoxViewCreate();
				}, (iItem, iIndex) =>
				{
					if (Double.IsNaN(iItemValues[iIndex]))
					{
						iItem.BackgroundColor = Color.FromUint(clsColors.NoGraphColors.Foreground.Value);
					}
					else
					{
						iItem.BackgroundColor = Color.FromUint(clsColors.GraphColors[iIndex].Foreground.Value);
					}
				});
				// Running sum of the whole percentages already shown. The lambda captures it and
				// passes it by ref, so every label adds to the same total and the last label can
				// take the remainder.
				double dblTotalPercent = 0;
				// Labels are configured in index order by ListUpdate, which the remainder rule in
				// PercentSettingsApply relies on.
				CHelper.ListUpdate(mlstPercents, iItemValues.Count, () =>
				{
					return PercentCreate();
				}, (iItem, iIndex) =>
				{
					PercentSettingsApply(iItem, iItemValues, iIndex, ref dblTotalPercent);
				});
			}
				catch (Exception exception)
				{
					__GalroRioGeneratedException = exception;
				}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.This, __GalroRioGeneratedDefaultExceptionSender, __GalroRioGeneratedException, __GalroRioGeneratedFinalizerExceptionHandle, __GalroRioGeneratedParameters, __GalroRioGeneratedExceptionEntry);
		}

		//Method PercentSettingsApply
		private void PercentSettingsApply(UCLabel iItem, List<double> iItemValues, int iIndex, ref double
			iTotalPercent)
		{
		IExceptionHandle __GalroRioGeneratedDefaultExceptionSender = this;
		object[,] __GalroRioGeneratedParameters = new object[,] { {"iItem", iItem}, {"iItemValues", iItemValues}, {"iIndex", (object)iIndex}, {"iTotalPercent", (object)iTotalPercent} };
		System.Type __GalroRioGeneratedType = typeof(UCGraphItemSkin);
		string __GalroRioGeneratedMethodName = "PercentSettingsApply(XALabel1.UCLabel, System.Collections.Generic.List<System.Double>, System.Int32, System.Double)";
		System.Exception __GalroRioGeneratedException = null;
		CException __GalroRioGeneratedExceptionEntry = null;
		CException __GalroRioGeneratedFinalizerExceptionHandle = null;
        try
        {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Private, __GalroRioGeneratedDefaultExceptionSender, __GalroRioGeneratedType, __GalroRioGeneratedMethodName, ref __GalroRioGeneratedFinalizerExceptionHandle);
				SGraphColors clsColors = CColorProvider.GraphColorsGet();
				iItem.HorizontalTextAlignment = TextAlignment.End;
				iItem.VerticalTextAlignment = TextAlignment.Center;
				double dblValue = 0;
				// A no-data value shows 0 in the no-data colours, and dblValue stays 0, so it adds
				// nothing to the running total.
				if (Double.IsNaN(iItemValues[iIndex]))
				{
					iItem.Text = "0";
					CColorManager.ColorSettingsApply(iItem, clsColors.NoGraphColors);
				}
				else
				{
					// Every value but the last is rounded to a whole percent. Example: 0.333,
					// 0.333 and 0.334 give 33, 33, and then 100 - 66 = 34, so the shown figures
					// add up to 100.
					if (iIndex < iItemValues.Count - 1)
					{
						dblValue = Math.Round(iItemValues[iIndex] * 100);
					}
					else
					{
						// The last value takes whatever is left of 100 after the earlier labels,
						// which absorbs their rounding.
						dblValue = (100 - iTotalPercent);
					}
					// Both branches yield whole numbers, so the cast drops nothing, and D0 prints
					// the number without padding.
					iItem.Text = ((int)dblValue).ToString("D0");
					CColorManager.ColorSettingsApply(iItem, clsColors.GraphColors[iIndex]);
				}
				// The sum is updated after either branch, so the last label always sees the total
				// of all earlier ones.
				iTotalPercent = iTotalPercent + dblValue;
			}
				catch (Exception exception)
				{
					__GalroRioGeneratedException = exception;
				}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Private, __GalroRioGeneratedDefaultExceptionSender, __GalroRioGeneratedException, __GalroRioGeneratedFinalizerExceptionHandle, __GalroRioGeneratedParameters, __GalroRioGeneratedExceptionEntry);
		}

		//Method PercentCreate
		private UCLabel PercentCreate()
		{
		IExceptionHandle __GalroRioGeneratedDefaultExceptionSender = this;
		object[,] __GalroRioGeneratedParameters = null;
		System.Type __GalroRioGeneratedType = typeof(UCGraphItemSkin);
		string __GalroRioGeneratedMethodName = "PercentCreate()";
		UCLabel __GalroRioGeneratedReturnValue = null;
		System.Exception __GalroRioGeneratedException = null;
		CException __GalroRioGeneratedExceptionEntry = null;
		CException __GalroRioGeneratedFinalizerExceptionHandle = null;
        try
        {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Private, __GalroRioGeneratedDefaultExceptionSender, __GalroRioGeneratedType, __GalroRioGeneratedMethodName, ref __GalroRioGeneratedFinalizerExceptionHandle);
			// The new label gets the shared error handler and becomes a child before it is
			// returned, so ListUpdate only has to store it in the list.
			__GalroRioGeneratedReturnValue = (UCLabel)CUserInterface.TextBlockCreate();
			
			__GalroRioGeneratedReturnValue.OnErrorOccurred += Handler_OnErrorOccurred;
			
			base.ChildAppend(__GalroRioGeneratedReturnValue);
        }
        catch (System.Exception __GalroRioGeneratedExceptionHandlingObject)
        {
            __GalroRioGeneratedExceptionEntry = CExceptionService.MethodExceptionCreate(__GalroRioGeneratedDefaultExceptionSender, __GalroRioGeneratedExceptionHandlingObject);
        }
        finally
        {
			try
			{
			__GalroRioGeneratedFinalizerExceptionHandle = CExceptionService.CompositeExceptionOpen();
            try
            {
			// On failure the partly built label is disposed. An exception from that disposal is
			// added to the composite handle and does not replace the original failure.
			if (__GalroRioGeneratedExceptionEntry != null)
			{ 
				CExceptionService.ObjectDispose(__GalroRioGeneratedReturnValue, true);
			}
            }
                catch (System.Exception __GalroRioGeneratedExceptionHandlingObject)
                {
                    CExceptionService.CompositeExceptionElementAdd(__GalroRioGeneratedFinalizerExceptionHandle, __GalroRioGeneratedExceptionHandlingObject);
                }
			}
			catch (System.Exception __GalroRioGeneratedExceptionHandlingObject)
			{
				__GalroRioGeneratedException = __GalroRioGeneratedExceptionHandlingObject;
			}
			CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.Private, __GalroRioGeneratedDefaultExceptionSender, __GalroRioGeneratedExceptionEntry, __GalroRioGeneratedFinalizerExceptionHandle, __GalroRioGeneratedException, __GalroRioGeneratedParameters);
		}
			return __GalroRioGeneratedReturnValue;
        }

		//Method BoxViewCreate
		private BoxView BoxViewCreate()
		{
		IExceptionHandle __GalroRioGeneratedDefaultExceptionSender = this;
		object[,] __GalroRioGeneratedParameters = null;
		System.Type __GalroRioGeneratedType = typeof(UCGraphItemSkin);
		string __GalroRioGeneratedMethodName = "BoxViewCreate()";
		BoxView __GalroRioGeneratedReturnValue = null;
		System.Exception __GalroRioGeneratedException = null;
		CException __GalroRioGeneratedExceptionEntry = null;
		CException __GalroRioGeneratedFinalizerExceptionHandle = null;
        try
        {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Private, __GalroRioGeneratedDefaultExceptionSender, __GalroRioGeneratedType, __GalroRioGeneratedMethodName, ref __GalroRioGeneratedFinalizerExceptionHandle);
			// The box becomes a child at once. Its colour and position are set later by
			// SettingsApply and Resize.
			__GalroRioGeneratedReturnValue = new BoxView();
			base.ChildAppend(__GalroRioGeneratedReturnValue);
        }
        catch (System.Exception __GalroRioGeneratedExceptionHandlingObject)
        {
            __GalroRioGeneratedExceptionEntry = CExceptionService.MethodExceptionCreate(__GalroRioGeneratedDefaultExceptionSender, __GalroRioGeneratedExceptionHandlingObject);
        }
        finally
        {
			try
			{
			__GalroRioGeneratedFinalizerExceptionHandle = CExceptionService.CompositeExceptionOpen();
            try
            {
			// As in PercentCreate, a failed creation disposes the box, and disposal errors are
			// collected in the composite handle.
			if (__GalroRioGeneratedExceptionEntry != null)
			{ 
				CExceptionService.ObjectDispose(__GalroRioGeneratedReturnValue, true);
			}
            }
                catch (System.Exception __GalroRioGeneratedExceptionHandlingObject)
                {
                    CExceptionService.CompositeExceptionElementAdd(__GalroRioGeneratedFinalizerExceptionHandle, __GalroRioGeneratedExceptionHandlingObject);
                }
			}
			catch (System.Exception __GalroRioGeneratedExceptionHandlingObject)
			{
				__GalroRioGeneratedException = __GalroRioGeneratedExceptionHandlingObject;
			}
			CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.Private, __GalroRioGeneratedDefaultExceptionSender, __GalroRioGeneratedExceptionEntry, __GalroRioGeneratedFinalizerExceptionHandle, __GalroRioGeneratedException, __GalroRioGeneratedParameters);
		}
			return __GalroRioGeneratedReturnValue;
        }

		//Method Resize
		public override void Resize(double iWidth, double iHeight)
		{
		IExceptionHandle __GalroRioGeneratedDefaultExceptionSender = this;
		object[,] __GalroRioGeneratedParameters = new object[,] { {"iWidth", iWidth}, {"iHeight", iHeight} };
		System.Type __GalroRioGeneratedType = typeof(UCGraphItemSkin);
		string __GalroRioGeneratedMethodName = "Resize(System.Double, System.Double)";
		System.Exception __GalroRioGeneratedException = null;
		CException __GalroRioGeneratedExceptionEntry = null;
		CException __GalroRioGeneratedFinalizerExceptionHandle = null;
        try
        {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.This, __GalroRioGeneratedDefaultExceptionSender, __GalroRioGeneratedType, __GalroRioGeneratedMethodName, ref __GalroRioGeneratedFinalizerExceptionHandle);
			// Sizes and fonts are fetched on every resize, so provider changes take effect at the
			// next layout.
			SGraphSizes clsSizes = CSizeProvider.GraphSizesGet();
			SGraphFonts clsFonts = CFontProvider.GraphFontsGet();
			// The font is applied before measuring so the measured width and height match the
			// drawn text.
			CFontManager.FontSettingsApply(mclsNumber, clsFonts.NumberFontSettings);
			double dblNumberWidth = mclsNumber.TextWidthGet();
			double dblNumberHeight = mclsNumber.TextHeightGet(dblNumberWidth);
			// The number is centred inside the NumberWidth column after its left margin, and
			// vertically within the row. Example: a left margin of 5, NumberWidth 40 and a text
			// width of 20 give x = 5 + floor(20 / 2) = 15.
			mclsNumber.SizeAndPositionSet(clsSizes.NumberMargins.Left.Value + Math.Floor((clsSizes.NumberWidth -
				dblNumberWidth) / 2), Math.Floor((iHeight - dblNumberHeight) / 2), dblNumberWidth, dblNumberHeight);
			// The graph area runs from the end of the number column and both its margins up to
			// dblPercentsLeft. Example: iWidth 300, percent margins 5 and 5 and PercentWidth 90
			// give dblPercentsLeft 200. NumberWidth 40 with number margins 5 and 5 gives dblLeft
			// 50, so dblGraphsWidth is 150.
			double dblLeft = clsSizes.NumberWidth + clsSizes.NumberMargins.Left.Value + clsSizes.NumberMargins.Right.Value;
			double dblPercentsLeft = iWidth - clsSizes.PercentMargins.Left.Value - clsSizes.PercentWidth -
				clsSizes.PercentMargins.Right.Value;
			double dblGraphsWidth = dblPercentsLeft - dblLeft;
			double dblGraphsHeight = iHeight;
			// Each separator starts at dblLeft and spans the graph area plus the percent left
			// margin and PercentWidth. The top one sits at y = 0, and the bottom one ends at
			// iHeight.
			if (mblnShowTopSeparator)
			{
				dblGraphsHeight = dblGraphsHeight - clsSizes.TopSeparatorHeight;
				mclsTopSeparator.SizeAndPositionSet(dblLeft, 0, dblGraphsWidth + clsSizes.PercentMargins.Left.Value +
					clsSizes.PercentWidth, clsSizes.TopSeparatorHeight);
			}
			if (mblnShowBottomSeparator)
			{
				dblGraphsHeight = dblGraphsHeight - clsSizes.BottomSeparatorHeight;
				mclsBottomSeparator.SizeAndPositionSet(dblLeft, iHeight - clsSizes.BottomSeparatorHeight, dblGraphsWidth +
					clsSizes.PercentMargins.Left.Value + clsSizes.PercentWidth, clsSizes.BottomSeparatorHeight);
			}
			// Boxes are at most GraphHeight tall and are centred vertically in the height left
			// after the separators.
			double dblActualHeight = Math.Min(dblGraphsHeight, clsSizes.GraphHeight);
			// Boxes are placed end to end: dblLeft advances by each box's width. This loop needs
			// mlstBoxes and mlstPercents to have at least mlstValues.Count entries.
			for (int i = 0; i < mlstValues.Count; i++)
			{
				double dblGraphWidth = 0;
				// A NaN first value fills the whole graph area as a no-data bar. A NaN at any
				// later index gets zero width.
				if (Double.IsNaN(mlstValues[i]))
				{
					if (i == 0)
					{
						dblGraphWidth = dblGraphsWidth;
					}
					else
					{
						dblGraphWidth = 0;
					}
				}
				else if (i < mlstValues.Count - 1)
				{
					// Widths are floored. Example: dblGraphsWidth 150 with values 0.5, 0.25 and
					// 0.25 gives 75, then floor(37.5) = 37, and the last box takes 150 - 112 = 38.
					dblGraphWidth = Math.Floor(dblGraphsWidth * mlstValues[i]);
				}
				else
				{
					// The last box runs from the current left edge to dblPercentsLeft, which
					// absorbs the pixels lost by flooring earlier widths so no gap remains.
					dblGraphWidth = dblPercentsLeft - dblLeft;
				}
				mlstBoxes[i].SizeAndPositionSet(dblLeft, Math.Floor((dblGraphsHeight - dblActualHeight) / 2), dblGraphWidth, dblActualHeight);
				dblLeft = dblLeft + dblGraphWidth;
				CFontManager.FontSettingsApply(mlstPercents[i], clsFonts.PercentFontSettings);
				// The percent column is split into equal slots, one per value, and each label is
				// measured at its slot width. Example: PercentWidth 90 with three values gives
				// slots at offsets 0, 30 and 60, each 30 wide.
				double dblPercentHeight = mlstPercents[i].TextHeightGet(clsSizes.PercentWidth / mlstPercents.Count);
				mlstPercents[i].SizeAndPositionSet(dblPercentsLeft + Math.Floor(clsSizes.PercentWidth / mlstValues.Count
					* i), Math.Floor((iHeight - dblPercentHeight) / 2),
					Math.Floor(clsSizes.PercentWidth / mlstValues.Count), dblPercentHeight);
			}
			}
				catch (Exception exception)
				{
					__GalroRioGeneratedException = exception;
				}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.This, __GalroRioGeneratedDefaultExceptionSender, __GalroRioGeneratedException, __GalroRioGeneratedFinalizerExceptionHandle, __GalroRioGeneratedParameters, __GalroRioGeneratedExceptionEntry);
		}

		//Method MinWidthGet
		public double MinWidthGet()
		{
		IExceptionHandle __GalroRioGeneratedDefaultExceptionSender = this;
		object[,] __GalroRioGeneratedParameters = null;
		System.Type __GalroRioGeneratedType = typeof(UCGraphItemSkin);
		string __GalroRioGeneratedMethodName = "MinWidthGet()";
		double __GalroRioGeneratedReturnValue = default(double);
		System.Exception __GalroRioGeneratedException = null;
		CException __GalroRioGeneratedExceptionEntry = null;
		CException __GalroRioGeneratedFinalizerExceptionHandle = null;
        try
        {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.This, __GalroRioGeneratedDefaultExceptionSender, __GalroRioGeneratedType, __GalroRioGeneratedMethodName, ref __GalroRioGeneratedFinalizerExceptionHandle);
			SGraphSizes clsSizes = CSizeProvider.GraphSizesGet();
			// Only the number and percent column widths are summed. Their margins and the graph
			// area are not included.
			__GalroRioGeneratedReturnValue = clsSizes.NumberWidth + clsSizes.PercentWidth;
			}
				catch (Exception exception)
				{
					__GalroRioGeneratedException = exception;
				}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.This, __GalroRioGeneratedDefaultExceptionSender, __GalroRioGeneratedException, __GalroRioGeneratedFinalizerExceptionHandle, __GalroRioGeneratedParameters, __GalroRioGeneratedExceptionEntry);
			return __GalroRioGeneratedReturnValue;
		}

		//Method FixedHeightGet
		public double FixedHeightGet()
		{
		IExceptionHandle __GalroRioGeneratedDefaultExceptionSender = this;
		object[,] __GalroRioGeneratedParameters = null;
		System.Type __GalroRioGeneratedType = typeof(UCGraphItemSkin);
		string __GalroRioGeneratedMethodName = "FixedHeightGet()";
		double __GalroRioGeneratedReturnValue = default(double);
		System.Exception __GalroRioGeneratedException = null;
		CException __GalroRioGeneratedExceptionEntry = null;
		CException __GalroRioGeneratedFinalizerExceptionHandle = null;
        try
        {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.This, __GalroRioGeneratedDefaultExceptionSender, __GalroRioGeneratedType, __GalroRioGeneratedMethodName, ref __GalroRioGeneratedFinalizerExceptionHandle);
			SGraphSizes clsSizes = CSizeProvider.GraphSizesGet();
			SGraphFonts clsFonts = CFontProvider.GraphFontsGet();
			// Fonts are applied before measuring, as in Resize, so both methods work from the same
			// text heights.
			CFontManager.FontSettingsApply(mclsNumber, clsFonts.NumberFontSettings);
			// The result is the largest of GraphHeight plus RowDistance, the number's text height
			// at NumberWidth, and each percent label's height at its slot width.
			__GalroRioGeneratedReturnValue = clsSizes.GraphHeight + clsSizes.RowDistance;
			double dblHeight = mclsNumber.TextHeightGet(clsSizes.NumberWidth);
			__GalroRioGeneratedReturnValue = Math.Max(__GalroRioGeneratedReturnValue, dblHeight);
			// This loop reads mlstValues, so it depends on SettingsApply having run first.
			for (int i = 0; i < mlstValues.Count; i++)
			{
				CFontManager.FontSettingsApply(mlstPercents[i], clsFonts.PercentFontSettings);
				double dblPercentHeight = mlstPercents[i].TextHeightGet(clsSizes.PercentWidth / mlstPercents.Count);
				__GalroRioGeneratedReturnValue = Math.Max(__GalroRioGeneratedReturnValue, dblPercentHeight);
			}
			}
				catch (Exception exception)
				{
					__GalroRioGeneratedException = exception;
				}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.This, __GalroRioGeneratedDefaultExceptionSender, __GalroRioGeneratedException, __GalroRioGeneratedFinalizerExceptionHandle, __GalroRioGeneratedParameters, __GalroRioGeneratedExceptionEntry);
			return __GalroRioGeneratedReturnValue;
		}

		//Method Handler_OnErrorOccurred
		private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
		{
		IExceptionHandle __GalroRioGeneratedDefaultExceptionSender = this;
		object[,] __GalroRioGeneratedParameters = new object[,] { {"iSender", iSender}, {"iException", iException} };
		System.Type __GalroRioGeneratedType = typeof(UCGraphItemSkin);
		string __GalroRioGeneratedMethodName = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";
		System.Exception __GalroRioGeneratedException = null;
		CException __GalroRioGeneratedExceptionEntry = null;
		CException __GalroRioGeneratedFinalizerExceptionHandle = null;
        try
        {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DirectEventHandle, __GalroRioGeneratedDefaultExceptionSender, __GalroRioGeneratedType, __GalroRioGeneratedMethodName, ref __GalroRioGeneratedFinalizerExceptionHandle);
			// Errors from child labels are passed on with this control as the sender rather than
			// the label that raised them.
			CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
			}
				catch (Exception exception)
				{
					__GalroRioGeneratedException = exception;
				}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DirectEventHandle, __GalroRioGeneratedDefaultExceptionSender, __GalroRioGeneratedException, __GalroRioGeneratedFinalizerExceptionHandle, __GalroRioGeneratedParameters, __GalroRioGeneratedExceptionEntry);
		}

		//Method ChildObjectsDispose
		void IChildObjectsDisposeMethod.ChildObjectsDispose()
		{
		IExceptionHandle __GalroRioGeneratedDefaultExceptionSender = this;
		object[,] __GalroRioGeneratedParameters = null;
		System.Type __GalroRioGeneratedType = typeof(UCGraphItemSkin);
		string __GalroRioGeneratedMethodName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
		System.Exception __GalroRioGeneratedException = null;
		CException __GalroRioGeneratedExceptionEntry = null;
		CException __GalroRioGeneratedFinalizerExceptionHandle = null;
        try
        {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ChildObjectsDisposeMethod, __GalroRioGeneratedDefaultExceptionSender, __GalroRioGeneratedType, __GalroRioGeneratedMethodName, ref __GalroRioGeneratedFinalizerExceptionHandle);
			// Each child is disposed and its field cleared; the box and label lists are handed
			// whole to ObjectDispose. mlstValues is left alone because it is the caller's list.
			CExceptionService.ObjectDispose(mclsNumber, true);
			mclsNumber = null;
			CExceptionService.ObjectDispose(mlstBoxes, true);
			mlstBoxes = null;
			CExceptionService.ObjectDispose(mclsTopSeparator, true);
			mclsTopSeparator = null;
			CExceptionService.ObjectDispose(mclsBottomSeparator, true);
			mclsBottomSeparator = null;
			CExceptionService.ObjectDispose(mlstPercents, true);
			mlstPercents = null;
			}
				catch (Exception exception)
				{
					__GalroRioGeneratedException = exception;
				}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ChildObjectsDisposeMethod, __GalroRioGeneratedDefaultExceptionSender, __GalroRioGeneratedException, __GalroRioGeneratedFinalizerExceptionHandle, __GalroRioGeneratedParameters, __GalroRioGeneratedExceptionEntry);
		}
	}
}
